/*
 * Tests the program's TCP server over loopback, with a TcpClient acting as the device.
 * TCP_Server_Domain builds one AppDomain per test class and initialises Commands_Manager and
 * Client_Service inside it. Each test passes its body to On_Started_Server, which stores the body
 * in the domain's data and runs Run_Test_On_Started_Server there. That runner picks a free port,
 * starts the server, runs the body and stops the server even if the body throws. Bodies read the
 * static Port set by the runner, and use Frame, Send, Read_Line and Wait_Until to build
 * checksummed frames, exchange lines and poll for server state for up to five seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    /// <summary>
    /// The program's TCP server, started as Form1 starts it, in a domain of its own: its entry is an
    /// empty exe in a temporary folder, beside which AppSettings puts the log file, and its static
    /// Client_Service and Commands_Manager are apart from the other tests'.
    /// </summary>
    public class TCP_Server_Domain : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder: created by the constructor and deleted with all its
        /// contents by Dispose.
        /// </summary>
        public readonly string Directory_Name = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly AppDomain Domain;

        public TCP_Server_Domain()
        {
            Directory.CreateDirectory(Directory_Name);
            // The new domain reuses the current domain's setup information, so it can load the
            // same test and program assemblies.
            Domain = AppDomain.CreateDomain("TCP_Server", null, AppDomain.CurrentDomain.SetupInformation);
            // Runs before the callback below, so the Init calls there already see the empty exe as
            // this domain's entry.
            Domain.ExecuteAssembly(Server_Clients_Manager_Tests.Make_Empty_Exe(Directory_Name));
            // DoCallBack runs the lambda inside the new domain, so the statics it initialises
            // belong to that domain and not to the test runner's.
            Domain.DoCallBack(() =>
            {
                Commands_Manager.Init();
                // If this returns false, the fixture's constructor throws and every test in the
                // class fails.
                Assert.True(Client_Service.Init_Client_Service());
                // The pool is shared by the whole test process, where every started window's service also holds
                // its never-ending loops: enough threads so that this server's loops start at once.
                ThreadPool.SetMinThreads(100, 100);
            });
        }

        // The domain is not unloaded: its server threads never end, and Mono's unload can then hang
        // while another domain runs a window.
        public void Dispose()
        {
            Directory.Delete(Directory_Name, true);
        }
    }

    /// <summary>
    /// Each test runs in the server's domain on a server started on a free loopback port; a
    /// TcpClient plays the device.
    /// </summary>
    // Not beside the windows' tests: each started window's service resets the pool's thread minimum.
    [Collection("Commands_Manager")]
    public class TCP_Server_Tests : IClassFixture<TCP_Server_Domain>
    {
        /// <summary>
        /// A shared run of '#'-terminated fields that follows the type and reference number in
        /// device frames; Valid_Frames_Become_Messages_Raw_Traffic_And_Log_Lines checks several of
        /// these fields after parsing, so any change here must be matched in those assertions.
        /// </summary>
        internal const string TRANSPORT = "14/12/2026 10:00:00#5#14/12/2026 10:00:00#1#1#0#32.100000#034.800000#90#7#-70#425#100#2001#12.450#87.500#";
        private readonly AppDomain Domain;
        // Set in the server's domain for each test.
        private static ushort Port;

        public TCP_Server_Tests(TCP_Server_Domain Server_Domain)
        {
            Domain = Server_Domain.Domain;
        }

        /// <summary>
        /// The body cannot be passed to DoCallBack with arguments, so it travels under the key
        /// "Test" and is read back by the runner inside the server's domain.
        /// </summary>
        private void On_Started_Server(CrossAppDomainDelegate Test)
        {
            Domain.SetData("Test", Test);
            Domain.DoCallBack(Run_Test_On_Started_Server);
        }

        // In the server's domain. Assertion exceptions cannot cross domains, so their text does.
        private static void Run_Test_On_Started_Server()
        {
            try
            {
                // Port 0 lets the operating system choose a free port. The probe is stopped
                // straight away so the server can bind the same number.
                TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
                Probe.Start();
                Port = (ushort)((IPEndPoint)Probe.LocalEndpoint).Port;
                Probe.Stop();
                Assert.True(Client_Service.Start_TCP_Server(Port));
                // The inner finally stops the server even when the body fails, so the next test
                // can start its own server.
                try
                {
                    ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("Test"))();
                }
                finally
                {
                    Client_Service.Stop_TCP_Server();
                }
            }
            catch (Exception E)
            {
                // A plain Exception carrying the full text, stack trace included, is thrown back
                // across the domain boundary in place of the original.
                throw new Exception(E.ToString());
            }
        }

        // "$SLU" + payload + "*" + the 8-bit sum of "SLU" and the payload.
        internal static string Frame(string Payload)
        {
            // The byte sum wraps modulo 256. For example, "SLU" sums to 83+76+85=244, and a
            // payload of "1" adds 49: 293 wraps to 37, written as "25".
            byte Sum = 0;
            foreach (char C in "SLU" + Payload)
            {
                Sum += (byte)C;
            }
            // Two uppercase hex digits, then CRLF, which Read_Line needs in order to end the line.
            return "$SLU" + Payload + "*" + Sum.ToString("X2") + "\r\n";
        }

        private static TcpClient Connect_Device(ushort Port)
        {
            TcpClient Device = new TcpClient("127.0.0.1", Port);
            // Five seconds, so a missing reply makes the read fail instead of hanging the test.
            Device.ReceiveTimeout = 5000;
            return Device;
        }

        private static void Send(TcpClient Device, string Data)
        {
            // ASCII encoding turns any char above 127 into '?'; every frame sent here is plain
            // ASCII.
            byte[] Bytes = Encoding.ASCII.GetBytes(Data);
            Device.GetStream().Write(Bytes, 0, Bytes.Length);
        }

        private static string Read_Line(TcpClient Device)
        {
            StringBuilder Line = new StringBuilder();
            // Reads one byte at a time until '\n' and keeps the CRLF in the result. At end of
            // stream it returns whatever it has, which may be empty. Each byte becomes exactly one
            // char, so the firmware test can rebuild the raw bytes.
            while (Line.Length == 0 || Line[Line.Length - 1] != '\n')
            {
                int B = Device.GetStream().ReadByte();
                if (B < 0)
                {
                    break;
                }
                Line.Append((char)B);
            }
            return Line.ToString();
        }

        /// <summary>
        /// The condition is checked at least once, then every 20 ms. Returns false once more than
        /// 5000 ms have passed.
        /// </summary>
        private static bool Wait_Until(Func<bool> Condition)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            while (Condition() == false)
            {
                if (Watch.ElapsedMilliseconds > 5000)
                {
                    return false;
                }
                Thread.Sleep(20);
            }
            return true;
        }

        [Fact]
        public void Device_Is_Counted_And_Gets_The_Replies_Each_Frame_Type_Asks_For()
        {
            On_Started_Server(() =>
            {
                string IMEI = "356000000000001";
                using (TcpClient Device = Connect_Device(Port))
                {
                    // The server counts the connection on its own threads, so the test polls
                    // rather than checking once.
                    Assert.True(Wait_Until(() => Client_Service.Get_Total_Connected_Clients() == 1));

                    Send(Device, "<\r\n");
                    Assert.Equal(">\r\n", Read_Line(Device));

                    Send(Device, Frame(IMEI + ",101,5"));
                    // The reply must echo the IMEI, type 101, any number, the reference 5 and then
                    // 0.
                    Assert.Matches(@"^\$SRV" + IMEI + @",101,\d+,5,0\*[0-9A-F]{2}\r\n$", Read_Line(Device));

                    Send(Device, Frame(IMEI + ",6,17," + TRANSPORT + "5#1#"));
                    // A type 6 frame with reference 17 is answered with type 02, the same
                    // reference and 1.
                    Assert.Matches(@"^\$SRV" + IMEI + @",02,\d+,17,1\*[0-9A-F]{2}\r\n$", Read_Line(Device));

                    // ACK, parameter reply and a frame with a wrong checksum get nothing: the next
                    // line is the reply to the keep-alive sent after them.
                    Send(Device, Frame(IMEI + ",2,18," + TRANSPORT + "10#999#1#0#"));
                    Send(Device, Frame(IMEI + ",3,19," + TRANSPORT + "1#50#30#"));
                    // Replace edits the payload after Frame has computed the checksum, so the sum
                    // no longer matches: the character '1' becomes '0', and the real sum drops by
                    // one.
                    Send(Device, Frame(IMEI + ",6,20," + TRANSPORT + "5#1#").Replace("#5#1#*", "#5#0#*"));
                    Send(Device, "<\r\n");
                    Assert.Equal(">\r\n", Read_Line(Device));
                }
            });
        }

        [Fact]
        public void Valid_Frames_Become_Messages_Raw_Traffic_And_Log_Lines()
        {
            On_Started_Server(() =>
            {
                string IMEI = "356000000000002";
                string Event_Frame = Frame(IMEI + ",6,17," + TRANSPORT + "5#1#");
                List<object> Messages = new List<object>();
                List<Server_Row_Data_Object> Rows = new List<Server_Row_Data_Object>();
                using (TcpClient Device = Connect_Device(Port))
                {
                    // The same mismatched-checksum form with reference 16. Assert.Single below
                    // shows that it produced no message.
                    Send(Device, Frame(IMEI + ",6,16," + TRANSPORT + "5#1#").Replace("#5#1#*", "#5#0#*"));
                    Send(Device, Event_Frame);
                    // The reply to the reference 17 frame, kept so it can be compared with the
                    // sent-traffic row and the log.
                    string ACK_Frame = Read_Line(Device);

                    Assert.True(Wait_Until(() =>
                    {
                        // Results from every poll are added up, so items returned by an earlier
                        // poll are kept.
                        Messages.AddRange(Client_Service.Get_New_Messages_Recieved_From_Client());
                        Rows.AddRange(Client_Service.Get_Server_Row_Data(100));
                        return Messages.Count > 0 && Rows.Any(R => R.Is_Data_Recieved == false);
                    }));

                    Server_Message Message = (Server_Message)Assert.Single(Messages);
                    Assert.Equal(IMEI, Message.Device_IMEI);
                    Assert.Equal(6, Message.Message_Type);
                    Assert.Equal(17u, Message.Message_Reference_Number);
                    // The stored raw text is the frame without its trailing CRLF.
                    Assert.Equal(Event_Frame.TrimEnd(), Message.Message_Row_Data);
                    // Only the year is compared, because the timestamp comes from the clock, not
                    // from the frame.
                    Assert.Equal(DateTime.Now.Year, Message.Message_TimeStamp.Year);
                    Assert.Equal(10, Message.EDT.Hour);
                    Assert.Equal(5, Convert.ToInt32(Message.EID));
                    Assert.Equal(32.1m, Convert.ToDecimal(Message.LAT));
                    Assert.Equal(-70, Convert.ToInt32(Message.CSS));
                    Assert.Equal(87.5m, Convert.ToDecimal(Message.PBAT));
                    Ignition_Event Details = Assert.IsType<Ignition_Event>((object)Message.Message_Details);
                    Assert.Equal(1, (byte)Details.Ignition_New_State);

                    // Received rows need only contain the frame, but the sent row must equal the
                    // reply exactly, CRLF included.
                    Assert.Contains(Rows, R => R.Is_Data_Recieved && R.Message_Data.Contains(Event_Frame));
                    Assert.Contains(Rows, R => R.Is_Data_Recieved == false && R.Message_Data == ACK_Frame);

                    string Log_File = AppSettings.Get_Log_File_Name_And_Location();
                    Assert.True(Wait_Until(() =>
                    {
                        // FileShare.ReadWrite lets this reader open the file while the server's
                        // writer may still hold it open.
                        using (StreamReader Reader = new StreamReader(new FileStream(Log_File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        {
                            string Log = Reader.ReadToEnd();
                            // The frame is searched for with its CRLF trimmed, the reply with its
                            // CRLF kept, and each is preceded by a space.
                            return Log.Contains(" " + Event_Frame.TrimEnd()) && Log.Contains(" " + ACK_Frame);
                        }
                    }));
                }
            });
        }

        [Fact]
        public void Queued_Command_Goes_Out_After_Handshake_Is_Resent_And_Finished_By_ACK()
        {
            On_Started_Server(() =>
            {
                string IMEI = "356000000000003";
                // Both commands are queued before the device connects. The test takes Commands[0]
                // as the first one to be sent.
                Assert.True(Commands_Manager.Add_Request_Device_Location_Message(IMEI));
                Assert.True(Commands_Manager.Add_Delete_Parking_DB_Message(IMEI));
                List<Command_To_Send_To_Device_Object> Commands = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI(IMEI);
                using (TcpClient Device = Connect_Device(Port))
                {
                    // Raised to 15 seconds, because the resend is expected about ten seconds after
                    // the first send.
                    Device.ReceiveTimeout = 15000;
                    Stopwatch Watch = Stopwatch.StartNew();
                    Send(Device, Frame(IMEI + ",101,1"));
                    Assert.Contains(",101,", Read_Line(Device));

                    Assert.Equal(Commands[0].String_Command_Data, Read_Line(Device));
                    // The first command must arrive between 300 and 2000 ms after the handshake
                    // was sent.
                    Assert.InRange(Watch.ElapsedMilliseconds, 300, 2000);
                    Assert.True(Wait_Until(() => Commands[0].Command_Status == Command_To_Send_Status_Enum.Command_Sent_Wait_For_Response));

                    Assert.Equal(Commands[0].String_Command_Data, Read_Line(Device));
                    // With no ACK, the same command is sent again, 10300 to 14000 ms after the
                    // handshake.
                    Assert.InRange(Watch.ElapsedMilliseconds, 10300, 14000);

                    // The ACK finishes the command and frees the send slot: the next command follows.
                    Send(Device, Frame(IMEI + ",2,2," + TRANSPORT + "10#" + Commands[0].Command_Reference_Number + "#1#0#"));
                    Assert.Equal(Commands[1].String_Command_Data, Read_Line(Device));
                    // Checked only after the next command has been read, by which time the ACK has
                    // been handled.
                    Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK, Commands[0].Command_Status);
                }
            });
        }

        [Fact]
        public void Parameter_And_Version_Replies_Finish_Their_Commands_And_Free_The_Send_Slot()
        {
            On_Started_Server(() =>
            {
                string IMEI = "356000000000004";
                // Queues a read of parameter 50; the reply sent below names 50 in its '#' fields.
                Assert.True(Commands_Manager.Add_Read_Parameter_From_Device_Message(IMEI, 50));
                Assert.True(Commands_Manager.Add_Read_Version_Message(IMEI));
                List<Command_To_Send_To_Device_Object> Commands = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI(IMEI);
                using (TcpClient Device = Connect_Device(Port))
                {
                    Send(Device, Frame(IMEI + ",101,1"));
                    Assert.Contains(",101,", Read_Line(Device));

                    // The version read goes out only once the parameter reply has finished the first.
                    Assert.Equal(Commands[0].String_Command_Data, Read_Line(Device));
                    Send(Device, Frame(IMEI + ",3,2," + TRANSPORT + "1#50#30#"));
                    Assert.Equal(Commands[1].String_Command_Data, Read_Line(Device));
                    Assert.Equal(Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK, Commands[0].Command_Status);

                    // A type 1 frame carrying a version field. It gets no reply line, so its
                    // effect is polled through the command's status.
                    Send(Device, Frame(IMEI + ",1,3," + TRANSPORT + "7#1.2.3#4#0#"));
                    Assert.True(Wait_Until(() => Commands[1].Command_Status == Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK));
                }
            });
        }

        [Fact]
        public void Firmware_Packets_Reach_The_Device_Byte_For_Byte_And_Its_ACKs_Finish_Them()
        {
            On_Started_Server(() =>
            {
                string IMEI = "356000000000005";
                DFU_Manager_Object DFU_Manager = new DFU_Manager_Object();
                byte Hardware_Type = 0;
                // Parses a generated zip into DFU_Manager; Hardware_Type is filled in by
                // reference.
                Assert.True(BLE_FirmWare_Parser.Try_To_Parse_ZIP_File(BLE_FirmWare_Parser_Tests.Make_ZIP(true, true), true, ref DFU_Manager, ref Hardware_Type));
                foreach (DFU_Packet_Object Packet in DFU_Manager.Commands_List)
                {
                    // One firmware command per packet for this IMEI. The loop below pairs
                    // Commands[i] with Commands_List[i], so both must keep this order.
                    Assert.True(Commands_Manager.Add_Message_To_Send_To_All_Clients(new List<string> { IMEI }, Messages_Types_Enum.FIRMWARE_PACKET_MESSAGE, Packet.Get_Firmware_Packet_Array(), true));
                }
                List<Command_To_Send_To_Device_Object> Commands = Commands_Manager.Get_Device_All_Commands_To_Show_In_GUI(IMEI);
                using (TcpClient Device = Connect_Device(Port))
                {
                    Send(Device, Frame(IMEI + ",101,1"));
                    Assert.Contains(",101,", Read_Line(Device));
                    for (int i = 0; i < Commands.Count; i++)
                    {
                        // The device's unescaping: 16 and 1-5 stand for 13, 10, 0, 17, 19; 16 16, "$$" and "**" for one.
                        string Line = Read_Line(Device);
                        List<byte> Data = new List<byte>();
                        // Starts at 1 to skip the '$'. The loop ends at a '*' that is not followed
                        // by another '*'.
                        int j = 1;
                        for (; Line[j] != '*' || Line[j + 1] == '*'; j++)
                        {
                            // After a 16, a second char other than 16 picks an entry from the
                            // table by its value minus one. Otherwise a doubled 16, '$' or '*'
                            // adds one byte, and j++ skips its twin.
                            if (Line[j] == 16 && Line[j + 1] != 16)
                                Data.Add(new byte[] { 13, 10, 0, 17, 19 }[Line[++j] - 1]);
                            else
                                Data.Add((byte)Line[(Line[j] == 16 || Line[j] == '$' || Line[j] == '*') ? j++ : j]);
                        }
                        // The expected unescaped body is "SRV", the IMEI, ",104,", the command's
                        // reference and a comma, followed by the packet's bytes.
                        byte[] Header = Encoding.ASCII.GetBytes("SRV" + IMEI + ",104," + Commands[i].Command_Reference_Number + ",");
                        Assert.Equal(Header.Concat(DFU_Manager.Commands_List[i].Get_Firmware_Packet_Array()), Data);
                        // j rests on the closing '*'. What follows must be the low byte of the sum
                        // of the unescaped bytes, in hex, then CRLF.
                        Assert.Equal((Data.Sum(B => (int)B) & 0xFF).ToString("X2") + "\r\n", Line.Substring(j + 1));
                        // Each packet is ACKed with reference numbers starting at 2, and the next
                        // packet is read only after that ACK.
                        Send(Device, Frame(IMEI + ",2," + (i + 2) + "," + TRANSPORT + "10#" + Commands[i].Command_Reference_Number + "#0#0#"));
                    }
                    Assert.True(Wait_Until(() => Commands.All(Command => Command.Command_Status == Command_To_Send_Status_Enum.Finish_To_Send_And_Get_ACK)));
                }
            });
        }

        [Fact]
        public void A_Device_Whose_Cycle_Is_Held_Up_Holds_Up_Only_Its_Own_Worker_Which_Closes_It_If_The_Server_Stopped_Meanwhile()
        {
            On_Started_Server(() =>
            {
                // A cycle hands its lines to the log queue, which the log writer holds while it writes
                // them to the file: here the test holds it, as a slow disk would.
                object Log_Queue = typeof(Log_File_Manager).GetField("Log_Manager_Messages_Queue", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                using (TcpClient Held_Device = Connect_Device(Port))
                using (TcpClient Device = Connect_Device(Port))
                {
                    Assert.True(Wait_Until(() => Client_Service.Get_Total_Connected_Clients() == 2));
                    // Taken only after both connections are counted, so the connect handling
                    // itself is not held up.
                    Monitor.Enter(Log_Queue);
                    try
                    {
                        // Its reply is written before the cycle hands on its log lines, and waits.
                        Send(Held_Device, Frame("356000000000006,101,1"));
                        // Poll's timeout is in microseconds: 5,000,000 is five seconds. It returns
                        // true once the reply can be read.
                        Assert.True(Held_Device.Client.Poll(5000000, SelectMode.SelectRead));

                        Send(Device, Frame("356000000000007,101,1"));
                        // The second device still gets its reply while the first device's cycle
                        // waits on the queue.
                        Assert.True(Device.Client.Poll(5000000, SelectMode.SelectRead));

                        // The server stops while both cycles wait: each device is closed as its cycle ends.
                        Assert.True(Client_Service.Stop_TCP_Server());
                    }
                    finally
                    {
                        // Releasing the queue lets both cycles finish, and the closing of each
                        // device is checked below.
                        Monitor.Exit(Log_Queue);
                    }
                    foreach (TcpClient Each in new[] { Held_Device, Device })
                    {
                        Assert.Contains(",101,", Read_Line(Each));
                        // After the reply line, Poll reports readable at end of stream, and
                        // ReadByte returning -1 shows the server closed the socket.
                        Assert.True(Each.Client.Poll(5000000, SelectMode.SelectRead));
                        Assert.Equal(-1, Each.GetStream().ReadByte());
                    }
                }
            });
        }

        [Fact]
        public void Stop_Closes_The_Clients_And_The_Port()
        {
            On_Started_Server(() =>
            {
                using (TcpClient Device = Connect_Device(Port))
                {
                    Assert.True(Wait_Until(() => Client_Service.Get_Total_Connected_Clients() == 1));

                    Assert.True(Client_Service.Stop_TCP_Server());

                    // Zero right after Stop returns, with no waiting.
                    Assert.Equal(0, Client_Service.Get_Total_Connected_Clients());
                    Assert.Equal(-1, Device.GetStream().ReadByte());
                    // Connecting fails because Stop closed the listening port.
                    Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", Port));
                }
            });
        }
    }
}
