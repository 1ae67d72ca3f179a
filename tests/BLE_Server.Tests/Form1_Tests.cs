/*
 * Runs the real BLE_Server program in-process and checks its main window. It covers the start-up
 * state, the TCP and serial servers with their connection labels, the message type filter,
 * black-box packet assembly and the event details grid. It also saves a log, replays it on a fresh
 * start, and follows Bluetooth adaptor messages into their grids. Each test starts the program
 * through On_Running_Program, which runs Program.Main on its own STA thread, hands the window to
 * the check once it is idle, then closes it. Input that a live device or a modal dialog would
 * bring is fed by calling private methods by reflection, and timer ticks are called directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BLE_Server;
using BLE_Server.BLE2LIN;
using BLE2Lin_PC_Interface;
using Xunit;

namespace BLE_Server.Tests
{
    // Form1's start-up uses Commands_Manager, which is static.
    [Collection("Commands_Manager")]
    public class Form1_Tests
    {
        // Runs the program as it starts (Program.Main on an STA thread, so On_Load fills the window), runs the check
        // once the window is idle, then closes it. Main also makes BLE_Server.exe the entry assembly, beside which the
        // settings file is kept.
        private static void On_Running_Program(Action<Form1> Check)
        {
            // Set on the program thread and read only after Join, which orders the write before
            // the read.
            Exception Error = null;
            Thread Program_Thread = new Thread(() =>
            {
                // Declared before it is assigned so the lambda can unsubscribe itself.
                EventHandler On_Idle = null;
                On_Idle = (sender, e) =>
                {
                    // Removed at once so the check runs on the first idle only, since Idle is
                    // raised again after each batch of window messages.
                    Application.Idle -= On_Idle;
                    // Single fails if the program opened no Form1 or more than one.
                    Form1 Form = Application.OpenForms.OfType<Form1>().Single();
                    try
                    {
                        Check(Form);
                    }
                    catch (Exception E)
                    {
                        // Kept rather than thrown so the window still closes and the message loop
                        // ends.
                        Error = E;
                    }
                    // Closing the main form ends the message loop Main runs, so ExecuteAssembly
                    // returns.
                    Form.Close();
                };
                Application.Idle += On_Idle;
                try
                {
                    // Runs the assembly's entry point on this thread and blocks until it returns.
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(Form1).Assembly.Location);
                }
                catch (Exception E)
                {
                    // A failure of the check takes precedence over any exception raised later
                    // while the program ends.
                    Error = Error ?? E;
                }
            });
            // Windows Forms needs a single-threaded apartment, and the state must be set before
            // Start.
            Program_Thread.SetApartmentState(ApartmentState.STA);
            Program_Thread.Start();
            Program_Thread.Join();
            // Rethrown on the test thread with its original stack trace.
            if (Error != null)
                ExceptionDispatchInfo.Capture(Error).Throw();
        }

        private static T Control_Of<T>(Form1 Form, string Name) where T : Control
        {
            // Searches nested containers too; Single fails on no match or on two controls sharing
            // the name.
            return (T)Form.Controls.Find(Name, true).Single();
        }

        // Messages reach these window rules only from a live device or a log file chosen in a modal dialog,
        // so the tests call the private methods by reflection.
        private static object Call(Form1 Form, string Method, params object[] Args)
        {
            // If no such private instance method exists, GetMethod returns null and the call fails
            // with a NullReferenceException. An exception inside the method arrives wrapped in
            // TargetInvocationException.
            return typeof(Form1).GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, Args);
        }

        private static Server_Message Message_Of(string IMEI, byte Type, object Details)
        {
            // The raw data names the IMEI so a test can find it again in the details grid.
            return new Server_Message { Device_IMEI = IMEI, Message_Type = Type, Message_Row_Data = "raw " + IMEI, Message_TimeStamp = new TimeStamp_Object(), Message_Details = Details };
        }

        [Fact]
        public void Load_Shows_Version_Parameters_And_All_Servers_Off()
        {
            On_Running_Program(Form =>
            {
                Assert.Equal("BLE Server Version 2.1.0", Form.Text);

                DataGridView Parameters_Grid = Control_Of<DataGridView>(Form, "Parameters_Grid");
                // One row for each application parameter, in list order, with the ID in the first
                // cell and the value in the third.
                Assert.Equal(AppSettings.Application_Parameters_List.Count, Parameters_Grid.RowCount);
                for (int i = 0; i < Parameters_Grid.RowCount; i++)
                {
                    Assert.Equal(AppSettings.Application_Parameters_List[i].Parameter_ID.ToString(), Parameters_Grid.Rows[i].Cells[0].Value);
                    Assert.Equal(AppSettings.Application_Parameters_List[i].Parameter_Value, Parameters_Grid.Rows[i].Cells[2].Value);
                }

                Assert.Equal("Start TCP Server", Control_Of<Button>(Form, "Start_TCP_Server_Button").Text);
                Assert.True(Control_Of<Button>(Form, "Start_Serial_Server_Button").Enabled);
                // Tracking mode and Bluetooth scan start disabled while no server runs.
                Assert.False(Control_Of<Button>(Form, "Start_Tracking_Mode_button").Enabled);
                Assert.False(Control_Of<Button>(Form, "Start_Bluetooth_Scan_Button").Enabled);
                Assert.Equal("Server Status: Server Is Off", Control_Of<Label>(Form, "Server_Status_Label").Text);
                Assert.Equal("Disconnected", Control_Of<Label>(Form, "Device_Connected_To_Server_Label").Text);
                // All eight filter items start checked, so every type is shown.
                Assert.Equal(8, Control_Of<CheckedListBox>(Form, "Messages_Types_Filter").CheckedItems.Count);
                Assert.Equal("View All Clients Messages", Control_Of<ComboBox>(Form, "Clients_IDs_Filter_ComboBox").Text);
            });
        }

        [Fact]
        public void TCP_Server_Starts_On_The_Port_Box_Port_Counts_A_Device_And_Stops_Disconnected_In_Red()
        {
            On_Running_Program(Form =>
            {
                // Binding port 0 lets the system pick a free port; the listener is then stopped so
                // the window's server can bind it.
                TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
                Probe.Start();
                int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
                Probe.Stop();
                Button Start = Control_Of<Button>(Form, "Start_TCP_Server_Button");
                Label Connected = Control_Of<Label>(Form, "Device_Connected_To_Server_Label");

                // The server takes its port from this box when the button is clicked.
                Control_Of<NumericUpDown>(Form, "Server_Port_Numeric").Value = Port;
                Start.PerformClick();
                using (TcpClient Device = new TcpClient("127.0.0.1", Port))
                {
                    Stopwatch Watch = Stopwatch.StartNew();
                    // The tick refreshes the count label. It is called by hand because the check
                    // holds the UI thread, so the window's timer cannot fire. The server has up to
                    // 5 seconds to accept the client.
                    while (Connected.Text != "1 Devices Connected" && Watch.ElapsedMilliseconds < 5000)
                    {
                        Call(Form, "On_Refresh_Data_Timer_Tick", null, EventArgs.Empty);
                        Thread.Sleep(20);
                    }
                    // Green goes with a connected count; if the wait ran out, this assert fails.
                    Assert.Equal(Color.LimeGreen, Connected.ForeColor);
                    // The Bluetooth adaptor disconnecting meanwhile leaves the serial server locked out.
                    Call(Form, "Set_App_GUI", Set_GUI_Options_Enum.Set_GUI_While_Bluetooth_Server_Is_Not_Active);
                    // Set_App_GUI with this option disables the serial start button even while the
                    // TCP server runs.
                    Assert.False(Control_Of<Button>(Form, "Start_Serial_Server_Button").Enabled);

                    // The count is no longer refreshed once the server is off.
                    Start.PerformClick();
                    // The second click stops the server and restores the button text.
                    Assert.Equal("Start TCP Server", Start.Text);
                    Assert.Equal("Disconnected", Connected.Text);
                    Assert.Equal(Color.Red, Connected.ForeColor);
                }
            });
        }

        [Fact]
        public void Each_Filter_Item_Hides_Only_Its_Own_Message_Type()
        {
            // Item i of the filter list matches Types[i] and Texts[i].
            Messages_Types_Enum[] Types = { Messages_Types_Enum.DEVICE_VERSION_MESSAGE, Messages_Types_Enum.ACK_MESSAGE, Messages_Types_Enum.PARAMETER_REQUEST_MESSAGE,
                                            Messages_Types_Enum.EVENT_MESSAGE, Messages_Types_Enum.HANDSHAKE_MESSAGE, Messages_Types_Enum.PARKING_EVENT_MESSAGE,
                                            Messages_Types_Enum.TRIP_EVENT_MESSAGE, Messages_Types_Enum.DEBUG_MESSAGE };
            string[] Texts = { "Version", "ACK", "Parameter", "Event", "Handshake", "Parking", "Trip", "Debug" };

            On_Running_Program(Form =>
            {
                CheckedListBox Filter = Control_Of<CheckedListBox>(Form, "Messages_Types_Filter");
                for (int Item = 0; Item < Types.Length; Item++)
                {
                    Assert.Equal(Texts[Item], Filter.Items[Item]);
                    // Unchecks only the item under test.
                    for (int i = 0; i < Types.Length; i++)
                        Filter.SetItemChecked(i, i != Item);

                    // Only the unchecked type is refused.
                    for (int i = 0; i < Types.Length; i++)
                        Assert.Equal(i != Item, (bool)Call(Form, "Check_If_Need_To_Add_Message_To_GUI_According_To_Message_Type", (byte)Types[i]));
                    // A type with no filter item is always shown.
                    Assert.True((bool)Call(Form, "Check_If_Need_To_Add_Message_To_GUI_According_To_Message_Type", (byte)Messages_Types_Enum.SAVE_PARAMETER_MESSAGE));
                }
            });
        }

        [Fact]
        public void Last_BlackBox_Packet_Adds_One_Message_With_That_Device_Packets_Once_Each_Then_Starts_Anew()
        {
            // Builds an event message holding one black-box packet with the given number and last
            // flag, where 1 marks the last packet.
            Func<string, ushort, byte, Server_Message> Packet = (IMEI, Number, Is_Last) =>
                Message_Of(IMEI, (byte)Messages_Types_Enum.EVENT_MESSAGE, new Internal_Safety_BlackBox_Data_Packet { Packet_Number = Number, Is_Last_Packet = Is_Last });

            On_Running_Program(Form =>
            {
                Call(Form, "Try_To_Add_BlackBox_Data", Packet("356000000000101", 1, 0));
                // Device 102's packet 7 is never followed by a last packet, so it adds no row.
                Call(Form, "Try_To_Add_BlackBox_Data", Packet("356000000000102", 7, 0));
                // A repeated packet 1 for device 101, which must be kept only once.
                Call(Form, "Try_To_Add_BlackBox_Data", Packet("356000000000101", 1, 0));
                // Packet 2, flagged last, closes device 101's black box and adds its single row.
                Call(Form, "Try_To_Add_BlackBox_Data", Packet("356000000000101", 2, 1));

                DataGridView Grid = Control_Of<DataGridView>(Form, "Grid");
                Assert.Equal(1, Grid.RowCount);
                // The sixth cell holds the Server_Message the row shows.
                Server_Message BlackBox = (Server_Message)Grid.Rows[0].Cells[5].Value;
                Assert.Equal("356000000000101", BlackBox.Device_IMEI);
                // The row carries Extended_BlackBox_Event of Message_Types_Enum, not the event
                // type the packets arrived with.
                Assert.Equal((byte)Message_Types_Enum.Extended_BlackBox_Event, BlackBox.Message_Type);
                Client_BlackBox_Data_Object Details = (Client_BlackBox_Data_Object)BlackBox.Message_Details;
                // Packets 1 and 2 once each and in order, despite the repeated 1.
                Assert.Equal(new ushort[] { 1, 2 }, Details.BlackBox_Packets_List.Select(P => P.Packet_Number));

                // The device's next accident is a black box of its own.
                Call(Form, "Try_To_Add_BlackBox_Data", Packet("356000000000101", 1, 1));
                // The packets already shown were cleared, so this lone last packet makes a
                // one-packet black box.
                Assert.Equal(2, Grid.RowCount);
                Assert.Contains(Grid.Rows.Cast<DataGridViewRow>(), Row => ((Client_BlackBox_Data_Object)((Server_Message)Row.Cells[5].Value).Message_Details).BlackBox_Packets_List.Count == 1);
            });
        }

        [Fact]
        public void Event_Details_Show_All_Global_Fields_Then_The_Event_Rows()
        {
            // One event of each detail type, paired by index with the rows it must add below the
            // global fields.
            object[] Events = { new Internal_Safety_Accident_Event { Accident_Peak_On_X = 11, Accident_Peak_On_Y = 12, Accident_Peak_On_Z = 13 },
                                new Internal_Safety_Maneuver_Event { Maneuver_Time = 250, Maneuver_X_Peak = 21, Maneuver_Y_Peak = 22, Maneuver_Z_Peak = 23 },
                                new Internal_Safety_BlackBox_Data_Packet { Packet_Number = 4, Packet_Samples_List = new System.Collections.Generic.List<Accelerometer_And_Gyro_Sample_Object>() } };
            string[][] Event_Rows = { new[] { "Accident Higest/Lowest Value On X", "11", "Accident Higest/Lowest Value On Y", "12", "Accident Higest/Lowest Value On Z", "13" },
                                      new[] { "Maneuver Time(Miliseconds)", "250", "Maneuver Higest/Lowest Value On X", "21", "Maneuver Higest/Lowest Value On Y", "22", "Maneuver Higest/Lowest Value On Z", "23" },
                                      new[] { "Packet Number", "4" } };

            On_Running_Program(Form =>
            {
                DataGridView Grid = Control_Of<DataGridView>(Form, "Grid");
                DataGridView Details = Control_Of<DataGridView>(Form, "Event_Details_Grid");
                for (int i = 0; i < Events.Length; i++)
                {
                    Call(Form, "Try_To_Add_New_Message_To_GUI", Message_Of("356000000000201", (byte)Messages_Types_Enum.EVENT_MESSAGE, Events[i]));
                    // Selects the newest row, since the details grid shows the current row's
                    // message.
                    Grid.CurrentCell = Grid.Rows[Grid.RowCount - 1].Cells[0];
                    Call(Form, "Show_Event_Details_On_GUI");

                    Assert.Equal("Device IMEI", Details.Rows[1].Cells[0].Value);
                    // Rows 0 to 20 hold the global fields and end with the raw data; the event
                    // rows start at 21.
                    Assert.Equal("Message Original Data", Details.Rows[20].Cells[0].Value);
                    Assert.Equal("raw 356000000000201", Details.Rows[20].Cells[1].Value);
                    // Every added row is filled: none left blank at the end.
                    Assert.All(Details.Rows.Cast<DataGridViewRow>(), Row => Assert.NotNull(Row.Cells[0].Value));
                    string[] Shown = Details.Rows.Cast<DataGridViewRow>().Skip(21).SelectMany(Row => new[] { (string)Row.Cells[0].Value, (string)Row.Cells[1].Value }).ToArray();
                    // With the shown set first, Assert.Subset checks that every expected label and
                    // value appears among the rows from 21 on, in any order.
                    Assert.Subset(Shown.ToHashSet(), Event_Rows[i].ToHashSet());
                }
            });
        }

        [Fact]
        public void Saved_Log_Of_Two_Devices_Replays_On_A_Fresh_Start_Each_Message_Once_With_Its_Details_And_BlackBox()
        {
            // The process id keeps the file name apart between concurrent runs.
            string Log_File = Path.Combine(Path.GetTempPath(), "form1_test_" + Process.GetCurrentProcess().Id + ".Log");
            // Reads private fields of Form1 by name.
            Func<string, FieldInfo> Field = Name => typeof(Form1).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic);
            string[] Device_A = { "5#1#", "12#32.100000#034.800000#14/12/2026 09:00:00#0#", "19#3#1#", "13#100#-200#300#" };
            // Three black-box packets of 20 samples, the last one flagged; sample j of packet k has X = 100 * k + j.
            string[] Device_B = Enumerable.Range(1, 3).Select(k => "15#" + k + "#20#" + (k == 3 ? 1 : 0) + "#" +
                string.Concat(Enumerable.Range(0, 20).Select(j => (100 * k + j) + ",-5,6,7,8,9^")) + "#").ToArray();
            // Raw data and detail type of each live message, for comparison with the replay.
            List<Tuple<string, Type>> Live = new List<Tuple<string, Type>>();

            // Live traffic through the window's TCP server, saved by the window's log writer. Device B's black box makes
            // it known while the file is read; device A is new only in the replay's redraw.
            On_Running_Program(Form =>
            {
                TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
                Probe.Start();
                int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
                Probe.Stop();
                Control_Of<NumericUpDown>(Form, "Server_Port_Numeric").Value = Port;
                Control_Of<Button>(Form, "Start_TCP_Server_Button").PerformClick();
                // The list the window fills from its server, read directly to count arrivals.
                List<Server_Message> Incoming = (List<Server_Message>)Field("Server_Incoming_Messages_List").GetValue(Form);
                // Device B goes first, so its black box is formed during the live run.
                foreach (Tuple<string, string[]> Device in new[] { Tuple.Create("356000000000302", Device_B), Tuple.Create("356000000000301", Device_A) })
                {
                    using (TcpClient Client = new TcpClient("127.0.0.1", Port))
                    {
                        // Waits for the handshake frame, one message per detail frame and, for
                        // device B, one more for its assembled black box: B gives 1 + 3 + 1 = 5
                        // and A gives 1 + 4 = 5, the 10 asserted later.
                        int Expected = Incoming.Count + 1 + Device.Item2.Length + (Device.Item2 == Device_B ? 1 : 0);
                        // A frame with type 101 and reference 1, then one type 6 frame per detail
                        // string, with references counting up from 2.
                        string Frames = TCP_Server_Tests.Frame(Device.Item1 + ",101,1") + string.Concat(Device.Item2.Select((Details, i) => TCP_Server_Tests.Frame(Device.Item1 + ",6," + (i + 2) + "," + TCP_Server_Tests.TRANSPORT + Details)));
                        Client.GetStream().Write(Frames.Select(C => (byte)C).ToArray(), 0, Frames.Length);
                        Stopwatch Watch = Stopwatch.StartNew();
                        // Ticks by hand because the UI thread is held; the client stays connected
                        // until the wait ends.
                        while (Incoming.Count < Expected && Watch.ElapsedMilliseconds < 5000)
                        {
                            Call(Form, "On_Refresh_Data_Timer_Tick", null, EventArgs.Empty);
                            Thread.Sleep(20);
                        }
                    }
                }
                // Stops the server before the log is written, so no message arrives in between.
                Control_Of<Button>(Form, "Start_TCP_Server_Button").PerformClick();
                Live.AddRange(Incoming.Select(Message => Tuple.Create(Message.Message_Row_Data, Message.Message_Details == null ? null : (Type)Message.Message_Details.GetType())));
                // The log writer takes its path from this field instead of from a save dialog.
                Field("SaveFileName").SetValue(Form, Log_File);
                Call(Form, "Save_Events_Log", false);
            });

            // A fresh start replays the file as Open Log File does.
            On_Running_Program(Form =>
            {
                // Clears what the window loaded at start, as opening a log does.
                Call(Form, "Reset_Data_From_GUI");
                List<Server_Message> Incoming = (List<Server_Message>)Field("Server_Incoming_Messages_List").GetValue(Form);
                foreach (string Line in File.ReadAllLines(Log_File))
                {
                    Server_Message Message = LogFile_Utils.Get_Server_Message_From_Log_File(Line);
                    // Lines that do not parse into a message are skipped.
                    if (Message != null)
                    {
                        // Each message passes the black-box step before it joins the list, the
                        // same order the live server used.
                        Call(Form, "Try_To_Add_BlackBox_Data", Message);
                        Incoming.Add(Message);
                    }
                }
                // Redraws the grid from the full list in one pass.
                Call(Form, "Add_All_Messages_To_GUI");

                List<Server_Message> Rows = Control_Of<DataGridView>(Form, "Grid").Rows.Cast<DataGridViewRow>().Select(Row => (Server_Message)Row.Cells[5].Value).ToList();
                Assert.Equal(10, Live.Count);
                // Ten rows: each replayed message once and a single black box, not a second one
                // rebuilt from the replayed packets.
                Assert.Equal(Live.Count, Rows.Count);
                // Apart from black-box rows, the rows match the live messages in order with the
                // same detail types, and each '#' of the raw data is read back as '|'.
                Assert.Equal(Live.Where(Message => Message.Item1 != "Accident BlackBox Data").Select(Message => Tuple.Create(Message.Item1.Replace('#', '|'), Message.Item2)),
                             Rows.Where(Message => Message.Message_Row_Data != "Accident BlackBox Data").Select(Message => Tuple.Create(Message.Message_Row_Data, Message.Message_Details == null ? null : (Type)Message.Message_Details.GetType())));
                Client_BlackBox_Data_Object BlackBox = Assert.Single(Rows.Select(Message => (object)Message.Message_Details).OfType<Client_BlackBox_Data_Object>());
                // X values 100 to 119, 200 to 219, then 300 to 319: all 60 samples of the three
                // packets, in order.
                Assert.Equal(Enumerable.Range(1, 3).SelectMany(k => Enumerable.Range(100 * k, 20)), BlackBox.BlackBox_Packets_List.SelectMany(Packet => Packet.Packet_Samples_List).Select(Sample => (int)Sample.Acc_X_Val));
            });
            File.Delete(Log_File);
        }

        [Fact]
        public void Adaptor_Messages_Land_In_Their_Grids_On_The_Bluetooth_Timer()
        {
            // Uniqe_Device_ID holds the last four bytes of the MAC address.
            BLE_Device_Details Device = new BLE_Device_Details { MAC_Address = new byte[] { 0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0xFF }, MAC_Address_Str = "AA:BB:CC:DD:EE:FF", Uniqe_Device_ID = 0xCCDDEEFF };

            On_Running_Program(Form =>
            {
                // As the library does: its event raised on its own reading thread, then the window's timer ticks.
                Action<object> Raise_And_Tick = Message =>
                {
                    // Reads the library's private static event field and invokes its handlers
                    // directly.
                    BLE2Lin_Processer.Adaptor_Messages_Event_Handler Handler = (BLE2Lin_Processer.Adaptor_Messages_Event_Handler)typeof(BLE2Lin_Processer)
                        .GetField("On_Adaptor_New_Message", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    // Raised on another thread and joined before the tick, so the handlers have
                    // finished when the timer code runs.
                    Thread Reading_Thread = new Thread(() => Handler(Message));
                    Reading_Thread.Start();
                    Reading_Thread.Join();
                    Call(Form, "On_Bluetooth_Timer_Tick", null, EventArgs.Empty);
                };
                DataGridView Adv_Grid = Control_Of<DataGridView>(Form, "Adv_Grid");
                DataGridView Connected_Devices_Grid = Control_Of<DataGridView>(Form, "Connected_Devices_Grid");
                DataGridView Row_Data_Grid = Control_Of<DataGridView>(Form, "Row_Data_Grid");

                Raise_And_Tick(new Advertising_Data_Message { BLE_Device = Device, Rssi = -60, Advertising_Type_Bitmask = 1, Advertising_Data = new List<byte> { 0x02, 0x01, 0x06 } });
                Assert.Equal(1, Adv_Grid.RowCount);
                // Cells 1 to 4 hold the RSSI as text, the MAC string, the connect text, and the
                // advertising bytes in hex, each followed by a space.
                Assert.Equal(new object[] { "-60", "AA:BB:CC:DD:EE:FF", "Connect To Device...", "02 01 06 " }, Adv_Grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Take(4).Select(Cell => Cell.Value));

                Raise_And_Tick(new Device_Connected_Message { BLE_Device = Device });
                // A connection removes the device from the advertising grid and lists it as
                // connected.
                Assert.Equal(0, Adv_Grid.RowCount);
                Assert.Equal(1, Connected_Devices_Grid.RowCount);
                Assert.Equal("AA:BB:CC:DD:EE:FF", Connected_Devices_Grid.Rows[0].Cells[0].Value);

                Raise_And_Tick(new Data_Recieved_Message { BLE_Device = Device, Data = new List<byte> { 0x65, 0x01, 0x2C } });
                Assert.Equal(1, Row_Data_Grid.RowCount);
                // From cell 1: the MAC, the direction, and the data bytes in hex.
                Assert.Equal(new object[] { "AA:BB:CC:DD:EE:FF", "Recieved", "65 01 2C " }, Row_Data_Grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Select(Cell => Cell.Value));
            });
        }

        [Fact]
        public void Serial_Server_Starts_After_A_Failed_Start_Or_A_Lost_Link_Shows_Its_LEDs_And_Stops_With_The_Port_Free()
        {
            // The port is a socat pty pair (the serial_pty shim preloaded lets it open).
            string Port = "/tmp/form1_test_" + Process.GetCurrentProcess().Id;
            // socat links two raw pty ends, one for the window's port and one named _device.
            Process Socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Port + "_device") { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 seconds for the link to appear.
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
                Thread.Sleep(50);
            try
            {
                // Throws at once without the shim, where the button would show a message box.
                new System.IO.Ports.SerialPort(Port + "_device").Open();
                On_Running_Program(Form =>
                {
                    ComboBox Ports = Control_Of<ComboBox>(Form, "Comm_Ports_ComboBox");
                    Button Start = Control_Of<Button>(Form, "Start_Serial_Server_Button");
                    Action Tick = () => Call(Form, "On_Refresh_Data_Timer_Tick", null, EventArgs.Empty);

                    // A failed start leaves its notice (the button would then show a message box).
                    Assert.False(Serial_Communication_Manager.Connect(Port + "_missing"));
                    // The serial server takes its port from the combo box text.
                    Ports.Text = Port;
                    Start.PerformClick();
                    // The tick brings the new state onto the window.
                    Tick();
                    Assert.Equal("Stop Serial Server", Start.Text);
                    Assert.True(Control_Of<Label>(Form, "Led_RX").Visible);

                    // A lost link stops the server; the next click starts it again.
                    Call(Form, "On_New_Notification_Recieved_From_Serial_Comm", new Serial_Communication_Notification(true, true, "Lost"));
                    // The tick shows the stopped state.
                    Tick();
                    Assert.Equal("Start Serial Server", Start.Text);
                    Start.PerformClick();
                    Assert.Equal("Stop Serial Server", Start.Text);

                    Start.PerformClick();
                    Assert.Equal("Start Serial Server", Start.Text);
                    // Stopping re-enables the port choice and the raw data grid and hides the
                    // LEDs.
                    Assert.True(Ports.Enabled);
                    Assert.True(Control_Of<DataGridView>(Form, "Row_Data_Grid").Enabled);
                    Assert.False(Control_Of<Label>(Form, "Led_RX").Visible);
                });
            }
            finally
            {
                // Runs even when the test fails: socat ends and both links are removed.
                Socat.Kill();
                Socat.WaitForExit();
                File.Delete(Port);
                File.Delete(Port + "_device");
            }
        }
    }
}
