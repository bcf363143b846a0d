/*
 * Describes how ODTC devices are found over UDP and how their reply is laid out. The finder
 * subclass only sets a six-byte preamble and names OdtcBPackage as the type each 134-byte reply is
 * marshalled into. The struct's fields follow the reply byte by byte, and its properties turn
 * those raw fields into the strings, addresses and numbers of IFinderData.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using SeltaNia.DeviceFinder;

namespace SeltaNia.Odtc.Finder
{
    /// <summary>
    /// Finds ODTCs: the discovery request and reply carry the preamble SOH "ODTC" STX.
    /// </summary>
    public sealed class OdtcFinder : DeviceFinder.Finder
    {
        public OdtcFinder(NetworkInterface nic, int port) : base(nic, port)
        {
            // Six bytes rather than the base class's two, so Finder treats this as a device
            // preamble: a reply must match all six bytes, and the request sent is these six bytes
            // plus the two method bytes.
            Preamble = new byte[] { 1, 0x4F, 0x44, 0x54, 0x43, 0x02 };
            PackageType = typeof(OdtcBPackage);
        }
    }

    /// <summary>
    /// The discovery reply of an ODTC.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 134)]
    public struct OdtcBPackage : IFinderData
    {
        /// <summary>
        /// Fields sit in wire order with no gaps: preamble 0–15, name 16–31, build 32–47, firmware
        /// 48–79, article number 80, port 84, other 86–109, DHCP 110–111, mask 112, gateway 116,
        /// DNS 120 and 124, MAC 128–133, which is 134 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] preamble;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string deviceName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string build;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string firmware;

        [MarshalAs(UnmanagedType.U4)] public uint articleNumber;

        [MarshalAs(UnmanagedType.U2)] public ushort soapServicePort;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] other;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] dhcpEnabled;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] networkMask;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] networkGateway;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] networkDns1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] networkDns2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] networkMac;

        public string Name => deviceName;
        public string Type => articleNumber.ToString(CultureInfo.InvariantCulture);
        public string Build => build;
        public string Firmware => firmware;
        public PhysicalAddress Mac => new PhysicalAddress(networkMac);
        public IPAddress IPv4Mask => new IPAddress(networkMask);
        public IPAddress IPv4Gateway => new IPAddress(networkGateway);
        public ReadOnlyCollection<IPAddress> Dns => new ReadOnlyCollection<IPAddress>(new[] { new IPAddress(networkDns1), new IPAddress(networkDns2) });
        public int SoapServicePort => soapServicePort;
        /// <summary>
        /// Reads only the second of the two DHCP bytes, reply offset 111, the same byte that
        /// Finder's generic Reply reads.
        /// </summary>
        public bool DhcpEnabled => BitConverter.ToBoolean(dhcpEnabled, 1);

        public Uri GetWsdlUri(IPAddress iPAddress)
        {
            if (iPAddress == null) throw new ArgumentNullException(nameof(iPAddress));
            return new Uri("http://" + iPAddress + "/odtc.wsdl");
        }
    }
}
