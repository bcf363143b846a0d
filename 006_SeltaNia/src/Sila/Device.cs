/*
 * Defines the device interface and the abstract SiLADevice built on SiLACommand. The constructor
 * reads identification and status, then either adopts the device's existing deviceId or picks a
 * new one and sends Reset. After that, the mandatory and property commands pass LockId, DeviceId,
 * EventReceiverUri, PMSId and ResponseTimeout as positional argument arrays to __Execute or
 * BeginInvoke. RaiseStatusEvent and RaiseDataEvent let other code of the assembly raise the
 * events, and Dispose closes the client and raises Disposed.
 */
using System;
using System.Reflection;
using System.ServiceModel.Description;
using SeltaNia.API;
using SeltaNia.Response;

namespace SeltaNia.API
{
    /// <summary>
    /// A device connected to a PMS.
    /// </summary>
    public interface ISiLADevice : IDisposable
    {
        string DeviceName { get; }

        Uri DeviceEndpointUri { get; }

        string LockId { get; set; }

        event EventHandler Disposed;

        event EventHandler<GetStatusIdDeviationEventArgs> GetStatusIdDeviation;

        ResponseValue LockDevice();

        ResponseValue UnlockDevice();

        ResponseValue<ResponseData> GetConfiguration(int? configLevel = null, string password = null);

        ResponseValue SetConfiguration(int? configLevel = null, string password = null, string parSet = null);
    }
}

namespace SeltaNia
{
    /// <summary>
    /// Base of the devices: identification, status, the mandatory and the property commands, events.
    /// </summary>
    public abstract class SiLADevice : SiLACommand, ISiLADevice, IMandatoryCommands, IObservable<SynchronousCommandEventArgs>, IObservable<AsynchronousCommandEventArgs>
    {
        /// <summary>
        /// Set on the first Dispose, so later calls neither close the client again nor raise
        /// Disposed a second time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Reads the device's identification and status; registers this PMS's event receiver with the device unless it is this PMS's already.
        /// </summary>
        protected SiLADevice(Assembly device, string contractName, OperationDescriptionCollection operations, ServiceEndpoint endPoint, TimeSpan extraTimeout,
                             string pmsId, string customDeviceId, string lockId)
            : base(device, contractName, endPoint, pmsId)
        {
            ContractName = contractName;
            Operations = operations;
            DeviceEndpointUri = endPoint.Address.Uri;
            ExtraTimeout = extraTimeout;
            PMSId = pmsId;
            LockId = lockId;
            // It is -1 while the constructor runs, so the Reset sent below uses the default
            // timeout rule.
            ResponseTimeout = -1;
            DeviceIdentification identification;
            // A LOCK_CONFLICT answer is reported as a bad lockId, and any other command failure
            // counts as a failed connection.
            try
            {
                GetDeviceIdentification(lockId, out identification);
            }
            catch (SiLARequestException e) when (e.ReturnValue.ReturnCode == (int)SiLAReturnCode.LOCK_CONFLICT)
            {
                // The half-built object never reaches the caller, who therefore cannot dispose it,
                // so the client is closed before each throw of the constructor.
                CloseClient();
                throw new DeviceException("Invalid lockId.", e);
            }
            catch (CommandException e)
            {
                CloseClient();
                throw new ConnectException(e.Message, e);
            }
            DeviceName = identification.DeviceName;
            Version = identification.DeviceFirmwareVersion;
            SerialNumber = identification.DeviceSerialNumber;
            try
            {
                // This overload skips the deviation check of GetStatus(out Status), which would
                // compare against a DeviceId that is not yet set.
                GetStatus(null, out Status status);
                // EventReceiverUri is set before Reset, which sends it to the device.
                EventReceiverUri = Pms.EventReceiverUri?.ToString();
                // The device's deviceId is kept only when the device already names this PMSId and
                // has a deviceId, and that id matches any customDeviceId given.
                if (status.PMSId == pmsId && !string.IsNullOrEmpty(status.DeviceId) && (customDeviceId == null || customDeviceId == status.DeviceId))
                {
                    DeviceId = status.DeviceId;
                }
                else
                {
                    // Example: with no customDeviceId, a device named Shaker gets an id such as
                    // Shaker_3f2a9c1b, made from the first 8 hex digits of a new GUID.
                    DeviceId = customDeviceId ?? DeviceName + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    // Reset sends the new DeviceId together with the LockId, EventReceiverUri and
                    // PMSId already set.
                    Reset();
                }
            }
            catch
            {
                // A failure of the status step or of Reset also closes the client before the
                // exception is rethrown.
                CloseClient();
                throw;
            }
        }

