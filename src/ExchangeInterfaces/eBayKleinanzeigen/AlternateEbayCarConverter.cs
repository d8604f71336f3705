/*
 * Converts one listing record from the ARClient feed into a CarContainer, filling identity, make
 * and model, colour, class, category, mileage, fuel, power, price, gear, inspection and
 * registration dates, seller type, location, contacts and pictures. ConvertToCarContainer drives
 * the whole path and calls SetVehicleClass before the category step, because
 * ConvertFromKLeinanzeigenToMobileKey switches on the class set there and may change it. Make,
 * model, colour, fuel, gear and category are resolved against lookup libraries reached through
 * LibDataCenter.Instance, and colour, fuel and gear matches are also added to the container's
 * Features dictionary. Model matching runs through TryGetPosibleModelData, which logs and returns
 * null when GetPosibleModelData throws. Fields whose source value is empty, out of range or None
 * keep whatever the new container holds.
 */
using ARClient;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.LibraryDataCenter;
using Features.DataModels;
using Features.Repository;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Carbon.ExchangeInterfaces.eBayKleinanzeigen
{
    public class AlternateEbayCarConverter
    {
        /// <summary>
        /// Returns null when the input is null; otherwise always returns a new container, even if
        /// most source fields are empty.
        /// </summary>
        public CarContainer ConvertToCarContainer(ARClient.Car alternateApiEbayCar)
        {
            CarContainer carContainer = null;

            if (alternateApiEbayCar != null)
            {
                carContainer = new CarContainer();

                // FoundDate is local time at conversion, not a value from the feed.
                carContainer.FoundDate = DateTime.Now;
                carContainer.carid = alternateApiEbayCar.ID.ToString();
                carContainer.fromThread = VehicleGetterThreadNames.EbayKleinanzeigenReaderThread.ToString();
                carContainer.Market = VehicleMarket.EbayKleinanzeigen;
                carContainer.Origin = VehicleOrigin.Alternate;

                // With this config flag set, every converted vehicle gets HasChanged false;
                // without it, HasChanged is left as the container constructor sets it.
                if (Configs.AppsConfig.AllVehiclesAreNewAdvertisedKlebay)
                    carContainer.HasChanged = false;

                carContainer.carurl = BuildDetailUrl(alternateApiEbayCar.ID);

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Hersteller))
                {
                    // The make is looked up first by an exact, case-sensitive match of the feed
                    // value on MMesaKey, then by the same match on DisplayValue; if neither
                    // matches, MakeObj stays null and the model step below cannot use the lookup.
                    Make make = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().Where(x => x.MMesaKey.Equals(alternateApiEbayCar.Hersteller)).FirstOrDefault();

                    if (make == null)
                    {
                        make = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().Where(x => x.DisplayValue.Equals(alternateApiEbayCar.Hersteller)).FirstOrDefault();
                    }

                    if (make != null)
                    {
                        carContainer.Marke = make.DisplayValue;
                        // The original key prefers MMesaKey and falls back to AsApiKey when
                        // MMesaKey is empty.
                        carContainer.MarkeOriginalKey = !string.IsNullOrEmpty(make.MMesaKey) ? make.MMesaKey : make.AsApiKey;
                        carContainer.MakeObj = make;
                    }
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Modell))
                {
                    // Removes every " ." sequence, so "Abc ." becomes "Abc"; the cleaned text is
                    // written back into the input object, so the caller's record is changed too.
                    if (alternateApiEbayCar.Modell.Contains(" ."))
                    {
                        alternateApiEbayCar.Modell = alternateApiEbayCar.Modell.Replace(" .", "");
                    }

                    // Model lookup needs a resolved make; without one only the raw model text is
                    // stored.
                    if (carContainer.MakeObj != null)
                    {
                        Model model = TryGetPosibleModelData(carContainer.MakeObj, alternateApiEbayCar.Modell, carContainer);

                        if (model != null)
                        {
                            carContainer.ModellOriginalKey = !string.IsNullOrEmpty(model.MMesaKey) ? model.MMesaKey : model.AsApiKey;
                            carContainer.Modell = model.DisplayValue;
                            carContainer.ModelObj = model;
                        }

                        // marke_modell combines the make's display value with the cleaned feed
                        // model text, not the matched model's display value; a make shown as "Ab"
                        // and model text "12 x" give "Ab 12 x".
                        string completeModelName = carContainer.MakeObj.DisplayValue;
                        if (!string.IsNullOrEmpty(carContainer.MakeObj.DisplayValue))
                        {
                            completeModelName += " " + alternateApiEbayCar.Modell;
                        }

                        carContainer.marke_modell = completeModelName.Trim();
                    }
                    else
                    {
                        carContainer.marke_modell = alternateApiEbayCar.Modell;
                    }

                    // Modellbeschreibung always keeps the cleaned feed text, whether or not a
                    // model was matched.
                    carContainer.Modellbeschreibung = alternateApiEbayCar.Modell;
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Beschreibung))
                {
                    carContainer.freitext_info = alternateApiEbayCar.Beschreibung;
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Farbe))
                {
                    carContainer.colorExterior = alternateApiEbayCar.Farbe;
                    // The colour lookup is a case-insensitive substring test of each feature's
                    // display name against the feed colour, taking the first in list order; feed
                    // "blau" matches a feature named "Dunkelblau" if it comes first.
                    FeatureWrapper colorExterior = LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColour().Where(x => x.DisplayName.ToLower().Contains(carContainer.colorExterior.ToLower())).FirstOrDefault();
                    if (colorExterior != null)
                    {
                        // Features maps a lookup kind to a list: the list is created on first use
                        // and a wrapper already in it is not added again. Fuel and gear below
                        // follow the same pattern.
                        if (carContainer.Features.ContainsKey(MobileLookupEnum.ExteriorColors))
                        {
                            if (!carContainer.Features[MobileLookupEnum.ExteriorColors].Contains(colorExterior))
                            {
                                carContainer.Features[MobileLookupEnum.ExteriorColors].Add(colorExterior);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(MobileLookupEnum.ExteriorColors, new List<FeatureWrapper> { colorExterior });
                        }
                    }

                    // The metallic suffix is appended only after the lookup, so the lookup always
                    // uses the plain colour text.
                    if (alternateApiEbayCar.FarbeMettalic == true)
                    {
                        carContainer.colorExterior = carContainer.colorExterior + "-metallic";
                    }
                }

                // Must run before the category step, which reads car.Class to choose its mapping
                // table.
                SetVehicleClass(alternateApiEbayCar, carContainer);

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Kategorie))
                {
                    carContainer.Category = alternateApiEbayCar.Kategorie;
                    // Sets CategoryOriginalKey only for recognised class and category pairs; for
                    // others it stays unset and the lookup below is skipped, leaving Category as
                    // the raw feed text.
                    ConvertFromKLeinanzeigenToMobileKey(alternateApiEbayCar.Kategorie, carContainer);

                    if (!string.IsNullOrEmpty(carContainer.CategoryOriginalKey))
                    {
                        // Uses carContainer.Class after the conversion, which may have moved a van
                        // into MobileHome.
                        var category = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryByKey(carContainer.Class, carContainer.CategoryOriginalKey, VehicleMarket.Undefined);
                        if (category != null)
                        {
                            // A successful lookup replaces the raw feed category with the
                            // feature's display name.
                            carContainer.Category = category.DisplayName;
                            carContainer.CategoryFeatureWrapper = category;
                        }
                    }
                }

                // Zero mileage is accepted, while power and price below must be strictly positive
                // to be stored.
                if (alternateApiEbayCar.Kilometerstand != -1 && alternateApiEbayCar.Kilometerstand >= 0)
                {
                    carContainer.Mileage = alternateApiEbayCar.Kilometerstand;
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.Kraftstoff))
                {
                    EbayKleinanzeigenValueParser parser = new EbayKleinanzeigenValueParser();

                    // Fuel holds the parser's result, and the fuel feature is then found by an
                    // exact match on that text, so a parser result with no matching display name
                    // adds no feature.
                    carContainer.Fuel = parser.ParseFuel(alternateApiEbayCar.Kraftstoff);

                    FeatureWrapper fueltype = LibDataCenter.Instance.InstanceFeatureLookUp().GetFuels().Where(x => x.DisplayName.Equals(carContainer.Fuel)).FirstOrDefault();

                    if (fueltype != null)
                    {
                        if (carContainer.Features.ContainsKey(MobileLookupEnum.Fuels))
                        {
                            if (!carContainer.Features[MobileLookupEnum.Fuels].Contains(fueltype))
                            {
                                carContainer.Features[MobileLookupEnum.Fuels].Add(fueltype);
                            }
                        }
                        else
                        {
                            carContainer.Features.Add(MobileLookupEnum.Fuels, new List<FeatureWrapper> { fueltype });
                        }
                    }
                }

                if (alternateApiEbayCar.Leistung != -1 && alternateApiEbayCar.Leistung > 0)
                {
                    carContainer.Power = alternateApiEbayCar.Leistung;
                }

                if (alternateApiEbayCar.Preis != -1 && alternateApiEbayCar.Preis > 0)
                {
                    carContainer.Price = alternateApiEbayCar.Preis;
                }

                if (alternateApiEbayCar.Transmission != EnumTransmission.None)
                {
                    // Gear names are fixed German display texts, matched exactly against the gear
                    // lookup below; an unlisted enum value leaves Gear empty and skips the lookup.
                    switch (alternateApiEbayCar.Transmission)
                    {
                        case EnumTransmission.Automatik:
                            carContainer.Gear = "Automatik";
                            break;
                        case EnumTransmission.Manuell:
                            carContainer.Gear = "Schaltgetriebe";
                            break;
                        case EnumTransmission.Halbautomatik:
                            carContainer.Gear = "Halbautomatik";
                            break;
                        default:
                            break;
                    }

                    if (!string.IsNullOrEmpty(carContainer.Gear))
                    {
                        FeatureWrapper gear = LibDataCenter.Instance.InstanceFeatureLookUp().GetGears().Where(x => x.DisplayName.Equals(carContainer.Gear)).FirstOrDefault();

                        if (gear != null)
                        {
                            if (carContainer.Features.ContainsKey(MobileLookupEnum.Gears))
                            {
                                if (!carContainer.Features[MobileLookupEnum.Gears].Contains(gear))
                                {
                                    carContainer.Features[MobileLookupEnum.Gears].Add(gear);
                                }
                            }
                            else
                            {
                                carContainer.Features.Add(MobileLookupEnum.Gears, new List<FeatureWrapper> { gear });
                            }
                        }
                    }
                }

                // Both year and month must be positive. A month above 12 makes the DateTime
                // constructor throw, which is not caught here. Month 4 gives "04", and the year is
                // cut to its last two digits.
                if (alternateApiEbayCar.HUJahr > 0 && alternateApiEbayCar.HUMonat > 0)
                {
                    DateTime dt = new DateTime(alternateApiEbayCar.HUJahr, alternateApiEbayCar.HUMonat, 1);
                    carContainer.hu_au = "HU/AU: " + dt.ToString("MM") + "/" + dt.ToString("yy");
                }

                if (alternateApiEbayCar.ErstzulassungJahr > 0 && alternateApiEbayCar.ErstzulassungMonat > 0)
                {
                    // FirstRegistrationDate always holds the first day of the month, since the
                    // feed gives no day.
                    DateTime dt = new DateTime(alternateApiEbayCar.ErstzulassungJahr, alternateApiEbayCar.ErstzulassungMonat, 1);
                    carContainer.FirstRegistrationDate = dt;
                    carContainer.FirstRegistration = dt.ToString("MM") + "/" + dt.ToString("yy");
                }

                if (alternateApiEbayCar.SellerType != EnumSellerType.None)
                {
                    // Anbieter and Händler both map to the same "Händler" text.
                    switch (alternateApiEbayCar.SellerType)
                    {
                        case EnumSellerType.Anbieter:
                            carContainer.haendler_privat = "Händler";
                            break;
                        case EnumSellerType.Privat:
                            carContainer.haendler_privat = "Privat";
                            break;
                        case EnumSellerType.Händler:
                            carContainer.haendler_privat = "Händler";
                            break;
                        default:
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.AdresseOrt))
                {
                    carContainer.ort = alternateApiEbayCar.AdresseOrt;
                }

                if (!string.IsNullOrEmpty(alternateApiEbayCar.AdressePLZ))
                {
                    // Both fields get the same postal code with a "D-" prefix, so "12345" becomes
                    // "D-12345".
                    carContainer.CountryAndZip = "D-" + alternateApiEbayCar.AdressePLZ;
                    carContainer.zip = "D-" + alternateApiEbayCar.AdressePLZ;
                }

                // A source other than the expected host is only logged; conversion continues and
                // the vehicle is still returned.
                if (alternateApiEbayCar.Quelle != "kleinanzeigen.ebay.de")
                {
                    Carbon.Logger.ErrorLogging.GetInstance().WriteLogMessage("CarConverter:ConvertToCarContainer", string.Format("Quelle ist nicht \"kleinanzeigen.ebay.de\"\r\nQuelle: {0}", alternateApiEbayCar.Quelle));
                }

                if (alternateApiEbayCar.Kontakt != null && alternateApiEbayCar.Kontakt.Count > 0)
                {
                    // Several contacts are joined with " & " and the trailing separator is
                    // trimmed, so ["111", "222"] gives "111 & 222 & " and then "111 & 222".
                    if (alternateApiEbayCar.Kontakt.Count > 1)
                    {
                        foreach (var item in alternateApiEbayCar.Kontakt)
                        {
                            carContainer.telefon += item + " & ";
                        }

                        carContainer.telefon = carContainer.telefon.TrimEnd(' ', '&');
                    }
                    else
                    {
                        carContainer.telefon = alternateApiEbayCar.Kontakt.First();
                    }
                }

                if (alternateApiEbayCar.Bilder != null && alternateApiEbayCar.Bilder.Count > 0)
                {
                    foreach (var item in alternateApiEbayCar.Bilder)
                    {
                        // Each picture URL has the "$_1.JPG" token replaced by "$_57.JPG" for
                        // picturelist; URLs without that token pass through unchanged.
                        string imageUrl = item.Replace("$_1.JPG", "$_57.JPG");

                        if (!string.IsNullOrEmpty(imageUrl))
                        {
                            carContainer.picturelist.Add(imageUrl);
                        }
                        else
                        {
                            carContainer.picturelist.Add(item);
                        }

                        // picture_dict_list keeps the unmodified URL, each in its own one-entry
                        // dictionary under key 1.
                        carContainer.picture_dict_list.Add(new Dictionary<int, string> { { 1, item } });
                    }
                }
            }

            return carContainer;
        }

        /// <summary>
        /// Sets the vehicle class from the feed's vehicle type (the mobile.de push feed sends the
        /// same types); None leaves the class as it is.
        /// </summary>
        internal static void SetVehicleClass(ARClient.Car alternateApiEbayCar, CarContainer carContainer)
        {
            // None leaves the class untouched, while any other value not listed below sets
            // Default.
            if (alternateApiEbayCar.VehicleMainType != EnumVehicleMainType.None)
            {
                switch (alternateApiEbayCar.VehicleMainType)
                {
                    case EnumVehicleMainType.Auto:
                        carContainer.Class = VehicleClasses.Car;
                        break;
                    case EnumVehicleMainType.Anhänger:
                        carContainer.Class = VehicleClasses.Trailer;
                        break;
                    case EnumVehicleMainType.Bus:
                        carContainer.Class = VehicleClasses.Bus;
                        break;
                    case EnumVehicleMainType.Motorrad:
                        carContainer.Class = VehicleClasses.Motorbike;
                        break;
                    case EnumVehicleMainType.Nutzfahrzeug_ueber_7_5t:
                        carContainer.Class = VehicleClasses.TruckOver7500;
                        break;
                    case EnumVehicleMainType.Nutzfahrzeug_bis_7_5t:
                        carContainer.Class = VehicleClasses.VanUpTo7500;
                        break;
                    case EnumVehicleMainType.Sattelzugmaschine:
                        carContainer.Class = VehicleClasses.SemiTrailerTruck;
                        break;
                    case EnumVehicleMainType.Wohnmobil:
                        carContainer.Class = VehicleClasses.MobileHome;
                        break;
                    case EnumVehicleMainType.Baumaschine:
                        carContainer.Class = VehicleClasses.ConstructionMachine;
                        break;
                    case EnumVehicleMainType.Landwirtschaft:
                        carContainer.Class = VehicleClasses.AgriculturalVehicle;
                        break;
                    case EnumVehicleMainType.Stapler:
                        carContainer.Class = VehicleClasses.ForkliftTruck;
                        break;
                    case EnumVehicleMainType.Sattelanhänger:
                        carContainer.Class = VehicleClasses.SemiTrailer;
                        break;
                    default:
                        carContainer.Class = VehicleClasses.Default;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps feed category text to a category key, but only for the Car, VanUpTo7500,
        /// MobileHome, Motorbike and TruckOver7500 classes; other classes and unknown texts leave
        /// CategoryOriginalKey unchanged. Matching is exact and case-sensitive.
        /// </summary>
        private void ConvertFromKLeinanzeigenToMobileKey(string kategorie, CarContainer car)
        {
            switch (car.Class)
            {
                case VehicleClasses.Car:
                    switch (kategorie)
                    {
                        case "Van/Kleinbus":
                            car.CategoryOriginalKey = "Van";
                            break;
                        case "Cabrio/Roadster":
                            car.CategoryOriginalKey = "Cabrio";
                            break;
                        case "Sportwagen/Coupé":
                            car.CategoryOriginalKey = "SportsCar";
                            break;
                        case "Kombi":
                            car.CategoryOriginalKey = "EstateCar";
                            break;
                        case "Limousine":
                            car.CategoryOriginalKey = "Limousine";
                            break;
                        case "Kleinwagen":
                            car.CategoryOriginalKey = "SmallCar";
                            break;
                        case "SUV/Geländewagen":
                            car.CategoryOriginalKey = "OffRoad";
                            break;
                        case "Andere":
                            car.CategoryOriginalKey = "OtherCar";
                            break;
                        default:
                            break;
                    }
                    break;
                case VehicleClasses.Bus:
                    break;
                case VehicleClasses.VanUpTo7500:
                    // A "Kastenwagen" in the van class is reclassified as MobileHome, which the
                    // caller's category lookup then uses.
                    if (kategorie == "Kastenwagen")
                    {
                        car.Class = VehicleClasses.MobileHome;
                        car.CategoryOriginalKey = "VanMotorhome";
                    }
                    break;
                case VehicleClasses.MobileHome:
                    switch (kategorie)
                    {
                        case "Integrierter":
                            car.CategoryOriginalKey = "Integrated";
                            break;
                        case "Alkoven":
                            car.CategoryOriginalKey = "Alcoves";
                            break;
                        case "Teilintegrierter":
                            car.CategoryOriginalKey = "PartlyIntegrated";
                            break;
                        case "Wohnwagen":
                            car.CategoryOriginalKey = "Caravan";
                            break;
                        default:
                            break;
                    }
                    break;
                case VehicleClasses.ConstructionMachine:
                    break;
                case VehicleClasses.AgriculturalVehicle:
                    break;
                case VehicleClasses.ForkliftTruck:
                    break;
                case VehicleClasses.SemiTrailer:
                    break;
                case VehicleClasses.Motorbike:
                    switch (kategorie)
                    {
                        case "Motorrad":
                            car.CategoryOriginalKey = "Motorcycle";
                            break;
                        case "Roller/Scooter":
                            car.CategoryOriginalKey = "Scooter";
                            break;
                        case "Quads":
                            car.CategoryOriginalKey = "Quad";
                            break;
                        case "Mofa/Mokick/Moped":
                            car.CategoryOriginalKey = "MotorAssistedBicycleAndSmallMoped";
                            break;
                        default:
                            break;
                    }
                    break;
                case VehicleClasses.TruckOver7500:
                    if (kategorie == "LKW")
                    {
                        car.CategoryOriginalKey = "OtherTruckOver7500";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any exception from the model search is logged with the make's display value and the
        /// description, and turns into a null result, so conversion of the rest of the vehicle
        /// continues.
        /// </summary>
        internal Model TryGetPosibleModelData(Make make, string modellDescription, CarContainer vehicle)
        {
            try
            {
                return GetPosibleModelData(make, modellDescription, vehicle);
            }
            catch (Exception)
            {
                Configs.AppsConfig.RunLogger.WriteLog(string.Format("{0}|{1} Fehler beim erkennen der Modelle bei ebayKleinanzeigen: {2};{3}", DateTime.Now, "GetPosibleModelData", make.DisplayValue, modellDescription));

                return null;
            }
        }

        /// <summary>
        /// Finds a model in three stages: an exact match on the text before the first comma, then a
        /// longest-first substring search with spaces removed, then a model whose MMesaValue is
        /// "ANDERE". Returns null when the make is null or has no model containers.
        /// </summary>
        private Model GetPosibleModelData(Make make, string modellDescription, CarContainer vehicle)
        {
            if (make == null)
            {
                return null;
            }

            var modelContainers = make.GetModels();

            if (modelContainers != null)
            {
                // Uses only the first model container whose MMesaKey is the Car or Motorbike class
                // name, so models in other containers of the make are never searched.
                List<Model> models = modelContainers.FirstOrDefault(x => x.MMesaKey.Equals(VehicleClasses.Car.ToString()) || x.MMesaKey.Equals(VehicleClasses.Motorbike.ToString())).GetModels();

                // HTML entities in the feed text are decoded before any comparison.
                modellDescription = HttpUtility.HtmlDecode(modellDescription);

                if (modellDescription.Contains(","))
                {
                    // Texts whose characters 1 to 7 read "-Klasse" skip the comma split:
                    // "E-Klasse, xy" goes straight to the substring search, while "Abc, xy" tries
                    // "Abc" first. Texts under 8 characters always take the comma path.
                    if (modellDescription.Length < 8 || modellDescription.Substring(1, 7) != "-Klasse")
                    {
                        var splittedModelByComata = modellDescription.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                        if (models != null && models.Count > 0)
                        {
                            // The first comma segment must equal MMesaValue ignoring case and
                            // match exactly one model; zero matches try AsApiValue the same way,
                            // and several matches fall through to the substring search.
                            var mMesaModel = models.Where(x => x.MMesaValue.ToLower().Equals(splittedModelByComata[0].ToLower())).ToList();

                            if (mMesaModel != null && mMesaModel.Count == 1)
                            {
                                return mMesaModel[0];
                            }
                            else if (mMesaModel != null && mMesaModel.Count == 0)
                            {
                                var apiModel = models.Where(x => x.AsApiValue.ToLower().Equals(splittedModelByComata[0].ToLower())).ToList();

                                if (apiModel != null && apiModel.Count == 1)
                                {
                                    return apiModel[0];
                                }
                            }
                        }
                    }
                }

                // Longest values are tried first so a longer name wins over a shorter one it
                // contains: for "Abc Sport", "Abc Sport" is checked before "Abc".
                var modelList = models.OrderByDescending(x => x.MMesaValue.Length).ToList();

                // Spaces are removed from both sides, so "AbcSport" in the feed still matches a
                // model "Abc Sport".
                var modellDescriptionWithoutSpaces = modellDescription.Replace(" ", "");

                foreach (var item in modelList)
                {
                    if (modellDescriptionWithoutSpaces.ToLower().Contains(item.MMesaValue.ToLower().Replace(" ", "")))
                    {
                        // An empty MMesaValue would match any text through Contains, so such a
                        // model is skipped here and the loop moves on.
                        if (!string.IsNullOrEmpty(item.MMesaValue))
                        {
                            return item;
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.AsApiValue) && modellDescriptionWithoutSpaces.ToLower().Contains(item.AsApiValue.ToLower().Replace(" ", "")))
                    {
                        return item;
                    }
                }

                // When nothing matched, the model named exactly "ANDERE" is returned, or null if
                // the make has none.
                return modelList.FirstOrDefault(x => x.MMesaValue.Equals("ANDERE"));
            }

            return null;
        }

        private string BuildMobileDetailUrl(long ebayAdId)
        {
            return string.Format("https://m.kleinanzeigen.de/s-anzeige/{0}/k0", ebayAdId);
        }

        private string BuildDetailUrl(long ebayAdId)
        {
            // The numeric ad ID is placed into the detail page path as a plain decimal followed by
            // the fixed "k0" segment, so ID 123 gives ".../s-anzeige/123/k0".
            return string.Format("https://www.kleinanzeigen.de/s-anzeige/{0}/k0", ebayAdId);
        }
    }
}
