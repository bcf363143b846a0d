// Device stand-in (not the real device): the ODTC thermal cycler. It stores the method set it is sent, runs a stored
// method for the duration that the method's ExpectedDuration gives, moves its block and lid temperatures along the
// method's steps, sends DataEvents while it runs and keeps the samples of the last run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using SeltaNia.Odtc.MethodXML;

namespace DeviceStandIn
{
    internal sealed class OdtcDevice : Device
    {
        private readonly object _sync = new object();
        private double _block = 25;
        private double _lid = 25;
        private double _target = 25;
        private bool _doorOpen;
        private string _lastRunName;
        private readonly List<int[]> _lastRun = new List<int[]>();

        public OdtcDevice(Settings settings) : base(settings, "odtc", 4)
        {
            Firmware = "BUILD:2204.28001,ODTC_270,HW:3.1";
            Parameters["MethodsXML"] = new Param("XMLDataType", new MethodSet { Version = "2020", Methods = new List<Method>(), PreMethods = new List<PreMethod>() }.GetXml());
            Parameters["ExecuteMethodDataEvent"] = new Param("Boolean", "false");
            Parameters["MatchLidTemperatures"] = new Param("Boolean", "true");
            Parameters["DynamicPreMethodDuration"] = new Param("Boolean", "true");
            Parameters["CSVSeparatorCharacter"] = new Param("String", ";");
            Configuration["TraceAlways"] = new Param("Boolean", "false");
        }

        public override string Contract => "SelnovikSiLAServiceProvider";

        public override IEnumerable<Op> DeviceOps => Wsdl.Odtc;

        protected override string SerialNumber => "SerialNo ODTC:" + SerialNo + ",SerialNo Board:" + (SerialNo + 5000);

        protected override bool BusyAllowed(string op)
        {
            return op == "StopMethod" || op == "ReadActualTemperature";
        }

        protected override Func<Job, string> Command(string op, XElement request, ref TimeSpan duration)
        {
            switch (op)
            {
                case "ExecuteMethod":
                    return ExecuteMethod(Soap.Text(request, "methodName"), ref duration);
                case "StopMethod":
                    return j => { HaltRunning("ExecuteMethod", "Method stopped by StopMethod"); return null; };
                case "ReadActualTemperature":
                    return j => SensorValues();
                case "GetLastData":
                    return j => LastData();
                case "OpenDoor":
                case "CloseDoor":
                case "PrepareForInput":
                case "PrepareForOutput":
                    if (op.StartsWith("Prepare", StringComparison.Ordinal) && Soap.Int(request, "position") == null) throw new Refusal(4, "Invalid parameter: position");
                    bool open = op != "CloseDoor";
                    duration = TimeSpan.FromSeconds(_doorOpen == open ? 0.5 : 5);
                    TimeSpan move = duration;
                    return j => { Wait(j, move); _doorOpen = open; return null; };
                case "SetParameters":
                    var set = Merge(Parameters, Soap.Text(request, "paramsXML"));
                    foreach (var p in set.Where(p => p.Key == "MethodsXML"))
                    {
                        try
                        {
                            MethodSet.Deserialize(p.Value.Value);
                        }
                        catch (Exception e)
                        {
                            throw new Refusal(4, "Invalid parameter MethodsXML: " + e.Message);
                        }
                    }
                    return j => { SetParameters(set); return null; };
            }
            return PropertyCommand(op, request);
        }

        /// <summary>Merges a received method set into the stored one: deletes first, then adds or replaces by name.</summary>
        protected override void SetParameters(List<KeyValuePair<string, Param>> set)
        {
            foreach (var p in set)
            {
                if (p.Key != "MethodsXML")
                {
                    Parameters[p.Key] = p.Value;
                    continue;
                }
                MethodSet stored = MethodSet.Deserialize(Parameters["MethodsXML"].Value);
                MethodSet received = MethodSet.Deserialize(p.Value.Value);
                if (received.DeleteChoiceObject is bool all && all)
                {
                    stored.Methods.Clear();
                    stored.PreMethods.Clear();
                }
                else if (received.DeleteChoiceObject is DeleteMethods delete && delete.MethodNames != null)
                {
                    stored.Methods.RemoveAll(m => delete.MethodNames.Contains(m.MethodName));
                    stored.PreMethods.RemoveAll(m => delete.MethodNames.Contains(m.MethodName));
                }
                foreach (Method m in received.Methods)
                {
                    stored.Methods.RemoveAll(x => x.MethodName == m.MethodName);
                    stored.Methods.Add(m);
                }
                foreach (PreMethod m in received.PreMethods)
                {
                    stored.PreMethods.RemoveAll(x => x.MethodName == m.MethodName);
                    stored.PreMethods.Add(m);
                }
                stored.DeleteChoiceObject = false;
                stored.DeleteChoice = Choice.DeleteAll;
                Parameters["MethodsXML"] = new Param("XMLDataType", stored.GetXml());
            }
        }

