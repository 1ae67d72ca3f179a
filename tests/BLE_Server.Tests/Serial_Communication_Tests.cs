/*
 * Exercises Serial_Communication_Manager over a socat pty pair. The server opens one end, while
 * this class's SerialPort plays the device on the other: it decodes the frames the server sends
 * and writes framed replies back. Each test instance makes its own pair of links, calls Init on
 * Commands_Manager and Serial_Communication_Manager, and records notifications; Dispose reverses
 * this in order. Tests queue commands, connect, answer each frame, and then check the ACK bytes,
 * the command statuses and the notifications. The shared collection keeps these tests from running
 * in parallel with others that use the same static managers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    /// <summary>
    /// The serial server on one end of a socat pty pair, the test playing the device on the other
    /// end (needs the serial_pty shim preloaded, as the README's test command does).
    /// </summary>
    [Collection("Commands_Manager")]
    public class Serial_Communication_Tests : IDisposable
    {
        /// <summary>
        /// Combined with the process id, this counter makes each instance's link paths unique.
        /// </summary>
        private static int Pair_Counter;
        /// <summary>
        /// These are the exact five bytes the server must send back after every reply whose
        /// checksum is correct.
        /// </summary>
        private static readonly byte[] ACK_Frame = { 0x02, 0xFF, 0xFF, 0xFF, 0x03 };

        private readonly string Server_End;
        private readonly string Device_End;
        private readonly Process Socat;
        private readonly SerialPort Device;
        private readonly List<Serial_Communication_Notification> Notifications = new List<Serial_Communication_Notification>();

        public Serial_Communication_Tests()
        {
            string Name = "/tmp/serial_test_" + Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref Pair_Counter);
            Server_End = Name + "A";
            Device_End = Name + "B";
            // With raw mode and echo=0, bytes pass through the pty unchanged and are not echoed
            // back to their sender.
            Socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Server_End + " pty,raw,echo=0,link=" + Device_End) { UseShellExecute = false });
            // Waits at most 100 × 50 ms = 5 s for both link files to appear before opening the
            // device end.
            for (int i = 0; i < 100 && !(File.Exists(Server_End) && File.Exists(Device_End)); i++)
            {
                Thread.Sleep(50);
            }
            Device = new SerialPort(Device_End, 57600);
            // A read that gets no byte within 3 s throws a TimeoutException, so a missing frame
            // fails the test instead of hanging it.
            Device.ReadTimeout = 3000;
            try
            {
                Device.Open();
            }
            catch
            {
                // Without the shim preloaded the pty does not open; xunit calls no Dispose then.
                Stop_Socat();
                throw;
            }

            // Both managers are static, so they are set up again for every test instance before
            // the handler is attached.
            Commands_Manager.Init();
            Serial_Communication_Manager.Init();
            Serial_Communication_Manager.On_Communication_Notification += On_Notification;
        }

        public void Dispose()
        {
            // The handler is removed first, so nothing raised during Disconnect lands in this
            // instance's list.
            Serial_Communication_Manager.On_Communication_Notification -= On_Notification;
            Serial_Communication_Manager.Disconnect();
            Device.Close();
            Stop_Socat();
        }

        private void Stop_Socat()
        {
            Socat.Kill();
            Socat.WaitForExit();
            // The link paths are deleted after socat has exited, so the next instance starts
            // without them.
            File.Delete(Server_End);
            File.Delete(Device_End);
        }

        private void On_Notification(Serial_Communication_Notification Notification)
        {
            // The list is locked here and in Get_Notifications, which hands out a copy, so a test
            // never reads it while an add is under way.
            lock (Notifications)
            {
                Notifications.Add(Notification);
            }
        }

        [Fact]
        public void Queued_Commands_Go_Out_As_Enet3_Frames_And_Each_Reply_Is_Acknowledged_And_Finishes_Its_Command()
        {
            // Four commands are queued before Connect. The loop below expects them on the wire in
            // queue order, each one sent only after the previous reply has been answered.
            Commands_Manager.Add_Read_Version_Message("Serial");
            Commands_Manager.Add_Read_Parameter_From_Device_Message("Serial", 1001);
            Commands_Manager.Add_Save_Parameter_In_Device_Message("Serial", 1002, 30);
            Commands_Manager.Add_Request_Device_Location_Message("Serial");
            List<Command_To_Send_To_Device_Object> Commands = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI("Serial");
            // Replies[i] answers Commands[i]; each is sent as the text of a device frame.
            string[] Replies = { "1,2,3,1,0,255", "3,1001,30", "4,13,1002", "2,0,1" };

            Assert.True(Serial_Communication_Manager.Connect(Server_End));
            for (int i = 0; i < Replies.Length; i++)
            {
                Assert.Equal(Commands[i].String_Command_Data, Read_Command_Data());
                Send_Reply(Encoding.ASCII.GetBytes(Replies[i]), 0);
                Assert.Equal(ACK_Frame, Read_Bytes(5));
            }

            // A command's status is set asynchronously after its ACK, so the test polls until no
            // command for "Serial" is left waiting.
            Wait_Until(() => Commands_Manager.Get_Total_Waiting_Messages_To_Send_To_Client("Serial") == 0);
            Assert.All(Commands, Command => Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK, Command.Command_Status));
            Wait_Until(() => Get_Notifications().Any(Notification => !Notification.Is_Error_Notification));
        }

        [Fact]
        public void STX_ETX_And_DLE_In_The_Data_Are_Escaped_Both_Ways()
        {
            // The value holds STX, ETX and DLE, so both the outgoing frame and the later reply
            // carry bytes that need escaping.
            Commands_Manager.Add_Save_Parameter_In_Device_Message("Serial", 49, "a\x02\x03\x10z");
            Commands_Manager.Add_Read_Parameter_From_Device_Message("Serial", 1001);

            Assert.True(Serial_Communication_Manager.Connect(Server_End));
            // The command text holds the value (its DLE doubled by the text frame) and goes out unchanged.
            Assert.Equal(Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI("Serial")[0].String_Command_Data, Read_Command_Data());
            Send_Reply(Encoding.ASCII.GetBytes("4,13,49"), 0);
            Assert.Equal(ACK_Frame, Read_Bytes(5));

            // The second command's text is read only to consume its frame. Its reply carries raw
            // 0x02 0x03 0x10, which Send_Reply escapes, and the stored parameter value must come
            // back unescaped.
            Read_Command_Data();
            Send_Reply(Encoding.ASCII.GetBytes("3,1001,\x02\x03\x10"), 0);
            Assert.Equal(ACK_Frame, Read_Bytes(5));
            Wait_Until(() => Commands_Manager.Devices_Commands[0].Last_Parameters_Values_Recieved.Count == 1);
            Assert.Equal("\x02\x03\x10", Commands_Manager.Devices_Commands[0].Last_Parameters_Values_Recieved[0].Parameter_Value);
        }

        [Fact]
        public void A_Reply_With_A_Wrong_Checksum_Is_Not_Acknowledged()
        {
            Commands_Manager.Add_Read_Version_Message("Serial");

            Assert.True(Serial_Communication_Manager.Connect(Server_End));
            Read_Command_Data();
            // A checksum off by one gets no ACK within 300 ms, and the command keeps waiting for a
            // response. A correct copy sent afterwards is still acknowledged, so the bad frame
            // does not block later frames.
            Send_Reply(Encoding.ASCII.GetBytes("1,2,3,1,0,255"), 1);
            Thread.Sleep(300);
            Assert.Equal(0, Device.BytesToRead);
            Assert.Equal(Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response, Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI("Serial")[0].Command_Status);

            Send_Reply(Encoding.ASCII.GetBytes("1,2,3,1,0,255"), 0);
            Assert.Equal(ACK_Frame, Read_Bytes(5));
        }

        [Fact]
        public void A_Second_Connect_And_Disconnect_Stop_The_Worker()
        {
            Assert.True(Serial_Communication_Manager.Connect(Server_End));
            // Reflection reads the private static thread started by the first Connect, so the test
            // can check that it ends.
            Thread First_Worker = (Thread)typeof(Serial_Communication_Manager).GetField("Main_Process_Thread", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // A second Connect ends the first link's worker, so one worker drives the port.
            Assert.True(Serial_Communication_Manager.Connect(Server_End));
            Assert.True(First_Worker.Join(2000));
            Serial_Communication_Manager.Disconnect();
            // The command is queued after Disconnect. It stays Waiting_For_Send and nothing
            // reaches the device, which shows that no worker is still running.
            Commands_Manager.Add_Read_Version_Message("Serial");

            Thread.Sleep(300);
            Assert.Equal(0, Device.BytesToRead);
            Assert.Equal(Command_To_Send_Status_Enum.Waiting_For_Send, Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI("Serial")[0].Command_Status);
        }

        [Fact]
        public void Opening_A_Port_That_Does_Not_Exist_Raises_An_Error_Notification()
        {
            // On a path that does not exist, Connect returns false and raises exactly one
            // notification, which is an error asking for disconnection.
            Assert.False(Serial_Communication_Manager.Connect(Server_End + "_missing"));

            Serial_Communication_Notification Notification = Assert.Single(Get_Notifications());
            Assert.True(Notification.Is_Error_Notification);
            Assert.True(Notification.Is_Need_To_Prefrom_Disconnection);
        }

        private List<Serial_Communication_Notification> Get_Notifications()
        {
            lock (Notifications)
            {
                return new List<Serial_Communication_Notification>(Notifications);
            }
        }

        private static void Wait_Until(Func<bool> Condition)
        {
            // Polls up to 200 × 10 ms = 2 s. The final assert checks once more, so a condition
            // that never holds fails the test.
            for (int i = 0; i < 200 && !Condition(); i++)
            {
                Thread.Sleep(10);
            }
            Assert.True(Condition());
        }

        private byte[] Read_Bytes(int Count)
        {
            byte[] Bytes = new byte[Count];
            for (int i = 0; i < Count; i++)
            {
                Bytes[i] = (byte)Device.ReadByte();
            }
            return Bytes;
        }

        /// <summary>
        /// Reads one frame as the device does: STX, escaped bytes, ETX. It checks the header (flag,
        /// modem mode, version 3, 99) and the checksum (the sum of the bytes between the flag and it), and gives
        /// the command text that follows the header.
        /// </summary>
        private string Read_Command_Data()
        {
            Assert.Equal((byte)DLE_Codes_Enum.STX, Device.ReadByte());
            List<byte> Frame = new List<byte>();
            // The loop stops at the first unescaped ETX. After a DLE, the next byte is taken
            // literally, except that STX_PADDED and ETX_PADDED are mapped back to STX and ETX.
            for (int Value = Device.ReadByte(); Value != (int)DLE_Codes_Enum.ETX; Value = Device.ReadByte())
            {
                if (Value == (int)DLE_Codes_Enum.DLE)
                {
                    Value = Device.ReadByte();
                    Value = Value == (int)DLE_Codes_Enum.STX_PADDED ? (int)DLE_Codes_Enum.STX : Value == (int)DLE_Codes_Enum.ETX_PADDED ? (int)DLE_Codes_Enum.ETX : Value;
                }
                Frame.Add((byte)Value);
            }
            Assert.Equal(new byte[] { (byte)Version_Requested_Enum.Do_Not_Need_Ack, (byte)DnD_Protocol_Type_Enum.Send_Command_Modem_Mode, (byte)Version_Protocol_Enum.Ver_3_Other_Message, 99 }, Frame.Take(4));
            // For a frame of n bytes, bytes 1 to n−2 are summed and the sum is truncated to a
            // byte; byte n−1 must equal that value.
            Assert.Equal((byte)Frame.Skip(1).Take(Frame.Count - 2).Sum(Value => Value), Frame[Frame.Count - 1]);
            // The text is everything between the four-byte header and the final checksum byte.
            return new string(Frame.Skip(4).Take(Frame.Count - 5).Select(Value => (char)Value).ToArray());
        }

        /// <summary>
        /// Sends a device frame: flag, modem mode, version 3, 99 and '$' (the five bytes the server
        /// skips), the text, the checksum of all but the flag (plus Checksum_Error), every byte escaped.
        /// </summary>
        private void Send_Reply(byte[] Text, byte Checksum_Error)
        {
            List<byte> Data = new List<byte> { (byte)Version_Requested_Enum.Do_Not_Need_Ack, (byte)DnD_Protocol_Type_Enum.Send_Command_Modem_Mode, (byte)Version_Protocol_Enum.Ver_3_Other_Message, 99, (byte)'$' };
            Data.AddRange(Text);
            // The sum covers '$' and the text but not the flag. The byte cast wraps it modulo 256,
            // and Checksum_Error adds its offset before that wrap.
            Data.Add((byte)(Data.Skip(1).Sum(Value => Value) + Checksum_Error));
            List<byte> Wire = new List<byte> { (byte)DLE_Codes_Enum.STX };
            foreach (byte Value in Data)
            {
                // DLE is escaped as DLE DLE, since the last step writes a DLE unchanged.
                if (Value == (byte)DLE_Codes_Enum.STX || Value == (byte)DLE_Codes_Enum.ETX || Value == (byte)DLE_Codes_Enum.DLE)
                {
                    Wire.Add((byte)DLE_Codes_Enum.DLE);
                }
                Wire.Add(Value == (byte)DLE_Codes_Enum.STX ? (byte)DLE_Codes_Enum.STX_PADDED : Value == (byte)DLE_Codes_Enum.ETX ? (byte)DLE_Codes_Enum.ETX_PADDED : Value);
            }
            Wire.Add((byte)DLE_Codes_Enum.ETX);
            Device.Write(Wire.ToArray(), 0, Wire.Count);
        }
    }
}
