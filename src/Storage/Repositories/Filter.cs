/*
 * Passes every call to one FilterContainerRepository held in a static field, so all parts of the
 * program read and change the same filter list and resave flag.
 */
using System.Collections.Generic;
using Carbon.DataModel;

namespace Carbon.Storage.Repositories
{
    /// <summary>
    /// The program's one filter store.
    /// </summary>
    public static class Filter
    {
        private static readonly FilterContainerRepository repository = new FilterContainerRepository();

        /// <summary>
        /// Getter and setter go straight to the repository's flag; nothing is stored in this class.
        /// </summary>
        public static bool RepositoryNeedsResave
        {
            get { return repository.RepositoryNeedsResave; }
            set { repository.RepositoryNeedsResave = value; }
        }

        /// <summary>
        /// Without a second argument, appendLoadedFilter is passed as false.
        /// </summary>
        public static bool LoadFromXml(string filterFilename, bool appendLoadedFilter = false) => repository.LoadFromXml(filterFilename, appendLoadedFilter);
        public static bool SaveToXml() => repository.SaveToXml();
        public static List<FilterContainer> GetFilterList() => repository.GetFilterList();
        public static FilterContainer GetFilterByFilterId(int id) => repository.GetFilterByFilterId(id);
        public static int GetFilterCount() => repository.GetFilterCount();
        /// <summary>
        /// Callers that omit saveFile pass true; the repository decides what saving involves.
        /// </summary>
        public static void Insert(FilterContainer filter, bool saveFile = true) => repository.Insert(filter, saveFile);
        public static void Update(FilterContainer oldFilter, FilterContainer newFilter) => repository.Update(oldFilter, newFilter);
        public static void Delete(FilterContainer filter) => repository.Delete(filter);
        /// <summary>
        /// Both flags default to true when omitted, so a plain InsertList call asks for saving and
        /// the filter-id check.
        /// </summary>
        public static void InsertList(List<FilterContainer> collection, bool saveFile = true, bool checkFilterId = true) => repository.InsertList(collection, saveFile, checkFilterId);
    }
}
