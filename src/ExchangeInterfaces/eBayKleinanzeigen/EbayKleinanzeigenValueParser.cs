namespace Carbon.ExchangeInterfaces.eBayKleinanzeigen
{
	/// <summary>
	/// Turns Kleinanzeigen's value texts into the display names of the feature lookup.
	/// </summary>
	public class EbayKleinanzeigenValueParser
	{
		/// <summary>
		/// "Hybrid" gives "Hybrid (Benzin/Elektro)", "LPG"/"Autogas" "Autogas (LPG)", "CNG"/"Erdgas"
		/// "Erdgas (CNG)"; any other text (Benzin, Diesel, Elektro, ...) is kept as it is.
		/// </summary>
		public string ParseFuel(string kraftstoff)
		{
			string text = kraftstoff.Trim();
			string lower = text.ToLower();
			if (lower.StartsWith("hybrid"))
				return "Hybrid (Benzin/Elektro)";
			if (lower.Contains("lpg") || lower.StartsWith("autogas"))
				return "Autogas (LPG)";
			if (lower.Contains("cng") || lower.StartsWith("erdgas"))
				return "Erdgas (CNG)";
			return text;
		}
	}
}
