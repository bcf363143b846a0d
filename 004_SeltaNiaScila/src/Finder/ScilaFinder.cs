/*
 * Finds Scila devices through the base Finder, supplying this device's preamble, ScilaBPackage as
 * the reply type and port 4711 as the default on both sides. The constructors configure a Finder
 * instance. The static overloads all call the base SearchDevices and differ only in the interface
 * id, the request and response methods, and the ports they pass.
 */
using System;
using System.Net.NetworkInformation;
using SeltaNia.DeviceFinder;

namespace SeltaNia.Scila.Finder
{
	public sealed class ScilaFinder : DeviceFinder.Finder
	{
		/// <summary>
		/// Used as the local port by the parameterless constructors and by every static overload
		/// that has no explicit port arguments.
		/// </summary>
		private const int LOCAL_PORT = 4711;
		private const int REMOTE_PORT = 4711;

		public ScilaFinder() : this(LOCAL_PORT) { }
		public ScilaFinder(int port) : base(port)
		{
			// The same preamble literal is repeated in each constructor and search method, so a
			// change must be made in all of them.
			Preamble = new byte[] { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };
			PackageType = typeof(ScilaBPackage);

		}
		public ScilaFinder(NetworkInterface nic) : this(nic, LOCAL_PORT) { }
		public ScilaFinder(NetworkInterface nic, int port) : base(nic, port)
		{
			Preamble = new byte[] { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };
			PackageType = typeof(ScilaBPackage);
		}

		/// <summary>
		/// Passes no interface id and asks for a broadcast request with unicast replies.
		/// </summary>
		[Obsolete("Use SearchDevicesExtended")]
		public static FinderResult[] SearchDevices(int timeout = 2000)
		{
			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };
			return SearchDevices(null, RequestMethod.Broadcast, ResponseMethod.Unicast, typeof(ScilaBPackage), preamble, LOCAL_PORT, REMOTE_PORT, timeout);
		}

		/// <summary>
		/// Unlike the obsolete overloads, this one requires a nic and sends the request unicast on
		/// that interface.
		/// </summary>
		public static FinderResult[] SearchDevices(NetworkInterface nic, int timeout = 2000)
		{
			if (nic == null) throw new ArgumentNullException(nameof(nic));

			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };

			return SearchDevices(nic.Id,
				RequestMethod.Unicast,
				ResponseMethod.Unicast,
				typeof(ScilaBPackage),
				preamble,
				LOCAL_PORT,
				REMOTE_PORT,
				timeout);
		}


		[Obsolete("Use SearchDevicesExtended")]
		public static FinderResult[] SearchDevices(int localPort, int remotePort, int timeout = 2000)
		{
			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };
			return SearchDevices(null, RequestMethod.Broadcast, ResponseMethod.Unicast, typeof(ScilaBPackage), preamble, localPort, remotePort, timeout);
		}

		public static FinderResult[] SearchDevices(int localPort, int remotePort, NetworkInterface nic, int timeout = 2000)
		{
			if (nic == null) throw new ArgumentNullException(nameof(nic));

			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };

			return SearchDevices(nic.Id,
				RequestMethod.Unicast,
				ResponseMethod.Unicast,
				typeof(ScilaBPackage),
				preamble,
				localPort,
				remotePort,
				timeout);
		}

		/// <summary>
		/// nic may be null, in which case a null interface id is passed. The request is broadcast
		/// and replies are requested as multicast.
		/// </summary>
		public static FinderResult[] SearchDevicesExtended(NetworkInterface nic, int timeout = 2000)
		{
			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };

			return SearchDevices(nic?.Id,
				RequestMethod.Broadcast,
				ResponseMethod.Multicast,
				typeof(ScilaBPackage),
				preamble,
				LOCAL_PORT,
				REMOTE_PORT,
				timeout);
		}


		public static FinderResult[] SearchDevicesExtended(int localPort, int remotePort, NetworkInterface nic, int timeout = 2000)
		{
			byte[] preamble = { 1, 0x53, 0x43, 0x49, 0x4C, 0x41, 0x02 };

			return SearchDevices(nic?.Id,
				RequestMethod.Broadcast,
				ResponseMethod.Multicast,
				typeof(ScilaBPackage),
				preamble,
				localPort,
				remotePort,
				timeout);
		}
	}
}
