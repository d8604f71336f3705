using System.Xml;
using Carbon.DataModel;

namespace Carbon.Filtering.Updates
{
    /// <summary>
    /// Brings a filter read from an older file up to the current format. Each update runs when
    /// the file is older than the version that brought it in, in order: categories (Update14
    /// through Update15, version 1.5), features (Update16, 1.6), full text (Update17, 1.7),
    /// make and models (Update18, 1.8).
    /// </summary>
    public class FilterContainerUpdater
    {
        public FilterContainer UpdateFilter(FilterContainer filterContainer, double oldVersionNumber, XmlNode xml)
        {
            if (oldVersionNumber < 1.5)
                filterContainer = new Update15().Start(filterContainer);
            if (oldVersionNumber < 1.6)
                filterContainer = new Update16().Start(filterContainer, xml);
            if (oldVersionNumber < 1.7)
                filterContainer = new Update17().Start(filterContainer, xml);
            if (oldVersionNumber < 1.8)
                filterContainer = new Update18().Start(filterContainer, xml);
            return filterContainer;
        }
    }
}
