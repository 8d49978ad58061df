/*
 * Models a result as a top-level RootObject holding extractor, page and identity strings plus a
 * list of Entry records, each with its own title, id, url and type strings. Both classes are
 * passive: every property reads or writes one private backing field through a try/catch that only
 * rethrows, so nothing is validated, defaulted or computed. Property names are lowercase with
 * underscores, unlike the PascalCase in ItemInfo, so any name-based binding to external keys
 * depends on them staying spelled exactly as written. Every value, including entries, starts null
 * until something assigns it.
 */
using System.Collections.Generic;

namespace Free_Youtube_Downloader.Classes
{
    /// <summary>
    /// One element of RootObject.entries. It shares the property names title, id and _type with
    /// RootObject but keeps its own fields, so setting one on an Entry never affects the parent.
    /// </summary>
    public class Entry
    {
        private string titleValue;

        public string title
        {
            get
            {
                try
                {
                    return this.titleValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.titleValue = value;
                }
                catch { throw; }
            }
        }

        private string idValue;

        public string id
        {
            get
            {
                try
                {
                    return this.idValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.idValue = value;
                }
                catch { throw; }
            }
        }

        private string ieKeyValue;

        /// <summary>
        /// Stored as text with no check against extractor or extractor_key on the parent object.
        /// </summary>
        public string ie_key
        {
            get
            {
                try
                {
                    return this.ieKeyValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.ieKeyValue = value;
                }
                catch { throw; }
            }
        }

        private string typeValue;

        /// <summary>
        /// A plain string on both Entry and RootObject, so code that tells an entry apart from a
        /// container has to compare the text itself.
        /// </summary>
        public string _type
        {
            get
            {
                try
                {
                    return this.typeValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.typeValue = value;
                }
                catch { throw; }
            }
        }

        private string urlValue;

        /// <summary>
        /// May differ from id; nothing here builds one from the other.
        /// </summary>
        public string url
        {
            get
            {
                try
                {
                    return this.urlValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.urlValue = value;
                }
                catch { throw; }
            }
        }
    }

    /// <summary>
    /// Top-level holder with no constructor, so entries stays null rather than an empty list until
    /// it is assigned.
    /// </summary>
    public class RootObject
    {
        private string extractorKeyValue;

        public string extractor_key
        {
            get
            {
                try
                {
                    return this.extractorKeyValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.extractorKeyValue = value;
                }
                catch { throw; }
            }
        }

        private string extractorValue;

        public string extractor
        {
            get
            {
                try
                {
                    return this.extractorValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.extractorValue = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Stored independently of webpage_url and not derived from it here, so the two can
        /// disagree.
        /// </summary>
        private string webpageUrlBasenameValue;

        public string webpage_url_basename
        {
            get
            {
                try
                {
                    return this.webpageUrlBasenameValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.webpageUrlBasenameValue = value;
                }
                catch { throw; }
            }
        }

        private string titleValue;

        public string title
        {
            get
            {
                try
                {
                    return this.titleValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.titleValue = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// The setter stores the list reference itself, so later changes made through that list are
        /// visible through entries, and the reverse. Callers iterating it must handle null, because
        /// no empty list is ever created here.
        /// </summary>
        private List<Entry> entriesValue;

        public List<Entry> entries
        {
            get
            {
                try
                {
                    return this.entriesValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.entriesValue = value;
                }
                catch { throw; }
            }
        }

        private string webpageUrlValue;

        public string webpage_url
        {
            get
            {
                try
                {
                    return this.webpageUrlValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.webpageUrlValue = value;
                }
                catch { throw; }
            }
        }

        private string typeValue;

        public string _type
        {
            get
            {
                try
                {
                    return this.typeValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.typeValue = value;
                }
                catch { throw; }
            }
        }

        private string idValue;

        public string id
        {
            get
            {
                try
                {
                    return this.idValue;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.idValue = value;
                }
                catch { throw; }
            }
        }
    }
}
