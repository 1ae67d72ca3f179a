/*
 * Fills the form's event-details grid with label and value rows for each kind of server message,
 * one handler per message type, and then points the events map either at the event itself or back
 * at its default center. Every handler follows the same path: check that the message and its
 * details are non-null, cast the details to the one type it expects, set the description,
 * optionally let Show_Event_Global_Fields write the common rows, and then append its own rows. It
 * appends by reading Rows.Count, adding a fixed number of rows and filling them with a running
 * index. The grid, the map control and the three accelerometer charts are form state shared by all
 * handlers. Each handler wraps its work in an empty catch, so a failed cast or a bad index ends
 * the handler silently, leaving any rows already written and skipping the map call.
 */
using System;
using System.IO.Compression;
using System.Windows.Forms;
using Microsoft.Win32;
using BLE2Lin_PC_Interface;


namespace BLE_Server
{
    partial class Form1
    {

        /// <summary>
        /// Lists a device's identity and versions in six fixed rows. It then adds one extra row for
        /// each recognized bit set in Active_Modules_And_Applications_BitMask, testing the bits in
        /// ascending order, so the rows appear in bit order.
        /// </summary>
        private void Show_Version_Message_Details(Server_Message Message)
        {
            // A null message or a null details object skips the whole body, so neither the grid
            // nor the map is touched by this call.
            if (Message != null && Message.Message_Details != null)
            {
                // The empty catch swallows any failure, including the InvalidCastException thrown
                // when the details object is of another type; the map call at the end is then
                // skipped, and any rows added before the failure stay in the grid.
                try
                {
                    Devie_Version_Message Msg = (Devie_Version_Message)Message.Message_Details;

                    // Rows are written from index 0 rather than from the current row count, and no
                    // global fields are added first, so the grid is expected to be empty on entry;
                    // the six rows added below hold indexes 0 to 5.
                    int i = 0;

                    if (Msg != null)
                    {
                        Set_Event_Description("Device Version Details");

                        Event_Details_Grid.Rows.Add(6);

                        // Column 0 takes the label and column 1 the value; i moves on after every
                        // pair, so it always names the next row to fill.
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device MAC Address";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Device_MAC_Address;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Software Version";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Software_Version;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Hardware Version";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Hardware_Version;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Hardware Type";
                        // The raw hardware type code is translated to readable text through a
                        // Global_Functions lookup rather than shown as a number.
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Hardware_Type_Description(Msg.Device_Hardware_Type);
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Modem Version";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Modem_Version;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "SIM Card Number(ICCID)";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.SIM_Card_Number;
                        i++;
                        // Each flag test adds its own row before writing to it, so the grid grows
                        // by exactly one row per set bit. For a mask of 0x25 (bits 0, 2 and 5) the
                        // grid ends with nine rows: the six fixed ones, then the movement sensor,
                        // bit 2 and modem entries, in that order.
                        if ((Msg.Active_Modules_And_Applications_BitMask & 1u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Movements Sensor";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 2u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Accelerometer";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 4u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Bluettoth";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 8u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Enet5";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 16u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Battery Meassure";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 32u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Modem";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 64u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use External GPS";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 128u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Internal GPS(Modem)";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        // All flag rows share one value, "Yes"; a cleared bit produces no row
                        // rather than a "No" row, so an absent label means the module is off.
                        if ((Msg.Active_Modules_And_Applications_BitMask & 256u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Bluetooth Central";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 512u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Bluetooth Peripheral";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 1024u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Money Tracker Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 2048u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Leech Connection Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 4096u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Trips/Parking Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 8192u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Simple Accident Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 16384u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Driving Behavior Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 32768u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Accident BlackBox Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 65536u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Parking DB Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 131072u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Special Tracking Mode Inside Modem";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 262144u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Device Leds";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 524288u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Send Modem Statistics Messages";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 1048576u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Power Optimizer Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        if ((Msg.Active_Modules_And_Applications_BitMask & 2097152u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Use Weight Application";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Yes";
                            i++;
                        }
                        // The mask is tested at every bit from 1 up to 2097152 (bits 0 to 21) and
                        // then at 33554432 and 67108864 (bits 25 and 26); bits 22 to 24, and any
                        // bit above 26, add no row.
                        if ((Msg.Active_Modules_And_Applications_BitMask & 33554432u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Modem Type";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "TPM540(Sercomm)";
                            i++;
                        }
                        // The two modem-type bits are tested independently, so a mask with both
                        // set yields two "Modem Type" rows, each with a different value, and a
                        // mask with neither set yields none.
                        if ((Msg.Active_Modules_And_Applications_BitMask & 67108864u) > 0)
                        {
                            Event_Details_Grid.Rows.Add(1);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Modem Type";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "EG91(Quectel)";
                            i++;
                        }
                    }
                    // The version report is not placed on the map, so the map only recenters; this
                    // line runs whenever the cast succeeds.
                    Events_Map_Ctrl.Show_Map_Center_Only();
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows a device-connected event: the global fields first, then the device ID and version
        /// appended below them, and finally centers the map on this event.
        /// </summary>
        private void Show_Device_Connected_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Devie_Added_Message Msg = (Devie_Added_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Device Connected To Leech Event");

                        // Show_Event_Global_Fields runs before Rows.Count is read, so the start
                        // index falls just past whatever rows it wrote and the device rows are
                        // appended after them instead of overwriting them.
                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        // Exactly two rows are added for the two pairs written below; any fewer
                        // and the second index would throw, which the empty catch would turn into
                        // a skipped map call.
                        Event_Details_Grid.Rows.Add(2);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device ID";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Device_ID;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Version";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Device_Version;
                        i++;
                    }
                    // The map looks up the event by the device IMEI together with the message
                    // reference number; the call sits outside the null check but is reached only
                    // when the cast succeeded.
                    Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);

                }
                catch { }
            }
        }

        /// <summary>
        /// Handles a disconnect event with the same two rows and the same map centering as the
        /// connected handler, differing only in the description and in the details type it casts
        /// to.
        /// </summary>
        private void Show_Device_Disconnected_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    // A details object of the connected type would fail this cast; each handler
                    // accepts only its own details type, and a mismatch ends the handler through
                    // the catch.
                    Devie_Removed_Message Msg = (Devie_Removed_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Device Disconnected From Leech Event");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(2);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device ID";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Device_ID;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Version";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Device_Version;
                        i++;
                    }
                    Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);

                }
                catch { }
            }
        }

