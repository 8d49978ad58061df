using System;
using System.Threading;

namespace Free_Youtube_Downloader.Classes
{
    /// <summary>
    /// Provides the status data for the callback function
    /// of a queued thread
    /// </summary>
    public class ThreadCallbackArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadCallbackArgs"/> class.
        /// </summary>
        public ThreadCallbackArgs()
        {
            this.HasSuccess = true;
            this.ThreadID = -1;
            this.ExitStatus = ThreadState.Completed;
            this.InnerException = null;
        }

        private bool hasSuccess;

        private int threadID;

        private ThreadState exitStatus;

        private Exception innerException;

        /// <summary>
        /// Gets whether the thread task was completed successfully
        /// </summary>
        public bool HasSuccess
        {
            get
            {
                return this.hasSuccess;
            }

            internal set
            {
                this.hasSuccess = value;
            }
        }

        /// <summary>
        /// Gets the ID of the thread in which it was executed
        /// </summary>
        public int ThreadID
        {
            get
            {
                return this.threadID;
            }

            internal set
            {
                this.threadID = value;
            }
        }

        /// <summary>
        /// Gets the exit status for the thread task execution
        /// </summary>
        public ThreadState ExitStatus
        {
            get
            {
                return this.exitStatus;
            }
            internal set
            {
                this.exitStatus = value;
            }
        }

        /// <summary>
        /// Gets the exception if there was any during execution
        /// </summary>
        public Exception InnerException
        {
            get
            {
                return this.innerException;
            }
            internal set
            {
                this.innerException = value;
            }
        }
    }
}
