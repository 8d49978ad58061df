using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TALNOTIA.Core;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;
using Xunit;

namespace TALNOTIA.Tests
{
    [Collection("MainForm")]
    public class DialogTests : IDisposable
    {
        public DialogTests()
        {
            if (Program.Engine == null)
                Program.Engine = new Engine();
            // No WinForms context: Mono's would post to the thread that made the first one.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public void Dispose() => WindowsFormsSynchronizationContext.AutoInstall = true;

        // Shows f modally and runs act once it is on screen; a failure closes it and is rethrown.
        static DialogResult Drive(Form f, Action act)
        {
            ServerTests.UiContext.Install();
            Exception ex = null;
            f.Shown += (s, e) => f.BeginInvoke(new Action(() =>
            {
                try { act(); }
                catch (Exception x) { ex = x; f.Close(); }
            }));
            DialogResult r = f.ShowDialog();
            if (ex != null)
                throw ex;
            return r;
        }

        static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static string FileUrl(string text)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return new Uri(file).AbsoluteUri;
        }

        [Fact]
        public void SplashWithoutServerClosesAfterItsDuration()
        {
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", "http://127.0.0.1:9/api/rcsvc.php?v=2");
            var sw = Stopwatch.StartNew();
            new SplashScreen().ShowDialog();
            Assert.InRange(sw.ElapsedMilliseconds, Constants.SplashScreenMillisecondsDuration, Constants.SplashScreenTimeOut - 1);
        }

        [Fact]
        public void SplashWaitsUntilTheOnboardingPageIsStored()
        {
            // What the installer writes; without it no request can be built.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Constants.TimestampKeyPath))
                if (k.GetValue("it") == null)
                    k.SetValue("it", DateTime.Now.ToString("yyyyMMddHHmmss"));
            int port = 20000 + new Random().Next(20000);
            string b = "http://127.0.0.1:" + port + "/";
            var l = new HttpListener();
            l.Prefixes.Add(b);
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = l.GetContext();
                    string body = c.Request.HttpMethod != "POST" ? "ONBOARDING" : "<rcall><req>"
                        + "<act><name>display_ads</name><status>0</status><params><url>" + b + "ad</url></params></act>"
                        + "<act><name>get_onboarding</name><status>0</status><params><url>" + b + "onb</url></params></act></req></rcall>";
                    // The ad comes back after the reply is handled: the call's "finished" flags start true.
                    if (c.Request.HttpMethod != "POST")
                        Thread.Sleep(c.Request.Url.AbsolutePath == "/onb" ? Constants.SplashScreenMillisecondsDuration + 1000 : 500);
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", b + "api/rcsvc.php?v=2");

            var sw = Stopwatch.StartNew();
            new SplashScreen().ShowDialog();

            Assert.Equal("ONBOARDING", Program.Engine.AppSettings.OnboardingDocumentText);
            Assert.InRange(sw.ElapsedMilliseconds, Constants.SplashScreenMillisecondsDuration + 1000, Constants.SplashScreenTimeOut - 1);
            l.Stop();
        }

        [Fact]
        public void FailedActivationShowsWrongLicenseWithoutItsLink()
        {
            // As get_client_mapping leaves them at the start; then no server answers.
            Program.Engine.AppSettings.UC = Program.Engine.AppSettings.UID = Program.Engine.AppSettings.Source = "";
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", "http://127.0.0.1:9/api/rcsvc.php?v=2");
            string shown = null;
            bool link = true;
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                WrongLicense w = Program.wrongLicense;
                if (w == null || !w.Visible || shown != null)
                    return;
                shown = C<Label>(w, "labelMessage").Text;
                link = C<LinkLabel>(w, "linkLabelBuy").Visible;
                C<Button>(w, "buttonOK").PerformClick();
            };
            using (Program.frmMain = new MainForm())
            using (var licence = new LicenseForm())
            {
                IntPtr handle = Program.frmMain.Handle;
                t.Start();
                licence.Show();
                C<TextBox>(licence, "textBoxLicense").Text = "00000000-0000-0000-0000-000000000000";
                C<Button>(licence, "RegisterButton").PerformClick();
                for (var sw = Stopwatch.StartNew(); shown == null && sw.ElapsedMilliseconds < 10000; )
                    Application.DoEvents();
                t.Dispose();
            }
            Program.frmMain = null;
            Assert.Equal(Program.Engine.Localization.GetKey("dlg.register.error.commerr").Replace("\\n", Environment.NewLine), shown);
            Assert.False(link);
            Assert.False(Program.Engine.AppSettings.IsPro);
        }

