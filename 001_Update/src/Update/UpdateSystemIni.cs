/*
 * Reads and writes keys in the System section of the updater's Config\System.ini through one
 * IniFile opened at construction. Every getter trims the value read, while the writers store
 * values unchanged.
 */
using System.Windows.Forms;
using ralsaRo;

namespace Update
{
    /// <summary>
    /// 更新程式自己的設定檔 Config\System.ini (主程式以 UpdateTool\Config\System.ini 開啟同一個檔案)
    /// </summary>
    class UpdateSystemIni
    {
        /// <summary>
        /// Section name shared by every key this class reads or writes.
        /// </summary>
        private const string mc_system = "System";

        private IniFile m_iniFile;

        public UpdateSystemIni()
        {
            // The path is built from StartupPath, so the file is looked up in the updater's own
            // folder.
            m_iniFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
        }

        public string getBegain()
        {
            return m_iniFile.IniReadValue(mc_system, "Begain").Trim();
        }

        public void writeBegain(string value)
        {
            m_iniFile.IniWriteValue(mc_system, "Begain", value);
        }

        public void writeNoCheckUP(string value)
        {
            m_iniFile.IniWriteValue(mc_system, "NoCheckUP", value);
        }

        /// <summary>
        /// 更新伺服器 host[:port]
        /// </summary>
        public string getServer()
        {
            // Trimmed so spaces around host[:port] in the file do not reach callers.
            return m_iniFile.IniReadValue(mc_system, "Server").Trim();
        }

        /// <summary>
        /// 主程式名稱 : 下載網址的目錄名與 exe 檔名
        /// </summary>
        public string getToolName()
        {
            return m_iniFile.IniReadValue(mc_system, "ToolName").Trim();
        }

        public string getDownloadMode()
        {
            return m_iniFile.IniReadValue(mc_system, "DownloadMode").Trim();
        }
    }
}
