using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELSATRO.Preferences
{
    partial class UcNetworkProxy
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
            this.panelManualConfiguration = new System.Windows.Forms.Panel();
            this.panelCredentials = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPwd = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbProxyPort = new System.Windows.Forms.TextBox();
            this.checkBoxBypassLocal = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.tbProxyAddress = new System.Windows.Forms.TextBox();
            this.radioButtonNone = new System.Windows.Forms.RadioButton();
            this.radioButtonSystemDefault = new System.Windows.Forms.RadioButton();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panelManualConfiguration.SuspendLayout();
            this.panelCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelManualConfiguration);
            this.groupBox1.Controls.Add(this.radioButtonNone);
            this.groupBox1.Controls.Add(this.radioButtonSystemDefault);
            this.groupBox1.Controls.Add(this.radioButtonCustom);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 244);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Proxy *";
            // 
            // panelManualConfiguration
            // 
            this.panelManualConfiguration.Controls.Add(this.panelCredentials);
            this.panelManualConfiguration.Controls.Add(this.label1);
            this.panelManualConfiguration.Controls.Add(this.tbProxyPort);
            this.panelManualConfiguration.Controls.Add(this.checkBoxBypassLocal);
            this.panelManualConfiguration.Controls.Add(this.label2);
            this.panelManualConfiguration.Controls.Add(this.checkBoxPassword);
            this.panelManualConfiguration.Controls.Add(this.tbProxyAddress);
            this.panelManualConfiguration.Location = new System.Drawing.Point(20, 94);
            this.panelManualConfiguration.Name = "panelManualConfiguration";
            this.panelManualConfiguration.Size = new System.Drawing.Size(329, 134);
            this.panelManualConfiguration.TabIndex = 18;
            // 
            // panelCredentials
            // 
            this.panelCredentials.Controls.Add(this.label3);
            this.panelCredentials.Controls.Add(this.tbPwd);
            this.panelCredentials.Controls.Add(this.label4);
            this.panelCredentials.Controls.Add(this.tbUser);
            this.panelCredentials.Location = new System.Drawing.Point(27, 73);
            this.panelCredentials.Name = "panelCredentials";
            this.panelCredentials.Size = new System.Drawing.Size(249, 47);
            this.panelCredentials.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Username:";
            // 
            // tbPwd
            // 
            this.tbPwd.Location = new System.Drawing.Point(68, 27);
            this.tbPwd.Name = "tbPwd";
            this.tbPwd.Size = new System.Drawing.Size(146, 20);
            this.tbPwd.TabIndex = 15;
            this.tbPwd.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Password:";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(68, 1);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(146, 20);
            this.tbUser.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "HTTP:";
            // 
            // tbProxyPort
            // 
            this.tbProxyPort.Location = new System.Drawing.Point(281, 1);
            this.tbProxyPort.Name = "tbProxyPort";
            this.tbProxyPort.Size = new System.Drawing.Size(45, 20);
            this.tbProxyPort.TabIndex = 7;
            // 
            // checkBoxBypassLocal
            // 
            this.checkBoxBypassLocal.AutoSize = true;
            this.checkBoxBypassLocal.Location = new System.Drawing.Point(6, 27);
            this.checkBoxBypassLocal.Name = "checkBoxBypassLocal";
            this.checkBoxBypassLocal.Size = new System.Drawing.Size(211, 17);
            this.checkBoxBypassLocal.TabIndex = 10;
            this.checkBoxBypassLocal.Text = "Bypass proxy server for local addresses";
            this.checkBoxBypassLocal.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(247, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Port:";
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(6, 50);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.Size = new System.Drawing.Size(194, 17);
            this.checkBoxPassword.TabIndex = 11;
            this.checkBoxPassword.Text = "Proxy server requires authentication";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            // 
            // tbProxyAddress
            // 
            this.tbProxyAddress.Location = new System.Drawing.Point(48, 1);
            this.tbProxyAddress.Name = "tbProxyAddress";
            this.tbProxyAddress.Size = new System.Drawing.Size(193, 20);
            this.tbProxyAddress.TabIndex = 5;
            // 
            // radioButtonNone
            // 
            this.radioButtonNone.AutoSize = true;
            this.radioButtonNone.Location = new System.Drawing.Point(6, 25);
            this.radioButtonNone.Name = "radioButtonNone";
            this.radioButtonNone.Size = new System.Drawing.Size(108, 17);
            this.radioButtonNone.TabIndex = 1;
            this.radioButtonNone.TabStop = true;
            this.radioButtonNone.Text = "No proxy (default)";
            this.radioButtonNone.UseVisualStyleBackColor = true;
            // 
            // radioButtonSystemDefault
            // 
            this.radioButtonSystemDefault.AutoSize = true;
            this.radioButtonSystemDefault.Location = new System.Drawing.Point(6, 48);
            this.radioButtonSystemDefault.Name = "radioButtonSystemDefault";
            this.radioButtonSystemDefault.Size = new System.Drawing.Size(146, 17);
            this.radioButtonSystemDefault.TabIndex = 2;
            this.radioButtonSystemDefault.TabStop = true;
            this.radioButtonSystemDefault.Text = "Use system proxy settings";
            this.radioButtonSystemDefault.UseVisualStyleBackColor = true;
            // 
            // radioButtonCustom
            // 
            this.radioButtonCustom.AutoSize = true;
            this.radioButtonCustom.Location = new System.Drawing.Point(6, 71);
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.Size = new System.Drawing.Size(155, 17);
            this.radioButtonCustom.TabIndex = 3;
            this.radioButtonCustom.TabStop = true;
            this.radioButtonCustom.Text = "Manual proxy configuration:";
            this.radioButtonCustom.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(59, 383);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(299, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "* Changes apply after all device disconnect";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // UcNetworkProxy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox1);
            this.Name = "UcNetworkProxy";
            this.Size = new System.Drawing.Size(361, 403);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelManualConfiguration.ResumeLayout(false);
            this.panelManualConfiguration.PerformLayout();
            this.panelCredentials.ResumeLayout(false);
            this.panelCredentials.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private Panel panelManualConfiguration;
        private Panel panelCredentials;
        private Label label3;
        private TextBox tbPwd;
        private Label label4;
        private TextBox tbUser;
        private Label label1;
        private TextBox tbProxyPort;
        private CheckBox checkBoxBypassLocal;
        private Label label2;
        private CheckBox checkBoxPassword;
        private TextBox tbProxyAddress;
        private RadioButton radioButtonNone;
        private RadioButton radioButtonSystemDefault;
        private RadioButton radioButtonCustom;
        private Label label5;
    }
}
