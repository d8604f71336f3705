using System;
using MobileLookupData.Enums;

namespace Carbon.Enums
{
    /// <summary>
    /// Turns stored enum names (as written by ToString) back into values. Names are matched
    /// ignoring case and a number is taken as the value itself. Empty or unknown text gives the
    /// first value (Undefined, Spider, Default, None, FreeText, Include, And).
    /// </summary>
    public static class EnumConverter
    {
        public static VehicleMarket ToVehicleMarket(string value) => Parse<VehicleMarket>(value);

        public static VehicleOrigin ToVehicleOrigin(string value) => Parse<VehicleOrigin>(value);

        public static VehicleClasses ToVehicleClass(string value) => Parse<VehicleClasses>(value);

        public static InteriorType ToInteriorType(string value) => Parse<InteriorType>(value);

        public static SearchType ToSearchType(string value) => Parse<SearchType>(value);

        public static IncludeType ToIncludeType(string value) => Parse<IncludeType>(value);

        public static AndOrType ToAndOrType(string value) => Parse<AndOrType>(value);

        private static T Parse<T>(string value) where T : struct
        {
            T result;
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out result) ? result : default(T);
        }
    }
}
