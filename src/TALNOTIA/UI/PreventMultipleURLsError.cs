/*
 * Tells a free user that downloading lists is a Premium feature. "Download 1 video" raises
 * Download1Video, whose owner queues the single video, and closes; the upgrade link opens the
 * paywall for the lists feature (FT 36) in the browser or in the paywall dialog, as the main form
 * does, and closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class PreventMultipleURLsError : Form
    {
        public event EventHandler Download1Video;

        private const string ft = "36";

        public PreventMultipleURLsError()
        {
            InitializeComponent();
            this.Text = Program.Engine.AppSettings.DisplayAppName;
            this.linkLabelUpgrade.Text = Program.Engine.Localization.GetKey("dlg.main.btn.upgrade", this.linkLabelUpgrade.Text);
        }

        private void buttonDownload1Video_Click(object sender, EventArgs e)
        {
            Download1Video?.Invoke(this, EventArgs.Empty);
            this.Close();
        }

        private void linkLabelUpgrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string link = Program.Engine.AppSettings.GetPaywallURL(ft);
            if (Program.Engine.AppSettings.ShowPaywallInBrowser)
            {
                try
                {
                    Process.Start(link);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                Program.paywallForm = new PaywallForm();
                Program.paywallForm.From = ft;
                Program.paywallForm.OpenActivation += Paywall_OpenActivation;
                Program.paywallForm.Link = link;
                Program.paywallForm.ShowDialog(this);
                Program.paywallForm = null;
            }
            this.Close();
        }

        private void Paywall_OpenActivation(object sender, OpenActivationEventArgs e)
        {
            Program.licenseForm = new LicenseForm();
            Program.licenseForm.Link = e.Data;
            Program.licenseForm.ShowDialog(this);
            Program.licenseForm = null;
        }

        private Label labelMessage;
        private LinkLabel linkLabelUpgrade;
        private Button buttonDownload1Video;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.linkLabelUpgrade = new LinkLabel();
            this.buttonDownload1Video = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new Point(15, 15);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(400, 50);
            this.labelMessage.Text = "Downloading playlists and lists of videos is a Premium feature. You can download just this video now.";
            // 
            // linkLabelUpgrade
            // 
            this.linkLabelUpgrade.AutoSize = true;
            this.linkLabelUpgrade.Location = new Point(15, 72);
            this.linkLabelUpgrade.Name = "linkLabelUpgrade";
            this.linkLabelUpgrade.Text = "Upgrade now";
            this.linkLabelUpgrade.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelUpgrade_LinkClicked);
            // 
            // buttonDownload1Video
            // 
            this.buttonDownload1Video.Location = new Point(200, 100);
            this.buttonDownload1Video.Name = "buttonDownload1Video";
            this.buttonDownload1Video.Size = new Size(125, 26);
            this.buttonDownload1Video.Text = "Download 1 video";
            this.buttonDownload1Video.Click += new EventHandler(this.buttonDownload1Video_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(330, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 26);
            this.buttonCancel.Text = "Cancel";
            // 
            // PreventMultipleURLsError
            // 
            this.AcceptButton = this.buttonDownload1Video;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(430, 140);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.linkLabelUpgrade);
            this.Controls.Add(this.buttonDownload1Video);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreventMultipleURLsError";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
