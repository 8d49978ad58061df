/*
 * Event handlers for the download, convert, play and activity tabs of the main form, all working
 * against the shared Program.Engine settings, localization and activity list. Folder pickers write
 * DownloadPath or ConvertPath and mirror them into link labels, which later handlers read back as
 * the folder to open or the conversion target. Feature-gated controls ask
 * AppSettings.AllowFeatureUse first; on refusal they reset the control and open either the upgrade
 * plan (pro users) or the paywall (others), passing the same code string to the URL getter and the
 * show method. The convert button turns the selected files into ConvertItem entries in
 * Program.Engine.ActivityItems and then switches to the activity tab. Right-clicks on that tab's
 * grid build a context menu whose entries are enabled according to the localized status text in
 * column 4.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using TALNOTIA.Core;
using static TALNOTIA.Core.Pipe;
using TALNOTIA.Models;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;

namespace TALNOTIA {
    public partial class MainForm : Form {

		/// <summary>
		/// Hands the link's LinkData to the shell; any failure, such as no handler for the target,
		/// is swallowed so the click never throws.
		/// </summary>
		private void LinkLabelAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start(e.Link.LinkData.ToString());
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// The event args must be a SelectedLanguageEventArgs or the cast throws. The order
        /// matters: the setting is stored, then the localization switched to it, then SetLanguage
        /// re-reads every text from the new language.
        /// </summary>
        private void Help_ChangeLanguage(object sender, EventArgs e) {
            Program.Engine.AppSettings.Language = ((SelectedLanguageEventArgs)e).IdLanguage;
            Program.Engine.Localization.SetLanguageId(Program.Engine.AppSettings.Language);
            SetLanguage();
        }

		/// <summary>
		/// Opens a fixed share page through the shell; failures are ignored.
		/// </summary>
		private void ButtonShare_Click(object sender, EventArgs e) {
            try {
                Process.Start("https://www.facebook.com/sharer/sharer.php?u=https://www.videoapp.example/");
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// Chooses the download folder with a three-step fallback. The dialog's selection wins; if
        /// DownloadPath is still empty, the Documents known folder is tried, then the Personal
        /// special folder. Each fallback sits in its own try so a failure in the first still lets
        /// the second run.
        /// </summary>
        private void ButtonSearch_Click(object sender, EventArgs e) {
            folderBrowserDialog.ShowDialog(this);
            if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath)) {
                Program.Engine.AppSettings.DownloadPath = folderBrowserDialog.SelectedPath;
                linkLabelDownloadFolder.Text = Program.Engine.AppSettings.DownloadPath;
            }

            try {
                if (string.IsNullOrEmpty(Program.Engine.AppSettings.DownloadPath)) {
                    Program.Engine.AppSettings.DownloadPath = KnownFolders.GetPath(KnownFolder.Documents);
                    linkLabelDownloadFolder.Text = Program.Engine.AppSettings.DownloadPath;
                }
            }
            catch (Exception) {
                // ignored
            }

            try {
                if (string.IsNullOrEmpty(Program.Engine.AppSettings.DownloadPath)) {
                    Program.Engine.AppSettings.DownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    linkLabelDownloadFolder.Text = Program.Engine.AppSettings.DownloadPath;
                }
            }
            catch (Exception) {
                // ignored
            }
        }

		/// <summary>
		/// Opens whatever folder the link label currently shows, which is kept in step with
		/// DownloadPath by ButtonSearch_Click.
		/// </summary>
		private void LinkLabelSearch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start(linkLabelDownloadFolder.Text);
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// A non-null e means the button was clicked; a null e lets the method run without a click.
        /// In that case it only acts on clipboard text that differs from lastClipboard. Invalid
        /// text raises a warning only for a real click.
        /// </summary>
        private void ButtonPasteUrl_Click(object sender, EventArgs e) {
            if (Clipboard.ContainsText()) {
                string ClipboardText = Clipboard.GetText();
                if (ClipboardText != null && Utilities.IsValidUrl(ClipboardText)) {
                    // Snapshot of the URL box before SetCleanUrls adds the pasted URLs, used below
                    // to isolate what was added.
                    var oldText = richTextBoxURL.Text;

                    if (e != null || lastClipboard != ClipboardText) {
                        SetCleanUrls(ClipboardText);

                        // Takes the part of the box past the old text's length as the newly added
                        // text. Example: old text empty, box now "u1", so Contains("") is true and
                        // Substring(0) yields "u1". If the old text no longer appears, the whole
                        // box is used.
                        var newCleanText = string.Empty;
                        if (richTextBoxURL.Text.Contains(oldText)) {
                            newCleanText = richTextBoxURL.Text.Substring(oldText.Length);
                        }
                        else {
                            newCleanText = richTextBoxURL.Text;
                        }

                        // For non-pro users a valid URL containing "list" opens a dialog instead
                        // of continuing. Its Download1Video event is forwarded to the form's own
                        // handler.
                        if (!Program.Engine.AppSettings.IsPro && newCleanText.Contains("list") && Utilities.IsValidUrl(newCleanText)) {
                            PreventMultipleURLsError preventMultipleURLsError = new PreventMultipleURLsError();
                            preventMultipleURLsError.StartPosition = FormStartPosition.CenterParent;
                            preventMultipleURLsError.Download1Video += (o, ev) => {
                                PreventMultipleURLsError_Download1Video(o, ev);
                            };

                            preventMultipleURLsError.ShowDialog(this);
                            preventMultipleURLsError.Dispose();

                            // Records this clipboard text so later null-e calls with the same text
                            // skip it. This is set only on this path.
                            lastClipboard = ClipboardText;
                            return;
                        }
                    }
                }
                else if (e != null) {
                    MessageBox.Show(this, Program.Engine.Localization.GetKey("msg.err.enter.url").Replace(@"\n", Environment.NewLine),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// When checked, conversions go to the download folder: the save-to button is disabled and
        /// the label copies the download folder text. Unchecking re-enables the button but leaves
        /// the label's last value.
        /// </summary>
        private void checkBoxSameFolder_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxSameFolder.Checked) {
                buttonSaveTo.Enabled = false;
                buttonSaveTo.FlatStyle = FlatStyle.Standard;
                buttonSaveTo.BackgroundImage = Properties.Resources.folder_icon_dis;
                linkLabelConvertLocation.Text = linkLabelDownloadFolder.Text;
            }

            if (!checkBoxSameFolder.Checked) {
                buttonSaveTo.Enabled = true;
                buttonSaveTo.BackgroundImage = Properties.Resources.folder_icon;
                buttonSaveTo.FlatStyle = FlatStyle.Standard;
            }
        }

        /// <summary>
        /// Sets Checked itself to the opposite of the value it reads on entry, so each click flips
        /// the cut fields between enabled and cleared. Without the ffmpeg feature the fields are
        /// cleared and the upgrade or paywall page opens instead.
        /// </summary>
        private void checkBoxCutVideo_Click(object sender, EventArgs e) {
            if (Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
                if (!checkBoxCutVideo.Checked) {
                    labelStartTime.Enabled = true;
                    labelEndTime.Enabled = true;
                    textBoxStartTime.Enabled = true;
                    textBoxEndTime.Enabled = true;
                    checkBoxCutVideo.Checked = true;

                    try {
                        // Pre-fills the range with the whole length of the first selected file,
                        // from 00:00:00 to its Duration. A failure reading the file leaves the
                        // boxes as they were.
                        if (selectedFilesConvert.Count > 0) {

                            ConvertParams conv = ConvertItem.GetVideoFileInfo(selectedFilesConvert[0]);
                            textBoxStartTime.Text = @"00:00:00";
                            textBoxEndTime.Text = conv.Duration.ToString();
                        }
                    }
                    catch (Exception) {
                        // ignored
                    }
                }
                else {
                    textBoxStartTime.Text = string.Empty;
                    textBoxEndTime.Text = string.Empty;
                    labelStartTime.Enabled = false;
                    labelEndTime.Enabled = false;
                    textBoxStartTime.Enabled = false;
                    textBoxEndTime.Enabled = false;
                    checkBoxCutVideo.Checked = false;
                }
            }
            else {
                textBoxStartTime.Text = string.Empty;
                textBoxEndTime.Text = string.Empty;
                labelStartTime.Enabled = false;
                labelEndTime.Enabled = false;
                textBoxStartTime.Enabled = false;
                textBoxEndTime.Enabled = false;
                checkBoxCutVideo.Checked = false;

                if (Program.Engine.AppSettings.IsPro) {
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("25"),
                        Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "25");
                }
                else {
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("25"),
                        Program.Engine.AppSettings.ShowPaywallInBrowser, "25");
                }
            }
        }

        /// <summary>
        /// Same three-step fallback as ButtonSearch_Click, but for ConvertPath and the convert
        /// location label.
        /// </summary>
        private void buttonSaveTo_Click(object sender, EventArgs e) {
            folderBrowserDialog.ShowDialog(this);
            if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath)) {
                Program.Engine.AppSettings.ConvertPath = folderBrowserDialog.SelectedPath;
                linkLabelConvertLocation.Text = Program.Engine.AppSettings.ConvertPath;
            }

            try {
                if (string.IsNullOrEmpty(Program.Engine.AppSettings.ConvertPath)) {
                    Program.Engine.AppSettings.ConvertPath = KnownFolders.GetPath(KnownFolder.Documents);
                    linkLabelConvertLocation.Text = Program.Engine.AppSettings.ConvertPath;
                }
            }
            catch (Exception) {
                // ignored
            }

            try {
                if (string.IsNullOrEmpty(Program.Engine.AppSettings.ConvertPath)) {
                    Program.Engine.AppSettings.ConvertPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    linkLabelConvertLocation.Text = Program.Engine.AppSettings.ConvertPath;
                }
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// Reuses the save-to handler so the link and the button choose the folder in the same way.
        /// </summary>
        private void linkLabelSearchConvert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            buttonSaveTo_Click(this, new EventArgs());
        }

        /// <summary>
        /// Toggles the checkbox and keeps AppSettings.DeleteAfterConversion equal to it. When the
        /// feature is refused, both are forced off before the upgrade or paywall page opens.
        /// </summary>
        private void checkBoxDeleteOriginalFileConvert_Click(object sender, EventArgs e) {
            if (Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
                if (!checkBoxDeleteOriginalFileConvert.Checked) {
                    checkBoxDeleteOriginalFileConvert.Checked = true;
                    Program.Engine.AppSettings.DeleteAfterConversion = true;
                }
                else {
                    checkBoxDeleteOriginalFileConvert.Checked = false;
                    Program.Engine.AppSettings.DeleteAfterConversion = false;
                }
            }
            else {
                checkBoxDeleteOriginalFileConvert.Checked = false;
                Program.Engine.AppSettings.DeleteAfterConversion = false;

                if (Program.Engine.AppSettings.IsPro) {
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("26"),
                        Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "26");
                }
                else {
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("26"),
                        Program.Engine.AppSettings.ShowPaywallInBrowser, "26");
                }
            }
        }

		/// <summary>
		/// Same toggle pattern as the convert variant, but it mirrors
		/// AppSettings.DeleteOriginalFile.
		/// </summary>
		private void checkBoxDeleteOriginalFile_Click(object sender, EventArgs e) {
            if (Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
                if (!checkBoxDeleteOriginalFile.Checked) {
                    checkBoxDeleteOriginalFile.Checked = true;
                    Program.Engine.AppSettings.DeleteOriginalFile = true;
                }
                else {
                    checkBoxDeleteOriginalFile.Checked = false;
                    Program.Engine.AppSettings.DeleteOriginalFile = false;
                }
            }
            else {
                checkBoxDeleteOriginalFile.Checked = false;
                Program.Engine.AppSettings.DeleteOriginalFile = false;

                if (Program.Engine.AppSettings.IsPro) {
                    ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("27"),
                        Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "27");
                }
                else {
                    ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("27"),
                        Program.Engine.AppSettings.ShowPaywallInBrowser, "27");
                }
            }
        }

        /// <summary>
        /// The filter comes from localization, with the two-character sequence backslash-zero
        /// turned into the "|" separators that OpenFileDialog expects.
        /// </summary>
        private void buttonSelectFileConvert_Click(object sender, EventArgs e) {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = Program.Engine.Localization.GetKey("tab.convert.dlg.open").Replace(@"\0", "|");
            openFileDialog.ShowDialog(this);

            // An empty FileName means the dialog was cancelled, and the previous selection is
            // kept. Otherwise the selection list is replaced, and the text box shows only the
            // first file's name.
            if (!string.IsNullOrEmpty(openFileDialog.FileName)) {
                textBoxVideoFile.Text = Path.GetFileName(openFileDialog.FileName);
                selectedFilesConvert = new List<string>();
                foreach (string file in openFileDialog.FileNames) {
                    selectedFilesConvert.Add(file);
                }

                // Any cut range set for the previous files is cleared and the cut controls
                // disabled, since the times belonged to the old selection.
                textBoxStartTime.Text = string.Empty;
                textBoxEndTime.Text = string.Empty;
                labelStartTime.Enabled = false;
                labelEndTime.Enabled = false;
                textBoxStartTime.Enabled = false;
                textBoxEndTime.Enabled = false;
                checkBoxCutVideo.Checked = false;
            }
        }

		private void comboBoxDownloadQuality_SelectedIndexChanged(object sender, EventArgs e) {
            // Skips the checks while the form is not yet visible, so setting the index during
            // setup neither saves nor triggers paywalls.
            if (this.Visible) { // Is this form rendered ?
                // 8k and 4k are only gated when AppSettings reports a limit for that feature;
                // without a limit they fall through to the plain save.
                if (comboBoxDownloadQuality.SelectedIndex == (int) UI.Controls.ActivityTabVideoQuality.Download8k &&
                    Program.Engine.AppSettings.HasFeatureLimit("download8k")) {
                    if (Program.Engine.AppSettings.AllowFeatureUse("download8k")) {
                        SaveDownloadQuality();
                    }
                    else {
                        // Resetting the index raises this handler again. Index 0 then takes the
                        // final else branch and saves it, unless index 0 is itself one of the
                        // gated qualities.
                        comboBoxDownloadQuality.SelectedIndex = 0;

                        if (Program.Engine.AppSettings.IsPro) {
                            ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("37"),
                                Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "37");
                        }
                        else {
                            ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("37"),
                                Program.Engine.AppSettings.ShowPaywallInBrowser, "37");
                        }
                    }
                }
                else if (comboBoxDownloadQuality.SelectedIndex == (int)UI.Controls.ActivityTabVideoQuality.Download4k &&
                    Program.Engine.AppSettings.HasFeatureLimit("download4k")) {
                    if (Program.Engine.AppSettings.AllowFeatureUse("download4k")) {
                        SaveDownloadQuality();
                    }
                    else {
                        comboBoxDownloadQuality.SelectedIndex = 0;

                        if (Program.Engine.AppSettings.IsPro) {
                            ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("38"),
                                Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "38");
                        }
                        else {
                            ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("38"),
                                Program.Engine.AppSettings.ShowPaywallInBrowser, "38");
                        }
                    }
                }
                else {
                    SaveDownloadQuality();
                }
            }
        }

        /// <summary>
        /// Opens the paywall URL for code "12" directly through the shell rather than through
        /// ShowPaywall.
        /// </summary>
        private void buttonBasic_Click(object sender, EventArgs e) {
            try {
                Process.Start(Program.Engine.AppSettings.GetPaywallURL("12"));
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// Only non-pro users get the paywall; for pro users the click does nothing.
        /// </summary>
        private void buttonUpgradeNow_Click(object sender, EventArgs e) {
            if (!Program.Engine.AppSettings.IsPro) {
                ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("28"),
                    Program.Engine.AppSettings.ShowPaywallInBrowser, "28");
            }
        }

        private void linkLabelConvertBasic_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start(Program.Engine.AppSettings.GetPaywallURL("12"));
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// Opens the download folder shown in the link label, the same target as
        /// LinkLabelSearch_LinkClicked.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e) {
            try {
                Process.Start(linkLabelDownloadFolder.Text);
            }
            catch (Exception) {
                // ignored
            }
        }

        /// <summary>
        /// Runs in order: the feature gate, the cut-time check, file checks, the optional manual
        /// command dialog, one activity item per file, then the UI reset. The gate only applies
        /// when ffmpeg has a feature limit.
        /// </summary>
        private void buttonConvert_Click(object sender, EventArgs e) {
            if (Program.Engine.AppSettings.HasFeatureLimit("ffmpeg")) {
                if (!Program.Engine.AppSettings.AllowFeatureUse("ffmpeg")) {
                    if (Program.Engine.AppSettings.IsPro) {
                        ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("3"),
                            Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "3");
                    }
                    else {
                        ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("3"),
                            Program.Engine.AppSettings.ShowPaywallInBrowser, "3");
                    }
                    return;
                }
            }

            // The times are validated even when cutting is off. A parse failure or start after end
            // only counts as an error when the cut box is checked. Example: start 00:01:00 and end
            // 00:00:30 give 60 > 30, an error only if cutting is on. Empty boxes throw on Parse
            // and are ignored when not cutting.
            bool isErrorTime = false;

            try {
                TimeSpan s = TimeSpan.Parse(textBoxStartTime.Text);
                TimeSpan e1 = TimeSpan.Parse(textBoxEndTime.Text);

                if (s.TotalSeconds > e1.TotalSeconds) {
                    isErrorTime = checkBoxCutVideo.Checked;
                }
            }
            catch (Exception) {
                isErrorTime = checkBoxCutVideo.Checked;
            } 

            // Every selected file must still exist on disk. An empty selection also gets the
            // select-file warning.
            if (selectedFilesConvert.Count == 0 || selectedFilesConvert.Any(x => !File.Exists(x))) {
               MessageBox.Show(this, Program.Engine.Localization.GetKey("msg.select.file"),
                   Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else if (isErrorTime)
            {
                MessageBox.Show(this, Program.Engine.Localization.GetKey("tab.convert.msg.invalid.cut.time"),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                string manualCommand = string.Empty;

                // Manual conversion needs a command from the ManualConvert dialog; cancelling
                // disposes it and aborts before any item is created.
                if (comboBoxConvertVideo.SelectedIndex == (int) UI.Controls.ActivityTabConvertType.Manual) {
                    ManualConvert manualConvert = new ManualConvert();
                    manualConvert.StartPosition = FormStartPosition.CenterParent;
                    if (manualConvert.ShowDialog() == DialogResult.OK) {
                        manualCommand = manualConvert.ManualCommand;
                    }
                    else {
                        manualConvert.Dispose();
                        return;
                    }
                    manualConvert.Dispose();
                }

                foreach (var selFile in selectedFilesConvert) {
                    // The combo indices are cast straight to ActivityItem enums, so the combo item
                    // order must match the ConvertType and ConvertQualityType order. Volume maps
                    // the slider to a multiple of ConvertItem.normalVolume: Value*2/Maximum.
                    // Example: Maximum 100 and Value 50 give 1.0 times normalVolume; Value 100
                    // gives twice it.
                    ConvertItem convert = new ConvertItem {
                        Type = ActivityItem.ActivityItemType.Convert,
                        ConvertT = (ActivityItem.ConvertType) comboBoxConvertVideo.SelectedIndex,
                        VideoName = Path.GetFileName(selFile),
                        VideoUrl = selFile,
                        FilePath = linkLabelConvertLocation.Text,
                        IsPlaylist = false,
                        ConvertQuality = (ActivityItem.ConvertQualityType) comboBoxQuality.SelectedIndex,
                        Volume = (long) (Math.Round(trackBarVolume.Value*2/(double) trackBarVolume.Maximum*ConvertItem.normalVolume)),
                        DeleteOriginalFile = checkBoxDeleteOriginalFileConvert.Checked,
                        ManualCommand = manualCommand
                    };

                    // A cut range is applied only when exactly one file is selected. With several
                    // files the times are ignored, and a parse failure here turns cutting off for
                    // that item.
                    if (selectedFilesConvert.Count == 1) {
                        if (checkBoxCutVideo.Checked) {
                            try {
                                convert.StartTime = TimeSpan.Parse(textBoxStartTime.Text);
                                convert.EndTime = TimeSpan.Parse(textBoxEndTime.Text);
                                convert.CutVideo = true;
                            }
                            catch (Exception) {
                                convert.CutVideo = false;
                            }
                        }
                    }

                        Program.Engine.ActivityItems.Add(convert);
                }

                // Resets the form for the next job. The slider goes back to Maximum/2, which maps
                // to normal volume in the formula above.
                textBoxVideoFile.Text = string.Empty;

                if (checkBoxCutVideo.Checked) {
                    checkBoxCutVideo.Checked = false;
                    textBoxStartTime.Text = string.Empty;
                    textBoxEndTime.Text = string.Empty;
                }
                
                trackBarVolume.Value = trackBarVolume.Maximum/2;

                // Switches to the activity tab so the new items are visible.
                ActivityTabButton.PerformClick();
            }
        }

        /// <summary>
        /// May be called from a non-UI thread. In that case it re-invokes itself on the form's
        /// thread through Invoke and returns, so the window changes always happen on the UI thread.
        /// </summary>
        private void MaximizeFromSystray() {
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(MaximizeFromSystray));
                return;
            }
            WindowState = FormWindowState.Normal;
            BringToFront();
            Show();
        }

        /// <summary>
        /// Listens on a named pipe for text commands. Null characters are stripped, then the text
        /// is matched by substring: "/show normal" restores the window, and "/close" closes the
        /// form.
        /// </summary>
        private void CreatePipeServerObject() {
            PipeServer pipeServer = new PipeServer();

            pipeServer.PipeMessage += e => {
                string text = e.Replace("\0", string.Empty);
                if (text.Contains("/show normal")) {
                    MaximizeFromSystray();
                }
                else if (text.Contains("/close")) {
                    Close();
                }
            };
            pipeServer.Listen(@"\p{861C592B-5428-471f-8082-A5FFB5B93894}");
        }

        /// <summary>
        /// Column 4 holds the localized status text. Only cells showing the localized Upgrade_Plan
        /// status switch the cursor to a hand, marking them as clickable.
        /// </summary>
        private void activityDataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 4 && e.RowIndex >= 0 && ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null) {
                if (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Upgrade_Plan.ToString())) {
                    activityDataGridView1.Cursor = Cursors.Hand;
                }
            }
        }

		/// <summary>
		/// Restores the default cursor only if the hand is currently shown, undoing CellMouseEnter.
		/// </summary>
		private void activityDataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 4 && e.RowIndex >= 0 && ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null) {
                if (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Upgrade_Plan.ToString())) {
                    if (Cursor.Current == Cursors.Hand) {
                        activityDataGridView1.Cursor = Cursors.Default;
                    }
                }
            }
        }

		/// <summary>
		/// Clicking a cell whose status text equals the localized Upgrade_Plan status opens the
		/// upgrade plan (pro) or the paywall (others) with code "20".
		/// </summary>
		private void activityDataGridView1_CellMouseClick(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 4 && e.RowIndex >= 0) {
                if (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Upgrade_Plan.ToString())) {
                    // Opening Upgrade form
                    if (Program.Engine.AppSettings.IsPro) {
                        ShowUpgradePlan(Program.Engine.AppSettings.GetUpgradePlanURL("20"),
                            Program.Engine.AppSettings.ShowUpgradePlanInBrowser, "20");
                    }
                    else {
                        ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("20"),
                            Program.Engine.AppSettings.ShowPaywallInBrowser, "20");
                    }
                }
            }
        }

        /// <summary>
        /// Passes the clicked row's status text, or an empty string for a header click, an
        /// out-of-range row or an empty cell, to updateTableControl.
        /// </summary>
        private void activityDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e) {
            if (e != null) {
                if (e.RowIndex >= 0 && e.RowIndex < activityDataGridView1.Rows.Count) {
                    if (activityDataGridView1.Rows[e.RowIndex].Cells[4].Value != null) {
                        updateTableControl(activityDataGridView1.Rows[e.RowIndex].Cells[4].Value.ToString());
                    }
                    else {
                        updateTableControl(string.Empty);
                    }
                }
                else {
                    updateTableControl(string.Empty);
                }
            }
            else {
                updateTableControl(string.Empty);
            }
        }

        /// <summary>
        /// A right-click on a row builds and shows the context menu; any other button on empty
        /// space clears the selection.
        /// </summary>
        private void activityDataGridView1_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {

                var hit = activityDataGridView1.HitTest(e.X, e.Y);

                if (hit.RowIndex >= 0) {
                    // is it already selected?
                    var selectedRows = activityDataGridView1.SelectedRows.Cast<DataGridViewRow>().Where(x => x.Index == hit.RowIndex).ToList();
                    if (selectedRows.Count == 0) {
                        // if not - change selection
                        activityDataGridView1.ClearSelection();
                        activityDataGridView1.Rows[hit.RowIndex].Selected = true;
                    }

                    // A new menu is created per right-click, and its action events are wired to
                    // this form's handlers before it is shown.
                    ActivityTabContextMenu cell = new ActivityTabContextMenu();
                    {
                        cell.RemoveActivityItem += ActivityContextMenu_RemoveActivityItem;
                        cell.Play += ActivityContextMenu_Play;
                        cell.OpenContainingFolder += ActivityTabContextMenu_OpenContainingFolder;
                        cell.ConvertActivityItem += ActivityTabContextMenu_ConvertActivityItem;
                        cell.Pause += ActivityTabContextMenu_Pause;
                        cell.Stop += ActivityTabContextMenu_Stop;
                        cell.DeleteFromComputer += ActivityTabContextMenu_DeleteFromComputer;
                        cell.Rename += ActivityTabContextMenu_Rename;
                        cell.CopyUrl += ActivityTabContextMenu_CopyUrl;

                        List<string> rows = new List<string>();
                        List<ActivityItem.ActivityItemType> types = new List<ActivityItem.ActivityItemType>();

                        cell.ActivityIdList = new List<int>();
                        // Collects, for each selected row, its ActivityItemId, its status text and
                        // the type of the matching engine item. First throws if an id has no item
                        // in Program.Engine.ActivityItems.
                        foreach (DataGridViewRow row in activityDataGridView1.SelectedRows) {
                            cell.ActivityIdList.Add(int.Parse(activityDataGridView1.Rows[row.Index].Cells["ActivityItemId"].Value.ToString()));
                            rows.Add(row.Cells[4].Value.ToString());

                            int itemId = int.Parse(activityDataGridView1.Rows[row.Index].Cells["ActivityItemId"].Value.ToString());
                            types.Add(Program.Engine.ActivityItems.First(x => x.Id == itemId).Type);
                        }

                        // Falls back to the clicked row when the selection yields no ids or
                        // statuses.
                        if (cell.ActivityIdList.Count < 1) {
                            cell.ActivityIdList.Add(int.Parse(activityDataGridView1.Rows[hit.RowIndex].Cells["ActivityItemId"].Value.ToString()));
                        }

                        if (rows.Count < 1) {
                            rows.Add(activityDataGridView1.Rows[hit.RowIndex].Cells[4].Value.ToString());
                        }

                        // Fills the "%1" placeholder in the convert entry with the name of the
                        // convert type currently chosen on the convert tab.
                        cell.subItemConvertInMP4.Text = cell.subItemConvertInMP4.Text.Replace("%1", Program.Engine.Localization.GetKey(ConvertType[comboBoxConvertVideo.SelectedIndex].LocalizationKey));
                        // The groups are tested in priority order, and the first match decides
                        // every entry. Example: a selection of one Completed and one Downloading
                        // row gets the Downloading set, with Play and Rename disabled. Pause is
                        // offered there only to pro users.
                        if (rows.Any(x => x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Downloading.ToString()) ||
                                          x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Converting.ToString()))) {
                            cell.subItemPlay.Enabled = false;
                            cell.subItemDeleteFromActivityTab.Enabled = false;
                            cell.subItemDeleteFromComputer.Enabled = false;
                            cell.subItemStop.Enabled = true;
                            cell.subItemPause.Enabled = Program.Engine.AppSettings.IsPro;
                            cell.subItemRename.Enabled = false;
                            cell.subItemOpenContainingFolder.Enabled = true;
                            cell.subItemConvertInMP4.Enabled = false;

                        }
                        else if (rows.Any(x => x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Queued.ToString()) ||
                                               x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Queuing.ToString()) ||
                                               x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Paused.ToString()) ||
                                               x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Pausing.ToString()))) {

                            cell.subItemPlay.Enabled = false;
                            cell.subItemDeleteFromActivityTab.Enabled = true;
                            cell.subItemDeleteFromComputer.Enabled = false;
                            cell.subItemStop.Enabled = true;
                            cell.subItemPause.Enabled = false;
                            cell.subItemRename.Enabled = false;
                            cell.subItemOpenContainingFolder.Enabled = true;
                            cell.subItemConvertInMP4.Enabled = false;

                        }
                        else if (rows.Any(x => x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Canceled.ToString()) ||
                                               x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Failed.ToString()))) {

                            cell.subItemPlay.Enabled = false;
                            cell.subItemDeleteFromActivityTab.Enabled = true;
                            cell.subItemDeleteFromComputer.Enabled = true;
                            cell.subItemStop.Enabled = false;
                            cell.subItemPause.Enabled = false;
                            cell.subItemRename.Enabled = false;
                            cell.subItemOpenContainingFolder.Enabled = true;
                            cell.subItemConvertInMP4.Enabled = false;

                        }
                        else if (rows.Any(x => x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Upgrade_Plan.ToString()))) {

                            cell.subItemPlay.Enabled = false;
                            cell.subItemDeleteFromActivityTab.Enabled = true;
                            cell.subItemDeleteFromComputer.Enabled = false;
                            cell.subItemStop.Enabled = false;
                            cell.subItemPause.Enabled = false;
                            cell.subItemRename.Enabled = false;
                            cell.subItemOpenContainingFolder.Enabled = true;
                            cell.subItemConvertInMP4.Enabled = false;

                        }
                        else if (rows.Any(x => x == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Completed.ToString()))) {

                            cell.subItemPlay.Enabled = true;
                            cell.subItemDeleteFromActivityTab.Enabled = true;
                            cell.subItemDeleteFromComputer.Enabled = true;
                            cell.subItemStop.Enabled = false;
                            cell.subItemPause.Enabled = false;
                            cell.subItemRename.Enabled = true;
                            cell.subItemOpenContainingFolder.Enabled = true;
                            cell.subItemConvertInMP4.Enabled = true;
                        }

                        // Copy URL is only switched on when some selected item is a download;
                        // otherwise it keeps the menu's own setting.
                        if (types.Any(x => x == ActivityItem.ActivityItemType.Download)) {
                            cell.subItemCopyUrl.Enabled = true;
                        }

                        cell.Show(activityDataGridView1, new Point(e.X, e.Y));
                    }
                }
            }
            else {
                var hit = activityDataGridView1.HitTest(e.X, e.Y);

                if (hit.RowIndex < 0) {
                    activityDataGridView1.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo with the localized header at index 0 and selects it. That raises
        /// comboBoxPlay_SelectedIndexChanged, which clears the file list even if the dialog is
        /// cancelled.
        /// </summary>
        private void buttonSearchPlay_Click(object sender, EventArgs e) {
            folderBrowserDialog.ShowDialog(this);

            comboBoxPlay.Items.Clear();
            comboBoxPlay.Items.Add(Program.Engine.Localization.GetKey("tab.play.combo.view.mru.dirs"));
            comboBoxPlay.SelectedIndex = 0;

            // A chosen folder is stored in the recent-directory list, every non-empty entry is
            // listed after the header, and the folder's files are loaded. isCombo = false records
            // that the list came from the dialog.
            if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath)) {
                textBoxChooseDirectoryPlay.Text = folderBrowserDialog.SelectedPath;
                Program.Engine.AppSettings.AddPlayDirSet(folderBrowserDialog.SelectedPath);
                foreach (string dir in Program.Engine.AppSettings.playDir) {
                    if (!string.IsNullOrEmpty(dir)) {
                        comboBoxPlay.Items.Add(dir);
                    }
                }

                listBoxPlay.Items.Clear();
                Program.Engine.AppSettings.GetFilesItems(folderBrowserDialog.SelectedPath, listBoxPlay);
                isCombo = false;
            }

        }

        /// <summary>
        /// Index 0 is the header entry, so it only clears the list. Any other entry becomes the
        /// current directory, its files are loaded, and isCombo is set to true.
        /// </summary>
        private void comboBoxPlay_SelectedIndexChanged(object sender, EventArgs e) {
            listBoxPlay.Items.Clear();
            if (comboBoxPlay.SelectedIndex != 0) {
                textBoxChooseDirectoryPlay.Text = comboBoxPlay.SelectedItem.ToString();
                Program.Engine.AppSettings.GetFilesItems(comboBoxPlay.SelectedItem.ToString(), listBoxPlay);
                isCombo = true;
            }
        }
    }
}