        /// <summary>
        /// Shows an error report as three rows: event time, error type and error level. It does not
        /// call Show_Event_Global_Fields, so the event time is written here from Message.EDT.
        /// </summary>
        private void Show_Error_Report_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Error_Report_Message Msg = (Error_Report_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Error Report Message");

                        // Starting from Rows.Count appends after any rows already present, unlike
                        // the version and parking handlers that write from row 0.
                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(3);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "EDT(Event Date & Time)";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Message.EDT);
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Error Type";
                        // Both the error type and the error level codes are turned into text by
                        // Global_Functions lookups; the raw numbers are not shown.
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Error_Type_Description(Msg.Error_Type);
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Error Level";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Error_Level_Description(Msg.Error_Level);
                        i++;
                    }
                    // An error report is not placed on the map, so the map just recenters.
                    Events_Map_Ctrl.Show_Map_Center_Only();
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a single reason row under the global fields; the reason text is read ready-made
        /// from the details object's description property, not translated here.
        /// </summary>
        private void Show_Start_Auto_Tracking_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Start_Auto_Tracking_Event_Message Msg = (Start_Auto_Tracking_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Start Automatic Tracking Event Report Message");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(1);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Start Auto Tracking Reason";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Start_Auto_Tracking_Reason_Description;
                    }
                    // Although global fields are shown, this message type is not located on the
                    // map; the map only recenters, and it does so whenever the cast succeeds.
                    Events_Map_Ctrl.Show_Map_Center_Only();

                }
                catch { }
            }

        }

        /// <summary>
        /// Shows a start or stop of movement as one status row beneath the global fields, with the
        /// status text taken directly from the details object.
        /// </summary>
        private void Show_Device_Start_Or_Stop_Moving_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Start_Stop_Movements_Event_Message Msg = (Start_Stop_Movements_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Device Start/Stop Moving Event Report");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(1);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Device Status";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Start_Stop_Movements_Status_Description;

                        // Here the map call sits inside the null check and after the status row,
                        // so it runs only when that row was written without an exception.
                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Appends five rows under the global fields: status text, MAC address, battery voltage,
        /// temperature and RSSI. The values go into the cells as they are, with no units added,
        /// unlike the end-trip handler.
        /// </summary>
        private void Show_TCOIN_Event_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    TCOIN_Event_Message Msg = (TCOIN_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("TCOIN Event Report");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        // Five rows are added for the five pairs that follow; the running index
                        // ends one past the last of them.
                        Event_Details_Grid.Rows.Add(5);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "TCOIN Status";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Tcoin_Event_Description;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "TCOIN MAC Address";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.TCOIN_Mac_Address;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "TCOIN Battery Voltage";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.TCOIN_Battery_Voltage;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "TCOIN Temperature";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.TCOIN_Temperature;
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "TCOIN RSSI";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.TCOIN_RSSI;
                        i++;
                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Adds no rows of its own; the start-trip event is shown only through the global fields
        /// and its position on the map.
        /// </summary>
        private void Show_Leech_Start_Trip_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Leech_Start_Trip_Event_Message Msg = (Leech_Start_Trip_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Leech Start Trip Event Report");

                        Show_Event_Global_Fields(Message);

                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Shows an end-trip event as two summary rows, total distance and maximal speed, below the
        /// global fields, then centers the map on the event.
        /// </summary>
        private void Show_Leech_End_Trip_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Leech_End_Trip_Event_Message Msg = (Leech_End_Trip_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Leech End Trip Event Report");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(2);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Total Distance";
                        // Units are appended as text: a distance of 1520 shows as "1520 Meters"
                        // and a speed of 87 as "87Km/h", with no space before the speed unit.
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Trip_Total_Distance.ToString() + " Meters";
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maximal Speed";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Trip_Maximal_Speed.ToString() + "Km/h";
                        i++;


                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a single stop-reason row under the global fields, matching the start-tracking
        /// handler, and likewise only recenters the map instead of locating the event.
        /// </summary>
        private void Show_Stop_Auto_Tracking_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Stop_Auto_Tracking_Event_Message Msg = (Stop_Auto_Tracking_Event_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Stop Automatic Tracking Event Report Message");

                        Show_Event_Global_Fields(Message);

                        int i = Event_Details_Grid.Rows.Count;

                        Event_Details_Grid.Rows.Add(1);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Stop Auto Tracking Reason";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Stop_Auto_Tracking_Reason_Description;
                    }
                    Events_Map_Ctrl.Show_Map_Center_Only();

                }
                catch { }
            }
        }

        /// <summary>
        /// Like the start-trip handler, this adds no rows beyond the global fields and centers the
        /// map on the reported event.
        /// </summary>
        private void Show_Location_Report_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Device_Location_Report_Message Msg = (Device_Location_Report_Message)Message.Message_Details;

                    if (Msg != null)
                    {
                        Set_Event_Description("Location Report Message");
                        Show_Event_Global_Fields(Message);

                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Shows a parking event as four rows: latitude, longitude, parking start time and parking
        /// type. It writes from row 0 without global fields and centers the map on the event.
        /// </summary>
        private void Show_Parking_Event_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Parking_Event_Message Msg = (Parking_Event_Message)Message.Message_Details;

                    int i = 0;

                    if (Msg != null)
                    {
                        Set_Event_Description("Parking Event Message");


                        // As in the version handler, writing starts at row 0, so an empty grid is
                        // expected; the four rows cover the three fixed fields plus the single
                        // parking-type row chosen below.
                        Event_Details_Grid.Rows.Add(4);

                        Event_Details_Grid.Rows[i].Cells[0].Value = "Parking GPS Position(Latitude)";
                        // The longitude pattern carries one more integer digit than the latitude
                        // pattern, since longitude reaches three digits (up to 180) while latitude
                        // stays within two (up to 90).
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Msg.Parking_Latitude, "00.000000");
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Parking GPS Position(Longitude)";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Decimal_Object_As_String(Msg.Parking_Longitude, "000.000000");
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Parking Start Date & Time";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_EDT_Object_As_String(Msg.Parking_Start_Date_And_Time);
                        i++;
                        // Zero means a regular parking; any nonzero value, not only 1, selects the
                        // nearest-location label. Both branches fill the fourth row, so all four
                        // added rows are always used.
                        if (Msg.Is_Delayed_Parking == 0)
                        {
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Parking Type";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Regular";
                            i++;
                        }
                        else
                        {
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Parking Type";
                            Event_Details_Grid.Rows[i].Cells[1].Value = "Nearest Parking Location";
                            i++;
                        }

                        // The map call follows the rows inside the null check, so a failure while
                        // writing any row also skips it.
                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);

                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Appends the accident's three axis peaks, X, Y and Z, below the global fields and centers
        /// the map on the event.
        /// </summary>
        private void Show_Internal_Safety_Accident_Event_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Internal_Safety_Accident_Event Msg = (Internal_Safety_Accident_Event)Message.Message_Details;

                    int i = 0;

                    if (Msg != null)
                    {
                        Set_Event_Description("Internal Safety Accident Event Message");

                        Show_Event_Global_Fields(Message);

                        // The start index is taken after the global fields are written, so the
                        // three peak rows land directly beneath them.
                        i = Event_Details_Grid.Rows.Count;
                        Event_Details_Grid.Rows.Add(3);

                        Event_Details_Grid.Rows[i].Cells[0].Value = "Accident Higest/Lowest Value On X";
                        // Each peak is converted with ToString before it is stored, so the cell
                        // holds text rather than a number.
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Accident_Peak_On_X.ToString();
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Accident Higest/Lowest Value On Y";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Accident_Peak_On_Y.ToString();
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Accident Higest/Lowest Value On Z";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Accident_Peak_On_Z.ToString();
                        i++;


                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Appends six maneuver rows below the global fields: type and level translated by
        /// Global_Functions lookups, the duration in milliseconds, and the three axis peaks as
        /// text.
        /// </summary>
        private void Show_Internal_Safety_Maneuver_Event_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Internal_Safety_Maneuver_Event Msg = (Internal_Safety_Maneuver_Event)Message.Message_Details;

                    int i = 0;

                    if (Msg != null)
                    {
                        Set_Event_Description("Internal Safety Maneuver Report Message");

                        Show_Event_Global_Fields(Message);

                        i = Event_Details_Grid.Rows.Count;
                        // The six rows added here match the six pairs written below; i ends at the
                        // first row past them.
                        Event_Details_Grid.Rows.Add(6);
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Type";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Safety_Maneuver_Type_Description(Msg.Maneuver_Type);
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Level";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Safety_Maneuver_Level_Description(Msg.Maneuver_Level);
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Time(Miliseconds)";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Maneuver_Time.ToString();
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Higest/Lowest Value On X";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Maneuver_X_Peak.ToString();
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Higest/Lowest Value On Y";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Maneuver_Y_Peak.ToString();
                        i++;
                        Event_Details_Grid.Rows[i].Cells[0].Value = "Maneuver Higest/Lowest Value On Z";
                        Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Maneuver_Z_Peak.ToString();
                        i++;


                        Events_Map_Ctrl.Show_Event_On_Map_Center(Message.Device_IMEI, Message.Message_Reference_Number);
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Shows one black-box data packet in one of two layouts, chosen by the packet's
        /// binary-with-GPS flag, and then recenters the map in either case.
        /// </summary>
        private void Show_Internal_Safety_BlackBox_Packet_Message_Details(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Internal_Safety_BlackBox_Data_Packet Msg = (Internal_Safety_BlackBox_Data_Packet)Message.Message_Details;

                    int i = 0;

                    if (Msg != null)
                    {
                        // A positive flag selects the GPS layout: nine rows written from row 0
                        // with no global fields, the GPS values formatted by the packet's own
                        // methods. Zero selects three rows appended after the global fields.
                        if (Msg.Is_Binary_BlackBox_Packet_Data_With_GPS > 0)
                        {
                            Set_Event_Description("BlackBox Binary Packet Data Message");

                            Event_Details_Grid.Rows.Add(9);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Packet Number";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Packet_Number.ToString();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Total Samples Inside Packet";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Packet_Total_Samples.ToString();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Is Last Sample";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Is_Last_Packet.ToString();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Samples Data As String";
                            // The whole list of samples is flattened into a single text cell by
                            // Global_Functions rather than being spread over rows.
                            Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_BlackBox_Samples_List_As_String(Msg.Packet_Samples_List);
                            i++;

                            Event_Details_Grid.Rows[i].Cells[0].Value = "GPS Date & Time";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Get_GPS_Dat_And_Time_As_String();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "GPS Latitude";
                            // One method formats both coordinates: true requests the latitude and
                            // false the longitude.
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Get_GPS_Lat_Or_Long_As_String(true);
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "GPS Longitude";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Get_GPS_Lat_Or_Long_As_String(false);
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "GPS Heading";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Get_GPS_Heading_As_String();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "GPS Speed";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Get_GPS_Speed_As_String();
                            i++;

                        }
                        else
                        {
                            Set_Event_Description("BlackBox Packet Data Message");

                            Show_Event_Global_Fields(Message);

                            // In this branch the start index is read after the global fields are
                            // written, so the packet rows follow them.
                            i = Event_Details_Grid.Rows.Count;
                            Event_Details_Grid.Rows.Add(3);
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Packet Number";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Packet_Number.ToString();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Total Samples Inside Packet";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Msg.Packet_Total_Samples.ToString();
                            i++;
                            Event_Details_Grid.Rows[i].Cells[0].Value = "Samples Data As String";
                            Event_Details_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_BlackBox_Samples_List_As_String(Msg.Packet_Samples_List);
                            i++;
                        }
                    }
                    // Neither layout places the packet on the map; the map recenters whenever the
                    // cast succeeds.
                    Events_Map_Ctrl.Show_Map_Center_Only();

                }
                catch { }
            }
        }

        /// <summary>
        /// Replays every accelerometer sample of a collected accident into the three axis charts,
        /// then redraws the charts and recenters the map.
        /// </summary>
        private void Show_Internal_Safety_BlackBox_Accident(Server_Message Message)
        {
            if (Message != null && Message.Message_Details != null)
            {
                try
                {
                    Client_BlackBox_Data_Object Msg = (Client_BlackBox_Data_Object)Message.Message_Details;

                    // The packet list must be non-empty: with an empty list nothing is plotted,
                    // but the map still recenters. A null list throws inside the try and skips
                    // everything, the map included.
                    if (Msg != null && Msg.BlackBox_Packets_List.Count > 0)
                    {
                        Set_Event_Description("Accident BlackBox");

                        // Packets are fed in list order and each packet's samples in their stored
                        // order, so the traces follow the recorded sequence; three packets of 50
                        // samples give 150 calls, each passing one X, Y and Z value.
                        for (int i = 0; i < Msg.BlackBox_Packets_List.Count; i++)
                        {
                            for (int j = 0; j < Msg.BlackBox_Packets_List[i].Packet_Samples_List.Count; j++)
                            {
                                Try_To_Add_Accelerometer_Data_To_GUI(Msg.BlackBox_Packets_List[i].Packet_Samples_List[j].Acc_X_Val,
                                                                        Msg.BlackBox_Packets_List[i].Packet_Samples_List[j].Acc_Y_Val,
                                                                        Msg.BlackBox_Packets_List[i].Packet_Samples_List[j].Acc_Z_Val, true);
                            }
                        }

                        // After the loop, all three charts get the same steps in the same order:
                        // scroller on, then Update, then Refresh, so these explicit redraws happen
                        // once for the full data set and not once per sample.
                        Accelerometer_X.Show_Scroller = true;
                        Accelerometer_Y.Show_Scroller = true;
                        Accelerometer_Z.Show_Scroller = true;

                        Accelerometer_X.Update();
                        Accelerometer_Y.Update();
                        Accelerometer_Z.Update();

                        Accelerometer_X.Refresh();
                        Accelerometer_Y.Refresh();
                        Accelerometer_Z.Refresh();
                    }
                    // This runs even when the list was empty, because it sits outside the count
                    // check; it is skipped only if an exception was thrown first.
                    Events_Map_Ctrl.Show_Map_Center_Only();
                }
                catch { }
            }
        }
    }
}
