/*
 * Reads and writes single values in an ini text file. Every call loads all lines, finds a section
 * header, then finds the key line inside that section. A write then rewrites the whole file. A
 * section runs from its header to the next line enclosed in brackets, and findSection and findKey
 * do this matching for both reads and writes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ralsaRo
{
    /// <summary>
    /// 讀寫 ini 設定檔 (與 Windows 的 GetPrivateProfileString / WritePrivateProfileString 相同規則 , 以 managed code 實作)
    /// 區段與鍵名不分大小寫
    /// </summary>
    class IniFile
    {
        private string m_path;

        public IniFile(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// 讀取 [section] key 的值 , 檔案、區段或鍵不存在時回傳 ""
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(m_path))
                return "";

            List<string> lines = new List<string>(File.ReadAllLines(m_path));
            int index = findKey(lines, section, key);
            if (index < 0)
                return "";

            string line = lines[index];
            // The value is everything after the first '=', trimmed, so "path = C:\a=b" gives
            // "C:\a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 寫入 [section] key 的值 , 已存在則原地修改 , 否則新增 (含區段) , 其餘各行保留
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(m_path))
                lines.AddRange(File.ReadAllLines(m_path));

            int index = findKey(lines, section, key);
            if (index >= 0)
            {
                // The line is rebuilt as key=value using the caller's key text, so the original
                // key casing and spacing around '=' are not kept.
                lines[index] = key + "=" + value;
            }
            else
            {
                int sectionIndex = findSection(lines, section);
                if (sectionIndex < 0)
                {
                    // A missing section is appended, with its key, at the end of the file.
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    //新增在區段最後一個非空白行之後
                    int insertIndex = sectionIndex + 1;
                    // Example: for "[s]", "a=1", "", "[t]", insertIndex ends at 2. The new key
                    // goes right after a=1 and before the blank line.
                    for (int i = sectionIndex + 1; i < lines.Count && !isSection(lines[i]); i++)
                    {
                        if (lines[i].Trim() != "")
                            insertIndex = i + 1;
                    }
                    lines.Insert(insertIndex, key + "=" + value);
                }
            }

            File.WriteAllLines(m_path, lines.ToArray());
        }

        private bool isSection(string line)
        {
            string text = line.Trim();
            return text.StartsWith("[") && text.EndsWith("]");
        }

        private int findSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                // Trim('[', ']') strips every leading and trailing bracket, so "[[s]]" also
                // matches section "s". The first matching header wins.
                if (isSection(lines[i]) && string.Equals(lines[i].Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private int findKey(List<string> lines, string section, string key)
        {
            int sectionIndex = findSection(lines, section);
            if (sectionIndex < 0)
                return -1;

            for (int i = sectionIndex + 1; i < lines.Count && !isSection(lines[i]); i++)
            {
                int equalIndex = lines[i].IndexOf('=');
                // equalIndex > 0 skips lines with no '=' and lines that begin with '='. Among
                // duplicate keys, the first one in the section is used.
                if (equalIndex > 0 && string.Equals(lines[i].Substring(0, equalIndex).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
