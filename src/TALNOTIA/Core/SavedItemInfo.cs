/*
 * One download or convert job read back from savedItems.ysi by SavedItemInfoManager: the fields
 * its tagged lines fill.
 */
using System;
using System.Collections.Generic;
using TALNOTIA.Models;

namespace TALNOTIA.Core
{
    public class SavedItemInfo
    {
        public string VideoUrl { get; set; }
        public string Outputfile { get; set; }
        public long FileSize { get; set; }
        public ActivityItem.DownloadQualityType DownloadQuality { get; set; }
        public ActivityItem.ConvertQualityType ConvertQuality { get; set; }
        public ActivityItem.ConvertType ConvertT { get; set; }
        public List<string> LstRanges { get; } = new List<string>();
        public int Percent { get; set; }
        public bool DeleteOriginalFile { get; set; }
        public bool AutoConvert { get; set; }
        public bool CutVideo { get; set; }
        public int Volume { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public string ManualCommand { get; set; }
        public bool ReplaceExisting { get; set; }
        public bool UsePlaylist { get; set; }

        /// <summary>
        /// File names of the parts of a job, by part index.
        /// </summary>
        public Dictionary<int, string> PartsFileNames { get; } = new Dictionary<int, string>();
        public int Id { get; set; }

        public SavedItemInfo(bool isDownload)
        {
        }

        public void AddRawLine(string line)
        {
        }
    }
}
