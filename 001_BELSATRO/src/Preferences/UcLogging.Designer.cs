namespace BELSATRO.Preferences
{
    partial class UcLogging
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelLogDescription = new System.Windows.Forms.Label();
            this.cbDateTime = new System.Windows.Forms.CheckBox();
            this.cbVerbose = new System.Windows.Forms.CheckBox();
            this.btLogBrowse = new System.Windows.Forms.Button();
            this.tbLogPath = new System.Windows.Forms.TextBox();
            this.labelLogFileDirectory = new System.Windows.Forms.Label();
            this.cbLogToFile = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.labelLogDescription);
            this.groupBox1.Controls.Add(this.cbDateTime);
            this.groupBox1.Controls.Add(this.cbVerbose);
            this.groupBox1.Controls.Add(this.btLogBrowse);
            this.groupBox1.Controls.Add(this.tbLogPath);
            this.groupBox1.Controls.Add(this.labelLogFileDirectory);
            this.groupBox1.Controls.Add(this.cbLogToFile);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 397);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Logging *";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(169, 381);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "* Requires application restart";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLogDescription
            // 
            this.labelLogDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLogDescription.Location = new System.Drawing.Point(31, 135);
            this.labelLogDescription.Name = "labelLogDescription";
            this.labelLogDescription.Size = new System.Drawing.Size(318, 97);
            this.labelLogDescription.TabIndex = 10;
            this.labelLogDescription.Text = "For each device connection a separat log file will be created.\r\nLog_yyyy.MM.dd_HH-mm-ss_DeviceName.log";
            // 
            // cbDateTime
            // 
            this.cbDateTime.AutoSize = true;
            this.cbDateTime.Location = new System.Drawing.Point(15, 36);
            this.cbDateTime.Name = "cbDateTime";
            this.cbDateTime.Size = new System.Drawing.Size(163, 17);
            this.cbDateTime.TabIndex = 9;
            this.cbDateTime.Text = "Show datetime in log window";
            this.cbDateTime.UseVisualStyleBackColor = true;
            // 
            // cbVerbose
            // 
            this.cbVerbose.AutoSize = true;
            this.cbVerbose.Location = new System.Drawing.Point(15, 59);
            this.cbVerbose.Name = "cbVerbose";
            this.cbVerbose.Size = new System.Drawing.Size(169, 17);
            this.cbVerbose.TabIndex = 8;
            this.cbVerbose.Text = "Verbose logging in log window";
            this.cbVerbose.UseVisualStyleBackColor = true;
            // 
            // btLogBrowse
            // 
            this.btLogBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btLogBrowse.Location = new System.Drawing.Point(274, 105);
            this.btLogBrowse.Name = "btLogBrowse";
            this.btLogBrowse.Size = new System.Drawing.Size(75, 23);
            this.btLogBrowse.TabIndex = 7;
            this.btLogBrowse.Text = "Browse";
            this.btLogBrowse.UseVisualStyleBackColor = true;
            this.btLogBrowse.Click += new System.EventHandler(this.BtLogBrowse_Click);
            // 
            // tbLogPath
            // 
            this.tbLogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogPath.Location = new System.Drawing.Point(86, 107);
            this.tbLogPath.Name = "tbLogPath";
            this.tbLogPath.Size = new System.Drawing.Size(182, 20);
            this.tbLogPath.TabIndex = 6;
            // 
            // labelLogFileDirectory
            // 
            this.labelLogFileDirectory.AutoSize = true;
            this.labelLogFileDirectory.Location = new System.Drawing.Point(31, 110);
            this.labelLogFileDirectory.Name = "labelLogFileDirectory";
            this.labelLogFileDirectory.Size = new System.Drawing.Size(49, 13);
            this.labelLogFileDirectory.TabIndex = 5;
            this.labelLogFileDirectory.Text = "Directory";
            // 
            // cbLogToFile
            // 
            this.cbLogToFile.AutoSize = true;
            this.cbLogToFile.Location = new System.Drawing.Point(15, 82);
            this.cbLogToFile.Name = "cbLogToFile";
            this.cbLogToFile.Size = new System.Drawing.Size(72, 17);
            this.cbLogToFile.TabIndex = 0;
            this.cbLogToFile.Text = "Log to file";
            this.cbLogToFile.UseVisualStyleBackColor = true;
            // 
            // UcLogging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcLogging";
            this.Size = new System.Drawing.Size(361, 403);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbLogToFile;
        private System.Windows.Forms.Button btLogBrowse;
        private System.Windows.Forms.TextBox tbLogPath;
        private System.Windows.Forms.Label labelLogFileDirectory;
        private System.Windows.Forms.CheckBox cbVerbose;
        private System.Windows.Forms.CheckBox cbDateTime;
        private System.Windows.Forms.Label labelLogDescription;
        private System.Windows.Forms.Label label1;
    }
}
