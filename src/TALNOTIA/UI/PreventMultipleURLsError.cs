/*
 * Tells a free user that downloading lists is a Premium feature. "Download 1 video" raises
 * Download1Video, whose owner queues the single video, and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class PreventMultipleURLsError : Form
    {
        /// <summary>
        /// Raised while the form is still open, before it closes. If nothing subscribes, the button
        /// only closes the form.
        /// </summary>
        public event EventHandler Download1Video;

        public PreventMultipleURLsError()
        {
            InitializeComponent();
            this.Text = Program.Engine.AppSettings.DisplayAppName;
        }

        /// <summary>
        /// Enter also runs this handler, because this button is the form's AcceptButton.
        /// </summary>
        private void buttonDownload1Video_Click(object sender, EventArgs e)
        {
            Download1Video?.Invoke(this, EventArgs.Empty);
            this.Close();
        }

        private Label labelMessage;
        private Button buttonDownload1Video;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonDownload1Video = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new Point(15, 15);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(400, 50);
            this.labelMessage.Text = Program.Engine.Localization.GetKey("dlg.multipleurls.lbl.message");
            // 
            // buttonDownload1Video
            // 
            this.buttonDownload1Video.Location = new Point(200, 100);
            this.buttonDownload1Video.Name = "buttonDownload1Video";
            this.buttonDownload1Video.Size = new Size(125, 26);
            this.buttonDownload1Video.Text = Program.Engine.Localization.GetKey("dlg.multipleurls.btn.download1");
            this.buttonDownload1Video.Click += new EventHandler(this.buttonDownload1Video_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(330, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 26);
            this.buttonCancel.Text = Program.Engine.Localization.GetKey("dlg.btn.cancel");
            // 
            // PreventMultipleURLsError
            // 
            this.AcceptButton = this.buttonDownload1Video;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(430, 140);
            this.Controls.Add(this.labelMessage);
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
