using System;
using System.ComponentModel;
using System.Windows.Forms;
using BELSATRO.FormFinderNs;

namespace BELSATRO
{
	partial class Form1
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private IContainer components;
		private ToolStripContainer toolStripContainer;
		private PictureBox pictureBoxStartup;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemExit;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemAbout;
		private ToolStripComboBox toolStripComboxDevice;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemMode;
		private ToolStripMenuItem toolStripMenuItemModeNormal;
		private ToolStripMenuItem toolStripMenuItemModeAdvanced;
		private ToolStripMenuItem toolStripMenuItemLog;
		private ImageList imageList1;
		private Panel panel1;
		private ToolStripMenuItem toolStripMenuItemDevice;
		private ToolStripMenuItem toolStripMenuItemDownloadLogs;
		private ToolStripMenuItem toolStripMenuItemDeviceInfos;
		private ToolStripMenuItem toolStripMenuItemConfigure;
		private ToolStripMenuItem toolStripMenuItemDeviceFinder;
		private ToolStripMenuItem toolStripMenuItemAdvanced;
		private ToolStripMenuItem toolStripMenuItemPreferences;
		private ToolStripMenuItem toolStripMenuItemSelnovikHome;

		private ToolStripMenuItem toolStripMenuItemConnect;
		private ToolStripMenuItem toolStripMenuItemDisconnect;
		private ToolStripMenuItem toolStripMenuItemDisconnectAll;
		private ToolStripMenuItem toolStripMenuItemLockUnlock;

		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripSeparator toolStripSeparator11;

		private ToolStripLabel toolStripLabelNicStatus;
		private ToolStripLabel toolStripLabelNI;
		private ToolStripLabel toolStripLabelWiFi;
		private ToolStripLabel toolStripLabelIP;

		private ToolStrip toolStripConnection;
		private ToolStrip toolStripMandatory;
		private ToolStripButton tsbReset;
		private ToolStripButton tsbInitialize;
		private ToolStripMenuItem toolStripMenuItemToolbars;
		private ToolStripMenuItem standardToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemSilaMandatory;
		private ToolStripMenuItem toolStripMenuItemTestTool;

		private ToolStripButton tsbPause;
		private ToolStripButton tsbDoContinue;
		private ToolStripButton tsbAbort;

		private PictureBox pictureBoxLogo;
		private ToolTip toolTip1;
		
		private ToolStripMenuItem toolStripMenuItemService;
		private ToolStripMenuItem toolStripMenuItemFixInitCrc;
			
		private ToolStripSplitButton toolStripSplitButtonConnectDisconnect;
		private ToolStripMenuItem connectToolStripMenuItem;
			
		private ToolStripMenuItem toolStripMenuItemUpdate;
		private ToolStripMenuItem toolStripMenuItemFirmware;
		private NotifyIcon trayIcon;
		private ContextMenuStrip cmsTray;
		private ToolStripMenuItem ToolStripMenuItemShowDeviceManager;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripMenuItem toolStripMenuItemTrayExit;
		private ToolStripMenuItem toolStripMenuItemFixSerialNumber;
		private ToolStripMenuItem toolStripMenuItemDevelop;
		private ToolStripMenuItem toolStripMenuItemDevelopEeprom;
		private ToolStripMenuItem toolStripMenuItemDevelopErrorCatalog;
		private ToolStripMenuItem toolStripMenuItemDevelopFirmware;
		private ToolStripMenuItem toolStripMenuItemAdvancedFinder;
		private ToolStripMenuItem toolStripMenuItemStopWatch;

