/*
 * Defines the detail objects of device messages: one class per kind of message, each derived from
 * Message_Details_Base_Object and told apart by the constant byte its Get_Message_Type override
 * returns. Most classes are plain public fields that are set after construction. Only the version
 * reply, the black box collector and the classes built from a single code byte set values in a
 * constructor. Several override ToString, so the text shown for a message comes from its payload.
 * Black box data arrives as numbered Internal_Safety_BlackBox_Data_Packet objects, which a
 * Client_BlackBox_Data_Object gathers under one device IMEI.
 */
using System.Collections.Generic;

namespace BLE_Server
{
    public class Parameter_Request_Message : Message_Details_Base_Object
    {
        /// <summary>
        /// No constructor sets Parameter_Value, so ToString returns null until a caller assigns it.
        /// </summary>
        public string Parameter_Value;
        public ushort Parameter_ID;
        /// <summary>
        /// Each class below returns its own constant, 1 to 28 in declaration order with none
        /// repeated, so the tag alone tells which detail class a message holds; Message_Types_Enum
        /// names some of these tags.
        /// </summary>
        public override byte Get_Message_Type() { return 1; }

        /// <summary>
        /// The parameter's value: the window, the log and the command history show it as such.
        /// </summary>
        public override string ToString()
        {
            return Parameter_Value;
        }
    }

    public class Modem_Debug_Message : Message_Details_Base_Object
    {
        public byte External_GPS_SatCount;
        public byte External_GPS_Visible_Satellites;
        public byte Modem_Last_Session_Signal_Strangth;
        public short Modem_Last_Session_Antena_RSSI;
        public uint Device_Operations_BitMask;
        public uint External_GPS_AGCp;
        public uint Modem_Last_Session_Total_Time;
        public uint Total_Battery_Left_In_Percentage;
        public ushort Modem_Last_Session_Total_Messages_Sent;
        public ushort Total_Seconds_To_Attach_To_Network;
        public ushort Total_Seconds_To_Find_Device_Location;
        public ushort Total_Seconds_To_Find_GPS_Clock;
        public override byte Get_Message_Type() { return 2; }
    }

    public class GPS_Debug_Message : Message_Details_Base_Object
    {
        public Trip_GPS_Details_Object Last_Valid_GPS;
        public Trip_GPS_Details_Object Orignal_GPS;
        public ushort Filter_Error_Bitmask;
        public override byte Get_Message_Type() { return 3; }
    }

    public class Safety_Accident_Event : Message_Details_Base_Object
    {
        public SAFETY_Accidents_Reports_Types_Enum Accident_Report_Type;
        public SAFETY_Accidents_Types_Enum Accident_Type;
        public short Accident_Peak_On_X;
        public short Accident_Peak_On_Y;
        public short Accident_Peak_On_Z;
        public override byte Get_Message_Type() { return 4; }
    }

    public class Ignition_Event : Message_Details_Base_Object
    {
        public IGNITION_Events_Types_Enum Ignition_New_State;
        public override byte Get_Message_Type() { return 5; }

        public override string ToString()
        {
            // The lookup takes the state as its byte code, so the text comes from Global_Functions
            // and not from the enum member's name.
            return Global_Functions.Get_IGN_Field_Description((byte)Ignition_New_State);
        }
    }

    public class End_Trip_Details_Event : Message_Details_Base_Object
    {
        public Trip_GPS_Details_Object Trip_End_GPS;
        public Trip_GPS_Details_Object Trip_Start_GPS;
        public byte Trip_Max_Speed;
        /// <summary>
        /// Stored as received with no scaling applied here.
        /// </summary>
        public uint Trip_Total_Distance;
        public override byte Get_Message_Type() { return 6; }
    }

    public class Devie_Version_Message : Message_Details_Base_Object
    {
        public byte Device_Hardware_Type;
        public string Device_MAC_Address;
        public string Hardware_Version;
        public string Modem_Version;
        public string SIM_Card_Number;
        public string Software_Version;
        public uint Active_Modules_And_Applications_BitMask;

