/*
 * Tests the filter repository on its own; only the load-choice test builds a form. Each test
 * starts and ends with an empty filter directory, because files left there would change what
 * loading picks. FullFilter builds a filter with most fields set. The round-trip checks compare
 * the unencrypted XML export of two stores rather than each field, so a field lost in saving,
 * loading or copying shows up as a text difference. Other tests write hand-made XML in older or
 * partial layouts and check how loading upgrades, repairs or renumbers it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Carbon.App;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Forms;
using Carbon.LibraryDataCenter;
using Carbon.Storage;
using Carbon.Storage.Classes;
using Carbon.Tests.Support;
using Carbon.WPF_FilterInput;
using MobileLookupData.Enums;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>The filter store: encrypted file, plain export and append import, old files, store operations.</summary>
	public class FilterStoreTests : IDisposable
	{
		/// <summary>
		/// Path of the encrypted store file. XmlPath is where SaveToXmlUncrypted writes and where
		/// the tests put their hand-written files.
		/// </summary>
		private static readonly string DfgPath = AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END);
		private static readonly string XmlPath = AppPaths.FilterPathWithFile("filter", "xml");

		public FilterStoreTests() { Dispose(); }

		public void Dispose()
		{
			// Deletes every file in the filter directory: encrypted stores, plain exports and
			// backups alike.
			foreach (string file in Directory.GetFiles(AppPaths.FilterPath)) File.Delete(file);
		}

		/// <summary>A filter with a value in most fields, the lookups' make, model, feature and category included.</summary>
		internal static FilterContainer FullFilter(string name)
		{
			// Make and model come from the lookup library so the saved filter refers to real
			// lookup entries; First throws if the library lacks them.
			var bmw = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().First(m => m.DisplayValue == "BMW");
			var model = bmw.GetModels()[0].GetModels().First(m => m.DisplayValue == "320d");
			var lookUp = LibDataCenter.Instance.InstanceFeatureLookUp();
			var f = new FilterContainer
			{
				Filtername = name, FilterPriority = 3, IsActive = false, doFilterAutoscout = false, doFilterEbayKleinanzeigen = false,
				CreationDate = new DateTime(2024, 5, 17, 15, 4, 5), FilterColor = Color.FromArgb(255, 18, 52, 86), FilterSound = "ding.wav",
				SelectedMake = bmw, Make = "BMW", Models = "320d", ExactMatch = true, PriceMin = 1000, PriceMax = 25000, brutto = false,
				Ezmonatvon = "3", Ezjahrvon = "2015", Ezjahrbis = "2020", MileageMin = 10, MileageMax = 150000, SeatsCountMax = 5,
				Hubraumvon = 1200, kwvon = 70, kwbis = 200, getriebeart = "Automatik", umweltplakette = "beliebig", farbe = "Schwarz", postleitzahlen = "10115",
				umkreis = "50", land = new List<string> { "Deutschland" }, Fuels = new List<string> { "Diesel" }, ConditionUseages = new List<string> { "Gebraucht" }, IsDealerSeller = true,
				sendMailNotification = true, ignoreLeerPreis = true, IgnoreMissingConditionUsage = true, DoPricingForFilteredVehicles = true,
				PriceMarginMin = 100, PriceMarginMax = 900, TrimLine = "M Sport", ModelRange = "F30", BatteryCapacity = 40,
				MinFirstModelsProductionYear = 2012, MaxFirstModelsProductionMonth = 11, SelectedClassForInventory = VehicleClasses.Motorbike,
				LastVehicleSucessfullFiltered = new DateTime(2024, 6, 1, 20, 0, 0),
				Seller = new SellerFilter { Name = "Autohaus", NameFilterMode = FilterMode.Contains, City = "Berlin", CustomerId = new FilterValue<int?>(42, FilterMode.Exclude) },
				FilterCategories = new Dictionary<VehicleClasses, List<string>> { { VehicleClasses.Car, new List<string> { "Limousine" } } },
			};
			// Models, features and full-text items are collections filled after the initializer,
			// each with one entry picked by display name.
			f.NewModels = new List<ModelWrapper> { new ModelWrapper { NEWModel = model, DisplayName = model.DisplayValue, IsChecked = true } };
			f.Features.Add(MobileLookupEnum.Fuels, lookUp.GetFuels().Where(x => x.DisplayName == "Diesel").ToList());
			f.Features.Add(MobileLookupEnum.Gears, lookUp.GetGears().Where(x => x.DisplayName == "Automatik").ToList());
			f.VolltextItemList.Add(new FullTextSearchItem { SearchType = SearchType.Features, IncludeType = IncludeType.Exclude, Content = "golf", AndOrType = AndOrType.Or });
			return f;
		}

		/// <summary>
		/// Each call makes a new repository, so two stores in one test never share filters.
		/// </summary>
		private static FilterContainerRepository Store(params FilterContainer[] filters)
		{
			var repo = new FilterContainerRepository();
			repo.InsertList(filters.ToList(), false);
			return repo;
		}

		/// <summary>
		/// Every call overwrites the same file and returns its text. Comparing these strings is how
		/// the tests check that every field survived.
		/// </summary>
		private static string PlainXml(FilterContainerRepository repo)
		{
			Assert.True(repo.SaveToXmlUncrypted());
			return File.ReadAllText(XmlPath);
		}

		[Fact]
		public void SaveToXml_WritesTheEncryptedStoreThatLoadFromXmlReadsBackWithEveryField()
		{
			var saved = Store(FullFilter("Kombi Diesel"));
			string expected = PlainXml(saved);
			// Removes the export so that only the encrypted file is left on disk to load from.
			File.Delete(XmlPath);

			Assert.True(saved.SaveToXml());
			// The filter name must not appear as plain text in the encrypted file.
			Assert.DoesNotContain("Kombi Diesel", File.ReadAllText(DfgPath));
			var loaded = new FilterContainerRepository();
			Assert.True(loaded.LoadFromXml(DfgPath));

			FilterContainer f = loaded.GetFilterList().Single();
			Assert.Equal(saved.GetFilterList()[0].FilterId, f.FilterId);
			Assert.Equal("BMW", f.SelectedMake.DisplayValue);
			Assert.Equal("320d", f.NewModels.Single().NEWModel.DisplayValue);
			Assert.Equal(42, f.Seller.CustomerId.Value);
			// Exporting the loaded store must give the same text as exporting the saved one, which
			// covers the fields not asserted one by one.
			Assert.Equal(expected, PlainXml(loaded));
		}

		[Fact]
		public void LoadFilter_PicksTheCurrentStoreOverBackupsAndPlainFiles()
		{
			// Three candidates are set up: the current encrypted store named 'aktuell', a plain
			// export named 'export', and a backup-named .dfg file whose content is not a saved
			// store.
			Assert.True(Store(FullFilter("aktuell")).SaveToXml());
			Store(FullFilter("export")).SaveToXmlUncrypted();
			File.WriteAllText(AppPaths.FilterPathWithFile("Autoreader_2020-01-01_120000", "dfg"), "kaputt");
			bool asked = false;
			// LoadFilter runs on an STA thread with a real form. A timer answers any visible modal
			// dialog with No and records that one was shown, so a question cannot block the test.
			Action loadFilter = () => TestSupport.RunSta(() =>
			{
				using (var form = new MainForm())
				using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
				{
					// A backup question is answered No, as a user keeping the current file would.
					timer.Tick += delegate
					{
						foreach (var box in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Where(f => f.Visible && f.Modal).ToList())
						{
							asked = true;
							box.DialogResult = System.Windows.Forms.DialogResult.No;
						}
					};
					timer.Start();
					TestSupport.Call(form, "LoadFilter");
				}
			});
			loadFilter();
			// With the current .dfg present, it is chosen over both the backup and the plain
			// export.
			Assert.Equal("aktuell", Carbon.Storage.Repositories.Filter.GetFilterList().Single().Filtername);

			// With no .dfg left, the current filter.xml is loaded without a backup question.
			foreach (string dfg in Directory.GetFiles(AppPaths.FilterPath, "*.dfg")) File.Delete(dfg);
			loadFilter();
			Assert.False(asked);
			Assert.Equal("export", Carbon.Storage.Repositories.Filter.GetFilterList().Single().Filtername);
		}

		[Fact]
		public void LoadFromXmlAppend_AddsThePlainExportWithNewIds()
		{
			// Two exported filters are appended to a store that already holds copies with the same
			// ids. The imported ones must get fresh ids: four distinct ids, each name twice.
			var exported = Store(FullFilter("A"), FullFilter("B"));
			exported.SaveToXmlUncrypted();
			var repo = Store(exported.GetFilterListAsCopy().ToArray());

			Assert.True(repo.LoadFromXml(XmlPath, true));

			Assert.Equal(4, repo.GetFilterCount());
			Assert.Equal(4, repo.GetFilterList().Select(f => f.FilterId).Distinct().Count());
			Assert.Equal(new[] { "A", "A", "B", "B" }, repo.GetFilterList().Select(f => f.Filtername).OrderBy(n => n));
			// The renumbering leaves the store flagged for resaving.
			Assert.True(repo.RepositoryNeedsResave);
		}

		[Fact]
		public void LoadFromXml_UpgradesAnOldFilterFile()
		{
			// An old-format file: categories, fuels, full text and models are given as text. One
			// category and one model are unknown, and the second filter's make is given as a
			// numeric key.
			File.WriteAllText(XmlPath, @"<AutoreaderClassicNetFilter Version=""1.4"">
  <filter><FilterIndex>11</FilterIndex><FilterName>alt</FilterName><Kategorien>Limousine, Kombi, Panzer</Kategorien>
    <MarketKeyFuels><FuelData display=""Diesel"">DIESEL</FuelData></MarketKeyFuels>
    <Volltext>0;1;golf;0;2;0;diesel;1</Volltext>
    <Marke>BMW</Marke><Modelle>318i, 3er  (alle Modelle), Zeppelin</Modelle></filter>
  <filter><FilterIndex>12</FilterIndex><Marke>1100</Marke></filter>
</AutoreaderClassicNetFilter>");
			var repo = new FilterContainerRepository();

			Assert.True(repo.LoadFromXml(XmlPath));

			FilterContainer f = repo.GetFilterByFilterId(11);
			// The unknown category is dropped, leaving two car categories, each with its own
			// feature wrapper.
			Assert.Equal(new[] { "Limousine", "Kombi" }, f.FilterCategories[VehicleClasses.Car]);
			Assert.Equal(2, f.FilterCategoryFeatureWrapperGroup[VehicleClasses.Car].FeatureWrappers.Count);
			Assert.Equal("Diesel", f.Features[MobileLookupEnum.Fuels].Single().DisplayName);
			// The test expects the full-text string to become two items, in order, with these
			// contents, include types and and/or types.
			Assert.Equal(new[] { "golf:Exclude:And", "diesel:Include:Or" }, f.VolltextItemList.Select(i => i.Content + ":" + i.IncludeType + ":" + i.AndOrType));
			Assert.Equal("BMW", f.SelectedMake.DisplayValue);
			// The expected list keeps the given and unknown names and holds further models where
			// the all-models entry stood.
			Assert.Equal(new[] { "318i", "320d", "330i", "Zeppelin" }, f.NewModels.Select(m => m.DisplayName));
			// The numeric make key resolves through the lookup to a make.
			Assert.Equal("Audi", repo.GetFilterByFilterId(12).SelectedMake.DisplayValue);
			Assert.True(repo.RepositoryNeedsResave);
		}

		[Fact]
		public void StoreOperations_InsertUpdateDeleteGetAndSort()
		{
			// Priorities and names are chosen so the sort is visible: lower priority first, then
			// name, giving z, a, b.
			var repo = new FilterContainerRepository();
			var a = new FilterContainer { Filtername = "b", FilterPriority = 2 };
			var b = new FilterContainer { Filtername = "a", FilterPriority = 2 };
			var c = new FilterContainer { Filtername = "z", FilterPriority = 0 };
			repo.Insert(a, false);
			repo.Insert(b, false);
			// Only this insert passes true, and afterwards the encrypted file exists.
			repo.Insert(c, true);
			Assert.True(File.Exists(DfgPath));
			Assert.NotEqual(0, a.FilterId);
			Assert.Equal(3, new[] { a.FilterId, b.FilterId, c.FilterId }.Distinct().Count());
			// IsFilterIdUnique is false for an id in use and true again once that filter is
			// deleted.
			Assert.False(repo.IsFilterIdUnique(a.FilterId));
			Assert.Same(b, repo.GetFilterByFilterId(b.FilterId));
			Assert.Equal(new[] { "z", "a", "b" }, repo.GetSortedFilterClassList().Select(f => f.Filtername));

			var a2 = new FilterContainer { Filtername = "a2" };
			// Update puts the new object in place of the old one and gives it the old id.
			repo.Update(a, a2);
			Assert.Equal(a.FilterId, a2.FilterId);
			Assert.Same(a2, repo.GetFilterByFilterId(a.FilterId));
			Assert.Equal("a2", repo.GetFilternameBy(a.FilterId));

			repo.Delete(a2);
			Assert.Null(repo.GetFilterByFilterId(a.FilterId));
			Assert.True(repo.IsFilterIdUnique(a.FilterId));
			Assert.Equal(new[] { "z", "a" }, repo.GetSortedFilterClassList().Select(f => f.Filtername));
		}

		[Fact]
		public void Insert_GivesASecondFilterWithTheSameIdANewOne()
		{
			// When the id is already taken, the first filter keeps it and the second is
			// renumbered.
			var repo = new FilterContainerRepository();
			var a = new FilterContainer { FilterId = 42 };
			var b = new FilterContainer { FilterId = 42 };
			repo.InsertList(new List<FilterContainer> { a }, false);
			repo.Insert(b, false);
			Assert.Equal(42, a.FilterId);
			Assert.NotEqual(42, b.FilterId);
		}

		[Fact]
		public void Copies_AreNewObjectsWithTheSameValues()
		{
			FilterContainer original = FullFilter("Kopie");
			original.doFilterBCA = true;
			original.LastVehicleSucessfullFiltered = null; // a running figure of the filter, not part of a copy
			var repo = Store(original);
			// The expected text is taken once. The list copy and GetAsCopy must each reproduce it
			// exactly.
			string expected = PlainXml(repo);

			List<FilterContainer> copies = repo.GetFilterListAsCopy();
			Assert.NotSame(original, copies[0]);
			Assert.Equal(expected, PlainXml(Store(copies[0])));
			Assert.Equal(expected, PlainXml(Store(original.GetAsCopy())));
			// The copy constructor is checked only for the flag set above and the creation date.
			var constructed = new FilterContainer(original);
			Assert.True(constructed.doFilterBCA);
			Assert.Equal(original.CreationDate, constructed.CreationDate);
		}

		[Fact]
		public void LoadFromXml_KeepsIdsOnASecondLoadAndGivesMissingOnesNew()
		{
			// One filter has id 5, two have no id, and one has id 6 with its make given only as a
			// key attribute.
			File.WriteAllText(XmlPath, @"<AutoreaderCarbon Version=""1.8""><filter><FilterIndex>5</FilterIndex></filter>
  <filter><FilterName>ohne</FilterName></filter><filter><FilterName>ohne2</FilterName></filter>
  <filter><FilterIndex>6</FilterIndex><NewMake ASPublicApiKey=""6"" /></filter></AutoreaderCarbon>");
			var repo = new FilterContainerRepository();
			Assert.True(repo.LoadFromXml(XmlPath));
			// A second load of the same file must not add filters: the count stays four, given ids
			// are kept, and the filters without one get nonzero, distinct ids.
			Assert.True(repo.LoadFromXml(XmlPath));

			Assert.Equal(4, repo.GetFilterCount());
			Assert.NotNull(repo.GetFilterByFilterId(5));
			Assert.Equal("Audi", repo.GetFilterByFilterId(6).SelectedMake.DisplayValue);
			List<int> ids = repo.GetFilterList().Select(f => f.FilterId).ToList();
			Assert.DoesNotContain(0, ids);
			Assert.Equal(4, ids.Distinct().Count());
		}

		[Fact]
		public void LoadFromXml_ReadsAFileWithoutVersionAndSkipsAnUnknownCategoryClass()
		{
			// A file without a Version attribute; its second category class is not a known vehicle
			// class and is skipped.
			File.WriteAllText(XmlPath, @"<AutoreaderCarbon><filter><FilterIndex>7</FilterIndex><FilterName>ohne Version</FilterName>
  <FilterCategories><Class Value=""Car""><InternalKey Value=""Kombi"" /></Class><Class Value=""Panzer""><InternalKey Value=""Kombi"" /></Class></FilterCategories></filter></AutoreaderCarbon>");
			var repo = new FilterContainerRepository();

			Assert.True(repo.LoadFromXml(XmlPath));

			FilterContainer f = repo.GetFilterByFilterId(7);
			Assert.Equal("ohne Version", f.Filtername);
			Assert.Equal(new[] { VehicleClasses.Car }, f.FilterCategories.Keys.ToArray());
			Assert.Equal(new[] { "Kombi" }, f.FilterCategories[VehicleClasses.Car]);
		}
	}
}
