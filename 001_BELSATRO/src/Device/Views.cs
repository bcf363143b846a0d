/*
 * Display and edit controls for device answers. A base view lists any object's public properties
 * as name and value rows, and two thin subclasses feed it a GetStatus or GetDeviceIdentification
 * answer. A network editor maps NetworkConfig XML to a DHCP box and five address fields and back;
 * it checks addresses only when XML is requested.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.Selnovik;
using SeltaNia.Utilities;

namespace BELSATRO
{
    /// <summary>
    /// Shows the properties of an object as name and value rows.
    /// </summary>
    internal class UcPropertyView : UserControl
    {
        /// <summary>
        /// Two fixed columns, name and value; clicking a header does nothing.
        /// </summary>
        private readonly ListView _list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill, HeaderStyle = ColumnHeaderStyle.Nonclickable };

        protected UcPropertyView()
        {
            _list.Columns.Add("Name", 180);
            _list.Columns.Add("Value", 340);
            Controls.Add(_list);
        }

        protected void ShowProperties(object value)
        {
            _list.Items.Clear();
            if (value == null) return;
            // Reflects over the runtime type's public properties. Values are formatted with the
            // invariant culture so numbers and dates read the same on every machine, and a null
            // property value shows as an empty cell.
            foreach (PropertyInfo p in value.GetType().GetProperties())
            {
                _list.Items.Add(new ListViewItem(new[] { p.Name, Convert.ToString(p.GetValue(value), CultureInfo.InvariantCulture) }));
            }
        }
    }

    /// <summary>
    /// The answer of GetStatus.
    /// </summary>
    internal class UcStatusView : UcPropertyView
    {
        /// <summary>
        /// Leaves the list empty until SetStatus is called.
        /// </summary>
        internal UcStatusView()
        {
        }

        internal UcStatusView(Status status)
        {
            SetStatus(status);
        }

        internal void SetStatus(Status status)
        {
            ShowProperties(status);
        }
    }

    /// <summary>
    /// The answer of GetDeviceIdentification.
    /// </summary>
    internal class UcDeviceIdentificationView : UcPropertyView
    {
        internal UcDeviceIdentificationView()
        {
        }

        internal UcDeviceIdentificationView(DeviceIdentification deviceIdentification)
        {
            SetDeviceIdentification(deviceIdentification);
        }

        internal void SetDeviceIdentification(DeviceIdentification deviceIdentification)
        {
            ShowProperties(deviceIdentification);
        }
    }

    /// <summary>
    /// Edits a device's NetworkConfig: DHCP, IP address, subnet mask, gateway and DNS servers. Ready is raised once it
    /// holds a configuration.
    /// </summary>
    internal class UcNetworkXml : UserControl
    {
        private readonly CheckBox _dhcp = new CheckBox { Text = "DHCP", Location = new Point(110, 8), AutoSize = true };
        /// <summary>
        /// Index order matches Labels and the serialized fields: IP address, subnet mask, gateway,
        /// then two DNS servers.
        /// </summary>
        private readonly TextBox[] _fields = new TextBox[5];
        private static readonly string[] Labels = { "IP Address:", "Subnet Mask:", "Gateway:", "DNS Server 1:", "DNS Server 2:" };

        internal UcNetworkXml()
        {
            Controls.Add(_dhcp);
            for (int i = 0; i < _fields.Length; i++)
            {
                Controls.Add(new Label { Text = Labels[i], Location = new Point(8, 39 + i * 28), AutoSize = true });
                _fields[i] = new TextBox { Location = new Point(110, 36 + i * 28), Width = 160 };
                Controls.Add(_fields[i]);
            }
            _dhcp.CheckedChanged += (s, e) =>
            {
                // DHCP disables only the first three fields, so the DNS servers stay editable. The
                // handler runs only on a change, so all fields start enabled.
                for (int i = 0; i < 3; i++) _fields[i].Enabled = !_dhcp.Checked;
            };
        }

        internal event EventHandler Ready;

        /// <summary>
        /// Shows the NetworkConfig XML; throws when it is none.
        /// </summary>
        internal void SetNetworkXml(string networkXml)
        {
            // Null address values show as empty fields, and Ready is raised only after every field
            // is filled.
            NetworkType network = Serializer.DeserializeNetworkXml(networkXml);
            _dhcp.Checked = network.DHCP;
            string[] values = { network.IPAddress, network.SubnetMask, network.Gateway, network.DNS1, network.DNS2 };
            for (int i = 0; i < _fields.Length; i++) _fields[i].Text = values[i] ?? "";
            Ready?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The NetworkConfig XML of the fields; throws when an address is invalid.
        /// </summary>
        internal string GetNetworkXml()
        {
            for (int i = 0; i < _fields.Length; i++)
            {
                // Empty fields pass, and with DHCP on the first three are not checked at all. Any
                // other text must parse as an address, or the message names the field, as in
                // "Gateway is not an IP address.".
                if (!(_dhcp.Checked && i < 3) && _fields[i].Text.Length > 0 && !IPAddress.TryParse(_fields[i].Text, out IPAddress _))
                {
                    throw new FormatException(Labels[i].TrimEnd(':') + " is not an IP address.");
                }
            }
            // Disabled fields are still written, with whatever text they hold.
            return Serializer.SerializeNetworkXml(new NetworkType
            {
                DHCP = _dhcp.Checked,
                IPAddress = _fields[0].Text,
                SubnetMask = _fields[1].Text,
                Gateway = _fields[2].Text,
                DNS1 = _fields[3].Text,
                DNS2 = _fields[4].Text
            });
        }
    }
}
