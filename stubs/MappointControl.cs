// Stand-in for the map control itself, not the mapping program: a plain Control that draws the active
// map's view, raises the control's mouse, click, selection and redraw events on its sinks, keeps the
// plain properties, and opens, saves and prints maps as the stand-in's own files.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Interop.MapPoint
{
	[Guid("8f78d7fc-bae4-46a4-a79a-052356ab3dd4")]
	public class MappointControl : Control, IMappointCtrl, AxInterop.IEventSource
	{
		private readonly ArrayList sinks = new ArrayList();
		private readonly Toolbars toolbars = new Toolbars();
		private Map map;
		private string fullMapName = "";
		private object selection;

		public MappointControl()
		{
			BackColor = Color.Ivory;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public int BorderStyle { get; set; }
		public GeoPointer MousePointer { get; set; }
		public short Appearance { get; set; }
		public GeoPaneState PaneState { get; set; }
		public GeoUnits Units { get; set; }
		public string ActivePrinter { get; set; }
		public bool ItineraryVisible { get; set; }
		public tagREADYSTATE ReadyState { get { return tagREADYSTATE.READYSTATE_COMPLETE; } }
		public string Build { get { return "0"; } }
		public string Version { get { return "stand-in"; } }
		public Toolbars Toolbars { get { return toolbars; } }
		GeoMapRegion IMappointCtrl.Region { get { return GeoMapRegion.geoMapWorld; } }
		public Map ActiveMap { get { return map; } }

		/// <summary>
		/// The file the map was opened from or last saved to; "" before the first save.
		/// </summary>
		public string FullMapName { get { return fullMapName; } }

		/// <summary>
		/// Starts from the map file that Template names, unsaved.
		/// </summary>
		public Map NewMap(object Template)
		{
			return Show(Template as string, "");
		}

		public Map OpenMap(string FileName)
		{
			return Show(FileName, Path.GetFullPath(FileName));
		}

		private Map Show(string fileName, string fullName)
		{
			Map m = new Map(this);
			if (!string.IsNullOrEmpty(fileName)) m.Read(fileName);
			map = m;
			fullMapName = fullName;
			selection = null;
			Redraw(m);
			return m;
		}

		public void SaveMapAs(string FileName)
		{
			map.Write(FileName);
			fullMapName = Path.GetFullPath(FileName);
		}

		public void SaveMap()
		{
			map.Write(fullMapName);
		}

		public void CloseMap()
		{
			map = null;
			fullMapName = "";
			selection = null;
			Invalidate();
		}

		void AxInterop.IEventSource.Advise(object sink) { sinks.Add(sink); }

		void AxInterop.IEventSource.Unadvise(object sink) { sinks.Remove(sink); }

		private void Raise(Action<_IMappointCtrlEvents> raise)
		{
			foreach (_IMappointCtrlEvents sink in sinks.ToArray())
				raise(sink);
		}

		/// <summary>
		/// Repaints later and raises AfterRedraw now, on the calling thread.
		/// </summary>
		internal void Redraw(Map m)
		{
			if (m != map) return;
			Invalidate();
			Raise(s => s.AfterRedraw());
		}

		internal void Deselect(object item)
		{
			if (selection == item) selection = null;
		}

		private static int ButtonCode(MouseButtons b)
		{
			return b == MouseButtons.Left ? 1 : b == MouseButtons.Right ? 2 : b == MouseButtons.Middle ? 4 : 0;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Raise(s => s.MouseDown(ButtonCode(e.Button), 0, e.X, e.Y));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Raise(s => s.MouseMove(ButtonCode(e.Button), 0, e.X, e.Y));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Raise(s => s.MouseUp(ButtonCode(e.Button), 0, e.X, e.Y));
		}

		/// <summary>
		/// BeforeClick, then, unless a sink cancels, the nearest line or pushpin within a few pixels
		/// becomes the selection, with SelectionChange where that changed it.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			bool cancel = false;
			Raise(s => s.BeforeClick(ButtonCode(e.Button), 0, e.X, e.Y, ref cancel));
			if (cancel || map == null) return;

			object old = selection;
			double best = 5, distance;
			selection = null;
			foreach (Shape shape in map.Shapes)
				if (shape.Type == GeoShapeType.geoLine && (distance = SegmentDistance(e.Location, ToPoint(shape.begin), ToPoint(shape.end))) < best)
				{
					best = distance;
					selection = shape;
				}
			foreach (DataSet d in map.DataSets)
				foreach (Pushpin p in d.pins)
					if ((distance = SegmentDistance(e.Location, ToPoint(p.Location), ToPoint(p.Location))) < best)
					{
						best = distance;
						selection = p;
					}
			if (selection != old) Raise(s => s.SelectionChange(selection, old));
		}

		private static double SegmentDistance(Point p, Point a, Point b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
			double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
			return Math.Sqrt(Math.Pow(p.X - a.X - t * dx, 2) + Math.Pow(p.Y - a.Y - t * dy, 2));
		}

		private Point ToPoint(Location l)
		{
			return new Point(map.LocationToX(l), map.LocationToY(l));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics);
		}

		/// <summary>
		/// Lines in their colour and weight, text boxes, and pushpins as small marks with their names.
		/// </summary>
		private void Draw(Graphics g)
		{
			g.Clear(BackColor);
			if (map == null) return;
			using (Font font = new Font(FontFamily.GenericSansSerif, 6 + (int)map.MapFont))
			{
				foreach (Shape s in map.Shapes)
					using (Pen pen = new Pen(ColorTranslator.FromOle(s.Line.ForeColor), (float)s.Line.Weight))
					{
						if (s.Type == GeoShapeType.geoLine)
						{
							g.DrawLine(pen, ToPoint(s.begin), ToPoint(s.end));
							continue;
						}
						Rectangle r = new Rectangle(ToPoint(s.begin), new Size((int)s.width, (int)s.height));
						g.FillRectangle(Brushes.White, r);
						g.DrawRectangle(pen, r);
						g.DrawString(s.Text, font, Brushes.Black, r);
					}
				foreach (DataSet d in map.DataSets)
					foreach (Pushpin p in d.pins)
					{
						Point at = ToPoint(p.Location);
						g.FillEllipse(Brushes.DarkRed, at.X - 3, at.Y - 3, 7, 7);
						g.DrawString(p.Name, font, Brushes.Black, at.X + 5, at.Y - 7);
					}
			}
		}

		/// <summary>
		/// Writes the picture of the view as a PNG; with no file name, to the temp folder, printing the path.
		/// </summary>
		internal void Print(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = Path.Combine(Path.GetTempPath(), "map-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png");
				Console.WriteLine(fileName);
			}
			using (Bitmap b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
			{
				using (Graphics g = Graphics.FromImage(b))
					Draw(g);
				b.Save(fileName, ImageFormat.Png);
			}
		}

		/// <summary>
		/// The find dialog: an address typed as "street, city, region"; null on Cancel or an empty field.
		/// </summary>
		internal string AskAddress(string text)
		{
			using (Form f = new Form())
			{
				TextBox box = new TextBox();
				Button ok = new Button();
				Button cancel = new Button();
				box.Text = text;
				box.SetBounds(8, 8, 280, 20);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(132, 36, 75, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(213, 36, 75, 23);
				f.Text = "Find address: street, city, region";
				f.FormBorderStyle = FormBorderStyle.FixedDialog;
				f.ClientSize = new Size(296, 67);
				f.Controls.AddRange(new Control[] { box, ok, cancel });
				f.AcceptButton = ok;
				f.CancelButton = cancel;
				if (f.ShowDialog(this) != DialogResult.OK || box.Text.Trim() == "") return null;
				return box.Text.Trim();
			}
		}
	}
}
