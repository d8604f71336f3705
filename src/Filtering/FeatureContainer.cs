using System.Collections.Generic;
using System.Linq;
using MobileLookupData.Enums;

namespace Carbon.Filtering
{
    /// <summary>
    /// One feature filter: its display name, its key on each market and the vehicle classes it
    /// applies to. Two containers are equal when name and market keys are equal.
    /// </summary>
    public class FeatureContainer
    {
        public string DisplayName { get; set; }
        public bool IsChecked { get; set; }
        public Dictionary<VehicleMarket, string> plattformIdentifiers { get; } = new Dictionary<VehicleMarket, string>();
        public List<VehicleClasses> SupportedVehiclesClasses { get; } = new List<VehicleClasses>();

        public override bool Equals(object obj)
        {
            var other = obj as FeatureContainer;
            return other != null && DisplayName == other.DisplayName
                && plattformIdentifiers.Count == other.plattformIdentifiers.Count && !plattformIdentifiers.Except(other.plattformIdentifiers).Any();
        }

        public override int GetHashCode()
        {
            return (DisplayName ?? "").GetHashCode();
        }
    }
}
