/*
 * Installs a downloaded map in three steps, stopping at the first step that fails and returning
 * that step's code. First it extracts download_path\<model>.rar into uncompressed_path\<model>.
 * Then Copy copies that folder to the SD path, and CRC checks the copy. One form, progress bar and
 * label serve all three steps, so the setters must be called before RunUnCompressUI. The
 * extraction reports through showProcessUI; Copy and CRC receive the same controls. The file count
 * taken after extraction sets the progress range for the copy and the check.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Common;

namespace ralsaRo
{
    /// <summary>
    /// 解壓縮圖資 , 安裝到 SD 卡 , 再做 CRC 檢查 , 並在 UI 顯示進度
    /// </summary>
    class UncompressUI
    {
        string m_modelName = "";
        string m_sdPath = "";

        /// <summary>
        /// These are the UI targets set by the setters. showProcessUI sends its updates through
        /// m_form, so the form's handle must already exist when extraction starts.
        /// </summary>
        Form m_form;
        ProgressBar m_progressBar;
        Label m_processLabel;

        public UncompressUI(string modelName, string sdPath)
        {
            m_modelName = modelName;
            m_sdPath = sdPath;
        }

        public void setForm(Form form)
        {
            m_form = form;
        }

        public void setProgressBar(ProgressBar progressBar)
        {
            m_progressBar = progressBar;
        }

        public void setProcessLabel(Label processLabel)
        {
            m_processLabel = processLabel;
        }

        /// <summary>
        /// 回傳 1 : 成功 , -1 : 解壓縮失敗 , -3 : 安裝失敗或空間不足 , -2 : CRC 不符
        /// </summary>
        public int RunUnCompressUI()
        {
            SystemIni systemIni = MyUtilitySignleton.instance().getSystemIni();
            Language language = MyUtilitySignleton.instance().getLanguageIni();
            string rarFile = systemIni.getDownload_path() + "\\" + m_modelName + ".rar";
            string mapPath = systemIni.getUncompressed_path() + "\\" + m_modelName;

            //1. 解壓縮 download_path\model.rar 到 uncompressed_path\model
            try
            {
                new Copy().CreateDir(mapPath, "UncompressUI.cs --> RunUnCompressUI");

                // An exception while creating the folder, opening the archive or extracting is
                // logged and ends the run with -1. Files already extracted stay in mapPath.
                using (RarArchive archive = RarArchive.Open(rarFile))
                {
                    // Directory entries are skipped, so the progress counts files only;
                    // ExtractFullPath still recreates their folders. With three files the bar goes
                    // to 1, 2 and then 3, with a maximum of 3.
                    RarArchiveEntry[] entries = archive.Entries.Where(entry => !entry.IsDirectory).ToArray();
                    for (int i = 0; i < entries.Length; i++)
                    {
                        showProcessUI(i + 1, entries.Length, string.Format(language.getTrUncompressingFile(), i + 1, entries.Length, entries[i].Key));
                        // Overwrite lets a rerun replace files left in mapPath by an earlier
                        // extraction of the same model.
                        entries[i].WriteToDirectory(mapPath, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                    }
                }
            }
            catch (Exception ex)
            {
                LogSingleton.instance().writeLog("UncompressUI.cs --> RunUnCompressUI() 解壓縮 " + rarFile + " 發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);
                return -1;
            }

            int totalFileCount = 0;

            //2. 安裝到 SD 卡
            Copy copy = new Copy();
            // This counts the extracted files under mapPath, and the same total later goes to CRC.
            // Unlike step 1, exceptions from here on are not caught and reach the caller.
            copy.calFileCount(mapPath, ref totalFileCount);
            copy.setForm(m_form);
            copy.setProgressBar(m_progressBar);
            copy.setStatusLabel(m_processLabel);
            copy.setTotalFileCount(totalFileCount);
            copy.setCopyUIText(language.getTrCopyingFile());
            copy.copyFolderUI(mapPath, m_sdPath);

            // A failed copy and a lack of space both give -3; the log line records the space flag
            // so the two cases can be told apart.
            if (!copy.isSuccess() || !copy.getSpaceIsOK())
            {
                LogSingleton.instance().writeLog("UncompressUI.cs --> RunUnCompressUI() 安裝圖資到 SD 卡失敗 , 空間足夠 : " + copy.getSpaceIsOK(), enum_logStatus.System_infor_error);
                return -3;
            }

            //3. 檢查 SD 卡上的圖資
            CRC crc = new CRC();
            crc.setForm(m_form);
            crc.setProgressBar(m_progressBar);
            crc.setStatusLabel(m_processLabel);
            crc.setTotalFileCount(totalFileCount);
            crc.setShowUIText(language.getTrCheckingFile());
            // This compares each file under mapPath with its copy under the SD path. It runs only
            // after the copy succeeded with enough space.
            crc.CheckDirFile(mapPath, m_sdPath);

            if (!crc.isSuccess())
            {
                LogSingleton.instance().writeLog("UncompressUI.cs --> RunUnCompressUI() CRC 檢查失敗", enum_logStatus.System_infor_error);
                return -2;
            }

            return 1;
        }

        private void showProcessUI(int nowCount, int totalCount, string text)
        {
            // BeginInvoke queues the update on the form's UI thread and returns at once, so
            // extraction does not wait for the controls to repaint. Maximum is set before Value
            // because a ProgressBar throws when Value exceeds Maximum.
            m_form.BeginInvoke((Action)(() =>
            {
                m_progressBar.Maximum = totalCount;
                m_progressBar.Value = nowCount;
                m_processLabel.Text = text;
            }));
        }
    }
}
