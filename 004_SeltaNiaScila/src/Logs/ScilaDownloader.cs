using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceLogDownload;

namespace SeltaNia.Scila.Logs
{
	public sealed class ScilaDownloader : Downloader
	{
		public override FtpItem[] GetItems(string host, string path)
		{
			// ReSharper disable once SwitchStatementMissingSomeCases
			switch (Uri.CheckHostName(host))
			{
				// Only Unknown is rejected, so DNS names, IPv4 and IPv6 hosts all pass through to
				// the FTP request.
				case UriHostNameType.Unknown:
					throw new ArgumentException("Unknown host type.", nameof(host));
			}

			UriBuilder uriBuilder = new UriBuilder { Scheme = Uri.UriSchemeFtp, Host = host, Path = path };
			// The device listing is read through an anonymous FTP login; the same credential is
			// used for downloads.
			return _GetItems<ScilaFtpItem>(uriBuilder.Uri, new NetworkCredential("anonymous", "anonymous"), new List<ScilaFtpItem>());
		}

		public FtpItem[] GetItems(FinderResult finderResult, string path)
		{
			if (finderResult == null) throw new ArgumentNullException(nameof(finderResult));

			// Uses the IPv4 address found by the finder, so no host type check is needed here.
			UriBuilder uriBuilder = new UriBuilder { Scheme = Uri.UriSchemeFtp, Host = finderResult.IPv4Address.ToString(), Path = path };
			return _GetItems<ScilaFtpItem>(uriBuilder.Uri, new NetworkCredential("anonymous", "anonymous"), new List<ScilaFtpItem>());
		}

		public async Task DownloadFtpItems(ScilaFtpItem[] ftpItems, string localBase, IProgress<ProgressReport> progress, CancellationToken cancellationToken)
		{
			await _DownloadFtpItems(ftpItems, new NetworkCredential("anonymous", "anonymous"), localBase, progress, cancellationToken);
		}
	}


	public class ScilaFtpItem : FtpItem
	{
		public ScilaFtpItem() { }

		#region FtpItem Members


		/// <summary>
		/// Gets the <see cref="bool" /> value that indicates if this <see cref="FtpItem" /> is a file and if this file is a log file.
		/// </summary>
		/// <value><c>true</c> if this <see cref="FtpItem" /> is a log file; otherwise <c>false</c>.</value>
		public override bool IsTrace
		{
			get
			{
				// Matching ignores case, so "trace_#1" and "TRACE_#1" both count as traces.
				if (Value.StartsWith("Trace_#", StringComparison.OrdinalIgnoreCase)) return true;

				return false;
			}
		}

		#endregion FtpItems Members
	}
}
