// Stands in for the maker's LookupLoader library (namespace LookupLoader): one node of the
// hierarchical make/model lookup (make, model group or model with its keys and names per market)
// and the direction of a key/value translation. Called members only.
using System.Collections.Generic;

namespace LookupLoader
{
	public class HierarchicalLookupData
	{
		public string CarbonKey { get; set; }
		public string CarbonValue { get; set; }
		public bool HasMobile { get; set; }
		public bool HasAutoscout { get; set; }
		public string MobileMesaKey { get; set; }
		public string MobileMesaValue { get; set; }
		public string MobileMesaGroupKey { get; set; }
		public string AS24Key { get; set; }
		public string AS24Value { get; set; }
		public bool IsGroup { get; set; }
		public List<HierarchicalLookupData> Children { get; } = new List<HierarchicalLookupData>();
	}

	/// <summary>What a translation returns: the key for a value or the value for a key.</summary>
	public enum LookupType
	{
		Key,
		Value
	}
}
