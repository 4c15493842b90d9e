/*
 * Reads and writes keys in the System section of UpdateTool\Config\System.ini under the
 * application's start folder, through one IniFile opened in the constructor. Reads trim the stored
 * value, and writes store the value exactly as given.
 */
using System;
using System.Windows.Forms;

namespace ralsaRo
{
    class UpdateConfig
    {
        private IniFile m_iniFile;

        public UpdateConfig() 
        {
            m_iniFile = new IniFile(Application.StartupPath + "\\UpdateTool\\Config\\System.ini");
        }


        /// <summary>
        /// 取得 UpVer 
        /// </summary>
        public string getUpVer()
        {        
            return m_iniFile.IniReadValue("System", "UpVer").Trim();        
        }


        /// <summary>
        /// 取得 NoCheckUP 
        /// </summary>
        public string getNoCheckUP()
        {            
           return m_iniFile.IniReadValue("System", "NoCheckUP").Trim();            
        }


        /// <summary>
        /// 設定 NoCheckUP
        /// </summary>
        public void writeNoCheckUP(string value)
        {            
            m_iniFile.IniWriteValue("System", "NoCheckUP", value);            
        }

        /// <summary>
        /// 設定 Begain 
        /// </summary>
        public void writeBegain(string value)
        {
            m_iniFile.IniWriteValue("System", "Begain", value);
        }

    }//
}
