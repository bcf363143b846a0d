/*
 * Hosts a NumericUpDown as a ToolStrip item and re-raises its ValueChanged event from the item
 * itself. The ToolStripControlHost hooks attach the handler when the control is hosted and detach
 * it when it is released. Value reads and writes straight through to the hosted control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BELSATRO
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    internal class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown() : base(new NumericUpDown()) { }
        public ToolStripNumericUpDown(string name) : base(new NumericUpDown()) { this.Name = name; }
        public ToolStripNumericUpDown(NumericUpDown nup) : base(nup) { }
        /// <summary>
        /// The cast assumes the hosted control is a NumericUpDown, which every constructor ensures.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);

            NumericUpDown nupd = (NumericUpDown)control;
            nupd.ValueChanged += new EventHandler(OnValueChanged);
        }
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);

            NumericUpDown nupd = (NumericUpDown)control;
            // Removing a freshly created delegate works because delegates with the same target and
            // method compare equal.
            nupd.ValueChanged -= new EventHandler(OnValueChanged);
        }
        public event EventHandler ValueChanged;
        public NumericUpDown NumericUpDownControl
        {
            get
            {
                return Control as NumericUpDown;
            }
        }
        public void OnValueChanged(object sender, EventArgs e)
        {
            if(ValueChanged != null)
            {
                // The sender is this item rather than the inner control.
                ValueChanged(this, e);
            }
        }
        public decimal Value
        {
            get { return this.NumericUpDownControl.Value; }
            set {
                // NumericUpDown rejects values outside Minimum..Maximum with
                // ArgumentOutOfRangeException.
                NumericUpDownControl.Value = value;
            }
        }
    }
}
