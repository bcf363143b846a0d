/*
 * Shows a window that asks a Finder to broadcast discovery requests on one network interface and
 * fills a grid with each device that replies. It then offers per-device tools for the selected
 * row. Replies from Finder.OnFound are marshalled onto the UI thread and appended to the
 * List<FinderResult> behind the BindingSource. Grid selection stores the matching entry in
 * _selectedEndpoint, which the tool handlers read, while holding Shift on several buttons uses a
 * typed address instead. Handlers for the Finder and the static Form1 mode events are attached in
 * the constructor and removed on closing and disposal.
 */
using SeltaNia.DeviceFinder;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory;
using SeltaNia.Odtc.Factory;
using SeltaNia.Scila.Factory;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BELSATRO
{
    /// <summary>
    /// Form that 
    /// -) broadcasts discovery packets and
    /// -) lists the received discover reply packets
    /// </summary>
    internal class FormFinder : Form
    {
        /// <summary>
        /// The Finder passed in: its NicId picks the interface checked on refresh and for the
        /// legacy finder, and its OnFound event feeds the grid. It is not disposed here.
        /// </summary>
        private readonly Finder _finder;
        /// <summary>
        /// Single text viewer reused by Service Info; the previous one is disposed before a new one
        /// replaces it, and Dispose releases the last one.
        /// </summary>
        private FormTextViewer _viewer;
        /// <summary>
        /// Row chosen in the grid, or null when no cell is selected; the tools that use it return
        /// early on null.
        /// </summary>
        private FinderResult _selectedEndpoint;
        /// <summary>
        /// Keeps at most one legacy finder window open; it is reset to null from that window's
        /// Disposed event so the next click creates a new one.
        /// </summary>
        private Form _formLegacyFinder;

        /// <summary>
        /// Read only once, in the constructor, to enable the Update Firmware button; changing it
        /// later does not affect a form that already exists.
        /// </summary>
        internal static bool DisableUpdate
        {
            get; set;
        }

        /// <summary>
        /// Like DisableUpdate, read once in the constructor, for the Set DateTime menu item.
        /// </summary>
        internal static bool DisableSetDateTime
        {
            get; set;
        }

        #region Ctors
        public FormFinder(Finder finder)
        {
            _finder = finder ?? throw new ArgumentNullException(nameof(finder));

            InitializeComponent();

            Load += FormFinder_Load;
            Shown += FormFinder_Shown;
            FormClosing += FormFinder_FormClosing;
            Form1.OnNormalMode += Form1_OnNormalMode;
            Form1.OnAdvancedMode += Form1_OnAdvancedMode;

            // Two-way binding: moving the form writes FormFinderLocation at once, and a change to
            // that setting moves the form, which FormFinder_Load relies on.
            Binding b = new Binding("Location", Properties.Settings.Default, "FormFinderLocation", true, DataSourceUpdateMode.OnPropertyChanged);
            DataBindings.Add(b);

            finder.OnFound += Finder_Found;
            // This form does not need to hook to the PropertyChanged event of the Finder.
    
            finder_ScilaEndpointDataGridView.RowHeadersVisible = false;
            // InitializeComponent set the DataSource to typeof(FinderResult) for column design;
            // replacing it with a real list after that call is what makes the List<FinderResult>
            // casts in Finder_Found and the selection handler valid.
            finder_FinderEndpointBindingSource.DataSource = new List<FinderResult>();

            // Checked is set before CheckedChanged is hooked, so no refresh runs during
            // construction; the first broadcast comes from FormFinder_Shown.
            rbStandard.Checked = true;
            rbStandard.CheckedChanged += RbStandard_CheckedChanged;

            finder_ScilaEndpointDataGridView.SelectionChanged += Finder_ScilaEndpointDataGridView_SelectionChanged;

            // Prefixes the title with the product family, e.g. "Device Finder" becomes "SCILA
            // Device Finder"; an unspecified assembly keeps the designer title.
            switch(Program.Assembly)
            {
                case SelnovikAssembly.Scila:
                    this.Text = this.Text.Insert(0, "SCILA ");
                    break;
                case SelnovikAssembly.Odtc:
                    this.Text = this.Text.Insert(0, "ODTC ");
                    break;
                case SelnovikAssembly.Unspecified:
                default:
                    break;
            }

            btUpdate.Enabled = !FormFinder.DisableUpdate;
            toolStripMenuItemSetDateTime.Enabled = !FormFinder.DisableSetDateTime;
        }

        // Is executed after the constructor is executed but before the form is initially displayed (as opposed to the FormFinder_Shown event)
        private void FormFinder_Load(object sender, EventArgs e)
        {
            // Correct the default window handling of the parent process after disallocating a second screen (e.g. HDMI)
            if (!IsOnScreen(Properties.Settings.Default.FormFinderLocation))
            {
                // Writing the setting moves the form through the Location binding, so a stored
                // point left on a monitor that is no longer attached puts the window back at the
                // origin of the screen coordinates.
                Properties.Settings.Default.FormFinderLocation = new Point(0, 0);
            };
        }

        /// <summary>
        /// Shows the Service Interface submenu, which starts hidden from the designer, when Form1
        /// switches to advanced mode.
        /// </summary>
        private void Form1_OnAdvancedMode(object sender, EventArgs e)
        {
            ServiceInterfaceToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Hides the Service Interface submenu again when Form1 returns to normal mode.
        /// </summary>
        private void Form1_OnNormalMode(object sender, EventArgs e)
        {
            ServiceInterfaceToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Tests only the top-left corner against each screen's WorkingArea, which excludes
        /// taskbars; a corner at (-5, 10) on a single screen starting at (0, 0) returns false even
        /// if most of the window would be visible.
        /// </summary>
        private static bool IsOnScreen(Point topLeft)
        {
            //
            // Loops over all available screens (monitors) to test if the specified point is contained in there client area or not.
            //
            foreach (Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(topLeft))
                {
                    return true;
                }
            }

            return false;
        }

        // Is executed after the constructor is executed and after the form is initially displayed.
        private void FormFinder_Shown(object sender, EventArgs e)
        {
            // Automatically refresh the ip address list
            BtRefresh_Click(null, null);
        }

        /// <summary>
        /// Detaches from the Finder so a late reply does not call Invoke on a form that is closing.
        /// </summary>
        private void FormFinder_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_finder != null)
            {
                _finder.OnFound -= Finder_Found;
            }
        }

        /// <summary>
        /// Maps the first selected cell's row index straight into the bound list, so the grid's row
        /// order has to match the list order.
        /// </summary>
        private void Finder_ScilaEndpointDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // CellClick is not sufficient here.
            if (finder_ScilaEndpointDataGridView.SelectedCells.Count > 0)
            {
                List<FinderResult> endPoints = (List<FinderResult>)finder_FinderEndpointBindingSource.DataSource;
                _selectedEndpoint = endPoints[finder_ScilaEndpointDataGridView.SelectedCells[0].RowIndex];
            }
            else
            {
                _selectedEndpoint = null;
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Event handler that is executed when a device is found.
        /// </summary>
        private void Finder_Found(object sender, FinderFoundEventArgs e)
        {
            // Invoke blocks the raising thread until the UI thread has appended the result, so
            // results are added one at a time in arrival order.
            this.Invoke(new MethodInvoker(delegate ()
            {
                // the list is bound to the grid: it changes on the window's thread only
                List<FinderResult> endPoints = (List<FinderResult>)finder_FinderEndpointBindingSource.DataSource;
                endPoints.Add(e.FinderResult);

                // Mark the BindingSource as changed as it is not notifying the data grid view that a change has occurred.
                finder_FinderEndpointBindingSource.DataSource = null;
                finder_FinderEndpointBindingSource.DataSource = endPoints;
            }));
        }

        /// <summary>
        /// Checks the Finder's interface before broadcasting: a missing interface ends with an
        /// error, and an interface that is not Up offers Retry, which calls this method again and
        /// repeats the check until it is Up or the user cancels.
        /// </summary>
        private void BtRefresh_Click(object sender, EventArgs e)
        {
            NetworkInterface n = SeltaNia.PMS.GetNIC(_finder.NicId);

            if (n == null)
            {
                MessageBox.Show("Network interface not found.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (n.OperationalStatus != OperationalStatus.Up)
            {
                // Ask for retry if network interface is down
                if (MessageBox.Show(string.Format("Invalid network operation status '{0}'. \n\nCheck network connection and retry.", n.OperationalStatus), this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                {
                    BtRefresh_Click(sender, e);
                }
                return;
            }

            // Starts a fresh list before sending, so replies to this broadcast land in an empty
            // grid and rows from a previous search disappear.
            finder_FinderEndpointBindingSource.DataSource = new List<FinderResult>();

            if (rbStandard.Checked)
            {
                // Standard uses the Finder's default request, while Extended asks for extended
                // discovery replies with extended termination. If neither radio button is checked,
                // nothing is sent.
                _finder.BroadcastRequest();
            }
            else if (rbExtended.Checked)
            {
                _finder.BroadcastRequest(RequestMethod.ExtendedDiscoveryReply, ResponseMethod.ExtendedDiscoveryTermination);
            }
        }

        private void BtClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtDownload_Click(object sender, EventArgs e)
        {
            // Exact comparison: Shift alone opens a prompt for a typed address, and Shift with
            // another modifier falls through to the selected row.
            if (ModifierKeys == Keys.Shift)
            {
                using (FormRequestMessageBox fcm = new FormRequestMessageBox("IP Address", "Enter IP Address", "^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$", "")) 
                {
                    if (fcm.ShowDialog() == DialogResult.OK)
                    {
                        // A typed address has no discovered name, so the fixed name "scila" is
                        // passed in its place.
                        using (var logsDialog = new FormLogs("scila", fcm.Result))
                        {
                            logsDialog.StartPosition = FormStartPosition.CenterParent;
                            logsDialog.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                if (_selectedEndpoint == null) return;

                using (var logsDialog = new FormLogs(_selectedEndpoint.Name, $"{_selectedEndpoint.IPv4Address}"))
                {
                    logsDialog.StartPosition = FormStartPosition.CenterParent;
                    logsDialog.ShowDialog();
                }
            }
        }

        private void BtUpdate_Click(object sender, EventArgs e)
        {
            // ModifierKeys is sampled once so the Shift and Control tests in the typed-address
            // path see the same keys; HasFlag lets Shift+Control reach that path.
            Keys modifier = ModifierKeys;

            if (modifier.HasFlag(Keys.Shift)) 
            {
                using (FormRequestMessageBox fcm = new FormRequestMessageBox("Service Address", "Enter Service Uri (IP:Port)",  null, "http://", "SCILA", "ODTC"))
                {

                    if (fcm.ShowDialog() == DialogResult.OK)
                    {
                        // Text that is not an absolute URI makes the click end without a message.
                        if (System.Uri.TryCreate(fcm.Result, UriKind.Absolute, out System.Uri uri))
                        {
                            IServiceInterface serviceInterface = null;

                            // The button chosen in the prompt selects the factory; any choice
                            // other than SCILA or ODTC leaves serviceInterface null and ends here.
                            switch (fcm.Choice)
                            {
                                case "SCILA":
                                    serviceInterface = ScilaFactory.GetServiceClient(uri);
                                    break;
                                case "ODTC":
                                    serviceInterface = OdtcFactory.GetServiceClient(uri);
                                    break;
                            }

                            if(serviceInterface == null)
                                return;

                            string fwVersion = null;

                            try  // Get firmware version from identification packet (like in FormFirmware)
                            {
                                
                                // Asks the device at the URI's host and port for its
                                // identification with a timeout argument of 5000; any failure
                                // here, including the parsing below, is shown and ends the update.
                                SeltaNia.PMS.GetDeviceIdentification(IPAddress.Parse(uri.Host), uri.Port, null, out SeltaNia.DeviceIdentification id, 5000);
                                fwVersion = id.DeviceFirmwareVersion;
                                // Keeps the text from index 6 up to the first comma after it, e.g.
                                // "abcdefX.Y.Z,rest" gives "X.Y.Z". With no comma, IndexOf returns
                                // -1, the length turns negative and Substring throws into the
                                // catch.
                                fwVersion = fwVersion.Substring(6, fwVersion.IndexOf(',', 6) - 6);
                            }
                            catch(Exception ex)
                            {
                                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // Control together with Shift opens the updater with its last argument
                            // true, otherwise false; this typed-address path does not forward
                            // OnUpdateStart.
                            if (modifier.HasFlag(Keys.Control))
                            {
                                using (FormUpdater f = new FormUpdater(serviceInterface, fcm.Result, fwVersion, true))
                                {
                                    f.StartPosition = FormStartPosition.CenterParent;
                                    f.ShowDialog();
                                    return;
                                }
                            }

                            using (FormUpdater f = new FormUpdater(serviceInterface, fcm.Result, fwVersion, false))
                            {
                                f.StartPosition = FormStartPosition.CenterParent;
                                f.ShowDialog();
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without Shift a selected row is required. ModifierKeys is read again below, and
                // only Control alone passes true; the row's Build string goes where the typed path
                // passes the parsed firmware version.
                if (_selectedEndpoint == null) return;

                var serviceInterface = ServiceFactory.Create(_selectedEndpoint);

                if (ModifierKeys == Keys.Control)
                {
                    using (FormUpdater f = new FormUpdater(serviceInterface, _selectedEndpoint.Name, _selectedEndpoint.Build, true))
                    {
                        f.StartPosition = FormStartPosition.CenterParent;
                        // Adds the handlers currently subscribed to this form's OnUpdateStart to
                        // the updater's event; handlers subscribed later are not included, and
                        // with none subscribed this adds nothing.
                        f.OnUpdateStart += this.OnUpdateStart;
                        f.ShowDialog();
                    }
                }
                else
                {
                    using (FormUpdater f = new FormUpdater(serviceInterface, _selectedEndpoint.Name, _selectedEndpoint.Build, false))
                    {

                        f.StartPosition = FormStartPosition.CenterParent;

                        f.OnUpdateStart += this.OnUpdateStart;
                        f.ShowDialog();
                    }
                }
            }
        }

        private void BtSetDateTime_Click(object sender, EventArgs e)
        {
            if (_selectedEndpoint == null) return;

            // The client is disposed after the call. The device clock is set to this PC's local
            // DateTime.Now, and a false result shows no message.
            using (var serviceInterface = ServiceFactory.Create(_selectedEndpoint))
            {
                var now = DateTime.Now;
                var result = serviceInterface.Service_SetDateTime("<service-user>", "<service-password>", now);

                if (result)
                {
                    MessageBox.Show($"Set new device system date and time:\r\n{now.ToString()}", 
                        "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void Finder_ScilaEndpointDataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Also reached through CellDoubleClick (see InitializeComponent); a header
            // double-click has RowIndex -1 and is ignored.
            if (e.RowIndex < 0 || _selectedEndpoint == null) return;

            // OnConnectRequest runs synchronously with the row's address and SOAP port, so the
            // wait cursor stays until every handler returns.
            this.Cursor = Cursors.WaitCursor;

            // Always request a service interface
            OnConnectRequest?.Invoke(this, new ConnectEventArgs(_selectedEndpoint.IPv4Address, _selectedEndpoint.SoapServicePort));
            
            this.Cursor = Cursors.Default;
        }

        public event EventHandler<ConnectEventArgs> OnConnectRequest;

        public event EventHandler<DeviceEventArgs> OnUpdateStart;

        #endregion

        #region Service

        /// <summary>
        /// Display the device information
        /// </summary>
        private void BtDeviceInfo_Click(object sender, EventArgs e)
        {
            // Exact Shift comparison as in BtDownload_Click; both paths use the fixed port 8080,
            // and any exception from creating or showing the dialog is shown as a message box.
            if (ModifierKeys == Keys.Shift)
            {
                using (FormRequestMessageBox fcm = new FormRequestMessageBox("IP Address", "Enter IP Address", "^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$", ""))
                {
                    if (fcm.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            using (var formDeviceInfos = new FormDeviceInfos(IPAddress.Parse(fcm.Result), 8080, "", fcm.Result))
                            {
                                formDeviceInfos.StartPosition = FormStartPosition.CenterParent;
                                formDeviceInfos.ShowDialog();
                            }
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show(ex.Message, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                if (_selectedEndpoint == null) return;

                try
                {
                    // Unlike the typed-address path, this dialog keeps its default start position.
                    using (var formDeviceInfos = new FormDeviceInfos(_selectedEndpoint.IPv4Address, 8080, "", _selectedEndpoint.Name))
                    {
                        formDeviceInfos.ShowDialog();
                    }
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message, this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void BtServiceInfo_Click(object sender, EventArgs e)
        {
            // Shift opens an empty viewer without contacting any device; its Decode item stays
            // disabled.
            if (ModifierKeys == Keys.Shift)
            {
                ToolStripMenuItem decodeButton = new ToolStripMenuItem("&Decode...", null, DecodeClicked);
                decodeButton.Enabled = false;    
                
                _viewer?.Dispose();
                _viewer = new FormTextViewer("", "Service Information", new ToolStripMenuItem[] { decodeButton });
                _viewer.ShowDialog();
                return;
            }

            if (_selectedEndpoint == null) return;

            // The client and the Decode item are disposed when the viewer closes, while the viewer
            // itself stays in _viewer until replaced or this form is disposed. Only a
            // TimeoutException is reported here.
            using (IServiceInterface client = ServiceFactory.Create(_selectedEndpoint))
            using (ToolStripMenuItem decodeButton = new ToolStripMenuItem("&Decode...", null, DecodeClicked))
            {
                decodeButton.Enabled = false;

                try
                {
                    _viewer?.Dispose();
                    _viewer = new FormTextViewer(client.Service_GetConfiguration("<service-user>", "<service-password>"), _selectedEndpoint.Name + " Service Information", new ToolStripMenuItem[] { decodeButton });
                    _viewer.ShowDialog();
                }
                catch (System.TimeoutException ex)
                {
                    MessageBox.Show($"{ex.Message}", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void DecodeClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Radio buttons in one container uncheck each other, so this handler runs on both
        /// directions of a switch and covers rbExtended too. Each switch rebroadcasts, then
        /// disables the device tools in Extended mode and bolds the label that says so.
        /// </summary>
        private void RbStandard_CheckedChanged(object sender, EventArgs e)
        {
            // Reload finder ui
            BtRefresh_Click(null, null);

            if (rbStandard.Checked)
            {
                label3.Font = new Font(label3.Font, FontStyle.Regular);
                panelDeviceControls.Enabled = true;
            }
            else
            {
                label3.Font = new Font(label3.Font, FontStyle.Bold);
                panelDeviceControls.Enabled = false;
            }
        }

        private async void DisableLlAPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await SwitchLowLevelApi(false);
        }

        private async void EnableLlApiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await SwitchLowLevelApi(true);
        }

        /// <summary>
        /// Copies the selection into device before awaiting, so a selection change during the call
        /// changes neither the target nor the caption. The service call runs on the thread pool;
        /// its outcome or any exception text comes back as a string, and the message box then
        /// appears on the UI thread.
        /// </summary>
        private async System.Threading.Tasks.Task SwitchLowLevelApi(bool enable)
        {
            if (_selectedEndpoint == null) return;
            // When AskApiKey returns null, the method ends here without contacting the device.
            System.Security.SecureString key = LowLevel.AskApiKey(this, Text);
            if (key == null) return;
            FinderResult device = _selectedEndpoint;
            string message = await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    using (IServiceInterface service = ServiceFactory.Create(device))
                    {
                        EnableRV result = enable ? service.Service_EnableLowLevelApi(LowLevel.User, LowLevel.Password, key)
                                                 : service.Service_DisableLowLevelApi(LowLevel.User, LowLevel.Password, key);
                        return result.Result ? "Low-level API " + (enable ? "enabled." : "disabled.") : result.Message;
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            });
            MessageBox.Show(message, device.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Legacy

        /// <summary>
        /// Open instance of the legacy finder
        /// </summary>
        private void ClassicFinderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If Show throws, Dispose raises Disposed, which clears the field so the next click
            // tries again; otherwise an open window is brought to the front.
            if (_formLegacyFinder == null)
            {
                _formLegacyFinder = new FormLegacyFinder(_finder.NicId);
                _formLegacyFinder.Disposed += FormLegacyFinder_Disposed;
                try
                {
                    _formLegacyFinder.Show();
                }
                catch (Exception ex)
                {
                    _formLegacyFinder.Dispose();
                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                _formLegacyFinder.BringToFront();
            }
        }

        private void FormLegacyFinder_Disposed(object sender, EventArgs e)
        {
            _formLegacyFinder = null;
        }

        #endregion
        
        #region Disposable interface

        /// <summary>
        /// Disposes this instance of FormFinder
        /// </summary>
        /// <param name="disposing">true if Dispose() is not called from the finalizer (uses unmanaged resources)</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // A static event keeps this form reachable and would call its handlers after disposal,
            // so the Form1 handlers are removed here. Clearing the two own events drops references
            // to outside subscribers.
            if (disposing)
            {
                _viewer?.Dispose();
                _formLegacyFinder?.Dispose();

                OnConnectRequest = null;
                OnUpdateStart = null;

                Form1.OnNormalMode -= Form1_OnNormalMode;
                Form1.OnAdvancedMode -= Form1_OnAdvancedMode;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the BindingSource and ContextMenuStrip created with it and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button btRefresh;
        private DataGridView finder_ScilaEndpointDataGridView;
        /// <summary>
        /// Bound to the grid; after construction its DataSource is a List&lt;FinderResult&gt;,
        /// apart from the brief null reset in Finder_Found.
        /// </summary>
        private BindingSource finder_FinderEndpointBindingSource;
        private Label label1;
        private RadioButton rbStandard;
        private RadioButton rbExtended;
        private Label label2;
        private Button btClose;
        /// <summary>
        /// Opens cmsTools as its menu, assigned in InitializeComponent.
        /// </summary>
        private MenuButton.MenuButton btTools;
        private ContextMenuStrip cmsTools;
        private ToolStripMenuItem toolStripMenuItemSetDateTime;
        private Button btDeviceInfo;
        private Button button1;
        private ToolStripMenuItem serviceInfoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Label label3;
        /// <summary>
        /// Holds Device Info, Download Logfiles, Update Firmware and Tools, so disabling it in
        /// Extended mode disables all four.
        /// </summary>
        private Panel panelDeviceControls;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn iPv4AddressDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn Build;
        private DataGridViewTextBoxColumn Firmware;
        private DataGridViewTextBoxColumn macDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn iPv4MaskDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn iPv4GatewayDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn dhcpEnabledDataGridViewCheckBoxColumn;
        /// <summary>
        /// Submenu whose Enable and Disable items call SwitchLowLevelApi; visible only in advanced
        /// mode.
        /// </summary>
        private ToolStripMenuItem ServiceInterfaceToolStripMenuItem;
        private Button btUpdate;
        private ToolStripMenuItem enableServiceInterfaceToolStripMenuItem;
        private ToolStripMenuItem disableServiceInterfaceToolStripMenuItem;
        private ToolStripMenuItem classicFinderToolStripMenuItem;

        /// <summary>
        /// Designer layout: nine grid columns bound by DataPropertyName to FinderResult properties,
        /// the Tools context menu, and a fixed-size window whose CancelButton is btClose so Escape
        /// closes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormFinder));
            this.btRefresh = new Button();
            this.finder_ScilaEndpointDataGridView = new DataGridView();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.iPv4AddressDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.Build = new DataGridViewTextBoxColumn();
            this.Firmware = new DataGridViewTextBoxColumn();
            this.macDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.iPv4MaskDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.iPv4GatewayDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.dhcpEnabledDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.finder_FinderEndpointBindingSource = new BindingSource(this.components);
            this.label1 = new Label();
            this.rbStandard = new RadioButton();
            this.rbExtended = new RadioButton();
            this.label2 = new Label();
            this.btClose = new Button();
            this.cmsTools = new ContextMenuStrip(this.components);
            this.serviceInfoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItemSetDateTime = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.classicFinderToolStripMenuItem = new ToolStripMenuItem();
            this.ServiceInterfaceToolStripMenuItem = new ToolStripMenuItem();
            this.enableServiceInterfaceToolStripMenuItem = new ToolStripMenuItem();
            this.disableServiceInterfaceToolStripMenuItem = new ToolStripMenuItem();
            this.btDeviceInfo = new Button();
            this.button1 = new Button();
            this.label3 = new Label();
            this.panelDeviceControls = new Panel();
            this.btUpdate = new Button();
            this.btTools = new MenuButton.MenuButton();
            ((ISupportInitialize)(this.finder_ScilaEndpointDataGridView)).BeginInit();
            ((ISupportInitialize)(this.finder_FinderEndpointBindingSource)).BeginInit();
            this.cmsTools.SuspendLayout();
            this.panelDeviceControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // btRefresh
            // 
            this.btRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btRefresh.Location = new Point(647, 12);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new Size(75, 23);
            this.btRefresh.TabIndex = 0;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new EventHandler(this.BtRefresh_Click);
            // 
            // finder_ScilaEndpointDataGridView
            // 
            this.finder_ScilaEndpointDataGridView.AllowUserToAddRows = false;
            this.finder_ScilaEndpointDataGridView.AllowUserToDeleteRows = false;
            this.finder_ScilaEndpointDataGridView.AllowUserToOrderColumns = true;
            this.finder_ScilaEndpointDataGridView.AutoGenerateColumns = false;
            this.finder_ScilaEndpointDataGridView.BackgroundColor = SystemColors.ControlLight;
            this.finder_ScilaEndpointDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.finder_ScilaEndpointDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.iPv4AddressDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.Build,
            this.Firmware,
            this.macDataGridViewTextBoxColumn,
            this.iPv4MaskDataGridViewTextBoxColumn,
            this.iPv4GatewayDataGridViewTextBoxColumn,
            this.dhcpEnabledDataGridViewCheckBoxColumn});
            this.finder_ScilaEndpointDataGridView.DataSource = this.finder_FinderEndpointBindingSource;
            this.finder_ScilaEndpointDataGridView.Location = new Point(15, 118);
            this.finder_ScilaEndpointDataGridView.Name = "finder_ScilaEndpointDataGridView";
            this.finder_ScilaEndpointDataGridView.Size = new Size(710, 232);
            this.finder_ScilaEndpointDataGridView.TabIndex = 3;
            // a double-click on a cell, which Mono raises where it raises no CellContentDoubleClick
            this.finder_ScilaEndpointDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(this.Finder_ScilaEndpointDataGridView_CellContentDoubleClick);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // iPv4AddressDataGridViewTextBoxColumn
            // 
            this.iPv4AddressDataGridViewTextBoxColumn.DataPropertyName = "IPv4Address";
            this.iPv4AddressDataGridViewTextBoxColumn.HeaderText = "IPv4 Address";
            this.iPv4AddressDataGridViewTextBoxColumn.Name = "iPv4AddressDataGridViewTextBoxColumn";
            this.iPv4AddressDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Article No.";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Build
            // 
            this.Build.DataPropertyName = "Build";
            this.Build.HeaderText = "Build";
            this.Build.Name = "Build";
            this.Build.ReadOnly = true;
            this.Build.Width = 80;
            // 
            // Firmware
            // 
            this.Firmware.DataPropertyName = "Firmware";
            this.Firmware.HeaderText = "Firmware";
            this.Firmware.Name = "Firmware";
            this.Firmware.ReadOnly = true;
            this.Firmware.Width = 200;
            // 
            // macDataGridViewTextBoxColumn
            // 
            this.macDataGridViewTextBoxColumn.DataPropertyName = "Mac";
            this.macDataGridViewTextBoxColumn.HeaderText = "Mac";
            this.macDataGridViewTextBoxColumn.Name = "macDataGridViewTextBoxColumn";
            this.macDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // iPv4MaskDataGridViewTextBoxColumn
            // 
            this.iPv4MaskDataGridViewTextBoxColumn.DataPropertyName = "IPv4Mask";
            this.iPv4MaskDataGridViewTextBoxColumn.HeaderText = "IPv4 Mask";
            this.iPv4MaskDataGridViewTextBoxColumn.Name = "iPv4MaskDataGridViewTextBoxColumn";
            this.iPv4MaskDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // iPv4GatewayDataGridViewTextBoxColumn
            // 
            this.iPv4GatewayDataGridViewTextBoxColumn.DataPropertyName = "IPv4Gateway";
            this.iPv4GatewayDataGridViewTextBoxColumn.HeaderText = "IPv4 Gateway";
            this.iPv4GatewayDataGridViewTextBoxColumn.Name = "iPv4GatewayDataGridViewTextBoxColumn";
            this.iPv4GatewayDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dhcpEnabledDataGridViewCheckBoxColumn
            // 
            this.dhcpEnabledDataGridViewCheckBoxColumn.DataPropertyName = "DhcpEnabled";
            this.dhcpEnabledDataGridViewCheckBoxColumn.HeaderText = "Dhcp";
            this.dhcpEnabledDataGridViewCheckBoxColumn.Name = "dhcpEnabledDataGridViewCheckBoxColumn";
            this.dhcpEnabledDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // finder_FinderEndpointBindingSource
            // 
            this.finder_FinderEndpointBindingSource.DataSource = typeof(FinderResult);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Method:";
            // 
            // rbStandard
            // 
            this.rbStandard.AutoSize = true;
            this.rbStandard.Location = new Point(15, 34);
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.Size = new Size(144, 17);
            this.rbStandard.TabIndex = 5;
            this.rbStandard.TabStop = true;
            this.rbStandard.Text = "Standard (recommended)";
            this.rbStandard.UseVisualStyleBackColor = true;
            // 
            // rbExtended
            // 
            this.rbExtended.AutoSize = true;
            this.rbExtended.Location = new Point(185, 34);
            this.rbExtended.Name = "rbExtended";
            this.rbExtended.Size = new Size(70, 17);
            this.rbExtended.TabIndex = 6;
            this.rbExtended.TabStop = true;
            this.rbExtended.Text = "Extended";
            this.rbExtended.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new Point(12, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(710, 32);
            this.label2.TabIndex = 7;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // btClose
            // 
            this.btClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btClose.DialogResult = DialogResult.Cancel;
            this.btClose.Location = new Point(647, 366);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(75, 23);
            this.btClose.TabIndex = 9;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.BtClose_Click);
            // 
            // cmsTools
            // 
            this.cmsTools.Items.AddRange(new ToolStripItem[] {
            this.serviceInfoToolStripMenuItem,
            this.toolStripMenuItemSetDateTime,
            this.toolStripSeparator1,
            this.classicFinderToolStripMenuItem,
            this.ServiceInterfaceToolStripMenuItem});
            this.cmsTools.Name = "contextMenuStrip1";
            this.cmsTools.Size = new Size(181, 120);
            // 
            // serviceInfoToolStripMenuItem
            // 
            this.serviceInfoToolStripMenuItem.Name = "serviceInfoToolStripMenuItem";
            this.serviceInfoToolStripMenuItem.Size = new Size(180, 22);
            this.serviceInfoToolStripMenuItem.Text = "Service &Info...";
            this.serviceInfoToolStripMenuItem.Click += new EventHandler(this.BtServiceInfo_Click);
            // 
            // toolStripMenuItemSetDateTime
            // 
            this.toolStripMenuItemSetDateTime.Name = "toolStripMenuItemSetDateTime";
            this.toolStripMenuItemSetDateTime.Size = new Size(180, 22);
            this.toolStripMenuItemSetDateTime.Text = "&Set DateTime...";
            this.toolStripMenuItemSetDateTime.Click += new EventHandler(this.BtSetDateTime_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(177, 6);
            // 
            // classicFinderToolStripMenuItem
            // 
            this.classicFinderToolStripMenuItem.Name = "classicFinderToolStripMenuItem";
            this.classicFinderToolStripMenuItem.Size = new Size(180, 22);
            this.classicFinderToolStripMenuItem.Text = "&Classic Finder...";
            this.classicFinderToolStripMenuItem.Click += new EventHandler(this.ClassicFinderToolStripMenuItem_Click);
            // 
            // ServiceInterfaceToolStripMenuItem
            // 
            this.ServiceInterfaceToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.enableServiceInterfaceToolStripMenuItem,
            this.disableServiceInterfaceToolStripMenuItem});
            this.ServiceInterfaceToolStripMenuItem.Name = "ServiceInterfaceToolStripMenuItem";
            this.ServiceInterfaceToolStripMenuItem.Size = new Size(180, 22);
            this.ServiceInterfaceToolStripMenuItem.Text = "&Service Interface";
            this.ServiceInterfaceToolStripMenuItem.Visible = false;
            // 
            // enableServiceInterfaceToolStripMenuItem
            // 
            this.enableServiceInterfaceToolStripMenuItem.Name = "enableServiceInterfaceToolStripMenuItem";
            this.enableServiceInterfaceToolStripMenuItem.Size = new Size(180, 22);
            this.enableServiceInterfaceToolStripMenuItem.Text = "&Enable";
            this.enableServiceInterfaceToolStripMenuItem.Click += new EventHandler(this.EnableLlApiToolStripMenuItem_Click);
            // 
            // disableServiceInterfaceToolStripMenuItem
            // 
            this.disableServiceInterfaceToolStripMenuItem.Name = "disableServiceInterfaceToolStripMenuItem";
            this.disableServiceInterfaceToolStripMenuItem.Size = new Size(180, 22);
            this.disableServiceInterfaceToolStripMenuItem.Text = "&Disable";
            this.disableServiceInterfaceToolStripMenuItem.Click += new EventHandler(this.DisableLlAPIToolStripMenuItem_Click);
            // 
            // btDeviceInfo
            // 
            this.btDeviceInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btDeviceInfo.DialogResult = DialogResult.Cancel;
            this.btDeviceInfo.Location = new Point(7, 10);
            this.btDeviceInfo.Name = "btDeviceInfo";
            this.btDeviceInfo.Size = new Size(130, 23);
            this.btDeviceInfo.TabIndex = 12;
            this.btDeviceInfo.Text = "Device Info...";
            this.btDeviceInfo.UseVisualStyleBackColor = true;
            this.btDeviceInfo.Click += new EventHandler(this.BtDeviceInfo_Click);
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(143, 10);
            this.button1.Name = "button1";
            this.button1.Size = new Size(130, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "Download Logfiles...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.BtDownload_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 91);
            this.label3.Name = "label3";
            this.label3.Size = new Size(205, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Tools are not available in Extended mode.";
            // 
            // panelDeviceControls
            // 
            this.panelDeviceControls.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelDeviceControls.Controls.Add(this.btUpdate);
            this.panelDeviceControls.Controls.Add(this.btDeviceInfo);
            this.panelDeviceControls.Controls.Add(this.button1);
            this.panelDeviceControls.Controls.Add(this.btTools);
            this.panelDeviceControls.Location = new Point(5, 356);
            this.panelDeviceControls.Name = "panelDeviceControls";
            this.panelDeviceControls.Size = new Size(560, 40);
            this.panelDeviceControls.TabIndex = 15;
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new Point(279, 10);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new Size(130, 23);
            this.btUpdate.TabIndex = 14;
            this.btUpdate.Text = "Update Firmware...";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new EventHandler(this.BtUpdate_Click);
            // 
            // btTools
            // 
            this.btTools.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btTools.Location = new Point(415, 10);
            this.btTools.Menu = this.cmsTools;
            this.btTools.Name = "btTools";
            this.btTools.Size = new Size(86, 23);
            this.btTools.TabIndex = 11;
            this.btTools.Text = "Tools";
            this.btTools.UseVisualStyleBackColor = true;
            // 
            // FormFinder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.CancelButton = this.btClose;
            this.ClientSize = new Size(734, 401);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbExtended);
            this.Controls.Add(this.rbStandard);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.finder_ScilaEndpointDataGridView);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.panelDeviceControls);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormFinder";
            this.Text = "Device Finder";
            ((ISupportInitialize)(this.finder_ScilaEndpointDataGridView)).EndInit();
            ((ISupportInitialize)(this.finder_FinderEndpointBindingSource)).EndInit();
            this.cmsTools.ResumeLayout(false);
            this.panelDeviceControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
