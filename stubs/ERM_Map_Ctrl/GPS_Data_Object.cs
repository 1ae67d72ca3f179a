using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ERM_Map_Ctrl.Data_Structures.GSM_Location
{
    public class GPS_Data_Object
    {
        public GPS_Date_And_Time_Object GPS_Date_And_Time = new GPS_Date_And_Time_Object();
        public double GPS_Heading;
        public double GPS_Latitude;
        public double GPS_Longitude;
        public GPS_Data_Object() { }
    }

    public class GPS_Date_And_Time_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minutes;
        public byte Month;
        public byte Seconds;
        public ushort Year;
    }

    public class GPS_Debug_Object
    {
        public GPS_Debug_Object(string p0, uint p1, string p2, GPS_Data_Object p3, GPS_Data_Object p4) { }
    }

    public class GPS_Timestamp
    {
        public GPS_Timestamp(ushort p0, byte p1, byte p2, byte p3, byte p4, byte p5) { }
        public bool Is_Valid() { return default(bool); }
    }
}
