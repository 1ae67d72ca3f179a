using System.IO;
using BLE_Server;
using Xunit;

namespace BLE_Server.Tests
{
    public class Ini_File_Manager_Tests
    {
        [Fact]
        public void Written_Values_Read_Back_Sections_Listed_And_Missing_Key_Gives_Default()
        {
            string Directory_Name = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Directory_Name);
            try
            {
                // The program's own path style: a directory + "\\Name.INI".
                Ini_File_Manager Ini = new Ini_File_Manager(Directory_Name + "\\Test.INI");

                Ini.Write_String("Server Settings", "Log File Directory", "/tmp/logs");
                Ini.Write_String("Server Settings", "Log File Directory", "/var/logs");
                Ini.Write_Int("356000000000001", "BM", -5);

                // Section and key names compare without case, as on Windows.
                Assert.Equal("/var/logs", Ini.Read_String("SERVER SETTINGS", "log file directory", "none"));
                Assert.Equal(-5, Ini.Read_Int("356000000000001", "BM", 0));
                // The length Windows returns keeps the NUL after the last name: no empty entry comes of it.
                Assert.Equal(new string[] { "Server Settings", "356000000000001" }, Ini.Get_Sections());
                Assert.Equal(new string[] { "BM=-5" }, Ini.Get_Section_Data("356000000000001"));
                File.WriteAllText(Path.Combine(Directory_Name, "Empty.INI"), "");
                Assert.Empty(new Ini_File_Manager(Directory_Name + "\\Empty.INI").Get_Sections());
                Assert.Equal("none", Ini.Read_String("Server Settings", "Missing Key", "none"));
                Assert.Equal(7, Ini.Read_Int("Missing Section", "BM", 7));
            }
            finally
            {
                Directory.Delete(Directory_Name, true);
            }
        }
    }
}
