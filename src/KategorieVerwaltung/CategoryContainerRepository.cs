/*
 * Keeps a fixed table of categories that is built once when the class is first used and never
 * changed, and answers three lookups over it: the categories of a vehicle class, a key's display
 * name, and a category for a key or display text. Each lookup scans the list in order, so the
 * earliest matching entry wins. Since the table is read-only, the calls need no set order.
 */
using System.Collections.Generic;
using System.Linq;
using MobileLookupData.Enums;

namespace Carbon.KategorieVerwaltung
{
    /// <summary>
    /// The vehicle categories of the old filter format (FilterCategories and Kategorien), for every
    /// vehicle class the filter editor offers; outside the Pkw the keys are the lookup's mobile.de keys.
    /// </summary>
    public static class CategoryContainerRepository
    {
        /// <summary>
        /// Order matters for the text lookups, because FirstOrDefault returns the earliest match.
        /// Car entries use German keys and the other classes use English ones, so GetCategoryBy can
        /// match a key such as "Kombi" or a display name such as "Cabrio/Roadster".
        /// </summary>
        private static readonly List<CategoryContainer> categories = new List<CategoryContainer>
        {
            new CategoryContainer(VehicleClasses.Car, "Limousine", "Limousine"),
            new CategoryContainer(VehicleClasses.Car, "Kombi", "Kombi"),
            new CategoryContainer(VehicleClasses.Car, "Cabrio", "Cabrio/Roadster"),
            new CategoryContainer(VehicleClasses.Car, "Sportwagen", "Sportwagen/Coupé"),
            new CategoryContainer(VehicleClasses.Car, "Gelaendewagen", "SUV/Geländewagen/Pickup"),
            new CategoryContainer(VehicleClasses.Car, "Kleinwagen", "Kleinwagen"),
            new CategoryContainer(VehicleClasses.Car, "Van", "Van/Minibus"),
            new CategoryContainer(VehicleClasses.Car, "Andere", "Andere"),
            new CategoryContainer(VehicleClasses.Motorbike, "Motorcycle", "Motorrad"),
            new CategoryContainer(VehicleClasses.Motorbike, "Scooter", "Motorroller/Scooter"),
            new CategoryContainer(VehicleClasses.Motorbike, "Quad", "Quad"),
            new CategoryContainer(VehicleClasses.Motorbike, "MotorAssistedBicycleAndSmallMoped", "Mofa/Mokick/Moped"),
            new CategoryContainer(VehicleClasses.MobileHome, "VanMotorhome", "Kastenwagen"),
            new CategoryContainer(VehicleClasses.MobileHome, "Integrated", "Integrierter"),
            new CategoryContainer(VehicleClasses.MobileHome, "Alcoves", "Alkoven"),
            new CategoryContainer(VehicleClasses.MobileHome, "PartlyIntegrated", "Teilintegrierter"),
            new CategoryContainer(VehicleClasses.MobileHome, "Caravan", "Wohnwagen"),
            new CategoryContainer(VehicleClasses.VanUpTo7500, "BoxVan", "Kasten"),
            new CategoryContainer(VehicleClasses.VanUpTo7500, "PlatformVan", "Pritsche"),
            new CategoryContainer(VehicleClasses.TruckOver7500, "OtherTruckOver7500", "Andere Lkw"),
            new CategoryContainer(VehicleClasses.SemiTrailerTruck, "StandardTractor", "Standard-Sattelzugmaschine"),
            new CategoryContainer(VehicleClasses.SemiTrailerTruck, "HeavyLoadTractor", "Schwerlast-Sattelzugmaschine"),
            new CategoryContainer(VehicleClasses.Trailer, "BoxTrailer", "Kofferanhänger"),
            new CategoryContainer(VehicleClasses.Trailer, "PlatformTrailer", "Pritschenanhänger"),
            new CategoryContainer(VehicleClasses.SemiTrailer, "RefrigeratedSemiTrailer", "Kühlauflieger"),
            new CategoryContainer(VehicleClasses.SemiTrailer, "CurtainsiderSemiTrailer", "Planenauflieger"),
            new CategoryContainer(VehicleClasses.Bus, "Coach", "Reisebus"),
            new CategoryContainer(VehicleClasses.Bus, "CityBus", "Stadtbus"),
            new CategoryContainer(VehicleClasses.Bus, "MiniBus", "Kleinbus"),
            new CategoryContainer(VehicleClasses.ConstructionMachine, "Excavator", "Bagger"),
            new CategoryContainer(VehicleClasses.ConstructionMachine, "WheelLoader", "Radlader"),
            new CategoryContainer(VehicleClasses.AgriculturalVehicle, "Tractor", "Traktor"),
            new CategoryContainer(VehicleClasses.AgriculturalVehicle, "CombineHarvester", "Mähdrescher"),
            new CategoryContainer(VehicleClasses.ForkliftTruck, "FrontForklift", "Frontstapler"),
            new CategoryContainer(VehicleClasses.ForkliftTruck, "SideForklift", "Seitenstapler"),
        };

        /// <summary>
        /// A new list with the categories of one vehicle class; empty for a class without any.
        /// </summary>
        public static List<CategoryContainer> GetAllCategoriesFrom(VehicleClasses vehicleClass)
        {
            // Where plus ToList copies the matches into a fresh list, so a caller may add or
            // remove items without touching the shared table. For example, VehicleClasses.Bus
            // gives Coach, CityBus and MiniBus in table order.
            return categories.Where(x => x.VehicleClass == vehicleClass).ToList();
        }

        /// <summary>
        /// The display name of a category key; an unknown key is given back as it is.
        /// </summary>
        public static string GetDisplayNameBy(string internalKey)
        {
            // Unlike GetCategoryBy, the key comparison here is ordinal and case-sensitive. "kombi"
            // finds nothing and comes back as "kombi", while "Cabrio" gives "Cabrio/Roadster". A
            // null key matches no entry, since every key is set, so it returns null.
            var category = categories.FirstOrDefault(x => x.InternalKey == internalKey);
            return category != null ? category.DisplayName : internalKey;
        }

        /// <summary>
        /// The category whose key or display name is the given text, ignoring case; null if none.
        /// </summary>
        public static CategoryContainer GetCategoryBy(string keyOrDisplayName)
        {
            // Null becomes an empty string and surrounding spaces are cut, so " quad " finds the
            // Quad entry. An empty text matches nothing, because no key or display name is empty.
            var text = (keyOrDisplayName ?? "").Trim();
            // Both fields use the current culture's case rules, so "kühlauflieger" matches the
            // display name "Kühlauflieger", and "andere" finds the Car entry through either its
            // key or its name.
            return categories.FirstOrDefault(x => string.Equals(x.InternalKey, text, System.StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(x.DisplayName, text, System.StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
