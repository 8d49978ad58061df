namespace Free_Youtube_Downloader.Classes
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Provides helper functions to be used throught the application.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Helper check for valid YouTube video link.
        /// </summary>
        /// <param name="link">String to be checked if video link</param>
        /// <returns>Bool response if video link given</returns>
        public static bool IsValidYoutubeLink(string link)
        {
            link = link.ToLowerInvariant();

            if (link.IndexOf("://") != -1)
            {
                link = link.Substring(link.IndexOf("://") + 3);
            }

            if (link.StartsWith("www."))
            {
                link = link.Substring(link.IndexOf('.') + 1);
            }

            int lenght = link.Length;

            if (link.IndexOf("youtube.com/watch?v=") == 0 && lenght == 31)
            {
                return true;
            }

            if (link.IndexOf("youtu.be/") == 0 && lenght == 20)
            {
                return true;
            }

            return false;
        }
    }
}
