/*
 * Drives the program's WinForms parts the way a user would: the preferences pages, the network
 * adapter choice, the request and password dialogs, the parameter editor, the exit dialog and the
 * classic device finder. Field reads private fields by reflection, and Handle calls private event
 * handlers by name. Answering runs a step while a Forms timer hands every open form to a callback,
 * so a modal dialog opened by the step can be answered; CloseMessageBoxes builds on it to close
 * and count message boxes. The tests share Preferences.Default and reset or reload it when they
 * finish. Tests in the same xUnit collection "devices" run one after another, so these never run
 * at the same time as ServiceTests.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BELSATRO;
using BELSATRO.Preferences;
using SeltaNia;
using Xunit;
using Preferences = BELSATRO.Properties.Preferences;

namespace Tests
{
    /// <summary>
    /// The program's own parts: preferences, dialogs, the classic finder.
    /// </summary>
    [Collection("devices")]
    public class ProgramTests
    {
        internal static T Field<T>(object owner, string name)
        {
            // Looks up only non-public instance fields of the object's runtime type. If the name
            // does not match, GetField returns null and the GetValue call throws a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Calls an event handler of a form or control as its button or menu item does.</summary>
        internal static void Handle(object owner, string handler)
        {
            // The handler receives a null sender and EventArgs.Empty, so a handler that reads its
            // sender gets null here.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Runs a step and, every 200 ms while it runs, hands each open form to answer, as its user would answer it.</summary>
        internal static void Answering(Action<Form> answer, Action step)
        {
            // This is a System.Windows.Forms.Timer, which ticks on the calling thread's message
            // loop. It only fires while the step is pumping messages, for example inside a modal
            // ShowDialog or a message box.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied with ToList first, because answering a form can close
                // it and change Application.OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) answer(open);
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                // Disposing the timer stops it even when the step throws, so it cannot answer
                // forms opened by a later test.
                timer.Dispose();
            }
        }

        /// <summary>Closes the program's message boxes that a step opens, and counts them.</summary>
        internal static int CloseMessageBoxes(Action step)
        {
            int closed = 0;
            Answering(open =>
            {
                if (!(open is FormMessageBox box)) return;
                // Setting DialogResult on a modal form closes it, which lets the step waiting on
                // the box go on.
                box.DialogResult = DialogResult.OK;
                closed++;
            }, step);
            return closed;
        }

        [Fact]
        public void PreferencesPagesSaveTheirSettings()
        {
            Preferences settings = Preferences.Default;
            // Uses the first adapter that is up and has an IPv4 address; First throws if there is
            // none, so this test needs a working network connection.
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().First(n => n.OperationalStatus == OperationalStatus.Up &&
                                                                                        n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork));
            using (var form = new Form())
            using (var network = new UcNetwork(settings))
            using (var proxy = new UcNetworkProxy(settings))
            using (var logging = new BELSATRO.Preferences.UcLogging(settings))
            {
                form.Controls.AddRange(new Control[] { network, proxy, logging });
                form.Show();
                // Showing the form and pumping messages lets the pages create their controls and
                // handle pending messages before the test changes them.
                Application.DoEvents();
                network.Controls.OfType<RadioButton>().Single(r => r.Text == "Manual").Checked = true;
                ComboBox adapters = network.Controls.OfType<ComboBox>().Single();
                // Adapter entries are listed as the adapter name followed by a space; if none
                // matches, FindIndex returns -1 and the selection is cleared.
                adapters.SelectedIndex = adapters.Items.Cast<object>().ToList().FindIndex(a => a.ToString().StartsWith(nic.Name + " "));
                Field<RadioButton>(proxy, "radioButtonCustom").Checked = true;
                // The proxy address and port are set on the settings object directly, while the
                // other choices go through the pages' controls.
                settings.Connection_Proxy_Address = "proxy.lab";
                settings.Connection_Proxy_Port = 3128;
                Field<CheckBox>(proxy, "checkBoxPassword").Checked = true;
                Field<TextBox>(proxy, "tbPwd").Text = "proxy-secret";
                Field<CheckBox>(logging, "cbVerbose").Checked = true;
                // Saving and then reloading makes the assertions read the persisted values instead
                // of the ones still held in memory.
                settings.Save();
                settings.Reload();

                Assert.True(settings.Network_ManualAdapter);
                Assert.Equal(nic.Id, network.GetNic().Id);
                Assert.Null(network.PreCheck());
                Assert.Equal(ProxySetting.Manual, settings.Connection_Proxy_ProxySelection);
                // The password is stored encrypted with DataProtection, so the stored text must
                // differ from what was typed, and decrypting it must give the typed text back.
                Assert.NotEqual("proxy-secret", settings.Connection_Proxy_Pwd);
                // NetworkCredential hands the decrypted value back as plain text for the
                // comparison.
                Assert.Equal("proxy-secret", new System.Net.NetworkCredential("", DataProtection.DecryptString(settings.Connection_Proxy_Pwd)).Password);
                Assert.True(settings.Logging_Verbose);
            }
            // Reset puts the shared default preferences back to their defaults for the other
            // tests.
            settings.Reset();
        }

        [Fact]
        public void TheAdapterChoiceNamesWhatIsMissing()
        {
            Preferences settings = Preferences.Default;
            // These changes are never saved; the Reload at the end of the test discards them.
            settings.Network_ManualAdapter = true;
            settings.Network_AdapterId = "no-such-adapter";
            using (var network = new UcNetwork(settings))
            {
                Assert.Equal("Manual: Preferred adapter not found.", Assert.Throws<InvalidOperationException>(() => network.GetNic()).Message);
                settings.Network_AdapterId = "";
                // An empty adapter id makes PreCheck return a message instead of null.
                Assert.NotNull(network.PreCheck());
            }
            // Set again because the empty id above would give a different check when the
            // preferences dialog reads it.
            settings.Network_AdapterId = "no-such-adapter";
            using (var preferences = new FormPreferences())
            {
                preferences.Show();
                Answering(open =>
                {
                    // The box is matched by its type name "MessageBoxForm", which is not the
                    // FormMessageBox type that CloseMessageBoxes looks for.
                    if (open.GetType().Name == "MessageBoxForm" && open.Visible) open.DialogResult = DialogResult.OK; // OK: to select one
                }, () => Handle(preferences, "BtOK_Click"));

                Assert.Equal(DialogResult.None, preferences.DialogResult); // stays open for the choice
            }
            // Reload discards the unsaved adapter settings this test changed.
            settings.Reload();
        }

        [Fact]
        public void TheRequestDialogChecksItsInput()
        {
            using (var request = new FormRequestMessageBox("IP Address", "Enter IP Address", @"^\d+\.\d+\.\d+\.\d+$", "", "SCILA", "ODTC"))
            {
                TextBox input = request.Controls.OfType<TextBox>().Single();
                Button ok = request.Controls.OfType<Button>().Single(b => b.Text == "OK");
                // Index 1 selects the second choice, "ODTC", which Choice must return.
                request.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
                input.Text = "10.0.0";
                // Records whether OK was enabled while the input was still invalid; it must have
                // been disabled.
                bool refused = ok.Enabled;
                input.Text = "10.0.0.7";

                Assert.False(refused);
                Assert.True(ok.Enabled);
                Assert.Equal("10.0.0.7", request.Result);
                Assert.Equal("ODTC", request.Choice);
            }
        }

        [Fact]
        public void ThePasswordFormAdmitsOnlyTheCheckedPassword()
        {
            byte[] check;
            // The form receives the 20-byte SHA-1 hash of the UTF-8 text "right", and the test
            // then types "right".
            using (var sha = SHA1.Create()) check = sha.ComputeHash(Encoding.UTF8.GetBytes("right"));
            foreach (byte[] value in new[] { new byte[20], check })
            {
                using (var request = new FormRequestMessageBox("Enter Password", value))
                {
                    request.Show();
                    request.Controls.OfType<TextBox>().Single().Text = "right";
                    // The form is expected to open one message box when it refuses the password;
                    // CloseMessageBoxes closes it so PerformClick can return, and counts it.
                    int boxes = CloseMessageBoxes(() => request.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick());

                    // value == check compares array references, so only the check array itself
                    // counts as the matching case.
                    Assert.Equal(value == check ? DialogResult.OK : DialogResult.None, request.DialogResult);
                    Assert.Equal(value == check ? 0 : 1, boxes);
                }
            }
        }

        [Fact]
        public void TheParameterEditorShowsTheStoredParameters()
        {
            using (var stored = new FormParams(null, FormParams.Kind.Parameter, "<ParameterSet><Parameter name=\"Position\" parameterType=\"Int32\"><Int32>3</Int32></Parameter></ParameterSet>"))
            using (var none = new FormParams(null, FormParams.Kind.Parameter, "<ResponseData/>"))
            {
                // The grid's first row shows the parameter name in its first cell.
                Assert.Equal("Position", Field<DataGridView>(stored, "_grid").Rows[0].Cells[0].Value);
                // A ResponseData with no ParameterSet must leave the grid with nothing but the
                // empty row for new entries.
                Assert.DoesNotContain(Field<DataGridView>(none, "_grid").Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);
            }
        }

        [Fact]
        public void ClosingAsksWithTheAnswersTheMainWindowReads()
        {
            using (var many = new FormRequestExit("Device Manager", true))
            using (var one = new FormRequestExit("Device Manager", false, true, "SCILA_5C0003"))
            {
                // Collects the DialogResult of each button in the flow panel and sorts them by
                // enum value, so the button order on screen does not matter. OK is 1, Cancel is 2
                // and No is 7, which gives the expected order OK, Cancel, No.
                Func<Form, DialogResult[]> results = f => f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Select(b => b.DialogResult).OrderBy(r => r).ToArray();

                Assert.Equal(new[] { DialogResult.OK, DialogResult.Cancel, DialogResult.No }, results(many));
                // The first dialog's text must mention that a batch is running, and the second
                // must name the device.
                Assert.Contains(many.Controls.OfType<Label>(), l => l.Text.Contains("batch is running"));
                Assert.Equal(new[] { DialogResult.OK, DialogResult.Cancel }, results(one));
                Assert.Contains(one.Controls.OfType<Label>(), l => l.Text.Contains("SCILA_5C0003"));
            }
        }

        [Fact]
        public void TheClassicFinderListsTheScila()
        {
            // the program opens it from the Device Finder, while the main window's finder listens on the same port
            var listener = new SeltaNia.DeviceFinder.Finder(DiscoveryAndLogTests.Loopback, 4711);
            int heard = 0;
            // Counts every device the listener reports, so the test can check that the finder's
            // search never reaches it.
            listener.OnFound += (s, e) => heard++;
            listener.StartListener();
            try
            {
                using (var finder = new FormLegacyFinder(DiscoveryAndLogTests.Loopback.Id))
                {
                    finder.Show();
                    // The assertions follow straight after the click, so the search must fill the
                    // list before PerformClick returns.
                    finder.Controls.OfType<Button>().Single(b => b.Text == "Search").PerformClick();
                    ListView list = finder.Controls.OfType<ListView>().Single();

                    Assert.Equal("SCILA_5C0003", list.Items.Cast<ListViewItem>().Single().Text);
                    // The classic search must not trigger OnFound on the listener that shares its
                    // port.
                    Assert.Equal(0, heard);
                }
            }
            finally
            {
                // Stopping the listener in finally frees port 4711 for other tests, even when an
                // assertion fails.
                listener.StopListener();
            }
        }
    }
}
