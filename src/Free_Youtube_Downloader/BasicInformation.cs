/*
 * Holds the product's fixed title, description, web addresses and tracking ID in one static class.
 * It also has two helpers: Msg shows a message dialog without blocking the caller, and checkUpdate
 * reads the CheckUpdate setting.
 */
using System.Threading;
using System.Windows.Forms;

namespace Free_Youtube_Downloader
{
    public static class BasicInformation
    {
        public const string Version = "1.0.0.0";

        public static string LicensingTitle = "YouTube Downloader";
        public static short LicensingID = 83;

        public const string Title = "Free YT Downloader";
        public const string Description = "Download youtube, facebook, twitter videos";

        public static string Website = "https://galtazo.com/";
        public static string BuyLink = "https://galtazo.com/buy/";
        public static string SupportLink = "https://galtazo.com/support_form/";

        public static string YTDL_XML = "http://updates.galtazo.com/xmlChangelog.xml";
        public static string APP_XML = "http://galtazo.com/freedownloader/appChangelog.xml";
        public static string Analytics_ID = "UA-00000000-0";

        /// <summary>
        /// Returns at once because the dialog runs on its own new thread, so ShowDialog is modal
        /// only on that thread and the calling code keeps going. hidebutton is passed on and hides
        /// the dialog's close button.
        /// </summary>
        public static void Msg(string message, bool hidebutton = false)
        {
            new Thread(delegate ()
            {
                frmMessage f = new frmMessage(message, hidebutton);
                f.ShowDialog();
            }).Start();
        }

        public static void checkUpdate()
        {
            if ((string) Properties.Settings.Default["CheckUpdate"] == "Enabled")
            {
            }
        }
    }
}
