using System;
using System.Drawing;
using System.Windows.Forms;

namespace travelog
{
	/// <summary>
	/// Summary description for PointsDisplayForm.
	/// </summary>
	public partial class PointsDisplayForm : System.Windows.Forms.Form
	{
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ListView listViewPoints;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public PointsDisplayForm() {
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		this.listViewPoints = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
		this.SuspendLayout();
		// 
		// listViewPoints
		// 
		this.listViewPoints.Columns.AddRange(new ColumnHeader[] {
																this.columnHeader1,
																this.columnHeader2,
																this.columnHeader3,
																this.columnHeader4});
		this.listViewPoints.Dock = DockStyle.Fill;
		this.listViewPoints.GridLines = true;
		this.listViewPoints.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.listViewPoints.Location = new Point(0, 0);
		this.listViewPoints.Name = "listViewPoints";
		this.listViewPoints.Size = new Size(400, 273);
		this.listViewPoints.TabIndex = 0;
		this.listViewPoints.View = View.Details;
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "DateTime";
		this.columnHeader1.Width = 152;
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "Speed";
		// 
		// columnHeader3
		// 
		this.columnHeader3.Text = "Latitude";
		this.columnHeader3.Width = 90;
		// 
		// columnHeader4
		// 
		this.columnHeader4.Text = "Longitude";
		this.columnHeader4.Width = 92;
		// 
		// PointsDisplayForm
		// 
		this.AutoScaleBaseSize = new Size(5, 13);
		this.ClientSize = new Size(400, 273);
		this.Controls.Add(listViewPoints);
		this.Name = "PointsDisplayForm";
		this.Text = "PointsDisplayForm";
		this.ResumeLayout(false);
		}
		#endregion
	}
}
