/*
 * Builds Scila device proxies and SOAP service clients, and tells discovery and WSDL callers
 * whether a target is this device type. Each device path first asks the PMS, through IConnect, to
 * turn a WSDL address into a generated assembly, a contract namespace, an operation list and an
 * endpoint. It then builds a Scila or ScilaLabViewWrapper from those pieces and hands the new
 * device back to the PMS through a second Connect call. FinderResult overloads build the address
 * from the discovered IPv4 address, and the explicit interface members forward to the public
 * static methods.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory.API;
using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.Utilities;

namespace SeltaNia.Scila.Factory
{
	public sealed class ScilaFactory : IIDeviceFactory, IServiceFactory
	{

		#region Methods


		/// <summary>
		/// Returns the directory of the assembly that defines PMS, not of the assembly running this
		/// factory.
		/// </summary>
		public static string GetAssemblyLocation()
		{
			return Path.GetDirectoryName(Assembly.GetAssembly(typeof(PMS)).Location);
		}

		/// <summary>
		/// The device takes its PMS id from pms. The second Connect can only run after the device
		/// exists, and any exception from the first Connect propagates before a device is built.
		/// </summary>
		public static Scila Create(PMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			if (pms == null) throw new ArgumentNullException("pms");
			if (wsdl == null) throw new ArgumentNullException("wsdl");

			Assembly assembly;
			string contractNamespace;
			OperationDescriptionCollection operations;
			ServiceEndpoint serviceEndpoint;
			((IConnect)pms).Connect(wsdl, out assembly, out contractNamespace, out operations, out serviceEndpoint);

			Scila c = new Scila(assembly, contractNamespace, operations, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
			((IConnect)pms).Connect(c);
			return c;
		}

		public static Scila Create(PMS pms, FinderResult finderResult, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			if (pms == null) throw new ArgumentNullException("pms");
			if (finderResult == null) throw new ArgumentNullException("finderResult");

			// No port is set, so UriBuilder leaves it at -1 and the URI uses the http default
			// port. The WSDL is requested at /scila.wsdl on the discovered address.
			UriBuilder ub = new UriBuilder { Scheme = Uri.UriSchemeHttp, Host = finderResult.IPv4Address.ToString(), Path = "scila.wsdl" };


			Assembly assembly;
			string contractNamespace;
			OperationDescriptionCollection operations;
			ServiceEndpoint serviceEndpoint;
			((IConnect)pms).Connect(ub.Uri, out assembly, out contractNamespace, out operations, out serviceEndpoint);

			Scila c = new Scila(assembly, contractNamespace, operations, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
			((IConnect)pms).Connect(c);
			return c;
		}


		/// <summary>
		/// Takes the extra timeout as a double of seconds, so 2.5 becomes 2.5 s through
		/// TimeSpan.FromSeconds. No custom device id or lock id is passed.
		/// </summary>
		public static ScilaLabViewWrapper CreateLabViewWrapper(PMS pms, Uri wsdl, double extraTimeout)
		{
			if (pms == null) throw new ArgumentNullException("pms");
			if (wsdl == null) throw new ArgumentNullException("wsdl");

			Assembly assembly;
			string contractNamespace;
			OperationDescriptionCollection operations;
			ServiceEndpoint serviceEndpoint;
			((IConnect)pms).Connect(wsdl, out assembly, out contractNamespace, out operations, out serviceEndpoint);

			ScilaLabViewWrapper c = new ScilaLabViewWrapper(assembly, contractNamespace, operations, serviceEndpoint, TimeSpan.FromSeconds(extraTimeout), pms.PMSId, null, null);
			((IConnect)pms).Connect(c);
			return c;
		}


		public static ScilaLabViewWrapper CreateLabViewWrapper(PMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			if (pms == null) throw new ArgumentNullException("pms");
			if (wsdl == null) throw new ArgumentNullException("wsdl");

			Assembly assembly;
			string contractNamespace;
			OperationDescriptionCollection operations;
			ServiceEndpoint serviceEndpoint;
			((IConnect)pms).Connect(wsdl, out assembly, out contractNamespace, out operations, out serviceEndpoint);

			ScilaLabViewWrapper c = new ScilaLabViewWrapper(assembly, contractNamespace, operations, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
			((IConnect)pms).Connect(c);
			return c;
		}

		/// <summary>
		/// Follows the same steps as the FinderResult Create overload but produces the wrapper
		/// type.
		/// </summary>
		public static ScilaLabViewWrapper CreateLabViewWrapper(PMS pms, FinderResult finderResult, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			if (pms == null) throw new ArgumentNullException("pms");
			if (finderResult == null) throw new ArgumentNullException("finderResult");

			UriBuilder ub = new UriBuilder { Scheme = Uri.UriSchemeHttp, Host = finderResult.IPv4Address.ToString(), Path = "scila.wsdl" };


			Assembly assembly;
			string contractNamespace;
			OperationDescriptionCollection operations;
			ServiceEndpoint serviceEndpoint;
			((IConnect)pms).Connect(ub.Uri, out assembly, out contractNamespace, out operations, out serviceEndpoint);

			ScilaLabViewWrapper c = new ScilaLabViewWrapper(assembly, contractNamespace, operations, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
			((IConnect)pms).Connect(c);
			return c;
		}




		/// <summary>
		/// deviceEndpointUri is passed as is to the Service constructor.
		/// </summary>
		public static IServiceInterface GetServiceClient(Uri deviceEndpointUri)
		{
			return new Service.Service(deviceEndpointUri);
		}

		public static IServiceInterface GetServiceClient(FinderResult finderResult)
		{
			if (finderResult == null) throw new ArgumentNullException("finderResult");

			string scheme = "http";
			string host = finderResult.IPv4Address.ToString();
			int port = finderResult.SoapServicePort;

			// Unlike the WSDL address, this one has no path and uses the SoapServicePort reported
			// by discovery instead of the scheme default.
			Uri endpointUri = new UriBuilder { Scheme = scheme, Host = host, Port = port }.Uri;

			return new Service.Service(endpointUri);
		}

		#endregion Methods


		#region SiLAFactory Members

		bool IIDeviceFactory.CanCreate(Uri wsdl)
		{
			if (wsdl == null) throw new ArgumentNullException("wsdl");

			// Matches case-sensitively anywhere in the path, so /dev/scila.wsdl matches but
			// /SCILA.WSDL does not.
			if (wsdl.AbsolutePath.Contains("scila.wsdl")) return true;
			return false;
		}


		SiLADevice IIDeviceFactory.Create(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			// The as-cast gives null for an IPMS that is not a PMS, and Create then throws
			// ArgumentNullException for pms.
			return Create(pms as PMS, wsdl, extraTimeout, customDeviceId, lockId);
		}


		SiLADevice IIDeviceFactory.CreateLabViewWrapper(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
		{
			return CreateLabViewWrapper(pms as PMS, wsdl, extraTimeout, customDeviceId, lockId);
		}

		#endregion



		#region ServiceFactory Members

		bool IServiceFactory.CanCreate(FinderResult finderResult)
		{
			if (finderResult == null) throw new ArgumentNullException("finderResult");

			// This check is ordinal and case-sensitive, unlike the case-insensitive name check in
			// the Uri overload below.
			if (finderResult.Name.StartsWith("SCILA_", StringComparison.Ordinal)) return true;
			return false;
		}

		bool IServiceFactory.CanCreate(Uri serviceUri)
		{
			if (serviceUri == null) throw new ArgumentNullException("serviceUri");

			// Only http and https are accepted; any other scheme throws instead of returning
			// false.
			if (!(
				serviceUri.Scheme == Uri.UriSchemeHttp || 
				serviceUri.Scheme == Uri.UriSchemeHttps
				)) throw new ArgumentException("Unsupported Uri Scheme.", "serviceUri");

			// Any failure in the call or the parsing, such as an unreachable host or a null reply,
			// is swallowed and reported as false.
			try
			{
				EndpointAddress endpointAddress = new EndpointAddress(serviceUri.AbsoluteUri);

				// Probing makes a live device-info call to the endpoint, and the reply is read as
				// text of the form key=value.
				string s = Service.Service.DeviceInfo("welnenix", "password", endpointAddress);
				// The text after the first '=' must start with SCILA_, ignoring case, so
				// "Name=scila_01" matches. With no '=', IndexOf gives -1 and the whole string is
				// tested.
				return s.Substring(s.IndexOf('=') + 1).StartsWith("SCILA_", StringComparison.InvariantCultureIgnoreCase);
			}
			catch (Exception)
			{
				// ignored
			}

			return false;
		}


		/// <summary>
		///     Creates a new instance of <see cref="IServiceInterface" />.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="finderResult" /> is null.</exception>
		IServiceInterface IServiceFactory.Create(FinderResult finderResult)
		{
			return GetServiceClient(finderResult);
		}

		/// <summary>
		///     Creates a new instance of <see cref="IServiceInterface" />.
		/// </summary>
		IServiceInterface IServiceFactory.Create(Uri serviceUri)
		{
			return GetServiceClient(serviceUri);
		}

		#endregion



	}
}
