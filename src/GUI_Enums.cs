/*
 * Declares three enums of named states: whether the application is inactive or works in
 * serial-communication or server mode, which GUI setup applies while the Bluetooth, serial or TCP
 * server is active or not, and the adaptor-connection GUI states.
 */
namespace BLE_Server
{
    public enum Application_Working_Modes_Enum
    {
        /// <summary>
        /// First member, so its value is 0 and it is what an unset field of this enum holds.
        /// </summary>
        Application_Is_Not_Active,
        Application_Works_In_Serial_Comm_Mode,
        Application_Works_In_Server_Mode,
    }

    public enum Set_GUI_Options_Enum
    {
        Set_GUI_While_All_Servers_Off,
        Set_GUI_While_Bluetooth_Server_Is_Active,
        Set_GUI_While_Bluetooth_Server_Is_Not_Active,
        Set_GUI_While_Serial_Server_Is_Active,
        Set_GUI_While_Serial_Server_Is_Not_Active,
        Set_GUI_While_TCP_Server_Is_Active,
        Set_GUI_While_TCP_Server_Is_Not_Active,
    }

    public enum BLE_Adaptor_GUI_Options_Enum
    {
        Set_GUI_While_Bluetooth_Monitor_Is_Disabled,
        Set_GUI_While_Communication_Active,
        Set_GUI_While_Connected_To_Adaptor,
        Set_GUI_While_Not_Connected_To_Adaptor,
    }
}
