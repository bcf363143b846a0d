/*
 * Lets a user download log and trace files from an ODTC or Scila device over FTP into a chosen
 * folder, either as plain files or as one zip per device folder. The constructor picks a
 * downloader and its list of remote folders from the device name. BtDownload_Click checks the
 * target, lists the remote items, marks which ones to fetch, applying an optional megabyte limit
 * to trace files, and starts the download on a worker task. DownloadFinished then runs on the UI
 * thread, moves the files from a random temp folder to the target, reports the outcome, resets the
 * controls and deletes the temp folder. A shared CancellationTokenSource links the Cancel button
 * and form closing to the running download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeltaNia.DeviceLogDownload;
using SeltaNia.Odtc.Logs;
using SeltaNia.Scila.Logs;

namespace BELSATRO
{
    /// <summary>
    /// Holds the device settings fixed at construction and the per-download state (_tempDir,
    /// _source) that the click handler, the completion handler and the closing handler all share.
    /// </summary>
    internal class FormLogs : Form
    {
        #region Class Fields
        /// <summary>
        /// Disposed and replaced in BtDownload_Click once it has been cancelled, because a
        /// cancelled token stays cancelled and would stop every later download at once.
        /// </summary>
        private CancellationTokenSource _source = new CancellationTokenSource();

        private string _host;
        /// <summary>
        /// Random folder created for each download; it stays null until the first download starts,
        /// which is why the cleanup code checks it for null.
        /// </summary>
        private string _tempDir;

        private readonly Downloader _downloader;
        /// <summary>
        /// Remote folder names passed to GetItems; in zip mode each one also becomes a zip file
        /// name in the target, such as Odtc.zip, Traces.zip and SiLA.zip for ODTC.
        /// </summary>
        private readonly string[] _deviceDownloadPath;
        /// <summary>
        /// Only chooses the trace-limit strategy in BtDownload_Click.
        /// </summary>
        private readonly string _deviceType;
        /// <summary>
        /// Carries anonymous FTP credentials and is only opened by the link label, which shows the
        /// address without them.
        /// </summary>
        private readonly string _link;

        /// <summary>
        /// Shared by every form instance; the seed is the tick count cast to int.
        /// </summary>
        private static Random _random = new Random((int)DateTime.Now.Ticks);
        #endregion

        #region Controls
        private IContainer components;
        private Button btTargetDir;
        private CheckBox checkBoxTraces;
        private CheckBox checkBoxZip;
        private CheckBox checkBoxOverwrite;
        private Button btDownload;
        private Button btCancel;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip1;
        private Custom2ToolStripProgressBar toolStripProgressBarTotal;
        private ToolStripLabel toolStripLabelCount;
        private ToolStripLabel toolStripLabelSeparator;
        private IncrementToolStripLabel toolStripLabelActual;
        private Label label1;
        private NumericUpDown nupLimit;
        private CheckBox checkBoxLimit;
        private TextBox tbPath;
        private Panel panel1;
        private LinkLabel linkLabelRootPath;
        private ToolStripLabel toolStripLabelStatus;
        private Panel panelSettings;
        private Custom2ToolStripProgressBar toolStripProgressBarActual;
        private Button btOpen;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Checks for "ODTC" first, so a name that contains both "ODTC" and "SCILA" gets the ODTC
        /// downloader; a name with neither throws before any control is created.
        /// </summary>
        public FormLogs(string deviceName, string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                throw new ArgumentException("Host is null or empty.", nameof(host));
            }

            if (deviceName.IndexOf("ODTC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                _downloader = new OdtcDownloader();
                _deviceDownloadPath = new[] { "Odtc", "Traces", "SiLA" };
                _deviceType = "odtc";
            }
            else if (deviceName.IndexOf("SCILA", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                _downloader = new ScilaDownloader();
                _deviceDownloadPath = new[] { "Scila", "SiLA" };
                _deviceType = "scila";
            }
            else
            {
                throw new ArgumentException("Device is not supported.", nameof(deviceName));
            }

            this.InitializeComponent();
            this._host = host;
            this.Text = deviceName + " Log Downloader";
            this._link = "ftp://anonymous:anonymous@" + host;
            this.linkLabelRootPath.Text = "ftp://" + host;

            this.Load += this.FormLogs_Load;
            this.FormClosing += this.FormLogs_FormClosing;
        }

        /// <summary>
        /// Also disposes whichever CancellationTokenSource is current, including one that
        /// BtDownload_Click created as a replacement.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            if (disposing && this._source != null)
            {
                this._source.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region FormLogs Event Handlers
        /// <summary>
        /// Centers the form on its owner, for example an owner at X=100 with width 800 and this
        /// form's width 431 gives X = 100 + 400 - 215 = 285.
        /// </summary>
        private void FormLogs_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Location = new System.Drawing.Point(this.Owner.Location.X + this.Owner.Width / 2 - this.Width / 2,
                    this.Owner.Location.Y + this.Owner.Height / 2 - this.Height / 2);
            }
        }

        /// <summary>
        /// Continuation of the download task, scheduled on the UI synchronization context, so it
        /// can read the check boxes and the path directly. task.Result is the downloader's log
        /// text; if it is not empty it is shown as a warning even though the download succeeded.
        /// </summary>
        private void DownloadFinished(Task<string> task)
        {
            string statusText;

            // Task completed without errors and was not cancelled
            if (!task.IsFaulted && !task.IsCanceled)
            {
                // Compress result if user specifed
                if (this.checkBoxZip.Checked)
                {
                    foreach (string devicePath in this._deviceDownloadPath)
                    {
                        try
                        {
                            // The last argument includes the folder itself as the root entry of
                            // the zip, so each archive holds one folder named after its device
                            // path.
                            ZipFile.CreateFromDirectory(Path.Combine(this._tempDir, devicePath), Path.Combine(this.tbPath.Text, devicePath + ".zip"),
                                CompressionLevel.Optimal, true);
                        }
                        catch (DirectoryNotFoundException)
                        {
                            // A device folder missing from the temp directory means nothing was
                            // downloaded for it, so any zip of that name in the target is removed
                            // instead of being left behind.
                            try
                            {
                                File.Delete(Path.Combine(this.tbPath.Text, devicePath + ".zip"));
                            }
                            catch (Exception)
                            {
                                // pass
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Copy directory content to target directory
                        FormLogs.DirectoryCopy(this._tempDir, this.tbPath.Text, true, this.checkBoxOverwrite.Checked);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Check if any errors occured
                if (!string.IsNullOrEmpty(task.Result))
                {
                    MessageBox.Show("Download Log:" + Environment.NewLine + task.Result, this.Text + " Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                statusText = " Download finished.";

                // Opens the target folder in the shell, and only on success.
                Process.Start(this.tbPath.Text);
            }
            // Task was faulted
            else if (task.IsFaulted)
            {
                statusText = " Error downloading Logs.";

                MessageBox.Show("Error Description:" + Environment.NewLine + task.Exception.InnerException?.Message, this.Text + " Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            // Task was cancelled
            else
            {
                statusText = " Canceled.";
            }

            // The form can be closed while the download runs; IsDisposed keeps Invoke from being
            // called on a destroyed form, and the controls go back to their idle state for the
            // next run.
            if (!this.IsDisposed) this.Invoke(new MethodInvoker(delegate
            {
                this.toolStripLabelStatus.Text = statusText;
                this.toolStripProgressBarTotal.Value = 0;
                this.toolStripProgressBarActual.Value = 0;
                this.toolStripLabelActual.Reset();
                this.toolStripLabelCount.Text = "0";
                this.panelSettings.Enabled = true;
                this.btDownload.Enabled = true;
                this.btCancel.Enabled = false;
            }));

            // Clean up temp directory
            if (this._tempDir != null)
            {
                try
                {
                    // Runs after success, failure and cancellation alike; errors are ignored
                    // because FormLogs_FormClosing makes a second attempt.
                    Directory.Delete(this._tempDir, true);
                }
                catch (Exception)
                {
                    // pass
                }
            }
        }
        #endregion

        #region Button Event Handlers
        /// <summary>
        /// In zip mode only the zip files that would be written are checked, and existing ones are
        /// deleted up front when overwrite is on; in plain mode the whole target folder must be
        /// empty. The Download button is enabled only after BtTargetDir_Click sets a path, so
        /// tbPath is never empty here.
        /// </summary>
        private void BtDownload_Click(object sender, EventArgs e)
        {
            // Check if target files already exist
            if (this.checkBoxZip.Checked)
            {
                foreach (string devicePath in this._deviceDownloadPath)
                {
                    string dest = Path.Combine(this.tbPath.Text, devicePath + ".zip");

                    if (File.Exists(dest))
                    {
                        if (this.checkBoxOverwrite.Checked)
                        {
                            try
                            {
                                File.Delete(dest);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, this.Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Target file " + dest + " already exists.", this.Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }
                    }
                }
            }
            else
            {
                if (Directory.EnumerateFileSystemEntries(this.tbPath.Text).Any())
                {
                    MessageBox.Show("The download directory is not empty!\nPlease choose or create a new empty target directory for log download.", this.Text + " Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Disable GUI options and enable cancel button
            this.panelSettings.Enabled = false;
            this.btDownload.Enabled = false;
            this.btCancel.Enabled = true;

            // generate random temp directory
            string name = FormLogs.RandomString(8);
            // The folder path is only built here; it is the downloader or the copy step that
            // creates it on disk.
            this._tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Temp",
                name);

            // prepare FTP requests
            this.Invoke(new MethodInvoker(delegate { this.toolStripLabelStatus.Text = " Preparing Download..."; }));
            // GetItems below runs on the UI thread and blocks it, so DoEvents lets the status text
            // paint first.
            Application.DoEvents();

            // List that contains all items to download/check
            List<FtpItem> lItems = new List<FtpItem>();
            try
            {
                foreach (string devicePath in this._deviceDownloadPath)
                {
                    // all items in all directories
                    FtpItem[] items = this._downloader.GetItems(this._host, devicePath);

                    // Mark all items to be downloaded, except from traces, they are filtered depending on the user selection
                    foreach (FtpItem file in items.Where(x => !x.IsTrace))
                    {
                        // Non-trace items are always downloaded; whether trace items are
                        // downloaded is decided later from the limit settings.
                        file.Download = true;
                    }

                    if (this.checkBoxTraces.Checked)
                    {
                        lItems.AddRange(items);
                    }
                    else
                    {
                        // With traces off, trace items never enter lItems, so they are neither
                        // downloaded nor counted.
                        lItems.AddRange(items.Where(x => !x.IsTrace));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Leaves the UI in the same idle state that DownloadFinished sets, because no task
                // is started on this path.
                this.toolStripLabelStatus.Text = " Error downloading Logs.";
                this.toolStripProgressBarTotal.Value = 0;
                this.toolStripProgressBarActual.Value = 0;
                this.toolStripLabelActual.Reset();
                this.toolStripLabelCount.Text = "0";
                this.panelSettings.Enabled = true;
                this.btDownload.Enabled = true;
                this.btCancel.Enabled = false;
                return;
            }

            // Mark the amount of trace files to be downloaded (if user selected it)
            if (this.checkBoxTraces.Checked && this.checkBoxLimit.Checked)
            {
                int sum = 0;
                // The limit in bytes; the control allows 1 to 1000 MB, so the largest value, 1000
                // * 1024 * 1024 = 1,048,576,000, still fits in an int. The default of 20 MB gives
                // 20,971,520.
                int max = (int)this.nupLimit.Value * 1024 * 1024;

                // Scila
                IEnumerable<FtpItem> selection;
                if (this._deviceType == "scila")
                {
                    // Sorts Scila traces by the number read from the name, highest first, so 10
                    // comes before 9, which a plain string sort would reverse. TakeWhile adds
                    // sizes in that order and stops at the first file that pushes the total past
                    // max: with a 20 MB limit and three 8 MB files the totals are 8, 16 and 24 MB,
                    // so two files are taken.
                    selection = lItems.Where(x => x.IsTrace)
                        .Select(s => new
                        {
                            y = ExtractTraceNumber(s.Value),
                            f = s
                        })
                        .OrderBy(s => s.y, new IntegerComparerReverseOrderIgnoreCase())
                        .TakeWhile(x =>
                        {
                            // sum is captured by the lambda and grows each time the query is
                            // enumerated, so selection must be enumerated only once, as the
                            // foreach below does.
                            sum += x.f.Size;
                            return sum <= max;
                        })
                        .Select(x => x.f);
                }
                else if (this._deviceType == "odtc")
                {
                    // Odtc
                    selection = lItems.Where(x => x.IsTrace)
                        .OrderByDescending(x => x.Value, StringComparer.OrdinalIgnoreCase)
                        .TakeWhile(x =>
                        {
                            sum += x.Size;
                            return sum <= max;
                        });
                }
                else
                {
                    // Unreachable with the constructor's two device types; it keeps selection
                    // assigned.
                    selection = new FtpItem[0];
                }

                // Mark the files to be downloaded
                foreach (FtpItem file in selection)
                {
                    file.Download = true;
                }
            }
            else if (this.checkBoxTraces.Checked)
            {
                // With no limit, every trace item in lItems is marked.
                foreach (FtpItem file in lItems.Where(x => x.IsTrace).Select(x => x))
                {
                    file.Download = true;
                }
            }

            // Check if there are files to download
            int toDownload = lItems.Where(x => !x.IsDirectory && x.Download).Count();
            if (toDownload == 0)
            {
                this.toolStripLabelStatus.Text = "No files found.";
                this.toolStripProgressBarTotal.Value = 0;
                this.toolStripProgressBarActual.Value = 0;
                this.toolStripLabelActual.Reset();
                this.toolStripLabelCount.Text = "0";
                this.panelSettings.Enabled = true;
                this.btDownload.Enabled = true;
                this.btCancel.Enabled = false;
                return;
            }

            this.toolStripLabelStatus.Text = " Downloading...";
            this.toolStripProgressBarTotal.Value = 0;
            // The total bar advances by one for each completed item, so its maximum is the file
            // count.
            this.toolStripProgressBarTotal.Maximum = toDownload;
            this.toolStripLabelActual.Reset();
            this.toolStripLabelCount.Text = toDownload.ToString();

            // Only a cancelled source is replaced; an uncancelled one is reused across downloads.
            if (this._source.Token.IsCancellationRequested)
            {
                this._source.Dispose();
                this._source = new CancellationTokenSource();
            }

            // Item download progress indicator
            Progress<ProgressReport> progress = new Progress<ProgressReport>();

            // Progress was created on the UI thread, so this handler runs there. Each report
            // resizes the item bar to the current item's byte count, and a completed item advances
            // both the counter label and the total bar.
            progress.ProgressChanged += (s, ea) =>
            {
                try
                {
                    this.toolStripProgressBarActual.Maximum = ea.ItemSize;
                }
                catch (NullReferenceException)
                {
                    // GUI likely receives report after cancelling
                    return;
                }

                this.toolStripProgressBarActual.Value = ea.BytesProcessed;
                if (ea.ItemComplete)
                {
                    this.toolStripLabelActual.Increment(1);
                    this.toolStripProgressBarTotal.Increment(1);
                }
            };

            // start logfile download
            Task.Run(
                    () => { return this._downloader.DownloadFtpItems(lItems.ToArray(), this._tempDir, progress, this._source.Token); })
                .ContinueWith(this.DownloadFinished, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Reads the characters from index 7 up to the first '.' as an integer, for example
        /// "abcdefg12.log" gives 12; if the text does not parse, TryParse leaves x at 0, so those
        /// files sort last.
        /// </summary>
        private int ExtractTraceNumber(string traceFile)
        {
            int.TryParse(traceFile.Substring(7, traceFile.IndexOf('.') - 7), out int x);
            return x;
        }

        /// <summary>
        /// Cancels whatever download is running; the temp folder is deleted here too, because
        /// DownloadFinished may run after the form is gone or fail to delete it.
        /// </summary>
        private void FormLogs_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop a running download
            this._source.Cancel();

            // Clean up temp directory
            if (this._tempDir != null && Directory.Exists(this._tempDir))
            {
                try
                {
                    Directory.Delete(this._tempDir, true);
                }
                catch (Exception)
                {
                    // pass
                }
            }
        }

        private void BtTargetDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDlg1 = new FolderBrowserDialog { RootFolder = Environment.SpecialFolder.Desktop, Description = "Destination Directory" })
            {
                if (folderDlg1.ShowDialog() == DialogResult.OK)
                {
                    this.tbPath.Text = folderDlg1.SelectedPath;
                    // Choosing a folder is what first enables Download and Open; they stay enabled
                    // afterwards.
                    this.btDownload.Enabled = true;
                    this.btOpen.Enabled = true;
                }
            }
        }

        private void BtCancel_Click(object sender, EventArgs e)
        {
            // Only signals the token; the controls are reset when the task ends and
            // DownloadFinished runs.
            this._source.Cancel();

            this.Invoke(new MethodInvoker(delegate { this.toolStripLabelStatus.Text = " Cancel download requested..."; }));
        }

        private void CheckBoxZip_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxZip.Checked)
            {
                // Overwrite applies only to existing zip files, so it is enabled only in zip mode;
                // in plain mode the target must be empty anyway.
                this.checkBoxOverwrite.Enabled = true;
            }
            else
            {
                this.checkBoxOverwrite.Enabled = false;
            }
        }

        private void CheckBoxTraces_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxTraces.Checked)
            {
                // panel1 holds the limit check box and value, which mean nothing without traces.
                this.panel1.Enabled = true;
            }
            else
            {
                this.panel1.Enabled = false;
            }
        }

        private void CheckBoxLimit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxLimit.Checked)
            {
                this.nupLimit.Enabled = true;
            }
            else
            {
                this.nupLimit.Enabled = false;
            }
        }

        private void LinkLabelRootPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The address contains anonymous credentials, so the shell opens it already logged in.
            Process.Start(this._link);
        }

        private void BtOpen_Click(object sender, EventArgs e)
        {
            Process.Start(this.tbPath.Text);
        }
        #endregion

        #region Help Functions
        /// <summary>
        /// Copies files first, then recurses into each subfolder with the same flags. When
        /// overwrite is false, CopyTo throws if the file already exists, and a missing source
        /// folder throws DirectoryNotFoundException before anything is created.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: " + sourceDirName);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, overwrite);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    FormLogs.DirectoryCopy(subdir.FullName, temppath, copySubDirs, overwrite);
                }
            }
        }

        /// <summary>
        /// Draws length characters uniformly from 36 letters and digits; the 8 used for temp
        /// folders give 36^8 possible names.
        /// </summary>
        private static string RandomString(int length) => new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length)
            .Select(s => s[FormLogs._random.Next(s.Length)]).ToArray());
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Sets the initial state the handlers depend on: zip, traces, limit and overwrite are
        /// checked, the limit is 20 MB within 1 to 1000, Download, Cancel and Open start disabled,
        /// and Escape triggers Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogs));
            this.btTargetDir = new System.Windows.Forms.Button();
            this.checkBoxTraces = new System.Windows.Forms.CheckBox();
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this.btDownload = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripProgressBarTotal = new Custom2ToolStripProgressBar();
            this.toolStripProgressBarActual = new Custom2ToolStripProgressBar();
            this.toolStripLabelCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelSeparator = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelActual = new IncrementToolStripLabel();
            this.toolStripLabelStatus = new System.Windows.Forms.ToolStripLabel();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.btOpen = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nupLimit = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLimit = new System.Windows.Forms.CheckBox();
            this.linkLabelRootPath = new System.Windows.Forms.LinkLabel();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // btTargetDir
            // 
            this.btTargetDir.Location = new System.Drawing.Point(12, 116);
            this.btTargetDir.Name = "btTargetDir";
            this.btTargetDir.Size = new System.Drawing.Size(128, 23);
            this.btTargetDir.TabIndex = 0;
            this.btTargetDir.Text = "Browse Directory...";
            this.btTargetDir.UseVisualStyleBackColor = true;
            this.btTargetDir.Click += new System.EventHandler(this.BtTargetDir_Click);
            // 
            // checkBoxTraces
            // 
            this.checkBoxTraces.AutoSize = true;
            this.checkBoxTraces.Checked = true;
            this.checkBoxTraces.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTraces.Location = new System.Drawing.Point(271, 12);
            this.checkBoxTraces.Name = "checkBoxTraces";
            this.checkBoxTraces.Size = new System.Drawing.Size(113, 17);
            this.checkBoxTraces.TabIndex = 1;
            this.checkBoxTraces.Text = "Include Trace files";
            this.checkBoxTraces.UseVisualStyleBackColor = true;
            this.checkBoxTraces.CheckedChanged += new System.EventHandler(this.CheckBoxTraces_CheckedChanged);
            // 
            // checkBoxZip
            // 
            this.checkBoxZip.AutoSize = true;
            this.checkBoxZip.Checked = true;
            this.checkBoxZip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxZip.Location = new System.Drawing.Point(12, 12);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(125, 17);
            this.checkBoxZip.TabIndex = 2;
            this.checkBoxZip.Text = "Compress result (.zip)";
            this.checkBoxZip.UseVisualStyleBackColor = true;
            this.checkBoxZip.CheckedChanged += new System.EventHandler(this.CheckBoxZip_CheckedChanged);
            // 
            // checkBoxOverwrite
            // 
            this.checkBoxOverwrite.AutoSize = true;
            this.checkBoxOverwrite.Checked = true;
            this.checkBoxOverwrite.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOverwrite.Location = new System.Drawing.Point(32, 35);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.Size = new System.Drawing.Size(109, 17);
            this.checkBoxOverwrite.TabIndex = 5;
            this.checkBoxOverwrite.Text = "Overwrite existing";
            this.checkBoxOverwrite.UseVisualStyleBackColor = true;
            // 
            // btDownload
            // 
            this.btDownload.Enabled = false;
            this.btDownload.Location = new System.Drawing.Point(344, 145);
            this.btDownload.Name = "btDownload";
            this.btDownload.Size = new System.Drawing.Size(75, 23);
            this.btDownload.TabIndex = 6;
            this.btDownload.Text = "Download";
            this.btDownload.UseVisualStyleBackColor = true;
            this.btDownload.Click += new System.EventHandler(this.BtDownload_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Enabled = false;
            this.btCancel.Location = new System.Drawing.Point(344, 174);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.BtCancel_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelSettings);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.linkLabelRootPath);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.btDownload);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.btCancel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(431, 207);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(431, 232);
            this.toolStripContainer1.TabIndex = 9;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBarTotal,
            this.toolStripProgressBarActual,
            this.toolStripLabelCount,
            this.toolStripLabelSeparator,
            this.toolStripLabelActual,
            this.toolStripLabelStatus});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(431, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripProgressBarTotal
            // 
            this.toolStripProgressBarTotal.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBarTotal.CustomText = null;
            this.toolStripProgressBarTotal.DisplayStyle = Custom2ToolStripProgressBar.ProgressBarDisplayText.Percentage;
            this.toolStripProgressBarTotal.Name = "toolStripProgressBarTotal";
            this.toolStripProgressBarTotal.Size = new System.Drawing.Size(100, 22);
            // 
            // toolStripProgressBarActual
            // 
            this.toolStripProgressBarActual.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBarActual.CustomText = null;
            this.toolStripProgressBarActual.DisplayStyle = Custom2ToolStripProgressBar.ProgressBarDisplayText.Percentage;
            this.toolStripProgressBarActual.Name = "toolStripProgressBarActual";
            this.toolStripProgressBarActual.Size = new System.Drawing.Size(100, 22);
            // 
            // toolStripLabelCount
            // 
            this.toolStripLabelCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelCount.Name = "toolStripLabelCount";
            this.toolStripLabelCount.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabelCount.Text = "0";
            // 
            // toolStripLabelSeparator
            // 
            this.toolStripLabelSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelSeparator.Name = "toolStripLabelSeparator";
            this.toolStripLabelSeparator.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabelSeparator.Text = "/";
            // 
            // toolStripLabelActual
            // 
            this.toolStripLabelActual.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelActual.Name = "toolStripLabelActual";
            this.toolStripLabelActual.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabelActual.Text = "0";
            // 
            // toolStripLabelStatus
            // 
            this.toolStripLabelStatus.Name = "toolStripLabelStatus";
            this.toolStripLabelStatus.Size = new System.Drawing.Size(60, 22);
            this.toolStripLabelStatus.Text = " Waiting...";
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.Add(this.btOpen);
            this.panelSettings.Controls.Add(this.btTargetDir);
            this.panelSettings.Controls.Add(this.checkBoxTraces);
            this.panelSettings.Controls.Add(this.checkBoxZip);
            this.panelSettings.Controls.Add(this.label1);
            this.panelSettings.Controls.Add(this.checkBoxOverwrite);
            this.panelSettings.Controls.Add(this.tbPath);
            this.panelSettings.Controls.Add(this.panel1);
            this.panelSettings.Location = new System.Drawing.Point(0, 0);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(431, 139);
            this.panelSettings.TabIndex = 17;
            // 
            // btOpen
            // 
            this.btOpen.Enabled = false;
            this.btOpen.Location = new System.Drawing.Point(146, 116);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(75, 23);
            this.btOpen.TabIndex = 16;
            this.btOpen.Text = "Open";
            this.btOpen.UseVisualStyleBackColor = true;
            this.btOpen.Click += new System.EventHandler(this.BtOpen_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Download Directory";
            // 
            // tbPath
            // 
            this.tbPath.Location = new System.Drawing.Point(12, 90);
            this.tbPath.Name = "tbPath";
            this.tbPath.ReadOnly = true;
            this.tbPath.Size = new System.Drawing.Size(407, 20);
            this.tbPath.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nupLimit);
            this.panel1.Controls.Add(this.checkBoxLimit);
            this.panel1.Location = new System.Drawing.Point(271, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(148, 20);
            this.panel1.TabIndex = 15;
            // 
            // nupLimit
            // 
            this.nupLimit.Location = new System.Drawing.Point(99, 0);
            this.nupLimit.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nupLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupLimit.Name = "nupLimit";
            this.nupLimit.Size = new System.Drawing.Size(49, 20);
            this.nupLimit.TabIndex = 13;
            this.nupLimit.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // checkBoxLimit
            // 
            this.checkBoxLimit.AutoSize = true;
            this.checkBoxLimit.Checked = true;
            this.checkBoxLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLimit.Location = new System.Drawing.Point(24, 1);
            this.checkBoxLimit.Name = "checkBoxLimit";
            this.checkBoxLimit.Size = new System.Drawing.Size(72, 17);
            this.checkBoxLimit.TabIndex = 12;
            this.checkBoxLimit.Text = "Limit (MB)";
            this.checkBoxLimit.UseVisualStyleBackColor = true;
            this.checkBoxLimit.CheckedChanged += new System.EventHandler(this.CheckBoxLimit_CheckedChanged);
            // 
            // linkLabelRootPath
            // 
            this.linkLabelRootPath.AutoSize = true;
            this.linkLabelRootPath.Location = new System.Drawing.Point(12, 179);
            this.linkLabelRootPath.Name = "linkLabelRootPath";
            this.linkLabelRootPath.Size = new System.Drawing.Size(55, 13);
            this.linkLabelRootPath.TabIndex = 16;
            this.linkLabelRootPath.TabStop = true;
            this.linkLabelRootPath.Text = "linkLabel1";
            this.linkLabelRootPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelRootPath_LinkClicked);
            // 
            // FormLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(431, 232);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormLogs";
            this.Text = "FormLogs";
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelSettings.ResumeLayout(false);
            this.panelSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLimit)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Helper Class
        /// <summary>
        /// Sorts integers in descending order by inverting the usual result, so 3, 10, 7 become 10,
        /// 7, 3.
        /// </summary>
        private class IntegerComparerReverseOrderIgnoreCase : IComparer<int>
        {
            public int Compare(int x, int y)
            {
                if (x == y)
                {
                    return 0; // returns 0 if equal
                }

                if (x < y)
                {
                    // Reports x as greater when it is smaller, so larger values come first.
                    return 1; // or 1 if descending
                }

                return -1; // or -1 if descending
            }
        }
        #endregion
    }
}
