/*
 * Shows an ODTC's method list and lets the user run, stop, import, export and delete methods, read
 * temperatures and drive the door, each through the base panel's Run helper with a name, a device
 * call and an optional result callback. RefreshStates fills both the list and the cached method
 * set from GetParameters. RunMethod looks up the selected name in that cache for its expected
 * duration, drives a progress timer from it and raises a flag that the base reads as
 * IsMethodRunning. Data events from the device update the temperature labels on the UI thread
 * until the panel is disposed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SeltaNia.Odtc;
using SeltaNia.Odtc.MethodXML;

namespace BELSATRO
{
    /// <summary>
    /// The panel of an ODTC: its methods, run and stop one with its progress, temperatures, doors, and the method manager.
    /// </summary>
    internal class UcOdtcControl : DeviceControl
    {
        /// <summary>
        /// The device every call goes to; its DataEvent is subscribed in the constructor and
        /// removed on Disposed.
        /// </summary>
        private readonly Odtc _odtc;
        private readonly ListBox _methods = new ListBox { Location = new Point(10, 20), Size = new Size(220, 110) };
        private readonly ProgressBar _progress = new ProgressBar { Location = new Point(240, 80), Size = new Size(300, 20) };
        private readonly Label _block, _lid, _target, _state;
        /// <summary>
        /// Ticks every 500 ms while a method runs; started in RunMethod and stopped once
        /// ExecuteMethod returns or throws.
        /// </summary>
        private readonly Timer _progressTimer = new Timer { Interval = 500 };
        private readonly GroupBox _manager;
        /// <summary>
        /// Cached from the last GetParameters in RefreshStates; RunMethod reads it for the selected
        /// method's expected duration. Null until the first read succeeds.
        /// </summary>
        private MethodSet _methodSet;
        /// <summary>
        /// Start time and expected duration of the running method; the progress timer divides the
        /// elapsed time by _expected.
        /// </summary>
        private DateTime _started;
        private TimeSpan _expected;
        /// <summary>
        /// Set on the UI thread and cleared in ExecuteMethod's finally, which may run on another
        /// thread, hence volatile.
        /// </summary>
        private volatile bool _running;

        /// <summary>
        /// Read once per panel in the constructor, so changing it later affects only panels created
        /// afterwards.
        /// </summary>
        internal static bool DisableMethodManager { get; set; }

        internal UcOdtcControl(Odtc odtc, TraceSource trace) : base(odtc, trace)
        {
            _odtc = odtc;
            GroupBox methods = AddGroup("Methods", 140);
            methods.Controls.Add(_methods);
            methods.Controls.Add(_progress);
            AddButton(methods, "Run", 240, 20, (s, e) => RunMethod());
            AddButton(methods, "Stop", 320, 20, (s, e) => Run("StopMethod", () => _odtc.StopMethod(), checkDone: false));
            AddButton(methods, "Refresh", 400, 20, (s, e) => RefreshStates());
            _state = AddLabel(methods, "", 240, 56);
            GroupBox temperatures = AddGroup("Temperatures", 60);
            _block = AddLabel(temperatures, "Block: -", 10, 25);
            _lid = AddLabel(temperatures, "Lid: -", 140, 25);
            _target = AddLabel(temperatures, "Target: -", 270, 25);
            // Sensor values arrive in hundredths of a degree: a Mount of 3712 shows as "Block:
            // 37.12 °C".
            AddButton(temperatures, "Read", 460, 20, (s, e) => Run("ReadActualTemperature", () => _odtc.ReadActualTemperature(), r =>
            {
                _block.Text = $"Block: {r.ResponseData.SensorValues.Mount / 100.0:0.00} °C";
                _lid.Text = $"Lid: {r.ResponseData.SensorValues.Lid / 100.0:0.00} °C";
            }, false));
            GroupBox doors = AddGroup("Door", 56);
            AddButton(doors, "Open Door", 10, 20, (s, e) => Run("OpenDoor", () => _odtc.OpenDoor()));
            AddButton(doors, "Close Door", 110, 20, (s, e) => Run("CloseDoor", () => _odtc.CloseDoor()));
            AddButton(doors, "Prepare for Input", 210, 20, (s, e) => Run("PrepareForInput", () => _odtc.PrepareForInput(1)));
            AddButton(doors, "Prepare for Output", 350, 20, (s, e) => Run("PrepareForOutput", () => _odtc.PrepareForOutput(1)));
            _manager = AddGroup("Method Manager", 56);
            AddButton(_manager, "Import...", 10, 20, (s, e) => Import());
            AddButton(_manager, "Export...", 110, 20, (s, e) => Export());
            AddButton(_manager, "Delete Selected", 210, 20, (s, e) => Delete());
            _manager.Enabled = !DisableMethodManager;
            _odtc.DataEvent += Odtc_DataEvent;
            _progressTimer.Tick += (s, e) =>
            {
                // Fraction of the expected duration that has elapsed, capped at 100 %: with 10
                // minutes expected and 2.5 elapsed, done is 0.25 and the bar shows 25. A zero
                // expected duration leaves the bar at 0.
                double done = _expected.TotalMilliseconds > 0 ? (DateTime.Now - _started).TotalMilliseconds / _expected.TotalMilliseconds : 0;
                _progress.Value = (int)Math.Min(100, done * 100);
            };
            // Unsubscribing stops the device from calling into a disposed panel; the timer is
            // disposed along with it.
            Disposed += (s, e) =>
            {
                _odtc.DataEvent -= Odtc_DataEvent;
                _progressTimer.Dispose();
            };
            // Fills the method list once the panel has loaded.
            Load += (s, e) => RefreshStates();
        }

        protected override bool IsMethodRunning => _running;

        private void Odtc_DataEvent(object sender, OdtcDataEventArgs e)
        {
            OdtcDataEventSensorValue[] values = e.GetSensorValues();
            // Skips empty events and events arriving after disposal, when BeginInvoke can no
            // longer reach the control.
            if (values == null || values.Length == 0 || IsDisposed) return;
            BeginInvoke(new Action(() =>
            {
                foreach (OdtcDataEventSensorValue v in values)
                {
                    // The sensor named "Current" is the block and is relabelled, so 37 gives
                    // "Block: 37.00 °C"; "Lid" goes to the lid label and every other name to the
                    // target label, where the last such name in an event wins.
                    string text = $"{v.Name.Replace("Current", "Block")}: {v.Value:0.00} °C";
                    if (v.Name == "Current") _block.Text = text;
                    else if (v.Name == "Lid") _lid.Text = text;
                    else _target.Text = text;
                }
            }));
        }

        /// <summary>
        /// Reads the device's methods.
        /// </summary>
        public override void RefreshStates()
        {
            Run("GetParameters", () => _odtc.GetParameters(), r =>
            {
                // Replaces the cache and the list together, so listed names always come from
                // _methodSet; pre-methods are listed first, then methods. A null method set leaves
                // the list empty.
                _methodSet = r.ResponseData.MethodsXML;
                _methods.Items.Clear();
                if (_methodSet == null) return;
                _methods.Items.AddRange(_methodSet.PreMethods.Select(m => (object)m.MethodName).Concat(_methodSet.Methods.Select(m => m.MethodName)).ToArray());
            }, false);
        }

        private void RunMethod()
        {
            string name = _methods.SelectedItem as string;
            if (name == null || !PreCheck()) return;
            // Methods are searched before pre-methods, so a name present in both resolves to the
            // method.
            IMethod method = (IMethod)_methodSet.Methods.FirstOrDefault(m => m.MethodName == name) ?? _methodSet.PreMethods.First(m => m.MethodName == name);
            _expected = method.ExpectedDuration;
            // The flag and timer are set before Run, so the base sees a method running for the
            // whole call.
            _running = true;
            _started = DateTime.Now;
            _progress.Value = 0;
            _progressTimer.Start();
            _state.Text = name + " runs, expected " + _expected;
            // On success the bar jumps to 100, unless the device reports the method as aborted;
            // then it keeps the last estimated value.
            Run("ExecuteMethod(" + name + ")", () =>
            {
                try
                {
                    // Enables ExecuteMethodDataEvent before the call; the data events that follow
                    // feed Odtc_DataEvent.
                    _odtc.SetParameters(new OdtcParamsXml { ExecuteMethodDataEvent = true });
                    return _odtc.ExecuteMethod(name, 1);
                }
                finally
                {
                    // Runs whether ExecuteMethod returns or throws, so the flag and timer never
                    // stay on; control updates are queued with BeginInvoke so they run on the
                    // panel's thread.
                    _running = false;
                    BeginInvoke(new Action(() =>
                    {
                        _progressTimer.Stop();
                        _state.Text = name + " ended";
                    }));
                }
            }, r => _progress.Value = r.Aborted ? _progress.Value : 100, false);
        }

        private void Import()
        {
            using (var dialog = new OpenFileDialog { Filter = "Method sets (*.xml)|*.xml|All files|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                var paramsXml = new OdtcParamsXml();
                // Parses the chosen file into a parameter set and sends it to the device, then
                // rereads the list so the imported methods appear.
                paramsXml.ImportMethodSetXml(dialog.FileName);
                Run("SetParameters(" + Path.GetFileName(dialog.FileName) + ")", () => _odtc.SetParameters(paramsXml), r => RefreshStates());
            }
        }

        private void Export()
        {
            // The last export folder, offered only if it still exists; it is updated after each
            // successful export.
            string folder = Properties.Settings.Default.PathExportMethodSet;
            using (var dialog = new SaveFileDialog { Filter = "Method sets (*.xml)|*.xml", FileName = Device.DeviceName + "_MethodSet.xml", InitialDirectory = Directory.Exists(folder) ? folder : "" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // Reads the method set fresh from the device rather than using the cache, so the
                // file matches the device at export time.
                Run("GetParameters", () => _odtc.GetParameters(), r =>
                {
                    File.WriteAllText(dialog.FileName, r.ResponseData.MethodsXML.GetXml(System.Xml.Formatting.Indented));
                    Properties.Settings.Default.PathExportMethodSet = Path.GetDirectoryName(dialog.FileName);
                    Properties.Settings.Default.Save();
                    Log("Method set exported to " + dialog.FileName);
                });
            }
        }

        private void Delete()
        {
            string name = _methods.SelectedItem as string;
            if (name == null) return;
            // Asks the device to delete only the selected method, by name, then rereads the list.
            var delete = new MethodSet { DeleteChoice = Choice.DeleteIndividual, DeleteChoiceObject = new DeleteMethods { MethodNames = new System.Collections.Generic.List<string> { name } } };
            Run("SetParameters(DeleteMethods " + name + ")", () => _odtc.SetParameters(new OdtcParamsXml { MethodsXML = delete }), r => RefreshStates());
        }
    }
}
