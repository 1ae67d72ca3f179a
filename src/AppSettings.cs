/*
 * Loads and stores the server's settings and the device parameter table in an INI file named
 * Settings.INI in the executable's folder. Load_Application_Settings must run first: it creates
 * the file manager, writes a full default file when none exists, then fills the static fields and
 * Application_Parameters_List from the file, using the built-in defaults for missing keys.
 * Save_Parameter changes only the in-memory list, and Save_All_Parameters_To_INI_File writes it
 * back. Save_Settings_To_INI_File and Get_Settings_From_INI_File export and import the parameter
 * section to or from any other path, using the same "ParameterID_<id>" key names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace BLE_Server
{
    /// <summary>
    /// Every member is static, so these settings are shared by the whole process; Ini and
    /// Application_Parameters_List stay null until Load_Application_Settings runs, and members that
    /// use them fail or do nothing before that.
    /// </summary>
    public class AppSettings
    {
       #region CONSTS

        /// <summary>
        /// These section names are the exact header text in the INI file; the writer and the
        /// readers share them, so changing one means existing files are no longer found and
        /// defaults are used instead.
        /// </summary>
        private const string Server_Settings_Section_Name = "Server Settings";
        private const string Parameters_Settings_Section_Name = "Parameters Settings";

        /// <summary>
        /// Key names are written verbatim into the file, spaces included; a renamed key reads as
        /// missing and falls back to its default.
        /// </summary>
        private const string Server_Settings_Key_1_Name = "Log File Directory";
        private const string Server_Settings_Key_2_Name = "Show Warning Message While Sending Data To Devices";
        private const string Server_Settings_Key_3_Name = "Show Warning When Need To Save Server Data";

        #endregion

       #region Variables

        /// <summary>
        /// Evaluated once when the type initializes: the entry assembly's folder, which is the same
        /// folder Get_Settings_File_Path uses.
        /// </summary>
        private static string Server_Settings_Key_1_Default = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        /// <summary>
        /// Kept as strings because Ini.Write_String and Read_String work with text; Load_Settings
        /// turns them into bytes with Convert.ToByte.
        /// </summary>
        private static string Server_Settings_Key_2_Default = "1";
        private static string Server_Settings_Key_3_Default = "1";

        /// <summary>
        /// Bound to Settings_File_Path by Load_Application_Settings and used by every later read
        /// and write of the main settings file.
        /// </summary>
        private static Ini_File_Manager Ini = null;
        private static string Settings_File_Path = "";

        /// <summary>
        /// Filled by Load_Settings and read only by Get_Log_Directory_Name, which falls back when
        /// the folder does not exist.
        /// </summary>
        private static string Log_File_Directory = "";

        /// <summary>
        /// Stay 0 until Load_Settings runs; with the default "1" they become 1 after loading.
        /// </summary>
        public static byte Show_Warning_While_Sending_Data_To_Devices = 0;
        public static byte Show_Warning_When_Need_To_Save_Server_Data = 0;

        /// <summary>
        /// Built afresh by each Load_Application_Settings call and updated in place by
        /// Save_Parameter.
        /// </summary>
        public static List<Parameter_Object> Application_Parameters_List = null;

        /// <summary>
        /// Master parameter table: it sets which IDs are loaded, their order in
        /// Application_Parameters_List, their descriptions and the value used when a key is
        /// missing; IDs that appear only in the file are never loaded.
        /// </summary>
        private static readonly Parameter_Object[] Parameters_Default_Values_Array = new Parameter_Object[]
        { 
            new Parameter_Object{Parameter_ID = 49,Parameter_Description = "Primary Server IP (DNS Name,Or Real Server IP)",Parameter_Value = "203.0.113.10"},
            new Parameter_Object{Parameter_ID = 50,Parameter_Description = "Primary Server Port",Parameter_Value = "504"},
            new Parameter_Object{Parameter_ID = 51,Parameter_Description = "Secondary Server IP (DNS Name,Or Real Server IP,(0,0,0,0 If Not Relevant))",Parameter_Value = "0.0.0.0"},
            new Parameter_Object{Parameter_ID = 52,Parameter_Description = "Secondary Server Port (0 If Not Relevant)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 97,Parameter_Description = "Device Connection APN",Parameter_Value = "m2m"},
            new Parameter_Object{Parameter_ID = 1000,Parameter_Description = "Periodic Connection Time Interval (Seconds, Value Of 0 No Periodic Connection)",Parameter_Value = "21600"},
            new Parameter_Object{Parameter_ID = 1001,Parameter_Description = "Periodic Connection Location Report Options (0 = No Location Report, 1 = Location Report Regular, 2 = Force GPS Current Location)",Parameter_Value = "1"},
            new Parameter_Object{Parameter_ID = 1002,Parameter_Description = "Server Keep Alive Time Interval (Seconds, Value Of 0 No Keep Alive From Device To Server)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1003,Parameter_Description = "Trip Event Minimum Time (Seconds, Value Of 0 No Trips Event)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1004,Parameter_Description = "Parking Event Minimum Time (Seconds, Value Of 0 No Parking Event)",Parameter_Value = "7200"},
            new Parameter_Object{Parameter_ID = 1005,Parameter_Description = "Immidiate Report Of Parking Event",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1006,Parameter_Description = "Bluetooth Advertising Time Interval (Miliseconds)",Parameter_Value = "1000"},
            new Parameter_Object{Parameter_ID = 1007,Parameter_Description = "Bluetooth Advertising TX Power (0 = -4dbm, 1 = 0dbm, 2 = 3dbm,3 = 4dbm)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1008,Parameter_Description = "Error Levels To Report (0:No Report, 1:High, 2:Medium, 3:Low, 4:Warning, 5:Info)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1009,Parameter_Description = "Maximum Time To Wait For Valid GPS Location (Seconds)",Parameter_Value = "180"},
            new Parameter_Object{Parameter_ID = 1010,Parameter_Description = "Maximum Time The Modem Wait For Incoming Message (Vlaue Between 2 To 10 Seconds)",Parameter_Value = "3"},
            new Parameter_Object{Parameter_ID = 1011,Parameter_Description = "Continue Search For Device Location If Can't Find Network Cell",Parameter_Value = "1"},
            new Parameter_Object{Parameter_ID = 1012,Parameter_Description = "Network Scan Mode (For Quectell Modems Only 0 ==> 8)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1013,Parameter_Description = "Battery Power In mAH",Parameter_Value = "2600"},
            new Parameter_Object{Parameter_ID = 1014,Parameter_Description = "Start Of Movements Detection Sensativity (Values Between 0 To 100, 0 = Most Sensative)",Parameter_Value = "2"},
            new Parameter_Object{Parameter_ID = 1015,Parameter_Description = "Stop Of Movements Detection Sensativity (Values Between 0 To 100, 0 = Most Sensative)",Parameter_Value = "2"},
            new Parameter_Object{Parameter_ID = 1016,Parameter_Description = "Send Debug Messages (0 = Not Active, 1 = Sending Debug Messages)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1017,Parameter_Description = "Modem Active Bands (Value Of 0 ,Means The Modem Use The Defaults)",Parameter_Value = "#2#3#4#12#"},
            new Parameter_Object{Parameter_ID = 1018,Parameter_Description = "Use Device Timestamp As Local Time(0 = Use UTC Time(GPS), 1 = Use Local Time(Network))",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1019,Parameter_Description = "Bluetooth Advertising Type(0 = Advertising As Beacon, 1 = Advertising Special With Device Name",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1020,Parameter_Description = "Bluetooth Paired Device MAC Address(For Asset Devices Only, Data Format In Hex AA:BB:CC:01:02:03)",Parameter_Value = "00:00:00:00:00:00"},
            new Parameter_Object{Parameter_ID = 1021,Parameter_Description = "Input Changed Debounce Time In Minutes(Value Of 0,No Input Chaned Events",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1200,Parameter_Description = "(Asset Settings)Process Asset Logic(0 = No Asset Mode Processing, 1 = Process Only While Connected To External Power Source, 2 = Always Process Asset Mode)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 1201,Parameter_Description = "(Asset Settings)Sending Messages Time Interval( Seconds, Value Of 0 No Asset Events Report)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 2000,Parameter_Description = "(MTA Settings)Blutooth Disconnection Time,To Start Auto Tracking Mode (Seconds)",Parameter_Value = "300"},
            new Parameter_Object{Parameter_ID = 2001,Parameter_Description = "(MTA Settings)Auto Tracking Mode,Location Report Time Interval (Seconds)",Parameter_Value = "30"},
            new Parameter_Object{Parameter_ID = 2002,Parameter_Description = "(MTA Settings)Perioidc Report Over Bluetooh Time Interval (Seconds, Value Of 0 No Periodic Report)",Parameter_Value = "600"},
            new Parameter_Object{Parameter_ID = 2003,Parameter_Description = "(MTA Settings)Send Movements Event Over Bluetooh",Parameter_Value = "1"},
            new Parameter_Object{Parameter_ID = 2004,Parameter_Description = "(MTA Settings)Start Auto Tracking Condition (0 = Bluetooth Disconnection, 1 = Movements, 2 = Bluetooth Disconnection And Movemets)",Parameter_Value = "0"},
            new Parameter_Object{Parameter_ID = 2005,Parameter_Description = "(MTA Settings)Stop Auto Tracking Condition (0 = Bluetooth Reconnection, 1 = Movements Stopped, 2 = Never)",Parameter_Value = "0"}
        };

       #endregion

       #region Public Methods

        /// <summary>
        /// Order matters: the path and Ini must be set before defaults are written or values read.
        /// </summary>
        public static void Load_Application_Settings()
        {
            Settings_File_Path = Get_Settings_File_Path();

            Ini = new Ini_File_Manager(Settings_File_Path);

            // A new list is created before Load_Settings appends to it, so calling this method
            // again does not duplicate entries.
            Application_Parameters_List = new List<Parameter_Object>();

            // Defaults are written only when the file is absent; an existing file that lacks some
            // keys relies on the defaults passed to Read_String instead.
            if (File.Exists(Settings_File_Path) == false)
            {
                Create_Settings_File_With_Defaults();
            }

            Load_Settings();

        }

        /// <summary>
        /// Writes the three server keys and one key per entry in Parameters_Default_Values_Array.
        /// </summary>
        private static void Create_Settings_File_With_Defaults()
        {
            //Save Server Settings
            Ini.Write_String(Server_Settings_Section_Name, Server_Settings_Key_1_Name, Server_Settings_Key_1_Default);
            Ini.Write_String(Server_Settings_Section_Name, Server_Settings_Key_2_Name, Server_Settings_Key_2_Default);
            Ini.Write_String(Server_Settings_Section_Name, Server_Settings_Key_3_Name, Server_Settings_Key_3_Default);

            //Save Parameters Default Values

            for (int Index = 0; Index < Parameters_Default_Values_Array.Length; Index++)
            {
                // For example ID 1013 is written as key "ParameterID_1013" with value "2600" in
                // the "Parameters Settings" section.
                Ini.Write_String(Parameters_Settings_Section_Name, Get_Parameter_ID_To_Save(Parameters_Default_Values_Array[Index].Parameter_ID), Parameters_Default_Values_Array[Index].Parameter_Value);
            }

        }

        /// <summary>
        /// Has no try/catch, so a read or conversion failure propagates out of
        /// Load_Application_Settings.
        /// </summary>
        private static void Load_Settings()
        {
            //Load Server Settings
            Log_File_Directory = Ini.Read_String(Server_Settings_Section_Name, Server_Settings_Key_1_Name, Server_Settings_Key_1_Default);
            // The text must parse as a number from 0 to 255; other text throws FormatException or
            // OverflowException, which is not caught here.
            Show_Warning_While_Sending_Data_To_Devices = Convert.ToByte(Ini.Read_String(Server_Settings_Section_Name, Server_Settings_Key_2_Name, Server_Settings_Key_2_Default));
            Show_Warning_When_Need_To_Save_Server_Data = Convert.ToByte(Ini.Read_String(Server_Settings_Section_Name, Server_Settings_Key_3_Name, Server_Settings_Key_3_Default));

            //Load Parameters
            for (int Index = 0; Index < Parameters_Default_Values_Array.Length; Index++)
            {
                // Only the value comes from the file; the ID and description always come from the
                // default table.
                Application_Parameters_List.Add(
                        new Parameter_Object(Parameters_Default_Values_Array[Index].Parameter_ID, 
                                             Parameters_Default_Values_Array[Index].Parameter_Description, 
                                             Ini.Read_String(Parameters_Settings_Section_Name, Get_Parameter_ID_To_Save(Parameters_Default_Values_Array[Index].Parameter_ID), Parameters_Default_Values_Array[Index].Parameter_Value)
                                            )
                                               );
            }
        }

        /// <summary>
        /// Joined with a backslash, so the path has the Windows form "&lt;exe
        /// folder&gt;\Settings.INI".
        /// </summary>
        private static string Get_Settings_File_Path()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + "Settings.INI";
        }

        /// <summary>
        /// Uses the configured folder only when it is non-empty and exists on disk; otherwise the
        /// executable's folder.
        /// </summary>
        private static string Get_Log_Directory_Name()
        {
            if (Log_File_Directory != null && Log_File_Directory != "" && Directory.Exists(Log_File_Directory) == true)
            {
                return Log_File_Directory;
            }

            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Produces "BLE_ServerLog_YYYY_MM_DD.Csv" from the local clock, with month and day padded
        /// to two digits, so month 3 becomes "03" and each day gets its own file.
        /// </summary>
        private static string Get_Log_File_Name()
        {
            string File_Name = "BLE_ServerLog";

            File_Name = File_Name + "_" + DateTime.Now.Year.ToString("0000");
            File_Name = File_Name + "_" + DateTime.Now.Month.ToString("00");
            File_Name = File_Name + "_" + DateTime.Now.Day.ToString("00");
            File_Name += ".Csv";

            return File_Name;
        }

        /// <summary>
        /// Joins the chosen folder and the daily file name with a backslash.
        /// </summary>
        public static string Get_Log_File_Name_And_Location()
        {
            string File_Name = "";
            File_Name += Get_Log_Directory_Name();
            File_Name += "\\";
            File_Name += Get_Log_File_Name();
            return File_Name;
        }

        /// <summary>
        /// Changes memory only; nothing reaches the file until Save_All_Parameters_To_INI_File.
        /// Only the first entry with a matching ID is updated, an unknown ID does nothing, and a
        /// null list raises an exception that is swallowed.
        /// </summary>
        public static void Save_Parameter(UInt16 Parameter_ID, string Parameter_Value)
        {
            try
            {
                for (Int32 Parameters_List_Index = 0; Parameters_List_Index < Application_Parameters_List.Count; Parameters_List_Index++)
                {
                    if (Application_Parameters_List[Parameters_List_Index].Parameter_ID == Parameter_ID)
                    {
                        Application_Parameters_List[Parameters_List_Index].Parameter_Value = Parameter_Value;
                        break;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes every in-memory parameter to the main INI file under its "ParameterID_&lt;id&gt;"
        /// key; an exception stops the loop silently, so entries after the failing one stay
        /// unwritten.
        /// </summary>
        public static void Save_All_Parameters_To_INI_File()
        {
            try
            {
                for (Int32 Parameters_List_Index = 0; Parameters_List_Index < Application_Parameters_List.Count; Parameters_List_Index++)
                {
                    Ini.Write_String(Parameters_Settings_Section_Name, Get_Parameter_ID_To_Save(Application_Parameters_List[Parameters_List_Index].Parameter_ID),Application_Parameters_List[Parameters_List_Index].Parameter_Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes only the parameter section to the given path. Returns true after all entries are
        /// written; returns false for a null or empty list or on any exception.
        /// </summary>
        public static bool Save_Settings_To_INI_File(List<Parameter_Object> Parameters_List,string Path)
        {
            try
            {
                if (Parameters_List != null && Parameters_List.Count > 0)
                {
                    Ini_File_Manager INI = new Ini_File_Manager(Path);

                    for (Int32 Parameters_List_Index = 0; Parameters_List_Index < Parameters_List.Count; Parameters_List_Index++)
                    {
                        INI.Write_String(Parameters_Settings_Section_Name, Get_Parameter_ID_To_Save(Parameters_List[Parameters_List_Index].Parameter_ID), Parameters_List[Parameters_List_Index].Parameter_Value);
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
        /// Reads back a parameter section in the format Save_Settings_To_INI_File writes. Returns
        /// null when the file is missing, holds no usable entries, or any entry throws.
        /// </summary>
        public static List<Parameter_Object> Get_Settings_From_INI_File(string Path)
        {
            try
            {
                if (File.Exists(Path) == true)
                {
                    List<Parameter_Object> Result_List = new List<Parameter_Object>(); 
                    Ini_File_Manager INI = new Ini_File_Manager(Path);

                    List<string> Parameters_List_String = INI.Get_Parameters_From_INI(Parameters_Settings_Section_Name);

                    bool Have_Valid_Parameters = false;
                    bool Error = false;

                    if (Parameters_List_String != null && Parameters_List_String.Count > 0)
                    {
                        for (int Index = 0; Index < Parameters_List_String.Count; Index++)
                        {
                            try
                            {
                                // Each entry is treated as "key=value"; only the first two parts
                                // are used, so "ParameterID_1017=#2#3#4#12#" gives key
                                // "ParameterID_1017" and value "#2#3#4#12#", and any text after a
                                // second '=' is dropped.
                                string[] Splited_Parameter = Parameters_List_String[Index].Trim().Split('=');

                                if (Splited_Parameter != null && Splited_Parameter.Length >= 2)
                                {
                                    UInt16 Parameter_ID = Get_Fixed_Parameter_ID(Splited_Parameter[0]);
                                    string Parameter_Value = Splited_Parameter[1];

                                    // An ID of 0 marks a key without the prefix or with a
                                    // non-numeric number; such entries are skipped without
                                    // counting as an error.
                                    if (Parameter_ID > 0)
                                    {
                                        // Descriptions are left empty and IDs are not checked
                                        // against the default table, so any prefixed ID from the
                                        // file is accepted.
                                        Result_List.Add(new Parameter_Object(Parameter_ID, "", Parameter_Value));
                                        Have_Valid_Parameters = true;
                                    }
                                }
                            }
                            catch
                            {
                                // A single failing entry sets Error, which rejects the whole file
                                // below even if other entries parsed.
                                Error = true;
                            }
                        }
                    }

                    // Both conditions are needed: at least one accepted entry and no entry that
                    // threw.
                    if (Have_Valid_Parameters == true && Error == false)
                    {
                        return Result_List;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Strips the "ParameterID_" prefix and parses the rest, so "ParameterID_1005" gives 1005;
        /// a missing prefix, a non-numeric rest or a value above 65535 gives 0.
        /// </summary>
        private static UInt16 Get_Fixed_Parameter_ID(string Parameter_ID_Str)
        {
            try
            {
                if (Parameter_ID_Str != null && Parameter_ID_Str != "")
                {
                    int Prefix_Index = Parameter_ID_Str.IndexOf("ParameterID_");

                    if (Prefix_Index >= 0)
                    {
                        // 12 is the length of "ParameterID_", so exactly the prefix is removed
                        // wherever it starts.
                        return Convert.ToUInt16(Parameter_ID_Str.Remove(Prefix_Index, 12));
                    }
                }
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Inverse of Get_Fixed_Parameter_ID: 49 becomes "ParameterID_49".
        /// </summary>
        private static string Get_Parameter_ID_To_Save(UInt16 ID)
        {
            return string.Format("ParameterID_{0}", ID);
        }

       #endregion

    }

}
