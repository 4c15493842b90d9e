/*
 * Shows a failure message with a retry button and a close button, choosing both the message and
 * the retry caption from the status given to the constructor. After the dialog closes, the caller
 * reads getResult_isPressOK to learn whether retry was chosen.
 */
using System;
using System.Windows.Forms;

namespace ralsaRo
{
    public partial class FailMessageBoxDlg : Form
    {
        /// <summary>
        /// Read only in the Load handler, where it selects which texts are shown.
        /// </summary>
        enum_againDlgStatus m_status;
        /// <summary>
        /// Starts false in the constructor and becomes true only when the retry button is clicked,
        /// so closing the dialog any other way reports false.
        /// </summary>
        bool m_isPressOk;

        public FailMessageBoxDlg()
        {
            InitializeComponent();
        }

        public FailMessageBoxDlg(enum_againDlgStatus now_status)
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            m_status = now_status;
            m_isPressOk = false;
            InitializeComponent();
        }

        /// <summary>
        /// Turns each '|' in a language string into a line break, so "A|B" is shown as two lines.
        /// </summary>
        private String getChangeLineText(String context)
        {
            return MyUtilitySignleton.instance().sectionText(context);
        }

        private void FailMessageBox_Load(object sender, EventArgs e)
        {
            // The three download failures offer a resumed download, a failed unpack offers a full
            // new download, and the three install failures offer a new install attempt.
            if (enum_againDlgStatus.AgainDownload == m_status)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrDownloadMapFail());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryResumeDownloadMap();
            }
            else if (m_status == enum_againDlgStatus.SpaceNotEnoughAgainDownload)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrDiskCSpaceNotEnough());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryResumeDownloadMap();

            }
            else if (m_status == enum_againDlgStatus.TimeOutAgainDownload)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrConnectTimeOutAgain());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryResumeDownloadMap();

            }
            else if (m_status == enum_againDlgStatus.UnCompressRAR_Fail)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrUncompressFail());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryDownloadMap();
            }
            //2014-02-06 add for new again install.
            else if (m_status == enum_againDlgStatus.AgainInstallMap)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrInstallMapFail());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryInstallMap();
            }
            else if (m_status == enum_againDlgStatus.AgainInstallMap_SpaceNotEnough)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrInstallMapSpaceNotEnough());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryInstallMap();
            }
            else if (m_status == enum_againDlgStatus.CRCFail_AgainInstall)
            {
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrCheckFileIncomplete());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrRetryInstallMap();
            }
            else//upgrade
            {
                // Any status not matched above ends up here, not just the update case, and gets
                // the update wording.
                this.failMessageLabel.Text = getChangeLineText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateException());
                this.FailMessageAgainBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrAgainUpdate();
                
            }
            // The close caption is set in every case, after the branch chooses the message.
            this.FailMessageCloseBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrClose();
        }

        /// <summary>
        /// Records the retry choice before closing so that getResult_isPressOK returns true.
        /// </summary>
        private void FailMessageAgainBtn_Click(object sender, EventArgs e)
        {
            m_isPressOk = true;
            this.Close();
        }

        /// <summary>
        /// Records the close choice before closing so that getResult_isPressOK returns false.
        /// </summary>
        private void FailMessageCloseBtn_Click(object sender, EventArgs e)
        {
            m_isPressOk = false;
            this.Close();
        }

        public bool getResult_isPressOK()
        {
            return m_isPressOk;
        }

        private void FailMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_isPressOk == false)
            {
                m_isPressOk = false;
            }
        }
    }
}
