// Stands in for the maker's ARClient library (the alternate push feed client): one vehicle as the
// push server sends it (one <Car> element in XmlSerializer form per line) and its enumerations.
// A number of -1 or 0 means "not given".
using System.Collections.Generic;

namespace ARClient
{
	public enum EnumVehicleMainType { None, Auto, Anhänger, Bus, Motorrad, Nutzfahrzeug_ueber_7_5t, Nutzfahrzeug_bis_7_5t, Sattelzugmaschine, Wohnmobil, Baumaschine, Landwirtschaft, Stapler, Sattelanhänger }

	public enum EnumTransmission { None, Automatik, Manuell, Halbautomatik }

	public enum EnumSellerType { None, Anbieter, Privat, Händler }

	public class Car
	{
		public long ID { get; set; }
		public string Quelle { get; set; }
		public string Hersteller { get; set; }
		public string Modell { get; set; }
		public string Beschreibung { get; set; }
		public string Farbe { get; set; }
		public bool FarbeMettalic { get; set; }
		public EnumVehicleMainType VehicleMainType { get; set; }
		public string Kategorie { get; set; }
		public int Kilometerstand { get; set; } = -1;
		public string Kraftstoff { get; set; }
		public int Leistung { get; set; } = -1;
		public int Preis { get; set; } = -1;
		public EnumTransmission Transmission { get; set; }
		public int HUJahr { get; set; }
		public int HUMonat { get; set; }
		public int ErstzulassungJahr { get; set; }
		public int ErstzulassungMonat { get; set; }
		public EnumSellerType SellerType { get; set; }
		public string AdresseOrt { get; set; }
		public string AdressePLZ { get; set; }
		public List<string> Kontakt { get; set; } = new List<string>();
		public List<string> Bilder { get; set; } = new List<string>();
	}
}
