using System;
using Carbon.DataModel;

namespace Carbon.Filtering
{
    /// <summary>
    /// Matches found vehicles against the active filters and reports each match through
    /// FilteringFinished.
    /// </summary>
    public class FilterManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
    {
        public FilterManagingWorker(Action<CarContainer> filteringFinished) : base("FilterManagingWorker", 50)
        {
            FilteringFinished = filteringFinished;
        }

        public Action<CarContainer> FilteringFinished { get; private set; }
    }
}
