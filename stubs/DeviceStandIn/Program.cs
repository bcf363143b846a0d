// Device stand-in (not the real device): plays an ODTC thermal cycler or a SCILA incubator on one IP address for the
// Device Manager and its libraries: WSDL and SiLA device service (port 8080, WSDL also on port 80), events to the PMS.
// Usage: DeviceStandIn.exe --kind odtc|scila --ip <address> [--mask <mask>] [--gateway <address>] [--time-factor <n>]
//                          [--wsdl-port <port>] [--credentials <user>:<password>]... [--api-key <key>]
//                          [--log-root <folder served by FTP>]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DeviceStandIn
{
    internal sealed class Settings
    {
        public string Kind = "odtc";
        public IPAddress Ip = IPAddress.Parse("127.0.0.2");
        public IPAddress Mask = IPAddress.Parse("255.0.0.0");
        public IPAddress Gateway = IPAddress.Parse("0.0.0.0");
        public double TimeFactor = 1;
        public int WsdlPort = 80;
        public readonly HashSet<string> Credentials = new HashSet<string>();
        public string ApiKey = "";
        public string LogRoot;

        public static Settings Parse(string[] args)
        {
            var s = new Settings();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--kind": s.Kind = v.ToLowerInvariant(); break;
                    case "--ip": s.Ip = IPAddress.Parse(v); break;
                    case "--mask": s.Mask = IPAddress.Parse(v); break;
                    case "--gateway": s.Gateway = IPAddress.Parse(v); break;
                    case "--time-factor": s.TimeFactor = double.Parse(v, CultureInfo.InvariantCulture); break;
                    case "--wsdl-port": s.WsdlPort = int.Parse(v, CultureInfo.InvariantCulture); break;
                    case "--credentials": s.Credentials.Add(v); break;
                    case "--api-key": s.ApiKey = v; break;
                    case "--log-root": s.LogRoot = v; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            if (s.Kind != "odtc" && s.Kind != "scila") throw new ArgumentException("--kind must be odtc or scila");
            s.LogRoot = s.LogRoot ?? Path.Combine(Path.GetTempPath(), "standin-" + s.Ip);
            return s;
        }
    }

    internal static class Program
    {
        public static int Main(string[] args)
        {
            Settings settings;
            try
            {
                settings = Settings.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: DeviceStandIn.exe --kind odtc|scila --ip <address> [--mask <mask>] [--gateway <address>] [--time-factor <n>] [--wsdl-port <port>] [--credentials <user>:<password>]... [--api-key <key>] [--log-root <folder>]");
                return 2;
            }
            string kindFolder = settings.Kind == "odtc" ? "Odtc" : "Scila";
            foreach (string folder in settings.Kind == "odtc" ? new[] { kindFolder, "Traces", "SiLA" } : new[] { kindFolder, "SiLA" })
            {
                Directory.CreateDirectory(Path.Combine(settings.LogRoot, folder));
            }
            Log.Root = settings.LogRoot;
            Log.Kind = settings.Kind;
            Log.TraceFile = Path.Combine(settings.LogRoot, kindFolder, "Device.log");
            Device device = settings.Kind == "odtc" ? (Device)new OdtcDevice(settings) : new ScilaDevice(settings);
            var maintenance = new Maintenance(device);
            new Discovery(device).Start();
            Discovery.ServeLogs(settings);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + settings.Ip + ":8080/");
            if (settings.WsdlPort != 8080) listener.Prefixes.Add("http://" + settings.Ip + ":" + settings.WsdlPort + "/");
            listener.Start();
            Log.Write(device.Name + " (" + device.Contract + ") at http://" + settings.Ip + ":8080/, time factor " + settings.TimeFactor);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(device, maintenance, context));
            }
        }

        private static void Serve(Device device, Maintenance maintenance, HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                string text;
                if (maintenance.RestartingUntil > DateTime.UtcNow)
                {
                    response.StatusCode = 503;
                    response.Close();
                    return;
                }
                if (request.HttpMethod == "GET")
                {
                    if (!request.Url.AbsolutePath.Equals("/" + device.Kind + ".wsdl", StringComparison.OrdinalIgnoreCase) && request.Url.Query != "?wsdl")
                    {
                        response.StatusCode = 404;
                        response.Close();
                        return;
                    }
                    text = Wsdl.Build(device.Kind, device.Contract, "http://" + device.Settings.Ip + ":8080/");
                }
                else
                {
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    string action = (request.Headers["SOAPAction"] ?? "").Trim('"');
                    XElement operation = XElement.Parse(body).Descendants(Soap.Env + "Body").Elements().First();
                    string op = action.Substring(action.LastIndexOf('/') + 1);
                    if (action.StartsWith(Wsdl.SiLANs + "/", StringComparison.Ordinal))
                    {
                        text = Soap.Envelope(device.Handle(op, operation));
                    }
                    else if (action.StartsWith(Maintenance.Ns + "/", StringComparison.Ordinal))
                    {
                        text = maintenance.Handle(op, operation, request, response);
                    }
                    else
                    {
                        response.StatusCode = 500;
                        text = Soap.Fault("Unknown SOAPAction " + action);
                    }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                response.ContentType = "text/xml; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception e)
            {
                Log.Write("request failed: " + e);
                try
                {
                    response.StatusCode = 500;
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
