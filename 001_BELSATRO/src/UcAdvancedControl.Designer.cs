namespace BELSATRO
{
    internal partial class UcAdvancedControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Mandatory", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Device", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcAdvancedControl));
            this.lVCommands = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cmsCommands = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDefaultValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lVBatch = new System.Windows.Forms.ListView();
            this.groupBoxBatch = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btRun = new System.Windows.Forms.Button();
            this.btAbort = new System.Windows.Forms.Button();
            this.btConfigureSelected = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panelBatchPresets = new System.Windows.Forms.Panel();
            this.comboBoxPresets = new System.Windows.Forms.ComboBox();
            this.btLoad = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.panelBatchControl = new System.Windows.Forms.Panel();
            this.btDown = new System.Windows.Forms.Button();
            this.btUp = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btAdd = new System.Windows.Forms.Button();
            this.panelLoops = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRuns = new System.Windows.Forms.Label();
            this.nupLoopCount = new System.Windows.Forms.NumericUpDown();
            this.checkBoxInfinite = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btInvokeCommand = new System.Windows.Forms.Button();
            this.batchPresetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmsCommands.SuspendLayout();
            this.groupBoxBatch.SuspendLayout();
            this.panelBatchPresets.SuspendLayout();
            this.panelBatchControl.SuspendLayout();
            this.panelLoops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLoopCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchPresetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lVCommands
            // 
            this.lVCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lVCommands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lVCommands.ContextMenuStrip = this.cmsCommands;
            listViewGroup1.Header = "Mandatory";
            listViewGroup1.Name = "mandatory";
            listViewGroup2.Header = "Properties";
            listViewGroup2.Name = "properties";
            listViewGroup3.Header = "Device";
            listViewGroup3.Name = "device";
            this.lVCommands.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.lVCommands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lVCommands.HideSelection = false;
            this.lVCommands.Location = new System.Drawing.Point(0, 6);
            this.lVCommands.Name = "lVCommands";
            this.lVCommands.ShowItemToolTips = true;
            this.lVCommands.Size = new System.Drawing.Size(209, 265);
            this.lVCommands.TabIndex = 0;
            this.lVCommands.UseCompatibleStateImageBehavior = false;
            this.lVCommands.View = System.Windows.Forms.View.Details;
            this.lVCommands.SelectedIndexChanged += new System.EventHandler(this.ListViewCommands_SelectedIndexChanged);
            this.lVCommands.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListViewCommands_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 180;
            // 
            // cmsCommands
            // 
            this.cmsCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.restoreDefaultValuesToolStripMenuItem});
            this.cmsCommands.Name = "cmsCommands";
            this.cmsCommands.Size = new System.Drawing.Size(191, 48);
            this.cmsCommands.Opening += new System.ComponentModel.CancelEventHandler(this.CmsCommands_Opening);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicToolStripMenuItem,
            this.advancedToolStripMenuItem,
            this.expertToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.viewToolStripMenuItem.Text = "&Parameter Mode";
            // 
            // basicToolStripMenuItem
            // 
            this.basicToolStripMenuItem.Name = "basicToolStripMenuItem";
            this.basicToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.basicToolStripMenuItem.Text = "&Basic";
            this.basicToolStripMenuItem.Click += new System.EventHandler(this.BasicToolStripMenuItem_Click);
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.advancedToolStripMenuItem.Text = "&Advanced";
            this.advancedToolStripMenuItem.Click += new System.EventHandler(this.AdvancedToolStripMenuItem_Click);
            // 
            // expertToolStripMenuItem
            // 
            this.expertToolStripMenuItem.Name = "expertToolStripMenuItem";
            this.expertToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.expertToolStripMenuItem.Text = "&Expert";
            this.expertToolStripMenuItem.Click += new System.EventHandler(this.ExpertToolStripMenuItem_Click);
            // 
            // restoreDefaultValuesToolStripMenuItem
            // 
            this.restoreDefaultValuesToolStripMenuItem.Name = "restoreDefaultValuesToolStripMenuItem";
            this.restoreDefaultValuesToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.restoreDefaultValuesToolStripMenuItem.Text = "&Restore Default Values";
            this.restoreDefaultValuesToolStripMenuItem.Click += new System.EventHandler(this.RestoreDefaultValuesToolStripMenuItem_Click);
            // 
            // lVBatch
            // 
            this.lVBatch.AllowDrop = true;
            this.lVBatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lVBatch.HideSelection = false;
            this.lVBatch.Location = new System.Drawing.Point(57, 35);
            this.lVBatch.Name = "lVBatch";
            this.lVBatch.Size = new System.Drawing.Size(283, 188);
            this.lVBatch.TabIndex = 1;
            this.lVBatch.UseCompatibleStateImageBehavior = false;
            this.lVBatch.View = System.Windows.Forms.View.List;
            this.lVBatch.SelectedIndexChanged += new System.EventHandler(this.ListViewBatch_SelectedIndexChanged);
            this.lVBatch.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListViewBatch_DragDrop);
            this.lVBatch.DragOver += new System.Windows.Forms.DragEventHandler(this.ListViewBatch_DragOver);
            this.lVBatch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewBatch_KeyDown);
            this.lVBatch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListViewBatch_MouseMove);
            // 
            // groupBoxBatch
            // 
            this.groupBoxBatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBatch.Controls.Add(this.label2);
            this.groupBoxBatch.Controls.Add(this.btRun);
            this.groupBoxBatch.Controls.Add(this.btAbort);
            this.groupBoxBatch.Controls.Add(this.btConfigureSelected);
            this.groupBoxBatch.Controls.Add(this.label1);
            this.groupBoxBatch.Controls.Add(this.lVBatch);
            this.groupBoxBatch.Controls.Add(this.panelBatchPresets);
            this.groupBoxBatch.Controls.Add(this.panelBatchControl);
            this.groupBoxBatch.Controls.Add(this.panelLoops);
            this.groupBoxBatch.Location = new System.Drawing.Point(472, 0);
            this.groupBoxBatch.Name = "groupBoxBatch";
            this.groupBoxBatch.Size = new System.Drawing.Size(346, 303);
            this.groupBoxBatch.TabIndex = 2;
            this.groupBoxBatch.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 255);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Batch Presets";
            // 
            // btRun
            // 
            this.btRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRun.Enabled = false;
            this.btRun.Location = new System.Drawing.Point(6, 171);
            this.btRun.Name = "btRun";
            this.btRun.Size = new System.Drawing.Size(45, 23);
            this.btRun.TabIndex = 11;
            this.btRun.Text = "Run";
            this.btRun.UseVisualStyleBackColor = true;
            this.btRun.Click += new System.EventHandler(this.BtRun_Click);
            this.btRun.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtRun_KeyDown);
            // 
            // btAbort
            // 
            this.btAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btAbort.Enabled = false;
            this.btAbort.Location = new System.Drawing.Point(6, 200);
            this.btAbort.Name = "btAbort";
            this.btAbort.Size = new System.Drawing.Size(45, 23);
            this.btAbort.TabIndex = 10;
            this.btAbort.Text = "Abort";
            this.btAbort.UseVisualStyleBackColor = true;
            this.btAbort.Click += new System.EventHandler(this.BtAbort_Click);
            this.btAbort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtAbort_KeyDown);
            // 
            // btConfigureSelected
            // 
            this.btConfigureSelected.Enabled = false;
            this.btConfigureSelected.Location = new System.Drawing.Point(228, 9);
            this.btConfigureSelected.Name = "btConfigureSelected";
            this.btConfigureSelected.Size = new System.Drawing.Size(112, 23);
            this.btConfigureSelected.TabIndex = 5;
            this.btConfigureSelected.Text = "Configure Selected";
            this.btConfigureSelected.UseVisualStyleBackColor = true;
            this.btConfigureSelected.Click += new System.EventHandler(this.BtConfigureSelected_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Batch Commands";
            // 
            // panelBatchPresets
            // 
            this.panelBatchPresets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBatchPresets.Controls.Add(this.comboBoxPresets);
            this.panelBatchPresets.Controls.Add(this.btLoad);
            this.panelBatchPresets.Controls.Add(this.btSave);
            this.panelBatchPresets.Controls.Add(this.btDelete);
            this.panelBatchPresets.Location = new System.Drawing.Point(6, 274);
            this.panelBatchPresets.Name = "panelBatchPresets";
            this.panelBatchPresets.Size = new System.Drawing.Size(334, 23);
            this.panelBatchPresets.TabIndex = 19;
            // 
            // comboBoxPresets
            // 
            this.comboBoxPresets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxPresets.FormattingEnabled = true;
            this.comboBoxPresets.Location = new System.Drawing.Point(0, 2);
            this.comboBoxPresets.Name = "comboBoxPresets";
            this.comboBoxPresets.Size = new System.Drawing.Size(178, 21);
            this.comboBoxPresets.TabIndex = 9;
            this.comboBoxPresets.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPresets_SelectedIndexChanged);
            this.comboBoxPresets.TextChanged += new System.EventHandler(this.ComboBoxPresets_TextChanged);
            // 
            // btLoad
            // 
            this.btLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoad.Enabled = false;
            this.btLoad.Location = new System.Drawing.Point(184, 0);
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(46, 23);
            this.btLoad.TabIndex = 12;
            this.btLoad.Text = "Load";
            this.btLoad.UseVisualStyleBackColor = true;
            this.btLoad.Click += new System.EventHandler(this.BtLoad_Click);
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.Enabled = false;
            this.btSave.Location = new System.Drawing.Point(236, 0);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(46, 23);
            this.btSave.TabIndex = 13;
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.BtSave_Click);
            // 
            // btDelete
            // 
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btDelete.Enabled = false;
            this.btDelete.Location = new System.Drawing.Point(288, 0);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(46, 23);
            this.btDelete.TabIndex = 15;
            this.btDelete.Text = "Delete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.BtDelete_Click);
            // 
            // panelBatchControl
            // 
            this.panelBatchControl.Controls.Add(this.btDown);
            this.panelBatchControl.Controls.Add(this.btUp);
            this.panelBatchControl.Controls.Add(this.btRemove);
            this.panelBatchControl.Controls.Add(this.btAdd);
            this.panelBatchControl.Location = new System.Drawing.Point(6, 35);
            this.panelBatchControl.Name = "panelBatchControl";
            this.panelBatchControl.Size = new System.Drawing.Size(45, 121);
            this.panelBatchControl.TabIndex = 20;
            // 
            // btDown
            // 
            this.btDown.Enabled = false;
            this.btDown.Location = new System.Drawing.Point(0, 98);
            this.btDown.Name = "btDown";
            this.btDown.Size = new System.Drawing.Size(45, 23);
            this.btDown.TabIndex = 4;
            this.btDown.Text = "Down";
            this.btDown.UseVisualStyleBackColor = true;
            this.btDown.Click += new System.EventHandler(this.BtDown_Click);
            // 
            // btUp
            // 
            this.btUp.Enabled = false;
            this.btUp.Location = new System.Drawing.Point(0, 69);
            this.btUp.Name = "btUp";
            this.btUp.Size = new System.Drawing.Size(45, 23);
            this.btUp.TabIndex = 2;
            this.btUp.Text = "Up";
            this.btUp.UseVisualStyleBackColor = true;
            this.btUp.Click += new System.EventHandler(this.BtUp_Click);
            // 
            // btRemove
            // 
            this.btRemove.Enabled = false;
            this.btRemove.ImageKey = "double_arrow_left_2.png";
            this.btRemove.ImageList = this.imageList1;
            this.btRemove.Location = new System.Drawing.Point(0, 29);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(45, 23);
            this.btRemove.TabIndex = 8;
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.BtRemove_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "MSCAND20_8.ico");
            this.imageList1.Images.SetKeyName(1, "MSCAND20_10.ico");
            this.imageList1.Images.SetKeyName(2, "double_arrow_right_2.png");
            this.imageList1.Images.SetKeyName(3, "double_arrow_left_2.png");
            // 
            // btAdd
            // 
            this.btAdd.Enabled = false;
            this.btAdd.ImageKey = "double_arrow_right_2.png";
            this.btAdd.ImageList = this.imageList1;
            this.btAdd.Location = new System.Drawing.Point(0, 0);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(45, 23);
            this.btAdd.TabIndex = 7;
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.BtAdd_Click);
            // 
            // panelLoops
            // 
            this.panelLoops.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLoops.Controls.Add(this.label3);
            this.panelLoops.Controls.Add(this.labelRuns);
            this.panelLoops.Controls.Add(this.nupLoopCount);
            this.panelLoops.Controls.Add(this.checkBoxInfinite);
            this.panelLoops.Location = new System.Drawing.Point(57, 226);
            this.panelLoops.Name = "panelLoops";
            this.panelLoops.Size = new System.Drawing.Size(283, 20);
            this.panelLoops.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Loops";
            // 
            // labelRuns
            // 
            this.labelRuns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRuns.Location = new System.Drawing.Point(168, 2);
            this.labelRuns.Name = "labelRuns";
            this.labelRuns.Size = new System.Drawing.Size(115, 13);
            this.labelRuns.TabIndex = 18;
            this.labelRuns.Text = "1 / 1";
            this.labelRuns.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRuns.Visible = false;
            // 
            // nupLoopCount
            // 
            this.nupLoopCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.nupLoopCount.Location = new System.Drawing.Point(34, 0);
            this.nupLoopCount.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nupLoopCount.Name = "nupLoopCount";
            this.nupLoopCount.Size = new System.Drawing.Size(65, 20);
            this.nupLoopCount.TabIndex = 16;
            // 
            // checkBoxInfinite
            // 
            this.checkBoxInfinite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxInfinite.AutoSize = true;
            this.checkBoxInfinite.Location = new System.Drawing.Point(105, 1);
            this.checkBoxInfinite.Name = "checkBoxInfinite";
            this.checkBoxInfinite.Size = new System.Drawing.Size(57, 17);
            this.checkBoxInfinite.TabIndex = 14;
            this.checkBoxInfinite.Text = "Infinite";
            this.checkBoxInfinite.UseVisualStyleBackColor = true;
            this.checkBoxInfinite.CheckedChanged += new System.EventHandler(this.CheckBoxLoop_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.ContextMenuStrip = this.cmsCommands;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(215, 6);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(251, 265);
            this.flowLayoutPanel1.TabIndex = 3;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // btInvokeCommand
            // 
            this.btInvokeCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btInvokeCommand.Location = new System.Drawing.Point(0, 277);
            this.btInvokeCommand.Name = "btInvokeCommand";
            this.btInvokeCommand.Size = new System.Drawing.Size(466, 23);
            this.btInvokeCommand.TabIndex = 4;
            this.btInvokeCommand.Text = "Execute";
            this.btInvokeCommand.UseVisualStyleBackColor = true;
            this.btInvokeCommand.Click += new System.EventHandler(this.BtInvokeCommand_Click);
            // 
            // batchPresetBindingSource
            // 
            this.batchPresetBindingSource.DataSource = typeof(BatchPreset);
            // 
            // UcAdvancedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 303);
            this.Controls.Add(this.btInvokeCommand);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBoxBatch);
            this.Controls.Add(this.lVCommands);
            this.DoubleBuffered = true;
            this.Name = "UcAdvancedControl";
            this.Size = new System.Drawing.Size(821, 303);
            this.cmsCommands.ResumeLayout(false);
            this.groupBoxBatch.ResumeLayout(false);
            this.groupBoxBatch.PerformLayout();
            this.panelBatchPresets.ResumeLayout(false);
            this.panelBatchControl.ResumeLayout(false);
            this.panelLoops.ResumeLayout(false);
            this.panelLoops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLoopCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchPresetBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lVCommands;
        private System.Windows.Forms.ListView lVBatch;
        private System.Windows.Forms.GroupBox groupBoxBatch;
        private System.Windows.Forms.Button btDelete;
        private System.Windows.Forms.CheckBox checkBoxInfinite;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btLoad;
        private System.Windows.Forms.Button btRun;
        private System.Windows.Forms.Button btAbort;
        private System.Windows.Forms.ComboBox comboBoxPresets;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btConfigureSelected;
        private System.Windows.Forms.Button btDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btUp;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btInvokeCommand;
        private System.Windows.Forms.BindingSource batchPresetBindingSource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nupLoopCount;
        private System.Windows.Forms.Label labelRuns;
        private System.Windows.Forms.Panel panelBatchPresets;
        private System.Windows.Forms.Panel panelBatchControl;
        private System.Windows.Forms.Panel panelLoops;
        private System.Windows.Forms.ContextMenuStrip cmsCommands;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem basicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreDefaultValuesToolStripMenuItem;
    }
}
