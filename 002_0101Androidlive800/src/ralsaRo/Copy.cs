/*
 * Copies and deletes files and folder trees with retry loops, and can report progress to a
 * progress bar and label on a form. For the reporting copy, the caller sets the form, progress
 * bar, status label, display format and total file count before calling copyFolderUI, then reads
 * isSuccess and getSpaceIsOK; calFileCount can supply the total. copyFolderUI walks subfolders
 * before files, increments one running counter for every file across the recursion, and posts each
 * update to the form's thread with BeginInvoke. CopyFolder is a separate recursive copy with no
 * progress, space checks or stop flags. The file helpers retry up to five times with growing waits
 * and report only the last failure.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using ralsaRo;

namespace ralsaRo
{
    class Copy
    {
        Form m_form;
        ProgressBar m_progressBar;
        Label m_showStatusLabel;
        /// <summary>
        /// Denominator for the progress display, set through setTotalFileCount.
        /// </summary>
        int m_totalFileCount;
        /// <summary>
        /// Running count of files started by copyFolderUI. Only the constructor sets it to zero, so
        /// each progress run needs a new Copy instance.
        /// </summary>
        int m_nowCopyCount;        
        /// <summary>
        /// Cleared by a failed folder creation or file copy in copyFolderUI, which stops that walk;
        /// isSuccess returns it.
        /// </summary>
        bool m_success = true;
        /// <summary>
        /// Cleared when a file is larger than the destination drive's free space, which stops
        /// copyFolderUI.
        /// </summary>
        bool m_spaceOK = true;
        /// <summary>
        /// Format string for the status label: {0} is the running count, {1} the total and {2} the
        /// file name, as filled in by showCopyUI.
        /// </summary>
        string m_copyUIText = "";

        public Copy() 
        {
            m_success = true;
            m_nowCopyCount = 0;            
        }

        public void setForm(Form form)
        {
            m_form = form;
        }

        //傳入 Progressbar 物件
        public void setProgressBar(ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }

        //傳入 Label 物件
        public void setStatusLabel(Label statusLabel)
        {
            m_showStatusLabel = statusLabel;
        }

        //匯入總檔案數量
        public void setTotalFileCount(int totalCount)
        {
            m_totalFileCount = totalCount;
        }

        //確認 複製 或 刪除 成功
        public bool isSuccess()
        {
            return m_success;
        }

        //確認 空間足夠
        public bool getSpaceIsOK()
        {
            return m_spaceOK;
        }

        //設定 複製期間UI 顯示文字
        public void setCopyUIText(string copyUIText)
        {
            m_copyUIText = copyUIText;
        }


        /// <summary> 
        /// 計算檔案夾下 (含子檔案夾) 的 總檔案數量 。
        /// </summary>        
        public void calFileCount(string srcFolder, ref int totalFileCount)
        {
            // Adds to totalFileCount rather than setting it, so the caller must start it at zero.
            // Folders themselves are not counted. Example: a folder with two files and one
            // subfolder holding three files adds 5.
            string[] dirs = System.IO.Directory.GetDirectories(srcFolder);
            for (int i = 0; i < dirs.Length; i++)
            {
                calFileCount(dirs[i], ref totalFileCount);
            }
            string[] files = System.IO.Directory.GetFiles(srcFolder);
            totalFileCount += files.Length;

        } 


        /// <summary> 
        /// 建立資料夾 
        /// </summary> 
        public bool CreateDir(string path, string className)
        {
            bool result = false;
            int retryCount = 0;
            int MaxRetryCount = 5;

            // After a successful create, the next pass sees the folder exists and returns true.
            // Each IOException waits 500 ms times the attempt number (500, 1000, up to 2500 ms),
            // and the fifth one shows a message, logs and leaves result false. Other exception
            // types are not caught here and reach the caller.
            while (retryCount < MaxRetryCount)
            {
                try
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        result = true;
                        retryCount = MaxRetryCount + 1;
                        break;
                    }
                    else
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                catch (IOException ex)
                {
                    Thread.Sleep(500 * (retryCount + 1));
                    if (++retryCount == MaxRetryCount)
                    {
                        MessageBox.Show(className + " --> CreateDir( " + path + " ) fail:" + Environment.NewLine + ex.ToString());
                        LogSingleton.instance().writeLog(className + " --> CreateDir( " + path + " ) fail: " + ex.ToString(), enum_logStatus.System_infor_error);                        
                    }
                }
            }//while
            return result;
        }


        /// <summary> 
        /// 複製檔案 
        /// 備註 : 所謂 dest 指的是包含 檔名在內 
        /// 範例 copyFile("C:\\nokia.exe" , "G:\\test\\nokia.exe" );
        /// </summary>
        public bool CopyFile(string src, string dest, string className)
        {
            bool result = false;
            int retryCount = 0;
            int MaxRetryCount = 5;

            while (retryCount < MaxRetryCount)
            {
                try
                {                    
                    // Overwrites an existing dest. Any exception is retried with the same 500
                    // ms-step backoff; after the fifth failure the error is shown and logged and
                    // false is returned.
                    System.IO.File.Copy(src, dest, true);
                    retryCount = MaxRetryCount + 1;

                    result = true;
                    break;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500 * (retryCount + 1));
                    if (++retryCount == MaxRetryCount)
                    {
                        MessageBox.Show(className + " --> CopyFile(" + src + "," + dest + ") fail:" + Environment.NewLine + ex.ToString());
                        LogSingleton.instance().writeLog(className + " --> CopyFile(" + src + "," + dest + ") fail:" + ex.ToString(), enum_logStatus.System_infor_error);
                    }
                }
            }//while
            return result;
        }



        /// <summary> 
        /// 刪除檔案 
        /// 備註 : 所謂 dest 指的是包含 檔名在內 
        /// 範例 DeleteFile( "G:\\test\\nokia.exe" );
        /// </summary>
        public bool DeleteFile(string dest , string className)
        {
            bool result = false;
            int retryCount = 0;
            int MaxRetryCount = 5;

            while (retryCount < MaxRetryCount)
            {
                try
                {
                    // File.Delete does not throw when the file is absent, so a missing dest counts
                    // as success.
                    System.IO.File.Delete(dest);

                    retryCount = MaxRetryCount + 1;
                    result = true;

                    break;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500 * (retryCount + 1));
                    if (++retryCount == MaxRetryCount)
                    {
                        MessageBox.Show( className + " --> DeleteFile(" + dest + ") fail:" + Environment.NewLine + ex.ToString());
                        LogSingleton.instance().writeLog("[錯誤] " + className + "--> DeleteFile(" + dest + ") , 錯誤 ex --> " + ex.ToString(), enum_logStatus.System_infor_error);
                    }
                }

                // This 10 ms pause runs only after a failed attempt, because success breaks out
                // first.
                Thread.Sleep(10);
            }//while
            return result;
        }

        /// <summary>
        /// 刪除檔案夾 -- 不含檔案
        /// </summary>        
        /// <param name="dest">資料夾路徑</param>   
        public bool DeleteEmptyDir(string dest , string className)
        {
            // A missing folder returns true at once. An existing one is removed with its contents,
            // using the same five-attempt backoff as the other helpers.
            if( !System.IO.Directory.Exists( dest ) )
                return true;

            bool result = false;
            int retryCount = 0;
            int MaxRetryCount = 5;

            while (retryCount < MaxRetryCount)
            {
                try
                {
                    //第一個參數 :欲刪除的資料夾、第二個參數 : 是否 recursive --> 刪除 此資料夾所有檔案及子檔案夾
                    System.IO.Directory.Delete(dest, true);

                    retryCount = MaxRetryCount + 1;
                    result = true;
                    break;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500 * (retryCount + 1));

                    if (++retryCount == MaxRetryCount)
                    {
                        MessageBox.Show(className + " --> DeleteEmptyDir(" + dest + ") fail:" + Environment.NewLine + ex.ToString());
                        LogSingleton.instance().writeLog("[錯誤] " + className + " --> DeleteEmptyDir(" + dest + ") , 錯誤 ex --> " + ex.ToString(), enum_logStatus.System_infor_error);                                                
                    }
                }

                Thread.Sleep(10);
            }//while            
            return result;
        }


        /// <summary> 
        /// 複製檔案夾及檔案 
        /// 備註 : destinationPath 為目的地 -- ex : "C:\\move in\\NDSTemp" + 1 ;
        /// 備註 : sourcePath      為來源資料夾 ex: "C:\\SDK" ; -- 複製 c:\\sdk 內全部檔案
        /// 
        /// 圖示 :                 
        ///                  B       D
        /// a 複製到 destinationPath\\A  變成 a \\A\\B
        ///                          \\D
        /// </summary> 
        public void copyFolderUI(string src, string dest)
        {
            try
            {
                // A folder that cannot be created sets m_success to false, so the file loop below
                // returns before copying anything.
                m_success = CreateDir(dest, "Copying.cs --> copyFolderUI() ");

                Thread.Sleep(20);

                // Subfolders are copied depth-first before this folder's files. The check before
                // each recursion skips the remaining subfolders once space or a copy has failed
                // deeper down.
                string[] dirs = Directory.GetDirectories(src);

                for (int i = 0; i < dirs.Length; i++)
                {
                    //複製中斷 (1)空間不足 OR (2)因有檔案被佔 m_success 會成為false
                    if (!m_spaceOK || !m_success)
                        break;

                    string filename = Path.GetFileName(dirs[i]);

                    copyFolderUI(dirs[i], dest + "\\" + filename);
                }


                //複製原資料夾檔案到目標路徑
                string[] files = Directory.GetFiles(src);

                for (int i = 0; i < files.Length; i++)
                {
                    //判斷複製一個檔案是否空間足夠
                    if (!judgeSpace(dest, files[i]))
                    {
                        // Space is checked file by file against the current free space. A failed
                        // check sets the flag and ends this folder's file loop, and the parent's
                        // subfolder loop then sees the flag and skips the remaining subfolders.
                        m_spaceOK = false;
                        return;
                    }

                    //假如第一個檔案被佔住 m_progressBar m_showStatusLabel 操作失效 θ_θ
                    if (!m_success)
                        return;

                    Thread.Sleep(20);
                    // The counter is incremented and passed as an argument to BeginInvoke. The
                    // posted update therefore shows this file's number even if the UI thread runs
                    // it later.
                    m_nowCopyCount++;
                    string filename = Path.GetFileName(files[i]);

                    //UI 畫面通知                                    
                    m_form.BeginInvoke(new Action<int, string>((nowCount, nowCopyFileName) =>
                    {
                        showCopyUI(nowCount, nowCopyFileName);
                    }), m_nowCopyCount, filename);
                    //以上兩個參數是負責UI秀出複製的正確相關訊息(幾號和檔名)
                    //所有前置複製作業都處理完了才呼叫下面做真正的複製動作，最多嘗試五次複製，其中一次成功
                    //就會Break通知為複製成功
                    m_success = CopyFile(files[i], dest + "\\" + filename, "Copying.cs --> copyFolderUI");

                }//for                

            }
            catch (Exception excter)
            {
                // Any unexpected error, such as an unreadable folder, is shown and logged, and
                // ends the walk at this level with m_success false.
                MessageBox.Show("Copy.cs --> copyFolderUI() " + excter.ToString());
                LogSingleton.instance().writeLog("Copy.cs --> copyFolderUI() 發生錯誤 ex : " + excter.ToString(), enum_logStatus.System_infor_error);
                m_success = false;
            }

        }

        /// <summary>
        /// DriveInfo takes the root of the destination folder path, so the free space is that of
        /// the drive being copied to.
        /// </summary>
        private bool judgeSpace(string Drivepath, string copyToFilePath)
        {
            //都轉換成 double 型態
            DriveInfo destDrivePath = new DriveInfo(Drivepath);

            //取得此磁碟可存放的大小
            double goalDiskSpace = destDrivePath.TotalFreeSpace;

            //取得複製的檔案大小
            FileInfo fileSize = new FileInfo(copyToFilePath);

            double file_totalSpace = fileSize.Length;

            // Only this one file is compared with the drive's free space at this moment; both
            // values are held as double.
            if (goalDiskSpace >= file_totalSpace)
                return true;
            else
                return false;
        }

        /// <summary> 
        /// 刷新UI介面 
        /// </summary> 
        public void showCopyUI(int nowCount, string nowCopyFileName)
        {
            // Runs on the form's thread through BeginInvoke. Maximum is set before Value so that
            // Value stays within range as long as the count does not exceed the total. Example:
            // with the format "{0}/{1} {2}", count 3, total 10 and file "a.dat", the label reads
            // "3/10 a.dat".
            m_progressBar.Maximum = m_totalFileCount;
            m_progressBar.Value = nowCount;

            string changeText = string.Format(m_copyUIText, nowCount, m_totalFileCount, nowCopyFileName);

            m_showStatusLabel.Text = changeText;            
        }




        /// <summary>
        /// 刪除含有檔案的資料夾 
        /// </summary>
        public void deleteFolder(string target_dir)
        {
            // Clears attributes first so read-only files can be deleted, empties the subfolders
            // recursively, then removes the now-empty folder non-recursively. Errors are only
            // logged, so a partial delete can leave some content, and the caller gets no result.
            try
            {
                string[] files = Directory.GetFiles(target_dir);
                string[] dirs = Directory.GetDirectories(target_dir);

                foreach (string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }


                foreach (string dir in dirs)
                {
                    deleteFolder(dir);
                }

                Directory.Delete(target_dir, false);
            }
            catch (Exception exception)
            {
                LogSingleton.instance().writeLog("於 Copy --> deleteFolder() 發生錯誤 : " + exception.ToString(), enum_logStatus.System_infor_error);
            }
        }


        /// <summary> 
        /// 複製檔案夾及檔案 
        /// 備註 : destinationPath 為目的地 -- ex : "C:\\move in\\NDSTemp" + 1 ;
        /// 備註 : sourcePath      為來源資料夾 ex: "C:\\SDK" ; -- 複製 c:\\sdk 內全部檔案
        /// </summary> 
        public void CopyFolder(string sourceFolder, string destFolder, bool deleteBeforeCopy)
        {
            // A missing source returns without creating the destination.
            if (!Directory.Exists(sourceFolder))
                return;

            //刪除目的地資料夾 ex : "C:\\move in\\NDSTemp" + 1
            try
            {
                // Only the top-level call can clear the destination; recursive calls pass false.
                // Existing files in subfolders are therefore overwritten rather than removed
                // first.
                if (deleteBeforeCopy)
                {
                    if (Directory.Exists(destFolder))
                    {
                        DeleteEmptyDir(destFolder, "Copy.cs --> CopyFolder() ");
                    }
                }//if

                CreateDir(destFolder, "Copying.cs --> CopyFolder");

            }
            catch (Exception exception)
            {
                MessageBox.Show("Copy.cs --> CopyFolder() " + exception.Message);
                LogSingleton.instance().writeLog("Copy.cs --> CopyFolder() --> 發生錯誤 1 ex : " + exception.ToString(), enum_logStatus.System_infor_error);
            }

            try
            {
                //複製原資料夾檔案到目標路徑
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);

                    // A file that still fails after five attempts is reported inside CopyFile, and
                    // copying continues with the next file.
                    CopyFile(file, dest, "Copying.cs --> CopyFolder");

                    Thread.Sleep(20);
                }


                //其餘檔案夾的檔案
                string[] folders = Directory.GetDirectories(sourceFolder);

                //ex : facedir--> C:\\move in\\NDSTemp 
                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    string dest = Path.Combine(destFolder, name);

                    // Here files are copied before subfolders, the reverse of copyFolderUI.
                    CopyFolder(folder, dest, false);
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Copy.cs --> CopyFolder() " + exception.ToString());
                LogSingleton.instance().writeLog("Copy.cs --> CopyFolder() --> 發生錯誤 2 ex : " + exception.ToString(), enum_logStatus.System_infor_error);
            }
        }
    }//class
}
