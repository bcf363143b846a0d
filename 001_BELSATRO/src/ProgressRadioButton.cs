/*
 * Paints a standard radio button and then adds a 5-pixel dark gray dot near its right edge, placed
 * at the top, middle or bottom according to Position. OnPaint lets the base class draw first and
 * then calls DrawPoint on the same Graphics, so the dot sits on top of the normal glyph and text.
 * Changing Position invalidates the control, which leads to a fresh OnPaint with the new
 * placement. Further helpers work out layout for a progress fill, the image, the text and the
 * focus frame from the control's own size and alignment properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace BELSATRO
{
    public class ProgressRadioButton : RadioButton
    {
        /// <summary>
        /// Starts at the enum's default, None, so no dot is drawn until Position is set.
        /// </summary>
        private ProgressRadioButton.DotPosition _dotPosition;



        [Browsable(true)]
        public ProgressRadioButton.DotPosition Position
        {
            get
            {
                return _dotPosition;
            }
            set
            {
                _dotPosition = value;
                // Invalidate schedules a repaint; without it the dot would stay at its old place
                // until something else redraws the control.
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The base paint runs first so the dot lands on top of the finished radio button
            // instead of being painted over.
            base.OnPaint(pevent);
            this.DrawPoint(pevent.Graphics);
        }

        /// <summary>
        /// Picks the top-left corner of a 5 by 5 ellipse 10 pixels in from the right edge. For a
        /// 100 by 30 control the corner is (90, 5) for Top, (90, 13) for Middle because 30/2 - 5/2
        /// uses integer division to give 15 - 2, and (90, 20) for Bottom from 30 - 5 - 5.
        /// </summary>
        protected void DrawPoint(Graphics g)
        {
            Point point;

            point = new Point();
            Size dotSize = new Size(5, 5);
            using (SolidBrush solidBrush = new SolidBrush(Color.DarkGray))
            {
                switch (this.Position)
                {
                    case ProgressRadioButton.DotPosition.None:
                        // None returns before any drawing, and the using block still disposes the
                        // brush.
                        return;
                    case ProgressRadioButton.DotPosition.Top:
                        point.X = this.Width - 10;
                        point.Y = dotSize.Height;
                        break;
                    case ProgressRadioButton.DotPosition.Middle:
                        point.X = this.Width - 10;
                        point.Y = this.Height / 2 - dotSize.Height / 2;
                        break;
                    case ProgressRadioButton.DotPosition.Bottom:
                        point.X = this.Width - 10;
                        point.Y = this.Height - 5 - dotSize.Height;
                        break;
                }
                // High-quality smoothing antialiases the edge of the small circle.
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillEllipse(solidBrush, new Rectangle(point, dotSize));
            }
        }

        protected void DrawProgress(Graphics g)
        {

        }

        /// <summary>
        /// Draws the themed bar over the whole client area, then fills a green strip inside a
        /// 3-pixel inset in proportion to Value over Maximum. For a 100 by 30 control the inset is
        /// 94 by 24 at (3, 3), and Value 30 of 100 gives 0.3 * 94 = 28.2, rounded to a width of 28
        /// pixels.
        /// </summary>
        protected void DrawProgressBar(Graphics g)
        {
            Rectangle rectangle = this.ClientRectangle;
            
            ProgressBarRenderer.DrawHorizontalBar(g, rectangle);
            rectangle.Inflate(-3, -3);
            // A zero or negative Value leaves only the empty bar.
            if (this.Value > 0)
            {
                Rectangle clipRect = new Rectangle(rectangle.X, rectangle.Y, (int)Math.Round((float)Value / Maximum * rectangle.Width), rectangle.Height);
                g.FillRectangle(System.Drawing.Brushes.LightGreen, clipRect);
            }
        }

        /// <summary>
        /// Places the image 5 pixels from the chosen edges, or centred on an axis; for a
        /// 100-pixel-wide control and a 16-pixel-wide image the centred X is (100 - 16) / 2 = 42.
        /// </summary>
        protected void DrawImage(Graphics g)
        {
            if (this.Image == null)
                return;
            PointF point = new Point();
            switch (this.ImageAlign)
            {
                case ContentAlignment.TopLeft:
                    point.X = 5f;
                    point.Y = 5f;
                    break;
                case ContentAlignment.TopCenter:
                    point.X = Convert.ToSingle(this.Width - this.Image.Width) / 2f;
                    point.Y = 5f;
                    break;
                case ContentAlignment.TopRight:
                    point.X = this.Width - this.Image.Width - 5;
                    point.Y = 5f;
                    break;
                case ContentAlignment.MiddleLeft:
                    point.X = 5f;
                    point.Y = Convert.ToSingle(this.Height - this.Image.Height) / 2f;
                    break;
                case ContentAlignment.MiddleCenter:
                    point.X = Convert.ToSingle(this.Width - this.Image.Width) / 2f;
                    point.Y = Convert.ToSingle(this.Height - this.Image.Height) / 2f;
                    break;
                case ContentAlignment.MiddleRight:
                    point.X = this.Width - this.Image.Width - 5;
                    point.Y = Convert.ToSingle(this.Height - this.Image.Height) / 2f;
                    break;
                case ContentAlignment.BottomLeft:
                    point.X = 5f;
                    point.Y = this.Height - this.Image.Height - 5;
                    break;
                case ContentAlignment.BottomCenter:
                    point.X = Convert.ToSingle(this.Width - this.Image.Width) / 2f;
                    point.Y = this.Height - this.Image.Height - 5;
                    break;
                // BottomRight, and any alignment value not listed above, lands here.
                default:
                    point.X = this.Width - this.Image.Width - 5;
                    point.Y = this.Height - this.Image.Height - 5;
                    break;
            }

            // When the control is disabled, Image is drawn greyed against BackColor whether or not
            // an ImageList is set.
            if (this.Enabled)
            {
                // With an ImageList set, the list's entry at ImageIndex is drawn at the rounded
                // point in place of Image, though Image must still be non-null to get past the
                // first check.
                if (this.ImageList == null)
                {
                    g.DrawImage(this.Image, point.X, point.Y);
                    return;
                }
                this.ImageList.Draw(g, Point.Round(point), this.ImageIndex);
            }
            else
                ControlPaint.DrawImageDisabled(g, this.Image, (int)point.X, (int)point.Y, this.BackColor);
        }

        /// <summary>
        /// Draws Text inside a 3-pixel inset, in grey when disabled, with the nine TextAlign values
        /// mapped to horizontal and vertical StringAlignment pairs where Near means left or top and
        /// Far means right or bottom.
        /// </summary>
        protected void DrawText(Graphics g)
        {
            SolidBrush solidBrush = new SolidBrush(this.ForeColor);
            RectangleF layoutRectangle = new RectangleF(3f, 3f, this.Width - 6, this.Height - 6);
            if (!this.Enabled)
                solidBrush.Color = SystemColors.GrayText;
            // LineLimit shows only lines that fit completely in the layout rectangle, so a partly
            // visible last line is dropped.
            StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
            // Decides whether an ampersand-marked mnemonic letter is underlined or its underline
            // is suppressed.
            if (this.ShowKeyboardCues)
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            else
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }
            g.DrawString(this.Text, this.Font, solidBrush, layoutRectangle, format);
        }

        /// <summary>
        /// Draws the dotted focus frame 3 pixels inside the client area, and only while the control
        /// has focus.
        /// </summary>
        protected void DrawFocus(Graphics g)
        {
            if (!this.Focused)
                return;
            Rectangle clientRectangle = this.ClientRectangle;
            clientRectangle.Inflate(-3, -3);
            ControlPaint.DrawFocusRectangle(g, clientRectangle);
        }

        /// <summary>
        /// Value and Maximum are hidden from the designer's property grid, and unlike Position,
        /// setting them does not invalidate the control.
        /// </summary>
        [Browsable(false)]
        public int Value { get; set; } = 30;

        [Browsable(false)]
        public int Maximum { get; set; } = 100;

        /// <summary>
        /// The mouse overrides only forward to the base class, so the radio button keeps its normal
        /// hover and click handling.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
        }

        /// <summary>
        /// These values are what the switch in DrawPoint tests; a value outside these four leaves
        /// the dot's corner at (0, 0).
        /// </summary>
        public enum DotPosition
        {
            None=0,
            Top=1,
            Middle=2,
            Bottom=3,


        }
    }
}
