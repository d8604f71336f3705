/*
 * Tracks threads the program starts, in a lazily created singleton. Each thread is wrapped in a
 * ThreadModel, which marks it as a background thread and stamps it with a Guid, a name and a
 * creation time. Registered threads are never removed, so the pool count includes finished ones.
 * KillAllRunningThreads aborts live threads until one full pass finds none still alive.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace Carbon.ThreadManaging
{
    public class ThreadModel
    {
        public Thread Thread
        {
            get;
            private set;
        }

        public Guid ThreadGuid { get; private set; }

        public string ThreadName
        {
            get;
            private set;
        }

        public DateTime ThreadStartTime
        {
            get;
            private set;
        }

        /// <summary>
        /// With a null thread nothing is assigned, and a later Start would throw
        /// NullReferenceException. AddToThreadPool filters out null before it gets here.
        /// </summary>
        public ThreadModel(Thread thread, string name,bool isBackground = true)
        {
            if (thread != null)
            {
                Thread = thread;
                ThreadGuid = Guid.NewGuid();
                ThreadName = name;
                // The time is recorded when the model is built, which can be before Start is ever
                // called.
                ThreadStartTime = DateTime.Now;
                Thread.IsBackground = isBackground;
             }
        }
        public void Start()
        {
            Thread.Start();
        }
    }

    
    public class ThreadRepo
    {
        private static ThreadRepo _instance = null;

        public static ThreadRepo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThreadRepo();
                }
                return _instance;
            }
        }

        private List<ThreadModel> CarbonThreadPool = new List<ThreadModel>();
        private ThreadRepo()
        {
        }

        public void AddToThreadPool(Thread thread,bool startThread=true)
        {
            //thread darf selber nicht null sein
            if(thread!= null)
            {
                // Always passes true, so pooled threads never keep the process alive on their own.
                ThreadModel t = new ThreadModel(thread, thread.Name, true);
                if (startThread)
                    t.Start();
                CarbonThreadPool.Add(t);
            }

        }

        public void AddToThreadPool(Action methodToRun, string threadName, bool IsSTAThread=false, bool startThread=true)
        {
            // The delegate captures methodToRun, so a null action only fails once the thread runs.
            ThreadStart ts = delegate () { methodToRun.Invoke(); };

            Thread thread = new Thread(ts);
            thread.Name = threadName;
            // The apartment state must be set before the thread starts, which is why it comes
            // before the call that may start it.
            if (IsSTAThread)
                thread.SetApartmentState(ApartmentState.STA);

            AddToThreadPool(thread,startThread);
        }

        /// <summary>
        /// Each pass starts out assuming success. Any thread still alive right after Abort clears
        /// the flag and forces another pass, while threads that were never started, or have
        /// finished, are skipped.
        /// </summary>
        public void KillAllRunningThreads()
        {
            bool madeItInaCylce = false;
            while (!madeItInaCylce)
            {
                madeItInaCylce = true;
                foreach (var element in CarbonThreadPool)
                {
                    try
                    {
                        if (element.Thread.IsAlive)
                        {
                            // If Abort throws, the catch swallows it and the flag stays unchanged,
                            // so that thread counts as done for this pass.
                            element.Thread.Abort();
                            madeItInaCylce &= !element.Thread.IsAlive;
                        }      
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }
        /// <summary>
        /// Counts every thread ever registered, whether alive or not.
        /// </summary>
        public int GetThreadsRemainingsCount()
        {
            return CarbonThreadPool.Count;
        }

        public int GetAliveThreads()
        {
            int t = 0;

            foreach (var element in CarbonThreadPool)
            {
                if (element.Thread.IsAlive)
                    ++t;
            }

            return t;
        }

    }
}
