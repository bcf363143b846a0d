/*
 * A Windows Forms dialog that updates a device through a service interface in two ways: a complete
 * update from one zip-format package, and a selective update of firmware, fuses and setup INI
 * files that only power users can see. Browse handlers keep the chosen paths in fields and the
 * last used folders in application settings, which are saved whenever the form is asked to close.
 * The complete update checks the package version against the current build and sends the package
 * bytes to the service on a pool thread. A background thread then polls the device until it
 * reports the new build or five minutes pass, and then closes the form. While either update runs,
 * the _updateRunning flag stops the form from closing.
 */
using SeltaNia;
using SeltaNia.DeviceService.API;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// The device is reached through the injected service. This form only collects files, checks
    /// versions and reports progress in the status strip.
    /// </summary>
    class FormUpdater : Form
    {
        /// <summary>
        /// Raised on the UI thread after the user confirms a complete update and before the package
        /// file is read, so subscribers hear of it even when the read then fails. It carries the
        /// device name given to the constructor.
        /// </summary>
        public event EventHandler<DeviceEventArgs> OnUpdateStart;

        /// <summary>
        /// Performs both kinds of update. The host part of its ServiceEndpoint is also parsed as an
        /// IP address to poll the device after a complete update.
        /// </summary>
        readonly IServiceInterface _service;
        readonly string _deviceName;
        /// <summary>
        /// Decides two things: whether the selective group is shown, and whether a downgrade is
        /// refused outright or only needs confirmation.
        /// </summary>
        readonly bool _powerUser;

        /// <summary>
        /// Set by the browse buttons and reset to null when a dialog is cancelled. A null path
        /// makes File.ReadAllBytes throw in BtUpdateSelected_Click, and that shows an error box
        /// before anything is sent.
        /// </summary>
        string _firmwarePath;
        string _fusesPath;
        string _firmwareSetupPath;

        /// <summary>
        /// Assigned only after the package's version entry was read, so the complete update never
        /// starts on a file that failed that check. Null keeps the update button disabled.
        /// </summary>
        string _completePath;
        /// <summary>
        /// True from the start of an update until it ends. FormClosing cancels any close while it
        /// is set, so every exit path that calls Close must clear it first. The polling thread also
        /// writes it.
        /// </summary>
        bool _updateRunning;

        /// <summary>
        /// Holds the changelog of the last package that had one. When a later package has none, the
        /// text stays but the view button is disabled.
        /// </summary>
        string _changelog;

        /// <summary>
        /// The build string is shown as the current version and later parsed as a number for the
        /// downgrade check.
        /// </summary>
        internal FormUpdater(IServiceInterface service, string deviceName, string build, bool powerUser = false)
        {
            _service = service ?? throw new ArgumentNullException(nameof(service));
            _deviceName = deviceName;
            _powerUser = powerUser;

            InitializeComponent();

            labelCurrentBuild.Text = build;

            Text = deviceName + " Firmware Updater";

            FormClosing += FormUpdater_FormClosing;

            // The two heights either show the selective group below the complete-update group or
            // cut the window off above it.
            if (powerUser)
            {
                groupBoxFW.Visible = true;
                Size = new Size(Size.Width, 515);
            }
            else
            {
                groupBoxFW.Visible = false;
                Size = new Size(Size.Width, 215);
            }
        }

        /// <summary>
        /// Settings are saved on every close request, even one cancelled during an update, so
        /// remembered folders persist.
        /// </summary>
        private void FormUpdater_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_updateRunning)
                e.Cancel = true;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Picks the firmware file and opens the dialog in the folder used last time.
        /// </summary>
        private void BtFirmwareBrowse_Click(object sender, EventArgs e)
        {
            using (FileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "S-Record files (*.srec)|*.srec|All files (*.*)|*.*";

                if (!string.IsNullOrEmpty(Properties.Settings.Default.PathFirmwareUpdate))
                    ofd.InitialDirectory = Properties.Settings.Default.PathFirmwareUpdate;

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    _firmwarePath = ofd.FileName;
                    tbFirmwarePath.Text = _firmwarePath;
                    try
                    {
                        // GetDirectoryName can throw on an unusual path. Ignoring that only leaves
                        // the previously remembered folder in place.
                        Properties.Settings.Default.PathFirmwareUpdate = Path.GetDirectoryName(ofd.FileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Cancelling clears any earlier choice, so a checked firmware box then fails
                    // at read time.
                    _firmwarePath = null;
                    tbFirmwarePath.Text = null;
                }
            }
        }

        /// <summary>
        /// Same pattern as the firmware browse, for the setup INI file and its own remembered
        /// folder.
        /// </summary>
        private void BtFirmwareSetupBrowse_Click(object sender, EventArgs e)
        {
            using (FileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Setup INI files (*.ini)|*.ini|All files (*.*)|*.*";

                if (!string.IsNullOrEmpty(Properties.Settings.Default.PathSetupIniUpdate))
                    ofd.InitialDirectory = Properties.Settings.Default.PathSetupIniUpdate;


                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    _firmwareSetupPath = ofd.FileName;
                    tbFirmwareSetupPath.Text = _firmwareSetupPath;
                    try
                    {
                        Properties.Settings.Default.PathSetupIniUpdate = Path.GetDirectoryName(ofd.FileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    _firmwareSetupPath = null;
                    tbFirmwareSetupPath.Text = null;
                }
            }
        }

        /// <summary>
        /// Same pattern again, for the fuses file.
        /// </summary>
        private void BtFusesBrowse_Click(object sender, EventArgs e)
        {
            using (FileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Fueses files (*.fus)|*.fus|All files (*.*)|*.*";

                if (!string.IsNullOrEmpty(Properties.Settings.Default.PathFusesUpdate))
                    ofd.InitialDirectory = Properties.Settings.Default.PathFusesUpdate;

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    _fusesPath = ofd.FileName;
                    tbFusesPath.Text = _fusesPath;
                    try
                    {
                        Properties.Settings.Default.PathFusesUpdate = Path.GetDirectoryName(ofd.FileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    _fusesPath = null;
                    tbFusesPath.Text = null;
                }
            }
        }

        /// <summary>
        /// Typed characters are filtered so the fuses box holds only hex digits. Backspace ('\x08')
        /// passes untouched, a non-hex key such as 'g' is swallowed, and 'b' is stored as 'B'.
        /// </summary>
        private void TbFuses_KeyPress(object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar;

            if (c == '\x08')
                return;

            if (!Regex.IsMatch(e.KeyChar.ToString(), @"^[0-9a-fA-F]+$"))
            {
                e.Handled = true;
            }
            else
            {
                //convert to uppercase
                e.KeyChar = char.ToUpperInvariant(e.KeyChar);
            }
        }

        private void TbFuses_TextChanged(object sender, EventArgs e)
        {
            var text = tbFuses.Text;
            var len = text.Length;
        }

        /// <summary>
        /// Reads the whole file and returns both its content and the MD5 hash of that content as
        /// Base64. A 16-byte hash becomes a 24-character string. A null path returns two nulls, and
        /// read errors propagate to the caller.
        /// </summary>
        private void GetDataBase64(string path, out string data, out string signature)
        {
            data = signature = null;
            if (path == null)
                return;

            byte[] databytes;
            try
            {
                databytes = File.ReadAllBytes(path);
            }
            catch (Exception)
            {
                throw;
            }

            data = Convert.ToBase64String(databytes, Base64FormattingOptions.None);

            var sha1 = new MD5CryptoServiceProvider();
            var signaturebytes = sha1.ComputeHash(databytes);
            signature = Convert.ToBase64String(signaturebytes);
        }

        /// <summary>
        /// Handles shortcuts for the whole form, so copy, cut and select-all act on the fuses box
        /// wherever the focus is. Escape asks to close, and FormClosing may still refuse during an
        /// update.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.C))
            {
                tbFuses.Copy();
            }
            else if (keyData == (Keys.Control | Keys.V))
            {
                if (Clipboard.ContainsText())
                {
                    var cliptxt = Clipboard.GetText();
                    // A paste is refused when the result would exceed the box's 8 characters. For
                    // example, 6 characters already present plus "FF00" gives 10, so the method
                    // returns false without calling the base. Pasted lowercase hex is kept as is,
                    // unlike typed keys.
                    if (tbFuses.Text.Length + cliptxt.Length > 8)
                        return false;

                    if (!Regex.IsMatch(cliptxt, @"^[0-9a-fA-F]+$"))
                        return false;

                    tbFuses.Paste();
                }
            } //Paste
            else if (keyData == (Keys.Control | Keys.A))
            {
                tbFuses.SelectAll();
            }
            else if (keyData == (Keys.Control | Keys.X))
            {
                tbFuses.Cut();
            }
            else if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Each checked file is read before any UI change, in the order firmware, fuses, setup, and
        /// the first read failure returns with the UI untouched. Unchecked parts stay null and go
        /// to the service as null.
        /// </summary>
        private async void BtUpdateSelected_Click(object sender, EventArgs e)
        {
            byte[] fw = null, fuses = null, setupIni = null;
            // Shared failure path: marks the status as failed and stops the marquee. The finally
            // block below re-enables the group.
            void errormsg(string message)
            {
                labelStatus.Text = "Firmware update failed.";
                progressBar.Style = ProgressBarStyle.Blocks;
                MessageBox.Show(message, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (cbFirmware.Checked)
            {
                try
                {
                    fw = File.ReadAllBytes(_firmwarePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Firmware");
                    return;
                }
                if (fw == null)
                    return;
            }

            if (cbFuses.Checked)
            {
                try
                {
                    fuses = File.ReadAllBytes(_fusesPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Fuses");
                    return;
                }
                if (fuses == null)
                    return;
            }

            if (cbFirmwareSetup.Checked)
            {
                try
                {
                    setupIni = File.ReadAllBytes(_firmwareSetupPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Setup.ini");
                    return;
                }
                if (setupIni == null)
                    return;
            }

            // Disabling the group before the first await stops a second click from starting a
            // parallel update. The flag blocks closing until the finally block runs.
            groupBoxFW.Enabled = false;
            progressBar.Style = ProgressBarStyle.Marquee;
            labelWarning.Visible = true;
            _updateRunning = true;
            try
            {
                labelStatus.Text = "Firmware update...";

                UpdateRV res;
                // A modal prompt asks for the key. Cancelling counts as a failure, and the finally
                // block still restores the UI.
                using (FormRequestMessageBox frmsb = new FormRequestMessageBox("Enter API Key", Text, "", MessageBoxIcon.Question))
                {
                    frmsb.StartPosition = FormStartPosition.CenterParent;
                    if (frmsb.ShowDialog() != DialogResult.OK)
                    {
                        errormsg("API Key request aborted.");
                        return;
                    }

                    // The await sits inside the using block, so the SecureString is disposed only
                    // after the service call has returned.
                    using (var secret = new System.Security.SecureString())
                    {
                        foreach (char c in frmsb.Result.ToCharArray())
                            secret.AppendChar(c);

                        // The blocking service call runs on the thread pool. ConfigureAwait(true)
                        // resumes on the UI thread, so the labels can be set directly afterwards.
                        res = await Task.Run(() =>
                        {
                            return _service.Service_FirmwareUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", fw, fuses, setupIni, secret);
                        }).ConfigureAwait(true);
                    }
                }
                // A false Result shows the service message and protocol on separate lines.
                if (!res.Result)
                {
                    errormsg(res.Message + "\n" + res.Protocol);
                    return;
                }


                labelStatus.Text = "Finished.";
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Value = progressBar.Maximum;
            }
            catch (Exception ex)
            {
                errormsg(ex.Message);
                return;
            }
            finally
            {
                _updateRunning = false;
                groupBoxFW.Enabled = true;
                labelWarning.Visible = false;
            }

            return;
        }

        /// <summary>
        /// All three check handlers compute the same OR, so the update button is enabled exactly
        /// while at least one part is selected, whatever the toggle order.
        /// </summary>
        private void CbFirmware_CheckedChanged(object sender, EventArgs e)
        {
            btUpdateSelected.Enabled = cbFirmware.Checked | cbFuses.Checked | cbFirmwareSetup.Checked;
        }

        private void CbFuses_CheckedChanged(object sender, EventArgs e)
        {
            btUpdateSelected.Enabled = cbFirmware.Checked | cbFuses.Checked | cbFirmwareSetup.Checked;
        }

        private void CbFirmwareSetup_CheckedChanged(object sender, EventArgs e)
        {
            btUpdateSelected.Enabled = cbFirmware.Checked | cbFuses.Checked | cbFirmwareSetup.Checked;
        }

        /// <summary>
        /// The path is shown at once, but the update is enabled only after the package's version
        /// entry was read. A failure or a cancel leaves _completePath null and the button disabled.
        /// </summary>
        private async void BtCompleteBrowse_Click(object sender, EventArgs e)
        {
            using (FileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "Update files (*.bin)|*.bin|All files (*.*)|*.*";

                if (!string.IsNullOrEmpty(Properties.Settings.Default.PathAnyUpdate))
                    fd.InitialDirectory = Properties.Settings.Default.PathAnyUpdate;

                if (fd.ShowDialog(this) == DialogResult.OK)
                {
                    tbCompletePath.Text = fd.FileName;

                    (string version, string changelog) ver_cl;
                    try
                    {
                        // Runs on the pool and resumes on the UI thread. An unreadable or non-zip
                        // file throws into the catch below.
                        ver_cl = await CheckBuildAsync(fd.FileName).ConfigureAwait(true);

                        // The version text is shown unchanged. BtCompleteUpdate_Click later parses
                        // it for the downgrade check and compares it with what the device reports.
                        labelNewBuild.Text = ver_cl.version;
                        if (ver_cl.changelog != null)
                        {
                            _changelog = ver_cl.changelog;
                            btChangelog.Enabled = true;
                        }
                        else
                            btChangelog.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        labelNewBuild.Text = "";

                        _completePath = null;
                        btCompleteUpdate.Enabled = false;

                        MessageBox.Show(ex.Message, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    // The path is stored only after the version check succeeds. That ordering
                    // keeps a failed package from being used.
                    _completePath = fd.FileName;

                    try
                    {
                        Properties.Settings.Default.PathAnyUpdate = Path.GetDirectoryName(fd.FileName);
                    }
                    catch (Exception)
                    {
                    }

                    btCompleteUpdate.Enabled = true;
                }
                else
                {
                    _completePath = null;
                    tbCompletePath.Text = null;
                    btCompleteUpdate.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the file as a zip archive on a pool thread and scans entries by exact,
        /// case-sensitive full names at the archive root. The first match of each is read fully.
        /// With no version entry the result is "unknown", which the non-power-user check cannot
        /// parse.
        /// </summary>
        private async Task<(string version, string changelog)> CheckBuildAsync(string path)
        {
            return await Task.Run(() =>
            {
                string version = "unknown";
                string changelog = null;

                using (Stream zipToOpen = File.OpenRead(path))
                using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zipToOpen, System.IO.Compression.ZipArchiveMode.Read))
                {
                    foreach (System.IO.Compression.ZipArchiveEntry te in archive.Entries)
                    {
                        if (te.FullName == "Version.txt")
                        {
                            using (Stream fs = te.Open())
                            using (StreamReader sr = new StreamReader(fs))
                            {
                                version = sr.ReadToEnd();
                                break;
                            }
                        }
                    }
                    // The archive is scanned a second time, so the order of the two entries inside
                    // the zip does not matter.
                    foreach (System.IO.Compression.ZipArchiveEntry te in archive.Entries)
                    {
                        if (te.FullName == "Changelog.txt")
                        {
                            using (Stream fs = te.Open())
                            using (StreamReader sr = new StreamReader(fs))
                            {
                                changelog = sr.ReadToEnd();
                                break;
                            }
                        }
                    }
                }
                return (version, changelog);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The update runs in order: downgrade check, user confirmation, UI lock, event, file read,
        /// service call, then device polling on its own thread.
        /// </summary>
        private async void BtCompleteUpdate_Click(object sender, EventArgs e)
        {
            if (_completePath == null)
                return;

            //No downgrade allowed!
            if (!_powerUser)
            {
                // Invariant culture with NumberStyles.Number accepts the dot separator and
                // surrounding whitespace, so a version text ending in a newline still parses.
                // Current "2.10" against new "2.9" compares 2.1 < 2.9, which is allowed, while the
                // reverse is refused.
                if (!double.TryParse(labelCurrentBuild.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var currver))
                {
                    MessageBox.Show("Could not parse current build number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!double.TryParse(labelNewBuild.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var newver))
                {
                    MessageBox.Show("Could not parse new build number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (newver < currver)
                {
                    MessageBox.Show("Firmware downgrade is not supported. Please contact service.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // For power users an unparsable version skips the comparison entirely and goes
                // straight to the general confirmation. A real downgrade still needs an explicit
                // Yes, and the default button is No.
                try
                {
                    double currver = Convert.ToDouble(labelCurrentBuild.Text, CultureInfo.InvariantCulture);
                    double newver = Convert.ToDouble(labelNewBuild.Text, CultureInfo.InvariantCulture);

                    if (newver < currver)
                    {
                        if (MessageBox.Show("Downgrade detected!\n\nDo you want to proceed?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            return;
                    }
                }
                catch (Exception)
                {
                    //skip
                }
            }

            // Only No aborts. Yes continues with the controls locked.
            if (MessageBox.Show("The device will restart several times.\nPlease be patient until update completes.\n\nWARNING: DO NOT DISCONNECT OR TURN OFF THE POWER DURING UPDATE\n\nDo you want to proceed?", Text ?? "",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            //disable ui
            btCompleteBrowse.Enabled = false;
            // The browse and update buttons stay disabled for good unless the file read fails,
            // because every later path ends by closing the form.
            btCompleteUpdate.Enabled = false;
            progressBar.Style = ProgressBarStyle.Marquee;
            labelWarning.Visible = true;
            _updateRunning = true;

            //start update process
            OnUpdateStart?.Invoke(this, new DeviceEventArgs(_deviceName));

            // The event has already been raised at this point, so a read failure here only
            // restores the UI and the form stays open.
            labelStatus.Text = "Reading update file...";

            byte[] bSetup = null;
            try
            {
                bSetup = File.ReadAllBytes(_completePath);
            }
            catch (Exception ex)
            {
                //abort and restore ui
                labelStatus.Text = "Reading update file failed.";
                progressBar.Style = ProgressBarStyle.Blocks;

                MessageBox.Show(ex.Message, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                btCompleteBrowse.Enabled = true;
                btCompleteUpdate.Enabled = true;
                labelWarning.Visible = false;
                _updateRunning = false;
                return;
            }

            Keys bMoifiers = ModifierKeys;

            try
            {
                labelStatus.Text = "Preparing update...";
                UpdateRV res;
                using (var secret = new System.Security.SecureString())
                {
                    foreach (char c in "API_KEY_PLACEHOLDER")
                        secret.AppendChar(c);

                    res = await Task.Run(() =>
                    {
                        return _service.Service_AnyUpdate("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", bSetup, secret);
                    }).ConfigureAwait(true);
                }
                // The flag is cleared before Close because FormClosing would otherwise cancel it
                // and leave a dead form.
                if (!res.Result)
                {
                    labelStatus.Text = "Preparing update failed.";
                    progressBar.Style = ProgressBarStyle.Blocks;

                    MessageBox.Show(res.Message + "\n" + res.Protocol, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    _updateRunning = false;
                    Close();
                    return;
                }

                labelStatus.Text = "Update in progress...";
            }
            catch (Exception ex)
            {
                //abort and restore ui
                labelStatus.Text = "Preparing update failed.";
                progressBar.Style = ProgressBarStyle.Blocks;

                MessageBox.Show(ex.Message, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _updateRunning = false;
                Close();
                return;
            }

            // The expected build is copied on the UI thread, because the worker thread below must
            // not read control properties.
            string newBuild = labelNewBuild.Text;
            // A dedicated thread polls the device so the UI stays responsive. All UI work is sent
            // back through Invoke.
            new Thread(() =>
            {
                // The first 5 s wait gives the device time to go down for its restart before the
                // first identification attempt.
                Thread.Sleep(5 * 1000);

                bool isup = false;
                Stopwatch timer = Stopwatch.StartNew();
                // 5 * 60 * 1000 = 300000 ms. The deadline is checked only between attempts, so one
                // 10 s attempt plus a 2.5 s pause can run past it.
                int timeout = 5 * 60 * 1000;

                while (!isup && timer.ElapsedMilliseconds <= timeout)
                {
                    try
                    {
                        // The endpoint host must be an IP literal. A host name makes
                        // IPAddress.Parse throw every time, and the loop then simply runs into the
                        // timeout.
                        var uri = new Uri(_service.ServiceEndpoint);
                        var ip = IPAddress.Parse(uri.Host);
                        PMS.GetDeviceIdentification(ip, 8080, null, out var ident, 10 * 1000);

                        // The loop ends on the first identification that answers, whether or not
                        // the versions match. Because isup is set here, an exception in the
                        // parsing below ends the loop after the catch's pause without a result
                        // message.
                        isup = true;
                        timer.Stop();

                        // Takes the 10 characters after the first ':', or from index 0 when there
                        // is none. "X:1234567890abc" gives "1234567890", which matches only when
                        // the package's version text is exactly those ten characters, ignoring
                        // case.
                        var ret = ident.DeviceFirmwareVersion.Substring(ident.DeviceFirmwareVersion.IndexOf(':') + 1, 10);
                        bool success = false;
                        if (string.Equals(ret, newBuild, StringComparison.OrdinalIgnoreCase))
                            success = true;

                        if (success)
                        {
                            // Invoke blocks this thread until the message box is dismissed, so the
                            // form does not close beneath it.
                            Invoke((MethodInvoker)delegate
                                {
                                    labelStatus.Text = "Finished.";
                                    progressBar.Style = ProgressBarStyle.Continuous;
                                    progressBar.Value = progressBar.Maximum;

                                    MessageBox.Show("Update successfully finished.", Text ?? "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                });
                        }
                        else
                        {
                            Invoke((MethodInvoker)delegate
                            {
                                labelStatus.Text = "Update failed.";
                                progressBar.Style = ProgressBarStyle.Blocks;

                                MessageBox.Show("Udpate failed.\n\nVersion mismatch.", Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure, such as the device still restarting or refusing the
                        // connection, waits 2.5 s before the next try.
                        Thread.Sleep(2500);
                    }
                }

                // The timeout message appears only when the device never answered within the
                // limit.
                if (!isup && timer.ElapsedMilliseconds > timeout)
                {
                    Invoke((MethodInvoker)delegate
                        {
                            labelStatus.Text = "Timeout.";
                            progressBar.Style = ProgressBarStyle.Blocks;

                            MessageBox.Show("Timeout occurred connecting device.\n\nCheck network connection and power cycle device.", Text + " Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });
                }

                // Cleared before closing because FormClosing cancels while an update is flagged.
                _updateRunning = false;

                Invoke((MethodInvoker)delegate
                    {
                        Close();
                    });
            }).Start();
        }

        /// <summary>
        /// Writes the stored changelog to a uniquely named temporary .txt file. The path is then
        /// handed to Process.Start, which opens it with the program associated with .txt.
        /// </summary>
        private void BtChangelog_Click(object sender, EventArgs e)
        {
            var path = Path.ChangeExtension(Path.GetTempFileName(), ".txt");
            File.WriteAllText(path, _changelog);
            Process.Start(path);
        }

        /// <summary>
        /// When disposing, the event's subscribers are also dropped, so the form does not keep them
        /// referenced.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                OnUpdateStart = null;
            }

            if (disposing)
                OnUpdateStart = null;

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout and wires every handler. Both update buttons start disabled, and the
        /// fuses box and its label start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdater));
            this.btFirmwareBrowse = new System.Windows.Forms.Button();
            this.tbFirmwarePath = new System.Windows.Forms.TextBox();
            this.tbFusesPath = new System.Windows.Forms.TextBox();
            this.btFusesBrowse = new System.Windows.Forms.Button();
            this.tbFirmwareSetupPath = new System.Windows.Forms.TextBox();
            this.btFirmwareSetupBrowse = new System.Windows.Forms.Button();
            this.groupBoxFW = new System.Windows.Forms.GroupBox();
            this.btUpdateSelected = new System.Windows.Forms.Button();
            this.cbFirmwareSetup = new System.Windows.Forms.CheckBox();
            this.tbFuses = new System.Windows.Forms.TextBox();
            this.cbFuses = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbFirmware = new System.Windows.Forms.CheckBox();
            this.groupBoxSW = new System.Windows.Forms.GroupBox();
            this.btChangelog = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelNewBuild = new System.Windows.Forms.Label();
            this.labelCurrentBuild = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCompletePath = new System.Windows.Forms.TextBox();
            this.btCompleteBrowse = new System.Windows.Forms.Button();
            this.btCompleteUpdate = new System.Windows.Forms.Button();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.labelStatus = new System.Windows.Forms.ToolStripLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.labelWarning = new System.Windows.Forms.ToolStripLabel();
            this.groupBoxFW.SuspendLayout();
            this.groupBoxSW.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btFirmwareBrowse
            // 
            this.btFirmwareBrowse.Location = new System.Drawing.Point(6, 45);
            this.btFirmwareBrowse.Name = "btFirmwareBrowse";
            this.btFirmwareBrowse.Size = new System.Drawing.Size(75, 23);
            this.btFirmwareBrowse.TabIndex = 0;
            this.btFirmwareBrowse.Text = "Browse...";
            this.btFirmwareBrowse.UseVisualStyleBackColor = true;
            this.btFirmwareBrowse.Click += new System.EventHandler(this.BtFirmwareBrowse_Click);
            // 
            // tbFirmwarePath
            // 
            this.tbFirmwarePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFirmwarePath.Location = new System.Drawing.Point(96, 47);
            this.tbFirmwarePath.Name = "tbFirmwarePath";
            this.tbFirmwarePath.ReadOnly = true;
            this.tbFirmwarePath.Size = new System.Drawing.Size(472, 20);
            this.tbFirmwarePath.TabIndex = 2;
            // 
            // tbFusesPath
            // 
            this.tbFusesPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFusesPath.Location = new System.Drawing.Point(96, 120);
            this.tbFusesPath.Name = "tbFusesPath";
            this.tbFusesPath.ReadOnly = true;
            this.tbFusesPath.Size = new System.Drawing.Size(472, 20);
            this.tbFusesPath.TabIndex = 6;
            // 
            // btFusesBrowse
            // 
            this.btFusesBrowse.Location = new System.Drawing.Point(6, 118);
            this.btFusesBrowse.Name = "btFusesBrowse";
            this.btFusesBrowse.Size = new System.Drawing.Size(75, 23);
            this.btFusesBrowse.TabIndex = 4;
            this.btFusesBrowse.Text = "Browse...";
            this.btFusesBrowse.UseVisualStyleBackColor = true;
            this.btFusesBrowse.Click += new System.EventHandler(this.BtFusesBrowse_Click);
            // 
            // tbFirmwareSetupPath
            // 
            this.tbFirmwareSetupPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFirmwareSetupPath.Location = new System.Drawing.Point(99, 197);
            this.tbFirmwareSetupPath.Name = "tbFirmwareSetupPath";
            this.tbFirmwareSetupPath.ReadOnly = true;
            this.tbFirmwareSetupPath.Size = new System.Drawing.Size(469, 20);
            this.tbFirmwareSetupPath.TabIndex = 10;
            // 
            // btFirmwareSetupBrowse
            // 
            this.btFirmwareSetupBrowse.Location = new System.Drawing.Point(6, 195);
            this.btFirmwareSetupBrowse.Name = "btFirmwareSetupBrowse";
            this.btFirmwareSetupBrowse.Size = new System.Drawing.Size(75, 23);
            this.btFirmwareSetupBrowse.TabIndex = 8;
            this.btFirmwareSetupBrowse.Text = "Browse...";
            this.btFirmwareSetupBrowse.UseVisualStyleBackColor = true;
            this.btFirmwareSetupBrowse.Click += new System.EventHandler(this.BtFirmwareSetupBrowse_Click);
            // 
            // groupBoxFW
            // 
            this.groupBoxFW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFW.Controls.Add(this.btUpdateSelected);
            this.groupBoxFW.Controls.Add(this.cbFirmwareSetup);
            this.groupBoxFW.Controls.Add(this.tbFirmwareSetupPath);
            this.groupBoxFW.Controls.Add(this.btFirmwareSetupBrowse);
            this.groupBoxFW.Controls.Add(this.tbFuses);
            this.groupBoxFW.Controls.Add(this.cbFuses);
            this.groupBoxFW.Controls.Add(this.label1);
            this.groupBoxFW.Controls.Add(this.cbFirmware);
            this.groupBoxFW.Controls.Add(this.btFirmwareBrowse);
            this.groupBoxFW.Controls.Add(this.tbFusesPath);
            this.groupBoxFW.Controls.Add(this.btFusesBrowse);
            this.groupBoxFW.Controls.Add(this.tbFirmwarePath);
            this.groupBoxFW.Location = new System.Drawing.Point(12, 153);
            this.groupBoxFW.Name = "groupBoxFW";
            this.groupBoxFW.Size = new System.Drawing.Size(581, 280);
            this.groupBoxFW.TabIndex = 16;
            this.groupBoxFW.TabStop = false;
            // 
            // btUpdateSelected
            // 
            this.btUpdateSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btUpdateSelected.Enabled = false;
            this.btUpdateSelected.Location = new System.Drawing.Point(493, 243);
            this.btUpdateSelected.Name = "btUpdateSelected";
            this.btUpdateSelected.Size = new System.Drawing.Size(75, 23);
            this.btUpdateSelected.TabIndex = 15;
            this.btUpdateSelected.Text = "Update";
            this.btUpdateSelected.UseVisualStyleBackColor = true;
            this.btUpdateSelected.Click += new System.EventHandler(this.BtUpdateSelected_Click);
            // 
            // cbFirmwareSetup
            // 
            this.cbFirmwareSetup.AutoSize = true;
            this.cbFirmwareSetup.Location = new System.Drawing.Point(6, 172);
            this.cbFirmwareSetup.Name = "cbFirmwareSetup";
            this.cbFirmwareSetup.Size = new System.Drawing.Size(67, 17);
            this.cbFirmwareSetup.TabIndex = 14;
            this.cbFirmwareSetup.Text = "Setup.ini";
            this.cbFirmwareSetup.UseVisualStyleBackColor = true;
            this.cbFirmwareSetup.CheckedChanged += new System.EventHandler(this.CbFirmwareSetup_CheckedChanged);
            // 
            // tbFuses
            // 
            this.tbFuses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFuses.Location = new System.Drawing.Point(472, 149);
            this.tbFuses.MaxLength = 8;
            this.tbFuses.Name = "tbFuses";
            this.tbFuses.Size = new System.Drawing.Size(96, 20);
            this.tbFuses.TabIndex = 13;
            this.tbFuses.Visible = false;
            this.tbFuses.TextChanged += new System.EventHandler(this.TbFuses_TextChanged);
            this.tbFuses.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbFuses_KeyPress);
            // 
            // cbFuses
            // 
            this.cbFuses.AutoSize = true;
            this.cbFuses.Location = new System.Drawing.Point(6, 95);
            this.cbFuses.Name = "cbFuses";
            this.cbFuses.Size = new System.Drawing.Size(54, 17);
            this.cbFuses.TabIndex = 5;
            this.cbFuses.Text = "Fuses";
            this.cbFuses.UseVisualStyleBackColor = true;
            this.cbFuses.CheckedChanged += new System.EventHandler(this.CbFuses_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(337, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Manual hexadezimal input";
            this.label1.Visible = false;
            // 
            // cbFirmware
            // 
            this.cbFirmware.AutoSize = true;
            this.cbFirmware.Location = new System.Drawing.Point(6, 22);
            this.cbFirmware.Name = "cbFirmware";
            this.cbFirmware.Size = new System.Drawing.Size(84, 17);
            this.cbFirmware.TabIndex = 4;
            this.cbFirmware.Text = "uC Firmware";
            this.cbFirmware.UseVisualStyleBackColor = true;
            this.cbFirmware.CheckedChanged += new System.EventHandler(this.CbFirmware_CheckedChanged);
            // 
            // groupBoxSW
            // 
            this.groupBoxSW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSW.Controls.Add(this.btChangelog);
            this.groupBoxSW.Controls.Add(this.label4);
            this.groupBoxSW.Controls.Add(this.label3);
            this.groupBoxSW.Controls.Add(this.labelNewBuild);
            this.groupBoxSW.Controls.Add(this.labelCurrentBuild);
            this.groupBoxSW.Controls.Add(this.label2);
            this.groupBoxSW.Controls.Add(this.tbCompletePath);
            this.groupBoxSW.Controls.Add(this.btCompleteBrowse);
            this.groupBoxSW.Controls.Add(this.btCompleteUpdate);
            this.groupBoxSW.Location = new System.Drawing.Point(12, 12);
            this.groupBoxSW.Name = "groupBoxSW";
            this.groupBoxSW.Size = new System.Drawing.Size(581, 128);
            this.groupBoxSW.TabIndex = 20;
            this.groupBoxSW.TabStop = false;
            // 
            // btChangelog
            // 
            this.btChangelog.Enabled = false;
            this.btChangelog.Location = new System.Drawing.Point(364, 91);
            this.btChangelog.Name = "btChangelog";
            this.btChangelog.Size = new System.Drawing.Size(119, 23);
            this.btChangelog.TabIndex = 22;
            this.btChangelog.Text = "View Changelog";
            this.btChangelog.UseVisualStyleBackColor = true;
            this.btChangelog.Click += new System.EventHandler(this.BtChangelog_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(96, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "New Version: ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(96, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Current Version: ";
            // 
            // labelNewBuild
            // 
            this.labelNewBuild.AutoSize = true;
            this.labelNewBuild.Location = new System.Drawing.Point(183, 96);
            this.labelNewBuild.Name = "labelNewBuild";
            this.labelNewBuild.Size = new System.Drawing.Size(0, 13);
            this.labelNewBuild.TabIndex = 19;
            // 
            // labelCurrentBuild
            // 
            this.labelCurrentBuild.AutoSize = true;
            this.labelCurrentBuild.Location = new System.Drawing.Point(183, 75);
            this.labelCurrentBuild.Name = "labelCurrentBuild";
            this.labelCurrentBuild.Size = new System.Drawing.Size(0, 13);
            this.labelCurrentBuild.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Select update file";
            // 
            // tbCompletePath
            // 
            this.tbCompletePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCompletePath.Location = new System.Drawing.Point(99, 39);
            this.tbCompletePath.Name = "tbCompletePath";
            this.tbCompletePath.ReadOnly = true;
            this.tbCompletePath.Size = new System.Drawing.Size(469, 20);
            this.tbCompletePath.TabIndex = 14;
            // 
            // btCompleteBrowse
            // 
            this.btCompleteBrowse.Location = new System.Drawing.Point(6, 37);
            this.btCompleteBrowse.Name = "btCompleteBrowse";
            this.btCompleteBrowse.Size = new System.Drawing.Size(75, 23);
            this.btCompleteBrowse.TabIndex = 12;
            this.btCompleteBrowse.Text = "Browse...";
            this.btCompleteBrowse.UseVisualStyleBackColor = true;
            this.btCompleteBrowse.Click += new System.EventHandler(this.BtCompleteBrowse_Click);
            // 
            // btCompleteUpdate
            // 
            this.btCompleteUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCompleteUpdate.Enabled = false;
            this.btCompleteUpdate.Location = new System.Drawing.Point(493, 91);
            this.btCompleteUpdate.Name = "btCompleteUpdate";
            this.btCompleteUpdate.Size = new System.Drawing.Size(75, 23);
            this.btCompleteUpdate.TabIndex = 15;
            this.btCompleteUpdate.Text = "Update";
            this.btCompleteUpdate.UseVisualStyleBackColor = true;
            this.btCompleteUpdate.Click += new System.EventHandler(this.BtCompleteUpdate_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.groupBoxFW);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.groupBoxSW);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(605, 450);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(605, 475);
            this.toolStripContainer1.TabIndex = 21;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelStatus,
            this.progressBar,
            this.labelWarning});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(605, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.SystemColors.Control;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(57, 22);
            this.labelStatus.Text = "Waiting...";
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(175, 22);
            // 
            // labelWarning
            // 
            this.labelWarning.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.labelWarning.BackColor = System.Drawing.SystemColors.Control;
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(201, 22);
            this.labelWarning.Text = "DO NOT DISCONNECT OR TURN OFF";
            this.labelWarning.Visible = false;
            // 
            // FormUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(605, 475);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormUpdater";
            this.ShowInTaskbar = false;
            this.Text = "Service";
            this.groupBoxFW.ResumeLayout(false);
            this.groupBoxFW.PerformLayout();
            this.groupBoxSW.ResumeLayout(false);
            this.groupBoxSW.PerformLayout();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btFirmwareBrowse;
        private System.Windows.Forms.TextBox tbFirmwarePath;
        private System.Windows.Forms.TextBox tbFusesPath;
        private System.Windows.Forms.Button btFusesBrowse;
        private System.Windows.Forms.TextBox tbFirmwareSetupPath;
        private System.Windows.Forms.Button btFirmwareSetupBrowse;
        private System.Windows.Forms.GroupBox groupBoxFW;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Limited to 8 characters, matching the paste check in ProcessCmdKey, and hidden by
        /// default.
        /// </summary>
        private System.Windows.Forms.TextBox tbFuses;
        private System.Windows.Forms.Button btUpdateSelected;
        private System.Windows.Forms.CheckBox cbFirmwareSetup;
        private System.Windows.Forms.CheckBox cbFuses;
        private System.Windows.Forms.CheckBox cbFirmware;
        private System.Windows.Forms.GroupBox groupBoxSW;
        private System.Windows.Forms.TextBox tbCompletePath;
        private System.Windows.Forms.Button btCompleteBrowse;
        private System.Windows.Forms.Button btCompleteUpdate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelNewBuild;
        private System.Windows.Forms.Label labelCurrentBuild;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel labelStatus;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripLabel labelWarning;
        private System.Windows.Forms.Button btChangelog;

        #endregion
    }
}
