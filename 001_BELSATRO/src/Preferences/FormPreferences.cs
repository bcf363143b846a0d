/*
 * Implements a preferences dialog with a tree of pages on the left and a panel on the right that
 * shows one settings page at a time. Every page edits the same shared preferences object in
 * memory. Selecting a tree node swaps the page in the panel, and the product assembly decides
 * which product-specific pages are added under General. OK runs the network page's pre-check, then
 * Validate to find a usable network adapter, and only then saves and raises OnSaved. Closing the
 * form always reloads the stored values, which discards unsaved edits, and Dispose saves the
 * settings and disposes every page.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using Cursors = System.Windows.Forms.Cursors;
using Path = System.IO.Path;

namespace BELSATRO.Preferences
{
    internal class FormPreferences : Form
    {
        /// <summary>
        /// Static, so it reaches subscribers regardless of which dialog instance saved; it is
        /// raised with the form as sender and null event args, only after a successful Save.
        /// </summary>
        public static event EventHandler OnSaved;
        /// <summary>
        /// Every page is handed this same instance, so an edit on any page lands in one object that
        /// Save persists and Reload reverts.
        /// </summary>
        private readonly BELSATRO.Properties.Preferences _settings = BELSATRO.Properties.Preferences.Default;

        /// <summary>
        /// The pages are created once and kept for the form's lifetime; only one of them sits in
        /// panelPreferences at a time, and the rest are detached.
        /// </summary>
        private readonly UcNetworkPort _ucPort;
        private readonly UcNetworkProxy _ucProxy;
        private readonly UcNetwork _ucNetwork;
        private readonly UcGeneral _ucGeneral;
        private readonly UcGeneralScila _ucGeneralScila;
        private readonly UcGeneralOdtc _ucGeneralOdtc;
        private readonly UcLogging _ucLogging;
        private readonly UcAdvanced _ucAdvanced;

        private IContainer components;
        private TreeView treeView1;
        private Button btCancel;
        private Button btOK;
        private Panel panelPreferences;

        public FormPreferences()
        {
            InitializeComponent();
            // General events
            Load += FormPreferences_Load;
            FormClosing += FormPreferences_FormClosing;
            // Lets the form see Ctrl+Shift+R before the focused child control handles the key.
            KeyPreview = true;
            KeyDown += FormPreferences_KeyDown;
            // Preferences overview
            _ucPort = new UcNetworkPort(_settings);
            _ucProxy = new UcNetworkProxy(_settings);
            _ucNetwork = new UcNetwork(_settings);
            _ucGeneral = new UcGeneral(_settings);
            _ucGeneralScila = new UcGeneralScila(_settings);
            _ucGeneralOdtc = new UcGeneralOdtc(_settings);
            _ucLogging = new UcLogging(_settings);
            _ucAdvanced = new UcAdvanced(_settings);
            _ucPort.Dock = DockStyle.Fill;
            _ucProxy.Dock = DockStyle.Fill;
            _ucNetwork.Dock = DockStyle.Fill;
            _ucGeneral.Dock = DockStyle.Fill;
            _ucGeneralScila.Dock = DockStyle.Fill;
            _ucGeneralOdtc.Dock = DockStyle.Fill;
            _ucLogging.Dock = DockStyle.Fill;
            _ucAdvanced.Dock = DockStyle.Fill;

            // Runs after InitializeComponent because it appends to the first root node (General);
            // an Unspecified assembly gets both SCILA and ODTC pages, while a specific one gets
            // only its own page plus a title prefix.
            switch (Program.Assembly)
            {
                case SelnovikAssembly.Unspecified:
                    treeView1.Nodes[0].Nodes.Add("NodeGeneralScila", "SCILA");
                    treeView1.Nodes[0].Nodes.Add("NodeGeneralOdtc", "ODTC");
                    break;
                case SelnovikAssembly.Scila:
                    Text = Text.Insert(0, $"SCILA ");
                    treeView1.Nodes[0].Nodes.Add("NodeGeneralScila", "SCILA");
                    break;
                case SelnovikAssembly.Odtc:
                    Text = Text.Insert(0, $"ODTC ");
                    treeView1.Nodes[0].Nodes.Add("NodeGeneralOdtc", "ODTC");
                    break;
            }
        }

        private void FormPreferences_KeyDown(object sender, KeyEventArgs e)
        {
            // The modifiers must match exactly, so Ctrl+Alt+Shift+R does not trigger the reset.
            if (e.KeyCode == Keys.R && e.Modifiers == (Keys.Control | Keys.Shift))
            {
                BtResetAll_Click(this, EventArgs.Empty);
            }
        }

        private void FormPreferences_Load(object sender, EventArgs e)
        {
            // Port and Proxy are children of Network, so without expanding they would be hidden at
            // startup.
            treeView1.ExpandAll();
        }

        private void FormPreferences_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On OK the save happens before the form closes, so this reload reads back what was
            // just saved; on Cancel or the close box it throws away the page edits.
            _settings.Reload();
        }


        #region Preferences

        private bool _isExtendedPreferencesDisabled;
        /// <summary>
        /// Disabling greys out the network, port, proxy and advanced pages, while the general,
        /// product and logging pages stay editable; the getter only reports the last value set.
        /// </summary>
        internal bool DisableExtendedPreferences
        {
            get
            {
                return _isExtendedPreferencesDisabled;
            }
            set
            {
                _ucNetwork.Enabled = !value;
                _ucPort.Enabled = !value;
                _ucProxy.Enabled = !value;
                _ucAdvanced.Enabled = !value;

                _isExtendedPreferencesDisabled = value;
            }
        }

        /// <summary>
        /// Only root nodes are looked up by name, so a child name such as NodePort finds no node
        /// and clears the selection; a null or empty name selects the first root, General.
        /// </summary>
        public void SelectNode(string nodeName = null)
        {
            if (!string.IsNullOrEmpty(nodeName))
            {
                treeView1.SelectedNode = treeView1.Nodes[nodeName];
            }
            else
            {
                treeView1.SelectedNode = treeView1.Nodes[0];
            }
        }

        /// <summary>
        /// Returns true if active adapter was found
        /// </summary>
        public bool Validate(bool skip, out NetworkInterface nic)
        {
            // Left null on every failure path, so callers may use nic only when the method returns
            // true.
            nic = null;
            try
            {
                nic = _ucNetwork.GetNic();
                return true;
            }
            catch (InvalidOperationException ex)
            {
                // Automatic NIC checks
                if (!skip)
                {
                    // The exception messages are matched as exact strings, so they must stay
                    // identical to what GetNic throws; an unmatched message returns false without
                    // a dialog, and skip=true suppresses every dialog here.
                    if (ex.Message == "Auto: Multiple interfaces detected.")
                    {
                        this.SelectNode("NodeNetwork");
                        MessageBox.Show(
                            "Multiple network interfaces were detected.\nPlease review the network interface preferences and choose 'Manual' adapter configuration and select the interface your device is connected to.\n\n'OK' button to to select a network interface.",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (ex.Message == "Auto: No interface detected.")
                    {
                        this.SelectNode("NodeNetwork");
                        if (MessageBox.Show(
                                "The software requires at least one physical network interface adapter connected to this computer.\nConnect an ethernet adapter or enable WiFi support in 'Manual' adapter configuration if necessary.\n\n'OK' button to to select a network interface.\n'Cancel' button to quit this application.",
                                Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        {
                            Environment.Exit(0);
                        }
                    }
                    else if (ex.Message == "Manual: Preferred adapter not found.")
                    {
                        this.SelectNode("NodeNetwork");
                        if (MessageBox.Show(
                                "The software requires at least one physical network interface adapter connected to this computer.\nThe manual configured adapter could not be found.\n\n'OK' button to to select a network interface.\n'Cancel' button to quit this application.",
                                Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        {
                            Environment.Exit(0);
                        }
                    }
                    else if (ex.Message == "Manual: No interface detected.")
                    {
                        // This might happen when user checked manual adapter selection, but then disconnects the cable and restarts the application
                        MessageBox.Show(
                            "The software requires at least one physical network interface adapter connected to this computer.\n\n'OK' button to quit this application.",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // Unlike the other cases, this one offers no way back to the settings: OK
                        // always ends the process.
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception other than InvalidOperationException ends the application even
                // when skip is true.
                MessageBox.Show(ex.ToString(), nameof(FormPreferences) + " " + nameof(Validate), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(0);
            }

            return false;
        }

        #endregion

        #region Events

        private void BtOK_Click(object sender, EventArgs e)
        {
            // _ucNetwork perform additional verification and attempts to fix it
            string result = _ucNetwork.PreCheck();
            // PreCheck returns null on success or a message describing the problem; btOK has no
            // DialogResult of its own, so returning here keeps the dialog open on the Network
            // page.
            if (result != null)
            {
                MessageBox.Show(result, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                treeView1.SelectedNode = treeView1.Nodes["NodeNetwork"];
                return;
            }

            // Manually validate
            if (Validate(false, out NetworkInterface nic))
            {
                // Manually save
                try
                {
                    // Save comes before OnSaved so subscribers read persisted values; setting
                    // DialogResult to OK is what closes the modal dialog.
                    _settings.Save();
                    OnSaved?.Invoke(this, null);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // Abort still closes the dialog, and the reload reverts the in-memory settings
                    // to the last stored state.
                    DialogResult = DialogResult.Abort;
                    _settings.Reload();
                    MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else DialogResult = DialogResult.None;
        }

        private void BtCancel_Click(object sender, EventArgs e)
        {
        }

        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Control preferenceControl = null;
            if (panelPreferences.Controls.Count != 0)
            {
                try
                {
                    preferenceControl = panelPreferences.Controls[0];
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Excepts because AfterSelect is triggered two times.
                    // See treeView1.SelectedNode = treeView1.Nodes[nodeName];
                }
            }
            // The previous page is detached, not disposed, so it can be shown again with its
            // state; Dispose frees it at the end.
            if (preferenceControl != null) panelPreferences.Controls.Remove(preferenceControl);
            // A node name with no case leaves the panel empty; note that the Proxy node is named
            // NodeConnection.
            switch (e.Node.Name)
            {
                case "NodeGeneral":
                    panelPreferences.Controls.Add(_ucGeneral);
                    break;
                case "NodeGeneralScila":
                    panelPreferences.Controls.Add(_ucGeneralScila);
                    break;
                case "NodeGeneralOdtc":
                    panelPreferences.Controls.Add(_ucGeneralOdtc);
                    break;
                case "NodePort":
                    panelPreferences.Controls.Add(_ucPort);
                    break;
                case "NodeConnection":
                    panelPreferences.Controls.Add(_ucProxy);
                    break;
                case "NodeNetwork":
                    panelPreferences.Controls.Add(_ucNetwork);
                    break;
                case "NodeLogging":
                    panelPreferences.Controls.Add(_ucLogging);
                    break;
                case "NodeAdvanced":
                    panelPreferences.Controls.Add(_ucAdvanced);
                    break;
            }
        }

        private void BtResetAll_Click(object sender, EventArgs e)
        {
            // The default button is No (Button2), so pressing Enter does not reset anything.
            if (FormMessageBox.Show(this, "Reset all preferences to it's default value?\n\nThis operation cannot be undone.\nThe application will exit after proceed.", "Reset Preferences",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The process exits right after the reset, so no page shows values that disagree
                // with the defaults.
                _settings.Reset();
                Environment.Exit(0);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Detached pages are not in the form's Controls tree, so the base Dispose would
                // not reach them; each is disposed here explicitly.
                _ucPort?.Dispose();
                _ucProxy?.Dispose();
                _ucNetwork?.Dispose();
                _ucGeneral?.Dispose();
                _ucGeneralScila?.Dispose();
                _ucGeneralOdtc?.Dispose();
                _ucLogging?.Dispose();
                _ucAdvanced?.Dispose();

                // Save settings on exit
                try
                {
                    // This runs after the FormClosing reload, so it writes back the stored values
                    // rather than any abandoned edits.
                    _settings?.Save();
                }
                catch (Exception)
                {
                    // ignored, might happen when uac fails etc (shouldn't actually prevent closing application)
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeNode nodeGeneral = new TreeNode("General");
            TreeNode nodePort = new TreeNode("Port");
            TreeNode nodeProxy = new TreeNode("Proxy");
            TreeNode nodeNetwork = new TreeNode("Network", new TreeNode[] {nodePort, nodeProxy});
            TreeNode nodeLogging = new TreeNode("Logging");
            TreeNode nodeAdvanced = new TreeNode("Advanced");
            this.treeView1 = new TreeView();
            this.btCancel = new Button();
            this.btOK = new Button();
            this.panelPreferences = new Panel();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            nodeGeneral.Name = "NodeGeneral";
            nodeGeneral.Text = "General";
            nodePort.Name = "NodePort";
            nodePort.Text = "Port";
            nodeProxy.Name = "NodeConnection";
            nodeProxy.Text = "Proxy";
            nodeNetwork.Name = "NodeNetwork";
            nodeNetwork.Text = "Network";
            nodeLogging.Name = "NodeLogging";
            nodeLogging.Text = "Logging";
            nodeAdvanced.Name = "NodeAdvanced";
            nodeAdvanced.Text = "Advanced";
            this.treeView1.Nodes.AddRange(new TreeNode[] {nodeGeneral, nodeNetwork, nodeLogging, nodeAdvanced});
            this.treeView1.Size = new System.Drawing.Size(153, 345);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.TreeView1_AfterSelect);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btCancel.CausesValidation = false;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(12, 392);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(153, 23);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.BtCancel_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btOK.Location = new System.Drawing.Point(12, 363);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(153, 23);
            this.btOK.TabIndex = 9;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.BtOK_Click);
            // 
            // panelPreferences
            // 
            this.panelPreferences.Location = new System.Drawing.Point(171, 12);
            this.panelPreferences.Name = "panelPreferences";
            this.panelPreferences.Size = new System.Drawing.Size(361, 403);
            this.panelPreferences.TabIndex = 10;
            // 
            // FormPreferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(544, 427);
            this.Controls.Add(this.panelPreferences);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPreferences";
            this.ShowInTaskbar = false;
            this.Text = "Device Manager Preferences";
            this.ResumeLayout(false);
        }
    }
}
