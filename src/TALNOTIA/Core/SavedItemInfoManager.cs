/*
 * Reloads a saved queue of download and convert jobs from a text file of newline-ended lines. A
 * line starting with ActivityItem's download or convert tag opens a new item. The tagged lines
 * after it, such as "URL=" or "PRG=", fill that item's fields until the next opening line. An item
 * whose lines carry an unknown tag is dropped, and Load appends to LstItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TALNOTIA.Models;

namespace TALNOTIA.Core
{
    public class SavedItemInfoManager
    {
        /// <summary>
        /// Items loaded so far, in file order; a dropped item is removed from this list.
        /// </summary>
        public List<SavedItemInfo> LstItems;
        /// <summary>
        /// The item that the following tagged lines are written into; it is null after a bad line
        /// until the next opening line.
        /// </summary>
        private SavedItemInfo savedItem;

        /// <summary>
        /// Every field tag is three letters plus '=', so the data starts at index 4.
        /// </summary>
        public const int DTAG_LENGTH = 4;
        public const string DEOL = "\n";
        public const string DURL = "URL=";
        public const string DTFN = "TFN=";
        public const string DPRG = "PRG=";
        public const string DLNG = "LNG=";
        public const string DDQT = "DQT=";
        public const string DRNG = "RNG=";
        public const string DCNT = "CNT=";
        public const string DCQT = "CQT=";
        public const string DDEL = "DEL=";
        public const string DCUT = "CUT=";
        public const string DVOL = "VOL=";
        public const string DCST = "CST=";
        public const string DCED = "CED=";
        public const string DCLN = "CLN=";
        public const string DCFN = "CFN=";
        public const string DRPL = "RPL=";
        public const string DAUT = "AUT=";
        public const string DLST = "LST=";
        public const string DIDX = "IDX=";
        public const string DFNI = "FNI=";

        public SavedItemInfoManager()
        {
            LstItems = new List<SavedItemInfo>();
        }

        /// <summary>
        /// Returns true when the file is absent. Bad numbers or times throw out of Load, because
        /// ParseRawLine parses without catching.
        /// </summary>
        public bool Load(string strFileName)
        {
            if (!File.Exists(strFileName)) return true; // if there are no items to load, then return.

            var rawFileString = File.ReadAllText(strFileName);
                       
            // Lines before the first opening line fill this placeholder, which is never added to
            // LstItems.
            savedItem = new SavedItemInfo(false);

            int nIndex = 0;
            int i = -1;

            do
            {
                nIndex = i + 1;
                i = rawFileString.IndexOf(DEOL, nIndex);
                // Only text that ends in "\n" is read, so a last line without one is ignored.
                if (i == -1) 
                    break;
                string strLine = rawFileString.Substring(nIndex, i - nIndex);
                // The opening line itself is kept as the item's first raw line.
                if (strLine.IndexOf(ActivityItem.DWNLDTAG) == 0)
                {
                    savedItem = new SavedItemInfo(true);
                    if (savedItem != null)
                    {
                        savedItem.AddRawLine(strLine);
                        LstItems.Add(savedItem);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (strLine.IndexOf(ActivityItem.CNVTTAG) == 0)
                {
                    savedItem = new SavedItemInfo(false);
                    if (savedItem != null)
                    {
                        savedItem.AddRawLine(strLine);
                        LstItems.Add(savedItem);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (savedItem != null)
                {
                    // An unknown tag drops the whole item, and with savedItem null every line up
                    // to the next opening line is skipped.
                    if (!ParseRawLine(strLine))
                    {
                        LstItems.Remove(savedItem);  // garbage
                        savedItem = null;
                    }
                }
            } while (i >= 0);
            return true;
        }

        /// <summary>
        /// Every line is first stored raw on the item, even one that fails. Lines shorter than four
        /// characters, or with nothing after the tag, count as success; "PRG=42" sets Percent to
        /// 42.
        /// </summary>
        private bool ParseRawLine(string strBuf)
        {
            savedItem.AddRawLine(strBuf);
            string strTag = strBuf.Length < DTAG_LENGTH ? string.Empty : strBuf.Substring(0, DTAG_LENGTH);

            if (string.IsNullOrEmpty(strTag)) return true;// ok, don't sweat it

            string strData = strBuf.Substring(DTAG_LENGTH, strBuf.Length - DTAG_LENGTH);

            if (string.IsNullOrEmpty(strData)) return true;// ok, don't sweat it

            if (DURL == strTag)
            {
                savedItem.VideoUrl = strData;
            }
            else if (DTFN == strTag)
            {
                // TFN and CFN both set Outputfile, so the later of the two lines wins.
                savedItem.Outputfile = strData;
            }
            else if (DLNG == strTag)
            {
                int n = int.Parse(strData);
                savedItem.FileSize = n;
            }
            else if (DDQT == strTag)
            {
                int n = int.Parse(strData);
                savedItem.DownloadQuality = (ActivityItem.DownloadQualityType)System.Enum.ToObject(typeof(ActivityItem.DownloadQualityType), n);
            }
            else if (DCQT == strTag)
            {
                int n = int.Parse(strData);
                savedItem.ConvertQuality = (ActivityItem.ConvertQualityType)System.Enum.ToObject(typeof(ActivityItem.ConvertQualityType), n);
            }
            else if (DCNT == strTag)
            {
                int n = int.Parse(strData);
                savedItem.ConvertT = (ActivityItem.ConvertType)System.Enum.ToObject(typeof(ActivityItem.ConvertType), n);
            }
            else if (DRNG == strTag)
            {
                // Each RNG line adds one more range.
                savedItem.LstRanges.Add(strData);
            }
            else if (DPRG == strTag)
            {
                int n = int.Parse(strData);
                savedItem.Percent = n;
            }
            else if (DDEL == strTag)
            {
                // Only the exact text "TRUE" gives true; "true" or "1" give false, as in the other
                // flags.
                savedItem.DeleteOriginalFile = strData == "TRUE";
            }
            else if (DAUT == strTag)
            {
                savedItem.AutoConvert = strData == "TRUE";
            }
            else if (DCUT == strTag)
            {
                savedItem.CutVideo = strData == "TRUE";
            }
            else if (DVOL == strTag)
            {
                savedItem.Volume = int.Parse(strData);
            }
            else if (DCST == strTag)
            {
                // TimeSpan.Parse accepts text such as "00:01:30".
                savedItem.StartTime = TimeSpan.Parse(strData);
            }
            else if (DCED == strTag)
            {
                savedItem.EndTime = TimeSpan.Parse(strData);
            }
            else if (DCLN == strTag)
            {
                savedItem.ManualCommand = strData;
            }
            else if (DCFN == strTag)
            {
                savedItem.Outputfile = strData;
            }
            else if (DRPL == strTag)
            {
                savedItem.ReplaceExisting = strData == "TRUE";
            }
            else if (DLST == strTag)
            {
                savedItem.UsePlaylist = strData == "TRUE";
            }
            else if (DFNI == strTag)
            {
                // The data here is "index>>>name": for "FNI=2>>>part2.mp4" the text between '=' at
                // index 3 and ">>>" at index 5 gives 2, and "part2.mp4" is stored under index 2.
                var index = int.Parse(strBuf.Substring(strBuf.IndexOf("=") + 1, strBuf.IndexOf(">>>") - strBuf.IndexOf("=") - 1));
                strData = strBuf.Substring(strBuf.IndexOf(">>>") + 3);
                savedItem.PartsFileNames[index] = strData;
            }
            else if (DIDX == strTag)
            {
                savedItem.Id = int.Parse(strData);
            }
            else
            {
                // An unrecognised tag tells Load to discard the item.
                return false;
            }

            return true;
        }
    }
}
