/*
 * Runs real downloads and conversions through Program.Engine.ActivityItems. The Media fixture,
 * built once for the class, makes small clips with ffmpeg in a temporary folder and serves them
 * over HTTP with python3. Each test adds items, then polls with Until while pumping the message
 * loop, until their status, output files or live processes match. Running counts processes by
 * their command lines under /proc, and that count is how tests check that pausing, stopping or
 * removing an item ends its process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.Models;
using Xunit;
using static TALNOTIA.Models.ActivityItem;
using Status = TALNOTIA.Models.ActivityItem.ActivityItemStatus;

namespace TALNOTIA.Tests
{
    /// <summary>
    /// Downloads and conversions through ActivityManager with yt-dlp and ffmpeg, from tiny clips served by
    /// python3 http.server. Not in parallel: the process limit and the download queue are program-wide.
    /// </summary>
    [Collection("MainForm")]
    public class EngineTests : IClassFixture<EngineTests.Media>, IDisposable
    {
        /// <summary>
        /// xUnit builds this once for the whole class and disposes it after the class's last test,
        /// so every test shares the clips, folders and HTTP server.
        /// </summary>
        public class Media : IDisposable
        {
            /// <summary>
            /// A fresh folder name per run keeps runs apart; everything the tests write lives
            /// beneath it, and Dispose deletes it.
            /// </summary>
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "engine" + Guid.NewGuid().ToString("N"));
            public readonly string Url;
            private readonly Process server;

            public Media()
            {
                // A new engine for this class, replacing any engine left by another test class.
                Program.Engine = new Engine();
                string www = Path.Combine(Dir, "www");
                Directory.CreateDirectory(www);
                // The clips are a one-second MP4, a ten-second MP4, a raw H.264 stream, and a
                // second MP4 copy for the list page.
                Ffmpeg("1", Path.Combine(www, "clip.mp4"));
                Ffmpeg("10", Path.Combine(www, "long.mp4"));
                Ffmpeg("1", Path.Combine(www, "clip.h264"));
                File.Copy(Path.Combine(www, "clip.mp4"), Path.Combine(www, "clip2.mp4"));
                File.WriteAllText(Path.Combine(www, "sub.vtt"), "WEBVTT\n\n00:00.000 --> 00:00.500\nhello\n");
                // page.html links a video with an English WebVTT track, and list.html links two
                // videos, which the playlist test expects as entries in this order.
                File.WriteAllText(Path.Combine(www, "page.html"), "<title>My Page</title><video src=clip.mp4><track src=sub.vtt srclang=en></video>");
                File.WriteAllText(Path.Combine(www, "list.html"), "<title>My List</title><video src=clip.mp4></video><video src=clip2.mp4></video>");

                // Port 0 makes the system pick a free port, which is released again so the Python
                // server can bind it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                server = Start("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{www}\"");
                Url = $"http://127.0.0.1:{port}/";
                // Waits up to 10 seconds for a TCP connection to succeed, so no test starts before
                // the server listens.
                Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
            }

            /// <summary>
            /// Creates o/name under Dir if it is missing and returns its full path; CreateDirectory
            /// leaves an existing folder as it is.
            /// </summary>
            public string Folder(string name) => Directory.CreateDirectory(Path.Combine(Dir, "o", name)).FullName;

            /// <summary>A copy of a clip in folder/in, to convert into folder.</summary>
            public string Input(string folder, string clip = "clip.mp4")
            {
                // The clip goes into folder/in, so the Convert helper, which takes the input's
                // grandparent as FilePath, writes into folder itself.
                string input = Path.Combine(Folder(Path.Combine(folder, "in")), clip);
                File.Copy(Path.Combine(Dir, "www", clip), input);
                return input;
            }

            /// <summary>Running processes (yt-dlp, ffmpeg) that name the path.</summary>
            public int Running(string path) => Directory.GetDirectories("/proc").Count(p =>
            {
                // A /proc entry without a readable cmdline, or a process that exits between
                // listing and reading, throws and is not counted. A path matches every process
                // whose arguments contain it, such as an ffmpeg writing into that folder.
                try { return File.ReadAllText(Path.Combine(p, "cmdline")).Contains(path); }
                catch (Exception) { return false; }
            });

            public void Dispose()
            {
                // Stops the HTTP server before its folder is deleted.
                server.Kill();
                Directory.Delete(Dir, true);
            }
        }

        private readonly Media media;
        /// <summary>
        /// Read afresh on each use, since fixtures and tests replace Program.Engine.
        /// </summary>
        private static ActivityManager Items => Program.Engine.ActivityItems;

        public EngineTests(Media media) => this.media = media;

        /// <summary>Removes what a test left in the queue, so that no later test waits behind it.</summary>
        public void Dispose()
        {
            // ToList copies the queue first, because Remove changes the collection being looped
            // over.
            foreach (ActivityItem item in Items.ToList())
                Items.Remove(item.Id);
        }

        private static Process Start(string program, string arguments)
        {
            // Both output streams are redirected and read asynchronously, so the child never
            // stalls on a full pipe.
            Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>
        /// ffmpeg's lavfi sources make a 160x120, 10 fps test pattern with a sine tone, both
        /// lasting the given seconds; the call blocks until the file is written.
        /// </summary>
        private static void Ffmpeg(string seconds, string output) =>
            Start("ffmpeg", $"-v error -f lavfi -i testsrc=duration={seconds}:size=160x120:rate=10 -f lavfi -i sine=duration={seconds} -pix_fmt yuv420p \"{output}\"").WaitForExit();

        /// <summary>
        /// ffprobe prints only the container duration in seconds, parsed with the invariant culture
        /// so the decimal point reads the same on any locale.
        /// </summary>
        private static double Duration(string file) => double.Parse(Process.Start(new ProcessStartInfo("ffprobe", $"-v error -show_entries format=duration -of csv=p=0 \"{file}\"")
            { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd(), System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Polls every 100 ms and pumps WinForms messages between checks so handlers posted to this
        /// thread can run. Fails with "timed out" once the limit in seconds has passed; the default
        /// limit is 60.
        /// </summary>
        private static void Until(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>Adds as the program does, the feature uses counted afresh as a server reply does.</summary>
        private static T Add<T>(T item) where T : ActivityItem
        {
            Program.Engine.AppSettings.FeaturesUsed.Clear();
            Items.Add(item);
            return item;
        }

        private static void Play(ActivityItem item)
        {
            // The same reset as in Add, done before the item is started again by its id.
            Program.Engine.AppSettings.FeaturesUsed.Clear();
            Items.Start(item.Id);
        }

        private ConvertItem Slow(string name)
        {
            // A ten-second clip run through ffmpeg -re, which reads input at the clip's own speed.
            // The conversion therefore keeps a process alive for about ten seconds, long enough to
            // pause it, stop it or queue behind it.
            ConvertItem item = Convert(media.Input(name, "long.mp4"), ConvertType.Manual);
            item.ManualCommand = "ffmpeg -re -i %1 %2.mp4";
            return item;
        }

        private ActivityItem Download(string page, string folder, bool playlist = false) =>
            new ActivityItem { Type = ActivityItemType.Download, VideoUrl = media.Url + page, FilePath = folder, IsPlaylist = playlist, DownloadQuality = DownloadQualityType.HD };

        /// <summary>
        /// FilePath is the input's grandparent: for o/x/in/clip.mp4 it is o/x, where the output is
        /// expected.
        /// </summary>
        private static ConvertItem Convert(string input, ConvertType type, ConvertQualityType quality = ConvertQualityType.Low) =>
            new ConvertItem { Type = ActivityItemType.Convert, ConvertT = type, ConvertQuality = quality, VideoUrl = input, VideoName = Path.GetFileName(input), FilePath = Path.GetDirectoryName(Path.GetDirectoryName(input)), Volume = 256 };

        [Fact]
        public void DownloadsAVideoWithProgressIntoItsFolderUnderItsName()
        {
            // Its progress comes back in order on this thread, as on the program's window thread.
            ServerTests.UiContext.Install();
            string folder = media.Folder("one");
            ActivityItem item = Download("clip.mp4", folder);
            var seen = new List<(Status State, string Size, string Speed, string Eta, float Progress)>();
            // Records only this item's updates, capturing its status and progress fields as they
            // were at each event.
            Items.ItemUpdated += (s, e) => { if (s == item) lock (seen) seen.Add((item.Status, item.VideoSize, item.Speed, item.ETA, item.Progress)); };
            Add(item);

            Until(() => item.Status == Status.Completed && File.Exists(Path.Combine(folder, "clip.mp4")));
            lock (seen)
            {
                // At least one update showed Queued. At least one mid-download update carried a
                // size in bytes, a speed per second, an ETA and progress above zero.
                Assert.Contains(seen, s => s.State == Status.Queued);
                Assert.Contains(seen, s => s.State == Status.Downloading && s.Size.EndsWith("B") && s.Speed.EndsWith("B/s") && s.Eta != null && s.Progress > 0);
            }
            // Only the finished video is left in the folder, with no partial or temporary files.
            Assert.Equal(new[] { "clip.mp4" }, Directory.GetFiles(folder).Select(Path.GetFileName));

            // Saved at exit with its file, the item is added again at the next start and keeps that file.
            ActivityItem restored = Download("clip.mp4", folder);
            restored.Outputfile = item.Outputfile;
            Add(restored);
            Until(() => restored.Status == Status.Completed);
            // The restored item completes without leaving a second copy beside clip.mp4.
            Assert.Equal(new[] { "clip.mp4" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void PlaylistEntriesBecomeItemsAndDownload()
        {
            string all = media.Folder("list"), first = media.Folder("first");
            // With OneVideo on a list page, the list item ends Deleted and only one entry item is
            // added for its folder.
            ActivityItem one = Download("list.html?list=1", first, true);
            one.OneVideo = true;
            Add(one);
            Until(() => one.Status == Status.Deleted && File.Exists(Path.Combine(first, "clip.mp4")));
            Assert.Single(Items, i => i.FilePath == first && i != one);

            // Without OneVideo, each video of list.html becomes its own item, in page order.
            ActivityItem list = Add(Download("list.html?list=2", all, true));
            Until(() => list.Status == Status.Deleted);
            ActivityItem[] entries = Items.Where(i => i.FilePath == all && i != list).ToArray();
            Assert.Equal(new[] { media.Url + "clip.mp4", media.Url + "clip2.mp4" }, entries.Select(i => i.VideoUrl));
            Until(() => File.Exists(Path.Combine(all, "clip.mp4")));
            // The second entry, queued behind the first, sleeps before its download: pause it and play it again.
            Until(() => entries[1].Status == Status.Downloading && media.Running(entries[1].Outputfile) > 0);
            Items.Pause(entries[1].Id);
            // Pausing must end that process within 2 seconds.
            Until(() => media.Running(entries[1].Outputfile) == 0, 2);
            Assert.Equal(Status.Paused, entries[1].Status);
            Play(entries[1]);
            Until(() => entries[1].Status == Status.Completed && File.Exists(Path.Combine(all, "clip2.mp4")), 30);
        }

        [Fact]
        public void SubtitlesAreWrittenBesideTheVideo()
        {
            string folder = media.Folder("subs");
            // A program-wide setting, turned off again in finally so later tests do not write
            // subtitles.
            Program.Engine.AppSettings.WriteSubtitles = true;
            try
            {
                ActivityItem item = Add(Download("page.html", folder));
                // The test expects the video named after page.html's title with " (1)" added. The
                // subtitle takes the same name plus the track's language, en.
                Until(() => item.Status == Status.Completed && File.Exists(Path.Combine(folder, "My Page (1).mp4")));
                Assert.Contains("hello", File.ReadAllText(Path.Combine(folder, "My Page (1).en.vtt")));
            }
            finally
            {
                Program.Engine.AppSettings.WriteSubtitles = false;
            }
        }

        [Fact]
        public void AConversionFollowsAnAutoConvertDownload()
        {
            string folder = media.Folder("auto");
            ActivityItem item = Download("clip.mp4", folder);
            // AutoConvert with MPEG chains a conversion to .mp3 once the download finishes.
            item.AutoConvert = true;
            item.ConvertT = ConvertType.MPEG;
            Add(item);

            Until(() => File.Exists(Path.Combine(folder, "clip.mp3")));
            // A ConvertItem whose input is the downloaded file must be in the queue and completed.
            Assert.Contains(Items, i => i is ConvertItem && i.VideoUrl == Path.Combine(folder, "clip.mp4") && i.Status == Status.Completed);
        }

        [Fact]
        public void LocalFilesConvertToAVideoAnAudioTypeAndByAManualCommand()
        {
            ConvertItem video = Convert(media.Input("video"), ConvertType.IpadVideo, ConvertQualityType.Low);
            // The cut keeps 0.2 s to 0.7 s, half a second; the duration check below allows 0.4 to
            // 0.65.
            video.CutVideo = true;
            video.StartTime = TimeSpan.FromSeconds(0.2);
            video.EndTime = TimeSpan.FromSeconds(0.7);
            video.DeleteOriginalFile = true;
            video.Volume = 128;
            ConvertItem audio = Convert(media.Input("audio"), ConvertType.MPEG);
            // A raw stream, whose duration ffmpeg does not know.
            ConvertItem manual = Convert(media.Input("manual", "clip.h264"), ConvertType.Manual);
            // %1 is the input, and the asserted output clip.avi shows %2 becoming the output path
            // without its extension.
            manual.ManualCommand = "ffmpeg -i %1 -vcodec mpeg4 %2.avi";
            var items = new[] { Add(video), Add(audio), Add(manual) };

            Until(() => items.All(i => i.Status == Status.Completed), 60);
            // Each output is named after the input, clip, with its type's extension, in the item's
            // FilePath.
            Assert.Equal(new[] { ".mp4", ".mp3", ".avi" }.Select((e, i) => Path.Combine(items[i].FilePath, "clip" + e)), items.Select(i => i.Outputfile));
            // The iPad video type at low quality comes out 640 pixels wide.
            Assert.Equal(640, ConvertItem.GetVideoFileInfo(video.Outputfile).VideoSize.Width);
            Assert.InRange(Duration(video.Outputfile), 0.4, 0.65);
            // An empty video size means the MP3 has no video stream.
            Assert.True(ConvertItem.GetVideoFileInfo(audio.Outputfile).VideoSize.IsEmpty);
            // DeleteOriginalFile removed the video's input; the manual item has no such flag and
            // keeps its input.
            Assert.False(File.Exists(video.VideoUrl));
            Assert.True(File.Exists(manual.VideoUrl));

            // The activity grid renames the converted file and deletes it from the computer.
            Items.Rename(video.Id, "renamed");
            Assert.True(File.Exists(Path.Combine(video.FilePath, "renamed.mp4")));
            Items.DeleteFromComputer(video.Id);
            Assert.False(File.Exists(Path.Combine(video.FilePath, "renamed.mp4")));
        }

        [Fact]
        public void RunningItemsStopPausePlayAndRemoveLeavingNoProcess()
        {
            // Running counts processes naming the item's folder: one while it converts, and zero
            // after a pause, stop or removal.
            ConvertItem item = Add(Slow("stop"));
            Until(() => media.Running(item.FilePath) == 1);
            // Pause sets Paused at once, and the process must end within 2 seconds.
            Items.Pause(item.Id);
            Assert.Equal(Status.Paused, item.Status);
            Until(() => media.Running(item.FilePath) == 0, 2);
            Play(item);
            Until(() => item.Status == Status.Converting && media.Running(item.FilePath) == 1);
            // Stop gives Canceled, and Play starts even a canceled item again.
            Items.Stop(item.Id);
            Assert.Equal(Status.Canceled, item.Status);
            Until(() => media.Running(item.FilePath) == 0, 2);
            Play(item);
            Until(() => media.Running(item.FilePath) == 1);
            // Remove marks the item Deleted and also ends its process.
            Items.Remove(item.Id);
            Assert.Equal(Status.Deleted, item.Status);
            Until(() => media.Running(item.FilePath) == 0, 2);
        }

        [Fact]
        public void TheProcessLimitHoldsAcrossNewYoutubeDLInstances()
        {
            ConvertItem first = Add(Slow("limit1")), second = Slow("limit2");
            Until(() => media.Running(first.FilePath) == 1);
            // The timer makes a new YoutubeDL for a free user: one process at a time.
            Program.Engine.YoutubeDL = new YoutubeDL(1);
            try
            {
                Add(second);
                Thread.Sleep(1000);
                // The second item reports Converting yet has no process. It waits for the slot
                // that first still holds, so the limit also counts processes started under the
                // replaced instance.
                Assert.Equal(Status.Converting, second.Status);
                Assert.Equal(0, media.Running(second.FilePath));
                // Stopping first frees the slot, and second's process must then start within 5
                // seconds.
                Items.Stop(first.Id);
                Until(() => media.Running(second.FilePath) == 1, 5);
                Items.Stop(second.Id);
            }
            finally
            {
                // Restores the multi-process instance for later tests, even when an assertion
                // failed.
                Program.Engine.YoutubeDL = new YoutubeDL(Constants.DownloadMultipleProcesses);
            }
        }

        [Fact]
        public void EmptyOrBadUrlsFailAndAMissingInputIsRefused()
        {
            ActivityItem empty = Add(new ActivityItem { Type = ActivityItemType.Download, VideoUrl = "", FilePath = media.Folder("bad") });
            ActivityItem bad = Add(Download("absent.html", media.Folder("bad")));
            ConvertItem missing = Add(Convert(Path.Combine(media.Dir, "absent.mp4"), ConvertType.MPEG));
            // The missing input fails inside Add itself; the empty and absent URLs fail only
            // later, once they are tried.
            Assert.Equal(Status.Failed, missing.Status);
            Until(() => empty.Status == Status.Failed && bad.Status == Status.Failed, 30);
        }
    }
}
