/*
 * Keeps an in-memory list of known devices, keyed by IMEI, and mirrors each device's details into
 * an INI file beside the running executable, with one section per IMEI. Init must run first: it
 * creates the list and the INI manager and reloads any saved sections. The update methods then
 * change a list entry and write the same values back to the file. Every change to a device's
 * fields also rebuilds its cached tooltip text. Lookups go through a case-insensitive linear
 * search that can optionally append a new device when none matches.
 */
namespace BLE_Server
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.IO;

    public static class Server_Clients_Manager
    {
        #region params

        /// <summary>
        /// Full path of the INI file, set once in Init. It is built from the entry assembly's
        /// folder, so the file moves with the executable.
        /// </summary>
        private static string                    Settings_File_Path;
        /// <summary>
        /// Reads and writes the INI file; all persistent device data goes through it, using short
        /// keys such as "SV", "BM" and "MAC" under the device's IMEI section.
        /// </summary>
        private static Ini_File_Manager          INI_Mngr;

        /// <summary>
        /// Shared device registry used by every method. It is null until Init runs, and entries are
        /// only appended, never removed.
        /// </summary>
        public static List<Device_Details_Object> Devices_List;
        #endregion


        #region public Methods

        /// <summary>
        /// Must be called before any other member, because they all use Devices_List or INI_Mngr.
        /// </summary>
        public static void Init()
        {
            Settings_File_Path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Server_Data.INI";
            Devices_List       = new List<Device_Details_Object>();

            INI_Mngr = new Ini_File_Manager(Settings_File_Path);

            // With no file yet, the list stays empty and the file is first created by a later
            // write.
            if (File.Exists(Settings_File_Path))
            {
                Try_To_Update_Devices_List();
            }
        }

        /// <summary>
        /// Rebuilds the list from the INI file, one device per section whose name passes the IMEI
        /// check; other sections are skipped.
        /// </summary>
        private static void Try_To_Update_Devices_List()
        {
            string[] Device_IMEIs = INI_Mngr.Get_Sections();

            if ((Device_IMEIs != null) && (Device_IMEIs.Length > 0))
            {
                for (int i = 0; i < Device_IMEIs.Length; i++)
                {
                    // Any section name that is not a valid IMEI, for example a stray settings
                    // section, is ignored rather than loaded as a device.
                    if (Global_Functions.Is_IMEI_Is_Valid(Device_IMEIs[i]))
                    {
                        Device_Details_Object Loaded_Device = new Device_Details_Object(Device_IMEIs[i]);

                        Loaded_Device.Software_Version = INI_Mngr.Read_String(Device_IMEIs[i], "SV", "");
                        Loaded_Device.Hardware_Version = INI_Mngr.Read_String(Device_IMEIs[i], "HV", "");
                        // Missing keys fall back to 0 or "", so a partly written section still
                        // loads. The bitmask is stored as a signed int and cast back here.
                        Loaded_Device.Settings_Bitmask = (UInt32)INI_Mngr.Read_Int(Device_IMEIs[i], "BM", 0);
                        Loaded_Device.Last_Battery_Voltage = INI_Mngr.Read_String(Device_IMEIs[i], "BV", "");
                        Loaded_Device.Device_MAC_Address = INI_Mngr.Read_String(Device_IMEIs[i], "MAC", "");
                        Loaded_Device.Modem_Version = INI_Mngr.Read_String(Device_IMEIs[i], "MV", "");
                        Loaded_Device.SIM_Card_Number = INI_Mngr.Read_String(Device_IMEIs[i], "SCN", "");
                        Loaded_Device.Device_Hardware_Type = INI_Mngr.Read_String(Device_IMEIs[i], "HT", "");
                        // The tooltip is built after every field is set, because it reads them
                        // all.
                        Loaded_Device.Message_To_Show_On_ToolTip = Get_Text_To_Show_On_ToolTip(Loaded_Device);

                        Devices_List.Add(Loaded_Device);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a version report: it finds or creates the device, overwrites its details,
        /// refreshes the tooltip and then saves the same values to the file. A null report or an
        /// invalid IMEI is ignored.
        /// </summary>
        public static void Update_Client_Data_When_Version_Message_Recieved(string IMEI, Devie_Version_Message Version)
        {
            if ((Version != null) && (Global_Functions.Is_IMEI_Is_Valid(IMEI)))
            {
                // Passing true means an unknown IMEI is appended first, so the returned index is
                // always valid for the list.
                int Client_Position_In_List = Get_Client_Position_In_List(IMEI, true);


                Devices_List[Client_Position_In_List].Software_Version = Version.Software_Version;
                Devices_List[Client_Position_In_List].Hardware_Version = Version.Hardware_Version;
                Devices_List[Client_Position_In_List].Device_MAC_Address = Version.Device_MAC_Address;
                Devices_List[Client_Position_In_List].Modem_Version = Version.Modem_Version;
                Devices_List[Client_Position_In_List].SIM_Card_Number = Version.SIM_Card_Number;
                Devices_List[Client_Position_In_List].Settings_Bitmask = Version.Active_Modules_And_Applications_BitMask;
                // The hardware type is kept as its description text, not the raw code, both here
                // and in the file, so a reload reads the text back directly.
                Devices_List[Client_Position_In_List].Device_Hardware_Type = Global_Functions.Get_Hardware_Type_Description(Version.Device_Hardware_Type);
                
                Devices_List[Client_Position_In_List].Message_To_Show_On_ToolTip = Get_Text_To_Show_On_ToolTip(Devices_List[Client_Position_In_List]);


                // The file write happens after the in-memory update. Battery voltage is not part
                // of this message, so "BV" is left as it was.
                INI_Mngr.Write_String(IMEI, "SV", Version.Software_Version);
                INI_Mngr.Write_String(IMEI, "HV", Version.Hardware_Version);
                INI_Mngr.Write_Int(IMEI, "BM", (Int32)Version.Active_Modules_And_Applications_BitMask);

                INI_Mngr.Write_String(IMEI, "MAC", Version.Device_MAC_Address);
                INI_Mngr.Write_String(IMEI, "MV", Version.Modem_Version);
                INI_Mngr.Write_String(IMEI, "SCN", Version.SIM_Card_Number);
                INI_Mngr.Write_String(IMEI, "HT", Global_Functions.Get_Hardware_Type_Description(Version.Device_Hardware_Type));
            }
        }

        /// <summary>
        /// Records a device's latest battery voltage both in memory and under the "BV" key, adding
        /// the device if it is unknown; invalid IMEIs are ignored.
        /// </summary>
        public static void Update_Client_Last_Last_Battery_Voltage(string IMEI, string Battery_Voltage)
        {
            if (Global_Functions.Is_IMEI_Is_Valid(IMEI))
            {
                int Client_Position_In_List = Get_Client_Position_In_List(IMEI, true);

                Devices_List[Client_Position_In_List].Last_Battery_Voltage = Battery_Voltage;
                Devices_List[Client_Position_In_List].Message_To_Show_On_ToolTip = Get_Text_To_Show_On_ToolTip(Devices_List[Client_Position_In_List]);

                INI_Mngr.Write_String(IMEI, "BV", Battery_Voltage);
            }
        }

        /// <summary>
        /// Returns true only when the IMEI is valid and not already listed. The new entry has only
        /// its IMEI set and is not written to the file until an update method saves data for it.
        /// </summary>
        public static bool Try_To_Add_New_Client_Into_Clients_List(string IMEI)
        {
            if (Global_Functions.Is_IMEI_Is_Valid(IMEI))
            {
                int Client_Index_In_List = Get_Client_Position_In_List(IMEI, false);

                // -1 means no match; an existing device makes the method return false, so
                // duplicates are never added here.
                if (Client_Index_In_List == -1)
                {
                    Devices_List.Add(new Device_Details_Object(IMEI));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the cached tooltip of a listed device, or "" when the IMEI is unknown; it never
        /// adds a device.
        /// </summary>
        public static string Get_Text_To_Show_On_ToolTip(string Device_IMEI)
        {
            int Client_Position_In_List = Get_Client_Position_In_List(Device_IMEI, false);

            if (Client_Position_In_List >= 0)
            {
                return Devices_List[Client_Position_In_List].Message_To_Show_On_ToolTip;
            }

            return "";
        }

        /// <summary>
        /// Returns the stored MAC text as is, or "" when the device is unknown or the lookup
        /// throws.
        /// </summary>
        public static string Get_Device_MAC_Address_As_String(string Device_IMEI)
        {
            try
            {
                int Client_Position_In_List = Get_Client_Position_In_List(Device_IMEI, false);
                if (Client_Position_In_List >= 0)
                {
                    return Devices_List[Client_Position_In_List].Device_MAC_Address;
                }
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Parses the stored MAC text into six bytes. It returns null when the device is unknown,
        /// the text is empty, there are fewer than six parts or any part is not valid hex.
        /// </summary>
        public static byte[] Get_Device_MAC_Address(string Device_IMEI)
        {
            try
            {
                int Client_Position_In_List = Get_Client_Position_In_List(Device_IMEI, false);
                if (Client_Position_In_List >= 0)
                {
                    string Mac_Address = Devices_List[Client_Position_In_List].Device_MAC_Address;
                    if ((Mac_Address != null) && (Mac_Address != ""))
                    {
                        // Splits on ':'; for example "AA:BB:CC:DD:EE:FF" gives six parts, which
                        // become { 0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0xFF }.
                        string[] Sections = Mac_Address.Trim().Split(':');
                        // More than six parts is accepted and only the first six are used. A part
                        // such as "1G" or "100" makes Convert.ToByte throw, which the catch turns
                        // into a null result.
                        if ((Sections != null) && (Sections.Length >= 6))
                        {
                            return new byte[6] { Convert.ToByte(Sections[0], 16),
                                                 Convert.ToByte(Sections[1], 16),
                                                 Convert.ToByte(Sections[2], 16),
                                                 Convert.ToByte(Sections[3], 16),
                                                 Convert.ToByte(Sections[4], 16),
                                                 Convert.ToByte(Sections[5], 16)};
                        }
                    }
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Finds a device index by IMEI using a case-insensitive match. When none matches and
        /// adding is requested, it appends a new device and returns its index, which is Count - 1
        /// after the add. Otherwise it returns -1.
        /// </summary>
        private static int Get_Client_Position_In_List(string IMEI, bool Add_Client_If_Not_Exist)
        {
            for(int i = 0; i < Devices_List.Count; i++)
			{
                // The comparison ignores case, so IMEIs that differ only in letter case count as
                // the same device.
                if(String.Compare(Devices_List[i].Device_IMEI, IMEI, true) == 0)
                {
                    return i;
                }
			}


            // The IMEI is not validated here; callers that pass true check it first.
            if(Add_Client_If_Not_Exist)
            {
                Devices_List.Add(new Device_Details_Object(IMEI));

                return (Devices_List.Count - 1);
            }

            return -1;
        }

        /// <summary>
        /// Builds multi-line tooltip text from the device's non-empty fields in a fixed order, each
        /// line ending in "\n". A null device gives "".
        /// </summary>
        private static string Get_Text_To_Show_On_ToolTip(Device_Details_Object Device)
        {
            if (Device != null)
            {
                string ToolTip_Text = "";

                if ((Device.Device_MAC_Address       != null) && (Device.Device_MAC_Address       != ""))
                {
                    ToolTip_Text += "Device MAC Address : " + Device.Device_MAC_Address + "\n";
                }
                if ((Device.Software_Version         != null) && (Device.Software_Version         != ""))
                {
                    ToolTip_Text += "Software Version : " + Device.Software_Version + "\n";
                }
                if ((Device.Hardware_Version         != null) && (Device.Hardware_Version         != ""))
                {
                    ToolTip_Text += "Hardware Version : " + Device.Hardware_Version + "\n";
                }
                if ((Device.Device_Hardware_Type     != null) && (Device.Device_Hardware_Type     != ""))
                {
                    ToolTip_Text += "Hardware Type : " + Device.Device_Hardware_Type + "\n";
                }
                if ((Device.Last_Battery_Voltage     != null) && (Device.Last_Battery_Voltage     != ""))
                {
                    ToolTip_Text += "Last Battery Voltage : " + Device.Last_Battery_Voltage + "\n";
                }
                if ((Device.Modem_Version            != null) && (Device.Modem_Version            != ""))
                {
                    ToolTip_Text += "Modem Version : " + Device.Modem_Version + "\n";
                }
                if ((Device.SIM_Card_Number          != null) && (Device.SIM_Card_Number          != ""))
                {
                    ToolTip_Text += "SIM Card Number : " + Device.SIM_Card_Number + "\n";
                }
                // Each set bit adds one "Yes" line and clear bits add nothing. For example, 0x21
                // adds "Use Movements Sensor" (0x1) and "Use Modem" (0x20).
                if(Device.Settings_Bitmask != 0)
                {
                    if ((Device.Settings_Bitmask & 0x00000001u) > 0) { ToolTip_Text += "Use Movements Sensor : Yes \n";                     }
                    if ((Device.Settings_Bitmask & 0x00000002u) > 0) { ToolTip_Text += "Use Accelerometer : Yes \n";                        }
                    if ((Device.Settings_Bitmask & 0x00000004u) > 0) { ToolTip_Text += "Use Bluettoth : Yes \n";                            }
                    if ((Device.Settings_Bitmask & 0x00000008u) > 0) { ToolTip_Text += "Use Enet5 : Yes \n";                                }
                    if ((Device.Settings_Bitmask & 0x00000010u) > 0) { ToolTip_Text += "Use Battery Meassure : Yes \n";                     }
                    if ((Device.Settings_Bitmask & 0x00000020u) > 0) { ToolTip_Text += "Use Modem : Yes \n";                                }
                    if ((Device.Settings_Bitmask & 0x00000040u) > 0) { ToolTip_Text += "Use External GPS : Yes \n";                         }
                    if ((Device.Settings_Bitmask & 0x00000080u) > 0) { ToolTip_Text += "Use Internal GPS(Modem) : Yes \n";                  }
                    if ((Device.Settings_Bitmask & 0x00000100u) > 0) { ToolTip_Text += "Use Bluetooth Central : Yes \n";                    }
                    if ((Device.Settings_Bitmask & 0x00000200u) > 0) { ToolTip_Text += "Use Bluetooth Peripheral : Yes \n";                 }
                    if ((Device.Settings_Bitmask & 0x00000400u) > 0) { ToolTip_Text += "Use Money Tracker Application : Yes \n";            }
                    if ((Device.Settings_Bitmask & 0x00000800u) > 0) { ToolTip_Text += "Use Leech Connection Application : Yes \n";         }
                    if ((Device.Settings_Bitmask & 0x00001000u) > 0) { ToolTip_Text += "Use Trips/Parking Application : Yes \n";            }
                    if ((Device.Settings_Bitmask & 0x00002000u) > 0) { ToolTip_Text += "Use Simple Accident Application : Yes \n";          }
                    if ((Device.Settings_Bitmask & 0x00004000u) > 0) { ToolTip_Text += "Use Driving Behavior Application : Yes \n";         }
                    if ((Device.Settings_Bitmask & 0x00008000u) > 0) { ToolTip_Text += "Use Accident BlackBox Application : Yes \n";        }
                    if ((Device.Settings_Bitmask & 0x00010000u) > 0) { ToolTip_Text += "Use Parking DB Application : Yes \n";               }
                    if ((Device.Settings_Bitmask & 0x00020000u) > 0) { ToolTip_Text += "Use Special Tracking Mode Inside Modem : Yes \n";   }
                    if ((Device.Settings_Bitmask & 0x00040000u) > 0) { ToolTip_Text += "Use Device Leds : Yes \n";                          }
                    if ((Device.Settings_Bitmask & 0x00080000u) > 0) { ToolTip_Text += "Send Modem Statistics Messages : Yes \n";           }
                    if ((Device.Settings_Bitmask & 0x00100000u) > 0) { ToolTip_Text += "Use Power Optimizer Application : Yes \n";          }
                    if ((Device.Settings_Bitmask & 0x00200000u) > 0) { ToolTip_Text += "Use Weight Application : Yes \n";                   }
                    // Bits 0x00400000 to 0x01000000, and any bit above 0x04000000, produce no
                    // line.
                    if ((Device.Settings_Bitmask & 0x02000000u) > 0) { ToolTip_Text += "Modem Type : TPM540(Sercomm) \n";                   }
                    if ((Device.Settings_Bitmask & 0x04000000u) > 0) { ToolTip_Text += "Modem Type : EG91(Quectel) \n";                     }
                }

                return ToolTip_Text;
            }

            return "";
        }
        #endregion
    }
}
