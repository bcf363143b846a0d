/*
 * Base class for device panels in a tab: it holds the device and a trace source, logs through that
 * source, refuses commands while a method or batch runs, and runs device commands on a worker task
 * with the outcome logged. Subclasses build their UI with AddGroup, AddButton and AddLabel, and
 * AddGroup stacks group boxes downward from a shared running offset. Run calls PreCheck first,
 * then runs the command off the UI thread, and resumes on the captured UI context to log success
 * or failure and pass the result on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.API;

namespace BELSATRO
{
    /// <summary>
    /// Base of the device panels: logging to the tab's log pane, the checks before a command, commands run in the
    /// background with their result logged.
    /// </summary>
    internal class DeviceControl : UserControl, IDeviceControl
    {
        private readonly TraceSource _trace;
        /// <summary>
        /// Vertical position of the next group box; AddGroup advances it by each group's height
        /// plus 6 px.
        /// </summary>
        private int _top = 8;

        protected DeviceControl(SiLADevice device, TraceSource trace)
        {
            Device = device;
            _trace = trace;
            AutoScroll = true;
        }

        protected SiLADevice Device { get; }

        public ISiLADevice SiLADevice => Device;

        /// <summary>
        /// The advanced panel of the tab, while it is shown.
        /// </summary>
        internal UcAdvancedControl Advanced { get; set; }

        /// <summary>
        /// Subclasses override this to report a running method; the base reports none.
        /// </summary>
        protected virtual bool IsMethodRunning => false;

        /// <summary>
        /// Batch state comes from the advanced panel only while one is attached; a null Advanced
        /// counts as no batch.
        /// </summary>
        public bool IsBatchActive => IsMethodRunning || Advanced?.IsBatchRunning == true;

        public bool PreCheck(bool checkDone = true)
        {
            // A missing device or a disposed panel is refused without a message; only the busy
            // case tells the user.
            if (Device == null || IsDisposed) return false;
            if (checkDone && IsBatchActive)
            {
                FormMessageBox.Show(this, "A method or a batch is running on " + Device.DeviceName + ".", Device.DeviceName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public void Log(string message)
        {
            Log(TraceEventType.Information, 0, message);
        }

        public void Log(TraceEventType type, int id, string message)
        {
            _trace.TraceEvent(type, id, message);
            // Flushing after each event pushes it to every listener at once.
            _trace.Flush();
        }

        public void LogStatus()
        {
            try
            {
                Device.GetStatus(out Status status);
                Log($"Status: {status.State}, locked {status.Locked}, {status.SubStates}");
            }
            catch (Exception e) when (e is CommandException || e is SiLARequestException)
            {
                // Only command and request errors are logged, as warnings; any other exception
                // propagates to the caller.
                Log(TraceEventType.Warning, 2, "GetStatus: " + e.Message);
            }
        }

        public virtual void RefreshStates()
        {
        }

        /// <summary>
        /// Runs a device command in the background, logs it and hands its result to done on the UI thread.
        /// </summary>
        protected void Run<T>(string name, Func<T> command, Action<T> done = null, bool checkDone = true)
        {
            // PreCheck runs on the calling thread, so its message box appears before any work
            // starts, and a refused command is not logged.
            if (!PreCheck(checkDone)) return;
            Log(name + "()");
            // FromCurrentSynchronizationContext captures the calling thread's context, so Run must
            // be called from the UI thread for the continuation to touch controls.
            Task.Run(command).ContinueWith(t =>
            {
                // If the panel was disposed while the command ran, nothing is logged and done is
                // not called.
                if (IsDisposed) return;
                if (t.IsFaulted)
                {
                    Exception e = t.Exception.GetBaseException();
                    // GetBaseException unwraps the task's AggregateException to its root cause;
                    // known device errors are logged as Error and anything else as Critical.
                    Log(e is CommandException || e is SiLARequestException || e is SiLAResponseException ? TraceEventType.Error : TraceEventType.Critical, 1, name + "(): " + e.Message);
                    return;
                }
                Log(name + "() finished successfully.");
                // done runs only after success and receives the command's return value.
                done?.Invoke(t.Result);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected GroupBox AddGroup(string text, int height)
        {
            // Groups are 560 px wide at x 8; e.g. groups of height 100 and 80 land at y 8 and 114,
            // which leaves the offset at 200.
            var group = new GroupBox { Text = text, Location = new Point(8, _top), Size = new Size(560, height) };
            Controls.Add(group);
            _top += height + 6;
            return group;
        }

        protected static Button AddButton(Control parent, string text, int x, int y, EventHandler click)
        {
            var button = new Button { Text = text, Location = new Point(x, y), AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        protected static Label AddLabel(Control parent, string text, int x, int y)
        {
            var label = new Label { Text = text, Location = new Point(x, y), AutoSize = true };
            parent.Controls.Add(label);
            return label;
        }
    }
}