        /// <summary>
        /// The texts start as "", as a short version reply leaves some unset and the log writes
        /// each of them.
        /// </summary>
        public Devie_Version_Message()
        {
            Device_MAC_Address = "";
            Hardware_Version = "";
            Modem_Version = "";
            SIM_Card_Number = "";
            Software_Version = "";
        }

        public override byte Get_Message_Type() { return 7; }

        /// <summary>
        /// The text a finished version-read command keeps as its response.
        /// </summary>
        public override string ToString()
        {
            // SIM_Card_Number, Device_MAC_Address and Active_Modules_And_Applications_BitMask are
            // not part of this text; a version that was never set prints as an empty gap, e.g.
            // "Software Version , Hardware Version ...".
            return string.Format("Software Version {0}, Hardware Version {1}, Hardware Type {2}, Modem Version {3}", Software_Version, Hardware_Version, Global_Functions.Get_Hardware_Type_Description(Device_Hardware_Type), Modem_Version);
        }
    }

    /// <summary>
    /// Added and removed carry identical fields, so only the tag, 8 or 9, tells them apart.
    /// </summary>
    public class Devie_Added_Message : Message_Details_Base_Object
    {
        public string Device_ID;
        public string Device_Version;
        public override byte Get_Message_Type() { return 8; }
    }

    public class Devie_Removed_Message : Message_Details_Base_Object
    {
        public string Device_ID;
        public string Device_Version;
        public override byte Get_Message_Type() { return 9; }
    }

    public class Device_ACK_Message : Message_Details_Base_Object
    {
        public byte ACK_Result;
        public uint Original_Message_Refernce_Number;
        public ushort Save_Parameter_ID;
        public override byte Get_Message_Type() { return 10; }
    }

    public class Device_Location_Report_Message : Message_Details_Base_Object
    {
        public int Temp_Value;
        public override byte Get_Message_Type() { return 11; }
    }

    public class Parking_Event_Message : Message_Details_Base_Object
    {
        public GPS_TimeStamp_Details_Object Parking_Start_Date_And_Time;
        public byte Is_Delayed_Parking;
        /// <summary>
        /// Both are typed object, so whatever sets them chooses the boxed type, and readers must
        /// cast to that same type.
        /// </summary>
        public object Parking_Latitude;
        public object Parking_Longitude;
        public override byte Get_Message_Type() { return 12; }
    }

    public class Internal_Safety_Accident_Event : Message_Details_Base_Object
    {
        public short Accident_Peak_On_X;
        public short Accident_Peak_On_Y;
        public short Accident_Peak_On_Z;
        public override byte Get_Message_Type() { return 13; }
    }

    public class Internal_Safety_Maneuver_Event : Message_Details_Base_Object
    {
        public byte Maneuver_Level;
        public byte Maneuver_Type;
        public short Maneuver_X_Peak;
        public short Maneuver_Y_Peak;
        public short Maneuver_Z_Peak;
        public ushort Maneuver_Time;
        public override byte Get_Message_Type() { return 14; }
    }

    public class Internal_Safety_BlackBox_Data_Packet : Message_Details_Base_Object
    {
        public GPS_TimeStamp_Details_Object GPS_Date_And_Time;
        /// <summary>
        /// No initializer, so the list is null until whoever builds the packet assigns it.
        /// </summary>
        public List<Accelerometer_And_Gyro_Sample_Object> Packet_Samples_List;
        public byte GPS_Speed;
        public byte Is_Binary_BlackBox_Packet_Data_With_GPS;
        public byte Is_Last_Packet;
        public int GPS_Lat;
        public int GPS_Long;
        public ushort GPS_Heading;
        public ushort Packet_Number;
        public ushort Packet_Total_Samples;

        /// <summary>
        /// In the dd/MM/yyyy HH:mm:ss form that Global_Functions.Get_EDT_Object_From_String reads
        /// back; "NULL" when the packet has no GPS time.
        /// </summary>
        public string Get_GPS_Dat_And_Time_As_String()
        {
            return Global_Functions.Get_EDT_Object_As_String(GPS_Date_And_Time);
        }

