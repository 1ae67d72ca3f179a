/*
 * Holds what one client processing cycle produced, plus the small records it carries: log lines
 * with a time stamp flag, raw data rows with a direction flag, parsed frames with type, bytes,
 * validity and checksum, and the state of one command being sent. Client_Process_Details builds
 * its lists only in Clear, so the constructor and each later cycle go through the same reset.
 * Send_Commands_Manager_Object keeps one command together with its Send_Command_State_Enum state,
 * send time and retry count, and Reset puts it back to idle with no command.
 */
using System;
using System.Collections.Generic;

namespace BLE_Server
{
    /// <summary>
    /// What one Client_Object.Process cycle produced, handed to Client_Service after the cycle.
    /// </summary>
    public class Client_Process_Details
    {
        public List<Log_File_Message_Details> Messages_To_Write_In_Log;
        public List<Server_Row_Data_Object> Server_Row_Data_List;
        public List<object> Messages_To_Show_In_GUI;
        /// <summary>
        /// Outlives Clear: commands go out 300 ms after the handshake reply, in a later cycle.
        /// </summary>
        public bool Is_Prefrom_Handshake_With_Device;
        public int Client_Socket_Handler_ID;
        public int Total_Ack_Messages_Sent_Counter;
        public int Total_Bytes_Recieved_Cnt;
        public int Total_Communication_Errors_Cnt;
        public int Total_Regular_Messages_Recieved_Counter;
        public string ClientIP;

        public Client_Process_Details()
        {
            // Clear creates the lists, so a new object is ready to fill. The ID, IP and handshake
            // flag keep their defaults here: 0, null and false.
            Clear();
        }

        /// <summary>
        /// Empties the lists and counters of the last cycle; the client's ID, IP and handshake flag
        /// stay.
        /// </summary>
        public void Clear()
        {
            // New lists are assigned instead of calling Clear on the old ones. A caller that still
            // holds last cycle's lists therefore keeps their contents.
            Messages_To_Write_In_Log = new List<Log_File_Message_Details>();
            Server_Row_Data_List = new List<Server_Row_Data_Object>();
            Messages_To_Show_In_GUI = new List<object>();
            Total_Ack_Messages_Sent_Counter = 0;
            Total_Bytes_Recieved_Cnt = 0;
            Total_Communication_Errors_Cnt = 0;
            Total_Regular_Messages_Recieved_Counter = 0;
        }
    }

    public class Log_File_Message_Details
    {
        public bool Add_Time_Stamp;
        public string Message_Data;

        public Log_File_Message_Details(string Message_Data, bool Add_Time_Stamp)
        {
            this.Message_Data = Message_Data;
            this.Add_Time_Stamp = Add_Time_Stamp;
        }
    }

    public class Server_Row_Data_Object
    {
        public bool Is_Data_Recieved;
        public string Message_Data;

        public Server_Row_Data_Object(string Message_Data, bool Is_Data_Recieved)
        {
            this.Message_Data = Message_Data;
            this.Is_Data_Recieved = Is_Data_Recieved;
        }
    }

    public class Fix_Message_Data
    {
        public Fix_Messages_Types Message_Type;
        public List<byte> Message_Data;
        public bool Message_Is_Valid;
        public byte Message_Checksum;

        public Fix_Message_Data()
        {
            // A frame with no marker stays Unknown_Type, so it never enters the checksum path.
            Message_Type = Fix_Messages_Types.Unknown_Type;
            Message_Data = new List<byte>();
        }
    }

    public enum Fix_Messages_Types
    {
        Unknown_Type = 0,
        Keep_Alive_Message,
        Regular_Text_Message,
        Regular_Binary_Message,
        Compressed_Message,
        Google_Protocol_Message,
        Special_Proxy_Message,
    }

    public enum Send_Command_State_Enum
    {
        Not_Sending_Command = 0,
        Send_Command_To_Client,
        Waiting_For_Command_ACK,
    }

    public class Send_Commands_Manager_Object
    {
        public Command_To_Send_To_Device_Object Command_To_Send;
        public Send_Command_State_Enum Send_Command_State;
        /// <summary>
        /// Reset leaves this field as it is, so it keeps the time of the last send. It only has a
        /// meaning while a command is in flight.
        /// </summary>
        public System.DateTime Command_Sent_TimeStamp;
        public int Total_Retries_To_Send_Command;

        public Send_Commands_Manager_Object()
        {
            Reset();
        }

        public void Reset()
        {
            // Reset also runs from the constructor, so a new manager starts idle with no command
            // and zero retries.
            Send_Command_State = Send_Command_State_Enum.Not_Sending_Command;
            Command_To_Send = null;
            Total_Retries_To_Send_Command = 0;
        }
    }
}
