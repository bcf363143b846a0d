// Device stand-in (not the real device): SOAP 1.1 envelopes, XML helpers and the sender of the device's events.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace DeviceStandIn
{
    internal static class Soap
    {
        public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";

        public static string Envelope(XElement body)
        {
            return new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env.NamespaceName),
                                new XElement(Env + "Body", body)).ToString(SaveOptions.DisableFormatting);
        }

        public static string Fault(string message)
        {
            return Envelope(new XElement(Env + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", message)));
        }

        public static XElement ReturnValue(XNamespace ns, string name, int code, string message, TimeSpan duration, long deviceClass)
        {
            return new XElement(ns + name,
                                new XElement(ns + "returnCode", code),
                                new XElement(ns + "message", message ?? ""),
                                new XElement(ns + "duration", XmlConvert.ToString(duration)),
                                new XElement(ns + "deviceClass", deviceClass));
        }

        public static string Text(XElement parent, string name)
        {
            XElement e = parent.Element(parent.Name.Namespace + name);
            if (e == null || (bool?)e.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil") == true)
            {
                return null;
            }
            return e.Value;
        }

        public static int? Int(XElement parent, string name)
        {
            string t = Text(parent, name);
            return string.IsNullOrWhiteSpace(t) ? (int?)null : XmlConvert.ToInt32(t);
        }

        public static double? Double(XElement parent, string name)
        {
            string t = Text(parent, name);
            return string.IsNullOrWhiteSpace(t) ? (double?)null : XmlConvert.ToDouble(t);
        }

        public static bool? Bool(XElement parent, string name)
        {
            string t = Text(parent, name);
            return string.IsNullOrWhiteSpace(t) ? (bool?)null : XmlConvert.ToBoolean(t);
        }

        public static TimeSpan? Duration(XElement parent, string name)
        {
            string t = Text(parent, name);
            return string.IsNullOrWhiteSpace(t) ? (TimeSpan?)null : XmlConvert.ToTimeSpan(t);
        }

        public static string Post(string url, string action, string envelope, string authorization = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = "\"" + action + "\"";
            if (authorization != null) request.Headers["Authorization"] = authorization;
            request.Timeout = 10000;
            byte[] bytes = Encoding.UTF8.GetBytes(envelope);
            using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Sends the events of the device one after the other, in the order they were raised.
    /// </summary>
    internal sealed class EventSender
    {
        private readonly BlockingCollection<Tuple<string, string, string>> _queue = new BlockingCollection<Tuple<string, string, string>>();

        public EventSender()
        {
            new Thread(Run) { IsBackground = true, Name = "events" }.Start();
        }

        public void Send(string url, string operation, XElement body)
        {
            if (string.IsNullOrEmpty(url)) return;
            _queue.Add(Tuple.Create(url, Wsdl.SiLANs + "/" + operation, Soap.Envelope(body)));
        }

        private void Run()
        {
            foreach (var e in _queue.GetConsumingEnumerable())
            {
                try
                {
                    Soap.Post(e.Item1, e.Item2, e.Item3);
                    Log.Write("event " + e.Item2 + " -> " + e.Item1);
                }
                catch (Exception ex)
                {
                    Log.Write("event " + e.Item2 + " to " + e.Item1 + " failed: " + ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// The device's log (Odtc/Device.log, Scila/Device.log) and SiLA trace (ODTC: SiLA/SiLA.log; SCILA: SiLA/Trace_#n.txt,
    /// a new file every 100 lines), in the folder served by FTP.
    /// </summary>
    internal static class Log
    {
        public static string TraceFile { get; set; }

        public static string Root { get; set; }

        public static string Kind { get; set; }

        private static readonly object Sync = new object();
        private static int _silaLines;

        public static void Sila(string text)
        {
            if (Root == null) return;
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + ";" + text + Environment.NewLine;
            lock (Sync)
            {
                string file = Kind == "odtc" ? "SiLA.log" : "Trace_#" + (_silaLines / 100 + 1) + ".txt";
                File.AppendAllText(Path.Combine(Root, "SiLA", file), line);
                _silaLines++;
            }
        }

        public static void Write(string text)
        {
            string line = DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text;
            lock (Sync)
            {
                Console.WriteLine(line);
                if (TraceFile != null) File.AppendAllText(TraceFile, line + Environment.NewLine);
            }
        }
    }
}
