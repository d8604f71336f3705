/*
 * Drives the main form's filter list through reflection. Each test gets a fresh MainForm and a
 * store holding two filters, then calls the form's private handlers for create, edit, delete,
 * colouring and activation. It then reads the form's private controls to check the list rows, the
 * active-count label, the details grid and the shared Filter store. The constructor clears the
 * store, inserts the two filters, creates the list's handle and initializes the details controller
 * before filling the list. Dispose clears the store again and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Forms;
using Carbon.Import;
using Carbon.Storage;
using Carbon.UserControls;
using Carbon.Views.List.Filter;
using Carbon.WPF_FilterInput.ViewModels;
using Xunit;
using Filter = Carbon.Storage.Repositories.Filter;

namespace Carbon.Tests
{
	/// <summary> The filter list, details panel, editor entry, delete, colouring and activation on a built MainForm (behind the logon). </summary>
	public class FilterListTests : IDisposable
	{
		private readonly MainForm form = new MainForm();
		/// <summary>
		/// The Guid keeps the names unique between runs, and the 'aa' and 'zz' prefixes give the
		/// row order the tests expect, with bmw first. This filter starts inactive, so one of the
		/// two filters is active.
		/// </summary>
		private readonly FilterContainer audi = new FilterContainer { Filtername = "zz Audi " + Guid.NewGuid(), Make = "Audi", IsActive = false };
		private readonly FilterContainer bmw = new FilterContainer { Filtername = "aa BMW " + Guid.NewGuid(), Make = "BMW" };

		public FilterListTests()
		{
			// Clears whatever earlier tests stored but keeps the form, so the list shows only
			// these two filters.
			Dispose(false);
			Filter.InsertList(new List<FilterContainer> { audi, bmw }, false);
			// Selection needs the list's window handle; creating it does not run the form's Load.
			Assert.NotEqual(IntPtr.Zero, List.Handle);
			// What OnMainFormLoad does after the logon for the details panel.
			Get<Carbon.Controllers.MainFilterDetailsController>("mainFilterDetailsController").Initialize();
			// Fills the list from the store, which the form's Load would otherwise do; every item
			// index in the tests refers to this fill.
			Call("UpdateFilterListView");
		}

		public void Dispose() => Dispose(true);

		/// <summary> Empties the store (other tests may have left filters in it) and, at the end, closes the form. </summary>
		private void Dispose(bool disposeForm)
		{
			// ToList takes a snapshot first, so deleting does not change the sequence being
			// walked.
			foreach (var filter in Filter.GetFilterList().ToList())
			{
				Filter.Delete(filter);
			}
			if (disposeForm) form.Dispose();
		}

		/// <summary>
		/// GetField returns null for an unknown name, so a misspelt field name ends in a
		/// NullReferenceException rather than a clear failure.
		/// </summary>
		private T Get<T>(string name) => (T) typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		/// <summary>
		/// An exception thrown inside the invoked method reaches the test wrapped in a
		/// TargetInvocationException.
		/// </summary>
		private object Call(string name, params object[] args) => typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		private ListView List => Get<ListView>("filterListView");
		/// <summary>
		/// Casts every row, so the list is expected to hold only FilterListItem rows; the order is
		/// the display order.
		/// </summary>
		private List<FilterListItem> Items => List.Items.Cast<FilterListItem>().ToList();

		[Fact]
		public void ListAndDetailsShowTheStoredFilters()
		{
			// Row 0 shows the make in the 'Marke' column, and only that filter is ticked, which
			// gives 1 of 2 active in the label.
			Assert.Equal(new[] { bmw, audi }, Items.Select(i => i.GetFilterContainer()));
			Assert.Equal(new[] { true, false }, Items.Select(i => i.Checked));
			Assert.Equal("BMW", Items[0].SubItems["Marke"].Text);
			Assert.Equal(" Filter (1 von 2 aktiv)", Get<Label>("filterLabel").Text);

			// Selecting the second row loads that filter into the details grid, whose first cell
			// holds the filter name.
			Items[1].Selected = true;
			var grid = Get<FilterDetailsUserControl>("filterDetailsUserControl").dataGridView_Filterdetails;
			Assert.Equal(audi.Filtername, grid.Rows[0].Cells[0].Value);

			// Ticking the box activates the filter and updates the count.
			Items[1].Checked = true;
			Assert.True(audi.IsActive);
			Assert.Equal(" Filter (2 von 2 aktiv)", Get<Label>("filterLabel").Text);
		}

		[Fact]
		public void CreateAndEditGoThroughTheEditorIntoTheStore()
		{
			// Stands in for the editor dialog: the delegate fills the view model and returns
			// Save's result, so the form proceeds as if the user confirmed.
			form.filterEditor = vm =>
			{
				vm.Filtername = "Neu " + bmw.Filtername;
				var car = vm.Categories.Classes.Single(c => c.Group.VehicleClass == MobileLookupData.Enums.VehicleClasses.Car);
				car.IsChecked = true;
				car.Categories.Single(c => c.DisplayName == "Kombi").IsChecked = true;
				vm.FeatureLists[MobileLookupData.Enums.MobileLookupEnum.ExteriorColors].Single(f => f.DisplayName == "Rot").IsChecked = true;
				return vm.Save();
			};
			Call("CreateFilter");
			// Single fails unless the create stored exactly one filter with that name, and that
			// filter must also be the list's selection.
			var created = Filter.GetFilterList().Single(f => f.Filtername == "Neu " + bmw.Filtername);
			Assert.Same(created, ((FilterListItem) List.SelectedItems[0]).GetFilterContainer());
			// The details panel shows the new filter's categories (row 5) and colour (row 20).
			var grid = Get<FilterDetailsUserControl>("filterDetailsUserControl").dataGridView_Filterdetails;
			Assert.Contains("Kombi", (string) grid.Rows[5].Cells[0].Value);
			Assert.Equal("Rot", grid.Rows[20].Cells[0].Value);

			form.filterEditor = vm => { vm.Filtername = "Umbenannt"; return vm.Save(); };
			// Editing stores a new object under the same FilterId, so the old instance leaves the
			// store. The list still has three rows: the two setup filters plus the created one.
			Call("EditFilter", bmw);
			var edited = Filter.GetFilterByFilterId(bmw.FilterId);
			Assert.Equal("Umbenannt", edited.Filtername);
			Assert.DoesNotContain(bmw, Filter.GetFilterList());
			Assert.Equal(3, List.Items.Count);

			// A cancelled edit changes nothing.
			form.filterEditor = vm => { vm.Filtername = "Verworfen"; return false; };
			Call("EditFilter", audi);
			Assert.Same(audi, Filter.GetFilterByFilterId(audi.FilterId));
			Assert.StartsWith("zz Audi", audi.Filtername);
		}

		[Fact]
		public void DeleteColourAndActivateAll()
		{
			// Selects the filter about to be deleted, so the test can check afterwards that the
			// details grid was emptied.
			Items[1].Selected = true;
			var grid = Get<FilterDetailsUserControl>("filterDetailsUserControl").dataGridView_Filterdetails;
			Assert.Equal(audi.Filtername, grid.Rows[0].Cells[0].Value);
			Call("DeleteFilter", audi);
			Assert.DoesNotContain(audi, Filter.GetFilterList());
			Assert.Single(Items);
			// Nothing is selected now: the details panel no longer shows the deleted filter.
			Assert.Empty(List.SelectedItems);
			Assert.Equal("", grid.Rows[0].Cells[0].Value);

			// The colouring flag is a shared config setting, so it is saved here and restored in
			// finally to leave other tests unaffected.
			bool coloring = AppsConfig.IsFilterColoringActive;
			try
			{
				AppsConfig.IsFilterColoringActive = false;
				// The first click turns colouring on and paints the row in the filter's colour.
				// The second click turns it off, after which the filter's colour reads white.
				Call("OnColorAllFilterMenuItemClick");
				Assert.True(AppsConfig.IsFilterColoringActive);
				Assert.Equal(bmw.FilterColor, Items[0].BackColor);
				Call("OnColorAllFilterMenuItemClick");
				Assert.Equal(Color.White, bmw.FilterColor);
			}
			finally
			{
				AppsConfig.IsFilterColoringActive = coloring;
			}

			// Deactivates every listed filter, then activates them all again; the filter object
			// and the row's checkbox both follow.
			Call("SetFilterChecked", false);
			Assert.False(bmw.IsActive);
			Assert.False(Items[0].Checked);
			Call("SetFilterChecked", true);
			Assert.True(Items[0].Checked);
		}

		[Fact]
		public void PlatinumImportReadsAFilterFile()
		{
			// Writes the store to the encrypted file and imports a temporary copy of it, so the
			// importer reads that format without touching the live file.
			Filter.SaveToXml();
			string copy = Path.Combine(Path.GetTempPath(), "platinum_" + Guid.NewGuid() + "." + FilterContainerRepository.CRYPT_DATA_FILE_END);
			File.Copy(AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END), copy);
			try
			{
				var imported = new PlatinumImporter().Import(copy);
				// Names are compared sorted, since the test does not fix the import order.
				Assert.Equal(new[] { audi.Filtername, bmw.Filtername }.OrderBy(x => x), imported.Select(f => f.Filtername).OrderBy(x => x));
			}
			finally
			{
				File.Delete(copy);
			}
		}
	}
}
