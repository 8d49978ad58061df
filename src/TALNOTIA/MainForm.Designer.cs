namespace TALNOTIA
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the window: the navigation column on the left, the tabs with the horizontal ad row
        /// above them, the vertical ad column on the right and the link footer. The code sets the
        /// ad row and column, the licence rows and the premium rows by index, so the RowStyles and
        /// ColumnStyles below keep those indexes. The navigation buttons' TabIndex is the index of
        /// the tab they open. Handlers the code wires itself (comboBoxLanguages, comboBoxConvert,
        /// comboBoxConversionQuality, richTextBoxURL.KeyDown) are not wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainNavigationTable = new System.Windows.Forms.TableLayoutPanel();
            this.DownloadTabButton = new System.Windows.Forms.Button();
            this.ConvertTabButton = new System.Windows.Forms.Button();
            this.ActivityTabButton = new System.Windows.Forms.Button();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.ActivateButton = new System.Windows.Forms.Button();
            this.leftFooterSocialIcons = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.rightBorder = new System.Windows.Forms.Panel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.mainTable = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel22 = new System.Windows.Forms.TableLayoutPanel();
            this.panel28 = new System.Windows.Forms.Panel();
            this.webBrowserHorizontalAd = new System.Windows.Forms.WebBrowser();
            this.panel3 = new System.Windows.Forms.Panel();
            this.AdBlock = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanel23 = new System.Windows.Forms.TableLayoutPanel();
            this.linkLabelAbout = new System.Windows.Forms.LinkLabel();
            this.tabControl = new TALNOTIA.UI.Controls.TALNOTIATabControlWithoutHeader();
            this.tabDownload = new System.Windows.Forms.TabPage();
            this.downloadTabFullTable = new System.Windows.Forms.TableLayoutPanel();
            this.labelEnterTheURL = new System.Windows.Forms.Label();
            this.roundedPanel1 = new TALNOTIA.UI.Controls.TALNOTIARoundedPanel();
            this.richTextBoxURL = new System.Windows.Forms.RichTextBox();
            this.buttonPasteUrl = new System.Windows.Forms.Button();
            this.panel9 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelGoPro = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.linkLabelMultiplePro = new System.Windows.Forms.LinkLabel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.preferencesTable = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPreferences = new System.Windows.Forms.Label();
            this.labelFeaturePremium = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelGetPremium = new System.Windows.Forms.Label();
            this.buttonUpgradeNow = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.preferencesBasicTable = new System.Windows.Forms.TableLayoutPanel();
            this.labelDownloadQuality = new System.Windows.Forms.Label();
            this.comboBoxDownloadQuality = new System.Windows.Forms.ComboBox();
            this.labelSaveToDownload = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.linkLabelDownloadFolder = new System.Windows.Forms.LinkLabel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.checkBoxSubtitles = new System.Windows.Forms.CheckBox();
            this.preferencesProTable = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxAutoConvertTo = new System.Windows.Forms.CheckBox();
            this.lblConvertTo = new System.Windows.Forms.Label();
            this.comboBoxConvert = new System.Windows.Forms.ComboBox();
            this.labelConversionQualityDownload = new System.Windows.Forms.Label();
            this.comboBoxConversionQuality = new System.Windows.Forms.ComboBox();
            this.checkBoxDeleteOriginalFile = new System.Windows.Forms.CheckBox();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.tabConvert = new System.Windows.Forms.TabPage();
            this.tableLayoutTabConvert = new System.Windows.Forms.TableLayoutPanel();
            this.labelSelectTheVideo = new System.Windows.Forms.Label();
            this.textBoxVideoFile = new System.Windows.Forms.TextBox();
            this.buttonSelectFileConvert = new System.Windows.Forms.Button();
            this.labelConvertVideo = new System.Windows.Forms.Label();
            this.comboBoxConvertVideo = new System.Windows.Forms.ComboBox();
            this.labelConversionQualityConvert = new System.Windows.Forms.Label();
            this.comboBoxQuality = new System.Windows.Forms.ComboBox();
            this.labelChangeVolume = new System.Windows.Forms.Label();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.checkBoxCutVideo = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.textBoxStartTime = new System.Windows.Forms.TextBox();
            this.labelEndTime = new System.Windows.Forms.Label();
            this.textBoxEndTime = new System.Windows.Forms.TextBox();
            this.labelSaveToConvert = new System.Windows.Forms.Label();
            this.linkLabelConvertLocation = new System.Windows.Forms.LinkLabel();
            this.buttonSaveTo = new System.Windows.Forms.Button();
            this.checkBoxSameFolder = new System.Windows.Forms.CheckBox();
            this.checkBoxDeleteOriginalFileConvert = new System.Windows.Forms.CheckBox();
            this.labelFeatureUpgradeConvert = new System.Windows.Forms.Label();
            this.panel20 = new System.Windows.Forms.Panel();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.tabActivity = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.talnotiaRoundedPanel1 = new System.Windows.Forms.Panel();
            this.panel24 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.activityDataGridView1 = new System.Windows.Forms.DataGridView();
            this.activityControl = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.buttonPause = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.tabPlay = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.labelChooseDirectory = new System.Windows.Forms.Label();
            this.textBoxChooseDirectoryPlay = new System.Windows.Forms.TextBox();
            this.buttonSearchPlay = new System.Windows.Forms.Button();
            this.comboBoxPlay = new System.Windows.Forms.ComboBox();
            this.labelFilesList = new System.Windows.Forms.Label();
            this.listBoxPlay = new System.Windows.Forms.ListBox();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelSettings = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelSettingsLogo = new System.Windows.Forms.TableLayoutPanel();
            this.labelTALNOTIADownloaderPro = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonCheckForUpdate = new System.Windows.Forms.Button();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.languageComboLabel = new System.Windows.Forms.Label();
            this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel20 = new System.Windows.Forms.TableLayoutPanel();
            this.labelYourLicense = new System.Windows.Forms.Label();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel21 = new System.Windows.Forms.TableLayoutPanel();
            this.labelExpirationDate = new System.Windows.Forms.Label();
            this.labelExpirationDateValue = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonSettingsActivate = new System.Windows.Forms.Button();
            this.buttonTransferLicense = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabelTerms = new System.Windows.Forms.LinkLabel();
            this.linkLabelPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.linkLabel5 = new System.Windows.Forms.LinkLabel();
            this.disclaimer = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerCallApi = new System.Windows.Forms.Timer(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.activityItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainNavigationTable.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.mainTable.SuspendLayout();
            this.tableLayoutPanel22.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabDownload.SuspendLayout();
            this.downloadTabFullTable.SuspendLayout();
            this.roundedPanel1.SuspendLayout();
            this.preferencesTable.SuspendLayout();
            this.tabConvert.SuspendLayout();
            this.tableLayoutTabConvert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.tabActivity.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.talnotiaRoundedPanel1.SuspendLayout();
            this.panel24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityDataGridView1)).BeginInit();
            this.tabPlay.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.tableLayoutPanelSettings.SuspendLayout();
            this.tableLayoutPanel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityItemBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainNavigationTable
            // 
            this.mainNavigationTable.BackColor = System.Drawing.Color.White;
            this.mainNavigationTable.ColumnCount = 1;
            this.mainNavigationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainNavigationTable.Controls.Add(this.DownloadTabButton, 0, 0);
            this.mainNavigationTable.Controls.Add(this.ConvertTabButton, 0, 1);
            this.mainNavigationTable.Controls.Add(this.ActivityTabButton, 0, 2);
            this.mainNavigationTable.Controls.Add(this.SettingsButton, 0, 3);
            this.mainNavigationTable.Controls.Add(this.ActivateButton, 0, 5);
            this.mainNavigationTable.Controls.Add(this.leftFooterSocialIcons, 0, 6);
            this.mainNavigationTable.Dock = System.Windows.Forms.DockStyle.Left;
            this.mainNavigationTable.Name = "mainNavigationTable";
            this.mainNavigationTable.RowCount = 7;
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainNavigationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainNavigationTable.Size = new System.Drawing.Size(170, 650);
            // 
            // DownloadTabButton
            // 
            this.DownloadTabButton.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_active;
            this.DownloadTabButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DownloadTabButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DownloadTabButton.FlatAppearance.BorderSize = 0;
            this.DownloadTabButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DownloadTabButton.Name = "DownloadTabButton";
            this.DownloadTabButton.TabIndex = 0;
            this.DownloadTabButton.Text = "Download";
            this.DownloadTabButton.Click += new System.EventHandler(this.MainNavigation_MouseClick);
            this.DownloadTabButton.MouseEnter += new System.EventHandler(this.MainNavigation_MouseEnter);
            this.DownloadTabButton.MouseLeave += new System.EventHandler(this.MainNavigation_MouseLeave);
            // 
            // ConvertTabButton
            // 
            this.ConvertTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_inactive;
            this.ConvertTabButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ConvertTabButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConvertTabButton.FlatAppearance.BorderSize = 0;
            this.ConvertTabButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ConvertTabButton.Name = "ConvertTabButton";
            this.ConvertTabButton.TabIndex = 1;
            this.ConvertTabButton.Text = "Convert";
            this.ConvertTabButton.Click += new System.EventHandler(this.MainNavigation_MouseClick);
            this.ConvertTabButton.MouseEnter += new System.EventHandler(this.MainNavigation_MouseEnter);
            this.ConvertTabButton.MouseLeave += new System.EventHandler(this.MainNavigation_MouseLeave);
            // 
            // ActivityTabButton
            // 
            this.ActivityTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_inactive;
            this.ActivityTabButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ActivityTabButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActivityTabButton.FlatAppearance.BorderSize = 0;
            this.ActivityTabButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ActivityTabButton.Name = "ActivityTabButton";
            this.ActivityTabButton.TabIndex = 2;
            this.ActivityTabButton.Text = "Activity";
            this.ActivityTabButton.Click += new System.EventHandler(this.MainNavigation_MouseClick);
            this.ActivityTabButton.MouseEnter += new System.EventHandler(this.MainNavigation_MouseEnter);
            this.ActivityTabButton.MouseLeave += new System.EventHandler(this.MainNavigation_MouseLeave);
            // 
            // SettingsButton
            // 
            this.SettingsButton.BackgroundImage = TALNOTIA.Properties.Resources.settings_inactive;
            this.SettingsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SettingsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsButton.FlatAppearance.BorderSize = 0;
            this.SettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.TabIndex = 4;
            this.SettingsButton.Text = "Settings";
            this.SettingsButton.Click += new System.EventHandler(this.MainNavigation_MouseClick);
            this.SettingsButton.MouseEnter += new System.EventHandler(this.MainNavigation_MouseEnter);
            this.SettingsButton.MouseLeave += new System.EventHandler(this.MainNavigation_MouseLeave);
            // 
            // ActivateButton
            // 
            this.ActivateButton.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.ActivateButton.BackgroundImage = TALNOTIA.Properties.Resources.activate_button;
            this.ActivateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ActivateButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActivateButton.FlatAppearance.BorderSize = 0;
            this.ActivateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ActivateButton.ForeColor = System.Drawing.Color.White;
            this.ActivateButton.Name = "ActivateButton";
            this.ActivateButton.TabIndex = 5;
            this.ActivateButton.Text = "Activate";
            this.ActivateButton.Click += new System.EventHandler(this.ActivateButton_Click);
            this.ActivateButton.MouseEnter += new System.EventHandler(this.ActivateButton_MouseEnter);
            this.ActivateButton.MouseLeave += new System.EventHandler(this.ActivateButton_MouseLeave);
            // 
            // leftFooterSocialIcons
            // 
            this.leftFooterSocialIcons.Controls.Add(this.button4);
            this.leftFooterSocialIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftFooterSocialIcons.Name = "leftFooterSocialIcons";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(6, 4);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(30, 28);
            this.button4.Text = "f";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // rightBorder
            // 
            this.rightBorder.BackColor = System.Drawing.Color.Gainsboro;
            this.rightBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.rightBorder.Name = "rightBorder";
            this.rightBorder.Width = 1;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.mainTable);
            this.pnlContainer.Controls.Add(this.tableLayoutPanel23);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Name = "pnlContainer";
            // 
            // mainTable: column 1 is the vertical ad (220 wide, 0 when hidden)
            // 
            this.mainTable.ColumnCount = 2;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.mainTable.Controls.Add(this.tableLayoutPanel22, 0, 0);
            this.mainTable.Controls.Add(this.panel3, 1, 0);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 1;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel22: row 0 is the horizontal ad (102 high, 0 when hidden)
            // 
            this.tableLayoutPanel22.ColumnCount = 1;
            this.tableLayoutPanel22.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel22.Controls.Add(this.panel28, 0, 0);
            this.tableLayoutPanel22.Controls.Add(this.tabControl, 0, 1);
            this.tableLayoutPanel22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel22.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel22.Name = "tableLayoutPanel22";
            this.tableLayoutPanel22.RowCount = 2;
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 102F));
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // panel28
            // 
            this.panel28.Controls.Add(this.webBrowserHorizontalAd);
            this.panel28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel28.Name = "panel28";
            // 
            // webBrowserHorizontalAd
            // 
            this.webBrowserHorizontalAd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserHorizontalAd.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserHorizontalAd.Name = "webBrowserHorizontalAd";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.AdBlock);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            // 
            // AdBlock
            // 
            this.AdBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdBlock.MinimumSize = new System.Drawing.Size(20, 20);
            this.AdBlock.Name = "AdBlock";
            // 
            // tableLayoutPanel23: the link footer; column 1 follows the vertical ad column
            // 
            this.tableLayoutPanel23.ColumnCount = 2;
            this.tableLayoutPanel23.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel23.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel23.Controls.Add(this.linkLabelAbout, 0, 0);
            this.tableLayoutPanel23.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel23.Height = 24;
            this.tableLayoutPanel23.Name = "tableLayoutPanel23";
            this.tableLayoutPanel23.RowCount = 1;
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // linkLabelAbout: link labels keep TextAlign TopLeft and no Padding, and are placed by
            // their Anchor or Location: Mono draws a link label's text off its bounds otherwise
            // 
            this.linkLabelAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelAbout.Height = 16;
            this.linkLabelAbout.Name = "linkLabelAbout";
            this.linkLabelAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelAbout_LinkClicked);
            // 
            // tabControl: tab order is the navigation buttons' TabIndex
            // 
            this.tabControl.Controls.Add(this.tabDownload);
            this.tabControl.Controls.Add(this.tabConvert);
            this.tabControl.Controls.Add(this.tabActivity);
            this.tabControl.Controls.Add(this.tabPlay);
            this.tabControl.Controls.Add(this.tabSettings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabDownload
            // 
            this.tabDownload.Controls.Add(this.downloadTabFullTable);
            this.tabDownload.Name = "tabDownload";
            this.tabDownload.Padding = new System.Windows.Forms.Padding(8);
            this.tabDownload.Text = "Download";
            this.tabDownload.UseVisualStyleBackColor = true;
            // 
            // downloadTabFullTable: rows 1 (URL) and 2 (go pro) share 66 percent as the code sets them
            // 
            this.downloadTabFullTable.ColumnCount = 1;
            this.downloadTabFullTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.downloadTabFullTable.Controls.Add(this.labelEnterTheURL, 0, 0);
            this.downloadTabFullTable.Controls.Add(this.roundedPanel1, 0, 1);
            this.downloadTabFullTable.Controls.Add(this.panel9, 0, 2);
            this.downloadTabFullTable.Controls.Add(this.panel7, 0, 3);
            this.downloadTabFullTable.Controls.Add(this.buttonDownload, 0, 4);
            this.downloadTabFullTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downloadTabFullTable.Name = "downloadTabFullTable";
            this.downloadTabFullTable.RowCount = 5;
            this.downloadTabFullTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.downloadTabFullTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.downloadTabFullTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.downloadTabFullTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.downloadTabFullTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            // 
            // labelEnterTheURL
            // 
            this.labelEnterTheURL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEnterTheURL.Name = "labelEnterTheURL";
            this.labelEnterTheURL.Text = "Paste the video URL to download:";
            this.labelEnterTheURL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // roundedPanel1: UpgradeToPremium places richTextBoxURL in it by Left, Top and Height
            // 
            this.roundedPanel1.Controls.Add(this.richTextBoxURL);
            this.roundedPanel1.Controls.Add(this.buttonPasteUrl);
            this.roundedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundedPanel1.Name = "roundedPanel1";
            this.roundedPanel1.Size = new System.Drawing.Size(780, 100);
            // 
            // richTextBoxURL
            // 
            this.richTextBoxURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxURL.Location = new System.Drawing.Point(9, 31);
            this.richTextBoxURL.Multiline = false;
            this.richTextBoxURL.Name = "richTextBoxURL";
            this.richTextBoxURL.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxURL.Size = new System.Drawing.Size(680, 30);
            this.richTextBoxURL.Text = "";
            this.richTextBoxURL.MouseEnter += new System.EventHandler(this.richTextBoxURL_MouseEnter);
            // 
            // buttonPasteUrl
            // 
            this.buttonPasteUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPasteUrl.Location = new System.Drawing.Point(697, 31);
            this.buttonPasteUrl.Name = "buttonPasteUrl";
            this.buttonPasteUrl.Size = new System.Drawing.Size(72, 30);
            this.buttonPasteUrl.Text = "Ctrl+V";
            this.buttonPasteUrl.Click += new System.EventHandler(this.ButtonPasteUrl_Click);
            // 
            // panel9: green frame around the go pro line
            // 
            this.panel9.Controls.Add(this.tableLayoutPanel1);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Name = "panel9";
            this.panel9.Padding = new System.Windows.Forms.Padding(2);
            this.panel9.Paint += new System.Windows.Forms.PaintEventHandler(this.panel9_Paint);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel1.Controls.Add(this.labelGoPro, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelGoPro
            // 
            this.labelGoPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelGoPro.Name = "labelGoPro";
            this.labelGoPro.Text = "Download several videos at once with Premium";
            this.labelGoPro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGoPro.Click += new System.EventHandler(this.labelGoPro_Click);
            this.labelGoPro.MouseEnter += new System.EventHandler(this.labelGoPro_MouseEnter);
            // 
            // panel8
            // 
            this.panel8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel8.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.panel8.Controls.Add(this.linkLabelMultiplePro);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(160, 32);
            // 
            // linkLabelMultiplePro
            // 
            this.linkLabelMultiplePro.ActiveLinkColor = System.Drawing.Color.White;
            this.linkLabelMultiplePro.AutoSize = true;
            this.linkLabelMultiplePro.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelMultiplePro.LinkColor = System.Drawing.Color.White;
            this.linkLabelMultiplePro.Name = "linkLabelMultiplePro";
            this.linkLabelMultiplePro.Location = new System.Drawing.Point(10, 9);
            this.linkLabelMultiplePro.Text = "Upgrade now";
            this.linkLabelMultiplePro.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMultiplePro_LinkClicked);
            this.linkLabelMultiplePro.MouseDown += new System.Windows.Forms.MouseEventHandler(this.linkLabelMultiplePro_MouseDown);
            this.linkLabelMultiplePro.MouseEnter += new System.EventHandler(this.linkLabelMultiplePro_MouseEnter);
            this.linkLabelMultiplePro.MouseHover += new System.EventHandler(this.linkLabelMultiplePro_MouseHover);
            this.linkLabelMultiplePro.MouseLeave += new System.EventHandler(this.linkLabelMultiplePro_MouseLeave);
            this.linkLabelMultiplePro.MouseUp += new System.Windows.Forms.MouseEventHandler(this.linkLabelMultiplePro_MouseUp);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.preferencesTable);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Name = "panel7";
            // 
            // preferencesTable: row 1 is the Get Premium line
            // 
            this.preferencesTable.ColumnCount = 1;
            this.preferencesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.preferencesTable.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.preferencesTable.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.preferencesTable.Controls.Add(this.tableLayoutPanel5, 0, 2);
            this.preferencesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preferencesTable.Name = "preferencesTable";
            this.preferencesTable.RowCount = 3;
            this.preferencesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.preferencesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.preferencesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.lblPreferences, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelFeaturePremium, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // lblPreferences
            // 
            this.lblPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPreferences.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.lblPreferences.Name = "lblPreferences";
            this.lblPreferences.Text = "Preferences";
            this.lblPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFeaturePremium
            // 
            this.labelFeaturePremium.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFeaturePremium.ForeColor = System.Drawing.Color.DimGray;
            this.labelFeaturePremium.Name = "labelFeaturePremium";
            this.labelFeaturePremium.Text = "* Premium feature";
            this.labelFeaturePremium.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel4.Controls.Add(this.labelGetPremium, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.buttonUpgradeNow, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelGetPremium
            // 
            this.labelGetPremium.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelGetPremium.Name = "labelGetPremium";
            this.labelGetPremium.Text = "Get Premium features";
            this.labelGetPremium.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGetPremium.Click += new System.EventHandler(this.labelGetPremium_Click);
            this.labelGetPremium.MouseEnter += new System.EventHandler(this.labelGetPremium_MouseEnter);
            // 
            // buttonUpgradeNow
            // 
            this.buttonUpgradeNow.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.buttonUpgradeNow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonUpgradeNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpgradeNow.ForeColor = System.Drawing.Color.White;
            this.buttonUpgradeNow.Name = "buttonUpgradeNow";
            this.buttonUpgradeNow.Text = "Upgrade now";
            this.buttonUpgradeNow.UseVisualStyleBackColor = false;
            this.buttonUpgradeNow.Click += new System.EventHandler(this.buttonUpgradeNow_Click);
            // 
            // tableLayoutPanel5: basic preferences left, conversion preferences right
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.preferencesBasicTable, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.preferencesProTable, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // preferencesBasicTable
            // 
            this.preferencesBasicTable.ColumnCount = 3;
            this.preferencesBasicTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.preferencesBasicTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.preferencesBasicTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.preferencesBasicTable.Controls.Add(this.labelDownloadQuality, 0, 0);
            this.preferencesBasicTable.Controls.Add(this.comboBoxDownloadQuality, 1, 0);
            this.preferencesBasicTable.Controls.Add(this.labelSaveToDownload, 0, 1);
            this.preferencesBasicTable.Controls.Add(this.linkLabelDownloadFolder, 1, 1);
            this.preferencesBasicTable.Controls.Add(this.buttonSearch, 2, 1);
            this.preferencesBasicTable.Controls.Add(this.checkBoxSubtitles, 0, 2);
            this.preferencesBasicTable.SetColumnSpan(this.checkBoxSubtitles, 2);
            this.preferencesBasicTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preferencesBasicTable.Name = "preferencesBasicTable";
            this.preferencesBasicTable.RowCount = 4;
            this.preferencesBasicTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesBasicTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesBasicTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesBasicTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelDownloadQuality
            // 
            this.labelDownloadQuality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDownloadQuality.Name = "labelDownloadQuality";
            this.labelDownloadQuality.Text = "Download quality:";
            this.labelDownloadQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDownloadQuality
            // 
            this.comboBoxDownloadQuality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxDownloadQuality.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDownloadQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDownloadQuality.Name = "comboBoxDownloadQuality";
            this.comboBoxDownloadQuality.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxDownloadQuality_DrawItem);
            this.comboBoxDownloadQuality.SelectedIndexChanged += new System.EventHandler(this.comboBoxDownloadQuality_SelectedIndexChanged);
            // 
            // labelSaveToDownload
            // 
            this.labelSaveToDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSaveToDownload.Name = "labelSaveToDownload";
            this.labelSaveToDownload.Text = "Save to:";
            this.labelSaveToDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelDownloadFolder
            // 
            this.linkLabelDownloadFolder.AutoEllipsis = true;
            this.linkLabelDownloadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelDownloadFolder.Height = 16;
            this.linkLabelDownloadFolder.Name = "linkLabelDownloadFolder";
            this.linkLabelDownloadFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDownloadFolder_LinkClicked);
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackgroundImage = TALNOTIA.Properties.Resources.folder_icon;
            this.buttonSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Text = "...";
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // checkBoxSubtitles: the handler sets Checked itself
            // 
            this.checkBoxSubtitles.AutoCheck = false;
            this.checkBoxSubtitles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxSubtitles.Name = "checkBoxSubtitles";
            this.checkBoxSubtitles.Text = "Download subtitles";
            this.checkBoxSubtitles.Click += new System.EventHandler(this.checkBoxSubtitles_Click);
            // 
            // preferencesProTable
            // 
            this.preferencesProTable.ColumnCount = 2;
            this.preferencesProTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.preferencesProTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.preferencesProTable.Controls.Add(this.checkBoxAutoConvertTo, 0, 0);
            this.preferencesProTable.SetColumnSpan(this.checkBoxAutoConvertTo, 2);
            this.preferencesProTable.Controls.Add(this.lblConvertTo, 0, 1);
            this.preferencesProTable.Controls.Add(this.comboBoxConvert, 1, 1);
            this.preferencesProTable.Controls.Add(this.labelConversionQualityDownload, 0, 2);
            this.preferencesProTable.Controls.Add(this.comboBoxConversionQuality, 1, 2);
            this.preferencesProTable.Controls.Add(this.checkBoxDeleteOriginalFile, 0, 3);
            this.preferencesProTable.SetColumnSpan(this.checkBoxDeleteOriginalFile, 2);
            this.preferencesProTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preferencesProTable.Name = "preferencesProTable";
            this.preferencesProTable.RowCount = 5;
            this.preferencesProTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesProTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesProTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesProTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.preferencesProTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // checkBoxAutoConvertTo: the handler sets Checked itself
            // 
            this.checkBoxAutoConvertTo.AutoCheck = false;
            this.checkBoxAutoConvertTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxAutoConvertTo.Name = "checkBoxAutoConvertTo";
            this.checkBoxAutoConvertTo.Text = "Convert after download";
            this.checkBoxAutoConvertTo.Click += new System.EventHandler(this.checkBoxAutoConvertTo_Click);
            // 
            // lblConvertTo
            // 
            this.lblConvertTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConvertTo.Name = "lblConvertTo";
            this.lblConvertTo.Text = "Convert to:";
            this.lblConvertTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxConvert: SetLanguage wires comboBoxConvert_SelectedIndexChanged
            // 
            this.comboBoxConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxConvert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConvert.Name = "comboBoxConvert";
            // 
            // labelConversionQualityDownload
            // 
            this.labelConversionQualityDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelConversionQualityDownload.Name = "labelConversionQualityDownload";
            this.labelConversionQualityDownload.Text = "Conversion quality:";
            this.labelConversionQualityDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxConversionQuality
            // 
            this.comboBoxConversionQuality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxConversionQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConversionQuality.Name = "comboBoxConversionQuality";
            // 
            // checkBoxDeleteOriginalFile: the handler sets Checked itself
            // 
            this.checkBoxDeleteOriginalFile.AutoCheck = false;
            this.checkBoxDeleteOriginalFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxDeleteOriginalFile.Name = "checkBoxDeleteOriginalFile";
            this.checkBoxDeleteOriginalFile.Text = "Delete original file after conversion";
            this.checkBoxDeleteOriginalFile.Click += new System.EventHandler(this.checkBoxDeleteOriginalFile_Click);
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonDownload.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.buttonDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDownload.ForeColor = System.Drawing.Color.White;
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(160, 38);
            this.buttonDownload.Text = "Download";
            this.buttonDownload.UseVisualStyleBackColor = false;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // tabConvert
            // 
            this.tabConvert.Controls.Add(this.tableLayoutTabConvert);
            this.tabConvert.Name = "tabConvert";
            this.tabConvert.Padding = new System.Windows.Forms.Padding(8);
            this.tabConvert.Text = "Convert";
            this.tabConvert.UseVisualStyleBackColor = true;
            // 
            // tableLayoutTabConvert
            // 
            this.tableLayoutTabConvert.ColumnCount = 3;
            this.tableLayoutTabConvert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutTabConvert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutTabConvert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutTabConvert.Controls.Add(this.labelSelectTheVideo, 0, 0);
            this.tableLayoutTabConvert.Controls.Add(this.textBoxVideoFile, 1, 0);
            this.tableLayoutTabConvert.Controls.Add(this.buttonSelectFileConvert, 2, 0);
            this.tableLayoutTabConvert.Controls.Add(this.labelConvertVideo, 0, 1);
            this.tableLayoutTabConvert.Controls.Add(this.comboBoxConvertVideo, 1, 1);
            this.tableLayoutTabConvert.Controls.Add(this.labelConversionQualityConvert, 0, 2);
            this.tableLayoutTabConvert.Controls.Add(this.comboBoxQuality, 1, 2);
            this.tableLayoutTabConvert.Controls.Add(this.labelChangeVolume, 0, 3);
            this.tableLayoutTabConvert.Controls.Add(this.trackBarVolume, 1, 3);
            this.tableLayoutTabConvert.Controls.Add(this.checkBoxCutVideo, 0, 4);
            this.tableLayoutTabConvert.Controls.Add(this.tableLayoutPanel18, 1, 4);
            this.tableLayoutTabConvert.Controls.Add(this.labelSaveToConvert, 0, 5);
            this.tableLayoutTabConvert.Controls.Add(this.linkLabelConvertLocation, 1, 5);
            this.tableLayoutTabConvert.Controls.Add(this.buttonSaveTo, 2, 5);
            this.tableLayoutTabConvert.Controls.Add(this.checkBoxSameFolder, 1, 6);
            this.tableLayoutTabConvert.Controls.Add(this.checkBoxDeleteOriginalFileConvert, 1, 7);
            this.tableLayoutTabConvert.Controls.Add(this.labelFeatureUpgradeConvert, 1, 8);
            this.tableLayoutTabConvert.Controls.Add(this.panel20, 1, 10);
            this.tableLayoutTabConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutTabConvert.Name = "tableLayoutTabConvert";
            this.tableLayoutTabConvert.RowCount = 11;
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutTabConvert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            // 
            // labelSelectTheVideo
            // 
            this.labelSelectTheVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSelectTheVideo.Name = "labelSelectTheVideo";
            this.labelSelectTheVideo.Text = "Select the file(s) to convert:";
            this.labelSelectTheVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxVideoFile
            // 
            this.textBoxVideoFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxVideoFile.Name = "textBoxVideoFile";
            this.textBoxVideoFile.ReadOnly = true;
            // 
            // buttonSelectFileConvert
            // 
            this.buttonSelectFileConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSelectFileConvert.Name = "buttonSelectFileConvert";
            this.buttonSelectFileConvert.Text = "...";
            this.buttonSelectFileConvert.Click += new System.EventHandler(this.buttonSelectFileConvert_Click);
            // 
            // labelConvertVideo
            // 
            this.labelConvertVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelConvertVideo.Name = "labelConvertVideo";
            this.labelConvertVideo.Text = "Convert to:";
            this.labelConvertVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxConvertVideo
            // 
            this.comboBoxConvertVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxConvertVideo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConvertVideo.Name = "comboBoxConvertVideo";
            // 
            // labelConversionQualityConvert
            // 
            this.labelConversionQualityConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelConversionQualityConvert.Name = "labelConversionQualityConvert";
            this.labelConversionQualityConvert.Text = "Conversion quality:";
            this.labelConversionQualityConvert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxQuality
            // 
            this.comboBoxQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuality.Name = "comboBoxQuality";
            // 
            // labelChangeVolume
            // 
            this.labelChangeVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelChangeVolume.Name = "labelChangeVolume";
            this.labelChangeVolume.Text = "Volume:";
            this.labelChangeVolume.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trackBarVolume: the middle (20) is the original volume; the tooltip shows Value * 5 percent
            // 
            this.trackBarVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVolume.Maximum = 40;
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.TickFrequency = 4;
            this.trackBarVolume.Value = 20;
            this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
            // 
            // checkBoxCutVideo: the handler sets Checked itself
            // 
            this.checkBoxCutVideo.AutoCheck = false;
            this.checkBoxCutVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxCutVideo.Name = "checkBoxCutVideo";
            this.checkBoxCutVideo.Text = "Cut video";
            this.checkBoxCutVideo.Click += new System.EventHandler(this.checkBoxCutVideo_Click);
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.ColumnCount = 5;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel18.Controls.Add(this.labelStartTime, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.textBoxStartTime, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.labelEndTime, 2, 0);
            this.tableLayoutPanel18.Controls.Add(this.textBoxEndTime, 3, 0);
            this.tableLayoutPanel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel18.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.RowCount = 1;
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelStartTime
            // 
            this.labelStartTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStartTime.Enabled = false;
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Text = "Start (hh:mm:ss):";
            this.labelStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxStartTime
            // 
            this.textBoxStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStartTime.Enabled = false;
            this.textBoxStartTime.Name = "textBoxStartTime";
            // 
            // labelEndTime
            // 
            this.labelEndTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEndTime.Enabled = false;
            this.labelEndTime.Name = "labelEndTime";
            this.labelEndTime.Text = "End (hh:mm:ss):";
            this.labelEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxEndTime
            // 
            this.textBoxEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEndTime.Enabled = false;
            this.textBoxEndTime.Name = "textBoxEndTime";
            // 
            // labelSaveToConvert
            // 
            this.labelSaveToConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSaveToConvert.Name = "labelSaveToConvert";
            this.labelSaveToConvert.Text = "Save to:";
            this.labelSaveToConvert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelConvertLocation
            // 
            this.linkLabelConvertLocation.AutoEllipsis = true;
            this.linkLabelConvertLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelConvertLocation.Height = 16;
            this.linkLabelConvertLocation.Name = "linkLabelConvertLocation";
            this.linkLabelConvertLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSearchConvert_LinkClicked);
            // 
            // buttonSaveTo
            // 
            this.buttonSaveTo.BackgroundImage = TALNOTIA.Properties.Resources.folder_icon;
            this.buttonSaveTo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonSaveTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSaveTo.Name = "buttonSaveTo";
            this.buttonSaveTo.Text = "...";
            this.buttonSaveTo.Click += new System.EventHandler(this.buttonSaveTo_Click);
            // 
            // checkBoxSameFolder
            // 
            this.checkBoxSameFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxSameFolder.Name = "checkBoxSameFolder";
            this.checkBoxSameFolder.Text = "Same as download folder";
            this.checkBoxSameFolder.CheckedChanged += new System.EventHandler(this.checkBoxSameFolder_CheckedChanged);
            // 
            // checkBoxDeleteOriginalFileConvert: the handler sets Checked itself
            // 
            this.checkBoxDeleteOriginalFileConvert.AutoCheck = false;
            this.checkBoxDeleteOriginalFileConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxDeleteOriginalFileConvert.Name = "checkBoxDeleteOriginalFileConvert";
            this.checkBoxDeleteOriginalFileConvert.Text = "Delete original file after conversion";
            this.checkBoxDeleteOriginalFileConvert.Click += new System.EventHandler(this.checkBoxDeleteOriginalFileConvert_Click);
            // 
            // labelFeatureUpgradeConvert
            // 
            this.labelFeatureUpgradeConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFeatureUpgradeConvert.ForeColor = System.Drawing.Color.DimGray;
            this.labelFeatureUpgradeConvert.Name = "labelFeatureUpgradeConvert";
            this.labelFeatureUpgradeConvert.Text = "* Premium feature";
            this.labelFeatureUpgradeConvert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel20: holds buttonConvert on its right (Mono places a right-anchored button in a
            // multi-column table cell with no width)
            // 
            this.panel20.Controls.Add(this.buttonConvert);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel20.Name = "panel20";
            // 
            // buttonConvert
            // 
            this.buttonConvert.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonConvert.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.buttonConvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConvert.ForeColor = System.Drawing.Color.White;
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(160, 38);
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.UseVisualStyleBackColor = false;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // tabActivity
            // 
            this.tabActivity.Controls.Add(this.tableLayoutPanel12);
            this.tabActivity.Name = "tabActivity";
            this.tabActivity.Padding = new System.Windows.Forms.Padding(8);
            this.tabActivity.Text = "Activity";
            this.tabActivity.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel12: row 0 is the faster-download upgrade line
            // 
            this.tableLayoutPanel12.ColumnCount = 1;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.talnotiaRoundedPanel1, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.activityDataGridView1, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.activityControl, 0, 2);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 3;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            // 
            // talnotiaRoundedPanel1
            // 
            this.talnotiaRoundedPanel1.Controls.Add(this.panel24);
            this.talnotiaRoundedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.talnotiaRoundedPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.talnotiaRoundedPanel1.Name = "talnotiaRoundedPanel1";
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this.linkLabel6);
            this.panel24.Controls.Add(this.label2);
            this.panel24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel24.Name = "panel24";
            this.panel24.Padding = new System.Windows.Forms.Padding(1);
            this.panel24.Size = new System.Drawing.Size(900, 30);
            this.panel24.Click += new System.EventHandler(this.panel24_Click);
            this.panel24.Paint += new System.Windows.Forms.PaintEventHandler(this.panel24_Paint);
            this.panel24.MouseHover += new System.EventHandler(this.panel24_MouseHover);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.Text = "Download up to 4x faster with Premium";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.label2.MouseHover += new System.EventHandler(this.label2_MouseHover);
            // 
            // linkLabel6
            // 
            this.linkLabel6.ActiveLinkColor = System.Drawing.Color.White;
            this.linkLabel6.BackColor = TALNOTIA.Core.Constants.TALNOTIAGreen;
            this.linkLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel6.AutoSize = true;
            this.linkLabel6.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel6.LinkColor = System.Drawing.Color.White;
            this.linkLabel6.Name = "linkLabel6";
            this.linkLabel6.Location = new System.Drawing.Point(780, 8);
            this.linkLabel6.Text = "Upgrade now";
            this.linkLabel6.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel6_LinkClicked);
            this.linkLabel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.linkLabel6_MouseDown);
            this.linkLabel6.MouseEnter += new System.EventHandler(this.linkLabel6_MouseEnter);
            this.linkLabel6.MouseHover += new System.EventHandler(this.linkLabel6_MouseHover);
            this.linkLabel6.MouseLeave += new System.EventHandler(this.linkLabel6_MouseLeave);
            this.linkLabel6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.linkLabel6_MouseUp);
            // 
            // activityDataGridView1: the columns are added by SetActivityDataGrid; _CellMouseClick
            // takes DataGridViewCellEventArgs, so it is wired to CellClick
            // 
            this.activityDataGridView1.AllowUserToAddRows = false;
            this.activityDataGridView1.AllowUserToDeleteRows = false;
            this.activityDataGridView1.AllowUserToResizeRows = false;
            this.activityDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.activityDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityDataGridView1.Name = "activityDataGridView1";
            this.activityDataGridView1.ReadOnly = true;
            this.activityDataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.activityDataGridView1_CellClick);
            this.activityDataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.activityDataGridView1_CellMouseClick);
            this.activityDataGridView1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.activityDataGridView1_CellMouseEnter);
            this.activityDataGridView1.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.activityDataGridView1_CellMouseLeave);
            this.activityDataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.activityDataGridView1_CellValueChanged);
            this.activityDataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.activityDataGridView1_ColumnHeaderMouseClick);
            this.activityDataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.activityDataGridView1_ColumnWidthChanged);
            this.activityDataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.activityDataGridView1_SortCompare);
            this.activityDataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.activityDataGridView1_MouseDown);
            // 
            // activityControl: the buttons start disabled, as updateTableControl expects
            // 
            this.activityControl.ColumnCount = 6;
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.activityControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.activityControl.Controls.Add(this.buttonPlay, 0, 0);
            this.activityControl.Controls.Add(this.buttonPause, 1, 0);
            this.activityControl.Controls.Add(this.buttonStop, 2, 0);
            this.activityControl.Controls.Add(this.buttonDelete, 3, 0);
            this.activityControl.Controls.Add(this.buttonOpen, 5, 0);
            this.activityControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityControl.Name = "activityControl";
            this.activityControl.RowCount = 1;
            this.activityControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // buttonPlay
            // 
            this.buttonPlay.BackgroundImage = TALNOTIA.Properties.Resources.play_icon_dis;
            this.buttonPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPlay.Enabled = false;
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Text = "\u25B6";
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.BackgroundImage = TALNOTIA.Properties.Resources.pause_icon_dis;
            this.buttonPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonPause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPause.Enabled = false;
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Text = "\u275A\u275A";
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.BackgroundImage = TALNOTIA.Properties.Resources.stop_icon_dis;
            this.buttonStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStop.Enabled = false;
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Text = "\u25A0";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackgroundImage = TALNOTIA.Properties.Resources.delete_icon_dis;
            this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Text = "\u2715";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.BackgroundImage = TALNOTIA.Properties.Resources.folder_icon;
            this.buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Text = "...";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // tabPlay
            // 
            this.tabPlay.Controls.Add(this.tableLayoutPanel11);
            this.tabPlay.Name = "tabPlay";
            this.tabPlay.Padding = new System.Windows.Forms.Padding(8);
            this.tabPlay.Text = "Play";
            this.tabPlay.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 3;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel11.Controls.Add(this.labelChooseDirectory, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.textBoxChooseDirectoryPlay, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.buttonSearchPlay, 2, 0);
            this.tableLayoutPanel11.Controls.Add(this.comboBoxPlay, 1, 1);
            this.tableLayoutPanel11.Controls.Add(this.labelFilesList, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.listBoxPlay, 0, 3);
            this.tableLayoutPanel11.SetColumnSpan(this.listBoxPlay, 3);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 4;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelChooseDirectory
            // 
            this.labelChooseDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelChooseDirectory.Name = "labelChooseDirectory";
            this.labelChooseDirectory.Text = "Choose a folder:";
            this.labelChooseDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxChooseDirectoryPlay
            // 
            this.textBoxChooseDirectoryPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxChooseDirectoryPlay.Name = "textBoxChooseDirectoryPlay";
            this.textBoxChooseDirectoryPlay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxChooseDirectoryPlay_KeyDown);
            // 
            // buttonSearchPlay
            // 
            this.buttonSearchPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSearchPlay.Name = "buttonSearchPlay";
            this.buttonSearchPlay.Text = "...";
            this.buttonSearchPlay.Click += new System.EventHandler(this.buttonSearchPlay_Click);
            // 
            // comboBoxPlay
            // 
            this.comboBoxPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPlay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlay.Name = "comboBoxPlay";
            this.comboBoxPlay.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlay_SelectedIndexChanged);
            // 
            // labelFilesList
            // 
            this.labelFilesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFilesList.Name = "labelFilesList";
            this.labelFilesList.Text = "Files:";
            this.labelFilesList.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // listBoxPlay
            // 
            this.listBoxPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxPlay.IntegralHeight = false;
            this.listBoxPlay.Name = "listBoxPlay";
            this.listBoxPlay.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxPlay_MouseDoubleClick);
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tableLayoutPanelSettings);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(8);
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelSettings: row 2 is the licence box (102 with a licence, 84 without)
            // 
            this.tableLayoutPanelSettings.ColumnCount = 1;
            this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSettings.Controls.Add(this.tableLayoutPanelSettingsLogo, 0, 0);
            this.tableLayoutPanelSettings.Controls.Add(this.tableLayoutPanel7, 0, 1);
            this.tableLayoutPanelSettings.Controls.Add(this.tableLayoutPanel20, 0, 2);
            this.tableLayoutPanelSettings.Controls.Add(this.flowLayoutPanel2, 0, 3);
            this.tableLayoutPanelSettings.Controls.Add(this.disclaimer, 0, 4);
            this.tableLayoutPanelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSettings.Name = "tableLayoutPanelSettings";
            this.tableLayoutPanelSettings.RowCount = 5;
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanelSettingsLogo
            // 
            this.tableLayoutPanelSettingsLogo.ColumnCount = 2;
            this.tableLayoutPanelSettingsLogo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSettingsLogo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanelSettingsLogo.Controls.Add(this.labelTALNOTIADownloaderPro, 0, 0);
            this.tableLayoutPanelSettingsLogo.Controls.Add(this.labelVersion, 0, 1);
            this.tableLayoutPanelSettingsLogo.Controls.Add(this.buttonCheckForUpdate, 1, 0);
            this.tableLayoutPanelSettingsLogo.SetRowSpan(this.buttonCheckForUpdate, 2);
            this.tableLayoutPanelSettingsLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSettingsLogo.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelSettingsLogo.Name = "tableLayoutPanelSettingsLogo";
            this.tableLayoutPanelSettingsLogo.RowCount = 2;
            this.tableLayoutPanelSettingsLogo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSettingsLogo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // labelTALNOTIADownloaderPro
            // 
            this.labelTALNOTIADownloaderPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTALNOTIADownloaderPro.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 11F, System.Drawing.FontStyle.Bold);
            this.labelTALNOTIADownloaderPro.Name = "labelTALNOTIADownloaderPro";
            this.labelTALNOTIADownloaderPro.Text = "TALNOTIA Video Downloader";
            this.labelTALNOTIADownloaderPro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            this.labelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCheckForUpdate
            // 
            this.buttonCheckForUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckForUpdate.Name = "buttonCheckForUpdate";
            this.buttonCheckForUpdate.Size = new System.Drawing.Size(160, 30);
            this.buttonCheckForUpdate.Text = "Check for updates";
            this.buttonCheckForUpdate.Click += new System.EventHandler(this.buttonCheckForUpdate_Click);
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 3;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.languageComboLabel, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.comboBoxLanguages, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // languageComboLabel
            // 
            this.languageComboLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.languageComboLabel.Name = "languageComboLabel";
            this.languageComboLabel.Text = "Language:";
            this.languageComboLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxLanguages: InitializeForm fills it and wires comboBoxLanguages_SelectedIndexChanged
            // 
            this.comboBoxLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLanguages.DisplayMember = "Value";
            this.comboBoxLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguages.Name = "comboBoxLanguages";
            // 
            // tableLayoutPanel20: row 2 is the expiration date (18 with a licence, 0 without)
            // 
            this.tableLayoutPanel20.ColumnCount = 1;
            this.tableLayoutPanel20.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel20.Controls.Add(this.labelYourLicense, 0, 0);
            this.tableLayoutPanel20.Controls.Add(this.textBoxLicense, 0, 1);
            this.tableLayoutPanel20.Controls.Add(this.tableLayoutPanel21, 0, 2);
            this.tableLayoutPanel20.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel20.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel20.Name = "tableLayoutPanel20";
            this.tableLayoutPanel20.RowCount = 4;
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel20.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            // 
            // labelYourLicense
            // 
            this.labelYourLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelYourLicense.Name = "labelYourLicense";
            this.labelYourLicense.Text = "Your license:";
            this.labelYourLicense.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // textBoxLicense
            // 
            this.textBoxLicense.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.ReadOnly = true;
            this.textBoxLicense.Size = new System.Drawing.Size(300, 20);
            this.textBoxLicense.Visible = false;
            // 
            // tableLayoutPanel21
            // 
            this.tableLayoutPanel21.ColumnCount = 2;
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel21.Controls.Add(this.labelExpirationDate, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.labelExpirationDateValue, 1, 0);
            this.tableLayoutPanel21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel21.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.RowCount = 1;
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // labelExpirationDate
            // 
            this.labelExpirationDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelExpirationDate.Name = "labelExpirationDate";
            this.labelExpirationDate.Text = "Expiration date:";
            this.labelExpirationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExpirationDateValue
            // 
            this.labelExpirationDateValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelExpirationDateValue.Name = "labelExpirationDateValue";
            this.labelExpirationDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonSettingsActivate);
            this.flowLayoutPanel1.Controls.Add(this.buttonTransferLicense);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonSettingsActivate
            // 
            this.buttonSettingsActivate.Name = "buttonSettingsActivate";
            this.buttonSettingsActivate.Size = new System.Drawing.Size(160, 26);
            this.buttonSettingsActivate.Text = "Activate";
            this.buttonSettingsActivate.Click += new System.EventHandler(this.buttonSettingsActivate_Click);
            // 
            // buttonTransferLicense
            // 
            this.buttonTransferLicense.Name = "buttonTransferLicense";
            this.buttonTransferLicense.Size = new System.Drawing.Size(160, 26);
            this.buttonTransferLicense.Text = "Transfer license";
            this.buttonTransferLicense.Visible = false;
            this.buttonTransferLicense.Click += new System.EventHandler(this.buttonTransferLicense_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.linkLabelTerms);
            this.flowLayoutPanel2.Controls.Add(this.linkLabelPrivacyPolicy);
            this.flowLayoutPanel2.Controls.Add(this.linkLabel5);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // linkLabelTerms
            // 
            this.linkLabelTerms.AutoSize = true;
            this.linkLabelTerms.Name = "linkLabelTerms";
            this.linkLabelTerms.Text = "Terms of use";
            this.linkLabelTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTerms_LinkClicked);
            // 
            // linkLabelPrivacyPolicy
            // 
            this.linkLabelPrivacyPolicy.AutoSize = true;
            this.linkLabelPrivacyPolicy.Name = "linkLabelPrivacyPolicy";
            this.linkLabelPrivacyPolicy.Text = "Privacy policy";
            this.linkLabelPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPrivacyPolicy_LinkClicked);
            // 
            // linkLabel5
            // 
            this.linkLabel5.AutoSize = true;
            this.linkLabel5.Name = "linkLabel5";
            this.linkLabel5.Text = "About";
            this.linkLabel5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel5_LinkClicked);
            // 
            // disclaimer
            // 
            this.disclaimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.disclaimer.ForeColor = System.Drawing.Color.DimGray;
            this.disclaimer.Name = "disclaimer";
            // 
            // timerCallApi: asks the server again every hour (InitializeForm enables it)
            // 
            this.timerCallApi.Interval = 3600000;
            this.timerCallApi.Tick += new System.EventHandler(this.timerCallApi_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.rightBorder);
            this.Controls.Add(this.mainNavigationTable);
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TALNOTIA Video Downloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.mainNavigationTable.ResumeLayout(false);
            this.pnlContainer.ResumeLayout(false);
            this.mainTable.ResumeLayout(false);
            this.tableLayoutPanel22.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabDownload.ResumeLayout(false);
            this.downloadTabFullTable.ResumeLayout(false);
            this.roundedPanel1.ResumeLayout(false);
            this.preferencesTable.ResumeLayout(false);
            this.tabConvert.ResumeLayout(false);
            this.tableLayoutTabConvert.ResumeLayout(false);
            this.tableLayoutTabConvert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.tabActivity.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.talnotiaRoundedPanel1.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.panel24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityDataGridView1)).EndInit();
            this.tabPlay.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tableLayoutPanelSettings.ResumeLayout(false);
            this.tableLayoutPanel20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityItemBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
