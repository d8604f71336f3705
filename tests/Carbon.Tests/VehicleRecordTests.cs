/*
 * Checks that a CarContainer reads back unchanged from its own XML fragment, and which changed
 * fields make its Identifier differ. It also checks that the filtering hash follows content, and
 * that cloning and data transfer copy the listing. Every vehicle starts from the Car factory, so
 * each test changes only the field it is about.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Carbon.DataModel;
using MobileLookupData.Enums;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>The vehicle record: XML fragment, identity, copies and the parking entry.</summary>
	public class VehicleRecordTests
	{
		/// <summary>
		/// Only the id varies: it sets both carid and carurl, and every other field is fixed, so
		/// two calls with the same id build vehicles the tests expect to be equal.
		/// </summary>
		internal static CarContainer Car(string id = "4711")
		{
			return new CarContainer
			{
				Market = VehicleMarket.Mobile, Class = VehicleClasses.Car, carid = id, carurl = "http://127.0.0.1/ad/" + id,
				Marke = "BMW", Modell = "320d", marke_modell = "BMW 320d", Category = "Limousine", Price = 18500, Mileage = 98000,
				Power = 140, hubraum = 1995, FirstRegistration = "03/2017", FirstRegistrationDate = new DateTime(2017, 3, 1),
				CountryAndZip = "D-10115", zip = "10115", ort = "Berlin", Fuel = "Diesel", Gear = "Automatik", colorExterior = "Schwarz",
				FeaturesCSV = "ABS, Schiebedach", FeaturesCSVOriginalKey = "ABS,SUNROOF", FeaturesCSVOriginalKeyEdited = new List<string> { "ABS", "SUNROOF", "EXTRA" },
				CreationDate = new DateTime(2024, 3, 5, 17, 45, 30), ModificationDate = new DateTime(2024, 3, 6, 13, 1, 2),
				haendler_privat = "Händler", telefon = "030 123", NumberOfPreviousOwners = 2, IsMobileAccidentDamaged = false,
				IsMobileRoadWorthy = true, IsMobileDamageUnrepaired = false, HasChanged = false, BatteryCapacity = 0, // what a read gives for "not set"
				picturelist = new List<string> { "http://127.0.0.1/1.jpg", "http://127.0.0.1/2.jpg" }, fromThread = "Mobile",
			};
		}

		private static string Fragment(CarContainer car)
		{
			var doc = new XmlDocument();
			// The element is created from doc but never appended to it; OuterXml serialises just
			// that element as filled by the fragment method.
			return car.GetVehicleXmlFragment(doc.CreateElement("vehicle"), doc).OuterXml;
		}

		[Fact]
		public void XmlFragment_ReadsBackAsTheSameVehicle()
		{
			CarContainer car = Car();
			string xml = Fragment(car);
			var doc = new XmlDocument();
			doc.LoadXml(xml);

			var read = new CarContainer();
			Assert.True(read.LoadXmlVehicleElement(doc.DocumentElement));

			// Re-serialising the read vehicle and comparing strings covers every field the
			// fragment writes, not only the few asserted after it.
			Assert.Equal(xml, Fragment(read));
			Assert.Equal(car.CreationDate, read.CreationDate);
			Assert.Equal(new[] { "ABS", "SUNROOF", "EXTRA" }, read.FeaturesCSVOriginalKeyEdited);
			Assert.Equal(car, read);
		}

		[Theory]
		[InlineData("carid", true)]
		[InlineData("market", true)]
		[InlineData("price", false)]
		[InlineData("category", false)]
		public void Identifier_TellsDuplicatesByTheChosenFields(string change, bool duplicate)
		{
			CarContainer other = Car("4712");
			// "carid" has no case, so that row differs from Car() only by id 4712 versus 4711. The
			// rows expect equal identifiers when just the id or market differ, and different ones
			// when price or category differ.
			switch (change)
			{
				case "market": other.Market = VehicleMarket.Autoscout24; break;
				case "price": other.Price++; break;
				case "category": other.Category = "Kombi"; break;
			}
			Assert.Equal(duplicate, Car().Identifier == other.Identifier);
		}

		[Fact]
		public void JsonHash_DiffersForDifferentVehicles()
		{
			CarContainer other = Car();
			other.Price = 1;
			// Two separate instances with the same content must hash alike, so the hash depends on
			// field values rather than object identity.
			Assert.Equal(Car().GetHashCodeForFiltering(), Car().GetHashCodeForFiltering());
			Assert.NotEqual(Car().GetHashCodeForFiltering(), other.GetHashCodeForFiltering());
		}

		[Fact]
		public void CloneAndTransfer_CopyTheListing()
		{
			CarContainer car = Car();
			CarContainer clone = car.GetClone();
			Assert.Equal(car, clone);
			Assert.Equal(car.carurl, clone.carurl);
			// A separate but equal list means edits to one vehicle's pictures cannot reach the
			// other.
			Assert.NotSame(car.picturelist, clone.picturelist);
			Assert.Equal(car.picturelist, clone.picturelist);

			var target = new CarContainer();
			target.TransferVehicleData(car);
			Assert.Equal(car.Price, target.Price);
			Assert.Equal(car.carid, target.carid);
			Assert.Equal(car.telefon, target.telefon);

			// A second vehicle in the same view shows its own pictures only.
			CarContainer next = Car("4712");
			next.picturelist = new List<string> { "http://127.0.0.1/3.jpg" };
			target.TransferVehicleData(next);
			// The target held two picture URLs from the first transfer; equality with next's
			// single URL shows the list is replaced, not appended to.
			Assert.Equal(next.picturelist, target.picturelist);
		}
	}
}
