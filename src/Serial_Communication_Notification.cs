using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    /// <summary>
    /// Framing codes of the Enet3 link. The values are chosen: STX, ETX and DLE as usual, and the
    /// codes sent after DLE for an escaped STX or ETX differ from STX, ETX and DLE, so an escaped
    /// byte can never start, end or escape a frame.
    /// </summary>
    public enum DLE_Codes_Enum
    {
        STX        = 0x02,
        ETX        = 0x03,
        DLE        = 0x10,
        STX_PADDED = 0x22,
        ETX_PADDED = 0x23,
    }

    public enum Version_Requested_Enum
    {
        // 0xFF: the flag Enet3_Manager writes first and leaves out of the checksum; the receiver skips it too.
        Do_Not_Need_Ack = 0xFF,
    }

    public enum DnD_Protocol_Type_Enum
    {
        // Values chosen.
        Send_Command_Modem_Mode   = 0x01,
        Send_Command_Zaltazo_Mode = 0x02,
    }

    public enum Version_Protocol_Enum
    {
        // Values chosen.
        Ver_2_Other_Message = 0x20,
        Ver_2_Leech_Message = 0x21,
        Ver_3_Other_Message = 0x30,
        Ver_3_Leech_Message = 0x31,
    }

    public enum Serial_Communication_Status
    {
        Communication_Not_Active,
        Communication_Active,
    }

    /// <summary>
    /// One notice of the serial link to the window: an error or a plain message, and whether the
    /// link has been disconnected because of it.
    /// </summary>
    public class Serial_Communication_Notification
    {
        public readonly bool Is_Error_Notification;
        public readonly bool Is_Need_To_Prefrom_Disconnection;
        public readonly string Message;

        public Serial_Communication_Notification(bool Is_Error_Notification, bool Is_Need_To_Prefrom_Disconnection, string Message)
        {
            this.Is_Error_Notification = Is_Error_Notification;
            this.Is_Need_To_Prefrom_Disconnection = Is_Need_To_Prefrom_Disconnection;
            this.Message = Message;
        }
    }
}
