/*
 * Offers a new version of the application with its release notes. Yes downloads the installer
 * from url into the temporary folder through WebClientManager, closes the dialog and starts the
 * installer; the main window stays open. No just closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class UpdateForm : Form
    {
        /// <summary>
        /// These three fields must be set before the form loads, because Load copies version and
        /// releasenotes into the controls and Yes downloads from url.
        /// </summary>
        public string url;
        public string releasenotes;
        public string version;

        private WebClientManager wcManager;

        public UpdateForm()
        {
            InitializeComponent();
            this.Text = Program.Engine.AppSettings.DisplayAppName;
        }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            // The localized text carries the placeholder %1. With version "5.2", every %1 in that
            // text becomes "5.2".
            this.labelVersion.Text = Program.Engine.Localization.GetKey("dlg.checkupd.lbl.newversion").Replace("%1", version);
            this.textBoxReleaseNotes.Text = releasenotes;
        }

        /// <summary>
        /// The download runs asynchronously through WebClientManager, and its events report back
        /// through the handlers below.
        /// </summary>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            wcManager = new WebClientManager();
            wcManager.Url = url;
            wcManager.ProgressChange += WcManager_ProgressChange;
            wcManager.DownloadComplete += WcManager_DownloadComplete;
            wcManager.StartDownload();
            // Both buttons are disabled once the download starts, so Yes cannot start a second
            // download and No cannot close the dialog while it runs.
            this.buttonYes.Enabled = false;
            this.buttonNo.Enabled = false;
        }

        private void WcManager_ProgressChange(object sender, EventArgs e)
        {
            // The percentage comes from WebClient's progress arguments. BeginInvoke puts the bar
            // update on the UI thread.
            int percent = ((DownloadProgressChangedEventArgs)e).ProgressPercentage;
            this.BeginInvoke(new Action(() => this.progressBar.Value = percent));
        }

        private void WcManager_DownloadComplete(object sender, EventArgs e)
        {
            // The download counts as good only when it finished with no error and was not
            // cancelled.
            bool downloaded = ((AsyncCompletedEventArgs)e).Error == null && !((AsyncCompletedEventArgs)e).Cancelled;
            this.BeginInvoke(new Action(() =>
            {
                // Setting DialogResult to OK or Abort ends the modal ShowDialog for the caller.
                this.DialogResult = downloaded ? DialogResult.OK : DialogResult.Abort;
                // The dialog closes before the installer starts, so it is gone when the
                // installer's window appears. The main window is not closed here.
                this.Close();
                if (downloaded)
                {
                    try
                    {
                        // Filename is the installer in the temporary folder. If it cannot be
                        // started, nothing is reported and the result stays OK.
                        Process.Start(wcManager.Filename);
                    }
                    catch (Exception)
                    {
                    }
                }
            }));
        }

        private Label labelVersion;
        private TextBox textBoxReleaseNotes;
        private ProgressBar progressBar;
        private Button buttonYes;
        private Button buttonNo;

        private void InitializeComponent()
        {
            this.labelVersion = new Label();
            this.textBoxReleaseNotes = new TextBox();
            this.progressBar = new ProgressBar();
            this.buttonYes = new Button();
            this.buttonNo = new Button();
            this.SuspendLayout();
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(15, 12);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(420, 34);
            // 
            // textBoxReleaseNotes
            // 
            this.textBoxReleaseNotes.Location = new Point(15, 50);
            this.textBoxReleaseNotes.Multiline = true;
            this.textBoxReleaseNotes.Name = "textBoxReleaseNotes";
            this.textBoxReleaseNotes.ReadOnly = true;
            this.textBoxReleaseNotes.ScrollBars = ScrollBars.Vertical;
            this.textBoxReleaseNotes.TabStop = false;
            this.textBoxReleaseNotes.Size = new Size(420, 150);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(15, 210);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(420, 14);
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new Point(254, 234);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(85, 26);
            this.buttonYes.Text = Program.Engine.Localization.GetKey("dlg.btn.yes");
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = DialogResult.No;
            this.buttonNo.Location = new Point(350, 234);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(85, 26);
            this.buttonNo.Text = Program.Engine.Localization.GetKey("dlg.btn.no");
            // 
            // UpdateForm
            // 
            this.AcceptButton = this.buttonYes;
            this.CancelButton = this.buttonNo;
            this.ClientSize = new Size(450, 272);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.textBoxReleaseNotes);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonNo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.Load += new EventHandler(this.UpdateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
