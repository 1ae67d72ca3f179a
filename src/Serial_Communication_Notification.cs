using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public enum DLE_Codes_Enum
    {
        DLE,
        ETX,
        ETX_PADDED,
        STX,
        STX_PADDED,
    }

    public enum Version_Requested_Enum
    {
        Do_Not_Need_Ack,
    }

    public enum DnD_Protocol_Type_Enum
    {
        Send_Command_Modem_Mode,
        Send_Command_Zaltazo_Mode,
    }

    public enum Version_Protocol_Enum
    {
        Ver_2_Leech_Message,
        Ver_2_Other_Message,
        Ver_3_Leech_Message,
        Ver_3_Other_Message,
    }

    public enum Serial_Communication_Status
    {
        Communication_Active,
        Communication_Not_Active,
    }

    public class Serial_Communication_Notification
    {
        public bool Is_Error_Notification;
        public bool Is_Need_To_Prefrom_Disconnection;
        public string Message;
        public Serial_Communication_Notification(bool p0, bool p1, string p2) { }
    }
}
