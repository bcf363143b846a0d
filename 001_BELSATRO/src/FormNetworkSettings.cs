/*
 * Reads a device's network configuration, lets the user edit it in the embedded XML editor
 * control, and writes it back, with import and export of the same XML to files. Read calls
 * GetConfiguration, takes the "NetworkConfig" parameter and loads it into the editor. The editor's
 * Ready event enables Apply and Export, which both pull the XML back out through GetNetworkXml.
 * Read and Apply show an OK or danger icon on btResult. After a success, a one-shot thread-pool
 * timer hides the icon three seconds later by marshalling back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.Response;
using Timer = System.Threading.Timer;

namespace BELSATRO
{
    internal partial class FormNetworkSettings : Form
    {
        /// <summary>
        /// The constructor rejects a null control and a null SiLADevice, so the handlers below
        /// dereference SiLADevice without checking it again.
        /// </summary>
        private readonly IDeviceControl _control;
        /// <summary>
        /// Hides btResult after a success. Each success disposes the previous instance first, so at
        /// most one hide is pending.
        /// </summary>
        private Timer _timer;

        public FormNetworkSettings(IDeviceControl deviceControl)
        {
            InitializeComponent();
            _control = deviceControl ?? throw new ArgumentNullException(nameof(deviceControl));
            if (_control.SiLADevice == null)
            {
                throw new ArgumentException("SiLADevice is NULL.", nameof(deviceControl));
            }
            // These subscriptions are made only after both checks pass, so a rejected form never
            // hooks the editor or Load.
            ucNetworkXml1.Ready += UcNetworkXml1_Ready;
            this.Load += FormScilaNetwork_Load;
        }

        /// <summary>
        /// Apply and Export start disabled in the designer and are enabled only here; nothing in
        /// this class disables them again.
        /// </summary>
        private void UcNetworkXml1_Ready(object sender, EventArgs e)
        {
            btSetNetwork.Enabled = true;
            btExport.Enabled = true;
        }

        /// <summary>
        /// The tooltip texts hold "_" as a placeholder. For a device named "Reader1", Read's
        /// tooltip becomes "Read-out current network properties of Reader1." Replace substitutes
        /// every underscore in the text.
        /// </summary>
        private void FormScilaNetwork_Load(object sender, EventArgs e)
        {
            this.Text = _control.SiLADevice.DeviceName + " Network Properties";

            // replace "_" by device name in tooltip
            var tt = toolTip1.GetToolTip(btGetNetwork).Replace("_", _control.SiLADevice.DeviceName);
            toolTip1.SetToolTip(btGetNetwork, tt);

            tt = toolTip1.GetToolTip(btSetNetwork).Replace("_", _control.SiLADevice.DeviceName);
            toolTip1.SetToolTip(btSetNetwork, tt);
        }

        private void BtClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtGetNetwork_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor, including on the early return when PreCheck
            // fails.
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            var parameters = new List<Parameter>();
            try
            {
                if (!_control.PreCheck(false))
                {
                    // This return also skips the result icon update below, so btResult keeps
                    // whatever state it had.
                    return;
                }

                _control.Log($"GetConfiguration()");
                var response = _control.SiLADevice.GetConfiguration();
                _control.Log($"GetConfiguration() finished successfully.");
                // If the response carries no choice, parameters stays the empty list and the read
                // still counts as a success.
                if (response.ResponseData.ResponseDataChoice != null)
                {
                    parameters = response.ResponseData.ResponseDataChoice as List<Parameter>;
                }
                success = true;
            }
            catch (CommandException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"GetConfiguration() command: {ex.Message}");
            }
            catch (SiLARequestException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"GetConfiguration() request: {ex.Message}");
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"GetConfiguration() response: {ex.Message}");
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                _control.Log(TraceEventType.Critical, 1, $"GetConfiguration(): {ex.ToString()}");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Parsing is kept outside the device try block, so editor failures are told apart from
            // device errors. An editor failure only switches the icon to the danger image and is
            // not logged.
            if (success)
            {
                string networkXml = null;
                // If several parameters are named "NetworkConfig", the last one wins. If none
                // match, null is passed to the editor.
                foreach (var par in parameters)
                {
                    if (par.AttributeName == "NetworkConfig")
                    {
                        networkXml = Convert.ToString(par.ParamChoice, CultureInfo.InvariantCulture);
                    }
                }

                try
                {
                    ucNetworkXml1.SetNetworkXml(networkXml);
                }
                catch (Exception)
                {
                    success = false;
                }
            }

            if (success)
            {
                // Index 0 is OK.ico and index 1 is Danger.ico in imageList1.
                btResult.ImageIndex = 0;
                btResult.Visible = true;
                _timer?.Dispose();
                // A due time of 3000 ms with an infinite period makes the timer fire exactly once.
                _timer = new Timer(TimerTick, null, 3000, Timeout.Infinite);
            }
            else
            {
                // No timer is started for a failure. A timer still pending from an earlier success
                // will nevertheless hide this icon when it fires.
                btResult.ImageIndex = 1;
                btResult.Visible = true;
            }
        }

        private void BtSetNetwork_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            bool success = false;
            try
            {
                if (!_control.PreCheck(false))
                {
                    return;
                }

                string networkXml;
                try
                {
                    // Invalid editor content is shown as a warning and returns before the icon
                    // update, so btResult is left unchanged.
                    networkXml = ucNetworkXml1.GetNetworkXml();
                }
                catch (Exception ex)
                {
                    FormMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var parSet = new ParameterSet();
                // The single parameter is wrapped in a ParameterSet, and GetXML serializes that
                // set into the string sent to the device.
                var par = new Parameter("NetworkConfig", networkXml, ParameterType.XMLDataType);

                parSet.ParameterList = new List<Parameter> { par };

                // The full network XML is written to the log before it is sent.
                _control.Log($"SetConfiguration(NetworkConfig={networkXml})");
                _control.SiLADevice.SetConfiguration(parSet: parSet.GetXML());
                _control.Log($"SetConfiguration() finished successfully.");
                success = true;
            }
            catch (CommandException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"SetConfiguration() command: {ex.Message}");
            }
            catch (SiLARequestException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"SetConfiguration() request: {ex.Message}");
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                _control.Log(TraceEventType.Error, 1, $"SetConfiguration() response: {ex.Message}");
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                _control.Log(TraceEventType.Critical, 1, $"SetConfiguration(): {ex.ToString()}");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResult.ImageIndex = 0;
                btResult.Visible = true;
                _timer?.Dispose();
                _timer = new Timer(TimerTick, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResult.ImageIndex = 1;
                btResult.Visible = true;
            }
        }

        /// <summary>
        /// This runs on a thread-pool thread. It checks for a live handle and an undisposed form
        /// before Invoke, so a form closed early is skipped rather than touched from the wrong
        /// thread.
        /// </summary>
        private void TimerTick(object state)
        {
            if (IsHandleCreated && !this.IsDisposed)
            {
                Invoke(new MethodInvoker(() =>
                {
                    btResult.Visible = false;
                }));
            }
        }

        /// <summary>
        /// Import only fills the editor; nothing reaches the device until Apply. Read or parse
        /// errors are shown as a warning and leave the device untouched.
        /// </summary>
        private void BtImport_Click(object sender, EventArgs e)
        {
            using (var fd = new OpenFileDialog())
            {
                fd.Title = "Select Network Properties file";
                fd.FileName = "Network.xml";
                fd.Filter = "XML Files (*.xml)|*.xml|All Files|*.*";
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        var configXml = File.ReadAllText(fd.FileName);
                        ucNetworkXml1.SetNetworkXml(configXml);
                    }
                    catch (Exception ex)
                    {
                        FormMessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private void BtExport_Click(object sender, EventArgs e)
        {
            string networkXml;
            try
            {
                // The XML is fetched before the save dialog opens, so invalid content is reported
                // before the user picks a file.
                networkXml = ucNetworkXml1.GetNetworkXml();
            }
            catch (Exception ex)
            {
                FormMessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (var sa = new SaveFileDialog())
            {
                sa.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                sa.FilterIndex = 0;
                sa.FileName = "Network.xml";
                if (sa.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The file is written as UTF-8 and replaces any existing file with that
                        // name.
                        File.WriteAllText(sa.FileName, networkXml, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                        FormMessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// This override also owns _timer, disposing it along with the designer components when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                _timer?.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
