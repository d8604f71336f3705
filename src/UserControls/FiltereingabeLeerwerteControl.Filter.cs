/*
 * Copies sixteen ignore-empty-value flags between a FilterContainer and the control's fields:
 * ReadFilter fills the control from a filter, WriteFilter puts them back.
 */
using Carbon.DataModel;

namespace Carbon.UserControls
{
	public partial class FiltereingabeLeerwerteControl
	{
		/// <summary> Takes the filter's "ignore empty values" flags; call before the control loads. </summary>
		public void ReadFilter(FilterContainer filter)
		{
			// A null filter throws here, at the first read.
			leerAnzahlDerTueren = filter.ignoreLeerAnzahlDerTueren;
			leerPreis = filter.ignoreLeerPreis;
			leerErstzulassung = filter.ignoreLeerErstzulassung;
			leerKilometerstand = filter.ignoreLeerKilometerstand;
			leerKlima = filter.ignoreLeerKlima;
			// The control's field is leerGetriebeart, the filter's is ignoreLeerGetriebe; keep
			// this pair matched in both methods.
			leerGetriebeart = filter.ignoreLeerGetriebe;
			leerHubraum = filter.ignoreLeerHubraum;
			leerKategorie = filter.ignoreLeerKategorie;
			leerKw = filter.ignoreLeerKw;
			leerFarbe = filter.ignoreLeerFarbe;
			leerPlzUndLand = filter.ignoreLeerPlzUndLand;
			leerFreitext = filter.ignoreLeerFreitext;
			leerSchadstoff = filter.ignoreLeerSchadstoff;
			leerUmweltplakette = filter.ignoreLeerUmweltplakette;
			leerHauptuntersuchung = filter.ignoreLeerHauptuntersuchung;
			// This flag has the same name on both sides, unlike the leer fields.
			IgnoreMissingConditionUsage = filter.IgnoreMissingConditionUsage;
		}

		/// <summary>
		/// Mirror of ReadFilter: every line must map the same pair the other way, so a filter read
		/// and written back keeps each flag, e.g. ignoreLeerPreis true stays true.
		/// </summary>
		public void WriteFilter(FilterContainer filter)
		{
			filter.ignoreLeerAnzahlDerTueren = leerAnzahlDerTueren;
			filter.ignoreLeerPreis = leerPreis;
			filter.ignoreLeerErstzulassung = leerErstzulassung;
			filter.ignoreLeerKilometerstand = leerKilometerstand;
			filter.ignoreLeerKlima = leerKlima;
			filter.ignoreLeerGetriebe = leerGetriebeart;
			filter.ignoreLeerHubraum = leerHubraum;
			filter.ignoreLeerKategorie = leerKategorie;
			filter.ignoreLeerKw = leerKw;
			filter.ignoreLeerFarbe = leerFarbe;
			filter.ignoreLeerPlzUndLand = leerPlzUndLand;
			filter.ignoreLeerFreitext = leerFreitext;
			filter.ignoreLeerSchadstoff = leerSchadstoff;
			filter.ignoreLeerUmweltplakette = leerUmweltplakette;
			filter.ignoreLeerHauptuntersuchung = leerHauptuntersuchung;
			filter.IgnoreMissingConditionUsage = IgnoreMissingConditionUsage;
		}
	}
}
