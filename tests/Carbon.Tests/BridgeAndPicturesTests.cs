using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Carbon.Classes;
using Carbon.Classes.ManageableWorker;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.InterfaceBridge;
using Carbon.Logger;
using Carbon.StandIns;
using Carbon.Tests.MarketFeeds;
using MobileLookupData.Enums;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	public class BridgeAndPicturesTests
	{
		private static CarContainer Vehicle(VehicleMarket market, string id, string url)
		{
			// Only market, ID and address are set; the picture list keeps its initial empty state,
			// which the refusal test asserts.
			CarContainer car = new CarContainer { Market = market, carid = id, carurl = url };
			car.telefon = string.Empty;
			return car;
		}

		/// <summary> Reloads the pictures as the details view does, with MainForm's workers running. </summary>
		private static CarContainer ReloadPictures(CarContainer vehicle, int timeoutMs = 5000)
		{
			// Stays null if the loader never calls back, so a timeout returns null. The refusal
			// test relies on this.
			CarContainer reloaded = null;
			MobileInterfaceBridgeManagingWorker bridgeWorker = new MobileInterfaceBridgeManagingWorker();
			AutoscoutInterfaceManagingWorker as24Worker = new AutoscoutInterfaceManagingWorker();
			// Both workers run before the loader starts and are stopped in finally even when
			// loading fails.
			bridgeWorker.Start();
			as24Worker.Start();
			try
			{
				PreviewPictureLoader loader = new PreviewPictureLoader();
				// The callback is set before the async search starts, so a fast reply is not
				// missed.
				loader.PicturesReloadedAction = car => reloaded = car;
				loader.SearchMissingInformationsAsync(vehicle);
				// The WaitFor result is ignored here; callers assert on the returned vehicle.
				FeedTestHelper.WaitFor(() => reloaded != null, timeoutMs);
				return reloaded;
			}
			finally
			{
				bridgeWorker.Stop();
				as24Worker.Stop();
			}
		}

		[Theory]
		[InlineData(VehicleMarket.Mobile, "381234567", "https://suchen.mobile.de/fahrzeuge/details.html?id=381234567")]
		[InlineData(VehicleMarket.Autoscout24, "bmw-320d-touring-diesel-schwarz-0f2c1e4a", "https://www.autoscout24.de/angebote/bmw-320d-touring-diesel-schwarz-0f2c1e4a")]
		[InlineData(VehicleMarket.EbayKleinanzeigen, "2650010001", null)]
		public void PictureReloadTakesThePicturesOfTheMarketsStandIn(VehicleMarket market, string id, string url)
		{
			// Without an address: the spider stand-in's vehicle, as ./start.sh serves it.
			url = url ?? (string)XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SpiderExchangeServer.xml")).Descendants("Vehicle").Single(x => (string)x.Attribute("id") == id).Attribute("url");
			// Two servers: the bridge answers for VehicleMarket.Mobile, and the listing server
			// answers for the other two markets.
			int bridgePort = TestSupport.FreePort(), listingPort = TestSupport.FreePort();
			string bridge = AppsConfig.Host_InterfaceBridge, as24 = AppsConfig.MarketPageBase_AS24, klebay = AppsConfig.MarketPageBase_EbayKleinanzeigen, softwareId = AppsConfig.SoftwareId;
			List<string> expected = market == VehicleMarket.Mobile
				? FeedTestHelper.Data("bridge.xml").Elements("Ad").Single(x => (string)x.Attribute("Key") == id).Elements("Image").Select(x => x.Value).ToList()
				: FeedTestHelper.Data("listing.xml").Elements("Listing").Single(x => (string)x.Attribute("Id") == id).Elements("Image").Select(x => "http://127.0.0.1:" + listingPort + "/bilder/" + x.Value).ToList();
			using (new InterfaceBridgeServer(bridgePort))
			using (new ListingPageServer(listingPort))
			{
				try
				{
					AppsConfig.SoftwareId = "4711";
					AppsConfig.Host_InterfaceBridge = "http://127.0.0.1:" + bridgePort + "/AdService.asmx";
					// Both market page bases share the one listing server.
					AppsConfig.MarketPageBase_AS24 = AppsConfig.MarketPageBase_EbayKleinanzeigen = "http://127.0.0.1:" + listingPort;

					CarContainer reloaded = ReloadPictures(Vehicle(market, id, url));

					Assert.NotNull(reloaded);
					// The picture list must match in order, not just in content.
					Assert.Equal(expected, reloaded.picturelist);
				}
				finally
				{
					AppsConfig.Host_InterfaceBridge = bridge;
					AppsConfig.MarketPageBase_AS24 = as24;
					AppsConfig.MarketPageBase_EbayKleinanzeigen = klebay;
					AppsConfig.SoftwareId = softwareId;
				}
			}
		}

		[Theory]
		[InlineData("4711", "999", "AdNotFound")]
		[InlineData("", "381234567", "ClientUnknown")]
		public void BridgeRefusalIsLoggedAndLeavesTheVehicle(string softwareId, string id, string expectedError)
		{
			int port = TestSupport.FreePort();
			string bridge = AppsConfig.Host_InterfaceBridge, oldId = AppsConfig.SoftwareId;
			List<string> log = new List<string>();
			Action<string> listener = line => { lock (log) log.Add(line); };
			// The listener is attached to the global ErrorLogging instance and removed in finally,
			// so later tests don't keep filling this list.
			ErrorLogging.GetInstance().LineWritten += listener;
			using (new InterfaceBridgeServer(port))
			{
				try
				{
					// An empty ID gives ClientUnknown, while ID "4711" with the unknown ad "999"
					// gives AdNotFound.
					AppsConfig.SoftwareId = softwareId;
					AppsConfig.Host_InterfaceBridge = "http://127.0.0.1:" + port + "/AdService.asmx";

					CarContainer vehicle = Vehicle(VehicleMarket.Mobile, id, "https://suchen.mobile.de/fahrzeuge/details.html?id=" + id);
					// A shorter 1000 ms wait, since no reload is expected.
					Assert.Null(ReloadPictures(vehicle, 1000));
					Assert.True(FeedTestHelper.WaitFor(() => { lock (log) return log.Any(x => x.Contains(expectedError)); }, 2000));
					Assert.Empty(vehicle.picturelist);
				}
				finally
				{
					ErrorLogging.GetInstance().LineWritten -= listener;
					AppsConfig.Host_InterfaceBridge = bridge;
					AppsConfig.SoftwareId = oldId;
				}
			}
		}

		[Theory]
		[InlineData("bmw-320d-touring-diesel-schwarz-0f2c1e4a")]
		[InlineData("opel-astra-sports-tourer-diesel-weiss-5e90aa13")]
		public void AutomaticCallWithFourSiteSearchDialsTheListingOnce(string id)
		{
			XElement listing = FeedTestHelper.Data("listing.xml").Elements("Listing").Single(x => (string)x.Attribute("Id") == id);
			int port = TestSupport.FreePort();
			string as24 = AppsConfig.MarketPageBase_AS24;
			bool allFilters = AppsConfig.useAutomatischeWahlAlleFilter;
			// The real dialer is saved and restored in finally. In between, numbers are only
			// queued.
			Action<string> dialer = Telephony.CallOfferer.GetInstance().Dialer;
			ConcurrentQueue<string> dialled = new ConcurrentQueue<string>();
			using (new ListingPageServer(port))
			using (Forms.MainForm form = new Forms.MainForm())
			{
				try
				{
					AppsConfig.MarketPageBase_AS24 = "http://127.0.0.1:" + port;
					AppsConfig.useAutomatischeWahlAlleFilter = true;
					VO.Classes.PluginManager.HasAs24PhoneNumberSearch = true;
					Telephony.CallOfferer.GetInstance().Dialer = dialled.Enqueue;
					// Invokes MainForm's private MakeAutomaticPhoneCall by name.
					VehicleTestKit.Call(form, "MakeAutomaticPhoneCall", Vehicle(VehicleMarket.Autoscout24, id, "https://www.autoscout24.de/angebote/" + id));

					Assert.True(FeedTestHelper.WaitFor(() => dialled.Count > 0));
					// Waits a further second after the first dial, so a second dial would show up
					// in the queue.
					Thread.Sleep(1000);
					// Exactly one dial, with the listing's phone number normalized.
					Assert.Equal(new[] { Telephony.CallOfferer.NormalizeNumber((string)listing.Attribute("Phone")) }, dialled);
				}
				finally
				{
					VO.Classes.PluginManager.HasAs24PhoneNumberSearch = false;
					Telephony.CallOfferer.GetInstance().Dialer = dialer;
					AppsConfig.useAutomatischeWahlAlleFilter = allFilters;
					AppsConfig.MarketPageBase_AS24 = as24;
				}
			}
		}

		[Fact]
		public void ImageDownloadingWorkerCachesThePreviewPictureOfAFoundVehicle()
		{
			int port = TestSupport.FreePort();
			// A unique temp folder per run, deleted recursively in finally.
			string cache = Path.Combine(Path.GetTempPath(), "carbon-imagecache-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(cache);
			using (new ListingPageServer(port))
			{
				ImageDownloadingWorker worker = new ImageDownloadingWorker(cache);
				worker.Start();
				try
				{
					CarContainer vehicle = Vehicle(VehicleMarket.EbayKleinanzeigen, "1", "https://www.kleinanzeigen.de/s-anzeige/1/k0");
					vehicle.picturelist.Add("http://127.0.0.1:" + port + "/bilder/ka/$_1.JPG");
					worker.Add(vehicle);

					// The cache file is asked for under the "$_18" variant of the added "$_1"
					// picture, so the worker must store that variant.
					string file = worker.GetCacheFile("http://127.0.0.1:" + port + "/bilder/ka/$_18.JPG");
					Assert.True(FeedTestHelper.WaitFor(() => File.Exists(file)));
					// The first six bytes are the GIF header, showing that image data from the
					// listing server was written to the file.
					Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 6));
				}
				finally
				{
					worker.Stop();
					Directory.Delete(cache, true);
				}
			}
		}
	}
}
