/*
 * Logs command traffic as rows in a read-only grid, acting as an observer for both synchronous
 * request events and asynchronous response events. Each OnNext moves to the UI thread if needed,
 * adds one row, colours the RequestId cell, trims the oldest rows beyond a preference limit and
 * scrolls to the newest row. The first cell's Tag keeps the row's payload, which the double-click
 * handler opens. The _firstRowAdded flag is shared by the clear menu and SelectionChanged.
 */
using SeltaNia.API;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BELSATRO.Properties;
using SeltaNia.Response;

namespace BELSATRO
{
  internal partial class UcLogging : UserControl, IObserver<SynchronousCommandEventArgs>, IObserver<AsynchronousCommandEventArgs>
  {
    /// <summary>
    /// False after construction or clearing; the next SelectionChanged clears the grid's automatic
    /// selection and sets it true, so later user selections are kept.
    /// </summary>
    private bool _firstRowAdded;

    public UcLogging()
    {
      InitializeComponent();
      // Rows without a warning image then show an empty cell instead of the image column's default
      // placeholder.
      dgvResponseEvents.Columns["Img"].DefaultCellStyle.NullValue = null;
      // DoubleBuffered is a protected property, so it is set through reflection on this grid
      // instance.
      dgvResponseEvents.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dgvResponseEvents, true, null);
      dgvResponseEvents.ClearSelection();
    }

