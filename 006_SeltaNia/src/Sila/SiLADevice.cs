/*
 * Sends SOAP commands to a device whose generated client contract is found by reflection, and
 * waits for the answers that arrive later. The constructor builds a channel for the interface
 * whose ServiceContract name matches. _BeginExecute fills the request message from an object array
 * (request id, lock id, then the command's own values), calls the channel and reads the
 * synchronous return value. A command answered with Processing stays registered with the PMS as a
 * PendingRequest, and _EndExecute must then be called with the result to wait until Complete fills
 * it. Observers hear of every synchronous answer and every awaited response.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using SeltaNia.API;
using SeltaNia.Response;

namespace SeltaNia
{
    /// <summary>
    /// Executes any command of a device by its name.
    /// </summary>
    public interface ISiLACommand
    {
        IAsyncResult ExecuteBeginInvoke(string commandId, int? requestId, string lockId, object[] parameters, AsyncCallback callback, int responseTimeout);
    }

    /// <summary>
    /// The SiLA mandatory commands.
    /// </summary>
    public interface IMandatoryCommands
    {
        ResponseValue Reset();
        ResponseValue Initialize();
        ResponseValue Abort();
        ResponseValue Pause();
        ResponseValue DoContinue();
    }

    /// <summary>
    /// A command of a device as its WSDL describes it.
    /// </summary>
    [Serializable]
    public class CommandMetaData
    {
        /// <summary>
        /// Name of the contract method; equality and hashing use only this property.
        /// </summary>
        public string CommandId { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsAsynchronous { get; set; }
        public CommandDescription CommandDescription { get; set; }

        /// <summary>
        /// Two metadata objects are equal when their CommandIds match, whatever their other flags,
        /// so a dictionary keyed by them holds one entry per name.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is CommandMetaData other && other.CommandId == CommandId;
        }

        public override int GetHashCode()
        {
            // A null CommandId hashes to 0, which stays consistent with Equals because two null
            // ids compare equal.
            return CommandId?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// Text shown for a command; GetCommands stores a single entry, the DescriptionAttribute text
    /// or an empty string.
    /// </summary>
    [Serializable]
    public class CommandDescription
    {
        public string[] Summary { get; set; }
    }

    /// <summary>
    /// A request that waits for its ResponseEvent.
    /// </summary>
    internal sealed class PendingRequest
    {
        /// <summary>
        /// Once set, the event stays set, so a Wait after Complete returns true at once.
        /// </summary>
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();

        public int RequestId;
        public string CommandId;
        public SiLADevice Device;
        /// <summary>
        /// Started when the request is built, so elapsed times include the synchronous call as well
        /// as the wait for the response.
        /// </summary>
        public Stopwatch Watch;
        public SiLAReturnValue ReturnValue;
        public string ResponseData;

        /// <summary>
        /// The answer is stored before the event is set, so a thread released by Wait reads the
        /// filled ReturnValue and ResponseData.
        /// </summary>
        public void Complete(SiLAReturnValue returnValue, string responseData)
        {
            ReturnValue = returnValue;
            ResponseData = responseData;
            _done.Set();
        }

        public bool Wait(int timeoutMs)
        {
            return _done.Wait(timeoutMs);
        }
    }

    /// <summary>
    /// Sends the commands of a device through its generated client and waits for their asynchronous answers.
    /// </summary>
    public abstract class SiLACommand : ISiLACommand
    {
        /// <summary>
        /// Commands answered only synchronously; they are never registered as pending and report
        /// IsAsynchronous false.
        /// </summary>
        private static readonly string[] Synchronous = { "GetStatus", "GetDeviceIdentification" };
        private readonly ChannelFactory _factory;
        private readonly object _channel;
        private readonly Type _contract;
        /// <summary>
        /// Observers of synchronous answers and of awaited responses; both lists are guarded by
        /// locking the list itself.
        /// </summary>
        private readonly List<IObserver<SynchronousCommandEventArgs>> _requestObservers = new List<IObserver<SynchronousCommandEventArgs>>();
        private readonly List<IObserver<AsynchronousCommandEventArgs>> _responseObservers = new List<IObserver<AsynchronousCommandEventArgs>>();

        /// <summary>
        /// The answer to the request of a command: its synchronous return value.
        /// </summary>
        public class BeginExecuteResult
        {
            /// <summary>
            /// Pending is null unless the device answered Processing, which is how _EndExecute
            /// knows whether there is anything to wait for.
            /// </summary>
            internal BeginExecuteResult(string operation, SiLAReturnValue returnValue, object response, PendingRequest pending)
            {
                Operation = operation;
                ReturnValue = returnValue;
                Response = response;
                Pending = pending;
            }

            public SiLAReturnValue ReturnValue { get; }
            internal string Operation { get; }
            internal object Response { get; }
            internal PendingRequest Pending { get; }
        }

        /// <summary>
        /// Throws if an argument is null, if pmsId names no known PMS, or (through First) if no
        /// interface in the assembly carries a ServiceContract with contractName.
        /// </summary>
        internal SiLACommand(Assembly device, string contractName, ServiceEndpoint endPoint, string pmsId)
        {
            if (device == null || contractName == null || endPoint == null)
            {
                throw new InvalidOperationException("The device's client assembly, class name and end point must be given.");
            }
            Pms = PMS.Find(pmsId) ?? throw new InvalidOperationException("Unknown PMS " + pmsId + ".");
            _contract = device.GetTypes().First(t => t.IsInterface && t.GetCustomAttribute<ServiceContractAttribute>()?.Name == contractName);
            // The 30-second send limit covers only the SOAP call; the wait for the later response
            // is governed separately by the timeout given to _EndExecute.
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = TimeSpan.FromSeconds(30),
                ReceiveTimeout = TimeSpan.FromSeconds(30)
            };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            // The contract type is known only at run time, so ChannelFactory<T> is closed over it
            // and constructed by reflection with the binding and the endpoint address.
            _factory = (ChannelFactory)Activator.CreateInstance(typeof(ChannelFactory<>).MakeGenericType(_contract), binding, endPoint.Address);
            _factory.Endpoint.Behaviors.Add(new LoggingBehavior());
            // The parameterless CreateChannel overload is looked up explicitly, and the channel is
            // kept as object and invoked through MethodInfo.
            _channel = _factory.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(_factory, null);
        }

        internal PMS Pms { get; }

        /// <summary>
        /// Added to the duration the device announces when no response timeout is given.
        /// </summary>
        public TimeSpan ExtraTimeout { get; protected set; }

        /// <summary>
        /// Sends and waits in one call; the response value is returned only when the device reports
        /// a code that _EndExecute accepts.
        /// </summary>
        protected ResponseValue<ResponseData> __Execute(string operation, object[] parameterValues, int responseTimeout)
        {
            BeginExecuteResult result = _BeginExecute(operation, parameterValues);
            // A positive responseTimeout wins; otherwise the device's announced duration plus
            // ExtraTimeout is used, e.g. 10 s + 5 s = 15000 ms. When both are zero the result is
            // 0, which _EndExecute treats as no limit.
            int timeout = responseTimeout > 0 ? responseTimeout : (int)Math.Min(int.MaxValue, (result.ReturnValue._Duration + ExtraTimeout).TotalMilliseconds);
            return (ResponseValue<ResponseData>)_EndExecute(result, timeout);
        }

        /// <summary>
        /// Sends a command: parameterValues[0] is the requestId (null: a new one), [1] the lockId, then the command's own values.
        /// </summary>
        protected BeginExecuteResult _BeginExecute(string operation, object[] parameterValues)
        {
            if (parameterValues == null) throw new ArgumentNullException(nameof(parameterValues));
            MethodInfo method = _contract.GetMethod(operation) ?? throw new CommandException(operation, "Unknown command " + operation + ".", null);
            // The request message type is the first parameter of the contract method; its public
            // fields, in body order, are the wire parameters including request id and lock id.
            Type requestType = method.GetParameters()[0].ParameterType;
            FieldInfo[] fields = MessageFields(requestType);
            // The count must match exactly, so GetStatus, whose message has no lock id field, is
            // sent with a single-element array.
            if (fields.Length != parameterValues.Length)
            {
                throw new CommandException(operation, operation + " takes " + fields.Length + " parameters, " + parameterValues.Length + " were given.", null);
            }
            // A shallow copy, so filling in a new request id does not change the caller's array.
            object[] values = (object[])parameterValues.Clone();
            if (values[0] == null) values[0] = Pms.NextRequestId();
            // Whatever type the id was given in, it is converted to int for tracking.
            int requestId = Convert.ToInt32(values[0], CultureInfo.InvariantCulture);
            object request = Activator.CreateInstance(requestType);
            try
            {
                // Each value is converted to its field's wire type in order; conversion failures
                // surface as CommandException naming the command.
                for (int i = 0; i < fields.Length; i++) fields[i].SetValue(request, ToWire(values[i], fields[i]));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                throw new CommandException(operation, "Invalid parameter: " + e.Message, e);
            }
            bool asynchronous = Array.IndexOf(Synchronous, operation) < 0;
            var pending = new PendingRequest { RequestId = requestId, CommandId = operation, Device = (SiLADevice)this, Watch = Stopwatch.StartNew() };
            // Registered before the call is sent, so the request is already pending if its
            // ResponseEvent comes in before the synchronous answer is handled.
            if (asynchronous) Pms.AddPending(pending);
            object response;
            // the call waits for its answer; that answer must not be queued behind the waiting window thread
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // Invoke wraps any exception from the channel in TargetInvocationException, which
                // is unwrapped into a CommandException below.
                response = method.Invoke(_channel, new[] { request });
            }
            catch (TargetInvocationException e)
            {
                Pms.RemovePending(requestId);
                throw new CommandException(operation, operation + " could not be sent: " + e.InnerException?.Message, e.InnerException);
            }
            finally
            {
                // Restored in finally, so the caller's context comes back even when sending fails.
                SynchronizationContext.SetSynchronizationContext(context);
            }
            // The return value is read from the field named after the command plus "Result", e.g.
            // ResetResult; when that field is missing, ReturnValue yields code 0 with the message
            // "No return value".
            var rv = ReturnValue(response.GetType().GetField(operation + "Result")?.GetValue(response));
            // Observers are told of the synchronous answer before its code is checked, so they
            // also see rejected commands.
            Notify(new SynchronousCommandEventArgs(operation, requestId, values, rv, pending.Watch.Elapsed));
            // Any code other than success or Processing removes the registration and throws, so no
            // caller waits for a response that cannot come.
            if (rv.ReturnCode != Api.ReturnCode.CommandExecutedSuccessfully && rv.ReturnCode != Api.ReturnCode.Processing)
            {
                Pms.RemovePending(requestId);
                throw new SiLARequestException(operation, rv);
            }
            // A command that finished synchronously gets a null Pending, and _EndExecute then
            // returns at once.
            if (rv.ReturnCode != Api.ReturnCode.Processing) Pms.RemovePending(requestId);
            return new BeginExecuteResult(operation, rv, response, rv.ReturnCode == Api.ReturnCode.Processing ? pending : null);
        }

        /// <summary>
        /// Waits up to timeoutMs (0 or less: without limit) for the ResponseEvent of an accepted command.
        /// </summary>
        protected ResponseValue _EndExecute(BeginExecuteResult result, int timeoutMs)
        {
            if (result == null) throw new ArgumentNullException(nameof(result));
            PendingRequest pending = result.Pending;
            // Nothing to wait for: the synchronous return value is wrapped with empty response
            // data.
            if (pending == null) return new ResponseValue<ResponseData>(result.ReturnValue, new ResponseData());
            // A timeout of 0 or less waits forever; a positive one is in milliseconds.
            if (!pending.Wait(timeoutMs > 0 ? timeoutMs : Timeout.Infinite))
            {
                // On timeout the registration is dropped, so a late ResponseEvent no longer
                // matches a waiting request.
                Pms.RemovePending(pending.RequestId);
                throw new SiLAResponseException(result.Operation, result.Operation + ": no response within " + timeoutMs + " ms.", ResponseErrorKind.Timeout, null);
            }
            ResponseData data;
            try
            {
                // Response data that is not valid XML is kept as raw text instead of failing the
                // call.
                data = ResponseData.Parse(pending.ResponseData);
            }
            catch (Exception e) when (e is XmlException || e is InvalidOperationException)
            {
                data = new ResponseData { Raw = pending.ResponseData };
            }
            // Elapsed time since the request was built, covering both the synchronous call and the
            // wait.
            data.CommandTrace.AsynchronousResponseDuration = pending.Watch.Elapsed;
            int code = pending.ReturnValue.ReturnCode;
            // The third argument is true only for return code 6.
            var value = new ResponseValue<ResponseData>(pending.ReturnValue, data, code == 6);
            // Observers are notified before the code check, so they receive error responses as
            // well as accepted ones.
            Notify(new AsynchronousCommandEventArgs(result.Operation, pending.RequestId, value));
            // Only WaitingForStartCommand and code 6 are returned; every other code throws with
            // the device's message and return value attached.
            if (code != Api.ReturnCode.WaitingForStartCommand && code != 6)
            {
                throw new SiLAResponseException(result.Operation, result.Operation + ": " + code + " " + pending.ReturnValue.Message, ResponseErrorKind.ErrorResponse, pending.ReturnValue);
            }
            return value;
        }

        /// <summary>
        /// Starts a command by name; the answer is read with AsyncCommandEndInvoke in the callback.
        /// </summary>
        public IAsyncResult ExecuteBeginInvoke(string commandId, int? requestId, string lockId, object[] parameters, AsyncCallback callback, int responseTimeout)
        {
            // Builds the wire order: request id, lock id, then the command's values; e.g.
            // ("Reset", null, "L1", [x]) gives [null, "L1", x], and null asks _BeginExecute for a
            // new id.
            var values = new List<object> { requestId, lockId };
            if (parameters != null) values.AddRange(parameters);
            // The GetStatus message has no lock id field, so the slot is dropped to keep the
            // parameter count matching.
            if (commandId == "GetStatus") values.RemoveAt(1);
            return BeginInvoke(commandId, values.ToArray(), callback, responseTimeout);
        }

        internal IAsyncResult BeginInvoke(string commandId, object[] values, AsyncCallback callback, int responseTimeout)
        {
            // Sending happens on the caller's thread, so send errors and rejected return codes are
            // thrown here rather than through the task.
            BeginExecuteResult result = _BeginExecute(commandId, values);
            // Same timeout rule as __Execute: a positive responseTimeout, else the announced
            // duration plus ExtraTimeout.
            int timeout = responseTimeout > 0 ? responseTimeout : (int)Math.Min(int.MaxValue, (result.ReturnValue._Duration + ExtraTimeout).TotalMilliseconds);
            // The wait runs on a task; the command id is its AsyncState, which
            // AsyncCommandEndInvoke reads back.
            Task<ResponseValue> task = Task.Factory.StartNew(state => _EndExecute(result, timeout), commandId);
            // The callback receives the task itself as its IAsyncResult; the returned task is the
            // waiting task, not this continuation.
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        /// <summary>
        /// The answer of a command started with a BeginInvoke method.
        /// </summary>
        public ResponseValue AsyncCommandEndInvoke(IAsyncResult ar, out string commandId)
        {
            // ar must be the task returned by BeginInvoke or ExecuteBeginInvoke, otherwise the
            // cast throws.
            var task = (Task<ResponseValue>)ar;
            commandId = (string)task.AsyncState;
            // Blocks until the wait ends and rethrows its exception directly, not wrapped in
            // AggregateException.
            return task.GetAwaiter().GetResult();
        }

        public SiLAReturnValue GetDeviceIdentification(string lockId, out DeviceIdentification deviceIdentification)
        {
            // A synchronous command, so it is never pending; a null request id makes _BeginExecute
            // draw a new one.
            BeginExecuteResult result = _BeginExecute("GetDeviceIdentification", new object[] { null, lockId });
            object d = result.Response.GetType().GetField("deviceDescription").GetValue(result.Response);
            deviceIdentification = new DeviceIdentification();
            // Each DeviceIdentification property is copied from the description field of the same
            // name; a missing field or a missing description leaves null.
            foreach (PropertyInfo p in typeof(DeviceIdentification).GetProperties())
            {
                p.SetValue(deviceIdentification, d?.GetType().GetField(p.Name)?.GetValue(d));
            }
            return result.ReturnValue;
        }

        internal SiLAReturnValue GetStatus(int? requestId, out Status status)
        {
            // The one-element array holds only the request id, matching the GetStatus message.
            BeginExecuteResult result = _BeginExecute("GetStatus", new object[] { requestId });
            object r = result.Response;
            Func<string, object> field = name => r.GetType().GetField(name)?.GetValue(r);
            // Missing or unparsable values get defaults: State.NotFound for an unknown state,
            // false for locked, DateTime.MinValue for the time.
            status = new Status
            {
                DeviceId = (string)field("deviceId"),
                State = Enum.TryParse((string)field("state"), out State state) ? state : State.NotFound,
                SubStates = (string)field("subStates"),
                Locked = (bool)(field("locked") ?? false),
                PMSId = (string)field("PMSId"),
                CurrentTime = (DateTime)(field("currentTime") ?? DateTime.MinValue)
            };
            return result.ReturnValue;
        }

        /// <summary>
        /// The commands of the device with their parameters (name, type), from the WSDL.
        /// </summary>
        public Dictionary<CommandMetaData, List<Tuple<string, Type>>> GetCommands()
        {
            var commands = new Dictionary<CommandMetaData, List<Tuple<string, Type>>>();
            // Commands flagged mandatory by name; any other contract method is reported as
            // device-specific.
            string[] mandatory = { "Reset", "Initialize", "GetStatus", "GetDeviceIdentification", "Pause", "DoContinue", "Abort", "LockDevice", "UnlockDevice" };
            foreach (MethodInfo method in _contract.GetMethods())
            {
                var meta = new CommandMetaData
                {
                    CommandId = method.Name,
                    IsMandatory = mandatory.Contains(method.Name),
                    IsAsynchronous = Array.IndexOf(Synchronous, method.Name) < 0,
                    CommandDescription = new CommandDescription { Summary = new[] { method.GetCustomAttribute<DescriptionAttribute>()?.Description ?? "" } }
                };
                // The parameter list includes the request id and lock id fields in body order;
                // duration fields are reported as TimeSpan, or TimeSpan? when nullable, instead of
                // their string wire type. Methods with the same name share one key, so a later one
                // replaces the earlier.
                commands[meta] = MessageFields(method.GetParameters()[0].ParameterType)
                    .Select(f => Tuple.Create(f.Name, IsDuration(f) ? (IsNullable(f) ? typeof(TimeSpan?) : typeof(TimeSpan)) : f.FieldType)).ToList();
            }
            return commands;
        }

        public IDisposable Subscribe(IObserver<SynchronousCommandEventArgs> observer)
        {
            lock (_requestObservers) _requestObservers.Add(observer);
            // Disposing the returned object removes the observer; for an observer added twice,
            // each Dispose removes one occurrence.
            return new Unsubscriber(() => { lock (_requestObservers) _requestObservers.Remove(observer); });
        }

        public IDisposable Subscribe(IObserver<AsynchronousCommandEventArgs> observer)
        {
            lock (_responseObservers) _responseObservers.Add(observer);
            return new Unsubscriber(() => { lock (_responseObservers) _responseObservers.Remove(observer); });
        }

        private void Notify(SynchronousCommandEventArgs e)
        {
            IObserver<SynchronousCommandEventArgs>[] observers;
            // Observers are copied under the lock and called outside it, so one may subscribe or
            // unsubscribe from OnNext without altering the list being iterated.
            lock (_requestObservers) observers = _requestObservers.ToArray();
            foreach (var o in observers) o.OnNext(e);
        }

        private void Notify(AsynchronousCommandEventArgs e)
        {
            IObserver<AsynchronousCommandEventArgs>[] observers;
            lock (_responseObservers) observers = _responseObservers.ToArray();
            foreach (var o in observers) o.OnNext(e);
        }

        /// <summary>
        /// Close can fail on a faulted channel or by timing out; in those two cases Abort releases
        /// the factory instead, and other exceptions propagate.
        /// </summary>
        protected void CloseClient()
        {
            try
            {
                _factory.Close();
            }
            catch (CommunicationException)
            {
                _factory.Abort();
            }
            catch (TimeoutException)
            {
                _factory.Abort();
            }
        }

        private static FieldInfo[] MessageFields(Type messageType)
        {
            // Fields without a MessageBodyMember attribute sort as order 0; OrderBy is stable, so
            // ties keep the order GetFields returned.
            return messageType.GetFields().OrderBy(f => f.GetCustomAttribute<MessageBodyMemberAttribute>()?.Order ?? 0).ToArray();
        }

        private static bool IsDuration(FieldInfo f)
        {
            return f.GetCustomAttribute<XmlElementAttribute>()?.DataType == "duration";
        }

        private static bool IsNullable(FieldInfo f)
        {
            return f.GetCustomAttribute<XmlElementAttribute>()?.IsNullable == true;
        }

        /// <summary>
        /// Converts a caller's value to what the message field expects; null is passed through
        /// unchanged.
        /// </summary>
        private static object ToWire(object value, FieldInfo field)
        {
            if (value == null) return null;
            if (IsDuration(field))
            {
                // Durations travel as XML duration strings: a TimeSpan of 90 s becomes "PT1M30S",
                // and a string is parsed and rewritten, so invalid text throws a FormatException.
                return value is TimeSpan span ? XmlConvert.ToString(span) : XmlConvert.ToString(XmlConvert.ToTimeSpan(value.ToString()));
            }
            Type type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
            // Text for a bool field is trimmed and lowered first, so " True" becomes true.
            if (type == typeof(bool) && value is string text) return XmlConvert.ToBoolean(text.Trim().ToLowerInvariant());
            // Other values are converted to the field type, or its underlying type for a nullable
            // field, with invariant culture, so "5" becomes 5 for an int field.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static SiLAReturnValue ReturnValue(object wire)
        {
            // A missing return value maps to code 0 with a zero duration, which _BeginExecute
            // rejects as a failed request.
            if (wire == null) return new SiLAReturnValue(0, "No return value", TimeSpan.Zero, 0);
            Func<string, object> field = name => wire.GetType().GetField(name)?.GetValue(wire);
            string duration = (string)field("duration");
            return new SiLAReturnValue((int)field("returnCode"), (string)field("message"),
                                       string.IsNullOrEmpty(duration) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(duration), (int)field("deviceClass"));
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly Action _action;

            public Unsubscriber(Action action)
            {
                _action = action;
            }

            public void Dispose()
            {
                // Each Dispose runs the removal again.
                _action();
            }
        }

        /// <summary>
        /// Writes the SOAP messages of the client while LoggerSettings enables it.
        /// </summary>
        private sealed class LoggingBehavior : IEndpointBehavior, IClientMessageInspector
        {
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                // The behavior registers itself as the client's message inspector, which is how
                // the two logging hooks are attached.
                clientRuntime.MessageInspectors.Add(this);
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                if (Logging.LoggerSettings.Instance.Enabled) request = Log("request to " + channel.RemoteAddress, request);
                // No correlation state is needed; AfterReceiveReply ignores it.
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                if (Logging.LoggerSettings.Instance.Enabled) reply = Log("reply", reply);
            }

            private static Message Log(string title, Message message)
            {
                // A Message can be read only once, so it is buffered: one copy is logged and a
                // fresh copy replaces the original to be sent or processed.
                MessageBuffer buffer = message.CreateBufferedCopy(int.MaxValue);
                SoapLog.Write(title, buffer.CreateMessage().ToString());
                return buffer.CreateMessage();
            }
        }
    }
}
