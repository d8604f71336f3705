using System.Collections.Generic;
using System.Linq;
using MobileLookupData.Enums;

namespace Carbon.KategorieVerwaltung
{
    /// <summary>
    /// The vehicle categories of the old filter format (FilterCategories and Kategorien).
    /// </summary>
    public static class CategoryContainerRepository
    {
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
        };

        /// <summary>
        /// A new list with the categories of one vehicle class; empty for a class without any.
        /// </summary>
        public static List<CategoryContainer> GetAllCategoriesFrom(VehicleClasses vehicleClass)
        {
            return categories.Where(x => x.VehicleClass == vehicleClass).ToList();
        }

        /// <summary>
        /// The display name of a category key; an unknown key is given back as it is.
        /// </summary>
        public static string GetDisplayNameBy(string internalKey)
        {
            var category = categories.FirstOrDefault(x => x.InternalKey == internalKey);
            return category != null ? category.DisplayName : internalKey;
        }

        /// <summary>
        /// The category whose key or display name is the given text, ignoring case; null if none.
        /// </summary>
        public static CategoryContainer GetCategoryBy(string keyOrDisplayName)
        {
            var text = (keyOrDisplayName ?? "").Trim();
            return categories.FirstOrDefault(x => string.Equals(x.InternalKey, text, System.StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(x.DisplayName, text, System.StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
