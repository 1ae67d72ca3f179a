/*
 * Turns a firmware ZIP holding a .bin image, a .dat file and an optional .TYP hardware-type file
 * into an ordered list of packets on a DFU_Manager_Object. Try_To_Parse_ZIP_File extracts the
 * archive to a temporary folder and reads the files. It then appends, in order, an optional
 * hardware-validation packet, the DAT data split into chunks, the BIN data split into chunks, an
 * image-details packet with both file sizes and checksums, and a start-DFU packet. Every packet
 * carries a 16-bit checksum from Calculate_CRC, which starts from 0xFFFF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace BLE_Server
{
    /// <summary>
    /// Static helpers only; the single field, LastErr, keeps the message of the last exception
    /// caught in Try_To_Parse_ZIP_File.
    /// </summary>
    class BLE_FirmWare_Parser
    {
        #region Consts
        /// <summary>
        /// Flash addresses stored in the packets: DAT data starts 0x100 bytes after the
        /// image-details address, and BIN data starts 0x200 bytes after the DAT start.
        /// </summary>
        private const uint DFU_IMAGE_DETAILS_START_ADDRESS_IN_FLASH = 0x40000u;
        private const uint DFU_DAT_FILE_START_ADDRESS_IN_FLASH = 0x40100u;
        private const uint DFU_BIN_FILE_START_ADDRESS_IN_FLASH = 0x40300u;
        /// <summary>
        /// Largest payload per data packet; the files are split into chunks of this many bytes.
        /// </summary>
        private const uint MAXIMAL_PACKET_DATA_SIZE = 250;
        #endregion

        #region Variables

        private static string LastErr = "";

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when every packet builder succeeds, and then sets Have_Valid_Data.
        /// With hardware validation on, Result_Hardware_Type receives the value read from the .TYP
        /// file even when it is 0 and the call fails. A null Result_Object or a missing ZIP returns
        /// false without extracting.
        /// </summary>
        public static bool Try_To_Parse_ZIP_File(string ZIP_File_Name_And_Path, bool Prefrom_Upgrade_With_Hardware_Validation, ref DFU_Manager_Object Result_Object,ref byte Result_Hardware_Type)
        {
            string Temporary_Directory = Get_Temporary_Directory();
            
            string BIN_File_Name_And_Path = "";
            string DAT_File_Name_And_Path = "";
            byte Hardware_Type = 0;

            try
            {
                if (Result_Object != null && File.Exists(ZIP_File_Name_And_Path) == true)
                {
                    // Get_Temporary_Directory has just recreated the folder empty, so earlier
                    // extractions cannot clash with these files.
                    ZipFile.ExtractToDirectory(ZIP_File_Name_And_Path, Temporary_Directory);

                    // Reset is called before any packet is appended, so the packets below are the
                    // ones this call builds.
                    Result_Object.Reset();

                    // Only the first match of each pattern in the top folder is used; when there
                    // is none, "" comes back and the File.Exists check below fails.
                    BIN_File_Name_And_Path = Get_File_Name_And_Path(Temporary_Directory, "*.bin");
                    DAT_File_Name_And_Path = Get_File_Name_And_Path(Temporary_Directory, "*.dat");

                    if (File.Exists(BIN_File_Name_And_Path) == true && File.Exists(DAT_File_Name_And_Path) == true)
                    {
                        byte[] DAT_File_Data_Array = Read_File_Data(DAT_File_Name_And_Path);
                        byte[] BIN_File_Data_Array = Read_File_Data(BIN_File_Name_And_Path);

                        //If Need To Validate Hardware Type
                        if (Prefrom_Upgrade_With_Hardware_Validation == true)
                        {
                            // A missing, empty, non-numeric or out-of-range .TYP file gives 0,
                            // which rejects the upgrade.
                            Hardware_Type = Get_Hardware_Type(Get_File_Name_And_Path(Temporary_Directory, "*.TYP"));
                            Result_Hardware_Type = Hardware_Type;

                            if (Hardware_Type > 0 )
                            {
                                // Added before any data packet, so the hardware-validation packet
                                // comes first in Commands_List.
                                Try_To_Update_Hardware_Validation_Packet(Hardware_Type, ref Result_Object);
                            }
                            else
                            {
                                Directory.Delete(Temporary_Directory, true);
                                return false;
                            }
                        }

                        // The file contents are already in memory, so the folder can go before the
                        // packets are built.
                        Directory.Delete(Temporary_Directory, true);

                        // The && chain runs in order and stops at the first false; packets added
                        // by earlier steps stay in Commands_List, but Have_Valid_Data is not set.
                        if (     Try_To_Update_Regular_Data_Packets(ref Result_Object,DAT_File_Data_Array, DFU_DAT_FILE_START_ADDRESS_IN_FLASH, DFU_Packet_Type_Enum.DAT_DATA_PACKET_TYPE) == true
                              && Try_To_Update_Regular_Data_Packets(ref Result_Object, BIN_File_Data_Array, DFU_BIN_FILE_START_ADDRESS_IN_FLASH, DFU_Packet_Type_Enum.BIN_DATA_PACKET_TYPE) == true
                              && Try_To_Update_Image_Details_Packet(ref Result_Object, DAT_File_Data_Array, BIN_File_Data_Array) == true
                              && Try_To_Update_Start_DFU_Process_Packet(ref Result_Object) == true
                            )
                        {
                            Result_Object.Have_Valid_Data = true;
                            return true;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception, including one from extraction or a bad archive, ends in a false
                // result with the message kept in LastErr.
                LastErr = Ex.Message;
            }
            finally
            {
                // The extracted files are removed on every path, a failed one included.
                if (Directory.Exists(Temporary_Directory))
                    Directory.Delete(Temporary_Directory, true);
            }

            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One-byte payload holding the hardware type, sent with address 0.
        /// </summary>
        private static bool Try_To_Update_Hardware_Validation_Packet(byte Hardware_Type, ref DFU_Manager_Object Result_Object)
        {
            try
            {
                List<byte> DataList = new List<byte>();

                DataList.Add(Hardware_Type);

                Result_Object.Commands_List.Add(new DFU_Packet_Object(DFU_Packet_Type_Enum.HARDWARE_VALIDATION_PACKET_TYPE, Get_Data_List_CRC(DataList), 0, DataList));

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Fixed one-byte payload 0x01 with address 0; it is appended last, after the image
        /// details.
        /// </summary>
        private static bool Try_To_Update_Start_DFU_Process_Packet(ref DFU_Manager_Object Result_Object)
        {
            try
            {
                List<byte> DataList = new List<byte>();

                DataList.Add(0x01);

                Result_Object.Commands_List.Add(new DFU_Packet_Object(DFU_Packet_Type_Enum.START_DFU_PROCESS_PACKET_TYPE, Get_Data_List_CRC(DataList), 0, DataList));

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Splits Data_Array into packets of up to 250 bytes with consecutive addresses. For
        /// example, 600 bytes from 0x40300 give packets at 0x40300 (250 bytes), 0x403FA (250) and
        /// 0x404F4 (100). A null or empty array returns false.
        /// </summary>
        private static bool Try_To_Update_Regular_Data_Packets(ref DFU_Manager_Object Result_Object,byte[] Data_Array, uint Data_Start_Address, DFU_Packet_Type_Enum Packet_Type)
        {
            try
            {
                if (Data_Array != null && Data_Array.Length > 0)
                {
                    uint Current_Packet_Start_Address = Data_Start_Address;
                    List<byte> Current_Packet_Data_Array = new List<byte>();

                    for (int Index = 0; Index < Data_Array.Length; Index++)
                    {
                        Current_Packet_Data_Array.Add(Data_Array[Index]);

                        // The buffer list is reused: after a full packet is appended it is
                        // cleared, and the address moves forward by the bytes just sent.
                        if (Current_Packet_Data_Array.Count >= MAXIMAL_PACKET_DATA_SIZE)
                        {
                            Result_Object.Commands_List.Add(new DFU_Packet_Object(Packet_Type, Get_Data_List_CRC(Current_Packet_Data_Array), Current_Packet_Start_Address, Current_Packet_Data_Array));

                            Current_Packet_Start_Address += Convert.ToUInt32(Current_Packet_Data_Array.Count);
                            Current_Packet_Data_Array.Clear();
                        }
                    }

                    // Sends the last partial chunk; when the length is an exact multiple of 250
                    // nothing remains and no extra packet is sent.
                    if (Current_Packet_Data_Array.Count > 0)
                    {
                        Result_Object.Commands_List.Add(new DFU_Packet_Object(Packet_Type, Get_Data_List_CRC(Current_Packet_Data_Array), Current_Packet_Start_Address, Current_Packet_Data_Array));
                    }

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Builds a 20-byte payload at the image-details address: for the DAT file and then the BIN
        /// file, four fixed bytes, a 4-byte size and a 2-byte checksum of the whole file. Both
        /// arrays must be non-empty.
        /// </summary>
        private static bool Try_To_Update_Image_Details_Packet(ref DFU_Manager_Object Result_Object, byte[] DAT_File_Data_Array, byte[] BIN_File_Data_Array)
        {
            try
            {
                if (DAT_File_Data_Array != null && DAT_File_Data_Array.Length > 0 && BIN_File_Data_Array != null && BIN_File_Data_Array.Length > 0)
                {
                    uint DAT_File_Size = Convert.ToUInt32(DAT_File_Data_Array.Length);
                    uint BIN_File_Size = Convert.ToUInt32(BIN_File_Data_Array.Length);

                    ushort DAT_File_CRC = Get_Buffer_CRC(DAT_File_Data_Array);
                    ushort BIN_File_CRC = Get_Buffer_CRC(BIN_File_Data_Array);

                    DFU_Packet_Object Image_Packet = new DFU_Packet_Object();

                    Image_Packet.Packet_Type = DFU_Packet_Type_Enum.IMAGE_DETAILS_PACKET_TYPE;
                    Image_Packet.Packet_Address = DFU_IMAGE_DETAILS_START_ADDRESS_IN_FLASH;
                    // These four fixed bytes come before the DAT size and checksum; the BIN group
                    // below uses its own four.
                    Image_Packet.Packet_Data_List.Add(0x00);
                    Image_Packet.Packet_Data_List.Add(0x04);
                    Image_Packet.Packet_Data_List.Add(0x01);
                    Image_Packet.Packet_Data_List.Add(0x00);
                    // Size is stored most significant byte first, so a 141-byte file gives 00 00
                    // 00 8D.
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_Size >> 24) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_Size >> 16) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_Size >> 8) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_Size >> 0) & 0xFF));
                    // Checksum is stored high byte first.
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_CRC >> 8) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((DAT_File_CRC >> 0) & 0xFF));

                    Image_Packet.Packet_Data_List.Add(0x00);
                    Image_Packet.Packet_Data_List.Add(0x04);
                    Image_Packet.Packet_Data_List.Add(0x03);
                    Image_Packet.Packet_Data_List.Add(0x00);
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_Size >> 24) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_Size >> 16) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_Size >> 8) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_Size >> 0) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_CRC >> 8) & 0xFF));
                    Image_Packet.Packet_Data_List.Add((byte)((BIN_File_CRC >> 0) & 0xFF));

                    // The packet checksum covers all 20 payload bytes, which differ from the
                    // per-file checksums inside them.
                    Image_Packet.Packet_CRC = Get_Data_List_CRC(Image_Packet.Packet_Data_List);

                    Result_Object.Commands_List.Add(Image_Packet);
                    
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Returns null on any failure; the packet builders reject a null array, so the parse then
        /// fails.
        /// </summary>
        private static byte[] Read_File_Data(string Path)
        {
            try
            {
                FileStream FS = new FileStream(Path, FileMode.Open);
                Int32 Data_Length = Convert.ToInt32(FS.Length);
                byte[] Read_Data_Array = new byte[Data_Length];
                FS.Read(Read_Data_Array, 0, Data_Length);
                FS.Close();
                return Read_Data_Array;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Reads the whole file, trims it and parses it as a byte; any failure or empty text
        /// returns 0, which the caller treats as no hardware type.
        /// </summary>
        private static byte Get_Hardware_Type(string Hardware_File_Name_And_Path)
        {
            try
            {
                if (File.Exists(Hardware_File_Name_And_Path) == true)
                {
                    StreamReader SR = new StreamReader(Hardware_File_Name_And_Path);
                    SR.BaseStream.Position = 0;

                    string Hardware_Type_Text = SR.ReadToEnd();

                    SR.Close();

                    Hardware_Type_Text = Hardware_Type_Text.Trim();

                    if (Hardware_Type_Text != null && Hardware_Type_Text != "")
                    {
                        return Convert.ToByte(Hardware_Type_Text);
                    }
                }
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Uses a fixed folder under the system temp path, deleted and recreated on every call so
        /// that only this archive's files are present. On failure it shows the error in a
        /// MessageBox and returns "".
        /// </summary>
        private static  string Get_Temporary_Directory()
        {
                try
                {
                    string tempDirectory = Path.Combine(Path.GetTempPath(), "Result_ZIP_Files");
            
                    // If directory exists - remove it - to clean all old files 
                    if (Directory.Exists(tempDirectory))
                    {
                        Directory.Delete(tempDirectory,true);
                    }

                    Directory.CreateDirectory(tempDirectory);

                    return tempDirectory;
                }
                catch(Exception Ex)
                {
                    MessageBox.Show(Ex.Message);
                }

                return "";
        }

        /// <summary>
        /// Searches only the given folder, not subfolders, and returns the first match or "" when
        /// there is none or on error.
        /// </summary>
        private static string Get_File_Name_And_Path(string path, string filter)
        {
            try
            {
                string[] Results = Directory.GetFiles(path, filter);

                if (Results != null && Results.Length > 0)
                {
                    return Results[0];
                }
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Starts from 0xFFFF and feeds each byte through Calculate_CRC; a null or empty list
        /// returns 0xFFFF unchanged.
        /// </summary>
        private static ushort Get_Data_List_CRC(List<byte> Data_Array)
        {
            ushort Crc = 0xFFFF;

            try
            {
                if (Data_Array != null && Data_Array.Count > 0)
                {
                    for (int Index = 0; Index < Data_Array.Count; Index++)
                    {
                        Crc = Calculate_CRC(Crc, Data_Array[Index]);
                    }
                }
            }
            catch
            {
            }

            return Crc;
        }

        /// <summary>
        /// Same calculation as Get_Data_List_CRC, applied to an array.
        /// </summary>
        private static ushort Get_Buffer_CRC(byte[] Data_Array)
        {
            ushort Crc = 0xFFFF;

            try
            {
                if (Data_Array != null && Data_Array.Length > 0)
                {
                    for (int Index = 0; Index < Data_Array.Length; Index++)
                    {
                        Crc = Calculate_CRC(Crc, Data_Array[Index]);
                    }
                }
            }
            catch
            {
            }

            return Crc;
        }

        /// <summary>
        /// Processes the byte low bit first, eight times: when the low bits of the checksum and the
        /// value differ, the checksum is shifted right and XORed with 0x1021, otherwise it is only
        /// shifted. For example 0xFFFF with value 0x00 becomes 0x7FFF ^ 0x1021 = 0x6FDE after the
        /// first bit.
        /// </summary>
        private static ushort Calculate_CRC(ushort Old_CRC ,byte Value )
        {

            for (uint Index = 0; Index < 8; Index++)
            {
                if (((Old_CRC ^ Value) & 1) > 0)
                {
                    Old_CRC = (ushort)((Old_CRC >> 1) ^ 0x1021);
                }
                else
                {
                    Old_CRC = (ushort)(Old_CRC >> 1);
                }

                Value >>= 1;
            }

            return Old_CRC;
        }

        #endregion

    }
}
