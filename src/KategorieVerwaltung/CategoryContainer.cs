/*
 * Immutable value for one category: its vehicle class, lookup key and display text, all set once
 * in the constructor and read-only afterwards.
 */
using MobileLookupData.Enums;

namespace Carbon.KategorieVerwaltung
{
    /// <summary>
    /// One vehicle category of the old filter format.
    /// </summary>
    public class CategoryContainer
    {
        public VehicleClasses VehicleClass { get; }
        public string InternalKey { get; }
        public string DisplayName { get; }

        public CategoryContainer(VehicleClasses vehicleClass, string internalKey, string displayName)
        {
            VehicleClass = vehicleClass;
            InternalKey = internalKey;
            DisplayName = displayName;
        }
    }
}
