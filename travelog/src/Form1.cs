/*
 * Runs the main window of a GPS track viewer built on the MapPoint ActiveX control. A map file (a
 * territory) holds one pushpin set per user, and a .usr file beside it lists those users. Imported
 * tracker files are appended as fixed-size records to each user's .gps store. Trips found in them
 * become rows of a .csv report, whose places come from nearby pushpins or map objects. Choosing a
 * user from the custom drop-down list fills a list of dates, and choosing dates draws
 * speed-coloured lines for those records. territoryChanged, set by edits and cleared by saves and
 * loads, decides when the user is asked to save.
 */
namespace travelog
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;


	public partial class Form1 : System.Windows.Forms.Form
	{
		private AxInterop.MapPoint.AxMappointControl axMappointControl1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemReport;
		private System.Windows.Forms.MenuItem menuItemSpeed;
		private System.Windows.Forms.MenuItem menuItemUser;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAddUser;
		private System.Windows.Forms.MenuItem menuItemEditUser;
		private System.Windows.Forms.MenuItem menuItemImportGPS;
		private System.Windows.Forms.MenuItem menuItemFind;
		private System.Windows.Forms.MenuItem menuItemDeleteUser;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.MenuItem menuItemSaveMap;
		private System.Windows.Forms.MenuItem menuItemLoadMap;
		private System.Windows.Forms.MenuItem menuItemNewMap;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemStyle;
		private System.Windows.Forms.MenuItem menuItemStyleRoad;
		private System.Windows.Forms.MenuItem menuItemStyleRoadData;
		private System.Windows.Forms.MenuItem menuItemStyleData;
		private System.Windows.Forms.MenuItem menuItemStyleTerrain;
		private System.Windows.Forms.MenuItem menuItemStylePolitical;
		private System.Windows.Forms.MenuItem menuItemFont;
		private System.Windows.Forms.MenuItem menuItemFontLargest;
		private System.Windows.Forms.MenuItem menuItemFontLarger;
		private System.Windows.Forms.MenuItem menuItemFontMedium;
		private System.Windows.Forms.MenuItem menuItemFontSmaller;
		private System.Windows.Forms.MenuItem menuItemFontSmallest;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox2;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.MenuItem menuItemDeleteDates;
		private System.Windows.Forms.MenuItem menuItemMapPointHelp;
		/// <summary>
		/// The control's active map. openTerritory replaces it, and every map call goes through it,
		/// so it must be set before the constructor builds the pole locations.
		/// </summary>
		private Interop.MapPoint.Map pMap;
		/// <summary>
		/// Holds the users in the same order as gListBoxUser's items; selection and edit code index
		/// one list by a position taken from the other.
		/// </summary>
		private System.Collections.ArrayList userList;
		private travelog.TravelogUser travelogUser;
		private GListBox gListBoxUser;
		private System.Windows.Forms.MenuItem menuItemDeleteSelectedDates;
		private System.Windows.Forms.MenuItem menuItemDeleteAllDates;
		/// <summary>
		/// Fixed reference points, used by the mouse-move handler to turn a map location into
		/// latitude and longitude.
		/// </summary>
		private Interop.MapPoint.Location locNorthPole;
		private Interop.MapPoint.Location locSantaCruz;
		private Interop.MapPoint.Location locSouthPole;
		/// <summary>
		/// Pole-to-pole distance in the map's units, that is half a great circle; latitude and arc
		/// lengths are scaled by it.
		/// </summary>
		private double halfEarth;
		/// <summary>
		/// Records and segments of the dates now drawn; drawSelectedLines fills them and clearLines
		/// empties them.
		/// </summary>
		private System.Collections.ArrayList gpsPoints;
		private System.Collections.ArrayList gpsLines;
		/// <summary>
		/// Pixel position of the last click on the map, kept so the selection handler can place the
		/// line's label.
		/// </summary>
		private int clickX;
		private int clickY;
		/// <summary>
		/// Text box showing the name of the selected track line; at most one exists, and it is
		/// deleted before the map is saved.
		/// </summary>
		private Interop.MapPoint.Shape selectedLine;
		private System.Windows.Forms.Label labelLatitude;
		private System.Windows.Forms.Label labelLongitude;
		/// <summary>
		/// Set by the SelectedIndexChanged handlers and cleared when a list opens, so closing a
		/// list acts only when its choice changed.
		/// </summary>
		private bool gListBoxUserSelectedIndexChanged;
		private bool listBox2SelectedIndexChanged;
		/// <summary>
		/// Set by AfterRedraw; getNearestLocation clears it and waits for it after moving the view.
		/// </summary>
		private bool viewchanged;
		private ReportForm reportForm;
		private SpeedForm speedForm;
		/// <summary>
		/// The single pushpin that marks a record chosen in the report or speed form.
		/// </summary>
		private Interop.MapPoint.Pushpin crosshair;
		private Interop.MapPoint.Shape crosshairshape;
		private System.Windows.Forms.ImageList imageList1;
		private bool territoryChanged;
		/// <summary>
		/// Maps a user's symbol number, 0 to 31, which is also its picture index in imageList1, to
		/// the ID of the matching map symbol; -1 marks a symbol not found.
		/// </summary>
		private int[] mappointSymbolTable;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemExit;
		private Color[] speed_color;
		/// <summary>
		/// Folder of the running assembly; the Maps folder and the template are looked up under it.
		/// </summary>
		private string home;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button buttonZoomOut;
		private System.Windows.Forms.Button buttonZoomIn;
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			InitializeComponent();

			// The symbols' pictures are not here: blank ones keep their places in imageList1.
			for (int i = 0; i < 32; i++)
				imageList1.Images.Add(new Bitmap(16, 16));

			home = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			userList = new ArrayList();
			gpsPoints = new ArrayList();
			gpsLines = new ArrayList();
			mappointSymbolTable = new int[32];
			// Line colours by speed, one for each 10 of speed; the last for 60 and above.
			speed_color = new Color[] { Color.Blue, Color.DodgerBlue, Color.Green, Color.YellowGreen, Color.Gold, Color.Orange, Color.Red };

			// openTerritory needs the controls made by InitializeComponent and sets pMap, which
			// the following lines use.
			openTerritory(null);

			locNorthPole = pMap.GetLocation(90, 0, 1.0);
			locSouthPole = pMap.GetLocation(-90, 0, 1.0);
			locSantaCruz = pMap.GetLocation(36.9741, -122.0308, 1.0);
			// Example: for a point halfEarth/4 from the North Pole, the mouse-move handler gives
			// latitude 90 - 180 × 0.25 = 45.
			halfEarth = pMap.Distance(locNorthPole, locSouthPole);
		}

		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fills mappointSymbolTable by symbol name and reports whether all 32 of the tracker's
		/// symbols exist in the current map.
		/// </summary>
		private bool isSyvefenMap()
		{
			int i;
			string symStr = null;

			// Reset first, so a table left from the previous map cannot count as found.
			for (i=0; i < 32; i++)
				mappointSymbolTable[i] = -1;

			// Symbol IDs are taken as 0 to Count-1. Each slot keeps the first ID whose name
			// matches, and a later symbol with the same name falls through the chain unused.
			for (i=0; i < pMap.Symbols.Count; i++)
			{
				symStr = pMap.Symbols.ItemByID((Int16)i).Name;

				if ((mappointSymbolTable[0] == -1) && string.Equals(symStr, "black pushpin"))
					mappointSymbolTable[0] = i;
				else if ((mappointSymbolTable[1] == -1) && string.Equals(symStr, "red pushpin"))
					mappointSymbolTable[1] = i;
				else if ((mappointSymbolTable[2] == -1) && string.Equals(symStr, "yellow pushpin"))
					mappointSymbolTable[2] = i;
				else if ((mappointSymbolTable[3] == -1) && string.Equals(symStr, "dark blue pushpin"))
					mappointSymbolTable[3] = i;
				else if ((mappointSymbolTable[4] == -1) && string.Equals(symStr, "blue pushpin"))
					mappointSymbolTable[4] = i;
				else if ((mappointSymbolTable[5] == -1) && string.Equals(symStr, "maroon pushpin"))
					mappointSymbolTable[5] = i;
				else if ((mappointSymbolTable[6] == -1) && string.Equals(symStr, "green pushpin"))
					mappointSymbolTable[6] = i;
				else if ((mappointSymbolTable[7] == -1) && string.Equals(symStr, "purple pushpin"))
					mappointSymbolTable[7] = i;
				else if ((mappointSymbolTable[8] == -1) && string.Equals(symStr, "black tack"))
					mappointSymbolTable[8] = i;
				else if ((mappointSymbolTable[9] == -1) && string.Equals(symStr, "red tack"))
					mappointSymbolTable[9] = i;
				else if ((mappointSymbolTable[10] == -1) && string.Equals(symStr, "yellow tack"))
					mappointSymbolTable[10] = i;
				else if ((mappointSymbolTable[11] == -1) && string.Equals(symStr, "dark blue tack"))
					mappointSymbolTable[11] = i;
				else if ((mappointSymbolTable[12] == -1) && string.Equals(symStr, "blue tack"))
					mappointSymbolTable[12] = i;
				else if ((mappointSymbolTable[13] == -1) && string.Equals(symStr, "maroon tack"))
					mappointSymbolTable[13] = i;
				else if ((mappointSymbolTable[14] == -1) && string.Equals(symStr, "green tack"))
					mappointSymbolTable[14] = i;
				else if ((mappointSymbolTable[15] == -1) && string.Equals(symStr, "purple tack"))
					mappointSymbolTable[15] = i;
				else if ((mappointSymbolTable[16] == -1) && string.Equals(symStr, "Syvefen black pennant"))
					mappointSymbolTable[16] = i;
				else if ((mappointSymbolTable[17] == -1) && string.Equals(symStr, "Syvefen red pennant"))
					mappointSymbolTable[17] = i;
				else if ((mappointSymbolTable[18] == -1) && string.Equals(symStr, "Syvefen yellow pennant"))
					mappointSymbolTable[18] = i;
				else if ((mappointSymbolTable[19] == -1) && string.Equals(symStr, "Syvefen white pennant"))
					mappointSymbolTable[19] = i;
				else if ((mappointSymbolTable[20] == -1) && string.Equals(symStr, "Syvefen blue pennant"))
					mappointSymbolTable[20] = i;
				else if ((mappointSymbolTable[21] == -1) && string.Equals(symStr, "Syvefen turquoise pennant"))
					mappointSymbolTable[21] = i;
				else if ((mappointSymbolTable[22] == -1) && string.Equals(symStr, "Syvefen green pennant"))
					mappointSymbolTable[22] = i;
				else if ((mappointSymbolTable[23] == -1) && string.Equals(symStr, "Syvefen purple pennant"))
					mappointSymbolTable[23] = i;
				else if ((mappointSymbolTable[24] == -1) && string.Equals(symStr, "Syvefen black flag"))
					mappointSymbolTable[24] = i;
				else if ((mappointSymbolTable[25] == -1) && string.Equals(symStr, "Syvefen red flag"))
					mappointSymbolTable[25] = i;
				else if ((mappointSymbolTable[26] == -1) && string.Equals(symStr, "Syvefen yellow flag"))
					mappointSymbolTable[26] = i;
				else if ((mappointSymbolTable[27] == -1) && string.Equals(symStr, "Syvefen white flag"))
					mappointSymbolTable[27] = i;
				else if ((mappointSymbolTable[28] == -1) && string.Equals(symStr, "Syvefen blue flag"))
					mappointSymbolTable[28] = i;
				else if ((mappointSymbolTable[29] == -1) && string.Equals(symStr, "Syvefen turquoise flag"))
					mappointSymbolTable[29] = i;
				else if ((mappointSymbolTable[30] == -1) && string.Equals(symStr, "Syvefen green flag"))
					mappointSymbolTable[30] = i;
				else if ((mappointSymbolTable[31] == -1) && string.Equals(symStr, "Syvefen purple flag"))
					mappointSymbolTable[31] = i;
			}

			// One missing symbol is enough to refuse the map.
			for (i=0; i < 32; i++)
				if (mappointSymbolTable[i] < 0) return false;

			return true;
		}

		private void menuItemFind_Click(object sender, System.EventArgs e)
		{
			Object o = null;

			o = pMap.ShowFindDialog("", Interop.MapPoint.GeoFindState.geoFindAddress, 0, false);

			// A result that is not a pushpin gives null from the cast, and the
			// NullReferenceException is swallowed, so nothing moves and the territory is not
			// marked changed; a pushpin is moved into the current user's set.
			if (o != null)
			{
				try 
				{
					(o as Interop.MapPoint.Pushpin).MoveTo(travelogUser.UserPushpinSet);
					territoryChanged = true;
				}
				catch (System.NullReferenceException) {}
			}
		}

		private void menuItemDeleteUser_Click(object sender, System.EventArgs e)
		{
			IEnumerator myEnumerator = null;

			// Nothing is changed unless the user confirms.
			if (MessageBox.Show("Are you sure you want to delete user " + this.travelogUser.Name, "Delete User?", MessageBoxButtons.YesNo) == DialogResult.No) return;

			territoryChanged = true;
			// Removes the user's pushpin set from the map; the user's .gps and .csv stores are not
			// touched here.
			travelogUser.UserPushpinSet.Delete();
			listBox2.Items.Clear();
			comboBox2.Enabled = false;
			label2.Text = "";
			label2.BackColor = System.Drawing.SystemColors.Control;
			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
			// Lines drawn for this user are removed under the hourglass pointer.
			clearLines();
			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
			userList.Remove(travelogUser);
			gListBoxUser.Items.Remove(gListBoxUser.SelectedItems[0]);

			// With no users left, the user menus are disabled and there is no current user.
			if (gListBoxUser.Items.Count == 0)
			{
				this.comboBox1.Enabled = false;
				this.label1.Text = "";
				this.label1.ImageIndex = -1;
				this.label1.BackColor = System.Drawing.SystemColors.Control;
				enableUserMenus(false);
				this.travelogUser = null;
			}
			else
			{
				// Otherwise the first user in the list becomes current by name match; the dates
				// list stays cleared and comboBox2 disabled until a user is chosen again.
				gListBoxUser.SelectedIndex = 0;

				myEnumerator = userList.GetEnumerator();

				while (myEnumerator.MoveNext())
				{
					if (string.Equals((myEnumerator.Current as TravelogUser).Name, gListBoxUser.Items[0].ToString()))
					{
						this.travelogUser = myEnumerator.Current as TravelogUser;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes three comma-terminated place fields (street, city, region) for pLoc into the
		/// report row. It tries in turn the current user's pushpins, then map objects at and around
		/// pLoc's screen position, then three empty fields, so the row keeps its columns.
		/// </summary>
		private void getNearestLocation(Interop.MapPoint.Location pLoc, StreamWriter swRpt)
		{
			int m;
			int n;
			Interop.MapPoint.Pushpin toPin = null;
			Interop.MapPoint.Pushpin nearPin = null;
			Interop.MapPoint.Recordset rs = null;
			Interop.MapPoint.GeoPointer pointer;
			double dist;
			// Only pushpins closer than 0.1 in the map's distance units count, and the nearest of
			// them wins.
			double mindist = 0.1;

			if (travelogUser.UserPushpinSet.RecordCount != 0)
			{
				nearPin = null;

				rs = this.travelogUser.UserPushpinSet.QueryAllRecords();
				// The do-while reads one record before testing EOF, which the RecordCount check
				// above allows.
				rs.MoveFirst();

				do
				{
					toPin = rs.Pushpin;
					dist = this.pMap.Distance(pLoc, toPin.Location);

					if (dist < mindist)
					{
						mindist = dist;
						nearPin = toPin;
					}

					rs.MoveNext();
				} while (!rs.EOF);

				if (nearPin != null) 
				{
					// A name with a comma gives the fields of its location's street address; any
					// other name is written as the first field, with the other two empty.
					if (nearPin.Name.IndexOf(',') >= 0)
						swRpt.Write("{0},{1},{2},", nearPin.Location.StreetAddress.Street, nearPin.Location.StreetAddress.City, nearPin.Location.StreetAddress.Region );
					else
						swRpt.Write("{0},,,", nearPin.Name);

					return;
				}
			}

			// ObjectsFromPoint works on screen pixels, so pLoc must be on screen. When it is more
			// than 0.1 from the view's centre, the view moves to it, and the loop keeps reading
			// the control until AfterRedraw sets viewchanged.
			if (this.pMap.Distance(pLoc, this.pMap.XYToLocation(this.pMap.Width / 2, this.pMap.Height / 2)) > 0.1)
			{
				this.viewchanged = false;
				pLoc.GoTo();

				while (!this.viewchanged)
				{
					pointer = axMappointControl1.MousePointer;
				}
			}

			int x = this.pMap.LocationToX(pLoc);
			int y = this.pMap.LocationToY(pLoc);

			if (findNearestLocation(x, y, swRpt)) return;

			// Probes a 5 by 5 grid of points 10 pixels apart, ring by ring. m = 1 tries the 8
			// points at 10 pixels, for example (x+10, y-10) and (x-10, y-10) first, and (x, y+10)
			// and (x, y-10) last. m = 2 tries the 16 points at 20 pixels. The first probe that
			// writes fields ends the search.
			for (m = 1; m < 3; m++)
			{
				// Left and right columns of the ring, corners included.
				for (n = -m; n <= m; n++)
				{
					if (findNearestLocation(x + (m * 10), y + (n * 10), swRpt)) return;
					if (findNearestLocation(x - (m * 10), y + (n * 10), swRpt)) return;
				}

				// Top and bottom rows, leaving out the corners already tried.
				for (n = -m + 1; n < m; n++)
				{
					if (findNearestLocation(x + (n * 10), y + (m * 10), swRpt)) return;
					if (findNearestLocation(x + (n * 10), y - (m * 10), swRpt)) return;
				}
			}

			swRpt.Write(",,,");
		}

		/// <summary>
		/// Writes the place fields of the first object the map finds at the pixel and returns true;
		/// otherwise writes nothing and returns false.
		/// </summary>
		private bool findNearestLocation(int xPoint, int yPoint, StreamWriter swRpt)
		{
			IEnumerator fEnum = null;

			Interop.MapPoint.Location loc = null;
			Interop.MapPoint.StreetAddress st = null;
			Interop.MapPoint.Pushpin p = null;
			Interop.MapPoint.FindResults fResults = null;

			fResults = this.pMap.ObjectsFromPoint(xPoint, yPoint);

			if (fResults.Count > 0)
			{
				fEnum = fResults.GetEnumerator();
				fEnum.MoveNext();

				try
				{
					// An object that is not a Location gives null here, and the
					// NullReferenceException sends it to the pushpin branch; an object that is
					// neither falls through to false.
					loc = fEnum.Current as Interop.MapPoint.Location;
					st = loc.StreetAddress;

					swRpt.Write("{0},{1},{2},", st.Street, st.City, st.Region );
					return true;
				}
				catch (System.NullReferenceException)
				{
					try
					{
						p = fEnum.Current as Interop.MapPoint.Pushpin;

						if (p.Name.IndexOf(',') >= 0)
							swRpt.Write("{0},{1},{2},", p.Location.StreetAddress.Street, p.Location.StreetAddress.City, p.Location.StreetAddress.Region );
						else
							swRpt.Write("{0},,,", p.Name);

						return true;
					}
					catch (System.NullReferenceException) {}
				}
			}

			return false;
		}

		private void menuItemSaveMap_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = null;

			// The label text box is a shape in the map, so it is removed before the map is
			// written.
			if (selectedLine != null)
			{
				selectedLine.Delete();
				selectedLine = null;
			}

			saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.InitialDirectory = Path.Combine(home, "Maps\\");

			saveFileDialog1.Filter = "KML Tracker Map Files (*.ptm)|*.ptm";
			saveFileDialog1.CheckFileExists = false;
			saveFileDialog1.Title = "Save Territory";
			saveFileDialog1.FileName = Path.GetFileName(this.axMappointControl1.FullMapName);
      
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
				// Track lines are removed before SaveMapAs so they are not stored in the map, and
				// are redrawn afterwards from the dates still selected.
				clearLines();
				this.axMappointControl1.SaveMapAs(saveFileDialog1.FileName);
				// Runs after SaveMapAs because it names the .usr file from FullMapName, which now
				// holds the new path.
				this.SaveUsersPushpins();
				drawSelectedLines();
				axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
				territoryChanged = false;
				this.Text = "Syvefen KML Tracker   " + Path.GetFileNameWithoutExtension(this.axMappointControl1.FullMapName);
			}

			saveFileDialog1.Dispose();
			GC.Collect();
		}

		/// <summary>
		/// Asks whether to save, then saves as the Save menu does, except that lines are not
		/// redrawn; territoryChanged stays set when the user declines or cancels the dialog.
		/// </summary>
		private void SaveTerritory()
		{
			SaveFileDialog saveFileDialog1 = null;

			if (selectedLine != null)
			{
				selectedLine.Delete();
				selectedLine = null;
			}

			if (MessageBox.Show("Do you wish to save the changed territory?", "Save Changed Territory?", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				saveFileDialog1 = new SaveFileDialog();

				saveFileDialog1.InitialDirectory = Path.Combine(home, "Maps\\");

				saveFileDialog1.Filter = "KML Tracker Map Files (*.ptm)|*.ptm";
				saveFileDialog1.CheckFileExists = false;
				saveFileDialog1.Title = "Save Changed Territory ?";
				saveFileDialog1.FileName = Path.GetFileName(this.axMappointControl1.FullMapName);
      
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
					clearLines();
					this.axMappointControl1.SaveMapAs(saveFileDialog1.FileName);
					this.SaveUsersPushpins();
					axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
					this.Text = "Syvefen KML Tracker   " + Path.GetFileNameWithoutExtension(this.axMappointControl1.FullMapName);
					territoryChanged = false;
				}

				saveFileDialog1.Dispose();
			}

			GC.Collect();
		}

		private void axMappointControl1_BeforeClick(object sender, AxInterop.MapPoint._IMappointCtrlEvents_BeforeClickEvent e)
		{
			this.clickX = e.x;
			this.clickY = e.y;

			// A right-button click is cancelled before the control acts on it.
			if (e.button == 2)
				e.cancel = true;
		}

		private void axMappointControl1_SelectionChange(object sender, AxInterop.MapPoint._IMappointCtrlEvents_SelectionChangeEvent e)
		{
			Interop.MapPoint.Shape s = null;

			// Any selection on the map closes both drop-down lists.
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.Enabled = false;
			this.comboBox1.DroppedDown = false;

			this.listBox2.Visible = false;
			this.listBox2.Enabled = false;
			this.comboBox2.DroppedDown = false;

			if (selectedLine != null)
			{
				selectedLine.Delete();
				selectedLine = null;
			}

			// A selection that is not a shape fails the cast and is ignored by the catch; only a
			// line gets a label.
			try
			{
				s = e.pNewSelection as Interop.MapPoint.Shape;

				if (s.Type == Interop.MapPoint.GeoShapeType.geoLine)
				{
					// The label goes 20 pixels above the click, or at the top edge when the click
					// is within 20 pixels of it; a click at y = 12, for example, puts it at y = 0.
					if (clickY - 20 < 0)
					{
						selectedLine = pMap.Shapes.AddTextbox(pMap.XYToLocation(clickX, 0), 100, 20);
					}
					else
					{
						selectedLine = pMap.Shapes.AddTextbox(pMap.XYToLocation(clickX, clickY - 20), 100, 20);
					}

					selectedLine.Line.Weight = 1;
					// The text is the line's name, which drawSelectedLines sets to its end time
					// and speed.
					selectedLine.Text = s.Name;
				}
			}
			catch (System.NullReferenceException) {}
		}

		private void menuItemReport_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new report form for the current user. Its start and stop choices
			// move the crosshair, and its closing clears reportForm.
			reportForm = new ReportForm();

			reportForm.StartSelected += new System.EventHandler(reportStartSelected);
			reportForm.StopSelected += new System.EventHandler(reportStopSelected);
			reportForm.FormClosed += new System.EventHandler(reportFormClosed);

			reportForm.Text = travelogUser.Name;
			reportForm.InitReport(travelogUser, home);
			reportForm.Show();
		}

		private void menuItemSpeed_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new speed form for the current user. Its time choice moves the
			// crosshair, and its closing clears speedForm.
			speedForm = new SpeedForm();

			speedForm.TimeSelected += new System.EventHandler(speedTimeSelected);
			speedForm.FormClosed += new System.EventHandler(speedFormClosed);

			speedForm.Text = travelogUser.Name;
			speedForm.InitSpeedForm(travelogUser, home);
			speedForm.Show();
		}

		private void menuItemStyleRoad_Click(object sender, System.EventArgs e)
		{
			// The five style items act as a radio group: each handler sets the style and checks
			// only its own item.
			pMap.MapStyle = Interop.MapPoint.GeoMapStyle.geoMapStyleRoad;

			menuItemStyleRoad.Checked = true;
			menuItemStyleRoadData.Checked = false;
			menuItemStyleData.Checked = false;
			menuItemStyleTerrain.Checked = false;
			menuItemStylePolitical.Checked = false;
		}

		private void menuItemStyleRoadData_Click(object sender, System.EventArgs e)
		{
			pMap.MapStyle = Interop.MapPoint.GeoMapStyle.geoMapStyleRoadData;

			menuItemStyleRoad.Checked = false;
			menuItemStyleRoadData.Checked = true;
			menuItemStyleData.Checked = false;
			menuItemStyleTerrain.Checked = false;
			menuItemStylePolitical.Checked = false;
		}

		private void menuItemStyleData_Click(object sender, System.EventArgs e)
		{
			pMap.MapStyle = Interop.MapPoint.GeoMapStyle.geoMapStyleData;

			menuItemStyleRoad.Checked = false;
			menuItemStyleRoadData.Checked = false;
			menuItemStyleData.Checked = true;
			menuItemStyleTerrain.Checked = false;
			menuItemStylePolitical.Checked = false;
		}

		private void menuItemStyleTerrain_Click(object sender, System.EventArgs e)
		{
			pMap.MapStyle = Interop.MapPoint.GeoMapStyle.geoMapStyleTerrain;

			menuItemStyleRoad.Checked = false;
			menuItemStyleRoadData.Checked = false;
			menuItemStyleData.Checked = false;
			menuItemStyleTerrain.Checked = true;
			menuItemStylePolitical.Checked = false;
		}

		private void menuItemStylePolitical_Click(object sender, System.EventArgs e)
		{
			pMap.MapStyle = Interop.MapPoint.GeoMapStyle.geoMapStylePolitical;

			menuItemStyleRoad.Checked = false;
			menuItemStyleRoadData.Checked = false;
			menuItemStyleData.Checked = false;
			menuItemStyleTerrain.Checked = false;
			menuItemStylePolitical.Checked = true;
		}

		private void menuItemFontLargest_Click(object sender, System.EventArgs e)
		{
			// The five font items act as a radio group, in the same way as the style items.
			pMap.MapFont = Interop.MapPoint.GeoMapFont.geoMapFontLargest;

			menuItemFontLargest.Checked = true;
			menuItemFontLarger.Checked = false;
			menuItemFontMedium.Checked = false;
			menuItemFontSmaller.Checked = false;
			menuItemFontSmallest.Checked = false;
		}

		private void menuItemFontLarger_Click(object sender, System.EventArgs e)
		{
			pMap.MapFont = Interop.MapPoint.GeoMapFont.geoMapFontLarger;

			menuItemFontLargest.Checked = false;
			menuItemFontLarger.Checked = true;
			menuItemFontMedium.Checked = false;
			menuItemFontSmaller.Checked = false;
			menuItemFontSmallest.Checked = false;
		}

		private void menuItemFontMedium_Click(object sender, System.EventArgs e)
		{
			pMap.MapFont = Interop.MapPoint.GeoMapFont.geoMapFontMedium;

			menuItemFontLargest.Checked = false;
			menuItemFontLarger.Checked = false;
			menuItemFontMedium.Checked = true;
			menuItemFontSmaller.Checked = false;
			menuItemFontSmallest.Checked = false;
		}

		private void menuItemFontSmaller_Click(object sender, System.EventArgs e)
		{
			pMap.MapFont = Interop.MapPoint.GeoMapFont.geoMapFontSmaller;

			menuItemFontLargest.Checked = false;
			menuItemFontLarger.Checked = false;
			menuItemFontMedium.Checked = false;
			menuItemFontSmaller.Checked = true;
			menuItemFontSmallest.Checked = false;
		}

		private void menuItemFontSmallest_Click(object sender, System.EventArgs e)
		{
			pMap.MapFont = Interop.MapPoint.GeoMapFont.geoMapFontSmallest;

			menuItemFontLargest.Checked = false;
			menuItemFontLarger.Checked = false;
			menuItemFontMedium.Checked = false;
			menuItemFontSmaller.Checked = false;
			menuItemFontSmallest.Checked = true;
		}

		private void buttonZoomOut_Click(object sender, System.EventArgs e)
		{
			// The drop-down lists are closed before zooming, so they do not stay over the map.
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.Enabled = false;
			this.comboBox1.DroppedDown = false;

			this.listBox2.Visible = false;
			this.listBox2.Enabled = false;
			this.comboBox2.DroppedDown = false;

			pMap.ZoomOut();
		}

		private void buttonZoomIn_Click(object sender, System.EventArgs e)
		{
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.Enabled = false;
			this.comboBox1.DroppedDown = false;

			this.listBox2.Visible = false;
			this.listBox2.Enabled = false;
			this.comboBox2.DroppedDown = false;

			pMap.ZoomIn();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			if (territoryChanged) SaveTerritory();
			// Marked saved whether or not the user chose to save, so the map is left without
			// further save handling, and Form1_Closing, which Application.Exit raises, asks no more.
			territoryChanged = false;
			this.pMap.Saved = true;
			Application.Exit();
		}
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Gives other ways of closing the same save offer as Exit; pMap is tested because
			// closing may come before any map is set.
			if (territoryChanged) SaveTerritory();
			if (pMap != null) pMap.Saved = true;
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Copyrighted by Syvefen, Inc.  2005\n\tAll Rights Reserved", "About KML Tracker", MessageBoxButtons.OK);			
		}

		private void comboBox1_Click(object sender, System.EventArgs e)
		{
			// comboBox1 only shows the current choice. Clicking it toggles gListBoxUser as its
			// drop-down list, closing the dates list first.
			if (this.gListBoxUser.Visible)
			{
				this.gListBoxUser.Visible = false;
				this.gListBoxUser.Enabled = false;
				this.comboBox1.DroppedDown = false;

				this.Focus();
			}
			else
			{
				this.listBox2.Visible = false;
				this.listBox2.Enabled = false;
				this.comboBox2.DroppedDown = false;

				// The list is as tall as it needs to be, but no taller than the map.
				this.gListBoxUser.Height = Math.Min(this.gListBoxUser.PreferredHeight, this.pMap.Height);
				this.gListBoxUser.Visible = true;
				this.gListBoxUser.Enabled = true;
				// Cleared on opening, so MouseLeave acts only if the choice changes while the list
				// is open.
				this.gListBoxUserSelectedIndexChanged = false;
				this.gListBoxUser.Focus();
			}
		}

		private void gListBoxUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With several users selected the label shows the first with "..." and no picture;
			// with none it is blank.
			if (this.gListBoxUser.SelectedItems.Count > 1)
			{
				this.label1.Text = gListBoxUser.SelectedItems[0].ToString()+"...";
				this.label1.ImageIndex = -1;
			}
			else if (this.gListBoxUser.SelectedItems.Count == 1)
			{
				this.label1.Text = gListBoxUser.SelectedItems[0].ToString();
				this.label1.ImageIndex = (this.gListBoxUser.SelectedItems[0] as GListBoxItem).ImageIndex;
			}
			else
			{
				this.label1.Text = "";
				this.label1.ImageIndex = -1;
			}

			this.gListBoxUserSelectedIndexChanged = true;
		}

		private void comboBox2_Click(object sender, System.EventArgs e)
		{
			// Toggles listBox2 as comboBox2's drop-down list, in the same way as the user list.
			if (this.listBox2.Visible)
			{
				this.listBox2.Visible = false;
				this.listBox2.Enabled = false;
				this.comboBox2.DroppedDown = false;
				this.Focus();
			}
			else
			{
				this.gListBoxUser.Visible = false;
				this.gListBoxUser.Enabled = false;
				this.comboBox1.DroppedDown = false;

				this.listBox2.Height = Math.Min(this.listBox2.PreferredHeight, this.pMap.Height);
				this.listBox2.Visible = true;
				this.listBox2.Enabled = true;
				this.listBox2SelectedIndexChanged = false;
				this.listBox2.Focus();
			}
		}

		private void listBox2_MouseLeave(object sender, System.EventArgs e)
		{
			this.listBox2.Visible = false;
			this.listBox2.Enabled = false;
			this.comboBox2.DroppedDown = false;

			this.Focus();

			// Closing without a new choice leaves the drawn lines as they are.
			if (this.listBox2SelectedIndexChanged == false) return;

			this.listBox2SelectedIndexChanged = false;

			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
			clearLines();

			if (listBox2.SelectedItems.Count != 0)
				drawSelectedLines();

			// Delete Dates needs exactly one selected user and at least one selected date.
			if (gListBoxUser.SelectedItems.Count == 1 && listBox2.SelectedItems.Count > 0)
				this.menuItemDeleteDates.Enabled = true;
			else
				this.menuItemDeleteDates.Enabled = false;

			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
			System.GC.Collect();
		}

		private void listBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// listBox2.Text gives the first selected date; with more than one, "..." marks the
			// rest.
			if(this.listBox2.SelectedItems.Count > 1)
				this.label2.Text = this.listBox2.Text+"...";
			else
				this.label2.Text = listBox2.Text;

			this.listBox2SelectedIndexChanged = true;
		}

		/// <summary>
		/// Closes both drop-down lists and any report or speed form still open; the FormClosed
		/// handlers then null those fields.
		/// </summary>
		private void menuItemSelected(object sender, System.EventArgs e)
		{
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.Enabled = false;
			this.comboBox1.DroppedDown = false;

			this.listBox2.Visible = false;
			this.listBox2.Enabled = false;
			this.comboBox2.DroppedDown = false;

			if (this.reportForm != null) this.reportForm.Close();
			if (this.speedForm != null) this.speedForm.Close();
		}

		private void reportFormClosed(object sender, System.EventArgs e)
		{
			this.reportForm = null;
		}

		private void speedFormClosed(object sender, System.EventArgs e)
		{
			this.speedForm = null;
		}

		private void menuItemMapPointHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelpIndex(this, "MAPPOINT.chm");
		}

		private void axMappointControl1_AfterRedraw(object sender, System.EventArgs e)
		{
			// Ends the wait in getNearestLocation once the view has redrawn.
			this.viewchanged = true;
		}

		private void axMappointControl1_MouseMoveEvent(object sender, AxInterop.MapPoint._IMappointCtrlEvents_MouseMoveEvent e)
		{
			double rad;
			double Longitude;
			double Latitude;
			double arcFromMeridian;
			Interop.MapPoint.Location loc = null;

			loc = this.pMap.XYToLocation(e.x, e.y);

			// Latitude is the arc to the North Pole as a share of halfEarth, mapped onto 180
			// degrees.
			Latitude = 90 - (180 * (this.pMap.Distance(locNorthPole, loc)) / halfEarth);
			// arcFromMeridian is the arc distance from the point on the same latitude at longitude 0 to
			// the pointer, which gives the longitude difference below.
			arcFromMeridian = this.pMap.Distance(this.pMap.GetLocation(Latitude, 0, 1.0), loc);

			rad = Latitude * Math.PI / 180;

			// Spherical law of cosines solved for the longitude difference: cos c = sin²φ +
			// cos²φ·cos Δλ, where c is the arc in radians (arc × π / halfEarth) and φ the
			// latitude. On the equator sin φ = 0, so Δλ = c, and an arc of halfEarth/2 gives 90.
			Longitude = 180 * Math.Acos(
				(Math.Cos(arcFromMeridian * 2 * Math.PI / (2 * halfEarth))
				- Math.Sin(rad) * Math.Sin(rad)) / (Math.Cos(rad) * Math.Cos(rad))) / Math.PI;

			// The formula gives no sign, so points within a quarter circumference (halfEarth/2) of
			// locSantaCruz are taken as west and negated.
			if (this.pMap.Distance(locSantaCruz, loc) < (halfEarth / 2)) Longitude = -Longitude;

			this.labelLatitude.Text = Latitude.ToString("F4");
			this.labelLongitude.Text = Longitude.ToString("F4");
		}

		private void menuItemPrint_Click(object sender, System.EventArgs e)
		{
			// Prints the map area once, portrait, at normal quality.
			pMap.PrintOut("", "", 1, Interop.MapPoint.GeoPrintArea.geoPrintMap, Interop.MapPoint.GeoPrintQuality.geoPrintQualityNormal, Interop.MapPoint.GeoPrintOrientation.geoPrintPortrait, false, false, false, false);
		}

		private void menuItemNewMap_Click(object sender, System.EventArgs e)
		{
			// Offers to save pending changes, then starts a fresh territory from the template.
			if (territoryChanged) SaveTerritory();
			openTerritory(null);
		}

		private void menuItemLoadMap_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = null;

			// A cancelled open dialog keeps the current territory, though the save offer has
			// already been made.
			if (territoryChanged) SaveTerritory();

			openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = Path.Combine(home, "Maps\\");
			openFileDialog1.Filter = "KML Tracker Map Files (*.ptm)|*.ptm";
			openFileDialog1.Title = "Load Territory";

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				openTerritory(openFileDialog1.FileName);

			openFileDialog1.Dispose();
		}

		/// <summary>
		/// Opens the territory in fileName, or a new one from the template where fileName is null, and
		/// forgets the old one's users and lines. A map without the 32 symbols is refused, and a new one
		/// started instead. The users file beside the map gives its users back, each joined to the
		/// pushpin set of its name.
		/// </summary>
		private void openTerritory(string fileName)
		{
			string[] fields;
			TravelogUser user;

			// Everything tied to the old map is dropped first; the crosshair and the label belong
			// to the old map.
			gpsPoints.Clear();
			gpsLines.Clear();
			userList.Clear();
			gListBoxUser.Items.Clear();
			listBox2.Items.Clear();
			selectedLine = null;
			crosshair = null;
			travelogUser = null;
			this.comboBox1.Enabled = false;
			this.comboBox2.Enabled = false;
			this.label1.Text = "";
			this.label1.ImageIndex = -1;
			this.label2.Text = "";
			enableUserMenus(false);

			if (fileName != null)
			{
				pMap = axMappointControl1.OpenMap(fileName);
				if (!isSyvefenMap())
				{
					MessageBox.Show(Path.GetFileName(fileName) + " is not a KML Tracker map: it lacks the tracker's symbols.", "Load Map", MessageBoxButtons.OK);
					fileName = null;
				}
			}

			if (fileName == null)
			{
				// The template's symbols are looked up too, so the table matches the new map; the
				// result of that lookup is not tested.
				pMap = axMappointControl1.NewMap(Path.Combine(home, "Maps\\Template.ptt"));
				isSyvefenMap();
			}
			else if (File.Exists(Path.ChangeExtension(fileName, ".usr")))
			{
				// Each line is a name, serial number and symbol separated by tabs, as
				// SaveUsersPushpins writes them; a short or malformed line throws out of this
				// method.
				foreach (string line in File.ReadAllLines(Path.ChangeExtension(fileName, ".usr")))
				{
					fields = line.Split('\t');
					user = new TravelogUser();
					user.Name = fields[0];
					user.SerialNumber = decimal.Parse(fields[1]);
					user.Symbol = int.Parse(fields[2]);
					// Joins the user to the pushpin set of the same name; with several, the last
					// wins, and with none this loop leaves UserPushpinSet as the new TravelogUser
					// had it.
					foreach (Interop.MapPoint.DataSet set in pMap.DataSets)
						if (string.Equals(set.Name, user.Name)) user.UserPushpinSet = set;
					userList.Add(user);
					gListBoxUser.Items.Add(new GListBoxItem(user.Name, user.Symbol));
				}
				this.comboBox1.Enabled = (userList.Count > 0);
			}

			// A freshly opened map counts as unchanged.
			territoryChanged = false;
			this.Text = "Syvefen KML Tracker   " + Path.GetFileNameWithoutExtension(this.axMappointControl1.FullMapName);
		}

		/// <summary>
		/// Writes the users file beside the saved map: a line a user, its name, serial number and symbol.
		/// </summary>
		private void SaveUsersPushpins()
		{
			// Takes its path from FullMapName, so callers save the map first; the file is
			// rewritten, not appended to.
			StreamWriter sw = new StreamWriter(Path.ChangeExtension(this.axMappointControl1.FullMapName, ".usr"));

			foreach (TravelogUser user in userList)
				sw.WriteLine("{0}\t{1}\t{2}", user.Name, user.SerialNumber, user.Symbol);

			sw.Close();
		}

		/// <summary>
		/// The menus that need a current user; Delete Dates waits for chosen dates as well.
		/// </summary>
		private void enableUserMenus(bool enabled)
		{
			this.menuItemEditUser.Enabled = enabled;
			this.menuItemImportGPS.Enabled = enabled;
			this.menuItemDeleteUser.Enabled = enabled;
			this.menuItemFind.Enabled = enabled;
			this.menuItemReport.Enabled = enabled;
			this.menuItemSpeed.Enabled = enabled;
			this.menuItemDeleteDates.Enabled = false;
		}

		private void menuItemAddUser_Click(object sender, System.EventArgs e)
		{
			TravelogUser user = new TravelogUser();

			// UserForm fills the user; a cancel returns false, and nothing is added.
			user.Name = "";
			if (!new UserForm().EditUser(user)) return;

			// The set is named after the user, and openTerritory relies on that name to join them
			// again.
			user.UserPushpinSet = pMap.DataSets.AddPushpinSet(user.Name);
			// Example: symbol 9 takes the map symbol ID stored in mappointSymbolTable[9].
			user.UserPushpinSet.Symbol = (short)mappointSymbolTable[user.Symbol];
			// Appended to both lists, so their positions stay equal.
			userList.Add(user);
			gListBoxUser.Items.Add(new GListBoxItem(user.Name, user.Symbol));
			this.comboBox1.Enabled = true;
			territoryChanged = true;
		}

		private void menuItemEditUser_Click(object sender, System.EventArgs e)
		{
			// The list item is found by the user's position in userList.
			GListBoxItem item = gListBoxUser.Items[userList.IndexOf(travelogUser)] as GListBoxItem;

			if (!new UserForm().EditUser(travelogUser)) return;

			// The set is renamed along with the user, so the name match in openTerritory still
			// holds after a save.
			travelogUser.UserPushpinSet.Name = travelogUser.Name;
			travelogUser.UserPushpinSet.Symbol = (short)mappointSymbolTable[travelogUser.Symbol];
			item.Text = travelogUser.Name;
			item.ImageIndex = travelogUser.Symbol;
			gListBoxUser.Invalidate();
			this.label1.Text = item.Text;
			this.label1.ImageIndex = item.ImageIndex;
			territoryChanged = true;
		}

		/// <summary>
		/// Leaving the list closes it; where the choice changed, the chosen user becomes the current
		/// one and the dates list shows that user's dates.
		/// </summary>
		private void gListBoxUser_MouseLeave(object sender, System.EventArgs e)
		{
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.Enabled = false;
			this.comboBox1.DroppedDown = false;

			this.Focus();

			// Nothing more happens unless the choice changed and a user is selected.
			if (this.gListBoxUserSelectedIndexChanged == false || gListBoxUser.SelectedIndex < 0) return;

			this.gListBoxUserSelectedIndexChanged = false;

			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
			// The lists hold the users in the same order.
			travelogUser = userList[gListBoxUser.SelectedIndex] as TravelogUser;
			// The previous user's lines go. The new user's dates come up unselected, so nothing is
			// drawn yet.
			clearLines();
			fillDates();
			this.comboBox2.Enabled = true;
			enableUserMenus(true);
			axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
		}

		/// <summary>
		/// listBox2 lists the distinct dates of the current user's records, none selected.
		/// </summary>
		private void fillDates()
		{
			string date;

			listBox2.Items.Clear();
			this.label2.Text = "";

			foreach (GpsPoint p in GpsDevice.ReadPoints(GpsDevice.StorePath(travelogUser, home, ".gps")))
			{
				date = p.time.ToString("yyyy-MM-dd");
				// Dates appear in the order of their first record.
				if (!listBox2.Items.Contains(date)) listBox2.Items.Add(date);
			}
		}

		/// <summary>
		/// Draws the records of the selected dates as lines between consecutive valid locations, each
		/// coloured by its speed and named with its time and speed.
		/// </summary>
		private void drawSelectedLines()
		{
			GpsPoint last = null;
			GpsLine line = null;
			Interop.MapPoint.Shape s = null;

			if (listBox2.SelectedItems.Count == 0) return;

			foreach (GpsPoint p in GpsDevice.ReadPoints(GpsDevice.StorePath(travelogUser, home, ".gps")))
			{
				// A record of an unselected date resets last, so no line joins the end of one
				// chosen day to the next.
				if (!listBox2.SelectedItems.Contains(p.time.ToString("yyyy-MM-dd")))
				{
					last = null;
					continue;
				}

				// Every record of a chosen date is kept, whether its location is valid or not.
				gpsPoints.Add(p);
				// A record without a valid location is skipped without resetting last, so the line
				// runs from the previous valid record past it.
				if (!p.valid_location) continue;

				if (last != null)
				{
					line = new GpsLine();
					line.start = pMap.GetLocation(last.latitude, last.longitude, 1.0);
					line.end = pMap.GetLocation(p.latitude, p.longitude, 1.0);
					line.start_time = last.time;
					line.end_time = p.time;
					// The segment takes the later record's speed.
					line.speed = p.speed;
					line.start_latitude = last.latitude;
					line.start_longitude = last.longitude;
					line.end_latitude = p.latitude;
					line.end_longitude = p.longitude;
					line.ignition_on = p.ignition_on;
					gpsLines.Add(line);

					s = pMap.Shapes.AddLine(line.start, line.end);
					// Example: speed 45 gives index 4, Gold; speed 75 gives 7, held at 6, Red.
					s.Line.ForeColor = ColorTranslator.ToOle(speed_color[Math.Min((int)(line.speed / 10), speed_color.Length - 1)]);
					s.Line.Weight = 2;
					s.Name = p.time.ToLongTimeString() + "  " + line.speed.ToString("F0");
				}

				last = p;
			}
		}

		/// <summary>
		/// Deletes the drawn lines and forgets their records.
		/// </summary>
		private void clearLines()
		{
			// Only line shapes are deleted; the label text box and pushpins stay.
			foreach (Interop.MapPoint.Shape s in pMap.Shapes)
				if (s.Type == Interop.MapPoint.GeoShapeType.geoLine) s.Delete();

			gpsPoints.Clear();
			gpsLines.Clear();
		}

		private void menuItemImportGPS_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.Filter = "Tracker Files (*.*)|*.*";
			openFileDialog1.Title = "Import GPS";

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerHourglass;
				importGPS(openFileDialog1.FileName);
				axMappointControl1.MousePointer = Interop.MapPoint.GeoPointer.geoPointerDefault;
			}

			openFileDialog1.Dispose();
		}

		/// <summary>
		/// Appends the tracker's records to the user's store, then a report row for each trip among
		/// them: a run of consecutive records with the ignition on, from its first to its last record.
		/// </summary>
		private void importGPS(string fileName)
		{
			ArrayList points = GpsDevice.ReadPoints(fileName);
			GpsPoint start = null;
			GpsPoint p = null;
			FileStream fs = null;
			StreamWriter swRpt = null;
			int i;

			Directory.CreateDirectory(Path.Combine(home, "Data"));
			fs = new FileStream(GpsDevice.StorePath(travelogUser, home, ".gps"), FileMode.Append);
			// Only points.Count × RecordSize bytes of the file are appended, so the store stays a
			// run of whole records that deleteDates and speedTimeSelected index by RecordSize.
			fs.Write(File.ReadAllBytes(fileName), 0, points.Count * GpsDevice.RecordSize);
			fs.Close();

			// The report is appended to, not rewritten.
			swRpt = new StreamWriter(GpsDevice.StorePath(travelogUser, home, ".csv"), true);
			progressBar1.Maximum = points.Count;
			progressBar1.Value = 0;

			for (i = 0; i < points.Count; i++)
			{
				p = points[i] as GpsPoint;

				if (p.ignition_on && start == null) start = p;

				// A trip ends at an ignition-on record that is the last one or is followed by an
				// ignition-off one. Example: ignition off, on, on, off, on gives two rows: records
				// 1 to 2, and record 4 to itself.
				if (p.ignition_on && (i == points.Count - 1 || !(points[i + 1] as GpsPoint).ignition_on))
				{
					// Row layout: start time, three place fields, stop time, three place fields,
					// each ended by a comma.
					swRpt.Write("{0},", start.time.ToString("yyyy-MM-dd HH:mm:ss"));
					getNearestLocation(pMap.GetLocation(start.latitude, start.longitude, 1.0), swRpt);
					swRpt.Write("{0},", p.time.ToString("yyyy-MM-dd HH:mm:ss"));
					getNearestLocation(pMap.GetLocation(p.latitude, p.longitude, 1.0), swRpt);
					swRpt.WriteLine();
					start = null;
				}

				progressBar1.Value = i + 1;
			}

			swRpt.Close();
			// The new records may add dates, so the lines go and the dates list is rebuilt.
			clearLines();
			fillDates();
		}

		private void menuItemDeleteSelectedDates_Click(object sender, System.EventArgs e)
		{
			deleteDates(new ArrayList(listBox2.SelectedItems));
		}

		private void menuItemDeleteAllDates_Click(object sender, System.EventArgs e)
		{
			deleteDates(new ArrayList(listBox2.Items));
		}

		/// <summary>
		/// Removes the records of the dates from the user's store, and the report rows of the trips
		/// that start on them.
		/// </summary>
		private void deleteDates(ArrayList dates)
		{
			string store = GpsDevice.StorePath(travelogUser, home, ".gps");
			string report = GpsDevice.StorePath(travelogUser, home, ".csv");
			// The bytes and the parsed records come from the same file, and record i is taken to
			// sit at i × RecordSize.
			byte[] data = File.ReadAllBytes(store);
			ArrayList points = GpsDevice.ReadPoints(store);
			FileStream fs = null;
			StreamWriter swRpt = null;
			int i;

			// The store is recreated, and only records of other dates are copied back, in order.
			fs = new FileStream(store, FileMode.Create);
			for (i = 0; i < points.Count; i++)
				if (!dates.Contains((points[i] as GpsPoint).time.ToString("yyyy-MM-dd")))
					fs.Write(data, i * GpsDevice.RecordSize, GpsDevice.RecordSize);
			fs.Close();

			// The report may not exist yet. Rows are filtered by start date only, so a trip that
			// starts on a kept date keeps its row even when it ends on a deleted one.
			if (File.Exists(report))
			{
				string[] rows = File.ReadAllLines(report);

				swRpt = new StreamWriter(report);
				// A row starts with its start time, "yyyy-MM-dd HH:mm:ss".
				foreach (string row in rows)
					if (!dates.Contains(row.Substring(0, 10))) swRpt.WriteLine(row);
				swRpt.Close();
			}

			// Lines and dates are rebuilt from the shortened store, and with no dates selected
			// Delete Dates is disabled.
			clearLines();
			fillDates();
			this.menuItemDeleteDates.Enabled = false;
		}

		/// <summary>
		/// Moves the crosshair pushpin to the record and centres the view on it.
		/// </summary>
		private void showRecord(GpsPoint p)
		{
			Interop.MapPoint.Location loc = pMap.GetLocation(p.latitude, p.longitude, 1.0);

			// One crosshair pushpin is reused; openTerritory nulls it because it belongs to the
			// old map.
			if (crosshair == null)
				crosshair = pMap.AddPushpin(loc, "crosshair");
			else
				crosshair.Location = loc;

			loc.GoTo();
		}

		/// <summary>
		/// The user's record at the time chosen in the report.
		/// </summary>
		private void showRecordAt(DateTime time)
		{
			foreach (GpsPoint p in GpsDevice.ReadPoints(GpsDevice.StorePath(travelogUser, home, ".gps")))
			{
				// The first record whose time matches exactly is shown; with no match nothing
				// moves.
				if (p.time == time)
				{
					showRecord(p);
					return;
				}
			}
		}

		private void reportStartSelected(object sender, System.EventArgs e)
		{
			// Start and stop choices both pass their time in reportForm.selectedTime.
			showRecordAt(reportForm.selectedTime);
		}

		private void reportStopSelected(object sender, System.EventArgs e)
		{
			showRecordAt(reportForm.selectedTime);
		}

		private void speedTimeSelected(object sender, System.EventArgs e)
		{
			// selectedPosition is divided by RecordSize to give a record index, so a position of 3
			// × RecordSize shows the fourth record.
			showRecord(GpsDevice.ReadPoints(GpsDevice.StorePath(travelogUser, home, ".gps"))[(int)(speedForm.selectedPosition / GpsDevice.RecordSize)] as GpsPoint);
		}
	}
}
