using System;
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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CheckVersion());
        }
    }
}
