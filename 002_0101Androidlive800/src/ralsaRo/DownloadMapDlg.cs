/*
 * Runs a progress dialog that downloads a map package for one device model and then unpacks it
 * onto the given SD path, reporting a numeric outcome through getFinalResult. On load it either
 * deletes leftover data on the SD path first, with a marquee bar, or goes straight to downloading.
 * Both routes end by queueing startDownloadMap on the thread pool, and a result of 1 there queues
 * startUncompressRarThreadFunction. A separate pool thread blinks the status label until
 * m_isFinish is set. The worker threads change controls and call Close through BeginInvoke, or
 * pass the bar and label to DownloadUI and UncompressUI.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ralsaRo
{
    public partial class DownloadMapDlg : Form
    {
        String m_deviceID = "";
        String m_modelName = "";
        Server m_server;
        String m_sdPath = "";
        /// <summary>
        /// Set to true when the download fails or unpacking ends, and polled by start_ui_show to
        /// stop blinking.
        /// </summary>
        Boolean m_isFinish = false;

        /// <summary>
        /// Chooses between the resume and the fresh-download wording, and is passed on to
        /// DownloadUI.
        /// </summary>
        NOW_DOWNLOAD_STATUS m_downloadStatus;
        Android m_myAndroid = new Android();
        /// <summary>
        /// Stays 0 until a worker records an outcome. The values are 1 for success, -999 when
        /// server setup fails, -5 or -6 when unpacking fails, or any other non-1 code that
        /// DownloadUI left.
        /// </summary>
        int m_totalResult = 0;
        
        /// <summary>
        /// Leaves m_server null and the paths empty, so only the five-argument constructor supplies
        /// what startDownloadMap needs.
        /// </summary>
        public DownloadMapDlg()
        {
            InitializeComponent();
        }
        
        public DownloadMapDlg(String deviceID, String modelName, Server myServer, String sdDrive, NOW_DOWNLOAD_STATUS status)
        {
            // These window settings are set before InitializeComponent, and the designer code does
            // not touch them, so they stay in effect. With ControlBox off there is no title-bar
            // close button, so the workers' Close calls are the normal way out.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            m_deviceID = deviceID;
            m_modelName = modelName;
            m_server = myServer;
            m_downloadStatus = status;
            m_sdPath = sdDrive;
            InitializeComponent();
        }

        private void DownloadMapcs_Load(object sender, EventArgs e)
        {
            // Resets the shared state on every load so that a reused form starts at result 0 and
            // with the blink loop enabled.
            m_isFinish = false;
            download_process.Text = "";
            download_status.Text = "";
            this.download_progressBar.Value = 0;
            m_totalResult = 0;

            // If data from an earlier run exists on the SD path, it is deleted before any download
            // starts.
            if (m_myAndroid.checkUpTimeData(m_sdPath))
            {
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 發現有存在上一份資料 , 將刪除 !! ", enum_logStatus.System_infor);
                this.download_progressBar.Style = ProgressBarStyle.Marquee;
                download_process.Text = MyUtilitySignleton.instance().getLanguageIni().getTrDeletePreviousData();
                download_status.Text = "";
                // Deletion runs off the UI thread. That method queues the download itself once
                // deletion returns, so the two never overlap.
                ThreadPool.QueueUserWorkItem(new WaitCallback(startDeleteUpTimeDataThread));
            }
            else
            {
                this.download_progressBar.Style = ProgressBarStyle.Blocks;

                if (NOW_DOWNLOAD_STATUS.Again_Download == m_downloadStatus)
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 將開始續傳檔案 !! ", enum_logStatus.System_infor);
                    download_process.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrAgainDownload());
                }
                else
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 將開始重新下載檔案 !! ", enum_logStatus.System_infor);
                    download_process.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrDownloadMap_First());
                }
                download_status.Text = MyUtilitySignleton.instance().getLanguageIni().getTrDownload();
                this.download_status.ForeColor = System.Drawing.Color.Purple;
                ThreadPool.QueueUserWorkItem(new WaitCallback(startDownloadMap));
            }
            // The blink loop is queued in both branches and runs alongside whichever work was
            // started.
            ThreadPool.QueueUserWorkItem(new WaitCallback(start_ui_show));
        }

        /// <summary>
        /// Runs on a pool thread. It deletes the old data, pauses 1.2 s, and then sets the same
        /// labels and block style as Load's else branch through BeginInvoke, because this thread
        /// may not touch the controls directly.
        /// </summary>
        private void startDeleteUpTimeDataThread(Object value)
        {
            m_myAndroid.deleteUpTimeData(m_sdPath);
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 刪除上一份資料完畢 !! ", enum_logStatus.System_infor);
            Thread.Sleep(1200);
            Action action = () =>
            {
                this.download_progressBar.Style = ProgressBarStyle.Blocks;

                if (NOW_DOWNLOAD_STATUS.Again_Download == m_downloadStatus)
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 將開始續傳檔案 !! ", enum_logStatus.System_infor);
                    download_process.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrAgainDownload());
                }
                else
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 將開始重新下載檔案 !! ", enum_logStatus.System_infor);
                    download_process.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrDownloadMap_First());
                }
                download_status.Text = MyUtilitySignleton.instance().getLanguageIni().getTrDownload();
                this.download_status.ForeColor = System.Drawing.Color.Purple;
            };
            this.BeginInvoke(action);

            ThreadPool.QueueUserWorkItem(new WaitCallback(startDownloadMap));
        }

        /// <summary>
        /// Toggles the status label's visibility every 500 ms, which makes one full on/off cycle
        /// per second, until m_isFinish becomes true.
        /// </summary>
        private void start_ui_show(Object value)
        {
            Action action = () => 
                {
                    download_status.Visible = !download_status.Visible;
                };
            while (m_isFinish == false)
            {
                try
                {
                    // BeginInvoke throws once the form's handle is gone. The empty catch keeps the
                    // loop polling instead of ending the thread with an exception.
                    this.BeginInvoke(action);
                }
                catch
                {
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Runs on a pool thread. It sets up the server list, runs the download, and then either
        /// closes the dialog with the failure code or hands off to the unpack step.
        /// </summary>
        private void startDownloadMap(Object value)
        {
            int result = 0;

            //download maps.
            String master_server = MyUtilitySignleton.instance().getSystemIni().getMaster_server();
            String[] backup_server = MyUtilitySignleton.instance().getSystemIni().getBackup_server();
            String pkg_server = MyUtilitySignleton.instance().getSystemIni().getPkg_server();
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 開始測試連線 server url !! ", enum_logStatus.System_infor);
            // A false return skips the download entirely and records -999.
            bool isServerReady = m_server.setServer(master_server, backup_server, pkg_server);
            
            if (!isServerReady)
            {
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 測試連線 server url 發生連線錯誤!! ", enum_logStatus.System_infor_error);
                result = -999;
            }
            else
            {
                Thread.Sleep(300);
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 開始下載圖資 !! ", enum_logStatus.System_infor);
                result = 0;
                    // DownloadUI runs in a Task while this thread blocks in WaitAll. The lambda
                    // captures result, so the ref argument writes the shared variable, and its
                    // value is only read after WaitAll returns.
                    System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        DownloadUI ui = new DownloadUI(m_server, 
                                                    m_modelName, 
                                                    m_deviceID, 
                                                    this.m_sdPath, 
                                                    MyUtilitySignleton.instance().getSystemIni().getDownload_path());
                        ui.setForm(this);
                        ui.setProgressBar(download_progressBar);
                        ui.setShowInforLabel(download_process);

                        ui.downloadMapThreadFunction(ref result, m_downloadStatus);
                    });
                    System.Threading.Tasks.Task.WaitAll(t);                
            }
              
            // Only 1 counts as success. For example, -999 from the server check lands here:
            // m_totalResult becomes -999 and the dialog closes.
            if (1 != result )
            {
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 下載檔案失敗 , result --> " + result.ToString() + " !!", enum_logStatus.System_infor_error);
                // Set before closing so the blink loop stops.
                m_isFinish = true;
                m_totalResult = result;
                Action ac = () => 
                    {
                        this.Close();
                    };
                try
                {
                    this.BeginInvoke(ac);
                }
                catch
                {
 
                }
            }
            else
            {
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 下載檔案成功 , 開始解壓縮檔案 ", enum_logStatus.System_infor);
                Action ac2 = () =>
                    {
                        // The progress bar is reset because UncompressUI reuses the same bar and
                        // label for the unpack phase.
                        this.download_progressBar.Value = 0;
                        download_process.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUncompressMap());
                        download_status.Text = MyUtilitySignleton.instance().getLanguageIni().getTrUncompress();
                        this.download_status.ForeColor = System.Drawing.Color.CadetBlue;
                    };
                this.BeginInvoke(ac2);
                ThreadPool.QueueUserWorkItem(new WaitCallback(startUncompressRarThreadFunction));
            }
        }

        /// <summary>
        /// Runs on a pool thread. It clears any earlier unpack folder for this model, runs
        /// UncompressUI, and maps its return value to the final result before closing the dialog.
        /// </summary>
        private void startUncompressRarThreadFunction(Object value)
        {
            Thread.Sleep(1200);
            //install map from rar file.
            String installMap_fromPath = MyUtilitySignleton.instance().getSystemIni().getUncompressed_path() + "\\" + m_modelName;

            if (System.IO.Directory.Exists(installMap_fromPath))
            {
                Copy copy = new Copy();
                copy.deleteFolder(installMap_fromPath);
                Thread.Sleep(100);
                copy.DeleteEmptyDir(installMap_fromPath, "DownloadMapcs.cs  ");
                Thread.Sleep(800);
            }
            
            int result = 0;
            //install map.
            System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    UncompressUI ui = new UncompressUI(m_modelName, m_sdPath);
                    ui.setForm(this);
                    ui.setProgressBar(download_progressBar);
                    ui.setProcessLabel(download_process);
                    // The captured result is read only after WaitAll, so the assignment inside the
                    // Task is visible when the codes are checked below.
                    result = ui.RunUnCompressUI();
                });
            System.Threading.Tasks.Task.WaitAll(t);
            
            Thread.Sleep(200);
            // Set before the result check, so blinking stops whatever the outcome.
            m_isFinish = true;

            if (1 != result)//error
            {
                // A return of -1 becomes -5, and any other non-1 value becomes -6.
                if (-1 == result)
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> startUncompressRarThreadFunction() 發生 解壓縮失敗 !!", enum_logStatus.System_infor_error);
                    result = -5;
                  
                }
                else
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> startUncompressRarThreadFunction() 發生 CRC 錯誤 , 解壓縮失敗 !!", enum_logStatus.System_infor_error);
                    result = -6;
                }

                m_totalResult = result;

                Action action = () =>
                    {
                        Close();
                    };
                try
                {
                    this.BeginInvoke(action);
                }
                catch
                {
                }
            }
            else//success.
            {
                // Success is recorded only if the SD path still exists. Otherwise m_totalResult
                // stays 0 and FormClosing logs the missing card.
                if (System.IO.Directory.Exists(m_sdPath))
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> startUncompressRarThreadFunction() 解壓縮成功 !!", enum_logStatus.System_infor);
                    m_totalResult = 1;
                }

                Action action = () =>
                    {
                        this.Close();
                    };
                try
                {
                    this.BeginInvoke(action);
                }
                catch
                {
 
                }
            }
        }

        /// <summary>
        /// Meant to be read after the dialog closes. A value of 0 means no outcome was recorded.
        /// </summary>
        public int getFinalResult()
        {
            return m_totalResult;
        }

        private void DownloadMapDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A result of 0 with the SD path gone is logged as the card being removed during the
            // update.
            if (m_totalResult == 0)
            {
                if (System.IO.Directory.Exists(m_sdPath) == false)
                {
                    LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 更新時 發生 不正常的拔除 SD 錯誤 !!", enum_logStatus.System_infor_error);
                }            
            }
        }
    }
}
