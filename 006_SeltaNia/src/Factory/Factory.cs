using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory.API;

namespace SeltaNia.Factory.API
{
    /// <summary>
    /// Creates the devices of one kind from their WSDL.
    /// </summary>
    public interface IIDeviceFactory
    {
        bool CanCreate(Uri wsdl);

        SiLADevice Create(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId);

        SiLADevice CreateLabViewWrapper(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId);
    }

    /// <summary>
    /// Creates the maintenance service clients of one kind of device.
    /// </summary>
    public interface IServiceFactory
    {
        bool CanCreate(FinderResult finderResult);

        bool CanCreate(Uri serviceUri);

        IServiceInterface Create(FinderResult finderResult);

        IServiceInterface Create(Uri serviceUri);
    }

    /// <summary>
    /// A device that gives the client of its own maintenance service.
    /// </summary>
    public interface IIServiceFactory
    {
        IServiceInterface GetServiceClient();
    }
}

namespace SeltaNia.Factory
{
    /// <summary>
    /// Finds the device and service factories in the assemblies beside the SeltaNia assembly.
    /// </summary>
    internal static class Factories
    {
        private static List<object> _all;

        public static IEnumerable<T> Of<T>()
        {
            lock (typeof(Factories))
            {
                if (_all == null)
                {
                    _all = new List<object>();
                    // CodeBase: the folder the assembly was loaded from, also when it runs from a shadow copy
                    string folder = Path.GetDirectoryName(new Uri(typeof(PMS).Assembly.CodeBase).LocalPath);
                    foreach (string file in Directory.GetFiles(folder, "*.dll"))
                    {
                        Type[] types;
                        try
                        {
                            types = Assembly.LoadFrom(file).GetTypes();
                        }
                        catch (Exception e) when (e is BadImageFormatException || e is ReflectionTypeLoadException || e is FileLoadException)
                        {
                            continue;
                        }
                        _all.AddRange(types.Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null &&
                                                       (typeof(IIDeviceFactory).IsAssignableFrom(t) || typeof(IServiceFactory).IsAssignableFrom(t)))
                                           .Select(Activator.CreateInstance));
                    }
                }
                return _all.OfType<T>().ToList();
            }
        }
    }

    public static class DeviceFactory
    {
        /// <summary>
        /// Creates the device that the WSDL describes, through the factory of its kind.
        /// </summary>
        public static ISiLADevice Create(IPMS pms, Uri wsdl, TimeSpan extraTimeout, string customDeviceId, string lockId)
        {
            if (wsdl == null) throw new ArgumentNullException(nameof(wsdl));
            IIDeviceFactory factory = Factories.Of<IIDeviceFactory>().FirstOrDefault(f => f.CanCreate(wsdl))
                                      ?? throw new ConnectException("No device factory knows " + wsdl + ".");
            return factory.Create(pms, wsdl, extraTimeout, customDeviceId, lockId);
        }
    }

    public static class ServiceFactory
    {
        public static IServiceInterface Create(Uri serviceUri)
        {
            return Factories.Of<IServiceFactory>().FirstOrDefault(f => f.CanCreate(serviceUri))?.Create(serviceUri);
        }

        public static IServiceInterface Create(FinderResult finderResult)
        {
            return Factories.Of<IServiceFactory>().FirstOrDefault(f => f.CanCreate(finderResult))?.Create(finderResult);
        }

        public static IServiceInterface Create(ISiLADevice device)
        {
            return (device as IIServiceFactory)?.GetServiceClient();
        }
    }
}
