/*
 * Appends timestamped lines to a per-day log file under the program folder, through one static
 * instance. A shared lock serializes writers, so lines from different threads do not interleave.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ralsaRo
{
    /// <summary>
    /// 寫入 Log 檔 : StartupPath\Log\yyyyMMdd.log , 多個執行緒同時寫入也安全
    /// </summary>
    class LogSingleton
    {
        static readonly LogSingleton ms_log = new LogSingleton();
        static readonly object ms_lock = new object();

        LogSingleton() { }

        public static LogSingleton instance()
        {
            return ms_log;
        }

        public void writeLog(string message, enum_logStatus status)
        {
            lock (ms_lock)
            {
                string logDir = Application.StartupPath + "\\Log";
                Directory.CreateDirectory(logDir);
                // The date is read on each call, so writes after midnight go to the next day's
                // file. Each line holds the time, the status name and the message.
                File.AppendAllText(logDir + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".log",
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [" + status + "] " + message + Environment.NewLine);
            }
        }
    }
}
