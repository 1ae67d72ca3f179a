/*
 * Converts a Server_Message to a single '#'-delimited text line for a log file and parses such a
 * line back into a Server_Message. Get_Server_Message_To_Save_In_LOG writes the 21 transport
 * fields, then hands the details object to one per-type writer, chosen by its Get_Message_Type();
 * that writer appends a numeric tag and its own values. Get_Server_Message_From_Log_File reverses
 * this: it splits the line, rebuilds the transport fields from elements 0 to 20, cuts off elements
 * from 21 onward, and dispatches on the tag to the matching reader. Nested values that must stay
 * inside one '#' element use their own separators: '@' for GPS detail objects, and ',' and '^' for
 * accelerometer samples. Every method swallows its own exceptions and returns "", "NULL" or null
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Reflection.Emit;


using BLE2Lin_PC_Interface;

namespace BLE_Server
{
    /// <summary>
    /// Has no fields, so nothing is kept between calls; each call works only on its arguments.
    /// </summary>
    public static class LogFile_Utils
    {
        #region Message To String

        /// <summary>
        /// Appends each field followed by '#', so a finished line always ends in '#' and splitting
        /// it gives one trailing empty element. When the message is null, when Message_Type is 120,
        /// or when any step throws, the partly built text is dropped and "" is returned. The caller
        /// therefore gets either a full line or an empty string, never a half-written one.
        /// </summary>
        public static string Get_Server_Message_To_Save_In_LOG(Server_Message Message)
        {
            try
            {
                // A message with Message_Type 120 is not serialized at all and yields "", the same
                // result as a null message.
                if ((Message != null) && (Message.Message_Type != 120))
                {
                    // The line is built by repeated string concatenation; each transport field
                    // comes from a Global_Functions helper or from ToString.
                    string Data = "";

                    #region Transport Layer VARS


                    // The order of fields 0 to 20 is the layout that
                    // Get_Server_Message_From_Log_File reads by index. Adding, removing or
                    // reordering a field here needs the same change there, and old log files will
                    // then read wrongly. Field 4, the raw frame, may itself hold '#' (every TCP
                    // frame does), so it is written with '|' in its place to keep the field count.
                    Data += (Global_Functions.Get_TimeStamp_Object_As_String(Message.Message_TimeStamp) + "#"); // 0
                    Data += (Message.Device_IMEI + "#");    // 1 
                    Data += (Message.Message_Reference_Number.ToString() + "#");    // 2
                    Data += (Message.Message_Type.ToString() + "#");    // 3
                    Data += (Message.Message_Row_Data.Replace('#', '|') + "#");    // 4

                    Data += (Global_Functions.Get_EDT_Object_As_String(Message.EDT) + "#");    // 5
                    Data += (Global_Functions.Get_Byte_Object_As_String(Message.EID) + "#"); // 6
                    Data += (Global_Functions.Get_EDT_Object_As_String(Message.PDT) + "#");    // 7

                    Data += (Global_Functions.Get_Byte_Object_As_String(Message.IGN) + "#");   // 8
                    Data += (Global_Functions.Get_Byte_Object_As_String(Message.IGNL) + "#");  // 9
                    Data += (Global_Functions.Get_Byte_Object_As_String(Message.SPD) + "#");   // 10

                    Data += (Global_Functions.Get_Decimal_Object_As_String(Message.LAT, "00.000000") + "#");    // 11
                    Data += (Global_Functions.Get_Decimal_Object_As_String(Message.LONG, "000.000000") + "#"); // 12
                    Data += (Global_Functions.Get_UINT_Object_As_String(Message.HEAD) + "#");  // 13

                    Data += (Global_Functions.Get_Byte_Object_As_String(Message.SATN) + "#");  // 14
                    Data += (Global_Functions.Get_SINT_Object_As_String(Message.CSS) + "#");  // 15

                    Data += (Global_Functions.Get_UINT_Object_As_String(Message.NC) + "#");    // 16
                    Data += (Global_Functions.Get_UINT_Object_As_String(Message.LAC) + "#");   // 17
                    Data += (Global_Functions.Get_UINT_Object_As_String(Message.CID) + "#");   // 18

                    Data += (Global_Functions.Get_Decimal_Object_As_String(Message.VBAT, "0.000") + "#");   // 19
                    Data += (Global_Functions.Get_Decimal_Object_As_String(Message.PBAT, "0.000") + "#");   // 20




                    #endregion

                    #region Message Layer Object

                    // With no details object the line ends right after field 20. The reader then
                    // finds only an empty element at index 21 and leaves Message_Details null.
                    if (Message.Message_Details != null)
                    {
                        // The choice of writer comes from the details object's own
                        // Get_Message_Type(), not from Message_Type in field 3. If Message_Details
                        // is not a Message_Details_Base_Object, or is not the concrete type its
                        // case casts to, the cast throws and the whole method returns "". A code
                        // with no case, such as 16 or anything above 28, appends nothing.
                        switch (((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type())
                        {
                            // Every case number here must equal both the tag that its writer puts
                            // first and the case that Try_To_Get_Fixed_Message_Details uses to
                            // pick the reader.
                            case 1:    // Parameter Request Message
                                Data += Parameter_Request_Message_ToString((Parameter_Request_Message)Message.Message_Details);
                                break;
                            case 2:    // Modem Debug Message
                                Data += Modem_Debug_Message_ToString((Modem_Debug_Message)Message.Message_Details);
                                break;
                            case 3:    // GPS Debug Message
                                Data += GPS_Debug_Message_ToString((GPS_Debug_Message)Message.Message_Details);
                                break;
                            case 4:    // Safety Accident Event
                                Data += Safety_Accident_Event_ToString((Safety_Accident_Event)Message.Message_Details);
                                break;
                            case 5:    // Ignition Event
                                Data += Ignition_Event_ToString((Ignition_Event)Message.Message_Details);
                                break;
                            case 6:    // Trip Details Event
                                Data += End_Trip_Details_Event_ToString((End_Trip_Details_Event)Message.Message_Details);
                                break;
                            case 7:    // Modem Version Message
                                Data += Devie_Version_Message_ToString((Devie_Version_Message)Message.Message_Details);
                                break;
                            case 8:    // Device Added Version Message
                                Data += Devie_Added_Message_ToString((Devie_Added_Message)Message.Message_Details);
                                break;
                            case 9:    // Device Removed Version Message
                                Data += Devie_Removed_Message_ToString((Devie_Removed_Message)Message.Message_Details);
                                break;
                            case 10:    // Device ACK
                                Data += Device_ACK_Message_ToString((Device_ACK_Message)Message.Message_Details);
                                break;
                            case 11:    // Device Location Report
                                Data += Device_Location_Report_Message_ToString((Device_Location_Report_Message)Message.Message_Details);
                                break;
                            case 12:    // Parking
                                Data += Parking_Event_Message_ToString((Parking_Event_Message)Message.Message_Details);
                                break;
                            case 13:    // Internal Safety Event
                                Data += Internal_Safety_Accident_Event_ToString((Internal_Safety_Accident_Event)Message.Message_Details);
                                break;
                            case 14:    // Internal Safety Event
                                Data += Internal_Safety_Maneuver_Event_ToString((Internal_Safety_Maneuver_Event)Message.Message_Details);
                                break;
                            case 15:    // BLACKBOX Safety Event
                                Data += Internal_Safety_BlackBox_Data_Packet_ToString((Internal_Safety_BlackBox_Data_Packet)Message.Message_Details);
                                break;
                            case 17:    // Trip Details Event
                                Data += Trip_Event_Message_ToString((Trip_Event_Message)Message.Message_Details);
                                break;
                            case 18:    // Modem FOTA Event
                                Data += Modem_FOTA_Status_Message_ToString((Modem_FOTA_Status_Message)Message.Message_Details);
                                break;
                            case 19:    // Error Report Event
                                Data += Error_Report_Message_ToString((Error_Report_Message)Message.Message_Details);
                                break;
                            case 20:    // Start Auto Tracking Event
                                Data += Start_Auto_Tracking_Event_Message_ToString((Start_Auto_Tracking_Event_Message)Message.Message_Details);
                                break;
                            case 21:    // Stop Auto Tracking Event
                                Data += Stop_Auto_Tracking_Event_Message_ToString((Stop_Auto_Tracking_Event_Message)Message.Message_Details);
                                break;
                            case 22:
                                Data += Device_Start_Or_Stop_Moving_Event_Message_ToString((Start_Stop_Movements_Event_Message)Message.Message_Details);
                                break;
                            case 23:
                                Data += TCOIN_Event_Message_ToString((TCOIN_Event_Message)Message.Message_Details);
                                break;
                            case 24:
                                Data += Leech_Start_Trip_Event_Message_ToString((Leech_Start_Trip_Event_Message)Message.Message_Details);
                                break;
                            case 25:
                                Data += Leech_End_Trip_Event_Message_ToString((Leech_End_Trip_Event_Message)Message.Message_Details);
                                break;
                            case 26:
                                Data += Zaltazo_Slave_Shadow_Event_Message_ToString((Zaltazo_Slave_Shadow_Message)Message.Message_Details);
                                break;
                            case 27:
                                Data += Device_Input_Change_State_Event_Message_ToString((Device_Input_Change_State_Event)Message.Message_Details);
                                break;
                            case 28:
                                Data += Simple_Event_Message_ToString((Simple_Event_Report_Message)Message.Message_Details);
                                break;
                            default:
                                break;
                        }
                    }

                    #endregion

                    // Reached only after every field and the details text have been appended
                    // without an exception.
                    return Data;
                }
            }
            catch
            {

            }

            // Reached for a null message, for type 120, or after any exception in the block above.
            return "";
        }

        /// <summary>
        /// Writes the tag 1, the parameter ID and the value. Like every details writer in this
        /// class, it returns the bare word "NULL", with no trailing '#', for a null object or on an
        /// exception. The reader's tag check rejects that word, so the details come back as null.
        /// </summary>
        private static string Parameter_Request_Message_ToString(Parameter_Request_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    // The tag always comes first. Try_To_Get_Fixed_Message_Details reads element 0
                    // of the details part to pick the reader, so tag and case numbers must stay in
                    // step on both sides.
                    Data += "1#";

                    Data += (Obj.Parameter_ID.ToString() + "#");
                    // The reader stores this element in Parameter_Value as a string.
                    Data += (Obj.Parameter_Value + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 2 and then twelve values. Modem_Debug_Message_FromString needs at least
        /// 13 elements and converts them back in this same order, so a field added or moved here
        /// must be changed there at the same index.
        /// </summary>
        private static string Modem_Debug_Message_ToString(Modem_Debug_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "2#";

                    Data += (Obj.Device_Operations_BitMask.ToString() + "#");
                    Data += (Obj.Modem_Last_Session_Signal_Strangth.ToString() + "#");
                    Data += (Obj.Modem_Last_Session_Antena_RSSI.ToString() + "#");
                    Data += (Obj.Modem_Last_Session_Total_Time.ToString() + "#");
                    Data += (Obj.Modem_Last_Session_Total_Messages_Sent.ToString() + "#");

                    Data += (Obj.Total_Seconds_To_Find_Device_Location.ToString() + "#");
                    Data += (Obj.External_GPS_AGCp.ToString() + "#");
                    Data += (Obj.External_GPS_SatCount.ToString() + "#");
                    Data += (Obj.External_GPS_Visible_Satellites.ToString() + "#");

                    Data += (Obj.Total_Battery_Left_In_Percentage.ToString() + "#");
                    Data += (Obj.Total_Seconds_To_Find_GPS_Clock.ToString() + "#");

                    Data += (Obj.Total_Seconds_To_Attach_To_Network.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 3, the filter bitmask and two nested GPS objects. Each nested object is a
        /// single '@'-separated element. A null nested object becomes "NULL" in its slot, and the
        /// reader turns that back into null.
        /// </summary>
        private static string GPS_Debug_Message_ToString(GPS_Debug_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "3#";

                    Data += (Obj.Filter_Error_Bitmask.ToString() + "#");
                    // The nested text holds only '@' separators and no '#', so it stays one
                    // element when the whole line is split on '#'.
                    Data += (Trip_GPS_Details_Object_ToString(Obj.Orignal_GPS) + "#");
                    Data += (Trip_GPS_Details_Object_ToString(Obj.Last_Valid_GPS) + "#");


                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 4, the two enum values and the three axis peaks.
        /// </summary>
        private static string Safety_Accident_Event_ToString(Safety_Accident_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "4#";

                    // The enums are cast to byte so the log holds their numbers rather than their
                    // names. The reader converts each number back with Convert.ToByte and an enum
                    // cast.
                    Data += (((byte)Obj.Accident_Type).ToString() + "#");
                    Data += (((byte)Obj.Accident_Report_Type).ToString() + "#");

                    Data += (Obj.Accident_Peak_On_X.ToString() + "#");
                    Data += (Obj.Accident_Peak_On_Y.ToString() + "#");
                    Data += (Obj.Accident_Peak_On_Z.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 13 and only the three axis peaks. Unlike tag 4 it has no type fields, so
        /// its reader takes the peaks from elements 1 to 3.
        /// </summary>
        private static string Internal_Safety_Accident_Event_ToString(Internal_Safety_Accident_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "13#";

                    Data += (Obj.Accident_Peak_On_X.ToString() + "#");
                    Data += (Obj.Accident_Peak_On_Y.ToString() + "#");
                    Data += (Obj.Accident_Peak_On_Z.ToString() + "#");


                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 14, then type, level and time, then the three axis peaks. The reader
        /// expects exactly this order in elements 1 to 6.
        /// </summary>
        private static string Internal_Safety_Maneuver_Event_ToString(Internal_Safety_Maneuver_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "14#";

                    Data += (Obj.Maneuver_Type.ToString() + "#");
                    Data += (Obj.Maneuver_Level.ToString() + "#");
                    Data += (Obj.Maneuver_Time.ToString() + "#");

                    Data += (Obj.Maneuver_X_Peak.ToString() + "#");
                    Data += (Obj.Maneuver_Y_Peak.ToString() + "#");
                    Data += (Obj.Maneuver_Z_Peak.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 15 and ten values. The sample list is written as one element, with its
        /// own ',' and '^' separators. The reader needs only the first five elements and reads the
        /// GPS block from index 5 onward only when at least eleven elements are present.
        /// </summary>
        private static string Internal_Safety_BlackBox_Data_Packet_ToString(Internal_Safety_BlackBox_Data_Packet Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "15#";

                    Data += (Obj.Packet_Number.ToString() + "#");
                    Data += (Obj.Packet_Total_Samples.ToString() + "#");
                    Data += (Obj.Is_Last_Packet.ToString() + "#");
                    // An empty or null sample list is written as an empty element, and the reader
                    // turns that into a null list.
                    Data += (Get_Accelerometer_Samples_List_As_String(Obj.Packet_Samples_List) + "#");

                    Data += (Obj.Is_Binary_BlackBox_Packet_Data_With_GPS.ToString() + "#");

                    Data += (Obj.GPS_Lat.ToString() + "#");
                    Data += (Obj.GPS_Long.ToString() + "#");
                    Data += (Obj.GPS_Heading.ToString() + "#");

                    Data += (Obj.GPS_Speed.ToString() + "#");

                    // The date is formatted by the packet's own method but parsed back with
                    // Global_Functions.Get_EDT_Object_From_String. Both formats must match for
                    // this field to survive the round trip.
                    Data += (Obj.Get_GPS_Dat_And_Time_As_String() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 5 and the new ignition state as its byte value. Ignition_Event_FromString
        /// casts that byte back to IGNITION_Events_Types_Enum.
        /// </summary>
        private static string Ignition_Event_ToString(Ignition_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "5#";

                    Data += ((byte)Obj.Ignition_New_State).ToString() + "#";

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 6, then distance and maximum speed, then the start and end GPS objects,
        /// each as one '@'-separated element in slots 3 and 4.
        /// </summary>
        private static string End_Trip_Details_Event_ToString(End_Trip_Details_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "6#";

                    Data += (Obj.Trip_Total_Distance.ToString() + "#");
                    Data += (Obj.Trip_Max_Speed.ToString() + "#");

                    Data += (Trip_GPS_Details_Object_ToString(Obj.Trip_Start_GPS) + "#");
                    Data += (Trip_GPS_Details_Object_ToString(Obj.Trip_End_GPS) + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 17, the total trip time and the start and end times. The times are
        /// formatted by Global_Functions and parsed back by its matching From_String helper.
        /// </summary>
        private static string Trip_Event_Message_ToString(Trip_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "17#";

                    Data += (Obj.Total_Trip_Time_In_Seconds + "#");
                    Data += (Global_Functions.Get_EDT_Object_As_String(Obj.Trip_Start_Date_And_Time) + "#");
                    Data += (Global_Functions.Get_EDT_Object_As_String(Obj.Trip_End_Date_And_Time) + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 7 and seven values. The reader requires only the first three and treats
        /// the MAC address, modem version, SIM number and hardware type as optional, each read only
        /// when its index exists.
        /// </summary>
        private static string Devie_Version_Message_ToString(Devie_Version_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "7#";

                    Data += (Obj.Software_Version.ToString() + "#");
                    Data += (Obj.Hardware_Version.ToString() + "#");

                    Data += (Obj.Active_Modules_And_Applications_BitMask.ToString() + "#");
                    Data += (Obj.Device_MAC_Address.ToString() + "#");
                    Data += (Obj.Modem_Version.ToString() + "#");
                    Data += (Obj.SIM_Card_Number.ToString() + "#");
                    Data += (Obj.Device_Hardware_Type.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 8, the device ID and the device version as text. The layout matches tag 9
        /// except for the tag itself.
        /// </summary>
        private static string Devie_Added_Message_ToString(Devie_Added_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "8#";

                    Data += (Obj.Device_ID + "#");
                    Data += (Obj.Device_Version + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 9, the device ID and the device version as text, the same layout as tag
        /// 8.
        /// </summary>
        private static string Devie_Removed_Message_ToString(Devie_Removed_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "9#";

                    Data += (Obj.Device_ID + "#");
                    Data += (Obj.Device_Version + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 10, the reference number of the acknowledged message, the result and the
        /// saved parameter ID. The reader converts these back as UInt32, Byte and UInt16.
        /// </summary>
        private static string Device_ACK_Message_ToString(Device_ACK_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "10#";

                    Data += (Obj.Original_Message_Refernce_Number.ToString() + "#");
                    Data += (Obj.ACK_Result.ToString() + "#");
                    Data += (Obj.Save_Parameter_ID.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 11 and Temp_Value only; the reader converts it back with Convert.ToInt32.
        /// </summary>
        private static string Device_Location_Report_Message_ToString(Device_Location_Report_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "11#";

                    Data += (Obj.Temp_Value.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 12, latitude and longitude through Global_Functions with the format
        /// string shown, the start time, and the delayed-parking flag.
        /// </summary>
        private static string Parking_Event_Message_ToString(Parking_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "12#";

                    Data += (Global_Functions.Get_Decimal_Object_As_String(Obj.Parking_Latitude, "00.000000") + "#");
                    Data += (Global_Functions.Get_Decimal_Object_As_String(Obj.Parking_Longitude, "00.000000") + "#");
                    Data += (Global_Functions.Get_EDT_Object_As_String(Obj.Parking_Start_Date_And_Time) + "#");
                    Data += (Obj.Is_Delayed_Parking.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes no tag, because this text is always nested inside another element. Nine values
        /// are each followed by '@': date parts, heading, latitude and longitude. Splitting the
        /// result on '@' gives ten pieces, the last one empty, which passes the reader's check for
        /// at least nine. The "NULL" fallback is the exact word that
        /// Trip_GPS_Details_Object_FromString checks for.
        /// </summary>
        private static string Trip_GPS_Details_Object_ToString(Trip_GPS_Details_Object Obj)
        {
            try
            {
                if (Obj != null)
                {

                    string Data = "";

                    Data += (Obj.Year.ToString() + "@");
                    Data += (Obj.Month.ToString() + "@");
                    Data += (Obj.Day.ToString() + "@");
                    Data += (Obj.Hour.ToString() + "@");
                    Data += (Obj.Minute.ToString() + "@");
                    Data += (Obj.Seconds.ToString() + "@");

                    Data += (Obj.Heading.ToString() + "@");
                    Data += (Obj.Latitude.ToString() + "@");
                    Data += (Obj.Longitude.ToString() + "@");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 18 and the FOTA status; the reader takes it from element 1 as a byte.
        /// </summary>
        private static string Modem_FOTA_Status_Message_ToString(Modem_FOTA_Status_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "18#";

                    Data += (Obj.FOTA_Status.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 19, the error type and the error level; both are read back as bytes.
        /// </summary>
        private static string Error_Report_Message_ToString(Error_Report_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "19#";

                    Data += (Obj.Error_Type.ToString() + "#");
                    Data += (Obj.Error_Level.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 20 and the start reason. The reader passes that byte to the
        /// Start_Auto_Tracking_Event_Message constructor instead of setting a property.
        /// </summary>
        private static string Start_Auto_Tracking_Event_Message_ToString(Start_Auto_Tracking_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "20#";

                    Data += (Obj.Start_Auto_Tracking_Reason.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 21 and the stop reason. The reader passes it to the
        /// Stop_Auto_Tracking_Event_Message constructor.
        /// </summary>
        private static string Stop_Auto_Tracking_Event_Message_ToString(Stop_Auto_Tracking_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "21#";

                    Data += (Obj.Stop_Auto_Tracking_Reason.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 22 and the movement status. The reader rebuilds the object by passing
        /// that byte to the Start_Stop_Movements_Event_Message constructor.
        /// </summary>
        private static string Device_Start_Or_Stop_Moving_Event_Message_ToString(Start_Stop_Movements_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "22#";

                    Data += (Obj.Start_Stop_Movements_Status.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 23, the event type, and four values copied as text. The reader stores the
        /// MAC address, voltage, temperature and RSSI back as strings without converting them.
        /// </summary>
        private static string TCOIN_Event_Message_ToString(TCOIN_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "23#";

                    Data += (Obj.Tcoin_Event_Type.ToString() + "#");
                    Data += (Obj.TCOIN_Mac_Address + "#");
                    Data += (Obj.TCOIN_Battery_Voltage + "#");
                    Data += (Obj.TCOIN_Temperature + "#");
                    Data += (Obj.TCOIN_RSSI + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 24 and Val_No_Meaning; the reader converts it back with Convert.ToInt16.
        /// </summary>
        private static string Leech_Start_Trip_Event_Message_ToString(Leech_Start_Trip_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "24#";

                    Data += (Obj.Val_No_Meaning.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 25, the total distance and the maximal speed, read back as UInt32 and
        /// Byte.
        /// </summary>
        private static string Leech_End_Trip_Event_Message_ToString(Leech_End_Trip_Event_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "25#";

                    Data += (Obj.Trip_Total_Distance.ToString() + "#");
                    Data += (Obj.Trip_Maximal_Speed.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 26, the event type, the MAC address and the RSSI. The reader passes the
        /// type byte to the constructor and keeps the other two as strings.
        /// </summary>
        private static string Zaltazo_Slave_Shadow_Event_Message_ToString(Zaltazo_Slave_Shadow_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "26#";

                    Data += (Obj.Event_Type.ToString() + "#");
                    Data += (Obj.Mac_Address + "#");
                    Data += (Obj.RSSI + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 27 and the input state; the reader passes it as a byte to the
        /// Device_Input_Change_State_Event constructor.
        /// </summary>
        private static string Device_Input_Change_State_Event_Message_ToString(Device_Input_Change_State_Event Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "27#";

                    Data += (Obj.Input_State.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        /// <summary>
        /// Writes the tag 28 and Event_EID; the reader passes element 1 as a byte to the
        /// Simple_Event_Report_Message constructor.
        /// </summary>
        private static string Simple_Event_Message_ToString(Simple_Event_Report_Message Obj)
        {
            try
            {
                if (Obj != null)
                {
                    string Data = "";

                    Data += "28#";

                    Data += (Obj.Event_EID.ToString() + "#");

                    return Data;
                }
            }
            catch
            {

            }

            return "NULL";
        }

        #endregion
        #region String To Message

        /// <summary>
        /// Returns null for a null or empty line, for a line with fewer than 21 elements, or when
        /// any transport field fails to convert. A failure inside the details part only leaves
        /// Message_Details null; the message itself is still returned.
        /// </summary>
        public static Server_Message Get_Server_Message_From_Log_File(string Data)
        {
            string[] Data_Array;

            try
            {
                if ((Data != null) && (Data != ""))
                {
                    // Trim removes surrounding whitespace, such as a line break left over from
                    // reading the file, before the split; otherwise the last element would carry
                    // it.
                    Data_Array = Data.Trim().Split('#');

                    // A line written by this class always splits into at least 22 elements: 21
                    // transport fields and the empty piece after the last '#'. Only the first 21
                    // are required here.
                    if ((Data_Array != null) && (Data_Array.Length >= 21))
                    {
                        Server_Message Message_To_Return = new Server_Message();

                        #region Transport Layer 

                        // Each index below must match the position the writer used for that field;
                        // the existing comment in the writer lists the order 0 to 20.
                        Message_To_Return.Message_TimeStamp = Global_Functions.Get_TimeStamp_Object_From_String(Data_Array[0]);
                        Message_To_Return.Device_IMEI = Data_Array[1];
                        // Convert.ToUInt32 throws on empty, non-numeric or out-of-range text, for
                        // example "-1". The catch below then makes the whole result null.
                        Message_To_Return.Message_Reference_Number = Convert.ToUInt32(Data_Array[2]);
                        // Values above 255 throw here, so a corrupted type field drops the whole
                        // line.
                        Message_To_Return.Message_Type = Convert.ToByte(Data_Array[3]);
                        // Stored exactly as read; the '|' characters that the writer put in place
                        // of '#' are not turned back.
                        Message_To_Return.Message_Row_Data = (Data_Array[4]);

                        Message_To_Return.EDT = Global_Functions.Get_EDT_Object_From_String(Data_Array[5]);
                        Message_To_Return.EID = Global_Functions.Get_Byte_Object_From_String(Data_Array[6]);
                        Message_To_Return.PDT = Global_Functions.Get_EDT_Object_From_String(Data_Array[7]);

                        Message_To_Return.IGN = Global_Functions.Get_Byte_Object_From_String(Data_Array[8]);
                        Message_To_Return.IGNL = Global_Functions.Get_Byte_Object_From_String(Data_Array[9]);
                        Message_To_Return.SPD = Global_Functions.Get_Byte_Object_From_String(Data_Array[10]);

                        Message_To_Return.LAT = Global_Functions.Get_Decimal_Object_From_String(Data_Array[11]);
                        Message_To_Return.LONG = Global_Functions.Get_Decimal_Object_From_String(Data_Array[12]);
                        Message_To_Return.HEAD = Global_Functions.Get_UINT_Object_From_String(Data_Array[13]);

                        Message_To_Return.SATN = Global_Functions.Get_Byte_Object_From_String(Data_Array[14]);
                        Message_To_Return.CSS = Global_Functions.Get_SINT_Object_From_String(Data_Array[15]);

                        Message_To_Return.NC = Global_Functions.Get_UINT_Object_From_String(Data_Array[16]);
                        Message_To_Return.LAC = Global_Functions.Get_UINT_Object_From_String(Data_Array[17]);
                        Message_To_Return.CID = Global_Functions.Get_UINT_Object_From_String(Data_Array[18]);

                        Message_To_Return.VBAT = Global_Functions.Get_Decimal_Object_From_String(Data_Array[19]);
                        Message_To_Return.PBAT = Global_Functions.Get_Decimal_Object_From_String(Data_Array[20]);
                        #endregion

                        // Handshake messages are never given a details object, even when the line
                        // has details elements after field 20. Message_Details then stays at
                        // whatever new Server_Message() sets.
                        if (Message_To_Return.Message_Type != (byte)Messages_Types_Enum.HANDSHAKE_MESSAGE) // We Don't Have To Read Configiration RX Messages.
                        {
                            #region Message Layer Object

                            // Example: a line ending "...#<field 20>#5#1#" gives elements 21 to 23
                            // as "5", "1" and "". The cut array is ["5","1",""], and tag 5 leads
                            // to Ignition_Event_FromString.
                            Message_To_Return.Message_Details = Try_To_Get_Fixed_Message_Details(Get_Fixed_Message_Details_Data_Array(Data_Array));

                            #endregion
                        }

                        return Message_To_Return;
                    }
                }
            }
            catch
            {

            }

            // Reached for empty input, for too few elements, or after an exception while reading
            // fields 0 to 20.
            return null;
        }

        /// <summary>
        /// Element 0 is the tag. An empty tag means the writer appended no details, and "NULL" is
        /// the writer's failure marker; both give null without any conversion. A non-numeric tag,
        /// or one above 255, makes Convert.ToByte throw and also gives null, as does a tag with no
        /// case such as 16.
        /// </summary>
        private static object Try_To_Get_Fixed_Message_Details(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length > 0) && (Data_Array[0] != "") && (Data_Array[0] != "NULL"))
                {
                    // These case numbers must match the tags written by the *_ToString methods
                    // above. A mismatch would send a line to a reader that expects a different
                    // field layout.
                    switch (Convert.ToByte(Data_Array[0]))
                    {
                        case 1:    // Parameter Request Message
                            return Parameter_Request_Message_FromString(Data_Array);
                        case 2:    // Modem Debug Message
                            return Modem_Debug_Message_FromString(Data_Array);
                        case 3:    // GPS Debug Message
                            return GPS_Debug_Message_FromString(Data_Array);
                        case 4:    // Safety Accident Event
                            return Safety_Accident_Event_FromString(Data_Array);
                        case 5:    // Ignition Event
                            return Ignition_Event_FromString(Data_Array);
                        case 6:    // Trip Details Event
                            return End_Trip_Details_Event_FromString(Data_Array);
                        case 7:    // Modem Version Message
                            return Devie_Version_Message_FromString(Data_Array);
                        case 8:    // Device Added Version Message
                            return Devie_Added_Message_FromString(Data_Array);
                        case 9:    // Device Removed Version Message
                            return Devie_Removed_Message_FromString(Data_Array);
                        case 10:    // Device ACK
                            return Device_ACK_Message_FromString(Data_Array);
                        case 11:    // Device Location Report
                            return Device_Location_Report_Message_FromString(Data_Array);
                        case 12:    // Parking
                            return Parking_Event_Message_FromString(Data_Array);
                        case 13:    // Internal Safety Event
                            return Internal_Safety_Accident_Event_FromString(Data_Array);
                        case 14:    // Internal Safety Event
                            return Internal_Safety_Maneuver_Event_FromString(Data_Array);
                        case 15:    // BLACKBOX Safety Event
                            return Internal_Safety_BlackBox_Data_Packet_FromString(Data_Array);
                        case 17:    // Trip Details Event
                            return Trip_Event_Message_FromString(Data_Array);
                        case 18:    // Modem FOTA Event
                            return Modem_FOTA_Status_Message_FromString(Data_Array);
                        case 19:    // Error Report Event
                            return Error_Report_Message_FromString(Data_Array);
                        case 20:    // Start Auto Tracking Event
                            return Start_Auto_Tracking_Event_Message_FromString(Data_Array);
                        case 21:    // Stop Auto Tracking Event
                            return Stop_Auto_Tracking_Event_Message_FromString(Data_Array);
                        case 22:
                            return Device_Start_Or_Stop_Moving_Event_Message_FromString(Data_Array);
                        case 23:
                            return TCOIN_Event_Message_FromString(Data_Array);
                        case 24:
                            return Leech_Start_Trip_Event_Message_FromString(Data_Array);
                        case 25:
                            return Leech_End_Trip_Event_Message_FromString(Data_Array);
                        case 26:
                            return Zaltazo_Slave_Shadow_Event_Message_FromString(Data_Array);
                        case 27:
                            return Device_Input_Change_State_Event_Message_FromString(Data_Array);
                        case 28:
                            return Simple_Event_Message_FromString(Data_Array);
                        default:
                            break;
                    }
                }


            }
            catch
            {

            }

            // Covers unknown tags, rejected tags and any exception thrown by a reader.
            return null;
        }

        /// <summary>
        /// Copies elements 21 onward into a new array so that each details reader can index from 0,
        /// with the tag at 0 and values from 1. With exactly 21 elements, a line that lacks its
        /// final '#', it returns null, and Try_To_Get_Fixed_Message_Details then returns null.
        /// </summary>
        private static string[] Get_Fixed_Message_Details_Data_Array(string[] Original_Data_Array)
        {
            try
            {
                if ((Original_Data_Array != null) && (Original_Data_Array.Length >= 22))
                {
                    List<string> Fixed_Arr_List = new List<string>();

                    // Index 21 is the first element after the transport fields 0 to 20; the
                    // trailing empty element is copied too.
                    for (int i = 21; i < Original_Data_Array.Length; i++)
                    {
                        Fixed_Arr_List.Add(Original_Data_Array[i]);
                    }

                    // This is always true once the length check above has passed, since at least
                    // one element is copied.
                    if (Fixed_Arr_List.Count > 0)
                    {
                        return Fixed_Arr_List.ToArray();
                    }
                }
            }
            catch
            {

            }

            return null;
        }

        #region Fixed Message Objects

        /// <summary>
        /// Needs the tag plus two values. A Parameter_ID that is not a valid UInt16, for example
        /// "70000", throws and gives null; the value is kept as text with no conversion.
        /// </summary>
        private static Parameter_Request_Message Parameter_Request_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 3))
                {
                    Parameter_Request_Message Message_To_Return = new Parameter_Request_Message();

                    Message_To_Return.Parameter_ID = Convert.ToUInt16(Data_Array[1]);
                    Message_To_Return.Parameter_Value = Data_Array[2];

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag plus twelve values, read at the same indexes the writer used. Each Convert
        /// call enforces its target range; for example, a signal strength of "300" overflows Byte
        /// and the whole details object becomes null.
        /// </summary>
        private static Modem_Debug_Message Modem_Debug_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 13))
                {
                    Modem_Debug_Message Message_To_Return = new Modem_Debug_Message();

                    Message_To_Return.Device_Operations_BitMask = Convert.ToUInt32(Data_Array[1]);
                    Message_To_Return.Modem_Last_Session_Signal_Strangth = Convert.ToByte(Data_Array[2]);
                    // Int16 here, so a negative RSSI such as "-85" is accepted, unlike the
                    // unsigned fields around it.
                    Message_To_Return.Modem_Last_Session_Antena_RSSI = Convert.ToInt16(Data_Array[3]);
                    Message_To_Return.Modem_Last_Session_Total_Time = Convert.ToUInt32(Data_Array[4]);
                    Message_To_Return.Modem_Last_Session_Total_Messages_Sent = Convert.ToUInt16(Data_Array[5]);

                    Message_To_Return.Total_Seconds_To_Find_Device_Location = Convert.ToUInt16(Data_Array[6]);
                    Message_To_Return.External_GPS_AGCp = Convert.ToUInt32(Data_Array[7]);
                    Message_To_Return.External_GPS_SatCount = Convert.ToByte(Data_Array[8]);
                    Message_To_Return.External_GPS_Visible_Satellites = Convert.ToByte(Data_Array[9]);

                    Message_To_Return.Total_Battery_Left_In_Percentage = Convert.ToUInt32(Data_Array[10]);
                    Message_To_Return.Total_Seconds_To_Find_GPS_Clock = Convert.ToUInt16(Data_Array[11]);
                    Message_To_Return.Total_Seconds_To_Attach_To_Network = Convert.ToUInt16(Data_Array[12]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag, the bitmask and the two nested GPS elements. A nested element that fails
        /// to parse becomes null on its own property without failing the whole message.
        /// </summary>
        private static GPS_Debug_Message GPS_Debug_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    GPS_Debug_Message Message_To_Return = new GPS_Debug_Message();

                    Message_To_Return.Filter_Error_Bitmask = Convert.ToUInt16(Data_Array[1]);

                    Message_To_Return.Orignal_GPS = Trip_GPS_Details_Object_FromString(Data_Array[2]);
                    Message_To_Return.Last_Valid_GPS = Trip_GPS_Details_Object_FromString(Data_Array[3]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Convert.ToByte followed by an enum cast accepts any byte, including numbers that no enum
        /// member declares. A value above 255 throws and gives null.
        /// </summary>
        private static Safety_Accident_Event Safety_Accident_Event_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 6))
                {
                    Safety_Accident_Event Message_To_Return = new Safety_Accident_Event();

                    Message_To_Return.Accident_Type = (SAFETY_Accidents_Types_Enum)Convert.ToByte(Data_Array[1]);
                    Message_To_Return.Accident_Report_Type = (SAFETY_Accidents_Reports_Types_Enum)Convert.ToByte(Data_Array[2]);

                    Message_To_Return.Accident_Peak_On_X = Convert.ToInt16(Data_Array[3]);
                    Message_To_Return.Accident_Peak_On_Y = Convert.ToInt16(Data_Array[4]);
                    Message_To_Return.Accident_Peak_On_Z = Convert.ToInt16(Data_Array[5]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag plus three signed 16-bit peaks at indexes 1 to 3; any value outside -32768
        /// to 32767 throws and gives null.
        /// </summary>
        private static Internal_Safety_Accident_Event Internal_Safety_Accident_Event_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    Internal_Safety_Accident_Event Message_To_Return = new Internal_Safety_Accident_Event();

                    Message_To_Return.Accident_Peak_On_X = Convert.ToInt16(Data_Array[1]);
                    Message_To_Return.Accident_Peak_On_Y = Convert.ToInt16(Data_Array[2]);
                    Message_To_Return.Accident_Peak_On_Z = Convert.ToInt16(Data_Array[3]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Reads type and level as bytes, time as UInt16 and the three peaks as Int16, in the
        /// writer's order.
        /// </summary>
        private static Internal_Safety_Maneuver_Event Internal_Safety_Maneuver_Event_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 7))
                {
                    Internal_Safety_Maneuver_Event Message_To_Return = new Internal_Safety_Maneuver_Event();

                    Message_To_Return.Maneuver_Type = Convert.ToByte(Data_Array[1]);
                    Message_To_Return.Maneuver_Level = Convert.ToByte(Data_Array[2]);
                    Message_To_Return.Maneuver_Time = Convert.ToUInt16(Data_Array[3]);

                    Message_To_Return.Maneuver_X_Peak = Convert.ToInt16(Data_Array[4]);
                    Message_To_Return.Maneuver_Y_Peak = Convert.ToInt16(Data_Array[5]);
                    Message_To_Return.Maneuver_Z_Peak = Convert.ToInt16(Data_Array[6]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs at least five elements: the tag, packet number, total samples, last-packet flag
        /// and sample list. Shorter lines give null.
        /// </summary>
        private static Internal_Safety_BlackBox_Data_Packet Internal_Safety_BlackBox_Data_Packet_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 5))
                {
                    Internal_Safety_BlackBox_Data_Packet Message_To_Return = new Internal_Safety_BlackBox_Data_Packet();

                    Message_To_Return.Packet_Number = Convert.ToUInt16(Data_Array[1]);
                    Message_To_Return.Packet_Total_Samples = Convert.ToUInt16(Data_Array[2]);
                    // Read back as a byte, so the text the writer produced for Is_Last_Packet must
                    // be a number from 0 to 255.
                    Message_To_Return.Is_Last_Packet = Convert.ToByte(Data_Array[3]);

                    // Gives null for an empty field or when any sample fails to parse, but the
                    // packet is still returned.
                    Message_To_Return.Packet_Samples_List = Get_Samples_List_From_Log_File(Data_Array[4]);

                    // The GPS block is read only when at least eleven elements exist. Shorter
                    // lines still return a packet whose GPS properties keep the values set by new
                    // Internal_Safety_BlackBox_Data_Packet().
                    if (Data_Array.Length >= 11)
                    {
                        Message_To_Return.Is_Binary_BlackBox_Packet_Data_With_GPS = Convert.ToByte(Data_Array[5]);

                        // Signed Int32 so that negative coordinates parse.
                        Message_To_Return.GPS_Lat = Convert.ToInt32(Data_Array[6]);
                        Message_To_Return.GPS_Long = Convert.ToInt32(Data_Array[7]);
                        Message_To_Return.GPS_Heading = Convert.ToUInt16(Data_Array[8]);
                        Message_To_Return.GPS_Speed = Convert.ToByte(Data_Array[9]);
                        Message_To_Return.GPS_Date_And_Time = Global_Functions.Get_EDT_Object_From_String(Data_Array[10]);
                    }

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and one value; the byte is cast to IGNITION_Events_Types_Enum even when it
        /// names no declared member.
        /// </summary>
        private static Ignition_Event Ignition_Event_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    Ignition_Event Message_To_Return = new Ignition_Event();

                    Message_To_Return.Ignition_New_State = (IGNITION_Events_Types_Enum)Convert.ToByte(Data_Array[1]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and four values. The two GPS elements are parsed on their own, so "NULL"
        /// or a damaged GPS field only leaves Trip_Start_GPS or Trip_End_GPS null.
        /// </summary>
        private static End_Trip_Details_Event End_Trip_Details_Event_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 5))
                {
                    End_Trip_Details_Event Message_To_Return = new End_Trip_Details_Event();

                    Message_To_Return.Trip_Total_Distance = Convert.ToUInt32(Data_Array[1]);
                    Message_To_Return.Trip_Max_Speed = Convert.ToByte(Data_Array[2]);

                    Message_To_Return.Trip_Start_GPS = Trip_GPS_Details_Object_FromString(Data_Array[3]);
                    Message_To_Return.Trip_End_GPS = Trip_GPS_Details_Object_FromString(Data_Array[4]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and three values: the trip time as UInt32 and the two times through
        /// Global_Functions.Get_EDT_Object_From_String.
        /// </summary>
        private static Trip_Event_Message Trip_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    Trip_Event_Message Message_To_Return = new Trip_Event_Message();

                    Message_To_Return.Total_Trip_Time_In_Seconds = Convert.ToUInt32(Data_Array[1]);
                    Message_To_Return.Trip_Start_Date_And_Time = Global_Functions.Get_EDT_Object_From_String(Data_Array[2]);
                    Message_To_Return.Trip_End_Date_And_Time = Global_Functions.Get_EDT_Object_From_String(Data_Array[3]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Only the software version, the hardware version and the bitmask are required; the rest
        /// are read one by one as far as the array reaches. The trailing empty element also counts
        /// toward Length. For example, "7#sw#hw#5#mac#" splits into six elements, so Modem_Version
        /// is set to "" and the later two stay at their defaults.
        /// </summary>
        private static Devie_Version_Message Devie_Version_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    Devie_Version_Message Message_To_Return = new Devie_Version_Message();

                    Message_To_Return.Software_Version = Data_Array[1];
                    Message_To_Return.Hardware_Version = Data_Array[2];
                    Message_To_Return.Active_Modules_And_Applications_BitMask = Convert.ToUInt32(Data_Array[3]);
                    if (Data_Array.Length >= 5)
                    {
                        Message_To_Return.Device_MAC_Address = Data_Array[4];
                    }
                    if (Data_Array.Length >= 6)
                    {
                        Message_To_Return.Modem_Version = Data_Array[5];
                    }
                    if (Data_Array.Length >= 7)
                    {
                        Message_To_Return.SIM_Card_Number = Data_Array[6];
                    }
                    if (Data_Array.Length >= 8)
                    {
                        // The only optional field that is converted. A non-numeric value throws
                        // here and discards the whole object, including the fields already read.
                        Message_To_Return.Device_Hardware_Type = Convert.ToByte(Data_Array[7]);
                    }

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and two text values; nothing is converted, so this reader fails only on a
        /// short array.
        /// </summary>
        private static Devie_Added_Message Devie_Added_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 3))
                {
                    Devie_Added_Message Message_To_Return = new Devie_Added_Message();

                    Message_To_Return.Device_ID = Data_Array[1];
                    Message_To_Return.Device_Version = Data_Array[2];

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Same layout and checks as the added-device reader, differing only in the type it
        /// creates.
        /// </summary>
        private static Devie_Removed_Message Devie_Removed_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 3))
                {
                    Devie_Removed_Message Message_To_Return = new Devie_Removed_Message();

                    Message_To_Return.Device_ID = Data_Array[1];
                    Message_To_Return.Device_Version = Data_Array[2];

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and three values, read as UInt32, Byte and UInt16; any value out of its
        /// range gives null.
        /// </summary>
        private static Device_ACK_Message Device_ACK_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    Device_ACK_Message Message_To_Return = new Device_ACK_Message();

                    Message_To_Return.Original_Message_Refernce_Number = Convert.ToUInt32(Data_Array[1]);
                    Message_To_Return.ACK_Result = Convert.ToByte(Data_Array[2]);
                    Message_To_Return.Save_Parameter_ID = Convert.ToUInt16(Data_Array[3]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and one value; Temp_Value is read as a signed Int32.
        /// </summary>
        private static Device_Location_Report_Message Device_Location_Report_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    Device_Location_Report_Message Message_To_Return = new Device_Location_Report_Message();

                    Message_To_Return.Temp_Value = Convert.ToInt32(Data_Array[1]);

                    return Message_To_Return;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Needs the tag and four values. Latitude, longitude and start time go through
        /// Global_Functions helpers, and the delayed flag must be a byte.
        /// </summary>
        private static Parking_Event_Message Parking_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 5))
                {
                    Parking_Event_Message Message_To_Return = new Parking_Event_Message();

                    Message_To_Return.Parking_Latitude = Global_Functions.Get_Decimal_Object_From_String(Data_Array[1]);
                    Message_To_Return.Parking_Longitude = Global_Functions.Get_Decimal_Object_From_String(Data_Array[2]);
                    Message_To_Return.Parking_Start_Date_And_Time = Global_Functions.Get_EDT_Object_From_String(Data_Array[3]);
                    Message_To_Return.Is_Delayed_Parking = Convert.ToByte(Data_Array[4]);

                    return Message_To_Return;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Splits the nested text on '@' and needs nine pieces. The writer's trailing '@' gives a
        /// tenth, empty piece that is ignored. "NULL", empty or null input returns null without an
        /// exception, and any value that fails to convert, for example a month of "300", also gives
        /// null.
        /// </summary>
        private static Trip_GPS_Details_Object Trip_GPS_Details_Object_FromString(string Data)
        {
            string[] GPS_Fields;

            try
            {
                if ((Data != null) && (Data != "") && (Data != "NULL"))
                {
                    GPS_Fields = Data.Trim().Split('@');

                    if ((GPS_Fields != null) && (GPS_Fields.Length >= 9))
                    {
                        Trip_GPS_Details_Object Obj_To_Return = new Trip_GPS_Details_Object();

                        Obj_To_Return.Year = Convert.ToUInt16(GPS_Fields[0]);
                        Obj_To_Return.Month = Convert.ToByte(GPS_Fields[1]);
                        Obj_To_Return.Day = Convert.ToByte(GPS_Fields[2]);
                        Obj_To_Return.Hour = Convert.ToByte(GPS_Fields[3]);
                        Obj_To_Return.Minute = Convert.ToByte(GPS_Fields[4]);
                        Obj_To_Return.Seconds = Convert.ToByte(GPS_Fields[5]);

                        Obj_To_Return.Heading = Convert.ToUInt16(GPS_Fields[6]);
                        Obj_To_Return.Latitude = Convert.ToDouble(GPS_Fields[7]);
                        Obj_To_Return.Longitude = Convert.ToDouble(GPS_Fields[8]);

                        return Obj_To_Return;
                    }
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Reads the status from element 1; a missing or non-numeric element throws inside the try
        /// and gives null.
        /// </summary>
        private static Modem_FOTA_Status_Message Modem_FOTA_Status_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 1))
                {
                    Modem_FOTA_Status_Message Message_To_Return = new Modem_FOTA_Status_Message();

                    Message_To_Return.FOTA_Status = Convert.ToByte(Data_Array[1]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and two bytes, the error type and the error level.
        /// </summary>
        private static Error_Report_Message Error_Report_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 3))
                {
                    Error_Report_Message Message_To_Return = new Error_Report_Message();

                    Message_To_Return.Error_Type = Convert.ToByte(Data_Array[1]);
                    Message_To_Return.Error_Level = Convert.ToByte(Data_Array[2]);

                    return Message_To_Return;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Hands the converted byte to the constructor rather than setting a property, since the
        /// writer reads it back from Start_Auto_Tracking_Reason.
        /// </summary>
        private static Start_Auto_Tracking_Event_Message Start_Auto_Tracking_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    return new Start_Auto_Tracking_Event_Message(Convert.ToByte(Data_Array[1]));
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Same pattern as the start reader: one byte passed to the
        /// Stop_Auto_Tracking_Event_Message constructor.
        /// </summary>
        private static Stop_Auto_Tracking_Event_Message Stop_Auto_Tracking_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    return new Stop_Auto_Tracking_Event_Message(Convert.ToByte(Data_Array[1]));
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Passes element 1 as a byte to the Start_Stop_Movements_Event_Message constructor; a
        /// value above 255 gives null.
        /// </summary>
        private static Start_Stop_Movements_Event_Message Device_Start_Or_Stop_Moving_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    return new Start_Stop_Movements_Event_Message(Convert.ToByte(Data_Array[1]));
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// The event type goes into the constructor and the remaining four elements are copied as
        /// strings. That needs six elements: the tag, the type and the four values.
        /// </summary>
        private static TCOIN_Event_Message TCOIN_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 6))
                {
                    TCOIN_Event_Message Msg = new TCOIN_Event_Message(Convert.ToByte(Data_Array[1]));

                    Msg.TCOIN_Mac_Address = Data_Array[2];
                    Msg.TCOIN_Battery_Voltage = Data_Array[3];
                    Msg.TCOIN_Temperature = Data_Array[4];
                    Msg.TCOIN_RSSI = Data_Array[5];

                    return Msg;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and one value, read as Int16.
        /// </summary>
        private static Leech_Start_Trip_Event_Message Leech_Start_Trip_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    Leech_Start_Trip_Event_Message Msg = new Leech_Start_Trip_Event_Message();

                    Msg.Val_No_Meaning = Convert.ToInt16(Data_Array[1]);

                    return Msg;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and two values, distance as UInt32 and maximal speed as Byte.
        /// </summary>
        private static Leech_End_Trip_Event_Message Leech_End_Trip_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 3))
                {
                    Leech_End_Trip_Event_Message Msg = new Leech_End_Trip_Event_Message();

                    Msg.Trip_Total_Distance = Convert.ToUInt32(Data_Array[1]);
                    Msg.Trip_Maximal_Speed = Convert.ToByte(Data_Array[2]);

                    return Msg;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// The type goes into the constructor, and the MAC address and RSSI are copied as text;
        /// this needs four elements.
        /// </summary>
        private static Zaltazo_Slave_Shadow_Message Zaltazo_Slave_Shadow_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 4))
                {
                    Zaltazo_Slave_Shadow_Message Msg = new Zaltazo_Slave_Shadow_Message(Convert.ToByte(Data_Array[1]));

                    Msg.Mac_Address = Data_Array[2];
                    Msg.RSSI = Data_Array[3];

                    return Msg;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Needs the tag and one value, passed as a byte to the Device_Input_Change_State_Event
        /// constructor.
        /// </summary>
        private static Device_Input_Change_State_Event Device_Input_Change_State_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 2))
                {
                    return new Device_Input_Change_State_Event(Convert.ToByte(Data_Array[1]));
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Reads element 1 as a byte for the constructor; a missing element throws inside the try
        /// and gives null.
        /// </summary>
        private static Simple_Event_Report_Message Simple_Event_Message_FromString(string[] Data_Array)
        {
            try
            {
                if ((Data_Array != null) && (Data_Array.Length >= 1))
                {
                    return new Simple_Event_Report_Message(Convert.ToByte(Data_Array[1]));
                }
            }
            catch
            {

            }

            return null;
        }

        #endregion

        /// <summary>
        /// Writes each sample as six comma-separated values followed by '^'. For example, two
        /// samples give "1,2,3,4,5,6^7,8,9,10,11,12^". A null or empty list, or an exception, gives
        /// "", which the reader turns into a null list.
        /// </summary>
        private static string Get_Accelerometer_Samples_List_As_String(List<Accelerometer_And_Gyro_Sample_Object> Packet_Samples_List)
        {
            string All_Samples_As_String;

            try
            {
                if ((Packet_Samples_List != null) && (Packet_Samples_List.Count > 0))
                {
                    All_Samples_As_String = "";

                    for (int i = 0; i < Packet_Samples_List.Count; i++)
                    {
                        // Neither ',' nor '^' is '#', so the whole list stays one element of the
                        // outer line. The order of the six values must match the indexes used in
                        // Get_Samples_List_From_Log_File.
                        All_Samples_As_String += String.Format("{0},{1},{2},{3},{4},{5}^", Packet_Samples_List[i].Acc_X_Val, Packet_Samples_List[i].Acc_Y_Val, Packet_Samples_List[i].Acc_Z_Val,
                            Packet_Samples_List[i].Gyro_X_Val, Packet_Samples_List[i].Gyro_Y_Val, Packet_Samples_List[i].Gyro_Z_Val);
                    }

                    return All_Samples_As_String;
                }
            }
            catch
            {

            }

            return "";
        }

        /// <summary>
        /// Splits on '^' and then each piece on ','; a piece with fewer than six values is skipped.
        /// The trailing empty piece left by the final '^' is dropped this way.
        /// </summary>
        private static List<Accelerometer_And_Gyro_Sample_Object> Get_Samples_List_From_Log_File(string Data)
        {
            string[] Sample_Strings, Sample_Values;
            List<Accelerometer_And_Gyro_Sample_Object> Samples_List = new List<Accelerometer_And_Gyro_Sample_Object>();

            try
            {
                if ((Data != null) && (Data != ""))
                {
                    Sample_Strings = Data.Trim().Split('^');

                    if ((Sample_Strings != null) && (Sample_Strings.Length > 0))
                    {
                        for (int i = 0; i < Sample_Strings.Length; i++)
                        {
                            // Trim drops surrounding whitespace around a sample before it is split
                            // into its six values.
                            Sample_Values = Sample_Strings[i].Trim().Split(',');

                            if ((Sample_Values != null) && (Sample_Values.Length >= 6))
                            {
                                Accelerometer_And_Gyro_Sample_Object Obj_To_Add = new Accelerometer_And_Gyro_Sample_Object();

                                // A value outside the Int16 range throws and ends in the catch.
                                // The whole list is then lost, even samples already added, and
                                // null is returned.
                                Obj_To_Add.Acc_X_Val = Convert.ToInt16(Sample_Values[0]);
                                Obj_To_Add.Acc_Y_Val = Convert.ToInt16(Sample_Values[1]);
                                Obj_To_Add.Acc_Z_Val = Convert.ToInt16(Sample_Values[2]);
                                Obj_To_Add.Gyro_X_Val = Convert.ToInt16(Sample_Values[3]);
                                Obj_To_Add.Gyro_Y_Val = Convert.ToInt16(Sample_Values[4]);
                                Obj_To_Add.Gyro_Z_Val = Convert.ToInt16(Sample_Values[5]);

                                Samples_List.Add(Obj_To_Add);
                            }
                        }
                    }

                    // Returns null rather than an empty list when no sample could be built, so
                    // callers must check for null.
                    if (Samples_List.Count > 0)
                    {
                        return Samples_List;
                    }
                }
            }
            catch
            {

            }

            return null;
        }

        #endregion
    }
}
