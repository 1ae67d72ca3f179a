/*
 * Static helpers that turn raw device data into display text and back. They convert byte lists to
 * hex or character strings and hex text back to bytes, map protocol codes to descriptions and
 * colors, and write and read timestamps as "dd/MM/yyyy HH:mm:ss(:fff)" text. The nullable helpers
 * come in pairs: each *_As_String writes "NULL" for a null or unconvertible value, and each
 * *_From_String reads null, empty or "NULL" as no value and returns null, so a value survives a
 * round trip through text. Most methods catch every exception and return a fixed fallback instead.
 * Set_GridCell_State alone changes an object passed in.
 */
namespace BLE_Server
{
    using ERM_Map_Ctrl.Data_Structures.GSM_Location;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Holds only static methods and no fields, so calls share no state and can run in any order.
    /// </summary>
    public class Global_Functions
    {
        /// <summary>
        /// Writes six values per sample in a fixed order: accelerometer X, Y, Z, then gyro X, Y, Z.
        /// The first five are followed by ';' and the sixth by ',', which closes the sample.
        /// Example: one sample with values 1 to 6 gives "1;2;3;4;5;6,". Two samples give
        /// "1;2;3;4;5;6,7;8;9;10;11;12,".
        /// </summary>
        public static string Get_BlackBox_Samples_List_As_String(List<Accelerometer_And_Gyro_Sample_Object> Samples_List)
        {
            try
            {
                // A null or empty list skips the loop and falls through to "NULL", the same result
                // as an exception thrown while building the text.
                if ((Samples_List != null) && (Samples_List.Count > 0))
                {
                    string Samples_Text = "";
                    for (int i = 0; i < Samples_List.Count; i++)
                    {
                        Samples_Text = (Samples_Text + Samples_List[i].Acc_X_Val.ToString()) + ";";
                        Samples_Text = (Samples_Text + Samples_List[i].Acc_Y_Val.ToString()) + ";";
                        Samples_Text = (Samples_Text + Samples_List[i].Acc_Z_Val.ToString()) + ";";
                        Samples_Text = (Samples_Text + Samples_List[i].Gyro_X_Val.ToString()) + ";";
                        Samples_Text = (Samples_Text + Samples_List[i].Gyro_Y_Val.ToString()) + ";";
                        // The sample's closing ',' is also written after the last sample, so
                        // splitting the result on ',' leaves an empty final field.
                        Samples_Text = (Samples_Text + Samples_List[i].Gyro_Z_Val.ToString()) + ",";
                    }
                    return Samples_Text;
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Each byte becomes two upper-case hex digits plus a space, so [0x0A, 0xFF] gives "0A FF "
        /// with a trailing space. Null or empty input returns an empty string, not "NULL".
        /// </summary>
        public static string Get_Binary_List_As_Binary_String(List<byte> Data)
        {
            string Hex_Text = "";
            if ((Data != null) && (Data.Count > 0))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    try
                    {
                        Hex_Text = Hex_Text + Data[i].ToString("X2") + " ";
                    }
                    catch
                    {
                    }
                }
            }
            return Hex_Text;
        }

        /// <summary>
        /// Maps each byte to the char with the same code, 0 to 255, but stops before the last byte
        /// in the list. Example: bytes 0x48, 0x69, 0x00 give "Hi". A list needs at least two bytes
        /// to give any text, so a one-byte list gives an empty string.
        /// </summary>
        public static string Get_Binary_List_As_Text_String(List<byte> Data)
        {
            string Data_Text = "";
            if ((Data != null) && (Data.Count > 1))
            {
                // The bound Count - 1 is what leaves out the final byte.
                for (int i = 0; i < (Data.Count - 1); i++)
                {
                    try
                    {
                        Data_Text = Data_Text + Convert.ToChar(Data[i]);
                    }
                    catch
                    {
                    }
                }
            }
            return Data_Text;
        }

        /// <summary>
        /// Uses the same byte-to-char mapping as Get_Binary_List_As_Text_String but keeps every
        /// byte, the last one included. An empty or null list gives an empty string.
        /// </summary>
        public static string Get_Advertising_Data_As_Text_String(List<byte> Data)
        {
            string Advertising_Text = "";
            if (Data != null)
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    try
                    {
                        Advertising_Text = Advertising_Text + Convert.ToChar(Data[i]);
                    }
                    catch
                    {
                    }
                }
            }
            return Advertising_Text;
        }

