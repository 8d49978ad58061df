/*
 * Holds the state of one item as a set of independently settable properties, each backed by a
 * private field that it reads or writes directly. Nothing here validates, parses or links values.
 * Strings start null, ints start at 0 and bools start false until a caller assigns them, and
 * setting one property never changes another. Every accessor wraps its single statement in a
 * try/catch that only rethrows, so it behaves like a plain field access and raises nothing of its
 * own. The class takes no locks, so code that shares one instance across threads has to order its
 * own reads and writes.
 */
using System;

namespace Free_Youtube_Downloader.Classes
{
    /// <summary>
    /// No constructor is declared, so the compiler-supplied parameterless one leaves every field at
    /// its default value.
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// Null until assigned, and stored exactly as given with no path or character checks, so
        /// the caller decides what a usable name is.
        /// </summary>
        private string fileName;

        public string FileName
        {
            get
            {
                try
                {
                    // A bare throw in the catch keeps the original stack trace, so any exception
                    // reaching a caller looks as if there were no try block; every accessor below
                    // repeats this shape.
                    return this.fileName;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.fileName = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Kept separate from FileName: assigning a title does not derive or update any file name
        /// here.
        /// </summary>
        private string videoTitle;

        public string VideoTitle
        {
            get
            {
                try
                {
                    return this.videoTitle;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoTitle = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Any length is accepted, including empty or null.
        /// </summary>
        private string videoDescription;

        public string VideoDescription
        {
            get
            {
                try
                {
                    return this.videoDescription;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoDescription = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Held as text only; nothing here loads or checks what it refers to.
        /// </summary>
        private string videoThumbnail;

        public string VideoThumbnail
        {
            get
            {
                try
                {
                    return this.videoThumbnail;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoThumbnail = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Stored as a string rather than a Uri, so malformed values are accepted here and only
        /// fail where they are later parsed.
        /// </summary>
        private string videoURL;

        public string VideoURL
        {
            get
            {
                try
                {
                    return this.videoURL;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoURL = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Independent of VideoURL. An item may carry both, either or neither, because nothing here
        /// enforces a link between them.
        /// </summary>
        private string playlistURL;

        public string PlaylistURL
        {
            get
            {
                try
                {
                    return this.playlistURL;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.playlistURL = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Free text with no list of allowed values enforced, so any string round-trips unchanged.
        /// </summary>
        private string videoQuality;

        public string VideoQuality
        {
            get
            {
                try
                {
                    return this.videoQuality;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoQuality = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Separate from Format and Extension below. This class never keeps the three in step, so a
        /// caller that changes one must update the others itself.
        /// </summary>
        private string videoFormat;

        public string VideoFormat
        {
            get
            {
                try
                {
                    return this.videoFormat;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.videoFormat = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Text rather than an enum, so no fixed set of values is enforced and any string is
        /// stored.
        /// </summary>
        private string type;

        public string Type
        {
            get
            {
                try
                {
                    return this.type;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.type = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Defaults to 0, which cannot be told apart from an item that really is at position 0;
        /// negative values are also accepted.
        /// </summary>
        private int index;

        public int Index
        {
            get
            {
                try
                {
                    return this.index;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.index = value;
                }
                catch { throw; }
            }
        }

        private string converter;

        public string Converter
        {
            get
            {
                try
                {
                    return this.converter;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.converter = value;
                }
                catch { throw; }
            }
        }

        private string website;

        public string Website
        {
            get
            {
                try
                {
                    return this.website;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.website = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Held in an ordinary string field and returned unchanged by the getter.
        /// </summary>
        private string userName;

        public string UserName
        {
            get
            {
                try
                {
                    return this.userName;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.userName = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Kept as an ordinary managed string, so it stays in memory until the instance and the
        /// string are garbage-collected.
        /// </summary>
        private string password;

        public string Password
        {
            get
            {
                try
                {
                    return this.password;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.password = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Tracked separately from FileName; this class neither generates it nor renames anything
        /// when it changes.
        /// </summary>
        private string tempName;

        public string TempName
        {
            get
            {
                try
                {
                    return this.tempName;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.tempName = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Stored as given. Whether it includes a leading dot is up to the caller, because nothing
        /// here adds or strips one.
        /// </summary>
        private string extension;

        public string Extension
        {
            get
            {
                try
                {
                    return this.extension;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.extension = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Stored verbatim; this class does not build, quote or run it.
        /// </summary>
        private string command;

        public string Command
        {
            get
            {
                try
                {
                    return this.command;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.command = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Kept as text, so a numeric value has to be parsed by whoever uses it, and no range is
        /// checked here.
        /// </summary>
        private string crf;

        public string CRF
        {
            get
            {
                try
                {
                    return this.crf;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.crf = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// A new value simply replaces the old one, and no earlier values are kept.
        /// </summary>
        private string speed;

        public string Speed
        {
            get
            {
                try
                {
                    return this.speed;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.speed = value;
                }
                catch { throw; }
            }
        }

        private string eta;

        public string ETA
        {
            get
            {
                try
                {
                    return this.eta;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.eta = value;
                }
                catch { throw; }
            }
        }

        private string format;

        public string Format
        {
            get
            {
                try
                {
                    return this.format;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.format = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Text rather than a number, so comparing two sizes as strings is lexical: "9" sorts after
        /// "10".
        /// </summary>
        private string size;

        public string Size
        {
            get
            {
                try
                {
                    return this.size;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.size = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Also text, so a value such as width by height is not split or checked here.
        /// </summary>
        private string resolution;

        public string Resolution
        {
            get
            {
                try
                {
                    return this.resolution;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.resolution = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// A plain int with no clamping. Values below 0 or above any intended maximum are stored as
        /// given, and 0 is also the value before any update.
        /// </summary>
        private int progress;

        public int Progress
        {
            get
            {
                try
                {
                    return this.progress;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.progress = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Text, so no time arithmetic or format check happens here.
        /// </summary>
        private string duration;

        public string Duration
        {
            get
            {
                try
                {
                    return this.duration;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.duration = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Overwritten wholesale on each set; no rules about moving from one state to another are
        /// enforced here.
        /// </summary>
        private string status;

        public string Status
        {
            get
            {
                try
                {
                    return this.status;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.status = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Distinct from Index: Index is an int, while this is free text, and the class checks
        /// neither for uniqueness.
        /// </summary>
        private string id;

        public string ID
        {
            get
            {
                try
                {
                    return this.id;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.id = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Defaults to 0 until assigned; the class does not read it from the running thread itself.
        /// </summary>
        private int threadID;

        public int ThreadID
        {
            get
            {
                try
                {
                    return this.threadID;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.threadID = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Starts false. The setter only records the flag, so any stopping of work depends on code
        /// that checks it.
        /// </summary>
        private bool cancelled;

        public bool Cancelled
        {
            get
            {
                try
                {
                    return this.cancelled;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.cancelled = value;
                }
                catch { throw; }
            }
        }

        /// <summary>
        /// Starts false; setting it only stores the flag, and this class does no parsing itself.
        /// </summary>
        private bool parseTitle;

        public bool ParseTitle
        {
            get
            {
                try
                {
                    return this.parseTitle;
                }
                catch { throw; }
            }
            set
            {
                try
                {
                    this.parseTitle = value;
                }
                catch { throw; }
            }
        }
    }
}