    private void ToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      dgvResponseEvents.Rows.Clear();
      _firstRowAdded = false;
    }

    private void DgvResponseEvents_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // RowIndex is -1 for the header; Tag can be null when a synchronous event had no parameter
      // array.
      if (e.RowIndex >= 0 && dgvResponseEvents.Rows[e.RowIndex].Cells[0].Tag != null)
      {
        Type objType = dgvResponseEvents.Rows[e.RowIndex].Cells[0].Tag.GetType();
        if (objType == typeof(Object[]))
        {
          {
            Object[] o = dgvResponseEvents.Rows[e.RowIndex].Cells[0].Tag as Object[];
            // Elements 0 and 1 are not shown; e.g. a four-element array gives "1: o[2]" and "2:
            // o[3]", with null elements shown as "NULL".
            if (o.Length > 2)
            {
              string text = "";
              for (int i = 2; i < o.Length; i++)
              {
                text += (i - 1) + ": " + (o[i] ?? "NULL") + Environment.NewLine;
              }
              MessageBox.Show(text, "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
        }
        else if (objType == typeof(ResponseData))
        {
          ResponseData o = dgvResponseEvents.Rows[e.RowIndex].Cells[0].Tag as ResponseData;
          if (o.ResponseDataChoice != null)
          {
            using (Form formParams = new FormParams(null, o))
            {
              formParams.FormBorderStyle = FormBorderStyle.SizableToolWindow;
              formParams.StartPosition = FormStartPosition.Manual;
              // Opens the dialog with its right edge and top at the mouse pointer.
              formParams.Location = new Point(MousePosition.X - formParams.Width, MousePosition.Y);
              formParams.ShowDialog(this);
            }
          }
        }
      }
    }

    private void DgvResponseEvents_SelectionChanged(object sender, EventArgs e)
    {
      if (!_firstRowAdded)
      {
        dgvResponseEvents.ClearSelection();
        _firstRowAdded = true;
      }
    }

    public void OnNext(SynchronousCommandEventArgs ea)
    {
      if (ea == null) throw new ArgumentNullException(nameof(ea));
      // Invoke needs a window handle, so events that arrive before the handle exists or after
      // disposal are dropped.
      if (!IsHandleCreated || IsDisposed) return;
      if (InvokeRequired)
      {
        try
        {
          // Invoke blocks the calling thread until this method has run again on the UI thread.
          Invoke(new Action<SynchronousCommandEventArgs>(OnNext), ea);
        }
        catch (InvalidAsynchronousStateException)
        {
          /* Ignore */
        } // This can happen when pushing the close button while commands are "flying".
        return;
      }
      dgvResponseEvents.SuspendLayout();
      int idx = dgvResponseEvents.Rows.Add(
        null,
        ea.CommandId,
        ea.RequestId,
        $@"{ea.ReturnValue.ReturnCode.ToString(CultureInfo.InvariantCulture)} {ea.ReturnValue.Message}",
        (Object[])ea.CommandParameter != null && ((Object[])ea.CommandParameter).Length > 2 ? "Attributes" : "",
        $@"Request {(int)ea.Duration.TotalMilliseconds}ms");
      // Forcing the alpha byte to 0xFF turns the low 24 bits into an opaque colour; e.g. RequestId
      // 5 gives ARGB(255,0,0,5). Request and response rows with the same id get the same colour.
      Color requestIdColor = Color.FromArgb(ea.RequestId | unchecked((int)0xFF000000));
      dgvResponseEvents.Rows[idx].Cells[2].Style.BackColor = requestIdColor;
      if (ea.ReturnValue.ReturnCode != SeltaNia.Api.ReturnCode.CommandExecutedSuccessfully) dgvResponseEvents.Rows[idx].Cells[0].Value = imageList1.Images["warning"];
      dgvResponseEvents.Rows[idx].Cells[0].Tag = (Object[])ea.CommandParameter;
      // Shows the local time of logging and DeviceClass read as Unix seconds.
      dgvResponseEvents.Rows[idx].Cells[0].ToolTipText = $"PMS:\t{DateTime.Now}\nDevice:\t{FromUnixTime(ea.ReturnValue.DeviceClass)}";
      while (dgvResponseEvents.RowCount > Properties.Preferences.Default.Advanced_ListMaxRows) dgvResponseEvents.Rows.RemoveAt(0);
      dgvResponseEvents.FirstDisplayedScrollingRowIndex = dgvResponseEvents.RowCount - 1;
      dgvResponseEvents.ResumeLayout();
    }

    public void OnNext(AsynchronousCommandEventArgs ea)
    {
      if (ea == null) throw new ArgumentNullException(nameof(ea));

      if (!IsHandleCreated || IsDisposed) return;
      if (InvokeRequired)
      {
        try
        {
          Invoke(new Action<AsynchronousCommandEventArgs>(OnNext), ea);
        }
        catch (InvalidAsynchronousStateException)
        {
          /* Ignore */
        } // This can happen when pushing the close button while commands are "flying".
        return;
      }
      dgvResponseEvents.SuspendLayout();
      int idx = dgvResponseEvents.Rows.Add(
        null,
        ea.CommandId,
        ea.RequestId,
         $@"{ea.Response.ReturnValue.ReturnCode.ToString(CultureInfo.InvariantCulture)} {ea.Response.ReturnValue.Message}",
        ea.Response.ResponseData.ResponseDataChoice != null ? ea.Response.ResponseData.ResponseDataType.ToString() : "",
        $@"Response {(int)ea.Response.ResponseData.CommandTrace.AsynchronousResponseDuration.TotalMilliseconds}ms");
      Color requestIdColor = Color.FromArgb(ea.RequestId | unchecked((int)0xFF000000));
      dgvResponseEvents.Rows[idx].Cells[2].Style.BackColor = requestIdColor;
      // Every return code except these two gets the warning icon.
      if (ea.Response.ReturnValue.ReturnCode != SeltaNia.Api.ReturnCode.Processing &&
          ea.Response.ReturnValue.ReturnCode != SeltaNia.Api.ReturnCode.WaitingForStartCommand) dgvResponseEvents.Rows[idx].Cells[0].Value = imageList1.Images["warning"];
      // Keeps the ResponseData so that a double-click can show it in FormParams when it has a data
      // choice.
      dgvResponseEvents.Rows[idx].Cells[0].Tag = ea.Response.ResponseData;
      dgvResponseEvents.Rows[idx].Cells[0].ToolTipText = $"PMS:\t{DateTime.Now}\nDevice:\t{FromUnixTime(ea.Response.ReturnValue.DeviceClass)}";

      while (dgvResponseEvents.RowCount > Properties.Preferences.Default.Advanced_ListMaxRows) dgvResponseEvents.Rows.RemoveAt(0);
      dgvResponseEvents.FirstDisplayedScrollingRowIndex = dgvResponseEvents.RowCount - 1;
      dgvResponseEvents.ResumeLayout();
    }

    /// <summary>
    /// Errors and completion from the event source are ignored.
    /// </summary>
    public void OnError(Exception error)
    {
    }

    public void OnCompleted()
    {
    }

    /// <summary>
    /// Adds the seconds to the UTC epoch and returns a UTC value; e.g. 86400 gives 1970-01-02 00:00
    /// UTC.
    /// </summary>
    private static DateTime FromUnixTime(long unixTime)
    {
      DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      return epoch.AddSeconds(unixTime);
    }
  }
}
