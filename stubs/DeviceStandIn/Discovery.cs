// Device stand-in (not the real device): answers the UDP discovery on port 4711 with the 134-byte reply (name, build,
// firmware, article number, SOAP port, network settings, MAC), and serves its log and trace files by FTP (port 21,
// anonymous) through Debian's python3-pyftpdlib.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    internal sealed class Discovery
    {
        private const int Port = 4711;
        private readonly Device _device;
        private readonly byte[] _preamble;

        public Discovery(Device device)
        {
            _device = device;
            _preamble = new byte[] { 1 }.Concat(Encoding.ASCII.GetBytes(device.Kind.ToUpperInvariant())).Concat(new byte[] { 2 }).ToArray();
        }

        public void Start()
        {
            UdpClient own = Bind(_device.Settings.Ip);
            UdpClient broadcast = Bind(Broadcast());
            new Thread(() => Listen(broadcast, own)) { IsBackground = true, Name = "discovery broadcast" }.Start();
            new Thread(() => Listen(own, own)) { IsBackground = true, Name = "discovery" }.Start();
        }

        private IPAddress Broadcast()
        {
            byte[] a = _device.Settings.Ip.GetAddressBytes(), m = _device.Settings.Mask.GetAddressBytes();
            return new IPAddress(a.Select((b, i) => (byte)(b | ~m[i])).ToArray());
        }

        private static UdpClient Bind(IPAddress address)
        {
            var client = new UdpClient(AddressFamily.InterNetwork);
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.EnableBroadcast = true;
            client.Client.Bind(new IPEndPoint(address, Port));
            return client;
        }

        /// <summary>A request is SOH, the device kind or nothing, STX, request method, response method.</summary>
        private void Listen(UdpClient receiver, UdpClient sender)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] request = receiver.Receive(ref from);
                if (request.Length >= 134 || request.Length < 4 || request[0] != 1) continue;
                int stx = Array.IndexOf(request, (byte)2, 1);
                bool mine = stx == 1 || request.Take(stx + 1).SequenceEqual(_preamble);
                if (stx < 0 || !mine || stx + 2 >= request.Length) continue;
                byte responseMethod = request[stx + 2];
                var to = responseMethod == 1 ? from : new IPEndPoint(Broadcast(), Port);
                byte[] reply = Reply();
                sender.Send(reply, reply.Length, to);
                Log.Write("discovery request from " + from + ", reply to " + to);
            }
        }

        private byte[] Reply()
        {
            var reply = new byte[134];
            Action<int, int, string> text = (offset, length, value) => Encoding.ASCII.GetBytes(value, 0, Math.Min(length, value.Length), reply, offset);
            Array.Copy(_preamble, reply, _preamble.Length);
            text(16, 16, _device.Name);
            text(32, 16, _device.Build);
            text(48, 32, _device.Firmware);
            BitConverter.GetBytes((uint)(_device.Kind == "odtc" ? 4100 : 5100)).CopyTo(reply, 80);
            BitConverter.GetBytes((ushort)8080).CopyTo(reply, 84);
            reply[111] = 0;
            _device.Settings.Mask.GetAddressBytes().CopyTo(reply, 112);
            _device.Settings.Gateway.GetAddressBytes().CopyTo(reply, 116);
            _device.Settings.Gateway.GetAddressBytes().CopyTo(reply, 120);
            _device.Mac.CopyTo(reply, 128);
            return reply;
        }

        private const string FtpServer =
            "import os, sys, threading, time\n" +
            "from pyftpdlib.authorizers import DummyAuthorizer\n" +
            "from pyftpdlib.handlers import FTPHandler\n" +
            "from pyftpdlib.servers import FTPServer\n" +
            "authorizer = DummyAuthorizer()\n" +
            "authorizer.add_anonymous(sys.argv[2])\n" +
            "FTPHandler.authorizer = authorizer\n" +
            "server = FTPServer((sys.argv[1], 21), FTPHandler)\n" +
            "parent = os.getppid()\n" +
            "def watch():\n" +
            "    while os.getppid() == parent: time.sleep(1)\n" +
            "    os._exit(0)\n" +
            "threading.Thread(target=watch, daemon=True).start()\n" +
            "server.serve_forever()\n";

        /// <summary>Serves the log folder by FTP; the server ends with the stand-in.</summary>
        public static void ServeLogs(Settings settings)
        {
            var info = new ProcessStartInfo("/usr/bin/python3", "-c \"" + FtpServer.Replace("\"", "\\\"") + "\" " + settings.Ip + " \"" + settings.LogRoot + "\"")
            {
                UseShellExecute = false
            };
            try
            {
                Process.Start(info);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                Log.Write("FTP server not started: " + e.Message);
            }
        }
    }
}
