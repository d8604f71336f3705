using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Helpers;
using Carbon.LibraryDataCenter;
using Carbon.Storage;
using Carbon.Storage.Classes;
using Carbon.Tests.Support;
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
			var noticed = new List<string>();
			selection.Models.Where(m => m.Parent == group).ToList().ForEach(m => m.PropertyChanged += (s, e) => noticed.Add(((ModelWrapper) s).DisplayName));
			group.IsChecked = true;
			Assert.True(selection.Models.Where(m => m.Parent == group).All(m => m.IsChecked));
			// The dialog's tick boxes are told of the ticks the group sets.
			Assert.Equal(new[] { "318i", "320d", "330i" }, noticed);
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
		public void EveryFieldOfTheDetailsPanelIsSetInTheEditor()
		{
			// The panel shows markets and automatic call in full only with these plugins.
			VO.Classes.PluginManager.HasAutomaticPhoneCall = VO.Classes.PluginManager.HasEbayKleinanzeigen = true;
			var vm = new FilterManagerViewModel(null);
			vm.Filtername = "Felder " + Guid.NewGuid();
			vm.SelectedMake = vm.Makes.Single(m => m.DataModel.DisplayValue == "BMW");
			var f = vm.CurrentFilter;
			f.doFilterMobile = false;
			f.AutomatischeWahlAktiviert = f.IsOnlyNew = f.sendMailNotification = true;
			f.IsPrivatSeller = false;
			f.unfallfahrzeug = "Unfallfrei";
			// Text that is no number (or no month) leaves the bound unset.
			vm.PriceMin = "5000";
			vm.PriceMax = "zehn";
			vm.Ezmonatvon = "3";
			vm.Ezjahrvon = "2015";
			vm.Ezmonatbis = "13";
			vm.Ezjahrbis = "2020";
			vm.MileageMax = "150000";
			vm.Hubraumvon = "1600";
			vm.Hubraumbis = "2000";
			vm.kwvon = "100";
			vm.kwbis = "abc";
			f.Seller.Name = "Autohaus";
			f.Seller.NameFilterMode = FilterMode.Contains;
			f.Seller.City = "Berlin";
			vm.SellerCustomerId = "4711";
			f.Seller.CustomerId.Mode = FilterMode.Exclude;
			foreach (var group in new[] { MobileLookupEnum.Gears, MobileLookupEnum.Doorcounts, MobileLookupEnum.EmissionClasses, MobileLookupEnum.EmissionStickers, MobileLookupEnum.Features })
			{
				vm.FeatureLists[group][1].IsChecked = true;
			}
			vm.SetExclusion(vm.ExclusionModels.Keys.Single(k => k.CarbonValue == "X5"), true);
			// A category of every class (the Pkw's one by a key that is not its name).
			foreach (var vehicleClass in vm.Categories.Classes)
			{
				vehicleClass.IsChecked = true;
				vehicleClass.Categories.Last(c => c.DisplayName == "Sportwagen/Coupé" || vehicleClass.Group.VehicleClass != VehicleClasses.Car).IsChecked = true;
			}
			Assert.True(vm.Save());
			var stored = Filter.GetFilterList().Single(x => x.Filtername == vm.Filtername);
			try
			{
				string[] rows = { "Börsen", "Autom. Wahl", "Modellausschluss", "Preis", "Erstzulassung", "Kilometer", "Hubraum", "kW", "Anbieter", "Nur neue Inserate",
					"Schadstoffklasse", "Umweltplakette", "Getriebeart", "Unfall/Beschädigt", "Ausstattung", "e-Mail Benachr.", "Händlerfilter", "Standort" };
				var shown = new[] { "AutoScout24, eBay Kleinanzeigen", "Aktiviert", "X5", $"ab {5000:N0} € (Brutto)", "ab 3/2015 - bis 2020", $"bis {150000:N0} km",
					$"ab {1600:N0} ccm - bis {2000:N0} ccm", "ab 100 kW", "Händlerinserate, Firmenfahrzeuge", "Ja", "Euro 4", "1 (Keine)", "Schaltgetriebe", "Unfallfrei", "ABS", "Ja",
					"Name: Autohaus (Contains), Berlin, Kundennr.: 4711 (Exclude)", "Alle PLZ in allen Ländern" };
				Assert.Equal(shown, ShowInPanel(stored, rows));
				var back = Restart(stored);
				Assert.Equal(shown, ShowInPanel(back, rows));
				Assert.Equal("2/3", back.Features[MobileLookupEnum.Doorcounts].Single().DisplayName);
				// Panel and editor show the same categories before and after a restart, and the matching takes them.
				string categories = "Car: Sportwagen/Coupé; Motorbike: Mofa/Mokick/Moped; MobileHome: Wohnwagen; VanUpTo7500: Pritsche; TruckOver7500: Andere Lkw; "
					+ "SemiTrailerTruck: Schwerlast-Sattelzugmaschine; Trailer: Pritschenanhänger; SemiTrailer: Planenauflieger; Bus: Kleinbus; "
					+ "ConstructionMachine: Radlader; AgriculturalVehicle: Mähdrescher; ForkliftTruck: Seitenstapler";
				foreach (var filter in new[] { stored, back })
				{
					Assert.Equal(new[] { categories, categories }, new[] { ShowInPanel(filter, new[] { "Kategorie" }).Single(), ChosenInEditor(filter) });
					Assert.Equal(new[] { true, false, true, false }, new[] { Vehicle(VehicleClasses.Car, "Sportwagen/Coupé", "SportsCar"), Vehicle(VehicleClasses.Car, "Kombi", "EstateCar"),
						Vehicle(VehicleClasses.Motorbike, "Mofa/Mokick/Moped", "MotorAssistedBicycleAndSmallMoped"), Vehicle(VehicleClasses.Motorbike, "Quad", "Quad") }.Select(c => Matches(filter, c)));
				}

				// "Filter bearbeiten" shows the stored values and stores the changed ones.
				var edit = new FilterManagerViewModel(stored);
				Assert.Equal(new[] { "5000", "", "4711" }, new[] { edit.PriceMin, edit.PriceMax, edit.SellerCustomerId });
				Assert.True(edit.ExclusionModels.Single(m => m.Key.CarbonValue == "X5").Value);
				edit.PriceMax = "9000";
				// A customer number without a mode is not kept, so not shown.
				edit.CurrentFilter.Seller.CustomerId.Mode = FilterMode.None;
				edit.CurrentFilter.doFilterMobile = true;
				edit.Ezmonatvon = "x";
				// A class ticked alone stands for all of its categories.
				foreach (var vehicleClass in edit.Categories.Classes)
				{
					vehicleClass.IsChecked = vehicleClass.Group.VehicleClass == VehicleClasses.Bus;
					vehicleClass.Categories.ForEach(c => c.IsChecked = false);
				}
				Assert.True(edit.Save());
				shown = new[] { "AutoScout24, mobile.de, eBay Kleinanzeigen", $"ab {5000:N0} € - bis {9000:N0} € (Brutto)", "ab 2015 - bis 2020", "Name: Autohaus (Contains), Berlin", "Bus: Reisebus, Stadtbus, Kleinbus" };
				rows = new[] { "Börsen", "Preis", "Erstzulassung", "Händlerfilter", "Kategorie" };
				foreach (var filter in new[] { Filter.GetFilterByFilterId(stored.FilterId), Restart(stored) })
				{
					Assert.Equal(shown, ShowInPanel(filter, rows));
					Assert.Equal(shown.Last(), ChosenInEditor(filter));
					Assert.Equal(new[] { true, false }, new[] { Vehicle(VehicleClasses.Bus, "Stadtbus", "CityBus"), Vehicle(VehicleClasses.Car, "Kombi", "EstateCar") }.Select(c => Matches(filter, c)));
				}
			}
			finally
			{
				Filter.Delete(Filter.GetFilterByFilterId(stored.FilterId));
				VO.Classes.PluginManager.HasAutomaticPhoneCall = VO.Classes.PluginManager.HasEbayKleinanzeigen = false;
			}
		}

		/// <summary> What the details panel shows for the filter in the named rows, as selecting it shows them. </summary>
		private static IEnumerable<string> ShowInPanel(FilterContainer filter, string[] rows)
		{
			var controller = new Carbon.Controllers.MainFilterDetailsController(new FilterDetailsUserControl());
			controller.Initialize();
			controller.UpdateView(filter);
			var table = (System.Data.DataTable) TestSupport.Get(controller, "dataTable_FilterDetails");
			return rows.Select(row => (string) table.Rows[0][" " + row]);
		}

		/// <summary> The ticked classes with their ticked categories as the editor opens the filter, in the panel's form. </summary>
		private static string ChosenInEditor(FilterContainer filter)
		{
			return string.Join("; ", new FilterManagerViewModel(filter).Categories.Classes.Where(c => c.IsChecked)
				.Select(c => c.Group.VehicleClass + ": " + string.Join(", ", FeatureWrapperView.GetChosen(c.Categories).Select(f => f.DisplayName))));
		}

		/// <summary> Whether the matching takes the vehicle, by the filter's categories alone. </summary>
		private static bool Matches(FilterContainer filter, CarContainer vehicle)
		{
			var probe = VehicleTestKit.FilterFor("Kategorie");
			probe.FilterCategories = filter.FilterCategories;
			return Carbon.Filtering.FilterManagingWorker.Matches(probe, vehicle);
		}

		/// <summary> A vehicle of the class with the category as the mobile.de converter gives it: the lookup's name and the market key. </summary>
		private static CarContainer Vehicle(VehicleClasses vehicleClass, string category, string key)
		{
			var vehicle = VehicleTestKit.Car();
			vehicle.Class = vehicleClass;
			vehicle.Category = category;
			vehicle.CategoryOriginalKey = key;
			return vehicle;
		}

		/// <summary> The filter as a restart reads it from the saved store file. </summary>
		private static FilterContainer Restart(FilterContainer filter)
		{
			var reloaded = new FilterContainerRepository();
			Assert.True(reloaded.LoadFromXml(App.AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END)));
			return reloaded.GetFilterByFilterId(filter.FilterId);
		}

		[Fact]
		public void EveryBindingOfTheEditorsXamlNamesAMember()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "src", "WPF_FilterInput");
			foreach (var file in new Dictionary<string, Type> { { "View/GenerellUserControll.xaml", typeof(FilterManagerViewModel) },
				{ "View/FurnishingUserControll.xaml", typeof(FilterManagerViewModel) }, { "FilterPricingWindow.xaml", typeof(FilterPricingWindowViewModel) } })
			{
				foreach (var binding in XDocument.Load(Path.Combine(folder, file.Key)).Descendants().Attributes().Where(a => a.Value.StartsWith("{Binding")))
				{
					// In an item template the data is an item of the list that ItemsSource binds, else of a feature list (FilterManagerWindow sets those).
					var list = binding.Parent.Ancestors().FirstOrDefault(e => e.Name.LocalName.EndsWith(".ItemTemplate"))?.Parent;
					Type type = list == null ? file.Value : list.Attribute("ItemsSource") == null ? typeof(FeatureWrapperView)
						: Resolve(file.Value, BindingPath(list.Attribute("ItemsSource").Value)).PropertyType.GetInterfaces().Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
					var member = Resolve(type, BindingPath(binding.Value));
					Assert.True(member == null || member.CanWrite || binding.Value.Contains("OneWay") || binding.Name == "Content", file.Key + ": " + binding.Value + " is read-only");
				}
			}
		}

		private static string BindingPath(string binding) => Regex.Match(binding, @"^\{Binding\s*([\w.]*)").Groups[1].Value;

		/// <summary> The property the path ends on (null for the whole item); fails when a part names no property. </summary>
		private static PropertyInfo Resolve(Type type, string path)
		{
			PropertyInfo property = null;
			foreach (var part in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
			{
				property = type.GetProperty(part);
				Assert.True(property != null, type.Name + " has no " + part);
				type = property.PropertyType;
			}
			return property;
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