        public string ContractName { get; }

        public OperationDescriptionCollection Operations { get; }

        public string DeviceName { get; protected set; }

        public Uri DeviceEndpointUri { get; }

        public string LockId { get; set; }

        /// <summary>
        /// Response timeout in ms; -1: the duration the device announces plus the extra timeout.
        /// </summary>
        public int ResponseTimeout { get; set; }

        public string Version { get; }

        public string SerialNumber { get; }

        public string DeviceId { get; }

        public string EventReceiverUri { get; }

        public string PMSId { get; }

        public event EventHandler<StatusEventArgs> StatusEvent;

        public event EventHandler<DataEventArgs> DataEvent;

        public event EventHandler Disposed;

        public event EventHandler<GetStatusIdDeviationEventArgs> GetStatusIdDeviation;

        public abstract ResponseValue Execute(string commandId, string[] parameter);

        public abstract ResponseValue Execute(string commandId, int? requestId, string lockId, string[] parameter, int responseTimeout);

        internal void RaiseStatusEvent(SiLAReturnValue returnValue, string eventDescription)
        {
            // The event arguments are built only when a handler is attached, and the handlers run
            // on the calling thread before this returns.
            StatusEvent?.Invoke(this, new StatusEventArgs(this, returnValue, new EventDescription(eventDescription)));
        }

        internal void RaiseDataEvent(PendingRequest request, string dataValue)
        {
            // The data text is parsed only when a handler is attached. Malformed XML then throws
            // out of this method, while an empty text gives ResponseData without content.
            DataEvent?.Invoke(this, new DataEventArgs(this, request.CommandId, request.RequestId, ResponseData.Parse(dataValue)));
        }

        public ResponseValue Reset()
        {
            // The array follows the parameter order of ResetBeginInvoke: no requestId, then
            // LockId, DeviceId, EventReceiverUri, PMSId, no error handling timeout, and simulation
            // mode off.
            return __Execute("Reset", new object[] { null, LockId, DeviceId, EventReceiverUri, PMSId, null, false }, ResponseTimeout);
        }

        public ResponseValue Initialize()
        {
            // Like Abort, Pause, DoContinue and UnlockDevice, this sends only a null requestId and
            // the current LockId.
            return __Execute("Initialize", new object[] { null, LockId }, ResponseTimeout);
        }

        public ResponseValue Abort()
        {
            return __Execute("Abort", new object[] { null, LockId }, ResponseTimeout);
        }

        public ResponseValue Pause()
        {
            return __Execute("Pause", new object[] { null, LockId }, ResponseTimeout);
        }

        public ResponseValue DoContinue()
        {
            return __Execute("DoContinue", new object[] { null, LockId }, ResponseTimeout);
        }

        public ResponseValue LockDevice()
        {
            // The lockTimeout slot is null; the other slots follow the parameter order of
            // LockDeviceBeginInvoke.
            return __Execute("LockDevice", new object[] { null, LockId, null, EventReceiverUri, PMSId }, ResponseTimeout);
        }

        public ResponseValue UnlockDevice()
        {
            return __Execute("UnlockDevice", new object[] { null, LockId }, ResponseTimeout);
        }

        /// <summary>
        /// Reads the status; raises GetStatusIdDeviation when the device reports another deviceId or PMSId.
        /// </summary>
        public SiLAReturnValue GetStatus(out Status status)
        {
            SiLAReturnValue rv = GetStatus(null, out status);
            // The ids are compared as ordinal strings, so a deviceId that differs only in case
            // counts as a deviation. Handlers run before the return value is passed back.
            if (status.DeviceId != DeviceId || status.PMSId != PMSId)
            {
                GetStatusIdDeviation?.Invoke(this, new GetStatusIdDeviationEventArgs(DeviceId, status.DeviceId, PMSId, status.PMSId));
            }
            return rv;
        }

