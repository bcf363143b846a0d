/*
 * Three small WinForms items: a tool-strip progress bar that paints itself with a percentage or
 * custom text on top, a tool-strip label that shows a running count, and a button that drops its
 * context menu below itself. The progress bar switches its hosted control to user painting, so its
 * own Paint handler draws the whole bar. Its Value setter invalidates the bar, so each change is
 * redrawn.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// A progress bar that shows its percentage or a text over the bar.
    /// </summary>
    internal class Custom2ToolStripProgressBar : ToolStripProgressBar
    {
        internal enum ProgressBarDisplayText
        {
            Percentage,
            CustomText
        }

        public Custom2ToolStripProgressBar()
        {
            ProgressBar.Paint += ProgressBar_Paint;
            // SetStyle is protected, so it is called through reflection; with UserPaint and
            // AllPaintingInWmPaint the native drawing is skipped and ProgressBar_Paint draws
            // everything. The null-conditional call skips this step if the method is not found.
            ProgressBar.GetType().GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                       ?.Invoke(ProgressBar, new object[] { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true });
        }

        public string CustomText { get; set; }

        /// <summary>
        /// Hides the base DisplayStyle; here it chooses between the percentage and CustomText for
        /// the overlay.
        /// </summary>
        public new ProgressBarDisplayText DisplayStyle { get; set; }

        private void ProgressBar_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = ProgressBar.ClientRectangle;
            e.Graphics.FillRectangle(SystemBrushes.Control, rect);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (Maximum > Minimum)
            {
                // The fill width is proportional to progress inside the 1 px border; e.g. width
                // 102, range 0..100 and Value 25 give 100 × 25 / 100 = 25 px.
                var fill = new Rectangle(rect.X + 1, rect.Y + 1, (int)((rect.Width - 2) * (double)(Value - Minimum) / (Maximum - Minimum)), rect.Height - 2);
                e.Graphics.FillRectangle(SystemBrushes.Highlight, fill);
            }
            // The percentage uses integer division and is 0 when the range is empty; e.g. range
            // 10..60 with Value 35 shows 50 %. A null CustomText draws an empty string.
            string text = DisplayStyle == ProgressBarDisplayText.Percentage
                              ? (Maximum > Minimum ? (Value - Minimum) * 100 / (Maximum - Minimum) : 0).ToString(CultureInfo.InvariantCulture) + " %"
                              : CustomText ?? "";
            TextRenderer.DrawText(e.Graphics, text, Font, rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        public new int Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                // Invalidating the hosted bar makes the fill and overlay text follow each new
                // value.
                ProgressBar.Invalidate();
            }
        }
    }

    /// <summary>
    /// A label that counts.
    /// </summary>
    internal class IncrementToolStripLabel : ToolStripLabel
    {
        private int _count;

        public void Reset()
        {
            _count = 0;
            Text = "0";
        }

        public void Increment(int step)
        {
            // The step may be negative; the text is rewritten from the counter in invariant digits
            // on each call.
            _count += step;
            Text = _count.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace MenuButton
{
    /// <summary>
    /// A button that opens its menu below itself and shows a drop-down arrow.
    /// </summary>
    internal class MenuButton : Button
    {
        public ContextMenuStrip Menu { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (Menu != null && mevent.Button == MouseButtons.Left)
            {
                // Opens the menu on mouse down, anchored at the button's bottom-left corner.
                Menu.Show(this, new Point(0, Height));
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Menu == null) return;
            // The arrow sits 14 px from the right edge, just above the vertical centre: a downward
            // triangle 7 px wide and 4 px tall.
            int x = ClientRectangle.Width - 14, y = ClientRectangle.Height / 2 - 1;
            Point[] arrow = { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) };
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.ControlDark, arrow);
        }
    }
}
