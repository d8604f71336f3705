/*
 * Checks what Carbon does with a vehicle once it has been found: the details page and its links,
 * opening the ad in a browser, double-click, sound, purging and saving the lists, parking, the
 * hit-count window and the debug windows. AppsConfig, ViewConfig, the CallOfferer dialer and the
 * active filters are shared by the whole process, so each test changes them inside try and
 * restores them in finally. WithStandIns sends browser launches to a record file and phone calls
 * to a list, so tests assert on addresses and numbers. Forms are built but not shown, and their
 * private members are reached by name through Kit.Get, Kit.Call and Kit.Set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.Classes.Data.ParkingVehicles;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Debugging.Forms;
using Carbon.Debugging.Windows;
using Carbon.Enums;
using Carbon.Filtering;
using Carbon.Forms;
using Carbon.Logger;
using Carbon.Storage;
using Carbon.Storage.Repositories;
using Carbon.Telephony;
using Carbon.Views.Browser;
using MobileLookupData.Enums;
using Xunit;
using Kit = Carbon.Tests.VehicleTestKit;

namespace Carbon.Tests
{
	public class AfterMatchTests
	{
		/// <summary>Runs the action with a browser stand-in and a phone stand-in; returns the opened addresses.</summary>
		private static List<string> WithStandIns(List<string> dialled, Action action)
		{
			// The browser script writes each address it is handed into this temp file, one per
			// line, and those lines become the result.
			string record = Path.GetTempFileName();
			string oldBrowser = AppsConfig.useBrowser, oldPath = AppsConfig.browserPath;
			// The old settings and dialer are saved before anything changes, so the finally block
			// can restore them even if the action throws.
			Action<string> oldDialer = CallOfferer.GetInstance().Dialer;
			try
			{
				// "benutzerdefiniert" selects the custom browser path, which here points at the
				// recording script.
				AppsConfig.useBrowser = "benutzerdefiniert";
				AppsConfig.browserPath = Kit.BrowserScript(record);
				// Numbers that would be dialled are added to the caller's list instead.
				CallOfferer.GetInstance().Dialer = dialled.Add;
				action();
				// The pause gives the browser script, which runs outside this thread, time to
				// write the record before it is read.
				System.Threading.Thread.Sleep(500);
				return File.ReadAllLines(record).ToList();
			}
			finally
			{
				AppsConfig.useBrowser = oldBrowser;
				AppsConfig.browserPath = oldPath;
				CallOfferer.GetInstance().Dialer = oldDialer;
			}
		}

		[Fact]
		public void DetailsView_ShowsTemplatePage_AndFollowsPhoneRouteAndReloadLinks()
		{
			FilterContainer filter = Kit.FilterFor("Details");
			// An empty free-text item sits next to a real one, so the page has to mark "Garantie"
			// even with a blank entry in the list.
			filter.VolltextItemList.Add(new FullTextSearchItem { Content = "" });
			filter.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie" });
			Action restore = Kit.UseOnly(filter);
			CarContainer car = Kit.Car();
			// Two numbers joined by " & " should become two separate tel: links, in the same order
			// as in the text.
			car.telefon = "+49 30 111 & +49 171 222";
			car.entfernung = "12 km";
			car.foundFromFilter = filter.FilterId;
			List<CarContainer> reload = new List<CarContainer>();
			List<string> dialled = new List<string>();
			try
			{
				// Reload requests go into a list here, so the test can check which car was passed.
				VehicleDetailsView view = new VehicleDetailsView { ReloadPicturesAction = reload.Add };
				view.SetDetailsFromCarContainer(car);
				Assert.Contains("<span class=\"freetext\">Garantie</span>", view.DocumentText);
				string text = Kit.Get<RichTextBox>(view, "detailsTextBox").Text;
				Assert.Contains("Zustand\tGebraucht", text);
				Assert.DoesNotContain("Preisbewertung", text);
				// No ">" may appear in the plain text, so no markup from the HTML page may leak
				// into the text box.
				Assert.DoesNotContain(">", text);
				// The links come in a fixed order: pictures, route, each phone number, then the
				// dealer page.
				Assert.Equal(new[] { "reload:pictures", "route:12 km", "tel:+49 30 111", "tel:+49 171 222", "dealer:homepage" }, view.Links.Select(l => l.Key).ToArray());
				List<string> opened = WithStandIns(dialled, () =>
				{
					view.Navigate("tel:+49 171 222");
					view.Navigate("route:12 km");
					view.Navigate("reload:pictures");
				});
				// Following "tel:+49 171 222" dials "+49171222" with the spaces removed, and only
				// the number that was clicked is dialled.
				Assert.Equal(new[] { "+49171222" }, dialled);
				// The route link opens RoutePageBase followed by the distance, with its space
				// escaped as %20.
				Assert.Equal(new[] { AppsConfig.RoutePageBase + "12%20km" }, opened);
				Assert.Same(car, Assert.Single(reload));
			}
			finally
			{
				restore();
			}
		}

		/// <summary>
		/// The dealer page is opened only for a Mobile car with OpenDealerDetailsPage on; an
		/// Autoscout24 car opens its ad even when the setting is on.
		/// </summary>
		[Theory]
		[InlineData(false, VehicleMarket.Mobile, "http://127.0.0.1/ad/b1")]
		[InlineData(true, VehicleMarket.Mobile, "http://127.0.0.1/dealer")]
		[InlineData(true, VehicleMarket.Autoscout24, "http://127.0.0.1/ad/b1")]
		public void OpenVehicleInBrowser_UsesChosenBrowser_AndDealerPageSetting(bool dealerPage, VehicleMarket market, string expected)
		{
			CarContainer car = Kit.Car("b1");
			car.Market = market;
			car.SellerInfo.MobileDealerHomepageURL = "http://127.0.0.1/dealer";
			bool old = AppsConfig.OpenDealerDetailsPage;
			try
			{
				AppsConfig.OpenDealerDetailsPage = dealerPage;
				Assert.Equal(new[] { expected }, WithStandIns(new List<string>(), () => OpenVehicleInBrowser.Open(car)));
			}
			finally
			{
				AppsConfig.OpenDealerDetailsPage = old;
			}
		}

		[Theory]
		[InlineData(1, true, false)]
		[InlineData(2, false, true)]
		[InlineData(3, true, true)]
		public void DoubleClick_FollowsSetting(int behavior, bool opens, bool dials)
		{
			int old = AppsConfig.DoubleclickBehavior;
			bool oldMax = AppsConfig.MaximizeWindowAfterBallonClick;
			List<string> dialled = new List<string>();
			using (MainForm form = new MainForm())
			{
				try
				{
					AppsConfig.DoubleclickBehavior = behavior;
					AppsConfig.MaximizeWindowAfterBallonClick = false;
					ListView list = Kit.Get<ListView>(form, "filteredVehiclesListView");
					// Reading Handle creates the native list before the item is added and
					// selected.
					IntPtr handle = list.Handle;
					CarContainer car = Kit.Car("d1");
					// The car's first number is followed by a second one; the expected dial of
					// "+49301234567" shows that only the first number is called.
					car.telefon += " & +49 171 222";
					list.Items.Add((ListViewItem) Kit.Call(form, "CreateVehicleListItem", car)).Selected = true;
					List<string> opened = WithStandIns(dialled, () => Kit.Call(form, "OnVehicleListItemActivate", list, EventArgs.Empty));
					Assert.Equal(opens, opened.Contains("http://127.0.0.1/ad/d1"));
					// Behaviour 1 only opens the ad, 2 only dials, and 3 does both.
					Assert.Equal(dials ? new[] { "+49301234567" } : new string[0], dialled);
				}
				finally
				{
					AppsConfig.DoubleclickBehavior = old;
					AppsConfig.MaximizeWindowAfterBallonClick = oldMax;
				}
			}
		}

		[Theory]
		[InlineData(false, true)]
		[InlineData(true, false)]
		public void Sound_IsNotPlayedWithTheSoundSettingsOff(bool soundActive, bool soundSpeaker)
		{
			bool[] old = { AppsConfig.soundActive, AppsConfig.soundSpeaker };
			CarContainer car = Kit.Car();
			// A fresh GUID name makes sure no such sound file exists.
			car.FoundFromFilterSound = "off-" + Guid.NewGuid().ToString("N") + ".wav";
			// The file is missing, so a sound handed to the player would be logged as missing.
			string soundFile = Path.Combine(Carbon.App.AppPaths.SoundsPath, car.FoundFromFilterSound);
			List<string> lines = new List<string>();
			Action<string> log = lines.Add;
			// The handler is removed in finally, because ErrorLogging is a single shared instance
			// and would keep filling this list after the test ends.
			ErrorLogging.GetInstance().LineWritten += log;
			using (MainForm form = new MainForm())
			{
				try
				{
					AppsConfig.soundActive = soundActive;
					AppsConfig.soundSpeaker = soundSpeaker;
					Kit.Call(form, "PlaySound", car);
					Assert.DoesNotContain(lines, l => l.Contains(soundFile));
				}
				finally
				{
					ErrorLogging.GetInstance().LineWritten -= log;
					AppsConfig.soundActive = old[0];
					AppsConfig.soundSpeaker = old[1];
				}
			}
		}

		[Fact]
		public void AllVehiclesList_IsPurgedByCount()
		{
			bool[] old = { AppsConfig.DeleteAllCarsList, AppsConfig.DeleteAllCarsListByVehicleCount };
			int oldCount = AppsConfig.DeleteAllCarsList_eachquantity;
			using (MainForm form = new MainForm())
			{
				try
				{
					AppsConfig.DeleteAllCarsList = AppsConfig.DeleteAllCarsListByVehicleCount = true;
					AppsConfig.DeleteAllCarsList_eachquantity = 2;
					ListView all = Kit.Get<ListView>(form, "allVehiclesListView");
					// The limit is 2, but three cars added to an empty list all stay.
					Kit.Call(form, "OnVehiclesQueueDequeued", new List<CarContainer> { Kit.Car(), Kit.Car(), Kit.Car() });
					Assert.Equal(3, all.Items.Count);
					// The next single car leaves one item instead of four or none, so the list is
					// cleared when it already holds more than the limit, before the batch is
					// added.
					Kit.Call(form, "OnVehiclesQueueDequeued", new List<CarContainer> { Kit.Car() });
					Assert.Single(all.Items);
					// Takes out every car left in CarContainerFiltering's shared store, so these
					// cars do not reach later tests.
					while (CarContainerFiltering.GetFirstAndDelete() != null)
					{
					}
				}
				finally
				{
					AppsConfig.DeleteAllCarsList = old[0];
					AppsConfig.DeleteAllCarsListByVehicleCount = old[1];
					AppsConfig.DeleteAllCarsList_eachquantity = oldCount;
				}
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void FilteredVehicles_AreSavedAndLoaded_WithFoundTimeSetting(bool originalTime)
		{
			FilterContainer filter = Kit.FilterFor("Gespeichert");
			Action restore = Kit.UseOnly(filter);
			bool[] old = { AppsConfig.loadsavefilteredcars, AppsConfig.SaveOriginalFilteredVehicleDatetime };
			try
			{
				AppsConfig.loadsavefilteredcars = true;
				AppsConfig.SaveOriginalFilteredVehicleDatetime = originalTime;
				CarContainer car = Kit.Car("s1");
				car.foundFromFilter = filter.FilterId;
				// A fixed past time makes a reset of FoundDate during loading show up as a
				// difference.
				car.FoundDate = new DateTime(2020, 5, 4, 3, 2, 1);
				using (MainForm form = new MainForm())
				{
					Kit.Get<ListView>(form, "filteredVehiclesListView").Items.Add((ListViewItem) Kit.Call(form, "CreateVehicleListItem", car));
					Kit.Call(form, "SaveFilteredVehicles");
				}
				// A second form loads what the first one saved, so the vehicle has to come from
				// storage and not from memory.
				using (MainForm form = new MainForm())
				{
					Kit.Call(form, "LoadFilteredVehicles");
					CarContainer loaded = (CarContainer) ((ListViewItem) Assert.Single(Kit.Get<ListView>(form, "filteredVehiclesListView").Items)).Tag;
					Assert.Equal("s1", loaded.carid);
					Assert.Equal(originalTime, loaded.FoundDate == car.FoundDate);
					// Loading the saved vehicle counts one hit for its filter.
					Assert.Equal(1, filter.FilterCount);
				}
			}
			finally
			{
				AppsConfig.loadsavefilteredcars = old[0];
				AppsConfig.SaveOriginalFilteredVehicleDatetime = old[1];
				restore();
			}
		}

		[Fact]
		public void Parking_ListsAndRemovesVehicles_AndSavesTheRest()
		{
			ParkingVehiclesManager manager = new ParkingVehiclesManager();
			// The stored parking list is read first and saved back in finally, so the two test
			// cars do not replace the user's parked vehicles.
			List<CarContainerParkplatz> before = manager.Load();
			try
			{
				manager.Save(new List<CarContainerParkplatz> { new CarContainerParkplatz(Kit.Car("p1")), new CarContainerParkplatz(Kit.Car("p2")) });
				using (MainForm form = new MainForm())
				{
					ParkplatzForm parking = new ParkplatzForm();
					// Removals from the parking window are passed on to the main form's handler,
					// which saves the vehicles that remain.
					parking.ParkedVehiclesRemovedAction = list => Kit.Call(form, "ParkplatzFormParkedVehiclesRemoved", list);
					Kit.Set(form, "parkplatzForm", parking);
					Kit.Call(form, "ShowParkplatzDialog", null, EventArgs.Empty);
					Assert.Equal(new[] { "p1", "p2" }, parking.GetVehicles().Select(v => v.carid).ToArray());
					foreach (ListViewItem item in Kit.Get<ListView>(parking, "vehicleListView").Items)
					{
						item.Selected = true;
					}
					parking.Controls.OfType<Button>().Single(b => b.Text == "Entfernen").PerformClick();
					// Once both cars are removed, nothing is left in storage.
					Assert.Empty(manager.Load());
					parking.Dispose();
				}
			}
			finally
			{
				manager.Save(before);
			}
		}

		[Fact]
		public void HitManagementWindow_CountsHitsOfTheWorker()
		{
			FilterContainer filter = Kit.FilterFor("Verwaltung");
			Action restore = Kit.UseOnly(filter);
			bool old = ViewConfig.isActiveFilterTrefferVerwaltung;
			try
			{
				ViewConfig.isActiveFilterTrefferVerwaltung = true;
				using (MainForm form = new MainForm())
				{
					Kit.Call(form, "InitFilterTrefferVerwaltung");
					FilterTrefferVerwaltungForm window = Kit.Get<FilterTrefferVerwaltungForm>(form, "filterTrefferVerwaltungForm");
					// The car goes through the worker directly; the window's row for the filter
					// then shows the hit count "1" in its second column.
					new FilterManagingWorker(null).FilterVehicle(Kit.Car());
					Assert.Contains(Kit.Get<ListView>(window, "filterListView").Items.Cast<ListViewItem>(), i => i.Text == filter.Filtername && i.SubItems[1].Text == "1");
					window.Dispose();
				}
			}
			finally
			{
				ViewConfig.isActiveFilterTrefferVerwaltung = old;
				restore();
			}
		}

		[Fact]
		public void DebugWindows_AreFilledFromTheirRepositories()
		{
			Action restore = Kit.UseOnly();
			try
			{
				using (DebugSpiderInfosWindow spider = new DebugSpiderInfosWindow())
				using (DebugFoundVehiclesWindow found = new DebugFoundVehiclesWindow())
				{
					// Both windows are shown before any data is added, and their lists are
					// expected to pick up entries added after that.
					spider.Show();
					found.Show();
					Debug.Add("Mobile", "127.0.0.1", "", "Token");
					new FilterManagingWorker(null).FilterVehicle(Kit.Car("dbg1"));
					Assert.Equal("Token", Kit.Get<ListView>(spider, "SpiderInfosListView").Items[0].SubItems[3].Text);
					Assert.Equal("dbg1", Kit.Get<ListView>(found, "FoundVehicleListView").Items[0].Text);
					spider.Close();
					found.Close();
				}
				// Ticks serve as an ad id that no earlier run has used.
				long adId = DateTime.Now.Ticks;
				DebugMobileDuplicateAdIdRepository.Instance.Add(adId, DateTime.Now, "{}");
				DebugMobileDuplicateAdIdRepository.Instance.Add(adId, DateTime.Now, "{}");
				using (MobileAdIdRepositoryWindow window = new MobileAdIdRepositoryWindow())
				{
					// Adding the same id twice produces a single node labelled with the id and
					// "(2x)".
					Assert.Contains(((TreeView) window.Controls[0]).Nodes.Cast<TreeNode>(), n => n.Text == adId + " (2x)");
				}
			}
			finally
			{
				restore();
			}
		}
	}
}
