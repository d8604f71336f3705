/*
 * Drives the settings window and the screens linked to it through reflection, and checks what each
 * change does to the configuration in memory and on disk. Small helpers read private fields, call
 * private methods by name and parameter count, read or write a setting named as "Class.member",
 * open the window on a page by its title, and press OK. Most tests open a page, change a control,
 * press OK and check the setting. They then reload the config file, or reopen the window and close
 * it without OK, to show that the saved value holds. Each test captures the settings it touches
 * and writes them back in a finally block, because the configuration is global.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.Controllers;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Forms;
using Carbon.Logger;
using Carbon.Net_SelfRead;
using Carbon.OptionWindow;
using Carbon.Storage;
using Carbon.Storage.Repositories;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	/// <summary> The settings window (issue 4): pages, OK/Cancel/restart, locations, block list, sounds, columns. </summary>
	public class SettingsTests
	{
		/// <summary>
		/// Includes public and non-public, instance and static members, so the same helpers serve
		/// forms, pages and the static config classes.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		private static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		private static object Call(object owner, string name, params object[] args)
		{
			// Takes the first method with this name and the given number of arguments, so
			// overloads are told apart only by their parameter count.
			return owner.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);
		}

		/// <summary> A setting by "AppsConfig.x", "ViewConfig.x" or "Pricing.x". </summary>
		private static object Setting(string path, object value = null)
		{
			// For example, "Pricing.ZipCode" splits into the class Pricing and the member ZipCode;
			// only the first two parts are used.
			string[] parts = path.Split('.');
			// Only Pricing has an instance owner, taken from AppsConfig.Pricing; members of the
			// other two classes are accessed as statics with a null owner.
			object owner = parts[0] == "Pricing" ? AppsConfig.Pricing : null;
			Type type = parts[0] == "Pricing" ? typeof(PricingConfig) : parts[0] == "ViewConfig" ? typeof(ViewConfig) : typeof(AppsConfig);
			FieldInfo field = type.GetField(parts[1], Any);
			PropertyInfo property = type.GetProperty(parts[1], Any);
			// A null value means read only, so this helper cannot set a setting to null; the
			// member is read back after any write.
			if (value != null)
			{
				// A field takes precedence; the property is used only when no field has the name.
				if (field != null) field.SetValue(owner, value); else property.SetValue(owner, value);
			}
			return field != null ? field.GetValue(owner) : property.GetValue(owner);
		}

		/// <summary> Opens the settings window (not modal) on a page; the page loads when shown. </summary>
		private static SettingsForm Open(string title, out Control page)
		{
			var form = new SettingsForm();
			// Show, unlike ShowDialog, returns at once so the test thread can keep driving the
			// window. The DoEvents call after selecting the page lets the page load.
			form.Show();
			ListBox pages = Get<ListBox>(form, "pageListBox");
			// The page list's items are the page controls themselves, found by their Text.
			page = pages.Items.Cast<Control>().First(p => p.Text == title);
			pages.SelectedItem = page;
			Application.DoEvents();
			return form;
		}

		private static void Ok(SettingsForm form)
		{
			// Runs the OK handler directly and then closes the form explicitly.
			Call(form, "OnOkButtonClick", null, EventArgs.Empty);
			form.Close();
		}

		private static void Change(Control control, string text, bool check)
		{
			// Check boxes and radio buttons take the bool, and every other control takes the text.
			if (control is CheckBox) ((CheckBox)control).Checked = check;
			else if (control is RadioButton) ((RadioButton)control).Checked = check;
			else control.Text = text;
		}

		/// <summary>
		/// Each row gives a page title, a control on it, the setting it shows and, for a text
		/// control, a new text. A null text means a check control whose bool is flipped. One row
		/// checks loading, OK, persistence and closing without OK.
		/// </summary>
		[Theory]
		[InlineData("Allgemein", "loadsavefilteredcarsCheck", "AppsConfig.loadsavefilteredcars", null)]
		[InlineData("Darstellung", "showQuickBarCheckBox", "AppsConfig.showQuickBar", null)]
		[InlineData("Liste alle Fahrzeuge", "radioButton_nurUhrzeit", "ViewConfig.VehicleListsShowOnlyTime", null)]
		[InlineData("Filtertreffer-Verwaltung", "checkBox_FilterDetailsAktivieren", "AppsConfig.isActiveFilterDetails", null)]
		[InlineData("Parkplatz", "activeFahrzeugdetailsCheck", "AppsConfig.activeFahrzeugdetailsParkplatz", null)]
		[InlineData("Börsen", "NurFzDeutschlandCheck", "AppsConfig.ReadOnlyGermanVehicles", null)]
		[InlineData("Duplikatfilterung", "checkBox_ActiveDuplicateFilter", "AppsConfig.activeDuplicateFilter", null)]
		[InlineData("Anbietersperre", "check_ActiveAnbietersperre", "AppsConfig.activeAnbietersperre", null)]
		[InlineData("Eigene Standorte", "routeDBCheckBox", "AppsConfig.RouteDB", null)]
		[InlineData("Sound und Ballon", "check_BallonAktivieren", "AppsConfig.ballonActive", null)]
		[InlineData("E-Mail", "txt_port", "AppsConfig.email_serverport", "2525")]
		[InlineData("Browser", "dealerDetailsCheckbox", "AppsConfig.OpenDealerDetailsPage", null)]
		[InlineData("Einpreisung", "zipCodeTextBox", "Pricing.ZipCode", "12345")]
		[InlineData("Einpreisung (Erweitert)", "includeFeaturesForPricingCheckBox", "Pricing.IncludeFeaturesForPricing", null)]
		[InlineData("Bestandssuche", "IsVehicleReloadActiveCheckBox", "AppsConfig.IsReadInventoryActiveOnStart", null)]
		[InlineData("Erweitert", "showVehicleCounterCheckBox", "AppsConfig.ShowVehiclesCounter", null)]
		[InlineData("Protokollierung", "logSocketsConnectionCheckBox", "AppsConfig.LogSocketsConnection", null)]
		public void EveryPageLoadsTakesAChangeOnOkKeepsItAcrossARestartAndIgnoresCancel(string title, string controlName, string setting, string text)
		{
			object old = Setting(setting);
			try
			{
				Control page;
				SettingsForm form = Open(title, out page);
				Control control = Get<Control>(page, controlName);
				// Reads the control the way it shows the value, Checked for check controls and
				// Text otherwise, so it compares with the boxed setting.
				object loaded = control is CheckBox ? (object)((CheckBox)control).Checked : control is RadioButton ? (object)((RadioButton)control).Checked : control.Text;
				Assert.Equal(old, loaded);
				// A setting that was true is expected to be false after OK, and a text row expects
				// its given text, for example "2525" for the mail port.
				object changed = text ?? (object)!(bool)old;
				Change(control, text, text == null && !(bool)old);
				Ok(form);
				Assert.Equal(changed, Setting(setting));

				// Puts the old value back in memory only and then loads the file, so getting the
				// changed value back shows OK saved it.
				Setting(setting, old);
				Assert.True(AppsConfig.Load());
				Assert.Equal(changed, Setting(setting));

				// Reopening the window, changing the control back and closing without OK must
				// leave the saved change in place.
				form = Open(title, out page);
				Change(Get<Control>(page, controlName), old.ToString(), text == null && (bool)old);
				form.Close();
				Assert.Equal(changed, Setting(setting));
			}
			finally
			{
				// The old value is saved again here, because OK already wrote the change to disk.
				Setting(setting, old);
				AppsConfig.Save();
			}
		}

		[Theory]
		[InlineData("showAllVehiclesListRadioButton", DisplayVehicleListOptions.AllVehiclesList)]
		[InlineData("showFilterListRadioButton", DisplayVehicleListOptions.BothLists)]
		[InlineData("showOnlyFilteredVehiclesListRadioButton", DisplayVehicleListOptions.OnlyFilteredList)]
		public void ViewPageListChoiceLoadsAndIsKeptOnOk(string radio, DisplayVehicleListOptions lists)
		{
			DisplayVehicleListOptions old = AppsConfig.DisplayVehicleList;
			try
			{
				// The choice is set before the window opens, so the page shows it on load.
				AppsConfig.DisplayVehicleList = lists;
				Control page;
				SettingsForm form = Open("Darstellung", out page);
				Assert.True(Get<RadioButton>(page, radio).Checked);
				Ok(form);
				Assert.Equal(lists, AppsConfig.DisplayVehicleList);

				// Starts from another choice (OnlyFilteredList in place of BothLists, BothLists
				// otherwise) and then checks the radio by hand, so OK has a real change to save.
				AppsConfig.DisplayVehicleList = lists == DisplayVehicleListOptions.BothLists ? DisplayVehicleListOptions.OnlyFilteredList : DisplayVehicleListOptions.BothLists;
				form = Open("Darstellung", out page);
				Get<RadioButton>(page, radio).Checked = true;
				Ok(form);
				Assert.Equal(lists, AppsConfig.DisplayVehicleList);
			}
			finally
			{
				AppsConfig.DisplayVehicleList = old;
				AppsConfig.Save();
			}
		}

		[Fact]
		public void OkReportsAChangedSpiderRouteOnly()
		{
			bool old = AppsConfig.MobileOverSpider;
			try
			{
				Control page;
				SettingsForm form = Open("Erweitert", out page);
				Ok(form);
				// OK without a change does not report the spider route as changed.
				Assert.False(form.SpiderRouteChanged);
				form = Open("Erweitert", out page);
				// Flipping the mobile server box changes the route, while the proxy settings stay
				// unchanged.
				Get<CheckBox>(page, "useMobileServerCheckBox").Checked = !old;
				Ok(form);
				Assert.True(form.SpiderRouteChanged);
				Assert.False(form.ProxySettingsChanged);
			}
			finally
			{
				AppsConfig.MobileOverSpider = old;
				AppsConfig.Save();
			}
		}

		[Theory]
		[InlineData("Deutschland", "80331", true)]
		[InlineData("Deutschland", "8033", false)]
		[InlineData("Deutschland", "8O331", false)]
		[InlineData("Österreich", "1010", true)]
		public void EditWindowAcceptsFiveDigitGermanPostcodesOnly(string country, string zip, bool valid)
		{
			var window = new LocationContainerEditWindow(new LocationContainer { Country = country, ZipCode = zip });
			// The postcode is checked on exit. A German code needs five digits, so four digits or
			// a letter O in place of a zero fail, while the four-digit Austrian code passes.
			Assert.Equal(valid, (bool)Call(window, "IsZipCodeValidOnExit"));
		}

		[Fact]
		public void OwnLocationsAreAddedEditedDeletedAndSavedToLocationsXml()
		{
			bool warn = AppsConfig.ShowWarningsForVehicleDelete;
			string name = "i4 " + Guid.NewGuid().ToString("N").Substring(0, 6);
			var host = new Form();
			var windows = new List<LocationContainerEditWindow>();
			try
			{
				var page = new OptionenEigeneStandorteControl { DefaultRadius = "50" };
				host.Controls.Add(page);
				host.Show();
				// The lambda fills in and confirms the edit window once it is shown, and check is
				// called after the click that opens it.
				Action check = TestSupport.WhenShown<LocationContainerEditWindow>(window =>
				{
					windows.Add(window);
					Get<TextBox>(window, "descriptionTextBox").Text = name;
					Get<TextBox>(window, "zipTextBox").Text = "80331";
					// Validation fills in the city for the postcode before OK is pressed.
					window.ValidateChildren();
					Assert.Equal("München", Get<TextBox>(window, "cityTextBox").Text);
					Get<Button>(window, "okButton").PerformClick();
				});
				Get<Button>(page, "newLocationButton").PerformClick();
				check();
				// Single fails if the name appears twice, which is why the name carries a GUID
				// suffix.
				ListViewItem item = page.locationsListView.Items.Cast<ListViewItem>().Single(i => i.Text == name);

				check = TestSupport.WhenShown<LocationContainerEditWindow>(window =>
				{
					windows.Add(window);
					Get<TextBox>(window, "streetTextBox").Text = "Marienplatz 1";
					Get<Button>(window, "okButton").PerformClick();
				});
				item.Selected = true;
				Get<Button>(page, "editButton").PerformClick();
				check();
				// Sub item 4 of the row shows the street.
				Assert.Equal("Marienplatz 1", item.SubItems[4].Text);
				// Both dialogs are disposed once closed.
				Assert.Equal(2, windows.Count(w => w.IsDisposed));
				// Writes locations.xml because the page has changes, and afterwards the change
				// flag is cleared.
				page.SaveLocationsIfNeeded();
				Assert.False(page.LocationsHaveChanges);
				string xml = File.ReadAllText(AppPaths.ConfigPathWithFile("locations", "xml"));
				Assert.Contains(name, xml);
				// Reloading the repository from the file shows that the description, city and
				// street were all saved.
				LocationsRepository.Load();
				Assert.Contains(LocationsRepository.GetAll(), l => l.Description == name && l.City == "München" && l.Street == "Marienplatz 1");

				// A new page loads the saved list, as it would when the settings window opens
				// again.
				page = new OptionenEigeneStandorteControl { DefaultRadius = "50" };
				host.Controls.Add(page);
				page.Show();
				Application.DoEvents();
				// With delete warnings off, the delete runs without a warning.
				AppsConfig.ShowWarningsForVehicleDelete = false;
				page.locationsListView.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
				Call(page, "DeleteSelectedLocation");
				page.SaveLocationsIfNeeded();
				LocationsRepository.Load();
				Assert.DoesNotContain(LocationsRepository.GetAll(), l => l.Description == name);
			}
			finally
			{
				AppsConfig.ShowWarningsForVehicleDelete = warn;
				host.Close();
			}
		}

		[Fact]
		public void EmptiedRadiusBoxFallsBackToFiftyKilometres()
		{
			var page = new OptionenEigeneStandorteControl { DefaultRadius = "100" };
			// With no selection the box holds no value, and leaving it sets the default radius to
			// 50 even though it was 100 before.
			Get<ComboBox>(page, "ambitComboBox").SelectedIndex = -1;
			Call(page, "OnAmbitComboBoxLeave", null, EventArgs.Empty);
			Assert.Equal("50", page.DefaultRadius);
		}

		[Fact]
		public void SellerBlockListIsAddedChangedDeletedAndSavedOnOkOnly()
		{
			// Two unique entries make it possible to check the shared block list file by its
			// content.
			string first = "i4 first " + Guid.NewGuid().ToString("N"), second = "i4 second " + Guid.NewGuid().ToString("N");
			Control page;
			SettingsForm form = Open("Anbietersperre", out page);
			TextBox text = Get<TextBox>(page, "textBox_anbietertext");
			ListView list = ((OptionenAnbietersperreControl)page).listView_anbietertexte;
			text.Text = first;
			Call(page, "button_hinzufuegen_Click", null, EventArgs.Empty);
			text.Text = second;
			Call(page, "button_hinzufuegen_Click", null, EventArgs.Empty);
			// A change applies to the selected row and uses the text box's new content.
			list.Items.Cast<ListViewItem>().Single(i => i.Text == first).Selected = true;
			text.Text = first + " changed";
			Call(page, "button_aendern_Click", null, EventArgs.Empty);
			list.SelectedItems.Clear();
			list.Items.Cast<ListViewItem>().Single(i => i.Text == second).Selected = true;
			Call(page, "button_loeschen_Click", null, EventArgs.Empty);
			Ok(form);
			// Reading the block list file back shows that OK saved both the change and the delete.
			Assert.True(SellerBlackListRepository.load_from_file());
			Assert.Contains(first + " changed", SellerBlackListRepository.AnbietersperreList);
			Assert.DoesNotContain(second, SellerBlackListRepository.AnbietersperreList);

			// A delete in a reopened window that is closed without OK does not reach the list.
			form = Open("Anbietersperre", out page);
			list = ((OptionenAnbietersperreControl)page).listView_anbietertexte;
			list.Items.Cast<ListViewItem>().Single(i => i.Text == first + " changed").Selected = true;
			Call(page, "button_loeschen_Click", null, EventArgs.Empty);
			form.Close();
			Assert.Contains(first + " changed", SellerBlackListRepository.AnbietersperreList);
		}

		[Fact]
		public void TestSoundPlaysThePickedToneAndANewToneGoesToTheFiltersWithTheOldOne()
		{
			string tone = "i4_" + Guid.NewGuid().ToString("N") + ".wav";
			// The current tone is referred to by its file name in the sounds folder, while the
			// picked tone is a full path in the temp folder.
			string picked = Path.Combine(Path.GetTempPath(), tone);
			string oldTone = AppsConfig.sound_tone;
			bool device = AppsConfig.SoundDeviceFound;
			var lines = new List<string>();
			Action<string> log = l => lines.Add(l);
			var withOld = new FilterContainer { FilterSound = tone };
			var other = new FilterContainer { FilterSound = "other.wav" };
			// A 44-byte placeholder makes the tone exist in the sounds folder when the page loads.
			// It is deleted before playing, so the player logs the missing path.
			File.WriteAllBytes(AppPaths.SoundsPath + tone, new byte[44]);
			ErrorLogging.GetInstance().LineWritten += log;
			try
			{
				// With a sound device flagged, the page's sound controls are usable.
				AppsConfig.SoundDeviceFound = true;
				AppsConfig.sound_tone = tone;
				// withOld uses the current tone and other does not, so updating filters that have
				// the old sound must change withOld only.
				Filter.InsertList(new List<FilterContainer> { withOld, other }, false);
				Control page;
				SettingsForm form = Open("Sound und Ballon", out page);
				Assert.Equal(tone, Get<ComboBox>(page, "comboBox_Tone").SelectedItem);
				File.Delete(AppPaths.SoundsPath + tone);
				Call(page, "btn_sound_play_Click", null, EventArgs.Empty);
				Assert.Contains(lines, l => l.Contains("Datei fehlt: " + AppPaths.SoundsPath + tone));

				// What the file dialog's OK does: the picked file is added to the tones and selected.
				// It is missing too, so the player logs the path it was handed.
				ComboBox tones = Get<ComboBox>(page, "comboBox_Tone");
				// Items.Add returns the new item's index, which is then selected.
				tones.SelectedIndex = tones.Items.Add(picked);
				Call(page, "btn_sound_play_Click", null, EventArgs.Empty);
				Assert.Contains(lines, l => l.Contains("Datei fehlt: " + picked));
				CheckBox update = Get<CheckBox>(page, "checkBox_UpdateFilterSound");
				// The update box is enabled once a tone different from the current one is
				// selected.
				Assert.True(update.Enabled);
				update.Checked = true;
				Get<RadioButton>(page, "radioButton_UpdateFilterSound_WithOldSound").PerformClick();
				Ok(form);
				Assert.Equal(picked, AppsConfig.sound_tone);
				Assert.Equal(picked, withOld.FilterSound);
				Assert.Equal("other.wav", other.FilterSound);
				// A hit of that filter plays the picked file.
				lines.Clear();
				// A hit of withOld played by a main form logs the full picked path, so the filter
				// now uses the new tone.
				using (var main = new MainForm())
				{
					Call(main, "PlaySound", new CarContainer { FoundFromFilterSound = withOld.FilterSound });
				}
				Assert.Contains(lines, l => l.Contains("Datei fehlt: " + picked));
			}
			finally
			{
				ErrorLogging.GetInstance().LineWritten -= log;
				// The two filters are removed from the shared list here.
				Filter.GetFilterList().Remove(withOld);
				Filter.GetFilterList().Remove(other);
				AppsConfig.SoundDeviceFound = device;
				AppsConfig.sound_tone = oldTone;
				AppsConfig.Save();
			}
		}

		[Fact]
		public void BalloonPositionClickedInTheSettingsFromTheMainMenuIsKeptAndTheDialogDisposed()
		{
			int position = AppsConfig.ballonPosition;
			bool active = AppsConfig.ballonActive;
			SettingsForm shown = null;
			try
			{
				// Starts from position 1; clicking the bottom-left radio is expected to store 2.
				AppsConfig.ballonPosition = 1;
				AppsConfig.ballonActive = true;
				using (var main = new MainForm())
				{
					Action check = TestSupport.WhenShown<SettingsForm>(form =>
					{
						shown = form;
						ListBox pages = Get<ListBox>(form, "pageListBox");
						Control page = pages.Items.Cast<Control>().First(p => p.Text == "Sound und Ballon");
						pages.SelectedItem = page;
						Get<RadioButton>(page, "radio_Ballon_untenlinks").PerformClick();
						Assert.False(Get<RadioButton>(page, "radio_Ballon_untenrechts").Checked);
						((Button)form.AcceptButton).PerformClick();
					});
					// The menu item opens the settings window, and the handler above selects the
					// sound page, clicks the radio and confirms with the accept button.
					Get<ToolStripMenuItem>(main, "optionsMenuItem").PerformClick();
					check();
				}
				// The window is disposed once the menu command has returned.
				Assert.True(shown.IsDisposed);
				Assert.Equal(2, AppsConfig.ballonPosition);
				// Resetting the value in memory and then loading the file shows that 2 was saved.
				AppsConfig.ballonPosition = 1;
				Assert.True(AppsConfig.Load());
				Assert.Equal(2, AppsConfig.ballonPosition);
			}
			finally
			{
				AppsConfig.ballonPosition = position;
				AppsConfig.ballonActive = active;
				AppsConfig.Save();
			}
		}

		[Fact]
		public void SpeakerBoxIsDisabledWithoutASoundDevice()
		{
			bool device = AppsConfig.SoundDeviceFound;
			try
			{
				AppsConfig.SoundDeviceFound = false;
				Control page;
				SettingsForm form = Open("Sound und Ballon", out page);
				// Turning the sound box off and on again makes the page re-evaluate the speaker
				// box, which stays disabled without a device.
				Get<CheckBox>(page, "check_SoundAktivieren").Checked = false;
				Get<CheckBox>(page, "check_SoundAktivieren").Checked = true;
				Assert.False(Get<CheckBox>(page, "check_SoundLautsprecher").Enabled);
				form.Close();
			}
			finally
			{
				AppsConfig.SoundDeviceFound = device;
			}
		}

		[Fact]
		public void AllVehiclesColumnsAreShownMovedResizedResetAndApplied()
		{
			string old = ViewConfig.AllVehiclesListColumns, oldFiltered = ViewConfig.FilteredVehiclesListColumns;
			try
			{
				Control control;
				SettingsForm form = Open("Liste alle Fahrzeuge", out control);
				var page = (OptionenListeAlleFzControl)control;
				var controller = Get<ColumnsSettingsController>(form, "columnsController");
				// The layout is a semicolon-separated list of name|width|visible entries, for
				// example "kW|50|0" for the hidden kW column.
				Assert.Equal(ColumnsSettingsController.DefaultLayout, controller.Layout);
				// Items[2] is the vehicle column at its default width of 220. It is widened to
				// 300, moved one place up so it follows the first column, and kW is unchecked,
				// which gives the layout string below.
				page.ColumnsListView.Items[2].Selected = true;
				Assert.Equal(220, page.WidthNumericUpDown.Value);
				page.WidthNumericUpDown.Value = 300;
				page.PositionIncreaseButton.PerformClick();
				page.ColumnsListView.Items.Cast<ListViewItem>().Single(i => i.Text == "kW").Checked = false;
				string layout = "Gefunden|120|1;Fahrzeug|300|1;Börse|90|1;Preis|80|1;EZ|70|1;km|80|1;kW|50|0;PLZ / Ort|150|1;Filter|150|1";
				Assert.Equal(layout, controller.Layout);
				// Copies the layout to the filtered vehicles list as well, so OK saves it to both
				// settings.
				page.ApplyToFilteredVehiclesButton.PerformClick();
				Ok(form);
				Assert.Equal(layout, ViewConfig.AllVehiclesListColumns);
				Assert.Equal(layout, ViewConfig.FilteredVehiclesListColumns);

				// A list in the default column order, every column 60 wide. Apply moves column 2
				// to display index 1, sets its width to 300 and gives the hidden column 6 a width
				// of 0.
				var list = new ListView { View = View.Details };
				foreach (string name in new[] { "Gefunden", "Börse", "Fahrzeug", "Preis", "EZ", "km", "kW", "PLZ / Ort", "Filter" })
				{
					list.Columns.Add(name, 60);
				}
				ColumnsSettingsController.Apply(list, ViewConfig.AllVehiclesListColumns);
				Assert.Equal(1, list.Columns[2].DisplayIndex);
				Assert.Equal(300, list.Columns[2].Width);
				Assert.Equal(0, list.Columns[6].Width);

				form = Open("Liste alle Fahrzeuge", out control);
				// Reopening loads the saved layout, and the default button resets the controller
				// to the default layout.
				Assert.Equal(layout, Get<ColumnsSettingsController>(form, "columnsController").Layout);
				((OptionenListeAlleFzControl)control).DefaultButton.PerformClick();
				Assert.Equal(ColumnsSettingsController.DefaultLayout, Get<ColumnsSettingsController>(form, "columnsController").Layout);
				form.Close();
			}
			finally
			{
				ViewConfig.AllVehiclesListColumns = old;
				ViewConfig.FilteredVehiclesListColumns = oldFiltered;
				AppsConfig.Save();
			}
		}

		[Theory]
		[InlineData(DisplayVehicleListOptions.OnlyFilteredList, true, false)]
		[InlineData(DisplayVehicleListOptions.AllVehiclesList, false, true)]
		[InlineData(DisplayVehicleListOptions.BothLists, false, false)]
		public void TodoAfterOptionsClose_ShowsTheListsAndPanelsTheViewSettingsChoose(DisplayVehicleListOptions lists, bool leftHidden, bool filterListHidden)
		{
			// Keeps the three view switches in one tuple for the finally block, which restores
			// them in memory only.
			var old = Tuple.Create(AppsConfig.DisplayVehicleList, AppsConfig.showFilterDetails, AppsConfig.showVehicleDetails);
			try
			{
				AppsConfig.DisplayVehicleList = lists;
				AppsConfig.showFilterDetails = false;
				AppsConfig.showVehicleDetails = true;
				using (var form = new MainForm())
				{
					// Lays out the main form's panels from the view settings, as after the options
					// window closes.
					form.GetType().GetMethod("TodoAfterOptionsClose", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { false });
					// OnlyFilteredList hides the left panel, AllVehiclesList hides only the filter
					// list panel, and BothLists hides neither.
					Assert.Equal(leftHidden, Get<SplitContainer>(form, "filterAndVehiclesSplitContainer").Panel1Collapsed);
					Assert.Equal(filterListHidden, Get<SplitContainer>(form, "filterListSplitContainer").Panel1Collapsed);
					// With filter details off and vehicle details on, the details panel beside all
					// vehicles is collapsed and the one beside filtered vehicles stays open.
					Assert.True(Get<SplitContainer>(form, "allVehiclesAndFilterDetailsSplitContainer").Panel2Collapsed);
					Assert.False(Get<SplitContainer>(form, "filteredVehiclesAndFilterDetailsSplitContainer").Panel2Collapsed);
				}
			}
			finally
			{
				AppsConfig.DisplayVehicleList = old.Item1;
				AppsConfig.showFilterDetails = old.Item2;
				AppsConfig.showVehicleDetails = old.Item3;
			}
		}
	}
}
