/*
 * Shows a modal dialog with an icon, a read-only multiline text box and a row of buttons, all
 * built from the arguments MessageBox.Show takes. Each Show overload creates the form, shows it
 * over the owner, disposes it and returns the DialogResult of the button pressed. Results gives
 * the buttons, which also supply their captions, and IconOf gives the icon. With details set, the
 * window is larger and the text scrolls instead of wrapping.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// A message box centred on its owner whose text can be selected and copied.
    /// </summary>
    internal class FormMessageBox : Form
    {
        private FormMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool details, MessageBoxDefaultButton defaultButton)
        {
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Sizes are 560×260 with details and 420×150 without; the text box below is sized from
            // them.
            ClientSize = new Size(details ? 560 : 420, details ? 260 : 150);
            var picture = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), Image = IconOf(icon)?.ToBitmap() };
            // The box starts right of the 32-pixel icon, so its width is the client width minus 68
            // (420 gives 352). Its height leaves 60 for margins and the 40-pixel button row (150
            // gives 90). Line breaks are first reduced to \n and then widened to
            // Environment.NewLine, so CRLF and LF mixed in one text both show as breaks.
            var box = new TextBox
            {
                Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine),
                ReadOnly = true, Multiline = true, BorderStyle = BorderStyle.None, BackColor = SystemColors.Control,
                ScrollBars = details ? ScrollBars.Both : ScrollBars.None, WordWrap = !details,
                Location = new Point(56, 12), Size = new Size(ClientSize.Width - 68, ClientSize.Height - 60),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            var row = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            DialogResult[] results = Results(buttons);
            // With right-to-left flow the first button added sits rightmost, so adding in reverse
            // makes the buttons read left to right in Results order. For YesNoCancel, Cancel is
            // added first and becomes Controls[0].
            foreach (DialogResult result in results.Reverse())
            {
                var button = new Button { Text = result.ToString(), DialogResult = result };
                row.Controls.Add(button);
            }
            Controls.Add(box);
            Controls.Add(picture);
            Controls.Add(row);
            // Result i sits at Controls[Count - 1 - i]. Math.Min clamps a default beyond the last
            // button: Button3 with OKCancel gives min(2, 1) = 1, which is Controls[0], Cancel.
            int index = defaultButton == MessageBoxDefaultButton.Button2 ? 1 : defaultButton == MessageBoxDefaultButton.Button3 ? 2 : 0;
            var accept = (Button)row.Controls[row.Controls.Count - 1 - Math.Min(index, results.Length - 1)];
            AcceptButton = accept;
            // Escape clicks the last button in Results: Cancel, No for YesNo, Ignore for
            // AbortRetryIgnore, or OK when it is alone.
            CancelButton = (Button)row.Controls[0];
            Shown += (s, e) => accept.Focus();
        }

        /// <summary>
        /// OK and any set not listed yield a single OK button.
        /// </summary>
        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Gives null for None and any other value, which leaves the picture empty through the ?.
        /// in the constructor.
        /// </summary>
        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }

        internal static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, false);
        }

        /// <param name="details">True for a long text such as an exception: the box is larger and scrolls.</param>
        internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool details)
        {
            // ShowDialog does not dispose the form when it closes, so the using block does.
            using (var box = new FormMessageBox(text, caption, buttons, icon, details, MessageBoxDefaultButton.Button1))
            {
                return box.ShowDialog(owner);
            }
        }

        internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var box = new FormMessageBox(text, caption, buttons, icon, false, defaultButton))
            {
                return box.ShowDialog(owner);
            }
        }
    }
}
