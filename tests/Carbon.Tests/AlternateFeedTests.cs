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
using Xunit;

namespace Carbon.Tests
{
	public class AlternateFeedTests
	{
		private static readonly Version AppVersion = new Version(6, 0, 0, 0);

		// As MainForm.InitAlternateApiEbayKleinanzeigen / InitAlternateApiMobile build the managers.
		private static AlternateClientManager CreateManager(string channel, string host, Action<CarContainer> found)
		{
			return channel == "mobile"
				? (AlternateClientManager)new AlternateMobileClientManager(AppsConfig.SoftwareId, AppVersion, host, found, "MobileClientManager")
				: new AlternateEbayClientManager(AppsConfig.SoftwareId, AppVersion, host, found, "KlebayClientManager");
		}

		[Theory]
		[InlineData("kleinanzeigen", VehicleMarket.EbayKleinanzeigen)]
		[InlineData("mobile", VehicleMarket.Mobile)]
		public void PushFeedDeliversTheStandInsCarsAndCountsThem(string channel, VehicleMarket market)
		{
			List<XElement> expected = FeedTestHelper.Data("push.xml").Elements("Car").Where(x => (string)x.Attribute("Channel") == channel).ToList();
			int port = FeedTestHelper.FreePort();
			string softwareId = AppsConfig.SoftwareId;
			bool logThroughput = AppsConfig.LogSocketsVehicleThroughput;
			ConcurrentQueue<CarContainer> found = new ConcurrentQueue<CarContainer>();
			List<string> log = new List<string>();
			using (new AlternatePushServer(port))
			{
				AppsConfig.SoftwareId = "4711";
				AppsConfig.LogSocketsVehicleThroughput = true;
				AlternateClientManager manager = CreateManager(channel, "127.0.0.1:" + port, found.Enqueue);
				manager.Logger.LineWritten += line => { lock (log) log.Add(line); };
				try
				{
					manager.StartClient();
					Assert.True(FeedTestHelper.WaitFor(() => found.Count == expected.Count));
					Assert.Equal(expected.Select(x => (string)x.Element("ID")), found.Select(x => x.carid));
					Assert.All(found, x => Assert.Equal(market, x.Market));
					Assert.Equal(expected.Select(x => (int)x.Element("Preis")), found.Select(x => x.Price));

					manager.CheckVehicleThroughput();
					manager.CheckVehicleThroughput();
					lock (log)
					{
						Assert.Contains(log, x => x.EndsWith(expected.Count + " Fahrzeuge in der letzten Minute empfangen"));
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
		public void RefusedIdIsRetriedFiveTimesWithCountedAttemptsThenGivenUp()
		{
			int port = FeedTestHelper.FreePort();
			string softwareId = AppsConfig.SoftwareId;
			List<string> log = new List<string>();
			using (AlternatePushServer server = new AlternatePushServer(port))
			{
				AppsConfig.SoftwareId = string.Empty;
				AlternateClientManager manager = CreateManager("kleinanzeigen", "127.0.0.1:" + port, car => { });
				manager.RetryDelayInMs = 20;
				manager.Logger.LineWritten += line => { lock (log) log.Add(line); };
				try
				{
					manager.StartClient();
					Assert.True(FeedTestHelper.WaitFor(() => { lock (log) return log.Any(x => x.Contains("maximale Anzahl")); }));
					System.Threading.Thread.Sleep(200);
					Assert.Equal(6, server.Attempts);
					lock (log)
					{
						List<string> attempts = log.Where(x => x.Contains("(Versuch ")).ToList();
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
			CarContainer car = new AlternateEbayCarConverter().ConvertToCarContainer(new ARClient.Car { ID = 1, VehicleMainType = type, Kategorie = category });

			Assert.Equal(expectedClass, car.Class);
			Assert.Equal(expectedKey, car.CategoryOriginalKey);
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

			Assert.Equal("https://www.kleinanzeigen.de/s-anzeige/99/k0", car.carurl);
			Assert.Equal("BMW", car.Marke);
			Assert.Equal("320d", car.Modell);
			Assert.Equal("BMW 320d Touring", car.marke_modell);
			Assert.Equal("Schwarz-metallic", car.colorExterior);
			Assert.Equal("Schwarz", car.Features[MobileLookupEnum.ExteriorColors].Single().DisplayName);
			Assert.Equal("Hybrid (Benzin/Elektro)", car.Features[MobileLookupEnum.Fuels].Single().DisplayName);
			Assert.Equal("Schaltgetriebe", car.Features[MobileLookupEnum.Gears].Single().DisplayName);
			Assert.Equal(0, car.Mileage);
			Assert.Equal(0, car.Power);
			Assert.Equal(9900, car.Price);
			Assert.Equal("HU/AU: 03/25", car.hu_au);
			Assert.Equal("Händler", car.haendler_privat);
			Assert.Equal("D-10115", car.zip);
			Assert.Equal("0301 & 0302", car.telefon);
			Assert.Equal(new[] { "http://x/$_57.JPG" }, car.picturelist);
		}
	}
}
