/*
 * Downloads a URL through WebClient, either into a temp-folder file or into memory, forwarding
 * progress and completion through its own events. Callers set Url, and optionally Extension, start
 * a download, and read Filename once DownloadComplete fires. Each start creates its own WebClient,
 * which the completion handler disposes.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.IO;

namespace TALNOTIA.Core
{
    public class WebClientManager
    {
        public string Url { get; set; }
        public string Extension { get; set; } = ".exe";
        public string Filename { get; internal set; }

        public event EventHandler DownloadComplete;
        public event EventHandler ProgressChange;
        public event EventHandler DownloadDataComplete;

        public WebClientManager()
        {
        }

        public void StartDownload()
        {
            // new Uri sits outside the try, so a null or relative Url throws to the caller rather
            // than being swallowed.
            Uri uri = new Uri(Url);

            // GetRandomFileName already has an extension, so with the default the name looks like
            // 'abcdefgh.ijk.exe'.
            Filename = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Extension);
            try
            {
                if (File.Exists(Filename))
                    File.Delete(Filename);

                WebClient wc = new WebClient();

                wc.DownloadProgressChanged += Wc_DownloadProgressChanged;
                wc.DownloadFileCompleted += Wc_DownloadFileCompleted;
                // Returns at once; completion arrives later through Wc_DownloadFileCompleted.
                wc.DownloadFileAsync(uri, Filename);
            }
            catch (Exception)
            {
            }
        }

        public void StartDownload(string fileName)
        {
            Uri uri = new Uri(Url);

            // The given name is used as-is in the temp folder, and any file already there is
            // deleted first.
            Filename = Path.Combine(Path.GetTempPath(), fileName);
            try
            {
                if (File.Exists(Filename))
                    File.Delete(Filename);

                WebClient wc = new WebClient();

                wc.DownloadProgressChanged += Wc_DownloadProgressChanged;
                wc.DownloadFileCompleted += Wc_DownloadFileCompleted;
                wc.DownloadFileAsync(uri, Filename);
            }
            catch (Exception ex)
            {
                // Here a start failure is reported as a completed download whose Error is set.
                DownloadComplete?.Invoke(this, new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public void StartDataDownload()
        {
            Uri uri = new Uri(Url);

            try
            {
                WebClient wc = new WebClient();

                wc.DownloadProgressChanged += Wc_DownloadProgressChanged;
                wc.DownloadDataCompleted += Wc_DownloadDataCompleted;
                wc.DownloadDataAsync(uri);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the WebClient as sender with the original args, so handlers read Error and
        /// Cancelled from e before the client is disposed.
        /// </summary>
        void Wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DownloadComplete?.Invoke(sender, e);
            ((WebClient)sender).Dispose();
        }

        void Wc_DownloadProgressChanged(object sender,DownloadProgressChangedEventArgs e)
        {
            ProgressChange?.Invoke(sender, e);
        }

        /// <summary>
        /// Handlers read the bytes from e.Result, which throws if the download failed or was
        /// cancelled.
        /// </summary>
        void Wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            DownloadDataComplete?.Invoke(sender, e);
            ((WebClient)sender).Dispose();
        }
    }
}
