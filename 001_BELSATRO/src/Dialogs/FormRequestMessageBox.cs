/*
 * Asks for one line of text in a modal dialog. OK is enabled only while the text matches an
 * optional regular expression. For a password, the dialog stays open until the SHA-1 hash of the
 * text equals the given bytes. All public constructors funnel into one private constructor.
 * Callers show the form and, once it closes with OK, read Result and Choice.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// Asks for a text: optionally checked against a pattern, with a choice among options, or as a password whose
    /// SHA-1 must equal a check value.
    /// </summary>
    internal class FormRequestMessageBox : Form
    {
        private readonly TextBox _input = new TextBox();
        private readonly ComboBox _choices = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button _ok = new Button { Text = "OK" };
        private readonly Regex _pattern;
        private readonly byte[] _passwordCheck;

        /// <summary>
        /// These three take the prompt before the caption and swap them into the private
        /// constructor's caption-first order. The choices constructor already takes the caption
        /// first.
        /// </summary>
        internal FormRequestMessageBox(string prompt, string caption) : this(caption, prompt, null, "", MessageBoxIcon.None, null, null)
        {
        }

        internal FormRequestMessageBox(string prompt, string caption, string defaultValue) : this(caption, prompt, null, defaultValue, MessageBoxIcon.None, null, null)
        {
        }

        internal FormRequestMessageBox(string prompt, string caption, string defaultValue, MessageBoxIcon icon) : this(caption, prompt, null, defaultValue, icon, null, null)
        {
        }

        internal FormRequestMessageBox(string caption, string prompt, string validationRegex, string defaultValue, params string[] choices)
            : this(caption, prompt, validationRegex, defaultValue, MessageBoxIcon.None, choices, null)
        {
        }

        internal FormRequestMessageBox(string prompt, byte[] passwordCheck) : this("Password", prompt, null, "", MessageBoxIcon.None, null, passwordCheck)
        {
        }

        private FormRequestMessageBox(string caption, string prompt, string validationRegex, string defaultValue, MessageBoxIcon icon, string[] choices, byte[] passwordCheck)
        {
            Text = caption;
            // Without a pattern every text counts as valid. An invalid pattern makes the Regex
            // constructor throw here.
            _pattern = validationRegex == null ? null : new Regex(validationRegex);
            _passwordCheck = passwordCheck;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 120);
            var label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true };
            _input.Location = new Point(12, 36);
            _input.Width = 336;
            _input.Text = defaultValue ?? "";
            _input.UseSystemPasswordChar = passwordCheck != null;
            _input.TextChanged += (s, e) => _ok.Enabled = IsValid(_input.Text);
            Controls.Add(label);
            Controls.Add(_input);
            if (choices != null && choices.Length > 0)
            {
                _choices.Items.AddRange(choices.Cast<object>().ToArray());
                // Selecting the first option keeps Choice from being null whenever options were
                // offered.
                _choices.SelectedIndex = 0;
                _choices.Location = new Point(12, 64);
                _choices.Width = 160;
                Controls.Add(_choices);
            }
            // Only Question sets the title-bar icon; other icons are ignored.
            if (icon == MessageBoxIcon.Question) Icon = SystemIcons.Question;
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 88) };
            _ok.Location = new Point(192, 88);
            _ok.Click += Ok_Click;
            Controls.Add(_ok);
            Controls.Add(cancel);
            AcceptButton = _ok;
            CancelButton = cancel;
            // The default text was set before the TextChanged handler was attached, so the initial
            // state is computed here. For example, pattern "\d+" with an empty default opens with
            // OK disabled.
            _ok.Enabled = IsValid(_input.Text);
        }

        /// <summary>The text entered.</summary>
        internal string Result
        {
            // Reads the box however the dialog closed, so callers check DialogResult first.
            get { return _input.Text; }
        }

        /// <summary>The option chosen, if options were offered.</summary>
        internal string Choice
        {
            // Null when no options were given, because the list is then empty.
            get { return _choices.SelectedItem as string; }
        }


        private bool IsValid(string text)
        {
            return _pattern == null || _pattern.IsMatch(text);
        }

        /// <summary>
        /// True if the SHA-1 of the text equals the check value.
        /// </summary>
        internal static bool Matches(string text, byte[] passwordCheck)
        {
            using (var sha = SHA1.Create())
            {
                // Hashes the UTF-8 bytes and compares element by element. The check value must
                // therefore be the 20-byte SHA-1 of the same UTF-8 text.
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text)).SequenceEqual(passwordCheck);
            }
        }

        /// <summary>
        /// OK has no DialogResult of its own, so only this handler closes the dialog. A wrong
        /// password keeps it open and selects the text so retyping replaces it.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            if (_passwordCheck != null && !Matches(_input.Text, _passwordCheck))
            {
                FormMessageBox.Show(this, "Wrong password.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _input.SelectAll();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
