/*
 * Discovers devices by broadcasting a UDP request and reading fixed-size replies. A long-lived
 * listener runs on its own background thread and raises OnFound for each reply. SearchDevices
 * instead binds a short-lived socket, sends once and gathers replies until a deadline. Both paths
 * build requests with Send and filter replies with Parse. The length of the preamble picks the
 * mode: two bytes means any device and the shared Reply layout, while a longer preamble must match
 * exactly and the reply is marshalled into PackageType. Subclasses set Preamble and PackageType in
 * their constructor before any listening starts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SeltaNia.DeviceFinder
{
    /// <summary>
    /// Finds devices by UDP: sends a discovery request (preamble, request method, response method) to the broadcast
    /// address of the network interface's subnet (of every interface without one) and raises OnFound for each 134-byte
    /// reply that carries the preamble.
    /// Without a device preamble ({SOH, STX}) it asks every device and reads the common reply layout.
    /// </summary>
    public class Finder
    {
        /// <summary>
        /// Replies of any other length are dropped, including requests, which are the preamble plus
        /// two method bytes.
        /// </summary>
        private const int ReplySize = 134;
        /// <summary>
        /// Guards _client, so start, stop and broadcast each see one consistent socket.
        /// </summary>
        private readonly object _sync = new object();
        private NetworkInterface _nic;
        private int _port;
        private UdpClient _client;

        public Finder(int port) : this(null, port)
        {
        }

        public Finder(NetworkInterface nic, int port)
        {
            _nic = nic;
            _port = port;
            // The two-byte default puts Parse in any-device mode, where only the first byte of a
            // reply is compared.
            Preamble = new byte[] { 0x01, 0x02 };
        }

        public byte[] Preamble { get; protected set; }

        public Type PackageType { get; protected set; }

        public string NicId
        {
            get { return _nic?.Id; }
        }

        public event EventHandler<FinderFoundEventArgs> OnFound;

        public void StartListener()
        {
            lock (_sync)
            {
                // Starting while a socket is already open does nothing, so each running finder has
                // at most one listener thread.
                if (_client != null) return;
                _client = Bind(_port);
                // The thread keeps its own reference, so it goes on reading the socket it was
                // started with even after Restart or StopListener has replaced or cleared _client.
                UdpClient client = _client;
                // A background thread, so a listener that is never stopped does not keep the
                // process alive.
                new Thread(() => Listen(client)) { IsBackground = true, Name = "Finder" }.Start();
            }
        }

        public void StopListener()
        {
            lock (_sync)
            {
                // Closing makes the Receive blocked in Listen throw, which ends that thread.
                _client?.Close();
                _client = null;
            }
        }

        public void Restart(NetworkInterface nic, int port)
        {
            // Stops first, so the old socket releases the port before the new one binds, possibly
            // to the same port.
            StopListener();
            _nic = nic;
            _port = port;
            StartListener();
        }

        public void BroadcastRequest()
        {
            BroadcastRequest(RequestMethod.Unicast, ResponseMethod.Unicast);
        }

        public void BroadcastRequest(RequestMethod requestMethod, ResponseMethod responseMethod)
        {
            UdpClient client;
            lock (_sync)
            {
                // Only the read is locked; the send happens outside the lock, so a slow send does
                // not block start or stop.
                client = _client;
            }
            if (client == null) throw new InvalidOperationException("The listener is not started.");
            Send(client, _nic, requestMethod, responseMethod, Preamble, _port);
        }

        /// <summary>
        /// Sends one request and collects the replies for timeout ms.
        /// </summary>
        public static FinderResult[] SearchDevices(string nicId, RequestMethod requestMethod, ResponseMethod responseMethod, Type packageType, byte[] preamble,
                                                   int localPort, int remotePort, int timeout)
        {
            var results = new List<FinderResult>();
            NetworkInterface nic = nicId == null ? null : PMS.GetNIC(nicId);
            using (UdpClient client = Bind(localPort))
            {
                Send(client, nic, requestMethod, responseMethod, preamble, remotePort);
                // One deadline for the whole search; each Receive waits only for the time left.
                DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
                while (DateTime.UtcNow < end)
                {
                    // Socket.ReceiveTimeout treats 0 as infinite, so at least 1 ms is used. With a
                    // 500 ms timeout and 200 ms gone, the wait is 300 ms.
                    client.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.UtcNow).TotalMilliseconds);
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try
                    {
                        data = client.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        // A receive timeout, or any other socket error, ends the search with the
                        // replies gathered so far.
                        break;
                    }
                    FinderResult result = Parse(data, from, preamble, packageType);
                    // Replies are de-duplicated by MAC address, so a device answering on several
                    // interfaces is listed once.
                    if (result != null && !results.Any(r => r.Mac.Equals(result.Mac))) results.Add(result);
                }
            }
            return results.ToArray();
        }

        private static UdpClient Bind(int port)
        {
            var client = new UdpClient(AddressFamily.InterNetwork);
            // Set before Bind, so a second socket such as a SearchDevices call can bind the port a
            // listener already holds.
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.EnableBroadcast = true;
            client.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            return client;
        }

        private static void Send(UdpClient client, NetworkInterface nic, RequestMethod requestMethod, ResponseMethod responseMethod, byte[] preamble, int port)
        {
            // With the default preamble {1, 2}, the request is 4 bytes: 1, 2, requestMethod,
            // responseMethod.
            byte[] request = preamble.Concat(new[] { (byte)requestMethod, (byte)responseMethod }).ToArray();
            // A null interface means every interface that is up; the request then goes out once
            // per IPv4 address that has a mask.
            IEnumerable<NetworkInterface> nics = nic != null
                                                     ? new[] { nic }
                                                     : NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up);
            foreach (UnicastIPAddressInformation address in nics.SelectMany(n => n.GetIPProperties().UnicastAddresses)
                                                                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && a.IPv4Mask != null))
            {
                // Each target is the broadcast address that GetBroadcastAddress derives from that
                // address and its mask, on the remote port.
                client.Send(request, request.Length, new IPEndPoint(address.Address.GetBroadcastAddress(address.IPv4Mask), port));
            }
        }

        private void Listen(UdpClient client)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = client.Receive(ref from);
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // Preamble and PackageType are read for each reply, so the values a subclass
                // constructor sets are in effect.
                FinderResult result = Parse(data, from, Preamble, PackageType);
                // OnFound is raised on the listener thread, so handlers need their own
                // synchronisation or marshalling.
                if (result != null) OnFound?.Invoke(this, new FinderFoundEventArgs(result));
            }
        }

        /// <summary>
        /// A reply with the finder's preamble (any device's for {SOH, STX}) and the package size, else null (e.g. a request).
        /// </summary>
        private static FinderResult Parse(byte[] data, IPEndPoint from, byte[] preamble, Type packageType)
        {
            // A preamble of exactly two bytes means any device.
            bool anyDevice = preamble.Length == 2;
            // Only the first byte is checked here; in any-device mode it is the only check.
            if (data.Length != ReplySize || data[0] != preamble[0]) return null;
            // A device preamble must match byte for byte, e.g. all six bytes for the ODTC finder.
            if (!anyDevice && !data.Take(preamble.Length).SequenceEqual(preamble)) return null;
            IFinderData reply;
            if (packageType == null)
            {
                reply = new Reply(data);
            }
            else
            {
                // the package may be marshalled with padding beyond the 134 bytes on the wire
                var buffer = new byte[Math.Max(ReplySize, Marshal.SizeOf(packageType))];
                data.CopyTo(buffer, 0);
                // Pinned so the buffer's address stays fixed while PtrToStructure reads from it.
                GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    reply = (IFinderData)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), packageType);
                }
                finally
                {
                    handle.Free();
                }
            }
            // The sender's address is taken from the UDP endpoint, not from the reply data.
            return new FinderResult(reply, from.Address);
        }

        /// <summary>
        /// The reply layout that all devices share, read without the device's package type.
        /// </summary>
        private sealed class Reply : IFinderData
        {
            private readonly byte[] _data;

            public Reply(byte[] data)
            {
                _data = data;
            }

            private string Text(int offset, int length)
            {
                // Cuts at the first NUL, so a field "ABC\0\0..." yields "ABC".
                return Encoding.ASCII.GetString(_data, offset, length).Split('\0')[0];
            }

            private IPAddress Address(int offset)
            {
                return new IPAddress(_data.Skip(offset).Take(4).ToArray());
            }

            public string Name => Text(16, 16);
            public string Build => Text(32, 16);
            public string Firmware => Text(48, 32);
            /// <summary>
            /// BitConverter reads bytes 80–83 in host byte order; the port at 84–85 is read the
            /// same way.
            /// </summary>
            public string Type => BitConverter.ToUInt32(_data, 80).ToString(System.Globalization.CultureInfo.InvariantCulture);
            public int SoapServicePort => BitConverter.ToUInt16(_data, 84);
            /// <summary>
            /// Only byte 111, the second byte of the two-byte DHCP field, decides the value; any
            /// non-zero value means true.
            /// </summary>
            public bool DhcpEnabled => _data[111] != 0;
            public IPAddress IPv4Mask => Address(112);
            public IPAddress IPv4Gateway => Address(116);
            public ReadOnlyCollection<IPAddress> Dns => new ReadOnlyCollection<IPAddress>(new[] { Address(120), Address(124) });
            public PhysicalAddress Mac => new PhysicalAddress(_data.Skip(128).Take(6).ToArray());
        }
    }
}