        private Func<Job, string> ExecuteMethod(string name, ref TimeSpan duration)
        {
            if (_doorOpen) throw new Refusal(9, "The door is open");
            MethodSet stored = MethodSet.Deserialize(Parameters["MethodsXML"].Value);
            Method method = stored.Methods.FirstOrDefault(m => m.MethodName == name);
            PreMethod pre = stored.PreMethods.FirstOrDefault(m => m.MethodName == name);
            if (method == null && pre == null) throw new Refusal(4, "Invalid parameter: unknown method " + name);
            List<Tuple<double, double, double, double>> segments;
            try
            {
                duration = method != null ? method.ExpectedDuration : pre.ExpectedDuration;
                segments = method != null ? Segments(method, duration) : new List<Tuple<double, double, double, double>>
                {
                    Tuple.Create(duration.TotalSeconds, _target, pre.TargetBlockTemperature, (double)pre.TargetLidTemp)
                };
            }
            catch (Exception e)
            {
                duration = TimeSpan.Zero;
                string error = e.Message;
                return j => throw new DeviceError(1001, "MethodError", "Method " + name + " cannot run: " + error);
            }
            // the device announces the expected duration and finishes a tenth earlier, so that its ResponseEvent is in time
            TimeSpan total = TimeSpan.FromTicks(duration.Ticks * 9 / 10);
            var scaled = segments.Select(x => Tuple.Create(x.Item1 * 0.9, x.Item2, x.Item3, x.Item4)).ToList();
            return j => Run(j, name, total, scaled);
        }

        /// <summary>The method's ramps and plateaus (seconds, from, to, lid), loops expanded, scaled to the expected duration.</summary>
        private static List<Tuple<double, double, double, double>> Segments(Method method, TimeSpan expected)
        {
            var steps = method.Steps.OrderBy(s => s.Number).ToList();
            var segments = new List<Tuple<double, double, double, double>>();
            var loops = new Dictionary<int, int>();
            double previous = method.StartBlockTemperature;
            for (int i = 0; i < steps.Count && segments.Count < 200000;)
            {
                Step s = steps[i];
                double ramp = Math.Abs(s.BlockTemperature - previous) / s.Slope;
                double hold = s.OverShootTemperature / s.OverShootSlope1 + s.OverShootTime + s.OverShootTemperature / s.OverShootSlope2 + s.PlateauTime;
                segments.Add(Tuple.Create(ramp, previous, s.BlockTemperature, (double)s.LidTemp));
                segments.Add(Tuple.Create(hold, s.BlockTemperature, s.BlockTemperature, (double)s.LidTemp));
                previous = s.BlockTemperature;
                loops.TryGetValue(i, out int done);
                if (s.GoToNumber != 0 && done < s.LoopNumber)
                {
                    loops[i] = done + 1;
                    i = s.GoToNumber - 1;
                    continue;
                }
                loops[i] = 0;
                i++;
            }
            double sum = segments.Sum(x => x.Item1);
            double k = sum > 0 ? expected.TotalSeconds / sum : 1;
            return segments.Select(x => Tuple.Create(x.Item1 * k, x.Item2, x.Item3, x.Item4)).ToList();
        }

