/*
 * Tests device discovery and FTP log download against two devices that answer over loopback and at
 * fixed addresses. Find attaches a collector to a finder's OnFound event, starts listening,
 * broadcasts once, waits 1.5 s and stops, so a finder test sees only what answered in that window.
 * The log tests list items under each top folder and mark the files for download. They then check
 * the folder layout written under a fresh temp directory and the progress reports. The "devices"
 * collection keeps these tests from running in parallel with the main-window tests, which use the
 * same devices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using SeltaNia;
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceFinder.Legacy;
using SeltaNia.DeviceLogDownload;
using SeltaNia.Odtc.Finder;
using SeltaNia.Odtc.Logs;
using SeltaNia.Scila.Finder;
using SeltaNia.Scila.Finder.Legacy;
using SeltaNia.Scila.Logs;
using Xunit;

namespace Tests
{
    [Collection("devices")]
    public class DiscoveryAndLogTests
    {
        /// <summary>
        /// First throws when no loopback interface exists. Every finder here is bound to this
        /// interface and to port 4711.
        /// </summary>
        internal static NetworkInterface Loopback =>
            NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback);

        private static List<FinderResult> Find(Finder finder)
        {
            var found = new List<FinderResult>();
            // Each add takes the list's lock, so results raised on another thread cannot
            // interleave; the caller reads the list only after StopListener.
            finder.OnFound += (s, e) => { lock (found) found.Add(e.FinderResult); };
            // The listener starts before the broadcast, so replies that arrive at once are not
            // missed.
            finder.StartListener();
            finder.BroadcastRequest();
            Thread.Sleep(1500);
            finder.StopListener();
            return found;
        }

        [Fact]
        public void FindersFindTheirDevices()
        {
            // Single throws on zero or several results, so each kind-specific finder must report
            // its own device and no other.
            FinderResult scila = Find(new ScilaFinder(Loopback, 4711)).Single();
            FinderResult odtc = Find(new OdtcFinder(Loopback, 4711)).Single();
            // The plain Finder reports both kinds. The names are sorted before the comparison
            // because the order of arrival varies.
            List<FinderResult> all = Find(new Finder(Loopback, 4711));

            Assert.Equal("SCILA_5C0003", scila.Name);
            Assert.Equal(IPAddress.Parse(StandIns.ScilaIp), scila.IPv4Address);
            Assert.Equal(8080, scila.SoapServicePort);
            Assert.Equal(PhysicalAddress.Parse("00-1B-C5-5C-00-03"), scila.Mac);
            Assert.Equal("2203.15002", scila.Build);
            // ToString gives the name followed by the IPv4 address in parentheses.
            Assert.Equal("ODTC_0D0002 (" + StandIns.OdtcIp + ")", odtc.ToString());
            Assert.Equal(PhysicalAddress.Parse("00-1B-C5-0D-00-02"), odtc.Mac);
            Assert.Equal(new[] { "ODTC_0D0002", "SCILA_5C0003" }, all.Select(r => r.Name).OrderBy(n => n));
        }

        [Fact]
        public void TheClassicFinderKeepsItsPrefix()
        {
            // The legacy finder is given the interface's Id and a 1500 ms search time, and it
            // returns an array rather than raising events.
            FinderResult[] found = new ScilaLegacyFinder(Loopback.Id).Search(1500);

            Assert.Equal("SCILA_5C0003", found.Single().Name);
        }

        /// <summary>
        /// Collects progress reports under a lock, so reports raised from the download's threads
        /// are all kept.
        /// </summary>
        private sealed class Reports : IProgress<ProgressReport>
        {
            public readonly List<ProgressReport> List = new List<ProgressReport>();

            public void Report(ProgressReport value)
            {
                lock (List) List.Add(value);
            }
        }

        [Fact]
        public void LogsAreListedAndDownloaded()
        {
            PMS.GetStatus(IPAddress.Parse(StandIns.ScilaIp), 8080);
            Downloader downloader = new ScilaDownloader();
            // Directories are listed along with files. All items go to DownloadFtpItems, but only
            // the files are marked for download.
            FtpItem[] items = new[] { "Scila", "SiLA" }.SelectMany(p => downloader.GetItems(StandIns.ScilaIp, p)).ToArray();
            FtpItem[] files = items.Where(i => !i.IsDirectory).ToArray();
            foreach (FtpItem f in files) f.Download = true;
            // The "N" format gives 32 hex digits without hyphens, so each run writes to a folder
            // of its own.
            string target = Path.Combine(Path.GetTempPath(), "logs-" + Guid.NewGuid().ToString("N"));
            var reports = new Reports();

            // Result blocks until the download ends. The returned string collects problems, and an
            // empty string means there were none.
            string problems = downloader.DownloadFtpItems(items, target, reports, CancellationToken.None).Result;

            Assert.Equal("", problems);
            Assert.Contains(files, f => f.Value == "Device.log" && !f.IsTrace);
            Assert.Contains(files, f => f.Value == "Trace_#1.txt" && f.IsTrace);
            // Each file lands under target, in a subfolder named after the top folder it was
            // listed from.
            Assert.True(File.Exists(Path.Combine(target, "SiLA", "Trace_#1.txt")));
            Assert.True(File.Exists(Path.Combine(target, "Scila", "Device.log")));
            // Each downloaded file must produce exactly one report with ItemComplete set.
            Assert.Equal(files.Length, reports.List.Count(r => r.ItemComplete));
            // In every report, the byte count stays between 0 and the item's size.
            Assert.All(reports.List, r => Assert.InRange(r.BytesProcessed, 0, r.ItemSize));
            Directory.Delete(target, true);

            // The candidates are listed out of order on purpose: the filter keeps those found as
            // directories at the ODTC root, and OrderBy must then reproduce the sorted
            // expectation. The root is listed once per candidate.
            Assert.Equal(new[] { "Odtc", "SiLA", "Traces" }, new[] { "Odtc", "Traces", "SiLA" }
                .Where(p => new OdtcDownloader().GetItems(StandIns.OdtcIp, "/").Any(i => i.IsDirectory && i.Value == p)).OrderBy(p => p));
        }

        [Fact]
        public void ACancelledDownloadStops()
        {
            Downloader downloader = new ScilaDownloader();
            FtpItem[] items = downloader.GetItems(StandIns.ScilaIp, "Scila");
            foreach (FtpItem f in items) f.Download = true;
            var cancel = new CancellationTokenSource();
            // The token is cancelled before the call, so the download must stop before doing any
            // work.
            cancel.Cancel();

            // A null progress argument is accepted here.
            var task = downloader.DownloadFtpItems(items, Path.GetTempPath(), null, cancel.Token);

            // ThrowsAny also accepts derived types such as TaskCanceledException.
            Assert.ThrowsAny<OperationCanceledException>(() => task.GetAwaiter().GetResult());
            // IsCanceled, rather than IsFaulted, shows that the task ended through the token.
            Assert.True(task.IsCanceled);
        }
    }
}
