/*
 * Turns typed properties into one argument string for yt-dlp or ffmpeg. Callers set only the
 * properties of the program they start; ToString then hands each flag and its value to Append, and
 * the type of the value decides what Append writes. The fixed order means each ffmpeg option lands
 * after the input file and before the output file.
 */
using System;
using System.Globalization;
using System.Text;

namespace TALNOTIA.Core.Options
{
    /// <summary>
    /// Command-line flags of yt-dlp and of ffmpeg. ToString gives the flags that are set, each after
    /// a space and text values in quotes, in a fixed order that ends with ffmpeg's output file.
    /// </summary>
    public class OptionSet
    {
        #region yt-dlp
        public bool DumpSingleJson { get; set; }
        public bool FlatPlaylist { get; set; }
        public bool Newline { get; set; }
        /// <summary>
        /// Null leaves -N out, but 0 is still written, as "-N 0", because Append drops only null
        /// and false.
        /// </summary>
        public int? ConcurentFragments { get; set; }
        public bool IgnoreErrors { get; set; }
        public bool IgnoreConfig { get; set; }
        public bool NoPlaylist { get; set; }
        public bool HlsPreferNative { get; set; }
        public string Output { get; set; }
        public bool Continue { get; set; }
        public bool NoContinue { get; set; }
        public bool NoPart { get; set; }
        public string FfmpegLocation { get; set; }
        public string Exec { get; set; }
        public string Sort { get; set; }
        /// <summary>
        /// Written in the invariant culture, so 1.5 becomes "--sleep-requests 1.5" whatever the
        /// user's locale is.
        /// </summary>
        public double? SleepRequests { get; set; }
        public double? MaxSleepInterval { get; set; }
        public double? SleepInterval { get; set; }
        /// <summary>
        /// Bytes per second.
        /// </summary>
        public long? LimitRate { get; set; }
        public bool WriteSub { get; set; }
        public bool AllSubs { get; set; }
        public int? PlaylistStart { get; set; }
        public int? PlaylistEnd { get; set; }
        public string Format { get; set; }
        #endregion

        #region ffmpeg: "" gives the flag alone
        public string ConvertInputFile { get; set; }
        public string OptionStrict { get; set; }
        public string HeaderVersion { get; set; }
        public string NoVideo { get; set; }
        public string VideoCodec { get; set; }
        public string VideoTag { get; set; }
        public string VideoFormat { get; set; }
        /// <summary>
        /// A width; the height follows the aspect ratio.
        /// </summary>
        public string Scale { get; set; }
        public string FrameRate { get; set; }
        /// <summary>
        /// kbit/s, as AudioBitRate.
        /// </summary>
        public string BitRate { get; set; }
        public string QualityScale { get; set; }
        public string NoAudio { get; set; }
        public string AudioCodec { get; set; }
        public string SampleRate { get; set; }
        public string AudioBitRate { get; set; }
        public string AudioChannels { get; set; }
        /// <summary>
        /// 256 = unchanged.
        /// </summary>
        public string Volume { get; set; }
        public string AudioQualityScale { get; set; }
        public string SeekStartTime { get; set; }
        public string CutTime { get; set; }
        /// <summary>
        /// This is the path that follows -y, the last argument, so ffmpeg takes it as its output
        /// file.
        /// </summary>
        public string ConvertOutputFile { get; set; }
        #endregion

        /// <summary>
        /// "-i", "-f" and "-r" each appear twice, once for a yt-dlp property and once for an ffmpeg
        /// one. Which program a flag belongs to depends only on which properties the caller has
        /// set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder args = new StringBuilder();
            Append(args, "-J", DumpSingleJson);
            Append(args, "--flat-playlist", FlatPlaylist);
            Append(args, "--newline", Newline);
            Append(args, "-N", ConcurentFragments);
            Append(args, "-i", IgnoreErrors);
            Append(args, "--ignore-config", IgnoreConfig);
            Append(args, "--no-playlist", NoPlaylist);
            Append(args, "--hls-prefer-native", HlsPreferNative);
            Append(args, "-o", Output);
            Append(args, "-c", Continue);
            Append(args, "--no-continue", NoContinue);
            Append(args, "--no-part", NoPart);
            Append(args, "--ffmpeg-location", FfmpegLocation);
            Append(args, "--exec", Exec);
            Append(args, "-S", Sort);
            Append(args, "--sleep-requests", SleepRequests);
            Append(args, "--max-sleep-interval", MaxSleepInterval);
            Append(args, "--sleep-interval", SleepInterval);
            Append(args, "-r", LimitRate);
            Append(args, "--write-subs", WriteSub);
            Append(args, "--all-subs", AllSubs);
            Append(args, "--playlist-start", PlaylistStart);
            Append(args, "--playlist-end", PlaylistEnd);
            Append(args, "-f", Format);

            // The ffmpeg input comes first among the ffmpeg flags, so every ffmpeg option written
            // after it applies to the output.
            Append(args, "-i", ConvertInputFile);
            Append(args, "-strict", OptionStrict);
            Append(args, "-id3v2_version", HeaderVersion);
            Append(args, "-vn", NoVideo);
            Append(args, "-vcodec", VideoCodec);
            Append(args, "-vtag", VideoTag);
            Append(args, "-f", VideoFormat);
            // A Scale of "1280" gives -vf "scale=1280:-2", and ffmpeg's -2 keeps the aspect ratio
            // with an even height. Scale, BitRate and AudioBitRate always get text added, so ""
            // does not give their flag alone: a BitRate of "128" gives -b:v "128k".
            Append(args, "-vf", Scale == null ? null : "scale=" + Scale + ":-2");
            Append(args, "-r", FrameRate);
            Append(args, "-b:v", BitRate == null ? null : BitRate + "k");
            Append(args, "-q:v", QualityScale);
            Append(args, "-an", NoAudio);
            Append(args, "-acodec", AudioCodec);
            Append(args, "-ar", SampleRate);
            Append(args, "-b:a", AudioBitRate == null ? null : AudioBitRate + "k");
            Append(args, "-ac", AudioChannels);
            Append(args, "-vol", Volume);
            Append(args, "-q:a", AudioQualityScale);
            Append(args, "-ss", SeekStartTime);
            Append(args, "-t", CutTime);
            Append(args, "-y", ConvertOutputFile);
            return args.ToString();
        }

        /// <summary>
        /// Writes nothing for null or false. Otherwise it writes a space and the flag, then the
        /// value in a form that depends on its type: quoted text, a bare number, or nothing more
        /// for true.
        /// </summary>
        private static void Append(StringBuilder args, string flag, object value)
        {
            // Equals(false) is true only for a boxed bool, because a numeric 0 never equals false.
            // Numbers are therefore never dropped here.
            if (value == null || value.Equals(false))
                return;

            args.Append(' ').Append(flag);
            string text = value as string;
            if (text != null)
            {
                // An empty string writes the flag alone, which is how ffmpeg switches such as -vn
                // and -an get set.
                if (text.Length > 0)
                    args.Append(" \"").Append(text).Append('"');
            }
            else if (!(value is bool))
            {
                args.Append(' ').Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