        private string Run(Job job, string name, TimeSpan total, List<Tuple<double, double, double, double>> segments)
        {
            bool dataEvents = Parameters["ExecuteMethodDataEvent"].Value == "true";
            lock (_sync)
            {
                _lastRun.Clear();
                _lastRunName = name;
            }
            var pending = new List<int[]>();
            double lastSample = 0;
            TimeSpan lastTick = TimeSpan.Zero;
            Wait(job, total, elapsed =>
            {
                double t = elapsed.TotalSeconds;
                double at = 0;
                double target = _target, lid = _lid;
                foreach (var seg in segments)
                {
                    if (t <= at + seg.Item1 || seg == segments[segments.Count - 1])
                    {
                        double f = seg.Item1 > 0 ? Math.Min(1, (t - at) / seg.Item1) : 1;
                        target = seg.Item2 + (seg.Item3 - seg.Item2) * f;
                        lid = seg.Item4;
                        break;
                    }
                    at += seg.Item1;
                }
                double dt = (elapsed - lastTick).TotalSeconds;
                lastTick = elapsed;
                lock (_sync)
                {
                    _target = target;
                    _block += (target - _block) * Math.Min(1, dt / 3);
                    _lid += (lid - _lid) * Math.Min(1, dt / 10);
                    if (t - lastSample < 1 && t < total.TotalSeconds) return;
                    lastSample = t;
                    var sample = new[] { (int)(t * 1000), (int)(_target * 100), (int)(_block * 100), (int)(_lid * 100) };
                    _lastRun.Add(sample);
                    pending.Add(sample);
                }
                if (dataEvents && (pending.Count == 5 || t >= total.TotalSeconds))
                {
                    SendDataEvent(job, Complex(name, pending.ToList()));
                    pending.Clear();
                }
            });
            lock (_sync)
            {
                string sep = Parameters["CSVSeparatorCharacter"].Value;
                File.WriteAllLines(Path.Combine(Log.Root, "Traces", DateTime.Now.ToString("yyyy-MM-dd_HHmmss", CultureInfo.InvariantCulture) + ".csv"),
                                   _lastRun.Select(v => string.Join(sep, v.Select(x => x.ToString(CultureInfo.InvariantCulture)))));
            }
            return null;
        }

        /// <summary>A ComplexResponse with the series time (ms), target, current and lid (1/100 °C).</summary>
        private static XElement Complex(string name, List<int[]> samples)
        {
            string[] series = { "Time", "TargetTemperature", "CurrentTemperature", "LidTemperature" };
            return new XElement("ComplexResponse",
                                new XElement("experimentStep", new XAttribute("name", name),
                                             series.Select((s, i) => new XElement("dataSeries", new XAttribute("nameId", s),
                                                 new XElement("seriesValueSet", samples.Select(v => new XElement("integerValue", v[i])))))));
        }

        private string SensorValues()
        {
            lock (_sync)
            {
                int block = (int)Math.Round(_block * 100), lid = (int)Math.Round(_lid * 100);
                var values = new XElement("SensorValues", new XAttribute("timestamp", XmlConvert.ToString(Now, XmlDateTimeSerializationMode.Utc)),
                                          new XElement("Mount", block), new XElement("Mount_Monitor", block + 6),
                                          new XElement("Lid", lid), new XElement("Lid_Monitor", lid - 4),
                                          new XElement("Ambient", 2500), new XElement("PCB", 2900 + (block - 2500) / 20),
                                          new XElement("Heatsink", 2600 + Math.Abs(block - _target * 100) / 10),
                                          new XElement("Heatsink_TEC", 2700 + Math.Abs((int)(block - _target * 100)) / 8));
                return ParameterSet(new[] { new KeyValuePair<string, Param>("SensorValues", new Param("String", values.ToString(SaveOptions.DisableFormatting))) });
            }
        }

        private string LastData()
        {
            lock (_sync)
            {
                string sep = Parameters["CSVSeparatorCharacter"].Value;
                var csv = new StringBuilder(string.Join(sep, "Time [ms]", "Target [1/100 C]", "Current [1/100 C]", "Lid [1/100 C]")).Append('\n');
                foreach (int[] s in _lastRun) csv.Append(string.Join(sep, s.Select(v => v.ToString(CultureInfo.InvariantCulture)))).Append('\n');
                return ResponseData(new XElement("ComplexResponse",
                                                 new XElement("experimentStep", new XAttribute("name", _lastRunName ?? ""),
                                                              new XElement("dataSeries", new XAttribute("nameId", _lastRunName ?? ""),
                                                                           new XElement("seriesValueSet", new XElement("stringValue", csv.ToString()))))));
            }
        }
    }
}
