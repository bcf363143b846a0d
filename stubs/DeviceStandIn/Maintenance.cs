// Device stand-in (not the real device): the maintenance service of a device ("http://selnovik.com", on the SiLA port):
// device info, configuration text, clock, error catalog, firmware and any update with the HMAC handshake, the
// low-level channel (Enable, Disable, StatusEnable, Command with its ResponseEvent to the callback) and SCILA's
// DeviceData. HTTP Basic credentials and the API key it accepts are given on its command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DeviceStandIn
{
    internal sealed class Maintenance
    {
        public const string Ns = "http://selnovik.com";
        private static readonly XNamespace X = Ns;
        private readonly Device _device;
        private readonly HashSet<ulong> _sessions = new HashSet<ulong>();
        private readonly Random _random = new Random();
        private bool _enabled;
        private string _callback;
        private int _sequence;

        public Maintenance(Device device)
        {
            _device = device;
        }

        /// <summary>Until this time the device restarts and answers nothing but 503.</summary>
        public DateTime RestartingUntil { get; private set; } = DateTime.MinValue;

        /// <summary>Answers one maintenance operation; sets the HTTP status code where the call is refused.</summary>
        public string Handle(string op, XElement request, HttpListenerRequest http, HttpListenerResponse response)
        {
            if (op != "Command" && op != "DeviceData" && !Authorized(http.Headers["Authorization"]))
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"" + _device.Name + "\"");
                return "";
            }
            switch (op)
            {
                case "DeviceInfo":
                    return Result(op, "DeviceName=" + _device.Name + ";SerialNo=" + _device.SerialNo + ";Firmware=" + _device.Firmware);
                case "Configuration":
                    return Result(op, "Name=" + _device.Name + "\nFirmware=" + _device.Firmware + "\nMAC=" +
                                      string.Join("-", _device.Mac.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))) +
                                      "\nIP=" + _device.Settings.Ip + "\nMask=" + _device.Settings.Mask + "\nClock=" + _device.Now.ToString("o", CultureInfo.InvariantCulture) +
                                      "\nState=" + _device.State + "\nLowLevelApi=" + (_enabled ? "enabled" : "disabled"));
                case "ErrorCatalog":
                    return Result(op, "1000 InternalError\n1001 MethodError: the method cannot run\n1002 CO2ControlOff: CO2 control is off (maintenance)");
                case "SetDateTime":
                    _device.Now = new DateTime(long.Parse(Soap.Text(request, "ticks"), CultureInfo.InvariantCulture), DateTimeKind.Local);
                    return Soap.Envelope(new XElement(X + "SetDateTimeResponse", new XElement(X + "result", true)));
                case "Firmware":
                case "Update":
                    return UpdateAnswer(op, request);
                case "Enable":
                case "Disable":
                    return EnableAnswer(op, request, http);
                case "StatusEnable":
                    return Soap.Envelope(new XElement(X + "StatusEnableResponse",
                                                      new XElement(X + "result", new XElement(X + "isEnabled", _enabled), new XElement(X + "callbackURL", _callback ?? ""))));
                case "Command":
                    if (!_enabled)
                    {
                        response.StatusCode = 403;
                        return "";
                    }
                    return CommandAnswer(request);
                case "DeviceData":
                    if (_device is ScilaDevice scila)
                    {
                        int[] v = scila.DeviceData();
                        string[] names = { "currentTemperature", "targetTemperature", "temperatureControl", "liquidLevel", "drawerState", "valves", "flowStatus" };
                        return Soap.Envelope(new XElement(X + "DeviceDataResponse", names.Select((n, i) => new XElement(X + n, v[i]))));
                    }
                    break;
            }
            response.StatusCode = 500;
            return Soap.Fault("Unknown operation " + op);
        }

        private bool Authorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            return _device.Settings.Credentials.Contains(pair);
        }

        private static string Result(string op, string text)
        {
            return Soap.Envelope(new XElement(X + (op + "Response"), new XElement(X + "result", text)));
        }

        private ulong NewSession()
        {
            var bytes = new byte[8];
            lock (_sessions)
            {
                _random.NextBytes(bytes);
                ulong session = BitConverter.ToUInt64(bytes, 0);
                _sessions.Add(session);
                return session;
            }
        }

        /// <summary>True when the signature is the HMAC of prefix + an open session; that session is used up.</summary>
        private bool Verify(string prefix, string signature)
        {
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(_device.Settings.ApiKey)))
            {
                lock (_sessions)
                {
                    foreach (ulong s in _sessions)
                    {
                        if (Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(prefix + s))) == signature)
                        {
                            _sessions.Remove(s);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string UpdateAnswer(string op, XElement request)
        {
            XElement body = request;
            string data = Soap.Text(body, "data");
            string signature = Soap.Text(body, "signature");
            Func<bool, string, string, string> answer = (result, message, protocol) =>
                Soap.Envelope(new XElement(X + (op + "Response"), new XElement(X + "result",
                    new XElement(X + "result", result), new XElement(X + "message", message), new XElement(X + "protocol", protocol))));
            if (data == null && signature == null) return answer(false, "not authenticated", NewSession().ToString(CultureInfo.InvariantCulture));
            if (!Verify(op == "Firmware" ? "welnenix+UpdateFirmware+" : "welnenix+UpdateAny+", signature)) return answer(false, "not authorized", "");
            string newBuild = null;
            var protocol = new StringBuilder();
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(data ?? ""))))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        protocol.Append(e.FullName).Append(": ").Append(e.Length.ToString(CultureInfo.InvariantCulture)).Append(" bytes\n");
                        if (e.FullName == "Version.txt")
                        {
                            using (var reader = new StreamReader(e.Open())) newBuild = reader.ReadToEnd().Trim();
                        }
                    }
                }
            }
            catch (InvalidDataException e)
            {
                return answer(false, "The update is no package: " + e.Message, "");
            }
            if (op == "Update" && (newBuild == null || newBuild.Length != 10)) return answer(false, "The update has no Version.txt with a 10 character build", protocol.ToString());
            Log.Write(op + " accepted: " + protocol.ToString().Replace("\n", "; "));
            Task.Run(() =>
            {
                Thread.Sleep(500);
                RestartingUntil = DateTime.UtcNow.AddSeconds(3);
                if (newBuild != null) _device.Firmware = "BUILD:" + newBuild + _device.Firmware.Substring(16);
                _device.Restart();
                _enabled = false;
            });
            return answer(true, "Update accepted, the device restarts", protocol.ToString());
        }

        private string EnableAnswer(string op, XElement request, HttpListenerRequest http)
        {
            string signature = Soap.Text(request, "signature");
            Func<bool, string, ulong, string> answer = (result, message, session) =>
                Soap.Envelope(new XElement(X + (op + "Response"), new XElement(X + "result", result), new XElement(X + "message", message), new XElement(X + "session", session)));
            if (signature == null) return answer(false, "not authenticated", NewSession());
            if (!Verify(op == "Enable" ? "welnenix+ServiceEnableLowLevelApi+" : "welnenix+ServiceDisableLowLevelApi+", signature)) return answer(false, "not authorized", 0);
            _enabled = op == "Enable";
            if (_enabled) _callback = Soap.Text(request, "callbackURL") ?? "http://" + http.RemoteEndPoint.Address + ":7071/LLReceiver";
            Log.Write("low-level channel " + (_enabled ? "enabled, callback " + _callback : "disabled"));
            return answer(true, _enabled ? "enabled" : "disabled", 0);
        }

        /// <summary>Answers a low-level command, then sends its ResponseEvent to the callback.</summary>
        private string CommandAnswer(XElement request)
        {
            XElement body = request;
            ushort id = ushort.Parse(Soap.Text(body, "id"), CultureInfo.InvariantCulture);
            string data = Soap.Text(body, "data");
            byte[] input = string.IsNullOrEmpty(data) ? new byte[0] : Convert.FromBase64String(data);
            byte[] output;
            int returnCode = 1;
            switch (id)
            {
                case 0x0006: // date and time
                    output = BitConverter.GetBytes(_device.Now.Ticks);
                    break;
                case 0x0064: // firmware info
                    output = Encoding.ASCII.GetBytes(_device.Firmware);
                    break;
                case 0x00D4: // set serial number
                    _device.SerialNo = BitConverter.ToInt32(input, 0);
                    output = input;
                    break;
                default:
                    output = _device.LowLevel(id, input, out returnCode);
                    break;
            }
            uint sequence = (uint)Interlocked.Increment(ref _sequence);
            const uint duration = 50;
            string callback = _callback;
            Task.Run(() =>
            {
                Thread.Sleep((int)duration);
                try
                {
                    Soap.Post(callback, Ns + "/IReceiverService/ResponseEvent",
                              Soap.Envelope(new XElement(X + "ResponseEvent", new XElement(X + "returnCode", returnCode), new XElement(X + "sequenceNumber", sequence))));
                    Log.Write("low-level ResponseEvent " + returnCode + "/" + sequence + " -> " + callback);
                }
                catch (Exception e)
                {
                    Log.Write("low-level ResponseEvent to " + callback + " failed: " + e.Message);
                }
            });
            return Soap.Envelope(new XElement(X + "CommandResponse", new XElement(X + "result",
                new XElement(X + "returnCode", returnCode), new XElement(X + "sequenceNumber", sequence),
                new XElement(X + "mcDuration", duration), new XElement(X + "responseData", Convert.ToBase64String(output)))));
        }
    }
}
