/*
 * A message box with two buttons of the caller's texts; the left button returns leftResult and the
 * right one rightResult from ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALNOTIA.UI
{
    public class CustomMessageBox : Form
    {
        public CustomMessageBox(string text, string left, string right, DialogResult leftResult, DialogResult rightResult)
        {
            InitializeComponent();
            // The title is the product name rather than a text from the caller.
            this.Text = Application.ProductName;
            this.labelText.Text = text;
            this.buttonLeft.Text = left;
            // Each button's DialogResult closes the modal dialog and becomes the return value of
            // ShowDialog, so no Click handlers are needed.
            this.buttonLeft.DialogResult = leftResult;
            this.buttonRight.Text = right;
            this.buttonRight.DialogResult = rightResult;
        }

        private Label labelText;
        private Button buttonLeft;
        private Button buttonRight;

        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.buttonLeft = new Button();
            this.buttonRight = new Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new Point(15, 15);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(400, 60);
            // 
            // buttonLeft
            // 
            this.buttonLeft.Location = new Point(190, 85);
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new Size(110, 26);
            // 
            // buttonRight
            // 
            this.buttonRight.Location = new Point(305, 85);
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new Size(110, 26);
            // 
            // CustomMessageBox
            // 
            this.ClientSize = new Size(430, 125);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonLeft);
            this.Controls.Add(this.buttonRight);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
