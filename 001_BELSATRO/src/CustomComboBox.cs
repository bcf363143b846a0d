/*
 * A ComboBox that lets the normal Windows paint run, then draws a one-pixel rectangle on its outer
 * edge: the system highlight color while focused, otherwise FlatBorderColor.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BELSATRO
{
    //c# class that inherits from Combobox
    public class CustomComboBox : ComboBox
    {
        private Color _borderColor = SystemColors.ActiveBorder;
        public Color FlatBorderColor
        {
            get { return _borderColor; }
            // Invalidate forces a repaint so a new color shows at once.
            set { _borderColor = value; Invalidate(); }
        }

        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message m)
        {
            // The base paint runs first so the rectangle lands on top rather than being painted
            // over.
            base.WndProc(ref m);

            // Only DropDown and DropDownList get the custom
            // border
            if (m.Msg == WM_PAINT && DropDownStyle != ComboBoxStyle.Simple)
            {
                using (var gr = Graphics.FromHwnd(Handle))
                {
                    if (Focused)
                    {
                        using (var p = new Pen(SystemColors.Highlight))
                        {
                            // Subtracting one keeps the edge inside the control: a 100x20 box gets
                            // pixels 0 through 99 across and 0 through 19 down.
                            gr.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                        }

                    }
                    else
                    {
                        using (var p = new Pen(FlatBorderColor))
                        {
                            gr.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                        }

                    }
                }
            }
        }
    }
}
