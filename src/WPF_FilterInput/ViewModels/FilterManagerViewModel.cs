using System;
using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.Helpers;
using Carbon.LibraryDataCenter;
using Carbon.Storage.Classes;
using Carbon.WPF_ViewModelBase;
using LookupLoader;
using MobileLookupData.Enums;
using Filter = Carbon.Storage.Repositories.Filter;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// The filter editor. currentFilter is the filter being edited: a new one, or a copy of a
	/// stored one, so a cancelled edit leaves the store as it was. The panels and dialogs write into
	/// it; Save puts it into the filter store.
	/// </summary>
	public class FilterManagerViewModel : ViewModelBase
	{
		public static FilterContainer currentFilter;

		/// <summary> The feature lists the editor's panels offer (Generell, Ausstattung). </summary>
		public static readonly MobileLookupEnum[] FeatureGroups =
		{
			MobileLookupEnum.Climatisations, MobileLookupEnum.Fuels, MobileLookupEnum.Conditions, MobileLookupEnum.Gears,
			MobileLookupEnum.Doorcounts, MobileLookupEnum.EmissionClasses, MobileLookupEnum.EmissionStickers, MobileLookupEnum.Features,
			MobileLookupEnum.Airbags, MobileLookupEnum.BreakdownServices, MobileLookupEnum.InteriorTypes, MobileLookupEnum.DrivingCabs,
			MobileLookupEnum.WheelFormulas, MobileLookupEnum.HydraulicInstallations, MobileLookupEnum.SpeedControls,
			MobileLookupEnum.SlidingDoorTypes, MobileLookupEnum.DaytimeRunningLamps, MobileLookupEnum.HeadlightTypes,
			MobileLookupEnum.BendingLightsTypes, MobileLookupEnum.Batteries, MobileLookupEnum.TrailerCouplingTypes,
			MobileLookupEnum.ExteriorColors, MobileLookupEnum.RadioTypes, MobileLookupEnum.ParkingAssistants,
		};

		private readonly FilterContainer storedFilter;

		public FilterManagerViewModel(FilterContainer filter)
		{
			storedFilter = filter;
			// A new filter searches all countries (what the store reads from an empty country list).
			currentFilter = filter != null ? filter.GetAsCopy() : new FilterContainer { Filtername = GetFreeFilterName(), land = { PostCodeViewModel.ALL_COUNTRIES } };
			// The Händlerfilter fields of the Generell tab bind into the seller filter and its
			// customer number, so both exist while the filter is edited.
			currentFilter.Seller = currentFilter.Seller ?? new SellerFilter();
			currentFilter.Seller.CustomerId = currentFilter.Seller.CustomerId ?? new FilterValue<int?>(null, FilterMode.None);
			Makes = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().Select(m => new MakeViewModel(m)).ToList();
			var lookUp = LibDataCenter.Instance.InstanceFeatureLookUp();
			foreach (var group in FeatureGroups)
			{
				List<Features.DataModels.FeatureWrapper> chosen;
				currentFilter.Features.TryGetValue(group, out chosen);
				FeatureLists.Add(group, FeatureWrapperView.CreateList(lookUp.GetFeaturesByMobileEnum(group), chosen));
			}
			Categories = new CategoriesViewModel(currentFilter.FilterCategoryFeatureWrapperGroup);
			FullText = string.Join(";", currentFilter.VolltextItemList.Select(i => (int) i.SearchType + ";" + (int) i.IncludeType + ";" + i.Content + ";" + (int) i.AndOrType));
			UpdateExclusionModels();
		}

		/// <summary> The full-text rules as the Volltext tab edits them: "searchIn;include;value;andOr", joined by ';'. </summary>
		public string FullText { get; set; }

		public bool IsNewFilter => storedFilter == null;
		public List<MakeViewModel> Makes { get; }
		public Dictionary<MobileLookupEnum, List<FeatureWrapperView>> FeatureLists { get; } = new Dictionary<MobileLookupEnum, List<FeatureWrapperView>>();
		public CategoriesViewModel Categories { get; }
		/// <summary> The make's models for the exclusion, ticked when excluded (see ModelHelper.GetModels). </summary>
		public Dictionary<HierarchicalLookupData, bool> ExclusionModels { get; private set; }

		public string Filtername { get => currentFilter.Filtername; set { currentFilter.Filtername = value ?? ""; OnPropertyChanged("Filtername"); } }

		/// <summary> The filter being edited, for the fields of the Generell tab that bind straight to it. </summary>
		public FilterContainer CurrentFilter => currentFilter;

		// The number fields of the Generell tab. A text that is no number (or no month or year)
		// leaves the bound unset, by the rule the store applies when it loads a filter.
		public string PriceMin { get => ShowBound(currentFilter.PriceMin); set => CheckService.CheckPriceFrom(currentFilter, value); }
		public string PriceMax { get => ShowBound(currentFilter.PriceMax); set => CheckService.CheckPriceTo(currentFilter, value); }
		public string MileageMin { get => ShowBound(currentFilter.MileageMin); set => CheckService.CheckMileageFrom(currentFilter, value); }
		public string MileageMax { get => ShowBound(currentFilter.MileageMax); set => CheckService.CheckMileageTo(currentFilter, value); }
		public string Hubraumvon { get => ShowBound(currentFilter.Hubraumvon); set => CheckService.CheckCapacityFrom(currentFilter, value); }
		public string Hubraumbis { get => ShowBound(currentFilter.Hubraumbis); set => CheckService.CheckCapacityTo(currentFilter, value); }
		public string kwvon { get => ShowBound(currentFilter.kwvon); set => CheckService.CheckPowerFrom(currentFilter, value); }
		public string kwbis { get => ShowBound(currentFilter.kwbis); set => CheckService.CheckPowerTo(currentFilter, value); }
		public string Ezmonatvon { get => currentFilter.Ezmonatvon; set => CheckService.CheckEZMonatVonValue(currentFilter, value); }
		public string Ezmonatbis { get => currentFilter.Ezmonatbis; set => CheckService.CheckEZMonatBisValue(currentFilter, value); }
		public string Ezjahrvon { get => currentFilter.Ezjahrvon; set => CheckService.CheckEZJahrVonValue(currentFilter, value); }
		public string Ezjahrbis { get => currentFilter.Ezjahrbis; set => CheckService.CheckEZJahrBisValue(currentFilter, value); }
		public string SellerCustomerId { get => "" + currentFilter.Seller.CustomerId.Value; set => currentFilter.Seller.CustomerId.Value = ParseHelper.ParseToNullableInt(value); }

		private static string ShowBound(int bound)
		{
			return bound > -1 ? bound.ToString() : "";
		}

		public MakeViewModel SelectedMake
		{
			get => Makes.FirstOrDefault(m => m.DataModel == currentFilter.SelectedMake)
				?? Makes.FirstOrDefault(m => string.Equals(m.DataModel.DisplayValue, currentFilter.Make, StringComparison.CurrentCultureIgnoreCase));
			set
			{
				if (value == SelectedMake)
				{
					return;
				}
				// Models and exclusions belong to the make, so another make starts without them.
				currentFilter.SelectedMake = value != null ? value.DataModel : null;
				currentFilter.Make = value != null ? value.DataModel.DisplayValue : "";
				currentFilter.NewModels = new List<ModelWrapper>();
				currentFilter.Models = "";
				currentFilter.ModellsForFiltering = new List<string>();
				currentFilter.NewExclusion = new List<ModelWrapper>();
				currentFilter.modellausschluss = "";
				currentFilter.NegatedModellsForFiltering = new List<string>();
				UpdateExclusionModels();
				OnPropertyChanged("SelectedMake");
			}
		}

		/// <summary> The model dialog's view model for the chosen make; null without a make. </summary>
		public ModellSelectionViewModel CreateModellSelection(List<VehicleClasses> vehicleClasses = null)
		{
			return SelectedMake != null ? new ModellSelectionViewModel(SelectedMake.DataModel, currentFilter.NewModels, vehicleClasses) : null;
		}

		/// <summary> Takes the models chosen in the model dialog. </summary>
		public void ApplyModellSelection(ModellSelectionViewModel modellSelection)
		{
			currentFilter.NewModels = modellSelection.GetSelectedModels();
			currentFilter.ModellsForFiltering = currentFilter.NewModels.Select(x => x.DisplayName).OrderBy(x => x).ToList();
			currentFilter.Models = string.Join(", ", currentFilter.ModellsForFiltering);
			OnPropertyChanged("Models");
		}

		/// <summary> Ticks or clears one model of the exclusion list and keeps modellausschluss in step. </summary>
		public void SetExclusion(HierarchicalLookupData model, bool isExcluded)
		{
			ExclusionModels[model] = isExcluded;
			currentFilter.NegatedModellsForFiltering = ExclusionModels.Where(x => x.Value).Select(x => ModelHelper.GetDisplayName(x.Key)).ToList();
			currentFilter.modellausschluss = string.Join(",", currentFilter.NegatedModellsForFiltering);
		}

		private void UpdateExclusionModels()
		{
			ExclusionModels = ModelHelper.GetModels(currentFilter.modellausschluss, currentFilter.Make);
			OnPropertyChanged("ExclusionModels");
		}

		public void ApplyPostCode(PostCodeViewModel postCode)
		{
			postCode.WriteTo(currentFilter);
		}

		public void ApplySound(SoundPickerViewModel soundPicker)
		{
			currentFilter.FilterSound = soundPicker.SelectedSound;
		}

		/// <summary>
		/// Writes the lists into the filter and stores it: a new filter is added, an edited one
		/// replaces the stored one under its id; the store is saved. False (nothing stored) without
		/// a name.
		/// </summary>
		public bool Save()
		{
			if (string.IsNullOrWhiteSpace(currentFilter.Filtername))
			{
				return false;
			}
			foreach (var featureList in FeatureLists)
			{
				var chosen = FeatureWrapperView.GetChosen(featureList.Value);
				currentFilter.Features.Remove(featureList.Key);
				if (chosen.Count > 0)
				{
					currentFilter.Features.Add(featureList.Key, chosen);
				}
			}
			currentFilter.Ausstattung = FeatureWrapperHelper.GetDisplayValues(currentFilter.Features, MobileLookupEnum.Features, false);
			currentFilter.umweltplakette = FeatureWrapperHelper.GetDisplayValues(currentFilter.Features, MobileLookupEnum.EmissionStickers, true);
			currentFilter.getriebeart = FeatureWrapperHelper.GetDisplayValues(currentFilter.Features, MobileLookupEnum.Gears, true);
			currentFilter.farbe = FeatureWrapperHelper.GetDisplayValues(currentFilter.Features, MobileLookupEnum.ExteriorColors, true);
			Categories.WriteTo(currentFilter);
			// The rules of the Volltext tab become the items that the store and the matching read.
			currentFilter.VolltextItemList.Clear();
			var node = new System.Xml.XmlDocument().CreateElement("Filter");
			node.AppendChild(node.OwnerDocument.CreateElement("Volltext")).InnerText = FullText ?? string.Empty;
			new Carbon.Filtering.Updates.Update17().Start(currentFilter, node);
			if (storedFilter == null)
			{
				Filter.Insert(currentFilter);
			}
			else
			{
				Filter.Update(storedFilter, currentFilter);
				Filter.SaveToXml();
			}
			return true;
		}

		/// <summary> "Neuer Filter", or "Neuer Filter 2", 3 ... when the name is taken. </summary>
		private static string GetFreeFilterName()
		{
			string name = "Neuer Filter";
			for (int i = 2; Filter.GetFilterList().Any(f => f.Filtername == name); i++)
			{
				name = "Neuer Filter " + i;
			}
			return name;
		}
	}
}
