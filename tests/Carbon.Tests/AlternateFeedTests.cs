using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.ExchangeInterfaces;
using Carbon.ExchangeInterfaces.eBayKleinanzeigen;
using Carbon.ExchangeInterfaces.Mobile;
using Carbon.StandIns;
using Carbon.Tests.MarketFeeds;
using MobileLookupData.Enums;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	public class AlternateFeedTests
	{
		/// <summary>
		/// The fixed version that CreateManager passes to every manager it builds.
		/// </summary>
		private static readonly Version AppVersion = new Version(6, 0, 0, 0);

		// As MainForm.InitAlternateApiEbayKleinanzeigen / InitAlternateApiMobile build the managers.
		private static AlternateClientManager CreateManager(string channel, string host, Action<CarContainer> found)
		{
			// Any channel other than "mobile" gets the eBay manager. The found callback receives
			// each delivered car, and the last argument is the manager's name.
			return channel == "mobile"
				? (AlternateClientManager)new AlternateMobileClientManager(AppsConfig.SoftwareId, AppVersion, host, found, "MobileClientManager")
				: new AlternateEbayClientManager(AppsConfig.SoftwareId, AppVersion, host, found, "KlebayClientManager");
		}

		[Theory]
		[InlineData("kleinanzeigen", VehicleMarket.EbayKleinanzeigen)]
		[InlineData("mobile", VehicleMarket.Mobile)]
		public void PushFeedDeliversTheStandInsCarsAndCountsThem(string channel, VehicleMarket market)
		{
			// Only push.xml cars whose Channel attribute equals the theory's channel are expected,
			// kept in file order because the comparisons below are ordered.
			List<XElement> expected = FeedTestHelper.Data("push.xml").Elements("Car").Where(x => (string)x.Attribute("Channel") == channel).ToList();
			int port = TestSupport.FreePort();
			// Saved because AppsConfig is static and shared with other tests; the finally block
			// restores both values.
			string softwareId = AppsConfig.SoftwareId;
			bool logThroughput = AppsConfig.LogSocketsVehicleThroughput;
			// found.Enqueue is the delivery callback. The queue keeps arrival order and can take
			// cars while WaitFor reads Count.
			ConcurrentQueue<CarContainer> found = new ConcurrentQueue<CarContainer>();
			List<string> log = new List<string>();
			// The server is disposed only after the finally block has disposed the manager.
			using (new AlternatePushServer(port))
			{
				// Set before CreateManager, which reads AppsConfig.SoftwareId at construction.
				// Throughput logging must be on for CheckVehicleThroughput to write lines.
				AppsConfig.SoftwareId = "4711";
				AppsConfig.LogSocketsVehicleThroughput = true;
				AlternateClientManager manager = CreateManager(channel, "127.0.0.1:" + port, found.Enqueue);
				// Every read of the log takes the same lock, since lines may be written while the
				// test reads.
				manager.Logger.LineWritten += line => { lock (log) log.Add(line); };
				try
				{
					manager.StartClient();
					// WaitFor returns false on timeout, so a short delivery fails here instead of
					// hanging.
					Assert.True(FeedTestHelper.WaitFor(() => found.Count == expected.Count));
					Assert.Equal(expected.Select(x => (string)x.Element("ID")), found.Select(x => x.carid));
					Assert.All(found, x => Assert.Equal(market, x.Market));
					// Prices are compared with the Preis element read as an int, in delivery
					// order.
					Assert.Equal(expected.Select(x => (int)x.Element("Preis")), found.Select(x => x.Price));
					// The first car matches a filter on its make, model, first registration year, fuel (a feature) and body category.
					XElement data = expected[0];
					// Models takes only the first word of Modell, so "320d Touring" becomes
					// "320d". Setting both year bounds to one year pins the first registration
					// exactly.
					FilterContainer filter = new FilterContainer { Make = (string)data.Element("Hersteller"), Models = ((string)data.Element("Modell")).Split(' ')[0], Ezjahrvon = (string)data.Element("ErstzulassungJahr"), Ezjahrbis = (string)data.Element("ErstzulassungJahr") };
					// The fuel feature is looked up by the display name that equals the Kraftstoff
					// text.
					filter.Features[MobileLookupEnum.Fuels] = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetFuels().Where(x => x.DisplayName == (string)data.Element("Kraftstoff")).ToList();
					filter.FilterCategories[VehicleClasses.Car] = new List<string> { "Kombi" };
					Assert.True(Carbon.Filtering.FilterManagingWorker.Matches(filter, found.First()));
					// ... and one on a word of its description; a dealer-only filter leaves the private seller out.
					filter.VolltextItemList.Add(new FullTextSearchItem { Content = "Scheckheft" });
					Assert.True(Carbon.Filtering.FilterManagingWorker.Matches(filter, found.First()));
					// The first car still matched with the full-text word, so the false result
					// proves it counts as a private seller.
					filter.IsPrivatSeller = false;
					Assert.False(Carbon.Filtering.FilterManagingWorker.Matches(filter, found.First()));

					// Two checks in a row: the first reports all delivered cars, and the second
					// reports 0, showing the counter resets at each check.
					manager.CheckVehicleThroughput();
					manager.CheckVehicleThroughput();
					lock (log)
					{
						Assert.Contains(log, x => x.EndsWith(expected.Count + " Fahrzeuge in der letzten Minute empfangen"));
						// The leading space keeps counts such as 10 or 20 from satisfying the zero
						// check.
						Assert.Contains(log, x => x.EndsWith(" 0 Fahrzeuge in der letzten Minute empfangen"));
					}
				}
				finally
				{
					manager.DisposeClient();
					AppsConfig.SoftwareId = softwareId;
					AppsConfig.LogSocketsVehicleThroughput = logThroughput;
				}
			}
		}

		[Fact]
		public void TimerTickStartsThePushClientsOfBothMarketsAndStopsThem()
		{
			// Reaches MainForm's private tick handler and fields.
			const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// IDs from every channel are expected, since the tick starts both managers.
			List<string> expected = FeedTestHelper.Data("push.xml").Elements("Car").Select(x => (string)x.Element("ID")).ToList();
			// Snapshots of every static switched below, restored by array index in finally, so the
			// order here must match the restore lines.
			string[] hosts = { AppsConfig.Host_AlternateMobile, AppsConfig.Host_AlternateEbayKl, AppsConfig.SoftwareId };
			bool[] switches = { AppsConfig.runMobile, AppsConfig.MobileOverSpider, AppsConfig.MobileOverAlternate, AppsConfig.runAutoscout, AppsConfig.runEbayKleinanzeigen, AppsConfig.EbayKleinanzeigenOverSpider, AppsConfig.EbayKleinanzeigenOverAlternate };
			int port = TestSupport.FreePort();
			Carbon.Forms.MainForm form = null;
			using (new AlternatePushServer(port))
			{
				try
				{
					AppsConfig.SoftwareId = "4711";
					// Both markets point at the one local push server.
					AppsConfig.Host_AlternateMobile = AppsConfig.Host_AlternateEbayKl = "127.0.0.1:" + port;
					AppsConfig.runMobile = AppsConfig.MobileOverAlternate = AppsConfig.runEbayKleinanzeigen = AppsConfig.EbayKleinanzeigenOverAlternate = true;
					// Spider paths and Autoscout are off, so the tick starts only the two push
					// clients.
					AppsConfig.MobileOverSpider = AppsConfig.runAutoscout = AppsConfig.EbayKleinanzeigenOverSpider = false;
					VO.Classes.PluginManager.HasEbayKleinanzeigen = true;
					// MainForm hands the managers the entry assembly's version, which the test domain has
					// none of: running the stand-ins' program with an unknown name (it returns at once)
					// on a thread of its own makes it the entry assembly.
					if (System.Reflection.Assembly.GetEntryAssembly() == null)
					{
						System.Threading.Thread entry = new System.Threading.Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(AlternatePushServer).Assembly.Location, new[] { "none=0" }));
						entry.Start();
						// Join makes sure the entry assembly exists before MainForm is
						// constructed.
						entry.Join();
					}
					form = new Carbon.Forms.MainForm();
					System.Reflection.MethodInfo tick = typeof(Carbon.Forms.MainForm).GetMethod("OnCarmarketTimerTick", Private);
					Func<string, object> field = name => typeof(Carbon.Forms.MainForm).GetField(name, Private).GetValue(form);
					// The tick handler is called directly with a null sender, as a timer would
					// call it.
					tick.Invoke(form, new object[] { null, EventArgs.Empty });

					// FoundVehicleEntry puts what the push stand-in sends on MainForm's vehicle queue.
					var queue = (Carbon.Storage.VehicleDelayableQueue)field("vehiclesQueue");
					List<CarContainer> delivered = new List<CarContainer>();
					// Each Dequeue may return only part of the cars, so batches accumulate until
					// at least every expected ID has arrived.
					Assert.True(FeedTestHelper.WaitFor(() => { delivered.AddRange(queue.Dequeue()); return delivered.Count >= expected.Count; }));
					// Both managers deliver interleaved, so IDs are compared sorted.
					Assert.Equal(expected.OrderBy(x => x), delivered.Select(x => x.carid).OrderBy(x => x));
					Assert.Equal(VehicleMarket.Mobile, delivered.Single(x => x.carid == "381234567").Market);

					AppsConfig.runMobile = AppsConfig.runEbayKleinanzeigen = false;
					tick.Invoke(form, new object[] { null, EventArgs.Empty });
					// After the run flags are cleared, a second tick must null both manager
					// fields. The ?? chain is null only when both are null.
					Assert.Null(field("alternateApiMobileClientManager") ?? field("alternateApiEbayClientManager"));
				}
				finally
				{
					foreach (string name in new[] { "imageDownloadWorker", "filteringWorker", "mobileInterfaceBridgeWorker", "autoscout24InterfaceWorker" })
						(form == null ? null : (Carbon.Classes.ManageableWorker.ManageableWorker)typeof(Carbon.Forms.MainForm).GetField(name, Private).GetValue(form))?.Stop();
					form?.Dispose();
					VO.Classes.PluginManager.HasEbayKleinanzeigen = false;
					AppsConfig.Host_AlternateMobile = hosts[0]; AppsConfig.Host_AlternateEbayKl = hosts[1]; AppsConfig.SoftwareId = hosts[2];
					AppsConfig.runMobile = switches[0]; AppsConfig.MobileOverSpider = switches[1]; AppsConfig.MobileOverAlternate = switches[2]; AppsConfig.runAutoscout = switches[3];
					AppsConfig.runEbayKleinanzeigen = switches[4]; AppsConfig.EbayKleinanzeigenOverSpider = switches[5]; AppsConfig.EbayKleinanzeigenOverAlternate = switches[6];
				}
			}
		}

		[Fact]
		public void RefusedIdIsRetriedFiveTimesWithCountedAttemptsThenGivenUp()
		{
			int port = TestSupport.FreePort();
			string softwareId = AppsConfig.SoftwareId;
			List<string> log = new List<string>();
			using (AlternatePushServer server = new AlternatePushServer(port))
			{
				// An empty SoftwareId makes the server refuse the client.
				AppsConfig.SoftwareId = string.Empty;
				AlternateClientManager manager = CreateManager("kleinanzeigen", "127.0.0.1:" + port, car => { });
				// A 20 ms retry delay keeps the five retries short.
				manager.RetryDelayInMs = 20;
				manager.Logger.LineWritten += line => { lock (log) log.Add(line); };
				try
				{
					manager.StartClient();
					// Waits for the give-up line.
					Assert.True(FeedTestHelper.WaitFor(() => { lock (log) return log.Any(x => x.Contains("maximale Anzahl")); }));
					// Gives a late extra connection time to arrive, so the count below shows none
					// followed the give-up.
					System.Threading.Thread.Sleep(200);
					// Six attempts: the first connection plus five retries.
					Assert.Equal(6, server.Attempts);
					lock (log)
					{
						List<string> attempts = log.Where(x => x.Contains("(Versuch ")).ToList();
						// Cuts "(Versuch n / 5)" out of each attempt line, for example "...
						// (Versuch 3 / 5) ..." becomes "(Versuch 3 / 5)". The lines must run 1 to
						// 5 in order.
						Assert.Equal(Enumerable.Range(1, 5).Select(n => "(Versuch " + n + " / 5)"), attempts.Select(x => x.Substring(x.IndexOf("(Versuch "))).Select(x => x.Substring(0, x.IndexOf(')') + 1)));
					}
				}
				finally
				{
					manager.DisposeClient();
					AppsConfig.SoftwareId = softwareId;
				}
			}
		}

		[Theory]
		[InlineData(ARClient.EnumVehicleMainType.Motorrad, "Motorrad", VehicleClasses.Motorbike, "Motorcycle")]
		[InlineData(ARClient.EnumVehicleMainType.Motorrad, "Quads", VehicleClasses.Motorbike, "Quad")]
		[InlineData(ARClient.EnumVehicleMainType.Auto, "Kombi", VehicleClasses.Car, "EstateCar")]
		[InlineData(ARClient.EnumVehicleMainType.Nutzfahrzeug_bis_7_5t, "Kastenwagen", VehicleClasses.MobileHome, "VanMotorhome")]
		[InlineData(ARClient.EnumVehicleMainType.Nutzfahrzeug_ueber_7_5t, "LKW", VehicleClasses.TruckOver7500, "OtherTruckOver7500")]
		[InlineData(ARClient.EnumVehicleMainType.Bus, "Kombi", VehicleClasses.Bus, "")]
		public void ConverterMapsTypeAndCategory(ARClient.EnumVehicleMainType type, string category, VehicleClasses expectedClass, string expectedKey)
		{
			// Only ID, main type and category are set, so the class and key come from these two
			// inputs alone.
			CarContainer car = new AlternateEbayCarConverter().ConvertToCarContainer(new ARClient.Car { ID = 1, VehicleMainType = type, Kategorie = category });

			Assert.Equal(expectedClass, car.Class);
			// The key depends on the class as well as the category: "Kombi" maps to "EstateCar"
			// under Auto but to "" under Bus.
			Assert.Equal(expectedKey, car.CategoryOriginalKey);
			// The key names one of the lookup's body categories of the class, as the filters offer them.
			Assert.Equal(expectedKey.Length > 0, car.CategoryFeatureWrapper != null);
		}

		[Fact]
		public void ConverterTakesOverTheListingsValues()
		{
			ARClient.Car source = new ARClient.Car
			{
				ID = 99, Hersteller = "BMW", Modell = "320d Touring", Farbe = "Schwarz", FarbeMettalic = true, Kraftstoff = "Hybrid",
				Kilometerstand = 0, Leistung = -1, Preis = 9900, Transmission = ARClient.EnumTransmission.Manuell,
				HUJahr = 2025, HUMonat = 3, SellerType = ARClient.EnumSellerType.Anbieter, AdressePLZ = "10115",
				Kontakt = { "0301", "0302" }, Bilder = { "http://x/$_1.JPG" },
			};

			CarContainer car = new AlternateEbayCarConverter().ConvertToCarContainer(source);

			// The listing address is built from the ID: 99 gives the path "/s-anzeige/99/k0".
			Assert.Equal("https://www.kleinanzeigen.de/s-anzeige/99/k0", car.carurl);
			Assert.Equal("BMW", car.Marke);
			// Modell keeps the first word only, while marke_modell joins make and the full model
			// text.
			Assert.Equal("320d", car.Modell);
			Assert.Equal("BMW 320d Touring", car.marke_modell);
			// FarbeMettalic appends "-metallic" to the colour text, but the ExteriorColors feature
			// keeps the plain colour.
			Assert.Equal("Schwarz-metallic", car.colorExterior);
			Assert.Equal("Schwarz", car.Features[MobileLookupEnum.ExteriorColors].Single().DisplayName);
			Assert.Equal("Hybrid (Benzin/Elektro)", car.Features[MobileLookupEnum.Fuels].Single().DisplayName);
			Assert.Equal("Schaltgetriebe", car.Features[MobileLookupEnum.Gears].Single().DisplayName);
			Assert.Equal(0, car.Mileage);
			// A Leistung of -1 becomes Power 0.
			Assert.Equal(0, car.Power);
			Assert.Equal(9900, car.Price);
			// HUJahr 2025 and HUMonat 3 become "03/25": a two-digit month and two-digit year.
			Assert.Equal("HU/AU: 03/25", car.hu_au);
			Assert.Equal("Händler", car.haendler_privat);
			// The postcode gets a "D-" prefix.
			Assert.Equal("D-10115", car.zip);
			// Contacts are joined with " & ".
			Assert.Equal("0301 & 0302", car.telefon);
			// Picture URLs have "$_1" replaced with "$_57".
			Assert.Equal(new[] { "http://x/$_57.JPG" }, car.picturelist);
		}
	}
}
