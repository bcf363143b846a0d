/*
 * Lets the user edit the default temperature and the live chart's refresh duration, maximum time
 * span and minute markers, writing each change straight into the shared preferences object. The
 * constructor fills the controls from the settings before hooking their change events, so that
 * first fill does not write back. Later edits go through the change handlers into the settings.
 * Whenever the settings are saving, the load handler fills the controls from them again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BELSATRO.Properties;

namespace BELSATRO.Preferences
{
    /// <summary>
    /// settings preview dialog
    /// </summary>
    internal partial class UcGeneralScila : UserControl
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
        internal UcGeneralScila(Properties.Preferences settings)
        {
            this.InitializeComponent();

            this._settings = settings;
            // Subscribed before Initialize runs, so every later save refreshes the controls from
            // the settings.
            settings.SettingsSaving += this.Settings_SettingsSaving;
            this.Load += this.UcGeneralScila_Load;

            this.Initialize();
        }

        /// <summary>
        /// connect to UI values with settings
        /// </summary>
        private void Initialize()
        {
            // Setting NumericUpDown.Value outside the control's Minimum and Maximum throws, so
            // stored values must fit the ranges set in the designer. The handlers are not attached
            // yet, so these assignments do not write back.
            this.nupDefaultTemperature.Value = this._settings.General_SCILA_DefaultTemperature;
            this.nupRefreshDuration.Value = this._settings.LiveChart_RefreshDuration;
            this.nupMaxTimeSpan.Value = this._settings.LiveChart_MaxTimeSpan;
            this.cbMinuteMarkers.Checked = this._settings.LiveChart_MinuteMarkers;

            this.nupDefaultTemperature.ValueChanged += this.NupDefaultTemperature_ValueChanged;
            this.nupRefreshDuration.ValueChanged += this.NupRefreshDuration_ValueChanged;
            this.nupMaxTimeSpan.ValueChanged += this.NupMaxTimeSpan_ValueChanged;
            this.cbMinuteMarkers.CheckedChanged += this.CbMinuteMarkers_CheckedChanged;
        }
        #endregion


        #region Methods
        /// <summary>
        /// raised from settings - event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settings_SettingsSaving(object sender, CancelEventArgs e)
        {
            // Reuses the load handler. If a save happens before the control has ever loaded, this
            // call only clears _firstLoad, and the real Load event then does the refresh.
            this.UcGeneralScila_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// form loaded event for updating all controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcGeneralScila_Load(object sender, EventArgs e)
        {
            // if the first time loaded - do nothing
            if (this._firstLoad)
            {
                // The first Load is skipped because Initialize already filled the controls in the
                // constructor.
                this._firstLoad = false;
                return;
            }

            // The handlers are attached by now, so a value that differs from the control's value
            // raises its change event and writes the same value back to the settings.
            this.nupDefaultTemperature.Value = this._settings.General_SCILA_DefaultTemperature;
            this.nupRefreshDuration.Value = this._settings.LiveChart_RefreshDuration;
            this.nupMaxTimeSpan.Value = this._settings.LiveChart_MaxTimeSpan;
            this.cbMinuteMarkers.Checked = this._settings.LiveChart_MinuteMarkers;
        }

        /// <summary>
        /// update settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NupDefaultTemperature_ValueChanged(object sender, EventArgs e)
        {
            this._settings.General_SCILA_DefaultTemperature = this.nupDefaultTemperature.Value;
        }

        private void NupRefreshDuration_ValueChanged(object sender, EventArgs e)
        {
            this._settings.LiveChart_RefreshDuration = this.nupRefreshDuration.Value;
        }

        private void NupMaxTimeSpan_ValueChanged(object sender, EventArgs e)
        {
            this._settings.LiveChart_MaxTimeSpan = this.nupMaxTimeSpan.Value;
        }

        private void CbMinuteMarkers_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is cbMinuteMarkers, the only control this handler is attached to, and its
            // checked state is copied to the setting.
            if (((CheckBox)sender).Checked)
            {
                this._settings.LiveChart_MinuteMarkers = true;
            }
            else
            {
                this._settings.LiveChart_MinuteMarkers = false;
            }
        }
        #endregion

        /// <summary>
        /// first ui start
        /// </summary>
        private bool _firstLoad = true;
    }
}
