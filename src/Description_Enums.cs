using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    public enum Messages_Types_Enum
    {
        // The transport message type byte. Values of the commands as Commands_Builder writes them.
        DEVICE_VERSION_MESSAGE = 1,
        ACK_MESSAGE = 2,
        PARAMETER_REQUEST_MESSAGE = 3,
        SAVE_PARAMETER_MESSAGE = 4,
        REQUEST_DEVICE_LOCATION_MESSAGE = 5,
        EVENT_MESSAGE = 6,
        DO_RESET_TO_DEVICE_MESSAGE = 99,
        HANDSHAKE_MESSAGE = 101,
        ACTIVATE_TRACKING_MODE_MESSAGE = 102,
        DELETE_PARKING_DB_MESSAGE = 103,
        FIRMWARE_PACKET_MESSAGE = 104,
        MODEM_FOTA_MESSAGE = 108,
        ACTIVATE_MOVING_STOP_MODE_MESSAGE = 111,
        TURN_OFF_DEVICE_MESSAGE = 112,
        LEECH_OPERATIONS_MESSAGE = 117,

        // No value of these is known: chosen here, distinct and unused by the others (16 is the black-box message's).
        PARKING_EVENT_MESSAGE = 7,
        TRIP_EVENT_MESSAGE = 8,
        DEBUG_MESSAGE = 9,
        SAFETY_BINARY_BLACKBOX_DATA_MESSAGE = 10,
        SAFETY_BLACKBOX_DATA_MESSAGE = 11,
        SAFETY_MANEUVER_REPORT_MESSAGE = 12,
        SAFETY_ACCIDENT_REPORT_MESSAGE = 13,
    }

    public enum Error_Types_Enum
    {
        Authentication_failed,
        CAN_Odometer_wasnt_received,
        Cant_Allocate_Modem_Socket,
        Cellular_signal_degradation,
        Finish_All_Sending_Retries_And_No_Reponse_From_Modem,
        GNSS_is_unable_to_find_current_location,
        GPS_Validation_Manager_Dont_Get_First_Valid_Clcok_Timeout_Event,
        GPS_Validation_Manager_Dont_Get_First_Valid_Data_Timeout_Event,
        GPS_Validation_Manager_Dont_Get_First_Valid_Location_Timeout_Event,
        GPS_entered_garage,
        GPS_exited_garage_mode,
        Global_SMS_daily_limit_reached,
        Incoming_SMS_was_rejected,
        Invalid_Network_Details_After_Network_Attach,
        Keep_alive_not_received_from_server,
        Message_logger_is_full,
        Modem_Have_No_Valid_IMEI,
        Modem_Is_Disconnected_From_The_Server_And_Finish_All_Retries,
        Modem_Is_Disconnected_From_The_Server_Prefrom_Retry,
        Modem_was_reset_according_to_Modem_reset_limit,
        No_communication_with_GNSS,
        Parameters_corruption_was_detected,
        Powering_off_due_to_low_backup_battery,
        Remove_Event_From_Logger_Because_Dont_Get_ACK_From_Server,
        SIM_card_not_inserted_in_the_unit,
        SIM_was_refreshed,
        Send_Message_To_The_Server_And_Dont_Get_Low_Level_ACK_From_Modem,
        Server_SMS_daily_limit_reached,
        Simple_SMS_daily_limit_reached,
        Start_To_Process_Enet_Event,
        System_was_reset,
        Too_many_errors_detected_on_eNet2,
        Too_many_errors_detected_on_eNet3,
        Unable_to_connect_to_GPRS,
        Unable_to_connect_to_server,
        Unable_to_register_to_network,
        Unable_to_send_SMS_message,
        Unable_to_send_data_to_server,
        Unwanted_disconnection_from_server,
    }

    public enum Error_Levels_Enum
    {
        Error_Level_High,
        Error_Level_Information,
        Error_Level_Low,
        Error_Level_Medium,
        Error_Level_Warning,
    }

    public enum Hardware_Types_Enum
    {
        HT__HARDWARE_GCC91E1,
        HT__HARDWARE_GCCTPM1E1,
        HT__HARDWARE_GTNC1E1,
        HT__HARDWARE_TPMAST_2E3,
        HT__HARDWARE_TPMNOR_2E1,
        HT__HARDWARE_TPMNOR_2E2,
        HT__HARDWARE_TPMNOR_2E3,
    }

    public enum SAFETY_Accidents_Reports_Types_Enum
    {
        Accident_Suspisiuos_Report_Type,
        Real_Accident_Report_Type,
    }

    public enum SAFETY_Accidents_Types_Enum
    {
        Found_Accident_Trigger_In_Back,
        Found_Accident_Trigger_In_Back_Left,
        Found_Accident_Trigger_In_Back_Right,
        Found_Accident_Trigger_In_Front,
        Found_Accident_Trigger_In_Front_Left,
        Found_Accident_Trigger_In_Front_Right,
        Found_Accident_Trigger_In_Left,
        Found_Accident_Trigger_In_Right,
        Found_Accident_Trigger_In_Z_Axle,
        Found_Car_Flip,
        No_Accident_Trigger_Found,
    }

    public enum IGNITION_Events_Types_Enum
    {
    }
}
