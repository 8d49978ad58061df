namespace Free_Youtube_Downloader.Classes
{
    using System;
    using System.Threading;

    /// <summary>
    /// A class that handles the task scheduling in algorithms thread queue.
    /// </summary>
    internal class TaskHandle
    {
        /// <summary>
        /// Gets/sets ClientHandler item
        /// </summary>
        public ClientHandler ClientHandle { get; set; }

        /// <summary>
        /// Gets/sets the task within the delegate
        /// </summary>
        public ThreadStart Task { get; set; }

        /// <summary>
        /// Gets the callback function to be invoked after the task has been completed
        /// </summary>
        public Action<ThreadCallbackArgs> Callback { get; set; }
    }

    /// <summary>
    /// Defines a task item and 
    /// its status for thread pool 
    /// task scheduling.
    /// </summary>
    internal class TaskItem
    {
        public TaskHandle TaskHandler;

        public ThreadState TaskStatus = ThreadState.Nostarted;

        public DateTime StartTime = DateTime.MaxValue;
        public Thread WorkerThread;
    }

    /// <summary>
    /// Handles the client request.
    /// </summary>
    public class ClientHandler
    {
        /// <summary>
        /// The guid reference.
        /// </summary>
        private Guid guidValue;

        /// <summary>
        /// The thread id
        /// </summary>
        private int threadID;

        /// <summary>
        /// The status for current thread in pool.
        /// </summary>
        private ThreadState status;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHandler"/> class.
        /// </summary>
        public ClientHandler()
        {
            this.ID = Guid.Empty;
            this.ThreadID = -1;
        }

        /// <summary>
        /// Gets the guid reference for the current thread instance.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.guidValue;
            }

            internal set
            {
                this.guidValue = value;
            }
        }

        /// <summary>
        /// Gets the thread id for the current thread instance.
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
        /// Gets the status for the current thread instance.
        /// </summary>
        public ThreadState Status
        {
            get
            {
                return this.status;
            }

            internal set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// Clones this client handler object
        /// </summary>
        /// <returns>The cloned client handler object</returns>
        public ClientHandler Clone()
        {
            return new ClientHandler { ID = this.ID, ThreadID = this.ThreadID, Status = this.Status };
        }
    }
}
