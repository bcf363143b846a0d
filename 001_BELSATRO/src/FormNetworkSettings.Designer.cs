namespace BELSATRO
{
    internal partial class FormNetworkSettings
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btGetNetwork;
        private System.Windows.Forms.Button btSetNetwork;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Label label1;
        private UcNetworkXml ucNetworkXml1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btResult;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btImport;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Button btExport;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNetworkSettings));
            this.btGetNetwork = new System.Windows.Forms.Button();
            this.btSetNetwork = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btResult = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btImport = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.btExport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ucNetworkXml1 = new UcNetworkXml();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btGetNetwork
            // 
            this.btGetNetwork.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btGetNetwork.Location = new System.Drawing.Point(173, 9);
            this.btGetNetwork.Name = "btGetNetwork";
            this.btGetNetwork.Size = new System.Drawing.Size(75, 23);
            this.btGetNetwork.TabIndex = 10;
            this.btGetNetwork.Text = "Read";
            this.toolTip1.SetToolTip(this.btGetNetwork, "Read-out current network properties of _.");
            this.btGetNetwork.UseVisualStyleBackColor = true;
            this.btGetNetwork.Click += new System.EventHandler(this.BtGetNetwork_Click);
            // 
            // btSetNetwork
            // 
            this.btSetNetwork.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btSetNetwork.Enabled = false;
            this.btSetNetwork.Location = new System.Drawing.Point(254, 9);
            this.btSetNetwork.Name = "btSetNetwork";
            this.btSetNetwork.Size = new System.Drawing.Size(75, 23);
            this.btSetNetwork.TabIndex = 9;
            this.btSetNetwork.Text = "Apply";
            this.toolTip1.SetToolTip(this.btSetNetwork, "Set displayed network properties to _.");
            this.btSetNetwork.UseVisualStyleBackColor = true;
            this.btSetNetwork.Click += new System.EventHandler(this.BtSetNetwork_Click);
            // 
            // btClose
            // 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(12, 9);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(75, 23);
            this.btClose.TabIndex = 11;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.BtClose_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(317, 51);
            this.label1.TabIndex = 12;
            this.label1.Text = "You can get IP settings assigned automatically if your network supports this capability. Otherwise, you need to ask your network administrator for the appropriate IP settings.";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OK.ico");
            this.imageList1.Images.SetKeyName(1, "Danger.ico");
            // 
            // btResult
            // 
            this.btResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btResult.BackColor = System.Drawing.SystemColors.Control;
            this.btResult.FlatAppearance.BorderSize = 0;
            this.btResult.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btResult.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResult.ImageIndex = 0;
            this.btResult.ImageList = this.imageList1;
            this.btResult.Location = new System.Drawing.Point(145, 8);
            this.btResult.Name = "btResult";
            this.btResult.Size = new System.Drawing.Size(22, 25);
            this.btResult.TabIndex = 14;
            this.btResult.UseVisualStyleBackColor = false;
            this.btResult.Visible = false;
            // 
            // btImport
            // 
            this.btImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btImport.BackColor = System.Drawing.SystemColors.Control;
            this.btImport.FlatAppearance.BorderSize = 0;
            this.btImport.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btImport.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btImport.ImageIndex = 0;
            this.btImport.ImageList = this.imageList2;
            this.btImport.Location = new System.Drawing.Point(93, 8);
            this.btImport.Name = "btImport";
            this.btImport.Size = new System.Drawing.Size(22, 25);
            this.btImport.TabIndex = 15;
            this.toolTip1.SetToolTip(this.btImport, "Import...");
            this.btImport.UseVisualStyleBackColor = false;
            this.btImport.Click += new System.EventHandler(this.BtImport_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "ImportFile_16x.png");
            this.imageList2.Images.SetKeyName(1, "ExportFile_16x.png");
            // 
            // btExport
            // 
            this.btExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btExport.BackColor = System.Drawing.SystemColors.Control;
            this.btExport.Enabled = false;
            this.btExport.FlatAppearance.BorderSize = 0;
            this.btExport.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btExport.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btExport.ImageIndex = 1;
            this.btExport.ImageList = this.imageList2;
            this.btExport.Location = new System.Drawing.Point(117, 8);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(22, 25);
            this.btExport.TabIndex = 16;
            this.toolTip1.SetToolTip(this.btExport, "Export...");
            this.btExport.UseVisualStyleBackColor = false;
            this.btExport.Click += new System.EventHandler(this.BtExport_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btExport);
            this.panel1.Controls.Add(this.btImport);
            this.panel1.Controls.Add(this.btResult);
            this.panel1.Controls.Add(this.btClose);
            this.panel1.Controls.Add(this.btSetNetwork);
            this.panel1.Controls.Add(this.btGetNetwork);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 347);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 44);
            this.panel1.TabIndex = 15;
            // 
            // ucNetworkXml1
            // 
            this.ucNetworkXml1.Location = new System.Drawing.Point(12, 54);
            this.ucNetworkXml1.Name = "ucNetworkXml1";
            this.ucNetworkXml1.Size = new System.Drawing.Size(317, 296);
            this.ucNetworkXml1.TabIndex = 13;
            // 
            // FormNetworkSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(341, 391);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucNetworkXml1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormNetworkSettings";
            this.Text = "FormNetworkSettings";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
