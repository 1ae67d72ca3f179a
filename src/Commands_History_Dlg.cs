/*
 * Shows one device's outgoing command history in a read-only, five-column grid that fills the
 * whole window. The constructor creates the controls, puts the device IMEI in the title, then
 * fills the grid once from the list it is given. Each row shows a command's text, status, sending
 * time, response time and response data. The row's text colour is picked from the command's status
 * by a Global_Functions helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BLE_Server
{
    public class Commands_History_Dlg : Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView Outgoing_Messages_Grid;
        /// <summary>
        /// Columns are added to the grid in this order, so cell indices 0 to 4 in Build_GUI map to
        /// these five fields in turn.
        /// </summary>
        private DataGridViewTextBoxColumn CMD_Data_Column;
        private DataGridViewTextBoxColumn CMD_Status_Column;
        private DataGridViewTextBoxColumn Sending_Time_Column;
        private DataGridViewTextBoxColumn Response_Time_Column;
        private DataGridViewTextBoxColumn Response_Data_Column;

        //***************************************************
        public Commands_History_Dlg(string Device_IMEI, List<Command_To_Send_To_Device_Object> Commands_List)
        {
            // This must run before Build_GUI, because the grid and its columns are created here
            // and are null until then.
            InitializeComponent();
            this.Text = "Commands History For Device " + Device_IMEI;
            Build_GUI(Commands_List);
        }

        //**********************************************************************************
        private void Build_GUI(List<Command_To_Send_To_Device_Object> Commands_List)
        {
            // Fill The List Only If It Is Not Null and Contain Data
            if (Commands_List != null && Commands_List.Count > 0)
            {
                // Add Rows As Messages Count
                Outgoing_Messages_Grid.Rows.Add(Commands_List.Count);

                // Add Messages To Grid
                for (int i = 0; i < Commands_List.Count; i++)
                {
                    // Rows were added up front with Rows.Add(count), so row i matches list item i.
                    // A failure inside this try is swallowed: that row stays partly filled and the
                    // remaining rows still load.
                    try
                    {
                        // The Original Message to Device
                        Outgoing_Messages_Grid.Rows[i].Cells[0].Value = Commands_List[i].String_Command_Data;

                        // The Message Current Sent Status
                        Outgoing_Messages_Grid.Rows[i].Cells[1].Value = Global_Functions.Get_Command_To_Send_Status_Description(Commands_List[i].Command_Status);

                        // The Message Sent Time
                        Outgoing_Messages_Grid.Rows[i].Cells[2].Value = Global_Functions.Get_DateTime_Object_As_String(Commands_List[i].Sending_Time);

                        // The Time of Response Recieved
                        Outgoing_Messages_Grid.Rows[i].Cells[3].Value = Global_Functions.Get_DateTime_Object_As_String(Commands_List[i].Response_Time);

                        // The Response Data
                        Outgoing_Messages_Grid.Rows[i].Cells[4].Value = Global_Functions.Get_String_Object_As_String(Commands_List[i].Response_Data);

                        // Set Cell Color According To Message Sent Status
                        Outgoing_Messages_Grid.Rows[i].DefaultCellStyle.ForeColor = Global_Functions.Get_Command_To_Send_Color_According_To_Status(Commands_List[i].Command_Status);
                    }
                    catch
                    {
                    }
                }

                // Refresh The Grid
                Outgoing_Messages_Grid.Update();
                // Update repaints the areas already marked invalid, and Refresh then redraws the
                // whole grid with the new rows.
                Outgoing_Messages_Grid.Refresh();
            }
        }

        //*******************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        //**********************************************************
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Outgoing_Messages_Grid = new System.Windows.Forms.DataGridView();
            this.CMD_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CMD_Status_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sending_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Response_Time_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Response_Data_Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Outgoing_Messages_Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Outgoing_Messages_Grid
            // 
            this.Outgoing_Messages_Grid.AllowUserToAddRows = false;
            this.Outgoing_Messages_Grid.AllowUserToDeleteRows = false;
            this.Outgoing_Messages_Grid.AllowUserToResizeColumns = false;
            this.Outgoing_Messages_Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.White;
            this.Outgoing_Messages_Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.Outgoing_Messages_Grid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Outgoing_Messages_Grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.Outgoing_Messages_Grid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.Outgoing_Messages_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Outgoing_Messages_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CMD_Data_Column,
            this.CMD_Status_Column,
            this.Sending_Time_Column,
            this.Response_Time_Column,
            this.Response_Data_Column});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Outgoing_Messages_Grid.DefaultCellStyle = dataGridViewCellStyle1;
            this.Outgoing_Messages_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Outgoing_Messages_Grid.GridColor = System.Drawing.Color.Blue;
            this.Outgoing_Messages_Grid.Location = new System.Drawing.Point(0, 0);
            this.Outgoing_Messages_Grid.Name = "Outgoing_Messages_Grid";
            this.Outgoing_Messages_Grid.RowHeadersVisible = false;
            this.Outgoing_Messages_Grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Outgoing_Messages_Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Outgoing_Messages_Grid.Size = new System.Drawing.Size(1059, 295);
            this.Outgoing_Messages_Grid.TabIndex = 7;
            // 
            // CMD_Data_Column
            // 
            this.CMD_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CMD_Data_Column.FillWeight = 150F;
            this.CMD_Data_Column.HeaderText = "CMD Data";
            this.CMD_Data_Column.MinimumWidth = 150;
            this.CMD_Data_Column.Name = "CMD_Data_Column";
            this.CMD_Data_Column.ReadOnly = true;
            this.CMD_Data_Column.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CMD_Data_Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CMD_Data_Column.ToolTipText = "The Original Message Sent To Device";
            // 
            // CMD_Status_Column
            // 
            this.CMD_Status_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CMD_Status_Column.HeaderText = "CMD Status";
            this.CMD_Status_Column.MinimumWidth = 60;
            this.CMD_Status_Column.Name = "CMD_Status_Column";
            this.CMD_Status_Column.ReadOnly = true;
            this.CMD_Status_Column.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CMD_Status_Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CMD_Status_Column.ToolTipText = "The Message Sending Status";
            // 
            // Sending_Time_Column
            // 
            this.Sending_Time_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Sending_Time_Column.HeaderText = "Sending Time";
            this.Sending_Time_Column.MinimumWidth = 15;
            this.Sending_Time_Column.Name = "Sending_Time_Column";
            this.Sending_Time_Column.ReadOnly = true;
            this.Sending_Time_Column.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Sending_Time_Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Sending_Time_Column.ToolTipText = "The Time The Message Is Send To Device";
            // 
            // Response_Time_Column
            // 
            this.Response_Time_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Response_Time_Column.HeaderText = "Response Time";
            this.Response_Time_Column.MinimumWidth = 15;
            this.Response_Time_Column.Name = "Response_Time_Column";
            this.Response_Time_Column.ReadOnly = true;
            this.Response_Time_Column.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Response_Time_Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Response_Time_Column.ToolTipText = "The Time The Response Message Recieved From Device";
            // 
            // Response_Data_Column
            // 
            this.Response_Data_Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Response_Data_Column.HeaderText = "Response Data";
            this.Response_Data_Column.MinimumWidth = 60;
            this.Response_Data_Column.Name = "Response_Data_Column";
            this.Response_Data_Column.ReadOnly = true;
            this.Response_Data_Column.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Response_Data_Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Commands_History_Dlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(1059, 295);
            this.Controls.Add(this.Outgoing_Messages_Grid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Commands_History_Dlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Commands_History_Dlg";
            ((System.ComponentModel.ISupportInitialize)(this.Outgoing_Messages_Grid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
