/*
 * Main window of a video download and convert tool. The constructor subscribes to activity-list
 * and license events on Program.Engine. Activity items are mirrored into activityDataGridView1,
 * one row per item, and each row is keyed by the item Id in its ActivityItemId column. Adds append
 * a row, updates find that row by Id and rewrite its cells, and a Deleted status hides the row,
 * then reselects, recolours and re-sorts the grid. The status cell holds localized text, so the
 * play, pause, stop and delete buttons are enabled by comparing that text with the output of
 * SetLanguageActivityStatus. Pro-only actions check AppSettings and show a paywall instead.
 */
namespace TALNOTIA
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    using TALNOTIA.UI;
    using TALNOTIA.UI.Controls;
    using System.Runtime.InteropServices;
    using TALNOTIA.Models;
    using TALNOTIA.Core;
    using TALNOTIA.Properties;
    using System.Linq;
    using System.Timers;
    using Timer = System.Windows.Forms.Timer;

    [ComVisible(true)]
    public partial class MainForm : Form
    {
	    private WarningSavingItemsBasic warningSavingItemsBasic;

	    private System.ComponentModel.IContainer components;
	    private TALNOTIATabControlWithoutHeader tabControl;
	    private TabPage tabDownload;
	    private TabPage tabConvert;
	    private TabPage tabActivity;
	    private FolderBrowserDialog folderBrowserDialog;
	    private LinkLabel linkLabelMultiplePro;
	    private Panel panel3;
	    private WebBrowser AdBlock;
	    private ToolTip toolTip;
	    private DataGridView activityDataGridView1;
	    private BindingSource activityItemBindingSource;
	    private ErrorProvider errorProvider1;
	    private TabPage tabPlay;
	    private Label labelFilesList;
	    private ComboBox comboBoxPlay;
	    private Button buttonSearchPlay;
	    private TextBox textBoxChooseDirectoryPlay;
	    private Label labelChooseDirectory;
	    private ListBox listBoxPlay;
	    private TableLayoutPanel mainTable;
	    private TableLayoutPanel mainNavigationTable;
	    private Button SettingsButton;
	    private Button ActivateButton;
	    private Button ActivityTabButton;
	    private Button ConvertTabButton;
	    private Button DownloadTabButton;
	    private Panel rightBorder;
	    private Panel pnlContainer;
	    private Panel leftFooterSocialIcons;
	    private TableLayoutPanel downloadTabFullTable;
	    private Label labelEnterTheURL;
	    private RichTextBox richTextBoxURL;
	    private TALNOTIARoundedPanel roundedPanel1;
	    private Button buttonPasteUrl;
	    private TALNOTIARoundedPanel roundedPanel2;
	    private TableLayoutPanel tableLayoutPanel2;
	    private Panel panel7;
	    private TableLayoutPanel preferencesTable;
	    private TableLayoutPanel preferencesProTable;
	    private ComboBox comboBoxConvert;
	    private ComboBox comboBoxConversionQuality;
	    private CheckBox checkBoxAutoConvertTo;
	    private CheckBox checkBoxDeleteOriginalFile;
	    private Label labelConversionQualityDownload;
	    private Label lblConvertTo;
	    private Panel conversionSelectBorderPanel;
	    private Panel conversionQualityBorderPanel;
	    private TableLayoutPanel preferencesBasicTable;
	    private Label labelDownloadQuality;
	    private Panel downloadqualityPanelBorder;
	    private ComboBox comboBoxDownloadQuality;
	    private Label labelSaveToDownload;
	    private Panel panel5;
	    private Button buttonSearch;
	    private LinkLabel linkLabelDownloadFolder;
	    private TableLayoutPanel goProTooltip;
	    private Panel roundedPanel3;
	    private TableLayoutPanel tableLayoutPanel1;
	    private Panel panel4;
	    private TableLayoutPanel tableLayoutPanel3;
	    private Panel panel8;
	    private Panel panel9;
	    private Panel panel10;
	    private TableLayoutPanel tableLayoutPanel4;
	    private Panel panel12;
	    private Panel panel13;
	    private Label lblPreferences;
	    private TableLayoutPanel tableLayoutPanel5;
	    private Label labelGetPremium;
	    private Button buttonUpgradeNow;
	    private Panel tabConvertMainPanel;
	    private TableLayoutPanel tableLayoutTabConvert;
	    private TALNOTIARoundedPanel roundedPanel5;
	    private Button buttonSelectFileConvert;
	    private TextBox textBoxVideoFile;
	    private Label labelSelectTheVideo;
	    private Label labelConvertVideo;
	    private Label labelChangeVolume;
	    private TrackBar trackBarVolume;
	    private Label labelSaveToConvert;
	    private Label labelConversionQualityConvert;
	    private ComboBox comboBoxQuality;
	    private CheckBox checkBoxDeleteOriginalFileConvert;
	    private Label label4;
	    private TableLayoutPanel tableLayoutPanel8;
	    private TALNOTIARoundedPanel roundedPanel6;
	    private TableLayoutPanel tableLayoutPanel9;
	    private Panel panel15;
	    private LinkLabel goProLinkLabelConvert;
	    private Panel panel16;
	    private TextBox textBox1;
	    private Panel panel17;
	    private TALNOTIARoundedPanel roundedPanel7;
	    private TableLayoutPanel tableLayoutPanel10;
	    private Panel panel18;
	    private Panel panel19;
	    private TableLayoutPanel tableLayoutPanel6;
	    private Panel panel1;
	    private TableLayoutPanel tableLayoutPanel12;
	    private Panel panel22;
	    private Panel panel25;
	    private TableLayoutPanel tableLayoutPanel16;
	    private TableLayoutPanel tableLayoutPanel19;
	    private Panel panel2;
	    private Panel panel6;
	    private Button buttonSaveTo;
	    private LinkLabel linkLabelConvertLocation;
	    private CheckBox checkBoxSameFolder;
	    private TALNOTIARoundedPanel roundedPanel10;
	    private Button buttonConvert;
	    private Button button4;
	    private LinkLabel linkLabelAbout;
	    private Button buttonPlay;
	    private Button buttonPause;
	    private Button buttonOpen;
	    private Button buttonStop;
	    private Button buttonDelete;
	    private TALNOTIARoundedPanel roundedPanel8;
	    private TabPage tabSettings;
	    private Panel panelLogoTALNOTIAPro;
	    private TableLayoutPanel tableLayoutPanel11;
	    private TableLayoutPanel tableLayoutPanel13;
	    private Panel panel29;
	    private ComboBox comboBoxConvertVideo;
	    private Panel panel14;
	    private Panel panel21;
	    private TableLayoutPanel tableLayoutPanelSettings;
	    private Label labelVersion;
	    private TableLayoutPanel tableLayoutPanelSettingsLogo;
	    private Label labelTALNOTIADownloaderPro;
	    private Button buttonCheckForUpdate;
	    private TableLayoutPanel tableLayoutPanel7;
	    private ComboBox comboBoxLanguages;
	    private Label languageComboLabel;
	    private Button buttonTransferLicense;
	    private Panel bottomBorderLanguageBox;
	    private LinkLabel linkLabel5;
	    private LinkLabel linkLabelPrivacyPolicy;
	    private LinkLabel linkLabelTerms;
	    private Panel panel33;
	    private Panel panel35;
	    private TextBox textBoxLicense;
	    private Label labelYourLicense;
	    private Panel talnotiaRoundedPanel1;
	    private Panel panel24;
	    private Label label2;
	    private LinkLabel linkLabel6;
	    private Button buttonSettingsActivate;
	    private FlowLayoutPanel flowLayoutPanel1;
	    private TableLayoutPanel tableLayoutPanel14;
	    private TableLayoutPanel tableLayoutPanel17;
	    private TableLayoutPanel tableLayoutPanel15;
	    private FlowLayoutPanel flowLayoutPanel2;
	    private TableLayoutPanel activityControl;
	    private Panel panel23;
	    private Panel panel26;
	    private Panel panel27;
	    private Panel panel11;
	    private TALNOTIARoundedPanel roundedPanel4;
	    private Button buttonDownload;
	    private TALNOTIARoundedPanel talnotiaRoundedPanel2;
	    private TableLayoutPanel tableLayoutPanel20;
	    private Timer timerCallApi;
	    private TableLayoutPanel tableLayoutPanel21;
	    private Label labelExpirationDate;
	    private Label labelExpirationDateValue;
	    private TableLayoutPanel tableLayoutPanel22;
	    private TableLayoutPanel tableLayoutPanel23;
	    private Panel panel28;
	    private WebBrowser webBrowserHorizontalAd;
	    private CheckBox checkBoxCutVideo;
	    private Panel panel20;
	    private TableLayoutPanel tableLayoutPanel18;
	    private TextBox textBoxEndTime;
	    private TextBox textBoxStartTime;
	    private Label labelEndTime;
	    private Label labelStartTime;
	    private CheckBox checkBoxSubtitles;
	    private Label labelFeaturePremium;
	    private Label labelGoPro;
	    private Panel panel30;
	    private Label labelFeatureUpgradeConvert;
	    private Label disclaimer;
	    
	    public MainForm()
        {
            // InitializeComponent must run first so the grid and buttons exist before any
            // subscribed engine event can reach a handler that touches them.
            InitializeComponent();

            // ItemAdded passes the new item as the event args, while ItemUpdated passes it as the
            // sender; each handler below casts the matching argument.
            Program.Engine.ActivityItems.ItemAdded += ActivityItems_ItemAdded;
            Program.Engine.ActivityItems.ItemUpdated += ActivityItems_ItemUpdated;
            Program.Engine.ActivityItems.ShowUpgradeLabel += ActivityItems_ShowUpgradeLabel;
            Program.Engine.ActivityItems.AutomaticDownloadComplete += ActivityItems_AutomaticDownloadComplete;

            Program.Engine.LicenseManager.LicenseActive += LicenseManager_LicenseActive;
            Program.Engine.LicenseManager.LicenseInvalidOrNotFound += LicenseManager_LicenseInvalidOrNotFound;
            Program.Engine.LicenseManager.LicenseAlreadyInUse += LicenseManager_LicenseAlreadyInUse;
            Program.Engine.LicenseManager.LicenseSuspended += LicenseManager_LicenseSuspended;
            Program.Engine.LicenseManager.LicenseWrongFormat += LicenseManager_LicenseWrongFormat;
            Program.Engine.LicenseManager.LicenseExpired += LicenseManager_LicenseExpired;
            Program.Engine.LicenseManager.LicenseUnknownError += LicenseManager_LicenseUnknownError;

            // The form setup, the pipe server and the grid styling run only after every engine
            // handler is attached.
            this.InitializeForm();
            this.CreatePipeServerObject();
            SetUpDataGridView();
        }

        /// <summary>
        /// Extended window styles are read when the window handle is created, so this override
        /// takes effect only at creation time.
        /// </summary>
        protected override CreateParams CreateParams
        {
	        get
	        {
		        CreateParams cp = base.CreateParams;
		        // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which has Windows paint
		        // the form and all its child controls double-buffered; it is ORed in so the styles
		        // from the base class are kept.
		        cp.ExStyle |= 0x02000000;
		        return cp;
	        }
        }

	    /// <summary>
	    /// Updates a control's text from any thread: off the UI thread it re-enters itself through
	    /// Invoke, which blocks the caller until the UI thread has run the call; on the UI thread
	    /// it sets Text directly.
	    /// </summary>
	    public void SetText(Control control, string text)
	    {
		    if (control.InvokeRequired)
		    {
			    var d = new SetTextCallback(SetText);
			    Invoke(d, new object[] { control, text });
		    }
		    else
		    {
			    control.Text = text;
		    }
	    }

	    private List<LocalizedComboBox> DownloadQuality = new List<LocalizedComboBox>();
	    private List<LocalizedComboBox> ConvertType = new List<LocalizedComboBox>();
	    private List<LocalizedComboBox> ConvertQuality = new List<LocalizedComboBox>();
	    private string lastClipboard = string.Empty;
	    private List<string> selectedFilesConvert = new List<string>();
	    private bool isCombo = false;

	    private void SetUpDataGridView()
	    {
		    // FullRowSelect with MultiSelect lets the user select several rows; the pause and stop
		    // handlers act on every selected row, but play uses only the first one.
		    this.activityDataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
		    this.activityDataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
		    this.activityDataGridView1.ColumnHeadersDefaultCellStyle.BackColor = Color.Teal;
		    this.activityDataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
		    this.activityDataGridView1.RowHeadersVisible = false;
		    this.activityDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		    this.activityDataGridView1.MultiSelect = true;
		    this.activityDataGridView1.BackgroundColor = Color.White;
		    this.activityDataGridView1.Dock = DockStyle.Fill;
	    }

        /// <summary>
        /// Owner-draw handler: the selected item is painted on a BlueViolet background and the
        /// others on the window colour, with the text in black at the item's top-left corner.
        /// </summary>
        private void comboBoxDownloadQuality_DrawItem(object sender, DrawItemEventArgs e)
        {
	        var combo = sender as ComboBox;
	        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
	        {
		        e.Graphics.FillRectangle(Brushes.BlueViolet, e.Bounds);
	        }
	        else
	        {
		        e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
	        }

	        // The background is filled before this check, so a draw call with index -1 still
	        // clears its area but draws no text.
	        if (e.Index < 0)
	        {
		        return;
	        }

	        e.Graphics.DrawString(combo.Items[e.Index].ToString(), e.Font, Brushes.Black, new Point(e.Bounds.X, e.Bounds.Y));
        }

        private void PreventMultipleURLsError_Download1Video(object sender, EventArgs e)
        {
	        // Both VideoName and VideoUrl take the raw URL text. IsPlaylist together with OneVideo
	        // marks a playlist link from which a single video is wanted.
	        var item = new ActivityItem()
	        {
		        Type = ActivityItem.ActivityItemType.Download,
		        VideoName = this.richTextBoxURL.Text,
		        VideoUrl = this.richTextBoxURL.Text,
		        FilePath = this.linkLabelDownloadFolder.Text,
		        IsPlaylist = true,
		        OneVideo = true,
		        DownloadQuality = (ActivityItem.DownloadQualityType)this.comboBoxDownloadQuality.SelectedIndex
	        };
			// The activity tab is switched to before the item is handed to the engine; the grid
			// row itself is created in ActivityItems_ItemAdded.
			this.ActivityTabButton.PerformClick();
			Program.Engine.ActivityItems.Add(item);
        }

	    private void buttonPlay_Click(object sender, EventArgs e)
	    {
		    // Only the first entry of SelectedRows is started, even when several rows are
		    // selected.
		    if (activityDataGridView1.SelectedRows.Count > 0)
		    {
			    // The Id is read back from the hidden ActivityItemId cell, which
			    // ActivityItems_ItemAdded fills from actItem.Id as the last value of each row.
			    int id = int.Parse(activityDataGridView1.SelectedRows[0].Cells["ActivityItemId"].Value.ToString());
			    Program.Engine.ActivityItems.Start(id);
		    }
	    }

	    private void buttonPause_Click(object sender, EventArgs e)
	    {
		    // Pausing is reserved for Pro; every selected row is paused, and non-Pro users get the
		    // paywall, either in the browser or in-app depending on ShowPaywallInBrowser.
		    if (Program.Engine.AppSettings.IsPro)
		    {
			    foreach (DataGridViewRow row in activityDataGridView1.SelectedRows)
			    {
				    int id = int.Parse(row.Cells["ActivityItemId"].Value.ToString());
				    Program.Engine.ActivityItems.Pause(id);
			    }
		    }
		    else
		    {
                this.ShowPaywall(Program.Engine.AppSettings.GetPaywallURL("33"), Program.Engine.AppSettings.ShowPaywallInBrowser, "33");
			}
	    }

	    private void buttonStop_Click(object sender, EventArgs e)
	    {
		    // Stop has no Pro check and is sent for each selected row.
		    foreach (DataGridViewRow row in activityDataGridView1.SelectedRows)
		    {
			    int id = int.Parse(row.Cells["ActivityItemId"].Value.ToString());
			    Program.Engine.ActivityItems.Stop(id);
		    }
		}

	    private void ActivityItems_ItemUpdated(object sender, EventArgs e)
	    {
		    try
		    {
			    // An empty grid means there is no row to update, so the event is ignored.
			    if (activityDataGridView1 != null && activityDataGridView1.Rows.Count > 0)
			    {
				    var activityItem = (ActivityItem)sender;

				    // The row is matched by comparing the Id as a string with the ActivityItemId
				    // cell; if no row matches, for example because the update arrives for an item
				    // that was never added, nothing changes.
				    var row = activityDataGridView1.Rows.Cast<DataGridViewRow>()
					    .Where(r => r.Cells["ActivityItemId"].Value.ToString().Equals(activityItem.Id.ToString()))
					    .FirstOrDefault();
				    if (row != null)
				    {
					    // Cells 0 to 5 follow the column order used by the row array in
					    // ActivityItems_ItemAdded: name, size, progress, speed, status, ETA.
					    row.Cells[0].Value = activityItem.VideoName;
					    row.Cells[1].Value = activityItem.VideoSize;
					    var progress = activityItem.Progress;
					    // Progress is clamped to 0..100 and NaN or infinity becomes 0. For
					    // example, 123.4 gives 100, -5 gives 0, and 42.6 gives 43; Convert.ToInt32
					    // rounds halves to even, so 42.5 gives 42.
					    row.Cells[2].Value = float.IsNaN(progress) || float.IsInfinity(progress)
							? 0
							: Convert.ToInt32(Math.Max(0f, Math.Min(100f, progress)));
					    row.Cells[3].Value = activityItem.Speed;
					    // Buttons are refreshed only for a selected row whose status text is about
					    // to change, or whose cell still holds "Queuing". ItemAdded stores the raw
					    // enum value, so a new row's cell reads "Queuing" until its first update
					    // writes the localized text.
					    if (row.Selected && (row.Cells[4].Value.ToString() != SetLanguageActivityStatus(activityItem.Status.ToString()) || row.Cells[4].Value.ToString() == ActivityItem.ActivityItemStatus.Queuing.ToString()))
					    {
						    updateTableControl(SetLanguageActivityStatus(activityItem.Status.ToString()));
					    }

					    row.Cells[4].Value = SetLanguageActivityStatus(activityItem.Status.ToString());

					    // Upgrade_Plan rows look like a blue underlined link. The blue fore colour
					    // marks a cell that is already styled, so a new Font is created only on
					    // the first such update, and the style is reverted only for cells that
					    // were blue.
					    if (activityItem.Status == ActivityItem.ActivityItemStatus.Upgrade_Plan)
					    {
						    if (row.Cells[4].Style.ForeColor != Color.Blue)
							    row.Cells[4].Style.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Underline);
						    row.Cells[4].Style.ForeColor = Color.Blue;
					    }
					    else if (row.Cells[4].Style.ForeColor == Color.Blue)
					    {
						    row.Cells[4].Style.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular);
						    row.Cells[4].Style.ForeColor = System.Drawing.SystemColors.ControlText;
					    }
					    row.Cells[5].Value = activityItem.ETA;

					    // Deleted items are hidden, not removed; see RemoveItemFromGrid.
					    if (activityItem.Status == ActivityItem.ActivityItemStatus.Deleted)
					    {
						    RemoveItemFromGrid(int.Parse(row.Cells["ActivityItemId"].Value.ToString()));
					    }
				    }
			    }
		    }
		    catch (Exception)
		    {
			    return;
		    }
	    }

	    private void ActivityItems_ShowUpgradeLabel(object sender, EventArgs e)
	    {
		    // Since e is cast to ActivityItem here, ActivityItem derives from EventArgs; the item
		    // supplies the saved checkbox choices that are restored when the feature is allowed.
		    this.SetLanguage();
		    // Without the ffmpeg feature, the convert tab shows its upgrade label and its gated
		    // checkboxes are forced off. Otherwise they take their values from the item.
		    if (! Program.Engine.AppSettings.AllowFeatureUse("ffmpeg"))
		    {
			    labelFeatureUpgradeConvert.Visible = true;
			    checkBoxDeleteOriginalFileConvert.Checked = false;
			    checkBoxCutVideo.Checked = false;
		    }
		    else
		    {
			    labelFeatureUpgradeConvert.Visible = false;
			    checkBoxDeleteOriginalFileConvert.Checked = ((ActivityItem)e).DeleteOriginalFile;
			    checkBoxCutVideo.Checked = ((ActivityItem)e).CutVideo;
		    }
		    // The same pattern applies to the download options, except that subtitles come from
		    // AppSettings.WriteSubtitles rather than from the item.
		    if (Program.Engine.AppSettings.ShowDownloadUpgradeLabel())
		    {
			    labelFeaturePremium.Visible = true;
			    checkBoxSubtitles.Checked = false;
			    checkBoxAutoConvertTo.Checked = false;
			    checkBoxDeleteOriginalFile.Checked = false;
		    }
		    else
		    {
			    labelFeaturePremium.Visible = false;
			    checkBoxSubtitles.Checked = Program.Engine.AppSettings.WriteSubtitles;
			    checkBoxAutoConvertTo.Checked = ((ActivityItem)e).AutoConvert;
			    checkBoxDeleteOriginalFile.Checked = ((ActivityItem)e).DeleteOriginalFile;
		    } 
		}

	    private void ActivityItems_AutomaticDownloadComplete(object sender, EventArgs e)
	    {
		    // The type-in pitch is shown only when all three hold: the feature has a limit, its
		    // use is not allowed, and a pitch link is configured.
		    if (Program.Engine.AppSettings.HasFeatureLimit("show_typeinpitch") && ! Program.Engine.AppSettings.AllowFeatureUse("show_typeinpitch") && ! string.IsNullOrEmpty(Program.Engine.AppSettings.TypeInPitchLink))
		    {
			    this.ShowTypeInPitch(Program.Engine.AppSettings.GetTypeInPitchURL("41"));
		    }
	    }

	    // ------------------------- Activity Log ---------------------------------
	    private void RemoveItemFromGrid(int activityItemId)
	    {
		    // Stays -1 if no row carries the Id, in which case the method does nothing.
		    int currentRowIndex = -1;
		    DataGridViewRow currentRow = activityDataGridView1.Rows.Cast<DataGridViewRow>()
			    .Where(r => r.Cells["ActivityItemId"].Value.ToString().Equals(activityItemId.ToString())).FirstOrDefault();
		    if (currentRow != null)
		    {
			    currentRowIndex = currentRow.Index;
			    // The row is hidden rather than removed, so the indexes of the other rows stay the
			    // same and later Id lookups still find them.
			    activityDataGridView1.Rows[currentRowIndex].Visible = false;
			    int rowToSelect = -1;
			    // Searches forward from the hidden row for the next visible row and selects it.
			    // The hidden row itself is skipped because it is no longer visible. For example,
			    // with rows 0 to 3 and row 2 hidden, row 3 is selected if it is visible.
			    for (int i = currentRowIndex; i < activityDataGridView1.Rows.Count; i++)
			    {
				    if (activityDataGridView1.Rows[i].Visible)
				    {
					    rowToSelect = i;
					    activityDataGridView1.Rows[i].Selected = true;
					    activityDataGridView1.CurrentCell = activityDataGridView1.Rows[i].Cells[0];
					    break;
				    }
			    }

			    // If nothing visible lies after the hidden row, the search runs backward. If no
			    // row is visible at all, rowToSelect stays -1 and the click handler below receives
			    // row index -1.
			    if (rowToSelect == -1)
			    {
				    for (int i = currentRowIndex; i >= 0; i--)
				    {
					    if (activityDataGridView1.Rows[i].Visible)
					    {
						    rowToSelect = i;
						    activityDataGridView1.Rows[i].Selected = true;
						    activityDataGridView1.CurrentCell = activityDataGridView1.Rows[i].Cells[0];
						    break;
					    }
				    }
			    }

			    // Set the style colors
			    if (currentRowIndex % 2 == 0)
			    {
				    // Current one White and next one Blue
				    DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
				    newStyle.BackColor = Color.White;
				    activityDataGridView1.AlternatingRowsDefaultCellStyle = newStyle;
				    activityDataGridView1.RowsDefaultCellStyle.BackColor = Color.PowderBlue;
			    }
			    else
			    {
				    // Current one Blue and next one White
				    DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
				    newStyle.BackColor = Color.PowderBlue;
				    activityDataGridView1.AlternatingRowsDefaultCellStyle = newStyle;
				    activityDataGridView1.RowsDefaultCellStyle.BackColor = Color.White;
			    }
			    
			    // Call the click to reload information
			    activityDataGridView1_CellClick(this, new DataGridViewCellEventArgs(0, rowToSelect));

			    // The grid is re-sorted with DatagridviewRowsComparer after the selection has
			    // moved and the details have been reloaded, then redrawn.
			    activityDataGridView1.Sort(new DatagridviewRowsComparer());
			    activityDataGridView1.Refresh();
			}
		}

	    // This function will enable or disable buttons according to the status received
	    private void updateTableControl(string status)
	    {
		    // All four flags start false, so with no selection, or with a status that matches no
		    // branch, every button ends up disabled.
		    bool playEnabled = false;
		    bool pauseEnabled = false;
		    bool deleteEnabled = false;
		    bool stopEnabled = false;

		    if (activityDataGridView1.SelectedRows.Count > 0)
		    {
			    // An empty status means "use the grid": it is taken from the status cell only when
			    // exactly one row is selected and that cell has text. With several rows selected
			    // and no status passed, no branch matches.
			    if (status == "" && activityDataGridView1.SelectedRows.Count == 1 && activityDataGridView1.SelectedRows[0].Cells[4].Value != null && activityDataGridView1.SelectedRows[0].Cells[4].Value.ToString() != "")
			    {
				    status = activityDataGridView1.SelectedRows[0].Cells[4].Value.ToString();
			    }

			    // The comparisons use localized text, because that is what the status cells hold
			    // after an update. Queuing and Pausing have no case of their own in
			    // SetLanguageActivityStatus, so they yield the same text as Queued.
			    if (status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Downloading.ToString()) || status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Converting.ToString()))
			    {
				    stopEnabled = true;
				    playEnabled = false;
				    pauseEnabled = true;
				    deleteEnabled = true;
				}
			    else if (status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Queued.ToString()) || status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Queuing.ToString()) || status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Pausing.ToString()) || status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Paused.ToString()))
			    {
				    playEnabled = true;
				    stopEnabled = true;
				    pauseEnabled = false;
				    deleteEnabled = false;
				}
			    else if (status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Canceled.ToString()) || status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Failed.ToString()))
			    {
				    stopEnabled = false;
				    playEnabled = true;
				    pauseEnabled = false;
				    deleteEnabled = true;
				}
			    else if (status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Upgrade_Plan.ToString()))
			    {
				    stopEnabled = false;
				    playEnabled = false;
				    pauseEnabled = false;
				    deleteEnabled = true;
			    }
			    else if (status == SetLanguageActivityStatus(ActivityItem.ActivityItemStatus.Completed.ToString()))
			    {
				    stopEnabled = false;
				    playEnabled = false;
				    pauseEnabled = false;
				    deleteEnabled = true;
				}
		    }

		    // Delete button
		    if (buttonDelete.Enabled && deleteEnabled == false)
		    {
			    buttonDelete.Enabled = false;
			    buttonDelete.BackgroundImage = Resources.delete_icon_dis;
		    }
		    else if (! buttonDelete.Enabled && deleteEnabled == true)
		    {
			    buttonDelete.Enabled = true;
			    buttonDelete.BackgroundImage = Resources.delete_icon;
			}

		    // Pause button
		    if (buttonPause.Enabled && pauseEnabled == false)
		    {
			    buttonPause.Enabled = false;
			    buttonPause.BackgroundImage = Resources.pause_icon_dis;
		    }
		    else if (! buttonPause.Enabled && pauseEnabled == true)
		    {
			    buttonPause.Enabled = true;
			    buttonPause.BackgroundImage = Resources.pause_icon;
			}

		    // Play button
		    if (buttonPlay.Enabled && playEnabled == false)
		    {
			    buttonPlay.Enabled = false;
			    buttonPlay.BackgroundImage = Resources.play_icon_dis;
		    }
		    else if (! buttonPlay.Enabled && playEnabled == true)
		    {
			    buttonPlay.Enabled = true;
			    buttonPlay.BackgroundImage = Resources.play_icon;
			}

		    // Stop button
		    if (buttonStop.Enabled && stopEnabled == false)
		    {
			    buttonStop.Enabled = false;
			    buttonStop.BackgroundImage = Resources.stop_icon_dis;
		    }
		    else if (! buttonStop.Enabled && stopEnabled == true)
		    {
			    buttonStop.Enabled = true;
			    buttonStop.BackgroundImage = Resources.stop_icon;
			}
	    }

	    /// <summary>
	    /// Maps an ActivityItemStatus name to its localized grid text, passing the name itself as
	    /// the second argument to GetKey. Names without a case, such as Queuing, Pausing or
	    /// Deleted, fall through to the queued key.
	    /// </summary>
	    private string SetLanguageActivityStatus(string item)
	    {
		    switch (item)
		    {
				case "Downloading":
					return Program.Engine.Localization.GetKey("grid.item.state.downloading", item);
				case "Queued":
					return Program.Engine.Localization.GetKey("grid.item.state.queued", item);
				case "Paused":
					return Program.Engine.Localization.GetKey("grid.item.state.paused", item);
				case "Completed":
					return Program.Engine.Localization.GetKey("grid.item.state.completed", item);
				case "Failed":
					return Program.Engine.Localization.GetKey("grid.item.state.failed", item);
			    // Upgrade_Plan is shown using the failure-code key, not a state key of its own.
			    case "Upgrade_Plan":
				    return Program.Engine.Localization.GetKey("grid.item.state.failCodes.fna", item);
			    case "Canceled":
				    return Program.Engine.Localization.GetKey("grid.item.state.canceled", item);
			    case "Converting":
				    return Program.Engine.Localization.GetKey("grid.item.state.converting", item);
			    default:
				    return Program.Engine.Localization.GetKey("grid.item.state.queued", item);
			}
		}

		private void ActivityItems_ItemAdded(object sender, System.EventArgs e)
	    {
		    // Here the item arrives in the event args, unlike ItemUpdated, where it is the sender.
		    var actItem = (ActivityItem) e;
		    // The value order defines the grid's column layout, which ActivityItems_ItemUpdated
		    // addresses by index 0 to 5, with the Id last for the ActivityItemId lookups.
		    object[] row = new object[]
		    {
			    actItem.VideoName,
			    actItem.VideoSize,
			    0d, // Progress
			    actItem.Speed,
			    actItem.Status,
			    actItem.ETA,
			    actItem.Id
		    };

		    activityDataGridView1.Rows.Add(row);
		    // Rows.Add appends, so the last row is the new one; its progress cell's Tag records
		    // the item type as a string.
		    activityDataGridView1.Rows[activityDataGridView1.Rows.Count - 1].Cells[2].Tag = actItem.Type.ToString();
		    // Play, pause and stop are disabled for the new row, while delete keeps its current
		    // state.
		    buttonStop.Enabled = false;
		    buttonStop.BackgroundImage = Resources.stop_icon_dis;
		    buttonPlay.Enabled = false;
		    buttonPlay.BackgroundImage = Resources.play_icon_dis;
		    buttonPause.Enabled = false;
		    buttonPause.BackgroundImage = Resources.pause_icon_dis;

		    // Clearing CurrentCell leaves no current cell after the add; the buttons are set again
		    // once a row is selected or a selected row's status changes.
		    activityDataGridView1.CurrentCell = null;
	    }
    }
}
