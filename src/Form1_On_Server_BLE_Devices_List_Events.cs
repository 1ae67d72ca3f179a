/*
 * Handles mouse events on the server's client list box. Hovering shows a tooltip with device
 * details from Server_Clients_Manager. Double-clicking an item asks for confirmation and then
 * connects to that device through BLE2Lin_Processer, but only while the adaptor is active and
 * connected and the device is not already connected. Dispose releases the designer components.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BLE2Lin_PC_Interface;
namespace BLE_Server
{
    public partial class Form1
    {
        /// <summary>
        /// Runs on every mouse move, so the tooltip follows whichever item is under the pointer.
        /// </summary>
        private void On_Server_Clients_List_Mouse_Move(object sender, MouseEventArgs e)
        {
            try
            {
                int Client_List_Item_Index = Server_ClientsList.IndexFromPoint(e.Location);
                // IndexFromPoint gives a negative index when the pointer is over no item, for
                // example below the last entry, and the tooltip is then cleared.
                if ((Client_List_Item_Index >= 0) && (Client_List_Item_Index < Server_ClientsList.Items.Count))
                {
                    string Selected_Client = Server_ClientsList.Items[Client_List_Item_Index].ToString();
                    string ToolTip_Text = Server_Clients_Manager.Get_Text_To_Show_On_ToolTip(Selected_Client);
                    // An empty string from the manager means there are no details to show for this
                    // client.
                    if (ToolTip_Text != "")
                    {
                        // The text is cleared first, and then the title and the new text are set.
                        Server_Clients_List_ToolTip.SetToolTip(Server_ClientsList, "");
                        Server_Clients_List_ToolTip.ToolTipTitle = String.Format("Device {0} Details", Selected_Client);
                        Server_Clients_List_ToolTip.SetToolTip(Server_ClientsList, ToolTip_Text);
                    }
                    else
                    {
                        // Hiding and clearing keeps stale details from a previously hovered item
                        // from lingering.
                        this.Server_Clients_List_ToolTip.Hide(this);
                        Server_Clients_List_ToolTip.SetToolTip(Server_ClientsList, "");
                    }
                }
                else
                {
                    this.Server_Clients_List_ToolTip.Hide(this);
                    Server_Clients_List_ToolTip.SetToolTip(Server_ClientsList, "");
                }
            }
            catch
            {
                ;
            }
        }
        private void On_Server_Clients_List_Double_Click(object sender, EventArgs e)
        {
            try
            {
                // The cast assumes a mouse-raised event; any other EventArgs throws, and the catch
                // below reports it.
                MouseEventArgs Mouse_Data = (MouseEventArgs)e;
                // Get the Client Index that the Mouse Pointer is on
                // Note - (0,0) is the top left coordinate of ClientList 
                int Client_List_Item_Index = Server_ClientsList.IndexFromPoint(Mouse_Data.Location);
                if ((Client_List_Item_Index >= 0) && (Client_List_Item_Index < Server_ClientsList.Items.Count))
                {
                    // When the adaptor is inactive or disconnected, a double-click does nothing.
                    if (Is_Bluetooth_Adaptor_Active && Is_Connected_To_Adaptor)
                    {
                        // Get Selected Client String
                        string Selected_Client_String = Server_ClientsList.Items[Client_List_Item_Index].ToString();
                        byte[] Device_MAC_Address = Server_Clients_Manager.Get_Device_MAC_Address(Selected_Client_String);
                        // A null MAC means the manager could not resolve the selected string to a
                        // device.
                        if (Device_MAC_Address != null)
                        {
                            // The device's unique ID, derived from its MAC, is looked up among the
                            // connected-device GUI rows; -1 means it has no row yet.
                            BLE2Lin_Processer.Get_BLE_Device_UniqeID_From_MAC(Device_MAC_Address);
                            // Check if The Device is Alredy Connected
                            if (Get_Connected_Device_GUI_Row_Index(BLE2Lin_Processer.Get_BLE_Device_UniqeID_From_MAC(Device_MAC_Address)) == -1)
                            {
                                string Device_MAC_Address_As_String = Server_Clients_Manager.Get_Device_MAC_Address_As_String(Selected_Client_String);
                                // Only Yes starts a connection; No and Cancel leave everything
                                // unchanged.
                                if (System.Windows.Forms.MessageBox.Show(String.Format("Are You Sure That You Want To Connect To Device {0} Over Bluetooth",
                                    Device_MAC_Address_As_String), "BLE Server", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    BLE2Lin_Processer.Connect_To_Device(Device_MAC_Address);
                                    // The GUI is switched to its communication-active state once
                                    // the connection request is issued.
                                    Set_Bluetooth_Adaptor_GUI(BLE_Adaptor_GUI_Options_Enum.Set_GUI_While_Communication_Active);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BLE Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
