/*
 * Shown without blocking when a free user closes the main window while downloads run: the free
 * version does not keep running downloads for the next start. The main form shows it only once,
 * so closing the main window again exits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class WarningSavingItemsBasic : Form
    {
        public WarningSavingItemsBasic()
        {
            InitializeComponent();
            this.Text = Program.Engine.AppSettings.DisplayAppName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private Label labelMessage;
        private Button buttonOK;

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new Point(15, 15);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(400, 60);
            this.labelMessage.Text = Program.Engine.Localization.GetKey("dlg.warning.saving.items");
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(330, 85);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Text = Program.Engine.Localization.GetKey("dlg.btn.ok");
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // WarningSavingItemsBasic
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(430, 125);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WarningSavingItemsBasic";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
