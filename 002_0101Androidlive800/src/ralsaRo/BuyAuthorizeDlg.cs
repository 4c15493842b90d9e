/*
 * Shows a purchase dialog that collects an email address. After checking network availability and
 * the email format, it opens the purchase URL that Server builds from the email, device ID and
 * model name. Each validation failure logs, puts a localized message in warningText and leaves the
 * dialog open. A launch, an unexpected error or an unmatched Win32Exception closes it. All visible
 * texts come from the language ini when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralsaRo;
using Microsoft.VisualBasic.Devices;
using System.ComponentModel;
using System.Diagnostics;

namespace ralsaRo
{
    public partial class BuyAuthorizeDlg : Form
    {
        private Server m_myServer;
        private string m_deviceID = "";
        private string m_modelName = "";

        /// <summary>
        /// Leaves the server, device ID and model name at their field defaults.
        /// </summary>
        public BuyAuthorizeDlg()
        {
            InitializeComponent();
        }

        public BuyAuthorizeDlg( Server myServer, string deviceID , string modelName)
        {
            this.m_myServer = myServer;
            this.m_deviceID = deviceID;
            this.m_modelName = modelName;

            // These window settings are applied before InitializeComponent, which does not set
            // them, so they stay in effect.
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            InitializeComponent();
        }

        private void BuyAuthorize_Load(object sender, EventArgs e)
        {
            //1. 初始化顯示文字
            warningText.Text = "";
            buyDialogTitle.Text = MyUtilitySignleton.instance().getLanguageIni().getBuyDialogTitleLabel();
            buyDialogContext.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getBuyDialogTextLabel());
            openBrowserBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getBuySCIDBtn();
            closeDialogBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrClose();

            // Centers the title horizontally using the form width and the label width after its
            // localized text is set.
            buyDialogTitle.Location = new Point((this.Width - buyDialogTitle.Width) / 2, buyDialogTitle.Location.Y);
        }

        /// <summary>
        /// 關閉此Dialog
        /// </summary>
        private void closeDialogBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 開啟瀏覽器連往 Online Store for purchase
        /// </summary>
        private void openBrowserBtn_Click(object sender, EventArgs e)
        {
            LogSingleton.instance().writeLog( "於 BuyAutorize Dialog 按下 線上購買 按扭 " , enum_logStatus.Human_operation );

            //0. 檢查是否有網路
            Network myNW = new Network();

            //get the network adapter status
            if (!myNW.IsAvailable)
            {
                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 發生 區域網路 沒有開通 " , enum_logStatus.System_infor_error);

                warningText.Text = MyUtilitySignleton.instance().getLanguageIni().getTrNetworkFail();
                return;
            }//if

            //1.判斷Email是否沒填或是格式不正確
            DataFormat myDataFormat = new DataFormat();

            if ( !myDataFormat.check_mailFormatIsTrue(input_mailTextBox.Text.Trim()) )
            {
                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 發生 輸入的 email 格式 錯誤 !! " , enum_logStatus.System_infor_error);

                warningText.Text = MyUtilitySignleton.instance().getLanguageIni().getTrMailFormatIsFail();
                return;
            }


            //2.取得線上購買網址並開啟瀏覽器
            try
            {
                // Process.Start with a URI asks the shell to open it with its registered handler,
                // normally a browser. The call sits inside the try, so a missing handler is caught
                // below.
                string uri = m_myServer.getBuyOnlineUri( input_mailTextBox.Text.Trim() , m_deviceID , m_modelName);

                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 發生 將開啟瀏覽器 !! " , enum_logStatus.System_infor );

                Process.Start(uri);
            }            
            //3.0 防止使用者電腦上無安裝任何瀏覽器
            catch (Win32Exception win32e)
            {
                // Only this error code shows the no-browser warning and returns with the dialog
                // open. A Win32Exception with any other code is absorbed here and falls through to
                // Close without a message.
                if (win32e.ErrorCode == -2147467259)
                {
                    LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 發生 電腦上無安裝任何瀏覽器 !! " , enum_logStatus.System_infor_error);
                    warningText.Text = MyUtilitySignleton.instance().getLanguageIni().getTrNoBrowserWarning();
                    return;
                }
            }
            catch( Exception exce )
            {
                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 發生 BuyAuthorize.cs --> openBrowserBtn_Click() --> 發生錯誤 ex : " + exce.ToString() , enum_logStatus.System_infor_error);
                MessageBox.Show( "BuyAuthorize.cs --> openBrowserBtn_Click() --> " + exce.ToString() );
            }

            // Reached after a launch, after an unexpected exception, or after an unmatched
            // Win32Exception.
            Close();
        }
    }
}
