/*
 * Verifies that a copied directory tree matches its source file by file, using a native CRC
 * comparison routine, and reports progress to a WinForms form. The caller first supplies the form,
 * progress bar, status label, total file count and a format string through the setters;
 * calFileCount on the source tree gives that total. CheckDirFile then walks the tree, and
 * isSuccess reports the result afterwards. Progress updates go to the UI thread through
 * BeginInvoke, so the walk itself can run off that thread. One m_success flag is shared by every
 * recursion level and stops the walk at the first mismatch or exception.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;


namespace ralsaRo  
{
    class CRC
    {
        //@c.宣告dll檔案 import --> DllImport

        //================================@ DLL 檔區域 BEGIN
        #region DllImport("VCFileCompareDll.dll") 
        [DllImport("VCFileCompareDll.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "CheckFileCRC_VC")]
        public static extern Int32 CheckFileCRC_VC(String srcFile_unicode, String dstFile_unicode);  //支援中文 OK
        #endregion
        //================================@ DLL 檔區域 END

        int fileCheck(string srcFile, string dstFile)
        {
            // Thin wrapper that returns the native comparison result unchanged.
            return CheckFileCRC_VC(srcFile, dstFile);
        }

        Form m_form1;
        ProgressBar m_progressBar;
        Label m_showStatusLabel;
        /// <summary>
        /// Becomes ProgressBar.Maximum in showCopyUI. It must be at least the number of files
        /// CheckDirFile visits, otherwise the progress value would exceed the maximum.
        /// </summary>
        int m_totalFileCount;
        /// <summary>
        /// Running count shared by every recursive call. Only the constructor resets it, so a fresh
        /// instance is needed for each run.
        /// </summary>
        int m_nowCopyCount;
		/// <summary>
		/// Starts true and is set false by the first mismatch or exception. Every loop checks it,
		/// so the whole recursion unwinds.
		/// </summary>
		bool m_success = true;
        /// <summary>
        /// Composite format string filled with {0} the current count, {1} the total and {2} the
        /// current file name.
        /// </summary>
        string m_showUIText = "";

        public void setForm(Form form)
        {
            m_form1 = form;
        }

        public void setProgressBar(ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }
        public void setStatusLabel(Label statusLabel)
        {
            m_showStatusLabel = statusLabel;
        }
        public void setTotalFileCount(int totalCount)
        {
            m_totalFileCount = totalCount;
        }

        public bool isSuccess()
        {
            return m_success;
        }

        public void setShowUIText(string showUIText)
        {
            m_showUIText = showUIText;
        }


        public CRC()
        {
            m_success = true;
            //copy開始複製前,m_nowCopyCount必須要先歸0
            m_nowCopyCount = 0;
        }

        /// <summary>
        /// 計算目前來源端有多少檔案 , 用於 CRC 與 複製時 算總量
        /// </summary>
        /// <param name="src"></param>
        /// <param name="totalFileCount"></param>
        public void calFileCount(string src, ref int totalFileCount)
        {
            //所有存在的子資料夾 , 遞迴
            string[] childDirArray = Directory.GetDirectories(src);
            // Adds to the ref argument rather than assigning it, so the caller must start it at 0.
            // Example: a folder with 2 files and one subfolder holding 3 files adds 3 while
            // recursing, then 2, for a total of 5.
            for (int i = 0; i < childDirArray.Length; i++)
            {
                calFileCount(childDirArray[i], ref totalFileCount);
            }

            //把此目錄存的檔案資料加總
            string[] path = Directory.GetFiles(src);
            totalFileCount += path.Length;
        }

        
        /// <summary>
        /// Subfolders are handled before the files of the current folder. dest mirrors src by
        /// appending each folder name, so both trees must share the same layout. Exceptions are
        /// caught at each level and turn into m_success = false.
        /// </summary>
        public void CheckDirFile(string src, string dest)
        {
            try
            {
                #region 檢查目錄 , 遞迴分支情況

                //檢查所有存在的子資料夾 , 遞迴
                string[] childDirArray = Directory.GetDirectories(src);
                for (int i = 0; i < childDirArray.Length; i++)
                {
                    if (m_success == false)
                    {
                        break;
                    }
                    
                    //取出子目錄最後面資料夾名稱
                    var folderName = Path.GetFileName(childDirArray[i]);

                    // Builds the matching destination folder, e.g. src "A\maps" paired with dest
                    // "B" recurses with dest "B\maps".
                    CheckDirFile(childDirArray[i], dest + "\\" + folderName);
                }

                #endregion

                #region 檢查此目錄中的檔案 , 並抓取進度值

                //與 dest 目的地的檔案比對
                String[] path = Directory.GetFiles(src);
                for (int i = 0; i < path.Length; i++)
                {
                    if (m_success == false)
                    {
                        break;
                    }

                    //延遲 10 mini seconds 讓 UI 可以秀進度條
                    //在小媒體機台 - TS 更新黑畫面時會 LOCK 住 , 無法跳過 , 之前由於 100 mini seconds 太久 , 所以改 10
                    System.Threading.Thread.Sleep(10);

                    //#1 運作UI顯示
                    m_nowCopyCount++;

                    //找出檔名
                    var fileName = Path.GetFileName(path[i]);

                    //@? PBar progress bar.
                    Action<int, string> act = new Action<int, string>((nowCount, nowCopyFileName) =>
                    {
                        showCopyUI(nowCount, nowCopyFileName);
                    });

                    // The counter was already raised before the comparison, so a skipped or
                    // failing file still advances the bar. BeginInvoke queues the update without
                    // waiting, and the count and name are passed as arguments at queue time.
                    // setForm must have been called first, or m_form1 is null here.
                    m_form1.BeginInvoke(act, new object[] { m_nowCopyCount, fileName });
                    
                    //升級檔 'FREE_UPDATE.TXT' 沒有相對應的檔案，在此先略過CRC 
                    if (!path[i].ToLower().Contains("free_update.txt"))
                    {
						// Any file whose path contains free_update.txt, in any letter case, is
						// counted but never compared. The destination file is looked up by the
						// same name in the mirrored folder.
						int checkRes = fileCheck(path[i], dest + "\\" + fileName);
						if (checkRes != 1)
						{
							m_success = false;
							break;
						}
                    }
                }

                #endregion
            }
            catch(Exception ex)
            {
                //寫入Log檔
                LogSingleton.instance().writeLog("CRC.cs --> CheckDirFile() --> 發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);

                // An exception at any depth is logged and clears the flag; the callers' loops see
                // the cleared flag and stop.
                m_success = false;
            }
            
        }

        private void showCopyUI(int nowCount, string nowCopyFileName)
        {
            // Runs on the UI thread. Maximum is set before Value so the value stays in range
            // whenever the count does not exceed the total. Example: total 40, count 12 and format
            // "{0}/{1} {2}" give "12/40 a.dat".
            m_progressBar.Maximum = m_totalFileCount;
            m_progressBar.Value = nowCount;

            //it will be executed by lambda.
            string updateUIText = string.Format(m_showUIText, nowCount, m_totalFileCount, nowCopyFileName);
            m_showStatusLabel.Text = updateUIText;
        }
    }
}
