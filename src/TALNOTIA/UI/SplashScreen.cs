/*
 * Shows the product while the first server call runs. On load it starts CallApi on a thread-pool
 * task with a fresh communication object on Program.Engine. The splash closes when that object
 * raises ServerComunicationFinished (the ad, paywall, upgrade plan and onboarding texts are then
 * stored), or when the task fails, but never before SplashScreenMillisecondsDuration; it closes
 * anyway at SplashScreenTimeOut.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    public class SplashScreen : Form
    {
        private readonly Stopwatch shownFor = new Stopwatch();

        /// <summary>
        /// Set from the worker or download threads, read by the UI timer.
        /// </summary>
        private volatile bool finished;

        public SplashScreen()
        {
            InitializeComponent();
            this.labelName.Text = Program.Engine.AppSettings.DisplayAppName;
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            shownFor.Start();
            timerClose.Start();
            Task.Run(() =>
            {
                // The constructor throws when the install time stamp is missing; the task then
                // fails and the splash closes after the minimum duration.
                ClientServerCommunication communication = new ClientServerCommunication();
                communication.ServerComunicationFinished += (o, ev) => finished = true;
                Program.Engine.ClientServerCommunication = communication;
                communication.CallApi(true);
            }).ContinueWith(t => finished = true, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            long elapsed = shownFor.ElapsedMilliseconds;
            if ((finished && elapsed >= Constants.SplashScreenMillisecondsDuration) || elapsed >= Constants.SplashScreenTimeOut)
            {
                timerClose.Stop();
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Label labelName;
        private Timer timerClose;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelName = new Label();
            this.timerClose = new Timer(this.components);
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.labelName.ForeColor = Constants.TALNOTIAGreen;
            this.labelName.Location = new Point(10, 40);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(420, 40);
            this.labelName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // timerClose
            // 
            this.timerClose.Interval = 100;
            this.timerClose.Tick += new EventHandler(this.timerClose_Tick);
            // 
            // SplashScreen
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(440, 180);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Constants.AppName;
            this.Load += new EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);
        }
    }
}
