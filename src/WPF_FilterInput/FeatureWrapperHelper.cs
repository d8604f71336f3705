using System.Collections.Generic;
using System.Linq;
using Features.DataModels;
using MobileLookupData.Enums;

namespace Carbon.WPF_FilterInput
{
    public static class FeatureWrapperHelper
    {
        /// <summary>
        /// The display names of one feature group, joined with ", " as the old text fields held
        /// them. With nothing chosen the text is empty, or "beliebig" (any) when
        /// beliebigIfEmpty is set, as old single-choice fields stored it.
        /// </summary>
        public static string GetDisplayValues(Dictionary<MobileLookupEnum, List<FeatureWrapper>> features, MobileLookupEnum group, bool beliebigIfEmpty)
        {
            List<FeatureWrapper> list;
            if (features != null && features.TryGetValue(group, out list) && list != null && list.Count > 0)
            {
                return string.Join(", ", list.Where(x => x != null).Select(x => x.DisplayName));
            }
            return beliebigIfEmpty ? "beliebig" : "";
        }
    }
}
