using System;
using System.Collections;
using System.Windows.Forms;

namespace travelog
{
	/// <summary>
	/// The speed graph's records: the user's store, sampled 2048 times over the span shown.
	/// </summary>
	public partial class SpeedForm
	{
		ArrayList points;

		public void InitSpeedForm(TravelogUser user, string home) {
			travelogUser = user;
			this.home = home;
			points = GpsDevice.ReadPoints(GpsDevice.StorePath(user, home, ".gps"));

			earliestTime = latestTime = (points.Count > 0) ? (points[0] as GpsPoint).time : DateTime.Today;
			foreach (GpsPoint p in points) {
				if (p.time < earliestTime) earliestTime = p.time;
				if (p.time > latestTime) latestTime = p.time;
			}

			calibrate();
			hScrollBar1.Value = 0;
			hScrollBar1_ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The time under pixel x of pictureBox1, as pictureBox1_Click reckons it.
		/// </summary>
		DateTime timeAt(int x) {
			return startingTime.AddTicks(ts.Ticks * Math.Max(x - x_indent, 0) / limit);
		}

		private void hScrollBar1_ValueChanged(object sender, System.EventArgs e) {
			int j;

			startingTime = earliestTime.AddMinutes(hScrollBar1.Value);
			endingTime = startingTime.Add(ts);
			labelStartTime.Text = startingTime.ToString();
			// The span before the first and after the last record stays grey.
			lp = 0f;
			rp = Math.Max(0f, Math.Min(1f, (float) (endingTime.Ticks - latestTime.Ticks) / ts.Ticks));

			Array.Clear(speed, 0, speed.Length);
			Array.Clear(running, 0, running.Length);
			Array.Clear(invalid, 0, invalid.Length);
			foreach (GpsPoint p in points) {
				if (p.time < startingTime || p.time >= endingTime) continue;
				j = (int) ((p.time.Ticks - startingTime.Ticks) * speed.Length / ts.Ticks);
				speed[j] = Math.Max(speed[j], (float) p.speed);
				running[j] |= p.ignition_on;
				invalid[j] |= !p.valid_location;
			}

			pictureBox1.Invalidate();
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e) {
			if (limit == 0) return;
			labelXY.Text = timeAt(e.X).ToString() + "   speed " + speed[Math.Max(e.X - x_indent, 0) * speed.Length / limit].ToString("F0");
		}

		private void pictureBox1_MouseLeave(object sender, System.EventArgs e) {
			labelXY.Text = "";
		}

		/// <summary>
		/// Selects the record with a valid location nearest the time where the pointer was pressed.
		/// </summary>
		private void pictureBox1_DoubleClick(object sender, System.EventArgs e) {
			DateTime t = timeAt(mouseX);
			int nearest = -1;

			for (int i = 0; i < points.Count; i++) {
				if (!(points[i] as GpsPoint).valid_location) continue;
				if (nearest < 0 || Math.Abs(((points[i] as GpsPoint).time - t).Ticks) < Math.Abs(((points[nearest] as GpsPoint).time - t).Ticks))
					nearest = i;
			}
			if (nearest < 0) return;

			selectedTime = (points[nearest] as GpsPoint).time;
			selectedPosition = (long) nearest * GpsDevice.RecordSize;
			raise_TimeSelected(this, e);
		}
	}
}
