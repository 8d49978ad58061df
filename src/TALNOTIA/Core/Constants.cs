using System.Drawing;

namespace TALNOTIA.Core
{
    public class Constants
    {
        // URL::
        public const string URL_TALNOTIA_HOMEPAGE = @"https://www.vendor-site.example/";
        public const string URL_FACEBOOK_PAGE = @"https://www.facebook.com/vendor-page/";
        public const string URL_TALNOTIA_SUPPORTED_SITES = URL_TALNOTIA_HOMEPAGE + @"video_sites.html";
        public const string URL_TALNOTIA_FAQ = URL_TALNOTIA_HOMEPAGE + @"faq.html";
        public const string URL_TALNOTIA_CONTACT = URL_TALNOTIA_HOMEPAGE + @"contact_us.html";
        public const string URL_TALNOTIA_RESPECT_IP = URL_TALNOTIA_HOMEPAGE + @"respect_ip.html";
        public const string URL_TALNOTIA_LICENSETXT = URL_TALNOTIA_HOMEPAGE + @"license_agreement.txt";
        public const string URL_TALNOTIA_PRIVACYTXT = URL_TALNOTIA_HOMEPAGE + @"privacy_policy.txt";
        public const string URL_TALNOTIA_LICENSEHTML = URL_TALNOTIA_HOMEPAGE + @"eula.html";
        public const string URL_TALNOTIA_TERMSHTML = URL_TALNOTIA_HOMEPAGE + @"terms.html";
        public const string URL_TALNOTIA_PRIVACYHTML = URL_TALNOTIA_HOMEPAGE + @"privacy.html";
        public const string URL_TALNOTIA_HELP = URL_TALNOTIA_HOMEPAGE + @"help.html";
        public const string URL_FFMPEG_HOMEPAGE = @"https://ffmpeg.org/";
        public const string URL_FFMPEG_SOURCE = URL_TALNOTIA_HOMEPAGE + @"src/" + "ffmpeg-20130206.zip";
        public const string URL_LAME_HOMEPAGE = @"https://lame.sourceforge.io/";
        public const string URL_LAME_SOURCE = URL_TALNOTIA_HOMEPAGE + @"src/" + "lame-3.99.5.zip";
        public const string URL_LGPL_2 = @"https://www.gnu.org/licenses/old-licenses/lgpl-2.0.html";
        public const string URL_LGPL_21 = @"https://www.gnu.org/licenses/old-licenses/lgpl-2.1.html";
        public const string URL_LGPL_3 = @"https://www.gnu.org/licenses/lgpl-3.0.html";
        public const string URL_APACHE_LICENSE = @"https://www.apache.org/licenses/LICENSE-2.0";
        public const string URL_OPENCORE_AMR = @"https://sourceforge.net/projects/opencore-amr/";
        public const string URL_OPENCORE_AMR_SOURCE = URL_TALNOTIA_HOMEPAGE + @"src/" + "opencore-amr-0.1.3.zip";
        public const string URL_LIBRTMP = @"https://rtmpdump.mplayerhq.hu/librtmp.3.html";
        public const string URL_MPLAYERHQ_DOWNLOAD = @"https://rtmpdump.mplayerhq.hu/download/";
        public const string URL_OPENSSL_HOMEPAGE = @"https://www.openssl.org/";
        public const string URL_OPENSSL_LICENSE = @"https://www.openssl.org/source/license.html";
        public const string URL_OPENSSL_SOURCE = @"https://www.openssl.org/source/old/1.0.0/";
        public const string URL_VIDEOLAN_HOMEPAGE = @"https://www.videolan.org/";
        public const string URL_VLC_DOWNLOAD = @"https://www.videolan.org/vlc/download-sources.htm";
        public const string URL_YTDLP_HOMEPAGE = @"https://github.com/yt-dlp/yt-dlp#readme";
        public const string URL_YTDLP_DOWNLOAD = @"https://github.com/yt-dlp/yt-dlp#readme";
        public const string URL_UNLICENSE_HOMEPAGE = @"https://unlicense.org/";

#if DEBUG
        public static string AppStartArgument { get; set; } = ArgumentNone;
#else
        public static string AppStartArgument { get; set; } = ArgumentNone;
#endif

        /// <summary>
        /// Application Text Constants
        /// </summary>
        public const string AppName = "TALNOTIA Video Downloader";
        public const string AppNamePRO = "TALNOTIA Video Downloader PRO";
        public const string AppNameBasic = "TALNOTIA Video Downloader FREE";
        public const string ArgumentNone = "";
        public const string ArgumentDefault = "";
        public const string ArgumentClose = "/close";
        public const string ArgumentFocus = "/show normal";
        public const string AppPipeName = "\\p{861C592B-5428-471f-8082-A5FFB5B93894}";
        public const string ArgumentMinimized = "/minimized";
        public const string AppPwd = "<app-password>";
        public const string AppKeyPath = @"SOFTWARE\Galrivik Software\TALNOTIA";
        public const string CryptographyKeyPath = @"SOFTWARE\Microsoft\Cryptography";
        public const string TimestampKeyPath = @"SOFTWARE\{DAF8B7E5-449D-4180-8281-10E536E597F2}";

        public static Color TALNOTIAGreenHover = Color.FromArgb(77, 190, 77);
        public static Color TALNOTIAGreen = Color.FromArgb(44, 162, 0);

        public const string PremiumUrl = "https://www.vendor-site.example/premium.html?lngid=__LNGID__&lt=__LT__&isn=__ISN__&av=__AV__&ft=__FT__&kt=__KT__&user_class=__USER_CLASS__&uid=__UID__&source=__SOURCE__";
        public const string ApiUrl = "https://www.vendor-site.example/api/rcsvc.php?v=2";
        public const string YTDLPath = @"yt-dlp.exe";
        public const string TALNOTIAAd = "talnotia_ad.html";
        public const string SavedItemsFileName = "savedItems.ysi";
        public const string SavedItems_7_FileName = "savedItems7.ysi";
        public const int SplashScreenMillisecondsDuration = 3000;
        public const int SplashScreenTimeOut = 30000;
        public const int MillisecondsBetweenProgressUpdates = 500;

        public const string FeatDownload8K = "download8k";
        public const string FeatDownload4K = "download4k";
        public const string FeatDownloadYT = "youtube";
        public const string FeatDownloadPornhub = "pornhub";
        public const string FeatConvert = "ffmpeg";
        public const string FeatSubtitles = "subtitles";
        public const string FeatDownloadLists = "lists";
        public const string FeatDragDrop = "dragdrop";
        public const string FeatCopyUrl = "copyurl";
        public const string FeatDownloadMultiple = "multiple";
        public const string FeatDownloadLimitRate = "speed";
        public const string FeatShowInterstitialAds = "show_interstitial_ads";
        public const string FeatShowTypeInPitch = "show_typeinpitch";
        public const string FeatShowAd1 = "show_ad_1";
        public const string FeatShowAd2 = "show_ad_2";

        public const string FeatDownloadLimitRateUnit = "1MB";
        public const string BasicDownloadLimitRate = "100KB";
        public const int DownloadMultipleProcesses = 4;

        public const string Ultimate = "Ultimate";
        public const double TBbytes = 1099511627776;
        public const double GBbytes = 1073741824;
        public const double MBbytes = 1048576;
        public const double KBbytes = 1024;
    }
}
