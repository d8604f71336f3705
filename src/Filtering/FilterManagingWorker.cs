using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.KategorieVerwaltung;
using Carbon.Net_SelfRead;
using Carbon.Storage.Classes;
using Carbon.Storage.Repositories;
using Features.DataModels;
using MobileLookupData.Enums;

namespace Carbon.Filtering
{
	/// <summary>
	/// Matches found vehicles against the active filters and reports each match through
	/// FilteringFinished. A vehicle of a blocked seller, or one that repeats an earlier vehicle on
	/// the fields the duplicate settings name, reaches no filter. A vehicle that several filters
	/// match is reported once per filter (the second and later as copies). Duplicates are only
	/// dropped while the duplicate filter is active.
	/// </summary>
	public class FilterManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
	{
		private readonly HashSet<int> seenIdentifiers = new HashSet<int>();

		public FilterManagingWorker(Action<CarContainer> filteringFinished) : base("FilterManagingWorker", 50)
		{
			FilteringFinished = filteringFinished;
			SellerBlackListRepository.load_from_file();
		}

		public Action<CarContainer> FilteringFinished { get; private set; }

		protected override void DoWork()
		{
			CarContainer vehicle;
			while (!StopRequested && (vehicle = CarContainerFiltering.GetFirstAndDelete()) != null)
			{
				FilterVehicle(vehicle);
			}
		}

		/// <summary>Runs one vehicle through the block list, the duplicate check and every active filter; returns the hits.</summary>
		public List<CarContainer> FilterVehicle(CarContainer vehicle)
		{
			List<CarContainer> hits = new List<CarContainer>();
			FoundVehicles.Add(vehicle.carid, DateTime.Now);
			if (IsSellerBlocked(vehicle) || (AppsConfig.activeDuplicateFilter && !seenIdentifiers.Add(vehicle.Identifier)))
			{
				return hits;
			}
			foreach (FilterContainer filter in Filter.GetFilterList().Where(f => f.IsActive).ToList())
			{
				if (!Matches(filter, vehicle))
				{
					continue;
				}
				CarContainer hit = hits.Count == 0 ? vehicle : vehicle.GetClone();
				hit.SellerInfo = vehicle.SellerInfo;
				hit.foundFromFilter = filter.FilterId;
				hit.FoundFromFilterColor = filter.FilterColor;
				hit.FoundFromFilterSound = string.IsNullOrEmpty(filter.FilterSound) ? AppsConfig.sound_tone : filter.FilterSound;
				filter.AddVehicle(hit);
				filter.LastVehicleSucessfullFiltered = DateTime.Now;
				FilterTrefferManagement.AddCarContainer(hit, filter);
				hits.Add(hit);
				FilteringFinished?.Invoke(hit);
			}
			return hits;
		}

		/// <summary>A block list entry found (ignoring case) in the seller's name or the seller text of the listing.</summary>
		public static bool IsSellerBlocked(CarContainer vehicle)
		{
			string seller = ((vehicle.SellerInfo != null ? vehicle.SellerInfo.Name : null) + " " + vehicle.anbieter_html).ToLowerInvariant();
			return SellerBlackListRepository.AnbietersperreList.Any(entry => !string.IsNullOrWhiteSpace(entry) && seller.Contains(entry.Trim().ToLowerInvariant()));
		}

		/// <summary>True when the vehicle meets every criterion of the filter.</summary>
		public static bool Matches(FilterContainer f, CarContainer car)
		{
			return MatchesMarket(f, car.Market)
				&& MatchesMakeAndModel(f, car)
				&& InRange(GetFilterPrice(f, car), f.PriceMin, f.PriceMax, f.ignoreLeerPreis)
				&& InRange(car.Mileage, f.MileageMin, f.MileageMax, f.ignoreLeerKilometerstand)
				&& InRange(car.SeatCount, f.SeatsCountMin, f.SeatsCountMax, false)
				&& InRange(car.hubraum, f.Hubraumvon, f.Hubraumbis, f.ignoreLeerHubraum)
				&& InRange(car.Power, f.kwvon, f.kwbis, f.ignoreLeerKw)
				&& (!f.BatteryCapacity.HasValue || (car.BatteryCapacity ?? 0) >= f.BatteryCapacity.Value)
				&& MatchesFirstRegistration(f, car.FirstRegistrationDate, DateTime.Today)
				&& MatchesCategory(f, car)
				&& MatchesFeatures(f, car)
				&& MatchesList(f.Fuels, new[] { car.Fuel, car.FuelOriginalKey }, false)
				&& MatchesList(f.ConditionUseages, new[] { car.ConditionUsage }, f.IgnoreMissingConditionUsage)
				&& MatchesSellerType(f, car.haendler_privat)
				&& MatchesSeller(f.Seller, car)
				&& MatchesFullText(f, car);
		}

