/*
 * Keeps one static, process-wide list of FeatureContainer objects, plus two lists split by
 * platform. Add fills the main list. CreatePlattformSpecificLists then sorts each container into
 * the Mobile or Autoscout24 list based on its plattformIdentifiers keys. GetAllForPlattform reads
 * those lists, so it needs that build step first. Later Adds do not reach the platform lists until
 * they are built again. Every getter returns a new List.
 */
using System.Collections.Generic;
using System.Linq;
using MobileLookupData.Enums;
using Carbon.Filtering;

namespace Carbon.Storage
{
    public static class FeatureContainerRepository
    {
        static List<FeatureContainer> sourceAll;
        static List<FeatureContainer> sourceMobile;
        static List<FeatureContainer> sourceAutoscout;

        static FeatureContainerRepository()
        {
            sourceAll = new List<FeatureContainer>();
        }
        /// <summary>
        /// Contains relies on FeatureContainer equality, so adding the same object twice is
        /// ignored.
        /// </summary>
        public static void Add(FeatureContainer featureContainer)
        {
            if (!sourceAll.Contains(featureContainer))
            {
                sourceAll.Add(featureContainer);
            }
        }

        /// <summary>
        /// Each call replaces both lists with new ones. A container whose plattformIdentifiers hold
        /// both keys lands in both lists, and it is added once for each matching entry.
        /// </summary>
        public static void CreatePlattformSpecificLists()
        {
            sourceAutoscout = new List<FeatureContainer>();
            sourceMobile = new List<FeatureContainer>();
            sourceAll.ForEach(x => 
            {
                x.plattformIdentifiers.ToList().ForEach(y =>
                {
                    if(y.Key == VehicleMarket.Mobile)
                    {
                        sourceMobile.Add(x);
                    }
                    if (y.Key == VehicleMarket.Autoscout24)
                    {
                        sourceAutoscout.Add(x);
                    }
                });
            });
        }
        public static List<FeatureContainer> GetAll()
        {
            return sourceAll.ToList();
        }
        /// <summary>
        /// Filters on each container's SupportedVehiclesClasses, and returns an empty list when no
        /// container matches.
        /// </summary>
        public static List<FeatureContainer> GetAllBy(VehicleClasses vehicleClass)
        {
            List<FeatureContainer> source = new List<FeatureContainer>();

            sourceAll.ForEach(x => 
            {
                if (x.SupportedVehiclesClasses.Contains(vehicleClass))
                {
                    source.Add(x);
                }
            });
            return source;
        }
        /// <summary>
        /// If CreatePlattformSpecificLists has not run, the Mobile and Autoscout24 lists are still
        /// null and ToList throws ArgumentNullException. EbayKleinanzeigen always yields an empty
        /// list, and any other market yields null.
        /// </summary>
        public static List<FeatureContainer> GetAllForPlattform(VehicleMarket market)
        {
            if(market == VehicleMarket.Mobile)
            {
                return sourceMobile.ToList();
            }
            if(market == VehicleMarket.Autoscout24)
            {
                return sourceAutoscout.ToList();
            }
            if (market == VehicleMarket.EbayKleinanzeigen)
            {
                return new List<FeatureContainer>();
            }
            return null;
        }

        /// <summary>
        /// Hilfsskript um die Filterlist im Storage richtig anzuordnen
        /// Schreibt:
        /// 1. Alle Checked Filters nach oben an den Anfang
        /// 2. Alle Nicht-Checked alphabetiscch sortiert ab Listenelement Index (ChekcedFilterCount)+1
        /// </summary>
        public static void ReOrderFeatures()
        {
            // Descending order on a bool puts true before false, so checked features come first,
            // and each group is then sorted by DisplayName. Only sourceAll is reordered, while the
            // platform lists keep their build order.
            sourceAll = sourceAll.OrderByDescending(x => x.IsChecked).ThenBy(x => x.DisplayName).ToList();

        }
        public static int GetAllCount()
        {
            return sourceAll.Count();
        }
    }
}
