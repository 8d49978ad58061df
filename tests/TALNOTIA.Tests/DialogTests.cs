/*
 * Exercises the splash screen and the licence dialog against the server address in the
 * TALNOTIA_SERVER_URL environment variable. That address is either a loopback one where nothing
 * answers or a local HttpListener the test runs itself. Each test sets the variable before
 * building its form, then times the form or pumps messages until it closes or shows its result.
 * The constructor and Dispose switch WinForms' automatic synchronization context off and back on
 * around every test. Program.Engine is shared with the other classes of the "MainForm" collection.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TALNOTIA.Core;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;
using Xunit;
using static TALNOTIA.Tests.ServerTests;

namespace TALNOTIA.Tests
{
    /// <summary>
    /// Same collection as the engine and main-window tests, so none of them runs alongside another
    /// that also sets Program.Engine and the environment variable.
    /// </summary>
    [Collection("MainForm")]
    public class DialogTests : IDisposable
    {
        public DialogTests()
        {
            // An engine left by an earlier test class is reused rather than replaced.
            if (Program.Engine == null)
                Program.Engine = new Engine();
            // No WinForms context: Mono's would post to the thread that made the first one.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public void Dispose() => WindowsFormsSynchronizationContext.AutoInstall = true;

        [Fact]
        public void SplashWithoutServerClosesAfterItsDuration()
        {
            // A loopback address where no server is expected to answer, so the splash has nothing
            // to wait for.
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", "http://127.0.0.1:9/api/rcsvc.php?v=2");
            var sw = Stopwatch.StartNew();
            new SplashScreen().ShowDialog();
            // The splash must stay for at least its set duration yet close before its time-out;
            // the upper bound is one millisecond under the time-out.
            Assert.InRange(sw.ElapsedMilliseconds, Constants.SplashScreenMillisecondsDuration, Constants.SplashScreenTimeOut - 1);
        }

        /// <summary>
        /// Runs once with an ad page and once with an empty ad URL, in which case the reply names
        /// no ad to fetch.
        /// </summary>
        [Theory, InlineData("ad"), InlineData("")]
        public void SplashWaitsUntilTheOnboardingPageIsStored(string ad)
        {
            StoreInstallTime();
            // Binding to port 0 lets the system choose a free port; that listener is stopped at
            // once so HttpListener can take the same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            // Answers requests on a background thread until the listener stops: a POST gets the
            // action list at once, and any other request gets the text ONBOARDING after a delay.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = listener.GetContext();
                    // The reply lists two actions, display_ads and get_onboarding, each with
                    // status 0 and a URL on this same server.
                    string body = c.Request.HttpMethod != "POST" ? "ONBOARDING" : "<rcall><req>"
                        + "<act><name>display_ads</name><status>0</status><params><url>" + (ad == "" ? "" : baseUrl + ad) + "</url></params></act>"
                        + "<act><name>get_onboarding</name><status>0</status><params><url>" + baseUrl + "onb</url></params></act></req></rcall>";
                    // The ad, when there is one, comes back before the onboarding page.
                    if (c.Request.HttpMethod != "POST")
                        Thread.Sleep(c.Request.Url.AbsolutePath == "/onb" ? Constants.SplashScreenMillisecondsDuration + 1000 : 500);
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response ends it, so the client sees a complete body.
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", baseUrl + "api/rcsvc.php?v=2");

            var sw = Stopwatch.StartNew();
            new SplashScreen().ShowDialog();

            // The splash must have fetched the onboarding page and stored its body in the settings
            // before closing.
            Assert.Equal("ONBOARDING", Program.Engine.AppSettings.OnboardingDocumentText);
            // The /onb page is held back by the splash duration plus 1000 ms, so the splash can
            // only close after that. With a duration D, the window stays open at least D + 1000
            // ms, yet it must still close before its time-out.
            Assert.InRange(sw.ElapsedMilliseconds, Constants.SplashScreenMillisecondsDuration + 1000, Constants.SplashScreenTimeOut - 1);
            listener.Stop();
        }

        [Fact]
        public void FailedActivationShowsWrongLicenseWithoutItsLink()
        {
            // As get_client_mapping leaves them at the start; then no server answers.
            Program.Engine.AppSettings.UC = Program.Engine.AppSettings.UID = Program.Engine.AppSettings.Source = "";
            Environment.SetEnvironmentVariable("TALNOTIA_SERVER_URL", "http://127.0.0.1:9/api/rcsvc.php?v=2");
            string shown = null;
            bool link = true;
            // A WinForms timer ticks on the UI thread, so it can inspect the error dialog while
            // the loop below pumps messages.
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                WrongLicense w = Program.wrongLicense;
                // Does nothing until the dialog is visible, and acts only once, because after the
                // first capture shown is no longer null.
                if (w == null || !w.Visible || shown != null)
                    return;
                shown = C<Label>(w, "labelMessage").Text;
                link = C<LinkLabel>(w, "linkLabelBuy").Visible;
                // Clicking OK closes the dialog so the registration can finish.
                C<Button>(w, "buttonOK").PerformClick();
            };
            using (Program.frmMain = new MainForm())
            using (var licence = new LicenseForm())
            {
                // Reading Handle creates the main form's native window, although Show is never
                // called for it.
                IntPtr handle = Program.frmMain.Handle;
                t.Start();
                licence.Show();
                C<TextBox>(licence, "textBoxLicense").Text = "00000000-0000-0000-0000-000000000000";
                C<Button>(licence, "RegisterButton").PerformClick();
                // Pumps messages until the dialog has been captured or 10 seconds pass; on
                // time-out shown stays null and the first assertion below fails.
                for (var sw = Stopwatch.StartNew(); shown == null && sw.ElapsedMilliseconds < 10000; )
                    Application.DoEvents();
                t.Dispose();
            }
            // Cleared so that later tests do not find a disposed main form.
            Program.frmMain = null;
            // The expected message is the localized communication-error text, with its literal
            // "\n" sequences turned into real line breaks.
            Assert.Equal(Program.Engine.Localization.GetKey("dlg.register.error.commerr").Replace("\\n", Environment.NewLine), shown);
            Assert.False(link);
            // The failed activation leaves the user on the free licence.
            Assert.False(Program.Engine.AppSettings.IsPro);
        }
    }
}
