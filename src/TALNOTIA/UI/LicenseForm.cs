/*
 * Implements a modal dialog that takes a licence code, sends it to the server as an activation
 * request and reacts to the returned status code. The Activate button (or Enter) disables the
 * inputs, then does the network work on a thread-pool task; every control change goes back to the
 * UI thread through BeginInvoke. A success saves the serial and expiry, rebuilds the shared
 * communication and download engines on Program.Engine, upgrades the main form and closes the
 * dialog. Each failure clears IsPro and shows a localized reason. The footer link raises
 * OpenPaywall and carries a paywall or renewal URL in Link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALNOTIA.Properties;
using TALNOTIA.UI.Controls;
using System.Threading.Tasks;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    /// <summary>
    /// Stores its state partly in its own fields and partly in the process-wide Program.Engine,
    /// which it overwrites while activating.
    /// </summary>
    public class LicenseForm : Form
    {
        /// <summary>
        /// URL offered by the footer link. It starts as the paywall URL for from and is replaced by
        /// the server's renew_link when the status is 9. It is exposed through Link; this class
        /// never opens it itself.
        /// </summary>
        string openLink;
        /// <summary>
        /// Source tag passed to GetPaywallURL; it is read only once, in the constructor.
        /// </summary>
        string from;

        /// <summary>
        /// Raised by the footer link; the handler decides how the URL in Link is shown.
        /// </summary>
        public event EventHandler OpenPaywall;

        public LicenseForm()
        {
            this.CenterToParent();
            this.ShowIcon = true;
            // InitializeComponent must run before SetLanguage, because SetLanguage reads the
            // designer texts as its fallbacks.
            this.InitializeComponent();
            this.SetLanguage();
            // from is assigned first because the next line builds the link from it.
            this.from = "29";
            this.openLink = Program.Engine.AppSettings.GetPaywallURL(from);
        }

        public string Link
        {
            get
            {
                return this.openLink;
            }
            set
            {
                this.openLink = value;
            }
        }

        /// <summary>
        /// Changing From after construction does not rebuild Link; set Link as well if the URL must
        /// follow.
        /// </summary>
        public string From
        {
            get
            {
                return this.from;
            }
            set
            {
                this.from = value;
            }
        }
         
        /// <summary>
        /// Each lookup passes the control's current text as the second argument to GetKey, so the
        /// designer wording is what the key lookup falls back on. The feature lines get a bullet
        /// prefix added here.
        /// </summary>
        public void SetLanguage()
        {
            this.RegisterButton.Text = Program.Engine.Localization.GetKey("dlg.register.btn.register", this.RegisterButton.Text);
            this.labelLicense.Text = Program.Engine.Localization.GetKey("dlg.register.features.code", this.labelLicense.Text);
            this.Name = Program.Engine.Localization.GetKey("dlg.register.error.title", "");
            this.labelLicenseNumber.Text = Program.Engine.Localization.GetKey("dlg.register.license.number", this.labelLicenseNumber.Text);
            this.listHeading.Text = Program.Engine.Localization.GetKey("dlg.register.features.title", this.listHeading.Text);
            this.unlimitedDownloadsFeature.Text = "• " + Program.Engine.Localization.GetKey("dlg.register.features.line1", this.unlimitedDownloadsFeature.Text);
            this.fasterDownloadsFeature.Text = "• " + Program.Engine.Localization.GetKey("dlg.register.features.line3", this.fasterDownloadsFeature.Text);
            this.automaticResumeFeature.Text = "• " + Program.Engine.Localization.GetKey("dlg.register.features.line4", this.automaticResumeFeature.Text);
            this.downloadMultipleFeature.Text = "• " + Program.Engine.Localization.GetKey("dlg.register.features.line5", this.downloadMultipleFeature.Text);

            this.linkLabel1.Text = Program.Engine.Localization.GetKey("dlg.register.link.getone", this.linkLabel1.Text);
        }

        /// <summary>
        /// Runs on the UI thread, and ProcessCmdKey also calls it. Only the empty check and the
        /// disabling happen synchronously; the request and all result handling run in the task
        /// below.
        /// </summary>
        private void RegisterButton_Click(object sender, EventArgs e)
        {
            // This reset is queued, not run at once. Because BeginInvoke calls run in the order
            // they are posted, it still runs before the empty-code error queued just after it, so
            // that error stays visible.
            this.BeginInvoke(new Action(() =>
            {
                this.labelLicense.Text = Program.Engine.Localization.GetKey("dlg.register.features.code", "");
                this.linkLabel1.Text = Program.Engine.Localization.GetKey("dlg.register.link.getone", "");
                this.lblMessage.Visible = false;
            }));

            // Only an empty string is rejected here; a code of spaces goes on to the server. The
            // Enter-key path trims first.
            if(string.IsNullOrEmpty(this.textBoxLicense.Text)) {
                this.BeginInvoke(new Action(() =>
                {
                    this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.invalid.lic", "").Replace(@"\n", Environment.NewLine);
                    this.lblMessage.ForeColor = Color.Firebrick;
                    this.lblMessage.Visible = true;
                }));
                return;
            }

            // Disabling blocks a second submission while a request is in flight; the finally block
            // below re-enables these controls on every outcome.
            this.Cursor = Cursors.WaitCursor;
            this.labelLicense.Enabled = false;
            this.RegisterButton.Enabled = false;
            this.linkLabel1.Enabled = false;
            Task.Run(() =>
            {
                try
                {
                    DialogResult dialogResult = DialogResult.Retry;
                    while (dialogResult != DialogResult.Cancel)
                    {
                        dialogResult = DialogResult.Cancel;

                        // A fresh communication object replaces the global one for each attempt,
                        // so other code that reads Program.Engine.ClientServerCommunication sees
                        // this request's state.
                        ClientServerCommunication ClientServerComm = new ClientServerCommunication();
                        Program.Engine.ClientServerCommunication = ClientServerComm;

                        // The request is built first and then sent; GetApiResponse reads the reply
                        // stored by SubmitXmlRequest.
                        Program.Engine.ClientServerCommunication.ActivateLicense(this.textBoxLicense.Text);
                        Program.Engine.ClientServerCommunication.SubmitXmlRequest();

                        ApiResponseAct res = new ApiResponseAct();
                        res = Program.Engine.ClientServerCommunication.GetApiResponse("activate_license");
                        // Status values are compared as strings. If the key is missing or its
                        // value is null, the exception goes to the catch block, not to the default
                        // case.
                        var getStatus = res.Params.Find(el => el.Key == "status").Value;
                        string status = getStatus.ToString();

                        if (!string.IsNullOrEmpty(status))
                        {
                            switch (status)
                            {
                                // The serial and expiry are saved on the worker thread before any
                                // UI update. The UI block then swaps in another fresh
                                // communication object for CallApiAfterActivate. It also rebuilds
                                // YoutubeDL with the process count for the current IsPro,
                                // refreshes the main form and closes this dialog after the user
                                // confirms the message box.
                                case "0": // Success

                                    var expirationDate = res.Params.Find(el => el.Key == "expiration_date").Value;
                                    string expDate = expirationDate.ToString();

                                    Program.Engine.AppSettings.SaveSerialNumber(this.textBoxLicense.Text, expDate, true);
                                    
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.textBoxLicense.BackColor = Color.White;
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("register.success", "");
                                        this.lblMessage.Visible = false;
                                        this.lblMessage.ForeColor = Color.ForestGreen;
                                        this.textBoxLicense.Enabled = false;
                                        this.textBoxLicense.BackColor = Color.White;
                                        this.textBoxLicense.TextAlign = HorizontalAlignment.Center;
                                        this.Enabled = true;
                                        Program.Engine.ClientServerCommunication = new ClientServerCommunication();
                                        Program.Engine.ClientServerCommunication.CallApiAfterActivate();
                                        Program.Engine.YoutubeDL = new YoutubeDL(Program.Engine.AppSettings.GetNbrDownloadProcesses(Program.Engine.AppSettings.IsPro));
                                        Program.frmMain.SetLanguage();
                                        Program.frmMain.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
                                        MessageBox.Show(this, Program.Engine.Localization.GetKey("register.success", ""),
                                            Program.Engine.AppSettings.DisplayAppName, MessageBoxButtons.OK);
                                        this.Close();
                                    }));
                                    break;
                                case "1": // Failure - Incorrect license
                                    // Each failure branch clears IsPro on the worker thread, then
                                    // shows its message and re-enables the code box so the user
                                    // can retry.
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.invalid", "").Replace(@"\n", Environment.NewLine);
                                        this.lblMessage.ForeColor = Color.Firebrick;
                                        this.lblMessage.Visible = true;
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                                case "2": // Failure - License already in use
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.inuse", "").Replace(@"\n", Environment.NewLine);
                                        this.lblMessage.ForeColor = Color.Firebrick;
                                        this.lblMessage.Visible = true;
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                                // Statuses 5 and 6 reuse the same invalid-licence text as status
                                // 1.
                                case "5": // Failure - Did not pass validation
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.invalid", "").Replace(@"\n", Environment.NewLine);
                                        this.lblMessage.ForeColor = Color.Firebrick;
                                        this.lblMessage.Visible = true;
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                                case "6": // Failure - Did not pass validation
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.invalid", "").Replace(@"\n", Environment.NewLine);
                                        this.lblMessage.ForeColor = Color.Firebrick;
                                        this.lblMessage.Visible = true;
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                                // Status 9 turns the footer into a renewal prompt.
                                case "9": // Failure - License expired
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.expired", "").Replace(@"\n", Environment.NewLine);
                                        lblMessage.ForeColor = Color.Firebrick;
                                        lblMessage.Visible = true;
                                        labelLicense.Text = Program.Engine.Localization.GetKey("dlg.register.features.license.question", "");
                                        labelLicense.Visible = true;
                                        linkLabel1.Text = Program.Engine.Localization.GetKey("dlg.register.link.renew", "");
                                        linkLabel1.Visible = true;
                                        // Link changes only when the server sent a non-empty
                                        // renew_link; otherwise the paywall URL from construction
                                        // stays.
                                        var getLink = res.Params.Find(el => el.Key == "renew_link").Value;
                                        string link = getLink.ToString();
                                        if (!string.IsNullOrEmpty(link))
                                        {
                                            this.Link = link;
                                        }
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                                // Any other status string, including ones not listed above, is
                                // reported as a communication error.
                                default: // Failure - Some other error
                                    Program.Engine.AppSettings.IsPro = false;
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        this.lblMessage.Text = Program.Engine.Localization.GetKey("dlg.register.error.commerr", "").Replace(@"\n", Environment.NewLine);
                                        this.lblMessage.ForeColor = Color.Firebrick;
                                        this.lblMessage.Visible = true;
                                        this.textBoxLicense.Enabled = true;
                                        this.talnotiaRoundedPanel2.Visible = true;
                                    }));
                                    break;
                            }


                        }
                    }
                }
                catch (Exception) {
                    // Every exception thrown in the task ends here. This covers network failures,
                    // a missing key in the response, and a throw from inside SaveSerialNumber.
                    // Invoke is synchronous and ShowDialog is modal, so the worker waits here
                    // until the error dialog is closed, and only then does finally run.
                    Program.frmMain.Invoke(new MethodInvoker(() =>
                    {
                        Program.wrongLicense = new Controls.WrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.commerr", "").Replace(@"\n", Environment.NewLine), false, true);
                        Program.wrongLicense.StartPosition = FormStartPosition.CenterScreen;
                        Program.wrongLicense.ShowDialog();
                    }));
                }
                finally
                {
                    // Posted on every path, so the wait cursor and disabled inputs never stay
                    // stuck after an error.
                    this.BeginInvoke(new Action(() =>
                    {
                        this.Cursor = Cursors.Default;

                        this.labelLicense.Enabled = true;
                        this.RegisterButton.Enabled = true;
                        this.linkLabel1.Enabled = true;
                    }));
                }
            });
        }

        /// <summary>
        /// When ShowPaywallInBrowser is set, the dialog stays open after raising the event.
        /// Otherwise it is hidden before the event so the handler's window is not behind it, and
        /// closed afterwards.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(Program.Engine.AppSettings.ShowPaywallInBrowser) {
                this.OpenPaywall?.Invoke(this, EventArgs.Empty);
                return;
            }

            this.Visible = false;
            this.OpenPaywall?.Invoke(this, EventArgs.Empty);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Enter with any non-whitespace text starts activation, and the key is still passed on to
        /// the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if(keyData == (Keys.Return) && !String.IsNullOrEmpty(this.textBoxLicense.Text.Trim())) {
                this.RegisterButton_Click(null, EventArgs.Empty);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// components holds designer-created non-control components; the controls themselves are
        /// disposed by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 652x442 layout over a background image. The outer table has five fixed
        /// rows: 104, 185, 18, 88 and 44 pixels. Rows 0 and 2 stay empty as spacing, row 1 holds
        /// the feature list, row 3 the code entry and status message, and row 4 the grey footer
        /// with the link. The entry row splits about 74/26 between the text box and the button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
            this.labelLicense = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.labelLicenseNumber = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.listHeading = new System.Windows.Forms.Label();
            this.unlimitedDownloadsFeature = new System.Windows.Forms.Label();
            this.fasterDownloadsFeature = new System.Windows.Forms.Label();
            this.automaticResumeFeature = new System.Windows.Forms.Label();
            this.downloadMultipleFeature = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.talnotiaRoundedPanel1 = new TALNOTIA.UI.Controls.TALNOTIARoundedPanel();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.talnotiaRoundedPanel2 = new TALNOTIA.UI.Controls.TALNOTIARoundedPanel();
            this.RegisterButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.talnotiaRoundedPanel1.SuspendLayout();
            this.talnotiaRoundedPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelLicense
            // 
            this.labelLicense.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelLicense.AutoSize = true;
            this.labelLicense.Font = new System.Drawing.Font("Arial", 10F);
            this.labelLicense.Location = new System.Drawing.Point(85, 0);
            this.labelLicense.Margin = new System.Windows.Forms.Padding(85, 0, 3, 0);
            this.labelLicense.Name = "labelLicense";
            this.labelLicense.Padding = new System.Windows.Forms.Padding(1);
            this.labelLicense.Size = new System.Drawing.Size(205, 18);
            this.labelLicense.TabIndex = 3;
            this.labelLicense.Text = "Don\'t have an activation code?";
            this.labelLicense.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.labelLicense);
            this.flowLayoutPanel1.Controls.Add(this.linkLabel1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(96, 15);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(400, 18);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.linkLabel1.ForeColor = System.Drawing.Color.LimeGreen;
            this.linkLabel1.LinkColor = System.Drawing.Color.ForestGreen;
            this.linkLabel1.Location = new System.Drawing.Point(296, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(101, 16);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Get one now!";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 12F);
            this.lblMessage.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblMessage.Location = new System.Drawing.Point(288, 63);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblMessage.MaximumSize = new System.Drawing.Size(600, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(1);
            this.lblMessage.Size = new System.Drawing.Size(75, 20);
            this.lblMessage.TabIndex = 11;
            this.lblMessage.Text = "message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMessage.Visible = false;
            // 
            // labelLicenseNumber
            // 
            this.labelLicenseNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLicenseNumber.AutoSize = true;
            this.labelLicenseNumber.Font = new System.Drawing.Font("Arial", 9F);
            this.labelLicenseNumber.Location = new System.Drawing.Point(22, 12);
            this.labelLicenseNumber.Margin = new System.Windows.Forms.Padding(22, 10, 3, 0);
            this.labelLicenseNumber.Name = "labelLicenseNumber";
            this.labelLicenseNumber.Size = new System.Drawing.Size(627, 15);
            this.labelLicenseNumber.TabIndex = 1;
            this.labelLicenseNumber.Text = "License Number:";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel3.Controls.Add(this.listHeading);
            this.flowLayoutPanel3.Controls.Add(this.unlimitedDownloadsFeature);
            this.flowLayoutPanel3.Controls.Add(this.fasterDownloadsFeature);
            this.flowLayoutPanel3.Controls.Add(this.automaticResumeFeature);
            this.flowLayoutPanel3.Controls.Add(this.downloadMultipleFeature);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(324, 170);
            this.flowLayoutPanel3.TabIndex = 0;
            // 
            // listHeading
            // 
            this.listHeading.AutoSize = true;
            this.listHeading.Font = new System.Drawing.Font("Arial", 11F);
            this.listHeading.Location = new System.Drawing.Point(0, 0);
            this.listHeading.Margin = new System.Windows.Forms.Padding(0);
            this.listHeading.Name = "listHeading";
            this.listHeading.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.listHeading.Size = new System.Drawing.Size(297, 23);
            this.listHeading.TabIndex = 5;
            this.listHeading.Text = "Upgrade to TALNOTIA Premium to get the most of:";
            // 
            // unlimitedDownloadsFeature
            // 
            this.unlimitedDownloadsFeature.AutoSize = true;
            this.unlimitedDownloadsFeature.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.unlimitedDownloadsFeature.Font = new System.Drawing.Font("Arial", 9F);
            this.unlimitedDownloadsFeature.Location = new System.Drawing.Point(3, 28);
            this.unlimitedDownloadsFeature.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.unlimitedDownloadsFeature.Name = "unlimitedDownloadsFeature";
            this.unlimitedDownloadsFeature.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.unlimitedDownloadsFeature.Size = new System.Drawing.Size(264, 15);
            this.unlimitedDownloadsFeature.TabIndex = 0;
            this.unlimitedDownloadsFeature.Text = "•   Unlimited download of videos and playlists";
            this.unlimitedDownloadsFeature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fasterDownloadsFeature
            // 
            this.fasterDownloadsFeature.AutoSize = true;
            this.fasterDownloadsFeature.Font = new System.Drawing.Font("Arial", 9F);
            this.fasterDownloadsFeature.Location = new System.Drawing.Point(3, 48);
            this.fasterDownloadsFeature.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.fasterDownloadsFeature.Name = "fasterDownloadsFeature";
            this.fasterDownloadsFeature.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.fasterDownloadsFeature.Size = new System.Drawing.Size(213, 15);
            this.fasterDownloadsFeature.TabIndex = 2;
            this.fasterDownloadsFeature.Text = "•   Faster (up to 4x) download speed";
            this.fasterDownloadsFeature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // automaticResumeFeature
            // 
            this.automaticResumeFeature.AutoSize = true;
            this.automaticResumeFeature.Font = new System.Drawing.Font("Arial", 9F);
            this.automaticResumeFeature.Location = new System.Drawing.Point(3, 68);
            this.automaticResumeFeature.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.automaticResumeFeature.Name = "automaticResumeFeature";
            this.automaticResumeFeature.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.automaticResumeFeature.Size = new System.Drawing.Size(254, 15);
            this.automaticResumeFeature.TabIndex = 3;
            this.automaticResumeFeature.Text = "•   Automatic resume/retry if connection fails";
            this.automaticResumeFeature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // downloadMultipleFeature
            // 
            this.downloadMultipleFeature.AutoSize = true;
            this.downloadMultipleFeature.Font = new System.Drawing.Font("Arial", 9F);
            this.downloadMultipleFeature.Location = new System.Drawing.Point(3, 88);
            this.downloadMultipleFeature.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.downloadMultipleFeature.Name = "downloadMultipleFeature";
            this.downloadMultipleFeature.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.downloadMultipleFeature.Size = new System.Drawing.Size(267, 15);
            this.downloadMultipleFeature.TabIndex = 4;
            this.downloadMultipleFeature.Text = "•   Download multiple videos at the same time";
            this.downloadMultipleFeature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TALNOTIA.Properties.Resources.activatebg;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(652, 442);
            this.panel1.TabIndex = 5;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.panel2, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(652, 442);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.labelLicenseNumber, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.lblMessage, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 307);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(652, 88);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.92638F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.07362F));
            this.tableLayoutPanel6.Controls.Add(this.talnotiaRoundedPanel1, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.talnotiaRoundedPanel2, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 29);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(652, 29);
            this.tableLayoutPanel6.TabIndex = 2;
            // 
            // talnotiaRoundedPanel1
            // 
            this.talnotiaRoundedPanel1.Controls.Add(this.textBoxLicense);
            this.talnotiaRoundedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.talnotiaRoundedPanel1.Location = new System.Drawing.Point(20, 0);
            this.talnotiaRoundedPanel1.Margin = new System.Windows.Forms.Padding(20, 0, 6, 0);
            this.talnotiaRoundedPanel1.Name = "talnotiaRoundedPanel1";
            this.talnotiaRoundedPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.talnotiaRoundedPanel1.RoundedBackgroundColor = System.Drawing.Color.White;
            this.talnotiaRoundedPanel1.RoundedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
            this.talnotiaRoundedPanel1.RoundedRadius = 4;
            this.talnotiaRoundedPanel1.Size = new System.Drawing.Size(455, 29);
            this.talnotiaRoundedPanel1.TabIndex = 2;
            // 
            // textBoxLicense
            // 
            this.textBoxLicense.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBoxLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxLicense.Font = new System.Drawing.Font("Arial", 9F);
            this.textBoxLicense.Location = new System.Drawing.Point(8, 8);
            this.textBoxLicense.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.Size = new System.Drawing.Size(439, 14);
            this.textBoxLicense.TabIndex = 0;
            // 
            // talnotiaRoundedPanel2
            // 
            this.talnotiaRoundedPanel2.Controls.Add(this.RegisterButton);
            this.talnotiaRoundedPanel2.Location = new System.Drawing.Point(481, 0);
            this.talnotiaRoundedPanel2.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.talnotiaRoundedPanel2.Name = "talnotiaRoundedPanel2";
            this.talnotiaRoundedPanel2.Padding = new System.Windows.Forms.Padding(2);
            this.talnotiaRoundedPanel2.RoundedBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(157)))), ((int)(((byte)(232)))));
            this.talnotiaRoundedPanel2.RoundedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(157)))), ((int)(((byte)(232)))));
            this.talnotiaRoundedPanel2.RoundedRadius = 4;
            this.talnotiaRoundedPanel2.Size = new System.Drawing.Size(151, 29);
            this.talnotiaRoundedPanel2.TabIndex = 3;
            // 
            // RegisterButton
            // 
            this.RegisterButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(157)))), ((int)(((byte)(232)))));
            this.RegisterButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RegisterButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RegisterButton.FlatAppearance.BorderSize = 0;
            this.RegisterButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RegisterButton.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.RegisterButton.ForeColor = System.Drawing.Color.White;
            this.RegisterButton.Image = global::TALNOTIA.Properties.Resources.activate_icon;
            this.RegisterButton.Location = new System.Drawing.Point(2, 2);
            this.RegisterButton.Name = "RegisterButton";
            this.RegisterButton.Size = new System.Drawing.Size(147, 25);
            this.RegisterButton.TabIndex = 1;
            this.RegisterButton.Text = "ACTIVATE";
            this.RegisterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RegisterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RegisterButton.UseVisualStyleBackColor = false;
            this.RegisterButton.Click += new System.EventHandler(this.RegisterButton_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.flowLayoutPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 395);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(652, 47);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.flowLayoutPanel3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(44, 104);
            this.panel3.Margin = new System.Windows.Forms.Padding(44, 0, 284, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(324, 185);
            this.panel3.TabIndex = 3;
            // 
            // LicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(652, 442);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TALNOTIA ® Video Downloader";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.talnotiaRoundedPanel1.ResumeLayout(false);
            this.talnotiaRoundedPanel1.PerformLayout();
            this.talnotiaRoundedPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Fields

        private System.ComponentModel.IContainer components;
        private Label labelLicense;
        private Label labelLicenseNumber;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel linkLabel1;
        /// <summary>
        /// Public so code outside the form can reach the button.
        /// </summary>
        public Button RegisterButton;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label unlimitedDownloadsFeature;
        private Label fasterDownloadsFeature;
        private Label automaticResumeFeature;
        private Label downloadMultipleFeature;
        /// <summary>
        /// Shared status line for the empty-code, failure and error messages. It is hidden at the
        /// start of each attempt.
        /// </summary>
        private Label lblMessage;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel6;
        private TALNOTIARoundedPanel talnotiaRoundedPanel1;
        /// <summary>
        /// Public so other code can read or pre-fill the code. The worker task also reads its Text
        /// directly when sending and saving the serial.
        /// </summary>
        public TextBox textBoxLicense;
        private Panel panel2;
        private Panel panel3;
        private Label listHeading;
        /// <summary>
        /// Rounded frame around RegisterButton; every failure branch sets it visible again.
        /// </summary>
        private TALNOTIARoundedPanel talnotiaRoundedPanel2;

        #endregion
    }
}
