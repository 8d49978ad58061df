/*
 * Asks for a manual conversion command in the form ConvertItem expects: "ffmpeg <options> %2.<ext>"
 * with %1 for the input file and %2.<ext> as the last word, the output name with its extension
 * (e.g. ffmpeg -i %1 -vcodec libx264 %2.mp4). OK returns it in ManualCommand with DialogResult.OK;
 * an empty command keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class ManualConvert : Form
    {
        /// <summary>
        /// Stays null unless OK is pressed with a non-blank text, so a Cancel leaves it null.
        /// </summary>
        public string ManualCommand { get; private set; }

        public ManualConvert()
        {
            InitializeComponent();
            this.Text = Program.Engine.Localization.GetKey("dlg.main.combo.convrt.manual", "Manual conversion");
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only command puts the focus back in the box and returns.
            // DialogResult stays None, so the modal dialog stays open.
            if (string.IsNullOrWhiteSpace(this.textBoxCommand.Text))
            {
                this.textBoxCommand.Focus();
                return;
            }
            // Trimming keeps stray spaces out of the first and last words of the command.
            this.ManualCommand = this.textBoxCommand.Text.Trim();
            // The OK button has no DialogResult of its own, so this line is what makes ShowDialog
            // return OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private Label labelCommand;
        private TextBox textBoxCommand;
        private Button buttonOK;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelCommand = new Label();
            this.textBoxCommand = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelCommand
            // 
            this.labelCommand.Location = new Point(15, 12);
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.Size = new Size(450, 34);
            this.labelCommand.Text = Program.Engine.Localization.GetKey("dlg.manualconvert.lbl.command");
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Location = new Point(15, 50);
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.Size = new Size(450, 20);
            this.textBoxCommand.Text = "ffmpeg -i %1 %2.mp4";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(284, 82);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Text = Program.Engine.Localization.GetKey("dlg.btn.ok");
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(380, 82);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 26);
            this.buttonCancel.Text = Program.Engine.Localization.GetKey("dlg.btn.cancel");
            // 
            // ManualConvert
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(480, 120);
            this.Controls.Add(this.labelCommand);
            this.Controls.Add(this.textBoxCommand);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualConvert";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
