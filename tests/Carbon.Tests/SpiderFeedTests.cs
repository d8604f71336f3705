/*
 * Drives the spider exchanges against a SpiderExchangeServer on a free loopback port. xUnit builds
 * a new instance for each test, so the constructor and Dispose run around every test. The
 * constructor sets the software id and key that this server accepts and subscribes OnDebugEntry.
 * OnDebugEntry collects, in arrival order, the error code of every debug entry for this server's
 * host into codes, and the tests compare codes with the expected answers. Dispose restores the
 * settings, clears the exchange lock and stops the server. The last tests exercise
 * FeatureWrapperParser's setters and InterfaceBalancing directly, without the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml;
using Carbon.App;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.ExchangeInterfaces.AutoScout24;
using Carbon.ExchangeInterfaces.Balancing;
using Carbon.ExchangeInterfaces.Base;
using Carbon.ExchangeInterfaces.Base.Network;
using Carbon.ExchangeInterfaces.Mobile;
using Carbon.Forms;
using Carbon.LibraryDataCenter;
using Carbon.StandIns;
using MobileLookupData.Enums;
using VO.Classes;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>
	/// The spider feed against the in-process spider stand-in (stubs/Servers/SpiderExchangeServer).
	/// </summary>
	public class SpiderFeedTests : IDisposable
	{
		/// <summary>
		/// These reflection flags reach MainForm's and SpiderExchangeBase's private instance fields
		/// and methods.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly SpiderExchangeServer server;
		private readonly string host;
		/// <summary>
		/// The original values are kept so that Dispose can put them back, because AppsConfig is
		/// shared by every test.
		/// </summary>
		private readonly string softwareId = AppsConfig.SoftwareId, softwareKey = AppsConfig.SoftwareKey;
		/// <summary>
		/// The debug listener can be called from worker threads, as in the timer test, so it adds
		/// to this list only under a lock.
		/// </summary>
		private readonly List<string> codes = new List<string>();

		public SpiderFeedTests()
		{
			// Port 0 makes the OS pick a free port. The probe is stopped at once so that the
			// server can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new SpiderExchangeServer(port);
			host = "127.0.0.1:" + port;
			AppsConfig.SoftwareId = "CARBON-TEST";
			AppsConfig.SoftwareKey = "spider-key";
			Carbon.Storage.Repositories.Debug.AddEventListener(OnDebugEntry);
		}

		public void Dispose()
		{
			Carbon.Storage.Repositories.Debug.RemoveEventListener(OnDebugEntry);
			AppsConfig.SoftwareId = softwareId;
			AppsConfig.SoftwareKey = softwareKey;
			AppsConfig.isSpiderExchangeLocked = false;
			server.Dispose();
		}

		private void OnDebugEntry(string spider, string debugHost, string error, string info)
		{
			lock (codes)
			{
				// Only entries for this server's host count, so debug output for other hosts does
				// not shift the code sequence.
				if (debugHost == host)
					codes.Add(error);
			}
		}

		/// <summary>The ids of a market's vehicles in the stand-in's data file, in the order it serves them.</summary>
		private static List<string> DataIds(string market)
		{
			XmlDocument data = new XmlDocument();
			data.Load(SpiderExchangeServer.DefaultDataFile);
			return data.SelectNodes("/Spider/Market[@name='" + market + "']/Vehicle/@id").Cast<XmlNode>().Select(x => x.Value).ToList();
		}

		private static T Field<T>(MainForm form, string name)
		{
			return (T)typeof(MainForm).GetField(name, Private).GetValue(form);
		}

		private static SpiderExchangeRequestContent Content(SpiderExchangeBase exchange)
		{
			return (SpiderExchangeRequestContent)typeof(SpiderExchangeBase).GetField("RequestContent", Private).GetValue(exchange);
		}

		/// <summary>An exchange that does not wait between its cycles (its ResetEvent stays set).</summary>
		private T Exchange<T>(T exchange, List<CarContainer> found) where T : SpiderExchangeBase
		{
			// FoundVehicleEvent appends each vehicle in delivery order, and the tests compare that
			// order with DataIds.
			exchange.ResetEvent.Set();
			exchange.FoundVehicleEvent = v => found.Add(v);
			return exchange;
		}

		[Fact]
		public void TimerTickRunsTheSpiderWorkersOfAllMarketsAndStopsThem()
		{
			string[] hosts = { AppsConfig.Host_MobileSpider, AppsConfig.Host_AS24Spider, AppsConfig.Host_EbayKleinanzeigenSpider };
			bool[] switches = { AppsConfig.runMobile, AppsConfig.MobileOverSpider, AppsConfig.runAutoscout, AppsConfig.runEbayKleinanzeigen, AppsConfig.EbayKleinanzeigenOverSpider };
			MainForm form = null;
			try
			{
				// All three markets point at the same server, so every answer and every code comes
				// from it.
				AppsConfig.Host_MobileSpider = AppsConfig.Host_AS24Spider = AppsConfig.Host_EbayKleinanzeigenSpider = host;
				AppsConfig.runMobile = AppsConfig.MobileOverSpider = AppsConfig.runAutoscout = AppsConfig.runEbayKleinanzeigen = AppsConfig.EbayKleinanzeigenOverSpider = true;
				PluginManager.HasEbayKleinanzeigen = true;
				form = new MainForm();
				// The private timer handler is invoked directly, so no WinForms timer or message
				// loop is needed to start the workers.
				MethodInfo tick = typeof(MainForm).GetMethod("OnCarmarketTimerTick", Private);
				tick.Invoke(form, new object[] { null, EventArgs.Empty });

				// The first answer of each market: up to maxVehicles (3) of its data, with features.
				var expected = DataIds("mobile").Take(3).Concat(DataIds("autoscout24").Take(3)).Concat(DataIds("ebaykleinanzeigen").Take(3)).ToList();
				var queue = Field<Carbon.Storage.VehicleDelayableQueue>(form, "vehiclesQueue");
				var delivered = new List<CarContainer>();
				Stopwatch watch = Stopwatch.StartNew();
				// Polls the queue every 200 ms for up to 20 s until each expected id has been
				// dequeued.
				while (expected.Except(delivered.Select(v => v.carid)).Any() && watch.ElapsedMilliseconds < 20000)
				{
					Thread.Sleep(200);
					delivered.AddRange(queue.Dequeue());
				}
				Assert.Empty(expected.Except(delivered.Select(v => v.carid)));
				// Single fails if a vehicle was delivered twice, so this also checks that each id
				// is delivered only once.
				CarContainer bmw = delivered.Single(v => v.carid == "350001001");
				Assert.Equal(VehicleMarket.Mobile, bmw.Market);
				Assert.Equal("BMW 320d", bmw.marke_modell);
				Assert.Equal("Diesel", bmw.Fuel);
				Assert.Equal(new[] { "Einparkhilfe vorne", "Einparkhilfe hinten" }, bmw.Features[MobileLookupEnum.ParkingAssistants].Select(f => f.DisplayName));
				CarContainer audi = delivered.Single(v => v.carid == "as24-7f3a9");
				Assert.Equal(VehicleMarket.Autoscout24, audi.Market);
				Assert.Equal("Blau-metallic", audi.colorExterior);
				Assert.Contains(audi.Features[MobileLookupEnum.Features], f => f.DisplayName == "Navigationssystem");
				Assert.Equal("Radio", delivered.Single(v => v.carid == "2650010001").Features[MobileLookupEnum.RadioTypes][0].DisplayName);
				// Each market's category key names the lookup's category, which the editor's Pkw categories take.
				Assert.Equal("SUV/Geländewagen/Pickup", audi.Category);
				// Each category filter must match exactly the listed ids. For example,
				// "Gelaendewagen" must match the three as24 vehicles and nothing else. Sorting
				// ordinally keeps the comparison independent of delivery order.
				var byCategory = new Dictionary<string, string[]> { { "Kombi", new[] { "350001002" } }, { "Gelaendewagen", new[] { "as24-7f3a9", "as24-81c02", "as24-91d17" } }, { "Kleinwagen", new[] { "2650010001", "2650010004", "350001005" } } };
				foreach (var category in byCategory)
				{
					var filter = new FilterContainer();
					filter.FilterCategories[VehicleClasses.Car] = new List<string> { category.Key };
					Assert.Equal(category.Value, delivered.Where(v => Carbon.Filtering.FilterManagingWorker.Matches(filter, v)).Select(v => v.carid).OrderBy(id => id, StringComparer.Ordinal));
				}
				// AutoScout24's APIDelay (2 s) reached MainForm's APIDelayAction.
				Assert.Equal(TimeSpan.FromSeconds(2), queue.Delay);

				// With every market switched off, a second tick must stop the spider workers. The
				// loop waits up to 5 s for all three worker fields to become null.
				AppsConfig.runMobile = AppsConfig.runAutoscout = AppsConfig.runEbayKleinanzeigen = false;
				tick.Invoke(form, new object[] { null, EventArgs.Empty });
				watch.Restart();
				while ((Field<object>(form, "mobileWorker") ?? Field<object>(form, "autoscout24Worker") ?? Field<object>(form, "ebayKleinanzeigenSpiderWorker")) != null && watch.ElapsedMilliseconds < 5000)
					Thread.Sleep(50);
				Assert.Null(Field<object>(form, "mobileWorker") ?? Field<object>(form, "autoscout24Worker") ?? Field<object>(form, "ebayKleinanzeigenSpiderWorker"));
			}
			finally
			{
				// Stops every worker the form may have started, so no thread keeps polling the
				// server after the test. The null-conditional skips fields that were never set.
				foreach (string name in new[] { "imageDownloadWorker", "filteringWorker", "mobileInterfaceBridgeWorker", "autoscout24InterfaceWorker", "mobileWorker", "autoscout24Worker", "ebayKleinanzeigenSpiderWorker" })
					(form == null ? null : Field<Carbon.Classes.ManageableWorker.ManageableWorker>(form, name))?.Stop();
				form?.Dispose();
				PluginManager.HasEbayKleinanzeigen = false;
				AppsConfig.Host_MobileSpider = hosts[0]; AppsConfig.Host_AS24Spider = hosts[1]; AppsConfig.Host_EbayKleinanzeigenSpider = hosts[2];
				AppsConfig.runMobile = switches[0]; AppsConfig.MobileOverSpider = switches[1]; AppsConfig.runAutoscout = switches[2];
				AppsConfig.runEbayKleinanzeigen = switches[3]; AppsConfig.EbayKleinanzeigenOverSpider = switches[4];
			}
		}

		[Fact]
		public void TokenChainAndResendDeliverEveryVehicleOnce()
		{
			var found = new List<CarContainer>();
			// Three calls make three requests: the first, the resend and the continuation.
			var exchange = Exchange(new MobileSpiderExchange(host), found);
			for (int i = 0; i < 3; i++)
				exchange.SearchVehicles();

			// The first answer is cut after 3 vehicles (no LastDbId): the resend gets the rest; the
			// third request goes on from the last id. Only the first request's counts were off (272).
			Assert.Equal(DataIds("mobile"), found.Select(v => v.carid));
			Assert.Equal(new[] { "272", "100", "100" }, codes);
			// LastId and RequestCount are read from the private RequestContent, so the exchange's
			// own chain state is checked as well as the delivered vehicles.
			Assert.Equal(1007, Content(exchange).LastId);
			Assert.Equal(3, Content(exchange).RequestCount);
		}

		[Fact]
		public void BlockListAndSellerFilterCatchTheSellersOfSpiderVehicles()
		{
			var found = new List<CarContainer>();
			// One call delivers the first answer's vehicles.
			Exchange(new MobileSpiderExchange(host), found).SearchVehicles();
			// The block list is shared state, so the entry is removed again in finally.
			Carbon.Net_SelfRead.SellerBlackListRepository.AnbietersperreList.Add("autohaus nord");
			try
			{
				Assert.Equal(new[] { "350001001" }, found.Where(Carbon.Filtering.FilterManagingWorker.IsSellerBlocked).Select(v => v.carid));
				var seller = new SellerFilter { CustomerId = new Carbon.Storage.Classes.FilterValue<int?>(5120, Carbon.Storage.Classes.FilterMode.Include) };
				// A CustomerId of 5120 in Include mode must keep exactly one of the first answer's
				// vehicles.
				Assert.Equal(new[] { "350001002" }, found.Where(v => Carbon.Filtering.FilterManagingWorker.MatchesSeller(seller, v)).Select(v => v.carid));
			}
			finally
			{
				Carbon.Net_SelfRead.SellerBlackListRepository.AnbietersperreList.Remove("autohaus nord");
			}
		}

		/// <summary>
		/// Each row gives the fault, the first code expected and whether the exchange then locks.
		/// With a wrong key the first answer is 403, and the next call sends nothing and logs
		/// nothing. The counts row gives 272, and the token row gives 301 after the token is
		/// broken; in both, the next call sends a request and gets 100.
		/// </summary>
		[Theory]
		[InlineData("counts", "272", false)]
		[InlineData("token", "301", false)]
		[InlineData("key", "403", true)]
		public void ErrorCodesBelow400AreRecoveredAnd4xxLocksTheExchange(string fault, string code, bool locked)
		{
			if (fault == "key")
				AppsConfig.SoftwareKey = "wrong";
			var found = new List<CarContainer>();
			var exchange = Exchange(new MobileSpiderExchange(host), found);
			if (fault == "token")
			{
				// Two good requests build a token chain first. Breaking the token and clearing
				// codes leaves only the reaction to the bad token to be checked.
				exchange.SearchVehicles();
				exchange.SearchVehicles();
				Content(exchange).Token = "broken";
				codes.Clear();
			}
			exchange.SearchVehicles();
			// The request count is taken between the faulty call and the follow-up, so the next
			// assertion shows whether the follow-up reached the server.
			int requests = server.RequestCount;
			exchange.SearchVehicles();

			Assert.Equal(code, codes[0]);
			Assert.Equal(locked ? requests : requests + 1, server.RequestCount);
			Assert.Equal(locked ? new string[0] : new[] { "100" }, codes.Skip(1));
			if (fault == "token")
				// 301 set the last id to where the chain stood, so nothing came twice.
				Assert.Equal(DataIds("mobile"), found.Select(v => v.carid));
		}

		[Fact]
		public void Code515LocksEverySpiderAndAsksForShutdown()
		{
			// Counts AppShutdown notifications, of which exactly one must arrive.
			int shutdowns = 0;
			Action<object> onShutdown = _ => shutdowns++;
			NotificationCenter.Subscribe(NotificationCenter.Notification.AppShutdown, onShutdown);
			try
			{
				var first = Exchange(new MobileSpiderExchange(host), new List<CarContainer>());
				first.SearchVehicles();
				// A second client with the same id is one connection more than the account allows.
				Exchange(new MobileSpiderExchange(host), new List<CarContainer>()).SearchVehicles();
				// After the 515 answer, the first exchange's next call must send no request at
				// all.
				int requests = server.RequestCount;
				first.SearchVehicles();

				Assert.Equal(new[] { "272", "515" }, codes);
				Assert.True(AppsConfig.isSpiderExchangeLocked);
				Assert.Equal(1, shutdowns);
				Assert.Equal(requests, server.RequestCount);
			}
			finally
			{
				NotificationCenter.Unsubscribe(NotificationCenter.Notification.AppShutdown, onShutdown);
			}
		}

		[Fact]
		public void ApiDelayOfTheAnswerReachesApiDelayAction()
		{
			// The AS24 answer must report a delay of 2, and the Mobile exchange must report -1.
			var delays = new List<Tuple<VehicleMarket, int>>();
			string as24 = AppsConfig.Host_AS24Spider;
			AppsConfig.Host_AS24Spider = host;
			try
			{
				var exchange = Exchange(new AS24SpiderExchange(), new List<CarContainer>());
				exchange.APIDelayAction = (market, delay) => delays.Add(Tuple.Create(market, delay));
				exchange.SearchVehicles();
				var mobile = Exchange(new MobileSpiderExchange(host), new List<CarContainer>());
				mobile.APIDelayAction = (market, delay) => delays.Add(Tuple.Create(market, delay));
				mobile.SearchVehicles();
			}
			finally
			{
				AppsConfig.Host_AS24Spider = as24;
			}
			Assert.Equal(new[] { Tuple.Create(VehicleMarket.Autoscout24, 2), Tuple.Create(VehicleMarket.Mobile, -1) }, delays);
		}

		[Fact]
		public void ALongCycleStillWaitsTheMinimumSleepTime()
		{
			var exchange = new MobileSpiderExchange(host);
			Stopwatch watch = Stopwatch.StartNew();
			// 60000 is passed to the private WaitUntilNextCycle, and the call must still block at
			// least 90 ms while returning within 2 s. ResetEvent is not set on this exchange.
			typeof(SpiderExchangeBase).GetMethod("WaitUntilNextCycle", Private).Invoke(exchange, new object[] { 60000 });
			Assert.InRange(watch.ElapsedMilliseconds, 90, 2000);
		}

		[Theory]
		[InlineData("SetFuel", "DIESEL", MobileLookupEnum.Fuels, "Diesel")]
		[InlineData("SetGear", "MANUAL_GEAR", MobileLookupEnum.Gears, "Schaltgetriebe")]
		[InlineData("SetClimatisation", "MANUAL_CLIMATISATION", MobileLookupEnum.Climatisations, "Klimaanlage")]
		[InlineData("SetDoorCount", "4/5", MobileLookupEnum.Doorcounts, "4/5")]
		[InlineData("SetEmissionClass", "EURO6", MobileLookupEnum.EmissionClasses, "Euro 6")]
		[InlineData("SetTrailerCoulingType", "TRAILER_COUPLING_FIX", MobileLookupEnum.TrailerCouplingTypes, "Anhängerkupplung")]
		[InlineData("SetHydraulicInstallation", "CRANE", MobileLookupEnum.HydraulicInstallations, "Ladekran")]
		[InlineData("SetDrivingCabs", "LONG_DISTANCE_CAB", MobileLookupEnum.DrivingCabs, "Fernverkehrsfahrerhaus")]
		[InlineData("SetDrivingModes", "STAND", MobileLookupEnum.DrivingMode, "Fahrerstand")]
		[InlineData("SetWheelFormula", "SIX_BY_FOUR", MobileLookupEnum.WheelFormulas, "6x4")]
		public void FeatureSettersFileUnderTheCategoryTheReadersUse(string setter, string key, MobileLookupEnum category, string displayName)
		{
			var vehicle = new CarContainer();
			// Each setter runs twice, once with the key padded by spaces and once plain. The
			// single resulting entry shows that the key is trimmed and that a repeat adds nothing;
			// for example, SetDoorCount with "4/5" gives one Doorcounts entry "4/5".
			typeof(FeatureWrapperParser).GetMethod(setter).Invoke(null, new object[] { VehicleMarket.Mobile, vehicle, " " + key + " " });
			typeof(FeatureWrapperParser).GetMethod(setter).Invoke(null, new object[] { VehicleMarket.Mobile, vehicle, key });

			Assert.Equal(new[] { category }, vehicle.Features.Keys.ToArray());
			Assert.Equal(new[] { displayName }, vehicle.Features[category].Select(f => f.DisplayName));
		}

		[Fact]
		public void ConditionsAndUsagesShareOneListAndTheUsageWins()
		{
			var vehicle = new CarContainer();
			// EMPLOYEES_CAR gives Jahreswagen, USED gives no entry in the end, and DEMONSTRATION
			// gives Vorführfahrzeug.
			FeatureWrapperParser.SetConditions(VehicleMarket.Mobile, vehicle, "EMPLOYEES_CAR");
			FeatureWrapperParser.SetConditions(VehicleMarket.Mobile, vehicle, "USED");
			FeatureWrapperParser.SetConditions(VehicleMarket.Mobile, vehicle, "DEMONSTRATION");

			// "Gebrauchtfahrzeug" gives way to the more specific usages; of two the first is shown.
			Assert.Equal(new[] { MobileLookupEnum.Conditions }, vehicle.Features.Keys.ToArray());
			Assert.Equal(new[] { "Jahreswagen", "Vorführfahrzeug" }, vehicle.Features[MobileLookupEnum.Conditions].Select(f => f.DisplayName));
			Assert.Equal("Jahreswagen", vehicle.ConditionUsage);
		}

		[Fact]
		public void BalancingRaisesTheIntervalOnSendTimeoutsAndLowersItAgain()
		{
			// Only Send events are added, and receive stays at 1550 in every check.
			var balancing = new InterfaceBalancing("74", 300, 1550, 1000, 250);
			for (int i = 0; i < 5; i++)
				balancing.AddTimeout(BalancingTimeoutObject.Type.Send);
			balancing.GetBalancedValues(out int receive, out int send, out int interval);
			// Five send timeouts raise send to 3500 and interval to 500.
			Assert.Equal(new[] { 1550, 3500, 500 }, new[] { receive, send, interval });

			// 800 ms sends fit under a lowered send timeout, not under a lowered interval.
			for (int i = 0; i < 50; i++)
				balancing.AddDuration(BalancingDurationObject.Type.Send, 800);
			balancing.GetBalancedValues(out receive, out send, out interval);
			Assert.Equal(new[] { 1550, 3000, 500 }, new[] { receive, send, interval });

			// A sixth timeout clears the durations; 50 fast sends then bring the interval down.
			balancing.AddTimeout(BalancingTimeoutObject.Type.Send);
			for (int i = 0; i < 50; i++)
				balancing.AddDuration(BalancingDurationObject.Type.Send, 100);
			balancing.GetBalancedValues(out receive, out send, out interval);
			Assert.Equal(new[] { 1550, 3000, 250 }, new[] { receive, send, interval });
		}
	}
}
