using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Helpers;
using Carbon.LibraryDataCenter;
using Carbon.Storage;
using Carbon.UserControls;
using Carbon.WPF_FilterInput;
using Carbon.WPF_FilterInput.ViewModels;
using MobileLookupData.Enums;
using Xunit;
using Filter = Carbon.Storage.Repositories.Filter;

namespace Carbon.Tests
{
	/// <summary> The filter editor's view models, the WinForms filter controls and the make/model lookup. </summary>
	public class FilterEditorTests
	{
		[Fact]
		public void EditorViewModelsCreateAFilterThatTheStoreHolds()
		{
			var vm = new FilterManagerViewModel(null);
			Assert.StartsWith("Neuer Filter", vm.Filtername);
			vm.Filtername = "Editor " + Guid.NewGuid();
			vm.SelectedMake = vm.Makes.Single(m => m.DataModel.DisplayValue == "BMW");

			// Models: a group ticks its models; clearing one model clears the group.
			var selection = vm.CreateModellSelection();
			var group = selection.Models.Single(m => m.DisplayName == "3er (alle)");
			group.IsChecked = true;
			Assert.True(selection.Models.Where(m => m.Parent == group).All(m => m.IsChecked));
			selection.Models.Single(m => m.DisplayName == "330i").IsChecked = false;
			Assert.False(group.IsChecked);
			vm.ApplyModellSelection(selection);
			Assert.Equal("318i, 320d", FilterManagerViewModel.currentFilter.Models);

			vm.SetExclusion(vm.ExclusionModels.Keys.Single(k => k.CarbonValue == "X5"), true);
			Assert.Equal("X5", FilterManagerViewModel.currentFilter.modellausschluss);

			// Features: ticking one clears "beliebig", clearing the last ticks it again.
			var fuels = vm.FeatureLists[MobileLookupEnum.Fuels];
			var diesel = fuels.Single(f => f.DisplayName == "Diesel");
			diesel.IsChecked = true;
			FeatureWrapperHelper.CheckAndUncheck(fuels, diesel);
			Assert.False(fuels[0].IsChecked);
			Assert.Equal("Diesel", FeatureWrapperHelper.CreateSelectedDisplayValue(fuels).DisplayName);
			var car = vm.Categories.Classes.Single(c => c.Group.VehicleClass == VehicleClasses.Car);
			car.IsChecked = true;
			car.Categories.Single(c => c.DisplayName == "Kombi").IsChecked = true;

			// As the location dialog of the window takes it.
			var postCode = new PostCodeViewModel();
			postCode.ReadFrom(FilterManagerViewModel.currentFilter);
			postCode.PostCodes = " 12345 ,, Berlin";
			postCode.Radius = "50";
			vm.ApplyPostCode(postCode);

			// Sound: "Kein Sound" for a new filter; a wav from elsewhere keeps its full path.
			var sound = new SoundPickerViewModel(FilterManagerViewModel.currentFilter.FilterSound);
			Assert.Null(sound.GetSoundPath());
			sound.SelectedSound = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "editor.wav");
			Assert.Equal(sound.SelectedSound, sound.GetSoundPath());
			vm.ApplySound(sound);
			vm.FullText = "0;1;golf;0;2;0;diesel;1";
			Assert.True(vm.Save());

			var stored = Filter.GetFilterList().Single(f => f.Filtername == vm.Filtername);
			try
			{
				// The saved store file gives the filter back with what the editor set.
				var reloaded = new FilterContainerRepository();
				Assert.True(reloaded.LoadFromXml(App.AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END)));
				var back = reloaded.GetFilterByFilterId(stored.FilterId);
				Assert.Equal("BMW", back.Make);
				Assert.Equal(new[] { "318i", "320d" }, back.NewModels.Select(m => m.DisplayName).OrderBy(x => x));
				Assert.Equal("12345, Berlin", back.postleitzahlen);
				Assert.Equal("50", back.umkreis);
				Assert.Equal(sound.SelectedSound, back.FilterSound);
				Assert.Equal(new[] { "Diesel" }, back.Features[MobileLookupEnum.Fuels].Select(f => f.DisplayName));
				Assert.Equal("Kombi", back.FilterCategoryFeatureWrapperGroup[VehicleClasses.Car].FeatureWrappers.Single().DisplayName);
				Assert.Equal(new[] { "golf", "diesel" }, back.VolltextItemList.Select(i => i.Content));

