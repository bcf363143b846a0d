// Device stand-in (not the real device): the SiLA state machine that an ODTC and a SCILA share: identification,
// status, lock, Reset/Initialize/Abort/Pause/DoContinue, parameters and configuration, asynchronous commands whose
// ResponseEvent goes to the event receiver of the PMS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace DeviceStandIn
{
    /// <summary>A synchronous refusal: the command is answered with this return code.</summary>
    internal sealed class Refusal : Exception
    {
        public Refusal(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }

    /// <summary>A device error while a command runs: ResponseEvent with this code and a StatusEvent.</summary>
    internal sealed class DeviceError : Exception
    {
        public DeviceError(int code, string name, string message) : base(message)
        {
            Code = code;
            ErrorName = name;
        }

        public int Code { get; }
        public string ErrorName { get; }
    }

    /// <summary>A running asynchronous command.</summary>
    internal sealed class Job
    {
        public int RequestId;
        public string Op;
        public string FromState;
        public volatile bool Paused;
        public string HaltReason;
        public readonly CancellationTokenSource Cancel = new CancellationTokenSource();
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
    }

    internal abstract class Device
    {
        private static readonly string[] NotBusyBlocked = { "Abort", "Pause", "Reset", "DoContinue", "LockDevice", "UnlockDevice" };
        private readonly object _sync = new object();
        private readonly EventSender _events = new EventSender();
        private string _state = "Startup";
        private string _deviceId;
        private string _pmsId;
        private string _eventReceiver;
        private string _lockId;
        private DateTime? _lockExpiry;
        private Job _running;
        private TimeSpan _clockOffset;

        protected Device(Settings settings, string kind, int deviceClass)
        {
            Settings = settings;
            Kind = kind;
            DeviceClass = deviceClass;
            byte[] ip = settings.Ip.GetAddressBytes();
            Mac = new byte[] { 0x00, 0x1B, 0xC5, kind == "odtc" ? (byte)0x0D : (byte)0x5C, ip[2], ip[3] };
            Name = kind.ToUpperInvariant() + "_" + string.Concat(Mac.Skip(3).Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
            SerialNo = 1000 + ip[3];
            Configuration["SysDateTime"] = new Param("DateTime", null);
            Configuration["NetworkConfig"] = new Param(kind == "odtc" ? "XMLDataType" : "String",
                "<Network><DHCP>false</DHCP><IPAddress>" + settings.Ip + "</IPAddress><SubnetMask>" + settings.Mask +
                "</SubnetMask><Gateway>" + settings.Gateway + "</Gateway><DNS1>" + settings.Gateway + "</DNS1><DNS2>0.0.0.0</DNS2></Network>");
            Configuration["LogLevel"] = new Param(kind == "odtc" ? "XMLDataType" : "String", "INFO");
            Configuration["UseDeviceClassDateTime"] = new Param("Boolean", "false");
            Configuration["SoapCompression"] = new Param("Boolean", "false");
        }

        public Settings Settings { get; }
        public string Kind { get; }
        public int DeviceClass { get; }
        public byte[] Mac { get; }
        public string Name { get; }
        public int SerialNo { get; set; }
        public abstract string Contract { get; }
        public string Firmware { get; set; }
        public abstract IEnumerable<Op> DeviceOps { get; }
        public string Build => Firmware.Substring(6, 10);
        public string WsdlUrl => "http://" + Settings.Ip + ":8080/" + Kind + ".wsdl";
        public string State { get { lock (_sync) return _state; } }

        protected readonly Dictionary<string, Param> Parameters = new Dictionary<string, Param>();
        protected readonly Dictionary<string, Param> Configuration = new Dictionary<string, Param>();

        /// <summary>The device's clock.</summary>
        public DateTime Now
        {
            get { return DateTime.UtcNow + _clockOffset; }
            set { _clockOffset = value.ToUniversalTime() - DateTime.UtcNow; }
        }

        public XElement Handle(string op, XElement request)
        {
            XNamespace ns = Wsdl.SiLANs;
            int requestId = Soap.Int(request, "requestId") ?? 0;
            string lockId = Soap.Text(request, "lockId");
            Log.Sila(op + ";" + requestId + ";request");
            try
            {
                if (op == "GetStatus") return GetStatus(op);
                if (!Wsdl.Operations(Kind).Any(o => o.Name == op)) throw new Refusal(4, "Unknown command " + op);
                lock (_sync)
                {
                    if (_lockId != null && _lockExpiry < DateTime.UtcNow) _lockId = null;
                    if (_lockId != null && lockId != _lockId)
                    {
                        throw new Refusal(5, op == "LockDevice" ? "Device is already locked" : "Device is locked: lockId missing or wrong");
                    }
                }
                if (op == "GetDeviceIdentification") return GetDeviceIdentification(op);
                return Accept(op, requestId, request);
            }
            catch (Refusal r)
            {
                Log.Write(op + " refused: " + r.Code + " " + r.Message);
                Log.Sila(op + ";" + requestId + ";" + r.Code + ";" + r.Message);
                return Answer(op, r.Code, r.Message, TimeSpan.Zero);
            }
            catch (FormatException f)
            {
                return Answer(op, 4, "Invalid parameter: " + f.Message, TimeSpan.Zero);
            }
        }

        private XElement Answer(string op, int code, string message, TimeSpan duration, params object[] outputs)
        {
            XNamespace ns = Wsdl.SiLANs;
            return new XElement(ns + (op + "Response"), Soap.ReturnValue(ns, op + "Result", code, message, duration, DeviceClassValue()), outputs);
        }

        private long DeviceClassValue()
        {
            if (Configuration["UseDeviceClassDateTime"].Value == "true")
            {
                return (long)(Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            }
            return DeviceClass;
        }

        private XElement GetStatus(string op)
        {
            XNamespace ns = Wsdl.SiLANs;
            lock (_sync)
            {
                if (_lockId != null && _lockExpiry < DateTime.UtcNow) _lockId = null;
                return Answer(op, 1, "Success", TimeSpan.Zero,
                              new XElement(ns + "deviceId", _deviceId ?? ""),
                              new XElement(ns + "state", _state),
                              new XElement(ns + "subStates", _running?.Op ?? ""),
                              new XElement(ns + "locked", _lockId != null),
                              new XElement(ns + "PMSId", _pmsId ?? ""),
                              new XElement(ns + "currentTime", XmlConvert.ToString(Now, XmlDateTimeSerializationMode.Utc)));
            }
        }

        private XElement GetDeviceIdentification(string op)
        {
            XNamespace ns = Wsdl.SiLANs;
            return Answer(op, 1, "Success", TimeSpan.Zero,
                          new XElement(ns + "deviceDescription",
                                       new XElement(ns + "SiLAInterfaceVersion", "1.3"),
                                       new XElement(ns + "SiLADeviceClass", DeviceClass),
                                       new XElement(ns + "SiLADeviceClassVersion", "1.0"),
                                       new XElement(ns + "DeviceName", Name),
                                       new XElement(ns + "Wsdl", WsdlUrl),
                                       new XElement(ns + "DeviceManufacturer", "SELNOVIK GmbH"),
                                       new XElement(ns + "DeviceSerialNumber", SerialNumber),
                                       new XElement(ns + "DeviceFirmwareVersion", Firmware)));
        }

        protected abstract string SerialNumber { get; }

        private XElement Accept(string op, int requestId, XElement request)
        {
            Func<Job, string> body;
            TimeSpan duration = TimeSpan.FromSeconds(0.2);
            Job halted = null;
            lock (_sync)
            {
                bool commandState = _state == "Standby" || _state == "Idle";
                switch (op)
                {
                    case "Reset":
                        _deviceId = Soap.Text(request, "deviceId");
                        _eventReceiver = Soap.Text(request, "eventReceiverURI");
                        _pmsId = Soap.Text(request, "PMSId");
                        halted = Halt("halted by Reset");
                        body = j => { _state = "Standby"; return null; };
                        duration = TimeSpan.FromSeconds(1);
                        break;
                    case "Abort":
                        if (_state == "Startup") throw new Refusal(9, "Abort is not allowed in state Startup");
                        halted = Halt("halted by Abort");
                        body = j => null;
                        break;
                    case "Pause":
                        if (_state != "Busy" || _running == null) throw new Refusal(9, "Nothing to pause in state " + _state);
                        _running.Paused = true;
                        _state = "Paused";
                        body = j => null;
                        break;
                    case "DoContinue":
                        if (_state != "Paused") throw new Refusal(9, "DoContinue is not allowed in state " + _state);
                        _running.Paused = false;
                        _state = "Busy";
                        body = j => null;
                        break;
                    case "LockDevice":
                        if (_lockId != null) throw new Refusal(5, "Device is already locked");
                        TimeSpan? timeout = Soap.Duration(request, "lockTimeout");
                        _lockId = Soap.Text(request, "lockId") ?? Guid.NewGuid().ToString();
                        _lockExpiry = timeout.HasValue && timeout.Value > TimeSpan.Zero ? DateTime.UtcNow + timeout.Value : (DateTime?)null;
                        _eventReceiver = Soap.Text(request, "eventReceiverURI") ?? _eventReceiver;
                        _pmsId = Soap.Text(request, "PMSId") ?? _pmsId;
                        body = j => null;
                        break;
                    case "UnlockDevice":
                        if (_lockId == null) throw new Refusal(9, "Device is not locked");
                        _lockId = null;
                        body = j => null;
                        break;
                    default:
                        if (_state == "Busy" || _state == "Paused")
                        {
                            if (!BusyAllowed(op) && !Reading(op)) throw new Refusal(9, op + " is not allowed in state " + _state);
                        }
                        else if (!commandState)
                        {
                            throw new Refusal(9, op + " is not allowed in state " + _state);
                        }
                        body = Command(op, request, ref duration);
                        if (body == null) throw new Refusal(4, "Unknown command " + op);
                        break;
                }
                bool busy = Array.IndexOf(NotBusyBlocked, op) < 0 && !Reading(op) && _running == null;
                var job = new Job { RequestId = requestId, Op = op, FromState = _state };
                if (busy)
                {
                    _running = job;
                    _state = "Busy";
                }
                Log.Write(op + " accepted (requestId " + requestId + ", " + duration + ")");
                Task.Run(() => Run(job, body, halted, busy));
                return Answer(op, 2, "Asynchronous command accepted", Scale(duration));
            }
        }

        /// <summary>After a restart the device is in Startup again: no PMS, no lock, no running command.</summary>
        public void Restart()
        {
            lock (_sync)
            {
                Halt("halted by restart");
                _running = null;
                _state = "Startup";
                _lockId = null;
                _deviceId = _pmsId = _eventReceiver = null;
            }
        }

        /// <summary>A low-level command of the maintenance channel: its answer bytes and return code.</summary>
        public virtual byte[] LowLevel(ushort id, byte[] input, out int returnCode)
        {
            returnCode = 1;
            return input;
        }

        /// <summary>Readings neither make the device busy nor wait for it.</summary>
        private static bool Reading(string op)
        {
            return op.StartsWith("Get", StringComparison.Ordinal) || op == "ReadActualTemperature";
        }

        /// <summary>Device commands that may run while another command runs.</summary>
        protected virtual bool BusyAllowed(string op)
        {
            return false;
        }

        /// <summary>
        /// The body of a device command, or null if the device has no such command; sets its expected duration.
        /// </summary>
        protected abstract Func<Job, string> Command(string op, XElement request, ref TimeSpan duration);

        private Job Halt(string reason)
        {
            Job running = _running;
            if (running != null)
            {
                running.HaltReason = reason;
                running.Cancel.Cancel();
            }
            return running;
        }

        /// <summary>Halts the running command if it is the given one, e.g. a method stopped by StopMethod.</summary>
        protected void HaltRunning(string op, string reason)
        {
            Job running;
            lock (_sync)
            {
                running = _running?.Op == op ? _running : null;
                if (running != null) Halt(reason);
            }
            running?.Done.Wait(5000);
        }

        private void Run(Job job, Func<Job, string> body, Job halted, bool busy)
        {
            int code = 3;
            string message = "Finished";
            string data = null;
            try
            {
                halted?.Done.Wait(10000);
                data = body(job);
            }
            catch (OperationCanceledException)
            {
                code = 6;
                message = job.HaltReason ?? "Halted";
            }
            catch (DeviceError e)
            {
                code = e.Code;
                message = e.Message;
                SendStatusEvent(e);
            }
            catch (Exception e)
            {
                code = 1000;
                message = e.Message;
            }
            lock (_sync)
            {
                if (busy && _running == job)
                {
                    _running = null;
                    _state = job.FromState;
                }
                if (job.Op == "Initialize" && code == 3) _state = "Idle";
            }
            XNamespace ns = Wsdl.SiLANs;
            _events.Send(_eventReceiver, "ResponseEvent",
                         new XElement(ns + "ResponseEvent",
                                      new XElement(ns + "requestId", job.RequestId),
                                      Soap.ReturnValue(ns, "returnValue", code, message, TimeSpan.Zero, DeviceClassValue()),
                                      new XElement(ns + "responseData", data ?? "")));
            Log.Write(job.Op + " finished: " + code + " " + message);
            Log.Sila(job.Op + ";" + job.RequestId + ";" + code + ";" + message);
            job.Done.Set();
        }

        private void SendStatusEvent(DeviceError e)
        {
            XNamespace ns = Wsdl.SiLANs;
            var description = new XElement("EventDescription",
                                           new XElement("Extension", "Error"),
                                           new XElement("Extension", e.Code.ToString(CultureInfo.InvariantCulture)),
                                           new XElement("Extension", "0x" + e.Code.ToString("X4", CultureInfo.InvariantCulture)),
                                           new XElement("Extension", e.ErrorName),
                                           new XElement("Extension", e.Message));
            _events.Send(_eventReceiver, "StatusEvent",
                         new XElement(ns + "StatusEvent",
                                      new XElement(ns + "deviceId", _deviceId ?? ""),
                                      Soap.ReturnValue(ns, "returnValue", e.Code, e.Message, TimeSpan.Zero, DeviceClassValue()),
                                      new XElement(ns + "eventDescription", description.ToString(SaveOptions.DisableFormatting))));
        }

        /// <summary>Sends a DataEvent for the running command.</summary>
        protected void SendDataEvent(Job job, XElement complexResponse)
        {
            XNamespace ns = Wsdl.SiLANs;
            _events.Send(_eventReceiver, "DataEvent",
                         new XElement(ns + "DataEvent",
                                      new XElement(ns + "requestId", job.RequestId),
                                      new XElement(ns + "dataValue", ResponseData(complexResponse))));
        }

        /// <summary>The duration the device announces: the simulated time divided by the time factor.</summary>
        protected TimeSpan Scale(TimeSpan simulated)
        {
            return TimeSpan.FromTicks((long)(simulated.Ticks / Settings.TimeFactor));
        }

        /// <summary>Lets simulated time pass for the running command; honours Pause and halts.</summary>
        protected void Wait(Job job, TimeSpan simulated, Action<TimeSpan> tick = null)
        {
            TimeSpan elapsed = TimeSpan.Zero;
            DateTime last = DateTime.UtcNow;
            while (elapsed < simulated)
            {
                job.Cancel.Token.ThrowIfCancellationRequested();
                Thread.Sleep(20);
                DateTime now = DateTime.UtcNow;
                if (!job.Paused)
                {
                    elapsed += TimeSpan.FromTicks((long)((now - last).Ticks * Settings.TimeFactor));
                    if (elapsed > simulated) elapsed = simulated;
                    tick?.Invoke(elapsed);
                }
                last = now;
            }
            job.Cancel.Token.ThrowIfCancellationRequested();
        }

        public static string ResponseData(XElement content)
        {
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            return new XElement("ResponseData", new XAttribute(XNamespace.Xmlns + "xsi", xsi.NamespaceName),
                                new XAttribute(xsi + "noNamespaceSchemaLocation", "ResponseData.xsd"), content).ToString(SaveOptions.DisableFormatting);
        }

        public static string ParameterSet(IEnumerable<KeyValuePair<string, Param>> parameters)
        {
            return ResponseData(new XElement("ParameterSet", parameters.Select(p =>
                new XElement("Parameter", new XAttribute("name", p.Key), new XAttribute("parameterType", p.Value.Type),
                             new XElement(p.Value.Type, p.Value.Value)))));
        }

        /// <summary>Merges a ParameterSet into a store; returns the parameters that were set.</summary>
        protected static List<KeyValuePair<string, Param>> Merge(Dictionary<string, Param> store, string parameterSetXml)
        {
            if (string.IsNullOrWhiteSpace(parameterSetXml)) throw new Refusal(4, "Invalid parameter: empty ParameterSet");
            XElement root;
            try
            {
                root = XElement.Parse(parameterSetXml);
            }
            catch (XmlException x)
            {
                throw new Refusal(4, "Invalid parameter: " + x.Message);
            }
            var set = new List<KeyValuePair<string, Param>>();
            foreach (XElement p in root.DescendantsAndSelf("Parameter"))
            {
                string name = (string)p.Attribute("name");
                string key = store.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                if (key == null) throw new Refusal(4, "Invalid parameter: unknown parameter " + name);
                XElement value = p.Elements().FirstOrDefault();
                string text = value?.Value ?? "";
                if (store[key].Type == "Boolean") text = XmlConvert.ToString(XmlConvert.ToBoolean(text.ToLowerInvariant()));
                set.Add(new KeyValuePair<string, Param>(key, new Param(store[key].Type, text)));
            }
            return set;
        }

        protected string GetConfiguration()
        {
            Configuration["SysDateTime"] = new Param("DateTime", XmlConvert.ToString(Now, XmlDateTimeSerializationMode.Utc));
            return ParameterSet(Configuration);
        }

        protected void SetConfiguration(List<KeyValuePair<string, Param>> set)
        {
            foreach (var p in set)
            {
                if (p.Key == "SysDateTime") Now = XmlConvert.ToDateTime(p.Value.Value, XmlDateTimeSerializationMode.Utc);
                else Configuration[p.Key] = p.Value;
            }
        }

        /// <summary>The mandatory property commands; the devices add their own.</summary>
        protected Func<Job, string> PropertyCommand(string op, XElement request)
        {
            switch (op)
            {
                case "Initialize":
                    return j => { Wait(j, TimeSpan.FromSeconds(2)); return null; };
                case "GetParameters":
                    return j => ParameterSet(Parameters);
                case "SetParameters":
                    var parameters = Merge(Parameters, Soap.Text(request, "paramsXML"));
                    return j => { SetParameters(parameters); return null; };
                case "GetConfiguration":
                    return j => GetConfiguration();
                case "SetConfiguration":
                    var configuration = Merge(Configuration, Soap.Text(request, "configXML"));
                    return j => { SetConfiguration(configuration); return null; };
            }
            return null;
        }

        protected virtual void SetParameters(List<KeyValuePair<string, Param>> set)
        {
            foreach (var p in set) Parameters[p.Key] = p.Value;
        }
    }

    /// <summary>A stored parameter: its wire type name and its text.</summary>
    internal sealed class Param
    {
        public Param(string type, string value)
        {
            Type = type;
            Value = value;
        }

        public string Type { get; }
        public string Value { get; }
    }
}
