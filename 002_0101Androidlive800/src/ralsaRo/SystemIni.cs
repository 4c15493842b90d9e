/*
 * Gives typed read access to the application's system INI file, whose keys are grouped under the
 * SERVER, PACKAGE, SD_TOOL, MODEL and License sections. Each getter calls IniReadValue on every
 * call and trims the value. The list getters then split it on commas. MyUtilitySignleton builds
 * one instance from Config\System.ini and caches it.
 */
using System;

namespace ralsaRo
{
    class SystemIni
    {
        const String mc_server = "SERVER";
        const String mc_package = "PACKAGE";
        const String mc_sd_tool = "SD_TOOL";
        const String mc_model = "MODEL";
        /// <summary>
        /// Despite the field name, this section is called License and holds the Only_1H key.
        /// </summary>
        const String mc_updateOneHModel = "License";

        /// <summary>
        /// Every read and write in this class goes through this one IniFile object.
        /// </summary>
        IniFile m_iniFile;

        /// <summary>
        /// Private, so an instance can only be made with a file path.
        /// </summary>
        private SystemIni()
        { }

        public SystemIni(String systemIniPath)
        {
            m_iniFile = new IniFile(systemIniPath);
        }
        
        public String getMaster_server()
        {
            return m_iniFile.IniReadValue(mc_server, "master_server").Trim();
        }

        public String[] getBackup_server()
        {
            // Only the whole value is trimmed. "a, b" gives "a" and " b", and an empty value gives
            // a one-element array holding an empty string.
            return m_iniFile.IniReadValue(mc_server, "backup_server").Trim().Split(',');
        }

        public String getPkg_server()
        {
            return m_iniFile.IniReadValue(mc_server, "pkg_server").Trim();
        }

        public String getTool_server()
        {
            return m_iniFile.IniReadValue(mc_server, "tool_server").Trim();
        }

        public String getTool_version()
        {
            return m_iniFile.IniReadValue(mc_package, "tool_version").Trim();
        }
        
        public String getTool_type()
        {
            return m_iniFile.IniReadValue(mc_package, "tool_type").Trim();
        }

        public String getDownload_mode()
        {
            return m_iniFile.IniReadValue(mc_package, "download_mode").Trim();
        }

        public String getUncompressed_path()
        {
            return m_iniFile.IniReadValue(mc_package, "uncompressed_path").Trim();
        }

        public String getDownload_path()
        {
            return m_iniFile.IniReadValue(mc_package, "download_path").Trim();
        }

        /// <summary>
        /// Writes the content as given, without trimming. It is the only write in this class.
        /// </summary>
        public void writeSd_save_path(String content)
        {
            m_iniFile.IniWriteValue(mc_package, "sd_save_path", content);
        }

        public String getSd_map_dir()
        {
            return m_iniFile.IniReadValue(mc_package, "sd_map_dir").Trim();
        }

        public String getResumeDownload()
        {
            return m_iniFile.IniReadValue(mc_package, "resumeDownload").Trim();
        }

        public String getCheckDownloadRarExist()
        {
            return m_iniFile.IniReadValue(mc_package, "checkDownloadRarExist").Trim();
        }

        public String getFileCompare()
        {
            return m_iniFile.IniReadValue(mc_package, "fileCompare").Trim();
        }

        public String getBuyOnline()
        {
            return m_iniFile.IniReadValue(mc_package, "buyOnline").Trim();
        }

        public String getInvoice()
        {
            return m_iniFile.IniReadValue(mc_package, "invoice").Trim();
        }

        public String[] getNow_models()
        {
           // Uses the same comma rules as getBackup_server. MyUtilitySignleton caches this list on
           // its first read.
           return m_iniFile.IniReadValue(mc_package, "now_models").Trim().Split(',');
        }

        public String getToolTitle()
        {
            return m_iniFile.IniReadValue(mc_package, "toolTitle").Trim();
        }
        
        public String getNoCheckUpdate()
        {
            return m_iniFile.IniReadValue(mc_package, "noCheckUpdate").Trim();
        }

        public String getSd_initial_file()
        {
            return m_iniFile.IniReadValue(mc_sd_tool, "sd_initial_file").Trim();
        }

        public String getSd_tool_dir()
        {
            return m_iniFile.IniReadValue(mc_sd_tool, "sd_tool_dir").Trim();
        }

        public String[] getNo_update_model()
        {
            // Uses the same comma rules, but reads from the MODEL section.
            return m_iniFile.IniReadValue(mc_model, "no_update_model").Trim().Split(',');
        }

        public String[] getStandard_models()
        {
           // Uses the same comma rules, reading from the MODEL section.
           return m_iniFile.IniReadValue(mc_model, "standard_models").Trim().Split(',');
        }

        public String[] getUpdateOneHModels()
        {
            // Reads Only_1H from the License section with the same comma rules.
            return m_iniFile.IniReadValue(mc_updateOneHModel, "Only_1H").Trim().Split(',');
        }
    }
}
