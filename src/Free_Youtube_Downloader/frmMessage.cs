/*
 * Shows a text message in a dialog with an optional close button. The constructor stores the text
 * and the flag, and the Load handler copies them onto the label and the button when the form is
 * first shown, so changing either field after that has no effect. Both click handlers just close
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Free_Youtube_Downloader
{
    public partial class frmMessage : Form
    {
        private string message = "";
        private bool hidebuttton = false;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Button button1;

        public frmMessage(string Message, bool HideButton = false)
        {
            this.AutoScaleMode = AutoScaleMode.None;
            // Pixel units keep the text at 12 pixels on any screen DPI, which matches
            // AutoScaleMode None turning scaling off.
            this.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            message = Message;
            hidebuttton = HideButton;

            InitializeComponent();
        }

        private void frmMessage_Load(object sender, EventArgs e)
        {
            try
            {
                this.label1.Text = message;
                // The button ends up shown only when hidebuttton is false.
                this.button1.Visible = false;
                if(hidebuttton)
                    this.button1.Visible = false;
                else
                {
                    button1.Visible = true;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
