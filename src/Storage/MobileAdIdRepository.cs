/*
 * Holds a timer-driven batch queue for CarContainer objects, plus a debug store that detects
 * repeated mobile ad ids. VehicleDelayableQueue uses a Windows Forms timer to call the base class
 * Dequeue and hands each non-empty batch to the callback given to its constructor. The duplicate
 * store maps each ad id to every timestamped JSON copy seen, and counts repeats for the session.
 */
using System.Collections.Generic;
using Carbon.Debugging.Analyzes;
using System;
using System.Windows.Forms;
using Carbon.DataModel;
using IxneNia.Collections;

namespace Carbon.Storage
{
    public class MobileAdIdRepositoryItem
    {
        public long AdId { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Start must be called before any tick fires. The Windows Forms timer raises Tick through the
    /// message loop of the thread that created it.
    /// </summary>
    public class VehicleDelayableQueue : DelayableQueue<CarContainer>
    {
        public const int MAX_QUEUE_TIMER_TICK_INTERVAL_IN_MS = 1000;

        private readonly Action<List<CarContainer>> action;
        private DateTime? lastDequeTimeStamp = null;
        private readonly Timer timer;

        public VehicleDelayableQueue(TimeSpan delay, Action<List<CarContainer>> action) : base(delay)
        {
            this.action = action;
            timer = new Timer();
            timer.Interval = MAX_QUEUE_TIMER_TICK_INTERVAL_IN_MS;
            timer.Tick += OnTimerTick;
        }

        public virtual void Start()
        {
            timer.Start();
        }

        public virtual void Stop()
        {
            timer.Stop();
        }

        public virtual void Dispose()
        {
            Stop();

            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= OnTimerTick;
                timer.Dispose();
            }
        }

        /// <summary>
        /// Gives 1000 minus the milliseconds since the last batch, with a floor of 100. Suppose a
        /// batch arrives at t=0, giving an interval near 1000, and the tick at t=1000 finds
        /// nothing. Then 1000-1000=0 and the interval drops to 100. It stays at 100 through later
        /// empty ticks, and the next batch resets it to about 1000. Calling it with a null
        /// timestamp would throw InvalidOperationException.
        /// </summary>
        protected virtual int CalculateNextTickTime(DateTime? lastDeqeueTimeStamp)
        {
            var timeSpan = DateTime.Now - lastDeqeueTimeStamp.Value;
            return Math.Max(MAX_QUEUE_TIMER_TICK_INTERVAL_IN_MS - (int)timeSpan.TotalMilliseconds, 100);
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            var items = Dequeue();

            // Only ticks that deliver items move the timestamp. Empty ticks leave it alone.
            if (items != null && items.Count > 0)
            {
                lastDequeTimeStamp = DateTime.Now;
                this.action.Invoke(items);
            }

            // Until the first non-empty batch, the interval stays at 1000 ms. The interval is
            // computed from this batch's time, so the next batch follows about a second after it.
            if (lastDequeTimeStamp != null)
            {
                timer.Interval = CalculateNextTickTime(lastDequeTimeStamp);
            }
        }
    }

    /// <summary>
    /// For each ad id, the list holds every sighting in Add order, so any list longer than one
    /// means a duplicate.
    /// </summary>
    public class DebugMobileDuplicateAdIdRepository : VO.Abstracts.SingletonBase<DebugMobileDuplicateAdIdRepository>
    {
        readonly Dictionary<long, List<TimeStampedJsonAd>> repository;

        private int sessionTotalDuplicates;

        public DebugMobileDuplicateAdIdRepository()
        {
            repository = new Dictionary<long, List<TimeStampedJsonAd>>();
            sessionTotalDuplicates = 0;
        }

        /// <summary>
        /// The first sighting of an id only creates its list. Each later one appends, bumps the
        /// session count and writes to the console, so a third sighting brings the count to 2 for
        /// that id.
        /// </summary>
        public void Add(long adId, DateTime timeStamp, string json)
        {
            if (repository.ContainsKey(adId))
            {
                repository[adId].Add(new TimeStampedJsonAd(timeStamp, json));
                sessionTotalDuplicates++;
                Console.WriteLine("DUPLICATE AD ID FOUND -> SESSION COUNT: {0}", sessionTotalDuplicates);
            }
            else
            {
                repository.Add(adId, new List<TimeStampedJsonAd>() { new TimeStampedJsonAd(timeStamp, json) });
            }
        }

        /// <summary>
        /// The returned dictionary is new, but its lists are the stored ones, so later Adds show up
        /// in them.
        /// </summary>
        public Dictionary<long, List<TimeStampedJsonAd>> GetAllDuplicates()
        {
            Dictionary<long, List<TimeStampedJsonAd>> duplicates = null;

            if (repository != null)
            {
                duplicates = new Dictionary<long, List<TimeStampedJsonAd>>();

                foreach (var item in repository)
                {
                    if (item.Value.Count > 1)
                    {
                        duplicates.Add(item.Key, item.Value);
                    }
                }
            }

            return duplicates;
        }
    }
}
