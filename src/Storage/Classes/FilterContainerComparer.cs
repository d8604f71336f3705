using System;
using System.Collections.Generic;
using Carbon.DataModel;

namespace Carbon.Storage.Classes
{
    /// <summary>
    /// Order of the sorted filter view: priority first (0 on top), then name ignoring case, then id.
    /// </summary>
    public class FilterContainerComparer : IComparer<FilterContainer>
    {
        public int Compare(FilterContainer x, FilterContainer y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return 1;
            if (y == null) return -1;
            int result = x.FilterPriority.CompareTo(y.FilterPriority);
            if (result == 0) result = string.Compare(x.Filtername, y.Filtername, StringComparison.CurrentCultureIgnoreCase);
            return result != 0 ? result : x.FilterId.CompareTo(y.FilterId);
        }
    }
}
