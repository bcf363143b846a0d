/*
 * Edits the logging preferences: timestamps, verbose output, writing to a file and the log folder.
 * Checkbox changes go straight into the shared preferences object. The folder text is only
 * resolved to an absolute path and stored when the settings are saving, and each save then
 * refreshes all controls through the load handler. While file logging is on, validation of the
 * control rejects a path that Path.GetFullPath cannot resolve.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BELSATRO.Properties;

namespace BELSATRO.Preferences
{
    /// <summary>
    /// settings preview dialog
    /// </summary>
    internal partial class UcLogging : UserControl
    {
        #region Fields
        /// <summary>
        /// settings property
        /// </summary>
        private readonly Properties.Preferences _settings;
        #endregion

        #region Init
   
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="settings"></param>
        internal UcLogging(Properties.Preferences settings)
        {
            this.InitializeComponent();

            this._settings = settings;
            this._settings.SettingsSaving += this.Settings_SettingsSaving;
            this.Load += this.UcLogging_Load;

            this.tbLogPath.CausesValidation = true;
            // Validation is handled for the whole user control in UcLogging_Validating, and
            // cancelling it there stops focus from leaving.
            this.Validating += this.UcLogging_Validating;

            this.Initialize();
        }

        /// <summary>
        /// connect to UI values with settings
        /// </summary>
        private void Initialize()
        {
            this.cbDateTime.Checked = this._settings.Logging_DateTime;
            this.cbDateTime.CheckedChanged += this.CbTimestamp_CheckedChanged;

            this.cbVerbose.Checked = this._settings.Logging_Verbose;
            this.cbVerbose.CheckedChanged += this.CbVerbose_CheckedChanged;

            this.cbLogToFile.Checked = this._settings.Logging_LogToFile;
            this.cbLogToFile.CheckedChanged += this.CbLogToFile_CheckedChanged;
            // The checkbox was set before its handler was attached, so the handler is called once
            // by hand to enable or disable the path controls to match. It also writes the
            // unchanged value back.
            this.CbLogToFile_CheckedChanged(this, EventArgs.Empty);

            // The text box has no change handler, so an edited folder reaches the settings only in
            // Settings_SettingsSaving.
            this.tbLogPath.Text = this._settings.Logging_LogFolder;
        }
        #endregion

        #region Methods
        /// <summary>
        /// checks the log path when logging to file is enabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcLogging_Validating(object sender, CancelEventArgs e)
        {
            if (this.cbLogToFile.Checked)
            {
                try
                {
                    // Only the exception matters here. An empty or malformed path makes
                    // GetFullPath throw, which shows the warning and cancels validation.
                    Path.GetFullPath(this.tbLogPath.Text);
                }
                catch (Exception)
                {
                    FormMessageBox.Show(this, @"Log path required.", @"Logging",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// raised from settings - event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settings_SettingsSaving(object sender, CancelEventArgs e)
        {
            // Stays null for blank or unresolvable text, and in that case the stored folder is
            // left as it was.
            string validPath = null;
            try
            {
                // is valid path?
                if (!string.IsNullOrWhiteSpace(this.tbLogPath.Text))
                {
                    // A relative entry is resolved against the process's current directory; for
                    // example, "logs" with current directory C:\App becomes C:\App\logs.
                    validPath = Path.GetFullPath(this.tbLogPath.Text);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            if (validPath != null) { this._settings.Logging_LogFolder = validPath; }
            // Refreshing afterwards shows the absolute path in the box, or restores the stored
            // folder when the entry was rejected.
            this.UcLogging_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// form loaded event for updating all controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcLogging_Load(object sender, EventArgs e)
        {
            // if the first time loaded - do nothing
            if (this._firstLoad)
            {
                // The first Load is skipped because Initialize already filled the controls. A save
                // before the first Load only clears this flag.
                this._firstLoad = false;
                return;
            }

            this.cbDateTime.Checked = this._settings.Logging_DateTime;
            this.cbVerbose.Checked = this._settings.Logging_Verbose;
            // If this changes the checked state, CbLogToFile_CheckedChanged runs and updates which
            // path controls are enabled.
            this.cbLogToFile.Checked = this._settings.Logging_LogToFile;
            this.tbLogPath.Text = this._settings.Logging_LogFolder;
        }

        /// <summary>
        /// update settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbTimestamp_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.Logging_DateTime = this.cbDateTime.Checked;
        }

        private void CbVerbose_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.Logging_Verbose = this.cbVerbose.Checked;
        }

        private void CbLogToFile_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the path controls leaves the folder text in place. Validation only checks
            // the path while this box is checked.
            if (this.cbLogToFile.Checked)
            {
                this.labelLogFileDirectory.Enabled = true;
                this.tbLogPath.Enabled = true;
                this.btLogBrowse.Enabled = true;
                this.labelLogDescription.Enabled = true;
            }
            else
            {
                this.labelLogFileDirectory.Enabled = false;
                this.tbLogPath.Enabled = false;
                this.btLogBrowse.Enabled = false;
                this.labelLogDescription.Enabled = false;
            }

            this._settings.Logging_LogToFile = this.cbLogToFile.Checked;
        }

        /// <summary>
        /// folder dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtLogBrowse_Click(object sender, EventArgs e)
        {
            using (var dlgBrowseDir = new FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.Desktop,
                Description = @"Log Directory"
            })
            {
                // The chosen folder only goes into the text box. It is resolved and stored at the
                // next save.
                if (dlgBrowseDir.ShowDialog() == DialogResult.OK)
                    this.tbLogPath.Text = dlgBrowseDir.SelectedPath;
            }
        }
        #endregion

        /// <summary>
        /// first ui start
        /// </summary>
        private bool _firstLoad = true;
    }
}
