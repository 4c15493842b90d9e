/*
 * Entry point of the updater: it registers a resolver that loads assemblies the runtime cannot
 * find from the startup folder, then runs the CheckVersion window.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// 更新程式的進入點
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Mono 以含 '\' 的路徑啟動程式時 , 找不到程式目錄中的組件 : 從 StartupPath 載入
            AppDomain.CurrentDomain.AssemblyResolve += delegate (object sender, ResolveEventArgs args)
            {
                // Only the simple name is kept, so any requested version maps to the same dll
                // file.
                string dll = Path.Combine(Application.StartupPath, new AssemblyName(args.Name).Name + ".dll");
                // Returning null lets resolution fail as usual when no such dll exists.
                return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
            };

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CheckVersion());
        }
    }
}