		private static bool MatchesMarket(FilterContainer f, VehicleMarket market)
		{
			switch (market)
			{
				case VehicleMarket.Mobile: return f.doFilterMobile;
				case VehicleMarket.Autoscout24: return f.doFilterAutoscout;
				case VehicleMarket.EbayKleinanzeigen: return f.doFilterEbayKleinanzeigen;
				case VehicleMarket.BCA: return f.doFilterBCA;
				default: return false;
			}
		}

		/// <summary>
		/// The make must be the filter's (any make when empty). Models: the vehicle's model must
		/// contain one of the filter's models, start with one (nurModellanfangPruefen) or equal one
		/// (ExactMatch); a model that is excluded the same way fails.
		/// </summary>
		private static bool MatchesMakeAndModel(FilterContainer f, CarContainer car)
		{
			if (!string.IsNullOrWhiteSpace(f.Make) && !string.Equals(f.Make.Trim(), car.Marke.Trim(), StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			List<string> models = GetModelList(f.ModellsForFiltering, f.Models);
			List<string> exclusions = GetModelList(f.NegatedModellsForFiltering, f.modellausschluss);
			return (models.Count == 0 || models.Any(m => ModelMatches(f, car.Modell, m))) && !exclusions.Any(m => ModelMatches(f, car.Modell, m));
		}

		private static List<string> GetModelList(List<string> list, string text)
		{
			IEnumerable<string> models = list != null && list.Count > 0 ? list : (text ?? string.Empty).Split(',');
			return models.Select(m => m.Trim()).Where(m => m.Length > 0).ToList();
		}

		private static bool ModelMatches(FilterContainer f, string carModel, string model)
		{
			string value = (carModel ?? string.Empty).Trim();
			if (f.ExactMatch)
			{
				return string.Equals(value, model, StringComparison.OrdinalIgnoreCase);
			}
			if (f.nurModellanfangPruefen)
			{
				return value.StartsWith(model, StringComparison.OrdinalIgnoreCase);
			}
			return value.IndexOf(model, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>Gross price, or net (brutto off), or the dealer price (only, or where the listing has one).</summary>
		private static int GetFilterPrice(FilterContainer f, CarContainer car)
		{
			if (f.filterdealerpriceonly || (f.filterdealerpriceifpossible && car.preis_haendler > 0))
			{
				return f.brutto ? car.preis_haendler : car.preis_netto_haendler;
			}
			return f.brutto ? car.Price : car.preis_netto;
		}

		/// <summary>
		/// A bound of -1 is not set. A missing value (0 or less) passes only with the ignore-empty
		/// flag when a bound is set.
		/// </summary>
		public static bool InRange(int value, int min, int max, bool ignoreEmpty)
		{
			if (min < 0 && max < 0)
			{
				return true;
			}
			if (value <= 0)
			{
				return ignoreEmpty;
			}
			return (min < 0 || value >= min) && (max < 0 || value <= max);
		}

		/// <summary>
		/// First registration between month/year "von" and "bis" (a missing month is January resp.
		/// December), not older and not younger than the given number of months.
		/// </summary>
		public static bool MatchesFirstRegistration(FilterContainer f, DateTime firstRegistration, DateTime today)
		{
			int yearFrom = ParseInt(f.Ezjahrvon), yearTo = ParseInt(f.Ezjahrbis);
			bool restricted = yearFrom > 0 || yearTo > 0 || f.Eznichtaelterals > -1 || f.Eznichtjuengerals > -1;
			if (!restricted)
			{
				return true;
			}
			if (firstRegistration == DateTime.MinValue)
			{
				return f.ignoreLeerErstzulassung;
			}
			DateTime month = new DateTime(firstRegistration.Year, firstRegistration.Month, 1);
			DateTime thisMonth = new DateTime(today.Year, today.Month, 1);
			return (yearFrom <= 0 || month >= new DateTime(yearFrom, Math.Max(1, ParseInt(f.Ezmonatvon)), 1))
				&& (yearTo <= 0 || month <= new DateTime(yearTo, ParseInt(f.Ezmonatbis) > 0 ? ParseInt(f.Ezmonatbis) : 12, 1))
				&& (f.Eznichtaelterals < 0 || month >= thisMonth.AddMonths(-f.Eznichtaelterals))
				&& (f.Eznichtjuengerals < 0 || month <= thisMonth.AddMonths(-f.Eznichtjuengerals));
		}

		private static int ParseInt(string text)
		{
			int value;
			return int.TryParse((text ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>With chosen categories the vehicle's class must be one of them and, where the class lists categories, its category one of those.</summary>
		private static bool MatchesCategory(FilterContainer f, CarContainer car)
		{
			if (f.FilterCategories == null || f.FilterCategories.Count == 0)
			{
				return true;
			}
			if (string.IsNullOrEmpty(car.Category) && string.IsNullOrEmpty(car.CategoryOriginalKey) && f.ignoreLeerKategorie)
			{
				return true;
			}
			List<string> categories;
			if (!f.FilterCategories.TryGetValue(car.Class, out categories))
			{
				return false;
			}
			// A vehicle names its category by a market key or by the lookup's display name.
			return MatchesList(categories.Concat(categories.Select(CategoryContainerRepository.GetDisplayNameBy)).ToList(), new[] { car.Category, car.CategoryOriginalKey }, false);
		}

		/// <summary>
		/// Equipment (MobileLookupEnum.Features) must all be there; of every other group one of the
		/// chosen entries. A vehicle without the group passes only with its ignore-empty flag.
		/// </summary>
		private static bool MatchesFeatures(FilterContainer f, CarContainer car)
		{
			foreach (KeyValuePair<MobileLookupEnum, List<FeatureWrapper>> group in f.Features.Where(g => g.Value != null && g.Value.Count > 0))
			{
				List<FeatureWrapper> carFeatures;
				if (car.Features == null || !car.Features.TryGetValue(group.Key, out carFeatures) || carFeatures.Count == 0)
				{
					if (IgnoresEmpty(f, group.Key))
					{
						continue;
					}
					return false;
				}
				Func<FeatureWrapper, bool> present = wanted => carFeatures.Any(c => c == wanted || string.Equals(c.DisplayName, wanted.DisplayName, StringComparison.OrdinalIgnoreCase));
				if (group.Key == MobileLookupEnum.Features ? !group.Value.All(present) : !group.Value.Any(present))
				{
					return false;
				}
			}
			return true;
		}

		private static bool IgnoresEmpty(FilterContainer f, MobileLookupEnum group)
		{
			switch (group)
			{
				case MobileLookupEnum.Climatisations: return f.ignoreLeerKlima;
				case MobileLookupEnum.Gears: return f.ignoreLeerGetriebe;
				case MobileLookupEnum.ExteriorColors: return f.ignoreLeerFarbe;
				case MobileLookupEnum.EmissionClasses: return f.ignoreLeerSchadstoff;
				case MobileLookupEnum.EmissionStickers: return f.ignoreLeerUmweltplakette;
				case MobileLookupEnum.Doorcounts: return f.ignoreLeerAnzahlDerTueren;
				default: return false;
			}
		}

		/// <summary>
		/// An empty choice or "beliebig" (the store's entry for no choice) takes everything; else one
		/// of the vehicle's values must be chosen (an empty value passes only with ignoreEmpty).
		/// </summary>
		private static bool MatchesList(List<string> chosen, string[] values, bool ignoreEmpty)
		{
			if (chosen == null || chosen.Count == 0 || chosen.Contains("beliebig"))
			{
				return true;
			}
			if (values.All(string.IsNullOrEmpty))
			{
				return ignoreEmpty;
			}
			return values.Any(v => !string.IsNullOrEmpty(v) && chosen.Any(c => string.Equals(c.Trim(), v.Trim(), StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>"gewerblich" is a commercial private seller, "Privat" a private one, anything else a dealer.</summary>
		public static bool MatchesSellerType(FilterContainer f, string haendlerPrivat)
		{
			string type = (haendlerPrivat ?? string.Empty).ToLowerInvariant();
			if (type.Contains("gewerb"))
			{
				return f.IsComercialSeller;
			}
			return type.Contains("privat") ? f.IsPrivatSeller : f.IsDealerSeller;
		}

		/// <summary>
		/// Customer number (Include/Exact: equal, Exclude: not equal), name by NameFilterMode,
		/// street and city contained, zip code at the start. Missing seller data passes only with
		/// IgnoreEmptyValues.
		/// </summary>
		public static bool MatchesSeller(SellerFilter seller, CarContainer car)
		{
			if (seller == null || !seller.IsValid())
			{
				return true;
			}
			if (seller.IsCustomerIdValid())
			{
				int customerId = car.SellerInfo != null ? car.SellerInfo.CustomerId : 0;
				if (customerId == 0)
				{
					if (!seller.IgnoreEmptyValues)
					{
						return false;
					}
				}
				else if ((customerId == seller.CustomerId.Value.Value) == (seller.CustomerId.Mode == FilterMode.Exclude))
				{
					return false;
				}
			}
			return MatchesText(seller.Name, car.SellerInfo != null ? car.SellerInfo.Name : null, seller.NameFilterMode, seller.IgnoreEmptyValues)
				&& MatchesText(seller.Street, car.SellerInfo != null ? car.SellerInfo.Street : null, FilterMode.Contains, seller.IgnoreEmptyValues)
				&& MatchesText(seller.Zipcode, car.zip, FilterMode.StartsWith, seller.IgnoreEmptyValues)
				&& MatchesText(seller.City, car.ort, FilterMode.Contains, seller.IgnoreEmptyValues);
		}

		private static bool MatchesText(string wanted, string value, FilterMode mode, bool ignoreEmpty)
		{
			if (string.IsNullOrWhiteSpace(wanted) || mode == FilterMode.None)
			{
				return true;
			}
			if (string.IsNullOrWhiteSpace(value))
			{
				return ignoreEmpty;
			}
			string w = wanted.Trim(), v = value.Trim();
			switch (mode)
			{
				case FilterMode.Exact:
				case FilterMode.Include: return string.Equals(v, w, StringComparison.OrdinalIgnoreCase);
				case FilterMode.StartsWith: return v.StartsWith(w, StringComparison.OrdinalIgnoreCase);
				case FilterMode.Exclude: return v.IndexOf(w, StringComparison.OrdinalIgnoreCase) < 0;
				default: return v.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0;
			}
		}

		/// <summary>
		/// The full-text items, read from left to right, each joined to the result so far by the
		/// And/Or of the item before it. An item looks in the description, the equipment or both,
		/// and must (Include) or must not (Exclude) find its text. A vehicle without any text
		/// passes with ignoreLeerFreitext.
		/// </summary>
		public static bool MatchesFullText(FilterContainer f, CarContainer car)
		{
			List<FullTextSearchItem> items = (f.VolltextItemList ?? new List<FullTextSearchItem>()).Where(i => !string.IsNullOrWhiteSpace(i.Content)).ToList();
			if (items.Count == 0)
			{
				return true;
			}
			string description = car.freitext_info ?? string.Empty;
			string features = (car.FeaturesCSV ?? string.Empty) + " " + string.Join(" ", (car.Features ?? new Dictionary<MobileLookupEnum, List<FeatureWrapper>>()).Values.SelectMany(l => l).Select(w => w.DisplayName));
			if (description.Trim().Length == 0 && features.Trim().Length == 0 && f.ignoreLeerFreitext)
			{
				return true;
			}
			bool result = false;
			for (int i = 0; i < items.Count; i++)
			{
				string text = items[i].SearchType == SearchType.FreeText ? description : items[i].SearchType == SearchType.Features ? features : description + " " + features;
				bool found = text.IndexOf(items[i].Content.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
				bool itemResult = items[i].IncludeType == IncludeType.Include ? found : !found;
				result = i == 0 ? itemResult : items[i - 1].AndOrType == AndOrType.And ? result && itemResult : result || itemResult;
			}
			return result;
		}
	}
}
