using System;

namespace Carbon.DataModel
{
    /// <summary>
    /// One of the dealer's own sites. A new site is active; a deleted one is only deactivated
    /// until the locations are saved.
    /// </summary>
    public class LocationContainer
    {
        public LocationContainer()
        {
            IsActive = true;
            Description = string.Empty;
            Country = CountriesRepository.COUNTRY_DEFAULT;
            Street = string.Empty;
            ZipCode = string.Empty;
            City = string.Empty;
        }

        public int UniqueID { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        public string Country { get; set; }
        public string Street { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }

        /// <summary>
        /// The same place: country, postcode, city and street agree, ignoring case and outer
        /// blanks; the description does not count.
        /// </summary>
        public bool IsSame(LocationContainer other)
        {
            return other != null
                && SameText(Country, other.Country)
                && SameText(ZipCode, other.ZipCode)
                && SameText(City, other.City)
                && SameText(Street, other.Street);
        }

        private static bool SameText(string a, string b)
        {
            return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
