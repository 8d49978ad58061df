/*
 * Static helpers for URL checks, file-name cleanup, embedded text resources, parsing size, speed
 * and percentage strings, filling __KEY__ placeholders from app settings, and short random ids.
 * The parsers form a chain: GetSpeedNumericValue trims the per-second suffix and hands the rest to
 * GetBytesSize. InitializeTemplateParamsList builds the pairs that AddTemplateParamsValues
 * substitutes into content.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;

namespace TALNOTIA.Core
{
    internal static class Utilities
    {
        /// <summary>
        /// Accepts only absolute http or https URIs; a relative path, an ftp address or null gives
        /// false.
        /// </summary>
        public static bool IsValidUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uriResult)
                    && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Removes, rather than replaces, each character the platform forbids in file names, so
        /// 'AC/DC' becomes 'ACDC'.
        /// </summary>
        public static string CleanTitle(string originalTitle)
        {
            string result = originalTitle;
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(invalidChar.ToString(), "");
            }

            return result;
        }

        /// <summary>
        /// Reads as text the first embedded resource whose name starts with '&lt;assembly
        /// name&gt;.Resources' and ends with the given name; with no match, indexing the empty
        /// array throws IndexOutOfRangeException.
        /// </summary>
        public static string GetDefaultResource(string fileNameWithExtension)
        {
            var assembly = Assembly.GetExecutingAssembly();
            string folderName = string.Format("{0}.Resources", assembly.GetName().Name);
            string resourcePath = assembly.GetManifestResourceNames()
              .Where(r => r.StartsWith(folderName) && r.EndsWith(fileNameWithExtension))
              .ToArray()[0];

            using (Stream stream = assembly.GetManifestResourceStream(resourcePath))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Orders pairs by their string value alone with culture-sensitive CompareTo; keys are
        /// ignored.
        /// </summary>
        public static int CompareKeyValuePairs(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
        {
            return x.Value.CompareTo(y.Value);
        }

        /// <summary>
        /// Drops '~', upper-cases, then takes the multiplier of the first unit found: '~12.5MiB'
        /// becomes '12.5MIB', and 12.5 times Constants.MBbytes is rounded to a long. Each binary
        /// unit shares its multiplier with its decimal twin. Null, empty, unknown units and
        /// unparseable numbers all return 0, since the exception is swallowed.
        /// </summary>
        public static long GetBytesSize(this string strSize)
        {
            long bytes = 0;
            try
            {

                if (!string.IsNullOrEmpty(strSize))
                {

                    string source = strSize.Replace("~", "").ToUpper();
                    if (source.Contains("MIB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("MIB", "")) * Constants.MBbytes);
                    }
                    else if (source.Contains("MB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("MB", "")) * Constants.MBbytes);
                    }
                    else if (source.Contains("KIB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("KIB", "")) * Constants.KBbytes);
                    }
                    else if (source.Contains("KB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("KB", "")) * Constants.KBbytes);
                    }
                    else if (source.Contains("GIB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("GIB", "")) * Constants.GBbytes);
                    }
                    else if (source.Contains("GB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("GB", "")) * Constants.GBbytes);
                    }
                    else if (source.Contains("TB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("TB", "")) * Constants.TBbytes);
                    }
                    else if (source.Contains("TIB"))
                    {
                        bytes = (long)Math.Round(Double.Parse(source.Replace("TIB", "")) * Constants.TBbytes);
                    }
                }
            }
            catch (Exception)
            {
            }
            return bytes;
        }

        /// <summary>
        /// Trims trailing '%' and parses a whole number, so '42%' gives 42; null or empty returns
        /// int.MinValue, while '42.5%' makes Int32.Parse throw.
        /// </summary>
        public static int GetProgressNumericValue(this string progValue)
        {
            int progress;
            if (string.IsNullOrEmpty(progValue))
            {
                progress = int.MinValue;
            }
            else
                progress = Int32.Parse(progValue.TrimEnd("%".ToCharArray()));

            return progress;
        }

        /// <summary>
        /// TrimEnd strips any trailing run of '/' and 's' characters, so '2.5MiB/s' becomes
        /// '2.5MiB' for GetBytesSize; null or empty gives long.MinValue, distinct from its 0 on bad
        /// input.
        /// </summary>
        public static Int64 GetSpeedNumericValue(this string speedValue)
        {
            long speed;
            if (string.IsNullOrEmpty(speedValue))
            {
                speed = long.MinValue;
            }
            else
                speed = GetBytesSize(speedValue.TrimEnd("/s".ToCharArray()));

            return speed;
        }

        /// <summary>
        /// Placeholder keys; AddTemplateParamsValues upper-cases each and wraps it in double
        /// underscores, so UC matches '__USER_CLASS__'.
        /// </summary>
        public static string LNGID = "lngid";
        public static string LT = "lt";
        public static string ISN = "isn";
        public static string AV = "av";
        public static string FT = "ft";
        public static string KT = "kt";
        public static string VER = "ver";
        public static string SHOWONBOARDING = "showonb";
        public static string UC = "user_class";
        public static string UID = "uid";
        public static string SOURCE = "source";
        public static string UPGRADETIER = "upgradetier";

        /// <summary>
        /// Builds a fresh list from the current AppSettings on every call; AV and VER both carry
        /// Application.ProductVersion.
        /// </summary>
        public static List<KeyValuePair<string, string>> InitializeTemplateParamsList()
        {
            return new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(LNGID, Program.Engine.AppSettings.Language.ToString()),
                     new KeyValuePair<string, string>(LT, Program.Engine.AppSettings.GetLifeTime(true)),
                      new KeyValuePair<string, string>(ISN, Program.Engine.AppSettings.ISN),
                       new KeyValuePair<string, string>(AV, Application.ProductVersion),
                        new KeyValuePair<string, string>(VER, Application.ProductVersion),
                         new KeyValuePair<string, string>(KT, Program.Engine.AppSettings.KitType),
                         new KeyValuePair<string, string>(SHOWONBOARDING, Program.Engine.AppSettings.ShowOnboarding.ToString()),
                         new KeyValuePair<string, string>(UC, Program.Engine.AppSettings.UC.ToString()),
                         new KeyValuePair<string, string>(UID, Program.Engine.AppSettings.UID.ToString()),
                         new KeyValuePair<string, string>(SOURCE, Program.Engine.AppSettings.Source.ToString())
                };
        }
        /// <summary>
        /// Replaces in list order over the whole string, so a substituted value containing a later
        /// placeholder is replaced again; unmatched placeholders stay in the text.
        /// </summary>
        public static string AddTemplateParamsValues(string contentString, List<KeyValuePair<string, string>> templateParamsList)
        {
            string result = contentString;
            foreach (var paramsPair in templateParamsList)
            {
                result = result.Replace("__" + paramsPair.Key.ToUpper() + "__", paramsPair.Value);
            }
            return result;
        }
        private static readonly Random rand = new Random();
        /// <summary>
        /// Ten random bytes give 20 lowercase hex digits once the dashes are removed; a random
        /// start from 0 to 5 then takes 10, so the result is always 10 hex characters.
        /// </summary>
        public static string GenerateUniqId()
        {
            var buffer = new byte[10];
            rand.NextBytes(buffer);
            return BitConverter.ToString(buffer).Replace("-", "").ToLower().Substring(rand.Next(0, 6), 10);
        }
    }
}
