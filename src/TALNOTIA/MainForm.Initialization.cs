/*
 * Builds the main window's starting state and handles its navigation buttons, ad panes, URL
 * pasting and closing. InitializeForm fills the option lists for download quality, conversion type
 * and conversion quality, binds the language list, applies saved settings, starts both ad panes
 * and the API timer, and builds the activity grid. It then adds work left from an earlier session,
 * plus any URL stored in the DwdUrl setting, to Program.Engine.ActivityItems. Each ad pane shows a
 * local loader page at once, and that page is replaced by fetched or built-in HTML when its
 * asynchronous download completes. SetDownloadQuality and SaveDownloadQuality convert between the
 * saved quality value and the quality combo's position, and the closing handler writes those
 * choices and the pending items back before exit.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using TALNOTIA.Localization;
using TALNOTIA.Models;
using TALNOTIA.Core;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Media;
using System.Diagnostics;
using System.Net;
using TALNOTIA.UI.Controls;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Drawing.Design;
namespace TALNOTIA
{
    public partial class MainForm : Form
    {
        #region methods

        /// <summary>
        /// Runs the whole startup sequence in a fixed order: option lists, language binding,
        /// settings and ads, licence and timer, active language, grid, and last the restored and
        /// automatic queue items. The grid must exist before items are queued, and ad panes and
        /// premium state are set before the language is applied.
        /// </summary>
        private void InitializeForm()
        {
            #region ItemSource Download Quality

            // The order of these Add calls fixes each entry's position: BestAvailable is 0,
            // UltraHD8 1, UltraHD 2, Medium 3, FullHD 4 and so on to VeryLow at 10.
            // SetDownloadQuality and SaveDownloadQuality hard-code these same positions, so moving
            // or inserting an entry here means changing both methods.
            DownloadQuality.Add(new LocalizedComboBox()
                 {
                     Index = (int)ActivityItem.DownloadQualityType.BestAvailable,
                     LocalizationKey = "dlg.main.combo.dwnl.best"});            
            DownloadQuality.Add(new LocalizedComboBox()
            {
                Index = (int)ActivityItem.DownloadQualityType.UltraHD8,
                LocalizationKey = "dlg.main.combo.dwnl.8K"
            });
            DownloadQuality.Add(new LocalizedComboBox()
            {
                Index = (int)ActivityItem.DownloadQualityType.UltraHD,
                LocalizationKey = "dlg.main.combo.dwnl.4K"
            });
            // Medium sits at position 3, ahead of FullHD, even though its label key is 2K; the two
            // mapping methods rely on this position.
            DownloadQuality.Add(new LocalizedComboBox()
            {
                Index = (int)ActivityItem.DownloadQualityType.Medium,
                LocalizationKey = "dlg.main.combo.dwnl.2K"
            });
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.FullHD,
                    LocalizationKey = "dlg.main.combo.dwnl.fullhd"});
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.HD,
                    LocalizationKey = "dlg.main.combo.dwnl.hd"});
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.Standard,
                    LocalizationKey = "dlg.main.combo.dwnl.standard"});
            // The two medium entries take positions 7 (flv) and 8 (mp4), between Standard and Low.
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.Mediumflv,
                    LocalizationKey = "dlg.main.combo.dwnl.mediumflv"});
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.Mediummp4,
                    LocalizationKey = "dlg.main.combo.dwnl.mediummp4"});
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.Low,
                    LocalizationKey = "dlg.main.combo.dwnl.low"});
            DownloadQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.DownloadQualityType.VeryLow,
                    LocalizationKey = "dlg.main.combo.dwnl.verylow"});
            #endregion ItemSource Download Quality
            #region ItemSouce Convert Type
            // Each conversion target pairs its enum value, cast to int as Index, with the
            // localization key for its label; Manual is added last.
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.iPad,
                    LocalizationKey = "dlg.main.combo.convrt.ipad"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.iPod,
                    LocalizationKey = "dlg.main.combo.convrt.ipod"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.iPhone,
                    LocalizationKey = "dlg.main.combo.convrt.iphone"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.PSP,
                    LocalizationKey = "dlg.main.combo.convrt.psp"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.Cell,
                    LocalizationKey = "dlg.main.combo.convrt.cell"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.WMV,
                    LocalizationKey = "dlg.main.combo.convrt.wmv"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.XVID,
                    LocalizationKey = "dlg.main.combo.convrt.xvid"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.MPEG,
                    LocalizationKey = "dlg.main.combo.convrt.mpeg"});
            ConvertType.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ConvertType.Manual,
                    LocalizationKey = "dlg.main.combo.convrt.manual"});
            // Conversion quality choices start with Same, followed by Low, Medium, Optimal and
            // High in that order.
            ConvertQuality.Add(new LocalizedComboBox()
            {
                Index = (int)ActivityItem.ItemQuality.Same,
                LocalizationKey = "dlg.main.combo.convrtquality.same"
            });
            ConvertQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ItemQuality.Low,
                    LocalizationKey = "dlg.main.combo.convrtquality.low"});

            ConvertQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ItemQuality.Medium,
                    LocalizationKey = "dlg.main.combo.convrtquality.med"});
            ConvertQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ItemQuality.Optimal,
                    LocalizationKey = "dlg.main.combo.convrtquality.opt"});
            ConvertQuality.Add(new LocalizedComboBox()
                {
                    Index = (int)ActivityItem.ItemQuality.High,
                    LocalizationKey = "dlg.main.combo.convrtquality.high"});
            #endregion ItemSouce Convert Type
            #region ComboBoxLanguages
            // Sorts the shared Locales list in place, so the engine's own list stays in this order
            // after startup, not only the combo's copy.
            Program.Engine.Localization.Locales.Sort(TALNOTIA.Core.Utilities.CompareKeyValuePairs);                                    
            // Binds a new list of key/value pairs projected from Locales, so later changes to
            // Locales do not reach the combo's data source.
            comboBoxLanguages.DataSource = Program.Engine.Localization.Locales.Select(s => new KeyValuePair<int, string>(s.Key, s.Value)).ToList();
            comboBoxLanguages.ValueMember = "Value";
            // Preselects the saved language; First throws if no locale has the key stored in
            // AppSettings.Language.
            comboBoxLanguages.SelectedItem = Program.Engine.Localization.Locales.First(i => i.Key == Program.Engine.AppSettings.Language);
            // The handler is attached only after SelectedItem has been set, so the initial
            // selection does not run the language-change logic.
            comboBoxLanguages.SelectedIndexChanged += comboBoxLanguages_SelectedIndexChanged;
            #endregion ComboBoxLanguages
            // The play combo gets a single localized entry, which is then selected as index 0.
            comboBoxPlay.Items.Add(Program.Engine.Localization.GetKey("tab.play.combo.view.mru.dirs"));
            comboBoxPlay.SelectedIndex = 0;
            // These calls rely on the option lists above already being filled, and they start the
            // ad downloads and API polling before the grid exists.
            SetControlsFromAppSettings();
            SetHorizontalAd();
            SetVerticalAd();
            UpgradeToPremium(Program.Engine.AppSettings.IsPro);
            VerifyLicense();
            timerCallApi.Enabled = true;
            // The language id is set before SetActivityDataGrid and SetLanguage, so the header
            // keys looked up there use the saved language.
            Program.Engine.Localization.SetLanguageId(Program.Engine.AppSettings.Language);
            SetActivityDataGrid();
            SetLanguage();
            // The older savedItems.ysi file takes precedence; savedItems7.ysi is read only when
            // the older file is absent. Both files live in the common application data folder.
            if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems.ysi")))
            {
                // The legacy store records only the URL, playlist flag, quality and auto-convert
                // flag, so every restored entry becomes a plain download.
                SavedItemInfoManager savedItemInfoManager = new SavedItemInfoManager();
                savedItemInfoManager.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems.ysi"));
                foreach (SavedItemInfo savedItemInfo in savedItemInfoManager.LstItems)
                {
                    // The URL also serves as the display name because the legacy record holds no
                    // title; the target folder is the current download path, not the one in use
                    // when the item was saved.
                    ActivityItem item = new ActivityItem()
                    {
                        Type = ActivityItem.ActivityItemType.Download,
                        VideoName = savedItemInfo.VideoUrl,
                        VideoUrl = savedItemInfo.VideoUrl,
                        FilePath = Program.Engine.AppSettings.DownloadPath,
                        IsPlaylist = savedItemInfo.UsePlaylist,
                        DownloadQuality = savedItemInfo.DownloadQuality,
                        AutoConvert = savedItemInfo.AutoConvert
                    };
                    Program.Engine.ActivityItems.Add(item);
                }
                // The file is deleted once its items are queued, so the same items are not queued
                // again on the next start.
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems.ysi"));
            }
            else if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems7.ysi")))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems7.ysi")))
                    {
                        string json = reader.ReadToEnd();

                        // An empty file is neither parsed nor deleted, so it stays on disk and is
                        // read again at the next start.
                        if (json != "")
                        {
                            // The reader is closed first so the file is no longer held open when
                            // File.Delete runs inside the using block.
                            reader.Close();
                            List<ActivityItem> savedItems = JsonConvert.DeserializeObject<List<ActivityItem>>(json);
                            // The file is deleted before the items are added, so an exception
                            // thrown while adding still leaves the file removed.
                            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\savedItems7.ysi"));
                            foreach (ActivityItem activityItem in savedItems)
                            {
                                // Keeps downloads and any item without auto-convert. For example,
                                // a Download with AutoConvert true is kept, a Convert with
                                // AutoConvert false is kept, and a Convert with AutoConvert true
                                // is dropped.
                                if (activityItem.Type == ActivityItem.ActivityItemType.Download || !activityItem.AutoConvert)
                                {
                                    if (activityItem.Type == ActivityItem.ActivityItemType.Convert)
                                    {
                                        // Convert entries are rebuilt as ConvertItem objects,
                                        // copying only the listed fields, because the JSON was
                                        // read back as base ActivityItem instances.
                                        ConvertItem itemC = new ConvertItem()
                                        {
                                            Type = ActivityItem.ActivityItemType.Convert,
                                            ConvertT = activityItem.ConvertT,
                                            VideoName = activityItem.VideoName,
                                            VideoUrl = activityItem.VideoUrl,
                                            FilePath = activityItem.FilePath,
                                            IsPlaylist = activityItem.IsPlaylist,
                                            ConvertQuality = activityItem.ConvertQuality,
                                            Volume = activityItem.Volume,
                                            DeleteOriginalFile = activityItem.DeleteOriginalFile,
                                            ManualCommand = activityItem.ManualCommand,
                                            CutVideo = activityItem.CutVideo,
                                            StartTime = activityItem.StartTime,
                                            EndTime = activityItem.EndTime
                                        };
                                        Program.Engine.ActivityItems.Add(itemC);
                                    }
                                    else
                                    {
                                        // Downloads are queued as the deserialized objects
                                        // themselves, with all of their saved fields.
                                        Program.Engine.ActivityItems.Add(activityItem);
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            // A URL stored in the DwdUrl setting is queued as an automatic download at best
            // quality, into the current download folder.
            if (!string.IsNullOrEmpty(Program.Engine.AppSettings.DwdUrl))
            {
                // A value that is not a valid URL is ignored and its registry key is left in
                // place.
                if (TALNOTIA.Core.Utilities.IsValidUrl(Program.Engine.AppSettings.DwdUrl))
                {
                    ActivityItem item = new ActivityItem()
                    {
                        Type = ActivityItem.ActivityItemType.Download,
                        VideoName = Program.Engine.AppSettings.DwdUrl,
                        VideoUrl = Program.Engine.AppSettings.DwdUrl,
                        FilePath = Program.Engine.AppSettings.DownloadPath,
                        IsPlaylist = Program.Engine.AppSettings.DwdUrl.Contains("list"),
                        DownloadQuality = ActivityItem.DownloadQualityType.BestAvailable,
                        AutoConvert = false,
                        IsAutomaticDownload = true
                    };
                    // Records that an automatic download took place before the item is added to
                    // the queue.
                    Program.Engine.AppSettings.HadAutomaticDownload = true;
                    Program.Engine.ActivityItems.Add(item);
                    // The registry value is removed once queued, so the same URL is not downloaded
                    // again on the next start.
                    Program.Engine.AppSettings.DeleteRegistryKey("DwdUrl", true);
                }
            }
        }

        /// <summary>
        /// Fills the vertical ad pane only when ShowAd2 is set. The pane shows the bundled loader
        /// page first, and VerticalAds_DownloadDataComplete replaces it when the placement download
        /// finishes.
        /// </summary>
        private void SetVerticalAd()
        {
            if (Program.Engine.AppSettings.ShowAd2)
            {
                // The pane is sent to a blank page and its document cleared before the loader HTML
                // is assigned, so any earlier content is gone when the loader appears.
                AdBlock.Navigate("about:blank");
                AdBlock.Document.Write(string.Empty);
                AdBlock.DocumentText = TALNOTIA.Core.Utilities.GetDefaultResource("talnotia-loader.html");
                // With a placement URL, the page is fetched in the background. Without one, the
                // pane goes straight to AdLink, and no scripting object is attached on that path.
                if (!String.IsNullOrEmpty(Program.Engine.AppSettings.AdsPlacementUrl2))
                {
                    WebClientManager webClient = new WebClientManager();
                    webClient.Url = Program.Engine.AppSettings.AdsPlacementUrl2;
                    webClient.DownloadDataComplete += VerticalAds_DownloadDataComplete;
                    webClient.StartDataDownload();
                }
                else AdBlock.Navigate(Program.Engine.AppSettings.AdLink);
            }
        }

        /// <summary>
        /// The ad panes' script object: the ad pages reach OpenLink alone, and for web links only,
        /// not every public member of the main form.
        /// </summary>
        [ComVisible(true)]
        public class AdScripting
        {
            /// <summary>
            /// The form that OpenLink forwards to; it is set once by the constructor.
            /// </summary>
            private readonly MainForm form;

            public AdScripting(MainForm form)
            {
                this.form = form;
            }

            /// <summary>
            /// Page script calls this method; the link is forwarded to the form only when
            /// Utilities.IsValidUrl accepts it, and any other value is ignored.
            /// </summary>
            public void OpenLink(string link)
            {
                if (Utilities.IsValidUrl(link))
                    form.OpenLink(link);
            }
        }

        /// <summary>
        /// Completion handler for the vertical pane: it uses the downloaded HTML, or the bundled
        /// win_default.html when the download reports an error. Either text is stored in
        /// AdsPlacement2DocumentText, filled with template parameters and shown.
        /// </summary>
        private void VerticalAds_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                // The event arrives typed as EventArgs and is cast to
                // DownloadDataCompletedEventArgs; a failed cast ends up in the empty catch below.
                if (((System.Net.DownloadDataCompletedEventArgs)e).Error == null)
                {
                    // The downloaded bytes are decoded as UTF-8 whatever encoding the server
                    // declares.
                    Program.Engine.AppSettings.AdsPlacement2DocumentText = System.Text.Encoding.UTF8.GetString(((System.Net.DownloadDataCompletedEventArgs)e).Result);
                    List<KeyValuePair<string, string>> dictTemplateParams = Utilities.InitializeTemplateParamsList();
                    // The vertical pane adds the FT parameter with value 35; the horizontal pane
                    // uses 13 instead.
                    dictTemplateParams.Add(new KeyValuePair<string, string>(Utilities.FT, "35"));
                    AdBlock.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.AdsPlacement2DocumentText, dictTemplateParams);
                    // The script object is attached after DocumentText is set, on both the success
                    // and fallback paths.
                    AdBlock.ObjectForScripting = new AdScripting(this);
                }
                else
                {
                    Program.Engine.AppSettings.AdsPlacement2DocumentText = TALNOTIA.Core.Utilities.GetDefaultResource("win_default.html");
                    List<KeyValuePair<string, string>> dictTemplateParams = Utilities.InitializeTemplateParamsList();
                    dictTemplateParams.Add(new KeyValuePair<string, string>(Utilities.FT, "35"));
                    AdBlock.DocumentText
                        = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.AdsPlacement2DocumentText, dictTemplateParams);
                    AdBlock.ObjectForScripting = new AdScripting(this);
                }
                // Any exception in this handler, including one from template filling, leaves the
                // pane with whatever it last showed.
                AdBlock.Show();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Completion handler for the horizontal pane. It works the same way as the vertical one
        /// but stores the text in AdsPlacement1DocumentText, falls back to Default_728x90.html and
        /// sets FT to 13.
        /// </summary>
        private void HorizontalAds_DownloadDataComplete(object sender, EventArgs e)
        {
            try
            {
                if (((System.Net.DownloadDataCompletedEventArgs)e).Error == null)
                {
                    Program.Engine.AppSettings.AdsPlacement1DocumentText = System.Text.Encoding.UTF8.GetString(((System.Net.DownloadDataCompletedEventArgs)e).Result);
                    List<KeyValuePair<string, string>> dictTemplateParams = Utilities.InitializeTemplateParamsList();
                    dictTemplateParams.Add(new KeyValuePair<string, string>(Utilities.FT, "13"));
                    webBrowserHorizontalAd.DocumentText = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.AdsPlacement1DocumentText, dictTemplateParams);
                    webBrowserHorizontalAd.ObjectForScripting = new AdScripting(this);
                }
                else
                {
                    Program.Engine.AppSettings.AdsPlacement1DocumentText = TALNOTIA.Core.Utilities.GetDefaultResource("Default_728x90.html");
                    List<KeyValuePair<string, string>> dictTemplateParams = Utilities.InitializeTemplateParamsList();
                    dictTemplateParams.Add(new KeyValuePair<string, string>(Utilities.FT, "13"));
                    webBrowserHorizontalAd.DocumentText
                        = Utilities.AddTemplateParamsValues(Program.Engine.AppSettings.AdsPlacement1DocumentText, dictTemplateParams);
                    webBrowserHorizontalAd.ObjectForScripting = new AdScripting(this);
                }
                webBrowserHorizontalAd.Show();
            }
            catch (Exception)
            {
            }


        }
        /// <summary>
        /// Horizontal counterpart of SetVerticalAd, gated by ShowAd1 and using AdsPlacementUrl1,
        /// with AdLink as the direct target when no placement URL is set.
        /// </summary>
        private void SetHorizontalAd()
        {
            if (Program.Engine.AppSettings.ShowAd1)
            {
                webBrowserHorizontalAd.Navigate("about:blank");
                webBrowserHorizontalAd.Document.Write(string.Empty);
                webBrowserHorizontalAd.DocumentText = TALNOTIA.Core.Utilities.GetDefaultResource("talnotia-loader.html");
                if(!String.IsNullOrEmpty(Program.Engine.AppSettings.AdsPlacementUrl1))
                { 
                    WebClientManager webClient = new WebClientManager();
                    webClient.Url = Program.Engine.AppSettings.AdsPlacementUrl1;
                    webClient.DownloadDataComplete += HorizontalAds_DownloadDataComplete;
                    webClient.StartDataDownload();
                }
                else webBrowserHorizontalAd.Navigate(Program.Engine.AppSettings.AdLink);
            }
        }

        /// <summary>
        /// Re-applies the premium state after server communication ends. BeginInvoke posts the
        /// update to the form's UI thread and returns without waiting for it to run.
        /// </summary>
        private void Engine_ServerComunicationFinished(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() =>
            {
                UpgradeToPremium(Program.Engine.AppSettings.IsPro);
            }));
        }

        /// <summary>
        /// Restores a navigation button's inactive image when the pointer leaves. The selected
        /// tab's button is skipped, so it keeps its active image.
        /// </summary>
        private void MainNavigation_MouseLeave(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Each navigation button's TabIndex doubles as the index of the tab page it opens, so
            // this compares the button with the current tab.
            if (tabControl.SelectedIndex != btn.TabIndex)
            {
                switch (btn.Name)
                {
                    case "DownloadTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_inactive;
                        break;
                    case "ConvertTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_inactive;
                        break;
                    case "ActivityTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_inactive;
                        break;
                    case "SettingsButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.settings_inactive;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Hover highlight: shows the active image for any navigation button that is not the
        /// current tab. Unknown button names are ignored.
        /// </summary>
        private void MainNavigation_MouseEnter(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (tabControl.SelectedIndex != btn.TabIndex)
            {
                switch (btn.Name)
                {
                    case "DownloadTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_active;
                        break;
                    case "ConvertTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_active;
                        break;
                    case "ActivityTabButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_active;
                        break;
                    case "SettingsButton":
                        btn.BackgroundImage = TALNOTIA.Properties.Resources.settings_active;
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Switches to the tab whose index equals the clicked button's TabIndex, then sets that
        /// button to active and the other three to inactive. Clicking the current tab's button
        /// changes nothing.
        /// </summary>
        private void MainNavigation_MouseClick(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (btn.TabIndex != tabControl.SelectedIndex)
            {
                tabControl.SelectedIndex = btn.TabIndex;
                switch (btn.Name)
                {
                    case "DownloadTabButton":
                        ConvertTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_inactive;
                        ActivityTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_inactive;
                        SettingsButton.BackgroundImage = TALNOTIA.Properties.Resources.settings_inactive;
                        DownloadTabButton.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_active;
                        break;
                    case "ConvertTabButton":
                        DownloadTabButton.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_inactive;
                        ActivityTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_inactive;
                        ConvertTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_active;
                        SettingsButton.BackgroundImage = TALNOTIA.Properties.Resources.settings_inactive;
                        break;
                    case "ActivityTabButton":
                        ConvertTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_inactive;
                        DownloadTabButton.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_inactive;
                        ActivityTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_active;
                        SettingsButton.BackgroundImage = TALNOTIA.Properties.Resources.settings_inactive;
                        break;
                    case "SettingsButton":
                        ConvertTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ConvertTabButton_inactive;

                        DownloadTabButton.BackgroundImage = TALNOTIA.Properties.Resources.DownloadTabButton_inactive;
                        ActivityTabButton.BackgroundImage = TALNOTIA.Properties.Resources.ActivityTabButton_inactive;
                        SettingsButton.BackgroundImage = TALNOTIA.Properties.Resources.settings_active;
                        break;
                    default:
                        break;
                }
            }

        }
        /// <summary>
        /// Sets the Activity datagrid's properties. If there are any saved columns then they are used for the fill weight.
        /// </summary>
        private void SetActivityDataGrid()
        {
            activityDataGridView1.RowHeadersVisible = false;
            activityDataGridView1.BackgroundColor = Color.White;

            // Seven columns in a fixed order: video, file size, progress, speed, status, ETA, and
            // a hidden column headed "ActivityItemId" that is not localized. The numeric checks
            // below depend on this order.
            string[] ColumnNames = { Program.Engine.Localization.GetKey("grid.column.name.video"), Program.Engine.Localization.GetKey("grid.column.name.filesize"), Program.Engine.Localization.GetKey("grid.column.name.progress"),
                Program.Engine.Localization.GetKey("grid.column.name.speed"), Program.Engine.Localization.GetKey("grid.column.name.status"),Program.Engine.Localization.GetKey("grid.column.name.eta") ,"ActivityItemId"};
            // Each pass scans every settings property again to find that column's saved fill
            // weight and the saved sort column and order.
            for (int ColumnsCounter = 0; ColumnsCounter < ColumnNames.Length; ColumnsCounter++)
            {
                float Weight = 0;
                //Search and fill single columns
                System.Configuration.SettingsPropertyCollection props = Properties.Settings.Default.Properties;
                String SortColumn = String.Empty;
                String SortOrder = String.Empty;
                foreach (System.Configuration.SettingsProperty prop in props)
                {
                    // Only columns 0 to 5 can have a saved weight; the hidden id column never
                    // does.
                    if (ColumnsCounter <= 5 && prop.Name == "Column" + ColumnsCounter + "FillWeight")
                    {
                        // The stored value is parsed with float.Parse under the current culture,
                        // so a value that does not parse throws here.
                        Weight = float.Parse(TALNOTIA.Properties.Settings.Default["Column" + ColumnsCounter + "FillWeight"].ToString());
                    }
                    if (prop.Name == "SortColumn")
                    {
                        SortColumn = TALNOTIA.Properties.Settings.Default["SortColumn"].ToString();
                    }
                    if (prop.Name == "SortOrder")
                    {
                        SortOrder = TALNOTIA.Properties.Settings.Default["SortOrder"].ToString();
                    }

                }
                // Column 2 is built as a progress-bar column and can never be sorted.
                if (ColumnsCounter == 2)
                {
                    DataGridViewProgressColumn Column = new DataGridViewProgressColumn();
                    Column.HeaderText = ColumnNames[ColumnsCounter];
                    Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    activityDataGridView1.Columns.Add(Column);
                    activityDataGridView1.Columns[ColumnsCounter].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                else
                {
                    // The other columns are text columns that use the localized header as both the
                    // column name and its header text.
                    activityDataGridView1.Columns.Add(ColumnNames[ColumnsCounter], ColumnNames[ColumnsCounter]);
                    if (ColumnsCounter != 0)
                    {
                        activityDataGridView1.Columns[ColumnsCounter].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    else
                    {
                        activityDataGridView1.Columns[ColumnsCounter].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        activityDataGridView1.Columns[ColumnsCounter].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                    // Column 6 holds the item id and is hidden from the user.
                    if (ColumnsCounter == 6)
                    {
                        activityDataGridView1.Columns[ColumnsCounter].Visible = false;

                    }
                    // Speed and ETA (columns 3 and 5) cannot be sorted. The check for 2 never
                    // matches in this branch because column 2 was handled above.
                    if (ColumnsCounter == 2 || ColumnsCounter == 3 || ColumnsCounter == 5)
                    {
                        activityDataGridView1.Columns[ColumnsCounter].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    else
                    {
                        activityDataGridView1.Columns[ColumnsCounter].SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                }
                // A saved weight above zero wins. For example, a saved Column0FillWeight of 120
                // gives the video column a fill weight of 120 instead of the default 500.
                if (Weight > 0)
                {
                    activityDataGridView1.Columns[ColumnsCounter].FillWeight = Weight;
                }
                else
                {
                    // Without a saved weight, the video column gets fill weight 500, ETA a width
                    // of 50, and every other column, including the hidden id column, a width of
                    // 70.
                    if (ColumnsCounter == 0)
                    {
                        activityDataGridView1.Columns[ColumnsCounter].FillWeight = 500;
                    }
                    else if (ColumnsCounter == 5)
                    {
                        activityDataGridView1.Columns[ColumnsCounter].Width = 50;

                    }
                    else
                    {
                        activityDataGridView1.Columns[ColumnsCounter].Width = 70;
                    }

                }


                // The saved sort is applied only when both the column and the order are present,
                // and only while the matching column is being added.
                if (!String.IsNullOrEmpty(SortColumn) && !String.IsNullOrEmpty(SortOrder))
                {
                    // SortColumn holds the column index as text. For example, a saved "4" with
                    // "Ascending" sorts by status once column 4 exists; any order other than
                    // "Ascending" sorts descending.
                    if (SortColumn == ColumnsCounter.ToString())
                    {
                        ListSortDirection Sorting;
                        if (SortOrder == "Ascending")
                        {
                            Sorting = ListSortDirection.Ascending;
                        }
                        else
                        {
                            Sorting = ListSortDirection.Descending;
                        }
                        activityDataGridView1.Sort(activityDataGridView1.Columns[int.Parse(SortColumn)], Sorting);
                    }

                }
            }

        }

        /// <summary>
        /// Copies the download and conversion folders and the conversion checkboxes from
        /// AppSettings into the controls.
        /// </summary>
        private void SetControlsFromAppSettings()
        {
            linkLabelDownloadFolder.Text = Program.Engine.AppSettings.DownloadPath;

            linkLabelConvertLocation.Text = Program.Engine.AppSettings.ConvertPath;

            checkBoxAutoConvertTo.Checked = Program.Engine.AppSettings.AutoConvert;
            // Both delete-original checkboxes, on the download side and the convert side, show the
            // same DeleteAfterConversion setting.
            checkBoxDeleteOriginalFile.Checked = Program.Engine.AppSettings.DeleteAfterConversion;
            checkBoxDeleteOriginalFileConvert.Checked = Program.Engine.AppSettings.DeleteAfterConversion;
        }
        /// <summary>
        /// Selects the quality combo position that matches the saved DownloadQuality value. For
        /// example, a saved FullHD selects position 4 and VeryLow selects 10. A value matching none
        /// of these checks leaves the selection unchanged.
        /// </summary>
        private void SetDownloadQuality()
        {
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.BestAvailable)
            {
                comboBoxDownloadQuality.SelectedIndex = 0;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.FullHD)
            {
                comboBoxDownloadQuality.SelectedIndex = 4;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.HD)
            {
                comboBoxDownloadQuality.SelectedIndex = 5;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.Standard)
            {
                comboBoxDownloadQuality.SelectedIndex = 6;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.Mediumflv)
            {
                comboBoxDownloadQuality.SelectedIndex = 7;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.Mediummp4)
            {
                comboBoxDownloadQuality.SelectedIndex = 8;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.Low)
            {
                comboBoxDownloadQuality.SelectedIndex = 9;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.VeryLow)
            {
                comboBoxDownloadQuality.SelectedIndex = 10;
            }
            // The Medium, UltraHD and UltraHD8 checks come last but still map to positions 3, 2
            // and 1. The checks are independent, so their order does not affect the result.
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.Medium)
            {
                comboBoxDownloadQuality.SelectedIndex = 3;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.UltraHD)
            {
                comboBoxDownloadQuality.SelectedIndex = 2;
            }
            if (Program.Engine.AppSettings.DownloadQuality == (int)ActivityItem.DownloadQualityType.UltraHD8)
            {
                comboBoxDownloadQuality.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// Reverse of SetDownloadQuality: stores the enum value for the selected combo position. A
        /// position outside 0 to 10, such as -1 with nothing selected, leaves the saved quality
        /// unchanged.
        /// </summary>
        private void SaveDownloadQuality()
        {
            if (comboBoxDownloadQuality.SelectedIndex == 0)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.BestAvailable;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 1)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.UltraHD8;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 2)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.UltraHD;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 3)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.Medium;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 4)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.FullHD;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 5)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.HD;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 6)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.Standard;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 7)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.Mediumflv;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 8)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.Mediummp4;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 9)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.Low;
            }
            if (comboBoxDownloadQuality.SelectedIndex == 10)
            {
                Program.Engine.AppSettings.DownloadQuality = (int)ActivityItem.DownloadQualityType.VeryLow;
            }
        }

        #region RichTextBoxURL
        /// <summary>
        /// Handles Ctrl+V itself and marks the key as handled, so the text box's own paste never
        /// runs.
        /// </summary>
        private void RichTextBoxURL_KeyDown(object sender, KeyEventArgs e)
        {
            /*Intercept paste event with CTRL+V*/
            if (e.Control && e.KeyCode == Keys.V && !e.Handled)
            {
                // With text on the clipboard, a valid URL is passed to SetCleanUrls and anything
                // else brings up the localized warning. With no text, nothing is inserted.
                if (Clipboard.ContainsText())
                {
                    string strUrl = Clipboard.GetText();
                    // URL string valid ?
                    if (TALNOTIA.Core.Utilities.IsValidUrl(strUrl))
                    {
                        SetCleanUrls(strUrl);
                    }
                    else
                    {
                        // The localized message holds a literal backslash-n sequence, which is
                        // turned into real line breaks before display.
                        MessageBox.Show(this, Program.Engine.Localization.GetKey("msg.err.enter.url").Replace("\\n", Environment.NewLine), Application.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Set whether or not any text was inserted, so Ctrl+V on the box never falls
                // through to the default paste.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Non-premium users keep a single URL, which replaces the box's contents. Premium users
        /// can collect several, one per line, with duplicates left out.
        /// </summary>
        private void SetCleanUrls(string strUrl)
        {
            if (!Program.Engine.AppSettings.IsPro)
            {
                if (strUrl.StartsWith("http://") || strUrl.StartsWith("https://"))
                {
                    String sUrl = strUrl;
                    int iPos = sUrl.IndexOf(Environment.NewLine);
                    if (iPos > 0)
                    {
                        sUrl = sUrl.Substring(0, iPos);
                    }
                    // If the box already contains this URL as a substring, the box is left as it
                    // is; otherwise its whole text is replaced.
                    if (!richTextBoxURL.Text.Contains(sUrl))
                    {
                        richTextBoxURL.Text = sUrl;
                    }
                }
            }
            else
            {
                List<string> urls = new List<string>();
                // Splits on the platform newline only, so lines separated by a lone line feed stay
                // joined and usually fail IsValidUrl as a whole.
                foreach (string url in strUrl.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList())
                {
                    if (TALNOTIA.Core.Utilities.IsValidUrl(url))
                    {
                        // Duplicates inside one paste are dropped before anything is compared with
                        // the box.
                        if (!urls.Contains(url))
                        {
                            urls.Add(url);
                        }
                    }
                }
                foreach (string url in urls)
                {
                    //This deletes the trailing new line chars
                    richTextBoxURL.Text = richTextBoxURL.Text.TrimEnd(Environment.NewLine.ToCharArray());
                    // A URL is appended only if the box does not already contain it as a
                    // substring, so pasting the same URL twice adds it once.
                    if (!richTextBoxURL.Text.Contains(url))
                    {
                        // The first URL goes into an empty box as is; each later one is added on a
                        // new line.
                        richTextBoxURL.Text = String.IsNullOrEmpty(richTextBoxURL.Text) ? url : richTextBoxURL.Text + Environment.NewLine + url;
                    }
                }
            }
        }
        #endregion RichTextBoxURL
        #endregion methods

        /// <summary>
        /// Decides whether the window may close while items are still running; with nothing
        /// running, premium users close without any prompt.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Program.Engine.AppSettings.IsPro)
            {
                // Premium users with running items are asked to confirm; answering No cancels the
                // close.
                if (Program.Engine.ActivityItems.isItemDownloading())
                {
                    if (MessageBox.Show(Program.Engine.Localization.GetKey("dlg.checkupd.msgbx.runningitems"),
                            Program.Engine.AppSettings.DisplayAppName.Replace("TALNOTIA", "TALNOTIA ®"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // The four conversion combo positions and the download quality are saved
                        // before the items are stopped.
                        Program.Engine.AppSettings.ConversionType = comboBoxConvertVideo.SelectedIndex;
                        Program.Engine.AppSettings.ConversionTypeDlnd = comboBoxConvert.SelectedIndex;
                        Program.Engine.AppSettings.ConversionQualityDnld = comboBoxConversionQuality.SelectedIndex;
                        Program.Engine.AppSettings.ConversionQuality = comboBoxQuality.SelectedIndex;
                        SaveDownloadQuality();
                        // Items are stopped first and then written to savedItems7.ysi, the file
                        // InitializeForm reads back on the next start.
                        Program.Engine.ActivityItems.StopAll();
                        Program.Engine.ActivityItems.SaveItems("savedItems7.ysi");
                        // Application.Exit ends the message loop after the items have been saved.
                        Application.Exit();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // For other users the warning form is created only on the first close attempt.
                // Later attempts skip this block and close, even with items still running.
                if (warningSavingItemsBasic == null)
                {
                    warningSavingItemsBasic = new TALNOTIA.UI.WarningSavingItemsBasic();
                    // When something is downloading, the close is cancelled and the warning is
                    // shown. Otherwise the warning form is created but not shown, and the close
                    // proceeds.
                    if (Program.Engine.ActivityItems.isItemDownloading())
                    {
                        e.Cancel = true;
                        warningSavingItemsBasic.Show();
                    }
                }
            }
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Converts the button's bottom-left corner to screen coordinates.
            Point pt = new Point(0, btn.Height);
            pt = btn.PointToScreen(pt);

        }

    }
}