        public string Get_GPS_Heading_As_String()
        {
            // Plain decimal of the stored ushort, 0 to 65535, with no scaling or unit.
            return GPS_Heading.ToString();
        }

        /// <summary>
        /// GPS_Lat and GPS_Long are taken as millionths of a degree, shown with six decimals like
        /// the message's LAT and LONG in the log.
        /// </summary>
        public string Get_GPS_Lat_Or_Long_As_String(bool Is_Latitude)
        {
            if (Is_Latitude)
            {
                // E.g. GPS_Lat 32123456 gives 32.123456 and prints "32.123456"; -5000000 prints
                // "-05.000000", with the sign written before the padded digits. The '.' in the
                // pattern prints as the current culture's decimal separator.
                return (GPS_Lat / 1000000.0).ToString("00.000000");
            }
            // Longitude is padded to three integer digits, so 34812345 prints "034.812345".
            return (GPS_Long / 1000000.0).ToString("000.000000");
        }

        public string Get_GPS_Speed_As_String()
        {
            // Plain decimal of the byte, 0 to 255, unscaled.
            return GPS_Speed.ToString();
        }

        public override byte Get_Message_Type() { return 15; }
    }

    public class Client_BlackBox_Data_Object : Message_Details_Base_Object
    {
        public List<Internal_Safety_BlackBox_Data_Packet> BlackBox_Packets_List;
        public string Device_IMEI;

        public Client_BlackBox_Data_Object(string Device_IMEI)
        {
            this.Device_IMEI = Device_IMEI;
            // The list starts empty so packets can be appended at once; the IMEI is kept as
            // passed, null included.
            BlackBox_Packets_List = new List<Internal_Safety_BlackBox_Data_Packet>();
        }

        /// <summary>
        /// The black box as collected so far, in a list of its own: packets that later reach the
        /// original do not change the copy.
        /// </summary>
        public Client_BlackBox_Data_Object(Client_BlackBox_Data_Object Other)
        {
            Device_IMEI = Other.Device_IMEI;
            // Only the list is new: the packet objects themselves are shared, so changing a
            // packet's fields shows through both the original and the copy.
            BlackBox_Packets_List = new List<Internal_Safety_BlackBox_Data_Packet>(Other.BlackBox_Packets_List);
        }

        /// <summary>
        /// 16 is also the value of Message_Types_Enum.Extended_BlackBox_Event, the type byte of a
        /// collected black box.
        /// </summary>
        public override byte Get_Message_Type() { return 16; }
    }

    public class Trip_Event_Message : Message_Details_Base_Object
    {
        public GPS_TimeStamp_Details_Object Trip_End_Date_And_Time;
        public GPS_TimeStamp_Details_Object Trip_Start_Date_And_Time;
        public uint Total_Trip_Time_In_Seconds;
        public override byte Get_Message_Type() { return 17; }
    }

    public class Modem_FOTA_Status_Message : Message_Details_Base_Object
    {
        public byte FOTA_Status;
        public override byte Get_Message_Type() { return 18; }
    }

    public class Error_Report_Message : Message_Details_Base_Object
    {
        public byte Error_Level;
        public byte Error_Type;
        public override byte Get_Message_Type() { return 19; }
    }

    // The classes built from one byte (reason, status, event type, input state) set their
    // description from it. Global_Functions describes none of these codes, so the description is
    // the code itself (the simple event: "Event Report, EID n", as the window shows it as title).
    public class Start_Auto_Tracking_Event_Message : Message_Details_Base_Object
    {
        public byte Start_Auto_Tracking_Reason;
        public string Start_Auto_Tracking_Reason_Description;

        public Start_Auto_Tracking_Event_Message(byte Reason)
        {
            Start_Auto_Tracking_Reason = Reason;
            // E.g. reason 3 gives the text "3". The byte and its text are set together only here;
            // assigning either field later does not update the other.
            Start_Auto_Tracking_Reason_Description = Reason.ToString();
        }

