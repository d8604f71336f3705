/*
 * Keeps a lock-guarded registry of FilterContainer objects, each mapped to its FilterId, and turns
 * changes to filters and their found vehicles into static events for subscribers.
 * InitializeFilterTrefferManagement or AddFilter fills the registry. AddCarContainer with a
 * filter, UpdateFilterContainer_SetCheckState and UpdateFilterContainer act only on filters it
 * holds, while the mark-as-read, delete and per-filter clear methods start from the containers'
 * own found filter and never consult it. Most methods raise their event while still holding the
 * lock, so handlers run inside it. Handler exceptions are caught and logged in AddFilter,
 * RemoveFilter and the registered-filter branch of AddCarContainer, and propagate to the caller
 * elsewhere.
 */
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Logger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Carbon.Classes
{
    public static class FilterTrefferManagement
    {
        /// <summary>
        /// Handlers get the caller's sender object passed through unchanged; this class never
        /// substitutes itself as sender.
        /// </summary>
        public delegate void FilterTrefferManagement_AddCarContainer(CarContainer cc, FilterContainer fc);
        public delegate void FilterTrefferManagement_AddFilter(FilterContainer fc);
        public delegate void FilterTrefferManagement_DeleteCarContainer(object sender, List<CarContainer> ccList);
        public delegate void FilterTrefferManagement_RemoveAllCarContainerFromFilter(object sender, FilterContainer fc);
        public delegate void FilterTrefferManagement_RemoveFilter(FilterContainer fc);
        public delegate void FilterTrefferManagement_UpdateCarContainer_MarkAsRead(object sender, List<CarContainer> ccList);
        public delegate void FilterTrefferManagement_UpdateFilterContainer(FilterContainer oldFilter, FilterContainer newFilter);
        public delegate void FilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer(object sender);
        public delegate void FilterTrefferManagement_UpdateFilterContainer_SetCheckState(FilterContainer fc);

        /// <summary>
        /// Guards every read and write of filterCarContainerDictionary, including the replacement
        /// of the whole dictionary during initialization.
        /// </summary>
        private static Object lockObject_dictFilterTreffer = new object();
        /// <summary>
        /// Membership is what the other methods test; the value is FilterId as it was when the key
        /// was added and is refreshed only when UpdateFilterContainer re-adds a filter.
        /// </summary>
        private static Dictionary<FilterContainer, int> filterCarContainerDictionary = new Dictionary<FilterContainer, int>();


        public static event FilterTrefferManagement_AddFilter FilterTrefferManagementAddFilter;

        public static event FilterTrefferManagement_RemoveFilter FilterTrefferManagementRemoveFilter;

        public static event FilterTrefferManagement_UpdateFilterContainer_SetCheckState myFilterTrefferManagement_UpdateFilterContainer_SetCheckState;

        public static event FilterTrefferManagement_UpdateFilterContainer myFilterTrefferManagement_UpdateFilterContainer;

        public static event FilterTrefferManagement_AddCarContainer myFilterTrefferManagement_AddCarContainer;

        public static event FilterTrefferManagement_DeleteCarContainer myFilterTrefferManagement_DeleteCarContainer;

        public static event FilterTrefferManagement_UpdateCarContainer_MarkAsRead myFilterTrefferManagement_UpdateCarContainer_MarkAsRead;

        public static event FilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer myFilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer;

        public static event FilterTrefferManagement_RemoveAllCarContainerFromFilter myFilterTrefferManagement_RemoveAllCarContainerFromFilter;

        public static void InitializeFilterTrefferManagement(List<FilterContainer> filters)
        {
            lock (lockObject_dictFilterTreffer)
            {
                // A new dictionary replaces the old one, so calling this again drops every earlier
                // registration, including filters added through AddFilter.
                filterCarContainerDictionary = new Dictionary<FilterContainer, int>();

                // With the flag off the registry stays empty, and the membership-checking methods
                // do nothing until AddFilter registers a filter.
                if (ViewConfig.isActiveFilterTrefferVerwaltung)
                {
                    foreach (FilterContainer fc in filters)
                    {
                        // Duplicates in the input, by FilterContainer equality, keep the first
                        // entry; a plain Add would throw on the second.
                        if (!filterCarContainerDictionary.ContainsKey(fc))
                        {
                            filterCarContainerDictionary.Add(fc, fc.FilterId);
                        }
                    }
                }
            }
        }

        public static void AddFilter(FilterContainer filterContainer)
        {
            lock (lockObject_dictFilterTreffer)
            {
                // A filter that is already registered is only logged, and no event is raised.
                if (!filterCarContainerDictionary.ContainsKey(filterContainer))
                {
                    try
                    {
                        // The entry is added before the event, so if a handler throws the filter
                        // stays registered and only the exception message is logged.
                        filterCarContainerDictionary.Add(filterContainer, filterContainer.FilterId);
                        if (FilterTrefferManagementAddFilter != null)
                        {
                            FilterTrefferManagementAddFilter(filterContainer);
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorLogging.GetInstance().WriteLogException("FilterTrefferManagement:AddFilter", "Error on adding FilterContainer", e.Message);
                    }
                }
                else
                {
                    ErrorLogging.GetInstance().WriteLogMessage("FilterTrefferManagement:AddFilter", "FilterContainer already exists");
                }
            }
        }

        public static void RemoveFilter(FilterContainer fc)
        {
            lock (lockObject_dictFilterTreffer)
            {
                if (filterCarContainerDictionary.ContainsKey(fc))
                {
                    try
                    {
                        // Removal happens before the event, so a throwing handler leaves the
                        // filter removed and the exception logged.
                        filterCarContainerDictionary.Remove(fc);
                        if (FilterTrefferManagementRemoveFilter != null)
                        {
                            FilterTrefferManagementRemoveFilter(fc);
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorLogging.GetInstance().WriteLogException("FilterTrefferManagement:RemoveFilter", "Error on removing FilterContainer", e.Message);
                    }
                }
                else
                {
                    ErrorLogging.GetInstance().WriteLogMessage("FilterTrefferManagement:RemoveFilter", "FilterContainer does not exist");
                }
            }
        }

        /// <summary>
        /// <para>adds a treffer to the Matching filter </para>
        /// <para>will put some Event</para>
        /// </summary>
        /// <param name="cc"></param>
        public static void AddCarContainer(CarContainer cc, FilterContainer fc)
        {
            List<CarContainer> ccList = new List<CarContainer>();
            ccList.Add(cc);
            AddCarContainer(ccList, fc);
        }

        public static void AddCarContainer(List<CarContainer> ccList, FilterContainer fc)
        {
            // With a filter, every container is checked against it and the registry; without one,
            // only the first container that has a found filter is reported.
            if (fc != null)
            {
                lock (lockObject_dictFilterTreffer)
                {
                    try
                    {
                        // An unregistered filter is skipped silently, without a log entry or any
                        // event.
                        if (filterCarContainerDictionary.ContainsKey(fc))
                        {
                            List<CarContainer> addedVehicles = new List<CarContainer>();

                            foreach (CarContainer carContainer in ccList)
                            {
                                CarContainer sameIdVehicle;
                                // Containers with no found filter, or one that differs from fc,
                                // are logged and skipped while the loop goes on.
                                if (carContainer.GetFoundFilter() != null && fc.Equals(carContainer.GetFoundFilter()))
                                {
                                    // addedVehicles keeps only the last container per carid, but
                                    // the event below still fires for every occurrence: two
                                    // containers with carid 5 raise it twice, and the list ends
                                    // holding the second.
                                    if ((sameIdVehicle = addedVehicles.FirstOrDefault(x => x.carid.Equals(carContainer.carid))) != null)
                                    {
                                        addedVehicles.Remove(sameIdVehicle);
                                    }

                                    addedVehicles.Add(carContainer);
                                    if (myFilterTrefferManagement_AddCarContainer != null)
                                        myFilterTrefferManagement_AddCarContainer(carContainer, fc);
                                }
                                else
                                {
                                    ErrorLogging.GetInstance().WriteLogMessage("FilterTrefferManagement:AddCarContainer", "CarContainer is not found by this FilterContainer");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception, from a handler or elsewhere, ends the loop, so the
                        // remaining containers in the list are not reported.
                        ErrorLogging.GetInstance().WriteLogException("FilterTrefferManagement:AddCarContainer", "", ex.Message);
                    }
                }
            }
            else
            {
                // This branch does not check the registry; the filter comes from the container
                // itself.
                lock (lockObject_dictFilterTreffer)
                {
                    foreach (CarContainer carContainer in ccList)
                    {
                        // For containers with foundFromFilter 0, 7 and 9, only the one with 7
                        // raises the event; the loop then breaks. An empty list or all zeros
                        // raises nothing.
                        if (carContainer.foundFromFilter != 0)
                        {
                            fc = carContainer.GetFoundFilter();
                            if (myFilterTrefferManagement_AddCarContainer != null)
                                myFilterTrefferManagement_AddCarContainer(carContainer, fc);
                            break;
                        }
                        else
                            continue;
                    }
                }
            }
        }

        public static Dictionary<FilterContainer, int> GetFilterTrefferDict()
        {
            // The copy is taken under the lock the writers hold.
            lock (lockObject_dictFilterTreffer)
            {
                // Only the dictionary is copied; its FilterContainer keys are the same objects the
                // registry holds.
                return new Dictionary<FilterContainer, int>(filterCarContainerDictionary);
            }
        }

        /// <summary>
        /// State used by the MatchCarContainer predicate; each thread has its own, so concurrent
        /// calls to UpdateCarContainer_MarkAsRead do not overwrite each other's value.
        /// </summary>
        [ThreadStatic]
        private static CarContainer matchCC;

        /// <summary>
        /// Reads matchCC set by the caller on the same thread; FindAll must run after that
        /// assignment.
        /// </summary>
        private static bool MatchCarContainer(CarContainer c1)
        {
            return c1.carid == matchCC.carid;
        }

        /// <summary>
        /// Reports every found vehicle in fc sharing cc's carid; when fc is null it falls back to
        /// cc's found filter, and if that is also null nothing happens. No lock is taken and the
        /// registry is not checked.
        /// </summary>
        public static void UpdateCarContainer_MarkAsRead(object sender, CarContainer cc, FilterContainer fc)
        {
            List<CarContainer> containerlist = new List<CarContainer>();
            matchCC = cc;

            if (fc == null)
            {
                fc = cc.GetFoundFilter();
            }

            if (fc != null)
            {
                // If the filter's found vehicles have carids 3, 5 and 5 and cc has carid 5,
                // containerlist holds the two with carid 5 and the event gets both.
                containerlist = fc.GetFoundVehicles().FindAll(MatchCarContainer);

                if (containerlist.Count > 0 && myFilterTrefferManagement_UpdateCarContainer_MarkAsRead != null)
                    myFilterTrefferManagement_UpdateCarContainer_MarkAsRead(sender, containerlist);
            }
        }

        public static void DeleteCarContainer(object sender, List<CarContainer> carContainers)
        {
            // Each container is removed from its own found filter one at a time, so one list may
            // touch several filters; containers without a found filter are skipped.
            foreach (CarContainer cc in carContainers)
            {
                FilterContainer filterContainer = cc.GetFoundFilter();
                if (filterContainer != null)
                {
                    filterContainer.RemoveVehicles(new List<CarContainer>() { cc });
                }
            }

            // The event gets the whole input list, including skipped containers, and fires even
            // for an empty list.
            if (myFilterTrefferManagement_DeleteCarContainer != null)
            {
                myFilterTrefferManagement_DeleteCarContainer(sender, carContainers);
            }
        }

        public static void UpdateFilterContainer_SetCheckState(FilterContainer fc)
        {
            lock (lockObject_dictFilterTreffer)
            {
                // Only registered filters raise the event; others are ignored without logging.
                if (filterCarContainerDictionary.ContainsKey(fc))
                {
                    if (myFilterTrefferManagement_UpdateFilterContainer_SetCheckState != null)
                    {
                        myFilterTrefferManagement_UpdateFilterContainer_SetCheckState(fc);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps oldFilter for newFilter in the registry, then raises the event. Add throws if
        /// newFilter is already a key, and that exception is not caught here.
        /// </summary>
        public static void UpdateFilterContainer(FilterContainer oldFilter, FilterContainer newFilter)
        {
            lock (lockObject_dictFilterTreffer)
            {
                if (filterCarContainerDictionary.ContainsKey(oldFilter))
                {
                    // Removing before adding lets the same filter be passed as both arguments: it
                    // is taken out and re-added with its current FilterId.
                    filterCarContainerDictionary.Remove(oldFilter);
                    filterCarContainerDictionary.Add(newFilter, newFilter.FilterId);
                    if (myFilterTrefferManagement_UpdateFilterContainer != null)
                    {
                        myFilterTrefferManagement_UpdateFilterContainer(oldFilter, newFilter);
                    }
                }
            }
        }

        public static void UpdateFilterContainer_RemoveAllCarContainer(object sender)
        {
            lock (lockObject_dictFilterTreffer)
            {
                // Only registered filters are cleared; the event fires once afterwards, even when
                // the registry is empty.
                foreach (KeyValuePair<FilterContainer, int> pair in filterCarContainerDictionary)
                {
                        pair.Key.DeleteAllFilteredVehicleList();
                }

                if (myFilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer != null)
                {
                    myFilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer(sender);
                }
            }
        }

        public static void RemoveAllCarContainerFromFilter(object sender, FilterContainer fc)
        {
            // fc must not be null, since it is dereferenced before anything else; no registry
            // check or lock applies here.
            fc.DeleteAllFilteredVehicleList();
            if (myFilterTrefferManagement_RemoveAllCarContainerFromFilter != null)
                myFilterTrefferManagement_RemoveAllCarContainerFromFilter(sender, fc);

        }
    }
}
