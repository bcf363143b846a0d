/*
 * Lists the files of a device's FTP server recursively, then downloads the marked ones on a
 * background task. A derived class calls _GetItems with its own FtpItem type and the credential.
 * The credential is stored in _credential, which DownloadFtpItems reuses, so a listing must come
 * before a download on the same instance. The download mirrors each remote path below localBase,
 * reports progress per buffer and per file, and collects per-file failures as text instead of
 * stopping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SeltaNia.DeviceLogDownload
{
    /// <summary>
    /// A file or folder on a device's FTP server.
    /// </summary>
    public abstract class FtpItem
    {
        public string URL { get; set; }

        /// <summary>The file or folder name.</summary>
        public string Value { get; set; }

        public int Size { get; set; }

        public bool IsDirectory { get; set; }

        public bool Download { get; set; }

        /// <summary>True if the item is a trace file.</summary>
        public abstract bool IsTrace { get; }
    }

    public class ProgressReport
    {
        public ProgressReport(int itemSize, int bytesProcessed, bool itemComplete)
        {
            ItemSize = itemSize;
            BytesProcessed = bytesProcessed;
            ItemComplete = itemComplete;
        }

        public int ItemSize { get; }

        public int BytesProcessed { get; }

        public bool ItemComplete { get; }
    }

    /// <summary>
    /// Lists and downloads the log files of a device by FTP.
    /// </summary>
    public abstract class Downloader
    {
        private NetworkCredential _credential;

        /// <summary>All files and folders under the path, recursively.</summary>
        public abstract FtpItem[] GetItems(string host, string path);

        /// <summary>
        /// Downloads the items marked for download below localBase; returns the problems met, one a line.
        /// </summary>
        public Task<string> DownloadFtpItems(FtpItem[] ftpItems, string localBase, IProgress<ProgressReport> progress, CancellationToken cancellationToken)
        {
            // _credential is null until _GetItems has run, and it holds the credential of the most
            // recent listing.
            return _DownloadFtpItems(ftpItems, _credential, localBase, progress, cancellationToken);
        }

        protected FtpItem[] _GetItems<T>(Uri uri, NetworkCredential credential, List<T> items) where T : FtpItem, new()
        {
            _credential = credential;
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
            request.Credentials = credential;
            var lines = new List<string>();
            // The whole listing is read first so that its response is closed before the recursion
            // opens requests for subfolders.
            using (var response = (FtpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null) lines.Add(line);
            }
            foreach (string line in lines)
            {
                // Unix listing: permissions, links, owner, group, size, month, day, time or year, name
                string[] fields = line.Split(new[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                // Splitting into at most nine fields leaves the rest of the line in fields[8], so
                // a name with spaces stays whole. Lines with fewer fields, such as a "total 12"
                // header, are skipped, and so are "." and "..", which would list the same folder
                // or its parent again.
                if (fields.Length < 9 || fields[8] == "." || fields[8] == "..") continue;
                var child = new UriBuilder(uri) { Path = uri.AbsolutePath.TrimEnd('/') + "/" + fields[8] };
                // The size is clamped to int.MaxValue, so a file over 2 GB cannot overflow Size. A
                // non-numeric size field throws FormatException out of the listing. Entries whose
                // permissions start with "d" are folders.
                var item = new T
                {
                    URL = child.Uri.AbsoluteUri,
                    Value = fields[8],
                    Size = (int)Math.Min(int.MaxValue, long.Parse(fields[4], System.Globalization.CultureInfo.InvariantCulture)),
                    IsDirectory = fields[0].StartsWith("d", StringComparison.Ordinal)
                };
                items.Add(item);
                // The recursion is depth first and shares one list, so each folder comes right
                // before its contents. Only the outermost call's returned array is used.
                if (item.IsDirectory) _GetItems(child.Uri, credential, items);
            }
            return items.Cast<FtpItem>().ToArray();
        }

        protected Task<string> _DownloadFtpItems<T>(T[] ftpItems, NetworkCredential credential, string localBase, IProgress<ProgressReport> progress,
                                                   CancellationToken cancellationToken) where T : FtpItem
        {
            // If the token is already cancelled, the task is cancelled without running. A
            // cancellation inside the loop also ends the task as cancelled.
            return Task.Run(() =>
            {
                var problems = new StringBuilder();
                // The trailing separator keeps the prefix test from accepting a sibling folder,
                // for example C:\dl2 when the base is C:\dl.
                string folder = Path.GetFullPath(localBase).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (T item in ftpItems.Where(i => !i.IsDirectory && i.Download))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var uri = new Uri(item.URL);
                    string local = Path.GetFullPath(Path.Combine(localBase, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/')));
                    int done = 0;
                    try
                    {
                        if (!local.StartsWith(folder, StringComparison.Ordinal))
                        {
                            // The thrown IOException is caught below, so the file is only listed
                            // as a problem.
                            throw new IOException("The file's path leads out of the download folder.");
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(local));
                        var request = (FtpWebRequest)WebRequest.Create(uri);
                        request.Method = WebRequestMethods.Ftp.DownloadFile;
                        request.Credentials = credential;
                        using (WebResponse response = request.GetResponse())
                        using (Stream source = response.GetResponseStream())
                        using (FileStream target = File.Create(local))
                        {
                            var buffer = new byte[65536];
                            int read;
                            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                                target.Write(buffer, 0, read);
                                // Progress is capped at the listed size: if the listing said 1000
                                // bytes and 1200 arrive, 1000 is reported.
                                done = Math.Min(item.Size, done + read);
                                progress?.Report(new ProgressReport(item.Size, done, false));
                            }
                        }
                    }
                    catch (Exception e) when (e is WebException || e is IOException || e is UnauthorizedAccessException)
                    {
                        // Only these three exception types are recorded, one line per file. Any
                        // other exception, including cancellation, ends the whole task.
                        problems.AppendLine(item.URL + ": " + e.Message);
                    }
                    // The completion report is also sent after a failure, so a progress total
                    // still advances by the item's size.
                    progress?.Report(new ProgressReport(item.Size, item.Size, true));
                }
                // The result is an empty string when every file succeeded.
                return problems.ToString();
            }, cancellationToken);
        }
    }
}
