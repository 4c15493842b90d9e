namespace ralsaRo
{
    partial class Form1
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
            this.deviceIDLabel = new System.Windows.Forms.Label();
            this.deviceIDTextBox = new System.Windows.Forms.TextBox();
            this.modelLabel = new System.Windows.Forms.Label();
            this.modelComboBox = new System.Windows.Forms.ComboBox();
            this.sdCardLabel = new System.Windows.Forms.Label();
            this.sdCardTextBox = new System.Windows.Forms.TextBox();
            this.browseBtn = new System.Windows.Forms.Button();
            this.secretCodeLabel = new System.Windows.Forms.Label();
            this.secretCodeTextBox = new System.Windows.Forms.TextBox();
            this.downloadMapBtn = new System.Windows.Forms.Button();
            this.getKeyBtn = new System.Windows.Forms.Button();
            this.buySecretCodeBtn = new System.Windows.Forms.Button();
            this.warningText = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // deviceIDLabel
            // 
            this.deviceIDLabel.AutoSize = true;
            this.deviceIDLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIDLabel.Location = new System.Drawing.Point(20, 25);
            this.deviceIDLabel.Name = "deviceIDLabel";
            this.deviceIDLabel.Size = new System.Drawing.Size(120, 18);
            this.deviceIDLabel.TabIndex = 0;
            this.deviceIDLabel.Text = "deviceIDLabel";
            // 
            // deviceIDTextBox
            // 
            this.deviceIDTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIDTextBox.Location = new System.Drawing.Point(150, 22);
            this.deviceIDTextBox.Name = "deviceIDTextBox";
            this.deviceIDTextBox.Size = new System.Drawing.Size(220, 26);
            this.deviceIDTextBox.TabIndex = 1;
            // 
            // modelLabel
            // 
            this.modelLabel.AutoSize = true;
            this.modelLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modelLabel.Location = new System.Drawing.Point(20, 65);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(120, 18);
            this.modelLabel.TabIndex = 2;
            this.modelLabel.Text = "modelLabel";
            // 
            // modelComboBox
            // 
            this.modelComboBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modelComboBox.Location = new System.Drawing.Point(150, 62);
            this.modelComboBox.Name = "modelComboBox";
            this.modelComboBox.Size = new System.Drawing.Size(220, 26);
            this.modelComboBox.TabIndex = 3;
            // 
            // sdCardLabel
            // 
            this.sdCardLabel.AutoSize = true;
            this.sdCardLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sdCardLabel.Location = new System.Drawing.Point(20, 105);
            this.sdCardLabel.Name = "sdCardLabel";
            this.sdCardLabel.Size = new System.Drawing.Size(120, 18);
            this.sdCardLabel.TabIndex = 4;
            this.sdCardLabel.Text = "sdCardLabel";
            // 
            // sdCardTextBox
            // 
            this.sdCardTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sdCardTextBox.Location = new System.Drawing.Point(150, 102);
            this.sdCardTextBox.Name = "sdCardTextBox";
            this.sdCardTextBox.Size = new System.Drawing.Size(220, 26);
            this.sdCardTextBox.TabIndex = 5;
            // 
            // browseBtn
            // 
            this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browseBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseBtn.Location = new System.Drawing.Point(380, 100);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(110, 30);
            this.browseBtn.TabIndex = 6;
            this.browseBtn.Text = "browseBtn";
            this.browseBtn.UseVisualStyleBackColor = true;
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // secretCodeLabel
            // 
            this.secretCodeLabel.AutoSize = true;
            this.secretCodeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secretCodeLabel.Location = new System.Drawing.Point(20, 145);
            this.secretCodeLabel.Name = "secretCodeLabel";
            this.secretCodeLabel.Size = new System.Drawing.Size(120, 18);
            this.secretCodeLabel.TabIndex = 7;
            this.secretCodeLabel.Text = "secretCodeLabel";
            // 
            // secretCodeTextBox
            // 
            this.secretCodeTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secretCodeTextBox.Location = new System.Drawing.Point(150, 142);
            this.secretCodeTextBox.Name = "secretCodeTextBox";
            this.secretCodeTextBox.Size = new System.Drawing.Size(220, 26);
            this.secretCodeTextBox.TabIndex = 8;
            // 
            // downloadMapBtn
            // 
            this.downloadMapBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.downloadMapBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadMapBtn.Location = new System.Drawing.Point(20, 190);
            this.downloadMapBtn.Name = "downloadMapBtn";
            this.downloadMapBtn.Size = new System.Drawing.Size(150, 35);
            this.downloadMapBtn.TabIndex = 9;
            this.downloadMapBtn.Text = "downloadMapBtn";
            this.downloadMapBtn.UseVisualStyleBackColor = true;
            this.downloadMapBtn.Click += new System.EventHandler(this.downloadMapBtn_Click);
            // 
            // getKeyBtn
            // 
            this.getKeyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.getKeyBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.getKeyBtn.Location = new System.Drawing.Point(180, 190);
            this.getKeyBtn.Name = "getKeyBtn";
            this.getKeyBtn.Size = new System.Drawing.Size(150, 35);
            this.getKeyBtn.TabIndex = 10;
            this.getKeyBtn.Text = "getKeyBtn";
            this.getKeyBtn.UseVisualStyleBackColor = true;
            this.getKeyBtn.Click += new System.EventHandler(this.getKeyBtn_Click);
            // 
            // buySecretCodeBtn
            // 
            this.buySecretCodeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buySecretCodeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buySecretCodeBtn.Location = new System.Drawing.Point(340, 190);
            this.buySecretCodeBtn.Name = "buySecretCodeBtn";
            this.buySecretCodeBtn.Size = new System.Drawing.Size(150, 35);
            this.buySecretCodeBtn.TabIndex = 11;
            this.buySecretCodeBtn.Text = "buySecretCodeBtn";
            this.buySecretCodeBtn.UseVisualStyleBackColor = true;
            this.buySecretCodeBtn.Click += new System.EventHandler(this.buySecretCodeBtn_Click);
            // 
            // warningText
            // 
            this.warningText.AutoSize = true;
            this.warningText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningText.ForeColor = System.Drawing.Color.Red;
            this.warningText.Location = new System.Drawing.Point(20, 240);
            this.warningText.Name = "warningText";
            this.warningText.Size = new System.Drawing.Size(96, 18);
            this.warningText.TabIndex = 12;
            this.warningText.Text = "warningText";
            // 
            // closeBtn
            // 
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.Location = new System.Drawing.Point(370, 280);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(120, 35);
            this.closeBtn.TabIndex = 13;
            this.closeBtn.Text = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 330);
            this.Controls.Add(this.deviceIDLabel);
            this.Controls.Add(this.deviceIDTextBox);
            this.Controls.Add(this.modelLabel);
            this.Controls.Add(this.modelComboBox);
            this.Controls.Add(this.sdCardLabel);
            this.Controls.Add(this.sdCardTextBox);
            this.Controls.Add(this.browseBtn);
            this.Controls.Add(this.secretCodeLabel);
            this.Controls.Add(this.secretCodeTextBox);
            this.Controls.Add(this.downloadMapBtn);
            this.Controls.Add(this.getKeyBtn);
            this.Controls.Add(this.buySecretCodeBtn);
            this.Controls.Add(this.warningText);
            this.Controls.Add(this.closeBtn);
            this.Name = "Form1";
            this.Text = "Androidlive800";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label deviceIDLabel;
        private System.Windows.Forms.TextBox deviceIDTextBox;
        private System.Windows.Forms.Label modelLabel;
        private System.Windows.Forms.ComboBox modelComboBox;
        private System.Windows.Forms.Label sdCardLabel;
        private System.Windows.Forms.TextBox sdCardTextBox;
        private System.Windows.Forms.Button browseBtn;
        private System.Windows.Forms.Label secretCodeLabel;
        private System.Windows.Forms.TextBox secretCodeTextBox;
        private System.Windows.Forms.Button downloadMapBtn;
        private System.Windows.Forms.Button getKeyBtn;
        private System.Windows.Forms.Button buySecretCodeBtn;
        private System.Windows.Forms.Label warningText;
        private System.Windows.Forms.Button closeBtn;
    }
}
