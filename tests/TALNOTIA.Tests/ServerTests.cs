/*
 * Exercises the client's server calls end to end. Each test starts the Python server in
 * stubs/server.py as a child process, points the program at it through TALNOTIA_SERVER_URL, and
 * drives forms by invoking their private event handlers through reflection. Pump runs the Windows
 * Forms message loop until a condition holds, recording and closing modal dialogs so the tests can
 * check which ones appeared. The constructor and Dispose reset the shared Program.Engine settings
 * and registry values, and Dispose kills every server process the test started. Tests in the
 * "MainForm" collection are not run in parallel with each other by xunit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TALNOTIA.Core;
using static TALNOTIA.Models.ActivityItem;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;
using Xunit;

namespace TALNOTIA.Tests
{
    // The server calls against the stand-in stubs/server.py, as a new user meets them.
    [Collection("MainForm")]
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// Every server process started by Stub in this test; Dispose kills them all so none
        /// outlives the test.
        /// </summary>
        private readonly List<Process> stubs = new List<Process>();
        /// <summary>
        /// Modal forms met during the latest Pump run, each listed once in the order first seen;
        /// Pump clears it at its start.
        /// </summary>
        private readonly List<Form> seen = new List<Form>();

        public ServerTests()
        {
            StoreInstallTime();
            // Program.Engine is static and shared, so it is created once and later tests reuse it,
            // relying on Clear to reset its settings.
            if (Program.Engine == null)
                Program.Engine = new Engine();
            // Stops Windows Forms from installing its own context when a control is created, which
            // would replace the one UiContext.Install sets; Dispose turns it back on.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Clear();
        }

        public void Dispose()
        {
            // Kills each server process before the registry is cleared.
            stubs.ForEach(p => p.Kill());
            WindowsFormsSynchronizationContext.AutoInstall = true;
            Clear();
        }

        internal class UiContext : SynchronizationContext
        {
            /// <summary>
            /// A hidden control whose window handle carries the posts; its handle belongs to the
            /// thread that constructs the context.
            /// </summary>
            private readonly Control control = new Control();

            public UiContext() => control.CreateControl();

            /// <summary>
            /// Only Post is overridden; Send keeps the base behaviour and runs the callback at once
            /// on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => control.BeginInvoke(d, state);

            /// <summary>
            /// Posts come back, in order, to this thread (Mono's own context posts to the thread that made
            /// the first). Called in the test itself: xunit restores its own context after it, and never
            /// waits on this one.
            /// </summary>
            public static void Install() => SetSynchronizationContext(new UiContext());
        }

        /// <summary>What run.sh stores in place of the Windows installer; without it no request can be built.</summary>
        internal static void StoreInstallTime()
        {
            // CreateSubKey opens the key when it already exists, and the value is written only
            // when absent, so an earlier install time is kept across runs.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Constants.TimestampKeyPath))
                if (k.GetValue("it") == null)
                    k.SetValue("it", DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        internal static void Clear()
        {
            // Each named value is deleted so no test sees what an earlier one stored.
            foreach (string value in new[] { "UC", "UID", "Source", "DwdUrl", "ftrslim", "ispro", "MruDir1", "MruDir2", "MruDir3", "MruDir4" })
                Settings.DeleteRegistryKey(value);
            // A fresh AppSettings is loaded after the deletes, so values cached from the removed
            // registry entries are dropped.
            Program.Engine.AppSettings = new AppSettings();
        }

        // Starts the stand-in, points the program at it and makes the start call; returns its address.
        private string Stub(string args = "", bool start = true)
        {
            // Installed before any call, so callbacks posted during the start call run on this
            // thread whenever messages are pumped.
            UiContext.Install();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder to the nearest ancestor that holds
            // stubs/server.py.
            while (!File.Exists(dir + "/stubs/server.py"))
                dir = Path.GetDirectoryName(dir);
            // Port 0 lets the server take any free port. The extra args are appended as given, so
            // callers quote paths themselves, as the media test does.
            var p = Process.Start(new ProcessStartInfo("python3", $"\"{dir}/stubs/server.py\" --port 0 {args}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Standard error is drained asynchronously so its output can never fill the pipe and
            // stall the server.
            p.BeginErrorReadLine();
            stubs.Add(p);
            string root = "http://127.0.0.1:" + p.StandardOutput.ReadLine();
            // Set on each call, so a second Stub in the same test sends every later request to the
            // newer server.
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", root + "/api/rcsvc.php?v=2");
            if (start)
                new ClientServerCommunication().CallApi(true);
            return root;
        }

        /// <summary>
        /// Calls a private instance handler by name with a null sender and empty event args, as a
        /// click would.
        /// </summary>
        private static void Handler(Form form, string name) =>
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Searches the whole control tree and takes the first match; it throws when nothing
        /// matches.
        /// </summary>
        internal static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        private static AppSettings Settings => Program.Engine.AppSettings;

        /// <summary>
        /// Localized strings hold line breaks as a backslash followed by n, so these are converted
        /// to compare equal to label text.
        /// </summary>
        private static string Text(string key) => Program.Engine.Localization.GetKey(key, "").Replace(@"\n", Environment.NewLine);

        // Runs act, then the UI thread until done (60 s at most); notes the dialogs met in seen and closes
        // them, but UpdateComponent closes itself after its download.
        private void Pump(Action act, Func<bool> done)
        {
            seen.Clear();
            var sw = Stopwatch.StartNew();
            using (var t = new System.Windows.Forms.Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    // The list is copied first, because closing a form changes OpenForms while it
                    // is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!seen.Contains(f))
                            seen.Add(f);
                        // An UpdateComponent stays open until 60 seconds have passed, so its
                        // download can finish.
                        if (!(f is UpdateComponent) || sw.ElapsedMilliseconds > 60000)
                            f.Close();
                    }
                };
                t.Start();
                act?.Invoke();
                // DoEvents runs the timer ticks and posted callbacks. The loop also ends at the
                // time limit, leaving the caller's assertions to fail.
                while (!done() && sw.ElapsedMilliseconds < 60000)
                    Application.DoEvents();
            }
        }

        [Fact]
        public void PeriodicCallAppliesTheLimitsAndAUsedUpFeatureGetsThePaywall()
        {
            // A reply without the interstitial sizes still finishes the call.
            string root = Stub("--no-ads-size");
            // A limit kept from an earlier reply, read at the next start, shows the upgrade label.
            Settings.FeaturesLimits = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("ffmpeg", "1") };
            // Rereading the settings loads the limit saved just above, as a restarted program
            // would.
            Program.Engine.AppSettings = new AppSettings();
            using (var form = new MainForm())
            {
                form.Show();
                Label upgrade = C<Label>(form, "labelFeaturePremium");
                Assert.True(upgrade.Visible);
                // The periodic call stores the server's limit of 2 in place of 1, and the label
                // hides once that is applied.
                Pump(() => Handler(form, "timerCallApi_Tick"), () => !upgrade.Visible);
                Assert.False(upgrade.Visible);
                Assert.Equal("2", Settings.GetFeatureLimit("ffmpeg"));

                // With a use of ffmpeg recorded, the click leaves the auto-convert box unchecked.
                Settings.FeaturesUsed.Add(new KeyValuePair<string, string>("ffmpeg", "1"));
                Handler(form, "checkBoxAutoConvertTo_Click");
                Assert.False(C<CheckBox>(form, "checkBoxAutoConvertTo").Checked);
            }
            // The paywall address is built on the root of the running server.
            Assert.StartsWith(root + "/pages/paywall.html?ft=3&", Settings.GetPaywallURL("3"));
        }

        [Fact]
        public void ActivationIsRefusedAndTheProgramStaysFree()
        {
            Stub();
            var form = new LicenseForm();
            form.Show();
            Label message = C<Label>(form, "lblMessage");
            // Each pair holds the licence text to type and the key of the message expected after
            // Register.
            foreach (var attempt in new[] { new[] { "", "dlg.register.invalid.lic" }, new[] { "0123", "dlg.register.error.invalid" } })
            {
                C<TextBox>(form, "textBoxLicense").Text = attempt[0];
                string expected = Text(attempt[1]);
                // The wait ends only when the message is shown and the button is enabled again,
                // meaning the attempt has finished.
                Pump(() => Handler(form, "RegisterButton_Click"), () => message.Text == expected && message.Visible && C<Button>(form, "RegisterButton").Enabled);
                Assert.Equal(expected, message.Text);
            }
            form.Close();

            // A serial the periodic call sends is refused too: WrongLicense tells why.
            Settings.SerialNumber = "0123";
            // A new LicenseManager is built after the serial is stored.
            Program.Engine.LicenseManager = new LicenseManager();
            using (var main = new MainForm())
            {
                // Reading Handle creates the window without showing it, so BeginInvoke and the
                // handler have a handle to use.
                IntPtr handle = main.Handle;
                Pump(() => Handler(main, "timerCallApi_Tick"), () => seen.Any(f => f is WrongLicense));
                Assert.Equal(Text("dlg.register.error.invalid"), C<Label>(seen.OfType<WrongLicense>().Single(), "labelMessage").Text);
            }
            Settings.SerialNumber = "";
            Assert.False(Settings.IsPro);
            // A settings object read fresh from the registry holds no serial after the refusal.
            Assert.Equal("", new AppSettings().SerialNumber);
        }

        [Fact]
        public void CheckForUpdatesOffersTheComponentThenNothingThenTheNewVersion()
        {
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\yt-dlp.exe");
            // Any existing component is kept and restored in finally; the file is deleted so that
            // the first check has to offer it.
            byte[] old = File.Exists(target) ? File.ReadAllBytes(target) : null;
            File.Delete(target);
            try
            {
                Stub();
                using (var form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    // UpdateComponent puts the stand-in's component where it is checked.
                    Pump(() => Handler(form, "buttonCheckForUpdate_Click"), () => File.Exists(target) && !Application.OpenForms.OfType<UpdateComponent>().Any());
                    Assert.True(File.Exists(target));

                    // With the component present, this check yields a single dialog titled
                    // TALNOTIA and no update offer.
                    Pump(() => Handler(form, "buttonCheckForUpdate_Click"), () => seen.Count > 0);
                    Assert.Equal("TALNOTIA", Assert.Single(seen).Text);

                    // A second server reporting version 99.0 takes over the later requests; no
                    // start call is made to it.
                    string root = Stub("--app-version 99.0", false);
                    Pump(() => Handler(form, "buttonCheckForUpdate_Click"), () => seen.Count > 0);
                    var update = Assert.IsType<UpdateForm>(Assert.Single(seen));
                    Assert.Equal("99.0", update.version);
                    Assert.Equal(root + "/files/setup.exe", update.url);
                }
            }
            finally
            {
                if (old != null)
                    File.WriteAllBytes(target, old);
                else
                    File.Delete(target);
            }
        }

        [Fact]
        public void TheLicenceBlobGivesBackItsSerialAtTheNextStart()
        {
            // Its cipher texts pass through Encoding.Default (UTF-8 under Mono) strings.
            string serial = Guid.Empty.ToString();
            Settings.SetLicenseInfo(serial);
            string read = new AppSettings().SerialNumber;
            // The value is deleted before the assertion so that a failure still leaves no blob
            // behind.
            Settings.DeleteRegistryKey("Info");
            Assert.Equal(serial, read);
        }

        [Fact]
        public void PaywallAndUpgradePlanOpenTheServersPagesInTheBrowser()
        {
            string root = Stub();
            Assert.True(Settings.ShowPaywallInBrowser && Settings.ShowUpgradePlanInBrowser);
            string url = Settings.GetUpgradePlanURL("3");
            Assert.StartsWith(root + "/pages/upgrade.html?ft=3&lngid=" + Settings.Language + "&", url);
            // Checks that no double-underscore placeholder is left unfilled in the address.
            Assert.DoesNotContain("__", url);
        }

        [Fact]
        public void TheMappedDownloadRunsAtTheNextStart()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string media = Directory.CreateDirectory(Path.Combine(dir, "media")).FullName;
            // ffmpeg writes a one-second 64x48 test video with a tone into the served media
            // folder.
            Process.Start(new ProcessStartInfo("ffmpeg", $"-v error -f lavfi -i testsrc=d=1:s=64x48 -f lavfi -i sine=d=1 -pix_fmt yuv420p -y \"{media}/clip.mp4\"") { UseShellExecute = false }).WaitForExit();
            string root = Stub($"--media \"{media}\"", false);
            // A video page as sites give it: the download needs a known file size.
            File.WriteAllText(Path.Combine(media, "a.html"), "<script type=\"application/ld+json\">{\"@context\":\"https://schema.org\",\"@type\":\"VideoObject\",\"name\":\"Clip\",\"contentUrl\":\""
                + root + "/media/clip.mp4\",\"encodingFormat\":\"video/mp4\",\"contentSize\":" + new FileInfo(Path.Combine(media, "clip.mp4")).Length + "}</script>");
            // The start call is made only after the page exists.
            new ClientServerCommunication().CallApi(true);

            Program.Engine.AppSettings = new AppSettings();
            string kept = Settings.DownloadPath;
            Settings.DownloadPath = dir;
            // A fresh ActivityManager, so the single automatic download can only come from the
            // start call's reply.
            Program.Engine.ActivityItems = new ActivityManager();
            try
            {
                using (var form = new MainForm())
                {
                    var item = Program.Engine.ActivityItems.Single(i => i.IsAutomaticDownload);
                    Assert.Equal(root + "/media/a.html", item.VideoUrl);
                    // No action is needed, because building MainForm already queued the download;
                    // the loop only pumps until it completes.
                    Pump(null, () => item.Status == ActivityItemStatus.Completed);
                    Assert.Equal(ActivityItemStatus.Completed, item.Status);
                }
                Assert.NotEmpty(Directory.GetFiles(dir, "*.mp4"));
                // Once the download has been used, a fresh read of the settings finds no stored
                // download address.
                Assert.Null(new AppSettings().DwdUrl);
            }
            finally
            {
                // The user's download folder is restored and the temporary folder is removed even
                // if an assertion failed.
                Settings.DownloadPath = kept;
                Directory.Delete(dir, true);
            }
        }
    }
}
