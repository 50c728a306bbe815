using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace travelog.Tests
{
	/// <summary>
	/// The program's main window made as Program makes it, with its home moved to a fresh folder; its
	/// private parts reached by name, its dialogs answered as a user answers them.
	/// </summary>
	class App : IDisposable
	{
		const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
		public readonly Form1 Form = new Form1();
		public readonly string Home;

		public App()
		{
			Home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "travelog-" + Guid.NewGuid())).FullName;
			Directory.CreateDirectory(Path.Combine(Home, "Maps"));
			File.Copy(Path.Combine(Get<string>("home"), "Maps/Template.ptt"), Path.Combine(Home, "Maps/Template.ptt"));
			Set("home", Home);
		}

		public T Get<T>(string field) { return (T)typeof(Form1).GetField(field, Private).GetValue(Form); }
		public void Set(string field, object value) { typeof(Form1).GetField(field, Private).SetValue(Form, value); }
		public object Call(string method, params object[] args) { return typeof(Form1).GetMethod(method, Private).Invoke(Form, args); }
		public void Click(string menuItem) { Get<MenuItem>(menuItem).PerformClick(); }
		public Interop.MapPoint.Map Map { get { return Get<Interop.MapPoint.Map>("pMap"); } }
		public TravelogUser User { get { return Get<TravelogUser>("travelogUser"); } }

		/// <summary>
		/// Answers the next modal dialog once it has been up for the given number of 50 ms ticks.
		/// </summary>
		public static void Answer(Action<Form> act, int ticks = 1)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += (s, e) => {
				Form modal = null;
				foreach (Form f in Application.OpenForms) if (f.Modal) modal = f;
				if (modal == null || --ticks > 0) return;
				timer.Dispose();
				act(modal);
			};
			timer.Start();
		}

		/// <summary>
		/// Types the path into the next file dialog and presses its Open or Save button.
		/// </summary>
		public static void ChooseFile(string path)
		{
			Answer(f => {
				foreach (Control c in f.Controls)
					if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = path;
				((Button)f.AcceptButton).PerformClick();
			}, 20);
		}

		/// <summary>
		/// Adds a user through the Add User dialog, typing the numbers into their boxes, and chooses it from the user list.
		/// </summary>
		public TravelogUser AddUser(string name, decimal serialNumber, int symbol)
		{
			ListBox users = Get<ListBox>("gListBoxUser");
			Answer(f => {
				f.Controls["textBoxName"].Text = name;
				f.Controls["numericUpDownSerialNumber"].Text = serialNumber.ToString();
				f.Controls["numericUpDownSymbol"].Text = symbol.ToString();
				((Button)f.AcceptButton).PerformClick();
			});
			Click("menuItemAddUser");
			Call("comboBox1_Click", null, EventArgs.Empty);
			users.SelectedIndex = users.Items.Count - 1;
			Call("gListBoxUser_MouseLeave", users, EventArgs.Empty);
			return User;
		}

		/// <summary>
		/// Chooses dates from the dates list, as the user does.
		/// </summary>
		public void ChooseDates(params int[] indices)
		{
			ListBox dates = Get<ListBox>("listBox2");
			Call("comboBox2_Click", null, EventArgs.Empty);
			dates.ClearSelected();
			foreach (int i in indices) dates.SetSelected(i, true);
			Call("listBox2_MouseLeave", dates, EventArgs.Empty);
		}

		public void Dispose()
		{
			Set("territoryChanged", false);
			Form.Dispose();
			Directory.Delete(Home, true);
		}
	}

	/// <summary>
	/// A tracker's memory: 16-byte records as the tracker writes them.
	/// </summary>
	class Tracker
	{
		readonly MemoryStream records = new MemoryStream();

		static void BigEndian(Stream s, long value, int bytes)
		{
			for (int i = bytes - 1; i >= 0; i--) s.WriteByte((byte)(value >> (8 * i)));
		}

		public Tracker Add(string time, double latitude, double longitude, int speed, bool ignitionOn, bool valid = true)
		{
			long seconds = (long)(DateTime.Parse(time).ToUniversalTime() - new DateTime(1980, 1, 6)).TotalSeconds;
			BigEndian(records, speed * 23, 2);
			BigEndian(records, 0, 2);
			BigEndian(records, valid ? ((long)Math.Round(latitude * (1 << 30) / 90) & ~0x1FL) | 3 : 2, 4);
			BigEndian(records, valid ? ((long)Math.Round((longitude + 360) % 360 * (1L << 31) / 180) & ~0xFL) | (ignitionOn ? 6 : 7) : (ignitionOn ? 6 : 7), 4);
			BigEndian(records, seconds, 4);
			return this;
		}

		/// <summary>
		/// Two trips on 10 December, parked between them, and one on 11 December after a record with no
		/// valid location.
		/// </summary>
		public static Tracker TwoDays()
		{
			Tracker t = new Tracker();
			for (int i = 0; i < 4; i++) t.Add("2026-12-10 08:0" + i + ":00", 36.97 + i * 0.01, -122.03, 15 + 10 * i, true);
			t.Add("2026-12-10 09:00:00", 37.00, -122.03, 0, false);
			for (int i = 0; i < 3; i++) t.Add("2026-12-10 17:0" + i + ":00", 37.00 - i * 0.01, -122.03, 65, true);
			t.Add("2026-12-11 07:59:00", 0, 0, 0, false, false);
			for (int i = 0; i < 2; i++) t.Add("2026-12-11 08:0" + i + ":00", 36.97, -122.03 + i * 0.01, 30, true);
			return t;
		}

		public string Save(string folder)
		{
			string path = Path.Combine(folder, "tracker.bin");
			File.WriteAllBytes(path, records.ToArray());
			return path;
		}
	}
}
