/*
 * Shows the product name (PRO or FREE) and the version, titled "About <application>".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            this.Text = AppSettings.GetApplicationName();
            // IsPro chooses which of the two product names the label shows.
            this.labelName.Text = Program.Engine.AppSettings.IsPro ? Constants.AppNamePRO : Constants.AppNameBasic;
            // The localized template holds %1 for the version and may hold (%2). For "Version%1"
            // and version 1.2.3, %1 becomes " 1.2.3 " and the label reads "Version 1.2.3 ".
            this.labelVersion.Text = Program.Engine.Localization.GetKey("dlg.about.lbl.version", "Version%1").Replace("%1", string.Format(" {0} ", Application.ProductVersion)).Replace("(%2)", " ");
        }

        private Label labelName;
        private Label labelVersion;
        private Button buttonOK;

        /// <summary>
        /// AcceptButton and CancelButton both point at buttonOK, so Enter and Escape both close the
        /// dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelVersion = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.labelName.Location = new Point(15, 15);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(350, 26);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(15, 48);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(350, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(280, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Text = Program.Engine.Localization.GetKey("dlg.btn.ok");
            // 
            // AboutForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(380, 120);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
