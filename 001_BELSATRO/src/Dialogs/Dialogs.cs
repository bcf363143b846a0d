/*
 * Builds the program's small dialogs in code: exit confirmation, elevation request, connect,
 * about, password entry, a text viewer, a stopwatch and a device finder list. Most share
 * DialogLayout for a fixed, centred frame, positioned labels and a bottom row of buttons. Those
 * buttons carry DialogResult values, so clicking one closes a modal dialog with that result.
 * Callers read the outcome from DialogResult and, for the connect and password dialogs, afterwards
 * from properties or Tag.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceFinder.Legacy;
using SeltaNia.Scila.Finder.Legacy;

namespace BELSATRO
{
    /// <summary>
    /// Layout helpers of the program's small dialogs.
    /// </summary>
    internal static class DialogLayout
    {
        internal static void Fixed(Form form, string text, int width, int height)
        {
            form.Text = text;
            // A fixed-size dialog with no minimize or maximize box and no taskbar entry, centred
            // on its owner.
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(width, height);
        }

        /// <summary>
        /// Adds a row of buttons at the bottom, right to left, and returns them in the given order.
        /// </summary>
        internal static Button[] Buttons(Form form, params Tuple<string, DialogResult>[] buttons)
        {
            // A right-to-left flow puts the first added control at the right edge, so adding the
            // buttons in reverse shows them left to right in the given order; OK, Cancel ends with
            // Cancel rightmost.
            var row = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            Button[] created = buttons.Select(b => new Button { Text = b.Item1, DialogResult = b.Item2 }).ToArray();
            foreach (Button b in created.Reverse()) row.Controls.Add(b);
            form.Controls.Add(row);
            // Returned in the caller's order, so index 0 is the first button given and the last
            // index the last.
            return created;
        }

        internal static Label Label(Control parent, string text, int x, int y, int width = 0)
        {
            // A width of 0 sizes the label to its text; any other width fixes it at that width and
            // 60 pixels high so long text wraps.
            var label = new Label { Text = text, Location = new Point(x, y), AutoSize = width == 0 };
            if (width > 0) label.Size = new Size(width, 60);
            parent.Controls.Add(label);
            return label;
        }
    }

    /// <summary>
    /// Asks before a tab or the program is closed; warns when a batch runs. OK closes, No closes only the current tab.
    /// </summary>
    internal class FormRequestExit : Form
    {
        internal FormRequestExit(string caption, bool batchRunning, bool singleTab, string tabName)
        {
            DialogLayout.Fixed(this, caption, 400, 130);
            // With singleTab the question names the tab and offers OK and Cancel; otherwise it
            // offers Exit, Close Tab and Cancel. The batch warning is put first in either case.
            string question = singleTab ? $"Close '{tabName}'?" : "Close all devices and exit?";
            DialogLayout.Label(this, (batchRunning ? "A batch is running and will be stopped.\n\n" : "") + question, 12, 12);
            Tuple<string, DialogResult>[] buttons = singleTab
                ? new[] { Tuple.Create("OK", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel) }
                : new[] { Tuple.Create("Exit", DialogResult.OK), Tuple.Create("Close Tab", DialogResult.No), Tuple.Create("Cancel", DialogResult.Cancel) };
            Button[] created = DialogLayout.Buttons(this, buttons);
            // The first button answers Enter and the last answers Escape, whichever set was built.
            AcceptButton = created[0];
            CancelButton = created[created.Length - 1];
        }

        /// <summary>
        /// The whole-program form, with no tab name.
        /// </summary>
        internal FormRequestExit(string caption, bool batchRunning) : this(caption, batchRunning, false, null)
        {
        }
    }

    /// <summary>
    /// Explains that administrator rights are needed and offers to restart the program as administrator.
    /// </summary>
    internal class FormRequireAdministrator : Form
    {
        internal FormRequireAdministrator(bool noMessage)
        {
            DialogLayout.Fixed(this, "Administrator Rights Required", 420, 130);
            // noMessage true shows the short generic text; false explains the URL reservation.
            DialogLayout.Label(this, noMessage
                                         ? "This function needs administrator rights."
                                         : "The event receiver needs a URL reservation, which only an administrator can make.\nRestart the program as administrator once.", 12, 12);
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("Restart as Administrator", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel));
            buttons[0].AutoSize = true;
            buttons[0].Click += (s, e) =>
            {
                try
                {
                    // The runas verb with shell execute asks Windows to start a new elevated
                    // instance; this instance exits only after that start succeeds.
                    Process.Start(new ProcessStartInfo(Application.ExecutablePath) { Verb = "runas", UseShellExecute = true });
                    Application.Exit();
                }
                catch (Exception ex)
                {
                    // Declining the elevation prompt makes Process.Start throw. The error is
                    // shown, and Cancel replaces the OK result the button already set, so the
                    // caller does not treat it as a restart.
                    FormMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.Cancel;
                }
            };
            CancelButton = buttons[1];
        }
    }

    /// <summary>
    /// Connects by host and port or by the device's WSDL, with an optional lockId.
    /// </summary>
    internal class FormConnect : Form
    {
        private readonly TextBox _address = new TextBox { Location = new Point(110, 12), Width = 270 };
        /// <summary>
        /// Ports from 0 to 65535, 8080 by default.
        /// </summary>
        private readonly NumericUpDown _port = new NumericUpDown { Location = new Point(110, 40), Maximum = 65535, Value = 8080 };
        private readonly TextBox _lockId = new TextBox { Location = new Point(110, 68), Width = 270 };

        internal FormConnect()
        {
            DialogLayout.Fixed(this, "Connect", 392, 140);
            DialogLayout.Label(this, "Host or WSDL:", 12, 15);
            DialogLayout.Label(this, "Port:", 12, 43);
            DialogLayout.Label(this, "LockId:", 12, 71);
            Controls.AddRange(new Control[] { _address, _port, _lockId });
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("Connect", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel));
            AcceptButton = buttons[0];
            CancelButton = buttons[1];
        }

        /// <summary>
        /// The address counts as a WSDL location only when it is an absolute http or https URI;
        /// anything else is taken as a host.
        /// </summary>
        private bool IsWsdl => Uri.TryCreate(_address.Text.Trim(), UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

        /// <summary>
        /// For a non-blank address exactly one of Host and Wsdl is set: a bare host name gives Host
        /// with a null Wsdl, a full http URL the reverse. A blank address leaves both null.
        /// </summary>
        internal string Host => !IsWsdl && _address.Text.Trim().Length > 0 ? _address.Text.Trim() : null;

        internal int Port => (int)_port.Value;

        internal Uri Wsdl => IsWsdl ? new Uri(_address.Text.Trim()) : null;

        /// <summary>
        /// An empty field means no lockId and yields null; the text is not trimmed.
        /// </summary>
        internal string LockId => _lockId.Text.Length > 0 ? _lockId.Text : null;
    }

    internal class FormAbout : Form
    {
        internal FormAbout()
        {
            DialogLayout.Fixed(this, "About", 360, 120);
            // Adds the upper-cased assembly variant and a trailing space unless it is Unspecified,
            // so the title never holds a double space.
            string variant = Program.Assembly == SelnovikAssembly.Unspecified ? "" : Program.Assembly.ToString().ToUpperInvariant() + " ";
            DialogLayout.Label(this, $"SELNOVIK {variant}Device Manager\nVersion {VersionsHelper.AssemblyInformationalVersion}", 12, 12);
            AcceptButton = DialogLayout.Buttons(this, Tuple.Create("OK", DialogResult.OK))[0];
        }
    }

    /// <summary>
    /// Shows a text read-only, with a menu to save it and the caller's extra items.
    /// </summary>
    internal class FormTextViewer : Form
    {
        internal FormTextViewer(string text, string title, ToolStripMenuItem[] extraMenuItems)
        {
            Text = title;
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            // Null text becomes empty. Converting CRLF to LF first and then LF to the platform
            // newline makes mixed line endings uniform without doubling carriage returns.
            var box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9), Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine) };
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(new ToolStripMenuItem("&Save As...", null, (s, e) =>
            {
                // Offers the window title as the default file name.
                using (var dialog = new SaveFileDialog { Filter = "Text (*.txt)|*.txt|All files|*.*", FileName = title + ".txt" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) System.IO.File.WriteAllText(dialog.FileName, box.Text);
                }
            }));
            var menu = new MenuStrip();
            menu.Items.Add(file);
            // Caller items follow the File menu in their given order; null adds none.
            if (extraMenuItems != null) menu.Items.AddRange(extraMenuItems.Cast<ToolStripItem>().ToArray());
            Controls.Add(box);
            // Adding the menu last makes it dock first, so it takes the top strip and the text box
            // fills the rest.
            Controls.Add(menu);
            MainMenuStrip = menu;
        }
    }

    /// <summary>
    /// A stopwatch: start, stop, lap times and reset.
    /// </summary>
    internal class FormStopWatch : Form
    {
        private readonly Stopwatch _watch = new Stopwatch();
        private readonly Label _time = new Label { Font = new Font(FontFamily.GenericMonospace, 20), Location = new Point(12, 12), Size = new Size(260, 36) };
        private readonly ListBox _laps = new ListBox { Location = new Point(12, 56), Size = new Size(260, 90) };
        private readonly Timer _timer = new Timer { Interval = 50 };

        internal FormStopWatch()
        {
            Text = "StopWatch";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(284, 190);
            // Refreshes the elapsed time every 50 ms as hours, minutes, seconds and hundredths.
            _timer.Tick += (s, e) => _time.Text = _watch.Elapsed.ToString(@"hh\:mm\:ss\.ff");
            var start = new Button { Text = "Start", Location = new Point(12, 154) };
            var lap = new Button { Text = "Lap", Location = new Point(95, 154) };
            var reset = new Button { Text = "Reset", Location = new Point(178, 154) };
            start.Click += (s, e) =>
            {
                // One button toggles start and stop. The display timer is enabled on the first
                // click and stays on, showing a frozen time while the watch is stopped.
                if (_watch.IsRunning) _watch.Stop(); else _watch.Start();
                start.Text = _watch.IsRunning ? "Stop" : "Start";
                _timer.Enabled = true;
            };
            // The newest lap goes on top.
            lap.Click += (s, e) => _laps.Items.Insert(0, _watch.Elapsed.ToString(@"hh\:mm\:ss\.ff"));
            reset.Click += (s, e) =>
            {
                // Stopwatch.Reset also stops the watch, which is why the button text returns to
                // Start.
                _watch.Reset();
                _laps.Items.Clear();
                _time.Text = TimeSpan.Zero.ToString(@"hh\:mm\:ss\.ff");
                start.Text = "Start";
            };
            _time.Text = TimeSpan.Zero.ToString(@"hh\:mm\:ss\.ff");
            Controls.AddRange(new Control[] { _time, _laps, start, lap, reset });
            // The display timer lives only as long as the window.
            FormClosed += (s, e) => _timer.Dispose();
        }
    }

    /// <summary>
    /// The classic finder: lists the SCILAs on the subnet of the network adapter.
    /// </summary>
    internal class FormLegacyFinder : Form
    {
        private readonly ListView _list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };

        internal FormLegacyFinder(string nicId)
        {
            Text = "Classic Finder";
            Size = new Size(480, 300);
            _list.Columns.Add("Name", 160);
            _list.Columns.Add("IP Address", 120);
            _list.Columns.Add("Build", 120);
            var search = new Button { Text = "Search", Dock = DockStyle.Bottom };
            // Created once per window and reused by every search.
            LegacyFinder finder = new ScilaLegacyFinder(nicId);
            search.Click += (s, e) =>
            {
                // The search runs on the UI thread under a wait cursor, so the window does not
                // respond until it returns. The list is cleared first, so results never pile up
                // across searches.
                Cursor = Cursors.WaitCursor;
                _list.Items.Clear();
                foreach (FinderResult r in finder.Search(2000))
                {
                    _list.Items.Add(new ListViewItem(new[] { r.Name, r.IPv4Address.ToString(), r.Build }));
                }
                Cursor = Cursors.Default;
            };
            Controls.Add(_list);
            Controls.Add(search);
            // Searches once, as soon as the window is first shown.
            Shown += (s, e) => search.PerformClick();
        }
    }
}

namespace BELSATRO.FormFinderNs
{
    /// <summary>
    /// The advanced finder; its menu item is disabled.
    /// </summary>
    internal class FormAdvancedFinder : Form
    {
        internal FormAdvancedFinder()
        {
            // Only a title is set; nothing else is built.
            Text = "Advanced Finder";
        }
    }
}

namespace BELSATRO.Preferences
{
    /// <summary>
    /// Asks for the restrictions password; the text entered is in Tag.
    /// </summary>
    internal class FormPasswordRequest : Form
    {
        internal FormPasswordRequest()
        {
            DialogLayout.Fixed(this, "Password", 300, 100);
            DialogLayout.Label(this, "Password:", 12, 15);
            var password = new TextBox { Location = new Point(90, 12), Width = 198, UseSystemPasswordChar = true };
            Controls.Add(password);
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("OK", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel));
            // Tag holds the entered text only after OK, whether clicked or triggered by Enter; on
            // Cancel it stays unset.
            buttons[0].Click += (s, e) => Tag = password.Text;
            AcceptButton = buttons[0];
            CancelButton = buttons[1];
        }
    }

    /// <summary>
    /// Sets a new restrictions password, entered twice; the password is in Tag.
    /// </summary>
    internal class FormPassword : Form
    {
        internal FormPassword()
        {
            DialogLayout.Fixed(this, "New Password", 300, 120);
            DialogLayout.Label(this, "Password:", 12, 15);
            DialogLayout.Label(this, "Confirm:", 12, 43);
            var password = new TextBox { Location = new Point(90, 12), Width = 198, UseSystemPasswordChar = true };
            var confirm = new TextBox { Location = new Point(90, 40), Width = 198, UseSystemPasswordChar = true };
            Controls.Add(password);
            Controls.Add(confirm);
            // OK carries no DialogResult, so the form stays open until the entries are checked.
            // The handler sets OK itself only when the password is non-empty and both boxes match
            // exactly.
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("OK", DialogResult.None), Tuple.Create("Cancel", DialogResult.Cancel));
            buttons[0].Click += (s, e) =>
            {
                if (password.Text.Length == 0 || password.Text != confirm.Text)
                {
                    FormMessageBox.Show(this, "The passwords are empty or differ.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Tag is set before DialogResult, so the value is in place when ShowDialog
                // returns.
                Tag = password.Text;
                DialogResult = DialogResult.OK;
            };
            AcceptButton = buttons[0];
            CancelButton = buttons[1];
        }
    }
}
