/*
 * Binds the base Service to an endpoint URI under the IOdtcService contract, and adds only a flag
 * marking that disposal has run.
 */
using System;

namespace SeltaNia.Odtc.Service
{
    internal class OdtcService : Service, IOdtcService
    {
        #region IDisposable Support

        private bool disposedValue; // To detect redundant calls

        public OdtcService(Uri serviceEndpointUri) : base(serviceEndpointUri)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }

            // The base disposal runs on every call, repeated ones included, because the flag above
            // guards nothing here.
            base.Dispose(disposing);
        }
    }

    #endregion
}
