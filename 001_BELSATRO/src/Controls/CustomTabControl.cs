/*
 * Draws the tabs of a tab control itself, using colours and padding from a shared style object,
 * and lets a click on a small cross at the right of a tab close that tab. Painting and hit-testing
 * both take the cross's square from CloserRect, which derives it from GetTabRect, so what is drawn
 * and what is clicked line up. Mouse movement records the tab under the pointer so the hot border
 * colour can be used when HotTrack is set. Closing goes through CloseTab, which lets TabClosing
 * subscribers cancel before the page is removed and disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// Colours and shape of the tabs of a CustomTabControl.
    /// </summary>
    internal class TabStyleProvider
    {
        public Color BorderColor { get; set; } = SystemColors.ControlDark;
        public Color BorderColorHot { get; set; } = SystemColors.ControlDark;
        public Color BorderColorSelected { get; set; } = SystemColors.Highlight;
        public Color CloserColor { get; set; } = Color.DarkGray;
        public Color TextColor { get; set; } = SystemColors.ControlText;
        public Color TextColorDisabled { get; set; } = SystemColors.ControlDark;
        public Color TextColorSelected { get; set; } = SystemColors.ControlText;
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public bool ShowTabCloser { get; set; }
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleLeft;
        public float Opacity { get; set; } = 1F;
        public int Overlap { get; set; }
        public int Radius { get; set; }
        /// <summary>
        /// X is the gap before the text in OnDrawItem and the base of the control's tab padding in
        /// OnControlAdded; Y is used only in OnControlAdded.
        /// </summary>
        public Point Padding { get; set; } = new Point(6, 3);
    }

    /// <summary>
    /// A tab control with owner-drawn tabs and a closer (x) on each tab. Clicking the closer raises TabClosing; unless
    /// a handler cancels it, the tab page is removed and disposed.
    /// </summary>
    internal class CustomTabControl : TabControl
    {
        /// <summary>
        /// Side in pixels of the closer's square, also reserved to the right of the text when
        /// closers are shown.
        /// </summary>
        private const int CloserSize = 8;
        /// <summary>
        /// Index of the tab under the pointer, or -1 when there is none; written by OnMouseMove and
        /// read by OnDrawItem.
        /// </summary>
        private int _hot = -1;

        public CustomTabControl()
        {
            // Owner-drawn mode makes the base control raise OnDrawItem for the tabs, and all tab
            // painting happens there.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            SizeMode = TabSizeMode.Normal;
        }

        public TabStyleProvider DisplayStyleProvider { get; } = new TabStyleProvider();

        public event EventHandler<TabControlCancelEventArgs> TabClosing;

        private Rectangle CloserRect(int index)
        {
            Rectangle tab = GetTabRect(index);
            // Places the square 5 px in from the tab's right edge, centred vertically; e.g. a tab
            // spanning X 0..100 and Y 0..20 gives an 8×8 square at (87, 6).
            return new Rectangle(tab.Right - CloserSize - 5, tab.Top + (tab.Height - CloserSize) / 2, CloserSize, CloserSize);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            TabStyleProvider style = DisplayStyleProvider;
            TabPage page = TabPages[e.Index];
            bool selected = e.Index == SelectedIndex;
            Rectangle tab = GetTabRect(e.Index);
            // Border colour priority: the selected tab wins, then the hot tab when HotTrack is on,
            // else the normal border colour; the pen is disposed right after the outline is drawn.
            using (var border = new Pen(selected ? style.BorderColorSelected : e.Index == _hot && style.HotTrack ? style.BorderColorHot : style.BorderColor))
            {
                e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, tab);
                // Width and height minus one keep the outline inside the tab rectangle, because
                // DrawRectangle draws one pixel past the given size.
                e.Graphics.DrawRectangle(border, tab.X, tab.Y, tab.Width - 1, tab.Height - 1);
            }
            Color text = !Enabled ? style.TextColorDisabled : selected ? style.TextColorSelected : style.TextColor;
            // Text starts after the left padding and, with closers, ends CloserSize + 6 px
            // earlier; e.g. a 100 px tab with padding 6 gets an 80 px text area, and EndEllipsis
            // shortens longer captions.
            var textRect = new Rectangle(tab.X + style.Padding.X, tab.Y, tab.Width - style.Padding.X - (style.ShowTabCloser ? CloserSize + 6 : 0), tab.Height);
            TextRenderer.DrawText(e.Graphics, page.Text, Font, textRect, text, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            if (style.ShowTabCloser)
            {
                Rectangle closer = CloserRect(e.Index);
                using (var pen = new Pen(style.CloserColor, 2))
                {
                    // Two diagonals across the closer square draw the cross with a 2 px pen.
                    e.Graphics.DrawLine(pen, closer.Left, closer.Top, closer.Right, closer.Bottom);
                    e.Graphics.DrawLine(pen, closer.Right, closer.Top, closer.Left, closer.Bottom);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int hot = -1;
            // Every tab is tested; if rectangles overlap, the last match wins.
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location)) hot = i;
            }
            // Repaints only when the hot tab changes, so movement within one tab causes no redraw.
            if (hot != _hot)
            {
                _hot = hot;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only left clicks are checked, and only when closers are shown; a click on a closer
            // closes that tab and returns before the base handler runs, so it is not passed on as
            // a normal click.
            if (e.Button == MouseButtons.Left && DisplayStyleProvider.ShowTabCloser)
            {
                for (int i = 0; i < TabCount; i++)
                {
                    if (CloserRect(i).Contains(e.Location))
                    {
                        CloseTab(TabPages[i]);
                        return;
                    }
                }
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Raises TabClosing for the page and closes it unless a handler cancels.
        /// </summary>
        public bool CloseTab(TabPage page)
        {
            // The cancel args carry the page and its current index, with Cancel starting false;
            // Deselecting is passed as the action.
            var args = new TabControlCancelEventArgs(page, TabPages.IndexOf(page), false, TabControlAction.Deselecting);
            TabClosing?.Invoke(this, args);
            if (args.Cancel) return false;
            // The page is removed before it is disposed and the caller gets true; the page must
            // not be used afterwards.
            TabPages.Remove(page);
            page.Dispose();
            return true;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Runs on each added control: when the style's X padding plus CloserSize exceeds the
            // current X padding, X becomes the style's X plus CloserSize if closers are shown, and
            // Y becomes the style's Y; e.g. style 6,3 with closers turns 6,3 into 14,3, and later
            // additions leave it there.
            Padding = DisplayStyleProvider.Padding.X + CloserSize > Padding.X
                          ? new Point(DisplayStyleProvider.Padding.X + (DisplayStyleProvider.ShowTabCloser ? CloserSize : 0), DisplayStyleProvider.Padding.Y)
                          : Padding;
        }
    }
}
