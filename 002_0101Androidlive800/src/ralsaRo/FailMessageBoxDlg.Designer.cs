namespace ralsaRo
{
    partial class FailMessageBoxDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailMessageBoxDlg));
            this.FailMessageCloseBtn = new System.Windows.Forms.Button();
            this.FailMessageAgainBtn = new System.Windows.Forms.Button();
            this.failMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // FailMessageCloseBtn
            // 
            this.FailMessageCloseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FailMessageCloseBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FailMessageCloseBtn.Location = new System.Drawing.Point(199, 168);
            this.FailMessageCloseBtn.Name = "FailMessageCloseBtn";
            this.FailMessageCloseBtn.Size = new System.Drawing.Size(131, 29);
            this.FailMessageCloseBtn.TabIndex = 5;
            this.FailMessageCloseBtn.Text = "關閉";
            this.FailMessageCloseBtn.UseVisualStyleBackColor = true;
            this.FailMessageCloseBtn.Click += new System.EventHandler(this.FailMessageCloseBtn_Click);
            // 
            // FailMessageAgainBtn
            // 
            this.FailMessageAgainBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FailMessageAgainBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FailMessageAgainBtn.Location = new System.Drawing.Point(29, 168);
            this.FailMessageAgainBtn.Name = "FailMessageAgainBtn";
            this.FailMessageAgainBtn.Size = new System.Drawing.Size(151, 29);
            this.FailMessageAgainBtn.TabIndex = 4;
            this.FailMessageAgainBtn.Text = "重新下載圖資";
            this.FailMessageAgainBtn.UseVisualStyleBackColor = true;
            this.FailMessageAgainBtn.Click += new System.EventHandler(this.FailMessageAgainBtn_Click);
            // 
            // failMessageLabel
            // 
            this.failMessageLabel.AutoSize = true;
            this.failMessageLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.failMessageLabel.Location = new System.Drawing.Point(25, 20);
            this.failMessageLabel.Name = "failMessageLabel";
            this.failMessageLabel.Size = new System.Drawing.Size(132, 18);
            this.failMessageLabel.TabIndex = 3;
            this.failMessageLabel.Text = "failMessageLabel";
            // 
            // FailMessageBoxDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 217);
            this.Controls.Add(this.FailMessageCloseBtn);
            this.Controls.Add(this.FailMessageAgainBtn);
            this.Controls.Add(this.failMessageLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FailMessageBoxDlg";
            this.Text = "FailMessageBox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FailMessageBox_FormClosing);
            this.Load += new System.EventHandler(this.FailMessageBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button FailMessageCloseBtn;
        private System.Windows.Forms.Button FailMessageAgainBtn;
        private System.Windows.Forms.Label failMessageLabel;
    }
}
