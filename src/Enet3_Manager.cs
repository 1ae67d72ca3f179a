/*
 * Frames, sends and parses byte-stuffed serial messages over a SerialPort, and drops copies of its
 * own sent frames that come back as echoes. On the sending side, each Send method builds a frame
 * through Insert_Byte_Into_Array, records a CRC and byte count of the exact bytes written, then
 * writes them. On the receiving side, Process_Enet_Manager pulls bytes one at a time, skips
 * expected echo bytes, feeds the rest into a running CRC and into Process_Communication_Data_Byte,
 * which unstuffs them into Incoming_Data_Buffer and checks the frame's checksum. A complete frame
 * whose CRC equals the last sent CRC is treated as an echo and discarded. All state is static and
 * shared, and Start_Enet3_Manager must run before any processing because the parser clears
 * Incoming_Data_Buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;

namespace BLE_Server
{
    class Enet3_Manager
    {
        #region Public Members
            /// <summary>
            /// Holds the unstuffed bytes of the frame being received, without STX and ETX; after a
            /// valid frame the checksum byte is removed, so the caller reads the message here until
            /// the next STX or Reset_Communication.
            /// </summary>
            public static List<byte> Incoming_Data_Buffer;
            /// <summary>
            /// True between an STX and the ETX that closes the frame; bytes arriving while false
            /// reset the parser.
            /// </summary>
            public static bool Is_Recieving_Data;
            /// <summary>
            /// Set after a DLE inside a frame; the next byte decides which literal value it stood
            /// for.
            /// </summary>
            public static bool Is_Expecting_For_Pad_Byte;
            /// <summary>
            /// While true, received bytes still update the incoming CRC but are not parsed into
            /// frames.
            /// </summary>
            public static bool Process_Version_Upgrade_Protocol;

            /// <summary>
            /// Set to 5 when a non-echo frame is received.
            /// </summary>
            public static int LED_RX_ON_TIMER;
            /// <summary>
            /// Set to 5 on every successful write.
            /// </summary>
            public static int LED_TX_ON_TIMER;

        #endregion

        #region Private Members
        /// <summary>
        /// Count of incoming bytes still to discard as echo of the last frame written; decremented
        /// per skipped byte.
        /// </summary>
        private static int Total_Bytes_Sent;
        /// <summary>
        /// CRC over the raw bytes of the last frame written; cleared to 0 once a received frame has
        /// been compared with it.
        /// </summary>
        private static UInt16 Last_Message_Sent_CRC;
        /// <summary>
        /// Running CRC over received raw bytes since the last send, restarted at each STX inside
        /// Calculate_CRC.
        /// </summary>
        private static UInt16 Current_In_Message_CRC;

        /// <summary>
        /// Port name seen on the previous processing call; a different name restarts echo
        /// detection.
        /// </summary>
        private static string Last_Used_Serial_Port;
        /// <summary>
        /// Null while unknown, true if the port echoes what is written, false if not; settled by
        /// the first complete frame after a port change.
        /// </summary>
        private static bool? HasEcho;

        #endregion

        #region Public Functions
        /// <summary>
        /// Creates or empties the receive buffer and clears flags, timers and CRCs. The port name
        /// is set to empty, so the next Process_Enet_Manager call always counts as a port change,
        /// which also zeroes Total_Bytes_Sent.
        /// </summary>
        public static void Start_Enet3_Manager() 
        {
            if (Incoming_Data_Buffer == null)
            {
                Incoming_Data_Buffer = new List<byte>();
            }
            else
            {
                Incoming_Data_Buffer.Clear();
            }
            Is_Recieving_Data              = false;
            Is_Expecting_For_Pad_Byte      = false;
            Process_Version_Upgrade_Protocol = false;

            LED_RX_ON_TIMER                = 0;
            LED_TX_ON_TIMER                = 0;

            Last_Message_Sent_CRC          = 0;
            Current_In_Message_CRC         = 0;
            Last_Used_Serial_Port          = string.Empty;
            HasEcho                        = null;

        }

        /// <summary>
        /// Drains the available bytes and returns true as soon as a checksum-valid, non-echo frame
        /// completes, leaving any later bytes unread for the next call. Every exception, from a
        /// closed port or an uninitialised buffer, is swallowed and gives false.
        /// </summary>
        public static bool Process_Enet_Manager(SerialPort Port_Connection)
        {
            // Done before reading so an echo state learned on one port is not applied to another.
            Check_If_PortConnection_Has_Changed(Port_Connection != null ? Port_Connection.PortName : null);
            try
            {
                if (Port_Connection != null && Port_Connection.IsOpen)
                {
                    if (Port_Connection.BytesToRead > 0)
                    {
                        while (Port_Connection.BytesToRead > 0)
                        {
                            // Reading one byte at a time lets the echo skip and the CRC work per
                            // byte.
                            byte[] ReceivedData = new byte[1];
                            Port_Connection.Read(ReceivedData, 0, 1);
                            // Skipped echo bytes reach neither the CRC nor the parser.
                            if (!Check_If_Need_To_Cancell_Eccoo_Bytes())
                            {
                                // The CRC runs over the raw, still-stuffed bytes, the same bytes
                                // Update_Last_Message_Sent_CRC hashed when sending, so an exact
                                // echo yields an equal CRC.
                                Current_In_Message_CRC = Calculate_CRC(Current_In_Message_CRC, ReceivedData[0]);
                                if (!Process_Version_Upgrade_Protocol)
                                {
                                    if (Process_Communication_Data_Byte(ReceivedData[0], Port_Connection))
                                    {
                                        // A checksum-valid frame may still be the echo of our own
                                        // command; only a non-echo frame is reported.
                                        if (Check_If_New_Valid_Message_Recieved())
                                        {
                                            LED_RX_ON_TIMER = 5;
                                            return true;
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
            catch
            {
                
            }            
            return false;
        }

        /// <summary>
        /// Unstuffing state machine fed one byte at a time; returns true only for the ETX that
        /// closes a frame whose checksum matches, otherwise false.
        /// </summary>
        private static bool Process_Communication_Data_Byte(byte RcvdByte, SerialPort Port_Connection)
        {
            byte Check_Sum = 0;
            // An STX always starts a new frame, discarding any partial one.
            if (RcvdByte == (byte)DLE_Codes_Enum.STX)
            {
                Reset_Communication();
                Is_Recieving_Data = true;
            }
            else
            {
                if (Is_Recieving_Data && RcvdByte == (byte)DLE_Codes_Enum.ETX)
                {
                    #region Check CheckSum
                    // Frames of two bytes or fewer are dropped.
                    if (Incoming_Data_Buffer.Count > 2)
                    {
                        // A leading Do_Not_Need_Ack flag is left out of the sum, matching the
                        // senders, which add that flag without adding it to the checksum. The sum
                        // wraps at 256.
                        if (Incoming_Data_Buffer[0] == (byte)Version_Requested_Enum.Do_Not_Need_Ack)
                        {
                            for (int i = 1; i < Incoming_Data_Buffer.Count - 1; i++)
                            {
                                Check_Sum += Incoming_Data_Buffer[i];
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Incoming_Data_Buffer.Count - 1; i++)
                            {
                                Check_Sum += Incoming_Data_Buffer[i];
                            }
                        }
                        // The last buffered byte is the checksum. For example, after the flag,
                        // bytes 0x10, 0x20 and 0x30 sum to 0x30 against a last byte of 0x30, so
                        // the frame is valid.
                        if (Check_Sum == Incoming_Data_Buffer[(Incoming_Data_Buffer.Count - 1)])
                        {
                            // Only the checksum is removed; a leading flag stays at index 0 for
                            // the caller.
                            Incoming_Data_Buffer.RemoveAt((Incoming_Data_Buffer.Count - 1));
                            return true;
                        }
                        else
                        {
                            Reset_Communication();
                        }
                    }
                    else
                    {
                        Reset_Communication();
                    }
                    #endregion
                }
                else if (Is_Recieving_Data)
                {
                    // A DLE followed by a padded code restores the literal STX, ETX or DLE; any
                    // other byte after DLE aborts the frame.
                    if (Is_Expecting_For_Pad_Byte)
                    {
                        Is_Expecting_For_Pad_Byte = false;
                        if (RcvdByte == (byte)DLE_Codes_Enum.STX_PADDED)
                        {
                            Incoming_Data_Buffer.Add((byte)DLE_Codes_Enum.STX);
                        }
                        else if (RcvdByte == (byte)DLE_Codes_Enum.ETX_PADDED)
                        {
                            Incoming_Data_Buffer.Add((byte)DLE_Codes_Enum.ETX);
                        }
                        else if (RcvdByte == (byte)DLE_Codes_Enum.DLE)
                        {
                            Incoming_Data_Buffer.Add((byte)DLE_Codes_Enum.DLE);
                        }
                        else
                        {
                            // Reset
                            Reset_Communication();
                        }
                    }
                    else if (RcvdByte == (byte)DLE_Codes_Enum.DLE)
                    {
                        Is_Expecting_For_Pad_Byte = true;
                    }
                    else
                    {
                        Incoming_Data_Buffer.Add(RcvdByte);
                    }
                }
                else
                {
                    // Bytes outside a frame are discarded.
                    Reset_Communication();
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a text command as the frame STX, flag, protocol type, version code, the fixed byte
        /// 99, payload, checksum and ETX. Each character goes through Convert.ToByte(char), which
        /// throws above 255; the method then returns false without writing. A null Data is caught
        /// and also returns false.
        /// </summary>
        public static bool Send_Enet3_Command(SerialPort Port_Connection, string Data, bool Is_Zaltazo)
        {
            try
            {
                List<byte> Buffer_Array    = new List<byte>();
                byte[] Data_Array          = null;
                byte Check_Sum             = 0;
                #region Add_STX
                Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DLE_Codes_Enum.STX, false, false);
                #endregion
                #region Add_Version_Requested_Flag
                // The flag is escaped if needed but kept out of the checksum, which the receiver
                // mirrors.
                Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Requested_Enum.Do_Not_Need_Ack, true, false);
                #endregion
                #region Add_DnD_To_UART_Commands_Flag
                // Is_Zaltazo selects the protocol type byte and the version-2 or version-3 code;
                // both are added to the checksum.
                if (Is_Zaltazo)
                {
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DnD_Protocol_Type_Enum.Send_Command_Zaltazo_Mode, true, true);
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Protocol_Enum.Ver_2_Other_Message, true, true);
                }
                else
                {
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DnD_Protocol_Type_Enum.Send_Command_Modem_Mode, true, true);
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Protocol_Enum.Ver_3_Other_Message, true, true);
                }
                #endregion
                #region Add_Fixed_Code
                Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, 99, true, true);
                #endregion
                #region Add_Command
                for (int i = 0; i < Data.Length; i++)
                {
                    try
                    {
                        Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, Convert.ToByte(Data[i]), true, true);
                    }
                    catch
                    {
                        return false;
                    }
                }
                #endregion
                #region Add_CheckSum
                // The checksum byte is escaped like payload but not added to itself.
                Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, Check_Sum, true, false);
                #endregion
                #region Add_ETX
                // STX and ETX are written unescaped because they delimit the frame.
                Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DLE_Codes_Enum.ETX, false, false);
                #endregion
                #region Send_Command
                Data_Array = Buffer_Array.ToArray();
                // Records the CRC and byte count before writing so the echo can be recognised.
                Update_Last_Message_Sent_CRC(Data_Array);
                Port_Connection.Write(Data_Array, 0, Data_Array.Length);
                LED_TX_ON_TIMER = 5;
                #endregion
                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Same layout as Send_Enet3_Command with raw bytes and the Leech version codes; a null or
        /// empty array returns false and nothing is written.
        /// </summary>
        public static bool Send_Enet3_Binary_Command(SerialPort Port_Connection, byte[] Data_Array, bool Is_Zaltazo)
        {
            try
            {
                if (Data_Array != null && Data_Array.Length > 0)
                {
                    List<byte> Buffer_Array    = new List<byte>();
                    byte[] Enet3_Data_Array    = null;
                    byte Check_Sum             = 0;                    
                    #region Add_STX
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DLE_Codes_Enum.STX, false, false);
                    #endregion
                    #region Add_Version_Requested_Flag
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Requested_Enum.Do_Not_Need_Ack, true, false);
                    #endregion
                    #region Add_DnD_To_UART_Commands_Flag
                    if (Is_Zaltazo)
                    {
                        Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DnD_Protocol_Type_Enum.Send_Command_Zaltazo_Mode, true, true);
                        Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Protocol_Enum.Ver_2_Leech_Message, true,  true);
                    }
                    else
                    {
                        Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DnD_Protocol_Type_Enum.Send_Command_Modem_Mode, true, true);
                        Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)Version_Protocol_Enum.Ver_3_Leech_Message, true, true);
                    }                   
                    #endregion
                    #region Add_Fixed_Code
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, 99, true, true);
                    #endregion
                    #region Add_Command
                    for (int i = 0; i < Data_Array.Length; i++)
                    {
                        try
                        {
                            Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, Data_Array[i], true, true);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    #endregion
                    #region Add_CheckSum
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, Check_Sum, true, false);
                    #endregion
                    #region Add_ETX
                    Insert_Byte_Into_Array(ref Buffer_Array, ref Check_Sum, (byte)DLE_Codes_Enum.ETX, false, false);
                    #endregion
                    #region Send_Command
                    Enet3_Data_Array = Buffer_Array.ToArray();
                    Update_Last_Message_Sent_CRC(Enet3_Data_Array);
                    Port_Connection.Write(Enet3_Data_Array, 0, Enet3_Data_Array.Length);
                    LED_TX_ON_TIMER = 5;
                    #endregion
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Writes a fixed five-byte frame, three 0xFF for ACK or three 0x00 for NACK, with no
        /// escaping, and records it for echo matching.
        /// </summary>
        public static bool Send_Ack_Or_Nck(SerialPort Port_Connection, bool ACK)
        {
            try
            {
                byte[] ACK_Data_Array = new byte[] { (byte)DLE_Codes_Enum.STX, 0xFF, 0xFF, 0xFF, (byte)DLE_Codes_Enum.ETX };
                byte[] NACK_Data_Array = new byte[] { (byte)DLE_Codes_Enum.STX, 0x00, 0x00, 0x00, (byte)DLE_Codes_Enum.ETX };

                Update_Last_Message_Sent_CRC(ACK ? ACK_Data_Array : NACK_Data_Array);
                Port_Connection.Write(ACK ? ACK_Data_Array : NACK_Data_Array, 0, ACK ? ACK_Data_Array.Length : NACK_Data_Array.Length);
                LED_TX_ON_TIMER = 5;
                return true;
            }
            catch
            {
                return false;
            }

        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Appends one byte, replacing STX, ETX or DLE with DLE plus a second code when
        /// Pad_If_Need_To is set. The checksum always uses the unescaped value; a payload byte
        /// equal to STX is written as DLE, STX_PADDED while the checksum gains the STX value.
        /// </summary>
        private static void Insert_Byte_Into_Array(ref List<byte> Data_List, ref byte Check_Sum, byte Data_Byte, bool Pad_If_Need_To, bool Add_To_CheckSum)
        {
            if (Add_To_CheckSum)
            {
                Check_Sum += Data_Byte;
            }
            if (!Pad_If_Need_To)
            {
                Data_List.Add(Data_Byte);
            }
            else
            {
                if (Data_Byte == (byte)DLE_Codes_Enum.STX)
                {
                    Data_List.Add((byte)DLE_Codes_Enum.DLE) ;
                    Data_List.Add((byte)DLE_Codes_Enum.STX_PADDED);
                }
                else if (Data_Byte == (byte)DLE_Codes_Enum.ETX)
                {
                    Data_List.Add((byte)DLE_Codes_Enum.DLE) ;
                    Data_List.Add((byte)DLE_Codes_Enum.ETX_PADDED);
                }
                else if (Data_Byte == (byte)DLE_Codes_Enum.DLE)
                {
                    Data_List.Add((byte)DLE_Codes_Enum.DLE);
                    Data_List.Add((byte)DLE_Codes_Enum.DLE);
                }
                else
                {
                    Data_List.Add(Data_Byte);
                }
            }
        }

        /// <summary>
        /// Clears the partial frame and parser flags but not the CRCs or echo state; throws if
        /// called before Start_Enet3_Manager.
        /// </summary>
        public static void Reset_Communication()
        {
            Incoming_Data_Buffer.Clear();
            Is_Recieving_Data         = false;
            Is_Expecting_For_Pad_Byte = false;
        }   

        /// <summary>
        /// Equal CRCs mean the frame was our own echo, so it is discarded and, if still undecided,
        /// HasEcho becomes true. Otherwise the frame is a real message and an undecided HasEcho
        /// becomes false. Both paths clear the CRCs, so one send is matched against at most one
        /// frame, and HasEcho is settled only once per port.
        /// </summary>
        private static bool Check_If_New_Valid_Message_Recieved()
        {
            if (Current_In_Message_CRC == Last_Message_Sent_CRC)
            {
                Reset_Communication();
                Last_Message_Sent_CRC  = 0;
                Current_In_Message_CRC = 0;
                if (!HasEcho.HasValue)
                {
                    HasEcho = true;
                }                
                return false;
            }
            else // if it is first message or message is not echo of last command sent
            {
                Last_Message_Sent_CRC  = 0;
                Current_In_Message_CRC = 0;
                if (!HasEcho.HasValue)
                {
                    HasEcho = false;
                }                
                return true;
            }            
        }

        /// <summary>
        /// Null and empty names differ, so a null port after start counts as a change.
        /// </summary>
        private static void Check_If_PortConnection_Has_Changed(string Current_Port_Name)
        {
            // this is to reset hasecho flag when user swicth between 2 uarts
            if (Current_Port_Name != Last_Used_Serial_Port)
            {
                Total_Bytes_Sent         = 0;
                Last_Used_Serial_Port    = Current_Port_Name;
                HasEcho                  = null;
            }            
        }

        /// <summary>
        /// Once the port is known to echo, the first Total_Bytes_Sent bytes after each send are
        /// dropped whatever their content.
        /// </summary>
        private static bool Check_If_Need_To_Cancell_Eccoo_Bytes()
        {
            // means that this modem echo every command, so we need to cancell the calculated CRC so it will not bee the same as the last CRC sent
            if ((HasEcho ?? false) && Total_Bytes_Sent > 0)
            {
                Total_Bytes_Sent--;
                return true;
            }
            else
            {
                return false;
            }            
        }

        /// <summary>
        /// Restarting both CRCs here means the incoming CRC compared later covers only bytes
        /// received after this send.
        /// </summary>
        private static void Update_Last_Message_Sent_CRC(byte[] Data_To_Send_Array)
        {
            Last_Message_Sent_CRC = 0;
            Current_In_Message_CRC = 0;
            Total_Bytes_Sent = Data_To_Send_Array.Length;
            if (Data_To_Send_Array != null && Data_To_Send_Array.Length > 0)
            {
                for (int i = 0; i < Data_To_Send_Array.Length; i++)
                {
                    Last_Message_Sent_CRC = Calculate_CRC(Last_Message_Sent_CRC, Data_To_Send_Array[i]);
                }
            }
        }

        /// <summary>
        /// Folds one byte into a 16-bit CRC, least significant bit first, shifting right and XORing
        /// 0x1021 when the low bits differ. An STX byte zeroes the CRC first, so every frame is
        /// hashed from its own STX.
        /// </summary>
        private static UInt16 Calculate_CRC(UInt16 Old_CRC, byte Value)
        {
            if (Value == (byte)DLE_Codes_Enum.STX)
            {
                Old_CRC = 0;
            }
            for (int i = 0; i < 8; i++)
            {
                if (((Old_CRC ^ Value) & 1) > 0)
                {
                    Old_CRC = (UInt16)(((Old_CRC) >> 1) ^ 0x1021);
                }
                else
                {
                    Old_CRC >>= 1;
                }
                Value >>= 1;
            }
            return Old_CRC;            
        }
        #endregion
    }
}
