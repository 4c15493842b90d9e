namespace ralsaRo
{
	partial class CheckVersion
	{
		private System.ComponentModel.IContainer components;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.CheckPage = new System.Windows.Forms.TabPage();
			this.UpdatePage = new System.Windows.Forms.TabPage();
			this.ResultPage = new System.Windows.Forms.TabPage();
			this.CheckPage_checkLabel = new System.Windows.Forms.Label();
			this.ResultPage_closeBtn = new System.Windows.Forms.Button();
			this.ResultPage_resultLabel = new System.Windows.Forms.Label();
			this.UpdatePage_infor = new System.Windows.Forms.Label();
			this.UpdatePage_progressbar = new System.Windows.Forms.ProgressBar();
			this.tabControl1.SuspendLayout();
			this.CheckPage.SuspendLayout();
			this.UpdatePage.SuspendLayout();
			this.ResultPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.CheckPage);
			this.tabControl1.Controls.Add(this.UpdatePage);
			this.tabControl1.Controls.Add(this.ResultPage);
			this.tabControl1.Location = new System.Drawing.Point(-6, -25);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(413, 175);
			this.tabControl1.TabIndex = 0;
			// 
			// CheckPage
			// 
			this.CheckPage.BackColor = System.Drawing.SystemColors.Control;
			this.CheckPage.Controls.Add(this.CheckPage_checkLabel);
			this.CheckPage.Location = new System.Drawing.Point(4, 22);
			this.CheckPage.Name = "CheckPage";
			this.CheckPage.Padding = new System.Windows.Forms.Padding(3);
			this.CheckPage.Size = new System.Drawing.Size(405, 149);
			this.CheckPage.TabIndex = 0;
			this.CheckPage.Text = "CheckPage";
			// 
			// UpdatePage
			// 
			this.UpdatePage.BackColor = System.Drawing.SystemColors.Control;
			this.UpdatePage.Controls.Add(this.UpdatePage_infor);
			this.UpdatePage.Controls.Add(this.UpdatePage_progressbar);
			this.UpdatePage.Location = new System.Drawing.Point(4, 22);
			this.UpdatePage.Name = "UpdatePage";
			this.UpdatePage.Padding = new System.Windows.Forms.Padding(3);
			this.UpdatePage.Size = new System.Drawing.Size(405, 149);
			this.UpdatePage.TabIndex = 1;
			this.UpdatePage.Text = "UpdatePage";
			// 
			// ResultPage
			// 
			this.ResultPage.BackColor = System.Drawing.SystemColors.Control;
			this.ResultPage.Controls.Add(this.ResultPage_closeBtn);
			this.ResultPage.Controls.Add(this.ResultPage_resultLabel);
			this.ResultPage.Location = new System.Drawing.Point(4, 22);
			this.ResultPage.Name = "ResultPage";
			this.ResultPage.Size = new System.Drawing.Size(405, 149);
			this.ResultPage.TabIndex = 2;
			this.ResultPage.Text = "ResultPage";
			// 
			// CheckPage_checkLabel
			// 
			this.CheckPage_checkLabel.AutoSize = true;
			this.CheckPage_checkLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CheckPage_checkLabel.Location = new System.Drawing.Point(29, 25);
			this.CheckPage_checkLabel.Name = "CheckPage_checkLabel";
			this.CheckPage_checkLabel.Size = new System.Drawing.Size(50, 18);
			this.CheckPage_checkLabel.TabIndex = 2;
			this.CheckPage_checkLabel.Text = "label1";
			// 
			// ResultPage_closeBtn
			// 
			this.ResultPage_closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ResultPage_closeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResultPage_closeBtn.Location = new System.Drawing.Point(132, 96);
			this.ResultPage_closeBtn.Name = "ResultPage_closeBtn";
			this.ResultPage_closeBtn.Size = new System.Drawing.Size(152, 33);
			this.ResultPage_closeBtn.TabIndex = 5;
			this.ResultPage_closeBtn.Text = "關閉";
			this.ResultPage_closeBtn.UseVisualStyleBackColor = true;
			// 
			// ResultPage_resultLabel
			// 
			this.ResultPage_resultLabel.AutoSize = true;
			this.ResultPage_resultLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResultPage_resultLabel.Location = new System.Drawing.Point(35, 19);
			this.ResultPage_resultLabel.Name = "ResultPage_resultLabel";
			this.ResultPage_resultLabel.Size = new System.Drawing.Size(50, 18);
			this.ResultPage_resultLabel.TabIndex = 4;
			this.ResultPage_resultLabel.Text = "label1";
			// 
			// UpdatePage_infor
			// 
			this.UpdatePage_infor.AutoSize = true;
			this.UpdatePage_infor.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UpdatePage_infor.Location = new System.Drawing.Point(24, 75);
			this.UpdatePage_infor.Name = "UpdatePage_infor";
			this.UpdatePage_infor.Size = new System.Drawing.Size(50, 18);
			this.UpdatePage_infor.TabIndex = 5;
			this.UpdatePage_infor.Text = "label1";
			// 
			// UpdatePage_progressbar
			// 
			this.UpdatePage_progressbar.Location = new System.Drawing.Point(23, 42);
			this.UpdatePage_progressbar.Name = "UpdatePage_progressbar";
			this.UpdatePage_progressbar.Size = new System.Drawing.Size(359, 23);
			this.UpdatePage_progressbar.TabIndex = 4;
			// 
			// CheckVersion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(404, 142);
			this.Controls.Add(this.tabControl1);
			this.Name = "CheckVersion";
			this.Text = "CheckVersion";
			this.Load += new System.EventHandler(this.CheckVersion_Load);
			this.tabControl1.ResumeLayout(false);
			this.CheckPage.ResumeLayout(false);
			this.CheckPage.PerformLayout();
			this.UpdatePage.ResumeLayout(false);
			this.UpdatePage.PerformLayout();
			this.ResultPage.ResumeLayout(false);
			this.ResultPage.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage CheckPage;
		private System.Windows.Forms.TabPage UpdatePage;
		private System.Windows.Forms.TabPage ResultPage;
		private System.Windows.Forms.Label CheckPage_checkLabel;
		private System.Windows.Forms.Label UpdatePage_infor;
		private System.Windows.Forms.ProgressBar UpdatePage_progressbar;
		private System.Windows.Forms.Button ResultPage_closeBtn;
		private System.Windows.Forms.Label ResultPage_resultLabel;
	}
}
