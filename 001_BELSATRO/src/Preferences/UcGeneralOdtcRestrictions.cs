/*
 * A blank Windows Forms user control, 361 by 403 at design scale, laid out from its constructor
 * and releasing its component container when disposed.
 */
namespace BELSATRO.Preferences {
    internal class UcGeneralOdtcRestrictions : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;

        public UcGeneralOdtcRestrictions() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            // Components are released only on an explicit Dispose call, not from finalization,
            // where disposing is false.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.SuspendLayout();
            //
            // UcGeneralOdtcRestrictions
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UcGeneralOdtcRestrictions";
            this.Size = new System.Drawing.Size(361, 403);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
