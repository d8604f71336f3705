/*
 * Turns one mobile.de car of the alternate push feed into a CarContainer, or null for a null car.
 * Make is matched in the merged lookup by key or display name, and the model is guessed from its
 * text by the eBay converter. Fuel, gear and exterior colour are set as text and, where the
 * feature lookup knows them, also added to Features through AddFeature. Values the feed leaves
 * empty, zero or None keep the container's defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.ExchangeInterfaces.eBayKleinanzeigen;
using Carbon.LibraryDataCenter;
using Features.DataModels;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Mobile
{
    /// <summary>
    /// Builds a CarContainer from one mobile.de car of the alternate push feed: the counterpart
    /// of AlternateEbayCarConverter for the fields that feed sends for mobile.de.
    /// </summary>
    public class AlternateMobileCarConverter
    {
        // The eBay converter's model guess from the model text serves this feed too.
        private readonly AlternateEbayCarConverter ebayConverter = new AlternateEbayCarConverter();

        public CarContainer ConvertToCarContainer(ARClient.Car car)
        {
            if (car == null)
                return null;

            CarContainer carContainer = new CarContainer();
            carContainer.FoundDate = DateTime.Now;
            carContainer.carid = car.ID.ToString();
            carContainer.fromThread = VehicleGetterThreadNames.MobileReaderThread.ToString();
            carContainer.Market = VehicleMarket.Mobile;
            carContainer.Origin = VehicleOrigin.Alternate;
            carContainer.carurl = string.Format("https://suchen.mobile.de/fahrzeuge/details.html?id={0}", car.ID);

            // A make matches either by its MMesaKey or by its display name equal to the sent text.
            Make make = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMesaKey == car.Hersteller || x.DisplayValue == car.Hersteller);
            if (make != null)
            {
                carContainer.Marke = make.DisplayValue;
                carContainer.MarkeOriginalKey = make.MMesaKey;
                carContainer.MakeObj = make;
            }
            // The model guess needs both a found make and model text; otherwise model stays null.
            Model model = make != null && !string.IsNullOrEmpty(car.Modell) ? ebayConverter.TryGetPosibleModelData(make, car.Modell, carContainer) : null;
            if (model != null)
            {
                // Prefers the MMesaKey and falls back to the AsApiKey when the model has none.
                carContainer.ModellOriginalKey = !string.IsNullOrEmpty(model.MMesaKey) ? model.MMesaKey : model.AsApiKey;
                carContainer.Modell = model.DisplayValue;
                carContainer.ModelObj = model;
            }
            carContainer.Modellbeschreibung = car.Modell;
            // Without a found make the raw make text is used; Trim drops the space when either
            // part is empty.
            carContainer.marke_modell = ((make != null ? make.DisplayValue : car.Hersteller) + " " + car.Modell).Trim();

            // A mileage of 0 is kept, while power and price are taken only when above 0.
            if (car.Kilometerstand >= 0)
                carContainer.Mileage = car.Kilometerstand;
            if (car.Leistung > 0)
                carContainer.Power = car.Leistung;
            if (car.Preis > 0)
                carContainer.Price = car.Preis;
            // Fuel, gear and colour as the eBay converter reads them, each also as its feature.
            var lookup = LibDataCenter.Instance.InstanceFeatureLookUp();
            if (!string.IsNullOrEmpty(car.Kraftstoff))
            {
                // The fuel feature matches only a lookup entry whose display name equals the
                // parsed fuel exactly.
                carContainer.Fuel = new EbayKleinanzeigenValueParser().ParseFuel(car.Kraftstoff);
                AddFeature(carContainer, MobileLookupEnum.Fuels, lookup.GetFuels().FirstOrDefault(x => x.DisplayName.Equals(carContainer.Fuel)));
            }
            if (car.Transmission != ARClient.EnumTransmission.None)
            {
                // Manuell becomes "Schaltgetriebe"; every other transmission uses its enum name as
                // the gear text and matches a gear feature only if a display name is exactly that
                // name.
                carContainer.Gear = car.Transmission == ARClient.EnumTransmission.Manuell ? "Schaltgetriebe" : car.Transmission.ToString();
                AddFeature(carContainer, MobileLookupEnum.Gears, lookup.GetGears().FirstOrDefault(x => x.DisplayName.Equals(carContainer.Gear)));
            }
            if (!string.IsNullOrEmpty(car.Farbe))
            {
                // Takes the first exterior colour whose display name contains the sent colour,
                // ignoring case; the metallic suffix goes only into colorExterior.
                AddFeature(carContainer, MobileLookupEnum.ExteriorColors, lookup.GetExteriorColour().FirstOrDefault(x => x.DisplayName.ToLower().Contains(car.Farbe.ToLower())));
                carContainer.colorExterior = car.Farbe + (car.FarbeMettalic ? "-metallic" : string.Empty);
            }
            if (car.ErstzulassungJahr > 0 && car.ErstzulassungMonat > 0)
            {
                // Only positive year and month are checked; a month above 12 makes new DateTime
                // throw and ends the conversion. E.g. 2015 and 3 give 01.03.2015 and "03/15".
                carContainer.FirstRegistrationDate = new DateTime(car.ErstzulassungJahr, car.ErstzulassungMonat, 1);
                carContainer.FirstRegistration = carContainer.FirstRegistrationDate.ToString("MM/yy", System.Globalization.CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(car.AdresseOrt))
                carContainer.ort = car.AdresseOrt;
            // Both fields get the same prefixed value, e.g. "12345" becomes "D-12345".
            if (!string.IsNullOrEmpty(car.AdressePLZ))
                carContainer.CountryAndZip = carContainer.zip = "D-" + car.AdressePLZ;
            // Several contacts are joined into one string, e.g. two numbers as "a & b".
            if (car.Kontakt.Count > 0)
                carContainer.telefon = string.Join(" & ", car.Kontakt);

            // The class comes from the same vehicle types as on Kleinanzeigen; mobile.de sends its
            // own category keys, which the lookup knows without a mapping.
            AlternateEbayCarConverter.SetVehicleClass(car, carContainer);
            FeatureWrapperParser.SetCategory(VehicleMarket.Mobile, carContainer, car.Kategorie);
            if (!string.IsNullOrEmpty(car.Beschreibung))
                carContainer.freitext_info = car.Beschreibung;
            // Privat gives "Privat", any other type but None gives "Händler".
            if (car.SellerType != ARClient.EnumSellerType.None)
                carContainer.haendler_privat = car.SellerType == ARClient.EnumSellerType.Privat ? "Privat" : "Händler";

            carContainer.picturelist.AddRange(car.Bilder);
            return carContainer;
        }

        private static void AddFeature(CarContainer carContainer, MobileLookupEnum group, FeatureWrapper feature)
        {
            List<FeatureWrapper> list;
            // A value the lookup did not know gives no feature and is skipped.
            if (feature == null)
                return;
            // The list of a group is created on its first feature; a feature already in it is not
            // added twice.
            if (!carContainer.Features.TryGetValue(group, out list))
                carContainer.Features.Add(group, list = new List<FeatureWrapper>());
            if (!list.Contains(feature))
                list.Add(feature);
        }
    }
}
