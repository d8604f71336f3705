using System.Collections.Generic;
using System.Linq;
using Carbon.WPF_ViewModelBase;
using Features.DataModels;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// One tick box of a feature list in the filter editor. The master entry ("beliebig", no
	/// feature) stands for "any"; a virtual entry is the summary row a closed combo box shows.
	/// </summary>
	public class FeatureWrapperView : ViewModelBase
	{
		public const string MASTER_NAME = "beliebig";

		public FeatureWrapperView(FeatureWrapper feature, bool isChecked)
		{
			Feature = feature;
			DisplayName = feature != null ? feature.DisplayName : MASTER_NAME;
			IsChecked = isChecked;
		}

		public FeatureWrapper Feature { get; }
		public string DisplayName { get; set; }
		public bool isVirtual { get; set; }
		public bool IsMaster => Feature == null && !isVirtual;
		public bool IsChecked { get => GetProperty("IsChecked", false); set => SetProperty("IsChecked", value); }

		public override string ToString()
		{
			return DisplayName;
		}

		/// <summary> The master entry, then one entry per feature; the chosen ones ticked, the master when none is. </summary>
		public static List<FeatureWrapperView> CreateList(IEnumerable<FeatureWrapper> features, List<FeatureWrapper> chosen)
		{
			chosen = chosen ?? new List<FeatureWrapper>();
			var list = new List<FeatureWrapperView> { new FeatureWrapperView(null, chosen.Count == 0) };
			list.AddRange(features.Select(f => new FeatureWrapperView(f, chosen.Contains(f))));
			return list;
		}

		/// <summary> The ticked features (the master and summary rows carry none). </summary>
		public static List<FeatureWrapper> GetChosen(IEnumerable<FeatureWrapperView> list)
		{
			return list.Where(x => x != null && x.IsChecked && x.Feature != null && !x.isVirtual).Select(x => x.Feature).ToList();
		}
	}
}
