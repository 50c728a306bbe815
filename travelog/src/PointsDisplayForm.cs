using System.Windows.Forms;

namespace travelog
{
	public partial class PointsDisplayForm
	{
		/// <summary>
		/// Lists the user's records: time, speed, latitude, longitude.
		/// </summary>
		public void InitPointsDisplayForm(TravelogUser user, string home) {
			foreach (GpsPoint p in GpsDevice.ReadPoints(GpsDevice.StorePath(user, home, ".gps")))
				listViewPoints.Items.Add(new ListViewItem(new string[] {
					p.time.ToString(), p.speed.ToString("F1"), p.latitude.ToString("F5"), p.longitude.ToString("F5")}));
		}
	}
}
