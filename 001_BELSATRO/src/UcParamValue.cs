/*
 * Edits one ParamValue. The constructor copies the value into a text box, or into a check box for
 * bool and nullable bool, and shows NULL and Auto options from the value's flags. Edits stay in
 * the controls until Commit writes them back, either on request or on Validated when AutoCommit is
 * set. Checking NULL stores the shown text and bool caption in the controls' Tag properties, and
 * unchecking brings them back. The edit button opens a FormParams dialog with the device passed to
 * SetSiLADevice.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using SeltaNia.API;
using SeltaNia.Response;

namespace BELSATRO
{
	public partial class UcParamValue : UserControl, IParamValue
	{
		private readonly ParamValue _paramValue;
		/// <summary>
		/// Set for bool and nullable bool, so that Commit reads the check box instead of the text
		/// box.
		/// </summary>
		private readonly bool _isBoolean;
		private ISiLADevice _device;

		public bool AutoCommit { get; set; }

		public ParamValue ParamValue => _paramValue;

		/// <exception cref="ArgumentNullException"><paramref name="paramValue"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException">
		///   <list type="table">
		///     <item>
		///       <paramref name="paramValue"/> is marked not nillable, but its <see cref="ParamValue.Value"/> is <see langword="null"/>.
		///     </item>
		///   </list>
		/// </exception>
		public UcParamValue(ParamValue paramValue)
		{
			_paramValue = paramValue ?? throw new ArgumentNullException(nameof(paramValue));

			// Checked before InitializeComponent, so a null value that is not allowed throws
			// before any child controls exist.
			if (paramValue.NotNillable && paramValue.Value == null)
			{
				throw new ArgumentException("Value is NULL but marked as not nullable.");
			}

			InitializeComponent();

			Validated += UcParamValue_Validated;

			if (paramValue.Value == null)
			{
				// Setting Checked raises CbNull_CheckedChanged, which stores the still-empty text
				// in Tag and shows NULL.
				cbNull.Checked = true;
			}
			else
			{
				tbValue.Text = paramValue.Value;
			}

			labelName.Text = paramValue.NameAndType.Item1;
			labelType.Text = paramValue.NameAndType.Item2.Name;

			if (paramValue.NameAndType.Item2 == typeof(bool))
			{
				_isBoolean = true;
				cbBoolean.Visible = true;
				cbBoolean.Checked = Convert.ToBoolean(paramValue.Value, CultureInfo.InvariantCulture);
				// Called directly because Checked may stay at its default false, in which case the
				// event would not fire to set the captions.
				CbBoolean_CheckedChanged(null, null);
				tbValue.Visible = false;
			}

			// Nullable
			if (paramValue.NameAndType.Item2.IsValueType)
			{
				// Returns null for plain value types such as int, which therefore hide the NULL
				// option.
				Type underlyingType = Nullable.GetUnderlyingType(paramValue.NameAndType.Item2);
				if (underlyingType == null)
				{
					cbNull.Visible = false;
				}
				else
				{
					labelType.Text = @"Nullable " + underlyingType.Name;
					cbNull.Visible = true;

					if (underlyingType == typeof(bool))
					{
						_isBoolean = true;
						cbBoolean.Visible = true;
						cbBoolean.Checked = Convert.ToBoolean(paramValue.Value, CultureInfo.InvariantCulture);
						// A null value converts to false, and skipping the call keeps the NULL
						// caption that CbNull_CheckedChanged set.
						if (paramValue.Value != null) CbBoolean_CheckedChanged(null, null);
						tbValue.Visible = false;
					}
				}
			}

			if (paramValue.NameAndType.Item2 != typeof(string))
			{
				btEdit.Enabled = false;
			}

			if (paramValue.HasAuto)
			{
				cbAuto.Visible = true;
			}

			if (paramValue.IsAuto)
			{
				cbAuto.Checked = true;
			}

			if (paramValue.NotNillable)
			{
				cbNull.Visible = false;
			}

			if (string.Equals(@"password", paramValue.NameAndType.Item1, StringComparison.OrdinalIgnoreCase))
			{
				tbValue.UseSystemPasswordChar = true;
			}
		}

		private void UcParamValue_Validated(object sender, EventArgs e)
		{
			if (AutoCommit)
			{
				Commit();
			}
		}

		public void SetSiLADevice(ISiLADevice device)
		{
			_device = device;
		}

		public void EnableEditButton()
		{
			SuspendLayout();

			// Shrinks the box from 246 to 208 pixels, so it ends at x 211, before the 31-pixel
			// button at x 218.
			tbValue.Size = new System.Drawing.Size(208, 20);
			btEdit.Visible = true;
			btEdit.Enabled = true;

			ResumeLayout();
		}

		public void Commit()
		{
			// NULL takes priority. Booleans are stored as bool.ToString(), "True" or "False", and
			// IsAuto is written in every case.
			if (cbNull.Checked)
			{
				_paramValue.Value = null;
			}
			else if (_isBoolean)
			{
				_paramValue.Value = cbBoolean.Checked.ToString();
			}
			else
			{
				_paramValue.Value = tbValue.Text;
			}

			_paramValue.IsAuto = cbAuto.Checked;
		}

		public string GetName()
		{
			return _paramValue.NameAndType.Item1;
		}

		private void CbNull_CheckedChanged(object sender, EventArgs e)
		{
			if (cbNull.Checked)
			{
				btEdit.Enabled = false;

				// Stored so that unchecking NULL restores the earlier text. Tag is cleared on
				// restore.
				tbValue.Tag = tbValue.Text;
				tbValue.Text = @"NULL";
				tbValue.Enabled = false;

				cbBoolean.Tag = cbBoolean.Checked.ToString();
				cbBoolean.Text = @"NULL";
				cbBoolean.Enabled = false;
			}
			else
			{
				btEdit.Enabled = true;

				tbValue.Text = tbValue.Tag as string;
				tbValue.Tag = null;
				// Keeps the box disabled while Auto is checked, the same rule
				// CbAuto_CheckedChanged applies.
				tbValue.Enabled = !cbAuto.Checked;

				cbBoolean.Text = cbBoolean.Tag as string;
				cbBoolean.Tag = null;
				cbBoolean.Enabled = true;
			}
		}

		private void CbAuto_CheckedChanged(object sender, EventArgs e)
		{
			tbValue.Enabled = !cbAuto.Checked;
		}

		private void BtEdit_Click(object sender, EventArgs e)
		{
			FormParams dlg;

			// Only these two parameter names open a dialog. For any other name the button does
			// nothing.
			if (_paramValue.NameAndType.Item1 == @"paramsXML")
			{
				dlg = new FormParams(_device, FormParams.Kind.Parameter, tbValue.Text);
			}
			else if (_paramValue.NameAndType.Item1 == @"configXML")
			{
				dlg = new FormParams(_device, FormParams.Kind.Configuration, tbValue.Text);
			}
			else
			{
				return;
			}

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Only the returned text is used, and only after OK. The out value is discarded.
				tbValue.Text = dlg.GetParameterSet(out _);
			}

			dlg.Dispose();
		}

		private void CbBoolean_CheckedChanged(object sender, EventArgs e)
		{
			if (cbBoolean.Checked)
			{
				cbBoolean.Text = @"True";
				tbValue.Text = @"true";
			}
			else
			{
				cbBoolean.Text = @"False";
				tbValue.Text = @"false";
			}
		}
	}
}
