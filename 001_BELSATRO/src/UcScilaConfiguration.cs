/*
 * A WinForms panel that reads and writes a few settings on one connected device, through the
 * IDeviceControl it is given and that control's device object cast to the Scila type. Each device
 * handler (date and time, CO2 auto boost, CO2 normal flow, workstation mode) runs the same
 * sequence: wait cursor, PreCheck, a log line, one device call, logging by exception type, cursor
 * reset, then a result icon and label. After a success, a one-shot thread-pool timer for that
 * section clears the icon and label three seconds later by marshalling back to the UI thread with
 * Invoke. Apply buttons start disabled and are enabled by any change of their section's radio
 * buttons, including a change made by a successful Read. Dispose releases the designer components
 * and all four timers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.Scila;
using SeltaNia.Response;
using Timer = System.Threading.Timer;

namespace BELSATRO
{
    internal class UcScilaConfiguration : UserControl
    {
        /// <summary>
        /// Used for every PreCheck, log entry and status dump in this panel, and never null after
        /// construction because the constructor throws first.
        /// </summary>
        private readonly IDeviceControl _control = null;
        /// <summary>
        /// Set only when the device object is of the Scila type and stays null otherwise; every
        /// device command in this panel is sent through it.
        /// </summary>
        private readonly SeltaNia.Scila.Scila _scila = null;

        /// <summary>
        /// One timer per section, each holding the pending three-second hide of that section's
        /// result icon and label; the Read and Apply handlers of a section share the same field.
        /// </summary>
        private Timer _timerDateTime;
        private Timer _timerAuto;
        private Timer _timerNormal;
        private Timer _timerWorkstation;


        public UcScilaConfiguration(IDeviceControl deviceControl)
        {
            // Validation runs before InitializeComponent, so a bad argument throws before any
            // child control is built.
            _control = deviceControl ?? throw new ArgumentNullException(nameof(deviceControl));

            // A control without a device object is rejected as well, which guarantees an object
            // for the DeviceName read that builds the caption below.
            if (_control.SiLADevice is null)
            {
                throw new ArgumentException("SiLADevice is NULL.", nameof(deviceControl));
            }

            // The pattern match assigns only on a type match and does not throw, so a device of
            // any other type leaves _scila at null.
            if (_control.SiLADevice is SeltaNia.Scila.Scila scila)
            {
                _scila = scila;
            }

            InitializeComponent();

            // The caption is the device name followed by " Configuration"; a device named "A"
            // gives "A Configuration".
            Text = _control.SiLADevice.DeviceName + " Configuration";
        }


        #region Confiruation: Date and Time

        /// <summary>
        /// Only the Manual radio raises this event, and it fires on both check and uncheck, so
        /// selecting Auto also lands here and disables the picker. The designer starts with Auto
        /// checked and the picker disabled, which keeps the two in step from the start.
        /// </summary>
        private void RadioButtonDateTimeManual_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDateTimeManual.Checked)
            {
                dateTimePicker.Enabled = true;
            }
            else
            {
                dateTimePicker.Enabled = false;
            }
        }

        /// <summary>
        /// Sends one date and time to the device, either the PC clock at the moment of the click or
        /// the picker value, and shows the sent value or the error next to the Apply button.
        /// </summary>
        private void BtSetDateTime_Click(object sender, EventArgs e)
        {
            // The finally block resets the cursor on every path out of the try, including the
            // early return after a failed PreCheck.
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            // If neither radio button were checked, DateTime.MinValue would be the value sent and
            // logged.
            DateTime dtSet = DateTime.MinValue;
            string errorMessage = null;

            try
            {
                // This handler passes checkDone: false, while the other handlers call PreCheck
                // with its defaults. On an early return the result icon and label are left as they
                // were.
                if (!_control.PreCheck(checkDone: false)) return;

                if (radioButtonDateTimeAuto.Checked)
                {
                    // Local time, read at the moment of the click, so any delay before the device
                    // handles the command is not accounted for.
                    dtSet = DateTime.Now;
                }
                else if (radioButtonDateTimeManual.Checked)
                {
                    dtSet = dateTimePicker.Value;
                }

                _control.Log($"SetConfiguration(SysDateTime={dtSet})");

                // Only SysDateTime is filled in the configuration object; configLevel and password
                // are passed as null.
                _scila.SetConfiguration(
                    configLevel: null,
                    password: null,
                    new ScilaConfigXml
                    {
                        SysDateTime = dtSet,
                    });

                _control.Log($"SetConfiguration() finished successfully.");
                // Set only after SetConfiguration returns without throwing, so every catch below
                // leaves success false and the error branch runs.
                success = true;
            }
            catch (CommandException ex)
            {
                // Command errors are logged at Error level without a status dump; request and
                // response errors below also call LogStatus.
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetConfiguration() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetConfiguration() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetConfiguration() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                // Any other exception puts its full ToString, including the stack trace, both in
                // the result label and in a Critical log entry. This catch must remain after the
                // specific ones.
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "SetConfiguration(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Runs after the finally, so the cursor is already back to default when the result is
            // shown.
            if (success)
            {
                // Index 0 is the image keyed "OK" in imageList1 and index 1 is the one keyed
                // "Danger".
                btResultDateTime.ImageIndex = 0;
                btResultDateTime.Visible = true;
                // Formatted with the invariant culture, giving the pattern MM/dd/yyyy HH:mm:ss
                // whatever the PC's regional settings are.
                lResultDateTime.Text = dtSet.ToString(System.Globalization.CultureInfo.InvariantCulture);

                // The previous timer is disposed first so that a hide scheduled by an earlier
                // click cannot clear this newer result early. For example, with Apply at 0 s and
                // again at 2 s, the first timer would otherwise hide the second result at 3 s
                // instead of 5 s.
                _timerDateTime?.Dispose();
                TimerCallback tcb = x =>
                {
                    // The callback runs on a thread-pool thread. The guard skips Invoke when the
                    // control has no window handle or has been disposed, because Invoke would
                    // throw in either case.
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultDateTime.Visible = false;
                            lResultDateTime.Text = "";
                        });
                    }
                };
                // Due time 3000 ms with period Timeout.Infinite means the callback fires once,
                // three seconds after creation.
                _timerDateTime = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                // No new hide timer is scheduled on failure, and the label receives the message
                // collected in the matching catch.
                btResultDateTime.ImageIndex = 1;
                btResultDateTime.Visible = true;
                lResultDateTime.Text = errorMessage;
            }
        }
        #endregion


        #region Configuration: Network

        /// <summary>
        /// Shows the network dialog modally, centred on the parent, and the using block disposes it
        /// after it closes. The panel reads nothing back from the dialog.
        /// </summary>
        private void BtDeviceNetworkConfiguration_Click(object sender, EventArgs e)
        {
            using (FormNetworkSettings f = new FormNetworkSettings(deviceControl: _control))
            {
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
            }
        }
        #endregion


        #region Configuration: CO2 Normal Flow

        /// <summary>
        /// Both normal-flow radios only enable Apply. Because CheckedChanged fires on uncheck as
        /// well as on check, and also when Read sets the radios from code, one click or one Read
        /// raises both handlers.
        /// </summary>
        private void RadioButtonNormalFlowEnabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetCO2ConstantFlow.Enabled = true;
        }

        private void RadioButtonNormalFlowDisabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetCO2ConstantFlow.Enabled = true;
        }

        /// <summary>
        /// Reads the full valve status from the device and uses only its Gas_Normal value to select
        /// one of the two normal-flow radios.
        /// </summary>
        private void BtGetCO2NormalFlow_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            // Nullable so that it stays null on failure; it is read only in the success branch.
            ValveState? valveState = null;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                _control.Log($"GetValveStatus()");
                ResponseValue<ResponseDataGetValveStatus> valveStatusResponse = _scila.GetValveStatus();
                _control.Log($"GetValveStatus() finished successfully.");

                // Of the whole valve status response, only the Gas_Normal valve state is used
                // here.
                valveState = valveStatusResponse.ResponseData.Gas_Normal;
                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetValveStatus() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetValveStatus() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetValveStatus() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "GetValveStatus(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                // Only ValveState.Opened maps to Enabled, and every other state maps to Disabled.
                // Checking a radio here raises its CheckedChanged handler, which enables Apply.
                if (valveState == ValveState.Opened)
                {
                    // CO2 in normal flow mode enabled
                    radioButtonNormalFlowEnabled.Checked = true;
                }
                else
                {
                    // CO2 in normal flow mode disabled
                    radioButtonNormalFlowDisabled.Checked = true;
                }

                btResultNormal.ImageIndex = 0;
                btResultNormal.Visible = true;
                lResultNormal.Text = "Success.";

                // Shares _timerNormal with the Apply handler, so a Read after an Apply replaces
                // that pending hide.
                _timerNormal?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultNormal.Visible = false;
                            lResultNormal.Text = "";
                        });
                    }
                };
                _timerNormal = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultNormal.ImageIndex = 1;
                btResultNormal.Visible = true;
                lResultNormal.Text = errorMessage;
            }
        }

        /// <summary>
        /// Sends true when the Enabled radio is checked and false otherwise. Apply starts disabled
        /// and is enabled only by a radio change, and at least one radio is checked after any
        /// change, so the value sent always reflects a selection.
        /// </summary>
        private void BtSetCO2ConstantFlow_Click(object sender, EventArgs e)
        {
            // This handler and the Apply and Read handlers below repeat the date-and-time pattern:
            // PreCheck, one call, typed catches, cursor reset in finally, then the result icon and
            // label.
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                if (radioButtonNormalFlowEnabled.Checked)
                {
                    _control.Log($"SetCo2NormalFlow(true)");
                    _scila.SetCo2NormalFlow(true);
                    _control.Log($"SetCo2NormalFlow() finished successfully.");
                }
                else
                {
                    _control.Log($"SetCo2NormalFlow(false)");
                    _scila.SetCo2NormalFlow(false);
                    _control.Log($"SetCo2NormalFlow() finished successfully.");
                }

                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetCo2NormalFlow() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetCo2NormalFlow() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetCo2NormalFlow() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "SetCo2NormalFlow(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResultNormal.ImageIndex = 0;
                btResultNormal.Visible = true;
                lResultNormal.Text = "Success.";

                _timerNormal?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultNormal.Visible = false;
                            lResultNormal.Text = "";
                        });
                    }
                };
                _timerNormal = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultNormal.ImageIndex = 1;
                btResultNormal.Visible = true;
                lResultNormal.Text = errorMessage;
            }
        }
        #endregion


        #region Configuration: CO2 Auto Boost

        /// <summary>
        /// As in the normal-flow section, either radio changing, whether by the user or by Read,
        /// enables the auto-boost Apply button.
        /// </summary>
        private void RadioButtonAutoBoostEnabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetAutoBoost.Enabled = true;
        }

        private void RadioButtonAutoBoostDisabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetAutoBoost.Enabled = true;
        }

        /// <summary>
        /// Reads the auto-boost flag and copies it into the two radios before reporting the result.
        /// </summary>
        private void BtGetAutoBoost_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                _control.Log($"GetAutoBoostCo2()");
                ResponseValue<ResponseDataGetAutoBoostCo2> autoBoostCo2Response = _scila.GetAutoBoostCo2();
                _control.Log($"GetAutoBoostCo2() finished successfully.");

                // The radios are set inside the try, so the UI already shows the device value
                // before success is marked. Both radios are assigned, and each change raises
                // CheckedChanged, which enables Apply.
                radioButtonAutoBoostEnabled.Checked = autoBoostCo2Response.ResponseData.AutoBoostCO2;
                radioButtonAutoBoostDisabled.Checked = !autoBoostCo2Response.ResponseData.AutoBoostCO2;
                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetAutoBoostCo2() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetAutoBoostCo2() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetAutoBoostCo2() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "GetAutoBoostCo2(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResultAuto.ImageIndex = 0;
                btResultAuto.Visible = true;
                lResultAuto.Text = "Success.";

                _timerAuto?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultAuto.Visible = false;
                            lResultAuto.Text = "";
                        });
                    }
                };
                _timerAuto = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultAuto.ImageIndex = 1;
                btResultAuto.Visible = true;
                lResultAuto.Text = errorMessage;
            }
        }

        /// <summary>
        /// Sends the Enabled radio's state as the auto-boost flag; the same value appears in the
        /// log line, so the log shows exactly what was sent.
        /// </summary>
        private void BtSetAutoBoost_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                _control.Log($"SetAutoBoostCo2({radioButtonAutoBoostEnabled.Checked})");
                _scila.SetAutoBoostCo2(
                    radioButtonAutoBoostEnabled.Checked
                    );
                _control.Log($"SetAutoBoostCo2() finished successfully.");
                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetAutoBoostCo2() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetAutoBoostCo2() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetAutoBoostCo2() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "SetAutoBoostCo2(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResultAuto.ImageIndex = 0;
                btResultAuto.Visible = true;
                lResultAuto.Text = "Success.";

                _timerAuto?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultAuto.Visible = false;
                            lResultAuto.Text = "";
                        });
                    }
                };
                _timerAuto = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultAuto.ImageIndex = 1;
                btResultAuto.Visible = true;
                lResultAuto.Text = errorMessage;
            }
        }
        #endregion


        #region Configuration: Workstation Mode

        /// <summary>
        /// The workstation-mode radios only enable Apply, in the same way as the other two
        /// sections.
        /// </summary>
        private void RadioButtonWorkstationModeEnabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetWorkstationMode.Enabled = true;
        }

        private void RadioButtonWorkstationModeDisabled_CheckedChanged(object sender, EventArgs e)
        {
            btSetWorkstationMode.Enabled = true;
        }

        /// <summary>
        /// Reads the device parameter set and uses only its WorkstationMode value to set the two
        /// radios.
        /// </summary>
        private void BtGetWorkstationMode_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                _control.Log($"GetParameters()");
                ResponseValue<SeltaNia.Scila.ResponseDataTypes.ResponseDataGetParameters> getParamResponse = _scila.GetParameters();
                _control.Log($"GetParameters() finished successfully.");

                // Setting the radios from the response raises CheckedChanged, so a successful Read
                // also enables Apply for this section.
                radioButtonWorkstationModeEnabled.Checked = getParamResponse.ResponseData.WorkstationMode;
                radioButtonWorkstationModeDisabled.Checked = !getParamResponse.ResponseData.WorkstationMode;
                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetParameters() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetParameters() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "GetParameters() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "GetParameters(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResultWorkstation.ImageIndex = 0;
                btResultWorkstation.Visible = true;
                lResultWorkstation.Text = "Success.";

                _timerWorkstation?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultWorkstation.Visible = false;
                            lResultWorkstation.Text = "";
                        });
                    }
                };
                _timerWorkstation = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultWorkstation.ImageIndex = 1;
                btResultWorkstation.Visible = true;
                lResultWorkstation.Text = errorMessage;
            }
        }

        /// <summary>
        /// Sends a parameter object in which only WorkstationMode is set, taken from the Enabled
        /// radio.
        /// </summary>
        private void BtSetWorkstationMode_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            string errorMessage = null;

            try
            {
                if (!_control.PreCheck()) return;

                _control.Log($"SetParameters(WorkstationMode={radioButtonWorkstationModeEnabled.Checked})");
                _scila.SetParameters(
                    new ScilaParamsXml
                    {
                        WorkstationMode = radioButtonWorkstationModeEnabled.Checked
                    });
                _control.Log($"SetParameters() finished successfully.");
                success = true;
            }
            catch (CommandException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetParameters() command: " + ex.Message);
            }
            catch (SiLARequestException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetParameters() request: " + ex.Message);
                _control.LogStatus();
            }
            catch (SiLAResponseException ex)
            {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "SetParameters() response: " + ex.Message);
                _control.LogStatus();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "SetParameters(): " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (success)
            {
                btResultWorkstation.ImageIndex = 0;
                btResultWorkstation.Visible = true;
                lResultWorkstation.Text = "Success.";

                _timerWorkstation?.Dispose();
                TimerCallback tcb = x =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        Invoke((MethodInvoker)delegate
                        {
                            btResultWorkstation.Visible = false;
                            lResultWorkstation.Text = "";
                        });
                    }
                };
                _timerWorkstation = new Timer(tcb, null, 3000, Timeout.Infinite);
            }
            else
            {
                btResultWorkstation.ImageIndex = 1;
                btResultWorkstation.Visible = true;
                lResultWorkstation.Text = errorMessage;
            }
        }

        #endregion


        #region Designer

        /// <summary>
        /// Disposes the designer container, which also owns imageList1, and then the four timers,
        /// before the base class releases the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposing the timers stops any hide that has not yet fired. A callback that has
            // already started is covered by its IsDisposed check.
            if (disposing)
            {
                _timerDateTime?.Dispose();
                _timerNormal?.Dispose();
                _timerAuto?.Dispose();
                _timerWorkstation?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container that owns imageList1 and releases it when the control is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the two result images, keyed "OK" at index 0 and "Danger" at index 1, shared by
        /// all four result buttons.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btDeviceNetworkConfiguration;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btResultAuto;
        private System.Windows.Forms.Label lResultAuto;
        private System.Windows.Forms.Button btGetAutoBoost;
        private System.Windows.Forms.Button btSetAutoBoost;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonAutoBoostDisabled;
        private System.Windows.Forms.RadioButton radioButtonAutoBoostEnabled;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btResultNormal;
        private System.Windows.Forms.Label lResultNormal;
        private System.Windows.Forms.Button btGetCO2NormalFlow;
        private System.Windows.Forms.Button btSetCO2ConstantFlow;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButtonNormalFlowDisabled;
        private System.Windows.Forms.RadioButton radioButtonNormalFlowEnabled;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btResultWorkstation;
        private System.Windows.Forms.Label lResultWorkstation;
        private System.Windows.Forms.Button btGetWorkstationMode;
        private System.Windows.Forms.Button btSetWorkstationMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonWorkstationModeDisabled;
        private System.Windows.Forms.RadioButton radioButtonWorkstationModeEnabled;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Button btSetDateTime;
        private System.Windows.Forms.RadioButton radioButtonDateTimeManual;
        private System.Windows.Forms.RadioButton radioButtonDateTimeAuto;
        private System.Windows.Forms.Label lResultDateTime;
        private System.Windows.Forms.Button btResultDateTime;

        /// <summary>
        /// Builds a single-column table with rows, top to bottom, for date and time, network, auto
        /// boost, normal flow and workstation mode. The three CO2 and workstation Apply buttons
        /// start disabled, the date Apply starts enabled, and the result buttons start hidden. The
        /// date picker starts disabled with the Auto radio checked, using a yyyy-MM-dd HH:mm:ss
        /// up-down format.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcScilaConfiguration));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btDeviceNetworkConfiguration = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btResultAuto = new System.Windows.Forms.Button();
            this.lResultAuto = new System.Windows.Forms.Label();
            this.btGetAutoBoost = new System.Windows.Forms.Button();
            this.btSetAutoBoost = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonAutoBoostDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonAutoBoostEnabled = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btResultNormal = new System.Windows.Forms.Button();
            this.lResultNormal = new System.Windows.Forms.Label();
            this.btGetCO2NormalFlow = new System.Windows.Forms.Button();
            this.btSetCO2ConstantFlow = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButtonNormalFlowDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonNormalFlowEnabled = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btResultWorkstation = new System.Windows.Forms.Button();
            this.lResultWorkstation = new System.Windows.Forms.Label();
            this.btGetWorkstationMode = new System.Windows.Forms.Button();
            this.btSetWorkstationMode = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButtonWorkstationModeDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonWorkstationModeEnabled = new System.Windows.Forms.RadioButton();
            this.radioButtonDateTimeAuto = new System.Windows.Forms.RadioButton();
            this.radioButtonDateTimeManual = new System.Windows.Forms.RadioButton();
            this.btSetDateTime = new System.Windows.Forms.Button();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lResultDateTime = new System.Windows.Forms.Label();
            this.btResultDateTime = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OK");
            this.imageList1.Images.SetKeyName(1, "Danger");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(534, 582);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btDeviceNetworkConfiguration);
            this.groupBox2.Location = new System.Drawing.Point(3, 91);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(528, 74);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Device Network";
            // 
            // btDeviceNetworkConfiguration
            // 
            this.btDeviceNetworkConfiguration.Location = new System.Drawing.Point(26, 32);
            this.btDeviceNetworkConfiguration.Name = "btDeviceNetworkConfiguration";
            this.btDeviceNetworkConfiguration.Size = new System.Drawing.Size(75, 23);
            this.btDeviceNetworkConfiguration.TabIndex = 0;
            this.btDeviceNetworkConfiguration.Text = "Properties...";
            this.btDeviceNetworkConfiguration.UseVisualStyleBackColor = true;
            this.btDeviceNetworkConfiguration.Click += new System.EventHandler(this.BtDeviceNetworkConfiguration_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.btResultAuto);
            this.groupBox3.Controls.Add(this.lResultAuto);
            this.groupBox3.Controls.Add(this.btGetAutoBoost);
            this.groupBox3.Controls.Add(this.btSetAutoBoost);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.radioButtonAutoBoostDisabled);
            this.groupBox3.Controls.Add(this.radioButtonAutoBoostEnabled);
            this.groupBox3.Location = new System.Drawing.Point(3, 171);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(528, 135);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "CO2 Auto Boost";
            // 
            // btResultAuto
            // 
            this.btResultAuto.FlatAppearance.BorderSize = 0;
            this.btResultAuto.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultAuto.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResultAuto.ImageIndex = 0;
            this.btResultAuto.ImageList = this.imageList1;
            this.btResultAuto.Location = new System.Drawing.Point(367, 49);
            this.btResultAuto.Name = "btResultAuto";
            this.btResultAuto.Size = new System.Drawing.Size(22, 25);
            this.btResultAuto.TabIndex = 13;
            this.btResultAuto.UseVisualStyleBackColor = true;
            this.btResultAuto.Visible = false;
            // 
            // lResultAuto
            // 
            this.lResultAuto.AutoSize = true;
            this.lResultAuto.ImageIndex = 0;
            this.lResultAuto.Location = new System.Drawing.Point(398, 55);
            this.lResultAuto.Name = "lResultAuto";
            this.lResultAuto.Size = new System.Drawing.Size(0, 13);
            this.lResultAuto.TabIndex = 12;
            // 
            // btGetAutoBoost
            // 
            this.btGetAutoBoost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btGetAutoBoost.Location = new System.Drawing.Point(366, 19);
            this.btGetAutoBoost.Name = "btGetAutoBoost";
            this.btGetAutoBoost.Size = new System.Drawing.Size(75, 23);
            this.btGetAutoBoost.TabIndex = 6;
            this.btGetAutoBoost.Text = "Read";
            this.btGetAutoBoost.UseVisualStyleBackColor = true;
            this.btGetAutoBoost.Click += new System.EventHandler(this.BtGetAutoBoost_Click);
            // 
            // btSetAutoBoost
            // 
            this.btSetAutoBoost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetAutoBoost.Enabled = false;
            this.btSetAutoBoost.Location = new System.Drawing.Point(447, 19);
            this.btSetAutoBoost.Name = "btSetAutoBoost";
            this.btSetAutoBoost.Size = new System.Drawing.Size(75, 23);
            this.btSetAutoBoost.TabIndex = 5;
            this.btSetAutoBoost.Text = "Apply";
            this.btSetAutoBoost.UseVisualStyleBackColor = true;
            this.btSetAutoBoost.Click += new System.EventHandler(this.BtSetAutoBoost_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(23, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(491, 42);
            this.label1.TabIndex = 2;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // radioButtonAutoBoostDisabled
            // 
            this.radioButtonAutoBoostDisabled.AutoSize = true;
            this.radioButtonAutoBoostDisabled.Location = new System.Drawing.Point(26, 53);
            this.radioButtonAutoBoostDisabled.Name = "radioButtonAutoBoostDisabled";
            this.radioButtonAutoBoostDisabled.Size = new System.Drawing.Size(66, 17);
            this.radioButtonAutoBoostDisabled.TabIndex = 1;
            this.radioButtonAutoBoostDisabled.TabStop = true;
            this.radioButtonAutoBoostDisabled.Text = "Disabled";
            this.radioButtonAutoBoostDisabled.UseVisualStyleBackColor = true;
            this.radioButtonAutoBoostDisabled.CheckedChanged += new System.EventHandler(this.RadioButtonAutoBoostDisabled_CheckedChanged);
            // 
            // radioButtonAutoBoostEnabled
            // 
            this.radioButtonAutoBoostEnabled.AutoSize = true;
            this.radioButtonAutoBoostEnabled.Location = new System.Drawing.Point(26, 30);
            this.radioButtonAutoBoostEnabled.Name = "radioButtonAutoBoostEnabled";
            this.radioButtonAutoBoostEnabled.Size = new System.Drawing.Size(107, 17);
            this.radioButtonAutoBoostEnabled.TabIndex = 0;
            this.radioButtonAutoBoostEnabled.TabStop = true;
            this.radioButtonAutoBoostEnabled.Text = "Enabled (Default)";
            this.radioButtonAutoBoostEnabled.UseVisualStyleBackColor = true;
            this.radioButtonAutoBoostEnabled.CheckedChanged += new System.EventHandler(this.RadioButtonAutoBoostEnabled_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.btResultNormal);
            this.groupBox5.Controls.Add(this.lResultNormal);
            this.groupBox5.Controls.Add(this.btGetCO2NormalFlow);
            this.groupBox5.Controls.Add(this.btSetCO2ConstantFlow);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.radioButtonNormalFlowDisabled);
            this.groupBox5.Controls.Add(this.radioButtonNormalFlowEnabled);
            this.groupBox5.Location = new System.Drawing.Point(3, 312);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(528, 124);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "CO2 Normal Flow";
            // 
            // btResultNormal
            // 
            this.btResultNormal.FlatAppearance.BorderSize = 0;
            this.btResultNormal.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultNormal.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultNormal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResultNormal.ImageIndex = 0;
            this.btResultNormal.ImageList = this.imageList1;
            this.btResultNormal.Location = new System.Drawing.Point(367, 49);
            this.btResultNormal.Name = "btResultNormal";
            this.btResultNormal.Size = new System.Drawing.Size(22, 25);
            this.btResultNormal.TabIndex = 15;
            this.btResultNormal.UseVisualStyleBackColor = true;
            this.btResultNormal.Visible = false;
            // 
            // lResultNormal
            // 
            this.lResultNormal.AutoSize = true;
            this.lResultNormal.ImageIndex = 0;
            this.lResultNormal.Location = new System.Drawing.Point(398, 55);
            this.lResultNormal.Name = "lResultNormal";
            this.lResultNormal.Size = new System.Drawing.Size(0, 13);
            this.lResultNormal.TabIndex = 14;
            // 
            // btGetCO2NormalFlow
            // 
            this.btGetCO2NormalFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btGetCO2NormalFlow.Location = new System.Drawing.Point(366, 19);
            this.btGetCO2NormalFlow.Name = "btGetCO2NormalFlow";
            this.btGetCO2NormalFlow.Size = new System.Drawing.Size(75, 23);
            this.btGetCO2NormalFlow.TabIndex = 6;
            this.btGetCO2NormalFlow.Text = "Read";
            this.btGetCO2NormalFlow.UseVisualStyleBackColor = true;
            this.btGetCO2NormalFlow.Click += new System.EventHandler(this.BtGetCO2NormalFlow_Click);
            // 
            // btSetCO2ConstantFlow
            // 
            this.btSetCO2ConstantFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetCO2ConstantFlow.Enabled = false;
            this.btSetCO2ConstantFlow.Location = new System.Drawing.Point(447, 19);
            this.btSetCO2ConstantFlow.Name = "btSetCO2ConstantFlow";
            this.btSetCO2ConstantFlow.Size = new System.Drawing.Size(75, 23);
            this.btSetCO2ConstantFlow.TabIndex = 5;
            this.btSetCO2ConstantFlow.Text = "Apply";
            this.btSetCO2ConstantFlow.UseVisualStyleBackColor = true;
            this.btSetCO2ConstantFlow.Click += new System.EventHandler(this.BtSetCO2ConstantFlow_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(23, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(491, 35);
            this.label3.TabIndex = 2;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // radioButtonNormalFlowDisabled
            // 
            this.radioButtonNormalFlowDisabled.AutoSize = true;
            this.radioButtonNormalFlowDisabled.Location = new System.Drawing.Point(26, 53);
            this.radioButtonNormalFlowDisabled.Name = "radioButtonNormalFlowDisabled";
            this.radioButtonNormalFlowDisabled.Size = new System.Drawing.Size(66, 17);
            this.radioButtonNormalFlowDisabled.TabIndex = 1;
            this.radioButtonNormalFlowDisabled.TabStop = true;
            this.radioButtonNormalFlowDisabled.Text = "Disabled";
            this.radioButtonNormalFlowDisabled.UseVisualStyleBackColor = true;
            this.radioButtonNormalFlowDisabled.CheckedChanged += new System.EventHandler(this.RadioButtonNormalFlowDisabled_CheckedChanged);
            // 
            // radioButtonNormalFlowEnabled
            // 
            this.radioButtonNormalFlowEnabled.AutoSize = true;
            this.radioButtonNormalFlowEnabled.Location = new System.Drawing.Point(26, 30);
            this.radioButtonNormalFlowEnabled.Name = "radioButtonNormalFlowEnabled";
            this.radioButtonNormalFlowEnabled.Size = new System.Drawing.Size(107, 17);
            this.radioButtonNormalFlowEnabled.TabIndex = 0;
            this.radioButtonNormalFlowEnabled.TabStop = true;
            this.radioButtonNormalFlowEnabled.Text = "Enabled (Default)";
            this.radioButtonNormalFlowEnabled.UseVisualStyleBackColor = true;
            this.radioButtonNormalFlowEnabled.CheckedChanged += new System.EventHandler(this.RadioButtonNormalFlowEnabled_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.btResultWorkstation);
            this.groupBox4.Controls.Add(this.lResultWorkstation);
            this.groupBox4.Controls.Add(this.btGetWorkstationMode);
            this.groupBox4.Controls.Add(this.btSetWorkstationMode);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.radioButtonWorkstationModeDisabled);
            this.groupBox4.Controls.Add(this.radioButtonWorkstationModeEnabled);
            this.groupBox4.Location = new System.Drawing.Point(3, 442);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(528, 137);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Workstation Mode";
            // 
            // btResultWorkstation
            // 
            this.btResultWorkstation.FlatAppearance.BorderSize = 0;
            this.btResultWorkstation.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultWorkstation.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultWorkstation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResultWorkstation.ImageIndex = 0;
            this.btResultWorkstation.ImageList = this.imageList1;
            this.btResultWorkstation.Location = new System.Drawing.Point(367, 49);
            this.btResultWorkstation.Name = "btResultWorkstation";
            this.btResultWorkstation.Size = new System.Drawing.Size(22, 25);
            this.btResultWorkstation.TabIndex = 17;
            this.btResultWorkstation.UseVisualStyleBackColor = true;
            this.btResultWorkstation.Visible = false;
            // 
            // lResultWorkstation
            // 
            this.lResultWorkstation.AutoSize = true;
            this.lResultWorkstation.ImageIndex = 0;
            this.lResultWorkstation.Location = new System.Drawing.Point(398, 55);
            this.lResultWorkstation.Name = "lResultWorkstation";
            this.lResultWorkstation.Size = new System.Drawing.Size(0, 13);
            this.lResultWorkstation.TabIndex = 16;
            // 
            // btGetWorkstationMode
            // 
            this.btGetWorkstationMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btGetWorkstationMode.Location = new System.Drawing.Point(366, 19);
            this.btGetWorkstationMode.Name = "btGetWorkstationMode";
            this.btGetWorkstationMode.Size = new System.Drawing.Size(75, 23);
            this.btGetWorkstationMode.TabIndex = 6;
            this.btGetWorkstationMode.Text = "Read";
            this.btGetWorkstationMode.UseVisualStyleBackColor = true;
            this.btGetWorkstationMode.Click += new System.EventHandler(this.BtGetWorkstationMode_Click);
            // 
            // btSetWorkstationMode
            // 
            this.btSetWorkstationMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetWorkstationMode.Enabled = false;
            this.btSetWorkstationMode.Location = new System.Drawing.Point(447, 19);
            this.btSetWorkstationMode.Name = "btSetWorkstationMode";
            this.btSetWorkstationMode.Size = new System.Drawing.Size(75, 23);
            this.btSetWorkstationMode.TabIndex = 5;
            this.btSetWorkstationMode.Text = "Apply";
            this.btSetWorkstationMode.UseVisualStyleBackColor = true;
            this.btSetWorkstationMode.Click += new System.EventHandler(this.BtSetWorkstationMode_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(23, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(491, 48);
            this.label2.TabIndex = 2;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // radioButtonWorkstationModeDisabled
            // 
            this.radioButtonWorkstationModeDisabled.AutoSize = true;
            this.radioButtonWorkstationModeDisabled.Location = new System.Drawing.Point(26, 53);
            this.radioButtonWorkstationModeDisabled.Name = "radioButtonWorkstationModeDisabled";
            this.radioButtonWorkstationModeDisabled.Size = new System.Drawing.Size(109, 17);
            this.radioButtonWorkstationModeDisabled.TabIndex = 1;
            this.radioButtonWorkstationModeDisabled.TabStop = true;
            this.radioButtonWorkstationModeDisabled.Text = "Disabled (Default)";
            this.radioButtonWorkstationModeDisabled.UseVisualStyleBackColor = true;
            this.radioButtonWorkstationModeDisabled.CheckedChanged += new System.EventHandler(this.RadioButtonWorkstationModeDisabled_CheckedChanged);
            // 
            // radioButtonWorkstationModeEnabled
            // 
            this.radioButtonWorkstationModeEnabled.AutoSize = true;
            this.radioButtonWorkstationModeEnabled.Location = new System.Drawing.Point(26, 30);
            this.radioButtonWorkstationModeEnabled.Name = "radioButtonWorkstationModeEnabled";
            this.radioButtonWorkstationModeEnabled.Size = new System.Drawing.Size(64, 17);
            this.radioButtonWorkstationModeEnabled.TabIndex = 0;
            this.radioButtonWorkstationModeEnabled.TabStop = true;
            this.radioButtonWorkstationModeEnabled.Text = "Enabled";
            this.radioButtonWorkstationModeEnabled.UseVisualStyleBackColor = true;
            this.radioButtonWorkstationModeEnabled.CheckedChanged += new System.EventHandler(this.RadioButtonWorkstationModeEnabled_CheckedChanged);
            // 
            // radioButtonDateTimeAuto
            // 
            this.radioButtonDateTimeAuto.AutoSize = true;
            this.radioButtonDateTimeAuto.Checked = true;
            this.radioButtonDateTimeAuto.Location = new System.Drawing.Point(26, 28);
            this.radioButtonDateTimeAuto.Name = "radioButtonDateTimeAuto";
            this.radioButtonDateTimeAuto.Size = new System.Drawing.Size(181, 17);
            this.radioButtonDateTimeAuto.TabIndex = 1;
            this.radioButtonDateTimeAuto.TabStop = true;
            this.radioButtonDateTimeAuto.Text = "Use the computers date and time";
            this.radioButtonDateTimeAuto.UseVisualStyleBackColor = true;
            // 
            // radioButtonDateTimeManual
            // 
            this.radioButtonDateTimeManual.AutoSize = true;
            this.radioButtonDateTimeManual.Location = new System.Drawing.Point(26, 51);
            this.radioButtonDateTimeManual.Name = "radioButtonDateTimeManual";
            this.radioButtonDateTimeManual.Size = new System.Drawing.Size(160, 17);
            this.radioButtonDateTimeManual.TabIndex = 2;
            this.radioButtonDateTimeManual.Text = "Manually pick date and time:";
            this.radioButtonDateTimeManual.UseVisualStyleBackColor = true;
            this.radioButtonDateTimeManual.CheckedChanged += new System.EventHandler(this.RadioButtonDateTimeManual_CheckedChanged);
            // 
            // btSetDateTime
            // 
            this.btSetDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetDateTime.Location = new System.Drawing.Point(447, 17);
            this.btSetDateTime.Name = "btSetDateTime";
            this.btSetDateTime.Size = new System.Drawing.Size(75, 23);
            this.btSetDateTime.TabIndex = 3;
            this.btSetDateTime.Text = "Apply";
            this.btSetDateTime.UseVisualStyleBackColor = true;
            this.btSetDateTime.Click += new System.EventHandler(this.BtSetDateTime_Click);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker.Enabled = false;
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(213, 51);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.ShowUpDown = true;
            this.dateTimePicker.Size = new System.Drawing.Size(143, 20);
            this.dateTimePicker.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lResultDateTime);
            this.groupBox1.Controls.Add(this.btResultDateTime);
            this.groupBox1.Controls.Add(this.dateTimePicker);
            this.groupBox1.Controls.Add(this.btSetDateTime);
            this.groupBox1.Controls.Add(this.radioButtonDateTimeManual);
            this.groupBox1.Controls.Add(this.radioButtonDateTimeAuto);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 82);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device Date and Time";
            // 
            // lResultDateTime
            // 
            this.lResultDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lResultDateTime.ImageIndex = 0;
            this.lResultDateTime.Location = new System.Drawing.Point(213, 22);
            this.lResultDateTime.Name = "lResultDateTime";
            this.lResultDateTime.Size = new System.Drawing.Size(200, 13);
            this.lResultDateTime.TabIndex = 14;
            this.lResultDateTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btResultDateTime
            // 
            this.btResultDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btResultDateTime.FlatAppearance.BorderSize = 0;
            this.btResultDateTime.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultDateTime.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btResultDateTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btResultDateTime.ImageIndex = 0;
            this.btResultDateTime.ImageList = this.imageList1;
            this.btResultDateTime.Location = new System.Drawing.Point(419, 16);
            this.btResultDateTime.Name = "btResultDateTime";
            this.btResultDateTime.Size = new System.Drawing.Size(22, 25);
            this.btResultDateTime.TabIndex = 13;
            this.btResultDateTime.UseVisualStyleBackColor = true;
            this.btResultDateTime.Visible = false;
            // 
            // UcScilaConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UcScilaConfiguration";
            this.Size = new System.Drawing.Size(540, 585);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
