// Stands in for the maker's MobileLookupData library: a feature as read from a market's ad.
using System;

namespace MobileLookupData
{
    public class MobileFeature
    {
        public MobileFeature(String displayValue, String attributeName = null)
        {
            DisplayValue = displayValue;
            AttributeName = attributeName;
        }

        public String DisplayValue { get; set; }

        /// <summary>
        /// The market's attribute name of the feature; null when the ad gave none.
        /// </summary>
        public String AttributeName { get; set; }
    }
}
