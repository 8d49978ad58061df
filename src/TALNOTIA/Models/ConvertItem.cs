/*
 * Converts a local media file with ffmpeg, reports progress as it runs, and places the result next
 * to the other outputs under a name that is not already taken. StartAsync checks that ffmpeg and
 * the input exist and records feature usage. It then builds either a raw argument string from
 * ManualCommand or an OptionSet through GetConvertOptions, GetConvertParams and the ffmpeg probe
 * in GetVideoFileInfo. Both go to Program.Engine.YoutubeDL.RunConvert, whose output lines feed a
 * Progress callback that updates the shared duration, converted and lastETA fields. tempOutputFile
 * must be set before either argument builder runs, and Pause and Stop rely on the token that
 * StartAsync creates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TALNOTIA.Core;
using TALNOTIA.Core.Helpers;
using TALNOTIA.Core.Options;

namespace TALNOTIA.Models
{
    /// <summary>
    /// Overrides the ActivityItem lifecycle (StartAsync, Pause, Stop, Remove, Open) and raises
    /// ItemUpdated after each status or progress change so listeners can refresh the displayed
    /// fields.
    /// </summary>
    public class ConvertItem : ActivityItem
    {
        protected ProcessRunner runner;

        /// <summary>
        /// Resolved once when the type initializes; when Utils.GetFullPath returns null the bare
        /// file name is kept and left for process start to resolve. Only GetVideoFileInfo uses it,
        /// while StartAsync does its own separate existence check.
        /// </summary>
        public static string FfmpegPath { get; set; } = Utils.GetFullPath("ffmpeg.exe") ?? "ffmpeg.exe";
        /// <summary>
        /// Group 1 is the text between "Duration: " and the first comma on a line, e.g. "Duration:
        /// 00:01:30.50, start: 0.000000" gives "00:01:30.50", which TimeSpan.TryParse turns into
        /// 90.5 seconds.
        /// </summary>
        private static Regex rgxDuration = new Regex(@"Duration: (.*?),.*$", RegexOptions.Compiled);
        /// <summary>
        /// Group 3 is the frame-rate number just before " fps," on a stream line that contains "
        /// Video:".
        /// </summary>
        private static Regex rgxFps = new Regex(@"^\s+Stream #\d:\d(.*)\s+Video:(.*), ([+-]?([0-9]+\.?[0-9]*|\.[0-9]+)) fps,(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Group 2 is exactly 11 characters of digits, dots and colons after "time=", e.g.
        /// "00:00:45.20", and group 4 is the number after "speed=" with optional spaces, e.g.
        /// "speed= 1.5x" gives "1.5".
        /// </summary>
        private static Regex rgxConverted = new Regex(@"^(.*) time=([0-9.:]{11}) (.*) speed=\s*([0-9]+\.?[0-9]*)(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Applied to the whole probe output joined into one string, so the greedy first group
        /// makes the match start at the last ": Video: ", and group 2 runs up to the whitespace
        /// before the last "Metadata:" after it.
        /// </summary>
        private static Regex rgxVideoInfo = new Regex(@"^(.*): Video: (.*)(\s+)Metadata:(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Same shape as the video pattern, keyed on ": Audio: "; group 2 is then searched for the
        /// bitrate.
        /// </summary>
        private static Regex rgxAudioInfo = new Regex(@"^(.*): Audio: (.*)(\s+)Metadata:(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Groups 2 and 3 are width and height, e.g. ", 1280x720," gives 1280 and 720; the greedy
        /// prefix picks the last such pair followed by a comma or space.
        /// </summary>
        private static Regex rgxVideoSize = new Regex(@"^(.*), (\d+)[x](\d+)[, ](.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Group 2 is the integer before " kb/s"; the greedy prefix picks the last occurrence in
        /// the text, e.g. ", 128 kb/s" gives "128".
        /// </summary>
        private static Regex rgxAudioBitrate = new Regex(@"^(.*), (\d+) kb/s(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Matches a " DURATION" tag, any run of spaces, ": ", then group 3 of digits, dots and
        /// colons that must be followed by a space.
        /// </summary>
        private static Regex rgxInfoDuration = new Regex(@"^(.*) DURATION(\s+): ([0-9.:]*) (.*)$", RegexOptions.Compiled);
        /// <summary>
        /// Group 1 keeps only hh:mm:ss; the optional fraction is matched but never read, so
        /// "00:01:30.500000000" yields "00:01:30".
        /// </summary>
        private static Regex rgxInfoDurationValue = new Regex(@"([0-9]{2}:[0-9]{2}:[0-9]{2})(\.[0-9]+)?", RegexOptions.Compiled);

        public const long normalVolume = 256;

        /// <summary>
        /// Random name in FilePath that ffmpeg writes to; it is renamed to the final name on
        /// success and deleted on a failed run.
        /// </summary>
        private string tempOutputFile;
        /// <summary>
        /// Filled only for ManualConversion; otherwise optionSet is built instead, so each run
        /// fills one of the two.
        /// </summary>
        private string arguments;
        OptionSet optionSet;

        /// <summary>
        /// Both in seconds. A duration of 0 means no total length has been read yet, so the
        /// progress callback keeps scanning lines for it; converted is the position reached in the
        /// output.
        /// </summary>
        private double duration, converted;
        /// <summary>
        /// Total length as read from the output; the ETA is scaled by this full value.
        /// </summary>
        private TimeSpan durationTs;
        /// <summary>
        /// Carried between callbacks so lines without a progress match still show the last
        /// estimate; starts equal to the full duration once that is known.
        /// </summary>
        private TimeSpan lastETA;

        /// <summary>
        /// Extension with a leading dot, e.g. ".mp4", used both for the temp name and the final
        /// name.
        /// </summary>
        public string ConvertExtension { get; set; }

        /// <summary>
        /// Moves the item through Queued, then Failed or Converting, and ends in Completed, Failed
        /// or Upgrade_Plan. The two early returns (no ffmpeg, no input file) notify and exit before
        /// any usage is recorded or any process runs.
        /// </summary>
        public override async Task StartAsync()
        {
            // True only when this run added a usage entry, so the failure path removes exactly the
            // entry it added and never one from another item.
            bool extractorCounted = false;

            // Created before any early return so Pause and Stop find a token even if the run fails
            // before conversion starts.
            this.cancellationToken = new CancellationTokenSource();
            // Computed first because the temp output name below ends with it; for ManualConversion
            // it comes from the text after "%2." in ManualCommand.
            ConvertExtension = GetExtension(this.ConvertT);

            this.Status = ActivityItemStatus.Queued;
            this.Type = ActivityItemType.Convert;

            // Accepts ffmpeg.exe beside the running assembly or wherever Utils.GetFullPath finds
            // it; with neither, the item fails at once without reading the input file.
            if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ffmpeg.exe")) || Utils.GetFullPath("ffmpeg.exe") != null)
            {
                ItemUpdated?.Invoke(this, this);
            }
            else
            {
                this.Status = ActivityItemStatus.Failed;
                ItemUpdated?.Invoke(this, this);
                return;
            }

            // Counters from the shared item model are cleared so stale values are not shown during
            // a conversion.
            this.CurrentPartSize = 0;
            this.DownloadedSize = 0;

            // Set Video Size
            FileInfo fi = new FileInfo(this.VideoUrl);

            // For a conversion, VideoUrl holds a local file path; if that file is absent the item
            // fails before any usage is counted.
            if (!fi.Exists)
            {
                this.Status = ActivityItemStatus.Failed;
                ItemUpdated?.Invoke(this, this);
                return;
            }

            Extractor = "ffmpeg";
            // When the feature is allowed, a ("ffmpeg", "1") pair is appended to FeaturesUsed
            // before conversion, and a failed run takes it back out further down.
            if (Program.Engine.AppSettings.AllowFeatureUse(Extractor))
            {
                ProRequired = false;
                Program.Engine.AppSettings.FeaturesUsed.Add(new KeyValuePair<string, string>(Extractor, "1"));
                extractorCounted = true;
                // Asks listeners to show the upgrade label when the settings report it, even
                // though this conversion itself is allowed.
                if (Program.Engine.AppSettings.ShowConvertUpgradeLabel())
                {
                    ShowUpgradeLabel?.Invoke(this, this);
                }
            }
            else
            {
                // The run still sets Converting and builds arguments, but RunConvert is skipped
                // and the item ends as Upgrade_Plan.
                ProRequired = true;
            }


            long size = fi.Length;
            // File length divided by Constants.MBbytes and rounded to two decimals, shown with an
            // " MB" suffix.
            this.VideoSize = Math.Round(size / Constants.MBbytes, 2).ToString() + " MB";

            // Update Displayed Values
            this.Status = ActivityItemStatus.Converting;
            ItemUpdated?.Invoke(this, this);

            // This fresh token replaces the one made at the start and is the one passed to
            // RunConvert; Pause and Stop cancel whichever token is current.
            this.cancellationToken = new CancellationTokenSource();

            // Path.GetRandomFileName returns an eight-character name plus a three-character
            // extension; dropping that extension and keeping ConvertExtension last gives e.g.
            // "~talnotiaab12cd34.tmp.mp4", so ffmpeg still infers the container from the final
            // extension.
            this.tempOutputFile = Path.Combine(this.FilePath, "~talnotia" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName())) + ".tmp" + ConvertExtension;
            // Must run after tempOutputFile is set, because both builders write that path into the
            // ffmpeg output argument.
            if (this.ConvertT == ConvertType.ManualConversion)
            {
                this.arguments = GetManualCommandArguments();
            }
            else
            {
                optionSet = GetConvertOptions();
            }

            // Invoked for each line the converter reports; Progress<T> posts the handler to the
            // synchronization context captured here, if there is one, so the item fields are
            // updated on that context.
            var progress = new Progress<DownloadProgress>((p) =>
            {
                string speed = string.Empty;
                float speedValue = 0;

                // The first line that yields a parsable duration wins; if TryParse fails,
                // durationTs becomes zero, duration stays 0 and later lines are tried again.
                if (duration == 0 && p.Data != null)
                {
                    Match matchDuration = rgxDuration.Match(p.Data);
                    if (matchDuration.Success && matchDuration.Groups.Count > 0 && matchDuration.Groups[1].Length > 0)
                    {
                        // Duration Found
                        TimeSpan.TryParse(matchDuration.Groups[1].Value, out durationTs);
                        lastETA = durationTs;
                        duration = durationTs.TotalSeconds;
                    }
                }

                if (p.Data != null)
                {
                    // A progress line supplies both the position reached and the speed; lines that
                    // do not match leave converted at its last value and speed empty.
                    Match matchConverted = rgxConverted.Match(p.Data);
                    if (matchConverted.Success)
                    {
                        if (matchConverted.Groups.Count > 1 && matchConverted.Groups[2].Length > 0)
                        {
                            // Converted
                            converted = TimeSpan.Parse(matchConverted.Groups[2].Value).TotalSeconds;
                        }

                        if (matchConverted.Groups.Count > 3 && matchConverted.Groups[4].Length > 0)
                        {
                            // Speed Found
                            speed = matchConverted.Groups[4].Value + "x";
                            // Parsed with the invariant culture so "1.5" reads as one and a half
                            // even where the local decimal separator is a comma.
                            speedValue = float.Parse(matchConverted.Groups[4].Value, CultureInfo.InvariantCulture);
                        }
                    }
                }

                // Percent is a fraction, not a percentage; it stays 0 until the total duration is
                // known, so Progress shows 0 early on.
                float percent = 0;
                if (duration > 0)
                {
                    // With a cut, progress is measured against the cut length when it fits in the
                    // file. Example: StartTime 10 s, EndTime 40 s gives a 30 s cut; 30 <= 91
                    // (rounded 90.5), so converted 15 s gives 0.5. A zero-length cut leaves
                    // percent at 0.
                    if (CutVideo)
                    {
                        TimeSpan cutTime = EndTime - StartTime;
                        if (Math.Round(cutTime.TotalSeconds) <= Math.Round(duration))
                        {
                            if (cutTime.TotalSeconds > 0)
                                percent = (float)(converted / cutTime.TotalSeconds);
                        }
                        else
                        {
                            // The cut is longer than the file, so the whole file length is used as
                            // the denominator instead.
                            percent = (float)(converted / duration);
                        }
                    }
                    else
                    {
                        // Example: converted 45.2 s of a 90.5 s file gives 0.4994, shown as a
                        // Progress of 49.94.
                        percent = (float)(converted / duration);
                    }

                    // The remaining fraction divided by speed, scaled by the full length. Example:
                    // percent 0.5, speed 2, durationTs 90.5 s gives 22.625, rounded to 23 s; with
                    // no speed, real-time speed is assumed, giving 45.25, rounded to 45 s.
                    if (speedValue > 0)
                        lastETA = TimeSpan.FromSeconds((long)Math.Round(((1 - percent) / speedValue) * durationTs.TotalSeconds));
                    else
                        lastETA = TimeSpan.FromSeconds((long)Math.Round((1 - percent) * durationTs.TotalSeconds));
                }

                this.Progress = percent * 100;
                // Hours are shown only when the Hours component is non-zero, e.g. 23 s becomes
                // "00:23" and 3720 s becomes "01:02:00".
                this.ETA = lastETA.Hours > 0 ? lastETA.ToString("hh\\:mm\\:ss") : lastETA.ToString("mm\\:ss");
                this.Speed = speed;
                ItemUpdated?.Invoke(this, this);
            });

            // Conversion runs only when the feature check passed; the manual path sends the raw
            // argument string and the preset path sends the OptionSet.
            if (ProRequired == false)
            {
                RunResult<string> convertResult;
                if (this.ConvertT == ConvertType.ManualConversion)
                {
                    convertResult = await Program.Engine.YoutubeDL.RunConvert(VideoUrl, this.arguments, cancellationToken.Token, progress);
                }
                else
                {
                    convertResult = await Program.Engine.YoutubeDL.RunConvert(VideoUrl, optionSet, cancellationToken.Token, progress);
                }

                // If the converter succeeds but no temp file exists, the item is still marked
                // Completed and Outputfile is left unchanged.
                if (convertResult.Success)
                {
                    try
                    {
                        if (File.Exists(tempOutputFile))
                        {
                            // The final name is the source name without its extension plus
                            // ConvertExtension. If "clip.mp4" exists, the loop tries "clip_1.mp4",
                            // then "clip_2.mp4", and so on until one is free.
                            string finalFilePath = Path.Combine(base.FilePath, Path.GetFileNameWithoutExtension(base.VideoName) + ConvertExtension);

                            long count = 0;
                            while (File.Exists(finalFilePath))
                            {
                                count++;
                                finalFilePath = Path.Combine(base.FilePath, Path.GetFileNameWithoutExtension(VideoName) + "_" + count.ToString() + ConvertExtension);
                            }

                            // The move happens before the original is deleted, so the source is
                            // removed only after the converted file is in place.
                            File.Move(tempOutputFile, finalFilePath);
                            Outputfile = finalFilePath;
                            // Stored without the leading dot, e.g. "mp4".
                            Extension = ConvertExtension.TrimStart('.');
                            if (this.DeleteOriginalFile)
                                File.Delete(this.VideoUrl);
                        }

                        this.Status = ActivityItemStatus.Completed;
                        this.Progress = 100;
                        ItemUpdated?.Invoke(this, this);
                    }
                    catch (Exception)
                    {
                        // Any exception from the move or the delete marks the item Failed; the
                        // notification at the end of the method still reports this status.
                        this.Status = ActivityItemStatus.Failed;
                    }
                }
                else
                {
                    // On a failed run the partial temp output is deleted, and the usage entry
                    // recorded above is taken back out.
                    this.Status = ActivityItemStatus.Failed;
                    if (File.Exists(tempOutputFile))
                        File.Delete(tempOutputFile);

                    if (extractorCounted)
                    {
                        // Removes a pair equal to the one added at the start, then raises the
                        // label event so listeners can refresh it.
                        Program.Engine.AppSettings.FeaturesUsed.Remove(new KeyValuePair<string,string>(Extractor, "1"));
                        ShowUpgradeLabel?.Invoke(this, this);
                    }
                }
            }
            else
            {
                this.Status = ActivityItemStatus.Upgrade_Plan;
            }

            // Reached by the success, failure and upgrade branches but not by the early returns;
            // speed and ETA are cleared and a final update is raised.
            this.Speed = string.Empty;
            this.ETA = string.Empty;
            ItemUpdated?.Invoke(this, this);
        }

        /// <summary>
        /// ManualCommand is an ffmpeg command template: %1 marks the input and "%2." followed by an
        /// extension marks the output, which must be the last token. Example: "ffmpeg -i %1 -vn
        /// %2.mp3" becomes -i "&lt;input&gt;" -vn -y "&lt;temp&gt;.mp3". The leading "ffmpeg " is
        /// stripped, and -y lets ffmpeg overwrite the temp file.
        /// </summary>
        protected string GetManualCommandArguments()
        {
            // IndexOf("%2") + 3 skips "%2.", so the substring is everything after it, e.g. "mp3";
            // GetExtension uses the same expression, so the output extension and ConvertExtension
            // agree.
            string outFile = "%2." + ManualCommand.Substring(ManualCommand.IndexOf("%2") + 3);
            return ManualCommand.Replace("ffmpeg ", string.Empty).Replace("%1", "\"" + VideoUrl + "\"").Replace(outFile, "-y \"" + tempOutputFile + "\"");
        }

        /// <summary>
        /// Copies a preset from GetConvertParams into OptionSet fields. Only non-empty values are
        /// copied, so a setting a preset leaves out is not set on the options at all. For
        /// ManualConversion an empty OptionSet is returned.
        /// </summary>
        protected OptionSet GetConvertOptions()
        {
            OptionSet options = new OptionSet();
            if (this.ConvertT != ConvertType.ManualConversion)
            {
                options.ConvertInputFile = this.VideoUrl;
                // Fixed values set for every preset, regardless of conversion type or quality.
                options.OptionStrict = "-2";
                options.HeaderVersion = "3";

                // The Volume property is read inside GetConvertParams; that call also starts a
                // probe of the input through GetVideoFileInfo.
                ConvertParams convertParams = GetConvertParams(ConvertT, ConvertQuality, Volume);

                // For MP3 only NoVideo is set, as an empty string rather than null, and none of
                // the preset's video fields are copied, including its VideoBitRate of "0".
                if (ConvertT == ConvertType.MPEGAudioLayer)
                {
                    options.NoVideo = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(convertParams.VideoCodec))
                        options.VideoCodec = convertParams.VideoCodec;
                    if (!string.IsNullOrEmpty(convertParams.VideoTag))
                        options.VideoTag = convertParams.VideoTag;
                    if (!string.IsNullOrEmpty(convertParams.VideoFormat))
                        options.VideoFormat = convertParams.VideoFormat;

                    if (convertParams.VideoSize != null)
                    {
                        // Passes only the width. It is skipped when the type is WindowsMediaVideo
                        // or XvidMPEG with SameAsOriginal quality, since those presets set no
                        // size.
                        if (ConvertT != ConvertType.WindowsMediaVideo || ConvertQuality != ConvertQualityType.SameAsOriginal)
                            if (ConvertT != ConvertType.XvidMPEG || ConvertQuality != ConvertQualityType.SameAsOriginal)
                                options.Scale = convertParams.VideoSize.Width.ToString(); // Just for ffmpeg -s option
                    }

                    if (!string.IsNullOrEmpty(convertParams.VideoFrameRate))
                        options.FrameRate = convertParams.VideoFrameRate;
                    if (!string.IsNullOrEmpty(convertParams.VideoBitRate))
                        options.BitRate = convertParams.VideoBitRate;
                    if (!string.IsNullOrEmpty(convertParams.VideoQualityScale))
                        options.QualityScale = convertParams.VideoQualityScale;
                }


                // A volume of exactly 0 drops audio entirely, e.g. Volume 0 becomes "0" and sets
                // NoAudio, while 256 flows through to options.Volume. Presets that set no
                // AudioVolume skip this test and copy whatever audio fields they do set.
                if (!string.IsNullOrEmpty(convertParams.AudioVolume) && long.Parse(convertParams.AudioVolume) == 0)
                {
                    options.NoAudio = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(convertParams.AudioCodec))
                        options.AudioCodec = convertParams.AudioCodec;
                    if (!string.IsNullOrEmpty(convertParams.AudioSampleRate))
                        options.SampleRate = convertParams.AudioSampleRate;
                    if (!string.IsNullOrEmpty(convertParams.AudioBitRate))
                        options.AudioBitRate = convertParams.AudioBitRate;
                    if (!string.IsNullOrEmpty(convertParams.AudioChannels))
                        options.AudioChannels = convertParams.AudioChannels;
                    if (!string.IsNullOrEmpty(convertParams.AudioVolume))
                        options.Volume = convertParams.AudioVolume;
                    if (!string.IsNullOrEmpty(convertParams.AudioQualityScale))
                        options.AudioQualityScale = convertParams.AudioQualityScale;
                }

                // Cut Video
                if (CutVideo && !string.IsNullOrEmpty(convertParams.SeekStartTime) && !string.IsNullOrEmpty(convertParams.CutTime))
                {
                    options.SeekStartTime = convertParams.SeekStartTime;
                    options.CutTime = convertParams.CutTime;
                }

                // Set last, and always to the temp path, so StartAsync finds the output where it
                // expects to rename it.
                options.ConvertOutputFile = this.tempOutputFile;
            }

            return options;
        }

        /// <summary>
        /// Returns the preset table entry for a conversion type and quality, as strings matching
        /// ffmpeg option values. High and SameAsOriginal take the frame size measured from the
        /// source. Quality values outside the listed ones, and types not listed, leave everything
        /// unset except the cut fields.
        /// </summary>
        protected ConvertParams GetConvertParams(ActivityItem.ConvertType convertType, ActivityItem.ConvertQualityType convertQuality, long volume)
        {
            ConvertParams convertParams = new ConvertParams();
            // Probes the input with a synchronous ffmpeg run on every call, even for presets that
            // use none of the measured values; a failed probe leaves the size default and the
            // bitrate null.
            ConvertParams vFileInfo = GetVideoFileInfo(VideoUrl);

            switch (convertType)
            {
                // Low, Medium and Optimal all use a fixed 640x480 and differ only in quality scale
                // and audio bitrate; High and SameAsOriginal share the same values, with the
                // source size.
                case ActivityItem.ConvertType.IpadVideo:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "51";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(640, 480);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "96";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(640, 480);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "96";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(640, 480);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "1500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "1500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                // No VideoCodec is set for any quality here, so none is passed on; Low is also the
                // only quality without a quality scale.
                case ActivityItem.ConvertType.IpodVideo:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoFrameRate = "20";
                            convertParams.VideoSize = new Size(176, 144);
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "20";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "24";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "24";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "24";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                // Same values as the iPad presets except the fixed size of 480x320.
                case ActivityItem.ConvertType.IphoneVideo:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "51";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(480, 320);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "96";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(480, 320);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "96";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "900";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(480, 320);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "1500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "1500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                // Every quality sets VideoFormat "psp"; Low sets no codec and no quality scale,
                // and uses mono audio at 24000 Hz.
                case ActivityItem.ConvertType.PspVideo:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoFrameRate = "14";
                            convertParams.VideoSize = new Size(176, 96);
                            convertParams.VideoFormat = "psp";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "24000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoFormat = "psp";
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "24000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoFormat = "psp";
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "24000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoFormat = "psp";
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "24000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "500";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoFormat = "psp";
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "24000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                // The audio bitrate is the fractional string "12.2" for every quality, and the
                // sample rate is 8000 Hz in mono.
                case ActivityItem.ConvertType.CellPhone:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "30";
                            convertParams.VideoFrameRate = "10";
                            convertParams.VideoSize = new Size(128, 96);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "12.2";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "8000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "30";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(176, 144);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "12.2";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "8000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "30";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "15";
                            convertParams.VideoSize = new Size(176, 144);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "12.2";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "8000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "30";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "15";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "12.2";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "8000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "30";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "15";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.AudioBitRate = "12.2";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "8000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                // WMV presets set video codec, container format and audio codec together for Low
                // through High.
                case ActivityItem.ConvertType.WindowsMediaVideo:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "50";
                            convertParams.VideoFrameRate = "10";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "wmv2";
                            convertParams.VideoFormat = "asf";
                            convertParams.AudioCodec = "wmav2";
                            convertParams.AudioBitRate = "56";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "50";
                            convertParams.VideoQualityScale = "15";
                            convertParams.VideoFrameRate = "29";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "wmv2";
                            convertParams.VideoFormat = "asf";
                            convertParams.AudioCodec = "wmav2";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "50";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoFrameRate = "15";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "wmv2";
                            convertParams.VideoFormat = "asf";
                            convertParams.AudioCodec = "wmav2";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "50";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoFrameRate = "15";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "wmv2";
                            convertParams.VideoFormat = "asf";
                            convertParams.AudioCodec = "wmav2";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        // SameAsOriginal sets only the two quality scales and no AudioVolume, so
                        // GetConvertOptions neither applies volume nor tests it for muting.
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoQualityScale = "0";
                            convertParams.AudioQualityScale = "0";
                            break;
                        default:
                            break;
                    }
                    break;
                // No frame rate is set for any Xvid quality; each sized preset carries the "XVID"
                // tag with the mpeg4 codec.
                case ActivityItem.ConvertType.XvidMPEG:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "200";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.VideoTag = "XVID";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "1";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "200";
                            convertParams.VideoQualityScale = "12";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.VideoTag = "XVID";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "200";
                            convertParams.VideoQualityScale = "7";
                            convertParams.VideoSize = new Size(320, 240);
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.VideoTag = "XVID";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "200";
                            convertParams.VideoQualityScale = "1";
                            convertParams.VideoSize = vFileInfo.VideoSize;
                            convertParams.VideoCodec = "mpeg4";
                            convertParams.VideoTag = "XVID";
                            convertParams.AudioBitRate = "64";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoQualityScale = "0";
                            convertParams.AudioQualityScale = "0";
                            break;
                        default:
                            break;
                    }
                    break;
                // MP3 presets vary only the audio bitrate, channels and sample rate by quality.
                case ActivityItem.ConvertType.MPEGAudioLayer:
                    switch (convertQuality)
                    {
                        case ActivityItem.ConvertQualityType.Low:
                            convertParams.VideoBitRate = "0";
                            convertParams.AudioBitRate = "96";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "22050";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Medium:
                            convertParams.VideoBitRate = "0";
                            convertParams.AudioBitRate = "128";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "44100";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.Optimal:
                            convertParams.VideoBitRate = "0";
                            convertParams.AudioBitRate = "192";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "48000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        case ActivityItem.ConvertQualityType.High:
                            convertParams.VideoBitRate = "0";
                            convertParams.AudioBitRate = "256";
                            convertParams.AudioChannels = "2";
                            convertParams.AudioSampleRate = "48000";
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        // Copies the bitrate measured by GetVideoFileInfo; if the probe found
                        // none, it is null and no audio bitrate option is set.
                        case ActivityItem.ConvertQualityType.SameAsOriginal:
                            convertParams.VideoBitRate = "0";
                            convertParams.AudioBitRate = vFileInfo.AudioBitRate;
                            convertParams.AudioVolume = Volume.ToString();
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            // Cut the Video
            if (CutVideo)
            {
                // TimeSpan.ToString gives the constant format, and CutTime is a length rather than
                // an end point, e.g. Start 00:00:10 and End 00:00:40 give "00:00:10" and
                // "00:00:30".
                convertParams.SeekStartTime = StartTime.ToString();
                convertParams.CutTime = (EndTime - StartTime).ToString();
            }

            return convertParams;
        }

        /// <summary>
        /// Returns the output extension with a leading dot; unlisted types fall back to ".avi".
        /// </summary>
        protected string GetExtension(ActivityItem.ConvertType convertType)
        {
            string output;
            switch (convertType)
            {
                case ActivityItem.ConvertType.IpadVideo:
                    output = ".mp4";
                    break;
                case ActivityItem.ConvertType.IpodVideo:
                    output = ".mov";
                    break;
                case ActivityItem.ConvertType.IphoneVideo:
                    output = ".mp4";
                    break;
                case ActivityItem.ConvertType.PspVideo:
                    output = ".mp4";
                    break;
                case ActivityItem.ConvertType.CellPhone:
                    output = ".3gp";
                    break;
                case ActivityItem.ConvertType.WindowsMediaVideo:
                    output = ".wmv";
                    break;
                case ActivityItem.ConvertType.XvidMPEG:
                    output = ".avi";
                    break;
                case ActivityItem.ConvertType.MPEGAudioLayer:
                    output = ".mp3";
                    break;
                case ActivityItem.ConvertType.ManualConversion:
                    // Example: "ffmpeg -i %1 %2.mkv" gives ".mkv", the same text that
                    // GetManualCommandArguments uses to find the output placeholder.
                    output = "." + ManualCommand.Substring(ManualCommand.IndexOf("%2") + 3);
                    break;
                default:
                    output = ".avi";
                    break;
            }
            return output;
        }

        public static ConvertParams GetVideoFileInfo(string videoFileName)
        {
            ConvertParams vFileInfo = new ConvertParams();
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = FfmpegPath;
                p.StartInfo.Arguments = "-i \"" + videoFileName + "\"";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                // Stays null if ffmpeg writes nothing to standard error; each received line is
                // appended with no separator, and the final null Data at end of stream appends
                // nothing.
                string eOut = null;
                p.ErrorDataReceived += (sender, e) =>
                {
                    eOut += e.Data;
                };
                p.Start();
                // Error output is read asynchronously while standard output is read to its end, so
                // neither redirected pipe can fill up and stall the process.
                p.BeginErrorReadLine();
                string sOut = p.StandardOutput.ReadToEnd();
                // WaitForExit with no timeout also waits for the asynchronous error handler to
                // finish, so eOut is complete when it is parsed below.
                p.WaitForExit();
                p.Dispose();
                if (eOut != null)
                {
                    // Example: "... Stream #0:0: Video: h264, yuv420p, 1280x720, 25 fps ...
                    // Metadata: ..." gives a video segment from which rgxVideoSize reads 1280 and
                    // 720.
                    Match matches = rgxVideoInfo.Match(eOut.Replace(Environment.NewLine, string.Empty));
                    if (matches.Success)
                    {
                        if (matches.Groups.Count > 1 && matches.Groups[2].Length > 0)
                        {
                            string line = matches.Groups[2].Value;
                            if (line != null)
                            {
                                Match ms = rgxVideoSize.Match(line);
                                if (ms.Success)
                                {
                                    if (ms.Groups.Count > 2 && ms.Groups[3].Length > 0)
                                    {
                                        int width = int.Parse(ms.Groups[2].Value);
                                        int height = int.Parse(ms.Groups[3].Value);

                                        vFileInfo.VideoSize = new Size(width, height);
                                    }
                                }
                            }
                        }
                    }
                }

                if (eOut != null)
                {
                    // The bitrate is kept as a string, e.g. "128", because it goes straight into
                    // ConvertParams.AudioBitRate.
                    Match matches = rgxAudioInfo.Match(eOut.Replace(Environment.NewLine, string.Empty));
                    if (matches.Success)
                    {
                        if (matches.Groups.Count > 1 && matches.Groups[2].Length > 0)
                        {
                            string line = matches.Groups[2].Value;
                            if (line != null)
                            {
                                Match ma = rgxAudioBitrate.Match(line);
                                if (ma.Success)
                                {
                                    if (ma.Groups.Count > 1 && ma.Groups[2].Length > 0)
                                    {
                                        vFileInfo.AudioBitRate = ma.Groups[2].Value;
                                    }
                                }
                            }
                        }
                    }
                }

                if (eOut != null)
                {
                    // The duration is read from a DURATION metadata tag found in the video
                    // segment. Example: "DURATION        : 00:01:30.500000000 " gives "00:01:30",
                    // which is 90 seconds; the rounding has no fraction left to act on.
                    Match matches = rgxVideoInfo.Match(eOut.Replace(Environment.NewLine, string.Empty));
                    if (matches.Success)
                    {
                        if (matches.Groups.Count > 1 && matches.Groups[2].Length > 0)
                        {
                            string line = matches.Groups[2].Value;
                            if (line != null)
                            {
                                Match md = rgxInfoDuration.Match(line);
                                if (md.Success)
                                {
                                    if (md.Groups.Count > 2 && md.Groups[3].Length > 0)
                                    {
                                        Match mdv = rgxInfoDurationValue.Match(md.Groups[3].Value);
                                        if (mdv.Success)
                                        {
                                            vFileInfo.Duration = TimeSpan.FromSeconds(Math.Round(TimeSpan.Parse(mdv.Groups[1].Value).TotalSeconds));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // A probe failure is logged and does not stop the conversion; callers then get
                // unset size, bitrate and duration.
                Console.WriteLine("GetVideoFileInfo caught exception: " + exc.Message);
            }
            return vFileInfo;
        }

        /// <summary>
        /// Raised with the item as both sender and argument, which compiles because ActivityItem
        /// can be passed as EventArgs.
        /// </summary>
        public override event EventHandler ItemUpdated;

        public override event EventHandler ShowUpgradeLabel;

        /// <summary>
        /// Only marks the item Deleted and notifies listeners; cancelling a running conversion is
        /// done through Pause or Stop.
        /// </summary>
        public override void Remove()
        {
            this.Status = ActivityItemStatus.Deleted;
            ItemUpdated?.Invoke(this, this);
        }

        /// <summary>
        /// Needs StartAsync to have created the token first. Cancel(true) rethrows the first
        /// exception from a registered callback to this caller; progress text is cleared but
        /// Progress is kept.
        /// </summary>
        public override void Pause()
        {
            this.cancellationToken.Cancel(true);
            this.Status = ActivityItemStatus.Paused;
            this.ETA = string.Empty;
            this.Speed = string.Empty;
            ItemUpdated?.Invoke(this, this);
        }

        /// <summary>
        /// Same cancellation as Pause, but the status is Canceled and Progress is reset to 0 so the
        /// bar empties.
        /// </summary>
        public override void Stop()
        {
            this.cancellationToken.Cancel(true);
            this.Status = ActivityItemStatus.Canceled;
            this.Progress = 0;
            this.ETA = string.Empty;
            this.Speed = string.Empty;
            ItemUpdated?.Invoke(this, this);
        }

        public override void Open()
        {
            try
            {
                // Starts FilePath, the output directory, through Process.Start; any failure to
                // open it is ignored.
                Process.Start(this.FilePath);
            }
            catch (Exception)
            {
            }
        }
    }
}
