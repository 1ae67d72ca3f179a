using System.Runtime.CompilerServices;

// The tests reach the program's internal classes (BLE_FirmWare_Parser, Enet3_Manager).
[assembly: InternalsVisibleTo("BLE_Server.Tests")]
