/*
 * Manual control panel for one device. It lists the device's commands in Mandatory, Properties and
 * Device groups, builds parameter editors for the selected command and sends it, and lets the user
 * put together a batch of commands that runs in a loop. A single command is sent from the UI
 * thread; asynchronous replies come back in CommandAsyncCallback, and results open in viewer
 * windows. Each list item holds a CCommand that caches that command's parameter values and
 * editors. The batch list holds clones of these, and a worker thread runs them in order, with
 * _aborted and the Run/Abort button states coordinating it with the UI. Batches can be saved as
 * presets with BinaryFormatter and read back through BatchBinder, which admits only known types,
 * while the parameter mode decides which editors are shown or enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.Response;
using BELSATRO.Properties;
using BELSATRO.Preferences;

namespace BELSATRO
{
    /// <summary>
    /// Manual Control Panel mit einstellbaren Parametern
    /// </summary>
    internal partial class UcAdvancedControl : System.Windows.Forms.UserControl
    {
        #region fields

        /// <summary>
        /// The device that every command, status query and batch step goes to. It is set once in
        /// the constructor and never replaced, so all parameter defaults and preset filtering refer
        /// to this one device.
        /// </summary>
        private readonly SiLADevice _device;
        /// <summary>
        /// Current parameter mode (basic, advanced or expert), seeded from the application
        /// settings. ChangeParamsListViewMode reads it to decide which parameter editors are shown
        /// or enabled, and the three menu handlers change it.
        /// </summary>
        private CommandViewMode _viewMode = Settings.Default.CommandView;

        #endregion fields

        #region constructors

        /// <summary>
        /// Builds the command list from the device, loads the stored presets into the combo box and
        /// checks the menu item for the current mode. When device is null it throws
        /// ArgumentNullException before any control is created.
        /// </summary>
        public UcAdvancedControl(SiLADevice device)
        {
            _device = device ?? throw new ArgumentNullException(nameof(device));
            InitializeComponent();
            // DoubleBuffered is a protected property of Control, so it is set through reflection
            // on both list views to reduce flicker on redraw. The null-conditional call skips the
            // step if the property lookup finds nothing.
            lVCommands.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance)
                      ?.SetValue(lVCommands, true, null);
            lVBatch.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance)
                   ?.SetValue(lVBatch, true, null);

            // Lets the control drop the parent form's FormClosing subscription when it goes away;
            // see UcAdvancedControl_Disposed.
            Disposed += UcAdvancedControl_Disposed;

            var commands = _device.GetCommands();

            // Items are kept in ascending order by the ordinal comparer below, so within each
            // group ids sort by character code. For example, an id starting with an upper-case
            // letter precedes one starting with a lower-case letter.
            lVCommands.Sorting = SortOrder.Ascending;
            lVCommands.ListViewItemSorter = new ListViewItemComparer();

            // BeginUpdate/EndUpdate wrap the fill so the list repaints once after all items are
            // added rather than once per item.
            lVCommands.BeginUpdate();
            lVCommands.Items.Clear();
            // Command ids placed in the Mandatory group. Matching is case-insensitive, so a device
            // reporting "getstatus" still lands here.
            var mandatoryCommands = new[]
            {
                "Reset",
                "Initialize",
                "GetStatus",
                "GetDeviceIdentification",
                "Pause",
                "DoContinue",
                "Abort",
                "LockDevice",
                "UnlockDevice"
            };
            // Ids for the Properties group; an id in neither list falls to the Device group. The
            // group keys used below must match the Name values given to the groups in
            // InitializeComponent, otherwise the indexer finds no group.
            var propertyCommands = new[]
            {
                "GetConfiguration",
                "SetConfiguration",
                "GetParameters",
                "SetParameters"
            };
            foreach (var command in commands)
            {
                ListViewItem listViewItem;
                if (mandatoryCommands.Contains(command.Key.CommandId, StringComparer.OrdinalIgnoreCase))
                {
                    listViewItem = new ListViewItem(command.Key.CommandId, lVCommands.Groups["mandatory"]);
                }
                else if (propertyCommands.Contains(command.Key.CommandId, StringComparer.OrdinalIgnoreCase))
                {
                    listViewItem = new ListViewItem(command.Key.CommandId, lVCommands.Groups["properties"]);
                }
                else
                {
                    listViewItem = new ListViewItem(command.Key.CommandId, lVCommands.Groups["device"]);
                }

                // Each item carries its own CCommand wrapper. That wrapper later caches the
                // parameter values and editor controls for the command, so edits survive switching
                // the selection.
                listViewItem.Tag = new CCommand(command);
                // The tooltip is the first summary line of the command description. A missing
                // description raises NullReferenceException, which is swallowed so the item is
                // still added, just without a tooltip.
                try
                {
                    listViewItem.ToolTipText = command.Key.CommandDescription.Summary[0];
                }
                catch (NullReferenceException)
                {
                }

                lVCommands.Items.Add(listViewItem);
            }

            lVCommands.EndUpdate();

            // ReadPresets always returns at least the browse entry at index 0.
            var presets = ReadPresets();
            // The selection handler is detached while the data source is bound, because binding
            // selects an item and the handler would react to it; for index 0 that means opening
            // the browse file dialog during construction. Setting SelectedIndex to -1 afterwards
            // leaves the combo box with no selection.
            comboBoxPresets.SelectedIndexChanged -= ComboBoxPresets_SelectedIndexChanged;
            comboBoxPresets.BeginUpdate();
            comboBoxPresets.DataSource = presets;
            comboBoxPresets.DisplayMember = "Name";
            comboBoxPresets.SelectedIndex = -1;
            comboBoxPresets.EndUpdate();
            comboBoxPresets.SelectedIndexChanged += ComboBoxPresets_SelectedIndexChanged;

            // Checks only the menu item for the starting mode, and the menu handlers later keep
            // exactly one checked. A mode outside the three cases leaves all three unchecked.
            switch (_viewMode)
            {
                case CommandViewMode.basic:
                    basicToolStripMenuItem.Checked = true;
                    break;

                case CommandViewMode.advanced:
                    advancedToolStripMenuItem.Checked = true;
                    break;

                case CommandViewMode.expert:
                    expertToolStripMenuItem.Checked = true;
                    break;
            }

            // Re-fits the parameter editors' width whenever the panel is resized, for instance
            // when the anchored panel grows with the form.
            flowLayoutPanel1.SizeChanged += FlowLayoutPanel1_SizeChanged;
        }

        #endregion constructors

        #region public

        #endregion public

        #region protected

        /// <summary>
        /// Disposes the designer container, which holds the context menu, image list and binding
        /// source created with it in InitializeComponent, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion protected

        #region private

        /// <summary>
        /// Orders list view items by the text of one column using ordinal comparison. The
        /// parameterless constructor picks column 0, the item text itself, and Compare casts both
        /// arguments to ListViewItem.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private readonly int _col;

            public ListViewItemComparer() => _col = 0;

            public ListViewItemComparer(int column) => _col = column;

            public int Compare(object x, object y) => string.Compare(((ListViewItem)x).SubItems[_col].Text,
                                                                     ((ListViewItem)y).SubItems[_col].Text,
                                                                     StringComparison.Ordinal);
        }

        /// <summary>
        /// Serialization binder for preset files. It strips version numbers from assembly and type
        /// names so presets written by other builds still resolve, and qualifies bare
        /// CommandMetaData names with their namespace. It rejects any type outside the two program
        /// assemblies and a short list of framework containers.
        /// </summary>
        public class BatchBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                const string ssAssemblyName = "DeviceManager";
                const string cmdMdAssemblyName = "SeltaNia";

                if (assemblyName.StartsWith(ssAssemblyName, StringComparison.Ordinal))
                {
                    var idx = assemblyName.IndexOf("Version=", StringComparison.Ordinal);
                    if (idx > 0)
                    {
                        var idx2 = assemblyName.IndexOf(",", idx, StringComparison.Ordinal);
                        assemblyName = assemblyName.Remove(idx, idx2 - idx + 2);
                    }
                }
                else if (assemblyName.StartsWith(cmdMdAssemblyName, StringComparison.Ordinal))
                {
                    var idx = assemblyName.IndexOf("Version=", StringComparison.Ordinal);
                    if (idx > 0)
                    {
                        var idx2 = assemblyName.IndexOf(",", idx, StringComparison.Ordinal);
                        assemblyName = assemblyName.Remove(idx, idx2 - idx + 2);
                    }
                }

                var i = 0;
                while ((i = typeName.IndexOf("Version=", i, StringComparison.Ordinal)) > 0)
                {
                    var j = typeName.IndexOf(",", i, StringComparison.Ordinal);
                    typeName = typeName.Remove(i, j - i + 2);
                }

                // A CommandMetaData name without its namespace is rewritten to the namespaced
                // form. The second check keeps an already qualified name from being prefixed
                // twice.
                if (typeName.IndexOf("CommandMetaData", StringComparison.Ordinal) >= 0 &&
                    typeName.IndexOf("SeltaNia.CommandMetaData", StringComparison.Ordinal) < 0)
                {
                    typeName = typeName.Replace("CommandMetaData", "SeltaNia.CommandMetaData");
                }

                // a preset holds only the program's own types and the lists, pairs and types that hold them
                var type = Type.GetType($"{typeName}, {assemblyName}");
                // For generic types the open definition's name, such as
                // "System.Collections.Generic.List`1", is what gets checked. Any List,
                // KeyValuePair or two-item Tuple therefore passes the list check whatever its type
                // arguments are.
                var name = type != null && type.IsGenericType ? type.GetGenericTypeDefinition().FullName : type?.FullName;
                // Type.GetType returns null for a name it cannot resolve, and that also ends in
                // the SerializationException. ReadPresets and ReadPreset both catch it and skip
                // the file.
                if (type == null || !(type.Assembly == typeof(BatchPreset).Assembly || type.Assembly == typeof(CommandMetaData).Assembly ||
                                      PresetFrameworkTypes.Contains(name)))
                {
                    throw new SerializationException($"A preset does not hold the type '{typeName}'.");
                }

                return type;
            }

            /// <summary>
            /// Framework types allowed beyond the two program assemblies. Generic entries are
            /// matched by their definition name; UnitySerializationHolder is matched by full name,
            /// since the formatter uses it to carry values such as Type objects.
            /// </summary>
            private static readonly string[] PresetFrameworkTypes =
            {
                "System.Collections.Generic.List`1", "System.Collections.Generic.KeyValuePair`2", "System.Tuple`2",
                "System.UnitySerializationHolder"
            };
        }

        /// <summary>
        /// Undoes the FormClosing subscription made in BtRun_Click, so the parent form keeps no
        /// handler pointing at a disposed control.
        /// </summary>
        private void UcAdvancedControl_Disposed(object sender, EventArgs e)
        {
            if (_parentForm != null)
            {
                _parentForm.FormClosing -= ParentForm_FormClosing;
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Stretches every parameter editor to the panel's inner width. With the designer width 251
        /// and the default margin of 3 on each side, the width is 251 - 3 - 3 - 2 = 243, less the
        /// system scroll bar width (e.g. 17, giving 226) when the vertical bar shows. It is also
        /// called directly with null arguments after editors are added, so it must not read sender
        /// or e.
        /// </summary>
        private void FlowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Suspend/Resume batches the width changes into one layout pass. Child controls that
            // are not UcParamValue keep their width.
            flowLayoutPanel1.SuspendLayout();
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                if (ctrl is UcParamValue)
                {
                    ctrl.Width = flowLayoutPanel1.Width - flowLayoutPanel1.Margin.Left - flowLayoutPanel1.Margin.Right -
                                 2;
                    if (flowLayoutPanel1.VerticalScroll.Visible)
                    {
                        ctrl.Width = ctrl.Width - SystemInformation.VerticalScrollBarWidth;
                    }
                }
            }

            flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// Applies _viewMode to one command's editors by parameter name. requestId shows only in
        /// expert mode. lockId shows in advanced and expert, except for LockDevice and
        /// UnlockDevice, where it is never touched. Reset's parameters are disabled in basic mode;
        /// LockDevice's timeout, receiver URI and PMS id, and both configuration commands'
        /// configLevel and password, are hidden in basic mode. Single() needs exactly one editor
        /// per name, which holds while parameter names within a command are unique.
        /// </summary>
        private void ChangeParamsListViewMode(CCommand cCommand)
        {
            var command = cCommand.Command;
            foreach (var param in command.Value)
            {
                // Item1 of each parameter tuple is its name, and the editors are found by
                // comparing GetName with it.
                if (param.Item1 == "requestId")
                {
                    if (_viewMode == CommandViewMode.expert)
                    {
                        cCommand.UcParamValues.Where(x => x.GetName() == "requestId").Single().Visible = true;
                    }
                    else
                    {
                        cCommand.UcParamValues.Where(x => x.GetName() == "requestId").Single().Visible = false;
                    }
                }
                else if (command.Key.CommandId != "LockDevice" && command.Key.CommandId != "UnlockDevice" &&
                         param.Item1 == "lockId")
                {
                    if (_viewMode == CommandViewMode.advanced || _viewMode == CommandViewMode.expert)
                    {
                        cCommand.UcParamValues.Where(x => x.GetName() == "lockId").Single().Visible = true;
                    }
                    else
                    {
                        cCommand.UcParamValues.Where(x => x.GetName() == "lockId").Single().Visible = false;
                    }
                }
                else
                {
                    // Parameters without a case here keep whatever Visible and Enabled state they
                    // already have.
                    switch (command.Key.CommandId)
                    {
                        // Reset's connection parameters are disabled rather than hidden in basic
                        // mode, so their values stay on show but cannot be edited.
                        case "Reset" when param.Item1 == "deviceId":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "deviceId").Single().Enabled = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "deviceId").Single().Enabled = true;
                            }

                            break;

                        case "Reset" when param.Item1 == "eventReceiverURI":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "eventReceiverURI").Single().Enabled =
                                    false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "eventReceiverURI").Single().Enabled =
                                    true;
                            }

                            break;

                        case "Reset" when param.Item1 == "PMSId":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "PMSId").Single().Enabled = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "PMSId").Single().Enabled = true;
                            }

                            break;

                        case "Reset" when param.Item1 == "errorHandlingTimeout":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "errorHandlingTimeout").Single()
                                        .Enabled = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "errorHandlingTimeout").Single()
                                        .Enabled = true;
                            }

                            break;

                        case "Reset" when param.Item1 == "simulationMode":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "simulationMode").Single().Enabled =
                                    false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "simulationMode").Single().Enabled =
                                    true;
                            }

                            break;

                        // For LockDevice, basic mode hides lockTimeout, eventReceiverURI and
                        // PMSId; the other two modes show them.
                        case "LockDevice" when param.Item1 == "lockTimeout":

                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "lockTimeout").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "lockTimeout").Single().Visible = true;
                            }

                            break;

                        case "LockDevice" when param.Item1 == "eventReceiverURI":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "eventReceiverURI").Single().Visible =
                                    false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "eventReceiverURI").Single().Visible =
                                    true;
                            }

                            break;

                        case "LockDevice" when param.Item1 == "PMSId":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "PMSId").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "PMSId").Single().Visible = true;
                            }

                            break;

                        // configLevel and password of GetConfiguration and SetConfiguration are
                        // hidden in basic mode and shown in the other two.
                        case "GetConfiguration" when param.Item1 == "configLevel":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "configLevel").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "configLevel").Single().Visible = true;
                            }

                            break;

                        case "GetConfiguration" when param.Item1 == "password":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "password").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "password").Single().Visible = true;
                            }

                            break;

                        case "SetConfiguration" when param.Item1 == "configLevel":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "configLevel").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "configLevel").Single().Visible = true;
                            }

                            break;

                        case "SetConfiguration" when param.Item1 == "password":
                            if (_viewMode == CommandViewMode.basic)
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "password").Single().Visible = false;
                            }
                            else
                            {
                                cCommand.UcParamValues.Where(x => x.GetName() == "password").Single().Visible = true;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the buttons and the parameter panel in step with the selection. With nothing
        /// selected, Add and Execute are disabled and the panel is emptied. With one command, that
        /// command's editors are shown. With several, they can be added to the batch but not
        /// executed, and the panel is emptied. The menu handlers and the restore action call this
        /// with null arguments to refresh the panel for the current selection.
        /// </summary>
        private void ListViewCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lVCommands.SelectedItems.Count == 0)
            {
                btAdd.Enabled = false;
                btInvokeCommand.Enabled = false;
                flowLayoutPanel1.Controls.Clear();
                return;
            }

            if (lVCommands.SelectedItems.Count == 1)
            {
                btAdd.Enabled = true;
                btInvokeCommand.Enabled = true;
                // Editors are built once per CCommand and cached in UcParamValues. Later
                // selections reuse them so entered values persist, and only visibility and width
                // are re-applied.
                var cCommand = lVCommands.SelectedItems[0].Tag as CCommand;
                if (cCommand.UcParamValues.Count != 0)
                {
                    flowLayoutPanel1.Controls.AddRange(cCommand.UcParamValues.ToArray());
                    ChangeParamsListViewMode(cCommand);
                    FlowLayoutPanel1_SizeChanged(null, null);
                }
                else
                {
                    // First visit: one ParamValue and one editor are built per parameter, in the
                    // command's parameter order, filling ParamValues and UcParamValues in step.
                    // The batch runner reads ParamValues by position (0 as requestId, 1 as
                    // lockId), which matches when the command lists those two parameters first.
                    var command = cCommand.Command;
                    foreach (var param in command.Value)
                    {
                        ParamValue temp = null;
                        UcParamValue ucTemp = null;

                        // requestId defaults to "1" with the automatic option on. InvokeCCommand
                        // reads the typed number only when IsAuto is off.
                        if (param.Item1 == "requestId")
                        {
                            temp = new ParamValue(param, "1", false)
                            {
                                HasAuto = true,
                                IsAuto = true
                            };
                            ucTemp = new UcParamValue(temp);
                        }

                        // lockId of any command other than LockDevice and UnlockDevice starts
                        // without a value. The switch below has no case for it, so the default
                        // branch keeps this object.
                        if (command.Key.CommandId != "LockDevice" && command.Key.CommandId != "UnlockDevice" &&
                            param.Item1 == "lockId")
                        {
                            temp = new ParamValue(param, null, false);
                            ucTemp = new UcParamValue(temp);
                        }

                        // Cases match on command id and parameter name together, and the second
                        // ParamValue argument is the starting text. For Reset and LockDevice, the
                        // device's own id, event receiver URI and PMS id are filled in with the
                        // automatic option on.
                        switch (command.Key.CommandId)
                        {
                            case "Reset" when param.Item1 == "deviceId":
                                temp = new ParamValue(param, _device.DeviceId, true)
                                {
                                    HasAuto = true,
                                    IsAuto = true
                                };
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "Reset" when param.Item1 == "eventReceiverURI":
                                temp = new ParamValue(param, _device.EventReceiverUri, true)
                                {
                                    HasAuto = true,
                                    IsAuto = true
                                };
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "Reset" when param.Item1 == "PMSId":
                                temp = new ParamValue(param, _device.PMSId, true)
                                {
                                    HasAuto = true,
                                    IsAuto = true
                                };
                                ucTemp = new UcParamValue(temp);
                                break;

                            // errorHandlingTimeout starts without a value, like lockTimeout below.
                            // InvokeCCommand then sends null instead of parsing a duration.
                            case "Reset" when param.Item1 == "errorHandlingTimeout":
                                temp = new ParamValue(param, null, false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            // simulationMode starts as the text "False", which InvokeCCommand
                            // later converts through GetValue and casts to bool.
                            case "Reset" when param.Item1 == "simulationMode":
                                temp = new ParamValue(param, "False", false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "LockDevice" when param.Item1 == "lockId":
                                temp = new ParamValue(param, "", true);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "LockDevice" when param.Item1 == "lockTimeout":
                                temp = new ParamValue(param, null, false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "LockDevice" when param.Item1 == "eventReceiverURI":
                                temp = new ParamValue(param, _device.EventReceiverUri, true)
                                {
                                    HasAuto = true,
                                    IsAuto = true
                                };
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "LockDevice" when param.Item1 == "PMSId":
                                temp = new ParamValue(param, _device.PMSId, true)
                                {
                                    HasAuto = true,
                                    IsAuto = true
                                };
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "UnlockDevice" when param.Item1 == "lockId":
                                temp = new ParamValue(param, "", true);
                                ucTemp = new UcParamValue(temp);
                                break;

                            // Text-field parameters holding XML content get the device handed to
                            // their editor and an edit button shown.
                            case "SetParameters" when param.Item1 == "paramsXML":
                                // Text Field
                                temp = new ParamValue(param, "", true);
                                ucTemp = new UcParamValue(temp);

                                ucTemp.SetSiLADevice(_device); //durchschmuggeln des devices für den UC
                                ucTemp.EnableEditButton();   //den Button Einblenden
                                break;

                            // GetConfiguration's configLevel editor also receives the device;
                            // SetConfiguration's configLevel editor does not.
                            case "GetConfiguration" when param.Item1 == "configLevel":
                                temp = new ParamValue(param, null, false); //vom Enum kommt nur der Name
                                ucTemp = new UcParamValue(temp);
                                ucTemp.SetSiLADevice(_device); //durchschmuggeln des devices für den UC
                                break;

                            case "GetConfiguration" when param.Item1 == "password":
                                temp = new ParamValue(param, "", false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "SetConfiguration" when param.Item1 == "configLevel":
                                temp = new ParamValue(param, null, false); //vom Enum kommt nur der Name
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "SetConfiguration" when param.Item1 == "password":
                                temp = new ParamValue(param, "", false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "SetConfiguration" when param.Item1 == "configXML":
                                // Text Field
                                temp = new ParamValue(param, "", true);
                                ucTemp = new UcParamValue(temp);
                                ucTemp.SetSiLADevice(_device); //durchschmuggeln des devices für den UC
                                ucTemp.EnableEditButton();   //den Button Einblenden
                                break;

                            case "ExecuteMethod" when param.Item1 == "methodName":
                                // Text Field
                                temp = new ParamValue(param, "", true);
                                ucTemp = new UcParamValue(temp);
                                break;

                            case "ExecuteMethod" when param.Item1 == "priority":
                                temp = new ParamValue(param, "1", false);
                                ucTemp = new UcParamValue(temp);
                                break;

                            // For a parameter with no matching case, a plain editor with an empty
                            // start value is made only if neither check above built one. Otherwise
                            // the requestId or lockId object from above is kept.
                            default:
                                // Unbekannt!
                                if (temp == null)
                                {
                                    temp = new ParamValue(param, "", false);
                                    ucTemp = new UcParamValue(temp);
                                }

                                break;
                        }

                        // ucTemp is non-null here because every path that sets temp also sets
                        // ucTemp.
                        cCommand.ParamValues.Add(temp);

                        // AutoCommit is switched on for every editor built on this path.
                        ucTemp.AutoCommit = true;
                        cCommand.UcParamValues.Add(ucTemp);
                    }

                    flowLayoutPanel1.Controls.AddRange(cCommand.UcParamValues.ToArray());
                    ChangeParamsListViewMode(cCommand);
                    FlowLayoutPanel1_SizeChanged(null, null);
                }

                return;
            }

            // Reached with two or more commands selected.
            btAdd.Enabled = true;
            btInvokeCommand.Enabled = false;
            flowLayoutPanel1.Controls.Clear();
        }

        /// <summary>
        /// Executes the first selected command. The button is enabled only when exactly one command
        /// is selected, and nothing happens with no selection.
        /// </summary>
        private void BtInvokeCommand_Click(object sender, EventArgs e)
        {
            if (lVCommands.SelectedItems.Count == 0)
            {
                return;
            }

            var cCommand = lVCommands.SelectedItems[0].Tag as CCommand;
            InvokeCCommand(cCommand);
        }

        /// <summary>
        /// Sends one command with the values in its ParamValues. Mandatory asynchronous commands go
        /// through the device's typed BeginInvoke methods. Mandatory synchronous ones run at once
        /// and show their result in a new window. Every other command goes through the generic
        /// ExecuteBeginInvoke. Asynchronous replies arrive in CommandAsyncCallback, and a parameter
        /// that fails to parse shows a message so nothing is sent.
        /// </summary>
        private void InvokeCCommand(CCommand cCommand)
        {
            var command = cCommand.Command;
            int? requestId = null;
            string lockId = null;
            // requestId stays null unless its automatic option is off, in which case the converted
            // value is cast to int. lockId is taken as the raw text.
            foreach (var param in cCommand.ParamValues)
            {
                var paramName = param.GetName();
                if (paramName == "requestId")
                {
                    if (!param.IsAuto)
                    {
                        requestId = (int)param.GetValue();
                    }
                }
                else if (paramName == "lockId")
                {
                    lockId = param.Value;
                }
            }

            try
            {
                if (command.Key.IsMandatory)
                {
                    if (command.Key.IsAsynchronous)
                    {
                        // The switch uses the upper-cased id, so the device's casing of command
                        // ids does not matter. An asynchronous mandatory id outside these cases
                        // sends nothing.
                        switch (command.Key.CommandId.ToUpperInvariant())
                        {
                            case "RESET":
                                var isAuto = (requestId: 0, true);
                                string deviceId = null;
                                string eventReceiverUri = null;
                                string pmsId = null;
                                TimeSpan? errorHandlingTimeout = null;
#pragma warning disable S3220 // "null" should not be passed as a parameter when "params object[]" is expected.
                                // For Reset, each named value is collected from its editor.
                                // Parameters the command does not have keep their null or false
                                // defaults.
                                bool simulationMode = false;
                                foreach (ParamValue par in cCommand.ParamValues)
                                {
                                    switch (par.GetName())
                                    {
                                        case "requestId":
                                            isAuto.requestId = (int)par.GetValue();
                                            isAuto.Item2 = par.IsAuto;
                                            break;

                                        case "deviceId":
                                            deviceId = par.Value;
                                            break;

                                        case "eventReceiverURI":
                                            eventReceiverUri = par.Value;
                                            break;

                                        case "PMSId":
                                            pmsId = par.Value;
                                            break;

                                        case "simulationMode":
                                            try
                                            {
                                                simulationMode = (bool)par.GetValue();
                                            }
                                            catch (Exception)
                                            {
                                                // A simulationMode value that cannot be turned into
                                                // a bool stops here, before anything is sent.
                                                FormMessageBox.Show(this, "Wrong Format.", "Parameter simulationMode",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error);
                                                return;
                                            }

                                            break;

                                        case "errorHandlingTimeout":
                                            // When GetValue yields null the timeout stays null.
                                            // Otherwise the text must be an XML Schema duration:
                                            // "PT30S" parses to 30 seconds and "PT1M" to one
                                            // minute, and anything else shows an error and returns
                                            // before sending.
                                            if (par.GetValue() is null)
                                            {
                                                break;
                                            }

                                            try
                                            {
                                                errorHandlingTimeout = XmlConvert.ToTimeSpan(par.Value);
                                            }
                                            catch (Exception)
                                            {
                                                FormMessageBox.Show(this,
                                                                    $"Parameter '{par.GetName()}' has wrong format.",
                                                                    "Parameter Error",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error);
                                                return;
                                            }

                                            break;
                                    }
                                }

                                // The request id and lock id come from the scan at the top of the
                                // method, and the reply is delivered to CommandAsyncCallback.
                                _device.ResetBeginInvoke(requestId, lockId, deviceId, eventReceiverUri, pmsId,
                                                         errorHandlingTimeout, simulationMode,
                                                         CommandAsyncCallback);
#pragma warning restore S3220 // "null" should not be passed as a parameter when "params object[]" is expected.
                                break;

                            // Initialize, Abort, Pause and DoContinue carry only the request id
                            // and lock id.
                            case "INITIALIZE":
                                _device.InitializeBeginInvoke(requestId, lockId, CommandAsyncCallback);
                                break;

                            case "ABORT":
                                _device.AbortBeginInvoke(requestId, lockId, CommandAsyncCallback);
                                break;

                            case "PAUSE":
                                _device.PauseBeginInvoke(requestId, lockId, CommandAsyncCallback);
                                break;

                            case "DOCONTINUE":
#pragma warning disable S3220 // "null" should not be passed as a parameter when "params object[]" is expected.
                                _device.DoContinueBeginInvoke(requestId, lockId, CommandAsyncCallback);
#pragma warning restore S3220 // "null" should not be passed as a parameter when "params object[]" is expected.
                                break;

                            // LockDevice collects its timeout, event receiver URI and PMS id the
                            // same way. lockTimeout follows the same duration rules as Reset's
                            // errorHandlingTimeout.
                            case "LOCKDEVICE":
                                TimeSpan? lockTimeout = null;
                                string eventReceiverURI = null;
                                string lockPmsId = null;
                                foreach (ParamValue par in cCommand.ParamValues)
                                {
                                    switch (par.GetName())
                                    {
                                        case "eventReceiverURI":
                                            eventReceiverURI = par.Value;
                                            break;

                                        case "PMSId":
                                            lockPmsId = par.Value;
                                            break;

                                        case "lockTimeout":
                                            if (par.GetValue() is null)
                                            {
                                                break;
                                            }

                                            try
                                            {
                                                lockTimeout = XmlConvert.ToTimeSpan(par.Value);
                                            }
                                            catch (Exception)
                                            {
                                                MessageBox.Show(
                                                               $"Parameter '{par.GetName()}' has wrong format.",
                                                               "Parameter Error",
                                                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return;
                                            }

                                            break;
                                    }
                                }

                                _device.LockDeviceBeginInvoke(requestId, lockId, lockTimeout, eventReceiverURI, lockPmsId,
                                                              CommandAsyncCallback);
                                break;

                            case "UNLOCKDEVICE":
                                _device.UnlockDeviceBeginInvoke(requestId, lockId, CommandAsyncCallback);
                                break;
                        }
                    }
                    else
                    {
                        // Only GetStatus is tested by name, so any other synchronous mandatory
                        // command takes the identification branch.
                        if (string.Equals(command.Key.CommandId, "GetStatus", StringComparison.OrdinalIgnoreCase))
                        {
                            // The status is fetched synchronously on the UI thread and shown in a
                            // modeless tool window.
                            _device.GetStatus(out var status);
                            var ucsv = new UcStatusView(status)
                            {
                                Dock = DockStyle.Fill
                            };

                            // Minimum and maximum heights equal the start height, so the window
                            // can be resized only in width.
                            var f = new Form
                            {
                                Controls = { ucsv },
                                Text = @"GetStatus Result",
                                ShowInTaskbar = true,
                                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                                Size = new Size(720, 350),
                                MinimumSize = new Size(350, 350),
                                MaximumSize = new Size(4000, 350)
                            };
                            f.Select();
                            f.StartPosition = FormStartPosition.CenterParent;
                            f.Show();
                        }
                        else
                        {
                            ((SiLACommand)_device).GetDeviceIdentification(lockId, out var devIds);
                            // Identification is requested with the lock id and shown the same way,
                            // with its own fixed height of 310.
                            var ucdiv = new UcDeviceIdentificationView(devIds)
                            {
                                Dock = DockStyle.Fill
                            };

                            var f = new Form
                            {
                                Controls = { ucdiv },
                                Text = @"GetDeviceIdentification Result",
                                ShowInTaskbar = true,
                                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                                Size = new Size(600, 310),
                                MinimumSize = new Size(400, 310),
                                MaximumSize = new Size(4000, 310)
                            };
                            f.Select();
                            f.StartPosition = FormStartPosition.CenterParent;
                            f.Show();
                        }
                    }
                }
                else
                {
                    // For a non-mandatory command, every parameter except requestId and lockId is
                    // converted with GetValue, in order, into the argument array. When none are
                    // left, null is passed instead of an empty array. A conversion failure names
                    // the bad parameter and sends nothing.
                    object[] parOut = null;
                    var aux = new List<object>();
                    foreach (ParamValue par in cCommand.ParamValues)
                    {
                        var pName = par.GetName();

                        if (pName == "requestId" || pName == "lockId")
                        {
                            continue;
                        }

                        try
                        {
                            var obj = par.GetValue();
                            aux.Add(obj);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show($"Parameter '{pName}' has wrong format.", "Parameter Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    if (aux.Count > 0)
                    {
                        parOut = aux.ToArray();
                    }

                    ((ISiLACommand)_device).ExecuteBeginInvoke(command.Key.CommandId, requestId, lockId, parOut, CommandAsyncCallback, _device.ResponseTimeout);
                }
            }
            catch (TargetInvocationException ti)
            {
                // Errors raised through reflection arrive wrapped in TargetInvocationException.
                // The request and response exception types show their own message; anything else
                // shows the innermost message of the chain. Exception types not caught here
                // propagate to the caller.
                if (ti.InnerException is SiLAResponseException)
                {
                    MessageBox.Show((ti.InnerException as SiLAResponseException).Message);
                }
                else if (ti.InnerException is SiLARequestException)
                {
                    MessageBox.Show((ti.InnerException as SiLARequestException).Message);
                }
                else
                {
                    Exception inner = ti;
                    while (inner.InnerException != null)
                    {
                        inner = inner.InnerException;
                    }

                    MessageBox.Show(inner.Message);
                }
            }
            catch (SiLARequestException sre)
            {
                // Exceptions thrown directly by the send calls are shown as plain messages.
                MessageBox.Show(sre.Message);
            }
            catch (CommandException ce)
            {
                MessageBox.Show(ce.Message);
            }
            catch (SiLAResponseException sre)
            {
                MessageBox.Show(sre.Message);
            }
        }

        /// <summary>
        /// Double-clicking an item executes the selected command. Clicks on empty space are ignored
        /// because HitTest returns no item there.
        /// </summary>
        private void ListViewCommands_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var item = ((ListView)sender).HitTest(e.Location).Item;
            if (item != null)
            {
                BtInvokeCommand_Click(null, null);
            }
        }

        /// <summary>
        /// Remove, Up and Down work on any non-empty selection. Configure needs exactly one entry
        /// because it edits a single command.
        /// </summary>
        private void ListViewBatch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lVBatch.SelectedItems.Count == 0)
            {
                btRemove.Enabled = false;
                btUp.Enabled = false;
                btDown.Enabled = false;
                btConfigureSelected.Enabled = false;
                return;
            }

            if (lVBatch.SelectedItems.Count == 1)
            {
                btConfigureSelected.Enabled = true;
            }
            else
            {
                btConfigureSelected.Enabled = false;
            }

            btRemove.Enabled = true;
            btUp.Enabled = true;
            btDown.Enabled = true;
        }

        /// <summary>
        /// Appends each selected command to the end of the batch list as a clone of its CCommand,
        /// not the object the manual panel edits. Any added entry makes Run available.
        /// </summary>
        private void BtAdd_Click(object sender, EventArgs e)
        {
            lVBatch.BeginUpdate();
            foreach (ListViewItem lVItem in lVCommands.SelectedItems)
            {
                var cCommand = (CCommand)lVItem.Tag;
                var criteria = new ListViewItem(lVItem.Text)
                {
                    Tag = cCommand.Clone()
                };

                lVBatch.Items.Add(criteria);
            }

            lVBatch.EndUpdate();
            btRun.Enabled = true;
        }

        /// <summary>
        /// Removes the selected batch entries. When the list becomes empty, Run is disabled so an
        /// empty batch cannot start.
        /// </summary>
        private void BtRemove_Click(object sender, EventArgs e)
        {
            lVBatch.BeginUpdate();
            foreach (ListViewItem item in lVBatch.SelectedItems)
            {
                lVBatch.Items.Remove(item);
            }

            lVBatch.EndUpdate();

            if (lVBatch.Items.Count == 0)
            {
                btRun.Enabled = false;
            }
        }

        /// <summary>
        /// Moves each selected entry one place up, taking indices from lowest to highest. When the
        /// lowest selected entry is already at index 0 the loop stops at once, so nothing moves.
        /// </summary>
        private void BtUp_Click(object sender, EventArgs e)
        {
            lVBatch.BeginUpdate();
            foreach (int item in lVBatch.SelectedIndices)
            {
                if (item == 0)
                {
                    break;
                }

                var itemToMove = lVBatch.Items[item];
                lVBatch.Items.Remove(itemToMove);
                lVBatch.Items.Insert(item - 1, itemToMove);
            }

            lVBatch.EndUpdate();
        }

        /// <summary>
        /// Moves the selected block one place down. The indices are copied first because removing
        /// selected items changes the selection collection, and nothing moves if the last selected
        /// entry is already at the end. Example: A B C D with B and C selected (1 and 2) become A D
        /// after removal; then B is inserted at 2 and C at 3, giving A D B C.
        /// </summary>
        private void BtDown_Click(object sender, EventArgs e)
        {
            var lstInd = new List<int>();
            foreach (int item in lVBatch.SelectedIndices)
            {
                lstInd.Add(item);
            }

            // Reads the live SelectedIndices, which needs at least one selected entry; the button
            // is disabled without one.
            if (lVBatch.SelectedIndices[lVBatch.SelectedIndices.Count - 1] + 1 >= lVBatch.Items.Count)
            {
                return;
            }

            var lstItems = new List<ListViewItem>();
            for (var i = 0; i < lstInd.Count; i++)
            {
                var itemToMove = lVBatch.Items[lstInd[i]];
                lstItems.Add(itemToMove);
            }

            lVBatch.BeginUpdate();
            foreach (var item in lstItems)
            {
                lVBatch.Items.Remove(item);
            }

            for (var i = 0; i < lstInd.Count; i++)
            {
                lVBatch.Items.Insert(lstInd[i] + 1, lstItems[i]);
            }

            lVBatch.EndUpdate();
        }

        /// <summary>
        /// Starts the batch on a worker thread named RunBatchThread. The UI is locked first,
        /// leaving only Abort usable, and the list is snapshotted so the thread works on a fixed
        /// sequence. The thread repeats the whole list nupLoopCount.Value + 1 times, or until
        /// aborted when Infinite is checked, and unlocks the UI in its finally block.
        /// </summary>
        private void BtRun_Click(object sender, EventArgs e)
        {
            // A click produced by the Space key is ignored once: BtRun_KeyDown sets the flag and
            // this handler clears it.
            if (_spaceHandled)
            {
                _spaceHandled = false;
                return;
            }

            // The handler is removed before being added, so repeated runs keep at most one
            // FormClosing subscription. The form is looked up only once and then cached.
            if (_parentForm != null)
            {
                _parentForm.FormClosing -= ParentForm_FormClosing;
            }

            if (_parentForm == null)
            {
                _parentForm = FindForm();
            }

            if (_parentForm != null)
            {
                _parentForm.FormClosing += ParentForm_FormClosing;
            }

            // btAbort.Enabled doubles as the running flag that IsBatchRunning reads.
            btRun.Enabled = false;
            btAbort.Enabled = true;
            btAbort.Focus();
            lVBatch.Enabled = false;
            panelBatchControl.Enabled = false;
            panelBatchPresets.Enabled = false;
            panelLoops.Enabled = false;
            // labelRuns starts empty and is filled by the thread before each pass.
            labelRuns.Text = "";
            labelRuns.Visible = true;
            // Snapshot of the entries, taken on the UI thread, that the worker iterates instead of
            // the list view's own collection.
            var items = lVBatch.Items;
            var itemsCopy = new List<ListViewItem>();
            foreach (ListViewItem item in items)
            {
                itemsCopy.Add(item);
            }

            var thread = new System.Threading.Thread(() =>
            {
                // loopCounter is the number shown for the pass about to run. It is incremented
                // inside the Invoke before each pass, so after the loop it is one past the last
                // pass shown; that is why the end labels use --loopCounter.
                var loopCounter = 1;
                // loops counts the remaining extra passes. With a value of 2, it goes 2 to 1 after
                // pass 1 and 1 to 0 after pass 2, and after pass 3 the test sees 0 and breaks, so
                // the label reads "n / 3". A value of 0 gives exactly one pass.
                var loops = nupLoopCount.Value;
                try
                {
                    do
                    {
                        try
                        {
                            // Invoke is synchronous, so the label and counter are updated on the
                            // UI thread before the pass starts. InvalidAsynchronousStateException,
                            // raised when the UI thread is gone, is ignored and the pass runs
                            // anyway.
                            Invoke(new MethodInvoker(() =>
                            {
                                if (checkBoxInfinite.Checked)
                                {
                                    labelRuns.Text = $"{loopCounter++} / ∞";
                                }
                                else
                                {
                                    labelRuns.Text = $"{loopCounter++} / {nupLoopCount.Value + 1}";
                                }
                            }));
                        }
                        catch (System.ComponentModel.InvalidAsynchronousStateException)
                        {
                            // ignored
                        }

                        foreach (ListViewItem item in itemsCopy)
                        {
                            // The abort flag is checked before every command, so an abort takes
                            // effect once the command running at that moment returns.
                            // BtAbort_Click also asks the device to abort that command.
                            if (_aborted)
                            {
                                break;
                            }

                            var cCommand = (CCommand)item.Tag;
                            var command = cCommand.Command;
                            if (command.Key.IsMandatory)
                            {
                                if (command.Key.IsAsynchronous)
                                {
                                    // sent with the values configured in the batch list: requestId (unless automatic), lockId, then its own
                                    int? configuredRequestId = cCommand.ParamValues[0].IsAuto ? null : (int?)cCommand.ParamValues[0].GetValue();
                                    object[] configured = cCommand.ParamValues.Skip(2).Select(x => x.GetValue()).ToArray();
                                    // The begin call gets no callback, and AsyncCommandEndInvoke
                                    // waits on this thread for the result, so batch commands run
                                    // strictly one after another. Any exception thrown ends the
                                    // whole run through the outer catch.
                                    _device.AsyncCommandEndInvoke(_device.ExecuteBeginInvoke(command.Key.CommandId, configuredRequestId,
                                                                                             cCommand.ParamValues[1].Value, configured, null, -1), out _);
                                }
                                else
                                {
                                    // Synchronous mandatory commands run only for their effect;
                                    // their results are discarded.
                                    if (command.Key.CommandId.ToUpperInvariant() == "GETSTATUS")
                                    {
                                        _device.GetStatus(out var _);
                                    }
                                    else
                                    {
                                        _device.GetDeviceIdentification(cCommand.ParamValues[1].Value, out var _);
                                    }
                                }
                            }
                            else
                            {
                                // Non-mandatory commands send their parameter texts unconverted.
                                // The first two values (requestId and lockId by position) are
                                // dropped, the rest form the string argument array, and Execute
                                // runs the command synchronously. The length ret.Length - 2 needs
                                // at least two parameters.
                                var ret =
                                    cCommand.ParamValues.Select(x => x.Value).ToArray();

                                var pars = new string[ret.Length - 2];
                                Array.Copy(ret, 2, pars, 0, ret.Length - 2);

                                int? requestId = null;
                                if (!cCommand.ParamValues[0].IsAuto)
                                {
                                    requestId = (int)cCommand.ParamValues[0].GetValue();
                                }

                                _device.Execute(command.Key.CommandId, requestId,
                                                cCommand.ParamValues[1].Value, pars, -1);
                            }
                        }

                        // The count is decremented only when Infinite is off. In infinite mode the
                        // loop ends only by abort or by disposal of the control.
                        if (!checkBoxInfinite.Checked)
                        {
                            if (loops-- == 0)
                            {
                                break;
                            }
                        }
                    }
                    while (!_aborted && !IsDisposed);

                    // If the control was disposed during the run, the thread ends quietly without
                    // touching any control.
                    if (IsDisposed)
                    {
                        return;
                    }

                    // A normal finish shows the number of passes run, e.g. "(Finished) 3 / 3"
                    // after three passes.
                    if (!_aborted)
                    {
                        try
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                labelRuns.Text = $"(Finished) {--loopCounter} / {nupLoopCount.Value + 1}";
                            }));
                        }
                        catch (System.ComponentModel.InvalidAsynchronousStateException)
                        {
                            // ignored
                        }

                        // The message box is shown from the worker thread without an owner window,
                        // so the UI thread keeps running while it is open.
                        MessageBox.Show("Finished without error.", $"{_device.DeviceName} Batch Processing",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // After an abort, the label shows the pass in which the abort happened,
                        // e.g. "(Aborted) 2 / 3".
                        try
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                if (checkBoxInfinite.Checked)
                                {
                                    labelRuns.Text = $"(Aborted) {--loopCounter} / ∞";
                                }
                                else
                                {
                                    labelRuns.Text = $"(Aborted) {--loopCounter} / {nupLoopCount.Value + 1}";
                                }
                            }));
                        }
                        catch (System.ComponentModel.InvalidAsynchronousStateException)
                        {
                            // ignored
                        }

                        MessageBox.Show("Aborted by user request.", $"{_device.DeviceName} Batch Processing",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the whole run; after disposal nothing is shown.
                    if (IsDisposed)
                    {
                        return;
                    }

                    try
                    {
                        Invoke(new MethodInvoker(() =>
                        {
                            labelRuns.Text = $"(Error) {--loopCounter} / {nupLoopCount.Value + 1}";
                        }));
                    }
                    catch (System.ComponentModel.InvalidAsynchronousStateException)
                    {
                        // ignored
                    }

                    // Only the innermost exception's message is shown.
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }

                    MessageBox.Show($"Stopped by error:\n\n{ex.Message}", $"{_device.DeviceName} Batch Processing",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs after success, abort and error alike, so the UI always leaves running
                    // mode unless the control was disposed.
                    if (!IsDisposed)
                    {
                        try
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                btRun.Enabled = true;
                                btAbort.Enabled = false;
                                lVBatch.Enabled = true;
                                panelBatchControl.Enabled = true;
                                panelBatchPresets.Enabled = true;
                                panelLoops.Enabled = true;
                            }));
                        }
                        catch (System.ComponentModel.InvalidAsynchronousStateException)
                        {
                            // ignored
                        }
                    }

                    // Cleared here so the next run starts without the abort flag set.
                    _aborted = false;
                }
            }) { Name = "RunBatchThread" };

            // The handler returns as soon as the thread starts, leaving the UI responsive.
            thread.Start();
        }

        /// <summary>
        /// Stops a running batch. The flag makes the worker skip the remaining commands and passes,
        /// and the device Abort call tries to end the command that is running. Failures of that
        /// call are ignored, so the flag still takes effect. The Space guard works as in
        /// BtRun_Click.
        /// </summary>
        private void BtAbort_Click(object sender, EventArgs e)
        {
            if (_spaceHandled)
            {
                _spaceHandled = false;
                return;
            }

            _aborted = true;
            try
            {
                _device.Abort();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Opens the modal configuration dialog on the CCommand of the single selected batch entry,
        /// either a clone made by BtAdd or an object from a preset. The dialog is disposed when it
        /// closes.
        /// </summary>
        private void BtConfigureSelected_Click(object sender, EventArgs e)
        {
            var cCommand = lVBatch.SelectedItems[0].Tag as CCommand;
            if (cCommand == null)
            {
                return;
            }

            using (var fCBC = new FormBatchCommandConfiguration(cCommand))
            {
                fCBC.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces the batch list with the selected preset's commands, using the preset's CCommand
        /// objects directly as item tags, and restores its loop settings. Selection-dependent
        /// buttons are turned off because the rebuilt list has no selection, and Run is turned on.
        /// </summary>
        private void BtLoad_Click(object sender, EventArgs e)
        {
            var preset = comboBoxPresets.SelectedItem as BatchPreset;

            if (preset == null)
            {
                return;
            }

            lVBatch.BeginUpdate();
            lVBatch.Items.Clear();
            foreach (var cCommand in preset.Commands)
            {
                var item = new ListViewItem(cCommand.Command.Key.CommandId)
                {
                    Tag = cCommand
                };
                lVBatch.Items.Add(item);
            }

            lVBatch.EndUpdate();
            groupBoxBatch.SuspendLayout();
            // Setting Value throws ArgumentOutOfRangeException if preset.Loops lies outside the
            // control's range of 0 to 9999999.
            nupLoopCount.Value = preset.Loops;
            checkBoxInfinite.Checked = preset.LoopInfinite;
            btConfigureSelected.Enabled = false;
            btRemove.Enabled = false;
            btUp.Enabled = false;
            btDown.Enabled = false;
            btRun.Enabled = true;
            groupBoxBatch.ResumeLayout();
        }

        /// <summary>
        /// Deletes the selected preset's file from the presets folder and reloads the combo box
        /// from disk, with the selection handler detached and nothing selected. When the file does
        /// not exist, nothing changes.
        /// </summary>
        private void BtDelete_Click(object sender, EventArgs e)
        {
            var preset = comboBoxPresets.SelectedItem as BatchPreset;
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                      "SELNOVIK GmbH\\Device Manager\\Presets");

            if (File.Exists(Path.Combine(folder, $"{preset?.Name}.preset")))
            {
                File.Delete(Path.Combine(folder, $"{preset.Name}.preset"));
                var presets = ReadPresets();
                comboBoxPresets.SelectedIndexChanged -= ComboBoxPresets_SelectedIndexChanged;
                comboBoxPresets.BeginUpdate();
                comboBoxPresets.DataSource = presets;
                comboBoxPresets.SelectedIndex = -1;
                comboBoxPresets.EndUpdate();
                comboBoxPresets.SelectedIndexChanged += ComboBoxPresets_SelectedIndexChanged;
                btLoad.Enabled = false;
                btDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the current batch list as a preset named after the combo box text. The preset
        /// records the device's runtime class name, which ReadPresets later uses to list it only
        /// for devices of that class. FileMode.Create overwrites an existing preset of the same
        /// name without asking.
        /// </summary>
        private void BtSave_Click(object sender, EventArgs e)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                      "SELNOVIK GmbH\\Device Manager\\Presets");

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // An empty batch is refused, so every saved preset has at least one command. The
            // folder is created before this check.
            if (lVBatch.Items.Count == 0)
            {
                MessageBox.Show("Add at least one command to batch list.", "Save Batch", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

                return;
            }

            var listBatch = new List<CCommand>();
            foreach (ListViewItem item in lVBatch.Items)
            {
                listBatch.Add((CCommand)item.Tag);
            }

            var preset = new BatchPreset
            {
                Name = comboBoxPresets.Text,
                Commands = listBatch,
                Loops = nupLoopCount.Value,
                LoopInfinite = checkBoxInfinite.Checked,
                DeviceType = _device.GetType().Name
            };

            // The CCommand objects themselves are serialized, so everything they reference must be
            // serializable and must be accepted by BatchBinder when read back.
            var formatter = new BinaryFormatter();
            using (var outStream = new FileStream(Path.Combine(folder, $"{preset.Name}.preset"), FileMode.Create,
                                                  FileAccess.Write, FileShare.None))
            {
                formatter.Serialize(outStream, preset);
            }

            // After saving, the list is reloaded and the new preset is reselected by name, with
            // the selection handler detached so the reselection does not run it.
            var presets = ReadPresets();
            comboBoxPresets.SelectedIndexChanged -= ComboBoxPresets_SelectedIndexChanged;
            comboBoxPresets.BeginUpdate();
            comboBoxPresets.DataSource = presets;
            comboBoxPresets.SelectedItem = ((List<BatchPreset>)comboBoxPresets.DataSource)
                .Find(a => a.Name == preset.Name);
            comboBoxPresets.EndUpdate();
            comboBoxPresets.SelectedIndexChanged += ComboBoxPresets_SelectedIndexChanged;
        }

        /// <summary>
        /// Typing any non-blank name enables only Save. Load and Delete stay off until an existing
        /// preset is picked from the list, because the typed text may not name a stored preset.
        /// </summary>
        private void ComboBoxPresets_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(comboBoxPresets.Text))
            {
                btSave.Enabled = false;
                btLoad.Enabled = false;
                btDelete.Enabled = false;
            }
            else
            {
                btSave.Enabled = true;
                btLoad.Enabled = false;
                btDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Picking the browse entry opens a file dialog, and picking a stored preset enables Load
        /// and Delete. Index -1, which this control sets itself in several places, is ignored.
        /// </summary>
        private void ComboBoxPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxPresets.SelectedIndex < 0)
            {
                return;
            }

            // Recognises the browse entry that ReadPresets puts at index 0 by the text of the
            // selected item.
            if (comboBoxPresets.SelectedItem.ToString() == "<< Browse... >>")
            {
                using (var ofd = new OpenFileDialog())
                {
                    var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                              "SELNOVIK GmbH\\Device Manager\\Presets");

                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    ofd.InitialDirectory = folder;
                    ofd.Filter = "Batch Preset Files (*.preset)|*.preset";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        // ReadPreset applies no device-type filter, so this path can load a preset
                        // saved for another device class. A null result means the file was missing
                        // or failed to deserialize.
                        var preset = ReadPreset(ofd.FileName);
                        if (preset == null)
                        {
                            FormMessageBox.Show(this, $"Could not open Batch '{ofd.FileName}' file.",
                                                "Batch Browse", MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);

                            return;
                        }

                        // The browse entry is deselected with the handler detached so the handler
                        // does not run again. The file's content is then loaded the same way as in
                        // BtLoad_Click.
                        comboBoxPresets.SelectedIndexChanged -= ComboBoxPresets_SelectedIndexChanged;
                        comboBoxPresets.SelectedIndex = -1;
                        comboBoxPresets.SelectedIndexChanged += ComboBoxPresets_SelectedIndexChanged;

                        lVBatch.BeginUpdate();
                        lVBatch.Items.Clear();
                        foreach (var cCommand in preset.Commands)
                        {
                            var item = new ListViewItem(cCommand.Command.Key.CommandId)
                            {
                                Tag = cCommand
                            };
                            lVBatch.Items.Add(item);
                        }

                        lVBatch.EndUpdate();
                        groupBoxBatch.SuspendLayout();
                        nupLoopCount.Value = preset.Loops;
                        checkBoxInfinite.Checked = preset.LoopInfinite;
                        btConfigureSelected.Enabled = false;
                        btRemove.Enabled = false;
                        btUp.Enabled = false;
                        btDown.Enabled = false;
                        btRun.Enabled = true;
                        groupBoxBatch.ResumeLayout();
                    }
                    else
                    {
                        // On cancel the selection is cleared; the handler re-enters and returns at
                        // the index check. Save is then disabled.
                        comboBoxPresets.SelectedIndex = -1;
                        btSave.Enabled = false;
                    }
                }
            }
            else
            {
                btLoad.Enabled = true;
                btDelete.Enabled = true;
            }
        }

        /// <summary>
        /// The loop count is not used while Infinite is checked, so its counter is disabled.
        /// </summary>
        private void CheckBoxLoop_CheckedChanged(object sender, EventArgs e)
            => nupLoopCount.Enabled = !checkBoxInfinite.Checked;

        /// <summary>
        /// Delete removes the selected batch entries like the remove button does, and Handled stops
        /// further processing of the key.
        /// </summary>
        private void ListViewBatch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                foreach (ListViewItem item in lVBatch.SelectedItems)
                {
                    lVBatch.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Loads every *.preset file at the top level of the presets folder through BatchBinder. It
        /// keeps a preset when its DeviceType is "Unknown" or equals this device's class name, so
        /// "Unknown" presets appear for every device. Files that fail with the three caught
        /// exception types are skipped silently; any other exception propagates. The browse entry
        /// is always inserted at index 0, so the result is never empty.
        /// </summary>
        private List<BatchPreset> ReadPresets()
        {
            var ret = new List<BatchPreset>();
            var bf = new BinaryFormatter {Binder = new BatchBinder()};
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                      "SELNOVIK GmbH\\Device Manager\\Presets");

            // The folder is created if missing, so the first call finds an empty folder instead of
            // failing.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            foreach (var file in Directory.GetFiles(folder, "*.preset", SearchOption.TopDirectoryOnly))
            {
                using (var filestream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    try
                    {
                        var batch = (BatchPreset)bf.Deserialize(filestream);
                        if (batch.DeviceType == "Unknown")
                        {
                            ret.Add(batch);
                        }
                        else if (batch.DeviceType == _device.GetType().Name)
                        {
                            ret.Add(batch);
                        }
                    }
                    catch (FileLoadException)
                    {
                        // Invalid Binary Format
                    }
                    catch (ArgumentException)
                    {
                        // Invalid Binary Format
                    }
                    catch (SerializationException)
                    {
                        // Invalid Binary Format
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            // The browse entry carries only a name. ComboBoxPresets_SelectedIndexChanged
            // recognises it and never loads it as a batch.
            ret.Insert(0, new BatchPreset {Name = "<< Browse... >>"});
            return ret;
        }

        /// <summary>
        /// Reads one preset file through BatchBinder. It returns null when the file does not exist
        /// or when any exception occurs while deserializing.
        /// </summary>
        private static BatchPreset ReadPreset(string filePath)
        {
            BatchPreset ret = null;
            var bf = new BinaryFormatter {Binder = new BatchBinder()};
            if (File.Exists(filePath))
            {
                using (var filestream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    try
                    {
                        ret = (BatchPreset)bf.Deserialize(filestream);
                    }
                    catch (Exception)
                    {
                        // Invalid Binary Format
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Completion callback for every asynchronous command sent by InvokeCCommand. It ends the
        /// call to get the result and command id, warns when the command was aborted, and opens a
        /// viewer for a reply carrying response data. Failures from ending the call are shown with
        /// their type name, using the command id as the caption.
        /// </summary>
        private void CommandAsyncCallback(IAsyncResult ar)
        {
            try
            {
                var result = ((SiLACommand)_device).AsyncCommandEndInvoke(ar, out var commandId);
                if (result.Aborted)
                {
                    MessageBox.Show($"{commandId} halted due to Reset() or Abort()",
                                    $"{_device.DeviceName} Command Invokation", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                    return;
                }

                // A viewer opens only when there is both a data choice and raw text; otherwise a
                // successful command shows nothing.
                if (result.ResponseData.ResponseDataChoice != null && !string.IsNullOrEmpty(result.ResponseData.Raw))
                {
                    if (result.ResponseData.ResponseDataType == ResponseDataType.PMSResponseData)
                    {
                        // PMS response data is shown as XML on a new thread set to STA, the
                        // apartment a Windows Forms window needs, independent of the thread this
                        // callback runs on.
                        var t = new System.Threading.Thread(() =>
                        {
                            XmlViewer.Show(
                                           $"Command '{commandId}' Result Viewer",
                                           result.ResponseData.Raw);
                        });

                        t.SetApartmentState(System.Threading.ApartmentState.STA);
                        t.Start();
                    }
                    else
                    {
                        // Other response data goes to the parameter viewer, which moves itself
                        // onto the UI thread.
                        ShowParameterSetViewer(commandId, result.ResponseData);
                    }
                }
            }
            catch (SiLARequestException sre)
            {
                // Builds one line per exception in the chain, starting with "SiLARequestException:
                // message" and adding a line with type and message for each inner exception.
                var errorMessage = $"{sre.GetType().Name}: {sre.Message}";

                Exception ex = sre;
                while (ex.InnerException != null)
                {
                    errorMessage +=
                        $"{Environment.NewLine}{ex.InnerException.GetType().Name}: {ex.InnerException.Message}";
                    ex = ex.InnerException;
                }

                MessageBox.Show(
                                errorMessage, sre.CommandId);
            }

            catch (CommandException ce)
            {
                MessageBox.Show(
                                $"{ce.GetType().Name}: {ce.Message}", ce.CommandId);
            }

            catch (SiLAResponseException sre)
            {
                MessageBox.Show(
                                $"{sre.GetType().Name}: {sre.Message}", sre.CommandId);

            }
        }

        /// <summary>
        /// Shows the response data in a modal parameter form on the UI thread. When called from
        /// another thread it re-enters itself through Invoke, which waits until the dialog closes,
        /// and then returns.
        /// </summary>
        private void ShowParameterSetViewer(string command, ResponseData rd)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { ShowParameterSetViewer(command, rd); }));
                return;
            }

            using (var fp = new FormParams($"Command '{command}' Result Viewer", rd))
            {
                fp.ShowDialog();
            }
        }

        /// <summary>
        /// Starts dragging the selected batch entries while the left button is held; DoDragDrop
        /// blocks until the drop finishes. The selected-items collection is the drag data that
        /// ListViewBatch_DragOver and ListViewBatch_DragDrop look for.
        /// </summary>
        private void ListViewBatch_MouseMove(object sender, MouseEventArgs e)
        {
            if (lVBatch.SelectedItems.Count == 0)
            {
                return;
            }

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                lVBatch.DoDragDrop(lVBatch.SelectedItems,
                                   DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Reorders batch entries by drag and drop within the list. A drop on empty space, or on
        /// the item at the first selected index, changes nothing.
        /// </summary>
        private void ListViewBatch_DragDrop(object sender, DragEventArgs e)
        {
            var selectedCommands =
                e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as
                    ListView.SelectedListViewItemCollection;
            if (selectedCommands == null || selectedCommands.Count == 0)
            {
                return;
            }

            var item = lVBatch.HitTest(lVBatch.PointToClient(new Point(e.X, e.Y))).Item;
            if (item != null)
            {
                var dropIndex = item.Index;
                if (dropIndex < 0)
                {
                    return;
                }

                var indices = new List<int>();

                foreach (int i in lVBatch.SelectedIndices)
                {
                    indices.Add(i);
                }

                // Moving up: each selected entry is reinserted at the drop index plus its distance
                // from the first selected index. A selection at 3 and 4 dropped on item 1
                // therefore targets 1 and 2, keeping its spacing.
                if (indices[0] > dropIndex)
                {
                    // Selection list moved UP in listview
                    lVBatch.BeginUpdate();
                    for (var i = 0; i < indices.Count; i++)
                    {
                        var itemMove = selectedCommands[i];
                        lVBatch.Items.Remove(itemMove);
                        lVBatch.Items.Insert(dropIndex + indices[i] - indices[0], itemMove);
                    }

                    lVBatch.EndUpdate();
                }
                else if (indices[0] < dropIndex)
                {
                    // Selection List moved DOWN the listview
                    var lstItems = new List<ListViewItem>();
                    // Moving down: the entries are collected and removed first, then inserted as a
                    // block whose last entry sits where the drop target was. Example: in A B C D E
                    // with B and C selected, dropping on E (index 4) leaves A D E after removal.
                    // The insert index is min(4 - 2 + 1, 3) = 3, giving A D E B C. The clamp keeps
                    // the index between 0 and the remaining count.
                    for (var i = 0; i < indices.Count; i++)
                    {
                        var itemMove = lVBatch.Items[indices[i]];
                        lstItems.Add(itemMove);
                    }

                    lVBatch.BeginUpdate();
                    foreach (var itemMove in lstItems)
                    {
                        lVBatch.Items.Remove(itemMove);
                    }

                    var insertIndex = Math.Max(0, Math.Min(dropIndex - indices.Count + 1, lVBatch.Items.Count));
                    for (var i = 0; i < indices.Count; i++)
                    {
                        lVBatch.Items.Insert(insertIndex + i, lstItems[i]);
                    }

                    lVBatch.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Sets the drop effect shown while dragging, and accepts only the batch list's own
        /// selected-items data. KeyState bit 4 is Shift, 8 is Ctrl and 32 is Alt, so 40 tests Ctrl
        /// and Alt together. With no key held, Move is chosen when it is allowed.
        /// </summary>
        private void ListViewBatch_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            {
                e.Effect = DragDropEffects.None;
            }
            else if ((e.KeyState & 40) == 40 && (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
            {
                // Hold ALT+Control
                e.Effect = DragDropEffects.Link;
            }
            else if ((e.KeyState & 32) == 32 && (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
            {
                // Hold ALT key
                e.Effect = DragDropEffects.Link;
            }
            else if ((e.KeyState & 4) == 4 && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                // Hold SHIFT key
                e.Effect = DragDropEffects.Move;
            }
            else if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // Hold CTRL key
                e.Effect = DragDropEffects.Copy;
            }
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                // Default 
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                //Cannot be dropped anywhere else
                e.Effect = DragDropEffects.None;
            }
        }

        #region menu events

        /// <summary>
        /// Stores the mode in the settings and in _viewMode, then re-runs the selection handler so
        /// the shown editors follow the new mode at once, and leaves only this menu item checked.
        /// </summary>
        private void BasicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.CommandView = CommandViewMode.basic;
            _viewMode = CommandViewMode.basic;
            ListViewCommands_SelectedIndexChanged(null, null);

            basicToolStripMenuItem.Checked = true;
            advancedToolStripMenuItem.Checked = false;
            expertToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// As for basic, with advanced mode: lockId editors become visible while requestId stays
        /// hidden.
        /// </summary>
        private void AdvancedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.CommandView = CommandViewMode.advanced;
            _viewMode = CommandViewMode.advanced;
            ListViewCommands_SelectedIndexChanged(null, null);

            basicToolStripMenuItem.Checked = false;
            advancedToolStripMenuItem.Checked = true;
            expertToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// As for basic, with expert mode, which also shows the requestId editor.
        /// </summary>
        private void ExpertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.CommandView = CommandViewMode.expert;
            _viewMode = CommandViewMode.expert;
            ListViewCommands_SelectedIndexChanged(null, null);

            basicToolStripMenuItem.Checked = false;
            advancedToolStripMenuItem.Checked = false;
            expertToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// Restore Default Values is offered only when a command is selected; the Parameter Mode
        /// submenu stays enabled.
        /// </summary>
        private void CmsCommands_Opening(object sender, CancelEventArgs e)
        {
            if (lVCommands.SelectedItems.Count == 0)
            {
                restoreDefaultValuesToolStripMenuItem.Enabled = false;
                return;
            }

            restoreDefaultValuesToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// For each selected command, Clear is called on its CCommand and the panel is emptied. The
        /// selection handler then fills the panel again, building fresh editors whenever the cached
        /// editor list is empty.
        /// </summary>
        private void RestoreDefaultValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lVCommands.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvItem in lVCommands.SelectedItems)
                {
                    if (lvItem.Tag is CCommand cCommand)
                    {
                        cCommand.Clear();
                        flowLayoutPanel1.SuspendLayout();
                        flowLayoutPanel1.Controls.Clear();
                        ListViewCommands_SelectedIndexChanged(null, null);
                        flowLayoutPanel1.ResumeLayout();
                    }
                }
            }
        }

        #endregion menu events

        /// <summary>
        /// Set by BtAbort_Click, read by the batch thread before each command and after each pass,
        /// and cleared by that thread when it ends.
        /// </summary>
        private bool _aborted;
        /// <summary>
        /// Set when Space is pressed on Run or Abort, so that the click the key produces is skipped
        /// once.
        /// </summary>
        private bool _spaceHandled;
        /// <summary>
        /// Form that contains this control, found on the first run and kept so its FormClosing
        /// subscription can be removed again.
        /// </summary>
        private System.Windows.Forms.Form _parentForm;

        /// <summary>
        /// True from the start of a batch run until its finally block, because only BtRun_Click
        /// turns Abort on.
        /// </summary>
        internal bool IsBatchRunning => btAbort.Enabled;

        /// <summary>
        /// Space on a focused button raises Click, which the Run and Abort handlers skip while this
        /// flag is set.
        /// </summary>
        private void BtRun_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                _spaceHandled = true;
            }
        }

        private void BtAbort_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                _spaceHandled = true;
            }
        }

        #endregion private
    }
}
