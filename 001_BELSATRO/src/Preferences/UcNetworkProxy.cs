/*
 * Binds the proxy part of the shared Preferences object to this control. On Load it copies the
 * stored mode, bypass flag, address, port, user and password state into the controls, and only
 * then attaches their change handlers, so the initial fill writes nothing back. After that, each
 * handler writes its control's value straight into the settings, and the mode buttons and password
 * check box also enable or disable the manual and credentials panels. The password is the
 * exception: it is stored only when the settings raise SettingsSaving, and the text box Tag tells
 * a shown placeholder from a real edit.
 */
using SeltaNia;
using BELSATRO.Properties;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;

namespace BELSATRO.Preferences
{
    internal partial class UcNetworkProxy : UserControl
    {
        BELSATRO.Properties.Preferences settings;
        private WebProxy proxy = new WebProxy();

        internal UcNetworkProxy(BELSATRO.Properties.Preferences settings)
        {
            InitializeComponent();
            // Controls are filled on Load, not here. The SettingsSaving subscription lets the
            // password be encrypted and written at the moment the settings are saved.
            Load += UcProxy_Load;

            this.settings = settings;
            settings.SettingsSaving += Settings_SettingsSaving;
        }

        private void UcProxy_Load(object sender, EventArgs e)
        {
            // Enter and Leave swap the password placeholder out and back in, so the user types
            // into an empty box.
            tbPwd.Enter += TbPwd_Enter;
            tbPwd.Leave += TbPwd_Leave;

            switch (settings.Connection_Proxy_ProxySelection)
            {
                case ProxySetting.None:

                    radioButtonNone.Checked = true;
                    panelManualConfiguration.Enabled = false;

                    break;

                case ProxySetting.System:
                    radioButtonSystemDefault.Checked = true;
                    panelManualConfiguration.Enabled = false;
                    break;

                case ProxySetting.Custom:
                    radioButtonCustom.Checked = true;
                    panelManualConfiguration.Enabled = true;

                    // For Custom, the credentials panel is enabled only when the stored settings
                    // say a password is required.
                    if (settings.Connection_Proxy_RequiresPassword)
                    {
                        panelCredentials.Enabled = true;
                    }
                    else
                    {
                        panelCredentials.Enabled = false;
                    }

                    break;

                default:
                    // There has to be an error
                    settings.Reset();
                    break;
            }

            // Set up on event handler always
            radioButtonNone.CheckedChanged += RadioButtonNone_CheckedChanged;
            radioButtonSystemDefault.CheckedChanged += RadioButtonSystemDefault_CheckedChanged;
            radioButtonCustom.CheckedChanged += RadioButtonCustom_CheckedChanged;

            // Each control below gets its stored value before its handler is attached, so loading
            // raises no handler and writes nothing back into the settings.
            if (settings.Connection_Proxy_BypassLocal)
            {
                checkBoxBypassLocal.Checked = true;
            }

            checkBoxBypassLocal.CheckedChanged += CheckBoxBypassLocal_CheckedChanged;

            if (settings.Connection_Proxy_RequiresPassword)
            {
                checkBoxPassword.Checked = true;
            }

            checkBoxPassword.CheckedChanged += CheckBoxPassword_CheckedChanged;

            tbProxyAddress.Text = settings.Connection_Proxy_Address;
            tbProxyAddress.TextChanged += TbProxyAddress_TextChanged;

            // A port of 0 means unset and leaves the box empty. This matches
            // TbProxyPort_TextChanged, which stores 0 for empty text.
            if (settings.Connection_Proxy_Port > 0)
            {
                tbProxyPort.Text = settings.Connection_Proxy_Port.ToString();
            }

            tbProxyPort.KeyPress += TbProxyPort_KeyPress;
            tbProxyPort.TextChanged += TbProxyPort_TextChanged;

            tbUser.Text = settings.Connection_Proxy_User;
            tbUser.TextChanged += TbUser_TextChanged;

            // Password is rather special to handle
            if (!string.IsNullOrEmpty(settings.Connection_Proxy_Pwd))
            {
                // The stored password stays encrypted and is never shown; fixed text stands in for
                // it. It is set before TextChanged is attached, so Tag stays true.
                tbPwd.Text = @"Dummy_Pwd";
                tbPwd.Tag = true;            // Placeholder shown, stored password unchanged
            }

            tbPwd.TextChanged += TbPwd_TextChanged;
        }

        private void Settings_SettingsSaving(object sender, CancelEventArgs e)
        {
            // An empty box clears the stored password. The box is empty here when it was never
            // filled or when the user deleted an edited value.
            if (string.IsNullOrEmpty(tbPwd.Text))
            {
                settings.Connection_Proxy_Pwd = "";
            }
            else
            {
                // Placeholder flag can be
                // -  True  : stored password unchanged
                // -  False : password edited

                bool? dirty = tbPwd.Tag as bool?;

                // Tag true means the placeholder is untouched, so the stored password is kept. Tag
                // false means the text was edited, so it is encrypted. No Tag means no password
                // was stored at load, so any typed text is encrypted.
                if(dirty.HasValue)
                {
                    if (!dirty.Value)
                    {
                        settings.Connection_Proxy_Pwd = DataProtection.EncryptStringSecureString(DataProtection.ToSecureString(tbPwd.Text));
                    }
                }
                else
                {
                    settings.Connection_Proxy_Pwd = DataProtection.EncryptStringSecureString(DataProtection.ToSecureString(tbPwd.Text));
                }
            }
        }

