namespace Update
{
    partial class FailMessageBox
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailMessageBox));
            this.FailMessageAgainBtn = new System.Windows.Forms.Button();
            this.FailMessageCloseBtn = new System.Windows.Forms.Button();
            this.failMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // FailMessageAgainBtn
            // 
            this.FailMessageAgainBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FailMessageAgainBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FailMessageAgainBtn.Location = new System.Drawing.Point(23, 170);
            this.FailMessageAgainBtn.Name = "FailMessageAgainBtn";
            this.FailMessageAgainBtn.Size = new System.Drawing.Size(131, 29);
            this.FailMessageAgainBtn.TabIndex = 2;
            this.FailMessageAgainBtn.Text = "重新下載圖資";
            this.FailMessageAgainBtn.UseVisualStyleBackColor = true;
            this.FailMessageAgainBtn.Click += new System.EventHandler(this.FailMessageAgainBtn_Click);
            // 
            // FailMessageCloseBtn
            // 
            this.FailMessageCloseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FailMessageCloseBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FailMessageCloseBtn.Location = new System.Drawing.Point(193, 170);
            this.FailMessageCloseBtn.Name = "FailMessageCloseBtn";
            this.FailMessageCloseBtn.Size = new System.Drawing.Size(131, 29);
            this.FailMessageCloseBtn.TabIndex = 3;
            this.FailMessageCloseBtn.Text = "關閉";
            this.FailMessageCloseBtn.UseVisualStyleBackColor = true;
            this.FailMessageCloseBtn.Click += new System.EventHandler(this.FailMessageCloseBtn_Click);
            // 
            // failMessageLabel
            // 
            this.failMessageLabel.AutoSize = true;
            this.failMessageLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.failMessageLabel.Location = new System.Drawing.Point(19, 22);
            this.failMessageLabel.Name = "failMessageLabel";
            this.failMessageLabel.Size = new System.Drawing.Size(132, 18);
            this.failMessageLabel.TabIndex = 4;
            this.failMessageLabel.Text = "failMessageLabel";
            // 
            // FailMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 218);
            this.Controls.Add(this.failMessageLabel);
            this.Controls.Add(this.FailMessageCloseBtn);
            this.Controls.Add(this.FailMessageAgainBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FailMessageBox";
            this.Text = "FailMessageBox";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FailMessageBox_FormClosed);
            this.Load += new System.EventHandler(this.FailMessageBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button FailMessageAgainBtn;
        private System.Windows.Forms.Button FailMessageCloseBtn;
        private System.Windows.Forms.Label failMessageLabel;
    }
}
