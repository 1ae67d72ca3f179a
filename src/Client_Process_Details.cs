using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public class Client_Process_Details
    {
        public List<Log_File_Message_Details> Messages_To_Write_In_Log;
        public List<Server_Row_Data_Object> Server_Row_Data_List;
        public List<object> Messages_To_Show_In_GUI;
        public bool Is_Prefrom_Handshake_With_Device;
        public int Client_Socket_Handler_ID;
        public int Total_Ack_Messages_Sent_Counter;
        public int Total_Bytes_Recieved_Cnt;
        public int Total_Communication_Errors_Cnt;
        public int Total_Regular_Messages_Recieved_Counter;
        public string ClientIP;
        public Client_Process_Details() { }
        public void Clear() {}
    }

    public class Log_File_Message_Details
    {
        public bool Add_Time_Stamp;
        public string Message_Data;
        public Log_File_Message_Details(string p0, bool p1) { }
    }

    public class Server_Row_Data_Object
    {
        public bool Is_Data_Recieved;
        public string Message_Data;
        public Server_Row_Data_Object(string p0, bool p1) { }
    }

    public class Fix_Message_Data
    {
        public Fix_Messages_Types Message_Type;
        public List<byte> Message_Data;
        public bool Message_Is_Valid;
        public byte Message_Checksum;
        public Fix_Message_Data() { }
    }

    public enum Fix_Messages_Types
    {
        Compressed_Message,
        Google_Protocol_Message,
        Keep_Alive_Message,
        Regular_Binary_Message,
        Regular_Text_Message,
        Special_Proxy_Message,
        Unknown_Type,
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
        public System.DateTime Command_Sent_TimeStamp;
        public int Total_Retries_To_Send_Command;

        public Send_Commands_Manager_Object()
        {
            Reset();
        }

        public void Reset()
        {
            Send_Command_State = Send_Command_State_Enum.Not_Sending_Command;
            Command_To_Send = null;
            Total_Retries_To_Send_Command = 0;
        }
    }
}
