using System.Collections.Generic;
using System.Linq;
using MergedLookupLibrary.DataModels;

namespace Carbon.LibraryDataCenter
{
    public static class MergedLookUpHelper
    {
        /// <summary>
        /// The models of a model group, extended by the make's single models whose name starts
        /// with the group's name (the part before "(" or "-Reihe"), each display value once.
        /// </summary>
        public static List<Model> GetExtendedModelListFromModelGroup(Make make, ModelGroup modelGroup)
        {
            var result = new List<Model>();
            if (modelGroup == null)
                return result;

            var groupModels = modelGroup.GetModels();
            if (groupModels != null)
                result.AddRange(groupModels.Where(x => x != null));

            var baseName = (modelGroup.DisplayValue ?? "").Split('(')[0].Replace("-Reihe", "").Trim();
            if (make != null && baseName.Length > 0 && make.GetModels() != null)
            {
                result.AddRange(make.GetModels().Where(x => x != null && x.GetModels() != null).SelectMany(x => x.GetModels())
                    .Where(x => x != null && x.DisplayValue != null && x.DisplayValue.StartsWith(baseName, System.StringComparison.CurrentCultureIgnoreCase)));
            }
            return result.GroupBy(x => x.DisplayValue).Select(x => x.First()).ToList();
        }
    }
}
