/*
 * Shows the paywall page in an embedded browser and lets its script close it, open web links or
 * ask for activation. The bundled loader page is set first and stays until it is replaced. The
 * replacement is a stored template filled with this form's FT value, or else Link filled the same
 * way and navigated to. An activation request hides the form and raises OpenActivation with Link,
 * whose handlers show the license dialog, before the form closes.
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
    [ComVisible(true)]
    public class PaywallForm : Form
    {
        public string Link { get; set; }
        /// <summary>
        /// Sent as the FT template value.
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Raised only by CloseAndOpenActivation; owners answer by showing the license dialog.
        /// </summary>
        public event PaywallOpenActivationEventHandlerDelegate OpenActivation;

        public PaywallForm()
        {
            InitializeComponent();
        }

        public void SetPaywallBrowser()
        {
            webBrowserPaywall.Navigate("about:blank");
            webBrowserPaywall.Document.Write(string.Empty);

            webBrowserPaywall.DocumentText = Utilities.GetDefaultResource("talnotia-loader.html");

            List<KeyValuePair<string, string>> kvpList = Utilities.InitializeTemplateParamsList();
            kvpList.Add(new KeyValuePair<string, string>(Utilities.FT, this.From));

            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.PaywallDocumentText))
            {
                webBrowserPaywall.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.PaywallDocumentText, kvpList);
            }
            else
            {
                webBrowserPaywall.Navigate(Utilities.AddTemplateParamsValues(this.Link, kvpList));
            }

            // Page script reaches this form's public methods from here on.
            webBrowserPaywall.ObjectForScripting = this;
        }

        public void ClosePaywall()
        {
            this.Close();
        }

        public void CloseAndOpenActivation()
        {
            this.Visible = false;
            
            OpenActivationEventArgs eventArgs = new OpenActivationEventArgs();
            eventArgs.Data = this.Link;
            // Handlers run synchronously, so Close follows only after a modal license dialog
            // returns; with no subscriber, the form just hides and closes.
            OpenActivation?.Invoke(this, eventArgs);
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

        private void PaywallForm_Load(object sender, EventArgs e)
        {
            SetPaywallBrowser();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Signature of OpenActivation, whose arguments carry the paywall's link.
        /// </summary>
        public delegate void PaywallOpenActivationEventHandlerDelegate(object sender, OpenActivationEventArgs e);
        private IContainer components;
        private TableLayoutPanel tableLayoutPanelPaywall;
        private WebBrowser webBrowserPaywall;

        /// <summary>
        /// Unlike the other dialogs, the browser keeps its default 3-pixel margin inside its table
        /// cell.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaywallForm));
            this.tableLayoutPanelPaywall = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowserPaywall = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanelPaywall.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelPaywall
            // 
            this.tableLayoutPanelPaywall.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelPaywall.ColumnCount = 1;
            this.tableLayoutPanelPaywall.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPaywall.Controls.Add(this.webBrowserPaywall, 0, 0);
            this.tableLayoutPanelPaywall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPaywall.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelPaywall.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelPaywall.Name = "tableLayoutPanelPaywall";
            this.tableLayoutPanelPaywall.RowCount = 1;
            this.tableLayoutPanelPaywall.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPaywall.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelPaywall.Size = new System.Drawing.Size(654, 449);
            this.tableLayoutPanelPaywall.TabIndex = 0;
            // 
            // webBrowserPaywall
            // 
            this.webBrowserPaywall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserPaywall.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserPaywall.Location = new System.Drawing.Point(3, 3);
            this.webBrowserPaywall.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserPaywall.Name = "webBrowserPaywall";
            this.webBrowserPaywall.ScriptErrorsSuppressed = true;
            this.webBrowserPaywall.Size = new System.Drawing.Size(648, 443);
            this.webBrowserPaywall.TabIndex = 0;
            this.webBrowserPaywall.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            // 
            // PaywallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 449);
            this.Controls.Add(this.tableLayoutPanelPaywall);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaywallForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TALNOTIA Video Downloader";
            this.Load += new System.EventHandler(this.PaywallForm_Load);
            this.tableLayoutPanelPaywall.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
    }
}
