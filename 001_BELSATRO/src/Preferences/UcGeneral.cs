/*
 * Builds preferences pages as stacks of controls bound to settings by name. UcSettingsPage lays
 * each new row below the previous one. It writes every control change into the settings at once,
 * and reloads the control when the settings are about to be saved. UcGeneral and UcAdvanced only
 * list the settings they show; nameof keeps each key equal to its property name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELSATRO.Preferences
{
    /// <summary>
    /// A preferences page whose check boxes and number boxes edit settings of the same name.
    /// </summary>
    internal class UcSettingsPage : UserControl
    {
        protected readonly Properties.Preferences Settings;
        /// <summary>
        /// This is the y position for the next row; each Add method places its controls there, then
        /// moves it down.
        /// </summary>
        private int _top = 12;

        protected UcSettingsPage(Properties.Preferences settings)
        {
            Settings = settings;
        }

        protected CheckBox AddCheckBox(string setting, string text)
        {
            // The named setting must exist and hold a bool, or the indexer or the cast throws.
            var box = new CheckBox { Text = text, Location = new Point(12, _top), AutoSize = true, Checked = (bool)Settings[setting] };
            box.CheckedChanged += (s, e) => Settings[setting] = box.Checked;
            // When saving starts, the control is refilled from the setting, so it shows what is
            // stored.
            Settings.SettingsSaving += (s, e) => box.Checked = (bool)Settings[setting];
            Controls.Add(box);
            _top += 26;
            return box;
        }

        protected NumericUpDown AddNumber(string setting, string text, decimal minimum, decimal maximum)
        {
            Controls.Add(new Label { Text = text, Location = new Point(12, _top + 3), AutoSize = true });
            // Minimum and Maximum are set in the initializer, before Value is assigned below. The
            // default 0 to 100 range would reject values such as the row limit default of 1000.
            var number = new NumericUpDown { Location = new Point(240, _top), Minimum = minimum, Maximum = maximum, Width = 90 };
            number.Value = System.Convert.ToDecimal(Settings[setting]);
            // The setting's own type is kept so each new value goes back as that type. For
            // Finder_Port, the decimal 4711 becomes a ushort, which the typed getter can unbox.
            System.Type type = Settings[setting].GetType();
            number.ValueChanged += (s, e) => Settings[setting] = System.Convert.ChangeType(number.Value, type);
            Settings.SettingsSaving += (s, e) => number.Value = System.Convert.ToDecimal(Settings[setting]);
            Controls.Add(number);
            _top += 28;
            return number;
        }

        protected TextBox AddText(string setting, string text)
        {
            Controls.Add(new Label { Text = text, Location = new Point(12, _top + 3), AutoSize = true });
            var box = new TextBox { Location = new Point(240, _top), Width = 260, Text = (string)Settings[setting] };
            box.TextChanged += (s, e) => Settings[setting] = box.Text;
            Settings.SettingsSaving += (s, e) => box.Text = (string)Settings[setting];
            Controls.Add(box);
            _top += 28;
            return box;
        }
    }

    /// <summary>
    /// General preferences: sleep, closing warnings, tray.
    /// </summary>
    internal class UcGeneral : UcSettingsPage
    {
        internal UcGeneral(Properties.Preferences settings) : base(settings)
        {
            AddCheckBox(nameof(settings.General_PreventSystemSleep), "Prevent idle sleep while the program runs");
            AddCheckBox(nameof(settings.General_WarnClosingTab), "Ask before a device tab is closed");
            AddCheckBox(nameof(settings.General_WarnClosingMultipleTabs), "Ask before several device tabs are closed");
            AddCheckBox(nameof(settings.General_MinimizeToTray), "Minimize to the notification area");
        }
    }

    /// <summary>
    /// Advanced preferences: SOAP logging, proxy cache, command log length, timeouts, finder port.
    /// </summary>
    internal class UcAdvanced : UcSettingsPage
    {
        internal UcAdvanced(Properties.Preferences settings) : base(settings)
        {
            AddCheckBox(nameof(settings.Advanced_SoapLogging), "Log SOAP messages");
            AddText(nameof(settings.Advanced_SoapLoggingPath), "SOAP log folder:");
            AddCheckBox(nameof(settings.Advanced_CacheProxyAssembly), "Cache the generated device clients");
            // Each range must also fit the setting's type: 1024 to 65535 fits the ushort port.
            AddNumber(nameof(settings.Advanced_ListMaxRows), "Rows kept in the command log:", 10, 100000);
            AddNumber(nameof(settings.EventReceiver_ExtraTimeout), "Extra response timeout [s]:", 0, 3600);
            AddNumber(nameof(settings.Finder_Port), "Finder UDP port:", 1024, 65535);
        }
    }
}
