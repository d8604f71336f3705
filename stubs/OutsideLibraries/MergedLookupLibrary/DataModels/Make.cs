// Stands in for the maker's MergedLookupLibrary (namespace MergedLookupLibrary.DataModels): a make
// of the merged make/model lookup, with its keys and names on each market source.
using System.Collections.Generic;
using System.Linq;

namespace MergedLookupLibrary.DataModels
{
    public class Make
    {
        private readonly List<Models> models;
        private readonly List<ModelGroup> modelGroups;

        public Make(string displayValue, string mMesaKey, string asApiKey, List<Models> models, List<ModelGroup> modelGroups)
        {
            DisplayValue = MMesaValue = AsApiValue = displayValue;
            MMesaKey = MHomepageKey = MMobileHomepageKey = mMesaKey;
            AsApiKey = ASPublicApiKey = asApiKey;
            ASHomepageKey = displayValue.ToLowerInvariant().Replace(' ', '-');
            this.models = models;
            this.modelGroups = modelGroups;
        }

        public string DisplayValue { get; }

        /// <summary>Key and name in the mobile.de lookup (Mesa).</summary>
        public string MMesaKey { get; }
        public string MMesaValue { get; }

        /// <summary>Keys on the mobile.de web pages.</summary>
        public string MHomepageKey { get; }
        public string MMobileHomepageKey { get; }

        /// <summary>Key and name in the AutoScout24 API.</summary>
        public string AsApiKey { get; }
        public string AsApiValue { get; }

        /// <summary>Key on the AutoScout24 web pages and key in its public API.</summary>
        public string ASHomepageKey { get; }
        public string ASPublicApiKey { get; }

        /// <summary>
        /// The make's models, one container per vehicle class (container keys are class names).
        /// </summary>
        public List<Models> GetModels()
        {
            return models;
        }

        /// <summary>
        /// The make's model groups ("3er (alle)" ...), each with its models.
        /// </summary>
        public List<ModelGroup> GetModelGroup()
        {
            return modelGroups;
        }

        /// <summary>
        /// Sub-makes listed under this make (none in the built-in data).
        /// </summary>
        public List<Make> GetMakes()
        {
            return new List<Make>();
        }

        /// <summary>
        /// The vehicle classes in which the make has no models listed.
        /// </summary>
        public List<Models> GetNoModels()
        {
            return models.Where(m => m.GetModels().Count == 0).ToList();
        }
    }
}
