using System;
using SeltaNia.DeviceService.API;

namespace SeltaNia.DeviceService
{
    /// <summary>
    /// Base of the maintenance service clients of the devices.
    /// </summary>
    public abstract class Service : IDisposable
    {
        /// <summary>
        /// Raised when the device answers a low-level command on the receiver.
        /// </summary>
        public abstract event EventHandler<ReceiverEventArgs> Service_OnReceive;

        public abstract string ServiceEndpoint { get; }

        public abstract CmdRV Service_Command(ushort id, byte[] parameter);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// The maintenance service refused or failed a call.
    /// </summary>
    [Serializable]
    public class ServiceException : Exception
    {
        public ServiceException(string message) : base(message)
        {
        }

        public ServiceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
