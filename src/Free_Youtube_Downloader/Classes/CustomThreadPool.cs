using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Free_Youtube_Downloader.Classes;
//this is a custom thread pool
namespace Free_Youtube_Downloader.Classes
{
    /// <summary>
    /// Represents the custom thread pooling mechanism with scheduler.
    /// </summary>
    public class CustomThreadPool
    {
        #region Private variable declarations
        // Private instance variable for thread pool scheduler 
        // maintained in the thread task manner
        private Queue<TaskHandle> waitList;

        // Private instance variable for maintaining the job items
        // inside the task scheduler
        private List<TaskItem> pool;

        // Max_Threads is the Thread count. Number of token that are provided
        private int max_threads = 0;

        private object syncLock = new object();

        private Thread taskScheduler;

        private object criticalLock = new object();

        private const int Scheduling_Interval = 10;
        #endregion

        #region Public Properties
        /// <summary>
        /// Property that gets/sets the max thread count for queue/pool.
        /// </summary>
        public int Max_Threads
        {
            get
            {
                return max_threads;
            }
            set
            {
                max_threads = value;
            }
        }

        private static readonly CustomThreadPool _threadPool = new CustomThreadPool();

        /// <summary>
        /// Returns an instance of singleton thread pool class.
        /// </summary>
        public static CustomThreadPool ThreadPool
        {
            get
            {
                return _threadPool;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// An event to indicate if there's any status changed on the thread pool.
        /// </summary>
        public event EventHandler ThreadPoolChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Private constructor for singleton instantiation.
        /// </summary>
        private CustomThreadPool()
        {
            Max_Threads = 32;
        }
        #endregion

        #region Private member functions
        /// <summary>
        /// Private function that initializes the wait queue and pool manager.
        /// </summary>
        private void InitializeThreadPool()
        {
            // Initialize the wait queue
            waitList = new Queue<TaskHandle>();

            // Initialize the task queue
            pool = new List<TaskItem>();
        }

        /// <summary>
        /// Worker entry that runs the task assigned to the current thread
        /// and starts waiting tasks once it has finished.
        /// </summary>
        private void ExecuteTask()
        {
            TaskItem taskItem = null;
            lock (criticalLock)
            {
                taskItem = pool.FirstOrDefault((ti) => ti.WorkerThread.ManagedThreadId == Thread.CurrentThread.ManagedThreadId);
                if (taskItem == null)
                {
                    return;
                }
                taskItem.StartTime = DateTime.Now;
                taskItem.TaskStatus = ThreadState.Running;
            }

            ThreadCallbackArgs ret = new ThreadCallbackArgs();

            try
            {
                taskItem.TaskHandler.Task();
            }
            catch (ThreadAbortException tae)
            {
                ret.ExitStatus = (ThreadState.AbortRequested | ThreadState.Aborted);
                ret.InnerException = tae;
                ret.HasSuccess = false;
            }
            catch (Exception ex)
            {
                ret.ExitStatus = ThreadState.Stopped;
                ret.InnerException = ex;
                ret.HasSuccess = false;
            }
            finally
            {
                lock (criticalLock)
                {
                    if (ret.ExitStatus == ThreadState.Running)
                    {
                        ret.ExitStatus = ThreadState.Aborted;
                        ret.HasSuccess = false;
                    }

                    if (taskItem.TaskHandler.Callback != null)
                    {
                        ret.ThreadID = taskItem.TaskHandler.ClientHandle.ThreadID;
                        taskItem.TaskHandler.Callback(ret);
                    }

                    pool.Remove(taskItem);

                    while (waitList.Count > 0 && pool.Count < Max_Threads)
                    {
                        TaskHandle handler = waitList.Dequeue();
                        CallbackListChanged();
                        AddThreadToPool(new TaskItem() { TaskHandler = handler }, false);
                    }
                }
            }
        }

        /// <summary>
        /// Private function that invokes the event after a change in the
        /// thread pool mechanism.
        /// </summary>
        private void CallbackListChanged()
        {
            EventHandler eventHandler = ThreadPoolChanged;
            if (eventHandler != null)
            {
                eventHandler(this, null);
            }
        }

        /// <summary>
        /// Add a new thread to the pool
        /// </summary>
        /// <param name="taskItem">The task item to be added to the pool</param>
        /// <param name="isNewTask">Specify whether it's a new thread added or restarted from wait list</param>
        private void AddThreadToPool(TaskItem taskItem, bool isNewTask = true)
        {
            lock (criticalLock)
            {
                if (pool.Count < Max_Threads)
                {
                    Thread downloadthread = new Thread(new ThreadStart(ExecuteTask));
                    downloadthread.IsBackground = true;
                    downloadthread.Priority = ThreadPriority.Highest;
                    downloadthread.Name = taskItem.TaskHandler.ClientHandle.ID.ToString();
                    taskItem.WorkerThread = downloadthread;
                    taskItem.TaskHandler.ClientHandle.ThreadID = downloadthread.ManagedThreadId;

                    pool.Add(taskItem);

                    taskItem.TaskStatus = ThreadState.Running;
                    downloadthread.Start();

                    if (isNewTask)
                    {
                        CallbackListChanged();
                    }
                }
                else
                {
                    TaskHandle clone = new TaskHandle() { ClientHandle = taskItem.TaskHandler.ClientHandle.Clone(), Task = taskItem.TaskHandler.Task, Callback = taskItem.TaskHandler.Callback };
                    waitList.Enqueue(clone);
                    CallbackListChanged();
                }
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Function that initializes the pool for thread handling.
        /// </summary>
        public void Start()
        {
            InitializeThreadPool();
        }


        public ClientHandler[] GetThreadList()
        {
            List<ClientHandler> clientHandlerList = new List<ClientHandler>();

            lock (criticalLock)
            {

                foreach (TaskItem ti in pool)
                {

                    ClientHandler ch = new ClientHandler();
                    ch.ID = ti.TaskHandler.ClientHandle.ID;
                    ch.ThreadID = ti.WorkerThread.ManagedThreadId;
                    ch.Status = ti.TaskStatus;

                    clientHandlerList.Add(ch);
                }

                if (waitList.Count > 0)
                {

                    foreach (TaskHandle th in waitList)
                    {

                        ClientHandler ch = new ClientHandler();
                        ch.ID = th.ClientHandle.ID;
                        ch.ThreadID = -1;
                        ch.Status = ThreadState.Nostarted;

                        clientHandlerList.Add(ch);
                    }
                }
            }
            
            return clientHandlerList.ToArray();
        }

        /// <summary>
        /// Adds a new task to the pool and starts executing
        /// </summary>
        /// <param name="threadStart">The system thread to be added</param>
        /// <param name="callback">The function invoked after the task has finished</param>
        public ClientHandler AddThread(ThreadStart threadStart, Action<ThreadCallbackArgs> callback = null)
        {
            TaskItem taskItem = new TaskItem();
            taskItem.TaskHandler = new TaskHandle();
            taskItem.TaskHandler.ClientHandle = new ClientHandler() { ID = Guid.NewGuid() };
            taskItem.TaskHandler.Task = new ThreadStart(threadStart);
            taskItem.TaskHandler.Callback = callback;

            AddThreadToPool(taskItem);

            ClientHandler ret = new ClientHandler();
            ret.ID = taskItem.TaskHandler.ClientHandle.ID;

            return ret;
        }

        /// <summary>
        /// Cancels a specified task handler from the queue
        /// </summary>
        /// <param name="clientHandler">The client handler object</param>
        public void CancelThread(ClientHandler clientHandler)
        {
            TaskItem running = null;
            lock (criticalLock)
            {
                if (pool.Any(item => item.TaskHandler.ClientHandle.ID == clientHandler.ID))
                {
                    // is in pool
                    running = pool.First(ti => ti.TaskHandler.ClientHandle.ID == clientHandler.ID);
                }
                else if (waitList.Any(item => item.ClientHandle.ID == clientHandler.ID))
                {
                    waitList = new Queue<TaskHandle>(waitList.Where(item => item.ClientHandle.ID != clientHandler.ID));
                    CallbackListChanged();
                }
            }

            // The worker leaves the pool itself, under the lock: abort and join it outside
            if (running != null)
            {
                running.WorkerThread.Abort();
                Thread.Sleep(10);
                running.WorkerThread.Join();
            }
        }

        /// <summary>
        /// Cancels all thread handlers from the queue
        /// </summary>
        public void CancelAllThread()
        {
            List<TaskItem> running;
            lock (criticalLock)
            {
                waitList.Clear();
                running = pool.ToList();
            }
            // Each stopped worker leaves the pool itself
            running.ForEach(item => CancelThread(item.TaskHandler.ClientHandle));
            CallbackListChanged();
        }

        /// <summary>
        /// Restarts a failed or completed download thread
        /// </summary>
        /// <param name="clientHandler">The client handler object</param>
        public void Retry(ClientHandler clientHandler)
        {
            if (waitList.Any(te => te.ClientHandle.ID == clientHandler.ID))
            {
                // If the current thread is waiting in the queue, then stop executing it
                TaskHandle handler = waitList.First(te => te.ClientHandle.ID == clientHandler.ID);
                CancelThread(clientHandler);
                AddThread(handler.Task, handler.Callback);
            }
            else if (pool.Any(te => te.TaskHandler.ClientHandle.ID == clientHandler.ID))
            {
                // If the thread is currently running, then stop executing it
                TaskItem item = pool.First(te => te.TaskHandler.ClientHandle.ID == clientHandler.ID);
                CancelThread(clientHandler);
                AddThread(item.TaskHandler.Task, item.TaskHandler.Callback);
            }
        }

        /// <summary>
        /// Helper function takes all the completed thread items
        /// from the pool and inserts it into the wait queue.
        /// </summary>
        public void Clean()
        {
            List<TaskItem> toBeList = 
                pool.FindAll((item) => item.TaskStatus == ThreadState.Completed || item.TaskStatus == ThreadState.Stopped || item.TaskStatus == ThreadState.Aborted);
            pool = pool.Except(toBeList).ToList();
            toBeList.ForEach((item) => 
            {
                item.TaskHandler.ClientHandle.Status = item.TaskStatus;
                waitList.Enqueue(item.TaskHandler);
            });
            CallbackListChanged();
        }
        #endregion
    }
}
