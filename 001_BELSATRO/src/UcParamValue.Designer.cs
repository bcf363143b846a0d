using System.ComponentModel;

namespace BELSATRO
{
	partial class UcParamValue
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.cbNull = new System.Windows.Forms.CheckBox();
			this.btEdit = new System.Windows.Forms.Button();
			this.cbBoolean = new System.Windows.Forms.CheckBox();
			this.cbAuto = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(3, 0);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(35, 13);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name";
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(3, 17);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(31, 13);
			this.labelType.TabIndex = 1;
			this.labelType.Text = "Type";
			// 
			// tbValue
			// 
			this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbValue.Location = new System.Drawing.Point(3, 33);
			this.tbValue.MaxLength = 10485760;
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(246, 20);
			this.tbValue.TabIndex = 2;
			// 
			// cbNull
			// 
			this.cbNull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNull.AutoSize = true;
			this.cbNull.Location = new System.Drawing.Point(195, -1);
			this.cbNull.Name = "cbNull";
			this.cbNull.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.cbNull.Size = new System.Drawing.Size(54, 17);
			this.cbNull.TabIndex = 3;
			this.cbNull.Text = "NULL";
			this.cbNull.UseVisualStyleBackColor = true;
			this.cbNull.CheckedChanged += new System.EventHandler(this.CbNull_CheckedChanged);
			// 
			// btEdit
			// 
			this.btEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btEdit.Enabled = false;
			this.btEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btEdit.Location = new System.Drawing.Point(218, 31);
			this.btEdit.Margin = new System.Windows.Forms.Padding(0);
			this.btEdit.Name = "btEdit";
			this.btEdit.Size = new System.Drawing.Size(31, 22);
			this.btEdit.TabIndex = 4;
			this.btEdit.Text = "…";
			this.btEdit.UseVisualStyleBackColor = true;
			this.btEdit.Visible = false;
			this.btEdit.Click += new System.EventHandler(this.BtEdit_Click);
			// 
			// cbBoolean
			// 
			this.cbBoolean.AutoSize = true;
			this.cbBoolean.Location = new System.Drawing.Point(3, 36);
			this.cbBoolean.Name = "cbBoolean";
			this.cbBoolean.Size = new System.Drawing.Size(15, 14);
			this.cbBoolean.TabIndex = 5;
			this.cbBoolean.UseVisualStyleBackColor = true;
			this.cbBoolean.Visible = false;
			this.cbBoolean.CheckedChanged += new System.EventHandler(this.CbBoolean_CheckedChanged);
			// 
			// cbAuto
			// 
			this.cbAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAuto.AutoSize = true;
			this.cbAuto.Location = new System.Drawing.Point(201, 16);
			this.cbAuto.Name = "cbAuto";
			this.cbAuto.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.cbAuto.Size = new System.Drawing.Size(48, 17);
			this.cbAuto.TabIndex = 6;
			this.cbAuto.Text = "Auto";
			this.cbAuto.UseVisualStyleBackColor = true;
			this.cbAuto.Visible = false;
			this.cbAuto.CheckedChanged += new System.EventHandler(this.CbAuto_CheckedChanged);
			// 
			// UcParamValue
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbAuto);
			this.Controls.Add(this.cbBoolean);
			this.Controls.Add(this.btEdit);
			this.Controls.Add(this.cbNull);
			this.Controls.Add(this.tbValue);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.labelName);
			this.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.Name = "UcParamValue";
			this.Size = new System.Drawing.Size(252, 57);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.CheckBox cbNull;
		private System.Windows.Forms.Button btEdit;
		private System.Windows.Forms.CheckBox cbBoolean;
		private System.Windows.Forms.CheckBox cbAuto;
	}
}
