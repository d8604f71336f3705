/*
 * Converts a filter's comma-separated Kategorien text into per-class category keys in
 * FilterCategories. It then builds a feature wrapper group for each class that has none yet, by
 * translating the old keys through Translator and looking them up in the feature lookup. The
 * filter is changed in place and returned.
 */
using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.KategorieVerwaltung;
using Carbon.LibraryDataCenter;
using Features.DataModels;
using MobileLookupData.Enums;

namespace Carbon.Filtering.Updates
{
    /// <summary>
    /// Moves the old category text (Kategorien, e.g. "Limousine, Kombi") into FilterCategories
    /// and the category feature groups. Names that are no known category are dropped.
    /// </summary>
    public class Update14
    {
        public Update14()
        {
        }

        public virtual FilterContainer Start(FilterContainer filterContainer)
        {
            // A null dictionary is replaced so that the loop below can add to it.
            if (filterContainer.FilterCategories == null)
                filterContainer.FilterCategories = new Dictionary<VehicleClasses, List<string>>();

            foreach (var name in (filterContainer.Kategorien ?? "").Split(','))
            {
                // Names that the repository does not resolve to a category are skipped. The names
                // are not trimmed after the split.
                var category = CategoryContainerRepository.GetCategoryBy(name);
                if (category == null)
                    continue;
                if (!filterContainer.FilterCategories.ContainsKey(category.VehicleClass))
                    filterContainer.FilterCategories.Add(category.VehicleClass, new List<string>());
                // Keeps each key once per class, so "Kombi,Kombi" adds a single entry.
                if (!filterContainer.FilterCategories[category.VehicleClass].Contains(category.InternalKey))
                    filterContainer.FilterCategories[category.VehicleClass].Add(category.InternalKey);
            }

            foreach (var classCategories in filterContainer.FilterCategories)
            {
                Dictionary<string, string> translation;
                // Skips a class that already has a group, because Dictionary.Add below would throw
                // on a second key. A class with no old translation table is skipped too.
                if (filterContainer.FilterCategoryFeatureWrapperGroup.ContainsKey(classCategories.Key)
                    || !Translator.Instance.AllOldVehicleClassTranslation.TryGetValue(classCategories.Key, out translation))
                    continue;

                var lookUp = LibDataCenter.Instance.InstanceFeatureLookUp();
                // Only keys that the translation knows are looked up. Keys that the lookup does
                // not find (null) are dropped, and repeats are removed.
                var features = classCategories.Value.Where(translation.ContainsKey)
                    .Select(x => lookUp.GetCategoryByKey(classCategories.Key, translation[x], VehicleMarket.Undefined))
                    .Where(x => x != null).Distinct().ToList();
                var group = lookUp.GetCategoryGroupItem(classCategories.Key);
                // A group is added only when at least one feature was found and the lookup has a
                // group item for the class.
                if (features.Count > 0 && group != null)
                    filterContainer.FilterCategoryFeatureWrapperGroup.Add(classCategories.Key, new FeatureWrapperGroup(group.DisplayValue, features, group.FeatureOnMarkets, classCategories.Key));
            }
            return filterContainer;
        }
    }
}
