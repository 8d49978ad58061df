/*
 * Tells the user that the licence was refused (or could not be checked) and offers a link that opens
 * BuyLink in the browser. The main form shows it for the statuses of a stored licence and passes the
 * renewal address as BuyLink for an expired one; the licence dialog shows it over itself when the
 * activation request fails, and there the link is left out because that dialog has its own.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI.Controls
{
    public class WrongLicense : Form
    {
        /// <summary>
        /// Opened by the link; the paywall address unless the caller sets a renewal address.
        /// </summary>
        public string BuyLink { get; set; } = Program.Engine.AppSettings.GetPaywallURL("21");

        /// <param name="message">Localized reason, already with its line breaks.</param>
        /// <param name="renew">The link offers to renew the licence instead of getting one.</param>
        /// <param name="fromActivation">Shown by the licence dialog over itself: no link.</param>
        public WrongLicense(string message, bool renew, bool fromActivation)
        {
            InitializeComponent();
            this.Text = Program.Engine.Localization.GetKey("dlg.register.error.title", Constants.AppName);
            this.labelMessage.Text = message;
            this.linkLabelBuy.Text = Program.Engine.Localization.GetKey(renew ? "dlg.register.link.renew" : "dlg.register.link.getone", "");
            this.linkLabelBuy.Visible = !fromActivation;
        }

        private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(BuyLink);
            }
            catch (Exception)
            {
            }
            this.Close();
        }

        private Label labelMessage;
        private LinkLabel linkLabelBuy;
        private Button buttonOK;

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.linkLabelBuy = new LinkLabel();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new Point(15, 15);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(370, 70);
            // 
            // linkLabelBuy
            // 
            this.linkLabelBuy.AutoSize = true;
            this.linkLabelBuy.Location = new Point(15, 95);
            this.linkLabelBuy.Name = "linkLabelBuy";
            this.linkLabelBuy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(300, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Text = Program.Engine.Localization.GetKey("dlg.btn.ok");
            // 
            // WrongLicense
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(400, 160);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.linkLabelBuy);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WrongLicense";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
