/*
 * Runs the main window. There the user enters a device ID, picks a model and an SD card folder,
 * then downloads maps, requests a key or buys a secret code. Every button handler except browse
 * and close first validates the ID through checkDeviceID, which may rewrite it. The key and
 * purchase handlers configure the shared Server from the system ini before using it. Numeric
 * results from Server and DownloadMapDlg are mapped to language strings and shown in the warning
 * label through showMessage.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ralsaRo
{
    /// <summary>
    /// 主視窗 : 下載安裝圖資、索取 Key、購買序號
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Both objects live as long as the form. The Server instance is handed to the download and
        /// purchase dialogs.
        /// </summary>
        Server m_server = new Server();
        Android m_android = new Android();

        public Form1()
        {
            // Window style is set before InitializeComponent, so the designer layout goes onto a
            // fixed-size, centered window with no maximize button.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;

            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Texts come from the language ini at load time and replace the placeholder names set
            // by the designer.
            Language language = MyUtilitySignleton.instance().getLanguageIni();

            deviceIDLabel.Text = language.getTrDeviceID();
            modelLabel.Text = language.getTrModel();
            sdCardLabel.Text = language.getTrSDCard();
            browseBtn.Text = language.getTrBrowse();
            secretCodeLabel.Text = language.getTrSecretCode();
            downloadMapBtn.Text = language.getTrDownloadMap();
            getKeyBtn.Text = language.getTrGetKey();
            buySecretCodeBtn.Text = language.getTrBuySecretCode();
            closeBtn.Text = language.getTrCloseProgram();
            warningText.Text = "";

            modelComboBox.Items.AddRange(MyUtilitySignleton.instance().get_canSelectModels());
            // The first model is selected only when the list has items, since SelectedIndex 0 on
            // an empty ComboBox throws.
            if (modelComboBox.Items.Count > 0)
            {
                modelComboBox.SelectedIndex = 0;
            }
        }

        private void showMessage(string text, Color color)
        {
            warningText.ForeColor = color;
            warningText.Text = MyUtilitySignleton.instance().sectionText(text);
        }

        /// <summary>
        /// 檢查 Device ID 為 12 碼 , R5 的 Device ID 轉成 R6
        /// </summary>
        private bool checkDeviceID(ref string deviceID)
        {
            // The trimmed ID goes back through ref, so callers use the exact value that was
            // checked. For example, " 123456789012 " passes with 12 characters, while 11 or 13
            // characters fail.
            deviceID = deviceIDTextBox.Text.Trim();

            if (deviceID.Length != 12)
            {
                LogSingleton.instance().writeLog("於 Form1 輸入的 Device ID 格式錯誤 : " + deviceID, enum_logStatus.Hunman_operation_error);
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getTrDeviceIDFormatError(), Color.Red);
                return false;
            }

            if (m_android.checkISR5(deviceID))
            {
                // The converted ID is also written to the text box, so later clicks start from the
                // R6 form.
                deviceID = m_android.transferToR6DeviceId(deviceID);
                deviceIDTextBox.Text = deviceID;
                LogSingleton.instance().writeLog("於 Form1 R5 Device ID 轉為 R6 : " + deviceID, enum_logStatus.System_infor);
            }
            return true;
        }

        private bool setServer()
        {
            SystemIni systemIni = MyUtilitySignleton.instance().getSystemIni();
            // Passes on whatever Server.setServer reports for the master, backup and package
            // servers. False stops the key and purchase flows with a network message.
            return m_server.setServer(systemIni.getMaster_server(), systemIni.getBackup_server(), systemIni.getPkg_server());
        }

        private void browseBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog("於 Form1 按下 瀏覽 按扭 ", enum_logStatus.Human_operation);

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            if (folderDialog.ShowDialog(this) == DialogResult.OK)
            {
                sdCardTextBox.Text = folderDialog.SelectedPath;
            }
        }

        private void downloadMapBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog("於 Form1 按下 下載圖資 按扭 ", enum_logStatus.Human_operation);

            string deviceID = "";
            if (!checkDeviceID(ref deviceID))
                return;

            string sdPath = sdCardTextBox.Text.Trim();
            // The folder must exist before the dialog starts. This existence test is the only SD
            // card check made here.
            if (!Directory.Exists(sdPath))
            {
                LogSingleton.instance().writeLog("於 Form1 選擇的 SD 卡路徑不存在 : " + sdPath, enum_logStatus.Hunman_operation_error);
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getTrSelectSD_notFind(), Color.Red);
                return;
            }

            downloadMap(deviceID, sdPath, NOW_DOWNLOAD_STATUS.Initial_Download);
        }

        /// <summary>
        /// 下載並安裝圖資 , 失敗時詢問是否重試 : 下載失敗續傳 , 解壓縮或安裝失敗重新下載
        /// </summary>
        private void downloadMap(string deviceID, string sdPath, NOW_DOWNLOAD_STATUS status)
        {
            // The modal dialog performs the work. modelComboBox.Text is the selected model, or
            // empty when the list had no items.
            DownloadMapDlg downloadDlg = new DownloadMapDlg(deviceID, modelComboBox.Text, m_server, sdPath, status);
            downloadDlg.ShowDialog(this);

            int result = downloadDlg.getFinalResult();
            downloadDlg.Dispose();
            LogSingleton.instance().writeLog("於 Form1 下載圖資結果 result --> " + result, enum_logStatus.System_infor);

            if (1 == result)
            {
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateFinish(), Color.Green);
                return;
            }

            // Failure codes pick the retry prompt: -2 is a timeout, -5 an archive extraction
            // failure and -6 a CRC failure. Any other value gets the generic retry.
            enum_againDlgStatus againStatus = enum_againDlgStatus.AgainDownload;
            if (-2 == result)
                againStatus = enum_againDlgStatus.TimeOutAgainDownload;
            else if (-5 == result)
                againStatus = enum_againDlgStatus.UnCompressRAR_Fail;
            else if (-6 == result)
                againStatus = enum_againDlgStatus.CRCFail_AgainInstall;

            FailMessageBoxDlg failDlg = new FailMessageBoxDlg(againStatus);
            failDlg.ShowDialog(this);
            failDlg.Dispose();

            if (failDlg.getResult_isPressOK())
            {
                LogSingleton.instance().writeLog("於 Form1 按下 重試 按扭 ", enum_logStatus.Human_operation);
                // On OK the method calls itself. After -5 or -6 it starts over with
                // Initial_Download; after any other failure it resumes with Again_Download. Each
                // retry adds one nested call, until success or until the user declines.
                downloadMap(deviceID, sdPath, (-5 == result || -6 == result) ? NOW_DOWNLOAD_STATUS.Initial_Download : NOW_DOWNLOAD_STATUS.Again_Download);
            }
            else
            {
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getUpdateFail(), Color.Red);
            }
        }

        private void getKeyBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog("於 Form1 按下 索取 Key 按扭 ", enum_logStatus.Human_operation);

            string deviceID = "";
            if (!checkDeviceID(ref deviceID))
                return;

            string secretCode = secretCodeTextBox.Text.Trim();
            // An empty secret code stops here, without contacting the server.
            if (secretCode.Equals(""))
            {
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getTrSCNumUnfinished(), Color.Red);
                return;
            }

            Language language = MyUtilitySignleton.instance().getLanguageIni();
            if (!setServer())
            {
                showMessage(language.getTrNetworkFail(), Color.Red);
                return;
            }

            int result = m_server.getKey(deviceID, secretCode, modelComboBox.Text);
            LogSingleton.instance().writeLog("於 Form1 索取 Key 結果 result --> " + result, enum_logStatus.System_infor);

            // A positive result means success. -888, -2, -999 and -777 each have their own
            // message, and any other value, including 0, is shown as an incorrect secret code.
            if (result > 0)
                showMessage(language.getTrGetKeySuccess(), Color.Green);
            else if (-888 == result)
                showMessage(language.getTrInputSCID_isExpired(), Color.Red);
            else if (-2 == result)
                showMessage(language.getTrConnectTimeOutAgain(), Color.Red);
            else if (-999 == result)
                showMessage(language.getTrNetworkFail(), Color.Red);
            else if (-777 == result)
                showMessage(language.getTrNetworkDataError(), Color.Red);
            else
                showMessage(language.getTrSCNumIncorrect(), Color.Red);
        }

        private void buySecretCodeBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog("於 Form1 按下 購買序號 按扭 ", enum_logStatus.Human_operation);

            string deviceID = "";
            if (!checkDeviceID(ref deviceID))
                return;

            if (!setServer())
            {
                showMessage(MyUtilitySignleton.instance().getLanguageIni().getTrNetworkFail(), Color.Red);
                return;
            }

            // using disposes the purchase dialog as soon as it closes.
            using (BuyAuthorizeDlg buyDlg = new BuyAuthorizeDlg(m_server, deviceID, modelComboBox.Text))
                buyDlg.ShowDialog(this);
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog("於 Form1 按下 關閉程式 按扭 ", enum_logStatus.Human_operation);
            Close();
        }
    }
}
