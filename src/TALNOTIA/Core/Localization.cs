/*
 * Loads interface translations from key=value ini files embedded as resources, one file per
 * language id, and answers lookups with a caller-given default when a key is missing. Construction
 * first lists the available languages from the first two lines of every embedded file, then loads
 * the en-US (1033) file; SetLanguageId swaps in another language. Missing resources and unreadable
 * lines are swallowed rather than thrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System;

namespace TALNOTIA.Core
{
    public class Localization
    {
        /// <summary>
        /// Dictionary object hold the translations values loaded from
        /// reource
        /// </summary>
        private Dictionary<string, string> Translations;

        /// <summary>
        /// Pairs of language id and display name, one for each embedded file whose second line
        /// holds a numeric id.
        /// </summary>
        public List<KeyValuePair<int, string>> Locales { get; internal set; } = new List<KeyValuePair<int, string>>();

        public int LanguageId { get; internal set; } = 1033;        // default en-US

        /// <summary>
        /// Localizations subfolder - this is what we add when searching for localization files
        /// </summary>
        private readonly string LocalizationsFolder = "lang";

        public Localization()
        {
            SetKnownLocales();
            LoadLocalizationStrings();
        }

        private void LoadLocalizationStrings()
        {
            try
            {
                Translations = new Dictionary<string, string>();

                var _assembly = Assembly.GetExecutingAssembly();
                // For id 1033 the resource is "TALNOTIA.Resources.lang.res1033.ini"; a missing resource
                // throws here, leaving the dictionary empty so that every lookup returns its
                // default.
                StreamReader inputStream = new StreamReader(_assembly.GetManifestResourceStream("TALNOTIA.Resources." + LocalizationsFolder + ".res" + LanguageId + ".ini"));

                string fLine;

                while ((fLine = inputStream.ReadLine()) != null)
                {
                    // Each line is split at its first '=' and both sides are trimmed, with later
                    // duplicate keys winning. A line without '=', blank lines included, is skipped.
                    fLine = fLine.Trim();
                    int eqIndex = fLine.IndexOf('=');
                    if (eqIndex < 0) continue;
                    string key = fLine.Substring(0, eqIndex);
                    key = key.Trim();
                    string value = fLine.Substring(eqIndex + 1);
                    value = value.Trim();

                    Translations[key] = value;
                }

                inputStream.Close();
            }
            catch
            {
            }
        }

        private string[] GetAllIni()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string folderName = string.Format("{0}.Resources.lang", assembly.GetName().Name);
            return assembly.GetManifestResourceNames().Where(r => r.StartsWith(folderName) && r.EndsWith(".ini")).ToArray();
        }

        /// <summary>
        /// The first line's value is the display name and the second line's value is the id, with
        /// the keys ignored: "X = Deutsch" then "Y = 1031" adds (1031, "Deutsch"). A non-numeric id,
        /// a missing line or a line without '=' skips the file.
        /// </summary>
        private void SetKnownLocales()
        {
            try
            {
                string[] resNames = GetAllIni();

                foreach (string resName in resNames)
                {
                    StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resName));

                    try
                    {
                        string fLine = reader.ReadLine();
                        fLine = fLine.Trim();
                        List<string> languageNameValues = GetKeyValue(fLine);

                        fLine = reader.ReadLine();
                        fLine = fLine.Trim();
                        int languageId;

                        if (int.TryParse(GetKeyValue(fLine)[1], out languageId))
                            Locales.Add(new KeyValuePair<int, string>(languageId, languageNameValues[1]));
                    }
                    catch
                    {
                    }

                    reader.Close();

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Splits at the first '=' only, so "k = a=b" gives ["k", "a=b"].
        /// </summary>
        private List<string> GetKeyValue(string fLine)
        {
            int eqIndex = fLine.IndexOf('=');
            string key = fLine.Substring(0, eqIndex);
            key = key.Trim();
            string value = fLine.Substring(eqIndex + 1);
            value = value.Trim();

            return new List<string>() { key, value };
        }

        /// <summary>
        /// The dictionary is rebuilt, so an id with no embedded file leaves every lookup returning
        /// its default.
        /// </summary>
        public void SetLanguageId(int languageId)
        {
            LanguageId = languageId;
            LoadLocalizationStrings();
        }

        /// <summary>
        /// Returns a string by current language settings
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetKey(string key, string defaultValue = "")
        {
            if (Translations.ContainsKey(key))
            {
                return Translations[key];
            }

            return defaultValue;
        }

        /// <summary>
        /// A two-argument call binds to the overload above. TrimStart removes any leading run of
        /// the prefix's characters, not the exact prefix: with "* ", "** Name" becomes "* Name"
        /// when addPrefix is set and "Name" otherwise.
        /// </summary>
        public string GetKey(string key, string defaultValue, bool addPrefix = false, string prefixValue = "* ")
        {
            string output;
            // How will GetKey retrieve the key translation:
            if (Translations.ContainsKey(key))
            {   // a.) Standard...
                output = Translations[key];
            }
            else
            {   // b.) By default value
                output = defaultValue;
            }

            if (addPrefix)
            {
                output = prefixValue + output.TrimStart(prefixValue.ToCharArray());
            }
            else
            {
                output = output.TrimStart(prefixValue.ToCharArray());
            }

            return output;
        }
    }
}
