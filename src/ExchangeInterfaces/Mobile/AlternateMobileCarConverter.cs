using System;
using System.Linq;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.LibraryDataCenter;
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

            Make make = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMesaKey == car.Hersteller || x.DisplayValue == car.Hersteller);
            if (make != null)
            {
                carContainer.Marke = make.DisplayValue;
                carContainer.MarkeOriginalKey = make.MMesaKey;
                carContainer.MakeObj = make;
            }
            carContainer.Modellbeschreibung = car.Modell;
            carContainer.marke_modell = ((make != null ? make.DisplayValue : car.Hersteller) + " " + car.Modell).Trim();

            if (car.Kilometerstand >= 0)
                carContainer.Mileage = car.Kilometerstand;
            if (car.Leistung > 0)
                carContainer.Power = car.Leistung;
            if (car.Preis > 0)
                carContainer.Price = car.Preis;
            if (!string.IsNullOrEmpty(car.Kraftstoff))
                carContainer.Fuel = car.Kraftstoff;
            if (car.ErstzulassungJahr > 0 && car.ErstzulassungMonat > 0)
                carContainer.FirstRegistration = new DateTime(car.ErstzulassungJahr, car.ErstzulassungMonat, 1).ToString("MM/yy", System.Globalization.CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(car.AdresseOrt))
                carContainer.ort = car.AdresseOrt;
            if (!string.IsNullOrEmpty(car.AdressePLZ))
                carContainer.CountryAndZip = carContainer.zip = "D-" + car.AdressePLZ;
            if (car.Kontakt.Count > 0)
                carContainer.telefon = string.Join(" & ", car.Kontakt);

            carContainer.picturelist.AddRange(car.Bilder);
            return carContainer;
        }
    }
}
