using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public enum Command_To_Send_Status_Enum
    {
        Command_Sent_Wait_For_Response,
        Finish_To_Send_And_Get_ACK,
        Finish_To_Send_And_Get_NCK,
        Waiting_For_Send,
    }

    public enum Commands_Types_Enum
    {
        Activate_Moving_Stop_Mode_Command,
        Activate_Tracking_Mode_Command,
        Delete_Parking_DB_Command,
        Leech_operations_Command,
        Read_Device_Version_Command,
        Read_Parmeter_Value_Command,
        Request_Location_Command,
        Reset_Command,
        Send_Firmware_Packet_Command,
        Set_Parmeter_Value_Command,
        Start_Fota_Command,
        Turn_Off_Device_Command,
    }

    public class Command_To_Send_To_Device_Object
    {
        public Command_To_Send_Status_Enum Command_Status;
        public Commands_Types_Enum Command_Type;
        public bool Is_Need_To_Wait_For_Command_Response;
        public byte[] Binary_Command_Data;
        public int Maximal_Time_To_Wait_For_Command_Response;
        public object Response_Time;
        public object Sending_Time;
        public string Response_Data;
        public string String_Command_Data;
        public uint Command_Reference_Number;
        public ushort Command_Parameter_ID;
        public Command_To_Send_To_Device_Object(string p0, uint p1, string p2, byte[] p3, Commands_Types_Enum p4, ushort p5, int p6, bool p7) { }
    }

    public enum Response_Command_Status
    {
        Command_OK,
        Save_Command_ACK,
        Save_Command_NCK,
    }
}
