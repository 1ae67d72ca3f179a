using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public enum DFU_Packet_Type_Enum
    {
        // Values chosen, in the order the parser makes the packets.
        HARDWARE_VALIDATION_PACKET_TYPE = 1,
        DAT_DATA_PACKET_TYPE            = 2,
        BIN_DATA_PACKET_TYPE            = 3,
        IMAGE_DETAILS_PACKET_TYPE       = 4,
        START_DFU_PROCESS_PACKET_TYPE   = 5,
    }

    /// <summary>
    /// One packet of a firmware update: its type, flash address, CRC of its data, and the data.
    /// </summary>
    public class DFU_Packet_Object
    {
        public DFU_Packet_Type_Enum Packet_Type;
        public List<byte> Packet_Data_List;
        public uint Packet_Address;
        public ushort Packet_CRC;

        public DFU_Packet_Object()
        {
            Packet_Data_List = new List<byte>();
        }

        /// <summary>
        /// The data list is copied, because the parser clears and reuses the list it passes.
        /// </summary>
        public DFU_Packet_Object(DFU_Packet_Type_Enum Packet_Type, ushort Packet_CRC, uint Packet_Address, List<byte> Packet_Data_List)
        {
            this.Packet_Type = Packet_Type;
            this.Packet_CRC = Packet_CRC;
            this.Packet_Address = Packet_Address;
            this.Packet_Data_List = new List<byte>(Packet_Data_List);
        }

        /// <summary>
        /// The payload of a FIRMWARE_PACKET_MESSAGE: type, address (4 bytes), CRC (2 bytes), then
        /// the data, most significant byte first as in the image details packet.
        /// </summary>
        public byte[] Get_Firmware_Packet_Array()
        {
            List<byte> Packet_Array = new List<byte>();

            Packet_Array.Add((byte)Packet_Type);
            Packet_Array.Add((byte)((Packet_Address >> 24) & 0xFF));
            Packet_Array.Add((byte)((Packet_Address >> 16) & 0xFF));
            Packet_Array.Add((byte)((Packet_Address >> 8) & 0xFF));
            Packet_Array.Add((byte)((Packet_Address >> 0) & 0xFF));
            Packet_Array.Add((byte)((Packet_CRC >> 8) & 0xFF));
            Packet_Array.Add((byte)((Packet_CRC >> 0) & 0xFF));
            Packet_Array.AddRange(Packet_Data_List);

            return Packet_Array.ToArray();
        }
    }

    /// <summary>
    /// The packets of one firmware ZIP, in sending order. Have_Valid_Data is set once the whole
    /// file has been parsed.
    /// </summary>
    public class DFU_Manager_Object
    {
        public List<DFU_Packet_Object> Commands_List;
        public bool Have_Valid_Data;

        public DFU_Manager_Object()
        {
            Commands_List = new List<DFU_Packet_Object>();
            Reset();
        }

        public void Reset()
        {
            Commands_List.Clear();
            Have_Valid_Data = false;
        }
    }

    /// <summary>
    /// The device's result for one firmware packet (ACK_Result). Values chosen; a saved packet is
    /// the only result that lets the update go on, so New_Packet_Recieved and SUCCSESS_SAVE_PACKET
    /// are one value.
    /// </summary>
    public enum Save_DFU_Packet_Result_Enum
    {
        SUCCSESS_SAVE_PACKET                           = 0,
        New_Packet_Recieved                            = SUCCSESS_SAVE_PACKET,
        DFU_ERROR_MESSAGE_LENGTH_TO_SHORT              = 1,
        DFU_ERROR_UNKNOWN_PACKET_TYPE                  = 2,
        DFU_ERROR_INVALID_PACKET_TYPE                  = 3,
        DFU_ERROR_INVALID_PACKET_ADDRESS               = 4,
        DFU_ERROR_INVALID_PACKET_LENGTH                = 5,
        DFU_ERROR_INVALID_PACKET_CRC                   = 6,
        DFU_ERROR_ON_WRITING_PACKET_TO_EXTERNAL_MEMORY = 7,
        DFU_ERROR_ON_IMAGE_VALIDATION                  = 8,
        DFU_ERROR_UNMATCH_HARDWARE_TYPE                = 9,
    }
}
