/*
 * Draws a speed-over-time chart for one user. Three 2048-bin arrays (speed, running and invalid)
 * cover the visible window, and the paint handler maps those bins onto the picture box's pixel
 * columns: it shades running and invalid stretches and plots the peak speed per column. A zoom
 * level from 1 to 7 lets calibrate pick the gridline count, time per gridline, label format and
 * scroll steps in minutes. The zoom buttons and right-click call calibrate and then the scroll
 * handler. The scroll bar's Value counts minutes from the earliest record.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;

namespace travelog	
{
	/// <summary>
	/// Summary description for SpeedForm.
	/// </summary>
	public partial class SpeedForm : System.Windows.Forms.Form
	{
		System.ComponentModel.Container components;
		HScrollBar hScrollBar1;
		Label labelStartTime;
		Label labelXY;
		PointsDisplayForm pointsDisplayForm;
		System.Windows.Forms.Button buttonPoints;
		Button buttonZoomIn;
		Button buttonZoomOut;
		PictureBox pictureBox1;

		public DateTime selectedTime;
		public long selectedPosition;

		/// <summary>
		/// int.MinValue means no button has been pressed on the chart yet; MouseDown stores
		/// position and button here because pictureBox1_Click's EventArgs carry neither.
		/// </summary>
		int mouseX = int.MinValue;
		int mouseY = int.MinValue;
		MouseButtons mouseButton = MouseButtons.None;

		private TravelogUser travelogUser;
		DateTime startingTime;
		DateTime endingTime;
		DateTime earliestTime;
		DateTime latestTime;
		/// <summary>
		/// Each array splits the shown time window into 2048 equal bins, and paint scales pixel
		/// columns onto these indices, so all three must keep this length.
		/// </summary>
		float[] speed = new float[2048];
		bool[] running = new bool[2048];
		bool[] invalid = new bool[2048];
		/// <summary>
		/// Ranges from 1 (one-minute gridlines) to 7 (31-day gridlines); the zoom buttons keep it
		/// in range and disable themselves at either end.
		/// </summary>
		int zoomlevel = 5;
		TimeSpan span;
		/// <summary>
		/// Whole window width in time, bins + 1 gridline spans, set by calibrate.
		/// </summary>
		TimeSpan ts;
		int bins;
		int x_indent;
		int y_indent;
		/// <summary>
		/// Pixel width covered by the gridline steps, recomputed on every paint and reused by the
		/// click handler to turn a pixel offset into time.
		/// </summary>
		int limit;
		string xString;
		/// <summary>
		/// Fractions of the plot width shaded light gray from the left and from the right edge.
		/// </summary>
		float lp = 1f;
		float rp = 0f;

		ArrayList hoursList = new ArrayList();
		string home;
		public SpeedForm() {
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.buttonZoomIn = new System.Windows.Forms.Button();
			this.buttonZoomOut = new System.Windows.Forms.Button();
			this.labelStartTime = new System.Windows.Forms.Label();
			this.labelXY = new System.Windows.Forms.Label();
			this.buttonPoints = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
			this.pictureBox1.Location = new System.Drawing.Point(16, 48);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(520, 200);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.hScrollBar1.Location = new System.Drawing.Point(8, 268);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(528, 16);
			this.hScrollBar1.TabIndex = 1;
			this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			this.buttonZoomIn.Location = new System.Drawing.Point(376, 16);
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.TabIndex = 2;
			this.buttonZoomIn.Text = "Zoom In";
			this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			this.buttonZoomOut.Location = new System.Drawing.Point(464, 16);
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.TabIndex = 3;
			this.buttonZoomOut.Text = "Zoom Out";
			this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
			// 
			// labelStartTime
			// 
			this.labelStartTime.Location = new System.Drawing.Point(24, 16);
			this.labelStartTime.Name = "labelStartTime";
			this.labelStartTime.Size = new System.Drawing.Size(136, 14);
			this.labelStartTime.TabIndex = 4;
			this.labelStartTime.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelXY
			// 
			this.labelXY.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right))));
			this.labelXY.Location = new System.Drawing.Point(16, 254);
			this.labelXY.Name = "labelXY";
			this.labelXY.Size = new System.Drawing.Size(520, 14);
			this.labelXY.TabIndex = 5;
			this.labelXY.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// buttonPoints
			// 
			this.buttonPoints.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			this.buttonPoints.Enabled = false;
			this.buttonPoints.Location = new System.Drawing.Point(328, 16);
			this.buttonPoints.Name = "buttonPoints";
			this.buttonPoints.Size = new System.Drawing.Size(32, 23);
			this.buttonPoints.TabIndex = 6;
			this.buttonPoints.Text = "pts";
			this.buttonPoints.Visible = false;
			this.buttonPoints.Click += new System.EventHandler(this.buttonPoints_Click);
			// 
			// SpeedForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 293);
			this.Controls.Add(this.buttonPoints);
			this.Controls.Add(this.labelXY);
			this.Controls.Add(this.labelStartTime);
			this.Controls.Add(this.buttonZoomOut);
			this.Controls.Add(this.buttonZoomIn);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.pictureBox1);
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "SpeedForm";
			this.Text = "SpeedForm";
			this.Closed += new System.EventHandler(this.SpeedForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e) {
			mouseX = e.X;
			mouseY = e.Y;
			mouseButton = e.Button;
		} 
		/// <summary>
		/// Passes the Closed notification on to FormClosed subscribers with the same sender and
		/// arguments.
		/// </summary>
		private void SpeedForm_Closed(object sender, System.EventArgs e) {
			FormClosed(sender, e);
		}

		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			Pen p = null;
			Font drawFont = null;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;

			p = new Pen(Color.Black);

			e.Graphics.DrawRectangle(p, 0, 0, pictureBox1.Width - 1, pictureBox1.Height - 1);
			p.Color = Color.Green;
			DateTime workingTime = startingTime;

			drawFont = new Font("Courier New", 8);
			// The width of "100", the widest Y label, sets the left margin; the font height sets
			// the bottom margin for X labels.
			SizeF size = e.Graphics.MeasureString("100", drawFont);
			x_indent = Convert.ToInt32(size.Width);
			y_indent = drawFont.Height;

			// Background
			e.Graphics.FillRectangle(Brushes.LightGray, x_indent, 1, Convert.ToInt32(lp * (pictureBox1.Width - x_indent)), pictureBox1.Height - y_indent);
			e.Graphics.FillRectangle(Brushes.LightGray, pictureBox1.Width - 1 - Convert.ToInt32(rp * (pictureBox1.Width - x_indent)), 1, Convert.ToInt32(rp * (pictureBox1.Width - x_indent)), pictureBox1.Height - y_indent);

			int indent;
			// Steps through gridlines exactly like the X-axis loop below so limit matches the
			// drawn grid; e.g. width 520, x_indent 18, bins 7 gives step 71, indent stops at 586,
			// limit 568.
			for (indent = x_indent; indent < pictureBox1.Width; indent += ((pictureBox1.Width - x_indent - 1) / bins)) {}
			limit = indent - x_indent;
			int i;
			bool worthColoring;
			for (i = 0; i < pictureBox1.Width - x_indent - 1; i++) {
				// Column i covers bins from i*2048/limit up to but not including ub; with limit
				// 568, column 0 covers bins 0 to 3. Since i stays below limit, ub never exceeds
				// 2048.
				int ub = (int) Math.Ceiling(2048.0 * (i + 1) / limit);
				worthColoring = false;
				for (int j = i * 2048 / limit; j < ub; j++) {
					worthColoring |= running[j];
				}
				if (!worthColoring) continue;
				int startx = i;
				// Extends the stretch while following columns still hold a running bin, so each
				// stretch is one rectangle; the outer i++ then skips the column that ended it.
				for (i = i+1; i < pictureBox1.Width - x_indent - 1; i++) {
					ub = (int) Math.Ceiling(2048.0 * (i + 1) / limit);
					worthColoring = false;
					for (int j = i * 2048 / limit; j < ub; j++) {
						worthColoring |= running[j];
					}
					if (!worthColoring) break;
				}
				e.Graphics.FillRectangle(Brushes.LightGreen, x_indent + startx, 1, i - startx, pictureBox1.Height - y_indent);
			}

			// Same merging pass, painted light pink over the green for bins flagged invalid.
			for (i = 0; i < pictureBox1.Width - x_indent - 1; i++) {
				int ub = (int) Math.Ceiling(2048.0 * (i + 1) / limit);
				worthColoring = false;
				for (int j = i * 2048 / limit; j < ub; j++) {
					worthColoring |= invalid[j];
				}
				if (!worthColoring) continue;
				int startx = i;
				for (i = i+1; i < pictureBox1.Width - x_indent - 1; i++) {
					ub = (int) Math.Ceiling(2048.0 * (i + 1) / limit);
					worthColoring = false;
					for (int j = i * 2048 / limit; j < ub; j++) {
						worthColoring |= invalid[j];
					}
					if (!worthColoring) break;
				}
				e.Graphics.FillRectangle(Brushes.LightPink, x_indent + startx, 1, i - startx, pictureBox1.Height - y_indent);
			}

			// X-axis
			for (indent = x_indent; indent < pictureBox1.Width; indent += ((pictureBox1.Width - x_indent - 1) / bins)) {
				e.Graphics.DrawLine(p, indent, 0, indent, pictureBox1.Height - 1 - y_indent);
				// Labels each gridline with its time, starting at startingTime and advancing one
				// span per line in the xString format.
				e.Graphics.DrawString(workingTime.ToString(xString), drawFont, Brushes.Black, Convert.ToSingle(indent), Convert.ToSingle(pictureBox1.Height - 1 - y_indent), sf);
				workingTime = workingTime.Add(span);
			}

			// Y-axis
			int vlevel;
			int y_pos = 0;
			int value = 0;
			// Steps up from the bottom axis in tenths of the plot height, labelled 10, 20 and so
			// on with the bottom line bare; afterwards y_pos holds the topmost line.
			for (vlevel = y_indent; vlevel < pictureBox1.Height; vlevel += ((pictureBox1.Height - 1 - y_indent) / 10)) {
				y_pos = pictureBox1.Height - vlevel;
				e.Graphics.DrawLine(p, x_indent, y_pos, pictureBox1.Width - 1, y_pos);
				if (value != 0) {
					e.Graphics.DrawString(value.ToString(), drawFont, Brushes.Black, 0, Convert.ToSingle(y_pos - y_indent / 2));
				}
				value+=10;
			}

			// Plot
			Point[] linePts = new Point[pictureBox1.Width - x_indent];
			for (int valuesCounter = 0; valuesCounter < pictureBox1.Width - x_indent; valuesCounter++) {
				float maxValue = 0;
				// Takes the highest speed among the bins under this column, so short peaks stay
				// visible when many bins share a pixel.
				for (int w = valuesCounter * 2048 / limit; w < Math.Ceiling(2048.0 * (valuesCounter + 1) / limit); w++) {
					maxValue = (speed[w] > maxValue)?(speed[w]):(maxValue);
				}
				// Maps speed 100 to the top gridline y_pos and 0 to the bottom axis at Height - 1
				// - y_indent.
				linePts[valuesCounter] = new Point(valuesCounter + x_indent, y_pos + Convert.ToInt32(((100.0 - maxValue) * (pictureBox1.Height - 1 - y_pos - y_indent)) / 100.0));
			}
			p.Color = Color.Black;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.DrawLines(p, linePts);
			e.Graphics.SmoothingMode = SmoothingMode.None;

			p.Dispose();
			drawFont.Dispose();
			sf.Dispose();
		}  

		/// <summary>
		/// Redraws on resize because every layout value is derived in the paint handler.
		/// </summary>
		private void pictureBox1_SizeChanged(object sender, System.EventArgs e) {
			pictureBox1.Invalidate();
		}
		/// <summary>
		/// calibrate runs before the ValueChanged handler is called so the new span, bins and
		/// scroll limits are already in place.
		/// </summary>
		private void buttonZoomIn_Click(object sender, System.EventArgs e) {
			if (zoomlevel <= 1) return;
			buttonZoomOut.Enabled = true;
			zoomlevel--;
			if (zoomlevel == 1) buttonZoomIn.Enabled = false;
			calibrate();
			// Fire an artificial ValueChanged event
			hScrollBar1_ValueChanged(sender, e);
		}
		private void buttonZoomOut_Click(object sender, System.EventArgs e) {
			if (zoomlevel >= 7) return;
			buttonZoomIn.Enabled = true;
			zoomlevel++;
			if (zoomlevel == 7) buttonZoomOut.Enabled = false;
			calibrate();
			// Fire an artificial ValueChanged event
			hScrollBar1_ValueChanged(sender, e);
		}
		private void calibrate() {
			// Span ticks are 100 ns each: 6000000000 is ten minutes, 6048000000000 a week, 26784000000000 31 days.
			// SmallChange and LargeChange are in minutes, e.g. 1440 is one day.
			switch (zoomlevel) {
				case 1:
					bins = 10;
					span = new TimeSpan(TimeSpan.TicksPerMinute);
					xString = "HH:mm";
					hScrollBar1.SmallChange = 1;
					hScrollBar1.LargeChange = 6;
					break;
				case 2:
					bins = 6;
					span = new TimeSpan(6000000000);
					xString = "HH:mm";
					hScrollBar1.SmallChange = 10;
					hScrollBar1.LargeChange = 60;
					break;
				case 3:
					bins = 6;
					span = new TimeSpan(TimeSpan.TicksPerHour);
					xString = "HH:mm";
					hScrollBar1.SmallChange = 60;
					hScrollBar1.LargeChange = 360;
					break;
				case 4:
					bins = 24;
					span = new TimeSpan(TimeSpan.TicksPerHour);
					xString = "HH";
					hScrollBar1.SmallChange = 60;
					hScrollBar1.LargeChange = 1440;
					break;
				case 5:
					bins = 7;
					span = new TimeSpan(TimeSpan.TicksPerDay);
					xString = "MMM d";
					hScrollBar1.SmallChange = 1440;
					hScrollBar1.LargeChange = 10080;
					break;
				case 6:
					bins = 4;
					span = new TimeSpan(6048000000000);
					xString = "MMM d";
					hScrollBar1.SmallChange = 10080;
					hScrollBar1.LargeChange = 40320;
					break;
				case 7:
					bins = 12;
					span = new TimeSpan(26784000000000);
					xString = "MMM";
					hScrollBar1.SmallChange = 44640;
					hScrollBar1.LargeChange = 525600;
					break;
			}
			// One span more than the gridline count, e.g. zoom 5 gives 8 days.
			ts = new TimeSpan((bins + 1) * span.Ticks);
			// A scroll bar's highest reachable Value is Maximum - LargeChange + 1, so adding
			// LargeChange - 1 lets Value reach the full minute count between earliest and latest
			// record.
			hScrollBar1.Maximum = (int) ((latestTime.Subtract(earliestTime)).TotalMinutes + hScrollBar1.LargeChange - 1);
		}
		private void buttonPoints_Click(object sender, System.EventArgs e) {
			// Each click opens a new modeless list window; earlier ones stay open.
			pointsDisplayForm = new PointsDisplayForm();
			pointsDisplayForm.Text = travelogUser.Name;
			pointsDisplayForm.InitPointsDisplayForm(travelogUser, home);
			pointsDisplayForm.Show();
		}
		private void pictureBox1_Click(object sender, System.EventArgs e) {
			// Only a right-click zooms in around the clicked time; the button comes from the
			// preceding MouseDown.
			if (mouseButton != MouseButtons.Right) return;
			int newValue;
			// Scales the pixel offset from the left margin by ts / limit: with limit 568 at zoom
			// 5, a click 284 pixels in lands 4 days after startingTime. It is computed before
			// zooming, which changes ts.
			DateTime newStartingTime = startingTime.AddTicks(ts.Ticks * (mouseX - x_indent) / limit);
			buttonZoomIn_Click(sender, e);

			newValue = (int) ((newStartingTime.Subtract(earliestTime)).TotalMinutes);
			// A click left of the plot gives a negative offset, so it is clamped to the first
			// minute; one past the last record, to the highest reachable Value.
			if (newValue < 0) newValue = 0;
			if (newValue > hScrollBar1.Maximum - hScrollBar1.LargeChange + 1) newValue = hScrollBar1.Maximum - hScrollBar1.LargeChange + 1;
			hScrollBar1.Value = newValue;
		}
		public event System.EventHandler TimeSelected;
		/// <summary>
		/// Raises TimeSelected only when it has subscribers.
		/// </summary>
		protected void raise_TimeSelected(object sender, System.EventArgs e) { if (TimeSelected != null) TimeSelected(sender, e); }
		public event System.EventHandler FormClosed;
		protected void raise_FormClosed(object sender, System.EventArgs e) { if (FormClosed != null) FormClosed(sender, e); }
	}
}
