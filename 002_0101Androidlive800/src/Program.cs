/*
 * Entry point of the main program: after installing the same startup-folder assembly resolver, it
 * checks two skip flags and opens either the main window directly or the CheckVersion window.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ralsaRo
{
    static class Program
    {
        /// <summary>
        /// 主程式進入點
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Mono 以含 '\' 的路徑啟動程式時 , 找不到程式目錄中的組件 : 從 StartupPath 載入
            AppDomain.CurrentDomain.AssemblyResolve += delegate (object sender, ResolveEventArgs args)
            {
                string dll = Path.Combine(Application.StartupPath, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
            };

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Kept in a local because its flag is both read and written below.
            UpdateConfig updateConfig = MyUtilitySignleton.instance().getUpdateConfigIni();

            //更新程式剛更新完主程式 , 或設定為不檢查更新 , 直接開啟主視窗
            if (updateConfig.getNoCheckUP().Equals("1") || MyUtilitySignleton.instance().getSystemIni().getNoCheckUpdate().Equals("1"))
            {
                LogSingleton.instance().writeLog("Program.cs --> Main() 不檢查版本 , 直接開啟主視窗", enum_logStatus.System_infor);
                // Reset whichever flag caused the skip, so the next start checks the version again
                // unless the System ini setting is exactly "1"; a value such as "true" never
                // skips.
                updateConfig.writeNoCheckUP("0");
                Application.Run(new Form1());
            }
            else
            {
                Application.Run(new CheckVersion());
            }
        }
    }
}
