/*
 * Shows the plan-upgrade page in an embedded browser and lets its script request an upgrade, open
 * the payment-details page or close the window. Upgrade runs on a thread-pool task. If
 * CallUpgradePlan succeeds, it calls CallApiAfterActivate, rebuilds YoutubeDL for the current
 * IsPro value and updates the main form, then hands the result to the page's callback. Opening
 * payment details sets a flag, and closing the form then repeats that refresh on the UI thread
 * without the upgrade call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using TALNOTIA.Core;

namespace TALNOTIA.UI
{
    [ComVisible(true)]
    public class UpgradePlan : Form
    {
        /// <summary>
        /// Set when the payment-details page is opened; makes FormClosing run the refresh.
        /// </summary>
        private bool openedUpdatePaymentDetailsPage = false;

        public string Link { get; set; }
        public string From { get; set; }

        public UpgradePlan()
        {
            InitializeComponent();

            // Appends a registered sign after each match in the display name and replaces the
            // designer's title.
            this.Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®");
        }

        public void SetUpgradePlanBrowser()
        {
            webBrowserUpgradePlan.Navigate("about:blank");
            webBrowserUpgradePlan.Document.Write(string.Empty);

            List<KeyValuePair<string, string>> kvpList = Utilities.InitializeTemplateParamsList();
            kvpList.Add(new KeyValuePair<string, string>(Utilities.FT, this.From));

            // Without a stored template, the Link URL is itself filled with the parameters and
            // navigated to; no loader page is shown first.
            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.UpgradePlanDocumentText))
            {
                webBrowserUpgradePlan.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.UpgradePlanDocumentText, kvpList);
            }
            else
            {
                webBrowserUpgradePlan.Navigate(Utilities.AddTemplateParamsValues(this.Link, kvpList));
            }

            webBrowserUpgradePlan.ObjectForScripting = this;
        }

        public void CloseUpgradePlan()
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

        private void UpgradePlanForm_Load(object sender, EventArgs e)
        {
            SetUpgradePlanBrowser();
        }

        public void Upgrade(string tier, object callback)
        {
            // Server calls run off the UI thread so the dialog stays responsive.
            Task.Run(() =>
            {
                try
                {
                    bool res = false;

                    Program.Engine.ClientServerCommunication = new ClientServerCommunication();
                    res = Program.Engine.ClientServerCommunication.CallUpgradePlan(tier);
                    if (res)
                    {
                        Program.Engine.ClientServerCommunication = new ClientServerCommunication();
                        Program.Engine.ClientServerCommunication.CallApiAfterActivate();

                        Program.Engine.YoutubeDL = new YoutubeDL(Program.Engine.AppSettings.GetNbrDownloadProcesses(Program.Engine.AppSettings.IsPro));

                        // BeginInvoke runs on the UI thread in posting order, so the main form
                        // updates before the callback below.
                        this.BeginInvoke(new Action(() =>
                        {
                            Program.frmMain.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
                        }));
                    }

                    // The script object is called through dynamic dispatch on the UI thread. res
                    // stays false when the server refuses, and any exception skips the callback.
                    this.BeginInvoke(new Action(() =>
                    {
                        ((dynamic)callback).handleUpgrade(res);
                    }));
                }
                catch (Exception) { }
            });
        }

        public void OpenUpdatePaymentDetailsLink(string upgradeTier)
        {
            // The flag is set before the launch, so closing refreshes even if the page fails to
            // open.
            this.openedUpdatePaymentDetailsPage = true;

            Task.Run(() =>
            {
                try
                {
                    // Started on a task so the UI thread does not wait for the browser process.
                    Process.Start(Program.Engine.AppSettings.GetUpdatePaymentDetailsURL(this.From, upgradeTier));
                }
                catch (Exception) { }
            });
        }

        private void UpgradePlan_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for any close reason, synchronously on the UI thread under a wait cursor, and
            // never cancels the close.
            if (this.openedUpdatePaymentDetailsPage)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    Program.Engine.ClientServerCommunication = new ClientServerCommunication();
                    Program.Engine.ClientServerCommunication.CallApiAfterActivate();

                    Program.Engine.YoutubeDL = new YoutubeDL(Program.Engine.AppSettings.GetNbrDownloadProcesses(Program.Engine.AppSettings.IsPro));

                    Program.frmMain.UpgradeToPremium(Program.Engine.AppSettings.IsPro);
                }
                catch (Exception) { }
                finally
                {
                    // Restored in finally so a failing refresh still resets the cursor.
                    Cursor.Current = Cursors.Default;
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
        private TableLayoutPanel tableLayoutPanelUpgradePlan;
        private WebBrowser webBrowserUpgradePlan;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradePlan));
            this.tableLayoutPanelUpgradePlan = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowserUpgradePlan = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanelUpgradePlan.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelUpgradePlan
            // 
            this.tableLayoutPanelUpgradePlan.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelUpgradePlan.ColumnCount = 1;
            this.tableLayoutPanelUpgradePlan.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelUpgradePlan.Controls.Add(this.webBrowserUpgradePlan, 0, 0);
            this.tableLayoutPanelUpgradePlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelUpgradePlan.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelUpgradePlan.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelUpgradePlan.Name = "tableLayoutPanelUpgradePlan";
            this.tableLayoutPanelUpgradePlan.RowCount = 1;
            this.tableLayoutPanelUpgradePlan.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelUpgradePlan.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelUpgradePlan.Size = new System.Drawing.Size(654, 449);
            this.tableLayoutPanelUpgradePlan.TabIndex = 0;
            // 
            // webBrowserUpgradePlan
            // 
            this.webBrowserUpgradePlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserUpgradePlan.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserUpgradePlan.Location = new System.Drawing.Point(0, 0);
            this.webBrowserUpgradePlan.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowserUpgradePlan.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserUpgradePlan.Name = "webBrowserUpgradePlan";
            this.webBrowserUpgradePlan.Size = new System.Drawing.Size(654, 449);
            this.webBrowserUpgradePlan.TabIndex = 0;
            this.webBrowserUpgradePlan.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            // 
            // UpgradePlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 449);
            this.Controls.Add(this.tableLayoutPanelUpgradePlan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradePlan";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TALNOTIA Video Downloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpgradePlan_FormClosing);
            this.Load += new System.EventHandler(this.UpgradePlanForm_Load);
            this.tableLayoutPanelUpgradePlan.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
