namespace BLE_Server
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.components = new System.ComponentModel.Container();
            this.Server_Control_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Start_TCP_Server_Button = new System.Windows.Forms.Button();
            this.Server_Port_Label = new System.Windows.Forms.Label();
            this.Server_Port_Numeric = new System.Windows.Forms.NumericUpDown();
            this.Start_Serial_Server_Button = new System.Windows.Forms.Button();
            this.Comm_Port_Label = new System.Windows.Forms.Label();
            this.Comm_Ports_ComboBox = new System.Windows.Forms.ComboBox();
            this.Start_Stop_Bluetooth_Monitor_Button = new System.Windows.Forms.Button();
            this.Led_RX = new System.Windows.Forms.Label();
            this.Led_TX = new System.Windows.Forms.Label();
            this.Exit_Button = new System.Windows.Forms.Button();
            this.Status_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Server_Status_Label = new System.Windows.Forms.Label();
            this.Device_Connected_To_Server_Label = new System.Windows.Forms.Label();
            this.Total_Messages_Recieved_Label = new System.Windows.Forms.Label();
            this.Total_Errors_Label = new System.Windows.Forms.Label();
            this.Main_Tab_Control = new System.Windows.Forms.TabControl();
            this.Events_Tab_Page = new System.Windows.Forms.TabPage();
            this.Events_Split_Container = new System.Windows.Forms.SplitContainer();
            this.Grid = new System.Windows.Forms.DataGridView();
            this.Grid_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grid_IMEI_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grid_Reference_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grid_Type_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grid_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grid_Message_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Events_Buttons_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Scroll_CheckBox = new System.Windows.Forms.CheckBox();
            this.Open_Log_File_Button = new System.Windows.Forms.Button();
            this.Save_Log_File_Button = new System.Windows.Forms.Button();
            this.Erase_Data_Button = new System.Windows.Forms.Button();
            this.Regular_View_Mode_CheckBox = new System.Windows.Forms.CheckBox();
            this.OneAllcheckBox = new System.Windows.Forms.CheckBox();
            this.View_X_CheckBox = new System.Windows.Forms.CheckBox();
            this.View_Y_CheckBox = new System.Windows.Forms.CheckBox();
            this.View_Z_CheckBox = new System.Windows.Forms.CheckBox();
            this.Event_Details_Split_Container = new System.Windows.Forms.SplitContainer();
            this.Event_Details_Grid = new System.Windows.Forms.DataGridView();
            this.Event_Details_Name_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event_Details_Value_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event_Description_GroupBox = new System.Windows.Forms.GroupBox();
            this.Event_Description_Label = new System.Windows.Forms.Label();
            this.Accelerometer_X = new ERM_Acceleration_Ctrl.Chart_Ctrl();
            this.Accelerometer_Y = new ERM_Acceleration_Ctrl.Chart_Ctrl();
            this.Accelerometer_Z = new ERM_Acceleration_Ctrl.Chart_Ctrl();
            this.Filters_Panel = new System.Windows.Forms.Panel();
            this.Server_ClientsList = new System.Windows.Forms.CheckedListBox();
            this.Select_All_Clients_CheckBox = new System.Windows.Forms.CheckBox();
            this.Sort_Clients_List_CheckBox = new System.Windows.Forms.CheckBox();
            this.Server_Clients_Label = new System.Windows.Forms.Label();
            this.Clients_IDs_Filter_ComboBox = new System.Windows.Forms.ComboBox();
            this.Clients_Filter_Label = new System.Windows.Forms.Label();
            this.Messages_Types_Filter = new System.Windows.Forms.CheckedListBox();
            this.Messages_Types_Filter_Label = new System.Windows.Forms.Label();
            this.Parameters_Tab_Page = new System.Windows.Forms.TabPage();
            this.Parameters_Grid = new System.Windows.Forms.DataGridView();
            this.Parameters_ID_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Parameters_Description_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Parameters_Value_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Parameters_Send_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Parameters_Read_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Parameters_Buttons_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Open_Server_Settings_Button = new System.Windows.Forms.Button();
            this.Save_Server_Settings_Button = new System.Windows.Forms.Button();
            this.Save_Server_Default_Settings_Button = new System.Windows.Forms.Button();
            this.Read_All_Settings_Button = new System.Windows.Forms.Button();
            this.Send_All_Settings_Button = new System.Windows.Forms.Button();
            this.Commands_Tab_Page = new System.Windows.Forms.TabPage();
            this.Outgoing_Messages_Grid = new System.Windows.Forms.DataGridView();
            this.Outgoing_IMEI_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Commands_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Sent_OK_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Errors_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Progress_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Last_Send_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_Last_Response_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Outgoing_History_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Commands_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Tracking_Mode_GroupBox = new System.Windows.Forms.GroupBox();
            this.Tracking_Mode_Total_Active_Time_Label = new System.Windows.Forms.Label();
            this.Tracking_Mode_Total_Active_Time_Numeric = new System.Windows.Forms.NumericUpDown();
            this.Tracking_Mode_Time_Interval_Label = new System.Windows.Forms.Label();
            this.Tracking_Mode_Time_Interval_To_Send_Location_Report = new System.Windows.Forms.NumericUpDown();
            this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox = new System.Windows.Forms.CheckBox();
            this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox = new System.Windows.Forms.CheckBox();
            this.Start_Tracking_Mode_button = new System.Windows.Forms.Button();
            this.Moving_Stop_Mode_GroupBox = new System.Windows.Forms.GroupBox();
            this.Moving_Stop_Mode_Total_Active_Time_Label = new System.Windows.Forms.Label();
            this.Moving_Stop_Mode_Total_Active_Time_Numeric = new System.Windows.Forms.NumericUpDown();
            this.Send_Moving_Stop_Events_Immediately_CheckBox = new System.Windows.Forms.CheckBox();
            this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox = new System.Windows.Forms.CheckBox();
            this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox = new System.Windows.Forms.CheckBox();
            this.Start_Moving_Stop_Mode_Button = new System.Windows.Forms.Button();
            this.Device_Commands_GroupBox = new System.Windows.Forms.GroupBox();
            this.Read_Device_Version_Button = new System.Windows.Forms.Button();
            this.Request_Current_Device_Location_Button = new System.Windows.Forms.Button();
            this.Delete_Locations_DB_Button = new System.Windows.Forms.Button();
            this.Prefrom_Reset_To_Device_Button = new System.Windows.Forms.Button();
            this.Turn_Device_Off_Button = new System.Windows.Forms.Button();
            this.Leech_GroupBox = new System.Windows.Forms.GroupBox();
            this.Leech_Command_Disable_Engine_Start_CheckBox = new System.Windows.Forms.CheckBox();
            this.Leech_Command_Activate_Warning_Beeps_CheckBox = new System.Windows.Forms.CheckBox();
            this.Send_Command_To_Leech_Button = new System.Windows.Forms.Button();
            this.Modem_FOTA_GroupBox = new System.Windows.Forms.GroupBox();
            this.Modem_Fota_File_Name_Label = new System.Windows.Forms.Label();
            this.Modem_Fota_File_Name_TextBox = new System.Windows.Forms.TextBox();
            this.Start_Modem_FOTA_Button = new System.Windows.Forms.Button();
            this.Firmware_Tab_Page = new System.Windows.Forms.TabPage();
            this.Choose_Firmware_File_Button = new System.Windows.Forms.Button();
            this.Firmware_File_Result_Text_Box = new System.Windows.Forms.TextBox();
            this.Prefrom_Hardware_Validation_CheckBox = new System.Windows.Forms.CheckBox();
            this.Hardware_Type_Label = new System.Windows.Forms.Label();
            this.Result_DFU_Hardware_Type_Label = new System.Windows.Forms.Label();
            this.Start_Firmware_Update_Button = new System.Windows.Forms.Button();
            this.Server_Row_Data_Tab_Page = new System.Windows.Forms.TabPage();
            this.Debug_View_Grid = new System.Windows.Forms.DataGridView();
            this.Debug_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Debug_Direction_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Debug_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Map_Tab_Page = new System.Windows.Forms.TabPage();
            this.Events_Map_Ctrl = new ERM_Map_Ctrl.ERM_Map_Ctrl();
            this.Bluetooth_Tab_Page = new System.Windows.Forms.TabPage();
            this.Bluetooth_Split_Container = new System.Windows.Forms.SplitContainer();
            this.Adv_GroupBox = new System.Windows.Forms.GroupBox();
            this.Adv_Grid = new System.Windows.Forms.DataGridView();
            this.Adv_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Adv_RSSI_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Adv_MAC_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Adv_Connect_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Adv_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Adv_Device_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bluetooth_Devices_Split_Container = new System.Windows.Forms.SplitContainer();
            this.Connected_Devices_GroupBox = new System.Windows.Forms.GroupBox();
            this.Connected_Devices_Grid = new System.Windows.Forms.DataGridView();
            this.Connected_MAC_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Connected_Info_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Connected_Send_Message_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_Start_Monitor_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_Stop_Monitor_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_Modem_Session_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_GPS_Session_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_Disconnect_Column = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Connected_Device_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Row_Data_GroupBox = new System.Windows.Forms.GroupBox();
            this.Row_Data_Grid = new System.Windows.Forms.DataGridView();
            this.Row_Data_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Row_Data_MAC_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Row_Data_Direction_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Row_Data_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bluetooth_Buttons_Panel = new System.Windows.Forms.FlowLayoutPanel();
            this.Start_Bluetooth_Scan_Button = new System.Windows.Forms.Button();
            this.Stop_Bluetooth_Scan_Button = new System.Windows.Forms.Button();
            this.Disconnect_From_All_Connected_Devices_Button = new System.Windows.Forms.Button();
            this.Bluetooth_Message_TextBox = new System.Windows.Forms.TextBox();
            this.Send_Message_To_All_Devices_Over_Bluetooth_Button = new System.Windows.Forms.Button();
            this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button = new System.Windows.Forms.Button();
            this.Reset_Bluetooth_Data_From_GUI_Button = new System.Windows.Forms.Button();
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox = new System.Windows.Forms.CheckBox();
            this.View_Bluetooth_Row_Data_As_Text_CheckBox = new System.Windows.Forms.CheckBox();
            this.Bluetooth_Adaptor_Version_Label = new System.Windows.Forms.Label();
            this.Images_Array = new System.Windows.Forms.ImageList(this.components);
            this.Refresh_Data_Timer = new System.Windows.Forms.Timer(this.components);
            this.Bluetooth_Timer = new System.Windows.Forms.Timer(this.components);
            this.Server_Clients_List_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.OpenAFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.Server_Control_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Server_Port_Numeric)).BeginInit();
            this.Status_Panel.SuspendLayout();
            this.Main_Tab_Control.SuspendLayout();
            this.Events_Tab_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Events_Split_Container)).BeginInit();
            this.Events_Split_Container.Panel1.SuspendLayout();
            this.Events_Split_Container.Panel2.SuspendLayout();
            this.Events_Split_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.Events_Buttons_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Event_Details_Split_Container)).BeginInit();
            this.Event_Details_Split_Container.Panel1.SuspendLayout();
            this.Event_Details_Split_Container.Panel2.SuspendLayout();
            this.Event_Details_Split_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Event_Details_Grid)).BeginInit();
            this.Event_Description_GroupBox.SuspendLayout();
            this.Filters_Panel.SuspendLayout();
            this.Parameters_Tab_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Parameters_Grid)).BeginInit();
            this.Parameters_Buttons_Panel.SuspendLayout();
            this.Commands_Tab_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Outgoing_Messages_Grid)).BeginInit();
            this.Commands_Panel.SuspendLayout();
            this.Tracking_Mode_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Tracking_Mode_Total_Active_Time_Numeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tracking_Mode_Time_Interval_To_Send_Location_Report)).BeginInit();
            this.Moving_Stop_Mode_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Moving_Stop_Mode_Total_Active_Time_Numeric)).BeginInit();
            this.Device_Commands_GroupBox.SuspendLayout();
            this.Leech_GroupBox.SuspendLayout();
            this.Modem_FOTA_GroupBox.SuspendLayout();
            this.Firmware_Tab_Page.SuspendLayout();
            this.Server_Row_Data_Tab_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Debug_View_Grid)).BeginInit();
            this.Map_Tab_Page.SuspendLayout();
            this.Bluetooth_Tab_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Bluetooth_Split_Container)).BeginInit();
            this.Bluetooth_Split_Container.Panel1.SuspendLayout();
            this.Bluetooth_Split_Container.Panel2.SuspendLayout();
            this.Bluetooth_Split_Container.SuspendLayout();
            this.Adv_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Adv_Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bluetooth_Devices_Split_Container)).BeginInit();
            this.Bluetooth_Devices_Split_Container.Panel1.SuspendLayout();
            this.Bluetooth_Devices_Split_Container.Panel2.SuspendLayout();
            this.Bluetooth_Devices_Split_Container.SuspendLayout();
            this.Connected_Devices_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Connected_Devices_Grid)).BeginInit();
            this.Row_Data_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Row_Data_Grid)).BeginInit();
            this.Bluetooth_Buttons_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Server_Control_Panel
            // 
            this.Server_Control_Panel.AutoSize = true;
            this.Server_Control_Panel.Controls.Add(this.Start_TCP_Server_Button);
            this.Server_Control_Panel.Controls.Add(this.Server_Port_Label);
            this.Server_Control_Panel.Controls.Add(this.Server_Port_Numeric);
            this.Server_Control_Panel.Controls.Add(this.Start_Serial_Server_Button);
            this.Server_Control_Panel.Controls.Add(this.Comm_Port_Label);
            this.Server_Control_Panel.Controls.Add(this.Comm_Ports_ComboBox);
            this.Server_Control_Panel.Controls.Add(this.Start_Stop_Bluetooth_Monitor_Button);
            this.Server_Control_Panel.Controls.Add(this.Led_RX);
            this.Server_Control_Panel.Controls.Add(this.Led_TX);
            this.Server_Control_Panel.Controls.Add(this.Exit_Button);
            this.Server_Control_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server_Control_Panel.Name = "Server_Control_Panel";
            this.Server_Control_Panel.Padding = new System.Windows.Forms.Padding(3);
            // 
            // Start_TCP_Server_Button
            // 
            this.Start_TCP_Server_Button.AutoSize = true;
            this.Start_TCP_Server_Button.Name = "Start_TCP_Server_Button";
            this.Start_TCP_Server_Button.Text = "Start TCP Server";
            this.Start_TCP_Server_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Start_TCP_Server_Button.Click += new System.EventHandler(this.Start_TCP_Server_Button_Click);
            // 
            // Server_Port_Label
            // 
            this.Server_Port_Label.AutoSize = true;
            this.Server_Port_Label.Margin = new System.Windows.Forms.Padding(10, 8, 0, 0);
            this.Server_Port_Label.Name = "Server_Port_Label";
            this.Server_Port_Label.Text = "Port:";
            // 
            // Server_Port_Numeric
            // 
            this.Server_Port_Numeric.Margin = new System.Windows.Forms.Padding(3, 5, 20, 3);
            this.Server_Port_Numeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.Server_Port_Numeric.Name = "Server_Port_Numeric";
            this.Server_Port_Numeric.Size = new System.Drawing.Size(70, 20);
            this.Server_Port_Numeric.Value = new decimal(new int[] { 504, 0, 0, 0 });
            // 
            // Start_Serial_Server_Button
            // 
            this.Start_Serial_Server_Button.AutoSize = true;
            this.Start_Serial_Server_Button.Name = "Start_Serial_Server_Button";
            this.Start_Serial_Server_Button.Text = "Start Serial Server";
            this.Start_Serial_Server_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Start_Serial_Server_Button.Click += new System.EventHandler(this.Start_Serial_Server_Button_Click);
            // 
            // Comm_Port_Label
            // 
            this.Comm_Port_Label.AutoSize = true;
            this.Comm_Port_Label.Margin = new System.Windows.Forms.Padding(10, 8, 0, 0);
            this.Comm_Port_Label.Name = "Comm_Port_Label";
            this.Comm_Port_Label.Text = "COM Port:";
            // 
            // Comm_Ports_ComboBox
            // 
            // Editable, so a port path that is not listed (e.g. a pty link) can be typed.
            this.Comm_Ports_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.Comm_Ports_ComboBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.Comm_Ports_ComboBox.Name = "Comm_Ports_ComboBox";
            this.Comm_Ports_ComboBox.Size = new System.Drawing.Size(150, 21);
            // 
            // Start_Stop_Bluetooth_Monitor_Button
            // 
            this.Start_Stop_Bluetooth_Monitor_Button.AutoSize = true;
            this.Start_Stop_Bluetooth_Monitor_Button.Name = "Start_Stop_Bluetooth_Monitor_Button";
            this.Start_Stop_Bluetooth_Monitor_Button.Text = "Connect To BLE Adaptor";
            this.Start_Stop_Bluetooth_Monitor_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Start_Stop_Bluetooth_Monitor_Button.Click += new System.EventHandler(this.Start_Stop_Bluetooth_Monitor_Button_Click);
            // 
            // Led_RX
            // 
            this.Led_RX.BackColor = System.Drawing.Color.Gray;
            this.Led_RX.Margin = new System.Windows.Forms.Padding(10, 6, 3, 3);
            this.Led_RX.Name = "Led_RX";
            this.Led_RX.Size = new System.Drawing.Size(30, 20);
            this.Led_RX.Text = "RX";
            this.Led_RX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Led_TX
            // 
            this.Led_TX.BackColor = System.Drawing.Color.Gray;
            this.Led_TX.Margin = new System.Windows.Forms.Padding(3, 6, 20, 3);
            this.Led_TX.Name = "Led_TX";
            this.Led_TX.Size = new System.Drawing.Size(30, 20);
            this.Led_TX.Text = "TX";
            this.Led_TX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Exit_Button
            // 
            this.Exit_Button.AutoSize = true;
            this.Exit_Button.Name = "Exit_Button";
            this.Exit_Button.Text = "Exit";
            this.Exit_Button.Click += new System.EventHandler(this.On_Exit_Button_Click);
            // 
            // Status_Panel
            // 
            this.Status_Panel.AutoSize = true;
            this.Status_Panel.Controls.Add(this.Server_Status_Label);
            this.Status_Panel.Controls.Add(this.Device_Connected_To_Server_Label);
            this.Status_Panel.Controls.Add(this.Total_Messages_Recieved_Label);
            this.Status_Panel.Controls.Add(this.Total_Errors_Label);
            this.Status_Panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Status_Panel.Name = "Status_Panel";
            // 
            // Server_Status_Label
            // 
            this.Server_Status_Label.AutoSize = true;
            this.Server_Status_Label.Margin = new System.Windows.Forms.Padding(5, 5, 20, 5);
            this.Server_Status_Label.Name = "Server_Status_Label";
            // 
            // Device_Connected_To_Server_Label
            // 
            this.Device_Connected_To_Server_Label.AutoSize = true;
            this.Device_Connected_To_Server_Label.Margin = new System.Windows.Forms.Padding(5, 5, 20, 5);
            this.Device_Connected_To_Server_Label.Name = "Device_Connected_To_Server_Label";
            // 
            // Total_Messages_Recieved_Label
            // 
            this.Total_Messages_Recieved_Label.AutoSize = true;
            this.Total_Messages_Recieved_Label.Margin = new System.Windows.Forms.Padding(5, 5, 20, 5);
            this.Total_Messages_Recieved_Label.Name = "Total_Messages_Recieved_Label";
            this.Total_Messages_Recieved_Label.Text = "Total Messages Recieved: 0";
            // 
            // Total_Errors_Label
            // 
            this.Total_Errors_Label.AutoSize = true;
            this.Total_Errors_Label.Margin = new System.Windows.Forms.Padding(5, 5, 20, 5);
            this.Total_Errors_Label.Name = "Total_Errors_Label";
            this.Total_Errors_Label.Text = "Total Errors: 0";
            // 
            // Main_Tab_Control
            // 
            this.Main_Tab_Control.Controls.Add(this.Events_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Parameters_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Commands_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Firmware_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Server_Row_Data_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Map_Tab_Page);
            this.Main_Tab_Control.Controls.Add(this.Bluetooth_Tab_Page);
            this.Main_Tab_Control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Main_Tab_Control.Name = "Main_Tab_Control";
            this.Main_Tab_Control.SelectedIndex = 0;
            this.Main_Tab_Control.SelectedIndexChanged += new System.EventHandler(this.On_Tab_Changed);
            // 
            // Events_Tab_Page
            // 
            this.Events_Tab_Page.Controls.Add(this.Events_Split_Container);
            this.Events_Tab_Page.Controls.Add(this.Filters_Panel);
            this.Events_Tab_Page.Name = "Events_Tab_Page";
            this.Events_Tab_Page.Text = "Events";
            // 
            // Events_Split_Container
            // 
            this.Events_Split_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Events_Split_Container.Name = "Events_Split_Container";
            this.Events_Split_Container.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.Events_Split_Container.Panel1.Controls.Add(this.Grid);
            this.Events_Split_Container.Panel1.Controls.Add(this.Events_Buttons_Panel);
            this.Events_Split_Container.Panel2.Controls.Add(this.Event_Details_Split_Container);
            this.Events_Split_Container.Size = new System.Drawing.Size(1030, 640);
            this.Events_Split_Container.SplitterDistance = 300;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Grid_Time_Column,
            this.Grid_IMEI_Column,
            this.Grid_Reference_Column,
            this.Grid_Type_Column,
            this.Grid_Data_Column,
            this.Grid_Message_Column});
            // Dark cells: the code colours each row's text by message type in light colours.
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersVisible = false;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_Events_Grid_Cell_Click);
            // 
            // Grid_Time_Column
            // 
            this.Grid_Time_Column.HeaderText = "Server Time";
            this.Grid_Time_Column.Name = "Grid_Time_Column";
            this.Grid_Time_Column.Width = 150;
            // 
            // Grid_IMEI_Column
            // 
            this.Grid_IMEI_Column.HeaderText = "IMEI";
            this.Grid_IMEI_Column.Name = "Grid_IMEI_Column";
            this.Grid_IMEI_Column.Width = 130;
            // 
            // Grid_Reference_Column
            // 
            this.Grid_Reference_Column.HeaderText = "Ref #";
            this.Grid_Reference_Column.Name = "Grid_Reference_Column";
            this.Grid_Reference_Column.Width = 60;
            // 
            // Grid_Type_Column
            // 
            this.Grid_Type_Column.HeaderText = "Message Type";
            this.Grid_Type_Column.Name = "Grid_Type_Column";
            this.Grid_Type_Column.Width = 180;
            // 
            // Grid_Data_Column
            // 
            this.Grid_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Grid_Data_Column.HeaderText = "Message Data";
            this.Grid_Data_Column.Name = "Grid_Data_Column";
            // 
            // Grid_Message_Column
            // 
            // Holds the Server_Message object of the row.
            this.Grid_Message_Column.HeaderText = "Message";
            this.Grid_Message_Column.Name = "Grid_Message_Column";
            this.Grid_Message_Column.Visible = false;
            // 
            // Events_Buttons_Panel
            // 
            this.Events_Buttons_Panel.AutoSize = true;
            // Dark, as the code writes the X/Y/Z check boxes' text in yellow or in the charts' trace colours.
            this.Events_Buttons_Panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Events_Buttons_Panel.Controls.Add(this.Scroll_CheckBox);
            this.Events_Buttons_Panel.Controls.Add(this.Open_Log_File_Button);
            this.Events_Buttons_Panel.Controls.Add(this.Save_Log_File_Button);
            this.Events_Buttons_Panel.Controls.Add(this.Erase_Data_Button);
            this.Events_Buttons_Panel.Controls.Add(this.Regular_View_Mode_CheckBox);
            this.Events_Buttons_Panel.Controls.Add(this.OneAllcheckBox);
            this.Events_Buttons_Panel.Controls.Add(this.View_X_CheckBox);
            this.Events_Buttons_Panel.Controls.Add(this.View_Y_CheckBox);
            this.Events_Buttons_Panel.Controls.Add(this.View_Z_CheckBox);
            this.Events_Buttons_Panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Events_Buttons_Panel.ForeColor = System.Drawing.Color.White;
            this.Events_Buttons_Panel.Name = "Events_Buttons_Panel";
            // 
            // Scroll_CheckBox
            // 
            this.Scroll_CheckBox.AutoSize = true;
            this.Scroll_CheckBox.Checked = true;
            this.Scroll_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Scroll_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 10, 3);
            this.Scroll_CheckBox.Name = "Scroll_CheckBox";
            this.Scroll_CheckBox.Text = "Auto Scroll";
            // 
            // Open_Log_File_Button
            // 
            this.Open_Log_File_Button.AutoSize = true;
            this.Open_Log_File_Button.Name = "Open_Log_File_Button";
            this.Open_Log_File_Button.Text = "Open Log File";
            this.Open_Log_File_Button.Click += new System.EventHandler(this.Open_Log_File_Button_Click);
            // 
            // Save_Log_File_Button
            // 
            this.Save_Log_File_Button.AutoSize = true;
            this.Save_Log_File_Button.Name = "Save_Log_File_Button";
            this.Save_Log_File_Button.Text = "Save Log File";
            this.Save_Log_File_Button.Click += new System.EventHandler(this.Save_Log_File_Button_Click);
            // 
            // Erase_Data_Button
            // 
            this.Erase_Data_Button.AutoSize = true;
            this.Erase_Data_Button.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.Erase_Data_Button.Name = "Erase_Data_Button";
            this.Erase_Data_Button.Text = "Erase Data";
            this.Erase_Data_Button.Click += new System.EventHandler(this.Erase_Data_Button_Click);
            // 
            // Regular_View_Mode_CheckBox
            // 
            this.Regular_View_Mode_CheckBox.AutoSize = true;
            this.Regular_View_Mode_CheckBox.Checked = true;
            this.Regular_View_Mode_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Regular_View_Mode_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.Regular_View_Mode_CheckBox.Name = "Regular_View_Mode_CheckBox";
            this.Regular_View_Mode_CheckBox.Text = "Regular View Mode";
            this.Regular_View_Mode_CheckBox.CheckedChanged += new System.EventHandler(this.Regular_View_Mode_CheckBox_CheckedChanged);
            // 
            // OneAllcheckBox
            // 
            this.OneAllcheckBox.AutoSize = true;
            this.OneAllcheckBox.Checked = true;
            this.OneAllcheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OneAllcheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.OneAllcheckBox.Name = "OneAllcheckBox";
            this.OneAllcheckBox.Text = "Sync All Charts";
            this.OneAllcheckBox.CheckedChanged += new System.EventHandler(this.OneAllcheckBox_CheckedChanged);
            // 
            // View_X_CheckBox
            // 
            this.View_X_CheckBox.AutoSize = true;
            this.View_X_CheckBox.Checked = true;
            this.View_X_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.View_X_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.View_X_CheckBox.Name = "View_X_CheckBox";
            this.View_X_CheckBox.Text = "X";
            // 
            // View_Y_CheckBox
            // 
            this.View_Y_CheckBox.AutoSize = true;
            this.View_Y_CheckBox.Checked = true;
            this.View_Y_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.View_Y_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.View_Y_CheckBox.Name = "View_Y_CheckBox";
            this.View_Y_CheckBox.Text = "Y";
            // 
            // View_Z_CheckBox
            // 
            this.View_Z_CheckBox.AutoSize = true;
            this.View_Z_CheckBox.Checked = true;
            this.View_Z_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.View_Z_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.View_Z_CheckBox.Name = "View_Z_CheckBox";
            this.View_Z_CheckBox.Text = "Z";
            // 
            // Event_Details_Split_Container
            // 
            this.Event_Details_Split_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Event_Details_Split_Container.Name = "Event_Details_Split_Container";
            this.Event_Details_Split_Container.Panel1.Controls.Add(this.Event_Details_Grid);
            this.Event_Details_Split_Container.Panel1.Controls.Add(this.Event_Description_GroupBox);
            this.Event_Details_Split_Container.Panel2.Controls.Add(this.Accelerometer_X);
            this.Event_Details_Split_Container.Panel2.Controls.Add(this.Accelerometer_Y);
            this.Event_Details_Split_Container.Panel2.Controls.Add(this.Accelerometer_Z);
            // The charts are laid out by On_Resize from this panel's size, so they follow it when the splitter moves too.
            this.Event_Details_Split_Container.Panel2.Resize += new System.EventHandler(this.On_Resize);
            this.Event_Details_Split_Container.Size = new System.Drawing.Size(1030, 336);
            this.Event_Details_Split_Container.SplitterDistance = 480;
            // 
            // Event_Details_Grid
            // 
            this.Event_Details_Grid.AllowUserToAddRows = false;
            this.Event_Details_Grid.AllowUserToDeleteRows = false;
            this.Event_Details_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Event_Details_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Event_Details_Name_Column,
            this.Event_Details_Value_Column});
            this.Event_Details_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Event_Details_Grid.Name = "Event_Details_Grid";
            this.Event_Details_Grid.ReadOnly = true;
            this.Event_Details_Grid.RowHeadersVisible = false;
            // 
            // Event_Details_Name_Column
            // 
            this.Event_Details_Name_Column.HeaderText = "Field";
            this.Event_Details_Name_Column.Name = "Event_Details_Name_Column";
            this.Event_Details_Name_Column.Width = 220;
            // 
            // Event_Details_Value_Column
            // 
            this.Event_Details_Value_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Event_Details_Value_Column.HeaderText = "Value";
            this.Event_Details_Value_Column.Name = "Event_Details_Value_Column";
            // 
            // Event_Description_GroupBox
            // 
            this.Event_Description_GroupBox.Controls.Add(this.Event_Description_Label);
            this.Event_Description_GroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.Event_Description_GroupBox.Name = "Event_Description_GroupBox";
            this.Event_Description_GroupBox.Size = new System.Drawing.Size(480, 55);
            this.Event_Description_GroupBox.Text = "Event Description";
            // 
            // Event_Description_Label
            // 
            // Set_Event_Description centres it by its width, so it sizes itself to its text.
            this.Event_Description_Label.AutoSize = true;
            this.Event_Description_Label.Location = new System.Drawing.Point(240, 30);
            this.Event_Description_Label.Name = "Event_Description_Label";
            // 
            // Accelerometer_X
            // 
            // The chart handlers tell the three charts apart by Name.
            this.Accelerometer_X.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Accelerometer_X.Location = new System.Drawing.Point(5, 5);
            this.Accelerometer_X.Name = "Accelerometer_X";
            this.Accelerometer_X.Size = new System.Drawing.Size(531, 101);
            // 
            // Accelerometer_Y
            // 
            this.Accelerometer_Y.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Accelerometer_Y.Location = new System.Drawing.Point(5, 111);
            this.Accelerometer_Y.Name = "Accelerometer_Y";
            this.Accelerometer_Y.Size = new System.Drawing.Size(531, 101);
            // 
            // Accelerometer_Z
            // 
            this.Accelerometer_Z.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Accelerometer_Z.Location = new System.Drawing.Point(5, 217);
            this.Accelerometer_Z.Name = "Accelerometer_Z";
            this.Accelerometer_Z.Size = new System.Drawing.Size(531, 101);
            // 
            // Filters_Panel
            // 
            this.Filters_Panel.Controls.Add(this.Server_ClientsList);
            this.Filters_Panel.Controls.Add(this.Select_All_Clients_CheckBox);
            this.Filters_Panel.Controls.Add(this.Sort_Clients_List_CheckBox);
            this.Filters_Panel.Controls.Add(this.Server_Clients_Label);
            this.Filters_Panel.Controls.Add(this.Clients_IDs_Filter_ComboBox);
            this.Filters_Panel.Controls.Add(this.Clients_Filter_Label);
            this.Filters_Panel.Controls.Add(this.Messages_Types_Filter);
            this.Filters_Panel.Controls.Add(this.Messages_Types_Filter_Label);
            this.Filters_Panel.Dock = System.Windows.Forms.DockStyle.Left;
            this.Filters_Panel.Name = "Filters_Panel";
            this.Filters_Panel.Padding = new System.Windows.Forms.Padding(3);
            this.Filters_Panel.Size = new System.Drawing.Size(220, 640);
            // 
            // Server_ClientsList
            // 
            this.Server_ClientsList.CheckOnClick = true;
            this.Server_ClientsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Server_ClientsList.Name = "Server_ClientsList";
            this.Server_ClientsList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.On_Server_Clients_List_Mouse_Move);
            // MouseDoubleClick rather than DoubleClick: the handler casts its EventArgs to MouseEventArgs, which Mono's DoubleClick does not pass.
            this.Server_ClientsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.On_Server_Clients_List_Double_Click);
            // 
            // Select_All_Clients_CheckBox
            // 
            this.Select_All_Clients_CheckBox.Checked = true;
            this.Select_All_Clients_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Select_All_Clients_CheckBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Select_All_Clients_CheckBox.Name = "Select_All_Clients_CheckBox";
            this.Select_All_Clients_CheckBox.Size = new System.Drawing.Size(214, 22);
            this.Select_All_Clients_CheckBox.Text = "Select All Clients";
            this.Select_All_Clients_CheckBox.CheckedChanged += new System.EventHandler(this.Select_All_Clients_CheckBox_CheckedChanged);
            // 
            // Sort_Clients_List_CheckBox
            // 
            this.Sort_Clients_List_CheckBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Sort_Clients_List_CheckBox.Name = "Sort_Clients_List_CheckBox";
            this.Sort_Clients_List_CheckBox.Size = new System.Drawing.Size(214, 22);
            this.Sort_Clients_List_CheckBox.Text = "Sort Clients List";
            this.Sort_Clients_List_CheckBox.CheckedChanged += new System.EventHandler(this.Sort_Clients_List_CheckBox_CheckedChanged);
            // 
            // Server_Clients_Label
            // 
            this.Server_Clients_Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server_Clients_Label.Name = "Server_Clients_Label";
            this.Server_Clients_Label.Size = new System.Drawing.Size(214, 22);
            this.Server_Clients_Label.Text = "Server Clients";
            this.Server_Clients_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // Clients_IDs_Filter_ComboBox
            // 
            this.Clients_IDs_Filter_ComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.Clients_IDs_Filter_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Clients_IDs_Filter_ComboBox.Name = "Clients_IDs_Filter_ComboBox";
            this.Clients_IDs_Filter_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Clients_IDs_Filter_ComboBox_SelectedIndexChanged);
            // 
            // Clients_Filter_Label
            // 
            this.Clients_Filter_Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.Clients_Filter_Label.Name = "Clients_Filter_Label";
            this.Clients_Filter_Label.Size = new System.Drawing.Size(214, 22);
            this.Clients_Filter_Label.Text = "Show Messages Of";
            this.Clients_Filter_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // Messages_Types_Filter
            // 
            // Check_If_Need_To_Add_Message_To_GUI_According_To_Message_Type reads the items by position.
            this.Messages_Types_Filter.CheckOnClick = true;
            this.Messages_Types_Filter.Dock = System.Windows.Forms.DockStyle.Top;
            this.Messages_Types_Filter.Items.AddRange(new object[] {
            "Version",
            "ACK",
            "Parameter",
            "Event",
            "Handshake",
            "Parking",
            "Trip",
            "Debug"});
            this.Messages_Types_Filter.Name = "Messages_Types_Filter";
            this.Messages_Types_Filter.Size = new System.Drawing.Size(214, 140);
            this.Messages_Types_Filter.SelectedIndexChanged += new System.EventHandler(this.On_Messages_Type_Filter_Changed);
            // 
            // Messages_Types_Filter_Label
            // 
            this.Messages_Types_Filter_Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.Messages_Types_Filter_Label.Name = "Messages_Types_Filter_Label";
            this.Messages_Types_Filter_Label.Size = new System.Drawing.Size(214, 22);
            this.Messages_Types_Filter_Label.Text = "Messages Types To Show";
            this.Messages_Types_Filter_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // Parameters_Tab_Page
            // 
            this.Parameters_Tab_Page.Controls.Add(this.Parameters_Grid);
            this.Parameters_Tab_Page.Controls.Add(this.Parameters_Buttons_Panel);
            this.Parameters_Tab_Page.Name = "Parameters_Tab_Page";
            this.Parameters_Tab_Page.Text = "Parameters";
            // 
            // Parameters_Grid
            // 
            this.Parameters_Grid.AllowUserToAddRows = false;
            this.Parameters_Grid.AllowUserToDeleteRows = false;
            this.Parameters_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Parameters_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameters_ID_Column,
            this.Parameters_Description_Column,
            this.Parameters_Value_Column,
            this.Parameters_Send_Column,
            this.Parameters_Read_Column});
            this.Parameters_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Parameters_Grid.Name = "Parameters_Grid";
            this.Parameters_Grid.RowHeadersVisible = false;
            this.Parameters_Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_Parameters_Grid_Click);
            // 
            // Parameters_ID_Column
            // 
            this.Parameters_ID_Column.HeaderText = "ID";
            this.Parameters_ID_Column.Name = "Parameters_ID_Column";
            this.Parameters_ID_Column.ReadOnly = true;
            this.Parameters_ID_Column.Width = 60;
            // 
            // Parameters_Description_Column
            // 
            this.Parameters_Description_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Parameters_Description_Column.HeaderText = "Description";
            this.Parameters_Description_Column.Name = "Parameters_Description_Column";
            this.Parameters_Description_Column.ReadOnly = true;
            // 
            // Parameters_Value_Column
            // 
            this.Parameters_Value_Column.HeaderText = "Value";
            this.Parameters_Value_Column.Name = "Parameters_Value_Column";
            this.Parameters_Value_Column.Width = 200;
            // 
            // Parameters_Send_Column
            // 
            this.Parameters_Send_Column.HeaderText = "Send";
            this.Parameters_Send_Column.Name = "Parameters_Send_Column";
            this.Parameters_Send_Column.Text = "Send";
            this.Parameters_Send_Column.UseColumnTextForButtonValue = true;
            this.Parameters_Send_Column.Width = 60;
            // 
            // Parameters_Read_Column
            // 
            this.Parameters_Read_Column.HeaderText = "Read";
            this.Parameters_Read_Column.Name = "Parameters_Read_Column";
            this.Parameters_Read_Column.Text = "Read";
            this.Parameters_Read_Column.UseColumnTextForButtonValue = true;
            this.Parameters_Read_Column.Width = 60;
            // 
            // Parameters_Buttons_Panel
            // 
            this.Parameters_Buttons_Panel.AutoSize = true;
            this.Parameters_Buttons_Panel.Controls.Add(this.Open_Server_Settings_Button);
            this.Parameters_Buttons_Panel.Controls.Add(this.Save_Server_Settings_Button);
            this.Parameters_Buttons_Panel.Controls.Add(this.Save_Server_Default_Settings_Button);
            this.Parameters_Buttons_Panel.Controls.Add(this.Read_All_Settings_Button);
            this.Parameters_Buttons_Panel.Controls.Add(this.Send_All_Settings_Button);
            this.Parameters_Buttons_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Parameters_Buttons_Panel.Name = "Parameters_Buttons_Panel";
            // 
            // Open_Server_Settings_Button
            // 
            this.Open_Server_Settings_Button.AutoSize = true;
            this.Open_Server_Settings_Button.Name = "Open_Server_Settings_Button";
            this.Open_Server_Settings_Button.Text = "Open Settings File";
            this.Open_Server_Settings_Button.Click += new System.EventHandler(this.Open_Server_Settings_Button_Click);
            // 
            // Save_Server_Settings_Button
            // 
            this.Save_Server_Settings_Button.AutoSize = true;
            this.Save_Server_Settings_Button.Name = "Save_Server_Settings_Button";
            this.Save_Server_Settings_Button.Text = "Save Settings File";
            this.Save_Server_Settings_Button.Click += new System.EventHandler(this.Save_Server_Settings_Button_Click);
            // 
            // Save_Server_Default_Settings_Button
            // 
            this.Save_Server_Default_Settings_Button.AutoSize = true;
            this.Save_Server_Default_Settings_Button.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.Save_Server_Default_Settings_Button.Name = "Save_Server_Default_Settings_Button";
            this.Save_Server_Default_Settings_Button.Text = "Save As Server Default";
            this.Save_Server_Default_Settings_Button.Click += new System.EventHandler(this.Save_Server_Default_Settings_Button_Click);
            // 
            // Read_All_Settings_Button
            // 
            this.Read_All_Settings_Button.AutoSize = true;
            this.Read_All_Settings_Button.Name = "Read_All_Settings_Button";
            this.Read_All_Settings_Button.Text = "Read All From Devices";
            this.Read_All_Settings_Button.Click += new System.EventHandler(this.Read_All_Parameters_From_Device_Button_Click);
            // 
            // Send_All_Settings_Button
            // 
            this.Send_All_Settings_Button.AutoSize = true;
            this.Send_All_Settings_Button.Name = "Send_All_Settings_Button";
            this.Send_All_Settings_Button.Text = "Send All To Devices";
            this.Send_All_Settings_Button.Click += new System.EventHandler(this.Send_All_Parameters_To_Device_Button_Click);
            // 
            // Commands_Tab_Page
            // 
            this.Commands_Tab_Page.Controls.Add(this.Outgoing_Messages_Grid);
            this.Commands_Tab_Page.Controls.Add(this.Commands_Panel);
            this.Commands_Tab_Page.Name = "Commands_Tab_Page";
            this.Commands_Tab_Page.Text = "Commands";
            // 
            // Outgoing_Messages_Grid
            // 
            this.Outgoing_Messages_Grid.AllowUserToAddRows = false;
            this.Outgoing_Messages_Grid.AllowUserToDeleteRows = false;
            this.Outgoing_Messages_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Outgoing_Messages_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Outgoing_IMEI_Column,
            this.Outgoing_Commands_Column,
            this.Outgoing_Sent_OK_Column,
            this.Outgoing_Errors_Column,
            this.Outgoing_Progress_Column,
            this.Outgoing_Last_Send_Column,
            this.Outgoing_Last_Response_Column,
            this.Outgoing_History_Column});
            this.Outgoing_Messages_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Outgoing_Messages_Grid.Name = "Outgoing_Messages_Grid";
            this.Outgoing_Messages_Grid.ReadOnly = true;
            this.Outgoing_Messages_Grid.RowHeadersVisible = false;
            this.Outgoing_Messages_Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_Outgoing_Messages_Grid_Click);
            // 
            // Outgoing_IMEI_Column
            // 
            this.Outgoing_IMEI_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Outgoing_IMEI_Column.HeaderText = "IMEI";
            this.Outgoing_IMEI_Column.Name = "Outgoing_IMEI_Column";
            // 
            // Outgoing_Commands_Column
            // 
            this.Outgoing_Commands_Column.HeaderText = "Commands";
            this.Outgoing_Commands_Column.Name = "Outgoing_Commands_Column";
            // 
            // Outgoing_Sent_OK_Column
            // 
            this.Outgoing_Sent_OK_Column.HeaderText = "Sent OK";
            this.Outgoing_Sent_OK_Column.Name = "Outgoing_Sent_OK_Column";
            // 
            // Outgoing_Errors_Column
            // 
            this.Outgoing_Errors_Column.HeaderText = "Errors";
            this.Outgoing_Errors_Column.Name = "Outgoing_Errors_Column";
            // 
            // Outgoing_Progress_Column
            // 
            this.Outgoing_Progress_Column.HeaderText = "Progress";
            this.Outgoing_Progress_Column.Name = "Outgoing_Progress_Column";
            // 
            // Outgoing_Last_Send_Column
            // 
            this.Outgoing_Last_Send_Column.HeaderText = "Last Send";
            this.Outgoing_Last_Send_Column.Name = "Outgoing_Last_Send_Column";
            this.Outgoing_Last_Send_Column.Width = 150;
            // 
            // Outgoing_Last_Response_Column
            // 
            this.Outgoing_Last_Response_Column.HeaderText = "Last Response";
            this.Outgoing_Last_Response_Column.Name = "Outgoing_Last_Response_Column";
            this.Outgoing_Last_Response_Column.Width = 150;
            // 
            // Outgoing_History_Column
            // 
            this.Outgoing_History_Column.HeaderText = "History";
            this.Outgoing_History_Column.Name = "Outgoing_History_Column";
            this.Outgoing_History_Column.Text = "History...";
            this.Outgoing_History_Column.UseColumnTextForButtonValue = true;
            // 
            // Commands_Panel
            // 
            this.Commands_Panel.AutoSize = true;
            this.Commands_Panel.Controls.Add(this.Tracking_Mode_GroupBox);
            this.Commands_Panel.Controls.Add(this.Moving_Stop_Mode_GroupBox);
            this.Commands_Panel.Controls.Add(this.Device_Commands_GroupBox);
            this.Commands_Panel.Controls.Add(this.Leech_GroupBox);
            this.Commands_Panel.Controls.Add(this.Modem_FOTA_GroupBox);
            this.Commands_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Commands_Panel.Name = "Commands_Panel";
            // 
            // Tracking_Mode_GroupBox
            // 
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Total_Active_Time_Label);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Total_Active_Time_Numeric);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Time_Interval_Label);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Time_Interval_To_Send_Location_Report);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox);
            this.Tracking_Mode_GroupBox.Controls.Add(this.Start_Tracking_Mode_button);
            this.Tracking_Mode_GroupBox.Name = "Tracking_Mode_GroupBox";
            this.Tracking_Mode_GroupBox.Size = new System.Drawing.Size(260, 170);
            this.Tracking_Mode_GroupBox.Text = "Tracking Mode";
            // 
            // Tracking_Mode_Total_Active_Time_Label
            // 
            this.Tracking_Mode_Total_Active_Time_Label.AutoSize = true;
            this.Tracking_Mode_Total_Active_Time_Label.Location = new System.Drawing.Point(10, 25);
            this.Tracking_Mode_Total_Active_Time_Label.Name = "Tracking_Mode_Total_Active_Time_Label";
            this.Tracking_Mode_Total_Active_Time_Label.Text = "Total Active Time:";
            // 
            // Tracking_Mode_Total_Active_Time_Numeric
            // 
            this.Tracking_Mode_Total_Active_Time_Numeric.Location = new System.Drawing.Point(160, 22);
            this.Tracking_Mode_Total_Active_Time_Numeric.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.Tracking_Mode_Total_Active_Time_Numeric.Name = "Tracking_Mode_Total_Active_Time_Numeric";
            this.Tracking_Mode_Total_Active_Time_Numeric.Size = new System.Drawing.Size(85, 20);
            // 
            // Tracking_Mode_Time_Interval_Label
            // 
            this.Tracking_Mode_Time_Interval_Label.AutoSize = true;
            this.Tracking_Mode_Time_Interval_Label.Location = new System.Drawing.Point(10, 53);
            this.Tracking_Mode_Time_Interval_Label.Name = "Tracking_Mode_Time_Interval_Label";
            this.Tracking_Mode_Time_Interval_Label.Text = "Location Report Interval:";
            // 
            // Tracking_Mode_Time_Interval_To_Send_Location_Report
            // 
            this.Tracking_Mode_Time_Interval_To_Send_Location_Report.Location = new System.Drawing.Point(160, 50);
            this.Tracking_Mode_Time_Interval_To_Send_Location_Report.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.Tracking_Mode_Time_Interval_To_Send_Location_Report.Name = "Tracking_Mode_Time_Interval_To_Send_Location_Report";
            this.Tracking_Mode_Time_Interval_To_Send_Location_Report.Size = new System.Drawing.Size(85, 20);
            // 
            // Tracking_Mode_Send_Event_When_Module_Start_CheckBox
            // 
            this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox.AutoSize = true;
            this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox.Location = new System.Drawing.Point(10, 80);
            this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox.Name = "Tracking_Mode_Send_Event_When_Module_Start_CheckBox";
            this.Tracking_Mode_Send_Event_When_Module_Start_CheckBox.Text = "Send Event When Module Starts";
            // 
            // Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox
            // 
            this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox.AutoSize = true;
            this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox.Location = new System.Drawing.Point(10, 105);
            this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox.Name = "Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox";
            this.Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox.Text = "Send Event When Module Stops";
            // 
            // Start_Tracking_Mode_button
            // 
            this.Start_Tracking_Mode_button.Location = new System.Drawing.Point(10, 133);
            this.Start_Tracking_Mode_button.Name = "Start_Tracking_Mode_button";
            this.Start_Tracking_Mode_button.Size = new System.Drawing.Size(235, 26);
            this.Start_Tracking_Mode_button.Text = "Start Tracking Mode";
            this.Start_Tracking_Mode_button.Click += new System.EventHandler(this.Start_Tracking_Mode_Button_Click);
            // 
            // Moving_Stop_Mode_GroupBox
            // 
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Moving_Stop_Mode_Total_Active_Time_Label);
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Moving_Stop_Mode_Total_Active_Time_Numeric);
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Send_Moving_Stop_Events_Immediately_CheckBox);
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox);
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox);
            this.Moving_Stop_Mode_GroupBox.Controls.Add(this.Start_Moving_Stop_Mode_Button);
            this.Moving_Stop_Mode_GroupBox.Name = "Moving_Stop_Mode_GroupBox";
            this.Moving_Stop_Mode_GroupBox.Size = new System.Drawing.Size(260, 170);
            this.Moving_Stop_Mode_GroupBox.Text = "Moving/Stop Mode";
            // 
            // Moving_Stop_Mode_Total_Active_Time_Label
            // 
            this.Moving_Stop_Mode_Total_Active_Time_Label.AutoSize = true;
            this.Moving_Stop_Mode_Total_Active_Time_Label.Location = new System.Drawing.Point(10, 25);
            this.Moving_Stop_Mode_Total_Active_Time_Label.Name = "Moving_Stop_Mode_Total_Active_Time_Label";
            this.Moving_Stop_Mode_Total_Active_Time_Label.Text = "Total Active Time:";
            // 
            // Moving_Stop_Mode_Total_Active_Time_Numeric
            // 
            this.Moving_Stop_Mode_Total_Active_Time_Numeric.Location = new System.Drawing.Point(160, 22);
            this.Moving_Stop_Mode_Total_Active_Time_Numeric.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.Moving_Stop_Mode_Total_Active_Time_Numeric.Name = "Moving_Stop_Mode_Total_Active_Time_Numeric";
            this.Moving_Stop_Mode_Total_Active_Time_Numeric.Size = new System.Drawing.Size(85, 20);
            // 
            // Send_Moving_Stop_Events_Immediately_CheckBox
            // 
            this.Send_Moving_Stop_Events_Immediately_CheckBox.AutoSize = true;
            this.Send_Moving_Stop_Events_Immediately_CheckBox.Location = new System.Drawing.Point(10, 55);
            this.Send_Moving_Stop_Events_Immediately_CheckBox.Name = "Send_Moving_Stop_Events_Immediately_CheckBox";
            this.Send_Moving_Stop_Events_Immediately_CheckBox.Text = "Send Events Immediately";
            // 
            // Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox
            // 
            this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox.AutoSize = true;
            this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox.Location = new System.Drawing.Point(10, 80);
            this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox.Name = "Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox";
            this.Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox.Text = "Send Event When Module Starts";
            // 
            // Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox
            // 
            this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox.AutoSize = true;
            this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox.Location = new System.Drawing.Point(10, 105);
            this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox.Name = "Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox";
            this.Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox.Text = "Send Event When Module Stops";
            // 
            // Start_Moving_Stop_Mode_Button
            // 
            this.Start_Moving_Stop_Mode_Button.Location = new System.Drawing.Point(10, 133);
            this.Start_Moving_Stop_Mode_Button.Name = "Start_Moving_Stop_Mode_Button";
            this.Start_Moving_Stop_Mode_Button.Size = new System.Drawing.Size(235, 26);
            this.Start_Moving_Stop_Mode_Button.Text = "Start Moving/Stop Mode";
            this.Start_Moving_Stop_Mode_Button.Click += new System.EventHandler(this.Start_Moving_Stop_Mode_Button_Click);
            // 
            // Device_Commands_GroupBox
            // 
            this.Device_Commands_GroupBox.Controls.Add(this.Read_Device_Version_Button);
            this.Device_Commands_GroupBox.Controls.Add(this.Request_Current_Device_Location_Button);
            this.Device_Commands_GroupBox.Controls.Add(this.Delete_Locations_DB_Button);
            this.Device_Commands_GroupBox.Controls.Add(this.Prefrom_Reset_To_Device_Button);
            this.Device_Commands_GroupBox.Controls.Add(this.Turn_Device_Off_Button);
            this.Device_Commands_GroupBox.Name = "Device_Commands_GroupBox";
            this.Device_Commands_GroupBox.Size = new System.Drawing.Size(200, 170);
            this.Device_Commands_GroupBox.Text = "Device Commands";
            // 
            // Read_Device_Version_Button
            // 
            this.Read_Device_Version_Button.Location = new System.Drawing.Point(10, 20);
            this.Read_Device_Version_Button.Name = "Read_Device_Version_Button";
            this.Read_Device_Version_Button.Size = new System.Drawing.Size(180, 26);
            this.Read_Device_Version_Button.Text = "Read Device Version";
            this.Read_Device_Version_Button.Click += new System.EventHandler(this.Read_Device_Version_Button_Click);
            // 
            // Request_Current_Device_Location_Button
            // 
            this.Request_Current_Device_Location_Button.Location = new System.Drawing.Point(10, 49);
            this.Request_Current_Device_Location_Button.Name = "Request_Current_Device_Location_Button";
            this.Request_Current_Device_Location_Button.Size = new System.Drawing.Size(180, 26);
            this.Request_Current_Device_Location_Button.Text = "Request Device Location";
            this.Request_Current_Device_Location_Button.Click += new System.EventHandler(this.Request_Current_Device_Location_Button_Click);
            // 
            // Delete_Locations_DB_Button
            // 
            this.Delete_Locations_DB_Button.Location = new System.Drawing.Point(10, 78);
            this.Delete_Locations_DB_Button.Name = "Delete_Locations_DB_Button";
            this.Delete_Locations_DB_Button.Size = new System.Drawing.Size(180, 26);
            this.Delete_Locations_DB_Button.Text = "Delete Locations DB";
            this.Delete_Locations_DB_Button.Click += new System.EventHandler(this.Delete_Locations_DB_Button_Click);
            // 
            // Prefrom_Reset_To_Device_Button
            // 
            this.Prefrom_Reset_To_Device_Button.Location = new System.Drawing.Point(10, 107);
            this.Prefrom_Reset_To_Device_Button.Name = "Prefrom_Reset_To_Device_Button";
            this.Prefrom_Reset_To_Device_Button.Size = new System.Drawing.Size(180, 26);
            this.Prefrom_Reset_To_Device_Button.Text = "Reset Device";
            this.Prefrom_Reset_To_Device_Button.Click += new System.EventHandler(this.Prefrom_Reset_To_Device_Button_Click);
            // 
            // Turn_Device_Off_Button
            // 
            this.Turn_Device_Off_Button.Location = new System.Drawing.Point(10, 136);
            this.Turn_Device_Off_Button.Name = "Turn_Device_Off_Button";
            this.Turn_Device_Off_Button.Size = new System.Drawing.Size(180, 26);
            this.Turn_Device_Off_Button.Text = "Turn Device Off";
            this.Turn_Device_Off_Button.Click += new System.EventHandler(this.Turn_Device_Off_Button_Click);
            // 
            // Leech_GroupBox
            // 
            this.Leech_GroupBox.Controls.Add(this.Leech_Command_Disable_Engine_Start_CheckBox);
            this.Leech_GroupBox.Controls.Add(this.Leech_Command_Activate_Warning_Beeps_CheckBox);
            this.Leech_GroupBox.Controls.Add(this.Send_Command_To_Leech_Button);
            this.Leech_GroupBox.Name = "Leech_GroupBox";
            this.Leech_GroupBox.Size = new System.Drawing.Size(220, 170);
            this.Leech_GroupBox.Text = "Leech Anti Theft";
            // 
            // Leech_Command_Disable_Engine_Start_CheckBox
            // 
            this.Leech_Command_Disable_Engine_Start_CheckBox.AutoSize = true;
            this.Leech_Command_Disable_Engine_Start_CheckBox.Location = new System.Drawing.Point(10, 25);
            this.Leech_Command_Disable_Engine_Start_CheckBox.Name = "Leech_Command_Disable_Engine_Start_CheckBox";
            this.Leech_Command_Disable_Engine_Start_CheckBox.Text = "Disable Engine Start";
            this.Leech_Command_Disable_Engine_Start_CheckBox.CheckedChanged += new System.EventHandler(this.Update_Leech_Settings);
            // 
            // Leech_Command_Activate_Warning_Beeps_CheckBox
            // 
            this.Leech_Command_Activate_Warning_Beeps_CheckBox.AutoSize = true;
            this.Leech_Command_Activate_Warning_Beeps_CheckBox.Location = new System.Drawing.Point(10, 50);
            this.Leech_Command_Activate_Warning_Beeps_CheckBox.Name = "Leech_Command_Activate_Warning_Beeps_CheckBox";
            this.Leech_Command_Activate_Warning_Beeps_CheckBox.Text = "Activate Warning Beeps";
            this.Leech_Command_Activate_Warning_Beeps_CheckBox.CheckedChanged += new System.EventHandler(this.Update_Leech_Settings);
            // 
            // Send_Command_To_Leech_Button
            // 
            this.Send_Command_To_Leech_Button.Location = new System.Drawing.Point(10, 80);
            this.Send_Command_To_Leech_Button.Name = "Send_Command_To_Leech_Button";
            this.Send_Command_To_Leech_Button.Size = new System.Drawing.Size(200, 26);
            this.Send_Command_To_Leech_Button.Text = "Send Leech Command";
            this.Send_Command_To_Leech_Button.Click += new System.EventHandler(this.Send_Command_To_Leech_Button_Click);
            // 
            // Modem_FOTA_GroupBox
            // 
            this.Modem_FOTA_GroupBox.Controls.Add(this.Modem_Fota_File_Name_Label);
            this.Modem_FOTA_GroupBox.Controls.Add(this.Modem_Fota_File_Name_TextBox);
            this.Modem_FOTA_GroupBox.Controls.Add(this.Start_Modem_FOTA_Button);
            this.Modem_FOTA_GroupBox.Name = "Modem_FOTA_GroupBox";
            this.Modem_FOTA_GroupBox.Size = new System.Drawing.Size(220, 170);
            this.Modem_FOTA_GroupBox.Text = "Modem FOTA";
            // 
            // Modem_Fota_File_Name_Label
            // 
            this.Modem_Fota_File_Name_Label.AutoSize = true;
            this.Modem_Fota_File_Name_Label.Location = new System.Drawing.Point(10, 25);
            this.Modem_Fota_File_Name_Label.Name = "Modem_Fota_File_Name_Label";
            this.Modem_Fota_File_Name_Label.Text = "File Name:";
            // 
            // Modem_Fota_File_Name_TextBox
            // 
            this.Modem_Fota_File_Name_TextBox.Location = new System.Drawing.Point(10, 45);
            this.Modem_Fota_File_Name_TextBox.Name = "Modem_Fota_File_Name_TextBox";
            this.Modem_Fota_File_Name_TextBox.Size = new System.Drawing.Size(200, 20);
            // 
            // Start_Modem_FOTA_Button
            // 
            this.Start_Modem_FOTA_Button.Location = new System.Drawing.Point(10, 80);
            this.Start_Modem_FOTA_Button.Name = "Start_Modem_FOTA_Button";
            this.Start_Modem_FOTA_Button.Size = new System.Drawing.Size(200, 26);
            this.Start_Modem_FOTA_Button.Text = "Start Modem FOTA";
            this.Start_Modem_FOTA_Button.Click += new System.EventHandler(this.Start_Modem_FOTA_Button_Click);
            // 
            // Firmware_Tab_Page
            // 
            this.Firmware_Tab_Page.Controls.Add(this.Choose_Firmware_File_Button);
            this.Firmware_Tab_Page.Controls.Add(this.Firmware_File_Result_Text_Box);
            this.Firmware_Tab_Page.Controls.Add(this.Prefrom_Hardware_Validation_CheckBox);
            this.Firmware_Tab_Page.Controls.Add(this.Hardware_Type_Label);
            this.Firmware_Tab_Page.Controls.Add(this.Result_DFU_Hardware_Type_Label);
            this.Firmware_Tab_Page.Controls.Add(this.Start_Firmware_Update_Button);
            this.Firmware_Tab_Page.Name = "Firmware_Tab_Page";
            this.Firmware_Tab_Page.Text = "Firmware Update";
            // 
            // Choose_Firmware_File_Button
            // 
            this.Choose_Firmware_File_Button.Location = new System.Drawing.Point(10, 15);
            this.Choose_Firmware_File_Button.Name = "Choose_Firmware_File_Button";
            this.Choose_Firmware_File_Button.Size = new System.Drawing.Size(180, 26);
            this.Choose_Firmware_File_Button.Text = "Choose Firmware File...";
            this.Choose_Firmware_File_Button.Click += new System.EventHandler(this.Choose_Firmware_File_Button_Click);
            // 
            // Firmware_File_Result_Text_Box
            // 
            this.Firmware_File_Result_Text_Box.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Firmware_File_Result_Text_Box.Location = new System.Drawing.Point(200, 18);
            this.Firmware_File_Result_Text_Box.Name = "Firmware_File_Result_Text_Box";
            this.Firmware_File_Result_Text_Box.ReadOnly = true;
            this.Firmware_File_Result_Text_Box.Size = new System.Drawing.Size(1050, 20);
            // 
            // Prefrom_Hardware_Validation_CheckBox
            // 
            this.Prefrom_Hardware_Validation_CheckBox.AutoSize = true;
            this.Prefrom_Hardware_Validation_CheckBox.Checked = true;
            this.Prefrom_Hardware_Validation_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Prefrom_Hardware_Validation_CheckBox.Location = new System.Drawing.Point(10, 55);
            this.Prefrom_Hardware_Validation_CheckBox.Name = "Prefrom_Hardware_Validation_CheckBox";
            this.Prefrom_Hardware_Validation_CheckBox.Text = "Validate Hardware Type";
            // 
            // Hardware_Type_Label
            // 
            this.Hardware_Type_Label.AutoSize = true;
            this.Hardware_Type_Label.Location = new System.Drawing.Point(10, 85);
            this.Hardware_Type_Label.Name = "Hardware_Type_Label";
            this.Hardware_Type_Label.Text = "Hardware Type:";
            // 
            // Result_DFU_Hardware_Type_Label
            // 
            this.Result_DFU_Hardware_Type_Label.AutoSize = true;
            this.Result_DFU_Hardware_Type_Label.Location = new System.Drawing.Point(120, 85);
            this.Result_DFU_Hardware_Type_Label.Name = "Result_DFU_Hardware_Type_Label";
            // 
            // Start_Firmware_Update_Button
            // 
            this.Start_Firmware_Update_Button.Location = new System.Drawing.Point(10, 115);
            this.Start_Firmware_Update_Button.Name = "Start_Firmware_Update_Button";
            this.Start_Firmware_Update_Button.Size = new System.Drawing.Size(180, 26);
            this.Start_Firmware_Update_Button.Text = "Start Firmware Update";
            this.Start_Firmware_Update_Button.Click += new System.EventHandler(this.Start_Firmware_Update_Button_Click);
            // 
            // Server_Row_Data_Tab_Page
            // 
            this.Server_Row_Data_Tab_Page.Controls.Add(this.Debug_View_Grid);
            this.Server_Row_Data_Tab_Page.Name = "Server_Row_Data_Tab_Page";
            this.Server_Row_Data_Tab_Page.Text = "Server Row Data";
            // 
            // Debug_View_Grid
            // 
            this.Debug_View_Grid.AllowUserToAddRows = false;
            this.Debug_View_Grid.AllowUserToDeleteRows = false;
            this.Debug_View_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Debug_View_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Debug_Time_Column,
            this.Debug_Direction_Column,
            this.Debug_Data_Column});
            // Dark cells: the code colours each row's text by direction and selects on dark grey.
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            this.Debug_View_Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Debug_View_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Debug_View_Grid.Name = "Debug_View_Grid";
            this.Debug_View_Grid.ReadOnly = true;
            this.Debug_View_Grid.RowHeadersVisible = false;
            // 
            // Debug_Time_Column
            // 
            this.Debug_Time_Column.HeaderText = "Time";
            this.Debug_Time_Column.Name = "Debug_Time_Column";
            this.Debug_Time_Column.Width = 150;
            // 
            // Debug_Direction_Column
            // 
            this.Debug_Direction_Column.HeaderText = "Direction";
            this.Debug_Direction_Column.Name = "Debug_Direction_Column";
            this.Debug_Direction_Column.Width = 120;
            // 
            // Debug_Data_Column
            // 
            this.Debug_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Debug_Data_Column.HeaderText = "Data";
            this.Debug_Data_Column.Name = "Debug_Data_Column";
            // 
            // Map_Tab_Page
            // 
            this.Map_Tab_Page.Controls.Add(this.Events_Map_Ctrl);
            this.Map_Tab_Page.Name = "Map_Tab_Page";
            this.Map_Tab_Page.Text = "Map";
            // 
            // Events_Map_Ctrl
            // 
            this.Events_Map_Ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Events_Map_Ctrl.Name = "Events_Map_Ctrl";
            // 
            // Bluetooth_Tab_Page
            // 
            this.Bluetooth_Tab_Page.Controls.Add(this.Bluetooth_Split_Container);
            this.Bluetooth_Tab_Page.Controls.Add(this.Bluetooth_Buttons_Panel);
            this.Bluetooth_Tab_Page.Name = "Bluetooth_Tab_Page";
            this.Bluetooth_Tab_Page.Text = "Bluetooth";
            // 
            // Bluetooth_Split_Container
            // 
            this.Bluetooth_Split_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Bluetooth_Split_Container.Name = "Bluetooth_Split_Container";
            this.Bluetooth_Split_Container.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.Bluetooth_Split_Container.Panel1.Controls.Add(this.Adv_GroupBox);
            this.Bluetooth_Split_Container.Panel2.Controls.Add(this.Bluetooth_Devices_Split_Container);
            this.Bluetooth_Split_Container.Size = new System.Drawing.Size(1260, 600);
            this.Bluetooth_Split_Container.SplitterDistance = 200;
            // 
            // Adv_GroupBox
            // 
            this.Adv_GroupBox.Controls.Add(this.Adv_Grid);
            this.Adv_GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Adv_GroupBox.Name = "Adv_GroupBox";
            this.Adv_GroupBox.Text = "Advertising Devices";
            // 
            // Adv_Grid
            // 
            this.Adv_Grid.AllowUserToAddRows = false;
            this.Adv_Grid.AllowUserToDeleteRows = false;
            this.Adv_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Adv_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Adv_Time_Column,
            this.Adv_RSSI_Column,
            this.Adv_MAC_Column,
            this.Adv_Connect_Column,
            this.Adv_Data_Column,
            this.Adv_Device_Column});
            this.Adv_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Adv_Grid.Name = "Adv_Grid";
            this.Adv_Grid.RowHeadersVisible = false;
            this.Adv_Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_Adv_Grid_Cell_Click);
            // 
            // Adv_Time_Column
            // 
            this.Adv_Time_Column.HeaderText = "Time";
            this.Adv_Time_Column.Name = "Adv_Time_Column";
            this.Adv_Time_Column.ReadOnly = true;
            this.Adv_Time_Column.Width = 150;
            // 
            // Adv_RSSI_Column
            // 
            this.Adv_RSSI_Column.HeaderText = "RSSI";
            this.Adv_RSSI_Column.Name = "Adv_RSSI_Column";
            this.Adv_RSSI_Column.ReadOnly = true;
            this.Adv_RSSI_Column.Width = 50;
            // 
            // Adv_MAC_Column
            // 
            this.Adv_MAC_Column.HeaderText = "MAC Address";
            this.Adv_MAC_Column.Name = "Adv_MAC_Column";
            this.Adv_MAC_Column.ReadOnly = true;
            this.Adv_MAC_Column.Width = 130;
            // 
            // Adv_Connect_Column
            // 
            this.Adv_Connect_Column.HeaderText = "Connect";
            this.Adv_Connect_Column.Name = "Adv_Connect_Column";
            this.Adv_Connect_Column.Width = 130;
            // 
            // Adv_Data_Column
            // 
            this.Adv_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Adv_Data_Column.HeaderText = "Advertising Data";
            this.Adv_Data_Column.Name = "Adv_Data_Column";
            this.Adv_Data_Column.ReadOnly = true;
            // 
            // Adv_Device_Column
            // 
            // Holds the BLE_Device_Details object of the row.
            this.Adv_Device_Column.HeaderText = "Device";
            this.Adv_Device_Column.Name = "Adv_Device_Column";
            this.Adv_Device_Column.Visible = false;
            // 
            // Bluetooth_Devices_Split_Container
            // 
            this.Bluetooth_Devices_Split_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Bluetooth_Devices_Split_Container.Name = "Bluetooth_Devices_Split_Container";
            this.Bluetooth_Devices_Split_Container.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.Bluetooth_Devices_Split_Container.Panel1.Controls.Add(this.Connected_Devices_GroupBox);
            this.Bluetooth_Devices_Split_Container.Panel2.Controls.Add(this.Row_Data_GroupBox);
            this.Bluetooth_Devices_Split_Container.Size = new System.Drawing.Size(1260, 396);
            this.Bluetooth_Devices_Split_Container.SplitterDistance = 180;
            // 
            // Connected_Devices_GroupBox
            // 
            this.Connected_Devices_GroupBox.Controls.Add(this.Connected_Devices_Grid);
            this.Connected_Devices_GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Connected_Devices_GroupBox.Name = "Connected_Devices_GroupBox";
            this.Connected_Devices_GroupBox.Text = "Connected Devices";
            // 
            // Connected_Devices_Grid
            // 
            this.Connected_Devices_Grid.AllowUserToAddRows = false;
            this.Connected_Devices_Grid.AllowUserToDeleteRows = false;
            this.Connected_Devices_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Connected_Devices_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Connected_MAC_Column,
            this.Connected_Info_Column,
            this.Connected_Send_Message_Column,
            this.Connected_Start_Monitor_Column,
            this.Connected_Stop_Monitor_Column,
            this.Connected_Modem_Session_Column,
            this.Connected_GPS_Session_Column,
            this.Connected_Disconnect_Column,
            this.Connected_Device_Column});
            this.Connected_Devices_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Connected_Devices_Grid.Name = "Connected_Devices_Grid";
            this.Connected_Devices_Grid.RowHeadersVisible = false;
            this.Connected_Devices_Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_Connected_Devices_Grid_Cell_Click);
            // 
            // Connected_MAC_Column
            // 
            this.Connected_MAC_Column.HeaderText = "MAC Address";
            this.Connected_MAC_Column.Name = "Connected_MAC_Column";
            this.Connected_MAC_Column.ReadOnly = true;
            this.Connected_MAC_Column.Width = 130;
            // 
            // Connected_Info_Column
            // 
            this.Connected_Info_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Connected_Info_Column.HeaderText = "Info";
            this.Connected_Info_Column.Name = "Connected_Info_Column";
            this.Connected_Info_Column.ReadOnly = true;
            // 
            // Connected_Send_Message_Column
            // 
            this.Connected_Send_Message_Column.HeaderText = "Send";
            this.Connected_Send_Message_Column.Name = "Connected_Send_Message_Column";
            this.Connected_Send_Message_Column.Width = 120;
            // 
            // Connected_Start_Monitor_Column
            // 
            this.Connected_Start_Monitor_Column.HeaderText = "Monitor";
            this.Connected_Start_Monitor_Column.Name = "Connected_Start_Monitor_Column";
            this.Connected_Start_Monitor_Column.Width = 120;
            // 
            // Connected_Stop_Monitor_Column
            // 
            this.Connected_Stop_Monitor_Column.HeaderText = "Monitor";
            this.Connected_Stop_Monitor_Column.Name = "Connected_Stop_Monitor_Column";
            this.Connected_Stop_Monitor_Column.Width = 120;
            // 
            // Connected_Modem_Session_Column
            // 
            this.Connected_Modem_Session_Column.HeaderText = "Modem";
            this.Connected_Modem_Session_Column.Name = "Connected_Modem_Session_Column";
            this.Connected_Modem_Session_Column.Width = 130;
            // 
            // Connected_GPS_Session_Column
            // 
            this.Connected_GPS_Session_Column.HeaderText = "GPS";
            this.Connected_GPS_Session_Column.Name = "Connected_GPS_Session_Column";
            this.Connected_GPS_Session_Column.Width = 120;
            // 
            // Connected_Disconnect_Column
            // 
            this.Connected_Disconnect_Column.HeaderText = "Disconnect";
            this.Connected_Disconnect_Column.Name = "Connected_Disconnect_Column";
            this.Connected_Disconnect_Column.Width = 90;
            // 
            // Connected_Device_Column
            // 
            // Holds the BLE_Device_Details object of the row.
            this.Connected_Device_Column.HeaderText = "Device";
            this.Connected_Device_Column.Name = "Connected_Device_Column";
            this.Connected_Device_Column.Visible = false;
            // 
            // Row_Data_GroupBox
            // 
            this.Row_Data_GroupBox.Controls.Add(this.Row_Data_Grid);
            this.Row_Data_GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Row_Data_GroupBox.Name = "Row_Data_GroupBox";
            this.Row_Data_GroupBox.Text = "Row Data";
            // 
            // Row_Data_Grid
            // 
            this.Row_Data_Grid.AllowUserToAddRows = false;
            this.Row_Data_Grid.AllowUserToDeleteRows = false;
            this.Row_Data_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Row_Data_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Row_Data_Time_Column,
            this.Row_Data_MAC_Column,
            this.Row_Data_Direction_Column,
            this.Row_Data_Data_Column});
            this.Row_Data_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Row_Data_Grid.Name = "Row_Data_Grid";
            this.Row_Data_Grid.ReadOnly = true;
            this.Row_Data_Grid.RowHeadersVisible = false;
            // 
            // Row_Data_Time_Column
            // 
            this.Row_Data_Time_Column.HeaderText = "Time";
            this.Row_Data_Time_Column.Name = "Row_Data_Time_Column";
            this.Row_Data_Time_Column.Width = 150;
            // 
            // Row_Data_MAC_Column
            // 
            this.Row_Data_MAC_Column.HeaderText = "MAC Address";
            this.Row_Data_MAC_Column.Name = "Row_Data_MAC_Column";
            this.Row_Data_MAC_Column.Width = 130;
            // 
            // Row_Data_Direction_Column
            // 
            this.Row_Data_Direction_Column.HeaderText = "Direction";
            this.Row_Data_Direction_Column.Name = "Row_Data_Direction_Column";
            this.Row_Data_Direction_Column.Width = 80;
            // 
            // Row_Data_Data_Column
            // 
            this.Row_Data_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Row_Data_Data_Column.HeaderText = "Data";
            this.Row_Data_Data_Column.Name = "Row_Data_Data_Column";
            // 
            // Bluetooth_Buttons_Panel
            // 
            this.Bluetooth_Buttons_Panel.AutoSize = true;
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Start_Bluetooth_Scan_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Stop_Bluetooth_Scan_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Disconnect_From_All_Connected_Devices_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Bluetooth_Message_TextBox);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Send_Message_To_All_Devices_Over_Bluetooth_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Reset_Bluetooth_Data_From_GUI_Button);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Bluetooth_Auto_Scroll_Row_Data_CheckBox);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.View_Bluetooth_Row_Data_As_Text_CheckBox);
            this.Bluetooth_Buttons_Panel.Controls.Add(this.Bluetooth_Adaptor_Version_Label);
            this.Bluetooth_Buttons_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Bluetooth_Buttons_Panel.Name = "Bluetooth_Buttons_Panel";
            // 
            // Start_Bluetooth_Scan_Button
            // 
            this.Start_Bluetooth_Scan_Button.AutoSize = true;
            this.Start_Bluetooth_Scan_Button.Name = "Start_Bluetooth_Scan_Button";
            this.Start_Bluetooth_Scan_Button.Text = "Start Scan";
            this.Start_Bluetooth_Scan_Button.Click += new System.EventHandler(this.Start_Bluetooth_Scan_Button_Click);
            // 
            // Stop_Bluetooth_Scan_Button
            // 
            this.Stop_Bluetooth_Scan_Button.AutoSize = true;
            this.Stop_Bluetooth_Scan_Button.Name = "Stop_Bluetooth_Scan_Button";
            this.Stop_Bluetooth_Scan_Button.Text = "Stop Scan";
            this.Stop_Bluetooth_Scan_Button.Click += new System.EventHandler(this.Stop_Bluetooth_Scan_Button_Click);
            // 
            // Disconnect_From_All_Connected_Devices_Button
            // 
            this.Disconnect_From_All_Connected_Devices_Button.AutoSize = true;
            this.Disconnect_From_All_Connected_Devices_Button.Name = "Disconnect_From_All_Connected_Devices_Button";
            this.Disconnect_From_All_Connected_Devices_Button.Text = "Disconnect All";
            this.Disconnect_From_All_Connected_Devices_Button.Click += new System.EventHandler(this.Disconnect_From_All_Connected_Devices_Button_Click);
            // 
            // Bluetooth_Message_TextBox
            // 
            // The message the Send buttons send, as text or as hex bytes (e.g. 0102AB) per View_Bluetooth_Row_Data_As_Text_CheckBox.
            this.Bluetooth_Message_TextBox.Margin = new System.Windows.Forms.Padding(20, 5, 3, 3);
            this.Bluetooth_Message_TextBox.Name = "Bluetooth_Message_TextBox";
            this.Bluetooth_Message_TextBox.Size = new System.Drawing.Size(200, 20);
            // 
            // Send_Message_To_All_Devices_Over_Bluetooth_Button
            // 
            this.Send_Message_To_All_Devices_Over_Bluetooth_Button.AutoSize = true;
            this.Send_Message_To_All_Devices_Over_Bluetooth_Button.Name = "Send_Message_To_All_Devices_Over_Bluetooth_Button";
            this.Send_Message_To_All_Devices_Over_Bluetooth_Button.Text = "Send To All Devices";
            this.Send_Message_To_All_Devices_Over_Bluetooth_Button.Click += new System.EventHandler(this.Send_Message_To_All_Devices_Over_Bluetooth_Button_Click);
            // 
            // Save_Bluetooth_Connected_Devices_Row_Data_Log_Button
            // 
            this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.AutoSize = true;
            this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Name = "Save_Bluetooth_Connected_Devices_Row_Data_Log_Button";
            this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Text = "Save Row Data Log";
            this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button.Click += new System.EventHandler(this.Save_Bluetooth_Connected_Devices_Row_Data_Log_Button_Click);
            // 
            // Reset_Bluetooth_Data_From_GUI_Button
            // 
            this.Reset_Bluetooth_Data_From_GUI_Button.AutoSize = true;
            this.Reset_Bluetooth_Data_From_GUI_Button.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.Reset_Bluetooth_Data_From_GUI_Button.Name = "Reset_Bluetooth_Data_From_GUI_Button";
            this.Reset_Bluetooth_Data_From_GUI_Button.Text = "Clear";
            this.Reset_Bluetooth_Data_From_GUI_Button.Click += new System.EventHandler(this.Reset_Bluetooth_Data_From_GUI_Button_Click);
            // 
            // Bluetooth_Auto_Scroll_Row_Data_CheckBox
            // 
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.AutoSize = true;
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.Checked = true;
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.Name = "Bluetooth_Auto_Scroll_Row_Data_CheckBox";
            this.Bluetooth_Auto_Scroll_Row_Data_CheckBox.Text = "Auto Scroll";
            // 
            // View_Bluetooth_Row_Data_As_Text_CheckBox
            // 
            this.View_Bluetooth_Row_Data_As_Text_CheckBox.AutoSize = true;
            this.View_Bluetooth_Row_Data_As_Text_CheckBox.Margin = new System.Windows.Forms.Padding(3, 6, 20, 3);
            this.View_Bluetooth_Row_Data_As_Text_CheckBox.Name = "View_Bluetooth_Row_Data_As_Text_CheckBox";
            this.View_Bluetooth_Row_Data_As_Text_CheckBox.Text = "View Data As Text";
            // 
            // Bluetooth_Adaptor_Version_Label
            // 
            this.Bluetooth_Adaptor_Version_Label.AutoSize = true;
            this.Bluetooth_Adaptor_Version_Label.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.Bluetooth_Adaptor_Version_Label.Name = "Bluetooth_Adaptor_Version_Label";
            // 
            // Images_Array
            // 
            // Images[0] is the start icon and Images[1] the stop icon; the art is missing, so both are blank placeholders.
            this.Images_Array.ImageSize = new System.Drawing.Size(16, 16);
            this.Images_Array.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.Images_Array.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // Refresh_Data_Timer
            // 
            this.Refresh_Data_Timer.Tick += new System.EventHandler(this.On_Refresh_Data_Timer_Tick);
            // 
            // Bluetooth_Timer
            // 
            this.Bluetooth_Timer.Tick += new System.EventHandler(this.On_Bluetooth_Timer_Tick);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.Main_Tab_Control);
            this.Controls.Add(this.Status_Panel);
            this.Controls.Add(this.Server_Control_Panel);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BLE Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.On_Form_Closing);
            this.Load += new System.EventHandler(this.On_Load);
            this.Resize += new System.EventHandler(this.On_Resize);
            this.Server_Control_Panel.ResumeLayout(false);
            this.Server_Control_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Server_Port_Numeric)).EndInit();
            this.Status_Panel.ResumeLayout(false);
            this.Status_Panel.PerformLayout();
            this.Main_Tab_Control.ResumeLayout(false);
            this.Events_Tab_Page.ResumeLayout(false);
            this.Events_Split_Container.Panel1.ResumeLayout(false);
            this.Events_Split_Container.Panel1.PerformLayout();
            this.Events_Split_Container.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Events_Split_Container)).EndInit();
            this.Events_Split_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.Events_Buttons_Panel.ResumeLayout(false);
            this.Events_Buttons_Panel.PerformLayout();
            this.Event_Details_Split_Container.Panel1.ResumeLayout(false);
            this.Event_Details_Split_Container.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Event_Details_Split_Container)).EndInit();
            this.Event_Details_Split_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Event_Details_Grid)).EndInit();
            this.Event_Description_GroupBox.ResumeLayout(false);
            this.Event_Description_GroupBox.PerformLayout();
            this.Filters_Panel.ResumeLayout(false);
            this.Parameters_Tab_Page.ResumeLayout(false);
            this.Parameters_Tab_Page.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Parameters_Grid)).EndInit();
            this.Parameters_Buttons_Panel.ResumeLayout(false);
            this.Parameters_Buttons_Panel.PerformLayout();
            this.Commands_Tab_Page.ResumeLayout(false);
            this.Commands_Tab_Page.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Outgoing_Messages_Grid)).EndInit();
            this.Commands_Panel.ResumeLayout(false);
            this.Tracking_Mode_GroupBox.ResumeLayout(false);
            this.Tracking_Mode_GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Tracking_Mode_Total_Active_Time_Numeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tracking_Mode_Time_Interval_To_Send_Location_Report)).EndInit();
            this.Moving_Stop_Mode_GroupBox.ResumeLayout(false);
            this.Moving_Stop_Mode_GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Moving_Stop_Mode_Total_Active_Time_Numeric)).EndInit();
            this.Device_Commands_GroupBox.ResumeLayout(false);
            this.Leech_GroupBox.ResumeLayout(false);
            this.Leech_GroupBox.PerformLayout();
            this.Modem_FOTA_GroupBox.ResumeLayout(false);
            this.Modem_FOTA_GroupBox.PerformLayout();
            this.Firmware_Tab_Page.ResumeLayout(false);
            this.Firmware_Tab_Page.PerformLayout();
            this.Server_Row_Data_Tab_Page.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Debug_View_Grid)).EndInit();
            this.Map_Tab_Page.ResumeLayout(false);
            this.Bluetooth_Tab_Page.ResumeLayout(false);
            this.Bluetooth_Tab_Page.PerformLayout();
            this.Bluetooth_Split_Container.Panel1.ResumeLayout(false);
            this.Bluetooth_Split_Container.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Bluetooth_Split_Container)).EndInit();
            this.Bluetooth_Split_Container.ResumeLayout(false);
            this.Adv_GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Adv_Grid)).EndInit();
            this.Bluetooth_Devices_Split_Container.Panel1.ResumeLayout(false);
            this.Bluetooth_Devices_Split_Container.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Bluetooth_Devices_Split_Container)).EndInit();
            this.Bluetooth_Devices_Split_Container.ResumeLayout(false);
            this.Connected_Devices_GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Connected_Devices_Grid)).EndInit();
            this.Row_Data_GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Row_Data_Grid)).EndInit();
            this.Bluetooth_Buttons_Panel.ResumeLayout(false);
            this.Bluetooth_Buttons_Panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel Server_Control_Panel;
        private System.Windows.Forms.Button Start_TCP_Server_Button;
        private System.Windows.Forms.Label Server_Port_Label;
        private System.Windows.Forms.NumericUpDown Server_Port_Numeric;
        private System.Windows.Forms.Button Start_Serial_Server_Button;
        private System.Windows.Forms.Label Comm_Port_Label;
        private System.Windows.Forms.ComboBox Comm_Ports_ComboBox;
        private System.Windows.Forms.Button Start_Stop_Bluetooth_Monitor_Button;
        private System.Windows.Forms.Label Led_RX;
        private System.Windows.Forms.Label Led_TX;
        private System.Windows.Forms.Button Exit_Button;
        private System.Windows.Forms.FlowLayoutPanel Status_Panel;
        private System.Windows.Forms.Label Server_Status_Label;
        private System.Windows.Forms.Label Device_Connected_To_Server_Label;
        private System.Windows.Forms.Label Total_Messages_Recieved_Label;
        private System.Windows.Forms.Label Total_Errors_Label;
        private System.Windows.Forms.TabControl Main_Tab_Control;
        private System.Windows.Forms.TabPage Events_Tab_Page;
        private System.Windows.Forms.SplitContainer Events_Split_Container;
        private System.Windows.Forms.DataGridView Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_Time_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_IMEI_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_Reference_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_Type_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_Data_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Grid_Message_Column;
        private System.Windows.Forms.FlowLayoutPanel Events_Buttons_Panel;
        private System.Windows.Forms.CheckBox Scroll_CheckBox;
        private System.Windows.Forms.Button Open_Log_File_Button;
        private System.Windows.Forms.Button Save_Log_File_Button;
        private System.Windows.Forms.Button Erase_Data_Button;
        private System.Windows.Forms.CheckBox Regular_View_Mode_CheckBox;
        private System.Windows.Forms.CheckBox OneAllcheckBox;
        private System.Windows.Forms.CheckBox View_X_CheckBox;
        private System.Windows.Forms.CheckBox View_Y_CheckBox;
        private System.Windows.Forms.CheckBox View_Z_CheckBox;
        private System.Windows.Forms.SplitContainer Event_Details_Split_Container;
        private System.Windows.Forms.DataGridView Event_Details_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event_Details_Name_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event_Details_Value_Column;
        private System.Windows.Forms.GroupBox Event_Description_GroupBox;
        private System.Windows.Forms.Label Event_Description_Label;
        private ERM_Acceleration_Ctrl.Chart_Ctrl Accelerometer_X;
        private ERM_Acceleration_Ctrl.Chart_Ctrl Accelerometer_Y;
        private ERM_Acceleration_Ctrl.Chart_Ctrl Accelerometer_Z;
        private System.Windows.Forms.Panel Filters_Panel;
        private System.Windows.Forms.CheckedListBox Server_ClientsList;
        private System.Windows.Forms.CheckBox Select_All_Clients_CheckBox;
        private System.Windows.Forms.CheckBox Sort_Clients_List_CheckBox;
        private System.Windows.Forms.Label Server_Clients_Label;
        private System.Windows.Forms.ComboBox Clients_IDs_Filter_ComboBox;
        private System.Windows.Forms.Label Clients_Filter_Label;
        private System.Windows.Forms.CheckedListBox Messages_Types_Filter;
        private System.Windows.Forms.Label Messages_Types_Filter_Label;
        private System.Windows.Forms.TabPage Parameters_Tab_Page;
        private System.Windows.Forms.DataGridView Parameters_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameters_ID_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameters_Description_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameters_Value_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Parameters_Send_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Parameters_Read_Column;
        private System.Windows.Forms.FlowLayoutPanel Parameters_Buttons_Panel;
        private System.Windows.Forms.Button Open_Server_Settings_Button;
        private System.Windows.Forms.Button Save_Server_Settings_Button;
        private System.Windows.Forms.Button Save_Server_Default_Settings_Button;
        private System.Windows.Forms.Button Read_All_Settings_Button;
        private System.Windows.Forms.Button Send_All_Settings_Button;
        private System.Windows.Forms.TabPage Commands_Tab_Page;
        private System.Windows.Forms.DataGridView Outgoing_Messages_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_IMEI_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Commands_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Sent_OK_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Errors_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Progress_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Last_Send_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Outgoing_Last_Response_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Outgoing_History_Column;
        private System.Windows.Forms.FlowLayoutPanel Commands_Panel;
        private System.Windows.Forms.GroupBox Tracking_Mode_GroupBox;
        private System.Windows.Forms.Label Tracking_Mode_Total_Active_Time_Label;
        private System.Windows.Forms.NumericUpDown Tracking_Mode_Total_Active_Time_Numeric;
        private System.Windows.Forms.Label Tracking_Mode_Time_Interval_Label;
        private System.Windows.Forms.NumericUpDown Tracking_Mode_Time_Interval_To_Send_Location_Report;
        private System.Windows.Forms.CheckBox Tracking_Mode_Send_Event_When_Module_Start_CheckBox;
        private System.Windows.Forms.CheckBox Tracking_Mode_Send_Event_When_Module_Stopped_CheckBox;
        private System.Windows.Forms.Button Start_Tracking_Mode_button;
        private System.Windows.Forms.GroupBox Moving_Stop_Mode_GroupBox;
        private System.Windows.Forms.Label Moving_Stop_Mode_Total_Active_Time_Label;
        private System.Windows.Forms.NumericUpDown Moving_Stop_Mode_Total_Active_Time_Numeric;
        private System.Windows.Forms.CheckBox Send_Moving_Stop_Events_Immediately_CheckBox;
        private System.Windows.Forms.CheckBox Moving_Stop_Mode_Send_Event_When_Module_Start_CheckBox;
        private System.Windows.Forms.CheckBox Moving_Stop_Mode_Send_Event_When_Module_Stop_CheckBox;
        private System.Windows.Forms.Button Start_Moving_Stop_Mode_Button;
        private System.Windows.Forms.GroupBox Device_Commands_GroupBox;
        private System.Windows.Forms.Button Read_Device_Version_Button;
        private System.Windows.Forms.Button Request_Current_Device_Location_Button;
        private System.Windows.Forms.Button Delete_Locations_DB_Button;
        private System.Windows.Forms.Button Prefrom_Reset_To_Device_Button;
        private System.Windows.Forms.Button Turn_Device_Off_Button;
        private System.Windows.Forms.GroupBox Leech_GroupBox;
        private System.Windows.Forms.CheckBox Leech_Command_Disable_Engine_Start_CheckBox;
        private System.Windows.Forms.CheckBox Leech_Command_Activate_Warning_Beeps_CheckBox;
        private System.Windows.Forms.Button Send_Command_To_Leech_Button;
        private System.Windows.Forms.GroupBox Modem_FOTA_GroupBox;
        private System.Windows.Forms.Label Modem_Fota_File_Name_Label;
        private System.Windows.Forms.TextBox Modem_Fota_File_Name_TextBox;
        private System.Windows.Forms.Button Start_Modem_FOTA_Button;
        private System.Windows.Forms.TabPage Firmware_Tab_Page;
        private System.Windows.Forms.Button Choose_Firmware_File_Button;
        private System.Windows.Forms.TextBox Firmware_File_Result_Text_Box;
        private System.Windows.Forms.CheckBox Prefrom_Hardware_Validation_CheckBox;
        private System.Windows.Forms.Label Hardware_Type_Label;
        private System.Windows.Forms.Label Result_DFU_Hardware_Type_Label;
        private System.Windows.Forms.Button Start_Firmware_Update_Button;
        private System.Windows.Forms.TabPage Server_Row_Data_Tab_Page;
        private System.Windows.Forms.DataGridView Debug_View_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Debug_Time_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Debug_Direction_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Debug_Data_Column;
        private System.Windows.Forms.TabPage Map_Tab_Page;
        private ERM_Map_Ctrl.ERM_Map_Ctrl Events_Map_Ctrl;
        private System.Windows.Forms.TabPage Bluetooth_Tab_Page;
        private System.Windows.Forms.SplitContainer Bluetooth_Split_Container;
        private System.Windows.Forms.GroupBox Adv_GroupBox;
        private System.Windows.Forms.DataGridView Adv_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Adv_Time_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Adv_RSSI_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Adv_MAC_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Adv_Connect_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Adv_Data_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Adv_Device_Column;
        private System.Windows.Forms.SplitContainer Bluetooth_Devices_Split_Container;
        private System.Windows.Forms.GroupBox Connected_Devices_GroupBox;
        private System.Windows.Forms.DataGridView Connected_Devices_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Connected_MAC_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Connected_Info_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_Send_Message_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_Start_Monitor_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_Stop_Monitor_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_Modem_Session_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_GPS_Session_Column;
        private System.Windows.Forms.DataGridViewButtonColumn Connected_Disconnect_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Connected_Device_Column;
        private System.Windows.Forms.GroupBox Row_Data_GroupBox;
        private System.Windows.Forms.DataGridView Row_Data_Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row_Data_Time_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row_Data_MAC_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row_Data_Direction_Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row_Data_Data_Column;
        private System.Windows.Forms.FlowLayoutPanel Bluetooth_Buttons_Panel;
        private System.Windows.Forms.Button Start_Bluetooth_Scan_Button;
        private System.Windows.Forms.Button Stop_Bluetooth_Scan_Button;
        private System.Windows.Forms.Button Disconnect_From_All_Connected_Devices_Button;
        private System.Windows.Forms.TextBox Bluetooth_Message_TextBox;
        private System.Windows.Forms.Button Send_Message_To_All_Devices_Over_Bluetooth_Button;
        private System.Windows.Forms.Button Save_Bluetooth_Connected_Devices_Row_Data_Log_Button;
        private System.Windows.Forms.Button Reset_Bluetooth_Data_From_GUI_Button;
        private System.Windows.Forms.CheckBox Bluetooth_Auto_Scroll_Row_Data_CheckBox;
        private System.Windows.Forms.CheckBox View_Bluetooth_Row_Data_As_Text_CheckBox;
        private System.Windows.Forms.Label Bluetooth_Adaptor_Version_Label;
        private System.Windows.Forms.ImageList Images_Array;
        private System.Windows.Forms.Timer Refresh_Data_Timer;
        private System.Windows.Forms.Timer Bluetooth_Timer;
        private System.Windows.Forms.ToolTip Server_Clients_List_ToolTip;
        private System.Windows.Forms.OpenFileDialog OpenAFileDlg;
        private System.Windows.Forms.SaveFileDialog SaveFileDlg;
    }
}
