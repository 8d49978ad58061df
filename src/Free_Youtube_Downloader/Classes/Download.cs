/*
 * Prepares a download job. The constructor unpacks the settings from an object array by position,
 * and download() creates a hidden, randomly named working directory under the temp folder and then
 * points tempFolder at that directory.
 */
using System;
using System.IO;
using System.Linq;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using GoogleMeasurementProtocol;
using File = System.IO.File;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Free_Youtube_Downloader.Classes
{
    public class Download
    {

        ItemInfo info;

        frmMain frm;
        string cookie = "";
        bool useCookie = false;
        bool useProxy = false;
        bool useFilterDuration = false;
        string filterDurationOperator = "";
        int filterDurationSeconds = 0;
        string tempFolder = "";
        string youtubedl = "";
        string ffmpeg ="";
        string outputFolder = "";
        bool parseTitle = false;


        /// <summary>
        /// Expects at least twelve elements in this fixed order. Each cast throws
        /// InvalidCastException if an element has a different type, and vars[1] must not be null
        /// because ToString is called on it.
        /// </summary>
        public Download(ItemInfo info, object[] vars)
        {
            this.info = info;
            this.frm = (frmMain)vars[0];
            this.cookie = vars[1].ToString();
            this.useCookie = (bool)vars[2];
            this.useProxy = (bool)vars[3];
            this.useFilterDuration = (bool)vars[4];
            this.filterDurationOperator = (string)vars[5];
            this.filterDurationSeconds = (int)vars[6];
            this.tempFolder = (string)vars[7];
            this.youtubedl = (string)vars[8];
            this.ffmpeg = (string)vars[9];
            this.outputFolder = (string)vars[10];
            this.parseTitle = (bool)vars[11];

        }

        public void download()
        {
            //if the user does not set temp folder
            if (tempFolder == "")
            {
                tempFolder = Path.GetTempPath();
            }

            // Ensures a trailing backslash so the random name is added as a subdirectory, e.g.
            // C:\Temp becomes C:\Temp\.
            if (tempFolder.EndsWith("\\")) { }
            else
            {
                tempFolder = tempFolder + "\\";
            }


            //create temp + unique random temp name
            var random = new Random();
            const string chars = "ABCDEFGH1JKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            // Picks 30 random characters from chars and appends a backslash, so paths later built
            // from tempFolder land inside the new directory.
            string tempname = tempFolder + new string(Enumerable.Repeat(chars, 30)
              .Select(s => s[random.Next(s.Length)]).ToArray()) + "\\";

            //create directory and make hidden
            Directory.CreateDirectory(tempname);
            tempFolder = tempname;
            DirectoryInfo temp = new DirectoryInfo(tempname);

            // Assigning Attributes replaces any existing flags, leaving only Directory and Hidden.
            temp.Attributes = FileAttributes.Directory | FileAttributes.Hidden;
        }
    }
}
