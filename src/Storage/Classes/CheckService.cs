using System;
using System.Globalization;
using Carbon.DataModel;

namespace Carbon.Storage.Classes
{
    /// <summary>
    /// Checks the stored text of a filter bound before it is set on the filter. A missing, unreadable
    /// or negative number gives -1 (no bound); an invalid month or year gives an empty text.
    /// </summary>
    public static class CheckService
    {
        public const int MIN_YEAR_FIRSTREG = 1800;

        public static void CheckPriceFrom(FilterContainer filter, string value) { filter.PriceMin = ToBound(value); }
        public static void CheckPriceTo(FilterContainer filter, string value) { filter.PriceMax = ToBound(value); }
        public static void CheckMileageFrom(FilterContainer filter, string value) { filter.MileageMin = ToBound(value); }
        public static void CheckMileageTo(FilterContainer filter, string value) { filter.MileageMax = ToBound(value); }
        public static void CheckSeatsFrom(FilterContainer filter, string value) { filter.SeatsCountMin = ToBound(value); }
        public static void CheckSeatsTo(FilterContainer filter, string value) { filter.SeatsCountMax = ToBound(value); }
        public static void CheckCapacityFrom(FilterContainer filter, string value) { filter.Hubraumvon = ToBound(value); }
        public static void CheckCapacityTo(FilterContainer filter, string value) { filter.Hubraumbis = ToBound(value); }
        public static void CheckPowerFrom(FilterContainer filter, string value) { filter.kwvon = ToBound(value); }
        public static void CheckPowerTo(FilterContainer filter, string value) { filter.kwbis = ToBound(value); }

        public static void CheckEZMonatVonValue(FilterContainer filter, string value) { filter.Ezmonatvon = InRange(value, 1, 12); }
        public static void CheckEZMonatBisValue(FilterContainer filter, string value) { filter.Ezmonatbis = InRange(value, 1, 12); }
        public static void CheckEZJahrVonValue(FilterContainer filter, string value) { filter.Ezjahrvon = InRange(value, MIN_YEAR_FIRSTREG, DateTime.Now.Year + 1); }
        public static void CheckEZJahrBisValue(FilterContainer filter, string value) { filter.Ezjahrbis = InRange(value, MIN_YEAR_FIRSTREG, DateTime.Now.Year + 1); }

        /// <summary>
        /// The inventory search through the search service needs a make to narrow the query, so
        /// it is allowed only for filters with a selected make.
        /// </summary>
        public static void CheckSearchServiceAvialable(FilterContainer filter)
        {
            filter.IsInventoryFilteredAlowed = filter.SelectedMake != null;
        }

        private static int ToBound(string value)
        {
            int result;
            if (value != null && int.TryParse(value.Trim(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result) && result >= 0)
                return result;
            return -1;
        }

        private static string InRange(string value, int min, int max)
        {
            int result;
            if (value != null && int.TryParse(value.Trim(), out result) && result >= min && result <= max)
                return result.ToString();
            return "";
        }
    }
}
