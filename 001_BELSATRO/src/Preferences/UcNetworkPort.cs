/*
 * Implements the settings page for the event receiver's TCP port and for the Windows firewall
 * rules the application needs. The port box is loaded from the shared preferences and writes every
 * change straight back into them, and a settings-saving event re-reads the port so the box shows
 * the value being saved. The firewall button writes a netsh batch file to the temp folder and runs
 * it through cmd.exe, elevated on Vista and later. It then reports the captured output on failure
 * and deletes both temp files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BELSATRO.Properties;

namespace BELSATRO.Preferences
{
    internal class UcNetworkPort : UserControl
    {
        private readonly Properties.Preferences _settings;
        /// <summary>
        /// Makes the first Load a no-op, because the constructor's Initialize has already filled
        /// the port box.
        /// </summary>
        private bool _firstLoad = true;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox2;
        private CheckBox cbPublic;
        private CheckBox cbPrivate;
        private CheckBox cbDomain;
        private PictureBox pictureBox1;
        private Label label2;
        private Button btApplyFirewall;
        private GroupBox groupBox1;
        private Label label1;
        private NumericUpDown nupEventReceiverPort;
        private Label label3;
        private Label label4;

        internal UcNetworkPort(Properties.Preferences settings)
        {
            InitializeComponent();

            _settings = settings;
            _settings.SettingsSaving += Settings_SettingsSaving;
            // Unhooks from the shared settings when the page is disposed, so the settings object
            // does not keep calling into a dead control.
            Disposed += (s, e) => _settings.SettingsSaving -= Settings_SettingsSaving;
            Load += UcNetworkPort_Load;
            using (Icon windowsIcon = new Icon(SystemIcons.Information, 32, 32))
                this.pictureBox1.Image = windowsIcon.ToBitmap();
            CheckUac();
            Initialize();
        }

        private void UcNetworkPort_Load(object sender, EventArgs e)
        {
            // The flag is consumed by the first call, whether that call comes from Load or from
            // the saving event.
            if (_firstLoad)
            {
                _firstLoad = false;
                return;
            }
            nupEventReceiverPort.Value = _settings.EventReceiver_Port;
        }

        private void Initialize()
        {
            // Set NumericUpDown value
            nupEventReceiverPort.Value = _settings.EventReceiver_Port;
            // Add event handler
            nupEventReceiverPort.ValueChanged += NupEventReceiverPort_ValueChanged;
        }

        private void Settings_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reuses the Load handler to refresh the port box from the settings just before they
            // are saved.
            UcNetworkPort_Load(this, EventArgs.Empty);
        }

        // Indicates that UAC will prompt when button is clicked
        private void CheckUac()
        {
            if (Environment.OSVersion.Version.Major >= 6) // API is not supported by platforms prior Windows Vista
            {
                try
                {
                    bool isProcessElevated = CSUACSelfElevation.Elevation.IsProcessElevated();
                    if (isProcessElevated) return;
                    // The shield icon is drawn only by a system-styled button, so FlatStyle must
                    // be set before BCM_SETSHIELD is sent; an already elevated process shows no
                    // shield.
                    btApplyFirewall.FlatStyle = FlatStyle.System;
                    CSUACSelfElevation.NativeMethods.SendMessage(btApplyFirewall.Handle, CSUACSelfElevation.NativeMethods.BCM_SETSHIELD, System.UIntPtr.Zero, isProcessElevated ? System.IntPtr.Zero : (System.IntPtr) 1);
                }
                catch (Exception ex)
                {
                    // If elevation cannot be queried, the firewall button is disabled instead of
                    // risking a failed prompt.
                    btApplyFirewall.Enabled = false;
                    MessageBox.Show(ex.Message, "An error occurred in IsProcessElevated", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void NupEventReceiverPort_ValueChanged(object sender, EventArgs e)
        {
            // The cast is safe because the box's range of 1024 to 65535 fits in ushort.
            _settings.EventReceiver_Port = (ushort)nupEventReceiverPort.Value;
        }

        private void BtApplyFirewall_Click(object sender, EventArgs e)
        {
            // Create filter value from checkboxes
            string filter = "";
            // The order domain, private, public must match the string appended for each index; for
            // example, with only Domain and Public checked the loop builds ",domain,public", which
            // trims to "domain,public".
            bool[] checks = {cbDomain.Checked, cbPrivate.Checked, cbPublic.Checked}; // Corresponds to filter string
            for (int i = 0; i < 3; i++)
            {
                if (checks[0] && i == 0) filter += ",domain";
                else if (checks[1] && i == 1) filter += ",private";
                else if (checks[2] && i == 2) filter += ",public";
            }
            filter = filter.TrimStart(',');
            if (string.IsNullOrEmpty(filter))
            {
                MessageBox.Show("At least one network profile has to be choosen.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            const string firewallRuleName = "Device Manager";
            string currentLocation = System.Reflection.Assembly.GetEntryAssembly().Location;
            // The port comes from the shared default preferences, not the injected settings
            // instance.
            int eventReceiverPort = Properties.Preferences.Default.EventReceiver_Port;
            // Create netsh batch file
            string content = "@ECHO OFF\r\n";
            // Both delete lines clear any earlier rules with this name, both the TCP one bound to
            // System and the UDP one bound to the executable, before fresh ones are added.
            content += $"netsh advfirewall firewall delete rule name=\"{firewallRuleName}\" program=\"{currentLocation}\"\r\n";
            content += $"netsh advfirewall firewall delete rule name=\"{firewallRuleName}\" program=System\r\n";
            // The TCP rule covers five consecutive ports, so a port of 7071 gives
            // localport=7071-7075; the UDP rule below uses a fixed range that does not follow the
            // setting.
            content += $"netsh advfirewall firewall add rule name=\"{firewallRuleName}\" dir=in program=System action=allow profile={filter} localport={eventReceiverPort}-{eventReceiverPort + 4} protocol=tcp\r\n";
            content += $"netsh advfirewall firewall add rule name=\"{firewallRuleName}\" dir=in program=\"{currentLocation}\" action=allow profile={filter} localport=4711-4715 protocol=udp\r\n";

            string batchPath = Path.Combine(Path.GetTempPath(), "netsh.bat");
            File.WriteAllText(batchPath, content);

            // Start invisible cmd prompt
            var processInfo = new ProcessStartInfo("cmd.exe") {UseShellExecute = true, CreateNoWindow = true};

            string tempOutputFile = Path.GetTempFileName();
            // The doubled quotes keep both paths intact under cmd /C when they contain spaces, and
            // the redirect captures netsh output in a temp file for the error dialog.
            processInfo.Arguments = "/C \"\"" + batchPath + "\" > \"" + tempOutputFile + "\"\"";
            processInfo.RedirectStandardOutput = false;
            processInfo.UseShellExecute = true;
            processInfo.CreateNoWindow = true;

            if (Environment.OSVersion.Version.Major >= 6) // API is not supported by platforms prior Windows Vista
            {
                // The runas verb needs UseShellExecute=true, which also makes direct output
                // redirection impossible; that is why output goes through the temp file.
                processInfo.Verb = "runas";
            }

            try
            {
                using (Process process = Process.Start(processInfo))
                {
                    // Waits up to 5000 ms; a declined elevation prompt surfaces as an exception
                    // from Process.Start and is caught below.
                    if (process.WaitForExit(5000))
                    {
                        if (process.ExitCode != 0) // ExitCode 0 = OK, 1 = KO
                        {
                            string netshResult = File.ReadAllText(tempOutputFile).TrimEnd();
                            // The output file is read only for a non-zero exit code, and only when
                            // the process finished within the timeout.
                            FormMessageBox.Show(this, "Batch Processing Error:\n\n" + netshResult, GetParentForm(this).Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else FormMessageBox.Show(this, "Success", GetParentForm(this).Text, MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                    else
                    {
                        process.Kill(); // Kill cmd prompt if timed out (UAC prompt not responding or gets stuck)
                    }
                }
            }
            catch (Exception ex)
            {
                FormMessageBox.Show(this, "There was an error while processing firewall rules:\n" + ex.Message, GetParentForm(this).Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Remove batch file
                try
                {
                    // Both temp files are deleted on every path, including timeout and error; a
                    // failed delete is ignored.
                    File.Delete(batchPath);
                }
                catch (Exception)
                {
                    // ignored
                }
                try
                {
                    File.Delete(tempOutputFile);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

        }

        private Form GetParentForm(Control parent)
        {
            // Walks up the Parent chain recursively and returns null if the control is not hosted
            // in a Form.
            if (parent is Form form) return form;
            return parent != null ? GetParentForm(parent.Parent) : null;
        }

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
            this.groupBox2 = new GroupBox();
            this.cbPublic = new CheckBox();
            this.cbPrivate = new CheckBox();
            this.cbDomain = new CheckBox();
            this.pictureBox1 = new PictureBox();
            this.label2 = new Label();
            this.btApplyFirewall = new Button();
            this.groupBox1 = new GroupBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.nupEventReceiverPort = new NumericUpDown();
            this.label1 = new Label();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupEventReceiverPort)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.cbPublic);
            this.groupBox2.Controls.Add(this.cbPrivate);
            this.groupBox2.Controls.Add(this.cbDomain);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btApplyFirewall);
            this.groupBox2.Location = new Point(3, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(355, 144);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Windows Defender Firewall";
            // 
            // cbPublic
            // 
            this.cbPublic.AutoSize = true;
            this.cbPublic.Checked = true;
            this.cbPublic.CheckState = CheckState.Checked;
            this.cbPublic.Location = new Point(70, 92);
            this.cbPublic.Name = "cbPublic";
            this.cbPublic.Size = new Size(101, 17);
            this.cbPublic.TabIndex = 5;
            this.cbPublic.Text = "Public networks";
            this.cbPublic.UseVisualStyleBackColor = true;
            // 
            // cbPrivate
            // 
            this.cbPrivate.AutoSize = true;
            this.cbPrivate.Checked = true;
            this.cbPrivate.CheckState = CheckState.Checked;
            this.cbPrivate.Location = new Point(70, 71);
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.Size = new Size(105, 17);
            this.cbPrivate.TabIndex = 4;
            this.cbPrivate.Text = "Private networks";
            this.cbPrivate.UseVisualStyleBackColor = true;
            // 
            // cbDomain
            // 
            this.cbDomain.AutoSize = true;
            this.cbDomain.Checked = true;
            this.cbDomain.CheckState = CheckState.Checked;
            this.cbDomain.Location = new Point(70, 50);
            this.cbDomain.Name = "cbDomain";
            this.cbDomain.Size = new Size(108, 17);
            this.cbDomain.TabIndex = 3;
            this.cbDomain.Text = "Domain networks";
            this.cbDomain.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(17, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new Point(67, 19);
            this.label2.Name = "label2";
            this.label2.Size = new Size(282, 32);
            this.label2.TabIndex = 1;
            this.label2.Text = "Windows firewall will be configured to allow device connection.";
            // 
            // btApplyFirewall
            // 
            this.btApplyFirewall.Location = new Point(70, 115);
            this.btApplyFirewall.Name = "btApplyFirewall";
            this.btApplyFirewall.Size = new Size(185, 23);
            this.btApplyFirewall.TabIndex = 0;
            this.btApplyFirewall.Text = "Configure firewall settings";
            this.btApplyFirewall.UseVisualStyleBackColor = true;
            this.btApplyFirewall.Click += new EventHandler(this.BtApplyFirewall_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.nupEventReceiverPort);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(355, 99);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SiLA EventReceiver *";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(181, 52);
            this.label3.Name = "label3";
            this.label3.Size = new Size(148, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Default: 7071 (Autoincrement)";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.Location = new Point(38, 81);
            this.label4.Name = "label4";
            this.label4.Size = new Size(299, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "* Changes apply after all device disconnect";
            this.label4.TextAlign = ContentAlignment.TopRight;
            // 
            // nupEventReceiverPort
            // 
            this.nupEventReceiverPort.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nupEventReceiverPort.Location = new Point(184, 29);
            this.nupEventReceiverPort.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.nupEventReceiverPort.Minimum = new decimal(new int[] {1024, 0, 0, 0});
            this.nupEventReceiverPort.Name = "nupEventReceiverPort";
            this.nupEventReceiverPort.Size = new Size(153, 20);
            this.nupEventReceiverPort.TabIndex = 1;
            this.nupEventReceiverPort.Value = new decimal(new int[] {1024, 0, 0, 0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(26, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Port";
            // 
            // UcNetworkPort
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "UcNetworkPort";
            this.Size = new Size(361, 403);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupEventReceiverPort)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
