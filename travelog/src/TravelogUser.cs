/*
 * Holds one tracked user's display name, serial number, symbol and pushpin data set as plain
 * properties with no checks.
 */
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Data;

namespace travelog{
	#region Class TravelogUser 
	/*
		class TravelogUsers for KMl tracker 
	*/
	public class TravelogUser 
	{
		#region Member Variable
		private string    _name;
		private decimal   _serialNumber;
		private int      _symbol;
		private Interop.MapPoint.DataSet _userPushpinSet;
		#endregion 

		#region Properties
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		/// <summary>
		/// GpsDevice.StorePath names the user's files from this value under home\Data, so serial
		/// 123 with ".gps" gives Data\123.gps.
		/// </summary>
		public decimal SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		public int Symbol
		{
			get{ return _symbol; }
			set{ _symbol = value; }
		}
		
		public  Interop.MapPoint.DataSet UserPushpinSet
		{
			get { return _userPushpinSet; }
			set { _userPushpinSet = value; }
		}
		#endregion

		public TravelogUser(){
		}
	}
	#endregion
}
