/*
 * Downloads the new download component from url as soon as it is shown, with a progress bar, into
 * the temporary folder and then copies it over the file whose hash ClientServerCommunication
 * compares (CommonApplicationData\TALNOTIA Video Downloader\yt-dlp.exe). A failed download leaves
 * the old file in place. The dialog closes by itself with OK, or Abort on failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class UpdateComponent : Form
    {
        /// <summary>
        /// Must be set before the form is shown, because the download starts in the Shown handler.
        /// </summary>
        public string url;

        /// <summary>
        /// Kept in a field so that the completion handler can read the temporary Filename.
        /// </summary>
        private WebClientManager wcManager;

        public UpdateComponent()
        {
            InitializeComponent();
            this.Text = Program.Engine.AppSettings.DisplayAppName;
        }

        /// <summary>
        /// The same path that CheckforYTDLupdate hashes.
        /// </summary>
        private static readonly string componentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\yt-dlp.exe");

        /// <summary>
        /// The download starts in Shown rather than Load, so the progress bar is already on screen
        /// when progress arrives.
        /// </summary>
        private void UpdateComponent_Shown(object sender, EventArgs e)
        {
            wcManager = new WebClientManager();
            wcManager.Url = url;
            wcManager.ProgressChange += WcManager_ProgressChange;
            wcManager.DownloadComplete += WcManager_DownloadComplete;
            wcManager.StartDownload();
        }

        private void WcManager_ProgressChange(object sender, EventArgs e)
        {
            // The cast relies on WebClientManager passing the WebClient progress arguments
            // through. BeginInvoke moves the bar update onto the UI thread whichever thread raises
            // the event.
            int percent = ((DownloadProgressChangedEventArgs)e).ProgressPercentage;
            this.BeginInvoke(new Action(() => this.progressBar.Value = percent));
        }

        private void WcManager_DownloadComplete(object sender, EventArgs e)
        {
            // Starts as Abort, so an error, a cancellation or an exception while copying all end
            // the dialog with Abort.
            DialogResult result = DialogResult.Abort;
            try
            {
                if (((AsyncCompletedEventArgs)e).Error == null && !((AsyncCompletedEventArgs)e).Cancelled)
                {
                    // Creates the folder if it is not there yet. This matters when no component
                    // has been installed before, and does nothing when the folder exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(componentPath));
                    // Passing true overwrites the existing component. The old file is therefore
                    // replaced only after a complete download.
                    File.Copy(wcManager.Filename, componentPath, true);
                    result = DialogResult.OK;
                }
                // Removes the temporary download once the copy has been handled, whether or not
                // the copy was made.
                File.Delete(wcManager.Filename);
            }
            catch (Exception)
            {
            }
            // There is no control box, so this is the only way the dialog closes. The result is
            // set on the UI thread before Close.
            this.BeginInvoke(new Action(() =>
            {
                this.DialogResult = result;
                this.Close();
            }));
        }

        private Label labelStatus;
        private ProgressBar progressBar;

        private void InitializeComponent()
        {
            this.labelStatus = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new Point(15, 15);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(360, 20);
            this.labelStatus.Text = Program.Engine.Localization.GetKey("dlg.checkupd.lbl.component");
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(15, 45);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(360, 16);
            // 
            // UpdateComponent
            // 
            this.ClientSize = new Size(390, 80);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "UpdateComponent";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.UpdateComponent_Shown);
            this.ResumeLayout(false);
        }
    }
}