        public override byte Get_Message_Type() { return 20; }
    }

    public class Stop_Auto_Tracking_Event_Message : Message_Details_Base_Object
    {
        public byte Stop_Auto_Tracking_Reason;
        public string Stop_Auto_Tracking_Reason_Description;

        public Stop_Auto_Tracking_Event_Message(byte Reason)
        {
            Stop_Auto_Tracking_Reason = Reason;
            Stop_Auto_Tracking_Reason_Description = Reason.ToString();
        }

        public override byte Get_Message_Type() { return 21; }
    }

    public class Start_Stop_Movements_Event_Message : Message_Details_Base_Object
    {
        public byte Start_Stop_Movements_Status;
        public string Start_Stop_Movements_Status_Description;

        public Start_Stop_Movements_Event_Message(byte Status)
        {
            Start_Stop_Movements_Status = Status;
            // Same rule as the tracking reasons: status 1 gives "1", and the two fields are kept
            // in step only by this constructor.
            Start_Stop_Movements_Status_Description = Status.ToString();
        }

        public override byte Get_Message_Type() { return 22; }
    }

    public class TCOIN_Event_Message : Message_Details_Base_Object
    {
        public byte Tcoin_Event_Type;
        public string TCOIN_Battery_Voltage;
        public string TCOIN_Mac_Address;
        public string TCOIN_RSSI;
        public string TCOIN_Temperature;
        public string Tcoin_Event_Description;

        public TCOIN_Event_Message(byte Event_Type)
        {
            Tcoin_Event_Type = Event_Type;
            // Only the type and its text are set here; the battery, MAC, RSSI and temperature
            // texts stay null until assigned.
            Tcoin_Event_Description = Event_Type.ToString();
        }

        public override byte Get_Message_Type() { return 23; }
    }

    public class Leech_Start_Trip_Event_Message : Message_Details_Base_Object
    {
        public short Val_No_Meaning;
        public override byte Get_Message_Type() { return 24; }
    }

    public class Leech_End_Trip_Event_Message : Message_Details_Base_Object
    {
        public byte Trip_Maximal_Speed;
        /// <summary>
        /// Same unscaled distance field as End_Trip_Details_Event, but without the start and end
        /// GPS points.
        /// </summary>
        public uint Trip_Total_Distance;
        public override byte Get_Message_Type() { return 25; }
    }

    public class Zaltazo_Slave_Shadow_Message : Message_Details_Base_Object
    {
        public byte Event_Type;
        public string Event_Description;
        public string Mac_Address;
        public string RSSI;

        public Zaltazo_Slave_Shadow_Message(byte Event_Type)
        {
            this.Event_Type = Event_Type;
            // The parameter shares the field's name, so this. is needed on the left; the
            // description reads the parameter, which holds the same value.
            Event_Description = Event_Type.ToString();
        }

        public override byte Get_Message_Type() { return 26; }
    }

    public class Device_Input_Change_State_Event : Message_Details_Base_Object
    {
        public byte Input_State;
        public string Input_State_Description;

        public Device_Input_Change_State_Event(byte Input_State)
        {
            this.Input_State = Input_State;
            // E.g. state 0 gives "0"; the text is fixed at construction.
            Input_State_Description = Input_State.ToString();
        }

        public override byte Get_Message_Type() { return 27; }
    }

    public class Simple_Event_Report_Message : Message_Details_Base_Object
    {
        public byte Event_EID;
        public string Event_Description;

        public Simple_Event_Report_Message(byte Event_EID)
        {
            this.Event_EID = Event_EID;
            // Any byte 0 to 255 is accepted, e.g. 12 gives "Event Report, EID 12"; the text is
            // fixed at construction.
            Event_Description = "Event Report, EID " + Event_EID.ToString();
        }

        public override byte Get_Message_Type() { return 28; }
    }
}
