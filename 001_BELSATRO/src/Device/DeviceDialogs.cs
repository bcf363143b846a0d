/*
 * Dialogs reached from the device menu: a configuration window that hosts a SCILA or ODTC
 * configuration page, the ODTC page itself, and two service forms that each send one low-level
 * command. The ODTC page reads the configuration on load and after each apply, calling the device
 * synchronously on the UI thread and logging through the owning panel. The service forms ask for
 * an API key and then call LowLevel.Run on a worker task. LowLevel.Run subscribes to the service's
 * receive event, enables the low-level API, sends the command, waits for the matching response
 * event, disables the API and returns a text report that FormService.Report formats for display.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.DeviceService;
using SeltaNia.DeviceService.API;
using SeltaNia.Odtc;
using SeltaNia.Scila;
using LogLevel = SeltaNia.Odtc.LogLevel;

namespace BELSATRO
{
    /// <summary>
    /// Device ▸ Configure: the SCILA configuration page, or the ODTC's configuration.
    /// </summary>
    internal class FormSilaConfiguration : Form
    {
        internal FormSilaConfiguration(IDeviceControl control)
        {
            // Any device that is not a Scila gets the ODTC page, which casts the device to Odtc in
            // its constructor.
            Control page = control.SiLADevice is Scila ? new UcScilaConfiguration(control) : (Control)new UcOdtcConfiguration(control);
            Text = page.Text;
            // The form is at least 420 × 240 and grows to the page's size when the page is larger.
            ClientSize = new Size(Math.Max(page.Width, 420), Math.Max(page.Height, 240));
            page.Dock = DockStyle.Fill;
            Controls.Add(page);
        }
    }

    /// <summary>
    /// The configuration of an ODTC: clock, log level, device class date time, SOAP compression, network.
    /// </summary>
    internal class UcOdtcConfiguration : UserControl
    {
        private readonly IDeviceControl _control;
        private readonly Odtc _odtc;
        private readonly CheckBox _setClock = new CheckBox { Text = "Set the device clock to this computer's time", Location = new Point(12, 12), AutoSize = true };
        private readonly ComboBox _logLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 40), Width = 120 };
        private readonly CheckBox _deviceClassDateTime = new CheckBox { Text = "Device class carries the date and time", Location = new Point(12, 70), AutoSize = true };
        private readonly CheckBox _soapCompression = new CheckBox { Text = "SOAP compression", Location = new Point(12, 96), AutoSize = true };
        private readonly Label _clock = new Label { Location = new Point(12, 160), AutoSize = true };

        internal UcOdtcConfiguration(IDeviceControl control)
        {
            _control = control;
            // The cast throws for a device that is not an Odtc; FormSilaConfiguration sends only
            // non-Scila devices here.
            _odtc = (Odtc)control.SiLADevice;
            Text = control.SiLADevice.DeviceName + " Configuration";
            Size = new Size(420, 240);
            // The combo lists the enum member names, so Read and Apply convert with ToString and
            // Enum.Parse.
            _logLevel.Items.AddRange(Enum.GetNames(typeof(LogLevel)));
            Controls.AddRange(new Control[] { _setClock, new Label { Text = "Log level:", Location = new Point(12, 43), AutoSize = true }, _logLevel, _deviceClassDateTime, _soapCompression, _clock });
            AddButton("Read", 12, Read);
            AddButton("Apply", 100, Apply);
            AddButton("Network...", 188, (s, e) =>
            {
                using (var f = new FormNetworkSettings(_control) { StartPosition = FormStartPosition.CenterParent })
                {
                    f.ShowDialog(this);
                }
            });
            // Reading on Load fills the controls as soon as the page appears.
            Load += Read;
        }

        private void AddButton(string text, int x, EventHandler click)
        {
            // All buttons share the row at y 126; callers give only the x position.
            var button = new Button { Text = text, Location = new Point(x, 126) };
            button.Click += click;
            Controls.Add(button);
        }

        private void Read(object sender, EventArgs e)
        {
            // With checkDone false, the configuration can be read even while a method or batch
            // runs; only a missing device or a disposed panel stops it.
            if (!_control.PreCheck(false)) return;
            try
            {
                _control.Log("GetConfiguration()");
                var configuration = _odtc.GetConfiguration(null, null).ResponseData;
                _logLevel.SelectedItem = configuration.LogLevel.ToString();
                // The nullable flags show as checked only when they are true; null counts as
                // unchecked.
                _deviceClassDateTime.Checked = configuration.UseDeviceClassDateTime == true;
                _soapCompression.Checked = configuration.SoapCompression == true;
                // The invariant "u" format prints the device clock in sortable form with a
                // trailing Z.
                _clock.Text = "Device clock: " + configuration.SysDateTime.ToString("u", System.Globalization.CultureInfo.InvariantCulture);
                _control.Log("GetConfiguration() finished successfully.");
            }
            catch (Exception ex) when (ex is CommandException || ex is SiLARequestException || ex is SiLAResponseException)
            {
                // Only device, request and response errors are caught and logged; other exceptions
                // propagate to the UI.
                _control.Log(System.Diagnostics.TraceEventType.Error, 1, "GetConfiguration(): " + ex.Message);
            }
        }

        private void Apply(object sender, EventArgs e)
        {
            if (!_control.PreCheck(false)) return;
            // With nothing selected, the level falls back to INFO, which Enum.Parse must find
            // among LogLevel's names. SysDateTime carries this computer's time only when the box
            // is checked; otherwise it stays null.
            var configuration = new OdtcConfigXml
            {
                LogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), (string)_logLevel.SelectedItem ?? "INFO"),
                UseDeviceClassDateTime = _deviceClassDateTime.Checked,
                SoapCompression = _soapCompression.Checked,
                SysDateTime = _setClock.Checked ? DateTime.Now : (DateTime?)null
            };
            try
            {
                _control.Log("SetConfiguration()");
                _odtc.SetConfiguration(null, null, configuration);
                _control.Log("SetConfiguration() finished successfully.");
                // Reads back after a successful write, so the page shows what the device now
                // holds, including its clock.
                Read(sender, e);
            }
            catch (Exception ex) when (ex is CommandException || ex is SiLARequestException || ex is SiLAResponseException)
            {
                _control.Log(System.Diagnostics.TraceEventType.Error, 1, "SetConfiguration(): " + ex.Message);
                // Unlike Read, a failed write is also shown to the user in a message box.
                FormMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// The device's low-level channel: enable with the API key, one command with its answer and ResponseEvent, disable.
    /// </summary>
    internal static class LowLevel
    {
        /// <summary>
        /// These fixed credentials go with the API key into both the enable and the disable call.
        /// </summary>
        internal const string User = "USER_PLACEHOLDER";
        internal const string Password = "PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Asks for the API key; null when the user cancels.
        /// </summary>
        internal static SecureString AskApiKey(IWin32Window owner, string caption)
        {
            using (var request = new FormRequestMessageBox("Enter API Key", caption, "", MessageBoxIcon.Question))
            {
                // The entered text is converted to a SecureString; any dialog result other than OK
                // gives null.
                return request.ShowDialog(owner) == DialogResult.OK ? DataProtection.ToSecureString(request.Result) : null;
            }
        }

        /// <summary>
        /// Enables the channel, sends the command, waits for its ResponseEvent and disables the channel; returns a report.
        /// </summary>
        internal static string Run(IServiceInterface service, SecureString apiKey, ushort command, byte[] data, Action enabled = null)
        {
            // The blocking collection buffers receive events so the wait below can take them with
            // a timeout.
            var events = new BlockingCollection<ReceiverEventArgs>();
            EventHandler<ReceiverEventArgs> receive = (s, e) => events.Add(e);
            // Subscribing before the enable means a response event raised right after the command
            // is already buffered; the finally block unsubscribes on every path.
            service.Service_OnReceive += receive;
            try
            {
                EnableRV enable = service.Service_EnableLowLevelApi(User, Password, apiKey);
                // A refused enable ends the run with only its message, and no disable is
                // attempted.
                if (!enable.Result) return "Enable: " + enable.Message;
                // The enabled callback runs on this thread right after a successful enable, before
                // the command is sent.
                enabled?.Invoke();
                string report = "Low-level API enabled.";
                try
                {
                    CmdRV answer = service.Service_Command(command, data);
                    // The report shows the command as four hex digits, then the return code,
                    // sequence number, byte count and bytes as dash-separated hex; null response
                    // data counts as 0 bytes.
                    report += $"\nCommand 0x{command:X4}: return code {answer.ReturnCode}, sequence {answer.SequenceNumber}, " +
                              $"{answer.ResponseData?.Length ?? 0} bytes: {BitConverter.ToString(answer.ResponseData ?? new byte[0])}";
                    // Each wait lasts up to 10 s. Events with another sequence number are skipped,
                    // the first match is reported, and 10 s without any event ends the wait with
                    // no response line.
                    while (events.TryTake(out ReceiverEventArgs response, 10000))
                    {
                        if (response.SequenceNumber != answer.SequenceNumber) continue;
                        report += $"\nResponseEvent {response.ErrorType}: return code {response.ReturnCode}";
                        break;
                    }
                }
                catch (ServiceException e)
                {
                    // A ServiceException from the command or the wait is added to the report and
                    // the disable still follows; any other exception skips the disable and
                    // propagates.
                    report += "\n" + e.Message;
                }
                // Disable runs after the command attempt, and its outcome is the report's last
                // line.
                EnableRV disable = service.Service_DisableLowLevelApi(User, Password, apiKey);
                return report + "\nDisable: " + (disable.Result ? "low-level API disabled." : disable.Message);
            }
            finally
            {
                service.Service_OnReceive -= receive;
            }
        }
    }

    /// <summary>
    /// Device ▸ Service ▸ Fix Init-CRC: recomputes the device's init CRC from its serial number.
    /// </summary>
    internal class FormService : Form
    {
        internal const ushort FixInitCrc = 0x00D2;

        internal FormService(IServiceInterface service, string deviceName, int serialNumber)
        {
            DialogLayout.Fixed(this, deviceName + " Fix Init-CRC", 460, 220);
            DialogLayout.Label(this, $"Fixes the init CRC of {deviceName} (serial number {serialNumber}) through the low-level API.", 12, 12);
            var report = new TextBox { Multiline = true, ReadOnly = true, Location = new Point(12, 40), Size = new Size(436, 130), ScrollBars = ScrollBars.Vertical };
            Controls.Add(report);
            // Fix uses DialogResult.None, so clicking it keeps the dialog open; Close cancels the
            // dialog.
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("Fix", DialogResult.None), Tuple.Create("Close", DialogResult.Cancel));
            buttons[0].Click += async (s, e) =>
            {
                SecureString key = LowLevel.AskApiKey(this, Text);
                if (key == null) return;
                // The button stays disabled while the run is awaited, so a second click cannot
                // start another run.
                buttons[0].Enabled = false;
                // The low-level run happens on a worker task, and the await resumes on the UI
                // thread to show the report; the serial number is sent as its four bytes in the
                // machine's byte order.
                report.Text = await Task.Run(() => Report(() => LowLevel.Run(service, key, FixInitCrc, BitConverter.GetBytes(serialNumber))));
                buttons[0].Enabled = true;
            };
            CancelButton = buttons[1];
        }

        internal static string Report(Func<string> run)
        {
            try
            {
                // Report lines are joined with \n and converted to the platform newline for the
                // multiline text box.
                return run().Replace("\n", Environment.NewLine);
            }
            catch (Exception e)
            {
                // Any exception becomes a one-line report with its type name, so the click handler
                // shows the failure in the report box instead of throwing.
                return e.GetType().Name + ": " + e.Message;
            }
        }
    }

    /// <summary>
    /// Device ▸ Service ▸ Fix Serial Number: writes a new serial number through the low-level API.
    /// </summary>
    internal class FormServiceFixSerial : Form
    {
        internal const ushort SetSerialNumber = 0x00D4;

        internal FormServiceFixSerial(IServiceInterface service, string deviceName, int serialNumber)
        {
            DialogLayout.Fixed(this, deviceName + " Fix Serial Number", 460, 240);
            DialogLayout.Label(this, "New serial number:", 12, 15);
            // The spinner starts at the current number, and its Maximum of int.MaxValue keeps the
            // value within the int cast below.
            var number = new NumericUpDown { Location = new Point(140, 12), Maximum = int.MaxValue, Value = serialNumber, Width = 120 };
            var report = new TextBox { Multiline = true, ReadOnly = true, Location = new Point(12, 44), Size = new Size(436, 140), ScrollBars = ScrollBars.Vertical };
            Controls.Add(number);
            Controls.Add(report);
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("Write", DialogResult.None), Tuple.Create("Close", DialogResult.Cancel));
            buttons[0].Click += async (s, e) =>
            {
                SecureString key = LowLevel.AskApiKey(this, Text);
                if (key == null) return;
                buttons[0].Enabled = false;
                // The value is read on the UI thread before the worker starts.
                int value = (int)number.Value;
                // After a successful enable, the callback uses BeginInvoke to raise
                // LowLevelApiEnable with the device name on the UI thread, without waiting for its
                // handlers.
                report.Text = await Task.Run(() => FormService.Report(() => LowLevel.Run(service, key, SetSerialNumber, BitConverter.GetBytes(value),
                    () => BeginInvoke(new Action(() => LowLevelApiEnable?.Invoke(this, new DeviceEventArgs(deviceName)))))));
                buttons[0].Enabled = true;
            };
            CancelButton = buttons[1];
        }

        /// <summary>
        /// Raised when the low-level API of the device was enabled.
        /// </summary>
        internal event EventHandler<DeviceEventArgs> LowLevelApiEnable;
    }
}
