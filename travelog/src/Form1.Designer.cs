namespace travelog
{
	public partial class Form1
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.axMappointControl1 = new AxInterop.MapPoint.AxMappointControl();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNewMap = new System.Windows.Forms.MenuItem();
			this.menuItemLoadMap = new System.Windows.Forms.MenuItem();
			this.menuItemSaveMap = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemPrint = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemUser = new System.Windows.Forms.MenuItem();
			this.menuItemAddUser = new System.Windows.Forms.MenuItem();
			this.menuItemEditUser = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteUser = new System.Windows.Forms.MenuItem();
			this.menuItemFind = new System.Windows.Forms.MenuItem();
			this.menuItemImportGPS = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteDates = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteSelectedDates = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteAllDates = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemStyle = new System.Windows.Forms.MenuItem();
			this.menuItemStyleRoad = new System.Windows.Forms.MenuItem();
			this.menuItemStyleRoadData = new System.Windows.Forms.MenuItem();
			this.menuItemStyleData = new System.Windows.Forms.MenuItem();
			this.menuItemStyleTerrain = new System.Windows.Forms.MenuItem();
			this.menuItemStylePolitical = new System.Windows.Forms.MenuItem();
			this.menuItemFont = new System.Windows.Forms.MenuItem();
			this.menuItemFontLargest = new System.Windows.Forms.MenuItem();
			this.menuItemFontLarger = new System.Windows.Forms.MenuItem();
			this.menuItemFontMedium = new System.Windows.Forms.MenuItem();
			this.menuItemFontSmaller = new System.Windows.Forms.MenuItem();
			this.menuItemFontSmallest = new System.Windows.Forms.MenuItem();
			this.menuItemReport = new System.Windows.Forms.MenuItem();
			this.menuItemSpeed = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemMapPointHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelUser = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelDate = new System.Windows.Forms.Label();
			this.gListBoxUser = new travelog.GListBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.labelLatitude = new System.Windows.Forms.Label();
			this.labelLongitude = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.buttonZoomIn = new System.Windows.Forms.Button();
			this.buttonZoomOut = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// axMappointControl1
			// 
			this.axMappointControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.axMappointControl1.Location = new System.Drawing.Point(0, 32);
			this.axMappointControl1.Name = "axMappointControl1";
			this.axMappointControl1.Size = new System.Drawing.Size(792, 521);
			this.axMappointControl1.TabIndex = 0;
			this.axMappointControl1.BeforeClick += new AxInterop.MapPoint._IMappointCtrlEvents_BeforeClickEventHandler(this.axMappointControl1_BeforeClick);
			this.axMappointControl1.SelectionChange += new AxInterop.MapPoint._IMappointCtrlEvents_SelectionChangeEventHandler(this.axMappointControl1_SelectionChange);
			this.axMappointControl1.AfterRedraw += new System.EventHandler(this.axMappointControl1_AfterRedraw);
			this.axMappointControl1.MouseMoveEvent += new AxInterop.MapPoint._IMappointCtrlEvents_MouseMoveEventHandler(this.axMappointControl1_MouseMoveEvent);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFile,
																					  this.menuItemUser,
																					  this.menuItemView,
																					  this.menuItemReport,
																					  this.menuItemSpeed,
																					  this.menuItemHelp});
// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemNewMap,
														this.menuItemLoadMap,
														this.menuItemSaveMap,
														this.menuItem2,
														this.menuItemPrint,
														this.menuItem3,
														this.menuItemExit});
			this.menuItemFile.Text = "&File";
			this.menuItemFile.Select += new System.EventHandler(this.menuItemSelected);
			// 
			// menuItemNewMap
			// 
			this.menuItemNewMap.Index = 0;
			this.menuItemNewMap.Text = "&New Map";
			this.menuItemNewMap.Click += new System.EventHandler(this.menuItemNewMap_Click);
			// 
			// menuItemLoadMap
			// 
			this.menuItemLoadMap.Index = 1;
			this.menuItemLoadMap.Text = "&Load Map...";
			this.menuItemLoadMap.Click += new System.EventHandler(this.menuItemLoadMap_Click);
			// 
			// menuItemSaveMap
			// 
			this.menuItemSaveMap.Index = 2;
			this.menuItemSaveMap.Text = "&Save Map...";
			this.menuItemSaveMap.Click += new System.EventHandler(this.menuItemSaveMap_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Index = 4;
			this.menuItemPrint.Text = "&Print";
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 6;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemUser
			// 
			this.menuItemUser.Index = 1;
			this.menuItemUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemAddUser,
														this.menuItemEditUser,
														this.menuItemDeleteUser,
														this.menuItemFind,
														this.menuItemImportGPS,
														this.menuItemDeleteDates});
			this.menuItemUser.Text = "&User";
			this.menuItemUser.Select += new System.EventHandler(this.menuItemSelected);
			// 
			// menuItemAddUser
			// 
			this.menuItemAddUser.Index = 0;
			this.menuItemAddUser.Text = "&Add User...";
			this.menuItemAddUser.Click += new System.EventHandler(this.menuItemAddUser_Click);
			// 
			// menuItemEditUser
			// 
			this.menuItemEditUser.Enabled = false;
			this.menuItemEditUser.Index = 1;
			this.menuItemEditUser.Text = "&Edit User...";
			this.menuItemEditUser.Click += new System.EventHandler(this.menuItemEditUser_Click);
			// 
			// menuItemDeleteUser
			// 
			this.menuItemDeleteUser.Enabled = false;
			this.menuItemDeleteUser.Index = 2;
			this.menuItemDeleteUser.Text = "&Delete User";
			this.menuItemDeleteUser.Click += new System.EventHandler(this.menuItemDeleteUser_Click);
			// 
			// menuItemFind
			// 
			this.menuItemFind.Enabled = false;
			this.menuItemFind.Index = 3;
			this.menuItemFind.Text = "&Find Address...";
			this.menuItemFind.Click += new System.EventHandler(this.menuItemFind_Click);
			// 
			// menuItemImportGPS
			// 
			this.menuItemImportGPS.Enabled = false;
			this.menuItemImportGPS.Index = 4;
			this.menuItemImportGPS.Text = "&Import GPS...";
			this.menuItemImportGPS.Click += new System.EventHandler(this.menuItemImportGPS_Click);
			// 
			// menuItemDeleteDates
			// 
			this.menuItemDeleteDates.Enabled = false;
			this.menuItemDeleteDates.Index = 5;
			this.menuItemDeleteDates.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemDeleteSelectedDates,
														this.menuItemDeleteAllDates});
			this.menuItemDeleteDates.Text = "Delete D&ates";
			// 
			// menuItemDeleteSelectedDates
			// 
			this.menuItemDeleteSelectedDates.Index = 0;
			this.menuItemDeleteSelectedDates.Text = "&Selected Dates";
			this.menuItemDeleteSelectedDates.Click += new System.EventHandler(this.menuItemDeleteSelectedDates_Click);
			// 
			// menuItemDeleteAllDates
			// 
			this.menuItemDeleteAllDates.Index = 1;
			this.menuItemDeleteAllDates.Text = "&All Dates";
			this.menuItemDeleteAllDates.Click += new System.EventHandler(this.menuItemDeleteAllDates_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 2;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemStyle,
														this.menuItemFont});
			this.menuItemView.Text = "&View";
			this.menuItemView.Select += new System.EventHandler(this.menuItemSelected);
			// 
			// menuItemStyle
			// 
			this.menuItemStyle.Index = 0;
			this.menuItemStyle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemStyleRoad,
														this.menuItemStyleRoadData,
														this.menuItemStyleData,
														this.menuItemStyleTerrain,
														this.menuItemStylePolitical});
			this.menuItemStyle.Text = "&Style";
			// 
			// menuItemStyleRoad
			// 
			this.menuItemStyleRoad.Checked = true;
			this.menuItemStyleRoad.Index = 0;
			this.menuItemStyleRoad.RadioCheck = true;
			this.menuItemStyleRoad.Text = "&Road";
			this.menuItemStyleRoad.Click += new System.EventHandler(this.menuItemStyleRoad_Click);
			// 
			// menuItemStyleRoadData
			// 
			this.menuItemStyleRoadData.Index = 1;
			this.menuItemStyleRoadData.RadioCheck = true;
			this.menuItemStyleRoadData.Text = "Road &and Data";
			this.menuItemStyleRoadData.Click += new System.EventHandler(this.menuItemStyleRoadData_Click);
			// 
			// menuItemStyleData
			// 
			this.menuItemStyleData.Index = 2;
			this.menuItemStyleData.RadioCheck = true;
			this.menuItemStyleData.Text = "&Data";
			this.menuItemStyleData.Click += new System.EventHandler(this.menuItemStyleData_Click);
			// 
			// menuItemStyleTerrain
			// 
			this.menuItemStyleTerrain.Index = 3;
			this.menuItemStyleTerrain.RadioCheck = true;
			this.menuItemStyleTerrain.Text = "&Terrain";
			this.menuItemStyleTerrain.Click += new System.EventHandler(this.menuItemStyleTerrain_Click);
			// 
			// menuItemStylePolitical
			// 
			this.menuItemStylePolitical.Index = 4;
			this.menuItemStylePolitical.RadioCheck = true;
			this.menuItemStylePolitical.Text = "&Political";
			this.menuItemStylePolitical.Click += new System.EventHandler(this.menuItemStylePolitical_Click);
			// 
			// menuItemFont
			// 
			this.menuItemFont.Index = 1;
			this.menuItemFont.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemFontLargest,
														this.menuItemFontLarger,
														this.menuItemFontMedium,
														this.menuItemFontSmaller,
														this.menuItemFontSmallest});
			this.menuItemFont.Text = "&Font";
			// 
			// menuItemFontLargest
			// 
			this.menuItemFontLargest.Index = 0;
			this.menuItemFontLargest.RadioCheck = true;
			this.menuItemFontLargest.Text = "L&argest";
			this.menuItemFontLargest.Click += new System.EventHandler(this.menuItemFontLargest_Click);
			// 
			// menuItemFontLarger
			// 
			this.menuItemFontLarger.Index = 1;
			this.menuItemFontLarger.RadioCheck = true;
			this.menuItemFontLarger.Text = "&Larger";
			this.menuItemFontLarger.Click += new System.EventHandler(this.menuItemFontLarger_Click);
			// 
			// menuItemFontMedium
			// 
			this.menuItemFontMedium.Checked = true;
			this.menuItemFontMedium.Index = 2;
			this.menuItemFontMedium.RadioCheck = true;
			this.menuItemFontMedium.Text = "&Medium";
			this.menuItemFontMedium.Click += new System.EventHandler(this.menuItemFontMedium_Click);
			// 
			// menuItemFontSmaller
			// 
			this.menuItemFontSmaller.Index = 3;
			this.menuItemFontSmaller.RadioCheck = true;
			this.menuItemFontSmaller.Text = "&Smaller";
			this.menuItemFontSmaller.Click += new System.EventHandler(this.menuItemFontSmaller_Click);
			// 
			// menuItemFontSmallest
			// 
			this.menuItemFontSmallest.Index = 4;
			this.menuItemFontSmallest.RadioCheck = true;
			this.menuItemFontSmallest.Text = "S&mallest";
			this.menuItemFontSmallest.Click += new System.EventHandler(this.menuItemFontSmallest_Click);
			// 
			// menuItemReport
			// 
			this.menuItemReport.Enabled = false;
			this.menuItemReport.Index = 3;
			this.menuItemReport.Text = "&Report";
			this.menuItemReport.Select += new System.EventHandler(this.menuItemSelected);
			this.menuItemReport.Click += new System.EventHandler(this.menuItemReport_Click);
			// 
			// menuItemSpeed
			// 
			this.menuItemSpeed.Enabled = false;
			this.menuItemSpeed.Index = 4;
			this.menuItemSpeed.Text = "&Speed";
			this.menuItemSpeed.Select += new System.EventHandler(this.menuItemSelected);
			this.menuItemSpeed.Click += new System.EventHandler(this.menuItemSpeed_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 5;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
														this.menuItemMapPointHelp,
														this.menuItemAbout});
			this.menuItemHelp.Text = "&Help";
			this.menuItemHelp.Select += new System.EventHandler(this.menuItemSelected);
			// 
			// menuItemMapPointHelp
			// 
			this.menuItemMapPointHelp.Index = 0;
			this.menuItemMapPointHelp.Text = "&Map Help";
			this.menuItemMapPointHelp.Click += new System.EventHandler(this.menuItemMapPointHelp_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 1;
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// labelUser
			// 
			this.labelUser.Location = new System.Drawing.Point(8, 8);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(36, 16);
			this.labelUser.TabIndex = 1;
			this.labelUser.Text = "User:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Enabled = false;
			this.comboBox1.Location = new System.Drawing.Point(48, 5);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 21);
			this.comboBox1.TabIndex = 2;
			this.comboBox1.Click += new System.EventHandler(this.comboBox1_Click);
			// 
			// label1
			// 
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.ImageList = this.imageList1;
			this.label1.Location = new System.Drawing.Point(51, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 17);
			this.label1.TabIndex = 3;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label1.Click += new System.EventHandler(this.comboBox1_Click);
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(224, 8);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(36, 16);
			this.labelDate.TabIndex = 4;
			this.labelDate.Text = "Date:";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Enabled = false;
			this.comboBox2.Location = new System.Drawing.Point(264, 5);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(120, 21);
			this.comboBox2.TabIndex = 5;
			this.comboBox2.Click += new System.EventHandler(this.comboBox2_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(267, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 17);
			this.label2.TabIndex = 6;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Click += new System.EventHandler(this.comboBox2_Click);
			// 
			// gListBoxUser
			// 
			this.gListBoxUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gListBoxUser.Enabled = false;
			this.gListBoxUser.ImageList = this.imageList1;
			this.gListBoxUser.ItemHeight = 16;
			this.gListBoxUser.IntegralHeight = false;
			this.gListBoxUser.Location = new System.Drawing.Point(48, 26);
			this.gListBoxUser.Name = "gListBoxUser";
			this.gListBoxUser.Size = new System.Drawing.Size(160, 100);
			this.gListBoxUser.TabIndex = 7;
			this.gListBoxUser.Visible = false;
			this.gListBoxUser.SelectedIndexChanged += new System.EventHandler(this.gListBoxUser_SelectedIndexChanged);
			this.gListBoxUser.MouseLeave += new System.EventHandler(this.gListBoxUser_MouseLeave);
			// 
			// listBox2
			// 
			this.listBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listBox2.Enabled = false;
			this.listBox2.IntegralHeight = false;
			this.listBox2.Location = new System.Drawing.Point(264, 26);
			this.listBox2.Name = "listBox2";
			this.listBox2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBox2.Size = new System.Drawing.Size(120, 100);
			this.listBox2.TabIndex = 8;
			this.listBox2.Visible = false;
			this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
			this.listBox2.MouseLeave += new System.EventHandler(this.listBox2_MouseLeave);
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.Location = new System.Drawing.Point(400, 4);
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.Size = new System.Drawing.Size(32, 23);
			this.buttonZoomIn.TabIndex = 9;
			this.buttonZoomIn.Text = "+";
			this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.Location = new System.Drawing.Point(436, 4);
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.Size = new System.Drawing.Size(32, 23);
			this.buttonZoomOut.TabIndex = 10;
			this.buttonZoomOut.Text = "-";
			this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
			// 
			// labelLatitude
			// 
			this.labelLatitude.Location = new System.Drawing.Point(480, 8);
			this.labelLatitude.Name = "labelLatitude";
			this.labelLatitude.Size = new System.Drawing.Size(80, 16);
			this.labelLatitude.TabIndex = 11;
			this.labelLatitude.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelLongitude
			// 
			this.labelLongitude.Location = new System.Drawing.Point(568, 8);
			this.labelLongitude.Name = "labelLongitude";
			this.labelLongitude.Size = new System.Drawing.Size(80, 16);
			this.labelLongitude.TabIndex = 12;
			this.labelLongitude.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(664, 7);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(120, 18);
			this.progressBar1.TabIndex = 13;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 553);
			this.Controls.Add(this.gListBoxUser);
			this.Controls.Add(this.listBox2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.labelUser);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.buttonZoomIn);
			this.Controls.Add(this.buttonZoomOut);
			this.Controls.Add(this.labelLatitude);
			this.Controls.Add(this.labelLongitude);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.axMappointControl1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Syvefen KML Tracker";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
