using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceLogDownload;

using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

namespace SeltaNia.Odtc.Logs
{
    /// <summary>
    /// This class implements the LogDownloader for ODTC devices, it retrieves a <see cref="OdtcFtpItem"/> instead of regular FtpItems.
    /// The <see cref="OdtcFtpItem.IsTrace"/> can be used to determin if such an item is a trace.
    /// </summary>
    public sealed class OdtcDownloader : SeltaNia.DeviceLogDownload.Downloader
    {
        /// <summary>
        /// This function returns the Odtc logs that are available on the device with a specified ip address and a starting path.
        /// </summary>
        /// <param name="host">
        /// Ip address of the device as a string
        /// </param>
        /// <param name="path">
        /// Starting path on the device
        /// </param>
        /// <returns>A list of <see cref="OdtcFtpItem"/> objects</returns>
        public override FtpItem[] GetItems(string host, string path)
        {
            if (Uri.CheckHostName(host) == UriHostNameType.Unknown)
            {
                throw new ArgumentException("Unknown host type.", nameof(host));
            }

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = Uri.UriSchemeFtp;
            uriBuilder.Host = host;
            uriBuilder.Path = path;

            return _GetItems<OdtcFtpItem>(uriBuilder.Uri, new NetworkCredential(@"anonymous", @"anonymous"), new List<OdtcFtpItem>());
        }

        /// <summary>
        /// This function returns the Odtc logs that are available on the device with a specified ip address and a starting path.
        /// </summary>
        /// <param name="finderResult">
        /// A <see cref="FinderResult"/> to one particular device.
        /// </param>
        /// <param name="path">
        /// Starting path on the device
        /// </param>
        /// <returns>A list of <see cref="OdtcFtpItem"/> objects</returns>
        /// <exception cref="ArgumentNullException">
        /// The parameter finderResult cannot be null.
        /// </exception>
        public FtpItem[] GetItems(FinderResult finderResult, string path)
        {
            if (finderResult == null)
            {
                throw new ArgumentNullException("finderResult");
            }

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = Uri.UriSchemeFtp;
            uriBuilder.Host = finderResult.IPv4Address.ToString();
            uriBuilder.Path = path;

            return _GetItems<OdtcFtpItem>(uriBuilder.Uri, new NetworkCredential(@"anonymous", @"anonymous"), new List<OdtcFtpItem>());
        }

        /// <summary>
        /// This method Downloads an Array of <see cref="OdtcFtpItem"/>.
        /// </summary>
        /// <param name="ftpItems"></param>
        /// <param name="localBase"></param>
        /// <returns></returns>
        public async Task DownloadFtpItems(
            OdtcFtpItem[] ftpItems,
            string localBase,
            IProgress<ProgressReport> progress,
            CancellationToken cancellationToken)
        {
            await _DownloadFtpItems<OdtcFtpItem>(
                ftpItems,
                new NetworkCredential(@"anonymous", @"anonymous"),
                localBase,
                progress,
                cancellationToken);
        }
    }
}