        private void RadioButtonCustom_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if (rb != null)
            {
                if (rb.Checked)
                {
                    settings.Connection_Proxy_ProxySelection = ProxySetting.Custom;

                    panelManualConfiguration.Enabled = true;

                    // The credentials panel follows the password check box rather than the stored
                    // flag, because the box may have changed since load.
                    if (checkBoxPassword.Checked)
                    {
                        panelCredentials.Enabled = true;
                    }
                    else
                    {
                        panelCredentials.Enabled = false;
                    }
                }
            }
        }

        private void RadioButtonSystemDefault_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if (rb != null)
            {
                // Switching modes also raises CheckedChanged on the button being unchecked. Acting
                // only when a button becomes checked writes the mode once.
                if (rb.Checked)
                {
                    settings.Connection_Proxy_ProxySelection = ProxySetting.System;
                    panelManualConfiguration.Enabled = false;
                }
            }
        }

        private void RadioButtonNone_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if (rb != null)
            {
                if (rb.Checked)
                {
                    settings.Connection_Proxy_ProxySelection = ProxySetting.None;
                    panelManualConfiguration.Enabled = false;
                }
            }
        }

        private void CheckBoxPassword_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            if (cb != null)
            {
                if (cb.Checked)
                {
                    panelCredentials.Enabled = true;
                    settings.Connection_Proxy_RequiresPassword = true;
                }
                else
                {
                    panelCredentials.Enabled = false;
                    settings.Connection_Proxy_RequiresPassword = false;
                }
            }
        }
        private void TbPwd_Enter(object sender, EventArgs e)
        {
            // Is placeholder shown ?

            bool? isDirty = tbPwd.Tag as bool?;

            if (isDirty.HasValue)
            {
                // Detaching TextChanged while clearing keeps Tag true, so removing the placeholder
                // does not count as an edit. TbPwd_Leave relies on that flag.
                if (isDirty.Value)
                {
                    // Clear Placeholder

                    tbPwd.TextChanged -= TbPwd_TextChanged;
                    tbPwd.Text = "";
                    tbPwd.TextChanged += TbPwd_TextChanged;
                }
            }
        }

        private void TbPwd_Leave(object sender, EventArgs e)
        {
            bool? isDirty = tbPwd.Tag as bool?;

            if(isDirty.HasValue)
            {
                // Tag still true means nothing was typed after entering, so the placeholder
                // returns and saving keeps the stored password.
                if (isDirty.Value)
                {
                    // Restore Placeholder

                    tbPwd.TextChanged -= TbPwd_TextChanged;
                    tbPwd.Text = @"Dummy_Pwd";
                    tbPwd.TextChanged += TbPwd_TextChanged;
                }
            }
        }

        private void TbPwd_TextChanged(object sender, EventArgs e)
        {
            bool? isDirty = tbPwd.Tag as bool?;

            if (isDirty.HasValue)
            {
                // Only the change from true to false happens, and nothing sets Tag back to true. A
                // null Tag, meaning no placeholder, is left alone, since SettingsSaving already
                // stores any non-empty text in that case.
                if (isDirty.Value)
                {
                    // Password edited
                    tbPwd.Tag = false;
                }
            }
        }

        // Limit port number enter only digits 0..9
        private void TbProxyPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through. Text that arrives another way is
            // still handled by the catch in TbProxyPort_TextChanged.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void TbProxyAddress_TextChanged(object sender, EventArgs e)
        {
            // The address and user are written on every keystroke without validation.
            settings.Connection_Proxy_Address = tbProxyAddress.Text;
        }

        private void TbProxyPort_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(tbProxyPort.Text))
                {
                    settings.Connection_Proxy_Port = 0;
                }
                else
                {
                    // For example, "99999999999" overflows Int32 and a pasted "80a" fails to
                    // parse. Either way the catch clears the box, and that fires this handler
                    // again with empty text, which stores port 0.
                    settings.Connection_Proxy_Port = Convert.ToInt32(tbProxyPort.Text);
                }
            }
            catch (Exception)
            {
                // Bad Port Number
                tbProxyPort.Text = "";
            }
        }

        private void TbUser_TextChanged(object sender, EventArgs e)
        {
            settings.Connection_Proxy_User = tbUser.Text;
        }

        private void CheckBoxBypassLocal_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            if(cb != null)
            {
                // The check box state is copied straight into the settings, with no panel to
                // toggle.
                if(cb.Checked)
                {
                    settings.Connection_Proxy_BypassLocal = true;
                }
                else
                {
                    settings.Connection_Proxy_BypassLocal = false;
                }
            }
        }
    }
}
