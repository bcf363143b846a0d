/*
 * Resolves an IPv4 address to a hardware address through the Windows SendARP function, turning
 * both a nonzero return code and any thrown exception into false plus an error text, so callers
 * never see an exception.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Utilities
{
    /// <summary>
    /// IP helper functions of Windows.
    /// </summary>
    public static class IpHlpApi
    {
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        private static extern int SendARP(uint destIp, uint srcIp, byte[] macAddr, ref uint physicalAddrLen);

        /// <summary>
        /// Resolves the MAC address of an IPv4 address with an ARP request.
        /// </summary>
        public static bool SendARP(IPAddress ip, out PhysicalAddress mac, out string error)
        {
            mac = null;
            error = null;
            try
            {
                var buffer = new byte[6];
                uint length = (uint)buffer.Length;
                // BitConverter reads the address bytes in memory order, which on a little-endian
                // host keeps the network byte order the native call expects; a source of 0 passes
                // no source address.
                int result = SendARP(BitConverter.ToUInt32(ip.GetAddressBytes(), 0), 0, buffer, ref length);
                // A nonzero result is a Win32 error code; mac stays null.
                if (result != 0)
                {
                    error = "SendARP failed with error " + result;
                    return false;
                }
                mac = new PhysicalAddress(buffer);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
