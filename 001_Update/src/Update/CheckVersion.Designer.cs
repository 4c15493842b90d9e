namespace Update
{
    partial class CheckVersion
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckVersion));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.CheckPage = new System.Windows.Forms.TabPage();
            this.CheckPage_check = new System.Windows.Forms.Label();
            this.ResultPage = new System.Windows.Forms.TabPage();
            this.ResultPage_close = new System.Windows.Forms.Button();
            this.ResultPage_result = new System.Windows.Forms.Label();
            this.UpdatePage = new System.Windows.Forms.TabPage();
            this.UpdatePage_infor = new System.Windows.Forms.Label();
            this.UpdatePage_progressbar = new System.Windows.Forms.ProgressBar();
            this.tabControl1.SuspendLayout();
            this.CheckPage.SuspendLayout();
            this.ResultPage.SuspendLayout();
            this.UpdatePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.CheckPage);
            this.tabControl1.Controls.Add(this.ResultPage);
            this.tabControl1.Controls.Add(this.UpdatePage);
            this.tabControl1.Location = new System.Drawing.Point(-5, -23);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(415, 173);
            this.tabControl1.TabIndex = 0;
            // 
            // CheckPage
            // 
            this.CheckPage.BackColor = System.Drawing.SystemColors.Control;
            this.CheckPage.Controls.Add(this.CheckPage_check);
            this.CheckPage.Location = new System.Drawing.Point(4, 22);
            this.CheckPage.Name = "CheckPage";
            this.CheckPage.Padding = new System.Windows.Forms.Padding(3);
            this.CheckPage.Size = new System.Drawing.Size(407, 147);
            this.CheckPage.TabIndex = 0;
            this.CheckPage.Text = "tabPage1";
            // 
            // CheckPage_check
            // 
            this.CheckPage_check.AutoSize = true;
            this.CheckPage_check.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckPage_check.Location = new System.Drawing.Point(29, 25);
            this.CheckPage_check.Name = "CheckPage_check";
            this.CheckPage_check.Size = new System.Drawing.Size(50, 18);
            this.CheckPage_check.TabIndex = 1;
            this.CheckPage_check.Text = "label1";
            // 
            // ResultPage
            // 
            this.ResultPage.BackColor = System.Drawing.SystemColors.Control;
            this.ResultPage.Controls.Add(this.ResultPage_close);
            this.ResultPage.Controls.Add(this.ResultPage_result);
            this.ResultPage.Location = new System.Drawing.Point(4, 22);
            this.ResultPage.Name = "ResultPage";
            this.ResultPage.Padding = new System.Windows.Forms.Padding(3);
            this.ResultPage.Size = new System.Drawing.Size(407, 147);
            this.ResultPage.TabIndex = 1;
            this.ResultPage.Text = "tabPage2";
            // 
            // ResultPage_close
            // 
            this.ResultPage_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ResultPage_close.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResultPage_close.Location = new System.Drawing.Point(126, 102);
            this.ResultPage_close.Name = "ResultPage_close";
            this.ResultPage_close.Size = new System.Drawing.Size(152, 33);
            this.ResultPage_close.TabIndex = 2;
            this.ResultPage_close.Text = "關閉";
            this.ResultPage_close.UseVisualStyleBackColor = true;
            this.ResultPage_close.Click += new System.EventHandler(this.ResultPage_close_Click);
            // 
            // ResultPage_result
            // 
            this.ResultPage_result.AutoSize = true;
            this.ResultPage_result.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResultPage_result.Location = new System.Drawing.Point(29, 25);
            this.ResultPage_result.Name = "ResultPage_result";
            this.ResultPage_result.Size = new System.Drawing.Size(50, 18);
            this.ResultPage_result.TabIndex = 1;
            this.ResultPage_result.Text = "label1";
            // 
            // UpdatePage
            // 
            this.UpdatePage.BackColor = System.Drawing.SystemColors.Control;
            this.UpdatePage.Controls.Add(this.UpdatePage_infor);
            this.UpdatePage.Controls.Add(this.UpdatePage_progressbar);
            this.UpdatePage.Location = new System.Drawing.Point(4, 22);
            this.UpdatePage.Name = "UpdatePage";
            this.UpdatePage.Size = new System.Drawing.Size(407, 147);
            this.UpdatePage.TabIndex = 2;
            this.UpdatePage.Text = "tabPage1";
            // 
            // UpdatePage_infor
            // 
            this.UpdatePage_infor.AutoSize = true;
            this.UpdatePage_infor.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdatePage_infor.Location = new System.Drawing.Point(25, 70);
            this.UpdatePage_infor.Name = "UpdatePage_infor";
            this.UpdatePage_infor.Size = new System.Drawing.Size(50, 18);
            this.UpdatePage_infor.TabIndex = 2;
            this.UpdatePage_infor.Text = "label1";
            // 
            // UpdatePage_progressbar
            // 
            this.UpdatePage_progressbar.Location = new System.Drawing.Point(24, 36);
            this.UpdatePage_progressbar.Name = "UpdatePage_progressbar";
            this.UpdatePage_progressbar.Size = new System.Drawing.Size(359, 23);
            this.UpdatePage_progressbar.TabIndex = 1;
            // 
            // CheckVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 144);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CheckVersion";
            this.Text = "CheckVersion";
            this.Load += new System.EventHandler(this.CheckVersion_Load);
            this.tabControl1.ResumeLayout(false);
            this.CheckPage.ResumeLayout(false);
            this.CheckPage.PerformLayout();
            this.ResultPage.ResumeLayout(false);
            this.ResultPage.PerformLayout();
            this.UpdatePage.ResumeLayout(false);
            this.UpdatePage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
