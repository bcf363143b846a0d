/*
 * Defines the event payloads raised for device traffic: status events, data events, and the
 * synchronous and asynchronous answers to requests. EventDescription turns the raw XML of a status
 * event into the text of its Extension elements. The status and data classes hide EventArgs.Empty
 * with an instance whose properties are all unset. Their protected setters leave room for derived
 * classes to fill values after the protected constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SeltaNia.Response;

namespace SeltaNia.API
{
    /// <summary>
    /// The eventDescription of a StatusEvent: <c>&lt;EventDescription&gt;&lt;Extension&gt;..&lt;/Extension&gt;...&lt;/EventDescription&gt;</c>.
    /// </summary>
    public class EventDescription
    {
        /// <summary>
        /// Raw is kept even when it holds no Extension elements, so handlers can still read the
        /// full description.
        /// </summary>
        public EventDescription(string raw)
        {
            Raw = raw;
            Extensions = new List<string>();
            // A null or empty description gives an empty, non-null Extensions list and skips
            // parsing; text that is not well-formed XML makes XElement.Parse throw.
            if (string.IsNullOrEmpty(raw))
            {
                return;
            }
            // Only direct children named Extension, with no namespace, are read. For example,
            // <EventDescription><Extension>a</Extension><Extension>b</Extension></EventDescription>
            // yields ["a", "b"].
            Extensions.AddRange(XElement.Parse(raw).Elements("Extension").Select(x => x.Value));
        }

        public string Raw { get; }

        public List<string> Extensions { get; }
    }

    /// <summary>
    /// A StatusEvent sent by a device.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves Device, EventDescription and ReturnValue null; it is used by Empty and by derived
        /// classes.
        /// </summary>
        protected StatusEventArgs()
        {
        }

        public StatusEventArgs(object device, SiLAReturnValue returnValue, EventDescription eventDescription)
        {
            Device = device;
            ReturnValue = returnValue;
            EventDescription = eventDescription;
        }

        public object Device { get; protected set; }

        public EventDescription EventDescription { get; protected set; }

        public SiLAReturnValue ReturnValue { get; protected set; }

        /// <summary>
        /// Returns a new instance on each read instead of one shared object; the new modifier hides
        /// EventArgs.Empty.
        /// </summary>
        public static new StatusEventArgs Empty
        {
            get { return new StatusEventArgs(); }
        }
    }

    /// <summary>
    /// A DataEvent sent by a device while a command runs.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves CommandId, Device and DataValue null and RequestId 0.
        /// </summary>
        protected DataEventArgs()
        {
        }

        public DataEventArgs(object device, string commandId, int requestId, ResponseData dataValue)
        {
            Device = device;
            CommandId = commandId;
            RequestId = requestId;
            DataValue = dataValue;
        }

        public string CommandId { get; protected set; }

        public object Device { get; protected set; }

        public ResponseData DataValue { get; protected set; }

        public int RequestId { get; protected set; }

        public static new DataEventArgs Empty
        {
            get { return new DataEventArgs(); }
        }
    }

    /// <summary>
    /// A request sent to a device and its synchronous answer.
    /// </summary>
    public class SynchronousCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Duration is stored exactly as given; this class does not measure it.
        /// </summary>
        public SynchronousCommandEventArgs(string commandId, int requestId, object commandParameter, SiLAReturnValue returnValue, TimeSpan duration)
        {
            CommandId = commandId;
            RequestId = requestId;
            CommandParameter = commandParameter;
            ReturnValue = returnValue;
            Duration = duration;
        }

        public string CommandId { get; }

        public int RequestId { get; }

        /// <summary>
        /// The parameters sent: [0] requestId, [1] lockId, then the command's own values.
        /// </summary>
        public object CommandParameter { get; }

        public SiLAReturnValue ReturnValue { get; }

        public TimeSpan Duration { get; }
    }

    /// <summary>
    /// The asynchronous answer (ResponseEvent) of a request.
    /// </summary>
    public class AsynchronousCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the ResponseEvent keyed by command and request id, so handlers can match it to
        /// the synchronous request with the same RequestId.
        /// </summary>
        public AsynchronousCommandEventArgs(string commandId, int requestId, ResponseValue response)
        {
            CommandId = commandId;
            RequestId = requestId;
            Response = response;
        }

        public string CommandId { get; }

        public int RequestId { get; }

        public ResponseValue Response { get; }
    }
}
