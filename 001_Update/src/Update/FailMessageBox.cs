/*
 * Modal dialog that shows an update-failure text with a retry button and a close button, all three
 * texts supplied by the owner. Every button and the FormClosed handler write the user's choice
 * into the owning CheckVersion's m_whenFailAgainDo, so the Owner must be a CheckVersion assigned
 * before ShowDialog. Closing with the title-bar X counts as not retrying, because m_isPressAgain
 * keeps its false default.
 */
using System;
using System.Windows.Forms;

namespace Update
{
    public partial class FailMessageBox : Form
    {
        #region 建構式與物件宣告

        private string m_failMessageText = "";
        private string m_failAgainBtnText = "";
        private string m_failCloseBtnText = "";

        /// <summary>
        /// 設計時期的函式
        /// </summary>
        public FailMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用此函式
        /// </summary>
        /// <param name="failMessageText">錯誤字串</param>
        /// <param name="failAgainBtnText">再來一次的按鈕字串</param>
        /// <param name="failCloseBtnText">關閉按鈕字串</param>
        public FailMessageBox(string failMessageText, string failAgainBtnText, string failCloseBtnText)
        {
            this.m_isCheckVersion = false;
            this.m_failMessageText = failMessageText;
            this.m_failAgainBtnText = failAgainBtnText;
            this.m_failCloseBtnText = failCloseBtnText;
            //視窗不可伸縮
            this.StartPosition = FormStartPosition.CenterParent;
            //視窗外觀
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            //不會被放到工作列
            this.ShowInTaskbar = false;
            //預設值
            this.m_isPressAgain = false;
            // The window properties set above stand after this call because the designer code does
            // not set them.
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// FailMessageBox_Load事件，把傳進來的字串與介面做初始化
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FailMessageBox_Load(object sender, EventArgs e)
        {
            // Replaces the designer's default button texts with the ones passed to the
            // constructor.
            failMessageLabel.Text = this.m_failMessageText;
            FailMessageAgainBtn.Text = this.m_failAgainBtnText;
            FailMessageCloseBtn.Text = this.m_failCloseBtnText;
        }

        /// <summary>
        /// 再試一次的btn按鈕所要觸發的事件，
        /// 把user的決定先存到CheckVersion中，然後關掉Fail回到CheckVersion.cs中
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FailMessageAgainBtn_Click(object sender, EventArgs e)
        {
            //儲存user的決定
            ((CheckVersion)this.Owner).m_whenFailAgainDo = true;
            //如user有按此按鈕
            this.m_isPressAgain = true;
            // Close raises FormClosed, which writes the same choice again from m_isPressAgain.
            Close();
        }

        /// <summary>
        /// 關閉的btn按鈕所要觸發的事件，
        /// 把user的決定先存到CheckVersion中，然後關掉Fail回到CheckVersion.cs中
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FailMessageCloseBtn_Click(object sender, EventArgs e)
        {
            ((CheckVersion)this.Owner).m_whenFailAgainDo = false;
            //如user有按此按鈕
            this.m_isPressAgain = false;
            // As with retry, FormClosed then repeats the false value from m_isPressAgain.
            Close();
        }

        /// <summary>
        /// While FailMessageBox is closed, those event will execute
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FailMessageBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            //如user沒按任何按鈕，直接按「X」，則回傳false的訊息
            if (!this.m_isPressAgain)
            {
                ((CheckVersion)this.Owner).m_whenFailAgainDo = false;
            }
            else
            {
                ((CheckVersion)this.Owner).m_whenFailAgainDo = true;
            }
        }

        /// <summary>
        /// 是否重新檢查
        /// </summary>
        private bool m_isPressAgain;

        private bool m_isCheckVersion;
    }
}
