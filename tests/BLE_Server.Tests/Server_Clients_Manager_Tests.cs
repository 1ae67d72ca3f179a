/*
 * Checks that the device data saved by Server_Clients_Manager per IMEI comes back after a second
 * Init. The work runs inside a separate AppDomain whose entry assembly is a generated empty exe.
 * The callback saves a version message for one IMEI and battery voltages for two, calls Init
 * again, and returns each device's IMEI, hex settings mask and tooltip as strings. The test
 * compares those strings, then unloads the domain and deletes the directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    public class Server_Clients_Manager_Tests
    {
        [Fact]
        public void Version_And_Battery_Saved_Per_IMEI_Come_Back_On_Init_With_Their_ToolTips()
        {
            // Server_Data.INI sits beside the entry executable, which a test run does not have: a
            // fresh domain first runs an empty exe made in a temporary directory, which then holds
            // the file.
            string Directory_Name = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Directory_Name);
            // The domain reuses the current setup information, so it loads the test and server
            // assemblies from the same base.
            AppDomain Domain = AppDomain.CreateDomain("Server_Data", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Running the empty Main makes Entry.exe this domain's entry assembly before the
                // callback uses it.
                Domain.ExecuteAssembly(Make_Empty_Exe(Directory_Name));
                // The callback is static and returns its result through domain data as a string
                // array, because it runs in the other domain.
                Domain.DoCallBack(Save_Restart_And_Load);

                Assert.True(File.Exists(Path.Combine(Directory_Name, "Server_Data.INI")));
                // The second device received only a battery voltage, so its mask is 0 and its
                // tooltip holds just the voltage line.
                Assert.Equal(new string[]
                {
                    "356000000000001 80000021 Device MAC Address : 0A:1B:2C:3D:4E:5F\nSoftware Version : 1.2.3\n" +
                    "Hardware Version : 2E3\nHardware Type : GCC91E1\nLast Battery Voltage : 12.450\nModem Version : EG91\n" +
                    "SIM Card Number : 8997201\nUse Movements Sensor : Yes \nUse Modem : Yes \n",
                    "356000000000002 0 Last Battery Voltage : 3.700\n"
                }, (string[])Domain.GetData("Devices"));
            }
            finally
            {
                // The domain is unloaded before the directory is deleted, since it has loaded
                // Entry.exe from there.
                AppDomain.Unload(Domain);
                Directory.Delete(Directory_Name, true);
            }
        }

        private static void Save_Restart_And_Load()
        {
            Server_Clients_Manager.Init();
            Devie_Version_Message Version = new Devie_Version_Message();
            Version.Software_Version = "1.2.3";
            Version.Hardware_Version = "2E3";
            Version.Device_MAC_Address = "0A:1B:2C:3D:4E:5F";
            Version.Modem_Version = "EG91";
            Version.SIM_Card_Number = "8997201";
            Version.Device_Hardware_Type = (byte)Hardware_Types_Enum.HT__HARDWARE_GCC91E1;
            // The top bit makes the mask negative as the Int32 it is saved as.
            Version.Active_Modules_And_Applications_BitMask = 0x80000021;
            Server_Clients_Manager.Update_Client_Data_When_Version_Message_Recieved("356000000000001", Version);
            Server_Clients_Manager.Update_Client_Last_Last_Battery_Voltage("356000000000001", "12.450");
            Server_Clients_Manager.Update_Client_Last_Last_Battery_Voltage("356000000000002", "3.700");

            // This second Init rebuilds Devices_List from what the updates above saved.
            Server_Clients_Manager.Init();

            List<string> Devices = new List<string>();
            foreach (Device_Details_Object Device in Server_Clients_Manager.Devices_List)
            {
                Devices.Add(Device.Device_IMEI + " " + Device.Settings_Bitmask.ToString("X") + " " + Server_Clients_Manager.Get_Text_To_Show_On_ToolTip(Device.Device_IMEI));
            }
            AppDomain.CurrentDomain.SetData("Devices", Devices.ToArray());
        }

        internal static string Make_Empty_Exe(string Directory_Name)
        {
            // The dynamic assembly is created with save access and written into the temporary
            // directory.
            AssemblyBuilder Builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Entry"), AssemblyBuilderAccess.Save, Directory_Name);
            TypeBuilder Entry_Type = Builder.DefineDynamicModule("Entry", "Entry.exe").DefineType("Entry");
            MethodBuilder Main = Entry_Type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            Main.GetILGenerator().Emit(OpCodes.Ret);
            Entry_Type.CreateType();
            // Setting Main as the entry point lets ExecuteAssembly run the saved file; Main does
            // nothing but return.
            Builder.SetEntryPoint(Main);
            Builder.Save("Entry.exe");
            return Path.Combine(Directory_Name, "Entry.exe");
        }
    }
}
