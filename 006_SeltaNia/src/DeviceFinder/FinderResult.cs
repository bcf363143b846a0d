/*
 * Describes what device discovery sends and gets back, and helps with IPv4 subnets. A device's
 * reply, given through IFinderData, and the address it answered from go into FinderResult, which
 * takes over each reply value in its constructor and never changes them afterwards.
 * FinderFoundEventArgs carries one such result to event handlers. The subnet helpers work byte by
 * byte on the address and the mask, so both must be of the same address family.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.NetworkInformation;

namespace SeltaNia.DeviceFinder
{
    /// <summary>
    /// How the discovery request is meant; ExtendedDiscoveryReply also asks devices configured for another subnet.
    /// </summary>
    public enum RequestMethod : byte
    {
        Broadcast = 1,
        Unicast = 2,
        ExtendedDiscoveryReply = 3
    }

    /// <summary>
    /// How a device answers: Unicast to the sender, Multicast / ExtendedDiscoveryTermination by broadcast on its subnet.
    /// </summary>
    public enum ResponseMethod : byte
    {
        Unicast = 1,
        Multicast = 2,
        ExtendedDiscoveryTermination = 3
    }

    /// <summary>
    /// The content of a device's discovery reply.
    /// </summary>
    public interface IFinderData
    {
        string Name { get; }
        string Type { get; }
        string Build { get; }
        string Firmware { get; }
        PhysicalAddress Mac { get; }
        IPAddress IPv4Mask { get; }
        IPAddress IPv4Gateway { get; }
        ReadOnlyCollection<IPAddress> Dns { get; }
        int SoapServicePort { get; }
        bool DhcpEnabled { get; }
    }

    /// <summary>
    /// A device found: its reply and the address it answered from.
    /// </summary>
    public class FinderResult
    {
        public FinderResult(IFinderData data, IPAddress address)
        {
            // Only data is checked; a null address is kept, and ToString then prints "Name ()".
            if (data == null) throw new ArgumentNullException(nameof(data));
            Name = data.Name;
            Type = data.Type;
            Build = data.Build;
            Firmware = data.Firmware;
            Mac = data.Mac;
            IPv4Mask = data.IPv4Mask;
            IPv4Gateway = data.IPv4Gateway;
            Dns = data.Dns;
            SoapServicePort = data.SoapServicePort;
            DhcpEnabled = data.DhcpEnabled;
            // The address comes from the caller and not from the reply data, because IFinderData
            // has no address member.
            IPv4Address = address;
        }

        public string Name { get; }
        public IPAddress IPv4Address { get; }
        public int SoapServicePort { get; }
        public string Build { get; }
        public PhysicalAddress Mac { get; }
        public string Type { get; }
        public string Firmware { get; }
        public IPAddress IPv4Mask { get; }
        public IPAddress IPv4Gateway { get; }
        public bool DhcpEnabled { get; }
        public ReadOnlyCollection<IPAddress> Dns { get; }

        public override string ToString()
        {
            return Name + " (" + IPv4Address + ")";
        }
    }

    public class FinderFoundEventArgs : EventArgs
    {
        public FinderFoundEventArgs(FinderResult finderResult)
        {
            FinderResult = finderResult;
        }

        public FinderResult FinderResult { get; }
    }

    /// <summary>
    /// Subnet arithmetic on IPv4 addresses.
    /// </summary>
    public static class IPAddressExtensions
    {
        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            byte[] a = address.GetAddressBytes(), m = subnetMask.GetAddressBytes();
            for (int i = 0; i < a.Length; i++) a[i] &= m[i];
            return new IPAddress(a);
        }

        public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress subnetMask)
        {
            byte[] a = address.GetAddressBytes(), m = subnetMask.GetAddressBytes();
            for (int i = 0; i < a.Length; i++) a[i] |= (byte)~m[i];
            return new IPAddress(a);
        }

        public static bool IsInSameSubnet(this IPAddress address, IPAddress subnetAddress, IPAddress subnetMask)
        {
            return subnetAddress.GetNetworkAddress(subnetMask).Equals(address.GetNetworkAddress(subnetMask));
        }
    }
}
