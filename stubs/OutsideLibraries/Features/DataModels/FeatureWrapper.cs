// Stands in for the maker's Features library (namespace Features.DataModels): one entry of the
// feature lookup and a group of entries. Called members only.
using System.Collections.Generic;
using MobileLookupData.Enums;

namespace Features.DataModels
{
    /// <summary>
    /// One lookup entry (a fuel, a colour, an equipment item, a body category ...). The lookup
    /// hands out the same instance every time, so lists can compare entries by reference.
    /// </summary>
    public class FeatureWrapper
    {
        public FeatureWrapper(string displayName, MobileLookupEnum mobileLookupEnum, Dictionary<string, VehicleMarket> featureOnMarkets)
        {
            DisplayName = displayName;
            MobileLookupEnum = mobileLookupEnum;
            FeatureOnMarkets = featureOnMarkets ?? new Dictionary<string, VehicleMarket>();
        }

        public string DisplayName { get; }

        public MobileLookupEnum MobileLookupEnum { get; }

        /// <summary>
        /// The entry's key on each market: key -> market it belongs to.
        /// </summary>
        public Dictionary<string, VehicleMarket> FeatureOnMarkets { get; }
    }

    /// <summary>
    /// The entries chosen for one vehicle class, with the class's own name and market keys.
    /// </summary>
    public class FeatureWrapperGroup
    {
        public FeatureWrapperGroup(string displayValue, List<FeatureWrapper> featureWrappers, Dictionary<string, VehicleMarket> featureOnMarkets, VehicleClasses vehicleClass)
        {
            DisplayValue = displayValue;
            FeatureWrappers = featureWrappers ?? new List<FeatureWrapper>();
            FeatureOnMarkets = featureOnMarkets ?? new Dictionary<string, VehicleMarket>();
            VehicleClass = vehicleClass;
        }

        public string DisplayValue { get; }

        public List<FeatureWrapper> FeatureWrappers { get; }

        public Dictionary<string, VehicleMarket> FeatureOnMarkets { get; }

        public VehicleClasses VehicleClass { get; }
    }
}
