// Stand-in for the data types of the map control library: a GPS fix, a GPS debug report (the fix as
// received and the last valid one) and an event time stamp.
using System;

namespace ERM_Map_Ctrl.Data_Structures.GSM_Location
{
    public class GPS_Data_Object
    {
        public GPS_Date_And_Time_Object GPS_Date_And_Time = new GPS_Date_And_Time_Object();
        public double GPS_Heading;
        public double GPS_Latitude;
        public double GPS_Longitude;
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
        public string Device_IMEI;
        public uint Message_Reference_Number;
        public string Filter_Error_Text;
        public GPS_Data_Object Current;
        public GPS_Data_Object Last_Valid;

        public GPS_Debug_Object(string Device_IMEI, uint Message_Reference_Number, string Filter_Error_Text, GPS_Data_Object Current, GPS_Data_Object Last_Valid)
        {
            this.Device_IMEI = Device_IMEI;
            this.Message_Reference_Number = Message_Reference_Number;
            this.Filter_Error_Text = Filter_Error_Text;
            this.Current = Current;
            this.Last_Valid = Last_Valid;
        }
    }

    public class GPS_Timestamp
    {
        public ushort Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Seconds;

        public GPS_Timestamp(ushort Year, byte Month, byte Day, byte Hour, byte Minute, byte Seconds)
        {
            this.Year = Year;
            this.Month = Month;
            this.Day = Day;
            this.Hour = Hour;
            this.Minute = Minute;
            this.Seconds = Seconds;
        }

        /// <summary>
        /// True when the fields make a real date and time (for example not month 0 or 31/02).
        /// </summary>
        public bool Is_Valid()
        {
            try
            {
                new DateTime(Year, Month, Day, Hour, Minute, Seconds);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("{0:00}/{1:00}/{2:0000} {3:00}:{4:00}:{5:00}", Day, Month, Year, Hour, Minute, Seconds);
        }
    }
}
