/*
 * Models one download or conversion entry and runs its download through the engine's YoutubeDL
 * wrapper, raising ItemUpdated with the item itself as event data on each change. StartAsync
 * checks that the downloader exists, fetches metadata, settles name, extension, output path and
 * expected size, and counts limited feature use in AppSettings. It then downloads while a progress
 * callback folds per-part sizes into Progress, ETA and Speed. StartPlaylistAsync instead turns a
 * playlist URL into new items that inherit this item's settings, then marks itself Deleted. Pause
 * and Stop cancel the CancellationTokenSource that StartAsync creates, so they need StartAsync to
 * have begun.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TALNOTIA.Core;
using TALNOTIA.Core.Metadata;
using TALNOTIA.Core.Options;
using TALNOTIA.UI.Controls;

namespace TALNOTIA.Models
{
    /// <summary>
    /// Derives from EventArgs so every event can pass the item as its own data, as in
    /// ItemUpdated(this, this); listeners read Status, Progress, ETA and Speed from it.
    /// </summary>
    public class ActivityItem : EventArgs
    {
        /// <summary>
        /// StartAsync moves an item through Queued and Downloading to Completed, Failed or
        /// Upgrade_Plan; Pause, Stop and Remove set Paused, Canceled and Deleted.
        /// </summary>
        public enum ActivityItemStatus
        {
            Queuing,
            Queued,
            Downloading,
            Canceled,
            Pausing,
            Paused,
            Completed,
            Failed,
            Deleted,
            Converting,
            Upgrade_Plan,
            Waiting
        };

        public enum ActivityItemType
        {
            Download,
            Convert
        };

        /// <summary>
        /// The second group of names are aliases that share values 1 to 10 with the first, so
        /// UltraHD8 equals v4320_8K and VeryLow equals v144pVeryLow; comparisons cannot tell an
        /// alias from its partner, and ToString on such a value may return either name.
        /// </summary>
        public enum DownloadQualityType
        {
            BestAvailable = 0,
            v4320_8K = 1,
            v2160_4K = 2,
            v1440_2K = 3,
            v1080FullHD = 4,
            v720pHD = 5,
            v480pStandard = 6,
            v360pMediumFLV = 7,
            v360pMediumMP4 = 8,
            v240pLow = 9,
            v144pVeryLow = 10,
            UltraHD8 = 1,
            UltraHD = 2,
            Medium = 3,
            FullHD = 4,
            HD = 5,
            Standard = 6,
            Mediumflv = 7,
            Mediummp4 = 8,
            Low = 9,
            VeryLow = 10
        };

        public enum ConvertQualityType
        {
            High,
            Optimal,
            Medium,
            Low,
            SameAsOriginal
        };

        public enum ItemQuality
        {
            High,
            Optimal,
            Medium,
            Low,
            Same
        };

        /// <summary>
        /// iPad through Manual restart at 0 and alias IpadVideo through ManualConversion one for
        /// one, so iPad equals IpadVideo and Manual equals ManualConversion, both 8.
        /// </summary>
        public enum ConvertType
        {
            IpadVideo,
            IpodVideo,
            IphoneVideo,
            PspVideo,
            CellPhone,
            WindowsMediaVideo,
            XvidMPEG,
            MPEGAudioLayer,
            ManualConversion,
            iPad = 0,
            iPod,
            iPhone,
            PSP,
            Cell,
            WMV,
            XVID,
            MPEG,
            Manual
        };

        // Opening lines of a download and a convert item in savedItems.ysi (SavedItemInfoManager).
        public const string DWNLDTAG = "[DOWNLOAD]";
        public const string CNVTTAG = "[CONVERT]";

        public int Id { get; set; }
        public string VideoName { get; set; }
        public string VideoUrl { get; set; }
        public string Extension { get; set; }
        public string Outputfile { get; set; }
        public string VideoSize { get; set; }
        public string FilePath { get; set; }
        public string ETA { get; set; }
        public string Speed { get; set; }
        public string Extractor { get; set; }
        /// <summary>
        /// Percentage written by the progress handler, set to 100 on success and reset to 0 by
        /// Stop.
        /// </summary>
        public float Progress { get; set; }
        /// <summary>
        /// Set by StartAsync when the extractor's limited allowance is used up; the download is
        /// then skipped and Status becomes Upgrade_Plan.
        /// </summary>
        public bool ProRequired { get; set; }
        public bool IsPlaylist { get; set; }
        /// <summary>
        /// Makes StartPlaylistAsync queue only the first non-null entry and not count a use of the
        /// lists feature.
        /// </summary>
        public bool OneVideo { get; set; }
        /// <summary>
        /// Defaults to true, so GetDownloadOptions adds request and download delays unless a caller
        /// turns this off.
        /// </summary>
        public bool UseSleepRequest { get; set; } = true;
        public ActivityItemStatus Status { get; set; }
        public ActivityItemType Type { get; set; }
        public DownloadQualityType DownloadQuality { get; set; }

        //Convert Properties
        public bool AutoConvert { get; set; }
        public bool DeleteOriginalFile { get; set; }
        public ConvertType ConvertT { get; set; }
        public ConvertQualityType ConvertQuality { get; set; }

        //Size Properties
        public long CurrentPartSize { get; set; }
        /// <summary>
        /// CurrentPartSize is the part being fetched, DownloadedSize the total of parts already
        /// finished, and FileSize the expected total; StartAsync zeroes all three each run and the
        /// progress handler raises FileSize when the parts outgrow it.
        /// </summary>
        public long DownloadedSize { get; set; }
        public long FileSize { get; set; }

        // Automatic Download
        public bool IsAutomaticDownload;

        /// <summary>
        /// ItemUpdated fires on status and progress changes; ItemComplete fires with null data on
        /// success, followed by AutomaticDownloadComplete only for automatic downloads;
        /// ShowUpgradeLabel fires when AppSettings asks for the label or when a counted download
        /// fails.
        /// </summary>
        public virtual event EventHandler ItemUpdated;
        public virtual event EventHandler ItemComplete;
        public virtual event EventHandler ShowUpgradeLabel;
        public virtual event EventHandler AutomaticDownloadComplete;

        #region Model : Conversion
        public long Volume { get; set; }

        public string ManualCommand { get; set; }
        #endregion

        #region Model : Cut Video
        public bool CutVideo { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }
        #endregion

        //Auxiliar Properties
        public CancellationTokenSource cancellationToken;
        /// <summary>
        /// Matches a fragment counter such as "(frag 3/10)", capturing 3 and 10.
        /// </summary>
        private static Regex rgxFragments = new Regex(@"\(frag (\d+)\/(\d+)\)", RegexOptions.Compiled);
        /// <summary>
        /// Captures the text before a fragment counter, so an ETA of "00:42 (frag 3/10)" yields
        /// "00:42" in group 1.
        /// </summary>
        private static Regex rgxETA = new Regex(@"(.*) \(frag (\d+)\/(\d+)\)", RegexOptions.Compiled);
        /// <summary>
        /// Raised when yt-dlp reports a new part; the next sized report adds the old part's
        /// CurrentPartSize into DownloadedSize before recording the new part.
        /// </summary>
        private bool blNewDownloadPart;


        #region Methods
        /// <summary>
        /// Each non-null playlist entry becomes a new Download item that copies this item's folder,
        /// quality and conversion settings, and uses the entry URL as both its name and URL until
        /// its own StartAsync fetches the title.
        /// </summary>
        public async Task StartPlaylistAsync()
        {
            // Uses CancellationToken.None, so Pause and Stop cannot interrupt the playlist fetch.
            var result = await Program.Engine.YoutubeDL.RunPlaylistDataFetch(VideoUrl, CancellationToken.None);

            if (result.Data != null && result.Data.Entries != null)
            {
                foreach (VideoData data in result.Data.Entries)
                {
                    if (data != null)
                    {
                        ActivityItem item = new ActivityItem()
                        {
                            Type = ActivityItemType.Download,
                            VideoName = data.Url,
                            VideoUrl = data.Url,
                            FilePath = this.FilePath,
                            DownloadQuality = this.DownloadQuality,
                            AutoConvert = this.AutoConvert,
                            ConvertT = this.ConvertT,
                            ConvertQuality = this.ConvertQuality,
                            DeleteOriginalFile = this.DeleteOriginalFile,
                        };

                        Program.Engine.ActivityItems.Add(item);

                        if (OneVideo)
                        {
                            break;
                        }
                    }
                }

                // A full playlist counts one use of the limited lists feature; a single-video
                // request does not.
                if (!OneVideo && Program.Engine.AppSettings.HasFeatureLimit("lists"))
                {
                    Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>("lists", "1"));
                }

                // The playlist item is marked Deleted once its entries are added, even when every
                // entry was null.
                this.Remove();
            }
            else
            {
                // With no data or no entries list, the playlist item fails and nothing is added.
                this.Status = ActivityItemStatus.Failed;

                if (this.ItemUpdated != null)
                    this.ItemUpdated(this, this);
            }
        }

        /// <summary>
        /// Start the process of downloading the item.
        /// </summary>
        public virtual async Task StartAsync()
        {
            // Records whether this run added the extractor's feature use, so a failed download
            // removes only what it counted.
            bool extractorCounted = false;

            // This source covers the metadata fetch; a Pause or Stop during that fetch makes the
            // method return at the cancellation check below.
            this.cancellationToken = new CancellationTokenSource();
            // The downloader must be in the app's CommonApplicationData folder or be found by
            // Utils.GetFullPath; otherwise the item fails before any network call.
            if (System.IO.File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\yt-dlp.exe")) || Utils.GetFullPath(Constants.YTDLPath) != null)
            {
                Status = ActivityItemStatus.Queued;
                Type = ActivityItemType.Download;
                if (this.ItemUpdated != null)
                    this.ItemUpdated(this, this);
            }
            else
            {
                Status = ActivityItemStatus.Failed;
                Type = ActivityItemType.Download;
                if (this.ItemUpdated != null)
                    this.ItemUpdated(this, this);
                return;
            }

            //Reset Values (When Resuming)
            this.CurrentPartSize = 0;
            this.DownloadedSize = 0;
            this.FileSize = 0;
            // Clearing the flag too keeps a stale new-part signal from adding an old part's size
            // into this run's total.
            this.blNewDownloadPart = false;
            // The format selector goes to the metadata fetch here and is rebuilt for the download
            // options later.
            string format = GetDownloadQualityOptionString();
            RunResult<VideoData> result =
                       await Program.Engine.YoutubeDL.RunVideoDataFetch(this.VideoUrl, format, cancellationToken.Token, true);

            // After a Pause or Stop during the fetch, the status they set stays and no download
            // starts.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // A null Entries passes this check and takes the single-video branch below; only an
            // empty Entries array fails here.
            if (result.Data == null || result.Data.Entries?.Length == 0)
            {
                this.Status = ActivityItemStatus.Failed;

                if (this.ItemUpdated != null)
                    this.ItemUpdated(this, this);

            }
            else
            {
                //Get Data
                if (result.Data.Entries != null)
                {
                    // Playlist-shaped result: only the first entry supplies name, URL, extension
                    // and size.
                    VideoName = Utilities.CleanTitle(result.Data.Entries[0].Title);
                    VideoUrl = result.Data.Entries[0].Url;
                    Extension = result.Data.Entries[0].Extension;
                    // Format is cut one character before its first hyphen, so "137 - 1920x1080"
                    // gives "137"; that id is looked up among the entry's formats for its
                    // extension, falling back to the entry's own Extension.
                    var bestFormat = result.Data.Entries.Length > 0 && !string.IsNullOrEmpty(result.Data.Entries[0].Format) ? result.Data.Entries[0].Format.Substring(0, result.Data.Entries[0].Format.IndexOf("-") - 1) : string.Empty;
                    if (!string.IsNullOrEmpty(bestFormat))
                    {
                        var ext = result.Data.Entries[0].Formats.FirstOrDefault(x => x.FormatId == bestFormat);
                        if (ext != null)
                        {
                            Extension = ext.Extension;
                        }
                        else
                        {
                            Extension = result.Data.Entries[0].Extension;
                        }
                    }
                    else
                    {
                        Extension = result.Data.Entries[0].Extension;
                    }
                    // A path left by an earlier run is kept, so a resumed item writes to the same
                    // file; otherwise a random .tmp name inside FilePath is made.
                    Outputfile = string.IsNullOrEmpty(Outputfile) ? $"{Path.Combine(FilePath, $"~talnotia{Path.GetFileNameWithoutExtension(Path.GetRandomFileName())}")}.tmp" : Outputfile;
                    // A reported size of 0 becomes 1024 bytes, which keeps the progress ratio's
                    // divisor above zero; the handler enlarges FileSize once real part sizes pass
                    // it.
                    FileSize = result.Data.Entries[0].Filesize == 0 ? 1024 : result.Data.Entries[0].Filesize; //Atualiza tamanho do arquivo
                    VideoSize = Math.Round(FileSize / Constants.MBbytes, 2) + " MB";
                }
                else
                {
                    // Single-video result: the same steps, read from the top-level data.
                    VideoName = Utilities.CleanTitle(result.Data.Title);

                    var bestFormat = !string.IsNullOrEmpty(result.Data.Format) ? result.Data.Format.Substring(0, result.Data.Format.IndexOf("-") - 1) : string.Empty;
                    if (!string.IsNullOrEmpty(bestFormat))
                    {
                        var ext = result.Data.Formats.FirstOrDefault(x => x.FormatId == bestFormat);
                        if (ext != null)
                        {
                            Extension = ext.Extension;
                        }
                        else
                        {
                            Extension = result.Data.Extension;
                        }
                    }
                    else
                    {
                        Extension = result.Data.Extension;
                    }

                    Outputfile = string.IsNullOrEmpty(Outputfile) ? $"{Path.Combine(FilePath, $"~talnotia{Path.GetFileNameWithoutExtension(Path.GetRandomFileName())}")}.tmp" : Outputfile;
                    FileSize = result.Data.Filesize == 0 ? 1024 : result.Data.Filesize; //Atualiza tamanho do arquivo
                    VideoSize = Math.Round(FileSize / Constants.MBbytes, 2) + " MB";
                }

                if (FileSize == 0)
                {
                    this.Status = ActivityItemStatus.Failed;

                    if (this.ItemUpdated != null)
                        this.ItemUpdated(this, this);
                }
                else
                {
                    //Download Video/MP3
                    Extractor = result.Data.Extractor;

                    ProRequired = false;

                    // For a limited extractor, an exhausted allowance sets ProRequired; otherwise
                    // one use is counted, plus 8K or 4K and subtitle uses when they apply, each as
                    // an entry in FeaturesUsed.
                    if (Program.Engine.AppSettings.HasFeatureLimit(this.Extractor))
                    {
                        if (!Program.Engine.AppSettings.AllowFeatureUse(this.Extractor))
                        {
                            ProRequired = true;
                        }
                        else
                        {
                            Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>(this.Extractor, "1"));
                            extractorCounted = true;

                            if (this.DownloadQuality == ActivityItem.DownloadQualityType.v4320_8K)
                            {
                                Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>("download8k", "1"));
                            }
                            else if (this.DownloadQuality == ActivityItem.DownloadQualityType.v2160_4K)
                            {
                                Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>("download4k", "1"));
                            }

                            if (Program.Engine.AppSettings.WriteSubtitles)
                            {
                                Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>("subtitles", "1"));
                            }

                            // The upgrade label is raised only when AppSettings asks for it after
                            // this use is counted.
                            if (Program.Engine.AppSettings.ShowDownloadUpgradeLabel())
                                ShowUpgradeLabel?.Invoke(this, this);
                        }
                    }

                    // Counted for every download that reaches this point, whether it then runs,
                    // fails or needs an upgrade, and not removed on failure.
                    if (Program.Engine.AppSettings.HasFeatureLimit("show_interstitial_ads"))
                    {
                        Program.Engine.AppSettings.FeaturesUsed.Add(new System.Collections.Generic.KeyValuePair<string, string>("show_interstitial_ads", "1"));
                    }

                    Status = ActivityItemStatus.Queued;
                    if (this.ItemUpdated != null)
                        this.ItemUpdated(this, this);

                    //Download
                    this.cancellationToken = new CancellationTokenSource();
                    var options = GetDownloadOptions(this);
                    // Replaces the title-based template from GetDownloadOptions with the resolved
                    // Outputfile.
                    options.Output = this.Outputfile;
                    if (!Program.Engine.AppSettings.IsPro)
                    {
                        // Non-pro runs also set NoContinue, which tells yt-dlp not to resume
                        // partly downloaded files.
                        options.NoContinue = true;
                    }
                    // Restricts the run to the first item if the URL turns out to be a playlist.
                    options.PlaylistStart = 1;
                    options.PlaylistEnd = 1;
                    options.Format = GetDownloadQualityOptionString();

                    // Set without raising ItemUpdated; listeners see Downloading with the first
                    // progress report.
                    Status = ActivityItemStatus.Downloading;

                    // The handler ignores reports that carry an OutputFile and updates figures
                    // only from reports with a Size; once cancelled, it only blanks ETA and Speed
                    // and notifies.
                    var progress = new Progress<DownloadProgress>(p =>
                   {
                       if (!cancellationToken.IsCancellationRequested)
                       {
                           if (p.OutputFile == null)
                           {
                               // A new-part signal only raises the flag; the part's bytes are
                               // added on the next sized report.
                               if (p.NewDownloadPart)
                               {
                                   blNewDownloadPart = true;
                               }
                               else if (p.Size != null)
                               {
                                   Match mETA;
                                   // Strips a trailing fragment counter from the ETA when there is
                                   // one; otherwise the ETA is kept as reported.
                                   if (!string.IsNullOrEmpty(p.ETA) && (mETA = rgxETA.Match(p.ETA)).Success)
                                   {
                                       if (mETA.Groups.Count > 1 && mETA.Groups[1].Length > 0)
                                       {
                                           this.ETA = mETA.Groups[1].ToString();
                                       }
                                       else
                                       {
                                           this.ETA = p.ETA;
                                       }
                                   }
                                   else
                                   {
                                       this.ETA = p.ETA;
                                   }

                                   long size = Utilities.GetBytesSize(p.Size);
                                   if (blNewDownloadPart)
                                   {
                                       this.DownloadedSize += this.CurrentPartSize;
                                       blNewDownloadPart = false;
                                   }

                                   this.CurrentPartSize = size;
                                   // Example: with FileSize 100 MB, a first 60 MB part at
                                   // p.Progress 0.5 gives 30/100, or 30%; when a 50 MB second part
                                   // starts, DownloadedSize becomes 60, and at 0.2 the ratio is
                                   // 70/max(100,110), about 63.6%, while FileSize rises to 110 MB.
                                   float ratio = (this.DownloadedSize + (p.Progress * size)) / Math.Max(this.FileSize, this.DownloadedSize + size);
                                   Progress = ratio * 100;
                                   if (this.FileSize < this.DownloadedSize + size)
                                   {
                                       this.FileSize = this.DownloadedSize + size;
                                       VideoSize = Math.Round(this.FileSize / Constants.MBbytes, 2) + " MB";
                                   }
                                   Speed = p.Speed;

                                   if (ItemUpdated != null)
                                       ItemUpdated(this, this);
                               }
                           }
                       }
                       else
                       {
                           ETA = null;
                           Speed = null;

                           if (ItemUpdated != null)
                               ItemUpdated(this, this);
                       }
                   });

                    if (!this.ProRequired)
                    {
                        // Runs only when no upgrade is required; success sets Completed and 100%,
                        // raises ItemComplete, then raises AutomaticDownloadComplete for automatic
                        // downloads.
                        var runResult = await Program.Engine.YoutubeDL.RunWithOptions(VideoUrl, options, cancellationToken.Token, progress);
                        if (runResult.Success)
                        {
                            Status = ActivityItemStatus.Completed;
                            Progress = 100;
                            if (this.ItemComplete != null)
                                this.ItemComplete(this, null);

                            if (this.IsAutomaticDownload)
                            {
                                if (this.AutomaticDownloadComplete != null)
                                {
                                    AutomaticDownloadComplete(this, EventArgs.Empty);
                                }
                            }
                        }
                        else
                        {
                            ETA = null;
                            Speed = null;
                            Status = ActivityItemStatus.Failed;
                            if (ItemUpdated != null)
                                ItemUpdated(this, this);

                            // Removes the FeaturesUsed entries this run added, then raises the
                            // upgrade label.
                            if (extractorCounted)
                            {
                                Program.Engine.AppSettings.FeaturesUsed.Remove(new System.Collections.Generic.KeyValuePair<string, string>(this.Extractor, "1"));

                                if (this.DownloadQuality == ActivityItem.DownloadQualityType.v4320_8K)
                                {
                                    Program.Engine.AppSettings.FeaturesUsed.Remove(new System.Collections.Generic.KeyValuePair<string, string>("download8k", "1"));
                                }
                                else if (this.DownloadQuality == ActivityItem.DownloadQualityType.v2160_4K)
                                {
                                    Program.Engine.AppSettings.FeaturesUsed.Remove(new System.Collections.Generic.KeyValuePair<string, string>("download4k", "1"));
                                }

                                if (Program.Engine.AppSettings.WriteSubtitles)
                                {
                                    Program.Engine.AppSettings.FeaturesUsed.Remove(new System.Collections.Generic.KeyValuePair<string, string>("subtitles", "1"));
                                }

                                ShowUpgradeLabel?.Invoke(this, this);
                            }
                        }
                    }
                    else
                    {
                        // The extractor's allowance is exhausted, so nothing is downloaded.
                        Status = ActivityItemStatus.Upgrade_Plan;
                    }

                    // Every outcome that reaches here ends with Speed and ETA blanked and one more
                    // ItemUpdated.
                    Speed = String.Empty;
                    ETA = String.Empty;
                    if (this.ItemUpdated != null)
                        this.ItemUpdated(this, this);
                }
            }
        }

        /// <summary>
        /// Cancels the current source, which exists only after StartAsync has run, and keeps
        /// Progress; a later StartAsync reuses Outputfile but resets its size counters.
        /// </summary>
        public virtual void Pause()
        {
            this.cancellationToken.Cancel();

            Status = ActivityItemStatus.Paused;
            ETA = String.Empty;
            Speed = String.Empty;
            if (this.ItemUpdated != null)
                this.ItemUpdated(this, this);
        }


        /// <summary>
        /// Like Pause, but marks the item Canceled and resets Progress to 0.
        /// </summary>
        public virtual void Stop()
        {
            this.cancellationToken.Cancel();

            Status = ActivityItemStatus.Canceled;
            Progress = 0;
            ETA = String.Empty;
            Speed = String.Empty;

            if (this.ItemUpdated != null)
                this.ItemUpdated(this, this);
        }

        /// <summary>
        /// Only marks the item Deleted and notifies; a running download is not cancelled.
        /// </summary>
        public virtual void Remove()
        {
            Status = ActivityItemStatus.Deleted;

            if (this.ItemUpdated != null)
                this.ItemUpdated(this, this);
        }

        /// <summary>
        /// Passes FilePath, the folder downloads are written to, to Process.Start; any exception is
        /// swallowed.
        /// </summary>
        public virtual void Open()
        {
            try
            {
                System.Diagnostics.Process.Start(FilePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the base option set that StartAsync then adjusts for Output, NoContinue, playlist
        /// range and Format; concurrent fragments depend on the pro flag and on whether the
        /// download is automatic.
        /// </summary>
        protected virtual OptionSet GetDownloadOptions(ActivityItem activityItem)
        {
            // ffmpeg is looked up through Utils.GetFullPath first, then next to the executing
            // assembly, and otherwise assumed to be in the app's CommonApplicationData folder
            // without an existence check.
            var options = new OptionSet()
            {
                ConcurentFragments = Program.Engine.AppSettings.GetDownloadCouncurentFragments(Program.Engine.AppSettings.IsPro, IsAutomaticDownload),
                IgnoreErrors = true,
                IgnoreConfig = true,
                NoPlaylist = true,
                HlsPreferNative = true,
                Output = System.IO.Path.Combine(FilePath, "%(title)s.%(ext)s"),
                Continue = true,
                NoPart = false,
                FfmpegLocation = Utils.GetFullPath("ffmpeg.exe") ?? (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ffmpeg.exe")) ? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ffmpeg.exe") : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader", "ffmpeg.exe")),
                Exec = "echo {}",
                Sort = "ext"
            };

            if (activityItem.UseSleepRequest)
            {
                // Waits 1.25 s between requests and a random 30 to 90 s before each download.
                options.SleepRequests = 1.25;
                options.MaxSleepInterval = 90;
                options.SleepInterval = 30;
            }

            // The rate limit applies only on limited plans and never to automatic downloads.
            if (Program.Engine.AppSettings.HasFeatureLimit("speed") && !this.IsAutomaticDownload)
            {
                options.LimitRate = Program.Engine.AppSettings.DownloadLimitRate;
            }

            if (Program.Engine.AppSettings.WriteSubtitles)
            {
                // When enabled, subtitles in all languages are written; for limited extractors
                // StartAsync counts this as a subtitles use.
                options.WriteSub = true;
                options.AllSubs = true;
            }

            return options;
        }

        /// <summary>
        /// Maps DownloadQuality to a yt-dlp format selector: each fixed height tries the best mp4
        /// video up to that height plus best audio, then a combined mp4 at that height, then the
        /// worst mp4 video plus audio, then the worst format.
        /// </summary>
        private string GetDownloadQualityOptionString()
        {
            string format = "bestvideo[ext=mp4][filesize > 0]+bestaudio/best[ext=mp4][filesize > 0]";

            // The 8K, 4K and 1440 checks are separate ifs ahead of the else-if chain; each value
            // still matches exactly one branch.
            if (DownloadQuality == DownloadQualityType.v4320_8K)
            {
                format = "bv *[height <= 4320][ext=mp4][filesize > 0] + ba / b[height <= 4320][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }

            if (DownloadQuality == DownloadQualityType.v2160_4K)
            {
                format = "bv *[height <= 2160][ext=mp4][filesize > 0] + ba / b[height <= 2160][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }

            if (DownloadQuality == DownloadQualityType.v1440_2K)
            {
                format = "bv *[height <= 1440][ext=mp4][filesize > 0] + ba / b[height <= 1440][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }

            if (DownloadQuality == DownloadQualityType.v1080FullHD)
            {
                format = "bv *[height <= 1080][ext=mp4][filesize > 0] + ba / b[height <= 1080][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v720pHD)
            {
                format = "bv *[height <= 720][ext=mp4][filesize > 0] + ba / b[height <= 720][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v480pStandard)
            {
                format = "bv *[height <= 480][ext=mp4][filesize > 0] + ba / b[height <= 480][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v360pMediumMP4)
            {
                format = "bv *[height <= 360][ext=mp4][filesize > 0] + ba / b[height <= 360][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v360pMediumFLV)
            {
                // v360pMediumFLV selects the same mp4 selector as v360pMediumMP4.
                format = "bv *[height <= 360][ext=mp4][filesize > 0] + ba / b[height <= 360][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v240pLow)
            {
                format = "bv *[height <= 240][ext=mp4][filesize > 0] + ba / b[height <= 240][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.v144pVeryLow)
            {
                format = "bv *[height <= 144][ext=mp4][filesize > 0] + ba / b[height <= 144][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
            }
            else if (DownloadQuality == DownloadQualityType.BestAvailable)
            {
                format = "bestvideo[ext=mp4][filesize > 0]+bestaudio/best[ext=mp4][filesize > 0]";

                // BestAvailable is capped by plan: at 1440 when both 4K and 8K are limited, at
                // 2160 when only 8K is, and uncapped otherwise, including when only 4K is limited.
                if (Program.Engine.AppSettings.HasFeatureLimit("download4k") && Program.Engine.AppSettings.HasFeatureLimit("download8k"))
                {
                    format = "bv *[height <= 1440][ext=mp4][filesize > 0] + ba / b[height <= 1440][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
                }
                else if (Program.Engine.AppSettings.HasFeatureLimit("download8k"))
                {
                    format = "bv *[height <= 2160][ext=mp4][filesize > 0] + ba / b[height <= 2160][ext=mp4][filesize > 0] / wv *[ext=mp4][filesize > 0] +ba / w";
                }
            }

            return format;
        }
        #endregion
    }

    /// <summary>
    /// Conversion settings, mostly held as text; SeekStartTime and CutTime give a cut range as
    /// strings, while Duration and VideoSize are typed values.
    /// </summary>
    public class ConvertParams
    {
        public string VideoCodec { get; set; }

        public string VideoBitRate { get; set; }

        public string VideoQualityScale { get; set; }

        public string VideoFrameRate { get; set; }

        public System.Drawing.Size VideoSize { get; set; }

        public string VideoTag { get; set; }

        public string VideoFormat { get; set; }

        public string AudioCodec { get; set; }

        public string AudioBitRate { get; set; }

        public string AudioSampleRate { get; set; }

        public string AudioChannels { get; set; }

        public string AudioVolume { get; set; }

        public string AudioQualityScale { get; set; }

        public string SeekStartTime { get; set; }

        public string CutTime { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
