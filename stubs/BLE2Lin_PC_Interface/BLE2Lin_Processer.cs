// Stand-in for the BLE2LIN adaptor's PC library. It opens the adaptor's COM port with SerialPort and
// speaks the adaptor's ASCII line protocol (lines end in \n, MACs are 12 hex digits, data is hex):
//   to the adaptor:   VERSION?, SCAN 1, SCAN 0, CONNECT <mac>, DISCONNECT <mac>, SEND <mac> <hex>
//   from the adaptor: VERSION <text>, ADV <mac> <rssi> <type-bitmask> <hex>, CONNECTED <mac>,
//                     DISCONNECTED <mac>, SENT <mac>, DATA <mac> <hex>, ERROR <text>
// Each line from the adaptor is raised through On_Adaptor_New_Message as one message object.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace BLE2Lin_PC_Interface
{
    /// <summary>
    /// Drives the adaptor on one reading thread. Every line the adaptor sends becomes one message
    /// object raised through On_Adaptor_New_Message on that thread; the send methods write their
    /// line on the caller's thread.
    /// </summary>
    public static class BLE2Lin_Processer
    {
        public delegate void Adaptor_Messages_Event_Handler(object Message);

        #region Consts

        /// <summary>
        /// Ticks of the GUI's LED timer a LED stays lit after traffic, as Enet3_Manager does.
        /// </summary>
        private const int LED_ON_TIMER = 5;
        private const int READ_TIMEOUT = 100;
        #endregion

        #region Fields

        public static event Adaptor_Messages_Event_Handler On_Adaptor_New_Message;

        /// <summary>
        /// Set above 0 on traffic; the GUI counts them down to 0.
        /// </summary>
        public static int Led_RX;
        public static int Led_TX;

        private static SerialPort Serial_Port;

        private static Thread Reading_Thread;

        private static volatile bool Is_Running;
        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before Start. It creates the port every other method uses.
        /// </summary>
        public static void Init()
        {
            Serial_Port = new SerialPort();
            Serial_Port.BaudRate = 115200;
            Serial_Port.Encoding = Encoding.ASCII;
            Serial_Port.ReadTimeout = READ_TIMEOUT;

            Reading_Thread = null;
            Is_Running = false;
            Led_RX = 0;
            Led_TX = 0;
        }

        /// <summary>
        /// Opens the port, starts the reading thread and asks the adaptor for its version, so the
        /// VERSION reply tells the GUI the adaptor is there. Returns false when the port cannot be
        /// opened.
        /// </summary>
        public static bool Start(string Port_Name)
        {
            try
            {
                Serial_Port.PortName = Port_Name;
                Serial_Port.Open();

                Is_Running = true;
                Reading_Thread = new Thread(Process_Reading);
                Reading_Thread.IsBackground = true;
                Reading_Thread.Start();

                Send_Line("VERSION?");
                return true;
            }
            catch
            {
                Stop();
            }
            return false;
        }

        /// <summary>
        /// Ends the reading thread and closes the port. It never throws, so the callers' GUI reset
        /// that follows it always runs.
        /// </summary>
        public static void Stop()
        {
            try
            {
                Is_Running = false;
                if (Reading_Thread != null && Reading_Thread != Thread.CurrentThread)
                {
                    Reading_Thread.Join();
                }
                Reading_Thread = null;

                if (Serial_Port.IsOpen)
                {
                    Serial_Port.Close();
                }
            }
            catch
            {
            }
        }

        public static void Start_Scan()
        {
            Send_Line("SCAN 1");
        }

        public static void Stop_Scan()
        {
            Send_Line("SCAN 0");
        }

        public static void Connect_To_Device(byte[] MAC_Address)
        {
            Send_Line("CONNECT " + Get_Bytes_As_Hex_String(MAC_Address));
        }

        public static void Disconnect_From_Device(byte[] MAC_Address)
        {
            Send_Line("DISCONNECT " + Get_Bytes_As_Hex_String(MAC_Address));
        }

        /// <summary>
        /// The adaptor answers SENT when the data went out; the device's reply comes back as DATA.
        /// </summary>
        public static void Send_Message_To_Connected_Device(byte[] MAC_Address, List<byte> Data)
        {
            Send_Line("SEND " + Get_Bytes_As_Hex_String(MAC_Address) + " " + Get_Bytes_As_Hex_String(Data));
        }

        /// <summary>
        /// The ID is the low 4 bytes of the MAC, most significant first, so the same MAC always
        /// gives the same ID. For example AA:BB:CC:DD:EE:FF gives 0xCCDDEEFF.
        /// </summary>
        public static UInt32 Get_BLE_Device_UniqeID_From_MAC(byte[] MAC_Address)
        {
            return ((UInt32)MAC_Address[2] << 24) | ((UInt32)MAC_Address[3] << 16) | ((UInt32)MAC_Address[4] << 8) | MAC_Address[5];
        }
        #endregion

        #region Private Methods

        private static void Send_Line(string Line)
        {
            Serial_Port.Write(Line + "\n");
            Led_TX = LED_ON_TIMER;
        }

        /// <summary>
        /// Collects bytes up to each \n and hands the line on. A read that fails other than by
        /// timeout, or reads nothing (Mono's answer once the far end has hung up), means the port
        /// is gone: the thread reports it and ends.
        /// </summary>
        private static void Process_Reading()
        {
            byte[] Buffer = new byte[256];
            StringBuilder Line = new StringBuilder();

            while (Is_Running)
            {
                int Total_Read = 0;
                string Error_Text = "Application Is Disconnected From BLE Adaptor";
                try
                {
                    Total_Read = Serial_Port.Read(Buffer, 0, Buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception exc)
                {
                    Error_Text = exc.Message;
                }

                if (Total_Read == 0)
                {
                    if (Is_Running)
                    {
                        Raise_New_Message(new Adaptor_Disconnected_Message { Error_Text = Error_Text });
                    }
                    break;
                }

                Led_RX = LED_ON_TIMER;
                for (int i = 0; i < Total_Read; i++)
                {
                    if (Buffer[i] == '\n')
                    {
                        Process_Line(Line.ToString().Trim());
                        Line.Clear();
                    }
                    else
                    {
                        Line.Append((char)Buffer[i]);
                    }
                }
            }
        }

        /// <summary>
        /// A line with an unknown word or fields that do not parse is dropped.
        /// </summary>
        private static void Process_Line(string Line)
        {
            try
            {
                string[] Fields = Line.Split(' ');
                string Rest_Of_Line = Line.Substring(Fields[0].Length).Trim();
                object Message = null;

                switch (Fields[0])
                {
                    case "VERSION":
                        Message = new Adaptor_Version_Message { Version = Rest_Of_Line };
                        break;
                    case "ADV":
                        Message = new Advertising_Data_Message
                        {
                            BLE_Device = Get_BLE_Device_Details(Fields[1]),
                            Rssi = int.Parse(Fields[2]),
                            Advertising_Type_Bitmask = byte.Parse(Fields[3]),
                            Advertising_Data = Get_Hex_String_As_Bytes(Fields.Length > 4 ? Fields[4] : "")
                        };
                        break;
                    case "CONNECTED":
                        Message = new Device_Connected_Message { BLE_Device = Get_BLE_Device_Details(Fields[1]) };
                        break;
                    case "DISCONNECTED":
                        Message = new Device_Disconnected_Message { BLE_Device = Get_BLE_Device_Details(Fields[1]) };
                        break;
                    case "SENT":
                        Message = new Data_Sent_Message { BLE_Device = Get_BLE_Device_Details(Fields[1]) };
                        break;
                    case "DATA":
                        Message = new Data_Recieved_Message
                        {
                            BLE_Device = Get_BLE_Device_Details(Fields[1]),
                            Data = Get_Hex_String_As_Bytes(Fields.Length > 2 ? Fields[2] : "")
                        };
                        break;
                    case "ERROR":
                        Message = new Adaptor_Error_Message { Error_Text = Rest_Of_Line };
                        break;
                }

                if (Message != null)
                {
                    Raise_New_Message(Message);
                }
            }
            catch
            {
            }
        }

        private static void Raise_New_Message(object Message)
        {
            Adaptor_Messages_Event_Handler Handler = On_Adaptor_New_Message;
            if (Handler != null)
            {
                Handler(Message);
            }
        }

        /// <summary>
        /// MAC_Address_Str is written as the GUI shows MACs elsewhere, e.g. "AA:BB:CC:DD:EE:FF".
        /// </summary>
        private static BLE_Device_Details Get_BLE_Device_Details(string MAC_Hex)
        {
            byte[] MAC_Address = Get_Hex_String_As_Bytes(MAC_Hex).ToArray();
            if (MAC_Address.Length != 6)
            {
                throw new FormatException("MAC must be 12 hex digits");
            }

            return new BLE_Device_Details
            {
                MAC_Address = MAC_Address,
                MAC_Address_Str = BitConverter.ToString(MAC_Address).Replace('-', ':'),
                Uniqe_Device_ID = Get_BLE_Device_UniqeID_From_MAC(MAC_Address)
            };
        }

        private static List<byte> Get_Hex_String_As_Bytes(string Hex)
        {
            List<byte> Data = new List<byte>();
            for (int i = 0; i + 1 < Hex.Length; i += 2)
            {
                Data.Add(Convert.ToByte(Hex.Substring(i, 2), 16));
            }
            return Data;
        }

        private static string Get_Bytes_As_Hex_String(IEnumerable<byte> Data)
        {
            StringBuilder Hex = new StringBuilder();
            foreach (byte Value in Data)
            {
                Hex.Append(Value.ToString("X2"));
            }
            return Hex.ToString();
        }
        #endregion
    }

    public class BLE_Device_Details
    {
        public byte[] MAC_Address;
        public string MAC_Address_Str;
        public UInt32 Uniqe_Device_ID;
    }

    /// <summary>
    /// ADV line: bit 0 of Advertising_Type_Bitmask marks a connectable device.
    /// </summary>
    public class Advertising_Data_Message
    {
        public BLE_Device_Details BLE_Device;
        public List<byte> Advertising_Data;
        public byte Advertising_Type_Bitmask;
        public int Rssi;
    }

    /// <summary>
    /// VERSION line: the adaptor answered VERSION?, so it is there.
    /// </summary>
    public class Adaptor_Version_Message
    {
        public string Version;
    }

    public class Device_Connected_Message
    {
        public BLE_Device_Details BLE_Device;
    }

    public class Device_Disconnected_Message
    {
        public BLE_Device_Details BLE_Device;
    }

    /// <summary>
    /// SENT line: the data of the last SEND to this device went out.
    /// </summary>
    public class Data_Sent_Message
    {
        public BLE_Device_Details BLE_Device;
    }

    /// <summary>
    /// DATA line: data the connected device sent.
    /// </summary>
    public class Data_Recieved_Message
    {
        public BLE_Device_Details BLE_Device;
        public List<byte> Data;
    }

    /// <summary>
    /// ERROR line: the adaptor refused or failed a request; the session goes on.
    /// </summary>
    public class Adaptor_Error_Message
    {
        public string Error_Text;
    }

    /// <summary>
    /// Not a line: the port failed while reading, so the reading has ended and the adaptor is lost.
    /// </summary>
    public class Adaptor_Disconnected_Message
    {
        public string Error_Text;
    }
}
