using System;
using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.KategorieVerwaltung;
using Carbon.LibraryDataCenter;
using Carbon.WPF_ViewModelBase;
using Features.DataModels;
using MobileLookupData.Enums;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// The vehicle classes and their body categories in the filter editor. Choosing a class shows
	/// its categories at the end of the panel (ScrollDownAction scrolls there).
	/// </summary>
	public class CategoriesViewModel : ViewModelBase
	{
		public static Action ScrollDownAction;

		public CategoriesViewModel(Dictionary<VehicleClasses, FeatureWrapperGroup> chosen)
		{
			var lookUp = LibDataCenter.Instance.InstanceFeatureLookUp();
			foreach (VehicleClasses vehicleClass in Enum.GetValues(typeof(VehicleClasses)))
			{
				if (vehicleClass == VehicleClasses.Default)
				{
					continue;
				}
				FeatureWrapperGroup group = lookUp.GetCategoryGroupItem(vehicleClass);
				FeatureWrapperGroup chosenGroup = null;
				bool isChosen = chosen != null && chosen.TryGetValue(vehicleClass, out chosenGroup);
				Classes.Add(new VehicleClassView(group, chosenGroup != null ? chosenGroup.FeatureWrappers : null, isChosen));
			}
		}

		public List<VehicleClassView> Classes { get; } = new List<VehicleClassView>();

		/// <summary>
		/// Writes the chosen classes with their ticked categories (a class ticked alone: all of its
		/// categories) into the filter (new format), and the categories the old format knows into
		/// FilterCategories and its text Kategorien (the details panel shows "Alle Kategorien" while
		/// that text is empty).
		/// </summary>
		public void WriteTo(FilterContainer filter)
		{
			filter.FilterCategoryFeatureWrapperGroup = new Dictionary<VehicleClasses, FeatureWrapperGroup>();
			filter.FilterCategories = new Dictionary<VehicleClasses, List<string>>();
			foreach (var vehicleClass in Classes.Where(c => c.IsChecked))
			{
				var categories = FeatureWrapperView.GetChosen(vehicleClass.Categories);
				if (categories.Count == 0)
				{
					categories = vehicleClass.Group.FeatureWrappers.ToList();
				}
				filter.FilterCategoryFeatureWrapperGroup.Add(vehicleClass.Group.VehicleClass,
					new FeatureWrapperGroup(vehicleClass.Group.DisplayValue, categories, vehicleClass.Group.FeatureOnMarkets, vehicleClass.Group.VehicleClass));
				filter.FilterCategories.Add(vehicleClass.Group.VehicleClass, categories
					.Select(c => CategoryContainerRepository.GetCategoryBy(c.DisplayName))
					.Where(c => c != null && c.VehicleClass == vehicleClass.Group.VehicleClass).Select(c => c.InternalKey).ToList());
			}
			filter.Kategorien = "";
			filter.UpdateOldCategoriesFormat();
		}

		public class VehicleClassView : ViewModelBase
		{
			public VehicleClassView(FeatureWrapperGroup group, List<FeatureWrapper> chosen, bool isChecked)
			{
				Group = group;
				Categories = FeatureWrapperView.CreateList(group.FeatureWrappers, chosen);
				SetProperty("IsChecked", isChecked);
			}

			public FeatureWrapperGroup Group { get; }
			public string DisplayName => Group.DisplayValue;
			public List<FeatureWrapperView> Categories { get; }

			public bool IsChecked
			{
				get => GetProperty("IsChecked", false);
				set
				{
					bool wasChecked = IsChecked;
					SetProperty("IsChecked", value);
					if (value && !wasChecked)
					{
						ScrollDownAction?.Invoke();
					}
				}
			}
		}
	}
}
