using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;
using Carbon.KategorieVerwaltung;
using Carbon.Storage.Classes;
using MobileLookupData.Enums;

namespace Carbon.Helpers
{
	/// <summary> Texts for the filter details panel. </summary>
	public static class DisplayHelper
	{
		/// <summary> The name, then one line per market with the vehicle classes offered there, then the note if any. </summary>
		public static string GetTooltip(string displayValue, Dictionary<VehicleMarket, List<VehicleClasses>> supportedVehicleClasses, string note)
		{
			var lines = new List<string> { displayValue };
			if (supportedVehicleClasses != null)
			{
				lines.AddRange(supportedVehicleClasses.Select(m => m.Key + ": " + string.Join(", ", m.Value.Distinct())));
			}
			if (!string.IsNullOrEmpty(note))
			{
				lines.Add(note);
			}
			return string.Join("\n", lines);
		}

		/// <summary> "Class: category, category; Class: ..." with the categories' display names. </summary>
		public static string GetFilterCategoriesForFilterDetails(Dictionary<VehicleClasses, List<string>> filterCategories)
		{
			if (filterCategories == null)
			{
				return string.Empty;
			}
			var groups = filterCategories
				.Where(g => g.Value != null && g.Value.Count > 0)
				.Select(g => g.Key + ": " + string.Join(", ", g.Value.Select(k => CategoryContainerRepository.GetDisplayNameBy(k) ?? k)));
			return string.Join("; ", groups);
		}

		/// <summary> The seller filter's set fields, e.g. "Name: Muster (Contains), Musterweg 1, 12345 Musterstadt, Kundennr.: 42 (Exclude)". </summary>
		public static string GetSellerFilterDescription(SellerFilter seller)
		{
			if (seller == null)
			{
				return string.Empty;
			}
			var parts = new List<string>();
			if (!string.IsNullOrEmpty(seller.Name))
			{
				parts.Add("Name: " + seller.Name + (seller.NameFilterMode != FilterMode.None ? " (" + seller.NameFilterMode + ")" : string.Empty));
			}
			if (!string.IsNullOrEmpty(seller.Street))
			{
				parts.Add(seller.Street);
			}
			string place = ((seller.Zipcode ?? string.Empty) + " " + (seller.City ?? string.Empty)).Trim();
			if (place.Length > 0)
			{
				parts.Add(place);
			}
			if (seller.IsCustomerIdValid())
			{
				parts.Add("Kundennr.: " + seller.CustomerId.Value.Value + " (" + seller.CustomerId.Mode + ")");
			}
			if (seller.IgnoreEmptyValues)
			{
				parts.Add("leere Werte ignoriert");
			}
			return string.Join(", ", parts);
		}
	}
}
