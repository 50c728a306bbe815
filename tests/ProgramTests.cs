/*
 * Drives the main form end to end through the App harness, which hosts the form with its map
 * control and exposes private members through Get, Call and Click. Each test acts through menu
 * clicks, reflection calls or mouse events. It then checks the map's shapes and data sets, the
 * form's private fields, and the files written under the app's home folder. App.Answer and
 * App.ChooseFile set up the reply for a dialog or file picker, so they are called before the click
 * that opens it. Imported is the shared setup for the tests about stored records, trips, the
 * report and the speed graph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.MapPoint;
using Xunit;

namespace travelog.Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// Counts only line shapes, so the tests measure the drawn track segments and nothing else
		/// on the map.
		/// </summary>
		static int Lines(Map map)
		{
			return map.Shapes.Cast<Shape>().Count(s => s.Type == GeoShapeType.geoLine);
		}

		/// <summary>
		/// Two locations count as the same when the map puts them less than 0.01 apart, in its own
		/// distance units.
		/// </summary>
		static bool At(Map map, Location loc, double latitude, double longitude)
		{
			return map.Distance(loc, map.GetLocation(latitude, longitude, 1)) < 0.01;
		}

		/// <summary>
		/// Imports the two days for a user whose depot pushpin lies at the first trip's start, with the
		/// view zoomed in so that only the depot is near enough to name.
		/// </summary>
		static App Imported()
		{
			App app = new App();
			// The arguments are name, serial number and an index into the symbol table; the serial
			// number also names the user's files under Data.
			app.AddUser("Ann", 4711, 2);
			app.Map.AddPushpin(app.Map.GetLocation(36.97, -122.03, 1), "Depot").MoveTo(app.User.UserPushpinSet);
			for (int i = 0; i < 12; i++) app.Map.ZoomIn();
			// Calls the import routine directly with the path returned by saving the sample track,
			// so no file dialog is needed.
			app.Call("importGPS", Tracker.TwoDays().Save(app.Home));
			return app;
		}

		[Fact]
		public void StartOpensTheTemplateAndFillsTheSymbolTable()
		{
			using (App app = new App())
			{
				// On a fresh start, each of the 32 symbol slots holds its own index.
				Assert.Equal(Enumerable.Range(0, 32), app.Get<int[]>("mappointSymbolTable"));
				// The title is the fixed text and three spaces, followed by the open map's name,
				// which is empty before any save or load.
				Assert.Equal("Syvefen KML Tracker   ", app.Form.Text);
				Assert.Equal(Math.PI * 3958.8, app.Get<double>("halfEarth"), 3);
			}
		}

		[Fact]
		public void NewMapOffersToSaveAndLoadMapBringsUsersBack()
		{
			using (App app = new App())
			{
				string map = Path.Combine(app.Home, "Maps", "ours.ptm");
				app.AddUser("Ann", 4711, 9);
				app.Map.AddPushpin(app.Map.GetLocation(36.97, -122.03, 1), "Depot").MoveTo(app.User.UserPushpinSet);
				// The save prompt shown by New Map is answered Yes, with the picker preset to the
				// map path, so the user set is saved before it is cleared.
				App.Answer(f => { App.ChooseFile(map); f.DialogResult = DialogResult.Yes; });

				app.Click("menuItemNewMap");
				Assert.Empty(app.Get<System.Collections.ArrayList>("userList"));
				Assert.Equal("", app.Get<AxInterop.MapPoint.AxMappointControl>("axMappointControl1").FullMapName);

				// The picker is preset again so that Load Map reopens the file just saved.
				App.ChooseFile(map);
				app.Click("menuItemLoadMap");
				TravelogUser ann = (TravelogUser)app.Get<System.Collections.ArrayList>("userList")[0];
				Assert.Equal(4711m, ann.SerialNumber);
				Assert.Equal("Ann", ann.UserPushpinSet.Name);
				// The symbol is restored through slot 9 of the table, not stored as a raw symbol
				// ID.
				Assert.Equal(app.Get<int[]>("mappointSymbolTable")[9], ann.UserPushpinSet.Symbol);
				// The single record is the pushpin added before saving.
				Assert.Equal(1, ann.UserPushpinSet.RecordCount);
				Assert.Equal("Syvefen KML Tracker   ours", app.Form.Text);
			}
		}

		[Fact]
		public void LoadMapRefusesAMapWithoutTheSymbols()
		{
			using (App app = new App())
			{
				string map = Path.Combine(app.Home, "Maps", "other.ptm");
				// The file declares only one symbol and one data set.
				File.WriteAllText(map, "symbol\tblack pushpin\nset\tBob\t0\n");
				bool told = false;
				App.ChooseFile(map);
				// The handler records that a message was shown and dismisses it with OK.
				App.Answer(f => { told = true; f.DialogResult = DialogResult.OK; }, 30);

				app.Click("menuItemLoadMap");

				Assert.True(told);
				Assert.Equal("", app.Get<AxInterop.MapPoint.AxMappointControl>("axMappointControl1").FullMapName);
				// The refused load must not leave any slot of the symbol table at -1.
				Assert.DoesNotContain(-1, app.Get<int[]>("mappointSymbolTable"));
				Assert.Empty(app.Map.DataSets.Cast<DataSet>());
			}
		}

		[Fact]
		public void UsersAreAddedChosenEditedAndDeleted()
		{
			using (App app = new App())
			{
				app.AddUser("Ann", 1, 0);
				TravelogUser bob = app.AddUser("Bob", 2, 17);
				Assert.Equal("Bob", bob.UserPushpinSet.Name);
				Assert.Equal(2m, bob.SerialNumber);
				Assert.Equal(app.Get<int[]>("mappointSymbolTable")[17], bob.UserPushpinSet.Symbol);
				// Import becomes available as soon as any user exists.
				Assert.True(app.Get<MenuItem>("menuItemImportGPS").Enabled);

				// The edit dialog is filled through its controls: the new name, then symbol 5
				// typed into the numeric box, then the accept button.
				App.Answer(f => { f.Controls["textBoxName"].Text = "Rob"; f.Controls["numericUpDownSymbol"].Text = "5"; ((Button)f.AcceptButton).PerformClick(); });
				app.Click("menuItemEditUser");
				Assert.Equal("Rob", bob.UserPushpinSet.Name);
				Assert.Equal(app.Get<int[]>("mappointSymbolTable")[5], bob.UserPushpinSet.Symbol);
				// label1 shows the current user's name, so it must follow the rename.
				Assert.Equal("Rob", app.Get<Label>("label1").Text);

				// Confirming with Yes removes the current user's data set, and the current user
				// falls back to the remaining one.
				App.Answer(f => f.DialogResult = DialogResult.Yes);
				app.Click("menuItemDeleteUser");
				Assert.Equal("Ann", app.User.Name);
				Assert.DoesNotContain(bob.UserPushpinSet, app.Map.DataSets.Cast<DataSet>());
			}
		}

		[Fact]
		public void UserListDrawsEachImageThenItsText()
		{
			using (App app = new App())
			using (Bitmap red = new Bitmap(16, 16))
			using (Bitmap drawn = new Bitmap(160, 16))
			using (Graphics g = Graphics.FromImage(drawn))
			{
				ListBox users = app.Get<ListBox>("gListBoxUser");
				app.AddUser("Ann", 1, 0);
				using (Graphics r = Graphics.FromImage(red)) r.Clear(Color.Red);
				// The user was added with symbol 0, so replacing image 0 with solid red makes the
				// drawn icon easy to detect.
				app.Get<ImageList>("imageList1").Images[0] = red;

				// OnDrawItem is protected, so it is invoked by reflection to draw item 0 into the
				// test bitmap.
				typeof(ListBox).GetMethod("OnDrawItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(users, new object[] { new DrawItemEventArgs(g, users.Font, new Rectangle(0, 0, 160, 16), 0, DrawItemState.None, Color.Black, Color.White) });

				// The icon occupies the first 16 pixels of the row.
				Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(8, 8).ToArgb());
				// A dark pixel somewhere in columns 16 to 45 shows that the text is drawn after
				// the icon, in the black fore colour.
				Assert.Contains(Enumerable.Range(16, 30), x => Enumerable.Range(0, 16).Any(y => drawn.GetPixel(x, y).R < 128));
			}
		}

		[Fact]
		public void FindPutsTheAddressInTheUsersPushpinsAndCancelPutsNothing()
		{
			using (App app = new App())
			{
				TravelogUser ann = app.AddUser("Ann", 1, 0);
				// Cancel must add no record to the user's set.
				App.Answer(f => f.DialogResult = DialogResult.Cancel);
				app.Click("menuItemFind");
				Assert.Equal(0, ann.UserPushpinSet.RecordCount);

				App.Answer(f => { f.Controls.OfType<TextBox>().First().Text = "1 Main St, Santa Cruz, CA"; f.DialogResult = DialogResult.OK; });
				app.Click("menuItemFind");
				Recordset rs = ann.UserPushpinSet.QueryAllRecords();
				Assert.Equal("1 Main St, Santa Cruz, CA", rs.Pushpin.Name);
				// The city check shows that the text was looked up as an address, not just used as
				// a name.
				Assert.Equal("Santa Cruz", rs.Pushpin.Location.StreetAddress.City);
				Assert.True(app.Get<bool>("territoryChanged"));
			}
		}

		[Fact]
		public void ImportStoresTheRecordsAndWritesATripRowForEachRunWithTheIgnitionOn()
		{
			using (App app = Imported())
			{
				// 11 stored records of 16 bytes each.
				Assert.Equal(11 * 16, new FileInfo(Path.Combine(app.Home, "Data", "4711.gps")).Length);
				// Each row has a start time, the name of the nearest pushpin, and an end time. The
				// evening run starts away from the depot, so with the zoomed view its name is
				// empty.
				Assert.Equal(new[] {
					"2026-12-10 08:00:00,Depot,,,2026-12-10 08:03:00,,,,",
					"2026-12-10 17:00:00,,,,2026-12-10 17:02:00,,,,",
					"2026-12-11 08:00:00,Depot,,,2026-12-11 08:01:00,,,," },
					File.ReadAllLines(Path.Combine(app.Home, "Data", "4711.csv")));
				// listBox2 holds one entry per distinct day in the store.
				Assert.Equal(new object[] { "2026-12-10", "2026-12-11" }, app.Get<ListBox>("listBox2").Items.Cast<object>());
				// The progress bar finishes at the record count.
				Assert.Equal(11, app.Get<ProgressBar>("progressBar1").Value);
			}
		}

		[Fact]
		public void NearestLocationNamesAnAddressPinByItsAddress()
		{
			using (App app = Imported())
			{
				app.Map.AddPushpin(app.Map.GetLocation(37.00, -122.03, 1), "x").MoveTo(app.User.UserPushpinSet);
				App.Answer(f => { f.Controls.OfType<TextBox>().First().Text = "2 Bay Rd, Aptos, CA"; f.DialogResult = DialogResult.OK; });
				app.Map.GetLocation(36.98, -122.03, 1).GoTo();
				app.Click("menuItemFind");
				// Writing to a MemoryStream lets the report text be read back after the flush.
				StreamWriter rpt = new StreamWriter(new MemoryStream());
				app.Call("getNearestLocation", app.Map.GetLocation(36.98, -122.03, 1), rpt);
				rpt.Flush();
				rpt.BaseStream.Position = 0;
				// An address pin is written as street, city and state, each followed by a comma,
				// instead of by its name.
				Assert.Equal("2 Bay Rd,Aptos,CA,", new StreamReader(rpt.BaseStream).ReadToEnd());
			}
		}

		[Fact]
		public void ChosenDatesDrawLinesColouredBySpeedAndDeletingThemEmptiesTheStore()
		{
			using (App app = Imported())
			{
				// Selecting the first day draws its records as seven segments.
				app.ChooseDates(0);
				Assert.Equal(7, Lines(app.Map));
				Shape first = app.Map.Shapes.Cast<Shape>().First();
				Assert.Equal(ColorTranslator.ToOle(Color.Green), first.Line.ForeColor);

				// Clicking halfway between the first two points lands on the first segment.
				int x = (app.Map.LocationToX(app.Map.GetLocation(36.97, -122.03, 1)) + app.Map.LocationToX(app.Map.GetLocation(36.98, -122.03, 1))) / 2;
				int y = (app.Map.LocationToY(app.Map.GetLocation(36.97, -122.03, 1)) + app.Map.LocationToY(app.Map.GetLocation(36.98, -122.03, 1))) / 2;
				WrapperTests.Mouse(app.Get<AxInterop.MapPoint.AxMappointControl>("axMappointControl1"), "MouseClick", MouseButtons.Left, x, y);
				Assert.Equal(first.Name, app.Get<Shape>("selectedLine").Text);
				// A segment is named by a record's long time string, two spaces and its speed.
				Assert.Equal(new DateTime(2026, 12, 10, 8, 1, 0).ToLongTimeString() + "  25", first.Name);

				app.Click("menuItemDeleteSelectedDates");
				Assert.Equal(0, Lines(app.Map));
				// Deleting the first day leaves 3 records of 16 bytes, the second day's trip row
				// and only that day in the list.
				Assert.Equal(3 * 16, new FileInfo(Path.Combine(app.Home, "Data", "4711.gps")).Length);
				Assert.Single(File.ReadAllLines(Path.Combine(app.Home, "Data", "4711.csv")));
				Assert.Equal(new object[] { "2026-12-11" }, app.Get<ListBox>("listBox2").Items.Cast<object>());

				app.Click("menuItemDeleteAllDates");
				// Deleting all dates empties both files but leaves them in place.
				Assert.Equal(0, new FileInfo(Path.Combine(app.Home, "Data", "4711.gps")).Length);
				Assert.Empty(File.ReadAllLines(Path.Combine(app.Home, "Data", "4711.csv")));
			}
		}

		[Fact]
		public void ReportListsTheTripsAndItsStopShowsThatPointOnTheMap()
		{
			using (App app = Imported())
			{
				app.Click("menuItemReport");
				ReportForm report = app.Get<ReportForm>("reportForm");
				ListView rows = report.Controls.OfType<ListView>().First();
				// There is one row per trip, and only the first trip starts near the depot.
				Assert.Equal(3, rows.Items.Count);
				Assert.Equal("Depot", rows.Items[0].SubItems[1].Text);

				rows.Items[1].Selected = true;
				// Stop with the second row selected puts the crosshair on that trip's stop and
				// centres the map there.
				report.Controls.OfType<Button>().First(b => b.Text == "Stop").PerformClick();

				Pushpin crosshair = app.Get<Pushpin>("crosshair");
				Assert.True(At(app.Map, crosshair.Location, 36.98, -122.03));
				Assert.True(At(app.Map, app.Map.XYToLocation(app.Map.Width / 2, app.Map.Height / 2), 36.98, -122.03));
				report.Close();
			}
		}

		[Fact]
		public void SpeedGraphSamplesTheRecordsAndADoubleClickShowsTheNearestOnTheMap()
		{
			using (App app = Imported())
			{
				app.Click("menuItemSpeed");
				SpeedForm speed = app.Get<SpeedForm>("speedForm");
				// Lets the speed form handle its pending messages before its fields are read.
				Application.DoEvents();
				Func<string, object> field = n => typeof(SpeedForm).GetField(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(speed);
				Action<string, object[]> call = (n, a) => typeof(SpeedForm).GetMethod(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(speed, a);
				Assert.Equal(65f, ((float[])field("speed")).Max());
				// ts is the time span the graph covers, eight days here.
				Assert.Equal(new TimeSpan(8, 0, 0, 0), field("ts"));

				PictureBox picture = speed.Controls.OfType<PictureBox>().First();
				// The press is one pixel right of the plot's left indent.
				call("pictureBox1_MouseDown", new object[] { picture, new MouseEventArgs(MouseButtons.Left, 1, (int)field("x_indent") + 1, 10, 0) });
				call("pictureBox1_DoubleClick", new object[] { picture, EventArgs.Empty });
				// One pixel is some 20 minutes here: the nearest record is the first trip's last.
				Assert.Equal(3 * 16L, speed.selectedPosition);
				Assert.True(At(app.Map, app.Get<Pushpin>("crosshair").Location, 37.00, -122.03));

				speed.Controls.OfType<Button>().First(b => b.Text == "Zoom In").PerformClick();
				// Zoom In narrows the span to one day and one hour.
				Assert.Equal(new TimeSpan(1, 1, 0, 0), field("ts"));
				// The pointer label at the left indent shows the graph's starting time.
				call("pictureBox1_MouseMove", new object[] { picture, new MouseEventArgs(MouseButtons.None, 0, (int)field("x_indent"), 10, 0) });
				Assert.StartsWith(new DateTime(2026, 12, 10, 8, 0, 0).ToString(), speed.Controls.OfType<Label>().First(l => l.Name == "labelXY").Text);

				call("buttonPoints_Click", new object[] { null, EventArgs.Empty });
				PointsDisplayForm points = (PointsDisplayForm)field("pointsDisplayForm");
				// The points list shows all 11 records.
				Assert.Equal(11, points.Controls.OfType<ListView>().First().Items.Count);
				points.Close();

				// A right-click past the last record zooms in and scrolls no further than that record.
				speed.Controls.OfType<Button>().First(b => b.Text == "Zoom Out").PerformClick();
				call("pictureBox1_MouseDown", new object[] { picture, new MouseEventArgs(MouseButtons.Right, 1, picture.Width - 2, 10, 0) });
				call("pictureBox1_Click", new object[] { picture, EventArgs.Empty });
				// The start stops at the last record's time.
				Assert.Equal(new DateTime(2026, 12, 11, 8, 1, 0), field("startingTime"));
				speed.Close();
			}
		}

		[Fact]
		public void ViewMenusZoomButtonsAndPointerLabels()
		{
			using (App app = new App())
			{
				app.Click("menuItemStyleTerrain");
				app.Click("menuItemFontLargest");
				Assert.Equal(GeoMapStyle.geoMapStyleTerrain, app.Map.MapStyle);
				// The style items act as radio items, so choosing Terrain clears Road.
				Assert.False(app.Get<MenuItem>("menuItemStyleRoad").Checked);
				Assert.Equal(GeoMapFont.geoMapFontLargest, app.Map.MapFont);

				double before = app.Map.Distance(app.Map.XYToLocation(0, 200), app.Map.XYToLocation(0, 300));
				app.Call("buttonZoomIn_Click", null, EventArgs.Empty);
				// One zoom-in step halves the ground distance between two points 100 pixels apart;
				// the comparison uses six decimals.
				Assert.Equal(before / 2, app.Map.Distance(app.Map.XYToLocation(0, 200), app.Map.XYToLocation(0, 300)), 6);

				app.Map.GetLocation(36.9, -122.0, 1).GoTo();
				// Moving the pointer to the centre of the map shows the centre's coordinates with
				// four decimals.
				WrapperTests.Mouse(app.Get<AxInterop.MapPoint.AxMappointControl>("axMappointControl1"), "MouseMove", MouseButtons.None, app.Map.Width / 2, app.Map.Height / 2);
				Assert.Equal("36.9000", app.Get<Label>("labelLatitude").Text);
				Assert.Equal("-122.0000", app.Get<Label>("labelLongitude").Text);
			}
		}

		[Fact]
		public void PrintWritesTheMapPictureAndAboutAndHelpReturn()
		{
			using (App app = new App())
			{
				// Starting one second early allows for coarse file timestamps.
				DateTime start = DateTime.Now.AddSeconds(-1);
				app.Click("menuItemPrint");
				// Print writes the map picture as map-*.png into the temp folder.
				Assert.Contains(new DirectoryInfo(Path.GetTempPath()).GetFiles("map-*.png"), f => f.LastWriteTime >= start);

				App.Answer(f => f.DialogResult = DialogResult.OK);
				app.Click("menuItemAbout");
				// These calls only need to return; the About box is closed by the OK answer.
				app.Click("menuItemMapPointHelp");
			}
		}
	}
}