		#region Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.toolStripContainer = new ToolStripContainer();
			this.pictureBoxStartup = new PictureBox();
			this.panel1 = new Panel();
			this.menuStrip1 = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemConnect = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.toolStripMenuItemDisconnect = new ToolStripMenuItem();
			this.toolStripMenuItemDisconnectAll = new ToolStripMenuItem();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.toolStripMenuItemPreferences = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.toolStripMenuItemExit = new ToolStripMenuItem();
			this.toolsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemDeviceFinder = new ToolStripMenuItem();
			this.viewToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemMode = new ToolStripMenuItem();
			this.toolStripMenuItemModeNormal = new ToolStripMenuItem();
			this.toolStripMenuItemModeAdvanced = new ToolStripMenuItem();
			this.toolStripMenuItemToolbars = new ToolStripMenuItem();
			this.standardToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemSilaMandatory = new ToolStripMenuItem();
			this.toolStripMenuItemLog = new ToolStripMenuItem();
			this.toolStripMenuItemDevice = new ToolStripMenuItem();
			this.toolStripMenuItemDeviceInfos = new ToolStripMenuItem();
			this.toolStripMenuItemDownloadLogs = new ToolStripMenuItem();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.toolStripMenuItemLockUnlock = new ToolStripMenuItem();
			this.toolStripMenuItemConfigure = new ToolStripMenuItem();
			this.toolStripSeparator11 = new ToolStripSeparator();
			this.toolStripMenuItemUpdate = new ToolStripMenuItem();
			this.toolStripMenuItemFirmware = new ToolStripMenuItem();
			this.toolStripMenuItemService = new ToolStripMenuItem();
			this.toolStripMenuItemFixInitCrc = new ToolStripMenuItem();
			this.toolStripMenuItemFixSerialNumber = new ToolStripMenuItem();
			this.toolStripMenuItemDevelop = new ToolStripMenuItem();
			this.toolStripMenuItemDevelopFirmware = new ToolStripMenuItem();
			this.toolStripMenuItemDevelopEeprom = new ToolStripMenuItem();
			this.toolStripMenuItemDevelopErrorCatalog = new ToolStripMenuItem();
			this.toolStripMenuItemAdvanced = new ToolStripMenuItem();
			this.toolStripMenuItemAdvancedFinder = new ToolStripMenuItem();
			this.toolStripMenuItemStopWatch = new ToolStripMenuItem();
			this.toolStripMenuItemTestTool = new ToolStripMenuItem();
			this.helpToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItemSelnovikHome = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.toolStripMenuItemAbout = new ToolStripMenuItem();
			this.toolStripConnection = new ToolStrip();
			this.toolStripLabelIP = new ToolStripLabel();
			this.toolStripComboxDevice = new ToolStripComboBox();
			this.toolStripSplitButtonConnectDisconnect = new ToolStripSplitButton();
			this.connectToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.toolStripLabelWiFi = new ToolStripLabel();
			this.toolStripLabelNI = new ToolStripLabel();
			this.toolStripLabelNicStatus = new ToolStripLabel();
			this.toolStripMandatory = new ToolStrip();
			this.tsbReset = new ToolStripButton();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.tsbInitialize = new ToolStripButton();
			this.toolStripSeparator8 = new ToolStripSeparator();
			this.tsbAbort = new ToolStripButton();
			this.toolStripSeparator9 = new ToolStripSeparator();
			this.tsbPause = new ToolStripButton();
			this.toolStripSeparator10 = new ToolStripSeparator();
			this.tsbDoContinue = new ToolStripButton();
			this.imageList1 = new ImageList(this.components);
			this.pictureBoxLogo = new PictureBox();
			this.toolTip1 = new ToolTip(this.components);
			this.trayIcon = new NotifyIcon(this.components);
			this.cmsTray = new ContextMenuStrip(this.components);
			this.ToolStripMenuItemShowDeviceManager = new ToolStripMenuItem();
			this.toolStripSeparator12 = new ToolStripSeparator();
			this.toolStripMenuItemTrayExit = new ToolStripMenuItem();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxStartup)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.toolStripConnection.SuspendLayout();
			this.toolStripMandatory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.cmsTray.SuspendLayout();
			base.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.pictureBoxStartup);
			this.toolStripContainer.ContentPanel.Controls.Add(this.panel1);
			this.toolStripContainer.ContentPanel.Margin = new Padding(0);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(884, 373);
			this.toolStripContainer.Dock = DockStyle.Fill;
			// 
			// toolStripContainer.LeftToolStripPanel
			// 
			this.toolStripContainer.LeftToolStripPanelVisible = false;
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			// 
			// toolStripContainer.RightToolStripPanel
			// 
			this.toolStripContainer.RightToolStripPanelVisible = false;
			this.toolStripContainer.Size = new System.Drawing.Size(884, 422);
			this.toolStripContainer.TabIndex = 20;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuStrip1);
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripConnection);
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStripMandatory);
			// 
			// pictureBoxStartup.BackgroundImage - will change in code
			// 
			this.pictureBoxStartup.BackgroundImageLayout = ImageLayout.None;
			this.pictureBoxStartup.Dock = DockStyle.Fill;
			this.pictureBoxStartup.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxStartup.Margin = new Padding(0);
			this.pictureBoxStartup.Name = "pictureBoxStartup";
			this.pictureBoxStartup.Size = new System.Drawing.Size(884, 373);
			this.pictureBoxStartup.TabIndex = 0;
			this.pictureBoxStartup.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(884, 373);
			this.panel1.TabIndex = 0;
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.menuStrip1.Dock = DockStyle.None;
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolStripMenuItemDevice,
            this.toolStripMenuItemAdvanced,
            this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(884, 24);
			this.menuStrip1.TabIndex = 22;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemConnect,
            this.toolStripSeparator3,
            this.toolStripMenuItemDisconnect,
            this.toolStripMenuItemDisconnectAll,
            this.toolStripSeparator6,
            this.toolStripMenuItemPreferences,
            this.toolStripSeparator4,
            this.toolStripMenuItemExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// toolStripMenuItemConnect
			// 
			this.toolStripMenuItemConnect.Name = "toolStripMenuItemConnect";
			this.toolStripMenuItemConnect.ShortcutKeys = ((Keys)((Keys.Control | Keys.O)));
			this.toolStripMenuItemConnect.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemConnect.Text = "&Connect...";
			this.toolStripMenuItemConnect.Visible = false;
			this.toolStripMenuItemConnect.Click += new EventHandler(this.ToolStripMenuItemConnect_Click);
			// 
			// toolStripSeparator3
			//
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(182, 6);
			this.toolStripSeparator3.Visible = false;
			// 
			// toolStripMenuItemDisconnect
			// 
			this.toolStripMenuItemDisconnect.Enabled = false;
			this.toolStripMenuItemDisconnect.Name = "toolStripMenuItemDisconnect";
			this.toolStripMenuItemDisconnect.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemDisconnect.Text = "&Disconnect";
			this.toolStripMenuItemDisconnect.Click += new EventHandler(this.ToolStripMenuItemDisconnect_Click);
			// 
			// toolStripMenuItemDisconnectAll
			// 
			this.toolStripMenuItemDisconnectAll.Enabled = false;
			this.toolStripMenuItemDisconnectAll.Name = "toolStripMenuItemDisconnectAll";
			this.toolStripMenuItemDisconnectAll.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemDisconnectAll.Text = "Disconnect &All";
			this.toolStripMenuItemDisconnectAll.Click += new EventHandler(this.ToolStripMenuItemDisconnectAll_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(182, 6);
			// 
			// toolStripMenuItemPreferences
			// 
			this.toolStripMenuItemPreferences.Name = "toolStripMenuItemPreferences";
			this.toolStripMenuItemPreferences.ShortcutKeys = ((Keys)((Keys.Control | Keys.P)));
			this.toolStripMenuItemPreferences.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemPreferences.Text = "&Preferences...";
			this.toolStripMenuItemPreferences.Click += new EventHandler(this.ToolStripMenuItemPreferences_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(182, 6);
			// 
			// toolStripMenuItemExit
			// 
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemExit.Text = "E&xit";
			this.toolStripMenuItemExit.Click += new EventHandler(this.ToolStripMenuItemExit_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemDeviceFinder});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.toolsToolStripMenuItem.Text = "&Tools";
			// 
			// toolStripMenuItemDeviceFinder
			// 
			this.toolStripMenuItemDeviceFinder.Name = "toolStripMenuItemDeviceFinder";
			this.toolStripMenuItemDeviceFinder.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
			this.toolStripMenuItemDeviceFinder.Size = new System.Drawing.Size(194, 22);
			this.toolStripMenuItemDeviceFinder.Text = "Device &Finder...";
			this.toolStripMenuItemDeviceFinder.Click += new EventHandler(this.ToolStripMenuItemDeviceFinder_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemMode,
            this.toolStripMenuItemToolbars,
            this.toolStripMenuItemLog});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = "&View";
			// 
			// toolStripMenuItemMode
			// 
			this.toolStripMenuItemMode.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemModeNormal,
            this.toolStripMenuItemModeAdvanced});
			this.toolStripMenuItemMode.Name = "toolStripMenuItemMode";
			this.toolStripMenuItemMode.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemMode.Text = "&Mode";
			// 
			// toolStripMenuItemModeNormal
			// 
			this.toolStripMenuItemModeNormal.Checked = true;
			this.toolStripMenuItemModeNormal.CheckState = CheckState.Checked;
			this.toolStripMenuItemModeNormal.Name = "toolStripMenuItemModeNormal";
			this.toolStripMenuItemModeNormal.ShortcutKeys = ((Keys)((Keys.Shift | Keys.Control | Keys.N)));
			this.toolStripMenuItemModeNormal.Size = new System.Drawing.Size(201, 22);
			this.toolStripMenuItemModeNormal.Text = "&Normal";
			this.toolStripMenuItemModeNormal.Click += new EventHandler(this.ToolStripMenuItemModeNormal_Click);
			// 
			// toolStripMenuItemModeAdvanced
			// 
			this.toolStripMenuItemModeAdvanced.Name = "toolStripMenuItemModeAdvanced";
			this.toolStripMenuItemModeAdvanced.ShortcutKeys = ((Keys)((Keys.Shift | Keys.Control | Keys.A)));
			this.toolStripMenuItemModeAdvanced.Size = new System.Drawing.Size(201, 22);
			this.toolStripMenuItemModeAdvanced.Text = "&Advanced";
			this.toolStripMenuItemModeAdvanced.Click += new EventHandler(this.ToolStripMenuItemModeAdvanced_Click);
			// 
			// toolStripMenuItemToolbars
			// 
			this.toolStripMenuItemToolbars.DropDownItems.AddRange(new ToolStripItem[] {
            this.standardToolStripMenuItem,
            this.toolStripMenuItemSilaMandatory});
			this.toolStripMenuItemToolbars.Name = "toolStripMenuItemToolbars";
			this.toolStripMenuItemToolbars.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemToolbars.Text = "&Toolbars";
			// 
			// standardToolStripMenuItem
			// 
			this.standardToolStripMenuItem.Checked = true;
			this.standardToolStripMenuItem.CheckState = CheckState.Checked;
			this.standardToolStripMenuItem.Enabled = false;
			this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
			this.standardToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.standardToolStripMenuItem.Text = "&Connect";
			// 
			// toolStripMenuItemSilaMandatory
			// 
			this.toolStripMenuItemSilaMandatory.CheckOnClick = true;
			this.toolStripMenuItemSilaMandatory.Name = "toolStripMenuItemSilaMandatory";
			this.toolStripMenuItemSilaMandatory.ShortcutKeys = ((Keys)((Keys.Shift | Keys.Control | Keys.M)));
			this.toolStripMenuItemSilaMandatory.Size = new System.Drawing.Size(300, 22);
			this.toolStripMenuItemSilaMandatory.Text = "SiLA &Mandatory Commands";
			this.toolStripMenuItemSilaMandatory.CheckedChanged += new EventHandler(this.ToolStripMenuItemSilaMandatory_CheckedChanged);
			// 
			// toolStripMenuItemLog
			// 
			this.toolStripMenuItemLog.Name = "toolStripMenuItemLog";
			this.toolStripMenuItemLog.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemLog.Text = "&Log";
			this.toolStripMenuItemLog.Visible = false;
			this.toolStripMenuItemLog.Click += new EventHandler(this.ToolStripMenuItemLog_Click);
			// 
			// toolStripMenuItemDevice
			// 
			this.toolStripMenuItemDevice.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemDeviceInfos,
            this.toolStripMenuItemDownloadLogs,
            this.toolStripSeparator5,
            this.toolStripMenuItemLockUnlock,
            this.toolStripMenuItemConfigure,
            this.toolStripSeparator11,
            this.toolStripMenuItemUpdate,
            this.toolStripMenuItemService,
            this.toolStripMenuItemDevelop});
			this.toolStripMenuItemDevice.Enabled = false;
			this.toolStripMenuItemDevice.Name = "toolStripMenuItemDevice";
			this.toolStripMenuItemDevice.Size = new System.Drawing.Size(54, 20);
			this.toolStripMenuItemDevice.Text = "&Device";
			// 
			// toolStripMenuItemDeviceInfos
			//
			this.toolStripMenuItemDeviceInfos.Name = "toolStripMenuItemDeviceInfos";
			this.toolStripMenuItemDeviceInfos.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemDeviceInfos.Text = "Device &Infos...";
			this.toolStripMenuItemDeviceInfos.Click += new EventHandler(this.ToolStripMenuItemDeviceInfos_Click);
			// 
			// toolStripMenuItemDownloadLogs
			// 
			this.toolStripMenuItemDownloadLogs.Name = "toolStripMenuItemDownloadLogs";
			this.toolStripMenuItemDownloadLogs.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemDownloadLogs.Text = "&Download Log Files...";
			this.toolStripMenuItemDownloadLogs.Click += new EventHandler(this.ToolStripMenuItemDownloadLogs_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(183, 6);
			// 
			// toolStripMenuItemLockUnlock
			// 
			this.toolStripMenuItemLockUnlock.Name = "toolStripMenuItemLockUnlock";
			this.toolStripMenuItemLockUnlock.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemLockUnlock.Text = "&Lock / Unlock...";
			this.toolStripMenuItemLockUnlock.Click += new EventHandler(this.ToolStripMenuItemLockUnlock_Click);
			// 
			// toolStripMenuItemConfigure
			// 
			this.toolStripMenuItemConfigure.Name = "toolStripMenuItemConfigure";
			this.toolStripMenuItemConfigure.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemConfigure.Text = "&Configure...";
			this.toolStripMenuItemConfigure.Click += new EventHandler(this.ToolStripMenuItemConfigure_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(183, 6);
			// 
			// toolStripMenuItemUpdate
			// 
			this.toolStripMenuItemUpdate.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemFirmware});
			this.toolStripMenuItemUpdate.Name = "toolStripMenuItemUpdate";
			this.toolStripMenuItemUpdate.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemUpdate.Text = "&Update";
			// 
			// toolStripMenuItemFirmware
			// 
			this.toolStripMenuItemFirmware.Name = "toolStripMenuItemFirmware";
			this.toolStripMenuItemFirmware.Size = new System.Drawing.Size(132, 22);
			this.toolStripMenuItemFirmware.Text = "Firmware...";
			this.toolStripMenuItemFirmware.Click += new EventHandler(this.ToolStripMenuItemFirmware_Click);
			// 
			// toolStripMenuItemService
			// 
			this.toolStripMenuItemService.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemFixInitCrc,
            this.toolStripMenuItemFixSerialNumber});
			this.toolStripMenuItemService.Name = "toolStripMenuItemService";
			this.toolStripMenuItemService.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemService.Text = "&Service";
			// 
			// toolStripMenuItemFixInitCrc
			// 
			this.toolStripMenuItemFixInitCrc.Name = "toolStripMenuItemFixInitCrc";
			this.toolStripMenuItemFixInitCrc.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemFixInitCrc.Text = "Fix Init-CRC...";
			this.toolStripMenuItemFixInitCrc.Click += new EventHandler(this.ToolStripMenuItemFixInitCrc_Click);
			// 
			// toolStripMenuItemFixSerialNumber
			// 
			this.toolStripMenuItemFixSerialNumber.Name = "toolStripMenuItemFixSerialNumber";
			this.toolStripMenuItemFixSerialNumber.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemFixSerialNumber.Text = "Fix Serial Number...";
			this.toolStripMenuItemFixSerialNumber.Click += new EventHandler(this.ToolStripMenuItemFixSerialnumber_Click);
			// 
			// toolStripMenuItemDevelop
			// 
			this.toolStripMenuItemDevelop.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemDevelopFirmware,
            this.toolStripMenuItemDevelopEeprom,
            this.toolStripMenuItemDevelopErrorCatalog});
			this.toolStripMenuItemDevelop.Name = "toolStripMenuItemDevelop";
			this.toolStripMenuItemDevelop.Size = new System.Drawing.Size(186, 22);
			this.toolStripMenuItemDevelop.Text = "&Advanced";
			this.toolStripMenuItemDevelop.Visible = false;
			// 
			// toolStripMenuItemDevelopFirmware
			// 
			this.toolStripMenuItemDevelopFirmware.Name = "toolStripMenuItemDevelopFirmware";
			this.toolStripMenuItemDevelopFirmware.ShortcutKeys = ((Keys)(((Keys.Shift | Keys.Control) | Keys.F)));
			this.toolStripMenuItemDevelopFirmware.Size = new System.Drawing.Size(204, 22);
			this.toolStripMenuItemDevelopFirmware.Text = "Firmware...";
			this.toolStripMenuItemDevelopFirmware.Click += new EventHandler(this.ToolStripMenuItemDevelopFirmware_Click);
			// 
			// toolStripMenuItemDevelopEeprom
			// 
			this.toolStripMenuItemDevelopEeprom.Name = "toolStripMenuItemDevelopEeprom";
			this.toolStripMenuItemDevelopEeprom.Size = new System.Drawing.Size(204, 22);
			this.toolStripMenuItemDevelopEeprom.Text = "EEPROM...";
			this.toolStripMenuItemDevelopEeprom.Click += new EventHandler(this.ToolStripMenuItemDevelopEeprom_Click);
			// 
			// toolStripMenuItemDevelopErrorCatalog
			// 
			this.toolStripMenuItemDevelopErrorCatalog.Name = "toolStripMenuItemDevelopErrorCatalog";
			this.toolStripMenuItemDevelopErrorCatalog.Size = new System.Drawing.Size(204, 22);
			this.toolStripMenuItemDevelopErrorCatalog.Text = "ErrorCatalog...";
			this.toolStripMenuItemDevelopErrorCatalog.Click += new EventHandler(this.ToolStripMenuItemDevelopErrorCatalog_Click);
			// 
			// toolStripMenuItemAdvanced
			// 
			this.toolStripMenuItemAdvanced.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemAdvancedFinder,
            this.toolStripMenuItemStopWatch,
            this.toolStripMenuItemTestTool});
			this.toolStripMenuItemAdvanced.Name = "toolStripMenuItemAdvanced";
			this.toolStripMenuItemAdvanced.Size = new System.Drawing.Size(72, 20);
			this.toolStripMenuItemAdvanced.Text = "&Advanced";
			this.toolStripMenuItemAdvanced.Visible = false;
			// 
			// toolStripMenuItemAdvancedFinder
			// 
			this.toolStripMenuItemAdvancedFinder.Name = "toolStripMenuItemAdvancedFinder";
			this.toolStripMenuItemAdvancedFinder.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemAdvancedFinder.Text = "&Finder...";
			this.toolStripMenuItemAdvancedFinder.Click += new EventHandler(this.ToolStripMenuItemAdvancedFinder_Click);
			// 
			// toolStripMenuItemStopWatch
			// 
			this.toolStripMenuItemStopWatch.Name = "toolStripMenuItemStopWatch";
			this.toolStripMenuItemStopWatch.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemStopWatch.Text = "&StopWatch...";
			this.toolStripMenuItemStopWatch.Click += new EventHandler(this.ToolStripMenuItemStopWatch_Click);
			// 
			// toolStripMenuItemTestTool
			// 
			this.toolStripMenuItemTestTool.Name = "toolStripMenuItemTestTool";
			this.toolStripMenuItemTestTool.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
			this.toolStripMenuItemTestTool.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItemTestTool.Text = "&Test Tool...";
			this.toolStripMenuItemTestTool.Click += new EventHandler(this.ToolStripMenuItemTestTool_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemSelnovikHome,
            this.toolStripSeparator1,
            this.toolStripMenuItemAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// toolStripMenuItemSelnovikHome
			// 
			this.toolStripMenuItemSelnovikHome.Name = "toolStripMenuItemSelnovikHome";
			this.toolStripMenuItemSelnovikHome.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItemSelnovikHome.Text = "SELNOVIK Home";
			this.toolStripMenuItemSelnovikHome.Click += new EventHandler(this.ToolStripMenuItemSelnovikHome_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(151, 6);
			// 
			// toolStripMenuItemAbout
			// 
			this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
			this.toolStripMenuItemAbout.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItemAbout.Text = "&About...";
			this.toolStripMenuItemAbout.Click += new EventHandler(this.ToolStripMenuItemAbout_Click);
			// 
			// toolStripConnection
			// 
			this.toolStripConnection.Dock = DockStyle.None;
			this.toolStripConnection.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStripConnection.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabelIP,
            this.toolStripComboxDevice,
            this.toolStripSplitButtonConnectDisconnect,
            this.toolStripSeparator2,
            this.toolStripLabelWiFi,
            this.toolStripLabelNI,
            this.toolStripLabelNicStatus});
			this.toolStripConnection.Location = new System.Drawing.Point(3, 24);
			this.toolStripConnection.Name = "toolStripConnection";
			this.toolStripConnection.Size = new System.Drawing.Size(218, 25);
			this.toolStripConnection.TabIndex = 0;
			// 
			// toolStripLabelIP
			// 
			this.toolStripLabelIP.AutoSize = false;
			this.toolStripLabelIP.Name = "toolStripLabelIP";
			this.toolStripLabelIP.Size = new System.Drawing.Size(54, 15);
			this.toolStripLabelIP.Text = "IP/Name";
			this.toolStripLabelIP.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// toolStripComboxDevice
			// 
			this.toolStripComboxDevice.Name = "toolStripComboxDevice";
			this.toolStripComboxDevice.Size = new System.Drawing.Size(121, 25);
			this.toolStripComboxDevice.ToolTipText = "Quick Connect";
			this.toolStripComboxDevice.KeyDown += new KeyEventHandler(this.ToolStripComboxDevice_KeyDown);
			// the hosted combo box's click, which the host passes on only on Windows
			this.toolStripComboxDevice.ComboBox.Click += new EventHandler(this.ToolStripComboxDevice_Click);
			// 
			// toolStripSplitButtonConnectDisconnect
			// 
			this.toolStripSplitButtonConnectDisconnect.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonConnectDisconnect.DropDownItems.AddRange(new ToolStripItem[] {
            this.connectToolStripMenuItem});
			this.toolStripSplitButtonConnectDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonConnectDisconnect.Image")));
			this.toolStripSplitButtonConnectDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButtonConnectDisconnect.Name = "toolStripSplitButtonConnectDisconnect";
			this.toolStripSplitButtonConnectDisconnect.Size = new System.Drawing.Size(32, 22);
			this.toolStripSplitButtonConnectDisconnect.Text = "toolStripSplitButton1";
			this.toolStripSplitButtonConnectDisconnect.ToolTipText = "Connect";
			this.toolStripSplitButtonConnectDisconnect.ButtonClick += new EventHandler(this.ToolStripSplitButtonConnectDisconnect_ButtonClick);
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.Checked = true;
			this.connectToolStripMenuItem.CheckState = CheckState.Checked;
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			this.connectToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.connectToolStripMenuItem.Text = "Connect";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabelWiFi
			// 
			this.toolStripLabelWiFi.Name = "toolStripLabelWiFi";
			this.toolStripLabelWiFi.Size = new System.Drawing.Size(30, 22);
			this.toolStripLabelWiFi.Text = "WiFi";
			this.toolStripLabelWiFi.Visible = false;
			// 
			// toolStripLabelNI
			// 
			this.toolStripLabelNI.Name = "toolStripLabelNI";
			this.toolStripLabelNI.Size = new System.Drawing.Size(136, 22);
			this.toolStripLabelNI.Text = "Network Interface Status";
			this.toolStripLabelNI.Visible = false;
			// 
			// toolStripLabelNicStatus
			// 
			this.toolStripLabelNicStatus.Name = "toolStripLabelNicStatus";
			this.toolStripLabelNicStatus.Size = new System.Drawing.Size(0, 22);
			this.toolStripLabelNicStatus.Visible = false;
			// 
			// toolStripMandatory
			// 
			this.toolStripMandatory.Dock = DockStyle.None;
			this.toolStripMandatory.Enabled = false;
			this.toolStripMandatory.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStripMandatory.Items.AddRange(new ToolStripItem[] {
            this.tsbReset,
            this.toolStripSeparator7,
            this.tsbInitialize,
            this.toolStripSeparator8,
            this.tsbAbort,
            this.toolStripSeparator9,
            this.tsbPause,
            this.toolStripSeparator10,
            this.tsbDoContinue});
			this.toolStripMandatory.Location = new System.Drawing.Point(221, 24);
			this.toolStripMandatory.Name = "toolStripMandatory";
			this.toolStripMandatory.Size = new System.Drawing.Size(278, 25);
			this.toolStripMandatory.TabIndex = 1;
			this.toolStripMandatory.Visible = false;
			// 
			// tsbReset
			// 
			this.tsbReset.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbReset.Image = ((System.Drawing.Image)(resources.GetObject("tsbReset.Image")));
			this.tsbReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbReset.Name = "tsbReset";
			this.tsbReset.Size = new System.Drawing.Size(39, 22);
			this.tsbReset.Text = "Reset";
			this.tsbReset.Click += new EventHandler(this.TsbReset_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbInitialize
			// 
			this.tsbInitialize.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbInitialize.Image = ((System.Drawing.Image)(resources.GetObject("tsbInitialize.Image")));
			this.tsbInitialize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInitialize.Name = "tsbInitialize";
			this.tsbInitialize.Size = new System.Drawing.Size(54, 22);
			this.tsbInitialize.Text = "Initialize";
			this.tsbInitialize.Click += new EventHandler(this.TsbInitialize_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbAbort
			// 
			this.tsbAbort.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbAbort.Image = ((System.Drawing.Image)(resources.GetObject("tsbAbort.Image")));
			this.tsbAbort.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAbort.Name = "tsbAbort";
			this.tsbAbort.Size = new System.Drawing.Size(41, 22);
			this.tsbAbort.Text = "Abort";
			this.tsbAbort.Click += new EventHandler(this.TsbAbort_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbPause
			// 
			this.tsbPause.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbPause.Image = ((System.Drawing.Image)(resources.GetObject("tsbPause.Image")));
			this.tsbPause.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPause.Name = "tsbPause";
			this.tsbPause.Size = new System.Drawing.Size(42, 22);
			this.tsbPause.Text = "Pause";
			this.tsbPause.Click += new EventHandler(this.TsbPause_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbDoContinue
			// 
			this.tsbDoContinue.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbDoContinue.Image = ((System.Drawing.Image)(resources.GetObject("tsbDoContinue.Image")));
			this.tsbDoContinue.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDoContinue.Name = "tsbDoContinue";
			this.tsbDoContinue.Size = new System.Drawing.Size(75, 22);
			this.tsbDoContinue.Text = "DoContinue";
			this.tsbDoContinue.Click += new EventHandler(this.TsbDoContinue_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "OK");
			this.imageList1.Images.SetKeyName(1, "Danger");
			this.imageList1.Images.SetKeyName(2, "Refresh");
			this.imageList1.Images.SetKeyName(3, "BoxOrange");
			this.imageList1.Images.SetKeyName(4, "BoxGreen");
			this.imageList1.Images.SetKeyName(5, "BoxRed");
			this.imageList1.Images.SetKeyName(6, "BoxBlue");
			this.imageList1.Images.SetKeyName(7, "BoxYellow");
			this.imageList1.Images.SetKeyName(8, "Connect");
			this.imageList1.Images.SetKeyName(9, "Disconnect");
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new System.Drawing.Point(799, 26);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(83, 20);
			this.pictureBoxLogo.TabIndex = 1;
			this.pictureBoxLogo.TabStop = false;
			this.pictureBoxLogo.Visible = false;
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenuStrip = this.cmsTray;
			this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
			this.trayIcon.Text = "notifyIcon1";
			this.trayIcon.MouseClick += new MouseEventHandler(this.TrayIcon_MouseClick);
			// 
			// cmsTray
			// 
			this.cmsTray.Items.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemShowDeviceManager,
            this.toolStripSeparator12,
            this.toolStripMenuItemTrayExit});
			this.cmsTray.Name = "cmdTray";
			this.cmsTray.Size = new System.Drawing.Size(192, 54);
			// 
			// ToolStripMenuItemShowDeviceManager
			// 
			this.ToolStripMenuItemShowDeviceManager.Name = "ToolStripMenuItemShowDeviceManager";
			this.ToolStripMenuItemShowDeviceManager.Size = new System.Drawing.Size(191, 22);
			this.ToolStripMenuItemShowDeviceManager.Text = "Show Device Manager";
			this.ToolStripMenuItemShowDeviceManager.Click += new EventHandler(this.ToolStripMenuItemShowDeviceManager_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(188, 6);
			// 
			// toolStripMenuItemTrayExit
			// 
			this.toolStripMenuItemTrayExit.Name = "toolStripMenuItemTrayExit";
			this.toolStripMenuItemTrayExit.Size = new System.Drawing.Size(191, 22);
			this.toolStripMenuItemTrayExit.Text = "Exit";
			this.toolStripMenuItemTrayExit.Click += new EventHandler(this.ToolStripMenuItemTrayExit_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(884, 422);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.toolStripContainer);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(900, 460);
			this.Name = "Form1";
			this.Text = "Device Manager";
			this.Resize += new EventHandler(this.Form1_Resize);
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.PerformLayout();
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxStartup)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripConnection.ResumeLayout(false);
			this.toolStripConnection.PerformLayout();
			this.toolStripMandatory.ResumeLayout(false);
			this.toolStripMandatory.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.cmsTray.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		#endregion
	}
}
