using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public class TimeStamp_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Seconds;
        public ushort Miliseonds;
        public ushort Year;
        public TimeStamp_Object() { }
    }

    public class GPS_TimeStamp_Details_Object
    {
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Month;
        public byte Seconds;
        public ushort Year;
        public GPS_TimeStamp_Details_Object() { }
    }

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
        public dynamic Message_Details;
        public object NC;
        public object PBAT;
        public object SATN;
        public object SPD;
        public object VBAT;
        public string Device_IMEI;
        public string Message_Row_Data;
        public uint Message_Reference_Number;
        public Server_Message() { }
    }

    public abstract class Message_Details_Base_Object
    {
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
        public Trip_GPS_Details_Object() { }
    }

    public class Accelerometer_And_Gyro_Sample_Object
    {
        public short Acc_X_Val;
        public short Acc_Y_Val;
        public short Acc_Z_Val;
        public short Gyro_X_Val;
        public short Gyro_Y_Val;
        public short Gyro_Z_Val;
        public Accelerometer_And_Gyro_Sample_Object() { }
    }
}
