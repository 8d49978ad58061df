/*
 * The program's wrapper around the yt-dlp program and ffmpeg: reads what a URL holds, downloads
 * with progress and converts. Each program runs through FfmpegProcess, which runs the program it is
 * given and, when cancelled, kills its process tree and throws. Downloads and conversions share the
 * limit on parallel processes held by ProcessRunner.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TALNOTIA.Core.Helpers;
using TALNOTIA.Core.Metadata;
using TALNOTIA.Core.Options;
using TALNOTIA.Models;

namespace TALNOTIA.Core
{
    public class YoutubeDL
    {
        // "[download]  48.0% of ~  31.22MiB at  919.63KiB/s ETA 00:10 (frag 5/20)" and the closing
        // "[download] 100% of   31.22KiB in 00:00:00 at 829.27KiB/s".
        private static Regex rgxProgress = new Regex(@"^\[download\]\s+([0-9.]+)% of\s+~?\s*(\S+)(?: in \S+)?(?: at\s+(.+?))?(?: ETA (.+))?$", RegexOptions.Compiled);

        private readonly ProcessRunner runner;

        public YoutubeDL(byte maxProcesses)
        {
            runner = new ProcessRunner(maxProcesses);
        }

        /// <summary>
        /// On Windows, yt-dlp.exe where the program keeps it up to date; elsewhere, or while that is
        /// missing, the one in the current folder or on PATH (on Linux the packaged yt-dlp).
        /// </summary>
        private static string YoutubeDLPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader", Constants.YTDLPath);
                return File.Exists(path) && Environment.OSVersion.Platform == PlatformID.Win32NT ? path : Utils.GetFullPath(Constants.YTDLPath) ?? path;
            }
        }

        public Task<RunResult<VideoData>> RunVideoDataFetch(string url, string format, CancellationToken ct, bool flat)
        {
            return RunDataFetch(url, new OptionSet() { DumpSingleJson = true, IgnoreConfig = true, Format = format, FlatPlaylist = flat }, ct);
        }

        public Task<RunResult<VideoData>> RunPlaylistDataFetch(string url, CancellationToken ct)
        {
            return RunDataFetch(url, new OptionSet() { DumpSingleJson = true, FlatPlaylist = true }, ct);
        }

        private async Task<RunResult<VideoData>> RunDataFetch(string url, OptionSet options, CancellationToken ct)
        {
            StringBuilder json = new StringBuilder();
            FfmpegProcess process = new FfmpegProcess(YoutubeDLPath);
            process.OutputReceived += (o, e) => json.AppendLine(e.Data);
            int exitCode = await process.RunAsync(new[] { "\"" + url + "\"" }, options, ct);
            return new RunResult<VideoData>(exitCode == 0, JsonConvert.DeserializeObject<VideoData>(json.ToString()));
        }

        /// <summary>
        /// Downloads url with yt-dlp, reporting its "[download]" lines; Data is the file that yt-dlp
        /// names on its own line (the --exec "echo {}" of the options).
        /// </summary>
        public async Task<RunResult<string>> RunWithOptions(string url, OptionSet options, CancellationToken ct, IProgress<DownloadProgress> progress)
        {
            string outputFile = null;
            options.Newline = true;
            FfmpegProcess process = new FfmpegProcess(YoutubeDLPath);
            process.OutputReceived += (o, e) =>
            {
                DownloadProgress p = ParseOutputLine(e.Data);
                if (p == null)
                    return;
                if (p.OutputFile != null)
                    outputFile = p.OutputFile;
                progress?.Report(p);
            };
            int exitCode = await runner.RunThrottled(() => process.RunAsync(new[] { "\"" + url + "\"" }, options, ct, progress), ct);
            return new RunResult<string>(exitCode == 0, outputFile);
        }

        private static DownloadProgress ParseOutputLine(string line)
        {
            Match match = rgxProgress.Match(line);
            if (match.Success)
            {
                return new DownloadProgress(0, 0, float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) / 100)
                {
                    Size = match.Groups[2].Value,
                    Speed = match.Groups[3].Success ? match.Groups[3].Value : null,
                    ETA = match.Groups[4].Success ? match.Groups[4].Value : null
                };
            }
            if (line.StartsWith("[download] Destination:"))
                return new DownloadProgress(0, 0) { NewDownloadPart = true };
            if (!line.StartsWith("["))
                return new DownloadProgress(0, 0) { OutputFile = line };
            return null;
        }

        /// <summary>
        /// Runs ffmpeg with a manual command line that names its input and output itself.
        /// </summary>
        public async Task<RunResult<string>> RunConvert(string input, string arguments, CancellationToken ct, IProgress<DownloadProgress> progress)
        {
            int exitCode = await runner.RunThrottled(() => new FfmpegProcess(ConvertItem.FfmpegPath).RunAsync(null, arguments, ct, progress), ct);
            return new RunResult<string>(exitCode == 0, input);
        }

        /// <summary>
        /// Runs ffmpeg with options that hold the input and output files.
        /// </summary>
        public async Task<RunResult<string>> RunConvert(string input, OptionSet options, CancellationToken ct, IProgress<DownloadProgress> progress)
        {
            int exitCode = await runner.RunThrottled(() => new FfmpegProcess(ConvertItem.FfmpegPath).RunAsync(null, options, ct, progress), ct);
            return new RunResult<string>(exitCode == 0, input);
        }
    }

    public class RunResult<T>
    {
        public bool Success { get; }
        public T Data { get; }

        public RunResult(bool success, T data)
        {
            Success = success;
            Data = data;
        }
    }

    public enum DownloadState
    {
        PreProcessing,
        Error
    }

    /// <summary>
    /// One line of a yt-dlp or ffmpeg process, read for progress.
    /// </summary>
    public class DownloadProgress
    {
        /// <summary>
        /// The downloaded part of the current file, 0 to 1.
        /// </summary>
        public float Progress { get; }
        /// <summary>
        /// The line as the process wrote it (ffmpeg's lines).
        /// </summary>
        public string Data { get; }
        /// <summary>
        /// The size of the current file, e.g. "70.74KiB".
        /// </summary>
        public string Size { get; set; }
        public string Speed { get; set; }
        /// <summary>
        /// The text after "ETA ", e.g. "00:10 (frag 5/20)".
        /// </summary>
        public string ETA { get; set; }
        /// <summary>
        /// yt-dlp starts another file ("[download] Destination:").
        /// </summary>
        public bool NewDownloadPart { get; set; }
        public string OutputFile { get; set; }

        public DownloadProgress(int processId, DownloadState state, float progress = 0, int index = 1, string data = null)
        {
            Progress = progress;
            Data = data;
        }
    }
}
