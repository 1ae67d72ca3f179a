namespace BLE_Server
{
    /// <summary>
    /// The server's receive time of a message, to the millisecond.
    /// </summary>
    public class TimeStamp_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Seconds;
        public ushort Miliseonds;
        public ushort Year;
    }

    /// <summary>
    /// A date and time sent by the device (EDT, PDT and the dates inside the details).
    /// </summary>
    public class GPS_TimeStamp_Details_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Seconds;
        public ushort Year;
    }

    /// <summary>
    /// One message from a device: the transport fields, and in Message_Details the detail object
    /// (a Message_Details_Base_Object, or null). The transport fields are objects, null meaning
    /// the device did not send the field.
    /// </summary>
    public class Server_Message
    {
        public GPS_TimeStamp_Details_Object EDT;
        public GPS_TimeStamp_Details_Object PDT;
        public TimeStamp_Object Message_TimeStamp;
        public byte Message_Type;
        public object CID;
        public object CSS;
        public object EID;
        public object HEAD;
        public object IGN;
        public object IGNL;
        public object LAC;
        public object LAT;
        public object LONG;
        // dynamic: the log reader assigns it an object and Form1 calls Get_Message_Type() on it.
        public dynamic Message_Details;
        public object NC;
        public object PBAT;
        public object SATN;
        public object SPD;
        public object VBAT;
        public string Device_IMEI;
        public string Message_Row_Data;
        public uint Message_Reference_Number;
    }

    public abstract class Message_Details_Base_Object
    {
        /// <summary>
        /// The detail tag, the number LogFile_Utils and Form1.Event_Details_Type_Enum use.
        /// </summary>
        public abstract byte Get_Message_Type();
    }

    public class Trip_GPS_Details_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Seconds;
        public double Latitude;
        public double Longitude;
        public ushort Heading;
        public ushort Year;

        /// <summary>
        /// The fix's date and time, as Form1 shows it in its "GPS Date & Time" rows.
        /// </summary>
        public override string ToString()
        {
            return Global_Functions.Get_EDT_Object_As_String(new GPS_TimeStamp_Details_Object { Year = Year, Month = Month, Day = Day, Hour = Hour, Minute = Minute, Seconds = Seconds });
        }
    }

    public class Accelerometer_And_Gyro_Sample_Object
    {
        public short Acc_X_Val;
        public short Acc_Y_Val;
        public short Acc_Z_Val;
        public short Gyro_X_Val;
        public short Gyro_Y_Val;
        public short Gyro_Z_Val;
    }
}