				// Editing a stored filter: a nameless filter is not saved.
				var edit = new FilterManagerViewModel(stored);
				Assert.Equal("0;1;golf;0;2;0;diesel;1", edit.FullText);
				Assert.Equal(new[] { "318i", "320d" }, edit.CreateModellSelection().GetSelectedModels().Select(m => m.DisplayName));
				edit.Filtername = " ";
				Assert.False(edit.Save());
				Assert.Same(stored, Filter.GetFilterByFilterId(stored.FilterId));
			}
			finally
			{
				Filter.Delete(stored);
			}
		}

		[Fact]
		public void WinFormsControlsRoundTripTheirFields()
		{
			var filter = new FilterContainer { ignoreLeerPreis = true, DoPricingForFilteredVehicles = true, PriceMarginMin = -500, PriceMarginMax = 2000 };
			using (var form = new Form())
			{
				var leerwerte = new FiltereingabeLeerwerteControl();
				var pricing = new PricingPanel();
				leerwerte.ReadFilter(filter);
				pricing.ReadFilter(filter);
				form.Controls.Add(leerwerte);
				form.Controls.Add(pricing);
				form.Show();
				Assert.True(pricing.priceMarginMinTextBox.Enabled);

				var result = new FilterContainer();
				leerwerte.WriteFilter(result);
				pricing.WriteFilter(result);
				Assert.True(result.ignoreLeerPreis);
				Assert.False(result.ignoreLeerKw);
				Assert.Equal(new[] { -500, 2000 }, new[] { result.PriceMarginMin, result.PriceMarginMax });

				// The master box ticks every flag.
				var master = (CheckBox) leerwerte.Controls.Find("alle_ignorieren_checkBox", true).Single();
				master.Checked = true;
				pricing.doPricingForFilteredVehiclesCheckBox.Checked = false;
				leerwerte.WriteFilter(result);
				pricing.WriteFilter(result);
				Assert.True(result.ignoreLeerKw && result.ignoreLeerHauptuntersuchung && result.IgnoreMissingConditionUsage);
				Assert.False(result.DoPricingForFilteredVehicles);
				Assert.False(pricing.priceMarginMaxTextBox.Enabled);
			}
		}

		[Fact]
		public void MakeAndModelLookup()
		{
			var models = HierarchicalLookup.Instance.GetModelsForMakeString("bmw");
			int group = models.FindIndex(m => m.IsGroup && m.CarbonValue == "3er (alle Modelle)");
			Assert.Equal(new[] { "318i", "320d", "330i" }, models.Skip(group + 1).Take(3).Select(m => m.MobileMesaValue));
			Assert.Equal("100092", models[group].MobileMesaGroupKey);
			Assert.Empty(HierarchicalLookup.Instance.GetModelsForMakeString("Trabant"));

			// Saved keys that match no model come first and ticked; known ones are ticked in place.
			var checks = ModelHelper.GetModels("X3,Trabbi", "BMW");
			Assert.Equal("Trabbi", ModelHelper.GetDisplayName(checks.First().Key));
			Assert.Equal(new[] { "Trabbi", "X3" }, checks.Where(c => c.Value).Select(c => ModelHelper.GetDisplayName(c.Key)));

			var make = new MakeViewModel(LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().Single(m => m.DisplayValue == "BMW"));
			Assert.Equal(new List<VehicleClasses> { VehicleClasses.Car, VehicleClasses.Motorbike }, make.SupportedVehicleClasses[VehicleMarket.Mobile]);
		}
	}
}
