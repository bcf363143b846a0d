/*
 * A preferences panel that lets an administrator protect a set of feature restrictions with a
 * password and store them in a machine-wide Restrictions registry key under HKLM. The constructor
 * reads that key to pick the enable button's caption and to tick the checkboxes from a stored bit
 * mask, then puts a UAC shield on the buttons when the process is not elevated. The enable button
 * checks for admin rights, then either creates a password (salted SHA-256 hash and salt stored as
 * binary values) or checks the typed one, and unlocks the checkbox group. Apply writes the checked
 * flags as one DWORD and locks the group again. The file also defines an attribute that demands
 * Administrators group membership.
 */
using System;
using System.Windows.Forms;

namespace BELSATRO.Preferences {
    internal class UcGeneralOdtc : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;
        private readonly BELSATRO.Properties.Preferences _settings;
        private System.Windows.Forms.Button btRestrictionsEnable;
        private System.Windows.Forms.GroupBox groupBoxRestrictAccess;
        private System.Windows.Forms.Button btRestrictionsApply;
        private System.Windows.Forms.CheckBox cbResMethodManager;
        private System.Windows.Forms.CheckBox cbResUpdate;
        private System.Windows.Forms.GroupBox groupBoxRestrictions;
        private System.Windows.Forms.CheckBox cbResSetDateTime;
        private System.Windows.Forms.CheckBox cbResDeviceConfiguration;
        private System.Windows.Forms.CheckBox cbResDeviceService;
        private System.Windows.Forms.CheckBox cbResDeviceLockUnlock;
        private System.Windows.Forms.CheckBox cbResPreferences;
        private System.Windows.Forms.Label label1;

        internal UcGeneralOdtc(BELSATRO.Properties.Preferences settings) {
            InitializeComponent();

            _settings = settings;

            // The lambda on the next line removes this handler when the control is disposed, so
            // the longer-lived settings object no longer holds a delegate to the disposed control.
            settings.SettingsSaving += new System.Configuration.SettingsSavingEventHandler(Settings_SettingsSaving);
            Disposed += (s, e) => settings.SettingsSaving -= Settings_SettingsSaving;

            // When the control's window is destroyed the checkbox group is disabled again, so
            // editing restrictions always needs a fresh pass through the enable step.
            this.HandleCreated += UcGeneralOdtc_HandleCreated;
            this.HandleDestroyed += UcGeneralOdtc_HandleDestroyed;

            // The caption depends only on whether a Password value exists: "Configure" means a
            // password will be asked for, "Enable" means clicking will create one.
            if (IsRestrictionEnabled()) {
                btRestrictionsEnable.Text = "Configure";
            }
            else {
                btRestrictionsEnable.Text = "Enable";
            }

            LoadActiveRestrictions();

            CheckUac();
        }

        private void UcGeneralOdtc_HandleCreated(object sender, EventArgs e) {
            btRestrictionsEnable.Enabled = true;
        }

        private void UcGeneralOdtc_HandleDestroyed(object sender, EventArgs e) {
            groupBoxRestrictAccess.Enabled = false;
        }

