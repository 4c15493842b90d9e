/*
 * Runs a pending update of the main program before it starts. On load it checks that getBegain
 * returns "1" and that temp\Banana2Version.txt exists under m_updateRoot; if both hold, it starts
 * UpgradeThreadFunction on a pool thread. That worker reads the path list, deletes the old files
 * and folders, downloads each path into m_updateRoot and, on success, resets the settings and
 * removes temp. Worker UI changes go through BeginInvoke. The final step either launches the main
 * executable and exits, or shows FailMessageBox, whose answer returns through m_whenFailAgainDo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Net;
using ralsaRo;

namespace Update
{
    public partial class CheckVersion : Form
    {
        /// <summary>
        /// Settings source for server, tool name and the begin flag; also written by changeSetting
        /// after a successful update.
        /// </summary>
        private UpdateSystemIni m_systemIni = new UpdateSystemIni();

        //主程式所在的根目錄
        private string m_updateRoot = "";

        private Sectionini m_section = new Sectionini();
        private String m_updateUri = "";
        /// <summary>
        /// Tool name plus ".exe"; started from m_updateRoot once every download has succeeded.
        /// </summary>
        private String m_mainAppName = "";

        private ToolType m_toolType = ToolType.SD;

        /// <summary>
        /// 使用者在失敗視窗中是否選擇重新更新
        /// </summary>
        public bool m_whenFailAgainDo;

        #region CheckVersionUI

        private TabControl tabControl1;
        private TabPage CheckPage;
        private Label CheckPage_check;
        private TabPage ResultPage;
        private Button ResultPage_close;
        private Label ResultPage_result;
        private TabPage UpdatePage;
        private ProgressBar UpdatePage_progressbar;
        private Label UpdatePage_infor;
        /// <summary>
        /// Supplies every string shown on the pages and in FailMessageBox, loaded from the file
        /// LanguagePath returns.
        /// </summary>
        private UpdateLanguage m_language;
        /// <summary>
        /// Values are tab indices in tabControl1 and follow the order the designer adds the pages:
        /// CheckPage 0, ResultPage 1, UpdatePage 2.
        /// </summary>
        private enum CheckVersion_Page
        {
            CheckPage = 0,
            UpdatePage = 2,
            ResultPage = 1,
        }

        private enum ToolType
        {
            SD = 1,
            Android = 2,
            WinCE = 3,
        }

        //停用切換分頁的Ctrl快捷鍵
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The designer places tabControl1 at (-5,-23) so the tab headers sit off-screen;
            // swallowing these keys by returning true means only code can change pages.
            switch (keyData)
            {
                case Keys.Control | Keys.Tab:
                    return true;
                case Keys.Control | Keys.End:
                    return true;
                case Keys.Control | Keys.PageDown:
                    return true;
                case Keys.Control | Keys.PageUp:
                    return true;
                case Keys.Control | Keys.Home:
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        //設定下載來源
        private void setUpdateUri()
        {
            m_updateUri = "";
            m_mainAppName = "";

            m_systemIni.getDownloadMode();
            
            string webIp = m_systemIni.getServer();
            string toolName = m_systemIni.getToolName();

            m_updateUri = "http://" + webIp + "/Android/" + toolName + "/update/download";
            m_mainAppName = toolName + ".exe";
        }
        #endregion CheckVersionUI

        /// <summary>
        /// 在主程式執行前先行check version，並可upgrade，可指定下載來源
        /// </summary>
        public CheckVersion()
        {
            // Must run first, because the lines below use ResultPage_close and the form properties
            // it creates.
            InitializeComponent();

            #region 去除畫面上的細項
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            #endregion 

            // Kept hidden until a result page is shown, so the user cannot exit while an update is
            // running.
            ResultPage_close.Visible = false;
            
            //For get local Update application path
            int appNameBeginIndex = Application.StartupPath.LastIndexOfAny(new char[] { '\\', '/' });
            // Drops the last path segment of the startup folder, e.g. "C:\App\UpdateTool" gives
            // "C:\App", so the updater works on the folder one level above its own.
            m_updateRoot = Application.StartupPath.Substring(0, appNameBeginIndex);

            LanguagePath languagePath = new LanguagePath();
            string filePath = languagePath.getLanguageFile();
            m_language = new UpdateLanguage(filePath);

            // Runs after m_language is built and reads the server and tool name from the settings
            // at construction time.
            setUpdateUri();
        }


        private void CheckVersion_Load(object sender, EventArgs e)
        {
            ResultPage_close.Text = m_language.getTrClose().Trim();
            // The same file getAllMainProgramUris later reads; its presence is what marks an
            // update as available.
            bool isNeedUpdate = File.Exists(m_updateRoot + "\\temp\\Banana2Version.txt");
            
            //需要更新且有必要檔案
            if (m_systemIni.getBegain().Equals("1"))
            {
                if (isNeedUpdate)
                {
                    // Returning here leaves the form on the update page; the pool thread lets Load
                    // finish so the form can paint while files download.
                    tabControl1.SelectedIndex = (int)CheckVersion_Page.UpdatePage;
                    ThreadPool.QueueUserWorkItem(new WaitCallback(UpgradeThreadFunction));
                    return;
                }
            }

            //已為最新
            tabControl1.SelectedIndex = (int)CheckVersion_Page.ResultPage;
            // Reached when the flag is not "1" or the version file is missing: red "not needed"
            // text and the close button are shown.
            ResultPage_result.ForeColor = System.Drawing.Color.Red;
            ResultPage_result.Text = m_section.section(m_language.getTrNotNeedUpdate().Trim());
            ResultPage_close.Visible = true;
        }

        //遞迴刪除舊檔案，略過例外目錄、temp目錄與解除安裝檔案
        private void deleteOldData(string dst, ref string exceptionDirName)
        {
            // Depth first: each subfolder is emptied before the files at this level. Exclusions
            // are substring tests on the backslash-normalized full path, so any file under a
            // "\UpdateTool\" or "\temp\" segment survives, e.g. root\UpdateTool\Update.exe. A
            // failure is caught inside the call where it happens, so the caller's loop goes on
            // with its next folder.
            try
            {
                string[] dirs = Directory.GetDirectories(dst);
                for (int i = 0; i < dirs.Length; i++)
                {
                    deleteOldData(dirs[i], ref exceptionDirName);
                }

                string[] files = Directory.GetFiles(dst);
                for (int i = 0; i < files.Length; i++)
                {
                    string fileName = files[i].Replace('/', '\\');
                    if (!fileName.Contains(exceptionDirName) && !fileName.Contains("\\temp\\") && !fileName.Contains("\\unins000.dat") && !fileName.Contains("\\unins000.exe") && File.Exists(files[i]))
                    {
                        FileInfo fileattribute = new FileInfo(files[i]);
                        // Read-only files are set to Normal first, because File.Delete refuses to
                        // remove read-only files.
                        if (fileattribute.Attributes.ToString().IndexOf("ReadOnly") != -1)
                            fileattribute.Attributes = FileAttributes.Normal;

                        File.Delete(files[i]);
                    }
                }

                Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                MessageBox.Show("deleteOldData() " + ex.ToString());
            }
        }

        //刪除舊的目錄，保留UpdateTool、temp與Log目錄
        private void deleteOldDataDirs(string dst)
        {
            try
            {
                // Only the top-level folders of dst are examined. A folder is kept if its full
                // path contains "\UpdateTool", "\temp" or "\Log" anywhere, so names such as
                // "\Logs" or "\template" are kept too.
                string[] dirs = Directory.GetDirectories(dst);
                foreach (string dir in dirs)
                {
                    string dirName = dir.Replace('/', '\\');
                    if (!dirName.Contains("\\UpdateTool") && !dirName.Contains("\\temp") && !dirName.Contains("\\Log"))
                    {
                        Directory.Delete(dir, true);
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("deleteOldDataDirs() " + ex.ToString());
            }
        }

        //升级
        private void UpgradeThreadFunction(object value)
        {
            // The worker runs on a pool thread, so every control change is marshalled back with
            // BeginInvoke.
            this.BeginInvoke((Action)(() =>
            {
                UpdatePage_infor.Text = m_section.section(m_language.getTrPrepareUpdate().Trim());
            }));

            // Reset on each run, because a retry reuses this form and reruns the whole worker.
            m_updateToolUpgradeIsSuccess = true;
            // The list is read before deletion; the temp folder holding the version file is
            // excluded from deletion anyway.
            getAllMainProgramUris();

            #region 刪除舊的主程式檔案
            string exceptionDirName = "\\UpdateTool\\";
            deleteOldData(m_updateRoot, ref exceptionDirName);
            System.Threading.Thread.Sleep(150);

            deleteOldDataDirs(m_updateRoot);
            System.Threading.Thread.Sleep(500);
            #endregion

            //For get the new Web Ip
            string webIp = m_systemIni.getServer();

            #region 更新主程序档案
            foreach (string downloadUri in m_updateUriList)
            {
                double maxSize = 0;
                FileStream fs = null;
                HttpWebRequest request = null;
                HttpWebResponse response = null;

                try
                {
                    string position = m_updateUri + downloadUri;

                    request = (HttpWebRequest)WebRequest.Create(position);
                    request.AllowAutoRedirect = true;
                    // This 30 second limit covers GetResponse; the 10 second ReadTimeout set below
                    // limits each Read.
                    request.Timeout = 30000;
                    response = (HttpWebResponse)request.GetResponse();

                    maxSize = response.ContentLength;
                    Stream strmResult = response.GetResponseStream();                                                        

                    byte[] data = null;
                    // Buffer sizing: an unknown length (-1) or one over 40960 bytes gets 40 KB;
                    // under 10 bytes gets the exact length; otherwise a tenth, e.g. 5000 bytes
                    // gives a 500-byte buffer and about ten reads. A zero-length file gets an
                    // empty buffer, Read returns 0 and the loop ends after one pass.
                    if (maxSize > 40 * 1024 || maxSize < 0)
                    {
                        data = new byte[40 * 1024];
                    }
                    else if (maxSize < 10)
                    {
                        data = new byte[(int)maxSize];
                    }
                    else
                    {
                        data = new byte[(int)(maxSize / 10)];
                    }

                    // Turns the URL path into a relative local path, e.g. "/bin/x.dll" becomes
                    // "\bin\x.dll"; iPos is then 4, so root+"\bin" is created. A file at the top
                    // level has iPos 0 and needs no folder.
                    string name = downloadUri.Replace("/", "\\");

                    int iPos = name.LastIndexOf("\\");

                    if (iPos > 0 && !Directory.Exists(m_updateRoot + name.Substring(0, iPos)))
                    {
                        Directory.CreateDirectory(m_updateRoot + name.Substring(0, iPos));
                    }

                    // FileMode.Create replaces any file left at the target path.
                    fs = new FileStream(m_updateRoot + name, FileMode.Create, FileAccess.Write);
                    int size = 0;

                    int totalSize = 0;

                    strmResult.ReadTimeout = 10000;

                    //讀取並寫入檔案，同時更新進度
                    do
                    {
                        size = strmResult.Read(data, 0, data.Length);
                        totalSize += size;

                        // Percent is int over double, so real division, e.g. 2500 of 5000 shows
                        // 50. Maximum takes the larger of maxSize and totalSize, so Value stays in
                        // range when the length is -1 or too small.
                        Action action = () =>
                        {
                            string progressbar = m_section.section(m_language.getTrUpdateProgressBar().Trim());
                            if (maxSize < 10)
                            {
                                UpdatePage_infor.Text = string.Format(progressbar, name, "100");
                            }
                            else
                            {
                                UpdatePage_infor.Text = string.Format(progressbar, name, Math.Floor(totalSize / maxSize * 100));
                            }
                            UpdatePage_progressbar.Maximum = (int)Math.Max(maxSize, totalSize);
                            UpdatePage_progressbar.Value = totalSize;
                        };
                        this.BeginInvoke(action);

                        // The final Read returns 0; nothing is written and the loop stops.
                        if (size > 0)
                        {
                            fs.Write(data, 0, size);
                        }
                        Thread.Sleep(20);
                    } while (size > 0);

                    fs.Close();

                    response.Close();
                }
                catch
                {
                    // One failed file marks the whole run as failed, but the loop continues with
                    // the rest of the list.
                    m_updateToolUpgradeIsSuccess = false;
                    if (fs != null)
                        fs.Close();
                    if (response != null)
                        response.Close();
                }
                System.Threading.Thread.Sleep(800);
            }
            #endregion
            
            if (m_updateToolUpgradeIsSuccess)
            {
                // Settings are written before temp is removed, so the next start no longer sees
                // the begin flag.
                changeSetting();
                System.Threading.Thread.Sleep(100);

                deleteTempUpdateDir();
                System.Threading.Thread.Sleep(800);
                
                this.BeginInvoke((Action)(() =>
                {
                    UpdatePage_infor.Text = m_section.section(m_language.getTrUpdateMainProgramFinish().Trim());
                }));
                System.Threading.Thread.Sleep(2000);

                this.BeginInvoke((Action)(() =>
                {
                    ResultPage_result.ForeColor = System.Drawing.Color.Green;
                    ResultPage_result.Text = m_section.section(m_language.getTrOpenMainProgram().Trim());
                    tabControl1.SelectedIndex = (int)CheckVersion_Page.ResultPage;
                }));
                System.Threading.Thread.Sleep(2000);
            }

            // Runs whether or not the update succeeded, on the UI thread, because it shows a modal
            // dialog and may start a process.
            this.BeginInvoke((Action)(() =>
            {
                endUpdateToolUpgradeThreadFunction();
            }));
        }

        //升级信息执行
        private void endUpdateToolUpgradeThreadFunction()
        {
            // Cleared before the dialog so only the user's choice in FailMessageBox can set it.
            this.m_whenFailAgainDo = false;
            if (m_updateToolUpgradeIsSuccess)
            {
                //Main Application
                Hide();
                // The whole process exits right after launching the main program, which also ends
                // the message loop.
                Process.Start(m_updateRoot + "\\" + m_mainAppName);
                Thread.Sleep(50);
                Environment.Exit(Environment.ExitCode);
            }
            else
            {
                this.Hide();
                string failMessageText = m_section.section(m_language.getTrUpdateException().Trim());
                string failAgainBtnText = m_language.getTrAgainUpdate().Trim();
                string failCloseBtnText = m_language.getTrClose().Trim();
                FailMessageBox failMessageBox = new FailMessageBox(failMessageText, failAgainBtnText, failCloseBtnText);
                failMessageBox.Owner = this;
                // Blocks until the dialog closes; its handlers write m_whenFailAgainDo through
                // Owner, which is why Owner is set first.
                failMessageBox.ShowDialog();
                failMessageBox.Dispose();

                if (this.m_whenFailAgainDo)
                {
                    tabControl1.SelectedIndex = (int)CheckVersion_Page.UpdatePage;
                    UpdatePage_infor.Text = m_section.section(m_language.getTrPrepareUpdate().Trim());
                    this.Show();
                    // A retry reruns the full worker, including deletion, and reads the version
                    // file again.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(UpgradeThreadFunction));
                }
                else
                {
                    tabControl1.SelectedIndex = (int)CheckVersion_Page.ResultPage;
                    ResultPage_result.ForeColor = System.Drawing.Color.Red;
                    ResultPage_result.Text = m_section.section(m_language.getTrUpdateFail().Trim());
                    ResultPage_close.Visible = true;
                    this.Show();
                }
            }
        }

        //升级后状态
        private void changeSetting()
        {
            // With the begin flag at "0", the next Load takes the "not needed" path.
            m_systemIni.writeBegain("0");
            m_systemIni.writeNoCheckUP("1");
        }
       
        /// <summary>
        /// Shared between the worker and endUpdateToolUpgradeThreadFunction; set true at the start
        /// of each run and cleared by any failed download.
        /// </summary>
        private bool m_updateToolUpgradeIsSuccess = true;
        //從temp裡面讀出版本號清單
        private List<string> m_updateUriList = new List<string>();
        /// <summary>
        /// 獲取所有需要更新的路徑
        /// </summary>
        private void getAllMainProgramUris()
        {
            // Each line is a URL path. Lines containing "/UpdateTool/" are skipped, matching the
            // folder that deleteOldData keeps. If the file is missing, the list keeps its earlier
            // contents.
            string BananaVersionPath = m_updateRoot + "\\temp\\Banana2Version.txt";
            
            if (File.Exists(BananaVersionPath))
            {
                FileStream fs = new FileStream(BananaVersionPath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string tmpStrLine = "";

                // Cleared so a retry does not append duplicate entries.
                m_updateUriList.Clear();

                //為升級做準備工作
                while (sr.Peek() > -1)
                {
                    tmpStrLine = sr.ReadLine();

                    if (!tmpStrLine.Contains("/UpdateTool/"))
                    {
                        m_updateUriList.Add(tmpStrLine);
                    }
                }

                sr.Close();
            }
        }

        //删除temp目录，先删除目录下的内容(文件，文件夹)，然後再删除目录
        private void deleteTempUpdateDir()
        {
            Copy c = new Copy();
            string tempPath = m_updateRoot + "\\temp";
            if (Directory.Exists(tempPath))
            {
                c.deleteFolder(tempPath);
                Thread.Sleep(30);
                // If the folder still exists after deleteFolder, it is removed recursively.
                if (Directory.Exists(tempPath))
                    Directory.Delete(tempPath, true);
            }
        }

        //觸發關閉按鈕後的動作
        private void ResultPage_close_Click(object sender, EventArgs e)
        {
            // Exits the whole process rather than just closing the form.
            this.Hide();
            Thread.Sleep(30);
            Environment.Exit(Environment.ExitCode);
        }
    }
}
