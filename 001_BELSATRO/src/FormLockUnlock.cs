/*
 * A dialog that locks or unlocks the device behind an IDeviceControl, using the lock id typed into
 * the text box. Each button handler runs PreCheck, stores the id on the SiLADevice, sends the
 * command and logs the outcome. Exceptions are turned into an error message, except for certain
 * request errors that count as success. The result appears as an icon (image 0 on success, 1 on
 * error) next to a label. After a success, a one-shot timer clears the result three seconds later;
 * the timer is replaced on each success and disposed with the form.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using SeltaNia;

using Timer = System.Threading.Timer;

namespace BELSATRO {
    partial class FormLockUnlock : Form {
        private readonly IDeviceControl _control;
        private Timer _timer;

        /// <summary>
        /// Both the control and its SiLADevice must be non-null, or construction throws.
        /// </summary>
        public FormLockUnlock(IDeviceControl control) {
            InitializeComponent();

            _control = control ?? throw new ArgumentNullException(nameof(control));
            if(_control.SiLADevice == null) {
                throw new ArgumentException("ISiLADevice is NULL.", nameof(control));
            }
            Text = _control.SiLADevice.DeviceName + " Lock/Unlock";
            // Prefills the box with the device's current lock id, or empty when none is set.
            tbLockId.Text = _control.SiLADevice.LockId ?? "";
        }

        private void BtLock_Click(object sender, EventArgs e) {
            var success = false;
            string errorMessage = null;
            Cursor.Current = Cursors.WaitCursor;
            try {
                // If PreCheck fails, the method returns before the result area is touched; the
                // finally block still restores the cursor.
                if(!_control.PreCheck(false)) {
                    return;
                }
                _control.Log("LockDevice(" + tbLockId.Text + ")");
                _control.SiLADevice.LockId = tbLockId.Text;
                _control.SiLADevice.LockDevice();
                _control.Log("LockDevice() finished successfully.");
                success = true;
            } catch(CommandException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "LockDevice() command: " + ex.Message);
            } catch(SiLARequestException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "LockDevice() request: " + ex.Message);
                _control.LogStatus();
                // A lock conflict whose message reports the device as already locked is treated as
                // success, keeping the typed id as the device's lock id.
                if(ex.ReturnCode == SiLAReturnCode.LOCK_CONFLICT && ex.Message.Contains("Device is already locked")) {
                    _control.SiLADevice.LockId = tbLockId.Text;
                    _control.Log("Device is already locked.");
                    success = true;
                }
            } catch(SiLAResponseException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "LockDevice() response: " + ex.Message);
                _control.LogStatus();
            } catch(Exception ex) {
                // Unexpected exceptions show their full ToString text, including the stack trace,
                // in the result label.
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "LockDevice(): " + ex.ToString());
            } finally {
                Cursor.Current = Cursors.Default;
            }
            if(success) {
                btResult.ImageIndex = 0;
                btResult.Visible = true;
                lResult.Text = "Device locked successfully.";
                // Disposing the earlier timer stops a pending tick from clearing this new result
                // early.
                _timer?.Dispose();
                // A 3000 ms due time with an infinite period makes the timer fire exactly once.
                _timer = new Timer(TimerTick, null, 3000, Timeout.Infinite);
            } else {
                btResult.ImageIndex = 1;
                btResult.Visible = true;
                lResult.Text = errorMessage;
            }
        }

        private void BtUnlock_Click(object sender, EventArgs e) {
            var success = false;
            string errorMessage = null;
            Cursor.Current = Cursors.WaitCursor;
            try {
                if(!_control.PreCheck(false)) {
                    return;
                }
                _control.Log("UnlockDevice(" + tbLockId.Text + ")");
                _control.SiLADevice.LockId = tbLockId.Text;
                _control.SiLADevice.UnlockDevice();
                // After a successful unlock, the stored lock id is cleared.
                _control.SiLADevice.LockId = null;
                _control.Log("UnlockDevice() finished successfully.");
                success = true;
            } catch(CommandException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "UnlockDevice() command: " + ex.Message);
            } catch(SiLARequestException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "UnlockDevice() request: " + ex.Message);
                _control.LogStatus();
                // Unlike the lock handler, no return code is checked here; any request error whose
                // message says the device is not locked counts as success and clears the lock id.
                if(ex.Message.Contains("Device is not locked")) {
                    _control.SiLADevice.LockId = null;
                    success = true;
                }
            } catch(SiLAResponseException ex) {
                errorMessage = ex.Message;
                _control.Log(TraceEventType.Error, 1, "UnlockDevice() response: " + ex.Message);
                _control.LogStatus();
            } catch(Exception ex) {
                errorMessage = ex.ToString();
                _control.Log(TraceEventType.Critical, 1, "UnlockDevice(): " + ex.ToString());
            } finally {
                Cursor.Current = Cursors.Default;
            }
            if(success) {
                btResult.ImageIndex = 0;
                btResult.Visible = true;
                lResult.Text = "Device unlocked successfully.";
                _timer?.Dispose();
                _timer = new Timer(TimerTick, null, 3000, Timeout.Infinite);
            } else {
                btResult.ImageIndex = 1;
                btResult.Visible = true;
                lResult.Text = errorMessage;
            }
        }

        /// <summary>
        /// This runs on a thread-pool thread, so the UI changes must go through Invoke.
        /// </summary>
        private void TimerTick(object state) {
            // The form can close between this check and the Invoke, which is why the call is
            // wrapped in a try.
            if(IsHandleCreated && !IsDisposed) {
                try {
                    Invoke((MethodInvoker)delegate() {
                        btResult.Visible = false;
                        lResult.Text = "";
                    });
                } catch(InvalidOperationException) {
                    // the form was closed meanwhile
                }
            }
        }
    }
}
