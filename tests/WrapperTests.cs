/*
 * Exercises the MapPoint ActiveX wrapper on its own, hosted in a bare 400 by 300 form. A map made
 * from a text template is saved and reopened, and must keep its symbol, data set and pushpin.
 * Synthetic mouse input must reach the wrapper's move, before-click and selection events.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AxInterop.MapPoint;
using Xunit;

namespace travelog.Tests
{
	public class WrapperTests
	{
		/// <summary>
		/// The form is never shown, and the caller disposes it.
		/// </summary>
		static AxMappointControl Hosted(out Form form)
		{
			form = new Form();
			AxMappointControl map = new AxMappointControl();
			map.Size = new System.Drawing.Size(400, 300);
			form.Controls.Add(map);
			return map;
		}

		/// <summary>
		/// Raises the event on the wrapper's first child control, so the wrapper must have one;
		/// ProgramTests also uses this to click and move on the form's map.
		/// </summary>
		internal static void Mouse(Control map, string what, MouseButtons button, int x, int y)
		{
			typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(map.Controls[0], new object[] { new MouseEventArgs(button, 1, x, y, 0) });
		}

		[Fact]
		public void MapFromTemplateSavesAndOpensAgain()
		{
			// A fresh folder per run keeps the template and saved map apart from other runs.
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(dir, "t.ptt"), "symbol\tblack pushpin\nset\tAnn\t0\npin\tHome\t36.5\t-122.25\t\t\t\n");
			Form form;
			AxMappointControl map = Hosted(out form);

			map.NewMap(Path.Combine(dir, "t.ptt"));
			Assert.Equal("", map.FullMapName);
			map.SaveMapAs(Path.Combine(dir, "saved.ptm"));
			Assert.Equal(Path.Combine(dir, "saved.ptm"), map.FullMapName);
			// Clearing the map first makes OpenMap load the saved file from disk.
			map.NewMap(null);
			Interop.MapPoint.Map opened = map.OpenMap(Path.Combine(dir, "saved.ptm"));

			Assert.Same(opened, map.ActiveMap);
			Assert.Equal("black pushpin", opened.Symbols.ItemByID(0).Name);
			Interop.MapPoint.Recordset rs = null;
			// The loop keeps the last data set's records; the template defines only one.
			foreach (Interop.MapPoint.DataSet d in opened.DataSets) rs = d.QueryAllRecords();
			Assert.Equal("Home", rs.Pushpin.Name);
			Assert.True(opened.Distance(rs.Pushpin.Location, opened.GetLocation(36.5, -122.25, 1)) < 1e-6);
			form.Dispose();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MouseAndClickReachHandlersAndCancelStopsSelection(bool cancel)
		{
			Form form;
			AxMappointControl map = Hosted(out form);
			Interop.MapPoint.Map m = map.NewMap(null);
			Interop.MapPoint.Shape line = m.Shapes.AddLine(m.XYToLocation(100, 100), m.XYToLocation(200, 100));
			int movedX = -1;
			object selected = null;
			map.MouseMoveEvent += (s, e) => movedX = e.x;
			// The theory's flag is passed back through BeforeClick to cancel the click.
			map.BeforeClick += (s, e) => e.cancel = cancel;
			map.SelectionChange += (s, e) => selected = e.pNewSelection;

			// The point lies two pixels below the middle of the line, close enough to hit it.
			Mouse(map, "MouseMove", MouseButtons.None, 150, 102);
			Mouse(map, "MouseClick", MouseButtons.Left, 150, 102);

			Assert.Equal(150, movedX);
			Assert.Equal(cancel ? null : line, selected);
			form.Dispose();
		}
	}
}
