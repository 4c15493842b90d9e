/*
 * Provides one process-wide helper through instance(). It lazily builds and caches the language,
 * update and system INI readers, and it offers text and size formatting plus a way to close
 * another window by its title. instance() uses double-checked locking on a volatile field guarded
 * by a Mutex. Each getter after it creates its object on the first call and returns the same
 * object from then on.
 */
using System;
using System.Security.Cryptography;

using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace ralsaRo
{
    sealed class MyUtilitySignleton
    {
		///convenient functions
        //close system dialog.
        [DllImport("USER32.DLL")]
        static extern IntPtr FindWindow(String lpClassName, String lpWindowName);
        [DllImport("user32.Dll")]
        static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        //singleton pattern
        static volatile MyUtilitySignleton ms_myUtility;
        /// <summary>
        /// An unnamed Mutex, so it only coordinates threads within this process.
        /// </summary>
        static readonly Mutex ms_mutex = new Mutex();
        Language m_language;
        UpdateConfig m_updateIni;
        SystemIni m_systemIni;
        MyUtilitySignleton() { }

        //5 minutes server time out for credit value.
        public int m_serverTimeOut = 5 * 60 * 1000;

        String[] m_canSelectModels;

        /// <summary>
        /// The outer null check avoids taking the Mutex once the instance exists. The inner check
        /// covers a thread that created it while this one was waiting.
        /// </summary>
        public static MyUtilitySignleton instance()
        { 
            if (ms_myUtility == null)
            {
                ms_mutex.WaitOne();
                if (ms_myUtility == null)
                {
                    ms_myUtility = new MyUtilitySignleton();   
                }
                ms_mutex.ReleaseMutex();
            }
            return ms_myUtility;
        }

        
        public Language getLanguageIni()
        {
            if (m_language == null)
            {
                String sSpFile = getLanguageFile_path();
                m_language = new Language(sSpFile);
            }
            
            return m_language;
        }

        /// <summary>
        /// For a culture named en-US this gives StartupPath\Lang\en-US.ini. If that file is missing
        /// it falls back to default.ini, whose existence is not checked.
        /// </summary>
        private String getLanguageFile_path()
        {
            //get current language.
            String lang = Thread.CurrentThread.CurrentCulture.Name;
            String path = Application.StartupPath + @"\Lang\" + lang + ".ini";

            if (!File.Exists(path))
            {
                path = Application.StartupPath + @"\Lang\default.ini";
            }

            return path;
        }

        public UpdateConfig getUpdateConfigIni()
        {
            if (m_updateIni == null)
            {
                m_updateIni = new UpdateConfig();
            }

            return m_updateIni;
        }

        public SystemIni getSystemIni()
        {
            if (m_systemIni == null)
            {
                String iniPath = Application.StartupPath + @"\Config\System.ini";
                m_systemIni = new SystemIni(iniPath);
            }

            return m_systemIni;
        }

        /// <summary>
        /// Each '|'-separated piece is followed by a newline, so "a|b" becomes "a", newline, "b",
        /// newline. A null argument throws at Split.
        /// </summary>
        public string sectionText(String content)
        {
            string println = "";
            String[] linetext = content.Split('|');

            foreach (String s in linetext)
            {
                println += s;
                println += Environment.NewLine;
            }

            return println;
        }

        /// <summary>
        /// Counts the separators rather than the pieces: "a|b|c" gives 2, and text without '|'
        /// gives 0.
        /// </summary>
        public Int32 sectionText_Count(String content)
        {
            String[] linetext = content.Split('|');
            return linetext.Length - 1;
        }

        /// <summary>
        /// 500 gives "500 Byte". 2048 gives floor(2048/1024) = 2, which is "2 KB". 3,145,728 gives
        /// 3072 KB, which is above 1024, so floor(30720/1024) = 30 and 30/10 gives "3 MB". Exactly
        /// 1024 KB stays "1024 KB".
        /// </summary>
        public String convertPC_unit(double value)
        {
            //2014/01/18 new Regulation
            String sShow = "";
            if (value >= 1024)
            {
                value = Math.Floor(value / 1024);
                if (value > 1024)
                {
                    value = Math.Floor(value * 10 / 1024);
                    sShow = (value / 10) + " MB";
                }
                else
                {
                    sShow = value + " KB";
                }
            }
            else
            {
                sShow = value + " Byte";
            }

            return sShow;
        }

        /// <summary>
        /// With a null class name, FindWindow matches on the window title only. PostMessage queues
        /// the message and returns without waiting, and the method does nothing if no window
        /// matches.
        /// </summary>
        public void closeWindow(String windowName)
        {
            IntPtr handle = FindWindow(null, windowName);
            if (handle != IntPtr.Zero)
            {
                PostMessage(handle, 0x0010, 0, 0);
            }
        }

        /// <summary>
        /// The model list is read from the INI only once, so later changes to the file are not
        /// seen.
        /// </summary>
        public String[] get_canSelectModels()
        {
            if (m_canSelectModels == null)
            {
                m_canSelectModels = getSystemIni().getNow_models();
            }
            return m_canSelectModels;
        }
    }
}