        /// <summary>
        /// Returns true only when the Restrictions key exists and holds a Password value of any
        /// type; a missing key or any registry exception gives false.
        /// </summary>
        private static bool IsRestrictionEnabled() {
            bool found = false;
            try {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\")) {
                    if (key == null)
                        return found;
                    object value = key.GetValue("Password", null);
                    if (value != null)
                        found = true;
                }
            }
            catch (Exception ex) {
            }
            return found;
        }

        /// <summary>
        /// Maps the stored Restrictions mask onto the seven checkboxes. With no key it returns
        /// early and leaves the designer defaults (all unchecked); a missing value reads as 0,
        /// which is None.
        /// </summary>
        private void LoadActiveRestrictions() {
            try {
                SeltaNia.Odtc.OdtcRestrictions restriction = SeltaNia.Odtc.OdtcRestrictions.None;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\")) {
                    if (key == null)
                        return;
                    try {
                        // A DWORD value comes back as a boxed int, so this cast succeeds; a value
                        // of another registry type throws and is swallowed, leaving restriction as
                        // None.
                        restriction = (SeltaNia.Odtc.OdtcRestrictions)(int)key.GetValue("Restrictions", 0);
                    }
                    catch (Exception ex) {
                    }
                }

                // Each box is checked when its bit is set. For example, a stored mask of
                // Update|SetDateTime checks only cbResUpdate and cbResSetDateTime. Setting Checked
                // to true raises CbRes_CheckedChanged, which enables Apply.
                cbResPreferences.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.ExtendedPreferences);
                cbResUpdate.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.Update);
                cbResSetDateTime.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.SetDateTime);
                cbResDeviceService.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.DeviceService);
                cbResDeviceConfiguration.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.DeviceConfiguration);
                cbResDeviceLockUnlock.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.DeviceLockUnlock);
                cbResMethodManager.Checked = restriction.HasFlag(SeltaNia.Odtc.OdtcRestrictions.OdtcMethodManager);
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Runs only on Windows major version 6 or later. It returns at once when the process is
        /// elevated; otherwise elevated is false here, so the lParam sent is always 1.
        /// </summary>
        private void CheckUac() {
            if (Environment.OSVersion.Version.Major >= 6) {
                try {
                    bool elevated = CSUACSelfElevation.Elevation.IsProcessElevated();
                    if (elevated)
                        return;

                    // BCM_SETSHIELD draws the shield only on a system-drawn button, so FlatStyle
                    // is switched first. Reading Handle creates the button's window if it does not
                    // exist yet.
                    btRestrictionsEnable.FlatStyle = FlatStyle.System;
                    CSUACSelfElevation.NativeMethods.SendMessage(btRestrictionsEnable.Handle, CSUACSelfElevation.NativeMethods.BCM_SETSHIELD, new UIntPtr(0), elevated ? (System.IntPtr)0 : (System.IntPtr)1);

                    btRestrictionsApply.FlatStyle = FlatStyle.System;
                    CSUACSelfElevation.NativeMethods.SendMessage(btRestrictionsApply.Handle, CSUACSelfElevation.NativeMethods.BCM_SETSHIELD, new UIntPtr(0), elevated ? (System.IntPtr)0 : (System.IntPtr)1);
                }
                catch (Exception ex) {
                    // If the elevation query fails, both buttons are disabled so that no
                    // restriction can be enabled or applied from this panel.
                    btRestrictionsEnable.Enabled = false;
                    btRestrictionsApply.Enabled = false;
                    MessageBox.Show(ex.Message, "An error occurred in IsProcessElevated", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void Settings_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e) {
        }

        /// <summary>
        /// The admin gate starts as admin-group membership OR run-as-admin. On major version 6 or
        /// later it is then ANDed with process elevation. For example, an admin-group user in a
        /// non-elevated process gets true | x, then &amp; false, which is false. Any exception in
        /// that last step also forces false.
        /// </summary>
        private void BtRestrictionsEnable_Click(object sender, EventArgs e) {
            bool elevated;

            // User group, run as administrator
            elevated = false;
            try {
                elevated = CSUACSelfElevation.Elevation.IsUserInAdminGroup();
            }
            catch (Exception ex) { }

            try {
                elevated |= CSUACSelfElevation.Elevation.IsRunAsAdmin();
            }
            catch (Exception ex) { }

            // Process elevated
            if (Environment.OSVersion.Version.Major >= 6) {
                try {
                    elevated &= CSUACSelfElevation.Elevation.IsProcessElevated();
                }
                catch (Exception ex) {
                    elevated = false;
                }
            }

            if (!elevated) {
                // Only Cancel aborts; any other dialog result continues to the password step.
                using (FormRequireAdministrator form = new FormRequireAdministrator(noMessage: true) { StartPosition = FormStartPosition.CenterParent }) {
                    if (form.ShowDialog(this) == DialogResult.Cancel)
                        return;
                }
            }

            byte[] serializedPassword = null;
            byte[] serializedSalt = null;

            try {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\")) {
                    if (key == null) {
                        if (SetPassword()) {
                            btRestrictionsEnable.Enabled = false;
                            groupBoxRestrictAccess.Enabled = true;
                        }
                        return;
                    }

                    // The "as" cast turns a Password value that is not binary into null, so it is
                    // handled like a missing password and a new one is asked for.
                    serializedPassword = key.GetValue("Password", null) as byte[];
                    if (serializedPassword == null) {
                        if (SetPassword()) {
                            btRestrictionsEnable.Enabled = false;
                            groupBoxRestrictAccess.Enabled = true;
                        }
                        return;
                    }

                    serializedSalt = key.GetValue("Salt", null) as byte[];
                }
            }
            catch (Exception ex) {
                // Registry errors are shown to the user and abort the click, leaving the group
                // locked.
                FormMessageBox.Show(this, ex.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // null means the password dialog was cancelled, so the method returns silently; only
            // false shows the error.
            bool? flag = CheckPassword(serializedPassword, serializedSalt);
            if (flag == null)
                return;

            if (flag.Value) {
                btRestrictionsEnable.Enabled = false;
                groupBoxRestrictAccess.Enabled = true;
            }
            else {
                FormMessageBox.Show(this, "Wrong password.", this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true on a match, false when there is no stored hash, the input is empty or the
        /// bytes differ, and null when the dialog is not confirmed. The typed password is read from
        /// the dialog's Tag.
        /// </summary>
        private static bool? CheckPassword(byte[] hash, byte[] salt) {
            if (hash == null)
                return false;

            if (salt == null)
                salt = new byte[0];

            using (FormPasswordRequest form = new FormPasswordRequest() { StartPosition = FormStartPosition.CenterParent }) {
                if (form.ShowDialog() == DialogResult.OK) {
                    string inputPassword = form.Tag as string;
                    if (string.IsNullOrEmpty(inputPassword))
                        return false;

                    byte[] hashInput = null;
                    using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create()) {
                        // The hash input is the password's ASCII bytes followed by the salt bytes.
                        // For "abc" and a 32-byte salt that is 35 bytes. This equals SetPassword's
                        // ASCII(password + salt), because the salt there is plain alphanumeric
                        // ASCII.
                        byte[] saltInput = new byte[inputPassword.Length + salt.Length];
                        byte[] inputPasswordBytes = System.Text.Encoding.ASCII.GetBytes(inputPassword);
                        for (int i = 0; i < inputPasswordBytes.Length; i++)
                            saltInput[i] = inputPasswordBytes[i];
                        for (int i = 0; i < salt.Length; i++)
                            saltInput[i + inputPasswordBytes.Length] = salt[i];

                        hashInput = sha256.ComputeHash(saltInput);
                    }

                    // The comparison runs over the stored hash's length, so a SHA-256 hash stored
                    // by SetPassword is compared in all 32 bytes.
                    for (int i = 0; i < hash.Length; i++)
                        if (hash[i] != hashInput[i])
                            return false;

                    return true;
                }
            }

            return null;
        }

        /// <summary>
        /// The attribute declares a Demand for Administrators group membership. The method shows
        /// FormPassword and reads the text from Tag; empty input or a cancelled dialog returns
        /// false. Otherwise it hashes ASCII(password + 32-char random salt) with SHA-256 and writes
        /// Password and Salt as binary values. CreateSubKey creates the key if needed and
        /// overwrites any earlier pair.
        /// </summary>
        [AdministratorPrincipalPermission(System.Security.Permissions.SecurityAction.Demand)]
        private static bool SetPassword() {
            using (FormPassword form = new FormPassword() { StartPosition = FormStartPosition.CenterParent }) {
                if (form.ShowDialog() == DialogResult.OK) {
                    string inputPassword = form.Tag as string;
                    if (string.IsNullOrEmpty(inputPassword))
                        return false;

                    string salt = null;
                    byte[] hash = null;
                    using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create()) {
                        salt = RandomString(32);
                        byte[] serializedSalt = System.Text.Encoding.ASCII.GetBytes(inputPassword + salt);
                        hash = sha256.ComputeHash(serializedSalt);
                    }

                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\")) {
                        key.SetValue("Password", hash, Microsoft.Win32.RegistryValueKind.Binary);
                        key.SetValue("Salt", System.Text.Encoding.ASCII.GetBytes(salt), Microsoft.Win32.RegistryValueKind.Binary);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each character takes 4 bytes from the cryptographic RNG, read as a uint and reduced
        /// modulo 62. For example, 100 % 62 = 38, which selects 'm' (26 uppercase letters, then 'a'
        /// at 26).
        /// </summary>
        private static string RandomString(int length) {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] result = new char[length];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++) {
                    rng.GetBytes(buffer);
                    result[i] = chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)];
                }
            }
            return new string(result);
        }

        /// <summary>
        /// Uses the same admin gate as the enable button. If writing throws, the error is shown and
        /// the group stays unlocked for another try. On success the group is locked again and the
        /// enable button is re-enabled.
        /// </summary>
        private void BtRestrictionsApply_Click(object sender, EventArgs e) {
            bool elevated;

            // User group, run as administrator
            elevated = false;
            try {
                elevated = CSUACSelfElevation.Elevation.IsUserInAdminGroup();
            }
            catch (Exception ex) { }

            try {
                elevated |= CSUACSelfElevation.Elevation.IsRunAsAdmin();
            }
            catch (Exception ex) { }

            // Process elevated
            if (Environment.OSVersion.Version.Major >= 6) {
                try {
                    elevated &= CSUACSelfElevation.Elevation.IsProcessElevated();
                }
                catch (Exception ex) {
                    elevated = false;
                }
            }

            if (!elevated) {
                using (FormRequireAdministrator form = new FormRequireAdministrator(noMessage: true) { StartPosition = FormStartPosition.CenterParent }) {
                    if (form.ShowDialog(this) == DialogResult.Cancel)
                        return;
                }
            }

            try {
                SetRestricitons();
            }
            catch (Exception ex) {
                FormMessageBox.Show(this, ex.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            btRestrictionsEnable.Enabled = true;
            groupBoxRestrictAccess.Enabled = false;

            // The message asks for a restart, since the flags are only written to the registry
            // here.
            FormMessageBox.Show(this, "Success.\nPlease restart Device Manager.", this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the mask by ORing one flag per checked box. With Update and DeviceService
        /// checked, the value written is Update|DeviceService; with none checked, None is written,
        /// replacing any earlier mask.
        /// </summary>
        [AdministratorPrincipalPermission(System.Security.Permissions.SecurityAction.Demand)]
        private void SetRestricitons() {
            SeltaNia.Odtc.OdtcRestrictions restricition = SeltaNia.Odtc.OdtcRestrictions.None;
            if (cbResPreferences.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.ExtendedPreferences;
            if (cbResUpdate.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.Update;
            if (cbResSetDateTime.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.SetDateTime;
            if (cbResDeviceService.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.DeviceService;
            if (cbResDeviceConfiguration.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.DeviceConfiguration;
            if (cbResDeviceLockUnlock.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.DeviceLockUnlock;
            if (cbResMethodManager.Checked)
                restricition |= SeltaNia.Odtc.OdtcRestrictions.OdtcMethodManager;

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\")) {
                if (key == null)
                    return;
                // The mask is written as a uint DWORD, which LoadActiveRestrictions reads back as
                // an int.
                key.SetValue("Restrictions", (uint)restricition, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// This shared handler is attached to all seven checkboxes in InitializeComponent.
        /// </summary>
        private void CbRes_CheckedChanged(object sender, EventArgs e) {
            btRestrictionsApply.Enabled = true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// groupBoxRestrictAccess starts disabled, so the checkboxes and Apply cannot be used until
        /// BtRestrictionsEnable_Click unlocks them. label1's text comes from the resource file.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcGeneralOdtc));
            this.btRestrictionsEnable = new System.Windows.Forms.Button();
            this.groupBoxRestrictAccess = new System.Windows.Forms.GroupBox();
            this.cbResPreferences = new System.Windows.Forms.CheckBox();
            this.cbResDeviceLockUnlock = new System.Windows.Forms.CheckBox();
            this.cbResDeviceConfiguration = new System.Windows.Forms.CheckBox();
            this.cbResDeviceService = new System.Windows.Forms.CheckBox();
            this.cbResSetDateTime = new System.Windows.Forms.CheckBox();
            this.cbResUpdate = new System.Windows.Forms.CheckBox();
            this.btRestrictionsApply = new System.Windows.Forms.Button();
            this.cbResMethodManager = new System.Windows.Forms.CheckBox();
            this.groupBoxRestrictions = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxRestrictAccess.SuspendLayout();
            this.groupBoxRestrictions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btRestrictionsEnable
            // 
            this.btRestrictionsEnable.Location = new System.Drawing.Point(12, 23);
            this.btRestrictionsEnable.Name = "btRestrictionsEnable";
            this.btRestrictionsEnable.Size = new System.Drawing.Size(120, 23);
            this.btRestrictionsEnable.TabIndex = 0;
            this.btRestrictionsEnable.Text = "Enable";
            this.btRestrictionsEnable.UseVisualStyleBackColor = true;
            this.btRestrictionsEnable.Click += new System.EventHandler(this.BtRestrictionsEnable_Click);
            // 
            // groupBoxRestrictAccess
            // 
            this.groupBoxRestrictAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRestrictAccess.Controls.Add(this.cbResPreferences);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResDeviceLockUnlock);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResDeviceConfiguration);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResDeviceService);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResSetDateTime);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResUpdate);
            this.groupBoxRestrictAccess.Controls.Add(this.btRestrictionsApply);
            this.groupBoxRestrictAccess.Controls.Add(this.cbResMethodManager);
            this.groupBoxRestrictAccess.Enabled = false;
            this.groupBoxRestrictAccess.Location = new System.Drawing.Point(6, 189);
            this.groupBoxRestrictAccess.Name = "groupBoxRestrictAccess";
            this.groupBoxRestrictAccess.Size = new System.Drawing.Size(343, 190);
            this.groupBoxRestrictAccess.TabIndex = 2;
            this.groupBoxRestrictAccess.TabStop = false;
            this.groupBoxRestrictAccess.Text = "Restrict Access";
            // 
            // cbResPreferences
            // 
            this.cbResPreferences.AutoSize = true;
            this.cbResPreferences.Location = new System.Drawing.Point(6, 22);
            this.cbResPreferences.Name = "cbResPreferences";
            this.cbResPreferences.Size = new System.Drawing.Size(281, 17);
            this.cbResPreferences.TabIndex = 7;
            this.cbResPreferences.Text = "Device Manager Network and Advanced Preferences";
            this.cbResPreferences.UseVisualStyleBackColor = true;
            this.cbResPreferences.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // cbResDeviceLockUnlock
            // 
            this.cbResDeviceLockUnlock.AutoSize = true;
            this.cbResDeviceLockUnlock.Location = new System.Drawing.Point(6, 137);
            this.cbResDeviceLockUnlock.Name = "cbResDeviceLockUnlock";
            this.cbResDeviceLockUnlock.Size = new System.Drawing.Size(156, 17);
            this.cbResDeviceLockUnlock.TabIndex = 6;
            this.cbResDeviceLockUnlock.Text = "Device Lock/Unlock Menu";
            this.cbResDeviceLockUnlock.UseVisualStyleBackColor = true;
            this.cbResDeviceLockUnlock.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // cbResDeviceConfiguration
            // 
            this.cbResDeviceConfiguration.AutoSize = true;
            this.cbResDeviceConfiguration.Location = new System.Drawing.Point(6, 114);
            this.cbResDeviceConfiguration.Name = "cbResDeviceConfiguration";
            this.cbResDeviceConfiguration.Size = new System.Drawing.Size(155, 17);
            this.cbResDeviceConfiguration.TabIndex = 5;
            this.cbResDeviceConfiguration.Text = "Device Configuration Menu";
            this.cbResDeviceConfiguration.UseVisualStyleBackColor = true;
            this.cbResDeviceConfiguration.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // cbResDeviceService
            // 
            this.cbResDeviceService.AutoSize = true;
            this.cbResDeviceService.Location = new System.Drawing.Point(6, 91);
            this.cbResDeviceService.Name = "cbResDeviceService";
            this.cbResDeviceService.Size = new System.Drawing.Size(129, 17);
            this.cbResDeviceService.TabIndex = 4;
            this.cbResDeviceService.Text = "Device Service Menu";
            this.cbResDeviceService.UseVisualStyleBackColor = true;
            this.cbResDeviceService.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // cbResSetDateTime
            // 
            this.cbResSetDateTime.AutoSize = true;
            this.cbResSetDateTime.Location = new System.Drawing.Point(6, 68);
            this.cbResSetDateTime.Name = "cbResSetDateTime";
            this.cbResSetDateTime.Size = new System.Drawing.Size(166, 17);
            this.cbResSetDateTime.TabIndex = 3;
            this.cbResSetDateTime.Text = "Set DateTime (Device Finder)";
            this.cbResSetDateTime.UseVisualStyleBackColor = true;
            this.cbResSetDateTime.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // cbResUpdate
            // 
            this.cbResUpdate.AutoSize = true;
            this.cbResUpdate.Location = new System.Drawing.Point(6, 45);
            this.cbResUpdate.Name = "cbResUpdate";
            this.cbResUpdate.Size = new System.Drawing.Size(106, 17);
            this.cbResUpdate.TabIndex = 2;
            this.cbResUpdate.Text = "Firmware Update";
            this.cbResUpdate.UseVisualStyleBackColor = true;
            this.cbResUpdate.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // btRestrictionsApply
            // 
            this.btRestrictionsApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btRestrictionsApply.Location = new System.Drawing.Point(237, 161);
            this.btRestrictionsApply.Name = "btRestrictionsApply";
            this.btRestrictionsApply.Size = new System.Drawing.Size(100, 23);
            this.btRestrictionsApply.TabIndex = 1;
            this.btRestrictionsApply.Text = "Apply";
            this.btRestrictionsApply.UseVisualStyleBackColor = true;
            this.btRestrictionsApply.Click += new System.EventHandler(this.BtRestrictionsApply_Click);
            // 
            // cbResMethodManager
            // 
            this.cbResMethodManager.AutoSize = true;
            this.cbResMethodManager.Location = new System.Drawing.Point(6, 160);
            this.cbResMethodManager.Name = "cbResMethodManager";
            this.cbResMethodManager.Size = new System.Drawing.Size(140, 17);
            this.cbResMethodManager.TabIndex = 0;
            this.cbResMethodManager.Text = "ODTC Method Manager";
            this.cbResMethodManager.UseVisualStyleBackColor = true;
            this.cbResMethodManager.CheckedChanged += new System.EventHandler(this.CbRes_CheckedChanged);
            // 
            // groupBoxRestrictions
            // 
            this.groupBoxRestrictions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRestrictions.Controls.Add(this.label1);
            this.groupBoxRestrictions.Controls.Add(this.btRestrictionsEnable);
            this.groupBoxRestrictions.Controls.Add(this.groupBoxRestrictAccess);
            this.groupBoxRestrictions.Location = new System.Drawing.Point(3, 3);
            this.groupBoxRestrictions.Name = "groupBoxRestrictions";
            this.groupBoxRestrictions.Size = new System.Drawing.Size(355, 397);
            this.groupBoxRestrictions.TabIndex = 3;
            this.groupBoxRestrictions.TabStop = false;
            this.groupBoxRestrictions.Text = "Restrictions";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(9, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(340, 125);
            this.label1.TabIndex = 3;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // UcGeneralOdtc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRestrictions);
            this.Name = "UcGeneralOdtc";
            this.Size = new System.Drawing.Size(361, 403);
            this.groupBoxRestrictAccess.ResumeLayout(false);
            this.groupBoxRestrictAccess.PerformLayout();
            this.groupBoxRestrictions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Builds the permission behind the Demand used on SetPassword and SetRestricitons. It checks
    /// role membership only, with no fixed user name.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    sealed class AdministratorPrincipalPermissionAttribute : System.Security.Permissions.CodeAccessSecurityAttribute {
        public AdministratorPrincipalPermissionAttribute(System.Security.Permissions.SecurityAction action)
            : base(action) {
        }

        public override System.Security.IPermission CreatePermission() {
            // The Administrators group is found by its well-known SID and translated to an account
            // name, so the check also matches localized group names on non-English Windows.
            string administratorsGroupName = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(System.Security.Principal.NTAccount)).Value;
            return new System.Security.Permissions.PrincipalPermission(null, administratorsGroupName);
        }
    }
}
