/*
 * Lets the user choose between automatic and manual adapter selection, and resolves the adapter
 * the program works on. The controls write Network_ManualAdapter, Network_AllowWiFi and
 * Network_AdapterId as soon as they change. ShowSettings reloads them when the page is built, when
 * it loads and when the settings are about to be saved. Usable is the one filter over the
 * machine's adapters, feeding both the drop-down list and GetNic. PreCheck only checks that a
 * manual choice exists.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace BELSATRO.Preferences
{
    /// <summary>
    /// The network adapter the program works on: Auto takes the one usable wired adapter; Manual the adapter chosen
    /// here, where wireless adapters may be allowed.
    /// </summary>
    internal class UcNetwork : UserControl
    {
        private readonly Properties.Preferences _settings;
        private readonly RadioButton _auto = new RadioButton { Text = "Auto", Location = new Point(12, 30), AutoSize = true };
        private readonly RadioButton _manual = new RadioButton { Text = "Manual", Location = new Point(12, 56), AutoSize = true };
        private readonly ComboBox _adapters = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 54), Width = 300 };
        private readonly CheckBox _wifi = new CheckBox { Text = "Allow WiFi adapters", Location = new Point(100, 82), AutoSize = true };

        internal UcNetwork(Properties.Preferences settings)
        {
            _settings = settings;
            Controls.Add(new Label { Text = "Adapter Configuration", Location = new Point(12, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            Controls.AddRange(new Control[] { _auto, _manual, _adapters, _wifi });
            Load += (s, e) => ShowSettings();
            settings.SettingsSaving += (s, e) => ShowSettings();
            _manual.CheckedChanged += (s, e) =>
            {
                _settings.Network_ManualAdapter = _manual.Checked;
                // The list and the WiFi box apply only to manual mode, so they are disabled
                // otherwise.
                _adapters.Enabled = _wifi.Enabled = _manual.Checked;
            };
            _wifi.CheckedChanged += (s, e) =>
            {
                _settings.Network_AllowWiFi = _wifi.Checked;
                // The list is refilled because the WiFi setting changes what Usable returns.
                FillAdapters();
            };
            // An empty selection stores an empty id, which PreCheck rejects in manual mode.
            _adapters.SelectedIndexChanged += (s, e) => _settings.Network_AdapterId = (_adapters.SelectedItem as Adapter)?.Nic.Id ?? "";
            ShowSettings();
        }

        private sealed class Adapter
        {
            public Adapter(NetworkInterface nic)
            {
                Nic = nic;
            }

            public NetworkInterface Nic { get; }

            public override string ToString()
            {
                return Nic.Name + " (" + string.Join(", ", IPv4(Nic)) + ")";
            }
        }

        private void ShowSettings()
        {
            _auto.Checked = !_settings.Network_ManualAdapter;
            _manual.Checked = _settings.Network_ManualAdapter;
            _wifi.Checked = _settings.Network_AllowWiFi;
            _adapters.Enabled = _wifi.Enabled = _manual.Checked;
            FillAdapters();
        }

        private void FillAdapters()
        {
            // The id is read before the list is cleared so the same adapter can be selected again
            // in the new list. If it is no longer listed, nothing is selected.
            string id = _settings.Network_AdapterId;
            _adapters.Items.Clear();
            // Always uses the manual filter, so the loopback is listed and WiFi only when allowed.
            foreach (NetworkInterface nic in Usable(true, _settings.Network_AllowWiFi)) _adapters.Items.Add(new Adapter(nic));
            _adapters.SelectedItem = _adapters.Items.Cast<Adapter>().FirstOrDefault(a => a.Nic.Id == id);
        }

        private static string[] IPv4(NetworkInterface nic)
        {
            return nic.GetIPProperties().UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address.ToString()).ToArray();
        }

        /// <summary>
        /// The adapters that are up and have an IPv4 address; the loopback only for a manual choice.
        /// </summary>
        private static NetworkInterface[] Usable(bool manual, bool allowWiFi)
        {
            // Three filters run in turn. First, keep adapters that are up, or the loopback, with
            // at least one IPv4 address. Then drop the loopback unless manual. Finally drop
            // wireless unless manual with WiFi allowed. With an Ethernet and a WiFi adapter both
            // up, auto mode gets only Ethernet.
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(n => (n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback) && IPv4(n).Length > 0)
                                   .Where(n => manual || n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                                   .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Wireless80211 || (manual && allowWiFi))
                                   .ToArray();
        }

        /// <summary>
        /// The adapter to work on; throws InvalidOperationException when there is none.
        /// </summary>
        internal NetworkInterface GetNic()
        {
            // Auto needs exactly one candidate: two wired adapters that are both up make it throw
            // rather than pick one.
            if (!_settings.Network_ManualAdapter)
            {
                NetworkInterface[] auto = Usable(false, false);
                if (auto.Length == 0) throw new InvalidOperationException("Auto: No interface detected.");
                if (auto.Length > 1) throw new InvalidOperationException("Auto: Multiple interfaces detected.");
                return auto[0];
            }
            NetworkInterface[] manual = Usable(true, _settings.Network_AllowWiFi);
            if (manual.Length == 0) throw new InvalidOperationException("Manual: No interface detected.");
            // A stored WiFi adapter is not found once WiFi is disallowed, since the filter drops
            // it.
            return manual.FirstOrDefault(n => n.Id == _settings.Network_AdapterId)
                   ?? throw new InvalidOperationException("Manual: Preferred adapter not found.");
        }

        /// <summary>
        /// Null when the choice can be saved, else what is wrong with it.
        /// </summary>
        internal string PreCheck()
        {
            // Whether the id still names a present adapter is left to GetNic.
            if (_settings.Network_ManualAdapter && string.IsNullOrEmpty(_settings.Network_AdapterId))
            {
                return "Manual adapter configuration: select the network adapter your devices are connected to.";
            }
            return null;
        }
    }
}
