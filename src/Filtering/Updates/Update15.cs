/*
 * Runs the inherited Update14 migration on a filter container only when the container has no
 * filter categories yet but its Kategorien string is non-empty; otherwise the same container comes
 * back unchanged.
 */
using Carbon.DataModel;

namespace Carbon.Filtering.Updates
{
    public class Update15 : Update14
    {

        public Update15() : base()
        {
        }

        /// <summary>
        /// The check runs before base.Start, so a container that already holds categories skips the
        /// base update entirely.
        /// </summary>
        public override FilterContainer Start(FilterContainer filterContainer)
        {
            if (IsUpdateNeeded(filterContainer))
            {
                filterContainer = base.Start(filterContainer);
            }

            return filterContainer;
        }

        /// <summary>
        /// Specific IsUpdateNeeded for Update15
        /// </summary>
        /// <param name="filterContainer"></param>
        /// <returns>true if Update14 must be executed, otherwise false</returns>
        protected virtual bool IsUpdateNeeded(FilterContainer filterContainer)
        {
            bool updateNeeded = false;

            if (null == filterContainer.FilterCategories || filterContainer.FilterCategories.Count == 0)
            {
                if (false == string.IsNullOrEmpty(filterContainer.Kategorien))
                {
                    updateNeeded = true;
                }
            }

            return updateNeeded;
        }
    }
}
