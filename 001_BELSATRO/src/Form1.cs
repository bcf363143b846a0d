/*
 * Runs the main window of a device manager: it resolves a network adapter, discovers devices on
 * it, connects to one device per tab and hands each tab to a UcLayout control. Connection requests
 * from the quick-connect box, the connect dialog and the finder window all pass through Connect,
 * which identifies the device and then calls _Connect. _Connect starts the shared PMS event
 * receiver, checks routing against the chosen adapter, builds the device and adds the tab whose
 * Tag holds it. Tab add and remove events switch the device menus and toolbars on and off, and
 * most menu handlers work on the selected tab's UcLayout. Preferences, network changes and closing
 * all rely on the adapter stored in _theNic and the finder kept in _finder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.DeviceFinder;
using SeltaNia.Factory;
using SeltaNia.Logging;
using SeltaNia.Odtc;
using SeltaNia.Odtc.Finder;
using SeltaNia.Scila;
using SeltaNia.Scila.Finder;
using Microsoft.Win32;
using BELSATRO.Preferences;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using BELSATRO.FormFinderNs;
namespace BELSATRO
{
#pragma warning disable 1591
	internal partial class Form1 : Form
	{
		/// <summary>
		/// Adapter accepted by the preferences dialog in UpdateNic. It stays null until the first
		/// successful validation, and connect, discovery and status display all read it.
		/// </summary>
		NetworkInterface _theNic;

		/// <summary>
		/// Static, so other controls can react to mode changes without holding this form. The mode
		/// handlers set IsAdvancedMode before raising either event, so subscribers already read the
		/// new value.
		/// </summary>
		internal static event EventHandler OnAdvancedMode;
		internal static event EventHandler OnNormalMode;

		/// <summary>
		/// Windows power request wrapper. ES_CONTINUOUS makes the given flags last until the next
		/// call with ES_CONTINUOUS. The call returns the previous state, or zero (ERROR) when it
		/// fails.
		/// </summary>
		static class NativeMethods
		{
			[Flags]
			public enum EXECUTION_STATE : uint
			{
				ERROR = 0,
				ES_CONTINUOUS = 0x80000000,
				ES_AWAYMODE_REQUIRED = 0x40,
				ES_DISPLAY_REQUIRED = 0x2,
				ES_SYSTEM_REQUIRED = 0x1
			}

			[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
		}

		internal static bool IsAdvancedMode { get; private set; }

		/// <summary>
		/// One PMS instance is shared by every connection: it owns the event receiver, the proxy
		/// settings and the assembly-cache switch used by DeviceFactory.
		/// </summary>
		readonly PMS _pms = new PMS();
		readonly CustomTabControl _trueTabControl1 = new CustomTabControl();
		/// <summary>
		/// One preferences dialog is reused by UpdateNic, the Preferences menu and
		/// ApplyRestrictions, so a DisableExtendedPreferences value set at load still applies
		/// whenever it is shown later.
		/// </summary>
		readonly FormPreferences _formPref = new FormPreferences();
		/// <summary>
		/// Set after the first accepted password, so later switches to advanced mode skip the
		/// prompt for the life of this form.
		/// </summary>
		private bool _elevated;
		/// <summary>
		/// Created by the background task in Form1_Shown, and only when an adapter was found. Every
		/// user therefore calls it with ?. because it can still be null.
		/// </summary>
		Finder _finder;
		/// <summary>
		/// The single device finder window, created again once the previous one has been disposed.
		/// </summary>
		FormFinder _ff;

		public Form1()
		{
			// Must run first: InitializeTabControl adds the tab control into the designer-built
			// tool strip container and reads menu and strip sizes from it.
			InitializeComponent();

			InitializeTabControl();

			// Counts running processes that share this assembly's name, this one included. A
			// second copy gets " (2)" in its title and a third gets " (3)"; a lone copy gets
			// nothing.
			int instanceCount = GetInstanceCount();

			if (instanceCount > 1)
				Text += string.Format(" ({0})", instanceCount);

			Text += " " + VersionsHelper.AssemblyInformationalVersion;
			toolStripMenuItemToolbars.Visible = false;
			toolStripMenuItemSilaMandatory.Visible = false;
			toolStripMenuItemTestTool.Enabled = false;
			toolStripMenuItemAdvancedFinder.Enabled = false;
			toolStripMenuItemDevelopEeprom.Enabled = false;
			toolStripMenuItemDevelopErrorCatalog.Enabled = false;
	

			// The tray tooltip copies the finished title, so it also shows the instance number and
			// version.
			trayIcon.Text = Text;

			if (Properties.Preferences.Default.General_PreventSystemSleep)
			{
				// Only attempted on Windows NT, where kernel32 exists. A zero return means the
				// power request was refused, and the user is warned but startup continues.
				if (Environment.OSVersion.Platform == PlatformID.Win32NT && NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS | NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED) == 0)
				{
					MessageBox.Show("'Prevent Idle Sleep' failed. Contact system administrator or disable option.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			LoggerSettings.Instance.Path = Properties.Preferences.Default.Advanced_SoapLoggingPath;
			LoggerSettings.Instance.Enabled = Properties.Preferences.Default.Advanced_SoapLogging;

			// Two-way binding: moving the window writes FormLocation at once, and a value written
			// to the setting (as in Form1_Load) moves the window. Saving happens in
			// Form1_FormClosing.
			var bindingLocation = new Binding("Location", Properties.Settings.Default, "FormLocation", true, DataSourceUpdateMode.OnPropertyChanged);
			this.DataBindings.Add(bindingLocation);

			_trueTabControl1.TabClosing += TrueTabControl1_TabClosing;
			_trueTabControl1.SelectedIndexChanged += TrueTabControl1_SelectedIndexChanged;

			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;

			Load += Form1_Load;
			Shown += Form1_Shown;
			FormClosing += Form1_FormClosing;

			// Layout stays suspended while the user drags the border and resumes once in
			// ResizeEnd, so the tab control is laid out once rather than on every mouse move. The
			// two handlers must stay paired.
			ResizeBegin += (s, e) =>
			{
				SuspendLayout();
				_trueTabControl1.SuspendLayout();
			};

			ResizeEnd += (s, e) =>
			{
				ResumeLayout(true);
				_trueTabControl1.ResumeLayout(true);
			};

			Icon = Properties.Resources.Pfeil;
		}

		/// <summary>
		/// The Service menu is shown only when the selected tab's Tag is an Odtc device. With no
		/// tab selected, SelectedTab is null, the pattern test fails and the menu hides.
		/// </summary>
		private void TrueTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_trueTabControl1.SelectedTab?.Tag is Odtc)
			{
				toolStripMenuItemService.Visible = true;
			}
			else
			{
				toolStripMenuItemService.Visible = false;
			}
		}

		/// <summary>
		/// Setting e.Cancel keeps the page open. A page with an active batch always gets the
		/// stronger prompt; otherwise a prompt appears only when the WarnClosingTab preference is
		/// on.
		/// </summary>
		private void TrueTabControl1_TabClosing(object sender, TabControlCancelEventArgs e)
		{
			// check running batch
			bool running = false;
			try
			{
				// Controls[0] throws ArgumentOutOfRangeException for a page with no controls yet;
				// the catch treats that page as having no running batch.
				if (e.TabPage.Controls[0] is UcLayout ucLayout)
				{
					var deviceControl = ucLayout.DeviceControl;
					if (deviceControl != null)
						running = deviceControl.IsBatchActive;
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}


			if (running)
			{
				using (var formRequestExit = new FormRequestExit(Text, true, true, e.TabPage.Text))
				{
					// When the form is minimized to the tray, ShowInTaskbar is false (see
					// Form1_Resize), so the dialog is centred on the screen instead of the hidden
					// parent.
					if (ShowInTaskbar)
						formRequestExit.StartPosition = FormStartPosition.CenterParent;
					else
						formRequestExit.StartPosition = FormStartPosition.CenterScreen;
					if (formRequestExit.ShowDialog(this) != DialogResult.OK)
					{
						e.Cancel = true;
					}
				}
			}
			else if (Properties.Preferences.Default.General_WarnClosingTab)
			{
				using (var formRequestExit = new FormRequestExit(Text, false, true, e.TabPage.Text))
				{
					if (ShowInTaskbar)
						formRequestExit.StartPosition = FormStartPosition.CenterParent;
					else
						formRequestExit.StartPosition = FormStartPosition.CenterScreen;
					if (formRequestExit.ShowDialog(this) != DialogResult.OK)
					{
						e.Cancel = true;
					}
				}
			}
		}


		/// <summary>
		/// Builds the custom tab control in code inside the same suspend/resume bracket the
		/// designer uses, so its docking and the top panel's rows are laid out once at the end.
		/// </summary>
		private void InitializeTabControl()
		{
			toolStripContainer.BottomToolStripPanel.SuspendLayout();
			toolStripContainer.ContentPanel.SuspendLayout();
			toolStripContainer.TopToolStripPanel.SuspendLayout();
			toolStripContainer.SuspendLayout();
			_trueTabControl1.SuspendLayout();
			SuspendLayout();
			// 
			// toolStripContainer.ContentPanel
			//
			toolStripContainer.ContentPanel.Controls.Add(_trueTabControl1);
			//
			// _trueTabControl1
			// 
			_trueTabControl1.DisplayStyleProvider.BorderColor = SystemColors.ControlDark;
			_trueTabControl1.DisplayStyleProvider.BorderColorHot = SystemColors.ControlDark;
			_trueTabControl1.DisplayStyleProvider.BorderColorSelected = Color.FromArgb(0x7f, 0x9d, 0xb9);
			_trueTabControl1.DisplayStyleProvider.CloserColor = Color.DarkGray;
			_trueTabControl1.DisplayStyleProvider.FocusTrack = false;
			_trueTabControl1.DisplayStyleProvider.HotTrack = true;
			_trueTabControl1.DisplayStyleProvider.ImageAlign = ContentAlignment.MiddleLeft;
			_trueTabControl1.DisplayStyleProvider.Opacity = 1F;
			_trueTabControl1.DisplayStyleProvider.Overlap = 0;
			_trueTabControl1.DisplayStyleProvider.Padding = new Point(6, 3);
			_trueTabControl1.DisplayStyleProvider.Radius = 2;
			_trueTabControl1.DisplayStyleProvider.ShowTabCloser = true;
			_trueTabControl1.DisplayStyleProvider.TextColor = SystemColors.ControlText;
			_trueTabControl1.DisplayStyleProvider.TextColorDisabled = SystemColors.ControlDark;
			_trueTabControl1.DisplayStyleProvider.TextColorSelected = SystemColors.ControlText;
			_trueTabControl1.Dock = DockStyle.Fill;
			_trueTabControl1.HotTrack = true;
			_trueTabControl1.Location = new Point(0, 0);
			_trueTabControl1.Name = "customTabControl1";
			_trueTabControl1.SelectedIndex = 0;
			_trueTabControl1.TabIndex = 0;
			_trueTabControl1.AllowDrop = true;
			_trueTabControl1.ShowToolTips = true;
			// A middle click closes the tab under the pointer. This handler asks nothing before
			// closing it, even when a batch is running.
			_trueTabControl1.MouseClick += (sender, e) =>
			{
				var tabControl = sender as TabControl;
				var tabs = tabControl.TabPages;
				if (e.Button == MouseButtons.Middle)
				{
					// GetTabRect(i) is the header rectangle of page i. FirstOrDefault gives null
					// when the click lands outside every header, and the handler then returns.
					var tab = tabs.Cast<TabPage>().Where((t, i) => tabControl.GetTabRect(i).Contains(e.Location)).FirstOrDefault();
					if (tab == null) return;
					tab.Dispose();
					tabs.Remove(tab);
				}
			};
			// Any added page enables the device menu, the mandatory toolbar, both disconnect items
			// and the logo. ControlRemoved undoes this only when the last page goes.
			_trueTabControl1.ControlAdded += (o, e) =>
			{
				toolStripMenuItemDevice.Enabled = true;
				toolStripMandatory.Enabled = true;

				toolStripMenuItemDisconnect.Enabled = true;
				toolStripMenuItemDisconnectAll.Enabled = true;
				pictureBoxLogo.Visible = true;
			};
			_trueTabControl1.ControlRemoved += (o, e) =>
			{
				// the last tab: Windows still lists the removed page here, Mono does not
				if (_trueTabControl1.TabPages.Cast<TabPage>().All(t => t == e.Control))
				{
					toolStripMenuItemDevice.Enabled = false;
					toolStripMandatory.Enabled = false;

					toolStripMenuItemDisconnect.Enabled = false;
					toolStripMenuItemDisconnectAll.Enabled = false;

					// Raises the startup picture above the now empty tab control; _Connect brings
					// the tab control forward again on the next connection.
					toolStripContainer.ContentPanel.Controls["pictureBoxStartup"].BringToFront();

					pictureBoxLogo.Visible = false;
				}
			};

			// Tab pages can pick these icons by the keys "Warning" and "Error".
			var imgList = new ImageList();
			imgList.Images.Add("Warning", Properties.Resources.Warning.ToBitmap());
			imgList.Images.Add("Error", Properties.Resources.Danger.ToBitmap());
			_trueTabControl1.ImageList = imgList;
			//
			// toolStripContainer
			// 
			toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			toolStripContainer.BottomToolStripPanel.PerformLayout();
			toolStripContainer.ContentPanel.ResumeLayout(false);
			toolStripContainer.TopToolStripPanel.ResumeLayout(false);
			// room for the rows of the menu and the tool strips also where the panel does not size itself (Mono)
			toolStripContainer.TopToolStripPanel.MinimumSize = new Size(0, menuStrip1.Height + toolStripConnection.Height);
			// Mono's panel fills its rows in tab order, not by location: the menu row first
			toolStripConnection.TabIndex = menuStrip1.TabIndex + 1;
			toolStripMandatory.TabIndex = menuStrip1.TabIndex + 2;
			toolStripContainer.TopToolStripPanel.PerformLayout();
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
			_trueTabControl1.ResumeLayout(false);
			_trueTabControl1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

		/// <summary>
		/// Matches by the executing assembly's name, so a renamed executable or another program
		/// with the same name changes the count.
		/// </summary>
		private static int GetInstanceCount()
		{
			return System.Diagnostics.Process.GetProcessesByName(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name).Length;
		}

		/// <summary>
		/// NetworkChange raises this event on a thread other than the UI thread. UpdateNic and
		/// CheckNicOperationStatus marshal themselves onto the UI thread, and the finder is then
		/// restarted on the adapter that may have changed.
		/// </summary>
		private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
		{
			UpdateNic();
			CheckNicOperationStatus();
			_finder?.Restart(_theNic, (int)Properties.Preferences.Default.Finder_Port);
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
		}

		private void Pms_OnEventReceiverAddressChanged(object sender, AddressChangedEventArgs e)
		{
		}

		/// <summary>
		/// Load wiring. The event receiver is stopped here so that _Connect always finds it either
		/// stopped or started by itself.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
		
			// Calling the click handler directly puts the form into normal mode: IsAdvancedMode
			// false, OnNormalMode raised, 900x460 size and advanced menus hidden.
			ToolStripMenuItemModeNormal_Click(null, null);

			_pms.UncertainResponseEvent += Pms_UncertainResponseEvent;
			_pms.UncertainStatusEvent += Pms_UncertainStatusEvent;
			_pms.UncertainDataEvent += Pms_UncertainDataEvent;
			_pms.OnEventReceiverAddressChanged += Pms_OnEventReceiverAddressChanged;

			// Start with stopped EventReceiver to have a known state.
			_pms.StopEventReceiver();
			SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged; ;
			// Each save of the preferences pushes the proxy choice into PMS before the save
			// completes.
			Properties.Preferences.Default.SettingsSaving += Preferences_SettingsSaving;

			NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;

			// The connection strip needs imageList1 so that ImageKey names such as "Connect" and
			// the BoxGreen/BoxOrange/BoxRed status icons resolve.
			toolStripConnection.ImageList = imageList1;
			toolStripSplitButtonConnectDisconnect.ImageKey = "Connect";

			// https://msdn.microsoft.com/en-us/library/system.configuration.applicationsettingsbase.upgrade(v=vs.110).aspx#Anchor_2
			if (Properties.Settings.Default.CallUpgrade)
			{
				try
				{
					// Copies values from a previous settings file into both settings classes.
					Properties.Settings.Default.Upgrade();
					Properties.Preferences.Default.Upgrade();
				}
				catch (ConfigurationException)
				{
					// Fix user*.config error
				}
				// Cleared and saved even when Upgrade threw, so the upgrade is tried only once per
				// settings file.
				Properties.Settings.Default.CallUpgrade = false;
				Properties.Settings.Default.Save();
			}

			// If previsously stored window position is 
			// off-screen, reset to top/left of the primary screen
			//
			if (!IsOnScreen(Properties.Settings.Default.FormLocation))
			{
				// Through the Location binding this moves the window to the primary screen's
				// corner.
				Properties.Settings.Default.FormLocation = new Point(0, 0);
			}

			// The build kind decides the title prefix and the startup image. Unspecified leaves
			// both unchanged.
			switch (Program.Assembly)
			{
				case SelnovikAssembly.Scila:
					Text = Text.Insert(0, "SCILA ");
					pictureBoxStartup.BackgroundImage = Properties.Resources.Startgrafik_SCILA;
					break;
				case SelnovikAssembly.Odtc:
					Text = Text.Insert(0, "ODTC ");
					pictureBoxStartup.BackgroundImage = Properties.Resources.Startgrafik_ODTC;
					break;
				case SelnovikAssembly.Unspecified:
					// Not supported!
					break;
			}

			// Runs after the title is set. Restrictions only disable features and never enable
			// them.
			ApplyRestrictions();
		}

		/// <summary>
		/// Restrictions apply to Odtc and Unspecified builds only; a Scila build falls through with
		/// nothing changed.
		/// </summary>
		private void ApplyRestrictions()
		{
			switch (Program.Assembly)
			{
				case SelnovikAssembly.Scila:
					break;
				case SelnovikAssembly.Odtc:
					Odtc();
					break;
				case SelnovikAssembly.Unspecified:
					Odtc();
					break;
			}

			void Odtc()
			{
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\"))
				{
					// No registry key means no restriction: every feature keeps its designer and
					// static defaults.
					if (rk == null)
					{
						return; // use defaults
					}

					OdtcRestrictions restrictions = OdtcRestrictions.None;
					// Starts at int.MaxValue, which sets all 31 low bits, so a missing value or
					// one that is not a DWORD turns on every flag held in those bits, disabling
					// every listed feature. A stored 0 maps to None and disables nothing.
					int restrictionUint = int.MaxValue;
					try
					{
						restrictionUint = (int)rk.GetValue("Restrictions", int.MaxValue);
						restrictions = (OdtcRestrictions)restrictionUint;
					}
					catch (Exception)
					{
						// The cast failed (for example a string value), so restrictionUint still
						// holds int.MaxValue and everything is restricted.
						restrictions = (OdtcRestrictions)restrictionUint;
					}
					// The first four flags are written into static switches that later dialogs and
					// device controls read. The last four set the Enabled state of menu items
					// directly.
					_formPref.DisableExtendedPreferences = restrictions.HasFlag(OdtcRestrictions.ExtendedPreferences);
					FormFinder.DisableUpdate = restrictions.HasFlag(OdtcRestrictions.Update);
					FormFinder.DisableSetDateTime = restrictions.HasFlag(OdtcRestrictions.SetDateTime);
					UcOdtcControl.DisableMethodManager = restrictions.HasFlag(OdtcRestrictions.OdtcMethodManager);

					toolStripMenuItemUpdate.Enabled = !restrictions.HasFlag(OdtcRestrictions.Update);
					toolStripMenuItemService.Enabled = !restrictions.HasFlag(OdtcRestrictions.DeviceService);
					toolStripMenuItemConfigure.Enabled = !restrictions.HasFlag(OdtcRestrictions.DeviceConfiguration);
					toolStripMenuItemLockUnlock.Enabled = !restrictions.HasFlag(OdtcRestrictions.DeviceLockUnlock);
				}
			}
		}

		/// <summary>
		/// Only the window's top-left point is tested. A window whose corner lies in any screen's
		/// working area counts as visible even when most of it is off-screen.
		/// </summary>
		static bool IsOnScreen(Point topLeft)
		{
			foreach (Screen screen in Screen.AllScreens)
				if (screen.WorkingArea.Contains(topLeft))
					return true;
			return false;
		}

		private void Form1_Shown(object sender, EventArgs e)
		{
			toolStripComboxDevice.Focus();

			// Runs off the UI thread so that a slow adapter check does not block the first paint.
			// UpdateNic may still open the preferences dialog, through Invoke, when no valid
			// adapter is set.
			Task.Run(() =>
			{
				UpdateNic();
				CheckNicOperationStatus();
				if (_theNic != null)
				{
					switch (Program.Assembly)
					{
						case SelnovikAssembly.Unspecified:
							// The finder type follows the build kind. Each variant listens on the
							// Finder_Port preference on the resolved adapter.
							_finder = new Finder(_theNic, (int)Properties.Preferences.Default.Finder_Port);
							break;
						case SelnovikAssembly.Scila:
							_finder = new ScilaFinder(_theNic, (int)Properties.Preferences.Default.Finder_Port);
							break;
						case SelnovikAssembly.Odtc:
							_finder = new OdtcFinder(_theNic, (int)Properties.Preferences.Default.Finder_Port);
							break;
					}

					// Results arrive through Finder_Found only after OnFound is hooked here.
					_finder.StartListener();
					_finder.OnFound += Finder_Found;
				}
			}).ConfigureAwait(false);

			// Static event: the handler is removed again in Dispose so that the preferences class
			// does not keep this form alive.
			FormPreferences.OnSaved += FormPreferences_OnSaved;
		}

		/// <summary>
		/// Decides whether the app may close. A Windows shutdown skips every prompt. Otherwise
		/// running batches are checked first, then the tab-warning preferences. Any Cancel answer
		/// keeps the window open, and a "No" answer closes only the current tab.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			switch (e.CloseReason)
			{
				// On shutdown the session must not be held up by dialogs, so only the listener is
				// stopped and the settings are saved.
				case CloseReason.WindowsShutDown:
					_finder?.StopListener();

					Properties.Settings.Default.Save();
					return;
			}

			// check running batch
			bool running = false;
			try
			{
				foreach (TabPage page in _trueTabControl1.TabPages)
				{
					if (page.Controls[0] is UcLayout ucLayout)
					{
						var deviceControl = ucLayout.DeviceControl;
						if (deviceControl != null && deviceControl.IsBatchActive)
						{
							running = true;
							break;
						}
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}

			if (running)
			{
				// With one tab, the prompt names that tab. An OK answer lets closing continue.
				if (_trueTabControl1.TabPages.Count == 1)
				{
					foreach (TabPage t in _trueTabControl1.TabPages)
					{
						using (var formRequestExit = new FormRequestExit(Text, true, true, t.Text))
						{
							if (ShowInTaskbar)
								formRequestExit.StartPosition = FormStartPosition.CenterParent;
							else
								formRequestExit.StartPosition = FormStartPosition.CenterScreen;
							if (formRequestExit.ShowDialog(this) != DialogResult.OK)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				}
				else
				{
					// With several tabs, one combined prompt is shown. Cancel keeps everything, No
					// closes only the selected tab and keeps the app running, and any other answer
					// closes the app.
					using (var formRequestExit = new FormRequestExit(Text, true))
					{
						if (ShowInTaskbar)
							formRequestExit.StartPosition = FormStartPosition.CenterParent;
						else
							formRequestExit.StartPosition = FormStartPosition.CenterScreen;
						var dr = formRequestExit.ShowDialog(this);
						if (dr == DialogResult.Cancel)
						{
							e.Cancel = true;
							return;
						}
						if (dr == DialogResult.No)
						{
							_trueTabControl1.TabPages[_trueTabControl1.SelectedIndex]?.Dispose();
							e.Cancel = true;
							return;
						}
					}
				}
			}
			else if (Properties.Preferences.Default.General_WarnClosingTab || Properties.Preferences.Default.General_WarnClosingMultipleTabs)
			{
				// WarnClosingTab takes precedence: each tab is asked about in turn, and the
				// multiple-tabs prompt is used only when it is off.
				if (Properties.Preferences.Default.General_WarnClosingTab)
				{
					if (_trueTabControl1.TabPages.Count > 0)
					{
						foreach (TabPage t in _trueTabControl1.TabPages)
						{
							// The tab is selected before its prompt so the user sees which device
							// the question is about.
							_trueTabControl1.SelectedTab = t;
							using (var formRequestExit = new FormRequestExit(Text, false, true, t.Text))
							{
								if (ShowInTaskbar)
									formRequestExit.StartPosition = FormStartPosition.CenterParent;
								else
									formRequestExit.StartPosition = FormStartPosition.CenterScreen;
								if (formRequestExit.ShowDialog(this) == DialogResult.OK)
								{
									t.Dispose();
								}
								else
								{
									e.Cancel = true;
									return;
								}
							}
						}
					}
				}
				else if (Properties.Preferences.Default.General_WarnClosingMultipleTabs)
				{
					// The multiple-tabs warning applies from two tabs upwards; with one tab the
					// app closes without asking.
					if (_trueTabControl1.TabPages.Count > 1)
					{
						using (var formRequestExit = new FormRequestExit(Text, false))
						{
							if (ShowInTaskbar)
								formRequestExit.StartPosition = FormStartPosition.CenterParent;
							else
								formRequestExit.StartPosition = FormStartPosition.CenterScreen;
							var dr = formRequestExit.ShowDialog(this);
							if (dr == DialogResult.Cancel)
							{
								e.Cancel = true;
								return;
							}
							if (dr == DialogResult.No)
							{
								_trueTabControl1.TabPages[_trueTabControl1.SelectedIndex]?.Dispose();
								e.Cancel = true;
								return;
							}
						}
					}
				}
			}

			// Reached only when closing goes ahead. Saving here also stores the bound FormLocation
			// for the next start.
			_finder?.StopListener();

			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// A WSDL URI from the connect dialog skips identification and host checks.
		/// </summary>
		private void Connect(Uri wsdl, string lockId)
		{
			_Connect(wsdl, lockId);
		}

		/// <summary>
		/// Resolves a typed host or a finder result to one IP address and identifies the device
		/// there. On a lock conflict it asks for a lock id and tries again, then connects through
		/// the WSDL URI the device reports.
		/// </summary>
		private void Connect(string deviceIpName, int port, string lockId)
		{
			if (string.IsNullOrWhiteSpace(deviceIpName))
			{
				FormMessageBox.Show(this, "IP/Name empty!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			IPAddress ip = null;
			UriHostNameType hostType = Uri.CheckHostName(deviceIpName);
			switch (hostType)
			{
				case UriHostNameType.Dns:
					{
						IPAddress[] ipAddresses;
						try
						{
							ipAddresses = Dns.GetHostAddresses(deviceIpName);
							if (ipAddresses.Length == 0)
							{
								FormMessageBox.Show(this, "IP address of host '" + deviceIpName + "' could not be found.\nPlease enter IP address manually.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
							// When several addresses come back, the first one is used, whatever
							// its address family.
							if (ipAddresses.Length == 1)
								ip = ipAddresses[0];
							else
							{
								// multiple IPs found, simply take the first one
								ip = ipAddresses[0];
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}

						break;
					}
				case UriHostNameType.IPv4:
				case UriHostNameType.IPv6:
					ip = IPAddress.Parse(deviceIpName);
					break;
				case UriHostNameType.Unknown:
				case UriHostNameType.Basic:
				default:
					FormMessageBox.Show(this, "Unsupported host '" + deviceIpName + "'.\nPlease enter a valid host name or IP address.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
			}

			SiLAReturnValue retValState;
			DeviceIdentification deviceId;
			// Repeats until a call succeeds. Only LOCK_CONFLICT loops again, with the lock id the
			// user entered; any other code, a wrong device name or an exception returns without
			// connecting.
			do
			{
				try
				{
					retValState = PMS.GetDeviceIdentification(ip, port, lockId, out deviceId);
					// The device name prefix must match the build kind, ignoring case. An
					// Unspecified build accepts any name.
					if (deviceId != null && deviceId.DeviceName != null)
					{
						if (Program.Assembly == SelnovikAssembly.Odtc)
						{
							if (!deviceId.DeviceName.StartsWith("ODTC", StringComparison.InvariantCultureIgnoreCase))
							{
								FormMessageBox.Show(this, "Not an SELNOVIK ODTC device.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
						else if (Program.Assembly == SelnovikAssembly.Scila)
						{
							if (!deviceId.DeviceName.StartsWith("SCILA", StringComparison.InvariantCultureIgnoreCase))
							{
								FormMessageBox.Show(this, "Not an SELNOVIK SCILA device.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
					}
				}
				catch (Exception ex)
				{
					FormMessageBox.Show(this, ex.Message, Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error, true);
					return;
				}

				switch (retValState.ReturnCode)
				{
					case SeltaNia.Api.ReturnCode.CommandExecutedSuccessfully:
						break;

					case (int)SiLAReturnCode.LOCK_CONFLICT:
						// proceed asking for lock id
						using (var formRequestMessageBox = new FormRequestMessageBox("Enter lockId:", $"Device {ip} is locked", ""))
						{
							formRequestMessageBox.StartPosition = FormStartPosition.CenterParent;
							if (formRequestMessageBox.ShowDialog() == DialogResult.OK)
							{
								lockId = formRequestMessageBox.Result;
							}
							else
							{
								return; // abort
							}
						}
						break;

					default:
						FormMessageBox.Show(this, $"Unexpected SiLA Return Code:\n{retValState.ReturnCode} {retValState.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return; // abort
				}
			} while (retValState.ReturnCode != SeltaNia.Api.ReturnCode.CommandExecutedSuccessfully);

			// Only an absolute URI is accepted. A relative or malformed Wsdl value stops the
			// connection with a warning.
			if (Uri.TryCreate(deviceId.Wsdl, UriKind.Absolute, out Uri wsdl))
			{
				if (wsdl.Host == "127.0.0.1")
				{
					// reset wsdl host to ip 
					wsdl = new UriBuilder(wsdl) { Host = ip.ToString() }.Uri;
				}
				_Connect(wsdl, lockId);
			}
			else
			{
				FormMessageBox.Show(this, "Invalid GetDeviceIdentification Wsdl parameter.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Builds a device from a WSDL URI. Steps run in order: adapter check, event receiver
		/// start, routing check, status lookup, device creation (with a lock-id retry) and finally
		/// the tab. Any failure before the tab is added shows a message and returns without a tab.
		/// </summary>
		private void _Connect(Uri wsdl, string lockId)
		{
			if (wsdl == null)
				throw new ArgumentNullException(nameof(wsdl));
			if (wsdl == default(Uri))
				throw new ArgumentException("default value", nameof(wsdl));

			if (_theNic == null)
			{
				FormMessageBox.Show(this, "Connect: _theNic is Null.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			// The shared event receiver is started only once, by the first connection, on the
			// chosen adapter and the EventReceiver_Port preference. The proxy choice is applied
			// first because PMS uses it from then on.
			if (!_pms.EventReceiverStatus)
			{
				ApplyProxySettings();

				// start EventReceiver
				try
				{
					var eventReceiverPort = (ushort)Properties.Preferences.Default.EventReceiver_Port;
					// start of event receiver on selected adapter
					_pms.StartEventReceiver(_theNic.Id, eventReceiverPort, "ihc");
				}
				catch (EventReceiverException ex)
				{
					// Opening the receiver's listening address was refused for this account; the
					// administrator notice is shown, and the error message still follows.
					if (ex.InnerException is AddressAccessDeniedException)
					{
						using (var f = new FormRequireAdministrator(false))
						{
							f.StartPosition = FormStartPosition.CenterParent;
							f.ShowDialog(this);
						}
					}

					// Only the "already started" message is tolerated; every other receiver error
					// stops the connection.
					if (ex.Message != "EventReceiver is already started.")
					{
						FormMessageBox.Show(this, "Could not start EventReceiver:\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}

			string expectedDeviceId = null;

			try
			{
				// Only the first resolved address is checked for routing and status.
				IPAddress ip = Dns.GetHostAddresses(wsdl.DnsSafeHost)[0];

				IPEndPoint ipe = null;
				using (Socket socket = new Socket(ip.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
				{
					IPEndPoint ipendpoint = new IPEndPoint(ip, 0);
					// Finds which local address the OS would use to reach the device, so it can be
					// compared with the adapter chosen in preferences.
					ipe = QueryRoutingInterface(socket, ipendpoint);
				}
				// Only IPv4 addresses of the chosen adapter are compared. A mismatch is only a
				// warning, and the connection continues.
				if (!_theNic.GetIPProperties().UnicastAddresses.Where(x => x.Address.AddressFamily == AddressFamily.InterNetwork).Where(addr => addr.Address.Equals(ipe.Address)).Any())
					FormMessageBox.Show(this, "Routing adapter doesn't match selected networking adapter.\nSee Preferences -> Network: Adapter Configuration", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
				var status = PMS.GetStatus(ip, 8080);

                // When the device reports the same PMSId as this PMS instance, its DeviceId is
                // passed on as the expected id; otherwise null is passed.
                if (status.State != State.NotFound && status.PMSId == _pms.PMSId)
				{
					expectedDeviceId = status.DeviceId;
				}
			}
			catch (Exception ex)
			{
				bool suppressError = false;
				// An HTTP 503 response wrapped in the exception is not treated as an error: the
				// connection goes on without an expected device id. Every other failure stops it.
				if (ex.InnerException is WebException web)
				{
					// positively detected because of ServiceUnavailable
					// ... we don't wanna see Shared Service issues...
					if (web.Status == WebExceptionStatus.ProtocolError)
					{
						var httpResponse = web.Response as HttpWebResponse;
						if (httpResponse != null)
						{
							if (httpResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
							{
								suppressError = true;
							}
						}
					}
				}
				if (!suppressError)
				{
					FormMessageBox.Show(this, string.Format("Could not connect '{0}'.\n\n {1}", wsdl, ex.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			// EventReceiver_ExtraTimeout is read as whole seconds; for example, a preference of 30
			// becomes TimeSpan.FromSeconds(30).
			_pms.CacheAssembly = Properties.Preferences.Default.Advanced_CacheProxyAssembly;
			var extraTimeout = (int)Properties.Preferences.Default.EventReceiver_ExtraTimeout;
			ISiLADevice device = null;
			try
			{
				device = DeviceFactory.Create(_pms, wsdl, TimeSpan.FromSeconds(extraTimeout), expectedDeviceId, lockId);
				device.Disposed += Device_Disposed;
			}
			catch (ConnectException ex)
			{
				FormMessageBox.Show(this, GetExceptionMessages(ex), wsdl.Host);
				return;
			}
			catch (DeviceException ex)
			{
				// Only the exact message "Invalid lockId." leads to the lock-id prompt. It repeats
				// until creation succeeds or the user cancels; continue jumps to the loop test,
				// which ends the loop once success is true.
				if (ex.Message == "Invalid lockId.")
				{
					bool success = false;
					do
					{
						using (var flrmb = new FormRequestMessageBox("Enter lockId:", "Device " + wsdl.Host + " is locked"))
						{
							flrmb.StartPosition = FormStartPosition.CenterParent;
							if (flrmb.ShowDialog() == DialogResult.OK)
							{
								lockId = flrmb.Result;
								try
								{
									device = DeviceFactory.Create(_pms, wsdl, TimeSpan.FromSeconds(extraTimeout), expectedDeviceId, lockId);
									device.Disposed += Device_Disposed;
									success = true;
									continue;
								}
								catch (Exception cex)
								{
									if (cex.Message != "Invalid lockId.")
									{
										FormMessageBox.Show(this, GetExceptionMessages(cex), wsdl.Host);
										return;
									}
								}
							}
							else
							{
								return; // abort
							}
						}
					} while (!success);
				}
				else
				{
					FormMessageBox.Show(this, GetExceptionMessages(ex), wsdl.Host);
					return;
				}
			}

			// Same rule as TrueTabControl1_SelectedIndexChanged, applied at once because the new
			// tab becomes the selected one.
			if (device is Odtc)
			{
				toolStripMenuItemService.Visible = true;
			}
			else
			{
				toolStripMenuItemService.Visible = false;
			}

			// The page's Tag holds the device. Device_Disposed, the Service menu visibility and
			// the developer firmware updater find a device's tab through it.
			TabPage tabPage = new TabPage {
				Location = new Point(4, 22),
				Name = device.DeviceName,
				Padding = new Padding(3),
				Text = device.DeviceName,
				UseVisualStyleBackColor = true,
				Tag = device
			};
			_trueTabControl1.TabPages.Add(tabPage);
			_trueTabControl1.SelectedTab = tabPage;
			// The layout is added to the page at SelectedIndex, which is the page just selected
			// above. Every later Controls[0] lookup relies on it being the page's first control.
			var ucLayout = new UcLayout(device as SiLADevice) { Dock = DockStyle.Fill };
			_trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls.Add(ucLayout);
			// Puts the tab control above the startup picture, which shares the same content panel.
			toolStripContainer.ContentPanel.Controls["customTabControl1"].BringToFront(); // bring tabcontrol in foreground (upfront)
			device.GetStatusIdDeviation += Device_GetStatusIdDeviation;
		}

		/// <summary>
		/// Connecting a UDP socket sends no datagram; it only makes the OS choose a route, and
		/// LocalEndPoint then holds the address of the interface that route uses.
		/// </summary>
		private static IPEndPoint QueryRoutingInterface(Socket socket, IPEndPoint remoteEndPoint)
		{
			// the routing interface's address is the local end point of a UDP socket connected to the device
			socket.Connect(remoteEndPoint);
			return (IPEndPoint)socket.LocalEndPoint;
		}

		/// <summary>
		/// Device events may arrive on another thread, so the call is moved onto the UI thread
		/// before the tabs are touched.
		/// </summary>
		private void Device_Disposed(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => Device_Disposed(sender, e)));
				return;
			}

			var tabs = _trueTabControl1.TabPages;
			// When no tabs are left, the shared event receiver is stopped; the next _Connect
			// starts it again.
			if (tabs.Count == 0)
			{
				try
				{
					_pms.StopEventReceiver();
				}
				catch (EventReceiverException)
				{
				}
			}
			else
			{
				// Only the tab whose Tag is the disposed device is closed; the match is by
				// reference.
				foreach (TabPage t in tabs)
				{
					if (sender == t.Tag)
					{
						t.Dispose();
					}
				}
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// WS_EX_COMPOSITED makes Windows paint the form and all child controls
				// double-buffered, which reduces flicker from the many nested tool strips and
				// tabs.
				cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
				return cp;
			}
		}

		/// <summary>
		/// After preferences are saved, the adapter is checked again, the finder is restarted on it
		/// and the logging settings are reloaded, matching what the constructor set.
		/// </summary>
		private void FormPreferences_OnSaved(object sender, EventArgs e)
		{
			UpdateNic();
			CheckNicOperationStatus();
			_finder?.Restart(_theNic, (int)Properties.Preferences.Default.Finder_Port);
			LoggerSettings.Instance.Path = Properties.Preferences.Default.Advanced_SoapLoggingPath;
			LoggerSettings.Instance.Enabled = Properties.Preferences.Default.Advanced_SoapLogging;
		}

		/// <summary>
		/// Returns true once _formPref.Validate accepts an adapter, which is then stored in
		/// _theNic. Until then it keeps opening the network page of the preferences dialog. It
		/// returns false without changing _theNic when that dialog is already open or the
		/// application is exiting.
		/// </summary>
		private bool UpdateNic()
		{
			// https://stackoverflow.com/questions/37115697/cross-thread-operation-not-valid-shown-form-invokerequired-true
			if (InvokeRequired)
			{
				// Runs the whole method on the UI thread, because the dialog below must be shown
				// there.
				return (bool)Invoke(new Func<bool>(() => UpdateNic()));
			}

			// try to load an existing adapter first
			bool skip = false;
			NetworkInterface nic = null;

			try
			{
				while (!_formPref.Validate(skip, out nic))
				{
					// Avoids opening a second preferences dialog when one is already showing.
					if (Application.OpenForms.OfType<FormPreferences>().Count() == 1)
					{
						return false;
					}

					_formPref.SelectNode("NodeNetwork");
					_formPref.StartPosition = FormStartPosition.CenterParent;
					Invoke(new Action(() =>
					{
						// Abort sets skip, and the next Validate call receives it. Any other
						// result leaves skip false, so the loop asks again until the adapter
						// validates.
						if (_formPref.ShowDialog(this) == DialogResult.Abort)
						{
							skip = true;
							return;
						}
						skip = false;
					}));
				}
			}
			catch (InvalidOperationException ex) when (ex.Message == "Application.Exit")
			{
				return false;
			}
			_theNic = nic;
			return true;
		}

		/// <summary>
		/// Shows the adapter state in the connection strip and switches the connect entries. Each
		/// branch clears the quick-connect list, so discovered devices are gathered again after
		/// every check.
		/// </summary>
		private void CheckNicOperationStatus()
		{
			// https://stackoverflow.com/questions/37115697/cross-thread-operation-not-valid-shown-form-invokerequired-true
			if (InvokeRequired && !IsDisposed)
			{
				Invoke(new MethodInvoker(() => CheckNicOperationStatus()));
				return;
			}

			if (_theNic == null)
				return;

			if (_theNic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
			{
				toolStripLabelWiFi.Visible = true;
			}
			else
			{
				toolStripLabelWiFi.Visible = false;
			}

			// Up hides the status icon and enables connecting. Down shows an orange box. Any other
			// state shows a red box with the state name as its tooltip. The last two disable
			// connecting.
			switch (_theNic.OperationalStatus)
			{
				case OperationalStatus.Up:
					toolStripSeparator2.Visible = false;
					toolStripLabelNI.Visible = false;
					toolStripLabelNicStatus.Visible = false;
					toolStripLabelNicStatus.ImageKey = "BoxGreen";
					toolStripLabelNicStatus.ToolTipText = "Up";

					connectToolStripMenuItem.Enabled = true;
					toolStripMenuItemConnect.Enabled = true;
					toolStripSplitButtonConnectDisconnect.Enabled = true;
					toolStripComboxDevice.Items.Clear();
					break;
				case OperationalStatus.Down:
					toolStripSeparator2.Visible = true;
					toolStripLabelNI.Visible = true;
					toolStripLabelNicStatus.Visible = true;
					toolStripLabelNicStatus.ImageKey = "BoxOrange";
					toolStripLabelNicStatus.ToolTipText = "Down";

					connectToolStripMenuItem.Enabled = false;
					toolStripMenuItemConnect.Enabled = false;
					toolStripComboxDevice.Items.Clear();
					break;
				default:
					toolStripSeparator2.Visible = true;
					toolStripLabelNI.Visible = true;
					toolStripLabelNicStatus.Visible = true;
					toolStripLabelNicStatus.ImageKey = "BoxRed";
					toolStripLabelNicStatus.ToolTipText = _theNic.OperationalStatus.ToString();

					connectToolStripMenuItem.Enabled = false;
					toolStripMenuItemConnect.Enabled = false;
					toolStripComboxDevice.Items.Clear();
					break;
			}

			toolStripConnection.Invalidate(true);
		}

		/// <summary>
		/// Adds a discovered device to the quick-connect list. A MAC address already listed is
		/// ignored, and so is a device that IsInSameSubnet rejects for the adapter's first
		/// non-loopback IPv4 address and its mask.
		/// </summary>
		private void Finder_Found(object sender, FinderFoundEventArgs e)
		{
			if (toolStripComboxDevice.Items.Cast<FinderResult>().Any(x => x.Mac.Equals(e.FinderResult.Mac)))
				return;

			var localSubnets = _theNic.GetIPProperties().UnicastAddresses.Where(x =>
				x.Address.AddressFamily == AddressFamily.InterNetwork && // IPv4
				!IPAddress.IsLoopback(x.Address)); // Not loopback

			// An adapter without a usable IPv4 address accepts no results.
			if (!localSubnets.Any())
				return;

			var localSubnet = localSubnets.First();
			if (e.FinderResult.IPv4Address.IsInSameSubnet(localSubnet.Address, localSubnet.IPv4Mask))
			{
				// Finder events are not raised on the UI thread, so the combo box is changed
				// through Invoke.
				Invoke(new MethodInvoker(() => toolStripComboxDevice.Items.Add(e.FinderResult)));
			}
		}

		private void Preferences_SettingsSaving(object sender, CancelEventArgs e)
		{
			ApplyProxySettings();
		}

		/// <summary>
		/// Copies the proxy preference into PMS. Manual builds an http proxy from the stored
		/// address and port. The password is decrypted only when the proxy needs credentials. Any
		/// other selection leaves PMS unchanged.
		/// </summary>
		private void ApplyProxySettings()
		{
			switch (Properties.Preferences.Default.Connection_Proxy_ProxySelection)
			{
				case ProxySetting.IE:
					if (_pms != null)
					{
						_pms.ProxyConfiguration = ProxySetting.IE;
					}
					break;
				case ProxySetting.NoProxy:
					if (_pms != null)
					{
						_pms.ProxyConfiguration = ProxySetting.NoProxy;
					}
					break;
				case ProxySetting.Manual:
					var webProxy = new WebProxy();
					var uri = new UriBuilder
					{
						Scheme = Uri.UriSchemeHttp,
						Host = Properties.Preferences.Default.Connection_Proxy_Address,
						Port = Properties.Preferences.Default.Connection_Proxy_Port,
					};
					webProxy.Address = uri.Uri;
					webProxy.BypassProxyOnLocal = Properties.Preferences.Default.Connection_Proxy_BypassLocal;
					if (Properties.Preferences.Default.Connection_Proxy_RequiresPassword)
					{
						webProxy.UseDefaultCredentials = false;
						webProxy.Credentials = new NetworkCredential(
							Properties.Preferences.Default.Connection_Proxy_User,
							DataProtection.DecryptString(Properties.Preferences.Default.Connection_Proxy_Pwd));
					}
					if (_pms != null)
					{
						_pms.Proxy = webProxy;
						_pms.ProxyConfiguration = ProxySetting.Manual;
					}
					break;
			}
		}

		/// <summary>
		/// Only a resume from suspend is reported; other power changes are ignored.
		/// </summary>
		void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				case PowerModes.Resume:
					MessageBox.Show(
						"The Selnovik PMS software is about to resume from a systems suspended state.\nThis could cause a SiLA device connection loss and lead the device to change to protocol error state 'InError'.",
						"Suspend state detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
			}
		}

		private void Pms_UncertainResponseEvent(object sender, UncertainResponseEventArgs e)
		{
		}

		private void Pms_UncertainStatusEvent(object sender, UncertainStatusEventArgs e)
		{
		}

		private void Pms_UncertainDataEvent(object sender, UncertainDataEventArgs e)
		{
		}

		private void Device_GetStatusIdDeviation(object sender, GetStatusIdDeviationEventArgs e)
		{
		}

		/// <summary>
		/// The connect action runs only while the Connect sub-item is checked, which the designer
		/// sets. A selected finder result supplies its own address and SOAP port; typed text is
		/// used as host with port 8080.
		/// </summary>
		private void ToolStripSplitButtonConnectDisconnect_ButtonClick(object sender, EventArgs e)
		{
			if (connectToolStripMenuItem.Checked)
			{
				// Connect
				if (_theNic == null)
				{
					// Throws instead of warning: the adapter should already be set by the time the
					// button is enabled.
					throw new InvalidOperationException("nic is null");
				}

				// Check adapter operational status
				if (_theNic.OperationalStatus != OperationalStatus.Up)
				{
					// Retry calls this handler again, which re-reads the adapter state, so the
					// user can keep retrying until it is Up or they cancel.
					if (MessageBox.Show($"Invalid network operation status '{_theNic.OperationalStatus}'. \n\nCheck network connection and retry.", Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
					{
						ToolStripSplitButtonConnectDisconnect_ButtonClick(sender, e);
					}
					return;
				}

				string host;
				int port = 8080;
				var itm = toolStripComboxDevice.SelectedItem;
				if (itm is FinderResult result)
				{
					host = result.IPv4Address.ToString();
					port = result.SoapServicePort;
				}
				else
				{
					host = toolStripComboxDevice.Text;
				}

				Connect(host, port, null);
			}
		}

		/// <summary>
		/// Joins the messages of the exception and all its inner exceptions with line breaks.
		/// Example: an outer "Connect failed" wrapping "Host unreachable" gives both lines in that
		/// order.
		/// </summary>
		private static string GetExceptionMessages(Exception error)
		{
			var innerError = error;
			var msg = innerError.Message;
			while (innerError.InnerException != null)
			{
				innerError = innerError.InnerException;
				msg = msg + Environment.NewLine + innerError.Message;
			}
			return msg;
		}

		private void ToolStripComboxDevice_Click(object sender, EventArgs e)
		{
			// Sends a discovery request; any answers reach the list through Finder_Found.
			_finder?.BroadcastRequest();
		}

		/// <summary>
		/// Resets the window to 900x460 and hides both advanced menus. Other windows learn of the
		/// change through OnNormalMode.
		/// </summary>
		private void ToolStripMenuItemModeNormal_Click(object sender, EventArgs e)
		{
			IsAdvancedMode = false;
			OnNormalMode?.Invoke(this, EventArgs.Empty);

			Width = 900;
			Height = 460;
			toolStripMenuItemModeNormal.Checked = true;
			toolStripMenuItemModeAdvanced.Checked = false;
			toolStripMenuItemAdvanced.Visible = false;		
			toolStripMenuItemDevelop.Visible = false;
		}

		private void ToolStripMenuItemModeAdvanced_Click(object sender, EventArgs e)
		{
			// The password prompt is shown only until it has been accepted once.
			if (!_elevated)
			{
				// asking for password 
				byte[] bits = new byte[20]; // placeholder for the password check value
				using (var formRequestMessageBox = new FormRequestMessageBox("Enter Password", bits))
				{
					formRequestMessageBox.StartPosition = FormStartPosition.CenterParent;
					if (formRequestMessageBox.ShowDialog() != DialogResult.OK)
					{
						return;
					}
				}
				_elevated = true;
			}

			IsAdvancedMode = true;
			OnAdvancedMode?.Invoke(this, EventArgs.Empty);

			// Advanced mode makes the window 1400x900, resizable and maximizable, and shows the
			// Advanced and Develop menus.
			Height = 900;
			Width = 1400;
				toolStripMenuItemModeNormal.Checked = false;
				toolStripMenuItemModeAdvanced.Checked = true;
				toolStripMenuItemAdvanced.Visible = true;
				FormBorderStyle = FormBorderStyle.Sizable;
				MaximizeBox = true;
				toolStripMenuItemDevelop.Visible = true;
		}

		/// <summary>
		/// Toggles the window width between 1400 and 900 and keeps the check mark in step with it.
		/// </summary>
		private void ToolStripMenuItemLog_Click(object sender, EventArgs e)
		{
			if (!toolStripMenuItemLog.Checked)
			{
				Width = 1400;
				toolStripMenuItemLog.Checked = true;
			}
			else
			{
				Width = 900;
				toolStripMenuItemLog.Checked = false;
			}
		}

		private void ToolStripMenuItemDownloadLogs_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				// Standard lookup of the selected tab's layout. With no tabs SelectedIndex is -1
				// and the indexer throws, as it does for a page without controls; both end the
				// handler. A first control of another type gives null.
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			// The logs window is shown without a modal loop and is owned by this form.
			var f = new FormLogs(ucLayout.SiLADevice.DeviceName, ucLayout.SiLADevice.DeviceEndpointUri.Host);
			f.Show(this);
		}

		private void ToolStripMenuItemDeviceInfos_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			var f = new FormDeviceInfos(ucLayout.SiLADevice, ucLayout.SiLADevice.LockId);
			f.Show();
		}

		/// <summary>
		/// The dialog is reopened for as long as it closes with Abort; any other result ends the
		/// loop.
		/// </summary>
		private void ToolStripMenuItemPreferences_Click(object sender, EventArgs e)
		{
			_formPref.SelectNode();
			_formPref.StartPosition = FormStartPosition.CenterParent;

			DialogResult result = _formPref.ShowDialog();

			while (result == DialogResult.Abort)
			{
				 result = _formPref.ShowDialog();		
			}	
		}
		
		private void ToolStripMenuItemDeviceFinder_Click(object sender, EventArgs e)
		{
			// Only one finder window exists at a time. A disposed one is replaced, and the
			// handlers on the old instance are removed first so that it is not kept alive.
			if (_ff == null || _ff.IsDisposed)
			{
				System.Diagnostics.Trace.Assert(_theNic != null);

				if (_ff != null)
				{
					_ff.OnUpdateStart -= FormFinder_OnUpdateStart;
					_ff.OnConnectRequest -= FormFinder_OnConnectRequest;
				}
				// Receives the current _finder, which is still null when the background start in
				// Form1_Shown has not finished or found no adapter.
				_ff = new FormFinder(_finder);
				_ff.OnUpdateStart += FormFinder_OnUpdateStart;
				_ff.OnConnectRequest += FormFinder_OnConnectRequest;
				_ff.Show();
			}
			else
			{
				_ff.BringToFront();
			}
		}

		/// <summary>
		/// A finder window request connects without a lock id; a lock conflict then prompts inside
		/// Connect.
		/// </summary>
		private void FormFinder_OnConnectRequest(object sender, ConnectEventArgs e)
		{
			Connect(e.IP.ToString(), e.ServicePort, null);
		}

		/// <summary>
		/// Before an update starts, every tab whose title equals the device name is closed, which
		/// disposes the connection shown in it.
		/// </summary>
		private void FormFinder_OnUpdateStart(object sender, DeviceEventArgs e)
		{
			var tabs = _trueTabControl1.TabPages;
			if (tabs.Count == 0)
				return;
			try
			{
				foreach (var t in tabs.Cast<TabPage>().Where(t => t.Text == e.DeviceName))
				{
					t.Dispose();
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		private void ToolStripMenuItemConfigure_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
				return;
			if (ucLayout.SiLADevice != null)
			{
				using (Form f = new FormSilaConfiguration(ucLayout.DeviceControl))
				{
					f.StartPosition = FormStartPosition.CenterParent;
					f.ShowDialog();
				}
				// Device states are re-read after the configuration dialog closes, whatever its
				// result.
				ucLayout.DeviceControl.RefreshStates();
			}
		}

		private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
		{
			using (Form f = new FormAbout { StartPosition = FormStartPosition.CenterParent })
			{
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
		{
			// Application.Exit raises FormClosing for open forms, so the batch and tab prompts
			// still apply and can cancel the exit.
			Application.Exit();
		}


		private void ToolStripComboxDevice_KeyDown(object sender, KeyEventArgs e)
		{
			// Plain Enter in the quick-connect box connects. Enter with Shift, Ctrl or Alt does
			// nothing.
			if (e.KeyCode == Keys.Return && e.Modifiers == 0)
				ToolStripSplitButtonConnectDisconnect_ButtonClick(null, null);
		}

		private void ToolStripMenuItemSelnovikHome_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.device-vendor.example");
		}

		private void ToolStripButtonLock_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			Task.Run(() =>
			{
				try
				{
					ucLayout.SiLADevice.Reset();
				}
				catch (CommandException cex)
				{
					MessageBox.Show(cex.Message);
				}
				catch (SiLARequestException reqEx)
				{
					MessageBox.Show(reqEx.Message);
				}
				catch (SiLAResponseException respEx)
				{
					MessageBox.Show(respEx.Message);
				}
				finally
				{
					BeginInvoke(new MethodInvoker(() => Cursor = Cursors.Default));
				}
			});
		}

		private void ToolStripMenuItemConnect_Click(object sender, EventArgs e)
		{
			using (var f = new FormConnect())
			{
				f.StartPosition = FormStartPosition.CenterParent;
				if (f.ShowDialog() == DialogResult.OK)
				{
					// The dialog supplies either a host (port and lock id included) or a WSDL URI,
					// and the host wins when both are set.
					if (f.Host != null)
					{
						Connect(f.Host, f.Port, f.LockId);
					}
					else if (f.Wsdl != null)
					{
						Connect(f.Wsdl, f.LockId);
					}
					else
					{
						MessageBox.Show("Connect Error", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void ToolStripMenuItemDisconnect_Click(object sender, EventArgs e)
		{
			// The menu item is enabled only while at least one tab exists (see the ControlAdded
			// and ControlRemoved handlers), so SelectedIndex is valid here.
			_trueTabControl1.TabPages[_trueTabControl1.SelectedIndex]?.Dispose();
		}

		private void ToolStripMenuItemDisconnectAll_Click(object sender, EventArgs e)
		{
			// Confirmation is asked only for two or more tabs; a single tab closes at once.
			if (_trueTabControl1.TabPages.Count > 1)
			{
				if (MessageBox.Show("Are you sure?", "Diconnect All", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
					return;
			}

			_trueTabControl1.SuspendLayout();
			foreach (TabPage t in _trueTabControl1.TabPages)
			{
				t.Dispose();
			}
			_trueTabControl1.ResumeLayout();
		}

		private void ToolStripMenuItemLockUnlock_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			using (Form f = new FormLockUnlock(ucLayout.DeviceControl))
			{
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemSilaMandatory_CheckedChanged(object sender, EventArgs e)
		{
			// Shows or hides the mandatory command toolbar with the menu check mark.
			if (toolStripMenuItemSilaMandatory.Checked)
			{
				toolStripMandatory.Visible = true;
			}
			else
			{
				toolStripMandatory.Visible = false;
			}
		}
		

		private void ToolStripMenuItemAdvancedFirmware_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			var device = ucLayout.SiLADevice;
			if (device == null)
				return;

			var ver = device.Version;
			var versions = device.Version.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (versions.Length > 0 && versions[0].StartsWith("BUILD:", StringComparison.OrdinalIgnoreCase))
				ver = versions[0].Substring(6, versions[0].Length - 6);
			using (var f = new FormUpdater(ServiceFactory.Create(device), device.DeviceName, ver, true))
			{
				f.OnUpdateStart += (a, b) =>
				{
					foreach (TabPage t in _trueTabControl1.TabPages)
					{
						if (t.Tag == device)
						{
							t.Dispose();
						}
					}
				};
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemTestTool_Click(object sender, EventArgs e)
		{

		}

		private void ToolStripMenuItemEeprom_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The mandatory toolbar handlers run the command on the UI thread with a wait cursor.
		/// Errors are shown as warnings prefixed by the command name, and the cursor is restored in
		/// every case.
		/// </summary>
		private void TsbReset_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			try
			{
				ucLayout.SiLADevice.Reset();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Reset: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void TsbInitialize_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			try
			{
				ucLayout.SiLADevice.Initialize();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Initialize: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void TsbAbort_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			try
			{
				ucLayout.SiLADevice.Abort();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Abort: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void TsbPause_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			try
			{
				ucLayout.SiLADevice.Pause();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Pause: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void TsbDoContinue_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			Cursor = Cursors.WaitCursor;
			try
			{
				ucLayout.SiLADevice.DoContinue();
			}
			catch (Exception ex)
			{
				MessageBox.Show("DoContinue: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the service dialog with the serial number parsed from the device. The Odtc variant
		/// first requires firmware 265 or later. A missing marker or a parse failure returns
		/// silently, and an unknown device type throws.
		/// </summary>
		private void ToolStripMenuItemFixInitCrc_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			var device = ucLayout.SiLADevice;
			if (device == null)
				return;

			string serial = device.SerialNumber;
			int sn = 0;
			if (device is Odtc)
			{
				// The three characters after the version marker are read as the firmware number;
				// for example, text containing the marker followed by 270 gives 270 and passes,
				// while 260 shows the warning.
				int y = device.Version.IndexOf("ODTC_", StringComparison.InvariantCulture);
				if (y == -1)
				{
					return;
				}
				try
				{
					var vers = Convert.ToInt32(device.Version.Substring(y + 5, 3), CultureInfo.InvariantCulture);
					if (vers < 265)
					{
						FormMessageBox.Show(this, "Fix Init-CRC is not supported for ODTC firmware versions < 265.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				catch (Exception)
				{
					return;
				}

				y = serial.IndexOf("SerialNo ODTC:", StringComparison.InvariantCulture);
				if (y == -1)
				{
					return;
				}
				// Skips the 14 characters of the marker itself. The serial is the text from there
				// up to the next comma; for example, the marker followed by 1234, gives 1234.
				y += 14;

				try
				{
					serial = serial.Substring(y, serial.IndexOf(',', y) - y);
					sn = Convert.ToInt32(serial, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return;
				}
			}
			else if (device is Scila)
			{
				int y = serial.IndexOf("SerialNo Scila:", StringComparison.InvariantCulture);
				if (y == -1)
				{
					return;
				}
				// Same parsing as above, with the 15-character Scila marker. A serial without a
				// comma after the marker makes IndexOf return -1 and Substring throw, which
				// returns silently.
				y += 15;
				try
				{
					serial = serial.Substring(y, serial.IndexOf(',', y) - y);
					sn = Convert.ToInt32(serial, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return;
				}
			}
			else
			{
				throw new NotImplementedException("Unknown device type.");
			}

			// the client is closed with the dialog, also when its low-level channel was left enabled by a failure
			using (var service = ServiceFactory.Create(device))
			using (var f = new FormService(service, device.DeviceName, sn))
			{
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemFirmware_Click(object sender, EventArgs e)
		{
			UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			var device = ucLayout.SiLADevice;
			if (device == null)
				return;

			var ver = device.Version;
			// When the first comma-separated part starts with BUILD: (any case), only the text
			// after those 6 characters is passed on; "BUILD:1.4.2,HW:3" gives "1.4.2". Otherwise
			// the whole Version string is passed.
			var versions = device.Version.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (versions.Length > 0 && versions[0].StartsWith("BUILD:", StringComparison.OrdinalIgnoreCase))
				ver = versions[0].Substring(6, versions[0].Length - 6);
			using (var f = new FormUpdater(ServiceFactory.Create(device), device.DeviceName, ver, false))
			{
				// When the update begins, the tab whose title equals the device name is closed.
				// First throws InvalidOperationException when there is none, and that case is
				// ignored.
				f.OnUpdateStart += (a, b) =>
				{
					var tabs = _trueTabControl1.TabPages;
					try
					{
						var tab = tabs.Cast<TabPage>().Where(t => t.Text == device.DeviceName).First();
						tab.Dispose();
					}
					catch (InvalidOperationException)
					{
					}
				};
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void Form1_Resize(object sender, EventArgs e)
		{
			// Minimizing goes to the tray only when MinimizeToTray is set. Any other window state
			// brings the taskbar button back and hides the tray icon.
			if (WindowState == FormWindowState.Minimized)
			{
				if (Properties.Preferences.Default.General_MinimizeToTray)
				{
					trayIcon.Visible = true;
					ShowInTaskbar = false;
				}
			}
			else
			{
				trayIcon.Visible = false;
				ShowInTaskbar = true; //only necessary if ShowInTaskbar is set to false somewhere else 
			}
		}

		private void ToolStripMenuItemShowDeviceManager_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
		}

		private void TrayIcon_MouseClick(object sender, MouseEventArgs e)
		{
			// Only a left click restores the window; a right click opens the tray menu.
			if (e.Button == MouseButtons.Left)
				WindowState = FormWindowState.Normal;
		}

		private void ToolStripMenuItemTrayExit_Click(object sender, EventArgs e)
		{
			// Close goes through Form1_FormClosing, so the batch and tab prompts still apply.
			Close();
		}

		/// <summary>
		/// Same serial parsing as the Fix Init-CRC handler, without the firmware version check.
		/// </summary>
		private void ToolStripMenuItemFixSerialnumber_Click(object sender, EventArgs e)
		{
            UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
			
			var device = ucLayout.SiLADevice;
			if (device == null)
				return;

			var serial = device.SerialNumber;
			int sn = 0;

			if (device is Odtc)
			{
				int y = serial.IndexOf("SerialNo ODTC:", StringComparison.InvariantCulture);
				if (y == -1)
				{
					return;
				}
				y += 14;

				try
				{
					serial = serial.Substring(y, serial.IndexOf(',', y) - y);
					sn = Convert.ToInt32(serial, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return;
				}
			}
			else if (device is Scila)
			{
				int y = serial.IndexOf("SerialNo Scila:", StringComparison.InvariantCulture);
				if (y == -1)
				{
					return;
				}
				y += 15;

				try
				{
					serial = serial.Substring(y, serial.IndexOf(',', y) - y);
					sn = Convert.ToInt32(serial, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return;
				}
			}
			else
			{
				throw new NotImplementedException("Unknown device type.");
			}

			using (var service = ServiceFactory.Create(device))
			using (var f = new FormServiceFixSerial(service, device.DeviceName, sn))
			{
				// When the dialog switches the device to its low-level interface, the device's tab
				// is closed by name; a missing tab is ignored.
				f.LowLevelApiEnable += (s, de) =>
				{
					var tabs = _trueTabControl1.TabPages;
					try
					{
						var tab = tabs.Cast<TabPage>().Where(t => t.Text == de.DeviceName).First();
						tab.Dispose();
					}
					catch (InvalidOperationException)
					{
					}
				};
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemDevelopFirmware_Click(object sender, EventArgs e)
		{
            UcLayout ucLayout;
			try
			{
				ucLayout = _trueTabControl1.TabPages[_trueTabControl1.SelectedIndex].Controls[0] as UcLayout;
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}

			if (ucLayout == null)
			{
				return;
			}
		
			var device = ucLayout.SiLADevice;
			if (device == null)
				return;

			var ver = device.Version;
			var versions = device.Version.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (versions.Length > 0 && versions[0].StartsWith("BUILD:", StringComparison.OrdinalIgnoreCase))
				ver = versions[0].Substring(6, versions[0].Length - 6);
			using (var f = new FormUpdater(ServiceFactory.Create(device), device.DeviceName, ver, true))
			{
				// Unlike the user updater, tabs are matched by their Tag reference, so only the
				// page holding this device object closes, even when titles repeat.
				f.OnUpdateStart += (a, b) =>
				{
					foreach (TabPage t in _trueTabControl1.TabPages)
					{
						if (t.Tag == device)
						{
							t.Dispose();
						}
					}
				};
				f.StartPosition = FormStartPosition.CenterParent;
				f.ShowDialog();
			}
		}

		private void ToolStripMenuItemDevelopEeprom_Click(object sender, EventArgs e)
		{

		}

		private void ToolStripMenuItemDevelopErrorCatalog_Click(object sender, EventArgs e)
		{

		}

		private void ToolStripMenuItemStopWatch_Click(object sender, EventArgs e)
		{
			// Each click opens another stopwatch window; none is tracked or reused.
			var f = new FormStopWatch();
			f.Show();
		}
		
		private void ToolStripMenuItemAdvancedFinder_Click(object sender, EventArgs e)
		{
			using (var f = new FormAdvancedFinder())
			{
				f.ShowDialog();
			}
		}

		/// <summary>
		/// Releases the owned dialogs, the tab control and the tray icon, and removes handlers from
		/// static and system events, whose publishers would otherwise keep this form reachable.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			if (disposing)
			{
				_trueTabControl1?.Dispose();
				_formPref?.Dispose();
				_ff?.Dispose();
				trayIcon.Dispose();
				FormPreferences.OnSaved -= FormPreferences_OnSaved;
				NetworkChange.NetworkAddressChanged -= NetworkChange_NetworkAddressChanged;
				SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;

				if (_pms != null)
				{
					_pms.UncertainResponseEvent -= Pms_UncertainResponseEvent;
					_pms.UncertainStatusEvent -= Pms_UncertainStatusEvent;
					_pms.UncertainDataEvent -= Pms_UncertainDataEvent;
					_pms.OnEventReceiverAddressChanged -= Pms_OnEventReceiverAddressChanged;
				}
			}

			// Runs even when disposing is false: ES_CONTINUOUS alone ends the sleep block set in
			// the constructor.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) // kernel32 only on Windows
				NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS);

			base.Dispose(disposing);
		}
	}
}
