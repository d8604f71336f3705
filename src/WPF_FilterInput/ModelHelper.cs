/*
 * Builds the model checkbox list for a make, pairing each lookup entry with a flag that says
 * whether it is checked. GetModels parses the selection string with Helper.CsvStringToStringList.
 * Selected strings that no lookup entry accounts for are added as extra checked entries via
 * GetSelectedModels. Then every lookup model is added with its flag from IsMatch. All comparisons
 * are exact string equality, and GetDisplayName picks the label in the same source order that the
 * matching uses.
 */
using Carbon.Helpers;
using LookupLoader;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Carbon.WPF_FilterInput
{
    public static class ModelHelper
    {
        //Holt die CheckBoxen für die Anzeige basierend auf des verfügbaren Modellen für den gegbenen Hersteller
        //zusätzlich werden auch die Einträge aus der eventuell übergebenen ModellString-Liste (<ExclusionFilter ID="1" Make="" Model="„BLF,BQY,BUX"/>) als Checkbox mit übergeben.
        public static Dictionary<HierarchicalLookupData, bool> GetModels(string modelOrExclusion, string make)
        {

            var models = HierarchicalLookup.Instance.GetModelsForMakeString(make);

            var allModels = new Dictionary<HierarchicalLookupData, bool>();

            var modelKeys = new List<string>();

            // A null or empty selection leaves modelKeys empty, so no extra entries are created
            // and every model ends up unchecked.
            if (!string.IsNullOrEmpty(modelOrExclusion))
            {
                modelKeys = Carbon.Helpers.Helper.CsvStringToStringList(modelOrExclusion);
            }

            var selected = GetSelectedModels(models, modelKeys);

            // Synthetic entries for unmatched selections are added first, followed by the lookup
            // models.
            foreach (var model in selected)
                allModels.Add(model.Key, model.Value);

            foreach (var model in models)
            {
                var isMatch = IsMatch(model, modelKeys);

                allModels.Add(model, isMatch);
            }
            return allModels;

        }

        /// <summary>
        /// For each non-empty item, scans the models for an exact match on MobileMesaValue or
        /// AS24Value, or on CarbonValue when the item contains "alle Modelle", i.e. a group label.
        /// Only items with no such match are returned, each as a new entry holding just the item as
        /// CarbonValue and flagged true. For example, items ["A4","Old"] with a model whose
        /// AS24Value is "A4" return one entry, for "Old".
        /// </summary>
        public static Dictionary<HierarchicalLookupData, bool> GetSelectedModels(List<HierarchicalLookupData> models, List<string> selectedItems)
        {
            var selected = new Dictionary<HierarchicalLookupData, bool>();

            foreach (var item in selectedItems)
            {
                var matched = false;

                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        foreach (var model in models)
                        {

                            if (item.Equals(model.MobileMesaValue))
                            {
                                matched = true;
                                break;
                            }


                            if (item.Equals(model.AS24Value))
                            {
                                matched = true;
                                break;
                            }

                            if (item.Equals(model.CarbonValue))
                            {
                                if (item.Contains("alle Modelle"))
                                {
                                    matched = true;
                                    break;
                                }
                            }

                        }
                    }

                    if (!matched && !string.IsNullOrEmpty(item))
                    {
                            var model = new HierarchicalLookupData() { CarbonValue = item };
                            selected.Add(model, true);
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// Tests the selection against MobileMesaValue, then AS24Value, then CarbonValue, exact and
        /// case-sensitive. An empty string in the selection never counts as a hit, because the
        /// found value is checked with IsNullOrEmpty.
        /// </summary>
        public static bool IsMatch(HierarchicalLookupData model, List<string> selectedItems)
        {

            var matchingKey = selectedItems.FirstOrDefault(stringToCheck => stringToCheck.Equals(model.MobileMesaValue));

            if (string.IsNullOrEmpty(matchingKey))
            {
                matchingKey = selectedItems.FirstOrDefault(stringToCheck => stringToCheck.Equals(model.AS24Value));
            }

            if (string.IsNullOrEmpty(matchingKey))
            {
                matchingKey = selectedItems.FirstOrDefault(stringToCheck => stringToCheck.Equals(model.CarbonValue));
            }

            return !string.IsNullOrEmpty(matchingKey);
        }

        /// <summary>
        /// Label priority mirrors IsMatch: MobileMesaValue, then AS24Value, then CarbonValue;
        /// synthetic entries from GetSelectedModels therefore show their raw item text.
        /// </summary>
        public static string GetDisplayName(HierarchicalLookupData data)
        {
            if (!string.IsNullOrEmpty(data.MobileMesaValue))
            {
                return data.MobileMesaValue;
            }
            if (!string.IsNullOrEmpty(data.AS24Value))
            {
                return data.AS24Value;
            }
            if (!string.IsNullOrEmpty(data.CarbonValue))
            {
                return data.CarbonValue;
            }

            return string.Empty;
        }
    }
}
