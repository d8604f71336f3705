// Stands in for the maker's IxneNia library (namespace IxneNia.Collections): a queue whose items
// become available only after a delay.
using System;
using System.Collections.Generic;

namespace IxneNia.Collections
{
    /// <summary>
    /// First in, first out; an item can be taken out once it has waited Delay since Enqueue.
    /// Safe to use from several threads.
    /// </summary>
    public class DelayableQueue<T>
    {
        private readonly Queue<KeyValuePair<DateTime, T>> items = new Queue<KeyValuePair<DateTime, T>>();
        private readonly object sync = new object();

        public DelayableQueue(TimeSpan delay)
        {
            Delay = delay;
        }

        /// <summary>
        /// How long an item waits; a change applies to the items already queued as well.
        /// </summary>
        public TimeSpan Delay { get; set; }

        public void Enqueue(T item)
        {
            lock (sync)
            {
                items.Enqueue(new KeyValuePair<DateTime, T>(DateTime.UtcNow, item));
            }
        }

        /// <summary>
        /// Takes out every item that has waited Delay, oldest first; an empty list when none is due.
        /// </summary>
        public List<T> Dequeue()
        {
            var due = new List<T>();
            lock (sync)
            {
                var latestDue = DateTime.UtcNow - Delay;
                while (items.Count > 0 && items.Peek().Key <= latestDue)
                {
                    due.Add(items.Dequeue().Value);
                }
            }
            return due;
        }
    }
}
