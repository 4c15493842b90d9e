using System.Text.RegularExpressions;

namespace ralsaRo
{
    class DataFormat
    {
        /// <summary>
        /// 檢查 email 格式 , 空字串為 false
        /// </summary>
        public bool check_mailFormatIsTrue(string mail)
        {
            return Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
