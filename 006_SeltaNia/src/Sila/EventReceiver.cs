/*
 * Receives the SiLA events that devices post over SOAP and hands each one to its PMS according to
 * its kind. Receive reads the message body, logs it through SoapLog, pulls out the requestId and
 * returnValue, and calls the matching PMS handler; it then replies with a fixed success result
 * whatever the operation. SoapLog appends each message, with a time stamp, to a daily file while
 * LoggerSettings enables it.
 */
using System;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Linq;
using SeltaNia.Logging;

namespace SeltaNia
{
    /// <summary>
    /// The SiLA event receiver contract: ResponseEvent, StatusEvent, DataEvent and ErrorEvent, handled as messages.
    /// </summary>
    [ServiceContract(Namespace = "http://sila.coop")]
    public interface IEventReceiver
    {
        /// <summary>
        /// With Action and ReplyAction set to *, every incoming SOAP action is routed to Receive,
        /// so one method serves all four event kinds.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Receive(Message request);
    }

    /// <summary>
    /// A single receiver instance serves concurrent calls without a synchronization context, so the
    /// PMS handlers it calls run on service threads and may overlap.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, AddressFilterMode = AddressFilterMode.Any, UseSynchronizationContext = false)]
    internal sealed class EventReceiver : IEventReceiver
    {
        private readonly PMS _pms;

        public EventReceiver(PMS pms)
        {
            _pms = pms;
        }

        public Message Receive(Message request)
        {
            XElement body;
            using (XmlDictionaryReader reader = request.GetReaderAtBodyContents())
            {
                body = (XElement)XNode.ReadFrom(reader);
            }
            SoapLog.Write("event " + body.Name.LocalName, body.ToString());
            XNamespace ns = body.Name.Namespace;
            string operation = body.Name.LocalName;
            // A missing requestId becomes 0, and a missing returnValue element gives null from
            // PMS.ReturnValue.
            int requestId = (int?)body.Element(ns + "requestId") ?? 0;
            SiLAReturnValue returnValue = PMS.ReturnValue(body.Element(ns + "returnValue"));
            switch (operation)
            {
                case "ResponseEvent":
                    _pms.OnResponseEvent(requestId, returnValue, (string)body.Element(ns + "responseData"));
                    break;
                case "ErrorEvent":
                    // An ErrorEvent takes the same path as a ResponseEvent but with null data, so
                    // it also completes the pending request.
                    _pms.OnResponseEvent(requestId, returnValue, null);
                    break;
                case "StatusEvent":
                    _pms.OnStatusEvent((string)body.Element(ns + "deviceId"), returnValue, (string)body.Element(ns + "eventDescription"));
                    break;
                case "DataEvent":
                    _pms.OnDataEvent(requestId, (string)body.Element(ns + "dataValue"));
                    break;
            }
            // The reply names the operation plus Response and Result in the namespace of the
            // event, with return code 1 and zero duration; an unknown operation calls no handler
            // but still gets this reply.
            var answer = new XElement(ns + (operation + "Response"),
                                      new XElement(ns + (operation + "Result"),
                                                   new XElement(ns + "returnCode", 1),
                                                   new XElement(ns + "message", "Success"),
                                                   new XElement(ns + "duration", "PT0S"),
                                                   new XElement(ns + "deviceClass", 0)));
            return Message.CreateMessage(request.Version, "http://sila.coop/" + operation + "Response", answer.CreateReader());
        }
    }

    /// <summary>
    /// Writes SOAP messages to a file under LoggerSettings.Path while logging is enabled.
    /// </summary>
    internal static class SoapLog
    {
        private static readonly object Sync = new object();

        public static void Write(string title, string message)
        {
            LoggerSettings settings = LoggerSettings.Instance;
            if (!settings.Enabled || string.IsNullOrEmpty(settings.Path)) return;
            try
            {
                lock (Sync)
                {
                    Directory.CreateDirectory(settings.Path);
                    // The local date picks the file, so messages go to a new file each day, and
                    // Sync keeps concurrent writers from mixing their lines.
                    string file = Path.Combine(settings.Path, "SiLA_" + DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + title + Environment.NewLine + message + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
