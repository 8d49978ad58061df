namespace Free_Youtube_Downloader.Classes
{
    /// <summary>
    /// Holds the process information gathered for a download.
    /// </summary>
    public class InformationGathererItem
    {
        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public InformationGathererItem()
        {
        }

        private int processID;

        /// <summary>
        /// Gets the process that executes current thread download.
        /// </summary>
        public int ProcessID {

            get { return processID; }
            set { processID = value; }
        }


    }
}
