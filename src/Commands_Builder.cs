using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BLE_Server
{
    /// <summary>
    /// Builds framed text commands for tracking devices. Every public builder returns either a
    /// complete frame "$" + escaped data + "*" + two hex checksum digits + "\r\n", or "" when
    /// building fails, so callers must treat "" as "nothing to send".
    /// </summary>
    public static class Commands_Builder
    {
        //*******************************************************************
        public static string Get_Save_Parameter_In_Device_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt16 Parameter_ID, object Parameter_Value)
        {
            // Any exception while building is swallowed and turns into an empty result instead of
            // reaching the caller.
            try
            {
                // Unknown parameter IDs and values that fail conversion both come back as "", so
                // both end up rejected by the check below.
                string Parameter_Value_As_String = Get_Parameter_Real_Value_As_String(Parameter_ID, Parameter_Value);

                // A save command is only built when the value converted to text; otherwise the
                // method falls through and returns "".
                if (Parameter_Value_As_String != null && Parameter_Value_As_String != "")
                {
                    string Command_Data;

                    // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                    Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.SAVE_PARAMETER_MESSAGE, true);

                    // Append Command Other Data
                    // Parameter ID
                    Command_Data += Parameter_ID.ToString("0000") + ",";

                    // Parameter Value
                    Command_Data += Parameter_Value_As_String;

                    // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                    return Get_Result_Command(Command_Data);
                }
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //***************************************************
        public static string Get_Read_Parameter_From_Device_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt16 Parameter_ID)
        {
            // Message type 3 with data: the header ends in "," and the four-digit parameter ID
            // follows, e.g. ID 50 becomes "0050".
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE, true);

                // Append Command Other Data
                // Parameter ID
                Command_Data += Parameter_ID.ToString("0000");

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //*******************************************************
        public static string Get_Activate_Tracking_Mode_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt32 Total_Time_Tracking_Mode_Active, UInt32 Time_Interval_To_Send_Location_Report, bool Send_Event_When_Module_Start, bool Send_Event_When_Module_Stop)
        {
            // Message type 102. The fields are total time, report interval, start flag and stop
            // flag, comma separated, with no comma after the last one.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.ACTIVATE_TRACKING_MODE_MESSAGE, true);

                // Append Command Other Data

                // Total tracking operation time.
                Command_Data += Total_Time_Tracking_Mode_Active.ToString(CultureInfo.InvariantCulture) + ",";

                // Time interval to send location report.
                Command_Data += Time_Interval_To_Send_Location_Report.ToString(CultureInfo.InvariantCulture) + ",";

                // Determines if to send event to server when module start.
                if (Send_Event_When_Module_Start == true)
                    Command_Data += "1,";
                else
                    Command_Data += "0,";

                // Determines if to send event to server when module stop.
                if (Send_Event_When_Module_Stop == true)
                    Command_Data += "1";
                else
                    Command_Data += "0";

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //***************************************************************
        public static string Get_Activate_Moving_Stop_Mode_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt32 Total_Time_Mode_Active, bool Send_Events_Imediatally, bool Send_Event_When_Module_Start, bool Send_Event_When_Module_Stop)
        {
            // Message type 111. The fields are total time, the immediate-events flag, start flag
            // and stop flag; each flag is sent as "1" or "0".
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.ACTIVATE_MOVING_STOP_MODE_MESSAGE, true);

                // Append Command Other Data

                // Total tracking operation time.
                Command_Data += Total_Time_Mode_Active.ToString(CultureInfo.InvariantCulture) + ",";

                // Determines if to send events messages imediatally or using closing events.
                if (Send_Events_Imediatally == true)
                    Command_Data += "1,";
                else
                    Command_Data += "0,";

                // Determines if to send event to server when module start.
                if (Send_Event_When_Module_Start == true)
                    Command_Data += "1,";
                else
                    Command_Data += "0,";

                // Determines if to send event to server when module stop.
                if (Send_Event_When_Module_Stop == true)
                    Command_Data += "1";
                else
                    Command_Data += "0";

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //*******************************************************
        public static string Get_Turn_Off_Device_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 112 carries no data, so the header is built without a trailing comma
            // and ends right after the reference number.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.TURN_OFF_DEVICE_MESSAGE, false);

                // There are no Other Data For This Command.

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //******************************************************
        public static string Get_Leech_Operations_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 117. Its only field is the bitmask from Leech_Settings, written in
            // decimal.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.LEECH_OPERATIONS_MESSAGE, true);

                // Append Command Other Data
                // There is One Param - value of Leech Byte
                Command_Data += Leech_Settings.Get_Leech_Settings_Bitmask().ToString();

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //******************************************************
        public static string Get_Delete_Parking_DB_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 103, no data, so there is no trailing comma.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.DELETE_PARKING_DB_MESSAGE, false);

                // Append Command Other Data
                // There are no Other Data For This Command

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //******************************************************
        public static string Get_Read_Version_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 1 has no data; Get_Command_Header pads it to "01".
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.DEVICE_VERSION_MESSAGE, false);

                // Append Command Other Data
                // There are no Other Data For This Command

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //******************************************************
        public static string Get_Prefrom_Reset_To_Device_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 99, no data.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.DO_RESET_TO_DEVICE_MESSAGE, false);

                // Append Command Other Data
                // There are no Other Data For This Command

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //******************************************************
        public static string Get_Request_Device_Location_Command(string Device_IMEI, UInt32 Command_Reference_Number)
        {
            // Message type 5, no data.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.REQUEST_DEVICE_LOCATION_MESSAGE, false);

                // Append Command Other Data
                // There are no Other Data For This Command

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //**************************************************
        public static string Get_Start_Fota_Command(string Device_IMEI, UInt32 Command_Reference_Number, string File_Name)
        {
            // Message type 108. The file name is appended exactly as given; any reserved
            // characters in it are escaped later by Get_Result_Command.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.MODEM_FOTA_MESSAGE, true);

                // Append Command Other Data
                Command_Data += File_Name;

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //*************************************************************
        public static string Get_Send_Firmware_Packet_Command(string Device_IMEI, UInt32 Command_Reference_Number, Byte[] Data)
        {
            // Null or empty firmware data yields "" without building a header, so an empty packet
            // is never sent.
            try
            {
                // Each byte becomes the char with the same code (0-255). This lets the checksum
                // and escaping stages turn it back into exactly that byte.
                string Command_Data = "";

                // Check if There Are Data To Send and Convert To String Object
                if (Data != null && Data.Length > 0)
                {
                    // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                    Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE, true);

                    // Convert and Append Command Data
                    for (int i = 0; i < Data.Length; i++)
                        Command_Data += Convert.ToChar(Data[i]);

                    // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                    return Get_Result_Command(Command_Data);
                }
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //***********************************************************************************
        public static string Get_ACK_NCK_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt32 Original_Message_Reference_Number, bool Is_ACK)
        {
            // Message type 2. The data is the reference number being answered followed by "1" for
            // ACK or "0" for NCK, e.g. "57,1".
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.ACK_MESSAGE, true);

                // Append Command Other Data
                Command_Data += Original_Message_Reference_Number.ToString() + ",";
                // The flag is always the last field, so it has no trailing comma.
                if (Is_ACK == true)
                    Command_Data += "1";
                else
                    Command_Data += "0";

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //***********************************************************************
        public static string Get_Handshake_Command(string Device_IMEI, UInt32 Command_Reference_Number, UInt32 Original_Message_Reference_Number)
        {
            // Message type 101. It answers the given reference number and tells the device how
            // many messages are still queued for it.
            string Command_Data = "";

            try
            {
                // Build Command Header (Device IMEI + Command ID (Message Type) + Reference Number)
                Command_Data = Get_Command_Header(Device_IMEI, Command_Reference_Number, (byte)Messages_Types_Enum.HANDSHAKE_MESSAGE, true);

                // Append Command Other Data
                Command_Data += Original_Message_Reference_Number.ToString() + ",";
                // This count is taken at the moment the command is built, so it can change before
                // the frame is actually sent.
                Command_Data += Commands_Manager.Get_Total_Waiting_Messages_To_Send_To_Client(Device_IMEI).ToString();

                // Return Build Result Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                return Get_Result_Command(Command_Data);
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //***************************************************************************************
        private static string Get_Parameter_Real_Value_As_String(UInt16 Parameter_ID, object Parameter_Value)
        {
            // Maps each known parameter ID to its value format. An ID that is not listed returns
            // "", which makes the save command builder refuse it.
            switch (Parameter_ID)
            {
                // IDs 49, 51, 97, 1017 and 1020 are sent as text; the other listed IDs are sent as
                // unsigned integers.
                case 49:
                    {
                        return Get_STRING_Value_As_String(Parameter_Value);
                    }
                case 50:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                case 51:
                    {
                        return Get_STRING_Value_As_String(Parameter_Value);
                    }
                case 52:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                case 97:
                    {
                        return Get_STRING_Value_As_String(Parameter_Value);
                    }
                //-----------------------------
                case 1000:
                case 1001:
                case 1002:
                case 1003:
                case 1004:
                case 1005:
                case 1006:
                case 1007:
                case 1008:
                case 1009:
                case 1010:
                case 1011:
                case 1012:
                case 1013:
                case 1014:
                case 1015:
                case 1016:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                case 1017:
                    {
                        return Get_STRING_Value_As_String(Parameter_Value);
                    }
                case 1018:
                case 1019:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                case 1020:
                    {
                        return Get_STRING_Value_As_String(Parameter_Value);
                    }
                case 1021:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                //-------------------------------------
                case 1200:
                case 1201:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
                //-------------------------------------
                case 2000:
                case 2001:
                case 2002:
                case 2003:
                case 2004:
                case 2005:
                    {
                        return Get_UINT_Value_As_String(Parameter_Value);
                    }
            }

            // No Matching Parameter ID is Exist - Return Empty String To Indicate That
            return "";
        }

        //*********************************************************
        private static string Get_UINT_Value_As_String(object Parameter_Value)
        {
            try
            {
                // Check if There Is Value To Convert to UINT - If Yes Convert
                if (Parameter_Value != null)
                {
                    // The literal string "NULL" is passed through unchanged rather than converted
                    // to a number.
                    if ((Parameter_Value as string) == "NULL")
                        return "NULL";

                    // Negative values, values above UInt32.MaxValue and non-numeric strings throw
                    // here, so they produce "".
                    return Convert.ToUInt32(Parameter_Value).ToString(CultureInfo.InvariantCulture);
                }
            }
            catch
            { }

            // Return Default Null Value
            return "";
        }

        //*********************************************************
        private static string Get_SINT_Value_As_String(object Parameter_Value)
        {
            try
            {
                // Check if There Is Value To Convert to SINT - If Yes Convert
                if (Parameter_Value != null)
                {
                    // This method is not used by the parameter map above.
                    return Convert.ToInt32(Parameter_Value).ToString();
                }
            }
            catch
            { }

            // Return Default Null Value
            return "";
        }

        //**********************************************************
        private static string Get_STRING_Value_As_String(object Parameter_Value)
        {
            try
            {
                // Check if There Is Value To Convert to STRING - If Yes Convert
                if (Parameter_Value != null)
                    return Convert.ToString(Parameter_Value);
            }
            catch
            { }

            // Return Default Null Value
            return "";
        }

        //*******************************************************************************************
        private static string Get_Command_Header(string Device_IMEI, UInt32 Command_Reference_Number, Byte Messsage_Type, bool Command_Have_Data)
        {
            // The header is "SRV" + IMEI + "," + message type (at least two digits) + "," +
            // reference number, with an optional trailing ",". For example, IMEI "123", type 4 and
            // reference 7 with data give "SRV123,04,7,".
            string Command_Header = "";

            // The Command First 3 Chars Identify The Protocol Name / Server Name - "SRV"
            Command_Header += "SRV";

            // The Device IMEI
            Command_Header += Get_Fixed_Device_IMEI_For_Command(Device_IMEI);

            // The Message Type Value (As String)
            Command_Header += Messsage_Type.ToString("00") + ",";

            // The Command Reference Number Value (As String)
            Command_Header += Command_Reference_Number.ToString();

            // If Command Have Data - Add "," At The End Of Header
            if (Command_Have_Data == true)
                Command_Header += ",";

            // Return Result Command Header
            return Command_Header;
        }

        //***********************************************************
        private static string Get_Result_Command(string Command_Data)
        {
            // The checksum is computed over the data before escaping, so the receiver has to
            // unescape the data before checking it.
            try
            {
                // Check that we have valid Data to return, if not Return Empty String
                if (Command_Data != null && Command_Data != "")
                {
                    // The Message CheckSum
                    Byte Message_CheckSum = Get_Message_CheckSum(Command_Data);

                    // Fix Message Before Send - Fix Any '$' And Any Byte That Equal To Asic '13&10'
                    string Fixed_Command_Data = Get_Fixed_Message_After_Byte_Replace(Command_Data);
                    // Data that cannot be escaped (a character above 255) gives no frame at all.
                    if (Fixed_Command_Data == "")
                        return "";

                    // Return Result String Command (Start Byte + Command Data + CheckSum + "<CR><LF>")
                    string Result_Command;
                    // The start byte and the checksum separator are added after escaping. That
                    // keeps them as the only unescaped "$" and "*" in the frame.
                    Result_Command = "$";
                    Result_Command += Fixed_Command_Data;
                    Result_Command += "*";
                    // The checksum is written as two uppercase hex digits, e.g. 0x0A becomes "0A".
                    Result_Command += Message_CheckSum.ToString("X2");
                    Result_Command += "\r\n";

                    return Result_Command;
                }
            }
            catch
            { }

            // Return Empty String
            return "";
        }

        //*********************************************************
        private static Byte Get_Message_CheckSum(string Original_Message)
        {
            // The checksum is the 8-bit sum of the character codes, wrapping around modulo 256.
            // For example, "AB" gives 65 + 66 = 131 = 0x83.
            Byte Output_CheckSum = 0;

            try
            {
                // A character above 255 makes Convert.ToByte throw. The exception stops the loop
                // and the partial sum is returned.
                for (int i = 0; i < Original_Message.Length; i++)
                    Output_CheckSum += Convert.ToByte(Original_Message[i]);
            }
            catch
            { }

            // Return The CheckSum
            return Output_CheckSum;
        }

        //*********************************************
        private static string Get_Fixed_Device_IMEI_For_Command(string Device_IMEI)
        {
            // Check if We Have Valid Digit In IMEI Or Not:
            if (Is_IMEI_Contains_Valid_Digits(Device_IMEI) == true)
                return Device_IMEI + ",";

            // Invalid IMEI - Return ONLY "FFFFFF" + ","
            return "FFFFFF" + ",";
        }

        //*************************************************
        private static bool Is_IMEI_Contains_Valid_Digits(string Device_IMEI)
        {
            // The IMEI is accepted if at least one character is an ASCII letter or digit. Any
            // other characters in it are kept unchanged.
            if (Device_IMEI != null && Device_IMEI != "")
            {
                // Check All The IMEI Digits
                for (int i = 0; i < Device_IMEI.Length; i++)
                {
                    try
                    {
                        if ((Device_IMEI[i] >= '0' && Device_IMEI[i] <= '9') || (Device_IMEI[i] >= 'a' && Device_IMEI[i] <= 'z') || (Device_IMEI[i] >= 'A' && Device_IMEI[i] <= 'Z'))
                            return true;
                    }
                    catch
                    { }
                }
            }

            // No Valid Digits Where Found In The IMEI
            return false;
        }

        //***************************************************************************
        private static string Get_Fixed_Message_After_Byte_Replace(string Original_Message)
        {
            // Escaping rule: 13, 10, 0, 17 and 19 become 16 followed by 1 through 5. The byte 16
            // itself becomes 16,16, and "$" and "*" are doubled. For example, "a$b" becomes
            // "a$$b".
            if (Original_Message != null && Original_Message != "")
            {
                try
                {
                    List<byte> Fixed_Bytes = new List<byte>();

                    for (int i = 0; i < Original_Message.Length; i++)
                    {
                        // A character above 255 throws here, and the method then returns "".
                        byte Message_Byte = Convert.ToByte(Original_Message[i]);
                        if (Message_Byte == 13)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(1);
                        }
                        else if (Message_Byte == 10)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(2);
                        }
                        else if (Message_Byte == 0)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(3);
                        }
                        else if (Message_Byte == 17)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(4);
                        }
                        else if (Message_Byte == 19)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(5);
                        }
                        else if (Message_Byte == 16)
                        {
                            Fixed_Bytes.Add(16);
                            Fixed_Bytes.Add(16);
                        }
                        else if (Message_Byte == 36)
                        {
                            // '$' Is Doubled
                            Fixed_Bytes.Add(36);
                            Fixed_Bytes.Add(36);
                        }
                        else if (Message_Byte == 42)
                        {
                            // '*' Is Doubled
                            Fixed_Bytes.Add(42);
                            Fixed_Bytes.Add(42);
                        }
                        else
                        {
                            // Not a Problematic Byte - Add
                            Fixed_Bytes.Add(Message_Byte);
                        }
                    }

                    // ISO-8859-1 (code page 28591) turns each byte 0-255 into the character of the
                    // same value, so a byte above 127 comes back as itself.
                    if (Fixed_Bytes.Count > 0)
                        return Encoding.GetEncoding(28591).GetString(Fixed_Bytes.ToArray());
                }
                catch
                { }
            }

            // Failed Or No Entery - Return Empty String
            return "";
        }
    }
}
