using System.Collections.Generic;
using System.Linq;
using Carbon.HierachicalLookup;
using LookupLoader;

namespace Carbon.Helpers
{
	/// <summary>
	/// The make/model tree of the MergedLookup resource, read once on first use.
	/// </summary>
	public sealed class HierarchicalLookup
	{
		private static readonly object lockObject = new object();
		private static HierarchicalLookup instance;

		private HierarchicalLookup()
		{
			Makes = new HierarchicalLookupReader().LoadMergedLookup();
		}

		public static HierarchicalLookup Instance
		{
			get
			{
				lock (lockObject)
				{
					return instance ?? (instance = new HierarchicalLookup());
				}
			}
		}

		public List<HierarchicalLookupData> Makes { get; }

		/// <summary>
		/// The models of the make named (any market's name, ignoring case): each model group followed
		/// by its models, in lookup order. An unknown make gives an empty list.
		/// </summary>
		public List<HierarchicalLookupData> GetModelsForMakeString(string make)
		{
			HierarchicalLookupData makeData = Makes.FirstOrDefault(m => Helper.StringCompare(m.CarbonValue, make)
				|| Helper.StringCompare(m.MobileMesaValue, make) || Helper.StringCompare(m.AS24Value, make));
			List<HierarchicalLookupData> models = new List<HierarchicalLookupData>();
			if (makeData != null)
			{
				foreach (HierarchicalLookupData child in makeData.Children)
				{
					models.Add(child);
					models.AddRange(child.Children);
				}
			}
			return models;
		}
	}
}
