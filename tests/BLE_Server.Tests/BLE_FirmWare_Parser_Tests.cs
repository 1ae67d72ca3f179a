/*
 * Builds small firmware ZIP archives in the temp folder and checks that BLE_FirmWare_Parser turns
 * one into DFU packets in a fixed order, with fixed addresses and sizes. It then checks that each
 * packet's firmware array queues as a firmware command whose bytes match the packet. A second test
 * first loads valid data, then parses a faulty archive and expects the failure to clear that data
 * and its packet list. The class joins the Commands_Manager collection because it calls Init on
 * that static manager.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    [Collection("Commands_Manager")]
    public class BLE_FirmWare_Parser_Tests
    {
        private static readonly byte[] DAT_Data = Enumerable.Range(1, 10).Select(Value => (byte)Value).ToArray();
        /// <summary>
        /// 300 bytes, more than one 250-byte BIN packet holds, so the image splits into 250 and 50
        /// bytes; the byte cast wraps the values past 255.
        /// </summary>
        private static readonly byte[] BIN_Data = Enumerable.Range(0, 300).Select(Value => (byte)Value).ToArray();

        internal static string Make_ZIP(bool With_BIN, bool With_TYP)
        {
            // The flags go into the name, so each combination has its own file, for example
            // serial_test_firmware_TrueFalse.zip.
            string ZIP_File = Path.Combine(Path.GetTempPath(), "serial_test_firmware_" + With_BIN + With_TYP + ".zip");
            // ZipFile.Open in Create mode will not open an existing file, so a file left by an
            // earlier run is removed first; File.Delete does nothing when the file is absent.
            File.Delete(ZIP_File);
            using (ZipArchive Archive = ZipFile.Open(ZIP_File, ZipArchiveMode.Create))
            {
                Add_Entry(Archive, "app.dat", DAT_Data);
                if (With_BIN)
                {
                    Add_Entry(Archive, "app.bin", BIN_Data);
                }
                if (With_TYP)
                {
                    // The hardware type as text with a line end; the parser reads it as the byte 7
                    // checked below.
                    Add_Entry(Archive, "HW.TYP", new byte[] { (byte)'7', (byte)'\n' });
                }
            }
            return ZIP_File;
        }

        private static void Add_Entry(ZipArchive Archive, string Name, byte[] Data)
        {
            using (Stream Entry = Archive.CreateEntry(Name).Open())
            {
                Entry.Write(Data, 0, Data.Length);
            }
        }

        [Fact]
        public void Firmware_ZIP_Becomes_Ordered_Packets_Queued_As_Firmware_Commands()
        {
            DFU_Manager_Object DFU_Manager = new DFU_Manager_Object();
            byte Hardware_Type = 0;

            // Parsed with hardware validation on; the first packet in the list is then the
            // hardware validation packet.
            Assert.True(BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(Make_ZIP(true, true), true, ref DFU_Manager, ref Hardware_Type));

            Assert.True(DFU_Manager.Have_Valid_Data);
            Assert.Equal(7, Hardware_Type);
            Assert.Equal(new[] { DFU_Packet_Type_Enum.HARDWARE_VALIDATION_PACKET_TYPE, DFU_Packet_Type_Enum.DAT_DATA_PACKET_TYPE, DFU_Packet_Type_Enum.BIN_DATA_PACKET_TYPE, DFU_Packet_Type_Enum.BIN_DATA_PACKET_TYPE, DFU_Packet_Type_Enum.IMAGE_DETAILS_PACKET_TYPE, DFU_Packet_Type_Enum.START_DFU_PROCESS_PACKET_TYPE },
                         DFU_Manager.Commands_List.Select(Packet => Packet.Packet_Type).ToArray());
            // The two BIN packets follow each other: 0x40300, then 0x40300 + 250 = 0x403FA; the
            // first and last packets carry address 0.
            Assert.Equal(new uint[] { 0, 0x40100, 0x40300, 0x40300 + 250, 0x40000, 0 }, DFU_Manager.Commands_List.Select(Packet => Packet.Packet_Address));
            // Data sizes: 1, the 10 DAT bytes, 250 + 50 = 300 BIN bytes, 20 image detail bytes,
            // then 1.
            Assert.Equal(new[] { 1, 10, 250, 50, 20, 1 }, DFU_Manager.Commands_List.Select(Packet => Packet.Packet_Data_List.Count));
            Assert.Equal(BIN_Data.Skip(250), DFU_Manager.Commands_List[3].Packet_Data_List);

            Commands_Manager.Init();
            foreach (DFU_Packet_Object Packet in DFU_Manager.Commands_List)
            {
                Assert.True(Commands_Manager.Add_Message_To_Send_To_All_Clients(new List<string> { "Serial" }, Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE, Packet.Get_Firmware_Packet_Array(), true));
            }
            List<Command_To_Send_To_Device_Object> Commands = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI("Serial");
            Assert.Equal(6, Commands.Count);
            Assert.All(Commands, Command => Assert.Equal(Commands_Types_Enum.Send_Firmware_Packet_Command, Command.Command_Type));
            // Type, address and CRC, most significant byte first, then the data.
            ushort CRC = DFU_Manager.Commands_List[3].Packet_CRC;
            // Packet 3 as framed: type byte 3, address 0x403FA as 00 04 03 FA, its CRC high byte
            // then low byte, then the last 50 BIN bytes.
            Assert.Equal(new byte[] { 3, 0x00, 0x04, 0x03, 0xFA, (byte)(CRC >> 8), (byte)CRC }.Concat(BIN_Data.Skip(250)), Commands[3].Binary_Command_Data);
        }

        [Theory]
        [InlineData(false, true, false)]
        [InlineData(true, false, true)]
        public void A_ZIP_Without_BIN_Or_Without_Its_Hardware_Type_Fails_And_Leaves_No_Valid_Data(bool With_BIN, bool With_TYP, bool Prefrom_Upgrade_With_Hardware_Validation)
        {
            DFU_Manager_Object DFU_Manager = new DFU_Manager_Object();
            byte Hardware_Type = 0;
            // Loading a good archive first shows that the failed parse clears data that was valid,
            // rather than only leaving it unset.
            Assert.True(BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(Make_ZIP(true, true), false, ref DFU_Manager, ref Hardware_Type));

            // The cases are no BIN with validation off, and no HW.TYP with validation on.
            Assert.False(BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(Make_ZIP(With_BIN, With_TYP), Prefrom_Upgrade_With_Hardware_Validation, ref DFU_Manager, ref Hardware_Type));

            Assert.False(DFU_Manager.Have_Valid_Data);
            Assert.Empty(DFU_Manager.Commands_List);
        }
    }
}
