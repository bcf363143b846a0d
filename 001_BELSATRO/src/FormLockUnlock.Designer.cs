namespace BELSATRO {
    partial class FormLockUnlock {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            if (disposing) {
                _timer?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLockUnlock));
            this.tbLockId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btLock = new System.Windows.Forms.Button();
            this.btUnlock = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btCancel = new System.Windows.Forms.Button();
            this.lResult = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btResult = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbLockId
            // 
            this.tbLockId.Location = new System.Drawing.Point(12, 30);
            this.tbLockId.Name = "tbLockId";
            this.tbLockId.Size = new System.Drawing.Size(367, 20);
            this.tbLockId.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter lockId:";
            // 
            // btLock
            // 
            this.btLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btLock.Location = new System.Drawing.Point(223, 11);
            this.btLock.Name = "btLock";
            this.btLock.Size = new System.Drawing.Size(75, 23);
            this.btLock.TabIndex = 2;
            this.btLock.Text = "Lock";
            this.btLock.UseVisualStyleBackColor = true;
            this.btLock.Click += new System.EventHandler(this.BtLock_Click);
            // 
            // btUnlock
            // 
            this.btUnlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btUnlock.Location = new System.Drawing.Point(304, 11);
            this.btUnlock.Name = "btUnlock";
            this.btUnlock.Size = new System.Drawing.Size(75, 23);
            this.btUnlock.TabIndex = 3;
            this.btUnlock.Text = "Unlock";
            this.btUnlock.UseVisualStyleBackColor = true;
            this.btUnlock.Click += new System.EventHandler(this.BtUnlock_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btCancel);
            this.panel1.Controls.Add(this.btLock);
            this.panel1.Controls.Add(this.btUnlock);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(391, 46);
            this.panel1.TabIndex = 4;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(12, 11);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Close";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // lResult
            // 
            this.lResult.AutoSize = true;
            this.lResult.ImageIndex = 0;
            this.lResult.Location = new System.Drawing.Point(43, 65);
            this.lResult.Name = "lResult";
            this.lResult.Size = new System.Drawing.Size(0, 13);
            this.lResult.TabIndex = 5;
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
            this.btResult.FlatAppearance.BorderSize = 0;
            this.btResult.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResult.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResult.ImageIndex = 0;
            this.btResult.ImageList = this.imageList1;
            this.btResult.Location = new System.Drawing.Point(12, 59);
            this.btResult.Name = "btResult";
            this.btResult.Size = new System.Drawing.Size(22, 25);
            this.btResult.TabIndex = 6;
            this.btResult.UseVisualStyleBackColor = true;
            this.btResult.Visible = false;
            // 
            // FormLockUnlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(391, 143);
            this.Controls.Add(this.btResult);
            this.Controls.Add(this.lResult);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLockId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLockUnlock";
            this.ShowInTaskbar = false;
            this.Text = "FormLockUnlock";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbLockId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btLock;
        private System.Windows.Forms.Button btUnlock;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lResult;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btResult;
    }
}
