/*
 * Handles the main window's download request, deletion of activity rows, the ad panels, the switch
 * between licensed and free layouts, and the localized text on every tab. The download handler
 * reads the form's controls and checks feature limits through Program.Engine.AppSettings. It then
 * either opens an ad, paywall or upgrade page, or builds ActivityItem entries that go into
 * Program.Engine.ActivityItems after the activity tab is selected. UpgradeToPremium resizes table
 * rows and columns and shows or hides controls, using the four ad-panel helpers. SetLanguage
 * refills labels, tooltips, grid headers and combo lists from Program.Engine.Localization, then
 * restores the saved combo selections; RegexLink and HelpURL turn link markup in one localized
 * string into clickable ranges.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TALNOTIA.Models;
using TALNOTIA.UI;
using static TALNOTIA.Models.ActivityItem;

namespace TALNOTIA
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Queues downloads from the URL box. The gates run first, in order: interstitial ad,
        /// auto-convert reset, then one of the 8K, 4K or playlist limits. Only after them is the
        /// URL box checked for emptiness, so an empty box still creates the folder and may show an
        /// ad. Any early return leaves the URL text in place; only a completed pass clears it.
        /// </summary>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // The folder is created before any check, so it exists even when the click ends at a
            // paywall or at the empty-URL message.
            Directory.CreateDirectory(linkLabelDownloadFolder.Text);
            // The ad is shown only when the feature has a limit and that limit refuses a further
            // use; the download goes on afterwards either way.
            if (Program.Engine.AppSettings.HasFeatureLimit("show_interstitial_ads"))
            {
                if (!Program.Engine.AppSettings.AllowFeatureUse("show_interstitial_ads"))
                {
                    ShowInterstitialAds(Program.Engine.AppSettings.GetInterstitialAdsURL("35"));
                }
            }
            // Free users never get auto-convert. For licensed users it is switched off only when
            // the "ffmpeg" feature has a limit that refuses use. The flag is written both to the
            // checkbox and to the settings, because items built below read the checkbox.
            if (!Program.Engine.AppSettings.IsPro)
            {
                checkBoxAutoConvertTo.Checked = false;
                Program.Engine.AppSettings.AutoConvert = false;
            }
            else
            {
                if (Program.Engine.AppSettings.HasFeatureLimit("ffmpeg"))
                {
                    if (!Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"))
                    {
                        checkBoxAutoConvertTo.Checked = false;
                        Program.Engine.AppSettings.AutoConvert = false;
                    }
                }
            }
            // Quality index 1 is gated by "download8k" and index 2 by "download4k". These branches
            // form one else-if chain, so the playlist check is reached only when neither quality
            // condition matched. For example, index 1 with an 8K limit that still allows use skips
            // the "lists" check entirely.
            if (comboBoxDownloadQuality.SelectedIndex == 1 && Program.Engine.AppSettings.HasFeatureLimit("download8k"))
            {
                if (!Program.Engine.AppSettings.AllowFeatureUse("download8k"))
                {
                    // The quality is reset to index 0 before the upgrade or paywall page opens, so
                    // a later click does not hit the same refusal again.
                    comboBoxDownloadQuality.SelectedIndex = 0;
                    // Licensed users get the upgrade-plan page and free users get the paywall. The
                    // same numeric code is passed both to the URL getter and to the display call.
                    if (Program.Engine.AppSettings.IsPro)
                    {
                        ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("37"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "37");
                    }
                    else
                    {
                        ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("37"), Program.Engine.AppSettings.ShowPaywallInBrowser, "37");
                    }
                    return;
                }
            }
            else if (comboBoxDownloadQuality.SelectedIndex == 2 && Program.Engine.AppSettings.HasFeatureLimit("download4k"))
            {
                if (!Program.Engine.AppSettings.AllowFeatureUse("download4k"))
                {
                    comboBoxDownloadQuality.SelectedIndex = 0;
                    if (Program.Engine.AppSettings.IsPro)
                    {
                        ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("38"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "38");
                    }
                    else
                    {
                        ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("38"), Program.Engine.AppSettings.ShowPaywallInBrowser, "38");
                    }
                    return;
                }
            }
            else if (richTextBoxURL.Text.Contains("list=") && Program.Engine.AppSettings.HasFeatureLimit("lists") && !Program.Engine.AppSettings.AllowFeatureUse("lists"))
            {
                if (Program.Engine.AppSettings.IsPro)
                {
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("36"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "36");
                }
                else
                {
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("36"), Program.Engine.AppSettings.ShowPaywallInBrowser, "36");
                }
                return;
            }
            // An empty box leads to a localized message and a return before any item is created.
            if (string.IsNullOrEmpty(richTextBoxURL.Text))
            {
                MessageBox.Show(this, Program.Engine.Localization.GetKey("msg.err.enter.url", ""), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Licensed users may paste several URLs, one per line. The text is trimmed, split on
            // "\n", and blank lines are dropped, so each non-empty line becomes its own entry.
            if (Program.Engine.AppSettings.IsPro)
            {
                foreach (string item in richTextBoxURL.Text.Trim().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList())
                {
                    // Each playlist line raises its own Yes/No/Cancel prompt. Yes queues the whole
                    // playlist, No queues one video from it (OneVideo), and Cancel queues nothing
                    // for that line while the loop moves on to the next.
                    if (item.Contains("list="))
                    {
                        // The localized prompt holds a literal backslash-n, which is replaced with
                        // a real line break before display.
                        DialogResult dialogResult = MessageBox.Show(this, Program.Engine.Localization.GetKey("msg.download.playlist", "").Replace("\\n", Environment.NewLine), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // The URL doubles as VideoName. DownloadQuality is a direct cast of
                            // the combo index, so the combo's item order must match the enum
                            // order.
                            ActivityItem activityItem = new ActivityItem
                            {
                                Type = ActivityItemType.Download,
                                VideoName = item,
                                VideoUrl = item,
                                FilePath = linkLabelDownloadFolder.Text,
                                IsPlaylist = true,
                                DownloadQuality = (ActivityItem.DownloadQualityType)comboBoxDownloadQuality.SelectedIndex,
                                AutoConvert = checkBoxAutoConvertTo.Checked
                            };
                            // Conversion type, quality and delete-original are copied only when
                            // auto-convert is checked; otherwise those fields keep their defaults.
                            if (checkBoxAutoConvertTo.Checked)
                            {
                                activityItem.ConvertT = (ActivityItem.ConvertType)comboBoxConvert.SelectedIndex;
                                activityItem.ConvertQuality = (ConvertQualityType)comboBoxConversionQuality.SelectedIndex;
                                activityItem.DeleteOriginalFile = checkBoxDeleteOriginalFile.Checked;
                            }
                            // The activity tab is selected before the item is added, and this is
                            // repeated for each queued line.
                            ActivityTabButton.PerformClick();
                            Program.Engine.ActivityItems.Add(activityItem);
                        }
                        else if (dialogResult == DialogResult.No)
                        {
                            ActivityItem activityItem2 = new ActivityItem
                            {
                                Type = ActivityItemType.Download,
                                VideoName = item,
                                VideoUrl = item,
                                FilePath = linkLabelDownloadFolder.Text,
                                IsPlaylist = true,
                                OneVideo = true,
                                DownloadQuality = (ActivityItem.DownloadQualityType)comboBoxDownloadQuality.SelectedIndex,
                                AutoConvert = checkBoxAutoConvertTo.Checked
                            };
                            if (checkBoxAutoConvertTo.Checked)
                            {
                                activityItem2.ConvertT = (ActivityItem.ConvertType)comboBoxConvert.SelectedIndex;
                                activityItem2.ConvertQuality = (ConvertQualityType)comboBoxConversionQuality.SelectedIndex;
                                activityItem2.DeleteOriginalFile = checkBoxDeleteOriginalFile.Checked;
                            }
                            ActivityTabButton.PerformClick();
                            Program.Engine.ActivityItems.Add(activityItem2);
                        }
                    }
                    else
                    {
                        ActivityItem activityItem3 = new ActivityItem
                        {
                            Type = ActivityItem.ActivityItemType.Download,
                            VideoName = item,
                            VideoUrl = item,
                            FilePath = linkLabelDownloadFolder.Text,
                            IsPlaylist = false,
                            DownloadQuality = (ActivityItem.DownloadQualityType)comboBoxDownloadQuality.SelectedIndex,
                            AutoConvert = checkBoxAutoConvertTo.Checked
                        };
                        if (checkBoxAutoConvertTo.Checked)
                        {
                            activityItem3.ConvertT = (ActivityItem.ConvertType)comboBoxConvert.SelectedIndex;
                            activityItem3.ConvertQuality = (ConvertQualityType)comboBoxConversionQuality.SelectedIndex;
                            activityItem3.DeleteOriginalFile = checkBoxDeleteOriginalFile.Checked;
                        }
                        ActivityTabButton.PerformClick();
                        Program.Engine.ActivityItems.Add(activityItem3);
                    }
                }
            }
            else
            {
                // This inner test repeats the outer else condition, so for free users it is always
                // true.
                if(!Program.Engine.AppSettings.IsPro)
                {
                    // Free users are tested on the looser substring "list" rather than "list=". A
                    // match opens a dialog instead of queuing anything.
                    if (richTextBoxURL.Text.Contains("list"))
                    {
                        PreventMultipleURLsError preventMultipleURLsError = new PreventMultipleURLsError
                        {
                            StartPosition = FormStartPosition.CenterParent
                        };
                        // Whatever the dialog raises through Download1Video is forwarded to
                        // PreventMultipleURLsError_Download1Video. The dialog is modal and is
                        // disposed once ShowDialog returns.
                        preventMultipleURLsError.Download1Video +=delegate (object o, EventArgs ev)
                        {
                            PreventMultipleURLsError_Download1Video(o, ev);
                        };
                        preventMultipleURLsError.ShowDialog(this);
                        preventMultipleURLsError.Dispose();
                    }
                    else
                    {
                        // Without the multi-line mode, the whole box text is taken as one URL with
                        // no trimming or splitting.
                        ActivityItem activityItem = new ActivityItem
                        {
                            Type = ActivityItemType.Download,
                            VideoName = richTextBoxURL.Text,
                            VideoUrl = richTextBoxURL.Text,
                            FilePath = linkLabelDownloadFolder.Text,
                            IsPlaylist = false,
                            DownloadQuality = (ActivityItem.DownloadQualityType)comboBoxDownloadQuality.SelectedIndex,
                            AutoConvert = checkBoxAutoConvertTo.Checked
                        };
                        if (checkBoxAutoConvertTo.Checked)
                        {
                            activityItem.ConvertT = (ActivityItem.ConvertType)comboBoxConvert.SelectedIndex;
                            activityItem.ConvertQuality = (ConvertQualityType)comboBoxConversionQuality.SelectedIndex;
                            activityItem.DeleteOriginalFile = checkBoxDeleteOriginalFile.Checked;
                        }
                        ActivityTabButton.PerformClick();
                        Program.Engine.ActivityItems.Add(activityItem);
                    }
                }
            }
            // Reached only when no gate returned early, including the case where every playlist
            // prompt was cancelled.
            richTextBoxURL.Text = "";
        }
        /// <summary>
        /// Removes each selected grid row's activity item by the id stored in its "ActivityItemId"
        /// cell. A row whose id does not parse as an int is skipped.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in activityDataGridView1.SelectedRows)
            {
                if (int.TryParse(item.Cells["ActivityItemId"].Value.ToString(), out int actId))
                {
                    Program.Engine.ActivityItems.Remove(actId);
                }
            }
        }
        /// <summary>
        /// Opens the top ad strip by giving row 0 of tableLayoutPanel22 a height of 102. Hiding it
        /// sets that height back to 0 so the row takes no space.
        /// </summary>
        private void ShowHorizontalWebBrowser()
        {
            tableLayoutPanel22.RowStyles[0].Height = 102;
            panel28.Visible = true;
            webBrowserHorizontalAd.Visible = true;
            panel28.Enabled = true;
        }
        /// <summary>
        /// Unlike the show method, this does not touch webBrowserHorizontalAd itself; it only hides
        /// and disables its container panel28.
        /// </summary>
        private void HideHorizontalWebBrowser()
        {
            tableLayoutPanel22.RowStyles[0].Height = 0;
            panel28.Hide();
            panel28.Enabled = false;
        }
        /// <summary>
        /// The side ad column needs width 220 in both mainTable and tableLayoutPanel23. The hide
        /// method zeroes both widths so the layout collapses in step.
        /// </summary>
        private void ShowVerticalWebBrowser()
        {
            mainTable.ColumnStyles[1].Width = 220;
            panel3.Visible = true;
            AdBlock.Visible = true;
            panel3.Enabled = true;
            tableLayoutPanel23.ColumnStyles[1].Width = 220;
            
        }
        private void HideVerticalWebBrowser()
        {
            mainTable.ColumnStyles[1].Width = 0;
            panel3.Hide();
            panel3.Enabled = false;
            AdBlock.Hide();
            tableLayoutPanel23.ColumnStyles[1].Width = 0;
        }
        /// <summary>
        /// Rebuilds the window for the licensed (bIsPremium true) or free layout. Ad panels and
        /// upgrade labels follow settings flags rather than the argument. It can run again after
        /// activation, and at the end it refreshes existing activity items.
        /// </summary>
        public void UpgradeToPremium(bool bIsPremium)
        {
            // The side column follows ShowAd2 and the top strip follows ShowAd1.
            if (Program.Engine.AppSettings.ShowAd2)
            {
                ShowVerticalWebBrowser();
            }
            else
            {
                HideVerticalWebBrowser();
            }
            if (Program.Engine.AppSettings.ShowAd1)
            {
                ShowHorizontalWebBrowser();
            }
            else
            {
                HideHorizontalWebBrowser();
            }
            if (Program.Engine.AppSettings.ShowDownloadUpgradeLabel())
            {
                labelFeaturePremium.Visible = true;
            }
            else
            {
                labelFeaturePremium.Visible = false;
            }
            // The convert upgrade label is set twice. The "ffmpeg" test below runs last, so its
            // result alone decides the final visibility.
            if (Program.Engine.AppSettings.ShowConvertUpgradeLabel())
            {
                labelFeatureUpgradeConvert.Visible = true;
            }
            else
            {
                labelFeatureUpgradeConvert.Visible = false;
            }
            if (Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"))
            {
                labelFeatureUpgradeConvert.Visible = false;
            }
            else
            {
                labelFeatureUpgradeConvert.Visible = true;
            }
            if (bIsPremium )
            {
                // The Replace inserts a registered-trademark sign after the app-name token in the
                // display name, with no space for the window title and a space for the header
                // label.
                Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA®");
                labelTALNOTIADownloaderPro.Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®");
                labelYourLicense.Visible = true;
                textBoxLicense.Visible = true;
                textBoxLicense.Text = Program.Engine.AppSettings.SerialNumber;
                tableLayoutPanel20.RowStyles[2].Height = 18;
                tableLayoutPanelSettings.RowStyles[2].Height = 102;
                labelExpirationDateValue.Text = Program.Engine.AppSettings.ExpirationDate;
                buttonTransferLicense.Visible = true;
                buttonSettingsActivate.Visible = false;
                linkLabelMultiplePro.Hide();
                tableLayoutPanel1.Hide();
                downloadTabFullTable.RowStyles[1].Height = 66F;
                downloadTabFullTable.RowStyles[2].Height = 0F;
                buttonUpgradeNow.Hide();
                labelGetPremium.Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®") + " Features";
                linkLabelMultiplePro.Enabled = false;
                richTextBoxURL.Multiline = true;
                // Both layouts attach RichTextBox_KeyDown, so each call to this method adds one
                // more subscription.
                richTextBoxURL.KeyDown += RichTextBoxURL_KeyDown;
                richTextBoxURL.Height = 65;
                richTextBoxURL.Left = 9;
                richTextBoxURL.Top = 17;
                ActivateButton.Visible = false;
                // The speed panel and its 30-pixel row are shown for licensed users only when the
                // "speed" feature is limited; otherwise the row height is set to 0.
                if (Program.Engine.AppSettings.HasFeatureLimit("speed"))
                {
                    panel24.Visible = true;
                    tableLayoutPanel12.RowStyles[0].Height = 30;
                    talnotiaRoundedPanel1.Visible = true;

                }
                else
                {
                    panel24.Hide();
                    tableLayoutPanel12.RowStyles[0].Height = 0;
                    talnotiaRoundedPanel1.Hide();
                }
            }
            else
            {
                // The free layout hides the license box, shows the activate and upgrade controls,
                // and splits the download table rows 35/31. It also turns the URL box into a
                // single line with no scrollbars, at height 30.
                Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA®");
                labelTALNOTIADownloaderPro.Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®");
                labelYourLicense.Visible = true;
                tableLayoutPanel20.RowStyles[2].Height = 0;
                tableLayoutPanelSettings.RowStyles[2].Height = 84;
                textBoxLicense.Visible = false;
                buttonTransferLicense.Visible = false;
                buttonSettingsActivate.Visible = true;
                buttonUpgradeNow.Show();
                labelGetPremium.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.get.premium", labelGetPremium.Text);
                tableLayoutPanel1.Visible = true;
                downloadTabFullTable.RowStyles[1].Height = 35F;
                downloadTabFullTable.RowStyles[2].Height = 31F;
                tableLayoutPanel4.Visible = true;
                preferencesTable.RowStyles[1].Height = 30;
                linkLabelMultiplePro.Visible = true;
                linkLabelMultiplePro.Enabled = true;
                richTextBoxURL.ScrollBars = RichTextBoxScrollBars.None;
                richTextBoxURL.Multiline = false;
                richTextBoxURL.Height = 30;
                richTextBoxURL.Left = 9;
                richTextBoxURL.Top = 31;
                richTextBoxURL.KeyDown += RichTextBoxURL_KeyDown;
                // Non-empty entries from playDir are appended to comboBoxPlay. The combo is not
                // cleared first, so its existing items stay.
                foreach (string userDir in Program.Engine.AppSettings.playDir)
                {
                    if (!string.IsNullOrEmpty(userDir))
                    {
                        comboBoxPlay.Items.Add(userDir);
                    }
                }
                // Both checkboxes are unchecked for free users, in line with the auto-convert
                // reset in the download handler.
                checkBoxAutoConvertTo.Checked = false;
                checkBoxDeleteOriginalFile.Checked = false;
                ActivateButton.Visible = true;
                tableLayoutPanel12.RowStyles[0].Height = 30;
                panel24.Visible = true;
                talnotiaRoundedPanel1.Visible = true;
            }

            // Existing activity items are refreshed only when there is at least one.
            if (Program.Engine.ActivityItems.Count > 0)
            {
                Program.Engine.ActivityItems.RefreshItemsAfterActivate();
            }
        }
        /// <summary>
        /// Opens any given link through the paywall path, using the browser-or-embedded setting and
        /// code "32".
        /// </summary>
        public void OpenLink(string link)
        {
            ShowPaywall(link, Program.Engine.AppSettings.ShowPaywallInBrowser, "32");
        }
        /// <summary>
        /// Refreshes every localized string on the form. Each GetKey call passes the control's
        /// current text as its second argument, which in most calls is the fallback. The combo
        /// boxes are cleared and refilled, which drops their selections, so the saved indexes are
        /// put back afterwards.
        /// </summary>
        public void SetLanguage()
        {
            labelGoPro.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.gopro", labelGoPro.Text);
            linkLabelMultiplePro.Text = Program.Engine.Localization.GetKey("dlg.main.btn.upgrade", linkLabelMultiplePro.Text);
            buttonUpgradeNow.Text = Program.Engine.Localization.GetKey("dlg.main.btn.upgrade", buttonUpgradeNow.Text);
            // The about label text carries link markup, so it goes through RegexLink instead of
            // being assigned directly.
            RegexLink(Program.Engine.Localization.GetKey("dlg.main.lbl.link.menu", ""));
            ActivityTabButton.Text = Program.Engine.Localization.GetKey("tab.name.activity", ActivityTabButton.Text);
            DownloadTabButton.Text = Program.Engine.Localization.GetKey("tab.name.download", DownloadTabButton.Text);
            ConvertTabButton.Text = Program.Engine.Localization.GetKey("tab.name.convert", ConvertTabButton.Text);
            ActivateButton.Text = Program.Engine.Localization.GetKey("dlg.register.btn.register", ActivateButton.Text);
            SettingsButton.Text = Program.Engine.Localization.GetKey("tab.name.settings", SettingsButton.Text);
            Text = Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA®");
            //Download Tab
            tabDownload.Text = Program.Engine.Localization.GetKey("tab.name.download", tabDownload.Text);
            labelEnterTheURL.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.edit.url2.dwnld", labelEnterTheURL.Text);
            lblPreferences.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.preferences", lblPreferences.Text);
            // The third argument is true when the feature is not allowed, so locked features are
            // marked with the "* " prefix.
            checkBoxSubtitles.Text = Program.Engine.Localization.GetKey("dlg.main.check.subtitles", checkBoxSubtitles.Text, !Program.Engine.AppSettings.AllowFeatureUse("subtitles"), "* ");
            labelFeaturePremium.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.feature.premium", labelFeaturePremium.Text, true /* always add "* " to this one for all languages !!! */, "* ");
            labelDownloadQuality.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.dwnl.qlty", labelDownloadQuality.Text);
            labelSaveToDownload.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.saveto", labelSaveToDownload.Text);
            checkBoxAutoConvertTo.Text = Program.Engine.Localization.GetKey("dlg.main.check.autoconvert.to", checkBoxAutoConvertTo.Text, !Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"), "* ");
            lblConvertTo.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.convert.to", lblConvertTo.Text);
            labelConversionQualityDownload.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.quality", labelConversionQualityDownload.Text);
            checkBoxDeleteOriginalFile.Text = Program.Engine.Localization.GetKey("dlg.main.check.del.orgconv.file", checkBoxDeleteOriginalFile.Text, !Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"), "* ");
            buttonDownload.Text = Program.Engine.Localization.GetKey("dlg.main.btn.download", buttonDownload.Text);
            // All five combos are cleared before refilling, so calling this method again does not
            // duplicate entries.
            comboBoxConversionQuality.Items.Clear();
            comboBoxConvert.Items.Clear();
            comboBoxConvertVideo.Items.Clear();
            comboBoxDownloadQuality.Items.Clear();
            comboBoxQuality.Items.Clear();
            foreach (LocalizedComboBox item in DownloadQuality)
            {
                bool showMark = false;
                // Only the 8K and 4K entries can be marked, and only when their feature has a
                // limit, whether or not a use is still allowed.
                if((item.LocalizationKey == "dlg.main.combo.dwnl.8K" && Program.Engine.AppSettings.HasFeatureLimit("download8k"))
                    || (item.LocalizationKey == "dlg.main.combo.dwnl.4K" && Program.Engine.AppSettings.HasFeatureLimit("download4k")))
                {
                    showMark = true;
                }
                comboBoxDownloadQuality.Items.Add(Program.Engine.Localization.GetKey(item.LocalizationKey, "", showMark, "* "));
            }
            // Both convert combos are filled from the same list in list order, keeping each index
            // aligned with the ActivityItem.ConvertType cast in the download handler.
            foreach (LocalizedComboBox item in ConvertType)
            {
                comboBoxConvert.Items.Add(Program.Engine.Localization.GetKey(item.LocalizationKey, ""));
                comboBoxConvertVideo.Items.Add(Program.Engine.Localization.GetKey(item.LocalizationKey, ""));
            }
            // Conversion-quality entries are sorted by their Index property, so a combo position
            // matches that Index value rather than the list position.
            foreach (LocalizedComboBox item in ConvertQuality.OrderBy(p => p.Index))
            {
                comboBoxQuality.Items.Add(Program.Engine.Localization.GetKey(item.LocalizationKey, ""));
                comboBoxConversionQuality.Items.Add(Program.Engine.Localization.GetKey(item.LocalizationKey, ""));
            }
            // Saved selections are restored only after the refill; assigning a SelectedIndex past
            // the item count would throw.
            SetDownloadQuality();
            comboBoxConvertVideo.SelectedIndex = Program.Engine.AppSettings.ConversionType;
            // The change handler is detached while the saved index is applied, so restoring a
            // setting does not run comboBoxConvert_SelectedIndexChanged. It is reattached
            // immediately afterwards. The same shared handler is detached around the
            // conversion-quality combo.
            comboBoxConvert.SelectedValueChanged -= comboBoxConvert_SelectedIndexChanged;
            comboBoxConvert.SelectedIndex = Program.Engine.AppSettings.ConversionTypeDlnd;
            comboBoxConvert.SelectedValueChanged += comboBoxConvert_SelectedIndexChanged;
            comboBoxConversionQuality.SelectedValueChanged -= comboBoxConvert_SelectedIndexChanged;
            comboBoxConversionQuality.SelectedIndex = Program.Engine.AppSettings.ConversionQualityDnld;
            comboBoxConversionQuality.SelectedValueChanged += comboBoxConvert_SelectedIndexChanged;
            comboBoxQuality.SelectedIndex = Program.Engine.AppSettings.ConversionQuality;
            //Convert Tab
            tabConvert.Text = Program.Engine.Localization.GetKey("tab.name.convert", tabConvert.Text);
            labelSelectTheVideo.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.edit.slct.file", labelSelectTheVideo.Text);
            checkBoxDeleteOriginalFileConvert.Text = Program.Engine.Localization.GetKey("dlg.main.check.del.orgconv.file", checkBoxDeleteOriginalFileConvert.Text, !Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"), "* ");
            labelConvertVideo.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.combo.convert.to", labelConvertVideo.Text);
            labelConversionQualityConvert.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.quality", labelConversionQualityConvert.Text);
            labelSaveToConvert.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.saveto", labelSaveToConvert.Text);
            labelChangeVolume.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.videovol", labelChangeVolume.Text);
            checkBoxCutVideo.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.cut", checkBoxCutVideo.Text, !Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"), "* ");
            labelStartTime.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.start", labelStartTime.Text);
            labelEndTime.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.end", labelEndTime.Text);
            checkBoxSameFolder.Text = Program.Engine.Localization.GetKey("dlg.main.tab.convrt.sameasdwnld", checkBoxSameFolder.Text);
            buttonConvert.Text = Program.Engine.Localization.GetKey("dlg.main.btn.convert", buttonConvert.Text);
            labelFeatureUpgradeConvert.Text = Program.Engine.Localization.GetKey("dlg.main.lbl.feature.premium", labelFeatureUpgradeConvert.Text, true /* always add "* " to this one for all languages !!! */, "* ");
            //Activity Tab
            tabActivity.Text = Program.Engine.Localization.GetKey("tab.name.activity", "");
            label2.Text = Program.Engine.Localization.GetKey("tab.activity.upgrade.pro", label2.Text);
            linkLabel6.Text = Program.Engine.Localization.GetKey("dlg.main.btn.upgrade", linkLabel6.Text);
            activityDataGridView1.Columns[0].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.video", "");
            activityDataGridView1.Columns[1].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.filesize", "");
            activityDataGridView1.Columns[2].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.progress", "");
            activityDataGridView1.Columns[3].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.speed", "");
            activityDataGridView1.Columns[4].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.status", "");
            activityDataGridView1.Columns[5].HeaderText = Program.Engine.Localization.GetKey("grid.column.name.eta", "");
            toolTip.SetToolTip(buttonPlay, Program.Engine.Localization.GetKey("tab.activity.btn.play.tooltip", ""));
            toolTip.SetToolTip(buttonStop, Program.Engine.Localization.GetKey("tab.activity.btn.stop.tooltip", ""));
            toolTip.SetToolTip(buttonDelete, Program.Engine.Localization.GetKey("tab.activity.btn.clear.tooltip", ""));
            toolTip.SetToolTip(buttonOpen, Program.Engine.Localization.GetKey("tab.activity.btn.browse.tooltip", ""));
            toolTip.SetToolTip(buttonPause, Program.Engine.Localization.GetKey("tab.activity.btn.pause.tooltip", ""));
            // The tooltip shows the slider value times five; for example, a value of 20 shows
            // "100".
            toolTip.SetToolTip(trackBarVolume, (trackBarVolume.Value * 5).ToString());
            // Each item is passed as both arguments to the item-updated handler, so existing rows
            // go through the same path as a live update.
            foreach (ActivityItem actItem in Program.Engine.ActivityItems)
            {
                ActivityItems_ItemUpdated(actItem, actItem);
            }
            //Play Tab
            tabPlay.Text = Program.Engine.Localization.GetKey("tab.name.play", tabPlay.Text);
            labelChooseDirectory.Text = Program.Engine.Localization.GetKey("tab.play.choose.dir", labelChooseDirectory.Text);
            labelFilesList.Text = Program.Engine.Localization.GetKey("tab.play.files.list", labelFilesList.Text);
            // Settings Tab
            labelVersion.Text = Program.Engine.Localization.GetKey("dlg.about.lbl.version", labelVersion.Text).Replace("%1", string.Format(" {0} ", Application.ProductVersion)).Replace("(%2)", " ");
            buttonCheckForUpdate.Text = Program.Engine.Localization.GetKey("menu.item.help.checkupdates", buttonCheckForUpdate.Text);
            languageComboLabel.Text = Program.Engine.Localization.GetKey("menu.item.help.language", languageComboLabel.Text);
            labelYourLicense.Text = Program.Engine.Localization.GetKey("menu.item.help.registration", labelYourLicense.Text);
            labelExpirationDate.Text = Program.Engine.Localization.GetKey("dlg.register.lbl.expiration", labelExpirationDate.Text);
            buttonTransferLicense.Text = Program.Engine.Localization.GetKey("menu.item.help.transfer", buttonTransferLicense.Text);
            buttonSettingsActivate.Text = Program.Engine.Localization.GetKey("dlg.register.btn.register", buttonSettingsActivate.Text);
            linkLabelTerms.Text = Program.Engine.Localization.GetKey("tab.settings.terms", linkLabelTerms.Text);
            linkLabelPrivacyPolicy.Text = Program.Engine.Localization.GetKey("tab.settings.privacy.policy", linkLabelPrivacyPolicy.Text);
            linkLabel5.Text = Program.Engine.Localization.GetKey("menu.item.help.about", linkLabel5.Text).Replace("%AppName%", Application.ProductName);
            // As in the playlist prompt, the literal backslash-n sequences in the localized text
            // become real line breaks.
            disclaimer.Text = Program.Engine.Localization.GetKey("tab.settings.disclaimer", disclaimer.Text).Replace("\\n", Environment.NewLine);
        }
        /// <summary>
        /// Turns markup of the form &lt;a ID="n"&gt;label&lt;/a&gt; into plain text with clickable
        /// ranges. Match positions come from the original string, while the tags are stripped from
        /// the label as the loop goes, so offset subtracts everything removed so far. This only
        /// works if the label text equals text after SetText.
        /// </summary>
        private void RegexLink(string text)
        {
            linkLabelAbout.Links.Clear();
            SetText(linkLabelAbout, text);
            // The ID is one or two digits, so int.Parse below always receives digits. Since "."
            // does not match a newline, a link label that spans lines is not matched.
            string refPattern = "<a ID=\"(\\d{1,2})\">(.*?)<\\/a>";
            RegexOptions refOptions = RegexOptions.Multiline;
            int offset = 0;
            foreach (Match match in Regex.Matches(text, refPattern, refOptions))
            {
                // The link starts where the opening tag began and covers just the inner label,
                // which is where that label sits once the tag is removed.
                linkLabelAbout.Links.Add(match.Index - offset, match.Groups[2].Length, HelpURL(int.Parse(match.Groups[1].Value)));
                // The opening tag is the ID's digits plus 9 fixed characters. For "See <a
                // ID="3">FAQ</a>", index 4 gives a link at 4 of length 3. Removing 10 characters
                // there leaves "See FAQ</a>".
                linkLabelAbout.Text = linkLabelAbout.Text.Remove(match.Index - offset, match.Groups[1].Length + 9);
                // The four-character closing tag now sits right after the label text. In the
                // example it is removed at 4 + 3 = 7, giving "See FAQ", and offset grows by 14.
                linkLabelAbout.Text = linkLabelAbout.Text.Remove(match.Index - offset + match.Groups[2].Length, 4);
                offset += match.Groups[1].Length + 9 + 4;
            }
        }
        /// <summary>
        /// Maps link ids 1 to 5 to pages on the help site. Id 1 and any unknown id both return the
        /// site root, so bad markup still produces a working link.
        /// </summary>
        private string HelpURL(int id)
        {
            if (id == 1)
            {
                return "https://www.mediasite.example/";
            }
            else if (id == 2)
            {
                return "https://www.mediasite.example/video_sites.html";
            }
            else if (id == 3)
            {
                return "https://www.mediasite.example/faq.html";
            }
            else if (id == 4)
            {
                return "https://www.mediasite.example/contact_us.html";
            }
            else if (id == 5)
            {
                return "https://www.mediasite.example/respect_ip.html";
            }
            else
            {
                return "https://www.mediasite.example/";
            }
        }
    }
}
