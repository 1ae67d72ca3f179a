using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public enum DFU_Packet_Type_Enum
    {
        BIN_DATA_PACKET_TYPE,
        DAT_DATA_PACKET_TYPE,
        HARDWARE_VALIDATION_PACKET_TYPE,
        IMAGE_DETAILS_PACKET_TYPE,
        START_DFU_PROCESS_PACKET_TYPE,
    }

    public class DFU_Packet_Object
    {
        public DFU_Packet_Type_Enum Packet_Type;
        public List<byte> Packet_Data_List;
        public uint Packet_Address;
        public ushort Packet_CRC;
        public DFU_Packet_Object() { }
        public DFU_Packet_Object(DFU_Packet_Type_Enum p0, ushort p1, uint p2, List<byte> p3) { }
        public byte[] Get_Firmware_Packet_Array() { return default(byte[]); }
    }

    public class DFU_Manager_Object
    {
        public List<DFU_Packet_Object> Commands_List;
        public bool Have_Valid_Data;
        public DFU_Manager_Object() { }
        public void Reset() {}
    }

    public enum Save_DFU_Packet_Result_Enum
    {
        DFU_ERROR_INVALID_PACKET_ADDRESS,
        DFU_ERROR_INVALID_PACKET_CRC,
        DFU_ERROR_INVALID_PACKET_LENGTH,
        DFU_ERROR_INVALID_PACKET_TYPE,
        DFU_ERROR_MESSAGE_LENGTH_TO_SHORT,
        DFU_ERROR_ON_IMAGE_VALIDATION,
        DFU_ERROR_ON_WRITING_PACKET_TO_EXTERNAL_MEMORY,
        DFU_ERROR_UNKNOWN_PACKET_TYPE,
        DFU_ERROR_UNMATCH_HARDWARE_TYPE,
        New_Packet_Recieved,
        SUCCSESS_SAVE_PACKET,
    }
}
