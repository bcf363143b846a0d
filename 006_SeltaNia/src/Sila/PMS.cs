/*
 * Runs the PMS side of SiLA: it builds device clients from WSDL, registers devices, hosts the
 * event receiver and queries devices directly over raw SOAP. Each PMS registers itself in a static
 * table under a new PMSId so that Find can locate it. Commands take ids from NextRequestId and are
 * parked in _pending by AddPending. Response and error events remove and complete them, data
 * events go to the device of a request while it is still pending, and events that match nothing
 * raise the Uncertain events. The receiver restarts itself when the IPv4 address of its NIC
 * changes.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Web.Services.Discovery;
using System.Xml;
using System.Xml.Linq;
using SeltaNia.Response;

namespace SeltaNia
{
    /// <summary>
    /// Marks a process management system (PMS) that devices are created for.
    /// </summary>
    public interface IPMS
    {
        string PMSId { get; }
    }

    /// <summary>
    /// Connects devices to a PMS: builds the client of a device from its WSDL and registers devices.
    /// </summary>
    public interface IConnect
    {
        void Connect(Uri wsdl, out Assembly assembly, out string className, out OperationDescriptionCollection operations, out ServiceEndpoint serviceEndpoint);

        void Connect(SiLADevice device);
    }

    /// <summary>
    /// The SiLA process management system: builds the clients of the devices and receives their events.
    /// </summary>
    public class PMS : IPMS, IConnect
    {
        internal static readonly XNamespace SiLANs = "http://sila.coop";
        /// <summary>
        /// The constructor adds each new PMS here and Find looks it up; this class never removes
        /// entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, PMS> Instances = new ConcurrentDictionary<string, PMS>();
        /// <summary>
        /// Static, so request ids are unique across all PMS instances in the process; the seed is
        /// the low 16 bits of the tick count, so the first id lies between 1 and 65536.
        /// </summary>
        private static int _lastRequestId = Environment.TickCount & 0xFFFF;
        private readonly ConcurrentDictionary<int, PendingRequest> _pending = new ConcurrentDictionary<int, PendingRequest>();
        /// <summary>
        /// Serves as the set of connected devices, which OnStatusEvent searches by DeviceId.
        /// </summary>
        private readonly ConcurrentDictionary<SiLADevice, bool> _devices = new ConcurrentDictionary<SiLADevice, bool>();
        /// <summary>
        /// Guards _host and the saved NIC id, port and path, so starts, stops and restarts after
        /// address changes do not overlap.
        /// </summary>
        private readonly object _receiverSync = new object();
        private ServiceHost _host;
        private string _nicId;
        private ushort _port;
        private string _path;

        public PMS()
        {
            // The N format gives 32 hex digits without dashes.
            PMSId = "PMS_" + Guid.NewGuid().ToString("N");
            ProxyConfiguration = ProxySetting.NoProxy;
            Instances[PMSId] = this;
        }

        public string PMSId { get; }

        /// <summary>
        /// True while the event receiver runs.
        /// </summary>
        public bool EventReceiverStatus
        {
            get { return _host != null; }
        }

        /// <summary>
        /// The address devices send their events to.
        /// </summary>
        public Uri EventReceiverUri { get; private set; }

        /// <summary>
        /// Reuse a client compiled earlier for the same WSDL.
        /// </summary>
        public bool CacheAssembly { get; set; }

        public IWebProxy Proxy { get; set; }

        public ProxySetting ProxyConfiguration { get; set; }

        public event EventHandler<UncertainResponseEventArgs> UncertainResponseEvent;

        public event EventHandler<UncertainStatusEventArgs> UncertainStatusEvent;

        public event EventHandler<UncertainDataEventArgs> UncertainDataEvent;

        public event EventHandler<AddressChangedEventArgs> OnEventReceiverAddressChanged;

        internal static PMS Find(string pmsId)
        {
            // A null id returns null at once, because ConcurrentDictionary rejects null keys.
            return pmsId != null && Instances.TryGetValue(pmsId, out PMS pms) ? pms : null;
        }

        void IConnect.Connect(Uri wsdl, out Assembly assembly, out string className, out OperationDescriptionCollection operations, out ServiceEndpoint serviceEndpoint)
        {
            if (wsdl == null) throw new ArgumentNullException(nameof(wsdl));
            string text;
            try
            {
                using (var client = new WebClient())
                {
                    // NoProxy downloads directly, IE uses the system proxy, and any other setting
                    // uses the Proxy property as it stands.
                    client.Proxy = ProxyConfiguration == ProxySetting.NoProxy ? null
                                   : ProxyConfiguration == ProxySetting.IE ? WebRequest.GetSystemWebProxy() : Proxy;
                    client.Encoding = Encoding.UTF8;
                    text = client.DownloadString(wsdl);
                }
                var metadata = new MetadataSet();
                using (var reader = new StringReader(text))
                {
                    // The downloaded WSDL is parsed into a ServiceDescription and wrapped as
                    // metadata, so WsdlImporter works from this text instead of fetching it again.
                    metadata.MetadataSections.Add(MetadataSection.CreateFromServiceDescription(System.Web.Services.Description.ServiceDescription.Read(reader)));
                }
                var importer = new WsdlImporter(metadata);
                // Only the first contract is used, and its endpoint is the first one whose
                // contract has the same name; First throws when either is missing, and the catch
                // below turns that into a ConnectException.
                ContractDescription contract = importer.ImportAllContracts().First();
                serviceEndpoint = importer.ImportAllEndpoints().First(e => e.Contract.Name == contract.Name);
                className = contract.Name;
                operations = contract.Operations;
                // CacheAssembly is passed on so that a client built earlier for the same WSDL can
                // be reused.
                assembly = ClientGenerator.GetAssembly(text, className, CacheAssembly);
            }
            catch (ConnectException)
            {
                // ConnectException is rethrown unchanged so that it is not wrapped twice.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure in downloading, parsing, importing or compiling becomes a
                // ConnectException that names the WSDL and keeps the original as its inner
                // exception.
                throw new ConnectException("Cannot connect to " + wsdl + ": " + e.Message, e);
            }
        }

        void IConnect.Connect(SiLADevice device)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));
            if (device.PMSId != PMSId) throw new InvalidOperationException("The device was created for another PMS.");
            // TryAdd refuses a device that is already present, so each device is registered once;
            // the Disposed handler removes it again.
            if (!_devices.TryAdd(device, true)) throw new InvalidOperationException("The device is already connected to this PMS.");
            device.Disposed += (s, e) => _devices.TryRemove(device, out bool _);
        }

        internal int NextRequestId()
        {
            // Masking with int.MaxValue clears the sign bit, so ids never go negative after the
            // counter wraps: an increment to int.MinValue gives 0.
            return Interlocked.Increment(ref _lastRequestId) & int.MaxValue;
        }

        internal void AddPending(PendingRequest request)
        {
            // The indexer replaces any earlier request with the same id instead of failing.
            _pending[request.RequestId] = request;
        }

        internal void RemovePending(int requestId)
        {
            _pending.TryRemove(requestId, out PendingRequest _);
        }

        /// <summary>
        /// Starts the event receiver at http://&lt;IPv4 address of the NIC&gt;:port/path.
        /// </summary>
        public void StartEventReceiver(string nicId, ushort port, string path)
        {
            lock (_receiverSync)
            {
                // One host per PMS; starting again without a stop throws.
                if (_host != null) throw new EventReceiverException("EventReceiver is already started.");
                NetworkInterface nic = GetNIC(nicId) ?? throw new EventReceiverException("Network interface " + nicId + " not found.");
                // The first IPv4 unicast address of the NIC is used, and IPv6 addresses are
                // skipped.
                IPAddress address = nic.GetIPProperties().UnicastAddresses.Select(a => a.Address)
                                       .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                                    ?? throw new EventReceiverException("Network interface " + nic.Name + " has no IPv4 address.");
                var uri = new Uri("http://" + address + ":" + port + "/" + path);
                var host = new ServiceHost(new EventReceiver(this), uri);
                // An empty relative address places the endpoint exactly at the base URI built
                // above.
                host.AddServiceEndpoint(typeof(IEventReceiver), new BasicHttpBinding(), "");
                try
                {
                    // A host that fails to open is aborted and its error is wrapped in an
                    // EventReceiverException; a denied address gets its own message.
                    host.Open();
                }
                catch (AddressAccessDeniedException e)
                {
                    host.Abort();
                    throw new EventReceiverException("No access to " + uri + ".", e);
                }
                catch (Exception e)
                {
                    host.Abort();
                    throw new EventReceiverException("EventReceiver could not be started at " + uri + ": " + e.Message, e);
                }
                // These fields are stored only after Open succeeds, so a failed start leaves the
                // receiver stopped and the values from the previous start in place.
                _host = host;
                _nicId = nicId;
                _port = port;
                _path = path;
                EventReceiverUri = uri;
                // Subscribed here and removed in StopEventReceiver, so there is one handler per
                // running host; the handler restarts the host through these same two methods.
                NetworkChange.NetworkAddressChanged += NetworkAddressChanged;
            }
        }

        public void StopEventReceiver()
        {
            lock (_receiverSync)
            {
                if (_host == null) return;
                NetworkChange.NetworkAddressChanged -= NetworkAddressChanged;
                try
                {
                    _host.Close();
                }
                catch (Exception e)
                {
                    _host.Abort();
                    throw new EventReceiverException("EventReceiver could not be stopped: " + e.Message, e);
                }
                finally
                {
                    // _host is cleared even when Close fails, so the receiver counts as stopped
                    // and can be started again after the exception.
                    _host = null;
                }
            }
        }

        private void NetworkAddressChanged(object sender, EventArgs e)
        {
            Uri old = EventReceiverUri;
            // Compares the first IPv4 address the NIC has now with the host of the current URI; it
            // returns if the NIC has none, no receiver was ever started, or the address is
            // unchanged.
            IPAddress address = GetNIC(_nicId)?.GetIPProperties().UnicastAddresses.Select(a => a.Address)
                                              .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            if (address == null || old == null || old.Host == address.ToString()) return;
            try
            {
                // Stop and start each take _receiverSync on their own, so another thread can act
                // between them; a failed restart is swallowed, leaving the receiver stopped and
                // raising no address event.
                StopEventReceiver();
                StartEventReceiver(_nicId, _port, _path);
            }
            catch (EventReceiverException)
            {
                return;
            }
            // Handlers get both the old and the new URI.
            OnEventReceiverAddressChanged?.Invoke(this, new AddressChangedEventArgs(old, EventReceiverUri));
        }

        internal void OnResponseEvent(int requestId, SiLAReturnValue returnValue, string responseData)
        {
            // TryRemove lets each request complete only once; a second response for the same id,
            // or one for an unknown id, goes to UncertainResponseEvent.
            if (_pending.TryRemove(requestId, out PendingRequest request))
            {
                request.Complete(returnValue, responseData);
            }
            else
            {
                UncertainResponseEvent?.Invoke(this, new UncertainResponseEventArgs(requestId, returnValue, responseData));
            }
        }

        internal void OnStatusEvent(string deviceId, SiLAReturnValue returnValue, string eventDescription)
        {
            // A linear search over connected devices; the first one with a matching DeviceId
            // receives the event.
            SiLADevice device = _devices.Keys.FirstOrDefault(d => d.DeviceId == deviceId);
            if (device != null)
            {
                device.RaiseStatusEvent(returnValue, eventDescription);
            }
            else
            {
                UncertainStatusEvent?.Invoke(this, new UncertainStatusEventArgs(deviceId, returnValue, eventDescription));
            }
        }

        internal void OnDataEvent(int requestId, string dataValue)
        {
            // TryGetValue leaves the request pending, so several data events can arrive before the
            // response event completes it.
            if (_pending.TryGetValue(requestId, out PendingRequest request))
            {
                request.Device.RaiseDataEvent(request, dataValue);
            }
            else
            {
                UncertainDataEvent?.Invoke(this, new UncertainDataEventArgs(requestId, dataValue));
            }
        }

        /// <summary>
        /// The network interface with the given id, or null.
        /// </summary>
        public static NetworkInterface GetNIC(string nicId)
        {
            // Ids are compared case-sensitively, and a null id matches no interface.
            return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Id == nicId);
        }

        public static SiLAReturnValue GetDeviceIdentification(IPAddress ip, int port, string lockId, out DeviceIdentification deviceIdentification)
        {
            // Uses a timeout of 10000 ms, that is 10 seconds.
            return GetDeviceIdentification(ip, port, lockId, out deviceIdentification, 10000);
        }

        /// <summary>
        /// Asks the device at ip:port for its identification; needs no WSDL.
        /// </summary>
        public static SiLAReturnValue GetDeviceIdentification(IPAddress ip, int port, string lockId, out DeviceIdentification deviceIdentification, int timeoutMs)
        {
            // Sends requestId 1 and the lockId as raw SOAP, so no client needs to be built; Probe
            // throws ConnectException when the network or parsing fails.
            XElement answer = Probe(ip, port, timeoutMs, "GetDeviceIdentification",
                                    new XElement(SiLANs + "requestId", 1), new XElement(SiLANs + "lockId", lockId));
            deviceIdentification = null;
            // deviceIdentification stays null when the answer has no deviceDescription; missing
            // fields inside it become null, and a missing SiLADeviceClass becomes 0.
            XElement d = answer.Element(SiLANs + "deviceDescription");
            if (d != null)
            {
                deviceIdentification = new DeviceIdentification
                {
                    SiLAInterfaceVersion = (string)d.Element(SiLANs + "SiLAInterfaceVersion"),
                    SiLADeviceClass = (int?)d.Element(SiLANs + "SiLADeviceClass") ?? 0,
                    SiLADeviceClassVersion = (string)d.Element(SiLANs + "SiLADeviceClassVersion"),
                    DeviceName = (string)d.Element(SiLANs + "DeviceName"),
                    Wsdl = (string)d.Element(SiLANs + "Wsdl"),
                    DeviceManufacturer = (string)d.Element(SiLANs + "DeviceManufacturer"),
                    DeviceSerialNumber = (string)d.Element(SiLANs + "DeviceSerialNumber"),
                    DeviceFirmwareVersion = (string)d.Element(SiLANs + "DeviceFirmwareVersion")
                };
            }
            // ReturnValue gives null when the answer has no result element.
            return ReturnValue(answer.Element(SiLANs + "GetDeviceIdentificationResult"));
        }

        public static Status GetStatus(IPAddress ip, int port)
        {
            return GetStatus(ip, port, 10000);
        }

        /// <summary>
        /// Asks the device at ip:port for its status; State.NotFound when nothing answers.
        /// </summary>
        public static Status GetStatus(IPAddress ip, int port, int timeoutMs)
        {
            XElement answer;
            try
            {
                answer = Probe(ip, port, timeoutMs, "GetStatus", new XElement(SiLANs + "requestId", 1));
            }
            catch (ConnectException e) when (e.InnerException is WebException w && w.Response == null)
            {
                return new Status { State = State.NotFound };
            }
            return new Status
            {
                DeviceId = (string)answer.Element(SiLANs + "deviceId"),
                State = Enum.TryParse((string)answer.Element(SiLANs + "state"), out State state) ? state : State.NotFound,
                SubStates = (string)answer.Element(SiLANs + "subStates"),
                Locked = (bool?)answer.Element(SiLANs + "locked") ?? false,
                PMSId = (string)answer.Element(SiLANs + "PMSId"),
                CurrentTime = (DateTime?)answer.Element(SiLANs + "currentTime") ?? DateTime.MinValue
            };
        }

        /// <summary>
        /// Reads the children in the element's own namespace, so it serves both replies and events;
        /// a missing returnCode or deviceClass becomes 0, a missing duration becomes zero through
        /// PT0S, and a malformed duration makes XmlConvert throw FormatException.
        /// </summary>
        internal static SiLAReturnValue ReturnValue(XElement e)
        {
            if (e == null) return null;
            return new SiLAReturnValue((int?)e.Element(e.Name.Namespace + "returnCode") ?? 0,
                                       (string)e.Element(e.Name.Namespace + "message"),
                                       XmlConvert.ToTimeSpan((string)e.Element(e.Name.Namespace + "duration") ?? "PT0S"),
                                       (int?)e.Element(e.Name.Namespace + "deviceClass") ?? 0);
        }

        private static XElement Probe(IPAddress ip, int port, int timeoutMs, string operation, params XElement[] parameters)
        {
            // Builds a SOAP 1.1 envelope holding the operation element, in the SiLA namespace,
            // with the given parameters, and writes it without formatting whitespace.
            string envelope = new XElement(SoapEnvelope + "Envelope", new XElement(SoapEnvelope + "Body", new XElement(SiLANs + operation, parameters)))
                .ToString(SaveOptions.DisableFormatting);
            var request = (HttpWebRequest)WebRequest.Create("http://" + ip + ":" + port + "/");
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // The SOAPAction value is the quoted SiLA namespace followed by a slash and the
            // operation name.
            request.Headers["SOAPAction"] = "\"" + SiLANs.NamespaceName + "/" + operation + "\"";
            // The same timeout covers connecting and each read or write, and no proxy is used
            // whatever ProxyConfiguration says.
            request.Timeout = timeoutMs;
            request.ReadWriteTimeout = timeoutMs;
            request.Proxy = null;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(envelope);
                using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
                SoapLog.Write("request " + operation + " to " + request.RequestUri, envelope);
                using (WebResponse response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    string text = reader.ReadToEnd();
                    SoapLog.Write("reply " + operation + " from " + request.RequestUri, text);
                    // Returns the first element named after the operation plus Response, wherever
                    // it sits in the reply; First throws InvalidOperationException when there is
                    // none, and the filter below wraps that as well.
                    return XElement.Parse(text).Descendants(SiLANs + (operation + "Response")).First();
                }
            }
            catch (Exception e) when (e is WebException || e is XmlException || e is InvalidOperationException || e is IOException)
            {
                throw new ConnectException(operation + " at " + ip + ":" + port + " failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// Static field initializers run before any static method of the type, so Probe can use
        /// this field even though it is declared last.
        /// </summary>
        private static readonly XNamespace SoapEnvelope = "http://schemas.xmlsoap.org/soap/envelope/";
    }
}
