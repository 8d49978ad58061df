/*
 * Shows an ad page in an embedded browser whose close button appears only after a timer fires. On
 * load it shows the bundled loader page and downloads the ad HTML from Link. Success caches the
 * text, fills the template with this form's FT value and exposes the form to page script, while
 * failure closes the form. Script can close the window, open web links, or hide the ad and open
 * the license dialog. That dialog opens a stored link once and can lead to the paywall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    [ComVisible(true)]
    public class InterstitialAds : Form
    {
        /// <summary>
        /// FT template value; the parameterless constructor keeps this default.
        /// </summary>
        private string Ft { get; set; } = "35";
        
        public InterstitialAds()
        {
            InitializeComponent();
        }

        public InterstitialAds(string ft)
        {
            InitializeComponent();
            this.Ft = ft;
        }

        /// <summary>
        /// Ad download address at first; CloseAndOpenActivation replaces it with the link the first
        /// license dialog opens.
        /// </summary>
        public string Link { get; set; }

        public void SetInappAdsBrowser()
        {
            webBrowserInterstitialAds.Navigate("about:blank");
            webBrowserInterstitialAds.Document.Write(string.Empty);

            webBrowserInterstitialAds.DocumentText = Utilities.GetDefaultResource("talnotia-loader.html");

            WebClientManager wcm = new WebClientManager();
            wcm.Url = this.Link;
            wcm.DownloadDataComplete += Ad_DownloadDataComplete;
            wcm.StartDataDownload();
        }

        private void Ad_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                DownloadDataCompletedEventArgs args = e as DownloadDataCompletedEventArgs;
                // A failed download closes the form; any exception here, including e not being
                // DownloadDataCompletedEventArgs, is caught and ignored.
                if (args.Error == null)
                {
                    // Encoding.UTF8 decodes the page as the server sends it; the decoded text
                    // is also kept in the shared settings.
                    Program.Engine.AppSettings.InterstitialAdsDocumentText = Encoding.UTF8.GetString(args.Result);

                    List<KeyValuePair<string, string>> kvpList = Utilities.InitializeTemplateParamsList();
                    kvpList.Add(new KeyValuePair<string, string>(Utilities.FT, this.Ft));

                    webBrowserInterstitialAds.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.InterstitialAdsDocumentText, kvpList);
                    // Script access starts only now, so the loader page cannot call this form.
                    webBrowserInterstitialAds.ObjectForScripting = this;

                    webBrowserInterstitialAds.Show();
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception) { }
        }

        public void CloseWindow()
        {
            this.Close();
        }

        public void OpenLink(string link)
        {
            if (!IsWebLink(link))
            {
                return;
            }

            Process.Start(link);
        }

        private static bool IsWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        #region Events
        private void InappAds_Load(object sender, EventArgs e)
        {
            SetInappAdsBrowser();
            // ControlBox starts false, so the close button appears only at the first 20000 ms
            // tick; later ticks repeat the same assignment.
            timerClose.Enabled = true;
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            this.ControlBox = true;
        }
        #endregion Events

        /// <summary>
        /// One-shot: only the first license dialog shown from this form opens Link.
        /// </summary>
        private bool doOpenLink = true;
        #region Paywall/Activation
        private void ShowActivateForm(string link)
        {
            Program.licenseForm = new LicenseForm();
            Program.licenseForm.Link = link;
            Program.licenseForm.OpenPaywall += new EventHandler(InterstitialAds_OpenPaywall);
            Program.licenseForm.Load += new EventHandler(LicenseForm_Load);
            Program.licenseForm.ShowDialog(this);
            Program.licenseForm = null;
        }

        private void LicenseForm_Load(object sender, EventArgs e)
        {
            if (this.doOpenLink)
            {
                // OpenLink ignores anything that is not an absolute http or https address. When
                // reached through the paywall instead, Link is still the ad download URL.
                this.OpenLink(this.Link);
                this.doOpenLink = false;
            }
        }

        private void InterstitialAds_OpenPaywall(object sender, EventArgs e)
        {
            // Uses the literal FT 31 for both the URL and From, not this form's Ft.
            ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("31"), Program.Engine.AppSettings.ShowPaywallInBrowser, "31");
        }

        private void ShowPaywall(string link, bool showInBrowser, string ft)
        {
            if (showInBrowser)
            {
                try
                {
                    Process.Start(link);
                }
                catch (Exception) { }
            }
            else
            {
                Program.paywallForm = new PaywallForm();
                Program.paywallForm.From = ft;
                Program.paywallForm.OpenActivation += new PaywallForm.PaywallOpenActivationEventHandlerDelegate(Paywall_OpenActivation);
                Program.paywallForm.Link = link;
                // Modal: returns when the paywall closes, after which the shared field is cleared.
                Program.paywallForm.ShowDialog(this);
                Program.paywallForm = null;
            }
        }

        private void Paywall_OpenActivation(object sender, OpenActivationEventArgs e)
        {
            ShowActivateForm(e.Data);
        }

        public void CloseAndOpenActivation(string link)
        {
            this.Visible = false;
            // Stored so LicenseForm_Load opens this link, while the dialog itself gets an empty
            // link.
            this.Link = link;
            ShowActivateForm(string.Empty);
            this.Close();
        }
        #endregion Paywall/Activation

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelInappAds;
        private WebBrowser webBrowserInterstitialAds;
        private System.Windows.Forms.Timer timerClose;

        /// <summary>
        /// The timer is owned by components, so Dispose stops it along with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterstitialAds));
            this.tableLayoutPanelInappAds = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowserInterstitialAds = new System.Windows.Forms.WebBrowser();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanelInappAds.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelInappAds
            // 
            this.tableLayoutPanelInappAds.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelInappAds.ColumnCount = 1;
            this.tableLayoutPanelInappAds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelInappAds.Controls.Add(this.webBrowserInterstitialAds, 0, 0);
            this.tableLayoutPanelInappAds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelInappAds.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelInappAds.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelInappAds.Name = "tableLayoutPanelInappAds";
            this.tableLayoutPanelInappAds.RowCount = 1;
            this.tableLayoutPanelInappAds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelInappAds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelInappAds.Size = new System.Drawing.Size(654, 449);
            this.tableLayoutPanelInappAds.TabIndex = 0;
            // 
            // webBrowserInterstitialAds
            // 
            this.webBrowserInterstitialAds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserInterstitialAds.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserInterstitialAds.Location = new System.Drawing.Point(0, 0);
            this.webBrowserInterstitialAds.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowserInterstitialAds.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserInterstitialAds.Name = "webBrowserInterstitialAds";
            this.webBrowserInterstitialAds.ScriptErrorsSuppressed = true;
            this.webBrowserInterstitialAds.Size = new System.Drawing.Size(654, 449);
            this.webBrowserInterstitialAds.TabIndex = 0;
            this.webBrowserInterstitialAds.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            // 
            // timerClose
            // 
            this.timerClose.Interval = 20000;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // InterstitialAds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 449);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanelInappAds);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InterstitialAds";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TALNOTIA Video Downloader";
            this.Load += new System.EventHandler(this.InappAds_Load);
            this.tableLayoutPanelInappAds.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
