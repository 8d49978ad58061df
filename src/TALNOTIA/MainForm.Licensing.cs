/*
 * Shows licence problems, keeps the activity grid's sort and column widths across runs, gates paid
 * features and takes dropped files for conversion. Licence manager events are queued onto the UI
 * thread with BeginInvoke before ShowWrongLicense runs, while VerifyLicense reads the stored
 * status directly. Sort column, sort order and fill weights are written to
 * Properties.Settings.Default and saved at once. Locked features send Pro users to ShowUpgradePlan
 * and everyone else to ShowPaywall, with the same string code passed to the URL builder and as the
 * last argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.UI;

namespace TALNOTIA
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// BeginInvoke queues the dialog on the form's UI thread and returns at once, so the event
        /// can be raised from any thread without waiting for the user. Localized texts hold line
        /// breaks as a literal backslash-n, which Replace turns into Environment.NewLine.
        /// </summary>
        private void LicenseManager_LicenseWrongFormat(object sender, LicenseManagerEventArgs e)
        {
            this.BeginInvoke(new Action(() =>
            {
                this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), null);
            }));
        }

        /// <summary>
        /// Same text as the wrong-format case, but e.Data is forwarded as the second
        /// ShowWrongLicense argument; the other two handlers pass null.
        /// </summary>
        private void LicenseManager_LicenseExpired(object sender, LicenseManagerEventArgs e)
        {
            this.BeginInvoke(new Action(() =>
            {
                this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), e.Data);
            }));
        }

        /// <summary>
        /// Uses the commerr key instead of invalid, with no extra data.
        /// </summary>
        private void LicenseManager_LicenseUnknownError(object sender, LicenseManagerEventArgs e)
        {
            this.BeginInvoke(new Action(() =>
            {
                this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.commerr").Replace("\\n", Environment.NewLine), null);
            }));
        }

        /// <summary>
        /// Does nothing when the serial number or the stored status is null or empty. Unlike the
        /// event handlers it does not use BeginInvoke, so ShowWrongLicense runs on the calling
        /// thread.
        /// </summary>
        public void VerifyLicense()
        {
            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.SerialNumber) && !string.IsNullOrEmpty(Program.Engine.AppSettings.LiscenseStatus))
            {
                // Matching is on the exact string, so "1" shows the invalid message but "01" or "
                // 1" falls through to the default commerr message.
                switch (Program.Engine.AppSettings.LiscenseStatus)
                {
                    // These three statuses show nothing.
                    case "0":
                    case "3":
                    case "4":
                        break;
                    case "1":
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), null);
                        break;
                    case "2":
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.inuse").Replace("\\n", Environment.NewLine), null);
                        break;
                    case "5":
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), null);
                        break;
                    case "6":
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), null);
                        break;
                    // The only status that passes a link, AppSettings.RenewLink, to the dialog.
                    case "9":
                        LicenseManagerEventArgs e2 = new LicenseManagerEventArgs();
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.invalid").Replace("\\n", Environment.NewLine), Program.Engine.AppSettings.RenewLink);
                        break;
                    // Any status not listed above, for example "7", gets the commerr message;
                    // return and break end the method the same way here.
                    default:
                        LicenseManagerEventArgs e3 = new LicenseManagerEventArgs();
                        this.ShowWrongLicense(Program.Engine.Localization.GetKey("dlg.register.error.commerr").Replace("\\n", Environment.NewLine), null);
                        return;
                }
            }
        }

        /// <summary>
        /// When an edited cell lies in the column the grid is sorted by, the grid is sorted again
        /// in its current direction so the row moves to its new place. For example, with column 4
        /// sorted descending, a value change in column 4 re-sorts descending; edits in other
        /// columns or an unsorted grid change nothing.
        /// </summary>
        private void activityDataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (activityDataGridView1.SortedColumn != null)
            {
                if (activityDataGridView1.SortedColumn.Index == e.ColumnIndex)
                {
                    activityDataGridView1.Sort(activityDataGridView1.SortedColumn, activityDataGridView1.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    activityDataGridView1.Refresh();
                }
            }
        }

        /// <summary>
        /// Only left or middle clicks on headers 0, 1 and 4 are stored; right clicks and other
        /// columns leave the saved sort unchanged.
        /// </summary>
        private void activityDataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 4)
                {
                    Properties.Settings.Default["SortColumn"] = e.ColumnIndex;
                    // SortOrder is stored as its enum name, such as "Ascending", and the column as
                    // its index.
                    Properties.Settings.Default["SortOrder"] = activityDataGridView1.SortOrder.ToString();
                    // Saves to disk on every qualifying click.
                    Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// The settings key is built from the index, so column 3 is stored under
        /// "Column3FillWeight". Only columns 0 to 5 are kept, and only while the form is visible,
        /// so width changes made while it is hidden are not written.
        /// </summary>
        private void activityDataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Index <= 5)
                if (this.Visible == true)
                {
                    Properties.Settings.Default["Column" + e.Column.Index.ToString() + "FillWeight"] = e.Column.FillWeight;
                    Properties.Settings.Default.Save();
                }
        }

        /// <summary>
        /// On every path Checked and WriteSubtitles end up equal; when the feature is allowed, both
        /// take the opposite of the Checked value seen on entry.
        /// </summary>
        private void checkBoxSubtitles_Click(object sender, EventArgs e)
        {
            if (Program.Engine.AppSettings.AllowFeatureUse("subtitles"))
            {
                if (!checkBoxSubtitles.Checked)
                {
                    checkBoxSubtitles.Checked = true;
                    Program.Engine.AppSettings.WriteSubtitles = true;
                }
                else
                {
                    checkBoxSubtitles.Checked = false;
                    Program.Engine.AppSettings.WriteSubtitles = false;
                }
            }
            else
            {
                // A locked feature always leaves subtitles off before the plan offer, so a denied
                // click can never switch them on.
                checkBoxSubtitles.Checked = false;
                Program.Engine.AppSettings.WriteSubtitles = false;

                // Code "36" goes to the upgrade plan for Pro users and to the paywall otherwise.
                if (Program.Engine.AppSettings.IsPro)
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("36"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "36");
                else
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("36"), Program.Engine.AppSettings.ShowPaywallInBrowser, "36");
            }
        }

        /// <summary>
        /// Pro users' clicks do nothing; others get the paywall with code "28".
        /// </summary>
        private void labelGetPremium_Click(object sender, EventArgs e)
        {
            if (!Program.Engine.AppSettings.IsPro)
                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("28"), Program.Engine.AppSettings.ShowPaywallInBrowser, "28");
        }

        private void labelGoPro_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor is set only while linkLabelMultiplePro is visible.
            if (linkLabelMultiplePro.Visible == true)
            {
                labelGoPro.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Shares code "2" with linkLabelMultiplePro_Click.
        /// </summary>
        private void labelGoPro_Click(object sender, EventArgs e)
        {
            if (!Program.Engine.AppSettings.IsPro)
                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("2"), Program.Engine.AppSettings.ShowPaywallInBrowser, "2");
        }

        private void labelGetPremium_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor is set only while buttonUpgradeNow is visible.
            if (buttonUpgradeNow.Visible == true)
            {
                labelGetPremium.Cursor = Cursors.Hand;
            }
        }

        private void label2_MouseHover(object sender, EventArgs e)
        {
            // The Tier check is an exact, case-sensitive comparison with "Ultimate".
            if (Program.Engine.AppSettings.Tier != "Ultimate")
                label2.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Same routing as panel24_Click and linkLabel6_LinkClicked, all with code "4": Ultimate
        /// does nothing, Pro gets the upgrade plan, others the paywall.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            if (Program.Engine.AppSettings.Tier != "Ultimate")
            {
                if (Program.Engine.AppSettings.IsPro)
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("4"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "4");
                else
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("4"), Program.Engine.AppSettings.ShowPaywallInBrowser, "4");
            }
        }

        private void panel24_MouseHover(object sender, EventArgs e)
        {
            panel24.Cursor = Cursors.Hand;
        }

        private void panel24_Click(object sender, EventArgs e)
        {
            if (Program.Engine.AppSettings.Tier != "Ultimate")
            {
                if (Program.Engine.AppSettings.IsPro)
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("4"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "4");
                else
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("4"), Program.Engine.AppSettings.ShowPaywallInBrowser, "4");
            }
        }

        private void linkLabelMultiplePro_MouseHover(object sender, EventArgs e)
        {
            linkLabelMultiplePro.Cursor = Cursors.Hand;
        }

        private void linkLabelMultiplePro_Click(object sender, EventArgs e)
        {
            if (!Program.Engine.AppSettings.IsPro)
                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("2"), Program.Engine.AppSettings.ShowPaywallInBrowser, "2");
        }

        /// <summary>
        /// Draws a one-pixel solid border in Constants.TALNOTIAGreen around the client area; the cast
        /// requires the handler to be attached only to Panel controls.
        /// </summary>
        private void panel9_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ((Panel)sender).ClientRectangle, Constants.TALNOTIAGreen, ButtonBorderStyle.Solid);
        }

        private void panel24_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ((Panel)sender).ClientRectangle, Constants.TALNOTIAGreen, ButtonBorderStyle.Solid);
        }

        private void linkLabel6_LinkClicked(object sender, EventArgs e)
        {
            if (Program.Engine.AppSettings.Tier != "Ultimate")
            {
                if (Program.Engine.AppSettings.IsPro)
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("4"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "4");
                else
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("4"), Program.Engine.AppSettings.ShowPaywallInBrowser, "4");
            }
        }

        private void linkLabel6_MouseHover(object sender, EventArgs e)
        {
            linkLabel6.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Only file-list drops show the Copy effect; anything else gets None, so DragDrop is not
        /// raised for it.
        /// </summary>
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Task.Run only posts the work back with BeginInvoke, so the drop handler returns at once
        /// while every control access runs on the UI thread.
        /// </summary>
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped list is copied while the drop lasts: the data object may be released
            // once this handler returns.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            Task.Run(() =>
            {
                this.BeginInvoke(new Action(() =>
                {
                    // Switches to the convert tab before the feature check, so a refused drop
                    // still lands there.
                    this.MainNavigation_MouseClick(ConvertTabButton, EventArgs.Empty);

                    if (Program.Engine.AppSettings.AllowFeatureUse("dragdrop") == true)
                    {
                        // An empty array leaves the previous selection and text boxes untouched.
                        if (files.Count() > 0)
                        {
                            // Each drop replaces the earlier list, and every path is added, even
                            // one with no file name.
                            selectedFilesConvert = new List<string>();

                            int z = 0;
                            foreach (string file in files)
                            {
                                selectedFilesConvert.Add(file);
                                // The box shows the first path that has a file name: dropping
                                // "C:\folder\" then "C:\a.mp4" adds both but shows "a.mp4".
                                if (z == 0 && !string.IsNullOrEmpty(Path.GetFileName(file)))
                                {
                                    z++;
                                    textBoxVideoFile.Text = Path.GetFileName(file);
                                }
                            }

                            // Cut times are cleared and disabled and cut is unchecked, so trim
                            // settings from an earlier file do not carry over.
                            textBoxStartTime.Text = string.Empty;
                            textBoxEndTime.Text = string.Empty;

                            labelStartTime.Enabled = false;
                            labelEndTime.Enabled = false;
                            textBoxStartTime.Enabled = false;
                            textBoxEndTime.Enabled = false;
                            checkBoxCutVideo.Checked = false;
                        }
                    }
                    else
                    {
                        // When drag and drop is locked, a dialog offers a plan instead.
                        string text = Program.Engine.Localization.GetKey("tab.convert.dragdrop").Replace("\\n", Environment.NewLine);
                        string leftText = Program.Engine.Localization.GetKey("tab.convert.dragdrop.left.button").Replace("\\n", Environment.NewLine);
                        string rightText = Program.Engine.Localization.GetKey("tab.convert.dragdrop.right.button").Replace("\\n", Environment.NewLine);

                        // The left button returns Cancel and the right one returns OK; only OK
                        // leads to the plan offer with code "39".
                        CustomMessageBox cmb = new CustomMessageBox(text, leftText, rightText, DialogResult.Cancel, DialogResult.OK);
                        if (cmb.ShowDialog(this) == DialogResult.OK)
                        {
                            if (Program.Engine.AppSettings.IsPro)
                                ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("39"), Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "39");
                            else
                                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("39"), Program.Engine.AppSettings.ShowPaywallInBrowser, "39");
                        }
                        cmb.Dispose();
                    }
                }));
            });
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // After an automatic download the form opens on the activity tab, is shown minimized
            // and is then set to Normal.
            if (Program.Engine.AppSettings.HadAutomaticDownload)
            {
                this.ActivityTabButton.PerformClick();

                this.WindowState = FormWindowState.Minimized;
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }

            // Minimized once shown: under Mono a window that is not mapped yet stays normal.
            if (Constants.AppStartArgument == Constants.ArgumentMinimized)
            {
                this.BeginInvoke(new Action(() => this.WindowState = FormWindowState.Minimized));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created only when the designer adds components, hence the null check;
            // base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
