using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BELSATRO;
using Microsoft.Win32;
using SeltaNia;
using SeltaNia.Odtc;
using SeltaNia.Odtc.MethodXML;
using Xunit;
using Preferences = BELSATRO.Properties.Preferences;

namespace Tests
{
    /// <summary>
    /// The main window with the stand-in devices behind the veth adapter dm-pc, as a user runs it.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        /// <summary>
        /// The window under test. Its private fields and handlers are reached through Field and
        /// Call.
        /// </summary>
        public readonly Form1 Form;

        // Mono's NetworkChange drops the watcher that holds two handlers when one of them is removed, and the other
        // can then not be removed through NetworkChange: the window's handler stays on it when the event receiver's
        // leaves first (with the last tab), so Dispose takes it off the watcher the window registered with. A handler
        // that does nothing stays there, so that the watcher keeps its socket (Mono closes it under a pending read).
        private readonly object _watcher;

        /// <summary>
        /// The manual adapter choice is saved before Form1 is created, so the window starts on
        /// dm-pc. Single throws when no interface, or more than one, is named dm-pc.
        /// </summary>
        public MainWindow()
        {
            Preferences settings = Preferences.Default;
            settings.Network_ManualAdapter = true;
            settings.Network_AdapterId = NetworkInterface.GetAllNetworkInterfaces().Single(n => n.Name == "dm-pc").Id;
            settings.Save();
            Form = new Form1();
            Form.Show();
            // Reads the runtime's private static networkChange field. Where the field does not
            // exist, _watcher stays null, and both the hook here and the unhook in Dispose are
            // skipped.
            _watcher = typeof(NetworkChange).GetField("networkChange", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            _watcher?.GetType().GetEvent("NetworkAddressChanged").AddEventHandler(_watcher, (NetworkAddressChangedEventHandler)((s, e) => { }));
            try
            {
                // The constructor waits up to 10 s for the form to choose its NIC. On failure it
                // disposes before rethrowing, so the shown form does not outlive the test.
                Wait(() => Field<NetworkInterface>("_theNic") != null, 10000);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// How long a wait on a device's work may take: the first use of a device kind in the process compiles its
        /// client and makes its messages' serializers, which takes long on a slow machine.
        /// </summary>
        public const int FirstUseMs = 60000;

        public T Field<T>(string name)
        {
            return ProgramTests.Field<T>(Form, name);
        }

        public void Call(string handler)
        {
            ProgramTests.Handle(Form, handler);
        }

        /// <summary>
        /// Checks done before each pause, so a condition that is already true returns at once.
        /// Otherwise it pumps messages and sleeps 50 ms per round, and throws TimeoutException once
        /// more than timeoutMs has passed; a 1000 ms limit gives about 20 rounds.
        /// </summary>
        public static void Wait(Func<bool> done, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public CustomTabControl Tabs => Field<CustomTabControl>("_trueTabControl1");

        /// <summary>
        /// Connects from the quick-connect box; returns the new tab's layout.
        /// </summary>
        public UcLayout Connect(string ip)
        {
            // The assertion requires that connecting raised no message box for CloseMessageBoxes
            // to close.
            Field<ToolStripComboBox>("toolStripComboxDevice").Text = ip;
            Assert.Equal(0, ProgramTests.CloseMessageBoxes(() => Call("ToolStripSplitButtonConnectDisconnect_ButtonClick")));
            // The newly connected tab is the selected one, and its first control is the device's
            // layout.
            return (UcLayout)Tabs.SelectedTab.Controls[0];
        }

        /// <summary>
        /// Closes a device tab once the events of the panel's last commands have arrived: Mono's HTTP listener may fail
        /// on a request that arrives while the program stops its event receiver with the last tab.
        /// </summary>
        public void CloseTab(TabPage page)
        {
            ((Control)((UcLayout)page.Controls[0]).DeviceControl).Dispose(); // stops the panel's polling
            // The condition turns true after 500 ms. Until then Wait keeps pumping messages, so
            // pending events are handled before the page goes; the 1000 ms limit leaves margin.
            var quiet = Stopwatch.StartNew();
            Wait(() => quiet.ElapsedMilliseconds >= 500, 1000);
            page.Dispose();
        }

        public void Dispose()
        {
            // The pages are copied first, because CloseTab disposes each page and so removes it
            // from the collection being enumerated.
            foreach (TabPage page in Tabs.TabPages.Cast<TabPage>().ToList()) CloseTab(page);
            Form.Close();
            Form.Dispose();
            Field<PMS>("_pms").StopEventReceiver();
            // CreateDelegate builds a delegate to the form's own handler method. Delegates with
            // the same target and method compare equal, so RemoveEventHandler finds the one the
            // form added.
            _watcher?.GetType().GetEvent("NetworkAddressChanged").RemoveEventHandler(_watcher,
                Delegate.CreateDelegate(typeof(NetworkAddressChangedEventHandler), Form, "NetworkChange_NetworkAddressChanged"));
        }
    }

    [Collection("devices")]
    public class MainWindowTests
    {
        [Fact]
        public void QuickConnectOpensATabWithTheDevicePanel()
        {
            using (var app = new MainWindow())
            {
                // OnClick is protected, so it is invoked by reflection to make the combo box
                // search for devices. The wait then requires both devices to be listed.
                ComboBox found = app.Field<ToolStripComboBox>("toolStripComboxDevice").ComboBox;
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(found, new object[] { EventArgs.Empty });
                MainWindow.Wait(() => found.Items.Count == 2, 10000);
                UcLayout scila = app.Connect("10.211.0.3");
                UcLayout odtc = app.Connect("10.211.0.2");

                // a middle click beside the tabs' headers closes none
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                               .Invoke(app.Tabs, new object[] { new MouseEventArgs(MouseButtons.Middle, 1, app.Tabs.Width - 5, app.Tabs.Height - 5, 0) });

                // Both tabs must survive the middle click.
                Assert.Equal(2, app.Tabs.TabCount);
                Assert.IsType<UcScilaControl>(scila.DeviceControl);
                Assert.IsType<UcOdtcControl>(odtc.DeviceControl);
                // Tab order follows connect order, SCILA first.
                Assert.Equal(new[] { "SCILA_5C0003", "ODTC_0D0002" }, app.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                // Sorted by address because the order in which devices are found varies.
                Assert.Equal(new[] { "10.211.0.2", "10.211.0.3" }, found.Items.Cast<SeltaNia.DeviceFinder.FinderResult>().Select(d => d.IPv4Address.ToString()).OrderBy(a => a));
                Assert.Equal(new Uri("http://10.211.0.2:8080/"), odtc.SiLADevice.DeviceEndpointUri);
                Assert.False(app.Field<MenuStrip>("menuStrip1").Bounds.IntersectsWith(app.Field<ToolStrip>("toolStripConnection").Bounds));
            }
        }

        [Fact]
        public void ALockedDeviceIsConnectedWithTheLockIdAskedFor()
        {
            using (var app = new MainWindow())
            {
                SiLADevice first = app.Connect("10.211.0.3").SiLADevice;
                // The device is locked with this id and the tab is then closed, so the next
                // connect finds the device locked and has to ask for the id.
                first.LockId = "bench-9";
                first.LockDevice();
                app.CloseTab(app.Tabs.SelectedTab);
                int asked = 0;
                UcLayout layout = null;
                // The callback may be handed other forms; AnswerApiKey returns false for them, so
                // only real answers are counted.
                ProgramTests.Answering(f => asked += AnswerApiKey(f, "bench-9") ? 1 : 0, () => layout = app.Connect("10.211.0.3"));
                // Unlocking happens before the assertions, so the device is left unlocked even
                // when they fail.
                layout.SiLADevice.UnlockDevice();

                Assert.Equal(1, asked);
                Assert.Equal("bench-9", layout.SiLADevice.LockId);
            }
        }

        [Fact]
        public void TheMandatoryToolbarDrivesTheDevice()
        {
            using (var app = new MainWindow())
            {
                UcLayout layout = app.Connect("10.211.0.3");
                app.Call("TsbInitialize_Click");
                // Each state is polled through PMS rather than through the panel, with FirstUseMs
                // as the limit because the first commands build the device's client.
                MainWindow.Wait(() => PMS.GetStatus(IPAddress.Parse("10.211.0.3"), 8080).State == State.Idle, MainWindow.FirstUseMs);
                app.Call("TsbReset_Click");
                MainWindow.Wait(() => PMS.GetStatus(IPAddress.Parse("10.211.0.3"), 8080).State == State.Standby, MainWindow.FirstUseMs);

                // At least four rows of response events are expected after the two commands.
                MainWindow.Wait(() => ProgramTests.Field<DataGridView>(ProgramTests.Field<object>(layout, "_commandLog"), "dgvResponseEvents").Rows.Count >= 4, MainWindow.FirstUseMs);
            }
        }

        [Fact]
        public void LockAndUnlockFromTheDialog()
        {
            using (var app = new MainWindow())
            {
                UcLayout layout = app.Connect("10.211.0.3");
                // The dialog is built directly on the panel's device control rather than opened
                // from a menu.
                using (var dialog = new FormLockUnlock(layout.DeviceControl))
                {
                    ProgramTests.Field<TextBox>(dialog, "tbLockId").Text = "bench-7";
                    ProgramTests.Handle(dialog, "BtLock_Click");
                    // The lock state is read between the two clicks, and the assertions run only
                    // after the unlock, so the device ends up unlocked before any check can fail.
                    bool locked = PMS.GetStatus(IPAddress.Parse("10.211.0.3"), 8080).Locked;
                    ProgramTests.Handle(dialog, "BtUnlock_Click");

                    Assert.True(locked);
                    Assert.False(PMS.GetStatus(IPAddress.Parse("10.211.0.3"), 8080).Locked);
                }
            }
        }

        [Fact]
        public void TheOdtcPanelRunsAMethodAndGuardsItsTab()
        {
            using (var app = new MainWindow())
            {
                UcLayout layout = app.Connect("10.211.0.2");
                var odtc = (Odtc)layout.SiLADevice;
                odtc.CloseDoor();
                // ShortMethods installs a method named Short. RefreshStates then lets the panel
                // list it.
                odtc.SetParameters(new OdtcParamsXml { MethodsXML = SilaTests.ShortMethods() });
                var panel = (UcOdtcControl)layout.DeviceControl;
                ListBox methods = ProgramTests.Field<ListBox>(panel, "_methods");
                panel.RefreshStates();
                MainWindow.Wait(() => methods.Items.Contains("Short"), MainWindow.FirstUseMs);
                methods.SelectedItem = "Short";
                // RunMethod is private and is invoked by reflection, after which the test waits
                // until the panel reports an active batch.
                panel.GetType().GetMethod("RunMethod", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, null);
                MainWindow.Wait(() => layout.DeviceControl.IsBatchActive, MainWindow.FirstUseMs);

                int asked = 0;
                // Starts as true, so the assertion also fails when CloseTab never returns.
                bool closed = true;
                ProgramTests.Answering(f =>
                {
                    // Only the exit request is answered. Cancelling it has to keep the tab open
                    // while the method runs.
                    if (!(f is FormRequestExit exit)) return;
                    asked++;
                    exit.DialogResult = DialogResult.Cancel;
                }, () => closed = app.Tabs.CloseTab(app.Tabs.SelectedTab));
                // Waits for the method to finish, so Dispose does not close a tab whose method is
                // still running.
                MainWindow.Wait(() => ProgramTests.Field<ProgressBar>(panel, "_progress").Value == 100, MainWindow.FirstUseMs);

                Assert.False(closed);
                Assert.Equal(1, asked);
            }
        }

        /// <summary>Runs a step that opens a file dialog, and chooses the file in it.</summary>
        private static void ChooseFile(string file, Action step)
        {
            ProgramTests.Answering(dialog =>
            {
                // Other forms, and a dialog that is not yet visible, are left for later calls.
                if (dialog.GetType().Name != "DialogForm" || !dialog.Visible) return;
                // The file-name box is the only plain ComboBox with the DropDown style; subclasses
                // are excluded by the exact type check.
                ComboBox name = dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                // The same code serves both dialogs: an open dialog shows Open and a save dialog
                // shows Save.
                Button open = dialog.Controls.OfType<Button>().Single(b => b.Text == "Open" || b.Text == "Save");
                // Mono's dialog opens on its last folder, or on a Desktop that may not exist and refuses any name there: go to the file's folder first
                if (open.Text == "Open")
                {
                    name.Text = System.IO.Path.GetDirectoryName(file);
                    open.PerformClick();
                }
                // For Save, the full path is typed directly, with no folder step first.
                name.Text = file;
                open.PerformClick();
            }, step);
        }

        [Fact]
        public void TheMethodManagerImportsExportsAndDeletesMethods()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "methods-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string imported = System.IO.Path.Combine(folder, "import.xml"), exported = System.IO.Path.Combine(folder, "export.xml");
            // The import file holds the Short method set, serialized with indentation.
            System.IO.File.WriteAllText(imported, SilaTests.ShortMethods().GetXml(System.Xml.Formatting.Indented));
            using (var app = new MainWindow())
            {
                var panel = (UcOdtcControl)app.Connect("10.211.0.2").DeviceControl;
                ListBox methods = ProgramTests.Field<ListBox>(panel, "_methods");
                // The group box is found by its caption, and its buttons are found by their text
                // through the button helper.
                Control manager = panel.Controls.OfType<GroupBox>().Single(g => g.Text == "Method Manager");
                Func<string, Button> button = text => manager.Controls.OfType<Button>().Single(b => b.Text == text);
                // The click is passed as a method group, so ChooseFile runs it as the step that
                // opens the dialog.
                ChooseFile(imported, button("Import...").PerformClick);
                MainWindow.Wait(() => methods.Items.Contains("Short"), MainWindow.FirstUseMs);
                ChooseFile(exported, button("Export...").PerformClick);
                MainWindow.Wait(() => System.IO.File.Exists(exported), MainWindow.FirstUseMs);
                methods.SelectedItem = "Short";
                button("Delete Selected").PerformClick();
                // Deletion is checked only through the panel's list; the exported file still holds
                // the method at the assertion.
                MainWindow.Wait(() => !methods.Items.Contains("Short"), MainWindow.FirstUseMs);

                Assert.Contains("Short", MethodSet.Deserialize(System.IO.File.ReadAllText(exported)).Methods.Select(m => m.MethodName));
            }
            // Not in a finally block, so the folder stays behind when the test fails.
            System.IO.Directory.Delete(folder, true);
        }

        [Fact]
        public void TheScilaPanelControlsTheTemperature()
        {
            using (var app = new MainWindow())
            {
                UcLayout layout = app.Connect("10.211.0.3");
                var panel = (UcScilaControl)layout.DeviceControl;
                // The NumericUpDown takes a decimal, and the device later reports 31.5 as a
                // double.
                ProgramTests.Field<NumericUpDown>(panel, "_target").Value = 31.5M;
                // The first group box is taken as the one that holds the temperature buttons.
                Control group = panel.Controls.OfType<GroupBox>().First();
                group.Controls.OfType<Button>().Single(b => b.Text == "Start Control").PerformClick();
                MainWindow.Wait(() => ProgramTests.Field<Label>(panel, "_temperature").Text.Contains("control on"), MainWindow.FirstUseMs);

                // The read runs on the thread pool while Wait keeps pumping the window's messages.
                var read = System.Threading.Tasks.Task.Run(() => ((SeltaNia.Scila.Scila)layout.SiLADevice).GetTemperature());
                MainWindow.Wait(() => read.IsCompleted, MainWindow.FirstUseMs);
                var temperature = read.Result.ResponseData;
                Assert.Equal(31.5, temperature.TargetTemperature);
                Assert.True(temperature.TemperatureControl);
                // Control is stopped at the end, but only when the assertions above have passed.
                group.Controls.OfType<Button>().Single(b => b.Text == "Stop Control").PerformClick();
            }
        }

        [Fact]
        public void DeviceInfosAndNetworkSettingsReadAndSetTheDevice()
        {
            using (var app = new MainWindow())
            {
                UcLayout layout = app.Connect("10.211.0.3");
                using (var infos = new FormDeviceInfos(layout.SiLADevice, null))
                using (var network = new FormNetworkSettings(layout.DeviceControl))
                {
                    object view = ProgramTests.Field<UcDeviceIdentificationView>(infos, "ucDeviceIdentificationView1");
                    // _list is private to the base class UcPropertyView, and GetField on the
                    // derived type does not return a base class's private fields, so the lookup
                    // goes through typeof(UcPropertyView).
                    var identification = (ListView)typeof(UcPropertyView).GetField("_list", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                    UcNetworkXml fields = ProgramTests.Field<UcNetworkXml>(network, "ucNetworkXml1");
                    ProgramTests.Handle(network, "BtGetNetwork_Click");
                    string read = fields.GetNetworkXml();
                    // The last TextBox is taken as the DNS2 field, which the final assertion
                    // checks.
                    fields.Controls.OfType<TextBox>().Last().Text = "10.211.0.53";
                    ProgramTests.Handle(network, "BtSetNetwork_Click");
                    // The fields are put back to the values read, so the following get must bring
                    // DNS2 back from the device rather than leave the typed text in place.
                    fields.SetNetworkXml(read);
                    ProgramTests.Handle(network, "BtGetNetwork_Click");

                    Assert.Contains(identification.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "SCILA_5C0003");
                    Assert.Contains("<IPAddress>10.211.0.3</IPAddress>", read);
                    Assert.Contains("<DNS2>10.211.0.53</DNS2>", fields.GetNetworkXml());
                }
            }
        }

        [Fact]
        public void TheConfigurePagesSetTheDevice()
        {
            using (var app = new MainWindow())
            {
                UcLayout odtc = app.Connect("10.211.0.2");
                UcLayout scila = app.Connect("10.211.0.3");
                // One configuration form is opened for each device kind; each must contain the
                // page type of its kind.
                using (var odtcForm = new FormSilaConfiguration(odtc.DeviceControl))
                using (var scilaForm = new FormSilaConfiguration(scila.DeviceControl))
                {
                    odtcForm.Show();
                    scilaForm.Show();
                    var odtcPage = odtcForm.Controls.OfType<UcOdtcConfiguration>().Single();
                    var scilaPage = scilaForm.Controls.OfType<UcScilaConfiguration>().Single();
                    ProgramTests.Field<ComboBox>(odtcPage, "_logLevel").SelectedItem = "WARN";
                    ProgramTests.Field<RadioButton>(scilaPage, "radioButtonWorkstationModeEnabled").Checked = true;
                    // No message box may appear while both settings are applied. The values are
                    // then read back from the devices.
                    int boxes = ProgramTests.CloseMessageBoxes(() =>
                    {
                        odtcPage.Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
                        ProgramTests.Field<Button>(scilaPage, "btSetWorkstationMode").PerformClick();
                    });

                    Assert.Equal(0, boxes);
                    Assert.Equal(SeltaNia.Odtc.LogLevel.WARN, ((Odtc)odtc.SiLADevice).GetConfiguration(null, null).ResponseData.LogLevel);
                    Assert.True(((SeltaNia.Scila.Scila)scila.SiLADevice).GetParameters().ResponseData.WorkstationMode);
                }
            }
        }

        [Fact]
        public void TheFirmwareUpdaterUpdatesTheDevice()
        {
            string package = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N") + ".bin");
            // The package is a zip holding Version.txt with the new build string, written by
            // ServiceTests.Zip.
            System.IO.File.WriteAllBytes(package, ServiceTests.Zip("Version.txt", "2312.02001"));
            using (var app = new MainWindow())
            {
                app.Connect("10.211.0.2");
                var captions = new System.Collections.Generic.List<string>();
                ProgramTests.Answering(open =>
                {
                    // Matches only the first time the updater is given to the callback, while
                    // _completePath is still null. Later calls with the path set fall through and
                    // are ignored.
                    if (open is FormUpdater updater && ProgramTests.Field<string>(updater, "_completePath") == null)
                    {
                        // as the file dialog and the package's Version.txt set them
                        typeof(FormUpdater).GetField("_completePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, package);
                        ProgramTests.Field<Label>(updater, "labelNewBuild").Text = "2312.02001";
                        Button update = ProgramTests.Field<Button>(updater, "btCompleteUpdate");
                        update.Enabled = true;
                        // BeginInvoke queues the click on the updater's message loop, so it runs
                        // after the callback returns.
                        updater.BeginInvoke((MethodInvoker)update.PerformClick);
                    }
                    else if (open.GetType().Name == "MessageBoxForm")
                    {
                        captions.Add(open.Text);
                        // Every message box is answered Yes, and exactly two of them must carry
                        // the updater's caption.
                        open.DialogResult = DialogResult.Yes;
                    }
                }, () => app.Call("ToolStripMenuItemFirmware_Click"));

                Assert.Equal(2, captions.Count(c => c == "ODTC_0D0002 Firmware Updater"));
                // All tabs are expected to be closed after the update.
                Assert.Empty(app.Tabs.TabPages);
                PMS.GetDeviceIdentification(IPAddress.Parse("10.211.0.2"), 8080, null, out var identification, 10000);
                Assert.StartsWith("BUILD:2312.02001,", identification.DeviceFirmwareVersion);
            }
            System.IO.File.Delete(package);
        }

        [Fact]
        public void ThePowerUserUpdaterWritesFirmwareAndSetup()
        {
            // Device ▸ Advanced ▸ Firmware is shown in the advanced mode, behind its password; its handler is called here
            string firmware = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N") + ".srec");
            // One small text file serves as both the firmware file and the setup file.
            System.IO.File.WriteAllText(firmware, "S00600004844521B");
            using (var app = new MainWindow())
            {
                app.Connect("10.211.0.2");
                string status = null;
                ProgramTests.Answering(open =>
                {
                    // The first sighting of the updater sets both paths, ticks both boxes and
                    // queues the update.
                    if (open is FormUpdater updater && ProgramTests.Field<string>(updater, "_firmwarePath") == null)
                    {
                        // as the file dialogs set them
                        foreach (string path in new[] { "_firmwarePath", "_firmwareSetupPath" })
                            typeof(FormUpdater).GetField(path, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, firmware);
                        ProgramTests.Field<CheckBox>(updater, "cbFirmware").Checked = true;
                        ProgramTests.Field<CheckBox>(updater, "cbFirmwareSetup").Checked = true;
                        updater.BeginInvoke((MethodInvoker)ProgramTests.Field<Button>(updater, "btUpdateSelected").PerformClick);
                    }
                    else if (open is FormUpdater done && (status != null || ProgramTests.Field<ToolStripLabel>(done, "labelStatus").Text == "Finished."))
                    {
                        status = status ?? "Finished.";
                        done.DialogResult = DialogResult.Cancel;
                    }
                    else if (!AnswerApiKey(open) && open.GetType().Name == "MessageBoxForm")
                    {
                        status = MessageText(open);
                        open.DialogResult = DialogResult.OK;
                    }
                }, () => app.Call("ToolStripMenuItemAdvancedFirmware_Click"));

                Assert.Equal("Finished.", status);
                // The pause lets the device go down before polling begins, so Answers does not
                // succeed against the old instance.
                System.Threading.Thread.Sleep(1000);
                MainWindow.Wait(() => Answers("10.211.0.2"), 15000); // after its restart
            }
            System.IO.File.Delete(firmware);
        }

        private static bool Answers(string ip)
        {
            try
            {
                // A null status, or a ConnectException, counts as not answering yet. The 1000 ms
                // limit keeps each poll short.
                return PMS.GetStatus(IPAddress.Parse(ip), 8080, 1000) != null;
            }
            catch (ConnectException)
            {
                return false;
            }
        }

        /// <summary>The text of a message box that MessageBox.Show opened.</summary>
        private static string MessageText(Form box)
        {
            // Reads the private msgbox_text field of the form that MessageBox.Show opened.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        /// <summary>Answers the request (the API key by default) when it is open.</summary>
        private static bool AnswerApiKey(Form open, string answer = StandIns.ApiKey)
        {
            // Only a visible request is answered. It must hold exactly one TextBox and one OK
            // button.
            if (!(open is FormRequestMessageBox request) || !request.Visible) return false;
            request.Controls.OfType<TextBox>().Single().Text = answer;
            request.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            return true;
        }

        /// <summary>
        /// Runs a service dialog from the Device ▸ Service menu: answers the API key prompt and returns the dialog's report.
        /// </summary>
        private static string RunServiceDialog<T>(MainWindow app, string handler, Action<T> prepare) where T : Form
        {
            string report = null;
            ProgramTests.Answering(open =>
            {
                // A service form counts as ready when the second control of its single
                // FlowLayoutPanel is an enabled Button. While that button is disabled, the form is
                // left alone.
                if (open is T service && service.Controls.OfType<FlowLayoutPanel>().Single().Controls[1] is Button run && run.Enabled)
                {
                    TextBox answer = service.Controls.OfType<TextBox>().Single();
                    // Text in the dialog's single TextBox means the run has reported. The report
                    // is kept and the dialog cancelled.
                    if (answer.Text.Length > 0)
                    {
                        report = answer.Text;
                        service.DialogResult = DialogResult.Cancel;
                    }
                    else if (!Application.OpenForms.OfType<FormRequestMessageBox>().Any())
                    {
                        prepare(service);
                        service.BeginInvoke((MethodInvoker)run.PerformClick);
                    }
                }
                else AnswerApiKey(open);
            }, () => app.Call(handler));
            // Null when the dialog never showed a report.
            return report;
        }

        [Fact]
        public void FixSerialNumberWritesThroughTheLowLevelChannel()
        {
            using (var app = new MainWindow())
            {
                app.Connect("10.211.0.2");
                string report = RunServiceDialog<FormServiceFixSerial>(app, "ToolStripMenuItemFixSerialnumber_Click",
                                                                       fix => fix.Controls.OfType<NumericUpDown>().Single().Value = 4711);

                Assert.Contains("ResponseEvent", report);
                Assert.EndsWith("low-level API disabled.", report);
                // The update closes the device's tab and disables the Device menu. The
                // identification is then read straight from the device.
                Assert.Empty(app.Tabs.TabPages);
                Assert.False(app.Field<ToolStripMenuItem>("toolStripMenuItemDevice").Enabled);
                PMS.GetDeviceIdentification(IPAddress.Parse("10.211.0.2"), 8080, null, out var identification, 10000);
                Assert.StartsWith("SerialNo ODTC:4711,", identification.DeviceSerialNumber);
            }
        }

        [Fact]
        public void FixInitCrcSendsTheSerialNumberThroughTheLowLevelChannel()
        {
            using (var app = new MainWindow())
            {
                app.Connect("10.211.0.2");
                PMS.GetDeviceIdentification(IPAddress.Parse("10.211.0.2"), 8080, null, out var identification, 10000);
                // Skips the 14-character prefix up to the colon and reads up to the first comma:
                // "SerialNo ODTC:4711,…" has its comma at index 18, so 4 characters, "4711", are
                // parsed.
                int number = int.Parse(identification.DeviceSerialNumber.Substring(14, identification.DeviceSerialNumber.IndexOf(',') - 14));
                string report = RunServiceDialog<FormService>(app, "ToolStripMenuItemFixInitCrc_Click", fix => { });

                Assert.Contains("Command 0x00D2: return code 1, sequence ", report);
                // BitConverter uses the machine's byte order. On a little-endian machine 4711
                // gives "67-12-00-00".
                Assert.Contains("4 bytes: " + BitConverter.ToString(BitConverter.GetBytes(number)), report);
                Assert.Contains("ResponseEvent", report);
                Assert.EndsWith("low-level API disabled.", report);
                // Unlike the serial-number fix, this one leaves the tab open.
                Assert.Single(app.Tabs.TabPages);
            }
        }

        /// <summary>Opens Tools ▸ Device Finder and selects the device's row once it is found.</summary>
        private static FormFinder OpenFinder(MainWindow app, string device)
        {
            // The handler stores the finder window in the form's _ff field.
            app.Call("ToolStripMenuItemDeviceFinder_Click");
            FormFinder finder = app.Field<FormFinder>("_ff");
            DataGridView found = ProgramTests.Field<DataGridView>(finder, "finder_ScilaEndpointDataGridView");
            // A row matches when any of its cells holds the device name. SingleOrDefault throws if
            // two rows match.
            Func<DataGridViewRow> row = () => found.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => r.Cells.Cast<DataGridViewCell>().Any(c => device.Equals(c.Value)));
            MainWindow.Wait(() => row() != null, 10000);
            // Setting CurrentCell selects the row, which the calling tests then use as their
            // target.
            found.CurrentCell = row().Cells[0];
            return finder;
        }

        [Fact]
        public void ADoubleClickInTheFinderConnects()
        {
            using (var app = new MainWindow())
            {
                FormFinder finder = OpenFinder(app, "ODTC_0D0002");
                DataGridView found = ProgramTests.Field<DataGridView>(finder, "finder_ScilaEndpointDataGridView");
                // a double-click on the column header (Windows raises it with row -1; Mono raises none there)
                typeof(FormFinder).GetMethod("Finder_ScilaEndpointDataGridView_CellContentDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                  .Invoke(finder, new object[] { found, new DataGridViewCellEventArgs(0, -1) });
                // The header double-click must open no tab; the real double-click follows.
                int tabsAfterHeader = app.Tabs.TabCount;
                // OnCellDoubleClick is protected and raises the grid's event for the device's row.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                    .Invoke(found, new object[] { new DataGridViewCellEventArgs(0, found.CurrentCell.RowIndex) });
                finder.Close();

                Assert.Equal(0, tabsAfterHeader);
                Assert.Equal("ODTC_0D0002", app.Tabs.SelectedTab.Text);
                Assert.IsType<UcOdtcControl>(((UcLayout)app.Tabs.SelectedTab.Controls[0]).DeviceControl);
            }
        }

        [Fact]
        public void TheFinderSwitchesTheServiceInterface()
        {
            // the Service Interface menu is shown in the advanced mode, behind its password; its handlers are called here
            using (var app = new MainWindow())
            {
                FormFinder finder = OpenFinder(app, "ODTC_0D0002");
                var answers = new System.Collections.Generic.List<string>();
                ProgramTests.Answering(open =>
                {
                    if (!AnswerApiKey(open) && open.GetType().Name == "MessageBoxForm" && open.Visible)
                    {
                        answers.Add(open.Text + ": " + MessageText(open));
                        open.DialogResult = DialogResult.OK;
                    }
                }, () =>
                {
                    // Each handler must produce a new message before the next one runs, so the two
                    // answers arrive in order.
                    foreach (string handler in new[] { "EnableLlApiToolStripMenuItem_Click", "DisableLlAPIToolStripMenuItem_Click" })
                    {
                        int before = answers.Count;
                        ProgramTests.Handle(finder, handler);
                        MainWindow.Wait(() => answers.Count > before, MainWindow.FirstUseMs);
                    }
                });
                finder.Close();

                // Each answer joins the box's caption with its text.
                Assert.Equal(new[] { "ODTC_0D0002: Low-level API enabled.", "ODTC_0D0002: Low-level API disabled." }, answers);
            }
        }

        /// <summary>True when a zip file is written to its end.</summary>
        private static bool Readable(string zip)
        {
            try
            {
                // OpenRead throws IOException while the file is still locked and
                // InvalidDataException while its end is missing. Any other exception propagates.
                using (System.IO.Compression.ZipFile.OpenRead(zip)) return true;
            }
            catch (Exception e) when (e is System.IO.IOException || e is System.IO.InvalidDataException)
            {
                return false;
            }
        }

        [Fact]
        public void LogFilesAreDownloadedAndZipped()
        {
            string target = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "logs-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(target);
            PMS.GetStatus(IPAddress.Parse("10.211.0.3"), 8080);
            using (var logs = new FormLogs("SCILA_5C0003", "10.211.0.3"))
            {
                logs.Show();
                ProgramTests.Field<TextBox>(logs, "tbPath").Text = target; // as the folder dialog sets it
                // Enabled by hand, since the skipped folder dialog is what would enable it.
                ProgramTests.Field<Button>(logs, "btDownload").Enabled = true;
                ProgramTests.Field<CheckBox>(logs, "checkBoxZip").Checked = true;
                ProgramTests.Field<Button>(logs, "btDownload").PerformClick();
                // Each zip must be readable, not just present, so a half-written archive is not
                // opened below.
                MainWindow.Wait(() => new[] { "SiLA.zip", "Scila.zip" }.All(name => Readable(System.IO.Path.Combine(target, name))), MainWindow.FirstUseMs);

                using (var zip = System.IO.Compression.ZipFile.OpenRead(System.IO.Path.Combine(target, "SiLA.zip")))
                {
                    Assert.Contains(zip.Entries, e => e.Name.StartsWith("Trace_#"));
                }
            }
            System.IO.Directory.Delete(target, true);
        }

        [Fact]
        public void TheAdvancedPanelExecutesACommand()
        {
            // the advanced mode is behind its password; its panel is created directly here
            using (SeltaNia.Scila.Scila scila = SilaTests.NewScila())
            {
                InAdvancedPanel(scila, advanced =>
                {
                    // DoEvents lets the selection change be handled before the invoke click.
                    ProgramTests.Field<ListView>(advanced, "lVCommands").Items.Cast<ListViewItem>().Single(i => i.Text == "GetTemperature").Selected = true;
                    Application.DoEvents();
                    string[] shown = null;
                    ProgramTests.Answering(open =>
                    {
                        if (!(open is FormParams viewer)) return;
                        // Keeps the first column of the parameter viewer's grid, in row order.
                        shown = ProgramTests.Field<DataGridView>(viewer, "_grid").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                        viewer.DialogResult = DialogResult.OK;
                    }, () =>
                    {
                        ProgramTests.Field<Button>(advanced, "btInvokeCommand").PerformClick();
                        MainWindow.Wait(() => shown != null, MainWindow.FirstUseMs);
                    });

                    Assert.Equal(new[] { "CurrentTemperature", "TargetTemperature", "TemperatureControl" }, shown);
                });
            }
        }

        [Fact]
        public void TheAdvancedPanelRunsABatchFromAPreset()
        {
            string name = "temperature-" + Guid.NewGuid().ToString("N");
            // "temperature-" is 12 characters long, so the id is "batch-" followed by the GUID's
            // first 8 hex digits.
            string deviceId = "batch-" + name.Substring(12, 8);
            using (SeltaNia.Scila.Scila scila = SilaTests.NewScila())
            {
                InAdvancedPanel(scila, saving =>
                {
                    // a Reset with the deviceId typed into its parameters
                    ListViewItem reset = ProgramTests.Field<ListView>(saving, "lVCommands").Items.Cast<ListViewItem>().Single(i => i.Text == "Reset");
                    reset.Selected = true;
                    // The command's Tag is a CCommand. Its deviceId parameter is switched from
                    // automatic to the typed value, and Commit stores it.
                    UcParamValue typed = ((CCommand)reset.Tag).UcParamValues.Single(u => u.GetName() == "deviceId");
                    ProgramTests.Field<CheckBox>(typed, "cbAuto").Checked = false;
                    ProgramTests.Field<TextBox>(typed, "tbValue").Text = deviceId;
                    typed.Commit();
                    ProgramTests.Field<Button>(saving, "btAdd").PerformClick();
                    // Reset is deselected so that only GetTemperature is selected for the second
                    // add.
                    reset.Selected = false;
                    ProgramTests.Field<ListView>(saving, "lVCommands").Items.Cast<ListViewItem>().Single(i => i.Text == "GetTemperature").Selected = true;
                    ProgramTests.Field<Button>(saving, "btAdd").PerformClick();
                    ProgramTests.Field<ComboBox>(saving, "comboBoxPresets").Text = name;
                    ProgramTests.Field<Button>(saving, "btSave").PerformClick();
                });
                // A new panel has none of the first one's state, so the preset can come only from
                // what btSave stored.
                InAdvancedPanel(scila, advanced =>
                {
                    ComboBox presets = ProgramTests.Field<ComboBox>(advanced, "comboBoxPresets");
                    // The preset is chosen from the combo box's bound list, by name.
                    presets.SelectedItem = ((System.Collections.IList)presets.DataSource).Cast<BatchPreset>().Single(p => p.Name == name);
                    ProgramTests.Field<Button>(advanced, "btLoad").PerformClick();
                    bool answered = false;
                    ProgramTests.Answering(box =>
                    {
                        // the batch's own thread shows its closing box
                        if (box.GetType().Name == "MessageBoxForm") box.BeginInvoke((MethodInvoker)(() => { box.DialogResult = DialogResult.OK; answered = true; }));
                    }, () =>
                    {
                        ProgramTests.Field<Button>(advanced, "btRun").PerformClick();
                        // The run counts as done once its closing box has been answered and Run is
                        // enabled again.
                        MainWindow.Wait(() => answered && ProgramTests.Field<Button>(advanced, "btRun").Enabled, MainWindow.FirstUseMs);
                    });

                    Assert.Equal("(Finished) 1 / 1", ProgramTests.Field<Label>(advanced, "labelRuns").Text);
                    Assert.Equal(new[] { "Reset", "GetTemperature" }, ProgramTests.Field<ListView>(advanced, "lVBatch").Items.Cast<ListViewItem>().Select(i => i.Text));
                    // The device's id shows that the Reset ran with the typed parameter.
                    Assert.Equal(deviceId, PMS.GetStatus(IPAddress.Parse(StandIns.ScilaIp), 8080).DeviceId);
                    // a preset holds only the batch's own types
                    Assert.Throws<System.Runtime.Serialization.SerializationException>(
                        () => new UcAdvancedControl.BatchBinder().BindToType("mscorlib", "System.DelegateSerializationHolder"));
                    // The preset is deleted at the end, and the bound list must no longer hold it.
                    ProgramTests.Field<Button>(advanced, "btDelete").PerformClick();
                    Assert.DoesNotContain(((System.Collections.IList)presets.DataSource).Cast<BatchPreset>(), p => p.Name == name);
                });
            }
        }

        /// <summary>
        /// Hosts the panel docked in a new, shown form. The panel is disposed before the form when
        /// act returns.
        /// </summary>
        private static void InAdvancedPanel(SiLADevice device, Action<UcAdvancedControl> act)
        {
            using (var form = new Form())
            using (var advanced = new UcAdvancedControl(device) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(advanced);
                form.Show();
                act(advanced);
            }
        }

        [Fact]
        public void RestrictionsComeFromTheRegistry()
        {
            // Writing under LocalMachine needs the rights to create this key.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager\Restrictions\"))
            {
                // Two restriction flags, combined, are stored as a DWORD.
                key.SetValue("Restrictions", (int)(OdtcRestrictions.Update | OdtcRestrictions.OdtcMethodManager), RegistryValueKind.DWord);
            }
            try
            {
                using (var app = new MainWindow())
                {
                    // Update must be disabled, Configure enabled and the method manager switched
                    // off.
                    Assert.False(app.Field<ToolStripMenuItem>("toolStripMenuItemUpdate").Enabled);
                    Assert.True(app.Field<ToolStripMenuItem>("toolStripMenuItemConfigure").Enabled);
                    Assert.True(UcOdtcControl.DisableMethodManager);
                }
            }
            finally
            {
                // The key is removed and the static flag reset, because the flag outlives the
                // window and would affect later tests.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\SELNOVIK GmbH\ODTC Device Manager");
                UcOdtcControl.DisableMethodManager = false;
            }
        }
    }
}
