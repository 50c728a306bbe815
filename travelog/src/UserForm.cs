/*
 * Modal dialog that edits a TravelogUser's name, serial number and symbol. EditUser copies the
 * user's values into the controls, shows the dialog, and writes them back only when it closes with
 * OK, which the OK button and Enter give; Cancel or Escape leaves the user unchanged. The symbol
 * box holds 0..31 through its Maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace travelog
{
	/// <summary>
	/// The Add User and Edit User dialog: name, serial number and symbol (0..31).
	/// </summary>
	public class UserForm : System.Windows.Forms.Form
	{
		System.ComponentModel.Container components;
		Label labelName;
		Label labelSerialNumber;
		Label labelSymbol;
		TextBox textBoxName;
		NumericUpDown numericUpDownSerialNumber;
		NumericUpDown numericUpDownSymbol;
		Button buttonOK;
		Button buttonCancel;

		public UserForm() {
			InitializeComponent();
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelName = new System.Windows.Forms.Label();
			this.labelSerialNumber = new System.Windows.Forms.Label();
			this.labelSymbol = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.numericUpDownSerialNumber = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownSymbol = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 12);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(88, 16);
			this.labelName.Text = "Name:";
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Location = new System.Drawing.Point(8, 40);
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(88, 16);
			this.labelSerialNumber.Text = "Serial number:";
			// 
			// labelSymbol
			// 
			this.labelSymbol.Location = new System.Drawing.Point(8, 68);
			this.labelSymbol.Name = "labelSymbol";
			this.labelSymbol.Size = new System.Drawing.Size(88, 16);
			this.labelSymbol.Text = "Symbol:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(104, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(160, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// numericUpDownSerialNumber
			// 
			this.numericUpDownSerialNumber.Location = new System.Drawing.Point(104, 36);
			this.numericUpDownSerialNumber.Maximum = new decimal(new int[] {-1, 0, 0, 0});
			this.numericUpDownSerialNumber.Name = "numericUpDownSerialNumber";
			this.numericUpDownSerialNumber.Size = new System.Drawing.Size(160, 20);
			this.numericUpDownSerialNumber.TabIndex = 1;
			// 
			// numericUpDownSymbol
			// 
			this.numericUpDownSymbol.Location = new System.Drawing.Point(104, 64);
			this.numericUpDownSymbol.Maximum = new decimal(new int[] {31, 0, 0, 0});
			this.numericUpDownSymbol.Name = "numericUpDownSymbol";
			this.numericUpDownSymbol.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownSymbol.TabIndex = 2;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(108, 96);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(189, 96);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// UserForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(272, 128);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelSerialNumber);
			this.Controls.Add(this.labelSymbol);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.numericUpDownSerialNumber);
			this.Controls.Add(this.numericUpDownSymbol);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserForm";
			this.Text = "User";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the user's name, serial number and symbol; OK writes them back to the user.
		/// </summary>
		public bool EditUser(TravelogUser user) {
			textBoxName.Text = user.Name;
			// Setting Value outside the box's Minimum..Maximum throws ArgumentOutOfRangeException,
			// so a negative serial number or a symbol above 31 fails here.
			numericUpDownSerialNumber.Value = user.SerialNumber;
			numericUpDownSymbol.Value = user.Symbol;

			if (ShowDialog() != DialogResult.OK) return false;

			// Mono's NumericUpDown can miss a box's first edit and keep its old Value; writing the typed text
			// back makes the box parse it and hold it to its range.
			foreach (NumericUpDown box in new NumericUpDown[] {numericUpDownSerialNumber, numericUpDownSymbol}) {
				string typed = box.Text;
				// Clearing first makes the next assignment a real change of Text.
				box.Text = "";
				box.Text = typed;
			}
			user.Name = textBoxName.Text;
			user.SerialNumber = numericUpDownSerialNumber.Value;
			user.Symbol = (int) numericUpDownSymbol.Value;
			return true;
		}
	}
}
