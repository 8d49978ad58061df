/*
 * Shows the first-run introduction page in an embedded browser and lets its script call the form's
 * public methods. The page is a stored template filled with default parameters plus this form's FT
 * value, or the bundled loader page when none is stored. Script can switch the introduction off,
 * finish it with or without the paywall, open web links, or swap the form for the license dialog.
 * Those dialogs open modally and can reopen each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    /// <summary>
    /// COM visibility lets ObjectForScripting expose this form to page script.
    /// </summary>
    [ComVisible(true)]
    public class Onboarding : Form    
    {
        /// <summary>
        /// Used as the FT template value, and as both the paywall's URL argument and its From
        /// value.
        /// </summary>
        private string ftFromOnboarding = "31";

        public Onboarding()
        {
            InitializeComponent();

            this.Text = Program.Engine.AppSettings.DisplayAppName;
            SetOnboarding();
        }

        public void DontShowAgain(string dontshowChecked)
        {
            // Only true, in any letter case, turns the introduction off; any other string turns it
            // on.
            if (dontshowChecked.ToLower() == "true")
            {
                Program.Engine.AppSettings.ShowOnboarding = false;
            }
            else
            {
                Program.Engine.AppSettings.ShowOnboarding = true;
            }
        }

        public void OnboardingComplete(string blShow)
        {
            if (blShow.ToLower() == "true")
            {
                // ShowPaywall blocks while a modal paywall is open, so this form closes only after
                // the paywall does.
                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL(ftFromOnboarding), Program.Engine.AppSettings.ShowPaywallInBrowser, ftFromOnboarding);
                this.Close();
            }
            else
            {
                this.Close();
            }
        }

        public void SetOnboarding()
        {
            webBrowserOnboarding.Navigate("about:blank");
            webBrowserOnboarding.Document.Write(string.Empty);

            // Stays on screen when no stored template exists.
            webBrowserOnboarding.DocumentText = Utilities.GetDefaultResource("talnotia-loader.html");

            List<KeyValuePair<string, string>> kvpList = Utilities.InitializeTemplateParamsList();
            kvpList.Add(new KeyValuePair<string, string>(Utilities.FT, ftFromOnboarding));

            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.OnboardingDocumentText))
            {
                webBrowserOnboarding.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.OnboardingDocumentText, kvpList);
            }
            
            webBrowserOnboarding.ObjectForScripting = this;
        }

        #region Paywall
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
                // A paywall asking for activation opens the license dialog nested inside it,
                // passing the paywall's link.
                Program.paywallForm.OpenActivation += new PaywallForm.PaywallOpenActivationEventHandlerDelegate(Paywall_OpenActivation);
                Program.paywallForm.Link = link;
                Program.paywallForm.ShowDialog(this);
                // The shared field points at the paywall only while ShowDialog is running.
                Program.paywallForm = null;
            }
        }

        private void Paywall_OpenActivation(object sender, OpenActivationEventArgs e)
        {
            ShowActivateForm(e.Data);
        }

        private void ShowActivateForm(string link)
        {
            Program.licenseForm = new LicenseForm();
            Program.licenseForm.Link = link;
            // The license dialog can reopen the paywall, so the dialogs may nest repeatedly.
            Program.licenseForm.OpenPaywall += new EventHandler(LicenseForm_OpenPaywall);
            Program.licenseForm.ShowDialog(this);
            Program.licenseForm = null;
        }

        private void LicenseForm_OpenPaywall(object sender, EventArgs e)
        {
            ShowPaywall(Program.Engine.AppSettings.GetPaywallURL(ftFromOnboarding), Program.Engine.AppSettings.ShowPaywallInBrowser, ftFromOnboarding);
        }

        public void OpenLink(string link)
        {
            // Only absolute http or https addresses start a process; mailto:, file: or relative
            // paths return quietly.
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

        public void CloseAndOpenActivation()
        {
            // Hidden first so only the license dialog shows; the form closes once that dialog
            // returns.
            this.Visible = false;
            ShowActivateForm(string.Empty);
            this.Close();
        }
        #endregion Paywall

        private void Onboarding_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only for UserClosing by non-pro users: answering No clears ShowOnboarding, Yes
                // leaves it, and the close is never cancelled.
                if (!Program.Engine.AppSettings.IsPro)
                {
                    if (MessageBox.Show(Program.Engine.Localization.GetKey("dlg.onboarding.dont.show.again", ""), Program.Engine.AppSettings.DisplayAppName, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        Program.Engine.AppSettings.ShowOnboarding = false;
                    }
                }                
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

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private WebBrowser webBrowserOnboarding;

        /// <summary>
        /// One table cell fills the form with the browser, with its context menu off and script
        /// errors suppressed; the constructor replaces the title set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Onboarding));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowserOnboarding = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.webBrowserOnboarding, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 1;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(784, 486);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // webBrowserOnboarding
            // 
            this.webBrowserOnboarding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserOnboarding.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserOnboarding.Location = new System.Drawing.Point(0, 0);
            this.webBrowserOnboarding.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowserOnboarding.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserOnboarding.Name = "webBrowserOnboarding";
            this.webBrowserOnboarding.ScriptErrorsSuppressed = true;
            this.webBrowserOnboarding.Size = new System.Drawing.Size(784, 486);
            this.webBrowserOnboarding.TabIndex = 1;
            // 
            // Onboarding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 486);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Onboarding";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "TALNOTIA Video Downloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Onboarding_FormClosing);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
