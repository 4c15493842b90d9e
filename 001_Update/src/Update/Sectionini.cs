/*
 * Splits text on '|' and appends a newline after each piece, so "a|b" becomes two lines ending in
 * a newline.
 */
using System;

namespace Update
{
    class Sectionini
    {
        /// <summary>
        /// 語系字串中的 '|' 換成換行
        /// </summary>
        public string section(string text)
        {
            string println = "";

            foreach (string s in text.Split('|'))
            {
                println += s + Environment.NewLine;
            }

            return println;
        }
    }
}
