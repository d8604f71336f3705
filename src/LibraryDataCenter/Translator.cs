using System.Collections.Generic;
using MobileLookupData.Enums;

namespace Carbon.LibraryDataCenter
{
    /// <summary>
    /// Tables that turn values of old filter files into the values of the current lookups.
    /// </summary>
    public class Translator
    {
        public static Translator Instance { get; } = new Translator();

        /// <summary>
        /// Old equipment display texts whose name changed; texts not listed kept their name.
        /// </summary>
        public Dictionary<string, string> OldToNewDisplayValue { get; } = new Dictionary<string, string>
        {
            { "Allrad", "Allradantrieb" },
            { "Navi", "Navigationssystem" },
            { "Xenon", "Xenonscheinwerfer" },
            { "AHK", "Anhängerkupplung" },
        };

        /// <summary>
        /// Per vehicle class: old category key (see CategoryContainerRepository) to the key of the
        /// category feature in the feature lookup.
        /// </summary>
        public Dictionary<VehicleClasses, Dictionary<string, string>> AllOldVehicleClassTranslation { get; } = new Dictionary<VehicleClasses, Dictionary<string, string>>
        {
            {
                VehicleClasses.Car, new Dictionary<string, string>
                {
                    { "Limousine", "Limousine" },
                    { "Kombi", "EstateCar" },
                    { "Cabrio", "Cabrio" },
                    { "Sportwagen", "SportsCar" },
                    { "Gelaendewagen", "OffRoad" },
                    { "Kleinwagen", "SmallCar" },
                    { "Van", "Van" },
                    { "Andere", "OtherCar" },
                }
            },
        };

        private Translator()
        {
        }
    }
}
