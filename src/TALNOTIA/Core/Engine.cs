/*
 * Creates and holds the application's shared subsystems, and decides Pro status from the format of
 * a serial number.
 */
using System.Text.RegularExpressions;
using TALNOTIA.Net;

namespace TALNOTIA.Core
{
    class Engine
    {
        public AppSettings AppSettings { get; internal set; }

        public Localization Localization { get; internal set; }

        public Constants Constants { get; internal set; }

        public ActivityManager ActivityItems { get; internal set; }

        public ClientServerCommunication ClientServerCommunication { get; set; }

        public YoutubeDL YoutubeDL { get; internal set; }

        public LicenseManager LicenseManager { get; internal set; }

        /// <summary>
        /// Localization loads its translations while it is being constructed here; YoutubeDL
        /// receives Constants.DownloadMultipleProcesses, which is 4.
        /// </summary>
        public Engine()
        {
            AppSettings = new AppSettings();
            Localization = new Localization();
            Constants = new Constants();
            ActivityItems = new ActivityManager();
            YoutubeDL = new YoutubeDL(Constants.DownloadMultipleProcesses);
            LicenseManager = new LicenseManager();
        }

        /// <summary>
        /// IsPro becomes true only when the whole input is exactly 36 hex digits or dashes. The
        /// regex takes the first such run, and that run must equal the input, so 37 hex digits give
        /// a 36-character match and false.
        /// </summary>
        public void ValidateLicense(string input)
        {
            string pattern = @"[A-Fa-f0-9\-]{36}";
            RegexOptions options = RegexOptions.Singleline;
            Match match = Regex.Match(input, pattern, options);

            if (string.IsNullOrEmpty(input)) AppSettings.IsPro = false;
            else AppSettings.IsPro = match.Value == input;
        }
    }
}
