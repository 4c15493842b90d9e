/*
 * Fetches a map archive over HTTP for one device and model, and shows progress on a form. When the
 * caller asks for it, the download resumes from a partly written file. The caller builds the
 * object with a Server and calls the three setters. It then runs downloadMapThreadFunction, which
 * asks the server for a download address and passes it to downloadMap. Each chunk read posts a
 * progress update back to the form's thread.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ralsaRo
{
    /// <summary>
    /// 下載圖資 (可續傳) , 並在 UI 顯示進度
    /// </summary>
    class DownloadUI
    {
        Server m_server;
        string m_modelName = "";
        string m_deviceID = "";
        string m_downloadPath = "";

        Form m_form;
        ProgressBar m_progressBar;
        Label m_showInforLabel;

        public DownloadUI(Server server, string modelName, string deviceID, string sdPath, string downloadPath)
        {
            m_server = server;
            m_modelName = modelName;
            m_deviceID = deviceID;
            m_downloadPath = downloadPath;
        }

        /// <summary>
        /// setForm, setProgressBar and setShowInforLabel must all be called before a download,
        /// because showDownloadUI uses these controls on every chunk.
        /// </summary>
        public void setForm(Form form)
        {
            m_form = form;
        }

        public void setProgressBar(ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }

        public void setShowInforLabel(Label showInforLabel)
        {
            m_showInforLabel = showInforLabel;
        }

        /// <summary>
        /// 向授權 Server 取得下載網址 , 可下載 (1) 才下載圖資
        /// </summary>
        public void downloadMapThreadFunction(ref int result, NOW_DOWNLOAD_STATUS status)
        {
            // result is written through ref. Any value other than 1 from getDownloadUri is handed
            // back unchanged, and no download starts.
            result = m_server.getDownloadUri(m_deviceID, m_modelName);

            if (1 != result)
            {
                LogSingleton.instance().writeLog("DownloadUI.cs --> downloadMapThreadFunction() 無法取得下載網址 , result --> " + result, enum_logStatus.System_infor_error);
                return;
            }

            result = downloadMap(m_server.getDownloadUriData(), status);
        }

        /// <summary>
        /// 下載圖資到 downloadPath\model.rar , Again_Download 時從已下載的長度續傳
        /// 回傳 1 : 完成 , -2 : timeout , -1 : 其他錯誤
        /// </summary>
        public int downloadMap(string uri, NOW_DOWNLOAD_STATUS status)
        {
            string rarFile = m_downloadPath + "\\" + m_modelName + ".rar";
            FileStream fs = null;
            HttpWebResponse response = null;

            try
            {
                new Copy().CreateDir(m_downloadPath, "DownloadUI.cs --> downloadMap");

                long doneSize = 0;
                // Resuming happens only on a retry where the archive already exists. The archive's
                // current length becomes the byte offset to request.
                if (NOW_DOWNLOAD_STATUS.Again_Download == status && File.Exists(rarFile))
                {
                    doneSize = new FileInfo(rarFile).Length;
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.AllowAutoRedirect = true;
                request.Timeout = MyUtilitySignleton.instance().m_serverTimeOut;
                if (doneSize > 0)
                {
                    // Adds a Range header from doneSize to the end, so a server that supports it
                    // returns only the missing bytes.
                    request.AddRange(doneSize);
                }

                response = (HttpWebResponse)request.GetResponse();

                //Server 不支援續傳時重新下載
                if (response.StatusCode != HttpStatusCode.PartialContent)
                {
                    doneSize = 0;
                }
                // Example: with 3,000,000 bytes on disk and a 206 reply of 7,000,000 bytes,
                // totalSize is 10,000,000. On a full reply, doneSize is 0 and totalSize is the
                // whole length.
                double totalSize = doneSize + response.ContentLength;

                LogSingleton.instance().writeLog("DownloadUI.cs --> downloadMap() 下載 " + uri + " 從 " + doneSize + " / " + totalSize, enum_logStatus.System_infor);

                // Append adds to the partial file when resuming. Create truncates it, so a full
                // reply never lands after stale bytes.
                fs = new FileStream(rarFile, doneSize > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write);
                Stream stream = response.GetResponseStream();
                // The timeout also bounds each Read, so a stalled stream throws instead of waiting
                // forever.
                stream.ReadTimeout = MyUtilitySignleton.instance().m_serverTimeOut;

                byte[] data = new byte[40 * 1024];
                int size = 0;
                while ((size = stream.Read(data, 0, data.Length)) > 0)
                {
                    fs.Write(data, 0, size);
                    doneSize += size;
                    showDownloadUI(doneSize, totalSize);
                }
                return 1;
            }
            catch (WebException ex)
            {
                LogSingleton.instance().writeLog("DownloadUI.cs --> downloadMap() 發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);
                // Only a timeout status gives -2; every other web error gives -1.
                return (ex.Status == WebExceptionStatus.Timeout) ? -2 : -1;
            }
            catch (Exception ex)
            {
                LogSingleton.instance().writeLog("DownloadUI.cs --> downloadMap() 發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);
                return -1;
            }
            finally
            {
                // Closing here keeps the bytes already written, so a later Again_Download can
                // resume from the file's length.
                if (fs != null)
                    fs.Close();
                if (response != null)
                    response.Close();
            }
        }

        private void showDownloadUI(double doneSize, double totalSize)
        {
            // BeginInvoke queues the update on the form's UI thread and returns at once, so
            // drawing never holds up the download loop.
            m_form.BeginInvoke((Action)(() =>
            {
                m_progressBar.Maximum = 100;
                // Example: 2,500,000 of 10,000,000 bytes gives floor(25.0) = 25.
                m_progressBar.Value = (int)Math.Floor(doneSize / totalSize * 100);
                m_showInforLabel.Text = string.Format(MyUtilitySignleton.instance().getLanguageIni().getTrDownloadSize(),
                    MyUtilitySignleton.instance().convertPC_unit(doneSize), MyUtilitySignleton.instance().convertPC_unit(totalSize));
            }));
        }
    }
}
