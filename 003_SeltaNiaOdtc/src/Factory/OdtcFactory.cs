using System;
using System.Linq;
using System.IO;

using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceLogDownload;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory.API;
using SeltaNia.Odtc.Logs;
using SeltaNia.Odtc.Service;
using SeltaNia.Odtc.Service.Legacy;
using System.ServiceModel;

namespace SeltaNia.Odtc.Factory
{
    /// <summary>
    /// The <see cref="OdtcFactory"/> class provides factory methods to create instances of the <see cref="Odtc"/> device class.
    /// </summary>
    public sealed class OdtcFactory : IIDeviceFactory, IServiceFactory
    {
        /// <summary>
        /// Builds an Odtc from an explicit WSDL URI and registers it with the given PMS. Throws
        /// ArgumentNullException if pms or wsdl is null.
        /// </summary>
        public static Odtc Create(PMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            if (pms == null)
            {
                throw new ArgumentNullException("pms");
            }
            if (wsdl == null)
            {
                throw new ArgumentNullException("wsdl");
            }

            System.Reflection.Assembly assembly;
            string className;
            System.ServiceModel.Description.OperationDescriptionCollection soapCommands;
            System.ServiceModel.Description.ServiceEndpoint serviceEndpoint;

            ((IConnect)pms).Connect(wsdl, out assembly, out className, out soapCommands, out serviceEndpoint);

            // Connect must run first because it fills assembly, className, soapCommands and
            // serviceEndpoint; the device also takes the PMS id of its owner.
            Odtc device = new Odtc(assembly, className, soapCommands, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
            ((IConnect)pms).Connect(device);

            // The device is returned only after the second Connect has registered it with the PMS.
            return device;
        }

        /// <summary>
        /// Same as the URI overload, but the WSDL address is derived from the discovered IPv4
        /// address.
        /// </summary>
        public static Odtc Create(PMS pms, FinderResult finderResult, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            if (pms == null)
            {
                throw new ArgumentNullException("pms");
            }
            if (finderResult == null)
            {
                throw new ArgumentNullException("finderResult");
            }

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = Uri.UriSchemeHttp;
            uriBuilder.Host = finderResult.IPv4Address.ToString();
            uriBuilder.Path = "odtc.wsdl";

            System.Reflection.Assembly assembly;
            string className;
            System.ServiceModel.Description.OperationDescriptionCollection soapCommands;
            System.ServiceModel.Description.ServiceEndpoint serviceEndpoint;

            ((IConnect)pms).Connect(uriBuilder.Uri, out assembly, out className, out soapCommands, out serviceEndpoint);

            Odtc device = new Odtc(assembly, className, soapCommands, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
            ((IConnect)pms).Connect(device);

            return device;
        }


        /// <summary>
        /// This function return a ready to use LabView Wrapper class
        /// </summary>
        /// <param name="wsdl">
        /// An <see cref="Uri"/> with an absolute AbsolutePath to the wsdl file used to setup the device communication.
        /// This Uri is normaly build by the <see cref="Connect"/> method of the PMS instance.
        /// </param>
        /// <param name="extraTimeout">
        /// Defines the query timeout from the device in seconds. The extraTimeout is a summand to the internal time depending on the command.
        /// For example see <see cref="PlateTempController.ReadActTemp"/>.
        /// </param>
        /// <param name="pms">
        /// An instance of the <see cref="PMS"/> class that will be used to connect this device to the PMS and must be an argument set by the <see cref="PMS"/> class.
        /// </param>
        /// <returns>
        /// A fresh instance of the <see cref="Odtc"/> device.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Some errors is occured. This means that some required data is missing or is corrupted.
        /// Or it is <see langword="null"/>, <see cref="IO.InvalidDataException"/>, <see cref="ArgumentNullException"/> or  <see cref="FormatException"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// The argument wsdl cannot be null...
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// There is a wrong or corrupt or missing lockId or the device is already been connected to this PMS or wheather the parameters assembly or className is null.
        /// </exception>
        public static OdtcLabViewWrapper CreateLabViewWrapper(PMS pms, Uri wsdl, double extraTimeout)
        {
            if (pms == null)
            {
                throw new ArgumentNullException("pms");
            }
            if (wsdl == null)
            {
                throw new ArgumentNullException("wsdl");
            }

            // This overload passes null for both customDeviceId and lockId to the wrapper.
            System.Reflection.Assembly assembly;
            string className;
            System.ServiceModel.Description.OperationDescriptionCollection soapCommands;
            System.ServiceModel.Description.ServiceEndpoint serviceEndpoint;

            ((IConnect)pms).Connect(wsdl, out assembly, out className, out soapCommands, out serviceEndpoint);

            // just convert the timespan to seconds as a hardware device does...
            OdtcLabViewWrapper device = new OdtcLabViewWrapper(assembly, className, soapCommands, serviceEndpoint, TimeSpan.FromSeconds(extraTimeout), pms.PMSId, null, null);
            ((IConnect)pms).Connect(device);

            return device;
        }

        /// <summary>
        /// This function return a ready to use LabView Wrapper class
        /// </summary>
        /// <param name="wsdl">
        /// An <see cref="Uri"/> with an absolute AbsolutePath to the wsdl file used to setup the device communication.
        /// This Uri is normaly build by the <see cref="Connect"/> method of the PMS instance.
        /// </param>
        /// <param name="extraTimeout">
        /// Defines the query timeout from the device in seconds. The extraTimeout is a summand to the internal time depending on the command.
        /// For example see <see cref="PlateTempController.ReadActTemp"/>.
        /// </param>
        /// <param name="pms">
        /// An instance of the <see cref="PMS"/> class that will be used to connect this device to the PMS and must be an argument set by the <see cref="PMS"/> class.
        /// </param>
        /// <param name="customDeviceId">
        /// The Customer defined DeviceId.
        /// </param>
        /// <returns>
        /// A fresh instance of the <see cref="Odtc"/> device.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Some errors is occured. This means that some required data is missing or is corrupted.
        /// Or it is <see langword="null"/>, <see cref="IO.InvalidDataException"/>, <see cref="ArgumentNullException"/> or  <see cref="FormatException"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// The argument wsdl cannot be null...
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// There is a wrong or corrupt or missing lockId or the device is already been connected to this PMS or wheather the parameters assembly or className is null.
        /// </exception>
        public static OdtcLabViewWrapper CreateLabViewWrapper(PMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            if (pms == null)
            {
                throw new ArgumentNullException("pms");
            }
            if (wsdl == null)
            {
                throw new ArgumentNullException("wsdl");
            }

            System.Reflection.Assembly assembly;
            string className;
            System.ServiceModel.Description.OperationDescriptionCollection soapCommands;
            System.ServiceModel.Description.ServiceEndpoint serviceEndpoint;

            ((IConnect)pms).Connect(wsdl, out assembly, out className, out soapCommands, out serviceEndpoint);

            OdtcLabViewWrapper device = new OdtcLabViewWrapper(assembly, className, soapCommands, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
            ((IConnect)pms).Connect(device);

            return device;
        }

        /// <summary>
        /// LabView variant of the finder-based Create; the WSDL address is built the same way.
        /// </summary>
        public static OdtcLabViewWrapper CreateLabViewWrapper(PMS pms, FinderResult finderResult, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            if (pms == null)
            {
                throw new ArgumentNullException("pms");
            }
            if (finderResult == null)
            {
                throw new ArgumentNullException("finderResult");
            }

            // Port 80 and the path "odtc.wsdl" are assumed, as in the finder-based Create.
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = Uri.UriSchemeHttp;
            uriBuilder.Host = finderResult.IPv4Address.ToString();
            uriBuilder.Path = "odtc.wsdl";

            System.Reflection.Assembly assembly;
            string className;
            System.ServiceModel.Description.OperationDescriptionCollection soapCommands;
            System.ServiceModel.Description.ServiceEndpoint serviceEndpoint;

            ((IConnect)pms).Connect(uriBuilder.Uri, out assembly, out className, out soapCommands, out serviceEndpoint);

            OdtcLabViewWrapper device = new OdtcLabViewWrapper(assembly, className, soapCommands, serviceEndpoint, extraTimeout, pms.PMSId, customDeviceId, lockId);
            ((IConnect)pms).Connect(device);

            return device;
        }


        /// <summary>
        /// This function returns the ready to use sila service client, independently of an PMS instance.
        /// </summary>
        /// <param name="serviceEndpointUri">
        /// An <see cref="Uri"/> with an absolute AbsolutePath to the wsdl file used to setup the service communication.
        /// </param>
        /// <returns>
        /// A fresh instance of the <see cref="OdtcService"/> service client.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Some errors is occured. This means that some required data is missing or is corrupted.
        /// Or it is <see langword="null"/>, <see cref="InvalidDataException"/>, <see cref="ArgumentNullException"/> or  <see cref="FormatException"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// The argument wsdl cannot be null...
        /// </exception>
        public static IServiceInterface GetServiceClient(Uri serviceEndpointUri)
        {
            // Creates the client without any PMS and without checking the URI here.
            return new OdtcService(serviceEndpointUri);
        }

        /// <summary>
        /// Builds a service client from a discovery result. Throws ArgumentNullException if
        /// finderResult is null.
        /// </summary>
        public static IServiceInterface GetServiceClient(FinderResult finderResult)
        {
            if (finderResult == null)
            {
                throw new ArgumentNullException("finderResult");
            }

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = "http";
            uriBuilder.Host = finderResult.IPv4Address.ToString();
            uriBuilder.Port = finderResult.SoapServicePort;

            return new OdtcService(uriBuilder.Uri);
        }

        /// <summary>
        /// Decides from the WSDL path alone whether this factory handles the device; no network
        /// access. Throws ArgumentNullException if wsdl is null.
        /// </summary>
        bool IIDeviceFactory.CanCreate(Uri wsdl)
        {
            if (wsdl == null)
            {
                throw new ArgumentNullException("wsdl");
            }

            // Contains is an ordinal, case-sensitive match, so "ODTC.wsdl" is rejected, while any
            // path holding "odtc.wsdl" anywhere is accepted.
            if (wsdl.AbsolutePath.Contains(@"odtc.wsdl")) // ALWAYS Check lower case because of purity
            {
                return true;
            }

            return false;
        }

        SiLADevice IIDeviceFactory.Create(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            // The "as" cast yields null for any IPMS that is not a PMS, so such callers get
            // ArgumentNullException("pms") from Create.
            return Create(pms as PMS, wsdl, extraTimeout, customDeviceId, lockId);
        }

        SiLADevice IIDeviceFactory.CreateLabViewWrapper(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            // Same as above: an IPMS that is not a PMS ends in ArgumentNullException("pms").
            return CreateLabViewWrapper(pms as PMS, wsdl, extraTimeout, customDeviceId, lockId);
        }

        /// <summary>
        /// Throws ArgumentNullException if finderResult is null.
        /// </summary>
        bool IServiceFactory.CanCreate(FinderResult finderResult)
        {
            if (finderResult == null)
            {
                throw new ArgumentNullException("finderResult");
            }

            // Identification relies only on the advertised name; the prefix match ignores case.
            if (finderResult.Name.StartsWith(@"ODTC_", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts only http and https URIs and asks the device itself whether its serial starts
        /// with "ODTC_".
        /// </summary>
        bool IServiceFactory.CanCreate(Uri serviceUri)
        {
            if (serviceUri == null)
            {
                throw new ArgumentNullException("serviceUri");
            }

            // This check sits outside the try block, so a non-HTTP scheme throws instead of being
            // reported as false.
            if (serviceUri.Scheme != Uri.UriSchemeHttp && serviceUri.Scheme != Uri.UriSchemeHttps)
            {
                throw new ArgumentException("Unsupported Uri Scheme.", "serviceUri");
            }

            try
            {
                // This makes a live network call to the device, so CanCreate can block until the
                // service answers or fails.
                string infoSerial = Service.Service.DeviceInfo("<sila-login>", "<sila-password>", new EndpointAddress(serviceUri.AbsoluteUri));
                // IndexOf returns -1 when the reply has no '=', so the whole reply is tested; for
                // "x=ODTC_7" only "ODTC_7" is tested. The prefix match ignores case.
                return infoSerial.Substring(infoSerial.IndexOf('=') + 1).StartsWith(@"ODTC_", StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception)
            {
                // Any failure while querying, such as an unreachable host or a malformed reply,
                // means "not an ODTC" rather than an error, so callers can probe many endpoints
                // without handling exceptions.
                return false;
            }
        }

        IServiceInterface IServiceFactory.Create(FinderResult finderResult)
        {
            return GetServiceClient(finderResult);
        }

        IServiceInterface IServiceFactory.Create(Uri serviceUri)
        {
            return GetServiceClient(serviceUri);
        }
    }
}