        /// <summary>
        /// Parses hex text with no separators, two characters per byte, so "0AFF" gives [0x0A,
        /// 0xFF]. Null, empty or odd-length input returns null; "ABC" is one example.
        /// </summary>
        public static List<byte> Get_Binary_Text_String_As_Binary_List(string Data)
        {
            // Even length is required because each byte takes exactly two characters, and the loop
            // reads Data[i + 1] on every step.
            if (((Data != null) && (Data != "")) && ((Data.Length > 0) && ((Data.Length % 2) == 0)))
            {
                try
                {
                    List<byte> Bytes_List = new List<byte>();
                    for (int i = 0; i < Data.Length; i += 2)
                    {
                        try
                        {
                            string Hex_Pair = "";
                            Hex_Pair = Hex_Pair + Data[i];
                            Hex_Pair = Hex_Pair + Data[i + 1];
                            // Base 16 accepts upper- and lower-case digits, so "0aff" and "0AFF"
                            // give the same bytes.
                            Bytes_List.Add(Convert.ToByte(Hex_Pair, 0x10));
                        }
                        catch
                        {
                            // A single bad pair, such as "ZZ" in "0AZZ", returns null for the
                            // whole string. The caller never gets the bytes already parsed.
                            return null;
                        }
                    }
                    return Bytes_List;
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Gives a command row a color from its send status. It is yellow while waiting to be sent,
        /// blue while waiting for the response, green on ACK and red on NCK. Any other value falls
        /// through to white.
        /// </summary>
        public static Color Get_Command_To_Send_Color_According_To_Status(Command_To_Send_Status_Enum Value)
        {
            try
            {
                switch (Value)
                {
                    case Command_To_Send_Status_Enum.Waiting_For_Send:
                        return Color.LightYellow;

                    case Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response:
                        return Color.LightSkyBlue;

                    case Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK:
                        return Color.LimeGreen;

                    case Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK:
                        return Color.Red;
                }
            }
            catch
            {
            }
            return Color.White;
        }

        /// <summary>
        /// Covers the same four statuses as the color mapping, as text. Any other value gives
        /// "Unknown Sending Status".
        /// </summary>
        public static string Get_Command_To_Send_Status_Description(Command_To_Send_Status_Enum Value)
        {
            try
            {
                switch (Value)
                {
                    case Command_To_Send_Status_Enum.Waiting_For_Send:
                        return "Waitning For Send...";

                    case Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response:
                        return "Command Sent Waiting For Response";

                    case Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK:
                        return "Successffully Sent To Device";

                    case Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK:
                        return "Unsported Command(Get NCK)";
                }
            }
            catch
            {
            }
            return "Unknown Sending Status";
        }

        /// <summary>
        /// Formats the local time with every part zero-padded. Day, month, hour, minute and second
        /// take 2 digits, the year 4 and milliseconds 3, so 45 ms prints as "045".
        /// </summary>
        public static string Get_Current_DateTime_As_String()
        {
            try
            {
                DateTime now = DateTime.Now;
                // A ':' separates seconds from milliseconds, so splitting on '/', ' ' and ':'
                // gives seven fields. Get_TimeStamp_Object_From_String expects exactly that
                // layout.
                return string.Format("{0}/{1}/{2} {3}:{4}:{5}:{6}", new object[] { now.Day.ToString("00"), now.Month.ToString("00"), now.Year.ToString("0000"), now.Hour.ToString("00"), now.Minute.ToString("00"), now.Second.ToString("00"), now.Millisecond.ToString("000") });
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Uses the same seven-part layout for any value Convert.ToDateTime accepts. A string value
        /// is parsed with the current culture. Null or an unconvertible value gives "NULL".
        /// </summary>
        public static string Get_DateTime_Object_As_String(object Value)
        {
            try
            {
                if (Value != null)
                {
                    DateTime time = Convert.ToDateTime(Value);
                    return string.Format("{0}/{1}/{2} {3}:{4}:{5}:{6}", new object[] { time.Day.ToString("00"), time.Month.ToString("00"), time.Year.ToString("0000"), time.Hour.ToString("00"), time.Minute.ToString("00"), time.Second.ToString("00"), time.Millisecond.ToString("000") });
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Reads day, month, year, hour, minute and second from the first six fields, in that
        /// order. Fields after the sixth are ignored, so text carrying a millisecond part also
        /// parses.
        /// </summary>
        public static GPS_TimeStamp_Details_Object Get_EDT_Object_From_String(string Val)
        {
            try
            {
                // "NULL" is the marker the *_As_String methods write for a missing value, so it is
                // treated like null here.
                if (((Val != null) && (Val != "")) && (Val != "NULL"))
                {
                    // Two spaces in a row produce an empty field. Convert.ToByte rejects an empty
                    // field, and the method returns null.
                    string[] Date_Fields = Val.Trim().Split(new char[] { '/', ' ', ':' });
                    if ((Date_Fields != null) && (Date_Fields.Length >= 6))
                    {
                        // Day, month, hour, minute and second must fit in a byte and the year in a
                        // ushort. A day of 300 overflows, and the catch turns that into null.
                        return new GPS_TimeStamp_Details_Object { Day = Convert.ToByte(Date_Fields[0]), Month = Convert.ToByte(Date_Fields[1]), Year = Convert.ToUInt16(Date_Fields[2]), Hour = Convert.ToByte(Date_Fields[3]), Minute = Convert.ToByte(Date_Fields[4]), Seconds = Convert.ToByte(Date_Fields[5]) };
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Writes six fields and no millisecond part, the layout Get_EDT_Object_From_String reads
        /// back. A Val of any type other than GPS_TimeStamp_Details_Object fails the cast and gives
        /// "NULL".
        /// </summary>
        public static string Get_EDT_Object_As_String(object Val)
        {
            try
            {
                if (Val != null)
                {
                    GPS_TimeStamp_Details_Object EDT = (GPS_TimeStamp_Details_Object) Val;
                    return string.Format("{0}/{1}/{2} {3}:{4}:{5}", new object[] { EDT.Day.ToString("00"), EDT.Month.ToString("00"), EDT.Year.ToString("0000"), EDT.Hour.ToString("00"), EDT.Minute.ToString("00"), EDT.Seconds.ToString("00") });
                }
            }
            catch
            {
            }
            return "NULL";
        }

        public static string Get_Error_Type_Description(byte Error_Type)
        {
            try
            {
                // Casting a byte to the enum never throws. Any byte with no matching case reaches
                // "Unknown Error Type".
                switch ((Error_Types_Enum)Error_Type)
                {
                    case Error_Types_Enum.SIM_card_not_inserted_in_the_unit:
                        return "SIM card not inserted in the unit";

                    case Error_Types_Enum.Unable_to_register_to_network:
                        return "Unable to register to network";

                    case Error_Types_Enum.Unable_to_connect_to_GPRS:
                        return "Unable to connect to GPRS";

                    case Error_Types_Enum.Unable_to_connect_to_server:
                        return "Unable to connect to server";

                    case Error_Types_Enum.No_communication_with_GNSS:
                        return "No communication with GNSS";

                    case Error_Types_Enum.Unable_to_send_SMS_message:
                        return "Unable to send SMS message";

                    case Error_Types_Enum.Keep_alive_not_received_from_server:
                        return "Keep-alive not received from server";

                    case Error_Types_Enum.GNSS_is_unable_to_find_current_location:
                        return "GNSS is unable to find current location";

                    case Error_Types_Enum.Message_logger_is_full:
                        return "Message logger is full";

                    case Error_Types_Enum.Incoming_SMS_was_rejected:
                        return "Incoming SMS was rejected (not from server)";

                    case Error_Types_Enum.Powering_off_due_to_low_backup_battery:
                        return "Powering off due to low backup battery";

                    case Error_Types_Enum.Too_many_errors_detected_on_eNet3:
                        return "Too many errors detected on eNet3";

                    case Error_Types_Enum.Too_many_errors_detected_on_eNet2:
                        return "Too many errors detected on eNet2";

                    case Error_Types_Enum.Global_SMS_daily_limit_reached:
                        return "Global SMS daily limit reached";

                    case Error_Types_Enum.Server_SMS_daily_limit_reached:
                        return "Server SMS daily limit reached";

                    case Error_Types_Enum.Simple_SMS_daily_limit_reached:
                        return "Simple SMS daily limit reached";

                    case Error_Types_Enum.Unwanted_disconnection_from_server:
                        return "Unwanted disconnection from server";

                    case Error_Types_Enum.Unable_to_send_data_to_server:
                        return "Unable to send data to server (usually because of pre-paid SIM card)";

                    case Error_Types_Enum.Modem_was_reset_according_to_Modem_reset_limit:
                        return "Modem was reset according to Modem reset limit";

                    case Error_Types_Enum.Cellular_signal_degradation:
                        return "Cellular signal degradation";

                    case Error_Types_Enum.GPS_entered_garage:
                        return "GPS entered garage";

                    case Error_Types_Enum.GPS_exited_garage_mode:
                        return "GPS exited garage mode";

                    case Error_Types_Enum.Authentication_failed:
                        return "Authentication failed";

                    case Error_Types_Enum.System_was_reset:
                        return "System was reset";

                    case Error_Types_Enum.CAN_Odometer_wasnt_received:
                        return "CAN Odometer wasn't received";

                    case Error_Types_Enum.SIM_was_refreshed:
                        return "SIM was refreshed";

                    case Error_Types_Enum.Parameters_corruption_was_detected:
                        return "Parameters corruption was detected";

                    case Error_Types_Enum.Invalid_Network_Details_After_Network_Attach:
                        return "Invalid Network Details After Network Atttach";

                    case Error_Types_Enum.Modem_Is_Disconnected_From_The_Server_Prefrom_Retry:
                        return "Modem Disconnected From The Server , Prefrom Connection Retry";

                    case Error_Types_Enum.Modem_Is_Disconnected_From_The_Server_And_Finish_All_Retries:
                        return "Modem Disconnected From The Server , Finish All Retries";

                    case Error_Types_Enum.Send_Message_To_The_Server_And_Dont_Get_Low_Level_ACK_From_Modem:
                        return "Send Message To The Server And Don't Get Low Level ACK From The Modem";

                    case Error_Types_Enum.Remove_Event_From_Logger_Because_Dont_Get_ACK_From_Server:
                        return "Remove Event From Logger Because Dont Get ACK From Server";

                    case Error_Types_Enum.Cant_Allocate_Modem_Socket:
                        return "Can't Allocate Modem Socket";

                    case Error_Types_Enum.Finish_All_Sending_Retries_And_No_Reponse_From_Modem:
                        return "Finish All Sending Retries And Don't Get Response From Modem";

                    case Error_Types_Enum.Modem_Have_No_Valid_IMEI:
                        return "Don't Get Valid IMEI From Modem";

                    case Error_Types_Enum.GPS_Validation_Manager_Dont_Get_First_Valid_Data_Timeout_Event:
                        return "Don't Get Valid Data From GPS And Maximal Time To Wait Has Passed";

                    case Error_Types_Enum.GPS_Validation_Manager_Dont_Get_First_Valid_Clcok_Timeout_Event:
                        return "Don't Get Valid Clcok From GPS And Maximal Time To Wait Has Passed";

                    case Error_Types_Enum.GPS_Validation_Manager_Dont_Get_First_Valid_Location_Timeout_Event:
                        return "Don't Get Valid Location From GPS And Maximal Time To Wait Has Passed";

                    case Error_Types_Enum.Start_To_Process_Enet_Event:
                        return "User Pressed On The Button ,Start To Process Enet";
                }
            }
            catch
            {
            }
            return "Unknown Error Type";
        }

        /// <summary>
        /// Follows the same cast-and-switch pattern for Error_Levels_Enum. Bytes with no matching
        /// case give "Unknown Error Level".
        /// </summary>
        public static string Get_Error_Level_Description(byte Error_Level)
        {
            try
            {
                switch ((Error_Levels_Enum)Error_Level)
                {
                    case Error_Levels_Enum.Error_Level_High:
                        return "High";

                    case Error_Levels_Enum.Error_Level_Medium:
                        return "Medium";

                    case Error_Levels_Enum.Error_Level_Low:
                        return "Low";

                    case Error_Levels_Enum.Error_Level_Warning:
                        return "Warning";

                    case Error_Levels_Enum.Error_Level_Information:
                        return "Info";
                }
            }
            catch
            {
            }
            return "Unknown Error Level";
        }

        /// <summary>
        /// Strips trailing characters until the last one is a digit. Example: "COM3abc" drops 'c',
        /// 'b' and 'a', then stops at '3' and returns "COM3". A name already ending in a digit
        /// comes back unchanged. This method has no try, so a null name throws.
        /// </summary>
        public static string Get_Fixed_Port_Name(string Original_Port_Name)
        {
            // The loop stops before index 0, so the first character is never tested. A name whose
            // only digit is at index 0, such as "7" or "7x", returns an empty string.
            for (int i = Original_Port_Name.Length - 1; i > 0; i--)
            {
                if ((Original_Port_Name[i] >= '0') && (Original_Port_Name[i] <= '9'))
                {
                    return Original_Port_Name;
                }
                // Removing at i shortens the string by one, so after i-- the index again points at
                // the new last character.
                Original_Port_Name = Original_Port_Name.Remove(i, 1);
            }
            return "";
        }

        /// <summary>
        /// Drops a fixed 5-byte header, decodes the rest with the system default code page, trims
        /// it and splits it on commas. For example, five header bytes followed by "A,B,C" give
        /// ["A","B","C"], or ["B","C"] when Is_Zaltazo is true. Returns null when the message has
        /// 5 bytes or fewer, or when the input is null.
        /// </summary>
        public static List<string> Get_Fixed_Data_List(List<byte> Data_List, bool Is_Zaltazo)
        {
            try
            {
                // Working on a copy keeps RemoveRange from changing the caller's list.
                List<byte> Data_Copy = new List<byte>(Data_List);
                if (Data_Copy.Count > 5)
                {
                    Data_Copy.RemoveRange(0, 5);
                    string Data_Text = Encoding.Default.GetString(Data_Copy.ToArray()).Trim();
                    string[] Data_Fields = Data_Text.Split(new char[] { ',' });
                    // Split returns at least one element. Text with no commas gives one field, and
                    // empty text gives one empty field. With Is_Zaltazo, that single field is
                    // skipped and an empty list comes back.
                    if ((Data_Fields != null) && (Data_Fields.Length > 0))
                    {
                        List<string> Fields_List = new List<string>();
                        // In the Is_Zaltazo case the first comma field is skipped.
                        int First_Field = Is_Zaltazo ? 1 : 0;
                        for (int i = First_Field; i < Data_Fields.Length; i++)
                        {
                            Fields_List.Add(Data_Fields[i]);
                        }
                        return Fields_List;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Turns GPS filter-error bits into one line per set bit, tested from bit 0 (value 1) up to
        /// bit 9 (0x200), so the lines follow bit order. Example: mask 0x0005 sets bits 0 and 2. It
        /// gives the "According To GPS" line, then the "Distance Filter" line. Bits above 0x200 add
        /// nothing, and a mask of 0 gives an empty string.
        /// </summary>
        public static string Get_GPS_Debug_Error_BitMask_As_String(ushort Error_Mask)
        {
            string Errors_Text = "";
            if (Error_Mask > 0)
            {
                if ((Error_Mask & 1) > 0)
                {
                    // Most lines end with "\n" plus trailing spaces. Those spaces land at the
                    // start of the next line.
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To GPS\n ";
                }
                if ((Error_Mask & 2) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Ignition Off Filter\n ";
                }
                if ((Error_Mask & 4) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Distance Filter\n     ";
                }
                if ((Error_Mask & 8) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Fixe Type Or Sat Count Filter\n ";
                }
                if ((Error_Mask & 0x10) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Date & time Filter\n ";
                }
                if ((Error_Mask & 0x20) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Speed Filter\n";
                }
                if ((Error_Mask & 0x40) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Heading Diff Filter\n ";
                }
                if ((Error_Mask & 0x80) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Acceleration Filter\n ";
                }
                if ((Error_Mask & 0x100) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Speed Difference Filter\n ";
                }
                if ((Error_Mask & 0x200) > 0)
                {
                    Errors_Text = Errors_Text + "GPS Pos Is Invalid According To Error Debounce Filter\n ";
                }
            }
            return Errors_Text;
        }

        /// <summary>
        /// Only reports whether any bit is set. A nonzero mask gives a fixed message, and zero
        /// gives an empty string. Use Get_GPS_Debug_Error_BitMask_As_String for the individual
        /// filters.
        /// </summary>
        public static string Get_GPS_Debug_Filter_Description(ushort Error_BitMask)
        {
            if (Error_BitMask != 0)
            {
                return "Have Error In GPS Data";
            }
            return "";
        }

        /// <summary>
        /// Casts the byte to Hardware_Types_Enum and returns the short hardware name. Bytes with no
        /// matching case give "Unknown Hardware Type".
        /// </summary>
        public static string Get_Hardware_Type_Description(byte Hardware_Type)
        {
            try
            {
                switch ((Hardware_Types_Enum)Hardware_Type)
                {
                    case Hardware_Types_Enum.HT__HARDWARE_TPMNOR_2E1:
                        return "TPMNOR2E1";

                    case Hardware_Types_Enum.HT__HARDWARE_TPMNOR_2E2:
                        return "TPMNOR2E2";

                    case Hardware_Types_Enum.HT__HARDWARE_TPMNOR_2E3:
                        return "TPMNOR2E3";

                    case Hardware_Types_Enum.HT__HARDWARE_TPMAST_2E3:
                        return "TPMAST2E3";

                    case Hardware_Types_Enum.HT__HARDWARE_GCC91E1:
                        return "GCC91E1";

                    case Hardware_Types_Enum.HT__HARDWARE_GCCTPM1E1:
                        return "GCCTPM1E1";

                    case Hardware_Types_Enum.HT__HARDWARE_GTNC1E1:
                        return "GTNC1E1";
                }
            }
            catch
            {
            }
            return "Unknown Hardware Type";
        }

        /// <summary>
        /// Any nonzero value counts as ignition on, so 1 and 2 both give "Ignition Is On" and 0
        /// gives "Ignition Is Off". Null gives "NULL". So does anything Convert.ToByte rejects,
        /// such as 256, -1 or non-numeric text.
        /// </summary>
        public static string Get_IGN_Field_Description(object Val)
        {
            try
            {
                if (Val != null)
                {
                    if (Convert.ToByte(Val) > 0)
                    {
                        return "Ignition Is On";
                    }
                    return "Ignition Is Off";
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Its cases match those in Get_Message_Type_Fore_Color, so each described type also has a
        /// color. Bytes with no matching case give "Unknown Message Type".
        /// </summary>
        public static string Get_Message_Type_Description(byte Message_Type)
        {
            try
            {
                switch ((Messages_Types_Enum)Message_Type)
                {
                    case Messages_Types_Enum.DEVICE_VERSION_MESSAGE:
                        return "Device Version Message";

                    case Messages_Types_Enum.ACK_MESSAGE:
                        return "ACK Message";

                    case Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE:
                        return "Parameter Request Message";

                    case Messages_Types_Enum.SAVE_PARAMETER_MESSAGE:
                        return "Save Parameter Message";

                    case Messages_Types_Enum.EVENT_MESSAGE:
                        return "Event Report Message";

                    case Messages_Types_Enum.DO_RESET_TO_DEVICE_MESSAGE:
                        return "Device Reset Message";

                    case Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE:
                        return "Request Device Location Message";

                    case Messages_Types_Enum.MODEM_FOTA_MESSAGE:
                        return "Modem FOTA(Firmware Over The Air) Message";

                    case Messages_Types_Enum.HANDSHAKE_MESSAGE:
                        return "Handshake Message";

                    case Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE:
                        return "Activate Tracking Mode Message";

                    case Messages_Types_Enum.ACTIVATE_MOVING_STOP_MODE_MESSAGE:
                        return "Activate Moving/Stop Mode Message";

                    case Messages_Types_Enum.TURN_OFF_DEVICE_MESSAGE:
                        return "Turn Off Device Message";

                    case Messages_Types_Enum.LEECH_OPERATIONS_MESSAGE:
                        return "Leech Operations Message";

                    case Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE:
                        return "Delete Parking DB Message";

                    case Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE:
                        return "Firmware Packet Message";

                    case Messages_Types_Enum.PARKING_EVENT_MESSAGE:
                        return "Parking Event Message";

                    case Messages_Types_Enum.TRIP_EVENT_MESSAGE:
                        return "Trip Event Message";

                    case Messages_Types_Enum.SAFETY_BINARY_BLACKBOX_DATA_MESSAGE:
                        return "Safety Binary BlackBox Data Message";

                    case Messages_Types_Enum.DEBUG_MESSAGE:
                        return "Debug Message";

                    case Messages_Types_Enum.SAFETY_BLACKBOX_DATA_MESSAGE:
                        return "Safety BlackBox Data Message";

                    case Messages_Types_Enum.SAFETY_MANEUVER_REPORT_MESSAGE:
                        return "Safety Maneuver Report Message";

                    case Messages_Types_Enum.SAFETY_ACCIDENT_REPORT_MESSAGE:
                        return "Safety Accident Report Message";
                }
            }
            catch
            {
            }
            return "Unknown Message Type";
        }

        /// <summary>
        /// Picks a text color by message type. A null Message throws on Message.Message_Type, and
        /// the catch returns white, the same as for an unmatched type.
        /// </summary>
        public static Color Get_Message_Type_Fore_Color(Server_Message Message)
        {
            try
            {
                switch ((Messages_Types_Enum)Message.Message_Type)
                {
                    case Messages_Types_Enum.DEVICE_VERSION_MESSAGE:
                        return Color.Cornsilk;

                    case Messages_Types_Enum.ACK_MESSAGE:
                        return Color.LightSalmon;

                    case Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE:
                        return Color.LimeGreen;

                    case Messages_Types_Enum.SAVE_PARAMETER_MESSAGE:
                        return Color.Silver;

                    case Messages_Types_Enum.DO_RESET_TO_DEVICE_MESSAGE:
                        return Color.Thistle;

                    case Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE:
                        return Color.DarkSlateGray;

                    case Messages_Types_Enum.MODEM_FOTA_MESSAGE:
                        return Color.ForestGreen;

                    case Messages_Types_Enum.HANDSHAKE_MESSAGE:
                        return Color.Aquamarine;

                    case Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE:
                        return Color.SteelBlue;

                    case Messages_Types_Enum.ACTIVATE_MOVING_STOP_MODE_MESSAGE:
                        return Color.DarkOrange;

                    case Messages_Types_Enum.TURN_OFF_DEVICE_MESSAGE:
                        return Color.DarkKhaki;

                    case Messages_Types_Enum.LEECH_OPERATIONS_MESSAGE:
                        return Color.DarkGray;

                    case Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE:
                        return Color.SeaShell;

                    case Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE:
                        return Color.SandyBrown;

                    case Messages_Types_Enum.PARKING_EVENT_MESSAGE:
                        return Color.Orange;

                    case Messages_Types_Enum.TRIP_EVENT_MESSAGE:
                        return Color.DarkSeaGreen;

                    case Messages_Types_Enum.SAFETY_BINARY_BLACKBOX_DATA_MESSAGE:
                        return Color.MediumPurple;

                    case Messages_Types_Enum.DEBUG_MESSAGE:
                        return Color.DodgerBlue;

                    case Messages_Types_Enum.SAFETY_BLACKBOX_DATA_MESSAGE:
                        return Color.Gold;

                    case Messages_Types_Enum.SAFETY_MANEUVER_REPORT_MESSAGE:
                        return Color.Purple;

                    case Messages_Types_Enum.SAFETY_ACCIDENT_REPORT_MESSAGE:
                        return Color.RoyalBlue;

                    // EVENT_MESSAGE is the only case whose color depends on the message's content
                    // and not just its type. Is_Message_Is_Error_Report_Message decides between
                    // red for error reports and cyan for other events.
                    case Messages_Types_Enum.EVENT_MESSAGE:
                        if (Is_Message_Is_Error_Report_Message(Message))
                        {
                            return Color.Red;
                        }
                        return Color.Cyan;
                }
            }
            catch
            {
            }
            return Color.White;
        }

        /// <summary>
        /// Maps a response status code to text. Codes 1 to 0x16 (22) go through the first switch,
        /// and 0x61 and 0x62 through the second. Zero and any other value give "Unknown Command
        /// Status".
        /// </summary>
        public static string Get_Response_Command_Status_Description(uint Value)
        {
            try
            {
                // This test only picks which switch holds the code. A value such as 0x40 misses
                // both and ends at the fallback.
                if (Value <= 0x16)
                {
                    switch (Value)
                    {
                        case 1:
                            return "Command is acknowledged";

                        case 2:
                            return "Unsupported command";

                        case 3:
                            return "Wrong number of parameters";

                        case 4:
                            return "One of the parameters is invalid";

                        case 5:
                            return "Command received with the wrong unit id";

                        case 6:
                            return "Command received with the wrong checksum";

                        case 7:
                            return "GNSS Location not available";

                        case 8:
                            return "No communication with GNSS";

                        case 9:
                            return "Command too long";

                        case 10:
                            return "Storage is full";

                        case 11:
                            return "Invalid alarm command";

                        case 12:
                            return "Error while trying to communicate with alarm";

                        case 13:
                            return "Parameter was set successfully";

                        case 14:
                            return "Parameter wasn't changed";

                        case 15:
                            return "No communication with Canalog";

                        case 0x10:
                            return "Unable to transmit server SMS (unit busy)";

                        case 0x11:
                            return "Unable to transmit server SMS (failed)";

                        case 0x12:
                            return "Unable to send data to external device";

                        case 0x13:
                            return "Unable to communicate with iButton";

                        // The labels mix decimal and hex. 20 is 0x14, which sits between the 0x13
                        // and 0x15 cases.
                        case 20:
                            return "Multiple parameters updated";

                        case 0x15:
                            return "List of allowed drivers was updated";

                        case 0x16:
                            return "Firmware update is busy";
                    }
                }
                else
                {
                    switch (Value)
                    {
                        case 0x61:
                            return "Modem firmware update complete";

                        case 0x62:
                            return "Unit unlock is needed";
                    }
                }
            }
            catch
            {
            }
            return "Unknown Command Status";
        }

        /// <summary>
        /// Only the real-accident and suspicious types have text. Any other enum value gives
        /// "Unknown Accident Report Type".
        /// </summary>
        public static string Get_Safety_Accident_Report_Type_Description(SAFETY_Accidents_Reports_Types_Enum Type)
        {
            try
            {
                switch (Type)
                {
                    case SAFETY_Accidents_Reports_Types_Enum.Real_Accident_Report_Type:
                        return "Real Accident Found";

                    case SAFETY_Accidents_Reports_Types_Enum.Accident_Suspisiuos_Report_Type:
                        return "Accident_Suspisiuos";
                }
            }
            catch
            {
            }
            return "Unknown Accident Report Type";
        }

        /// <summary>
        /// The known descriptions are padded with spaces to one common width, so they line up in
        /// fixed-width text. The unknown fallback is not padded and has a different width.
        /// </summary>
        public static string Get_Safety_Accident_Type_Description(SAFETY_Accidents_Types_Enum Type)
        {
            try
            {
                switch (Type)
                {
                    case SAFETY_Accidents_Types_Enum.No_Accident_Trigger_Found:
                        return "No Accident Trigger Found      ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Front:
                        return "Accident Trigger In Front      ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Front_Left:
                        return "Accident Trigger In Front Left ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Front_Right:
                        return "Accident Trigger In Front Right";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Back:
                        return "Accident Trigger In Back       ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Back_Left:
                        return "Accident Trigger In Back Left  ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Back_Right:
                        return "Accident Trigger In Back Right ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Left:
                        return "Accident Trigger In Left       ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Right:
                        return "Accident Trigger In Right      ";

                    case SAFETY_Accidents_Types_Enum.Found_Accident_Trigger_In_Z_Axle:
                        return "Accident Trigger In Z Axle     ";

                    case SAFETY_Accidents_Types_Enum.Found_Car_Flip:
                        return "Car Flip                       ";
                }
            }
            catch
            {
            }
            return "Unknown Accident Type";
        }

        /// <summary>
        /// Switching on a byte cannot throw, so this method needs no try. Level 0 or any level
        /// above 3 gives "Unknown Maneuver Level".
        /// </summary>
        public static string Get_Safety_Maneuver_Level_Description(byte Level)
        {
            switch (Level)
            {
                case 1:
                    return "NORMAL";

                case 2:
                    return "AGRESSIVE";

                case 3:
                    return "DANGEROUS";
            }
            return "Unknown Maneuver Level";
        }

        /// <summary>
        /// Only types 1 to 15 have text. Type 0 or any type above 15 gives "Unknown Maneuver Type".
        /// </summary>
        public static string Get_Safety_Maneuver_Type_Description(byte Type)
        {
            switch (Type)
            {
                case 1:
                    return "ACCELERATE";

                case 2:
                    return "BREAKING";

                case 3:
                    return "LEFT TURN";

                case 4:
                    return "RIGHT TURN";

                case 5:
                    return "WIDE LEFT TURN";

                case 6:
                    return "WIDE RIGHT TURN";

                case 7:
                    return "LEFT TURN WHILE BREAKING";

                case 8:
                    return "LEFT TURN WHILE SPEEDING UP";

                case 9:
                    return "WIDE LEFT TURN WHILE BREAKING";

                case 10:
                    return "WIDE LEFT TURN WHILE SPEEDING UP";

                case 11:
                    return "RIGHT TURN WHILE BREAKING";

                case 12:
                    return "RIGHT TURN WHILE SPEEDING UP";

                case 13:
                    return "WIDE RIGHT TURN WHILE BREAKING";

                case 14:
                    return "WIDE RIGHT TURN WHILE SPEEDING UP";

                case 15:
                    return "CIRCLE";
            }
            return "Unknown Maneuver Type";
        }

        /// <summary>
        /// Each known result is padded with spaces to the width of the longest description, the
        /// external-memory one, so all known results have the same length. The unknown fallback is
        /// shorter.
        /// </summary>
        public static string Get_Save_DFU_Packet_Response_Command_Status_Description(Save_DFU_Packet_Result_Enum Value)
        {
            try
            {
                switch (Value)
                {
                    case Save_DFU_Packet_Result_Enum.SUCCSESS_SAVE_PACKET:
                        return "SUCCSESS SAVE PACKET                          ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_MESSAGE_LENGTH_TO_SHORT:
                        return "DFU ERROR MESSAGE LENGTH TO SHORT             ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_UNKNOWN_PACKET_TYPE:
                        return "DFU ERROR UNKNOWN PACKET TYPE                 ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_INVALID_PACKET_TYPE:
                        return "DFU ERROR INVALID PACKET TYPE                 ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_INVALID_PACKET_ADDRESS:
                        return "DFU ERROR INVALID PACKET ADDRESS              ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_INVALID_PACKET_LENGTH:
                        return "DFU ERROR INVALID PACKET LENGTH               ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_INVALID_PACKET_CRC:
                        return "DFU ERROR INVALID PACKET CRC                  ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_ON_WRITING_PACKET_TO_EXTERNAL_MEMORY:
                        return "DFU ERROR ON WRITING PACKET TO EXTERNAL MEMORY";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_ON_IMAGE_VALIDATION:
                        return "DFU ERROR ON IMAGE VALIDATION                 ";

                    case Save_DFU_Packet_Result_Enum.DFU_ERROR_UNMATCH_HARDWARE_TYPE:
                        return "DFU ERROR UNMATCH HARDWARE VERSION            ";
                }
            }
            catch
            {
            }
            return "Unknown DFU Status";
        }

        /// <summary>
        /// Returns the parsed value boxed as an int. Null, empty, "NULL", non-numeric text, or a
        /// number outside the Int32 range all return null. "2147483648" is one such out-of-range
        /// example.
        /// </summary>
        public static object Get_SINT_Object_From_String(string Val)
        {
            try
            {
                if (((Val != null) && (Val != "")) && (Val != "NULL"))
                {
                    return Convert.ToInt32(Val);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Convert.ToInt32 rounds fractional values half to even. So 2.5 gives "2" and 3.5 gives
        /// "4". A value outside the Int32 range overflows and gives "NULL".
        /// </summary>
        public static string Get_SINT_Object_As_String(object Val)
        {
            try
            {
                if (Val != null)
                {
                    return Convert.ToInt32(Val).ToString();
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Accepts only 0 to 255. "256" overflows and "-1" is rejected, and both return null.
        /// </summary>
        public static object Get_Byte_Object_From_String(string Val)
        {
            try
            {
                if (((Val != null) && (Val != "")) && (Val != "NULL"))
                {
                    return Convert.ToByte(Val);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Any value outside 0 to 255, such as 300, overflows in Convert.ToByte and gives "NULL",
        /// not a truncated number.
        /// </summary>
        public static string Get_Byte_Object_As_String(object Val)
        {
            try
            {
                if (Val != null)
                {
                    return Convert.ToByte(Val).ToString();
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Returns a boxed uint. A negative string such as "-1" overflows and returns null.
        /// </summary>
        public static object Get_UINT_Object_From_String(string Val)
        {
            try
            {
                if (((Val != null) && (Val != "")) && (Val != "NULL"))
                {
                    return Convert.ToUInt32(Val);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The caller's format string shapes the output. Example: 3.14159 with "0.00" gives "3.14".
        /// Null or a value Convert.ToDecimal rejects gives "NULL".
        /// </summary>
        public static string Get_Decimal_Object_As_String(object Val, string Text_Format)
        {
            try
            {
                if (Val != null)
                {
                    return Convert.ToDecimal(Val).ToString(Text_Format);
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Reads the seven-field layout written by Get_TimeStamp_Object_As_String and
        /// Get_Current_DateTime_As_String. The seventh field is milliseconds, so "045" parses to
        /// 45.
        /// </summary>
        public static TimeStamp_Object Get_TimeStamp_Object_From_String(string Time)
        {
            if ((Time != null) && (Time != ""))
            {
                try
                {
                    string[] Time_Fields = Time.Trim().Split(new char[] { '/', ' ', ':' });
                    // Exactly six fields, such as text from Get_EDT_Object_As_String, fail this
                    // check.
                    if ((Time_Fields != null) && (Time_Fields.Length >= 7))
                    {
                        return new TimeStamp_Object { Day = Convert.ToByte(Time_Fields[0]), Month = Convert.ToByte(Time_Fields[1]), Year = Convert.ToUInt16(Time_Fields[2]), Hour = Convert.ToByte(Time_Fields[3]), Minute = Convert.ToByte(Time_Fields[4]), Seconds = Convert.ToByte(Time_Fields[5]), Miliseonds = Convert.ToUInt16(Time_Fields[6]) };
                    }
                }
                catch
                {
                }
            }
            // Failure returns a new default TimeStamp_Object, never null, unlike the other parsers
            // here. Callers therefore always get an object to read.
            return new TimeStamp_Object();
        }

        /// <summary>
        /// Writes the seven-field layout that Get_TimeStamp_Object_From_String reads back. A null
        /// Time gives "NULL".
        /// </summary>
        public static string Get_TimeStamp_Object_As_String(TimeStamp_Object Time)
        {
            try
            {
                if (Time != null)
                {
                    return string.Format("{0}/{1}/{2} {3}:{4}:{5}:{6}", new object[] { Time.Day.ToString("00"), Time.Month.ToString("00"), Time.Year.ToString("0000"), Time.Hour.ToString("00"), Time.Minute.ToString("00"), Time.Seconds.ToString("00"), Time.Miliseonds.ToString("000") });
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// A negative value overflows in Convert.ToUInt32 and gives "NULL". So does a value above
        /// 4294967295.
        /// </summary>
        public static string Get_UINT_Object_As_String(object Val)
        {
            try
            {
                if (Val != null)
                {
                    return Convert.ToUInt32(Val).ToString();
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Output follows the value's own ToString, so its format depends on the runtime type. Null
        /// gives "NULL", and so does a ToString that throws.
        /// </summary>
        public static string Get_String_Object_As_String(object Val)
        {
            try
            {
                if (Val != null)
                {
                    return Val.ToString();
                }
            }
            catch
            {
            }
            return "NULL";
        }

        /// <summary>
        /// Convert.ToDecimal parses with the current culture, so the accepted decimal separator
        /// depends on the machine's settings. Null, empty, "NULL" and unparsable text return null.
        /// </summary>
        public static object Get_Decimal_Object_From_String(string Val)
        {
            try
            {
                if (((Val != null) && (Val != "")) && (Val != "NULL"))
                {
                    return Convert.ToDecimal(Val);
                }
            }
            catch
            {
            }
            return null;
        }

        public static bool Is_Finish_To_Process_Command(Command_To_Send_To_Device_Object CMD)
        {
            // Returns true when CMD is null or its status is neither Waiting_For_Send nor
            // Command_Sent_Wait_For_Response; returns false while the command is still waiting to
            // be sent or is waiting for a response.
            if (!((CMD == null) || ((CMD.Command_Status != Command_To_Send_Status_Enum.Waiting_For_Send) && (CMD.Command_Status != Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only length and character class. Any string of exactly 15 ASCII digits passes.
        /// </summary>
        public static bool Is_IMEI_Is_Valid(string Data)
        {
            try
            {
                if ((Data != null) && (Data != ""))
                {
                    int Digits_Count = 0;
                    for (int i = 0; i < Data.Length; i++)
                    {
                        // The first character that is not a digit, a space or a '-' included,
                        // returns false at once without scanning the rest.
                        if ((Data[i] >= '0') && (Data[i] <= '9'))
                        {
                            Digits_Count++;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // 14 or 16 digits fail here and fall through to false.
                    if (Digits_Count == 15)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        public static bool Is_Message_Is_Error_Report_Message(Server_Message Message)
        {
            try
            {
                // A message counts as an error report only when its outer type is EVENT_MESSAGE and
                // its details report inner type 0x13. The cast throws if Message_Details is some
                // other type, and the catch turns that into false.
                if (((Message != null) && (Message.Message_Type == (byte)Messages_Types_Enum.EVENT_MESSAGE)) && ((Message.Message_Details != null) && (((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type() == 0x13)))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Maps each character to a byte by its code, so "AB" gives [0x41, 0x42].
        /// Get_Advertising_Data_As_Text_String reverses this for codes 0 to 255.
        /// </summary>
        public static List<byte> Get_List_From_String(string Data)
        {
            try
            {
                if ((Data != null) && (Data.Length > 0))
                {
                    List<byte> Bytes_List = new List<byte>();
                    for (int i = 0; i < Data.Length; i++)
                    {
                        // A character above code 255 makes Convert.ToByte throw. The catch returns
                        // null for the whole string, not a partial list.
                        Bytes_List.Add(Convert.ToByte(Data[i]));
                    }
                    return Bytes_List;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Builds a GPS_Debug_Object from the current fix and the last valid fix in the message. It
        /// copies heading, latitude, longitude and date and time, and passes along the device IMEI
        /// and reference number.
        /// </summary>
        public static GPS_Debug_Object Convert_GPS_Debug_Object(string Device_IMEI, GPS_Debug_Message Data, uint Message_Reference_Number)
        {
            try
            {
                if (Data != null)
                {
                    // The nested GPS_Date_And_Time initializer has no "new". It sets properties on
                    // the object the new GPS_Data_Object already holds, so that member must be
                    // non-null after construction. A null member, or a null Orignal_GPS or
                    // Last_Valid_GPS, throws, and the catch returns null.
                    GPS_Data_Object Current_Object = new GPS_Data_Object
                    {
                        GPS_Heading = Data.Orignal_GPS.Heading,
                        GPS_Latitude = Data.Orignal_GPS.Latitude,
                        GPS_Longitude = Data.Orignal_GPS.Longitude,
                        GPS_Date_And_Time = { Year = Data.Orignal_GPS.Year, Month = Data.Orignal_GPS.Month, Day = Data.Orignal_GPS.Day, Hour = Data.Orignal_GPS.Hour, Minutes = Data.Orignal_GPS.Minute, Seconds = Data.Orignal_GPS.Seconds }
                    };
                    GPS_Data_Object Last_Valid_Object = new GPS_Data_Object
                    {
                        GPS_Heading = Data.Last_Valid_GPS.Heading,
                        GPS_Latitude = Data.Last_Valid_GPS.Latitude,
                        GPS_Longitude = Data.Last_Valid_GPS.Longitude,
                        GPS_Date_And_Time = { Year = Data.Last_Valid_GPS.Year, Month = Data.Last_Valid_GPS.Month, Day = Data.Last_Valid_GPS.Day, Hour = Data.Last_Valid_GPS.Hour, Minutes = Data.Last_Valid_GPS.Minute, Seconds = Data.Last_Valid_GPS.Seconds }
                    };
                    // The numeric filter bitmask is passed on as text from
                    // Get_GPS_Debug_Error_BitMask_As_String, one line per set filter bit.
                    return new GPS_Debug_Object(Device_IMEI, Message_Reference_Number, Get_GPS_Debug_Error_BitMask_As_String(Data.Filter_Error_Bitmask), Current_Object, Last_Valid_Object);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Copies year, month, day, hour, minute and second into a GPS_Timestamp. Null input gives
        /// null, as does a constructor exception.
        /// </summary>
        public static GPS_Timestamp Convert_GPS_Date_And_Time(GPS_TimeStamp_Details_Object EDT)
        {
            try
            {
                if (EDT != null)
                {
                    GPS_Timestamp timestamp = new GPS_Timestamp(EDT.Year, EDT.Month, EDT.Day, EDT.Hour, EDT.Minute, EDT.Seconds);
                    // A timestamp that Is_Valid rejects is dropped and null is returned, so
                    // callers never receive an invalid one.
                    if (timestamp.Is_Valid())
                    {
                        return timestamp;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Switches a grid cell between editable and disabled and writes Text into it. A null cell
        /// is ignored.
        /// </summary>
        public static void Set_GridCell_State(DataGridViewCell Cell, bool Enabled, string Text)
        {
            if (Cell != null)
            {
                if (Enabled)
                {
                    Cell.ReadOnly = false;
                    // Setting the selection colors equal to the normal colors keeps a cell looking
                    // the same when it is selected.
                    Cell.Style.BackColor = Color.FromArgb(0x80, 0xff, 0x80);
                    Cell.Style.ForeColor = Color.Black;
                    Cell.Style.SelectionBackColor = Color.FromArgb(0x80, 0xff, 0x80);
                    Cell.Style.SelectionForeColor = Color.Black;
                }
                else
                {
                    Cell.ReadOnly = true;
                    // A disabled cell uses dark gray (64, 64, 64) for both background and text, so
                    // its text is invisible though still stored. It is also read-only.
                    Cell.Style.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
                    Cell.Style.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
                    Cell.Style.SelectionBackColor = Color.FromArgb(0x40, 0x40, 0x40);
                    Cell.Style.SelectionForeColor = Color.FromArgb(0x40, 0x40, 0x40);
                }
                // Text is written in both states. A disabled cell still holds its value for code
                // to read.
                Cell.Value = Text;
            }
        }
    }
}
