/*
 * Holds one command queued for a device: its type, its text or binary payload, the parameter it
 * targets, how long to wait for a reply, and its send and response state. The status enum lists
 * the stages a command can reach, and the response enum names the device's reply codes. A new
 * command always starts waiting to be sent, with no send or response time.
 */
namespace BLE_Server
{
    /// <summary>
    /// Waiting_For_Send is fixed at 0, so a default-initialised status reads as waiting; the later
    /// members follow as 1, 2 and 3.
    /// </summary>
    public enum Command_To_Send_Status_Enum
    {
        Waiting_For_Send = 0,
        Command_Sent_Wait_For_Response,
        Finish_To_Send_And_Get_ACK,
        Finish_To_Send_And_Get_NCK,
    }

    /// <summary>
    /// No explicit values: members number from 0 in listed order, so inserting one shifts every
    /// later value.
    /// </summary>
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

        public Command_To_Send_To_Device_Object(string Device_IMEI, uint Command_Reference_Number, string String_Command_Data, byte[] Binary_Command_Data, Commands_Types_Enum Command_Type, ushort Command_Parameter_ID, int Maximal_Time_To_Wait_For_Command_Response, bool Is_Need_To_Wait_For_Command_Response)
        {
            // Device_IMEI is not kept: the command sits in that device's Device_Commands_List.
            this.Command_Reference_Number = Command_Reference_Number;
            this.String_Command_Data = String_Command_Data;
            this.Binary_Command_Data = Binary_Command_Data;
            this.Command_Type = Command_Type;
            this.Command_Parameter_ID = Command_Parameter_ID;
            this.Maximal_Time_To_Wait_For_Command_Response = Maximal_Time_To_Wait_For_Command_Response;
            this.Is_Need_To_Wait_For_Command_Response = Is_Need_To_Wait_For_Command_Response;

            // A new command waits to be sent; null times mean "never".
            Command_Status = Command_To_Send_Status_Enum.Waiting_For_Send;
            Sending_Time = null;
            Response_Time = null;
            Response_Data = "";
        }
    }

    /// <summary>
    /// Only three codes are named; any other value cast to this enum still holds but matches no
    /// member.
    /// </summary>
    public enum Response_Command_Status
    {
        // The device's response codes, as Global_Functions.Get_Response_Command_Status_Description describes them.
        Command_OK = 1,
        Save_Command_ACK = 13,
        Save_Command_NCK = 14,
    }
}