        public SiLAReturnValue GetDeviceIdentification(out DeviceIdentification deviceIdentification)
        {
            // This uses the current LockId, which may have been changed since construction.
            return GetDeviceIdentification(LockId, out deviceIdentification);
        }

        public IAsyncResult ResetBeginInvoke(int? requestId, string lockId, string deviceId, string eventReceiverUri, string pmsId, TimeSpan? errorHandlingTimeout,
                                             bool simulationMode, AsyncCallback callback)
        {
            // Unlike the synchronous wrappers, the BeginInvoke methods send the ids the caller
            // passes rather than the device's properties; only ResponseTimeout comes from the
            // device.
            return BeginInvoke("Reset", new object[] { requestId, lockId, deviceId, eventReceiverUri, pmsId, errorHandlingTimeout, simulationMode }, callback, ResponseTimeout);
        }

        public IAsyncResult InitializeBeginInvoke(int? requestId, string lockId, AsyncCallback callback)
        {
            return BeginInvoke("Initialize", new object[] { requestId, lockId }, callback, ResponseTimeout);
        }

        public IAsyncResult AbortBeginInvoke(int? requestId, string lockId, AsyncCallback callback)
        {
            return BeginInvoke("Abort", new object[] { requestId, lockId }, callback, ResponseTimeout);
        }

        public IAsyncResult PauseBeginInvoke(int? requestId, string lockId, AsyncCallback callback)
        {
            return BeginInvoke("Pause", new object[] { requestId, lockId }, callback, ResponseTimeout);
        }

        public IAsyncResult DoContinueBeginInvoke(int? requestId, string lockId, AsyncCallback callback)
        {
            return BeginInvoke("DoContinue", new object[] { requestId, lockId }, callback, ResponseTimeout);
        }

        public IAsyncResult LockDeviceBeginInvoke(int? requestId, string lockId, TimeSpan? lockTimeout, string eventReceiverUri, string pmsId, AsyncCallback callback)
        {
            return BeginInvoke("LockDevice", new object[] { requestId, lockId, lockTimeout, eventReceiverUri, pmsId }, callback, ResponseTimeout);
        }

        public IAsyncResult UnlockDeviceBeginInvoke(int? requestId, string lockId, AsyncCallback callback)
        {
            return BeginInvoke("UnlockDevice", new object[] { requestId, lockId }, callback, ResponseTimeout);
        }

        public ResponseValue<ResponseData> GetParameters()
        {
            // The property commands without an explicit requestId send none, and take LockId and
            // ResponseTimeout from the device.
            return GetParameters(null, LockId, ResponseTimeout);
        }

        public ResponseValue<ResponseData> GetParameters(int? requestId, string lockId, int responseTimeout)
        {
            return __Execute("GetParameters", new object[] { requestId, lockId }, responseTimeout);
        }

        public ResponseValue SetParameters(string paramsXml)
        {
            return SetParameters(null, LockId, paramsXml, ResponseTimeout);
        }

        public ResponseValue SetParameters(int? requestId, string lockId, string paramsXml, int responseTimeout)
        {
            return __Execute("SetParameters", new object[] { requestId, lockId, paramsXml }, responseTimeout);
        }

        public ResponseValue<ResponseData> GetConfiguration(int? configLevel = null, string password = null)
        {
            return GetConfiguration(null, LockId, configLevel, password, ResponseTimeout);
        }

        public ResponseValue<ResponseData> GetConfiguration(int? requestId, string lockId, int? configLevel, string password, int responseTimeout)
        {
            return __Execute("GetConfiguration", new object[] { requestId, lockId, configLevel, password }, responseTimeout);
        }

        public ResponseValue SetConfiguration(int? configLevel = null, string password = null, string parSet = null)
        {
            return SetConfiguration(null, LockId, configLevel, password, parSet, ResponseTimeout);
        }

        public ResponseValue SetConfiguration(int? requestId, string lockId, int? configLevel, string password, string parSet, int responseTimeout)
        {
            return __Execute("SetConfiguration", new object[] { requestId, lockId, configLevel, password, parSet }, responseTimeout);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;
            if (disposing)
            {
                // Disposed is raised only on an explicit Dispose, after the client has been
                // closed.
                CloseClient();
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
