using System.Collections.Generic;

namespace Carbon.DataModel
{
    /// <summary>
    /// The countries a site can lie in, by their German display names.
    /// </summary>
    public class CountriesRepository
    {
        public const string COUNTRY_DEFAULT = "Deutschland";

        private static readonly string[] Countries =
        {
            COUNTRY_DEFAULT, "Österreich", "Schweiz", "Belgien", "Dänemark", "Frankreich", "Italien",
            "Luxemburg", "Niederlande", "Polen", "Spanien", "Tschechien"
        };

        public List<string> GetAllDisplayValues()
        {
            return new List<string>(Countries);
        }
    }
}
