/*
 * Passes debug reports, each made of spider, host, error and info strings, straight on to any
 * subscribed listeners without storing them. Add forwards a report only while EventsCount is above
 * zero, which keeps it from invoking a null delegate.
 */
namespace Carbon.Storage
{
    public class DebugRepository
    {
        public delegate void DebugInfoEventDelegate(string spider, string host, string error, string info);
        DebugInfoEventDelegate Events;
        /// <summary>
        /// Tracks the number of subscriptions. A listener subscribed twice counts twice and is also
        /// called twice per report.
        /// </summary>
        int EventsCount;

        public void Add(string spider, string host, string error, string info)
        {            
            // With no listeners Events is null, so this guard stands in for a null check.
            if(EventsCount>0)
                Events(spider,host,error,info);
        }

        public void AddEventListener(DebugInfoEventDelegate eventListener)
        {
            ++EventsCount;
            Events += eventListener;
        }

        public void RemoveEventListener(DebugInfoEventDelegate eventListener)
        {
            // Only a listener that was subscribed counts down, so the count stays that of Events.
            DebugInfoEventDelegate before = Events;
            Events -= eventListener;
            if (Events != before)
                --EventsCount;
        }
    }
}
