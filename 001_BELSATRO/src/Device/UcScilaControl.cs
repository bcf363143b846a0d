/*
 * Controls a SCILA's temperature and plots its current and target temperature over a moving time
 * window, next to door, CO2, liquid level and valve readouts. A Windows Forms timer, started on
 * Load, calls Poll, which reads the temperature on a worker task and hands the answer back to Show
 * on the UI thread. Show also handles the manual reads after Start and Stop Control. It appends a
 * sample, trims samples older than the configured span and repaints the chart panel, whose Paint
 * handler scales every kept sample to the panel's size. Device actions go through the base Run
 * helper and refresh the matching readouts afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeltaNia.Scila;

namespace BELSATRO
{
    /// <summary>
    /// The panel of a SCILA: temperature control with a live chart, doors, CO2, liquid level and valves.
    /// </summary>
    internal class UcScilaControl : DeviceControl
    {
        private readonly Scila _scila;
        /// <summary>
        /// Allows 0 to 60 °C in 0.1 steps; the stored default must lie in that range, since
        /// NumericUpDown rejects a Value outside Minimum and Maximum.
        /// </summary>
        private readonly NumericUpDown _target = new NumericUpDown { Location = new Point(110, 20), DecimalPlaces = 1, Increment = 0.1M, Minimum = 0, Maximum = 60 };
        private readonly Label _temperature;
        private readonly Label _doors, _co2, _liquid, _valves;
        private readonly Panel _chart = new Panel { Location = new Point(10, 52), Size = new Size(540, 150), BackColor = Color.White };
        /// <summary>
        /// Time, current temperature and target temperature for each sample, oldest first; touched
        /// only on the UI thread.
        /// </summary>
        private readonly List<Tuple<DateTime, double, double>> _samples = new List<Tuple<DateTime, double, double>>();
        private readonly Timer _poll = new Timer();
        /// <summary>
        /// True while a poll request is outstanding, so a slow device never gets overlapping
        /// requests.
        /// </summary>
        private bool _polling;

        internal UcScilaControl(Scila scila, TraceSource trace) : base(scila, trace)
        {
            _scila = scila;
            Properties.Preferences settings = Properties.Preferences.Default;
            GroupBox temperature = AddGroup("Temperature", 210);
            AddLabel(temperature, "Target [°C]:", 10, 23);
            _target.Value = settings.General_SCILA_DefaultTemperature;
            temperature.Controls.Add(_target);
            // Start Control passes the target with true, Stop Control passes null and false; both
            // reread the temperature afterwards.
            AddButton(temperature, "Start Control", 240, 18, (s, e) => Run("StartTemperatureControl", () => _scila.SetTemperature((double)_target.Value, true), r => ReadTemperature()));
            AddButton(temperature, "Stop Control", 340, 18, (s, e) => Run("StopTemperatureControl", () => _scila.SetTemperature(null, false), r => ReadTemperature()));
            _temperature = AddLabel(temperature, "", 440, 23);
            temperature.Controls.Add(_chart);
            _chart.Paint += Chart_Paint;
            GroupBox doors = AddGroup("Doors and Drawers", 56);
            AddButton(doors, "Open Door", 10, 20, (s, e) => Run("OpenDoor", () => _scila.OpenDoor(), r => RefreshStates()));
            AddButton(doors, "Close Door", 100, 20, (s, e) => Run("CloseDoor", () => _scila.CloseDoor(), r => RefreshStates()));
            _doors = AddLabel(doors, "", 200, 25);
            GroupBox co2 = AddGroup("CO2, Liquid and Valves", 80);
            AddButton(co2, "Boost CO2", 10, 20, (s, e) => Run("BoostCO2", () => _scila.BoostCo2(60), r => RefreshStates()));
            AddButton(co2, "Refresh", 100, 20, (s, e) => RefreshStates());
            _co2 = AddLabel(co2, "", 200, 25);
            _liquid = AddLabel(co2, "", 10, 55);
            _valves = AddLabel(co2, "", 200, 55);
            // Interval in milliseconds taken from the preferences; a Windows Forms timer needs it
            // to be at least 1.
            _poll.Interval = (int)settings.LiveChart_RefreshDuration;
            _poll.Tick += (s, e) => Poll();
            Load += (s, e) =>
            {
                _poll.Start();
                RefreshStates();
            };
            // Disposing the timer ends polling together with the panel.
            Disposed += (s, e) => _poll.Dispose();
        }

        /// <summary>
        /// Reads the device's temperature for the chart, skipped while a batch runs.
        /// </summary>
        private void Poll()
        {
            if (_polling || IsBatchActive) return;
            _polling = true;
            // The device call runs on a worker task. The continuation uses the context captured
            // here, which is the UI thread because Poll runs from the timer tick, so Show may
            // touch controls. The flag is cleared either way and failed reads are dropped.
            Task.Run(() => _scila.GetTemperature()).ContinueWith(t =>
            {
                _polling = false;
                if (t.IsFaulted || IsDisposed) return;
                Show(t.Result.ResponseData);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ReadTemperature()
        {
            // A manual read after Start or Stop Control; it adds a chart sample just as a poll
            // does.
            Run("GetTemperature", () => _scila.GetTemperature(), r => Show(r.ResponseData), false);
        }

        private void Show(ResponseDataGetTemperature t)
        {
            _temperature.Text = $"{t.CurrentTemperature:0.0} °C {(t.TemperatureControl ? "(control on)" : "(control off)")}";
            DateTime now = DateTime.Now;
            _samples.Add(Tuple.Create(now, t.CurrentTemperature, t.TargetTemperature));
            TimeSpan span = TimeSpan.FromSeconds((double)Properties.Preferences.Default.LiveChart_MaxTimeSpan);
            // Keeps only samples within LiveChart_MaxTimeSpan seconds of now: with 300, a sample
            // taken 301 s ago is removed.
            _samples.RemoveAll(s => now - s.Item1 > span);
            _chart.Invalidate();
        }

        private void Chart_Paint(object sender, PaintEventArgs e)
        {
            if (_samples.Count == 0) return;
            TimeSpan span = TimeSpan.FromSeconds((double)Properties.Preferences.Default.LiveChart_MaxTimeSpan);
            // The window ends at the newest sample and spans the configured time, so the trace
            // scrolls left as samples arrive.
            DateTime end = _samples[_samples.Count - 1].Item1, start = end - span;
            // The vertical range is padded to whole degrees: samples between 36.4 and 37.2 give
            // low 35 and high 38. It covers both series, so target and current share one scale.
            double low = Math.Floor(_samples.Min(s => Math.Min(s.Item2, s.Item3))) - 1, high = Math.Ceiling(_samples.Max(s => Math.Max(s.Item2, s.Item3))) + 1;
            // Maps the window linearly onto 0..Width-1, and high..low onto 0..Height-1, so higher
            // temperatures are drawn nearer the top.
            Func<DateTime, float> x = t => (float)((t - start).TotalSeconds / span.TotalSeconds * (_chart.Width - 1));
            Func<double, float> y = v => (float)((high - v) / (high - low) * (_chart.Height - 1));
            if (Properties.Preferences.Default.LiveChart_MinuteMarkers)
            {
                // The first marker falls at the next full minute after start: a start at 12:00:45
                // gives 12:01:00, and a start at exactly :00 seconds moves a whole minute on.
                // Fractions of a second in start are kept.
                for (DateTime m = start.AddSeconds(60 - start.Second); m < end; m = m.AddMinutes(1))
                {
                    e.Graphics.DrawLine(Pens.LightGray, x(m), 0, x(m), _chart.Height);
                }
            }
            // DrawLines needs at least two points, so a single sample draws only the labels; the
            // target is green and the current temperature red.
            if (_samples.Count > 1)
            {
                e.Graphics.DrawLines(Pens.Green, _samples.Select(s => new PointF(x(s.Item1), y(s.Item3))).ToArray());
                e.Graphics.DrawLines(Pens.Red, _samples.Select(s => new PointF(x(s.Item1), y(s.Item2))).ToArray());
            }
            // Labels the padded top and bottom of the scale.
            e.Graphics.DrawString($"{high:0} °C", Font, Brushes.Gray, 2, 2);
            e.Graphics.DrawString($"{low:0} °C", Font, Brushes.Gray, 2, _chart.Height - 16);
        }

        /// <summary>
        /// Reads doors, CO2, liquid level and valves.
        /// </summary>
        public override void RefreshStates()
        {
            // Four independent reads, each updating only its own label.
            Run("GetDoorStatus", () => _scila.GetDoorStatus(), r =>
                _doors.Text = $"Position {r.ResponseData.Position}: {r.ResponseData.Door1State}, {r.ResponseData.Door2State}, {r.ResponseData.Door3State}, {r.ResponseData.Door4State}", false);
            Run("GetCO2FlowStatus", () => _scila.GetCo2FlowStatus(), r => _co2.Text = "CO2 flow: " + r.ResponseData.FlowStatus, false);
            Run("GetLiquidLevel", () => _scila.GetLiquidLevel(), r => _liquid.Text = "Liquid level: " + r.ResponseData.LiquidLevel, false);
            Run("GetValveStatus", () => _scila.GetValveStatus(), r =>
                _valves.Text = $"Valves: H2O {r.ResponseData.H2O}, normal {r.ResponseData.Gas_Normal}, boost {r.ResponseData.Gas_Boost}", false);
        }
    }
}
