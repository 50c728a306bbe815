/*
 * Shows the trip report kept in the user's CSV store file and lets the user hand one trip's start
 * or stop time back to the caller. InitReport fills the list once the form is built. The Start and
 * Stop buttons parse the selected row's Start or Stop cell into selectedTime and only then raise
 * StartSelected or StopSelected, so a handler reads selectedTime from this form. Closing the form
 * is passed on as FormClosed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace travelog
{
	/// <summary>
	/// The trip report: one row a trip, its start and stop with the place of each. Start and Stop
	/// hand the chosen row's time to Form1 through selectedTime.
	/// </summary>
	public class ReportForm : System.Windows.Forms.Form
	{
		System.ComponentModel.Container components;
		ListView listViewReport;
		ColumnHeader columnHeaderStart;
		ColumnHeader columnHeaderFrom;
		ColumnHeader columnHeaderStop;
		ColumnHeader columnHeaderTo;
		Button buttonStart;
		Button buttonStop;

		public DateTime selectedTime;

		public ReportForm() {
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
			this.listViewReport = new System.Windows.Forms.ListView();
			this.columnHeaderStart = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFrom = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderStop = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTo = new System.Windows.Forms.ColumnHeader();
			this.buttonStart = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewReport
			// 
			this.listViewReport.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right));
			this.listViewReport.Columns.AddRange(new ColumnHeader[] {
																this.columnHeaderStart,
																this.columnHeaderFrom,
																this.columnHeaderStop,
																this.columnHeaderTo});
			this.listViewReport.FullRowSelect = true;
			this.listViewReport.GridLines = true;
			this.listViewReport.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listViewReport.HideSelection = false;
			this.listViewReport.Location = new System.Drawing.Point(0, 0);
			this.listViewReport.MultiSelect = false;
			this.listViewReport.Name = "listViewReport";
			this.listViewReport.Size = new System.Drawing.Size(552, 236);
			this.listViewReport.TabIndex = 0;
			this.listViewReport.View = View.Details;
			// 
			// columnHeaderStart
			// 
			this.columnHeaderStart.Text = "Start";
			this.columnHeaderStart.Width = 120;
			// 
			// columnHeaderFrom
			// 
			this.columnHeaderFrom.Text = "From";
			this.columnHeaderFrom.Width = 150;
			// 
			// columnHeaderStop
			// 
			this.columnHeaderStop.Text = "Stop";
			this.columnHeaderStop.Width = 120;
			// 
			// columnHeaderTo
			// 
			this.columnHeaderTo.Text = "To";
			this.columnHeaderTo.Width = 150;
			// 
			// buttonStart
			// 
			this.buttonStart.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonStart.Location = new System.Drawing.Point(376, 244);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.TabIndex = 1;
			this.buttonStart.Text = "Start";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// buttonStop
			// 
			this.buttonStop.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonStop.Location = new System.Drawing.Point(464, 244);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.TabIndex = 2;
			this.buttonStop.Text = "Stop";
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// ReportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 276);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.listViewReport);
			this.MinimumSize = new System.Drawing.Size(400, 200);
			this.Name = "ReportForm";
			this.Text = "ReportForm";
			this.Closed += new System.EventHandler(this.ReportForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists the user's report file: start time, street, city, region, stop time, street, city,
		/// region, each field ending in a comma.
		/// </summary>
		public void InitReport(TravelogUser user, string home) {
			string report = GpsDevice.StorePath(user, home, ".csv");
			string[] f;

			// A missing report file leaves the list empty.
			if (!File.Exists(report)) return;

			foreach (string line in File.ReadAllLines(report)) {
				// Each line must split into at least eight fields or f[7] throws; the place cells
				// drop empty parts at the ends, so "9:00,,Paris,France,..." shows From as "Paris
				// France".
				f = line.Split(',');
				listViewReport.Items.Add(new ListViewItem(new string[] {
					f[0], (f[1] + " " + f[2] + " " + f[3]).Trim(), f[4], (f[5] + " " + f[6] + " " + f[7]).Trim()}));
			}
		}
		private void buttonStart_Click(object sender, System.EventArgs e) {
			if (listViewReport.SelectedItems.Count == 0) return;
			// Cell 0 is the Start column; DateTime.Parse throws if its text isn't a date.
			selectedTime = DateTime.Parse(listViewReport.SelectedItems[0].SubItems[0].Text);
			if (StartSelected != null) StartSelected(this, e);
		}
		private void buttonStop_Click(object sender, System.EventArgs e) {
			if (listViewReport.SelectedItems.Count == 0) return;
			selectedTime = DateTime.Parse(listViewReport.SelectedItems[0].SubItems[2].Text);
			if (StopSelected != null) StopSelected(this, e);
		}
		private void ReportForm_Closed(object sender, System.EventArgs e) {
			if (FormClosed != null) FormClosed(sender, e);
		}
		public event System.EventHandler StartSelected;
		public event System.EventHandler StopSelected;
		public event System.EventHandler FormClosed;
	}
}
