// Stands in for the maker's MergedLookupLibrary (namespace MergedLookupLibrary.DataModels): one
// model, the per-class model container and the model group of the merged make/model lookup.
using System.Collections.Generic;

namespace MergedLookupLibrary.DataModels
{
    public class Model
    {
        public Model(string displayValue, string mMesaKey, string asApiKey)
        {
            DisplayValue = MMesaValue = AsApiValue = displayValue;
            MMesaKey = MHomepageKey = MMobileHomepageKey = mMesaKey;
            AsApiKey = ASPublicApiKey = asApiKey;
            ASHomepageKey = displayValue.ToLowerInvariant().Replace(' ', '-');
        }

        /// <summary>
        /// A model that stands for a whole model group, with the group's names and keys.
        /// </summary>
        public Model(ModelGroup modelGroup)
        {
            DisplayValue = modelGroup.DisplayValue;
            MMesaValue = modelGroup.MMesaValue;
            AsApiValue = modelGroup.AsApiValue;
            MMesaKey = MHomepageKey = MMobileHomepageKey = modelGroup.MMesaKey;
            AsApiKey = ASPublicApiKey = modelGroup.AsApiKey;
            ASHomepageKey = modelGroup.AsApiValue.ToLowerInvariant().Replace(' ', '-');
        }

        public string DisplayValue { get; }
        public string MMesaKey { get; }
        public string MMesaValue { get; }
        public string MHomepageKey { get; }
        public string MMobileHomepageKey { get; }
        public string AsApiKey { get; }
        public string AsApiValue { get; }
        public string ASHomepageKey { get; }
        public string ASPublicApiKey { get; }
    }

    /// <summary>
    /// The models of one vehicle class of a make; its keys are the class name (e.g. "Car").
    /// </summary>
    public class Models
    {
        private readonly List<Model> models;

        public Models(string vehicleClassKey, List<Model> models)
        {
            MMesaKey = AsApiKey = vehicleClassKey;
            this.models = models;
        }

        public string MMesaKey { get; }
        public string AsApiKey { get; }

        public List<Model> GetModels()
        {
            return models;
        }
    }

    /// <summary>
    /// A series of models, shown as "Name (alle)" (mobile.de) or "Name" (AutoScout24).
    /// </summary>
    public class ModelGroup
    {
        private readonly List<Model> models;

        public ModelGroup(string name, string mMesaKey, string asApiKey, List<Model> models)
        {
            DisplayValue = MMesaValue = name + " (alle)";
            AsApiValue = name;
            MMesaKey = mMesaKey;
            AsApiKey = asApiKey;
            this.models = models;
        }

        public string DisplayValue { get; }
        public string MMesaKey { get; }
        public string MMesaValue { get; }
        public string AsApiKey { get; }
        public string AsApiValue { get; }

        public List<Model> GetModels()
        {
            return models;
        }
    }
}
