using System;
using System.Threading;
using Carbon.Logger;
using Carbon.Storage.Repositories;

namespace Carbon.Classes.ManageableWorker
{
    /// <summary>
    /// A background thread that runs DoWork in a loop until it is stopped. It is listed in the
    /// worker repository while it runs, so the shutdown can stop it and wait for it.
    /// </summary>
    public abstract class ManageableWorker
    {
        private readonly ManualResetEvent wakeEvent = new ManualResetEvent(false);
        private readonly int idleTimeInMs;
        private Thread thread;
        private volatile bool stopRequested;
        private Action whenStopped;

        protected ManageableWorker(string name, int idleTimeInMs)
        {
            Name = name;
            this.idleTimeInMs = idleTimeInMs;
        }

        public string Name { get; private set; }

        public bool IsRunning
        {
            get { return thread != null && thread.IsAlive; }
        }

        protected bool StopRequested
        {
            get { return stopRequested; }
        }

        public void Start()
        {
            if (IsRunning)
                return;

            stopRequested = false;
            wakeEvent.Reset();
            thread = new Thread(Run) { Name = Name, IsBackground = true };
            Workers.Add(this);
            thread.Start();
        }

        /// <summary>
        /// Asks the loop to end after the current DoWork; the thread leaves the repository when it
        /// has ended.
        /// </summary>
        public virtual void Stop()
        {
            stopRequested = true;
            wakeEvent.Set();
        }

        /// <summary>
        /// Stops the worker and runs the action on the worker's thread once the loop has ended (at
        /// once if the worker is not running).
        /// </summary>
        public void StopAndExecuteWhenStopped(Action action)
        {
            whenStopped = action;
            Stop();

            if (!IsRunning)
                RunWhenStopped();
        }

        public void Abort()
        {
            if (IsRunning)
                thread.Abort();
        }

        /// <summary>
        /// One step of work; the loop waits the idle time between two steps. A worker without work
        /// of its own only waits until it is stopped.
        /// </summary>
        protected virtual void DoWork()
        {
        }

        private void Run()
        {
            try
            {
                while (!stopRequested)
                {
                    DoWork();

                    if (!stopRequested && idleTimeInMs > 0)
                        wakeEvent.WaitOne(idleTimeInMs);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ErrorLogging.GetInstance().WriteLogException("ManageableWorker:" + Name, "Worker beendet", ex.Message);
            }
            finally
            {
                Workers.Remove(this);
                RunWhenStopped();
            }
        }

        private void RunWhenStopped()
        {
            var action = Interlocked.Exchange(ref whenStopped, null);

            if (action != null)
                action();
        }
    }
}
