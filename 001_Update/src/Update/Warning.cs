/*
 * Small centered dialog that shows a warning text with one button that closes it. Both texts are
 * passed to the two-argument constructor and copied into the controls on Load, replacing the
 * designer's "Warning" and "closeBtn" placeholders.
 */
using System;
using System.Windows.Forms;

namespace Update
{
    public partial class Warning : Form
    {

        private string m_warningText = "";
        private string m_warningBtnText = "";

        /// <summary>
        /// 不可用
        /// </summary>
        public Warning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="warningText">warning文字</param>
        /// <param name="warningBtnText">warning btn文字</param>
        public Warning(string warningText, string warningBtnText)
        {
            this.m_warningText = warningText;
            this.m_warningBtnText = warningBtnText;
            //視窗外觀
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            //不會被放到工作列
            ShowInTaskbar = false;
            //視窗顯示於中間
            StartPosition = FormStartPosition.CenterScreen;
            // The window style set above survives this call because the designer code does not
            // touch it.
            InitializeComponent();
        }

        /// <summary>
        /// Warning_Load事件，修改顯示字樣
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Warning_Load(object sender, EventArgs e)
        {
            warningLabel.Text = this.m_warningText;
            closeBtn.Text = this.m_warningBtnText;
        }

        /// <summary>
        /// 按下btn btn事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
