using System;

namespace BLE_Server
{
    /// <summary>
    /// Reads a $SLU text frame. After IMEI, type and reference number the frame holds the rest of a
    /// log line as LogFile_Utils writes it from field 5 on, so it is read by that same reader.
    /// </summary>
    public static class StarLink_Parser
    {
        /// <summary>
        /// Parameters is the frame split on ','; the caller has set IMEI, type and reference number
        /// from its first three fields. A device reply to a command hands back, through
        /// Recieved_Message_Reference_Number, the reference number Commands_Manager finished (0 for
        /// none).
        /// </summary>
        public static void Try_To_Parse_StarLink_Message_Recieved(string[] Parameters, ref Server_Message Message, ref UInt32 Recieved_Message_Reference_Number)
        {
            try
            {
                // The server's receive time is the message time stamp and field 0 of the log line.
                string Recieve_Time = Global_Functions.Get_Current_DateTime_As_String();
                Message.Message_TimeStamp = Global_Functions.Get_TimeStamp_Object_From_String(Recieve_Time);

                // Fields 0 to 4 (time, IMEI, reference, type and an empty raw row, which the caller
                // fills) go before the rest, which is joined back on the ',' it was split on. A
                // handshake has nothing after the reference number, so its line is too short to
                // read and the message keeps only the fields set so far.
                string Log_Line = Recieve_Time + "#" + Message.Device_IMEI + "#" + Message.Message_Reference_Number.ToString() + "#" + Message.Message_Type.ToString() + "##" + string.Join(",", Parameters, 3, Parameters.Length - 3);
                Server_Message Log_Message = LogFile_Utils.Get_Server_Message_From_Log_File(Log_Line);
                if (Log_Message != null)
                {
                    Message = Log_Message;
                    if (Message.Message_Details != null)
                    {
                        switch (((Message_Details_Base_Object)Message.Message_Details).Get_Message_Type())
                        {
                            case 1:    // Parameter Request Message
                                Recieved_Message_Reference_Number = Commands_Manager.Try_To_Update_Command_Status_When_Parameter_Request_Messsage_Recieved(Message.Device_IMEI, (Parameter_Request_Message)Message.Message_Details);
                                break;
                            case 7:    // Modem Version Message
                                Recieved_Message_Reference_Number = Commands_Manager.Try_To_Update_Command_Status_When_Version_Messsage_Recieved(Message.Device_IMEI, (Devie_Version_Message)Message.Message_Details);
                                break;
                            case 10:    // Device ACK
                                Recieved_Message_Reference_Number = Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(Message.Device_IMEI, (Device_ACK_Message)Message.Message_Details);
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
