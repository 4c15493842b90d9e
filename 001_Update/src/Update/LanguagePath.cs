/*
 * Builds the language file path from the current thread's culture name under the startup folder's
 * Lang directory, falling back to default.ini when that file is missing.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Update
{
    class LanguagePath
    {
        /// <summary>
        /// 取得目前語系的語系檔 Lang\語系.ini , 不存在時用 Lang\default.ini
        /// </summary>
        public string getLanguageFile()
        {
            // Culture zh-TW gives StartupPath\Lang\zh-TW.ini.
            string path = Application.StartupPath + "\\Lang\\" + Thread.CurrentThread.CurrentCulture.Name + ".ini";

            if (!File.Exists(path))
            {
                path = Application.StartupPath + "\\Lang\\default.ini";
            }

            return path;
        }
    }
}
