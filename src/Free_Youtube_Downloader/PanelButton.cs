/*
 * A user control that acts as one clickable button, built from nested panels, a picture and a
 * caption. Title and Image pass straight through to the label and the picture box, and hovering
 * over the caption tints the panels. Every inner control's click is forwarded, so the whole
 * control raises a single Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Free_Youtube_Downloader
{
    public partial class PanelButton : UserControl
    {
        private Image image;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private Panel panel3;
        private PictureBox pictureBox1;

        public string Title
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; pictureBox1.Image = value;  }
        }

        public PanelButton()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the child controls exist only once it
            // has run; controls added later are not wired.
            WireAllControls(this);
        }

        private void label1_MouseHover(object sender, EventArgs e)
        {
            panel1.BackColor = label1.BackColor;
            panel2.BackColor = label1.BackColor;
            panel3.BackColor = label1.BackColor;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            // Color.Empty makes each panel take its parent's back color again.
            panel1.BackColor = Color.Empty;
            panel2.BackColor = Color.Empty;
            panel3.BackColor = Color.Empty;
        }

        void WireAllControls(Control cont)
        {
            foreach (Control ctl in cont.Controls)
            {
                ctl.Click += new EventHandler(ctl_Click);
                if (ctl.Controls.Count > 0)
                    WireAllControls(ctl);
            }
        }

        void ctl_Click(object sender, EventArgs e)
        {
            this.InvokeOnClick(this, new EventArgs());
        }
    }
}
