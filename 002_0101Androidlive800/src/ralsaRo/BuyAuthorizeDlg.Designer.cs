namespace ralsaRo
{
    partial class BuyAuthorizeDlg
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuyAuthorizeDlg));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buyDialogContext = new System.Windows.Forms.Label();
            this.input_mailTextBox = new System.Windows.Forms.TextBox();
            this.warningText = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buyDialogTitle = new System.Windows.Forms.Label();
            this.openBrowserBtn = new System.Windows.Forms.Button();
            this.closeDialogBtn = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buyDialogContext);
            this.groupBox2.Location = new System.Drawing.Point(25, 47);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(371, 189);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            // 
            // buyDialogContext
            // 
            this.buyDialogContext.AutoSize = true;
            this.buyDialogContext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buyDialogContext.ForeColor = System.Drawing.Color.Blue;
            this.buyDialogContext.Location = new System.Drawing.Point(6, 14);
            this.buyDialogContext.Name = "buyDialogContext";
            this.buyDialogContext.Size = new System.Drawing.Size(359, 72);
            this.buyDialogContext.TabIndex = 0;
            this.buyDialogContext.Text = "System will send you a purchase order.\r\nDouble-check your email address. If it is incorrect,  \r\nyou will not receive your licensing information.\r\nYou must use a real email address. ";
            // 
            // input_mailTextBox
            // 
            this.input_mailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.input_mailTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.input_mailTextBox.Location = new System.Drawing.Point(15, 24);
            this.input_mailTextBox.Name = "input_mailTextBox";
            this.input_mailTextBox.Size = new System.Drawing.Size(347, 26);
            this.input_mailTextBox.TabIndex = 4;
            // 
            // warningText
            // 
            this.warningText.AutoSize = true;
            this.warningText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningText.ForeColor = System.Drawing.Color.Red;
            this.warningText.Location = new System.Drawing.Point(22, 308);
            this.warningText.Name = "warningText";
            this.warningText.Size = new System.Drawing.Size(96, 18);
            this.warningText.TabIndex = 18;
            this.warningText.Text = "Warning Text";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.input_mailTextBox);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(22, 242);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 59);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Please input your email";
            // 
            // buyDialogTitle
            // 
            this.buyDialogTitle.AutoSize = true;
            this.buyDialogTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buyDialogTitle.Location = new System.Drawing.Point(120, 24);
            this.buyDialogTitle.Name = "buyDialogTitle";
            this.buyDialogTitle.Size = new System.Drawing.Size(155, 22);
            this.buyDialogTitle.TabIndex = 16;
            this.buyDialogTitle.Text = "Buy Secret Code";
            // 
            // openBrowserBtn
            // 
            this.openBrowserBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openBrowserBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openBrowserBtn.ForeColor = System.Drawing.Color.FromArgb(192, 0, 192);
            this.openBrowserBtn.Location = new System.Drawing.Point(22, 340);
            this.openBrowserBtn.Name = "openBrowserBtn";
            this.openBrowserBtn.Size = new System.Drawing.Size(155, 35);
            this.openBrowserBtn.TabIndex = 14;
            this.openBrowserBtn.Text = "Buy Online";
            this.openBrowserBtn.UseVisualStyleBackColor = true;
            this.openBrowserBtn.Click += new System.EventHandler(this.openBrowserBtn_Click);
            // 
            // closeDialogBtn
            // 
            this.closeDialogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeDialogBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeDialogBtn.Location = new System.Drawing.Point(276, 340);
            this.closeDialogBtn.Name = "closeDialogBtn";
            this.closeDialogBtn.Size = new System.Drawing.Size(120, 35);
            this.closeDialogBtn.TabIndex = 15;
            this.closeDialogBtn.Text = "Close";
            this.closeDialogBtn.UseVisualStyleBackColor = true;
            this.closeDialogBtn.Click += new System.EventHandler(this.closeDialogBtn_Click);
            // 
            // BuyAuthorizeDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 402);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.warningText);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buyDialogTitle);
            this.Controls.Add(this.openBrowserBtn);
            this.Controls.Add(this.closeDialogBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BuyAuthorizeDlg";
            this.Text = "BuyAuthorize";
            this.Load += new System.EventHandler(this.BuyAuthorize_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label buyDialogContext;
        private System.Windows.Forms.TextBox input_mailTextBox;
        private System.Windows.Forms.Label warningText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label buyDialogTitle;
        private System.Windows.Forms.Button openBrowserBtn;
        private System.Windows.Forms.Button closeDialogBtn;
    }
}
