/*
 * FormParams works in two modes: it shows a response's parameters read-only in a grid, or its raw
 * text when the response has no parameter list, or it edits a ParameterSet that the caller reads
 * back with GetParameterSet after the dialog closes. The grid's Type column items and the Types
 * array are in the same order, so an index into one picks the matching entry of the other, both in
 * Fill and in GetParameterSet. FormBatchCommandConfiguration puts one UcParamValue per parameter
 * value of a command into a scrolling list and commits them on OK. XmlViewer shows XML indented,
 * and shows the text unchanged when it does not parse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.Response;

namespace BELSATRO
{
    /// <summary>
    /// Shows the parameters of a response, or edits a paramsXML / configXML ParameterSet, read from the device if wanted.
    /// </summary>
    internal class FormParams : Form
    {
        /// <summary>
        /// Chooses the window title and which device call the Read from Device button makes.
        /// </summary>
        internal enum Kind
        {
            Parameter,
            Configuration
        }

        /// <summary>
        /// Adding rows starts off here; Columns turns it on for the editor.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        /// <summary>
        /// Viewer of the parameters (or the raw data) of a response.
        /// </summary>
        internal FormParams(string title, ResponseData responseData)
        {
            Text = title ?? "Parameters";
            Size = new Size(600, 400);
            Columns(true);
            // A null response gives an empty grid. A response without a parameter list shows its
            // raw text in place of the grid, so the early return keeps the grid off the form.
            if (responseData?.ParameterList != null)
            {
                Fill(responseData.ParameterList);
            }
            else if (responseData != null)
            {
                Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = responseData.Raw ?? "" });
                return;
            }
            Controls.Add(_grid);
        }

        /// <summary>
        /// Editor of a ParameterSet; empty, it can be read from the device.
        /// </summary>
        internal FormParams(ISiLADevice device, Kind kind, string xml)
        {
            Text = (kind == Kind.Parameter ? "Parameters" : "Configuration") + (device == null ? "" : " of " + device.DeviceName);
            Size = new Size(600, 400);
            Columns(false);
            // Empty or whitespace XML leaves the grid empty, and so does a parsed set without a
            // parameter list.
            if (!string.IsNullOrWhiteSpace(xml)) Fill(ResponseData.Parse(xml).ParameterList ?? new List<Parameter>());
            Controls.Add(_grid);
            // The third button has DialogResult.None, so clicking it keeps the dialog open.
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("OK", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel), Tuple.Create("Read from Device", DialogResult.None));
            buttons[2].AutoSize = true;
            buttons[2].Enabled = device != null;
            buttons[2].Click += (s, e) =>
            {
                try
                {
                    // Parameters are read through the SiLADevice class and configuration through
                    // the interface.
                    ResponseValue<ResponseData> read = kind == Kind.Parameter ? ((SiLADevice)device).GetParameters() : device.GetConfiguration();
                    // The old rows are cleared first, so the values read replace the edited rows
                    // instead of being appended.
                    _grid.Rows.Clear();
                    Fill(read.ResponseData.ParameterList ?? new List<Parameter>());
                }
                catch (Exception ex) when (ex is CommandException || ex is SiLARequestException || ex is SiLAResponseException)
                {
                    // Only these three exception kinds are shown here; any other exception is not
                    // caught by this handler.
                    FormMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            AcceptButton = buttons[0];
            CancelButton = buttons[1];
        }

        /// <summary>
        /// The viewer is read-only with fixed rows; the editor lets the user add and delete rows.
        /// </summary>
        private void Columns(bool readOnly)
        {
            _grid.ReadOnly = readOnly;
            _grid.Columns.Add("Name", "Name");
            var type = new DataGridViewComboBoxColumn { Name = "Type", HeaderText = "Type" };
            // This order must match Types, for example item 2, "Double", pairs with
            // ParameterType.Double.
            type.Items.AddRange("Boolean", "Int32", "Double", "String", "DateTime", "XMLDataType");
            _grid.Columns.Add(type);
            _grid.Columns.Add("Value", "Value");
            _grid.AllowUserToDeleteRows = !readOnly;
            _grid.AllowUserToAddRows = !readOnly;
        }

        private static readonly ParameterType[] Types =
            { ParameterType.Bool, ParameterType.Int32, ParameterType.Double, ParameterType.String, ParameterType.DateTime, ParameterType.XmlString };

        private void Fill(IEnumerable<Parameter> parameters)
        {
            foreach (Parameter p in parameters)
            {
                // The Type cell gets the combo item at the position of the parameter's type in
                // Types. The value is written with the invariant culture, so 1.5 shows as "1.5"
                // whatever the user's locale.
                _grid.Rows.Add(p.AttributeName, _grid.Columns["Type"] is DataGridViewComboBoxColumn c ? c.Items[Array.IndexOf(Types, p.ParamType)] : null,
                               Convert.ToString(p.ParamChoice, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The edited ParameterSet and its XML.
        /// </summary>
        internal string GetParameterSet(out ParameterSet parameterSet)
        {
            parameterSet = new ParameterSet();
            var column = (DataGridViewComboBoxColumn)_grid.Columns["Type"];
            // The empty new row and rows without a name are skipped.
            foreach (DataGridViewRow row in _grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && r.Cells[0].Value != null))
            {
                // An empty Type cell counts as "String", which gives index 3. An unknown text
                // gives -1, which Math.Max raises to 0, and so ParameterType.Bool.
                int kind = Math.Max(0, column.Items.IndexOf(row.Cells[1].Value ?? "String"));
                // The value is passed as the cell's object, without conversion to the chosen type.
                parameterSet.ParameterList.Add(new Parameter((string)row.Cells[0].Value, row.Cells[2].Value, Types[kind]));
            }
            return parameterSet.GetXML();
        }
    }

    /// <summary>
    /// Edits the parameter values of one command of a batch.
    /// </summary>
    internal class FormBatchCommandConfiguration : Form
    {
        internal FormBatchCommandConfiguration(CCommand command)
        {
            Text = command.Command.Key.CommandId + " Configuration";
            Size = new Size(560, 400);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            List<UcParamValue> rows = command.ParamValues.Select(p => new UcParamValue(p)).ToList();
            panel.Controls.AddRange(rows.Cast<Control>().ToArray());
            Controls.Add(panel);
            Button[] buttons = DialogLayout.Buttons(this, Tuple.Create("OK", DialogResult.OK), Tuple.Create("Cancel", DialogResult.Cancel));
            // Values are committed only on OK; Cancel calls no Commit.
            buttons[0].Click += (s, e) => rows.ForEach(r => r.Commit());
            AcceptButton = buttons[0];
            CancelButton = buttons[1];
        }
    }

    /// <summary>
    /// Shows an XML text indented, in a window of its own.
    /// </summary>
    internal static class XmlViewer
    {
        internal static void Show(string title, string xml)
        {
            string text;
            try
            {
                // XDocument.ToString writes the document indented.
                text = XDocument.Parse(xml).ToString();
            }
            catch (System.Xml.XmlException)
            {
                // Text that is not well-formed XML is shown as given.
                text = xml;
            }
            using (var viewer = new FormTextViewer(text, title, null))
            {
                viewer.StartPosition = FormStartPosition.CenterScreen;
                viewer.ShowDialog();
            }
        }
    }
}