        [Fact]
        public void UpdateFormDownloadsOnYes()
        {
            var f = new UpdateForm { url = FileUrl("setup"), releasenotes = "notes", version = "9.9" };
            string text = null;
            Assert.Equal(DialogResult.OK, Drive(f, () =>
            {
                text = C<Label>(f, "labelVersion").Text + C<TextBox>(f, "textBoxReleaseNotes").Text;
                C<Button>(f, "buttonYes").PerformClick();
            }));
            Assert.Contains("9.9", text);
            Assert.Contains("notes", text);
        }

        [Fact]
        public void UpdateComponentReplacesTheCheckedFileOnlyAfterADownload()
        {
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TALNOTIA Video Downloader\\yt-dlp.exe");
            byte[] old = File.Exists(target) ? File.ReadAllBytes(target) : null;
            ServerTests.UiContext.Install();
            try
            {
                Assert.Equal(DialogResult.OK, new UpdateComponent { url = FileUrl("first") }.ShowDialog());
                Assert.Equal(DialogResult.Abort, new UpdateComponent { url = FileUrl("x") + ".absent" }.ShowDialog());
                Assert.Equal("first", File.ReadAllText(target));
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
        public void PreventMultipleURLsErrorOffersOneVideo()
        {
            var f = new PreventMultipleURLsError();
            bool one = false;
            f.Download1Video += (s, e) => one = true;
            Drive(f, () => C<Button>(f, "buttonDownload1Video").PerformClick());
            Assert.True(one);
        }

        [Fact]
        public void WarningSavingItemsBasicShowsWithoutBlocking()
        {
            var w = new WarningSavingItemsBasic();
            w.Show();
            Assert.True(w.Visible);
            C<Button>(w, "buttonOK").PerformClick();
            Assert.True(w.IsDisposed);
        }

        [Fact]
        public void ManualConvertReturnsTheCommandButNoEmptyOne()
        {
            var f = new ManualConvert();
            bool stayed = false;
            Assert.Equal(DialogResult.OK, Drive(f, () =>
            {
                C<TextBox>(f, "textBoxCommand").Text = " ";
                C<Button>(f, "buttonOK").PerformClick();
                stayed = f.Visible;
                C<TextBox>(f, "textBoxCommand").Text = "ffmpeg -i %1 -an %2.mp3 ";
                C<Button>(f, "buttonOK").PerformClick();
            }));
            Assert.True(stayed);
            Assert.Equal("ffmpeg -i %1 -an %2.mp3", f.ManualCommand);
        }

        [Fact]
        public void AboutFormShowsTheVersion()
        {
            var f = new AboutForm();
            string text = null;
            Assert.Equal(DialogResult.OK, Drive(f, () =>
            {
                text = C<Label>(f, "labelVersion").Text;
                C<Button>(f, "buttonOK").PerformClick();
            }));
            Assert.Contains(typeof(AboutForm).Assembly.GetName().Version.ToString(), text);
        }

        [Fact]
        public void CustomMessageBoxReturnsTheResultOfEachButton()
        {
            foreach (string button in new[] { "buttonLeft", "buttonRight" })
            {
                var m = new CustomMessageBox("text", "Not now", "Upgrade", DialogResult.Cancel, DialogResult.OK);
                Assert.Equal(button == "buttonLeft" ? DialogResult.Cancel : DialogResult.OK, Drive(m, () => C<Button>(m, button).PerformClick()));
            }
        }
    }
}
