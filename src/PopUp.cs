/*
 * Builds a borderless 420 by 60 note with a centred label, places it over its owner, and starts a
 * 3000 ms timer whose tick closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BLE_Server
{
    /// <summary>
    /// A small borderless note shown over the bottom of its owner, in the given text colour; it closes itself after a few seconds.
    /// </summary>
    public class PopUp : Form
    {
        private System.ComponentModel.IContainer components;
        private Label Message_Label;
        private Timer Close_Timer;

        public PopUp(Form Owner_Form, string Message, Color Message_Color)
        {
            // Must run first, since it creates the label and timer and sets the size Location
            // uses.
            InitializeComponent();
            Message_Label.Text = Message;
            Message_Label.ForeColor = Message_Color;
            // An owner at Left 100 and Width 800 gives X = 100 + (800 - 420) / 2 = 290.
            Location = new Point(Owner_Form.Left + (Owner_Form.Width - Width) / 2, Owner_Form.Bottom - Height - 40);
            Close_Timer.Start();
        }

        private void On_Close_Timer_Tick(object sender, EventArgs e)
        {
            Close_Timer.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container holds the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Message_Label = new System.Windows.Forms.Label();
            this.Close_Timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Message_Label
            // 
            this.Message_Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Message_Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Message_Label.Name = "Message_Label";
            this.Message_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Close_Timer
            // 
            this.Close_Timer.Interval = 3000;
            this.Close_Timer.Tick += new System.EventHandler(this.On_Close_Timer_Tick);
            // 
            // PopUp
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 60);
            this.Controls.Add(this.Message_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PopUp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
    }
}
