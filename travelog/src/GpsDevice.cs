using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace travelog
{
	// GpsPoint Class
	class GpsPoint
	{
		public DateTime time = new DateTime();
		public double latitude;
		public double longitude;
		public double speed;
		public bool valid_location;
		public bool valid_time;
		public bool cold_start;
		public bool ignition_on;
		public bool card_in;
		public bool first_record;
		public bool random;
		
		public bool antenna_open;
		public bool antenna_short;
		
		/// <summary>
		/// Both buffers must hold at least eight bytes. Bit 0 of gpsbuffer0[7] gates the position
		/// and speed fields; time and status flags are decoded either way.
		/// </summary>
		public GpsPoint(byte[] gpsbuffer0, byte[] gpsbuffer1)
		{
			short xspeed=0;
			short yspeed=0;
			int lat=0;	//32-bit lat
			uint lon=0; //32-bit lon

			// speed, lat, and lon will not be valid if uart flag=0 in gpsbuffer[7]
			valid_location = ((gpsbuffer0[7] & 1) != 0) ? true:false;

			if (valid_location){
				// Bit 0 of byte 7 is part of the low byte of lat, and it is always 1 here because
				// this branch only runs when that flag is set.
				lat = (gpsbuffer0[4]<<24) +
					(gpsbuffer0[5]<<16) + 
					(gpsbuffer0[6]<<8) + 
					(gpsbuffer0[7] & 0xFF);
				// The low two bits of byte 3 hold the cold-start and ignition flags, so they are
				// masked out of the longitude.
				lon = ((uint)gpsbuffer1[0]<<24) + 
					((uint)gpsbuffer1[1]<<16) + 
					((uint)gpsbuffer1[2]<<8) + 
					((uint)gpsbuffer1[3] & 0xFC);
			
				xspeed = (short)((gpsbuffer0[0] <<8) + gpsbuffer0[1]);
				if ((gpsbuffer0[0] & 0x80) != 0)
					xspeed = (short)(xspeed - 0x10000);
				// The speed components are signed 16-bit values scaled down by 23, and the integer
				// division drops the remainder.
				xspeed = (short)(xspeed/23);

				yspeed = (short)((gpsbuffer0[2] <<8) + gpsbuffer0[3]);
				if ((gpsbuffer0[2] & 0x80) != 0)
					yspeed = (short)(yspeed - 0x10000);
				yspeed = (short)(yspeed/23);

			} // end of if (valid_location)
			else {
				xspeed = 0;
				yspeed = 0;
				lat = 0;
				lon = 0;
			}

			valid_time = ((gpsbuffer0[7] & 2) == 2) ? true:false ;
			uint tValue = 
				((uint)gpsbuffer1[4]<<24) + 
				((uint)gpsbuffer1[5]<<16) + 
				((uint)gpsbuffer1[6]<<8) + 
				(gpsbuffer1[7]);

			speed = Math.Sqrt(xspeed*xspeed + yspeed*yspeed);
			// One unit equals 90/2^30 degrees of latitude. For example, lat 0x40000000 decodes to
			// 90.0.
			latitude = lat * 90.0/Math.Pow(2,30);
			// One unit equals 180/2^31 degrees, so the unsigned range covers 0 to 360. Values
			// above 180 wrap to negative (west) longitude.
			longitude = lon * 180.0/Math.Pow(2,31);

			if (longitude > 180.0)
				longitude -= 360.0;
			
			// The seconds count from 1980-01-06 00:00, and that start moment carries an
			// Unspecified kind, so ToLocalTime treats it as UTC.
			time = new DateTime(1980,1,6,0,0,0);
			time = time.AddSeconds(tValue);
			time = time.ToLocalTime();

			// The cold-start, ignition and card flags are active-low: a 0 bit sets the flag true.
			cold_start = ((gpsbuffer1[3] & 0x02)==0)?true:false;
			ignition_on = ((gpsbuffer1[3] & 0x01)==0)?true:false;
			card_in = ((gpsbuffer1[3] & 0x04)==0)?true:false;
			random = ((gpsbuffer1[3] & 0x08)==0)?false:true;
			
			// Bit 2 marks the antenna status as present. When it is set, bit 3 chooses short (1)
			// or open (0), so at most one of the two is ever true.
			if ((gpsbuffer0[7] & 0x04) != 0) {
				// if MSB2-2=1 in the gpsbuffer0[7] then check short & open flag
				antenna_short = ((gpsbuffer0[7] & 0x08) == 0)?false:true;
				antenna_open = ((gpsbuffer0[7] & 0x08) == 0)?true:false;
			} else {
				antenna_open = false;
				antenna_short = false;
			}
			first_record = ((gpsbuffer0[7] & 0x10) == 0)?false:true;
		}
	}

	// GpsLine Class 
	class GpsLine
	{
		public Interop.MapPoint.Location start=null;
		public Interop.MapPoint.Location  end=null;

		public DateTime start_time = new DateTime();
		public DateTime end_time = new DateTime();
		public double speed;
		
		public double start_latitude;	// degree
		public double start_longitude;  // degree
		public double end_latitude;		// degree
		public double end_longitude;	// degree
		public bool first_line;
		public bool last_line;
		public bool cold_start;
		public bool ignition_on;
		public bool card_in;
		public bool random;
		public bool antenna_open;
		public bool antenna_short;
		public bool valid_location;
		public bool valid_time;
	}

	// GpsDevice Class: a tracker's memory and a user's store hold the same 16-byte records,
	// gpsbuffer0 then gpsbuffer1.
	class GpsDevice
	{
		public const int RecordSize = 16;

		/// <summary>
		/// The user's store (extension ".gps") or trip report (".csv"): home\Data\(serial number).
		/// </summary>
		public static string StorePath(TravelogUser user, string home, string extension)
		{
			return Path.Combine(home, "Data\\" + user.SerialNumber + extension);
		}

		/// <summary>
		/// Every whole record of the file in file order; none where there is no file.
		/// </summary>
		public static ArrayList ReadPoints(string fileName)
		{
			ArrayList points = new ArrayList();
			byte[] data;
			byte[] gpsbuffer0;
			byte[] gpsbuffer1;

			if (!File.Exists(fileName)) return points;

			data = File.ReadAllBytes(fileName);
			for (int i = 0; i + RecordSize <= data.Length; i += RecordSize)
			{
				gpsbuffer0 = new byte[8];
				gpsbuffer1 = new byte[8];
				Array.Copy(data, i, gpsbuffer0, 0, 8);
				Array.Copy(data, i + 8, gpsbuffer1, 0, 8);
				points.Add(new GpsPoint(gpsbuffer0, gpsbuffer1));
			}

			return points;
		}
	}
}
