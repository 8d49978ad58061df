/*
 * Starts the application: builds the Engine, allows one instance per machine, then shows the
 * splash screen, an optional onboarding dialog and the main form. A "/close" argument, or finding
 * the named mutex already held, sends a pipe message to the running instance and exits. Any
 * exception while sending on the pipe or creating the mutex is swallowed, and startup then goes on
 * as if this were the first instance. The mutex is owned from creation and kept alive until the
 * message loop ends.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using TALNOTIA.Core;
using static TALNOTIA.Core.Pipe;
using TALNOTIA.UI;
using TALNOTIA.UI.Controls;
using static TALNOTIA.Models.ActivityItem;
using System.Security.Principal;
using System.Security.AccessControl;

namespace TALNOTIA
{
    static class Program
    {
        public static Engine Engine { get; internal set; }

        public static Onboarding frmOnboarding { get; internal set; }

        public static SplashScreen frmSplashScreen { get; internal set; }

        public static MainForm frmMain { get; internal set; }

        public static LicenseForm licenseForm { get; internal set; }

        public static PaywallForm paywallForm { get; internal set; }

        public static InterstitialAds interstitialAds { get; internal set; }

        public static UpgradePlan upgradePlanForm { get; internal set; }

        public static WrongLicense wrongLicense { get; internal set; }

        public static UpdateForm updateForm { get; internal set; }

        [STAThread]
        static void Main(string[] args)
        {
            // Created first; the onboarding check below reads Engine.AppSettings.
            Engine = new Engine();

            Mutex mutex = null;
            try
            {
                // if is just close the process don't start
                if (AppSettings.AppOpenedWithArgument("/close", args))
                {
                    var pipeClient = new PipeClient();
                    // Sends /close to the running instance and exits without starting this one.
                    pipeClient.Send("/close", @"\p{861C592B-5428-471f-8082-A5FFB5B93894}", 1000);
                    return;
                }

                // fix UJ-1129 - TALNOTIA – YouTube Video Downloader app windows got removed when the application is started and the app is stuck
                MutexAccessRule allowEveryoneRule =
                    new MutexAccessRule(
                        new SecurityIdentifier( WellKnownSidType.WorldSid, null),
                        MutexRights.FullControl,
                        AccessControlType.Allow);
                // The rule grants full control to the World SID, and this security object is
                // passed when the mutex is created, so processes under other accounts can open the
                // same Global name.
                MutexSecurity securitySettings = new MutexSecurity();
                securitySettings.AddAccessRule(allowEveryoneRule);

                bool createdNew;
                // only one instance is allowed
                mutex = new System.Threading.Mutex(true, @"Global\{861C592B-5428-471f-8082-A5FFB5B93894}", out createdNew, securitySettings);
                 // Another process already holds the mutex, so this one sends it "/show normal"
                 // and exits.
                 if (!createdNew)
                {
                    var pipeClient = new PipeClient();
                    pipeClient.Send("/show normal", @"\p{861C592B-5428-471f-8082-A5FFB5B93894}", 1000);
                    return;
                }
            }
            catch (Exception) { }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            frmSplashScreen = new SplashScreen();
            // ShowDialog blocks until the splash screen closes; the reference is then cleared.
            frmSplashScreen.ShowDialog();
            frmSplashScreen = null;

            // Onboarding appears only when it is enabled and its document text is non-empty.
            if (Engine.AppSettings.ShowOnboarding && !string.IsNullOrEmpty(Engine.AppSettings.OnboardingDocumentText))
            {
                frmOnboarding = new Onboarding();
                frmOnboarding.StartPosition = FormStartPosition.CenterParent;

                frmOnboarding.ShowDialog();
                frmOnboarding = null;
            }

            frmMain = new MainForm();

            // if the app was opened with the argument of minimized window. a common on startup settings
            if (AppSettings.AppOpenedWithArgument("/minimized", args))
            {
                // Stored before Application.Run shows the main form.
                Constants.AppStartArgument = "/minimized";
            }

            Application.Run(frmMain);
            // Keeps the mutex reachable until Run returns, so garbage collection cannot finalize
            // it and release the single-instance hold while the app is open.
            GC.KeepAlive(mutex);
        }
    }
}
