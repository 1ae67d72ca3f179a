/*
 * Drives the static Commands_Manager the way the server does. Commands are queued per device IMEI,
 * taken with Get_Next_Command_To_Send, marked as sent, and finished by the device's replies.
 * Finishing moves a command from Commands_List to History_Commands_List and updates the success
 * and error counters. The tests cover framing and reference numbers, ACK and NCK handling,
 * parameter and version replies, and the stop of all queued firmware packets after a firmware NCK.
 */
using System.Collections.Generic;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    // Commands_Manager is static: every class that uses it joins this collection, so none runs beside another.
    [Collection("Commands_Manager")]
    public class Commands_Manager_Tests
    {
        private const string IMEI = "356000000000001";

        /// <summary>
        /// xUnit makes a new instance for each test, so Init runs before every test; the first
        /// test's reference numbers 1 and 2 rely on this fresh start.
        /// </summary>
        public Commands_Manager_Tests()
        {
            // As the window does when it starts the server.
            Commands_Manager.Init();
        }

        /// <summary>
        /// Takes the device's next command and reports it as written, leaving it in
        /// Command_Sent_Wait_For_Response, the state a reply then finds it in.
        /// </summary>
        private static Command_To_Send_To_Device_Object Send_Next(string Device_IMEI)
        {
            Command_To_Send_To_Device_Object Command = Commands_Manager.Get_Next_Command_To_Send(Device_IMEI);
            Commands_Manager.Try_To_Update_Command_Status_After_Finish_To_Send_it(Device_IMEI, Command.Command_Reference_Number, Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response);
            return Command;
        }

        private static Device_Commands_List Device(string Device_IMEI)
        {
            // Null when the IMEI has no command list.
            return Commands_Manager.Devices_Commands.Find(D => D.Device_IMEI == Device_IMEI);
        }

        [Fact]
        public void Command_For_All_Clients_Is_Queued_Framed_With_Increasing_Reference_Numbers()
        {
            // One call queues the version request for both IMEIs.
            Assert.True(Commands_Manager.Add_Message_To_Send_To_All_Clients(new List<string> { IMEI, "356000000000002" }, Messages_Types_Enum.DEVICE_VERSION_MESSAGE));

            Command_To_Send_To_Device_Object First = Commands_Manager.Get_Next_Command_To_Send(IMEI);
            Command_To_Send_To_Device_Object Second = Commands_Manager.Get_Next_Command_To_Send("356000000000002");
            // The frame is $SRV, the IMEI, the two-digit message type 01 and the reference number,
            // then * and the checksum. The two devices get 1 and 2, so the counter runs across
            // devices rather than per device.
            Assert.StartsWith("$SRV356000000000001,01,1*", First.String_Command_Data);
            Assert.StartsWith("$SRV356000000000002,01,2*", Second.String_Command_Data);
            Assert.EndsWith("\r\n", Second.String_Command_Data);
            // Taking the next command leaves its status as it was; only the status update in
            // Send_Next changes it.
            Assert.Equal(Command_To_Send_Status_Enum.Waiting_For_Send, First.Command_Status);
        }

        [Fact]
        public void ACK_Moves_The_Sent_Command_To_History_And_ACK_And_NCK_Are_Counted_Apart()
        {
            Commands_Manager.Add_Request_Device_Location_Message(IMEI);
            Commands_Manager.Add_Turn_Off_Device_Message(IMEI);
            Command_To_Send_To_Device_Object Location = Send_Next(IMEI);

            // ACK_Result 1 is a success; the handler returns the reference number of the command
            // it finished.
            Assert.Equal(Location.Command_Reference_Number, Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(IMEI, new Device_ACK_Message { Original_Message_Refernce_Number = Location.Command_Reference_Number, ACK_Result = 1 }));
            Command_To_Send_To_Device_Object Turn_Off = Send_Next(IMEI);
            // ACK_Result 2 finishes the command as an NCK with the text checked below.
            Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(IMEI, new Device_ACK_Message { Original_Message_Refernce_Number = Turn_Off.Command_Reference_Number, ACK_Result = 2 });

            Assert.Empty(Device(IMEI).Commands_List);
            Assert.Equal(new[] { Location, Turn_Off }, Device(IMEI).History_Commands_List);
            Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK, Turn_Off.Command_Status);
            Assert.Equal("Unsupported command", Turn_Off.Response_Data);
            Assert.Equal(1, Device(IMEI).Total_Commands_Succsessfully_Sent);
            // Each finished command is counted once, as a success or as an error.
            Assert.Equal(1, Device(IMEI).Total_Commands_Sent_Have_Error);
            // A second ACK for a finished command changes nothing.
            Assert.Equal(0u, Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(IMEI, new Device_ACK_Message { Original_Message_Refernce_Number = Location.Command_Reference_Number, ACK_Result = 1 }));
        }

        [Fact]
        public void Parameter_And_Version_Replies_Finish_Their_Read_Commands()
        {
            Commands_Manager.Add_Read_Parameter_From_Device_Message(IMEI, 1001);
            Commands_Manager.Add_Read_Version_Message(IMEI);
            Command_To_Send_To_Device_Object Read_Parameter = Send_Next(IMEI);
            // The parameter reply returns the reference of the read command it finished and stores
            // the value as that command's response.
            Assert.Equal(Read_Parameter.Command_Reference_Number, Commands_Manager.Try_To_Update_Command_Status_When_Parameter_Request_Messsage_Recieved(IMEI, new Parameter_Request_Message { Parameter_ID = 1001, Parameter_Value = "30" }));
            Command_To_Send_To_Device_Object Read_Version = Send_Next(IMEI);
            Assert.Equal(Read_Version.Command_Reference_Number, Commands_Manager.Try_To_Update_Command_Status_When_Version_Messsage_Recieved(IMEI, new Devie_Version_Message { Software_Version = "1.2", Hardware_Version = "3.4" }));

            Assert.Equal("30", Read_Parameter.Response_Data);
            // StartsWith, as more text follows the two versions.
            Assert.StartsWith("Software Version 1.2, Hardware Version 3.4,", Read_Version.Response_Data);
            Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK, Read_Version.Command_Status);
            Assert.Empty(Device(IMEI).Commands_List);
        }

        [Fact]
        public void Firmware_NCK_Stops_All_Pending_Firmware_Packets()
        {
            // Three firmware packets whose first data bytes are 1, 2 and 3, then a version read
            // that must outlast the NCK.
            for (byte i = 1; i <= 3; i++)
            {
                Commands_Manager.Add_Send_Firmware_Packet_Message(IMEI, new byte[] { i, 0x24 }, true);
            }
            Commands_Manager.Add_Read_Version_Message(IMEI);

            Command_To_Send_To_Device_Object First = Send_Next(IMEI);
            Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(IMEI, new Device_ACK_Message { Original_Message_Refernce_Number = First.Command_Reference_Number, ACK_Result = (byte)Save_DFU_Packet_Result_Enum.New_Packet_Recieved });
            Command_To_Send_To_Device_Object Second = Send_Next(IMEI);
            // A CRC error result counts as an NCK for a firmware packet.
            Commands_Manager.Try_To_Update_Command_Status_When_ACK_Messsage_Recieved(IMEI, new Device_ACK_Message { Original_Message_Refernce_Number = Second.Command_Reference_Number, ACK_Result = (byte)Save_DFU_Packet_Result_Enum.DFU_ERROR_INVALID_PACKET_CRC });

            Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK, First.Command_Status);
            // The history holds the first packet, the second, then the third, which was never sent
            // and is finished as an NCK with the stop text.
            Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_NCK, Device(IMEI).History_Commands_List[2].Command_Status);
            Assert.Equal("Stop DFU Process When Get NCK", Device(IMEI).History_Commands_List[2].Response_Data);
            Command_To_Send_To_Device_Object Left = Assert.Single(Device(IMEI).Commands_List);
            Assert.Equal(Commands_Types_Enum.Read_Device_Version_Command, Left.Command_Type);
            // Two errors: the rejected second packet and the stopped third one.
            Assert.Equal(2, Device(IMEI).Total_Commands_Sent_Have_Error);
        }
    }
}
