// Stand-in for the map control's type library (Interop.MapPoint), not the mapping program: only the
// members that travelog and its wrapper call, over a plain equirectangular view with no street data.
// Maps are plain text files of its own form: symbol names, pushpin sets, pushpins.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace Interop.MapPoint
{
	public enum GeoPointer { geoPointerDefault, geoPointerHourglass }
	/// <summary>
	/// This stub's only member, READYSTATE_COMPLETE, has the value 0, while the OLE enum of this
	/// name gives it 4, after four earlier states.
	/// </summary>
	public enum tagREADYSTATE { READYSTATE_COMPLETE }
	public enum GeoPaneState { geoPaneNone }
	public enum GeoUnits { geoMiles, geoKm }
	public enum GeoMapRegion { geoMapWorld }
	public enum GeoFindState { geoFindAddress }
	public enum GeoMapStyle { geoMapStyleRoad, geoMapStyleRoadData, geoMapStyleData, geoMapStyleTerrain, geoMapStylePolitical }
	public enum GeoMapFont { geoMapFontSmallest, geoMapFontSmaller, geoMapFontMedium, geoMapFontLarger, geoMapFontLargest }
	public enum GeoPrintArea { geoPrintMap }
	public enum GeoPrintQuality { geoPrintQualityNormal }
	public enum GeoPrintOrientation { geoPrintPortrait }
	public enum GeoShapeType { geoLine, geoTextbox }

	public interface IMappointCtrl
	{
		int BorderStyle { get; set; }
		bool TabStop { get; set; }
		GeoPointer MousePointer { get; set; }
		short Appearance { get; set; }
		tagREADYSTATE ReadyState { get; }
		string FullMapName { get; }
		Map ActiveMap { get; }
		GeoPaneState PaneState { get; set; }
		GeoUnits Units { get; set; }
		string Build { get; }
		string Version { get; }
		string ActivePrinter { get; set; }
		bool ItineraryVisible { get; set; }
		Toolbars Toolbars { get; }
		GeoMapRegion Region { get; }
		void CloseMap();
		void SaveMapAs(string FileName);
		void SaveMap();
		Map OpenMap(string FileName);
		Map NewMap(object Template);
	}

	/// <summary>
	/// The events the control raises on each connected sink.
	/// </summary>
	public interface _IMappointCtrlEvents
	{
		void BeforeClick(int Button, int Shift, int X, int Y, ref bool Cancel);
		void BeforeDblClick(int Button, int Shift, int X, int Y, ref bool Cancel);
		void ReadyStateChange();
		void DataMapChange(DataSet pChangedDataSet);
		void MouseDown(int Button, int Shift, int X, int Y);
		void MouseMove(int Button, int Shift, int X, int Y);
		void MouseUp(int Button, int Shift, int X, int Y);
		void NewDataSet(DataSet pNewDataSet);
		void RouteAfterCalculate(Route pRoute);
		void RouteAfterOptimize(Route pRoute);
		void SelectionChange(object pNewSelection, object pOldSelection);
		void AfterRedraw();
		void AfterViewChange();
	}

	public class Toolbars { }

	public class Route { }

	public class Map
	{
		internal readonly MappointControl control;
		internal double centreLatitude, centreLongitude, degreesPerPixel = 0.5;
		private GeoMapStyle mapStyle;
		private GeoMapFont mapFont = GeoMapFont.geoMapFontMedium;

		internal Map(MappointControl control)
		{
			this.control = control;
			Symbols = new Symbols();
			DataSets = new DataSets(this);
			Shapes = new Shapes(this);
			Saved = true;
		}

		public Symbols Symbols { get; private set; }
		public DataSets DataSets { get; private set; }
		public Shapes Shapes { get; private set; }
		public bool Saved { get; set; }
		public int Width { get { return control.ClientSize.Width; } }
		public int Height { get { return control.ClientSize.Height; } }

		public GeoMapStyle MapStyle
		{
			get { return mapStyle; }
			// The style is only stored and redrawn here, since the stub's drawing reads no style,
			// whereas the library's control changes how the map looks.
			set { mapStyle = value; Redraw(); }
		}

		public GeoMapFont MapFont
		{
			get { return mapFont; }
			set { mapFont = value; Redraw(); }
		}

		internal void Redraw()
		{
			control.Redraw(this);
		}

		public Location GetLocation(double Latitude, double Longitude, double Altitude)
		{
			return new Location(this, Latitude, Longitude);
		}

		/// <summary>
		/// Great-circle distance in the control's Units.
		/// </summary>
		public double Distance(Location StartLocation, Location EndLocation)
		{
			double radius = control.Units == GeoUnits.geoKm ? 6371.0 : 3958.8;
			double lat1 = StartLocation.latitude * Math.PI / 180, lat2 = EndLocation.latitude * Math.PI / 180;
			double dLat = lat2 - lat1, dLon = (EndLocation.longitude - StartLocation.longitude) * Math.PI / 180;
			double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
			return 2 * radius * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
		}

		public Location XYToLocation(int X, int Y)
		{
			return new Location(this, centreLatitude - (Y - Height / 2) * degreesPerPixel, centreLongitude + (X - Width / 2) * degreesPerPixel);
		}

		public int LocationToX(Location Location)
		{
			return (int)Math.Round(Width / 2 + (Location.longitude - centreLongitude) / degreesPerPixel);
		}

		public int LocationToY(Location Location)
		{
			return (int)Math.Round(Height / 2 - (Location.latitude - centreLatitude) / degreesPerPixel);
		}

		public void ZoomIn()
		{
			degreesPerPixel /= 2;
			Redraw();
		}

		public void ZoomOut()
		{
			degreesPerPixel *= 2;
			Redraw();
		}

		/// <summary>
		/// The pushpins within a few pixels of the point.
		/// </summary>
		public FindResults ObjectsFromPoint(int X, int Y)
		{
			ArrayList found = new ArrayList();
			foreach (DataSet d in DataSets)
				foreach (Pushpin p in d.pins)
					if (Math.Abs(LocationToX(p.Location) - X) <= 4 && Math.Abs(LocationToY(p.Location) - Y) <= 4)
						found.Add(p);
			return new FindResults(found);
		}

		public Pushpin AddPushpin(Location AtLocation, string Name)
		{
			DataSet mine = null;
			foreach (DataSet d in DataSets)
				if (d.Name == "My Pushpins") mine = d;
			if (mine == null) mine = DataSets.AddPushpinSet("My Pushpins");
			Pushpin p = new Pushpin(Name, AtLocation);
			p.MoveTo(mine);
			return p;
		}

		/// <summary>
		/// No address data here: the dialog takes "street, city, region" and returns a pushpin named
		/// with that text at the centre of the view, or null.
		/// </summary>
		public object ShowFindDialog(string FindText, GeoFindState FindState, int HWndParent, bool AutoConfirmExactMatch)
		{
			string text = control.AskAddress(FindText);
			if (text == null) return null;
			string[] parts = (text + ",,").Split(',');
			Location at = XYToLocation(Width / 2, Height / 2);
			at.StreetAddress = new StreetAddress(parts[0].Trim(), parts[1].Trim(), parts[2].Trim());
			return AddPushpin(at, text);
		}

		/// <summary>
		/// No printer here: the picture of the view goes to OutputFileName as a PNG.
		/// </summary>
		public void PrintOut(string OutputFileName, string Title, int Copies, GeoPrintArea PrintArea, GeoPrintQuality PrintQuality, GeoPrintOrientation PrintOrientation, bool Collate, bool IncludeOverview, bool IncludeLegend, bool IncludeItinerary)
		{
			// Every argument but OutputFileName is ignored in this stub, including title, copies,
			// quality, orientation, collation and the include flags.
			control.Print(OutputFileName);
		}

		internal void Read(string fileName)
		{
			DataSet set = null;
			foreach (string line in File.ReadAllLines(fileName))
			{
				string[] f = line.Split('\t');
				if (f[0] == "symbol")
					Symbols.names.Add(f[1]);
				else if (f[0] == "set")
					(set = DataSets.AddPushpinSet(f[1])).Symbol = short.Parse(f[2], CultureInfo.InvariantCulture);
				else if (f[0] == "pin")
				{
					Location at = new Location(this, double.Parse(f[2], CultureInfo.InvariantCulture), double.Parse(f[3], CultureInfo.InvariantCulture));
					if (f[4] + f[5] + f[6] != "") at.StreetAddress = new StreetAddress(f[4], f[5], f[6]);
					new Pushpin(f[1], at).MoveTo(set);
				}
			}
		}

		internal void Write(string fileName)
		{
			using (StreamWriter w = new StreamWriter(fileName))
			{
				foreach (string name in Symbols.names)
					w.WriteLine("symbol\t" + name);
				foreach (DataSet d in DataSets)
				{
					w.WriteLine("set\t{0}\t{1}", d.Name, d.Symbol);
					foreach (Pushpin p in d.pins)
					{
						StreetAddress a = p.Location.StreetAddress ?? new StreetAddress("", "", "");
						w.WriteLine(string.Format(CultureInfo.InvariantCulture, "pin\t{0}\t{1:R}\t{2:R}\t{3}\t{4}\t{5}",
							p.Name, p.Location.latitude, p.Location.longitude, a.Street, a.City, a.Region));
					}
				}
			}
			Saved = true;
		}
	}

	public class Location
	{
		internal readonly Map map;
		internal readonly double latitude, longitude;

		internal Location(Map map, double latitude, double longitude)
		{
			this.map = map;
			this.latitude = latitude;
			this.longitude = longitude;
		}

		/// <summary>
		/// Null where the location has no address.
		/// </summary>
		public StreetAddress StreetAddress { get; internal set; }

		/// <summary>
		/// Centres the view here.
		/// </summary>
		public void GoTo()
		{
			map.centreLatitude = latitude;
			map.centreLongitude = longitude;
			map.Redraw();
		}
	}

	public class StreetAddress
	{
		internal StreetAddress(string street, string city, string region)
		{
			Street = street;
			City = city;
			Region = region;
		}

		public string Street { get; private set; }
		public string City { get; private set; }
		public string Region { get; private set; }
	}

	public class Symbol
	{
		internal Symbol(string name) { Name = name; }

		public string Name { get; private set; }
	}

	/// <summary>
	/// The symbols that the map file lists, their IDs counting from 0; there are no others.
	/// </summary>
	public class Symbols
	{
		internal readonly ArrayList names = new ArrayList();

		public int Count { get { return names.Count; } }

		public Symbol ItemByID(short ID)
		{
			return new Symbol((string)names[ID]);
		}
	}

	public class DataSets : IEnumerable
	{
		private readonly Map map;
		internal readonly ArrayList sets = new ArrayList();

		internal DataSets(Map map) { this.map = map; }

		public DataSet AddPushpinSet(string Name)
		{
			DataSet d = new DataSet(map, Name);
			sets.Add(d);
			return d;
		}

		public IEnumerator GetEnumerator() { return new ArrayList(sets).GetEnumerator(); }
	}

	public class DataSet
	{
		internal readonly Map map;
		internal readonly ArrayList pins = new ArrayList();
		private short symbol;

		internal DataSet(Map map, string name)
		{
			this.map = map;
			Name = name;
		}

		public string Name { get; set; }

		public short Symbol
		{
			get { return symbol; }
			set { symbol = value; map.Redraw(); }
		}

		public int RecordCount { get { return pins.Count; } }

		public Recordset QueryAllRecords() { return new Recordset(pins); }

		/// <summary>
		/// Removes the set and its pushpins from the map.
		/// </summary>
		public void Delete()
		{
			map.DataSets.sets.Remove(this);
			map.Redraw();
		}
	}

	public class Recordset
	{
		private readonly ArrayList items;
		private int position;

		internal Recordset(ArrayList items) { this.items = new ArrayList(items); }

		public bool EOF { get { return position >= items.Count; } }
		public Pushpin Pushpin { get { return (Pushpin)items[position]; } }
		public void MoveFirst() { position = 0; }
		public void MoveNext() { position++; }
	}

	public class Pushpin
	{
		private Location location;
		internal DataSet set;

		internal Pushpin(string name, Location location)
		{
			Name = name;
			this.location = location;
		}

		public string Name { get; private set; }

		public Location Location
		{
			get { return location; }
			set { location = value; location.map.Redraw(); }
		}

		public void MoveTo(DataSet Target)
		{
			if (set != null) set.pins.Remove(this);
			set = Target;
			Target.pins.Add(this);
			Target.map.Redraw();
		}
	}

	public class Shapes : IEnumerable
	{
		private readonly Map map;
		internal readonly ArrayList shapes = new ArrayList();

		internal Shapes(Map map) { this.map = map; }

		public Shape AddLine(Location BeginLocation, Location EndLocation)
		{
			return Add(new Shape(map, GeoShapeType.geoLine, BeginLocation, EndLocation, 0, 0));
		}

		/// <summary>
		/// A box whose top left corner is at the location; width and height in pixels.
		/// </summary>
		public Shape AddTextbox(Location AtLocation, double Width, double Height)
		{
			return Add(new Shape(map, GeoShapeType.geoTextbox, AtLocation, AtLocation, Width, Height));
		}

		private Shape Add(Shape s)
		{
			shapes.Add(s);
			map.Redraw();
			return s;
		}

		public IEnumerator GetEnumerator() { return new ArrayList(shapes).GetEnumerator(); }
	}

	public class Shape
	{
		private readonly Map map;
		internal readonly Location begin, end;
		internal readonly double width, height;

		internal Shape(Map map, GeoShapeType type, Location begin, Location end, double width, double height)
		{
			this.map = map;
			Type = type;
			this.begin = begin;
			this.end = end;
			this.width = width;
			this.height = height;
			Line = new LineFormat();
			Name = "";
			Text = "";
		}

		public GeoShapeType Type { get; private set; }
		public string Name { get; set; }
		public string Text { get; set; }
		public LineFormat Line { get; private set; }

		public void Delete()
		{
			map.Shapes.shapes.Remove(this);
			map.control.Deselect(this);
			map.Redraw();
		}
	}

	public class LineFormat
	{
		internal LineFormat() { Weight = 1; }

		/// <summary>
		/// Width in pixels.
		/// </summary>
		public double Weight { get; set; }

		/// <summary>
		/// An OLE colour.
		/// </summary>
		public int ForeColor { get; set; }
	}

	public class FindResults : IEnumerable
	{
		private readonly ArrayList items;

		internal FindResults(ArrayList items) { this.items = items; }

		public int Count { get { return items.Count; } }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
