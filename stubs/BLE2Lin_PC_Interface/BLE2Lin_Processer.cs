using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE2Lin_PC_Interface
{
    public static class BLE2Lin_Processer
    {
        public delegate void Adaptor_Messages_Event_Handler(object Sender);
        public static int Led_RX;
        public static int Led_TX;
        public static bool Start(string p0) { return default(bool); }
        public static uint Get_BLE_Device_UniqeID_From_MAC(byte[] p0) { return default(uint); }
        public static void Connect_To_Device(byte[] p0) {}
        public static void Init() {}
        public static void Send_Message_To_Connected_Device(byte[] p0, List<byte> p1) {}
        public static void Stop() {}
        public static event BLE2Lin_Processer.Adaptor_Messages_Event_Handler On_Adaptor_New_Message;
    }

    public class BLE_Device_Details
    {
        public byte[] MAC_Address;
        public string MAC_Address_Str;
        public uint Uniqe_Device_ID;
    }

    public class Advertising_Data_Message
    {
        public BLE_Device_Details BLE_Device;
        public List<byte> Advertising_Data;
        public byte Advertising_Type_Bitmask;
        public int Rssi;
    }
}
