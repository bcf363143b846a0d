// Device stand-in (not the real device): the SCILA incubator. Its chamber temperature moves towards the target
// while the temperature control is on; it keeps its door and drawers, CO2 flow, boost and valves, liquid level and
// workstation mode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DeviceStandIn
{
    internal sealed class ScilaDevice : Device
    {
        private const double Ambient = 22;
        private const double DegreesPerSecond = 0.05;
        private readonly object _sync = new object();
        private double _temperature = Ambient;
        private double _targetTemperature = 37;
        private bool _temperatureControl;
        private DateTime _updated = DateTime.UtcNow;
        private double _water = 80;
        private int _position;
        private readonly string[] _drawers = { "Closed", "Closed", "Closed", "Closed" };
        private bool _co2Control = true;
        private bool _intermittentFlow;
        private bool _autoBoost = true;
        private DateTime _boostUntil = DateTime.MinValue;

        public ScilaDevice(Settings settings) : base(settings, "scila", 8)
        {
            Firmware = "BUILD:2203.15002,SCILA_112,HW:2.0";
            Parameters["Position"] = new Param("Int32", "0");
            Parameters["WorkstationMode"] = new Param("Boolean", "false");
        }

        public override string Contract => "SelnovikSCILA";

        public override IEnumerable<Op> DeviceOps => Wsdl.Scila;

        protected override string SerialNumber => "SerialNo Scila:" + SerialNo + ",SerialNo Board:" + (SerialNo + 7000);

        /// <summary>Lets the chamber temperature and the water level follow the time that passed.</summary>
        private void Update()
        {
            DateTime now = DateTime.UtcNow;
            double seconds = (now - _updated).TotalSeconds * Settings.TimeFactor;
            _updated = now;
            double goal = _temperatureControl ? _targetTemperature : Ambient;
            double step = DegreesPerSecond * seconds;
            _temperature = Math.Abs(goal - _temperature) <= step ? goal : _temperature + Math.Sign(goal - _temperature) * step;
            if (_temperatureControl) _water = Math.Max(0, _water - seconds / 600);
        }

        /// <summary>
        /// The live state as DeviceData sends it: temperatures in 1/100 °C, control 0/1, liquid level (Empty 0 .. Full 3), drawers
        /// not closed as bits 0..3, valves open as bits (H2O 1, Gas_Normal 2, Gas_Boost 4), flow (OK 0, NOK 1).
        /// </summary>
        public int[] DeviceData()
        {
            lock (_sync)
            {
                Update();
                string[] valves = ValveStates();
                return new[]
                {
                    (int)Math.Round(_temperature * 100), (int)Math.Round(_targetTemperature * 100), _temperatureControl ? 1 : 0,
                    Array.IndexOf(new[] { "Empty", "Low", "Normal", "Full" }, Level),
                    _drawers.Select((d, i) => d == "Closed" ? 0 : 1 << i).Sum(),
                    valves.Select((v, i) => v == "Opened" ? 1 << i : 0).Sum(),
                    _co2Control ? 0 : 1
                };
            }
        }

        private string Level => _water > 95 ? "Full" : _water > 40 ? "Normal" : _water > 10 ? "Low" : "Empty";

        private string[] ValveStates()
        {
            bool gas = _co2Control && (!_intermittentFlow || DateTime.UtcNow.Second % 10 < 5);
            return new[] { _water < 40 && _temperatureControl ? "Opened" : "Closed", gas ? "Opened" : "Closed", _boostUntil > DateTime.UtcNow ? "Opened" : "Closed" };
        }

        private string BoostState
        {
            get
            {
                if (!_co2Control) return "Deactivated";
                if (_boostUntil > DateTime.UtcNow) return "Enabled";
                return _autoBoost ? "Ready" : "Deactivated";
            }
        }

        private static KeyValuePair<string, Param> P(string name, string type, object value)
        {
            return new KeyValuePair<string, Param>(name, new Param(type, Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        private string Readings(params KeyValuePair<string, Param>[] values)
        {
            return ParameterSet(values);
        }

        protected override Func<Job, string> Command(string op, XElement request, ref TimeSpan duration)
        {
            switch (op)
            {
                case "Delay":
                    TimeSpan delay = Soap.Duration(request, "duration") ?? throw new Refusal(4, "Invalid parameter: duration");
                    duration = delay;
                    return j => { Wait(j, delay); return null; };
                case "BoostCO2":
                    int boost = Soap.Int(request, "boostDuration") ?? throw new Refusal(4, "Invalid parameter: boostDuration");
                    return j =>
                    {
                        lock (_sync)
                        {
                            if (!_co2Control) throw new DeviceError(1002, "CO2ControlOff", "CO2 control is off (maintenance)");
                            _boostUntil = DateTime.UtcNow + Scale(TimeSpan.FromSeconds(boost));
                        }
                        return null;
                    };
                case "OpenDoor":
                case "CloseDoor":
                case "Maintenance":
                    duration = TimeSpan.FromSeconds(3);
                    return j =>
                    {
                        Wait(j, TimeSpan.FromSeconds(3));
                        lock (_sync)
                        {
                            Update();
                            for (int i = 0; i < 4; i++) _drawers[i] = op == "CloseDoor" ? "Closed" : "Opened";
                            if (op == "Maintenance")
                            {
                                _temperatureControl = false;
                                _co2Control = false;
                            }
                            else if (op == "CloseDoor")
                            {
                                _co2Control = true;
                            }
                        }
                        return null;
                    };
                case "PrepareForInput":
                case "PrepareForOutput":
                case "RetrieveByPositionId":
                case "StoreAtPosition":
                    int? position = Soap.Int(request, "position");
                    if (position == null && !op.StartsWith("Prepare", StringComparison.Ordinal)) throw new Refusal(4, "Invalid parameter: position");
                    duration = TimeSpan.FromSeconds(4);
                    return j =>
                    {
                        Wait(j, TimeSpan.FromSeconds(4));
                        lock (_sync)
                        {
                            if (position.HasValue) _position = position.Value;
                            int drawer = (_position & 0xFF) % 4;
                            for (int i = 0; i < 4; i++) _drawers[i] = op.StartsWith("Prepare", StringComparison.Ordinal) && i == drawer ? "PulledOut" : "Closed";
                            Parameters["Position"] = new Param("Int32", _position.ToString(CultureInfo.InvariantCulture));
                        }
                        return null;
                    };
                case "SetAutoBoostCO2":
                    bool auto = Soap.Bool(request, "autoBoostCo2") ?? throw new Refusal(4, "Invalid parameter: autoBoostCo2");
                    return j => { lock (_sync) _autoBoost = auto; return null; };
                case "SetCO2NormalFlow":
                    bool intermittent = Soap.Bool(request, "co2NormalFlow") ?? throw new Refusal(4, "Invalid parameter: co2NormalFlow");
                    return j => { lock (_sync) _intermittentFlow = intermittent; return null; };
                case "SetTemperature":
                    double? target = Soap.Double(request, "targetTemperature");
                    bool? control = Soap.Bool(request, "temperatureControl");
                    if (control == true && target == null) throw new Refusal(4, "Invalid parameter: temperatureControl requires a targetTemperature");
                    if (target < 0 || target > 60) throw new Refusal(4, "Invalid parameter: targetTemperature out of range 0..60");
                    return j =>
                    {
                        lock (_sync)
                        {
                            Update();
                            if (target.HasValue) _targetTemperature = target.Value;
                            _temperatureControl = control ?? false;
                        }
                        return null;
                    };
                case "GetTemperature":
                    return j =>
                    {
                        lock (_sync)
                        {
                            Update();
                            return Readings(P("CurrentTemperature", "Double", Math.Round(_temperature, 2)), P("TargetTemperature", "Double", _targetTemperature),
                                               P("TemperatureControl", "Boolean", _temperatureControl ? "true" : "false"));
                        }
                    };
                case "GetAutoBoostCO2":
                    return j => { lock (_sync) return Readings(P("AutoBoostCO2", "Boolean", _autoBoost ? "true" : "false"), P("BoostState", "String", BoostState)); };
                case "GetCO2FlowStatus":
                    return j => { lock (_sync) return Readings(P("CO2FlowStatus", "String", _co2Control ? "OK" : "NOK")); };
                case "GetDoorStatus":
                    return j =>
                    {
                        lock (_sync)
                        {
                            return Readings(new[] { P("Position", "Int32", _position) }
                                               .Concat(_drawers.Select((d, i) => P("Drawer" + (i + 1), "String", d))).ToArray());
                        }
                    };
                case "GetLiquidLevel":
                    return j =>
                    {
                        lock (_sync)
                        {
                            Update();
                            return Readings(P("LiquidLevel", "String", Level));
                        }
                    };
                case "GetValveStatus":
                    return j =>
                    {
                        lock (_sync)
                        {
                            string[] valves = ValveStates();
                            return Readings(P("H2O", "String", valves[0]), P("Gas_Normal", "String", valves[1]), P("Gas_Boost", "String", valves[2]));
                        }
                    };
            }
            return PropertyCommand(op, request);
        }
    }
}
