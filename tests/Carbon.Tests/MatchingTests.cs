/*
 * Tests how found vehicles are matched against filters and what follows a match. VehicleTestKit
 * holds the shared pieces: reflection access to non-public form members, a wait that pumps
 * messages, a fixed test vehicle, uniquely named filters, a swap of the active filter set and a
 * script that records browser launches. The end-to-end test drives a built main form against a
 * local SMTP server. The theory tables check single filter criteria through
 * FilterManagingWorker.Matches, and further tests cover the block list, duplicate suppression and
 * a filter reloaded from the store. Tests change global configuration and the shared filter list,
 * so each saves the old values first and restores them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Filtering;
using Carbon.Forms;
using Carbon.Net_SelfRead;
using Carbon.PopupWindows;
using Carbon.Logger;
using Carbon.Storage;
using Carbon.Storage.Classes;
using Carbon.Storage.Repositories;
using Carbon.Telephony;
using Carbon.Views.Browser;
using Features.DataModels;
using MobileLookupData.Enums;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>Small helpers of the vehicle tests: private members of the forms, a message pump, test vehicles and filters.</summary>
	internal static class VehicleTestKit
	{
		/// <summary>
		/// Looks the method up by name among the public and non-public instance methods of the
		/// runtime type and invokes it with the given arguments, returning its boxed result (null
		/// for a void method).
		/// </summary>
		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		/// <summary>
		/// Reads a non-public instance field looked up on the runtime type of the target and casts
		/// it to T.
		/// </summary>
		public static T Get<T>(object target, string field)
		{
			return (T) target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// Writes a non-public instance field; the end-to-end test uses it to put a collaborator
		/// into the form that the normal load path would otherwise create.
		/// </summary>
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>Pumps messages until the condition holds (false after the timeout).</summary>
		public static bool Until(Func<bool> condition, int timeoutMs = 15000)
		{
			// Unlike FeedTestHelper.WaitFor, this loop calls Application.DoEvents, so work posted
			// to the UI thread, such as Invoke calls, timers and control events, can run while the
			// test thread waits. The condition is checked before the first sleep, so a condition
			// that already holds returns at once.
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				// The timeout is checked only after a false condition, so the last check can land
				// up to one 20 ms sleep plus the condition's own run time past timeoutMs.
				if (watch.ElapsedMilliseconds > timeoutMs)
				{
					return false;
				}
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// Each call builds a new vehicle with the same data. Without an id the carid is a new GUID
		/// and the URL ends in /ad/1, so two such vehicles differ only in their id, which the
		/// duplicate test relies on.
		/// </summary>
		public static CarContainer Car(string id = null)
		{
			// These values are the baseline that each Cases entry moves across one filter bound:
			// price 15000, mileage 80000, power 140, capacity 1995, 5 seats, first registration
			// March 2019, Diesel, category Kombi, a dealer seller with customer id 4711, and free
			// text that contains the word Garantie.
			return new CarContainer
			{
				carid = id ?? Guid.NewGuid().ToString("N"), carurl = "http://127.0.0.1/ad/" + (id ?? "1"), Market = VehicleMarket.Mobile,
				Marke = "BMW", Modell = "320d Touring", marke_modell = "BMW 320d Touring", Price = 15000, Mileage = 80000,
				Power = 140, hubraum = 1995, SeatCount = 5, FirstRegistration = "03/2019", FirstRegistrationDate = new DateTime(2019, 3, 1),
				Fuel = "Diesel", ConditionUsage = "Gebraucht", Class = VehicleClasses.Car, Category = "Kombi", haendler_privat = "Händler",
				CountryAndZip = "D-10115", zip = "10115", ort = "Berlin", telefon = "+49 30 1234567", freitext_info = "Scheckheft, Garantie",
				SellerInfo = new Seller { Name = "Autohaus Müller", Street = "Hauptstr. 1", CustomerId = 4711 }
			};
		}

		public static FilterContainer FilterFor(string name, string make = "BMW")
		{
			// A six-character GUID suffix keeps filter names unique across tests and runs, because
			// the filters go into the shared filter list.
			return new FilterContainer { Filtername = name + Guid.NewGuid().ToString("N").Substring(0, 6), Make = make };
		}

		/// <summary>Inserts the filters (not saved) with every other filter switched off; the returned action restores them.</summary>
		public static Action UseOnly(params FilterContainer[] filters)
		{
			// Only filters that are active at call time are remembered; they are switched off so
			// that only the given filters can match.
			List<FilterContainer> active = Filter.GetFilterList().Where(f => f.IsActive).ToList();
			active.ForEach(f => f.IsActive = false);
			Filter.InsertList(filters.ToList(), false, true);
			return () =>
			{
				// The restore action switches the inserted filters off rather than removing them,
				// so they stay in the shared list as inactive entries, and then it reactivates
				// exactly the filters that were active before.
				foreach (FilterContainer f in filters)
				{
					f.IsActive = false;
				}
				active.ForEach(f => f.IsActive = true);
			};
		}

		/// <summary>A browser stand-in: a script that writes its argument to a file.</summary>
		public static string BrowserScript(string recordFile)
		{
			// Each call writes a new, uniquely named shell script to the temp folder. The script
			// appends its first argument, which is the URL the app opens, as one line to
			// recordFile, and the end-to-end test reads that file back.
			string script = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N") + ".sh");
			File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> '" + recordFile + "'\n");
			// The script needs its execute bit set before the app can start it as a browser, and
			// WaitForExit makes sure chmod has finished before the path is returned. This requires
			// sh and chmod on the machine.
			Process.Start("chmod", "+x " + script).WaitForExit();
			return script;
		}
	}

	public class MatchingTests
	{
		/// <summary>
		/// A vehicle handed to FoundVehicleEntry on a built MainForm reaches only the matching filter;
		/// lists, hit count, details, sound, mail (real SMTP server), automatic call and balloon follow,
		/// and a balloon click opens the listing in the browser.
		/// </summary>
		[Fact]
		public void FoundVehicle_ReachesOnlyMatchingFilter_AndEveryNoticeFollows()
		{
			int port = TestSupport.FreePort();
			StringBuilder smtpOutput = new StringBuilder();
			// Runs Python's aiosmtpd module as a local SMTP server. -n skips the setuid step, -l
			// sets the listen address, and -u unbuffers Python's output so each received message
			// reaches the redirected stdout promptly for the assertions.
			ProcessStartInfo smtpInfo = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port)
			{
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
			};
			// Starts as an empty temp file, and the browser script appends each opened URL to it.
			string browserRecord = Path.GetTempFileName();
			// The sound file is missing, so the player logs the path it was handed.
			string soundFile = Path.Combine(Carbon.App.AppPaths.SoundsPath, "hit-" + Guid.NewGuid().ToString("N") + ".wav");
			List<string> lines = new List<string>();
			// Log lines are collected under a lock, because the app may write them from worker
			// threads while the test thread reads the list.
			Action<string> log = line => { lock (lines) lines.Add(line); };
			ErrorLogging.GetInstance().LineWritten += log;
			List<string> dialled = new List<string>();
			// The old dialer, the mail and browser strings and the switches are captured before
			// any change. The finally block restores them by index, so the order in these arrays
			// must match the restore lines.
			Action<string> oldDialer = CallOfferer.GetInstance().Dialer;
			string[] oldMail = { AppsConfig.email_servername, AppsConfig.email_serverport, AppsConfig.email_absenderadresse, AppsConfig.email_empfaengeradresse, AppsConfig.email_server_security, AppsConfig.useBrowser, AppsConfig.browserPath };
			bool[] oldFlags = { AppsConfig.runMobile, AppsConfig.runAutoscout, AppsConfig.runEbayKleinanzeigen, AppsConfig.MaximizeWindowAfterBallonClick, AppsConfig.ballonActive, AppsConfig.email_activenotificationallcars, AppsConfig.useAutomatischeWahlAlleFilter, AppsConfig.soundActive, AppsConfig.soundSpeaker };
			FilterContainer matching = VehicleTestKit.FilterFor("Treffer");
			// The price limit of 20000 admits the 15000 test car, and mail, automatic call and a
			// filter sound are switched on, so one hit triggers every notice.
			matching.PriceMax = 20000;
			matching.sendMailNotification = true;
			matching.AutomatischeWahlAktiviert = true;
			matching.FilterSound = Path.GetFileName(soundFile);
			// These are two control filters that must not match: one asks for another make, and
			// the other leaves out the Mobile market the test car comes from.
			FilterContainer otherMake = VehicleTestKit.FilterFor("Audi", "Audi");
			FilterContainer otherMarket = VehicleTestKit.FilterFor("Kein Mobile");
			otherMarket.doFilterMobile = false;
			Action restoreFilters = VehicleTestKit.UseOnly(matching, otherMake, otherMarket);
			MainForm form = null;
			// The using statement disposes only the Process object; the server itself is stopped
			// by smtp.Kill in the finally block.
			using (Process smtp = Process.Start(smtpInfo))
			{
				smtp.OutputDataReceived += (s, e) => { lock (smtpOutput) smtpOutput.AppendLine(e.Data); };
				smtp.BeginOutputReadLine();
				try
				{
					// Retries on SocketException until the server accepts a TCP connection, so no
					// mail is sent before it listens.
					Assert.True(VehicleTestKit.Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10000));
					AppsConfig.email_servername = "127.0.0.1";
					AppsConfig.email_serverport = port.ToString();
					AppsConfig.email_server_security = "None";
					AppsConfig.email_absenderadresse = "carbon@example.org";
					AppsConfig.email_empfaengeradresse = "dealer@example.org";
					AppsConfig.email_activenotificationallcars = false;
					AppsConfig.useAutomatischeWahlAlleFilter = false;
					// With the market feeds off, no real vehicles reach the form during the test.
					AppsConfig.runMobile = AppsConfig.runAutoscout = AppsConfig.runEbayKleinanzeigen = false;
					AppsConfig.ballonActive = true;
					AppsConfig.soundActive = AppsConfig.soundSpeaker = true;
					AppsConfig.MaximizeWindowAfterBallonClick = false;
					// A user-defined browser path makes the app run the recording script when it
					// opens a listing.
					AppsConfig.useBrowser = "benutzerdefiniert";
					AppsConfig.browserPath = VehicleTestKit.BrowserScript(browserRecord);
					// The automatic call now records the number instead of dialling it.
					CallOfferer.GetInstance().Dialer = dialled.Add;

					// Behind the logon: what OnMainFormLoad and the first market timer tick set up after an OK.
					form = new MainForm();
					// Reading Handle forces the window handle to be created, which a control needs
					// before work can be marshalled to its UI thread.
					IntPtr handle = form.Handle;
					// These four steps replace what the logon path would set up: a popup manager
					// for balloons, the filter list view, the market timer's setup and the start
					// of the vehicle queue. Without them the hit would not reach the lists or
					// raise a balloon.
					VehicleTestKit.Set(form, "popupWindowsManager", new PopupWindowsManager(form));
					VehicleTestKit.Call(form, "UpdateFilterListView");
					VehicleTestKit.Call(form, "OnCarmarketTimerTick", null, EventArgs.Empty);
					// The queue's type is reached only through reflection, so Start is looked up
					// on its runtime type.
					VehicleTestKit.Get<object>(form, "vehiclesQueue").GetType().GetMethod("Start").Invoke(VehicleTestKit.Get<object>(form, "vehiclesQueue"), null);

					CarContainer car = VehicleTestKit.Car("e2e");
					// The vehicle is handed in as if a market feed had found it; filtering and the
					// notices then run asynchronously, which is why the checks below wait.
					VehicleTestKit.Call(form, "FoundVehicleEntry", car);

					ListView filtered = VehicleTestKit.Get<ListView>(form, "filteredVehiclesListView");
					// Waits for both a filtered list row and the mail at the server, whose output
					// shows the recipient address; the remaining asserts run only after both have
					// appeared.
					Assert.True(VehicleTestKit.Until(() => filtered.Items.Count > 0 && smtpOutput.ToString().Contains("dealer@example.org")));
					Assert.Single(VehicleTestKit.Get<ListView>(form, "allVehiclesListView").Items);
					// One hit on the matching filter and none on the other two shows that the make
					// and market checks work.
					Assert.Equal(new[] { 1, 0, 0 }, new[] { matching.FilterCount, otherMake.FilterCount, otherMarket.FilterCount });
					Assert.Equal(matching.FilterId, ((CarContainer) filtered.Items[0].Tag).foundFromFilter);
					ListViewItem row = VehicleTestKit.Get<ListView>(form, "filterListView").Items.Cast<ListViewItem>().Single(i => i.Tag == matching);
					// The hit count column of the filter's row shows the new count as text.
					Assert.Equal("1", row.SubItems["Treffer"].Text);
					Assert.Contains("BMW 320d Touring", VehicleTestKit.Get<VehicleDetailsView>(form, "vehicleDetailsView").DocumentText);
					// The sound file was never created, so a missing-file log line that carries
					// its full path shows the filter's own sound was chosen.
					lock (lines) Assert.Contains(lines, l => l.Contains("Datei fehlt: " + soundFile));
					// The seller's number is dialled exactly once, with its spaces removed.
					Assert.Equal(new[] { "+49301234567" }, dialled);
					// Captures the Subject header together with any folded continuation lines that
					// start with a space or tab; group 1 is everything after the colon.
					string subject = System.Text.RegularExpressions.Regex.Match(smtpOutput.ToString(), @"Subject:(.*(?:\r?\n[ \t].*)*)").Groups[1].Value;
					// Decodes MIME encoded words. Whitespace between two adjacent encoded words is
					// removed first, because it does not belong to the text. Then each UTF-8
					// Base64 word is replaced by its decoded text, case-insensitively, so umlauts
					// and words split across lines compare as plain text.
					subject = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(subject, @"\?=\s+=\?", "?==?"), @"=\?utf-8\?B\?(.*?)\?=", m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					// The subject carries the make and model, and the price with its currency.
					Assert.Contains("Carbon: BMW 320d Touring 15000 EUR", subject);

					PopupWindowsManager balloons = VehicleTestKit.Get<PopupWindowsManager>(form, "popupWindowsManager");
					// Exactly one balloon is open for the one hit.
					Form balloon = Assert.Single(VehicleTestKit.Get<List<Form>>(balloons, "balloons"));
					// Invokes the protected Control.OnClick directly, as a user's click would,
					// because a form has no public method for a click.
					typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(balloon, new object[] { EventArgs.Empty });
					// The click closes the balloon and removes it from the manager's list.
					Assert.Empty(VehicleTestKit.Get<List<Form>>(balloons, "balloons"));
					// The URL reaches the record file asynchronously through the script, so the
					// test waits up to 5 seconds for the car URL to appear.
					Assert.True(VehicleTestKit.Until(() => File.ReadAllText(browserRecord).Contains(car.carurl), 5000));
				}
				finally
				{
					// This cleanup runs even after a failed assert. Workers are stopped and the
					// queue is disposed before the form itself is disposed.
					if (form != null)
					{
						foreach (string worker in new[] { "filteringWorker", "imageDownloadWorker", "mobileInterfaceBridgeWorker", "autoscout24InterfaceWorker" })
						{
							(VehicleTestKit.Get<object>(form, worker) as Carbon.Classes.ManageableWorker.ManageableWorker)?.Stop();
						}
						VehicleTestKit.Get<object>(form, "vehiclesQueue").GetType().GetMethod("Dispose").Invoke(VehicleTestKit.Get<object>(form, "vehiclesQueue"), null);
						form.Dispose();
					}
					// Filters, dialer and configuration are put back in the same index order used
					// when they were saved.
					restoreFilters();
					CallOfferer.GetInstance().Dialer = oldDialer;
					AppsConfig.email_servername = oldMail[0]; AppsConfig.email_serverport = oldMail[1]; AppsConfig.email_absenderadresse = oldMail[2];
					AppsConfig.email_empfaengeradresse = oldMail[3]; AppsConfig.email_server_security = oldMail[4]; AppsConfig.useBrowser = oldMail[5]; AppsConfig.browserPath = oldMail[6];
					AppsConfig.runMobile = oldFlags[0]; AppsConfig.runAutoscout = oldFlags[1]; AppsConfig.runEbayKleinanzeigen = oldFlags[2];
					AppsConfig.MaximizeWindowAfterBallonClick = oldFlags[3]; AppsConfig.ballonActive = oldFlags[4];
					AppsConfig.email_activenotificationallcars = oldFlags[5]; AppsConfig.useAutomatischeWahlAlleFilter = oldFlags[6];
					AppsConfig.soundActive = oldFlags[7]; AppsConfig.soundSpeaker = oldFlags[8];
					// Kill stops the SMTP server process so it does not keep running after the
					// test.
					smtp.Kill();
					// Unsubscribing keeps later log lines from reaching this test's list.
					ErrorLogging.GetInstance().LineWritten -= log;
				}
			}
		}

		/// <summary>
		/// These are shared equipment values for the equipment and gear cases. Each is a single
		/// object, so the filter and car lists hold the same instances.
		/// </summary>
		private static readonly FeatureWrapper Navi = new FeatureWrapper("Navigationssystem", MobileLookupEnum.Features, null);
		private static readonly FeatureWrapper Leather = new FeatureWrapper("Leder", MobileLookupEnum.Features, null);
		private static readonly FeatureWrapper Automatic = new FeatureWrapper("Automatik", MobileLookupEnum.Gears, null);
		private static readonly FeatureWrapper Manual = new FeatureWrapper("Schaltgetriebe", MobileLookupEnum.Gears, null);

		/// <summary>
		/// Maps each criterion name to a change of a fresh default filter and test car; with no
		/// change, the default filter matches. Each entry moves one value across a bound. For
		/// example, "price over max" sets the maximum to 14999 against a price of 15000, and
		/// "registration before from" asks for April 2019 or later against a March 2019
		/// registration.
		/// </summary>
		private static readonly Dictionary<string, Action<FilterContainer, CarContainer>> Cases = new Dictionary<string, Action<FilterContainer, CarContainer>>
		{
			{ "defaults", (f, c) => { } },
			{ "market off", (f, c) => f.doFilterMobile = false },
			{ "market other on", (f, c) => { f.doFilterMobile = false; c.Market = VehicleMarket.Autoscout24; } },
			{ "make other", (f, c) => f.Make = "Audi" },
			{ "make any case", (f, c) => f.Make = "bmw" },
			{ "model contained", (f, c) => f.Models = "320d, 520d" },
			{ "model start only", (f, c) => { f.Models = "Touring"; f.nurModellanfangPruefen = true; } },
			{ "model exact", (f, c) => { f.Models = "320d"; f.ExactMatch = true; } },
			{ "model excluded", (f, c) => f.modellausschluss = "touring" },
			{ "price over max", (f, c) => f.PriceMax = 14999 },
			{ "price missing", (f, c) => { f.PriceMin = 1000; c.Price = 0; } },
			{ "price missing ignored", (f, c) => { f.PriceMin = 1000; c.Price = 0; f.ignoreLeerPreis = true; } },
			{ "dealer price only", (f, c) => { f.PriceMax = 14000; f.filterdealerpriceonly = true; c.preis_haendler = 13500; } },
			{ "mileage under min", (f, c) => f.MileageMin = 90000 },
			{ "seats over max", (f, c) => f.SeatsCountMax = 4 },
			{ "capacity over max", (f, c) => f.Hubraumbis = 1600 },
			{ "power in range", (f, c) => { f.kwvon = 100; f.kwbis = 140; } },
			{ "power missing ignored", (f, c) => { f.kwvon = 100; c.Power = 0; f.ignoreLeerKw = true; } },
			{ "registration before from", (f, c) => { f.Ezjahrvon = "2019"; f.Ezmonatvon = "4"; } },
			{ "registration within to year", (f, c) => f.Ezjahrbis = "2019" },
			{ "registration missing", (f, c) => { f.Ezjahrvon = "2010"; c.FirstRegistrationDate = DateTime.MinValue; } },
			{ "registration missing ignored", (f, c) => { f.Ezjahrvon = "2010"; c.FirstRegistrationDate = DateTime.MinValue; f.ignoreLeerErstzulassung = true; } },
			{ "age older than allowed", (f, c) => { f.Eznichtaelterals = 12; } },
			{ "age younger than allowed", (f, c) => { f.Eznichtjuengerals = 12; c.FirstRegistrationDate = DateTime.Today.AddMonths(-3); } },
			{ "category other", (f, c) => f.FilterCategories[VehicleClasses.Car] = new List<string> { "Limousine" } },
			{ "category chosen", (f, c) => f.FilterCategories[VehicleClasses.Car] = new List<string> { "Limousine", "Kombi" } },
			{ "category other class", (f, c) => f.FilterCategories[VehicleClasses.Motorbike] = new List<string>() },
			{ "equipment all there", (f, c) => { f.Features[MobileLookupEnum.Features] = new List<FeatureWrapper> { Navi, Leather }; c.Features[MobileLookupEnum.Features] = new List<FeatureWrapper> { Leather, Navi }; } },
			{ "equipment one missing", (f, c) => { f.Features[MobileLookupEnum.Features] = new List<FeatureWrapper> { Navi, Leather }; c.Features[MobileLookupEnum.Features] = new List<FeatureWrapper> { Navi }; } },
			{ "gear one of", (f, c) => { f.Features[MobileLookupEnum.Gears] = new List<FeatureWrapper> { Automatic, Manual }; c.Features[MobileLookupEnum.Gears] = new List<FeatureWrapper> { Manual }; } },
			{ "gear missing", (f, c) => f.Features[MobileLookupEnum.Gears] = new List<FeatureWrapper> { Automatic } },
			{ "gear missing ignored", (f, c) => { f.Features[MobileLookupEnum.Gears] = new List<FeatureWrapper> { Automatic }; f.ignoreLeerGetriebe = true; } },
			{ "fuel other", (f, c) => f.Fuels.Add("Benzin") },
			{ "fuel chosen", (f, c) => { f.Fuels.Add("Benzin"); f.Fuels.Add("diesel"); } },
			{ "condition missing", (f, c) => { f.ConditionUseages.Add("Gebraucht"); c.ConditionUsage = ""; } },
			{ "condition missing ignored", (f, c) => { f.ConditionUseages.Add("Gebraucht"); c.ConditionUsage = ""; f.IgnoreMissingConditionUsage = true; } },
			{ "dealer not wanted", (f, c) => f.IsDealerSeller = false },
			{ "private not wanted", (f, c) => { f.IsPrivatSeller = false; c.haendler_privat = "Privat"; } },
			{ "commercial wanted", (f, c) => { f.IsPrivatSeller = false; f.IsDealerSeller = false; c.haendler_privat = "gewerblich"; } },
			{ "seller name contained", (f, c) => f.Seller = new SellerFilter { Name = "autohaus", NameFilterMode = FilterMode.Contains } },
			{ "seller name excluded", (f, c) => f.Seller = new SellerFilter { Name = "Müller", NameFilterMode = FilterMode.Exclude } },
			{ "seller zip other", (f, c) => f.Seller = new SellerFilter { Zipcode = "20" } },
			{ "seller customer excluded", (f, c) => f.Seller = new SellerFilter { CustomerId = new FilterValue<int?>(4711, FilterMode.Exclude) } },
			{ "seller data missing", (f, c) => { f.Seller = new SellerFilter { Street = "Hauptstr" }; c.SellerInfo = null; } },
			{ "seller data missing ignored", (f, c) => { f.Seller = new SellerFilter { Street = "Hauptstr", IgnoreEmptyValues = true }; c.SellerInfo = null; } },
			{ "text included", (f, c) => f.VolltextItemList.Add(new FullTextSearchItem { Content = "garantie" }) },
			{ "text excluded", (f, c) => f.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie", IncludeType = IncludeType.Exclude }) },
			{ "text in features only", (f, c) => f.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie", SearchType = SearchType.Features }) },
			{ "text and fails", (f, c) => { f.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie" }); f.VolltextItemList.Add(new FullTextSearchItem { Content = "Unfall" }); } },
			{ "text or passes", (f, c) => { f.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie", AndOrType = AndOrType.Or }); f.VolltextItemList.Add(new FullTextSearchItem { Content = "Unfall" }); } },
			{ "text empty vehicle ignored", (f, c) => { f.VolltextItemList.Add(new FullTextSearchItem { Content = "Garantie" }); c.freitext_info = ""; f.ignoreLeerFreitext = true; } },
		};

		/// <summary>
		/// Each row names a Cases entry and whether the changed filter still matches. "Dealer price
		/// only" matches because the dealer price 13500 is under the 14000 limit while the list
		/// price 15000 is not. "Make any case" shows that the make compare ignores case. "Text and
		/// fails" needs both terms, and the car's free text lacks the second.
		/// </summary>
		[Theory]
		[InlineData("defaults", true)]
		[InlineData("market off", false)]
		[InlineData("market other on", true)]
		[InlineData("make other", false)]
		[InlineData("make any case", true)]
		[InlineData("model contained", true)]
		[InlineData("model start only", false)]
		[InlineData("model exact", false)]
		[InlineData("model excluded", false)]
		[InlineData("price over max", false)]
		[InlineData("price missing", false)]
		[InlineData("price missing ignored", true)]
		[InlineData("dealer price only", true)]
		[InlineData("mileage under min", false)]
		[InlineData("seats over max", false)]
		[InlineData("capacity over max", false)]
		[InlineData("power in range", true)]
		[InlineData("power missing ignored", true)]
		[InlineData("registration before from", false)]
		[InlineData("registration within to year", true)]
		[InlineData("registration missing", false)]
		[InlineData("registration missing ignored", true)]
		[InlineData("age older than allowed", false)]
		[InlineData("age younger than allowed", false)]
		[InlineData("category other", false)]
		[InlineData("category chosen", true)]
		[InlineData("category other class", false)]
		[InlineData("equipment all there", true)]
		[InlineData("equipment one missing", false)]
		[InlineData("gear one of", true)]
		[InlineData("gear missing", false)]
		[InlineData("gear missing ignored", true)]
		[InlineData("fuel other", false)]
		[InlineData("fuel chosen", true)]
		[InlineData("condition missing", false)]
		[InlineData("condition missing ignored", true)]
		[InlineData("dealer not wanted", false)]
		[InlineData("private not wanted", false)]
		[InlineData("commercial wanted", true)]
		[InlineData("seller name contained", true)]
		[InlineData("seller name excluded", false)]
		[InlineData("seller zip other", false)]
		[InlineData("seller customer excluded", false)]
		[InlineData("seller data missing", false)]
		[InlineData("seller data missing ignored", true)]
		[InlineData("text included", true)]
		[InlineData("text excluded", false)]
		[InlineData("text in features only", false)]
		[InlineData("text and fails", false)]
		[InlineData("text or passes", true)]
		[InlineData("text empty vehicle ignored", true)]
		public void Matches_FollowsEachCriterion(string criterion, bool expected)
		{
			// Each row gets a fresh filter and car, so no case leaks into another, and Matches is
			// called statically, without the filter list or a worker.
			FilterContainer filter = VehicleTestKit.FilterFor("Regel");
			CarContainer car = VehicleTestKit.Car();
			Cases[criterion](filter, car);
			Assert.Equal(expected, FilterManagingWorker.Matches(filter, car));
		}

		/// <summary>The block list and the duplicate settings keep vehicles from every filter; two matching filters get one report each.</summary>
		[Theory]
		[InlineData("plain", 2)]
		[InlineData("blocked seller", 0)]
		[InlineData("repeat", 0)]
		[InlineData("repeat other mileage", 2)]
		[InlineData("repeat other mileage, mileage not compared", 0)]
		[InlineData("repeat, duplicate filter off", 2)]
		public void FilterVehicle_BlockListAndDuplicates(string situation, int expectedHits)
		{
			// Both filters match the test car and are made the only active ones, so a vehicle that
			// gets through is expected to be reported twice.
			FilterContainer first = VehicleTestKit.FilterFor("Eins"), second = VehicleTestKit.FilterFor("Zwei");
			Action restore = VehicleTestKit.UseOnly(first, second);
			// Saves the two duplicate settings that each row changes.
			bool compareMileage = AppsConfig.duplicateFilter_km, duplicateFilter = AppsConfig.activeDuplicateFilter;
			List<CarContainer> reported = new List<CarContainer>();
			try
			{
				// Reported vehicles are collected in a list, and each report carries the id of the
				// filter that found it.
				FilterManagingWorker worker = new FilterManagingWorker(reported.Add);
				// The row name picks the settings: "not compared" turns off the mileage
				// comparison, and "filter off" turns off duplicate filtering.
				AppsConfig.duplicateFilter_km = !situation.Contains("not compared");
				AppsConfig.activeDuplicateFilter = !situation.Contains("filter off");
				// Repeat rows first send one identical vehicle so that the second one counts as a
				// repeat; the first vehicle's reports are cleared so only the second vehicle's
				// reports are checked.
				if (situation.StartsWith("repeat"))
				{
					worker.FilterVehicle(VehicleTestKit.Car());
					reported.Clear();
				}
				if (situation == "blocked seller")
				{
					// The upper-case block entry is contained in the test seller's name, which is
					// written in mixed case, and the row expects zero hits.
					SellerBlackListRepository.AnbietersperreList.Add("MÜLLER");
				}
				CarContainer car = VehicleTestKit.Car();
				// One more kilometre makes 80001 against the first vehicle's 80000, so with
				// mileage compared the second vehicle counts as new and gets 2 hits. Without the
				// comparison it is still a repeat and gets 0.
				car.Mileage += situation.Contains("other mileage") ? 1 : 0;
				Assert.Equal(expectedHits, worker.FilterVehicle(car).Count);
				// Either there are no reports, or there is one report per filter in the order
				// first, second, each tagged with that filter's id.
				Assert.Equal(expectedHits == 0 ? new int[0] : new[] { first.FilterId, second.FilterId }, reported.Select(c => c.foundFromFilter).ToArray());
			}
			finally
			{
				// Removing the entry also runs for rows that never added it.
				SellerBlackListRepository.AnbietersperreList.Remove("MÜLLER");
				AppsConfig.duplicateFilter_km = compareMileage;
				AppsConfig.activeDuplicateFilter = duplicateFilter;
				restore();
			}
		}

		/// <summary>A filter as the store gives it back at the next start (no condition chosen is stored as "beliebig") still matches.</summary>
		[Fact]
		public void Matches_FilterReloadedFromTheStore()
		{
			// Saves a single filter, then moves the written filter file to a unique name, so the
			// loaded copy comes only from this file and the default filter file path is freed.
			FilterContainerRepository saved = new FilterContainerRepository();
			saved.InsertList(new List<FilterContainer> { VehicleTestKit.FilterFor("Gespeichert") }, false);
			Assert.True(saved.SaveToXmlUncrypted());
			string path = Carbon.App.AppPaths.FilterPathWithFile("reload-" + Guid.NewGuid().ToString("N"), "xml");
			File.Move(Carbon.App.AppPaths.FilterPathWithFile("filter", "xml"), path);
			try
			{
				FilterContainerRepository loaded = new FilterContainerRepository();
				Assert.True(loaded.LoadFromXml(path));
				// Single also checks that exactly one filter came back from the file.
				Assert.True(FilterManagingWorker.Matches(loaded.GetFilterList().Single(), VehicleTestKit.Car()));
			}
			finally
			{
				// Only the moved copy is deleted.
				File.Delete(path);
			}
		}
	}
}
