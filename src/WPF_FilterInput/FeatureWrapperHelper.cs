using System.Collections.Generic;
using System.Linq;
using Carbon.WPF_FilterInput.ViewModels;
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

        /// <summary>
        /// The summary row of a closed feature combo box: a virtual entry naming the ticked entries,
        /// or null when none is ticked.
        /// </summary>
        public static FeatureWrapperView CreateSelectedDisplayValue(List<FeatureWrapperView> list)
        {
            var ticked = list.Where(x => x != null && x.IsChecked && !x.isVirtual).Select(x => x.DisplayName).ToList();
            if (ticked.Count == 0)
            {
                return null;
            }
            return new FeatureWrapperView(null, false) { DisplayName = string.Join(", ", ticked), isVirtual = true };
        }

        /// <summary>
        /// The master-box rule of a feature list: ticking the master ("beliebig") clears every
        /// feature, ticking a feature clears the master, and clearing the last feature ticks the
        /// master again.
        /// </summary>
        public static void CheckAndUncheck(List<FeatureWrapperView> list, FeatureWrapperView changed)
        {
            var entries = list.Where(x => x != null && !x.isVirtual).ToList();
            var master = entries.FirstOrDefault(x => x.IsMaster);
            if (changed.IsChecked)
            {
                foreach (var entry in entries.Where(x => x != changed && (changed.IsMaster || x.IsMaster)))
                {
                    entry.IsChecked = false;
                }
            }
            else if (master != null && !entries.Any(x => x.IsChecked))
            {
                master.IsChecked = true;
            }
        }
    }
}
