namespace BELSATRO.Preferences
{
    partial class UcGeneralScila
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nupDefaultTemperature = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbMinuteMarkers = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nupMaxTimeSpan = new System.Windows.Forms.NumericUpDown();
            this.nupRefreshDuration = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultTemperature)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupMaxTimeSpan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupRefreshDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // nupDefaultTemperature
            // 
            this.nupDefaultTemperature.DecimalPlaces = 1;
            this.nupDefaultTemperature.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nupDefaultTemperature.Location = new System.Drawing.Point(184, 34);
            this.nupDefaultTemperature.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nupDefaultTemperature.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nupDefaultTemperature.Name = "nupDefaultTemperature";
            this.nupDefaultTemperature.Size = new System.Drawing.Size(153, 20);
            this.nupDefaultTemperature.TabIndex = 7;
            this.nupDefaultTemperature.Value = new decimal(new int[] {
            37,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Default Temperature [°C]";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.nupDefaultTemperature);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 81);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Temperature";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbMinuteMarkers);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.nupMaxTimeSpan);
            this.groupBox2.Controls.Add(this.nupRefreshDuration);
            this.groupBox2.Location = new System.Drawing.Point(3, 102);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(355, 117);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Live Chart";
            // 
            // cbMinuteMarkers
            // 
            this.cbMinuteMarkers.AutoSize = true;
            this.cbMinuteMarkers.Location = new System.Drawing.Point(15, 82);
            this.cbMinuteMarkers.Name = "cbMinuteMarkers";
            this.cbMinuteMarkers.Size = new System.Drawing.Size(127, 17);
            this.cbMinuteMarkers.TabIndex = 5;
            this.cbMinuteMarkers.Text = "Show minute markers";
            this.cbMinuteMarkers.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Refresh duration [ms]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Max. visible time span [s]";
            // 
            // nupMaxTimeSpan
            // 
            this.nupMaxTimeSpan.Increment = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nupMaxTimeSpan.Location = new System.Drawing.Point(184, 50);
            this.nupMaxTimeSpan.Maximum = new decimal(new int[] {
            43200,
            0,
            0,
            0});
            this.nupMaxTimeSpan.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nupMaxTimeSpan.Name = "nupMaxTimeSpan";
            this.nupMaxTimeSpan.Size = new System.Drawing.Size(153, 20);
            this.nupMaxTimeSpan.TabIndex = 4;
            this.nupMaxTimeSpan.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // nupRefreshDuration
            // 
            this.nupRefreshDuration.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nupRefreshDuration.Location = new System.Drawing.Point(184, 24);
            this.nupRefreshDuration.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nupRefreshDuration.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nupRefreshDuration.Name = "nupRefreshDuration";
            this.nupRefreshDuration.Size = new System.Drawing.Size(153, 20);
            this.nupRefreshDuration.TabIndex = 2;
            this.nupRefreshDuration.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // UcGeneralScila
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "UcGeneralScila";
            this.Size = new System.Drawing.Size(361, 403);
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultTemperature)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupMaxTimeSpan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupRefreshDuration)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown nupDefaultTemperature;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbMinuteMarkers;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nupMaxTimeSpan;
        private System.Windows.Forms.NumericUpDown nupRefreshDuration;
    }
}
