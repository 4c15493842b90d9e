namespace ralsaRo
{
    partial class DownloadMapDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadMapDlg));
            this.download_process = new System.Windows.Forms.Label();
            this.download_status = new System.Windows.Forms.Label();
            this.download_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // download_process
            // 
            this.download_process.AutoSize = true;
            this.download_process.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.download_process.Location = new System.Drawing.Point(12, 110);
            this.download_process.Name = "download_process";
            this.download_process.Size = new System.Drawing.Size(140, 18);
            this.download_process.TabIndex = 8;
            this.download_process.Text = "download_process";
            // 
            // download_status
            // 
            this.download_status.AutoSize = true;
            this.download_status.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.download_status.Location = new System.Drawing.Point(12, 36);
            this.download_status.Name = "download_status";
            this.download_status.Size = new System.Drawing.Size(125, 18);
            this.download_status.TabIndex = 7;
            this.download_status.Text = "download_status";
            // 
            // download_progressBar
            // 
            this.download_progressBar.Location = new System.Drawing.Point(12, 71);
            this.download_progressBar.Name = "download_progressBar";
            this.download_progressBar.Size = new System.Drawing.Size(465, 23);
            this.download_progressBar.TabIndex = 6;
            // 
            // DownloadMapDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 222);
            this.Controls.Add(this.download_process);
            this.Controls.Add(this.download_status);
            this.Controls.Add(this.download_progressBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DownloadMapDlg";
            this.Text = "Download Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadMapDlg_FormClosing);
            this.Load += new System.EventHandler(this.DownloadMapcs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label download_process;
        private System.Windows.Forms.Label download_status;
        private System.Windows.Forms.ProgressBar download_progressBar;
    }
}
