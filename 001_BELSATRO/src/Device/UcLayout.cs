/*
 * Builds a device tab: a trace source routed to a log box and, optionally, a timestamped file; a
 * panel chosen by device type; an upper tab strip with the device page and, in advanced mode, an
 * advanced page; and a lower split with the log box and the command log. It subscribes to the
 * device's command streams, its status event and the main form's static mode events. Dispose
 * removes these before closing the trace and disposing the device. The advanced page is created
 * and removed on mode changes and handed to the panel through its Advanced property, so the panel
 * can see batch activity.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.Odtc;
using SeltaNia.Scila;

namespace BELSATRO
{
    /// <summary>
    /// The content of a device tab: the device panel, the advanced panel in advanced mode, the log pane and the
    /// command log. Disposing it disposes the device.
    /// </summary>
    internal class UcLayout : UserControl
    {
        private readonly TraceSource _trace;
        private readonly TabControl _top = new TabControl { Dock = DockStyle.Fill };
        private readonly UcLogging _commandLog = new UcLogging { Dock = DockStyle.Fill };
        private readonly IDisposable[] _subscriptions;
        private TabPage _advancedPage;

        internal UcLayout(SiLADevice device)
        {
            SiLADevice = device ?? throw new ArgumentNullException(nameof(device));
            Properties.Preferences settings = Properties.Preferences.Default;
            // The verbose preference picks the trace level; without it, verbose messages are
            // dropped and information and above pass.
            _trace = new TraceSource(device.DeviceName, settings.Logging_Verbose ? SourceLevels.Verbose : SourceLevels.Information);
            var logBox = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window };
            var listener = new ControlTraceListener(logBox, "Log") { TraceOutputOptions = settings.Logging_DateTime ? TraceOptions.DateTime : TraceOptions.Timestamp };
            // Removing the default listener sends output only to the log box and, when enabled,
            // the file.
            _trace.Listeners.Clear();
            _trace.Listeners.Add(listener);
            if (settings.Logging_LogToFile && !string.IsNullOrEmpty(settings.Logging_LogFolder))
            {
                Directory.CreateDirectory(settings.Logging_LogFolder);
                // The file name holds the local start time and the device name, as
                // Log_<yyyy.MM.dd_HH-mm-ss>_<device>.log, so each tab opened in a different second
                // gets its own file.
                string file = Path.Combine(settings.Logging_LogFolder,
                                           "Log_" + DateTime.Now.ToString("yyyy.MM.dd_HH-mm-ss", CultureInfo.InvariantCulture) + "_" + device.DeviceName + ".log");
                _trace.Listeners.Add(new TextWriterTraceListener(file, "File") { TraceOutputOptions = TraceOptions.DateTime });
            }
            // Only Odtc and Scila devices get a panel; any other device gets an empty device page
            // and a null DeviceControl.
            DeviceControl panel = device is Odtc odtc ? new UcOdtcControl(odtc, _trace)
                                  : device is Scila scila ? (DeviceControl)new UcScilaControl(scila, _trace) : null;
            DeviceControl = panel;
            var devicePage = new TabPage(device.DeviceName);
            if (panel != null)
            {
                panel.Dock = DockStyle.Fill;
                devicePage.Controls.Add(panel);
            }
            _top.TabPages.Add(devicePage);
            var bottom = new SplitContainer { Dock = DockStyle.Fill };
            bottom.Panel1.Controls.Add(logBox);
            bottom.Panel2.Controls.Add(_commandLog);
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(_top);
            split.Panel2.Controls.Add(bottom);
            Controls.Add(split);
            // The splitter is set on Load, once the real height is known: two thirds go to the
            // tabs, at least 50 px; e.g. 600 px of height gives 400.
            Load += (s, e) => split.SplitterDistance = Math.Max(50, split.Height * 2 / 3);
            // The command log observes both synchronous and asynchronous command events, and the
            // returned subscriptions are kept so Dispose can end them.
            _subscriptions = new[] { device.Subscribe((IObserver<SynchronousCommandEventArgs>)_commandLog), device.Subscribe((IObserver<AsynchronousCommandEventArgs>)_commandLog) };
            device.StatusEvent += Device_StatusEvent;
            // Form1's mode events are static, so these handlers keep this control reachable until
            // Dispose removes them.
            Form1.OnAdvancedMode += Form1_OnAdvancedMode;
            Form1.OnNormalMode += Form1_OnNormalMode;
            // A tab opened while advanced mode is on shows the advanced page at once.
            if (Form1.IsAdvancedMode) ShowAdvanced();
            _trace.TraceEvent(TraceEventType.Information, 0, $"Connected to {device.DeviceName} at {device.DeviceEndpointUri} ({device.Version})");
        }

        internal SiLADevice SiLADevice { get; }

        internal IDeviceControl DeviceControl { get; }

        private void Device_StatusEvent(object sender, StatusEventArgs e)
        {
            string text = $"StatusEvent {e.ReturnValue?.ReturnCode} {e.ReturnValue?.Message}";
            // Return codes of 1000 and above are traced as errors; a missing return value gives a
            // null code, whose comparison is false, so it is traced as information.
            _trace.TraceEvent(e.ReturnValue?.ReturnCode >= 1000 ? TraceEventType.Error : TraceEventType.Information, 3, text);
        }

        private void Form1_OnAdvancedMode(object sender, EventArgs e)
        {
            ShowAdvanced();
        }

        private void Form1_OnNormalMode(object sender, EventArgs e)
        {
            // Returns at once when no advanced page exists, so repeated normal-mode events do
            // nothing.
            if (_advancedPage == null) return;
            _top.TabPages.Remove(_advancedPage);
            _advancedPage.Dispose();
            _advancedPage = null;
            // Clearing Advanced stops the panel from reading batch state from the disposed page.
            if (DeviceControl is DeviceControl panel) panel.Advanced = null;
        }

        private void ShowAdvanced()
        {
            // Stops a second advanced page from being added when the mode event fires while one is
            // shown.
            if (_advancedPage != null) return;
            var advanced = new UcAdvancedControl(SiLADevice) { Dock = DockStyle.Fill };
            _advancedPage = new TabPage("Advanced");
            _advancedPage.Controls.Add(advanced);
            _top.TabPages.Add(_advancedPage);
            if (DeviceControl is DeviceControl panel) panel.Advanced = advanced;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Form1.OnAdvancedMode -= Form1_OnAdvancedMode;
                Form1.OnNormalMode -= Form1_OnNormalMode;
                SiLADevice.StatusEvent -= Device_StatusEvent;
                foreach (IDisposable s in _subscriptions) s.Dispose();
                _trace.Close();
                // The device is disposed last, after every handler and subscription on it has been
                // removed.
                SiLADevice.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
