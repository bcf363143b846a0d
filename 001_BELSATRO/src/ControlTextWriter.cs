/*
 * A TextWriter that puts written text into a WinForms control. A call made off the control's UI
 * thread is posted back to that thread with BeginInvoke. Text boxes get the text appended and are
 * scrolled to the caret; other controls have the text added to their Text property. A second Write
 * overload takes a color, which is applied only when the control is a RichTextBox.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using BELSATRO.ExtensionMethods;

namespace BELSATRO {
    internal class ControlTextWriter : TextWriter {
        private readonly Control _control;

        public ControlTextWriter(Control control) {
            _control = control ?? throw new ArgumentNullException(nameof(control));
        }

        public override Encoding Encoding => Encoding.Default;

        public override void Write(char value) {
            // Single characters go through the string overload, so thread handling lives in one
            // place.
            Write(value.ToString());
        }

        public override void Write(string value) {
            if(_control.InvokeRequired) {
                // BeginInvoke queues the call and returns at once, so the calling thread never
                // waits. The queued Write runs on the UI thread, where InvokeRequired is false.
                _control.BeginInvoke((MethodInvoker)delegate() {
                    Write(value);
                });
                return;
            }

            if(_control is TextBoxBase) {
                (_control as TextBoxBase).AppendText(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                (_control as TextBoxBase).ScrollToCaret();
            } else {
                // For a plain control, the whole Text is rebuilt on each call.
                _control.Text += value;
            }
        }

        public void Write(string value, Color color) {
            if(_control.InvokeRequired) {
                _control.BeginInvoke((MethodInvoker)delegate() {
                    Write(value, color);
                });
                return;
            }

            if(_control is RichTextBox) {
                // Black text uses the plain AppendText; any other color uses the two-argument
                // AppendText overload.
                if(color == Color.Black) {
                    (_control as RichTextBox).AppendText(value);
                    (_control as RichTextBox).ScrollToCaret();
                } else {
                    (_control as RichTextBox).AppendText(value, color);
                    (_control as RichTextBox).ScrollToCaret();
                }
            } else if(_control is TextBoxBase) {
                (_control as TextBoxBase).AppendText(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                (_control as TextBoxBase).ScrollToCaret();
            } else {
                _control.Text += value;
            }
        }
    }
}
