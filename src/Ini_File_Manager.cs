using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BLE_Server
{
    /// <summary>
    /// INI File Manaer CS Wrapper DLL
    /// </summary>
    public class Ini_File_Manager
    {
        // File path
        public string path;

        /// <summary>
        /// // Try To Read String From INI File Section, Key=Default
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(String lpAppName, String lpKeyName, String lpDefault,
           StringBuilder lpReturnedString, int nSize, String lpFileName);

        /// <summary>
        /// // Write String To INI File -> Section, Key = Value
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(String lpAppName, String lpKeyName, String lpString, String lpFileName);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionNames(byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(String lpAppName, String lpKeyName, int nDefault, String lpFileName);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string lpAppName, Byte[] lpReturnString, int nSize, string lpFileName); //////// Get INI File Data Section

        public Ini_File_Manager(String INIPath)
        {
            path = INIPath;
        }

        public void Write_String(String Section, String Key, String Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }

        public void Write_Int(String Section, String Key, int Value)
        {
            WritePrivateProfileString(Section, Key, Value.ToString(), path);
        }

        public String Read_String(String Section, String Key, String Default)
        {
            StringBuilder Returned_Value = new StringBuilder(1024);
            // Values longer than the 1024-character buffer come back cut short by the API, with no
            // error raised.
            GetPrivateProfileString(Section, Key, Default, Returned_Value, 1024, path);
            return Returned_Value.ToString();
        }

        public Int32 Read_Int(String Section, String Key, int Default)
        {
            // A missing key returns Default, and so does a value that does not start with a
            // number.
            return GetPrivateProfileInt(Section, Key, Default, path);
        }

        public string[] Get_Sections()
        {
            byte[] Buffer = new byte[10000];
            // The API returns the section names separated by null characters, with a double null
            // at the end.
            int Returned_Length = GetPrivateProfileSectionNames(Buffer, 10000, path);

            string Section_Names = System.Text.Encoding.ASCII.GetString(Buffer, 0, Returned_Length);

            // The empty entries the trailing nulls leave are dropped, so an empty file gives none.
            return Section_Names.Trim().Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string[] Get_Section_Data(string Section) // Returned Data with space (empty lines,etc)
        {
            byte[] Buffer = new byte[10000];
            // Each entry comes back as "key=value", including comment lines, so callers must
            // filter.
            int Returned_Length = GetPrivateProfileSection(Section, Buffer, 10000, path);

            string Section_Data = System.Text.Encoding.ASCII.GetString(Buffer, 0, Returned_Length);

            return Section_Data.Trim().Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public List<String> Get_Parameters_From_INI(String Section) // READ INI File Parameter from specific SectionS
        {
            try
            {
                List<String> INI_File_Parameters = new List<string>();
                // Helpers
                // The file size in bytes is always enough to hold any one section, so the buffer
                // never truncates.
                long File_Length = new FileInfo(path).Length;// Character length, which is equal to the length of the byte array to open memory
                Byte[] Section_Buffer = new Byte[File_Length];// Read all content
                // Read
                int Returned_Length = GetPrivateProfileSection(Section, Section_Buffer, (int)File_Length, path);
                // Output
                String Section_Data = Encoding.Default.GetString(Section_Buffer, 0, Returned_Length);

                string[] Section_Entries = Section_Data.Split('\0');

                for (int i = 0; i < Section_Entries.Length; i++)
                {
                    // Split leaves empty strings at the double-null terminator, and those are
                    // dropped here.
                    if (Section_Entries[i] != "")
                        INI_File_Parameters.Add(Section_Entries[i]);
                }

                // An empty section, a missing section or a missing file gives null, not an empty
                // list.
                if (INI_File_Parameters.Count > 0)
                    return INI_File_Parameters;
            }
            catch
            { }

            return null;
        }
    }
}
