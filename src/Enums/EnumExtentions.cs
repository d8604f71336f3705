using MobileLookupData.Enums;

namespace Carbon.Enums
{
    public static class EnumExtentions
    {
        /// <summary>
        /// The market's name as the user knows it, e.g. "mobile.de". Undefined gives an empty
        /// string.
        /// </summary>
        public static string GetString(this VehicleMarket market)
        {
            switch (market)
            {
                case VehicleMarket.Mobile:
                    return "mobile.de";
                case VehicleMarket.Autoscout24:
                    return "AutoScout24";
                case VehicleMarket.EbayKleinanzeigen:
                    return "eBay Kleinanzeigen";
                case VehicleMarket.BCA:
                    return "BCA";
                default:
                    return string.Empty;
            }
        }
    }
}
