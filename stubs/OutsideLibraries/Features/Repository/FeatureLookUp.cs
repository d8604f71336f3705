// Stands in for the maker's Features library (namespace Features.Repository): the feature lookup
// that maps market keys to FeatureWrappers, with a small built-in data set (a few entries per
// category, mobile.de keys and AutoScout24 ids, the body categories as the market converters key them).
using System;
using System.Collections.Generic;
using System.Linq;
using Features.DataModels;
using MobileLookupData.Enums;

namespace Features.Repository
{
    public class FeatureLookUp
    {
        // One row per entry: display name | mobile.de key | AutoScout24 key (an empty key: not on that market).
        private static readonly Dictionary<MobileLookupEnum, string[]> FeatureTable = new Dictionary<MobileLookupEnum, string[]>
        {
            { MobileLookupEnum.Fuels, new[] { "Benzin|PETROL|B", "Diesel|DIESEL|D", "Elektro|ELECTRICITY|E", "Hybrid (Benzin/Elektro)|HYBRID|2", "Autogas (LPG)|LPG|L", "Erdgas (CNG)|CNG|C" } },
            { MobileLookupEnum.Gears, new[] { "Schaltgetriebe|MANUAL_GEAR|M", "Automatik|AUTOMATIC_GEAR|A", "Halbautomatik|SEMIAUTOMATIC_GEAR|S" } },
            { MobileLookupEnum.Climatisations, new[] { "Keine Klimaanlage|NO_CLIMATISATION|", "Klimaanlage|MANUAL_CLIMATISATION|30", "Klimaautomatik|AUTOMATIC_CLIMATISATION|5", "2-Zonen-Klimaautomatik|AUTOMATIC_CLIMATISATION_2_ZONES|120", "3-Zonen-Klimaautomatik|AUTOMATIC_CLIMATISATION_3_ZONES|121", "4-Zonen-Klimaautomatik|AUTOMATIC_CLIMATISATION_4_ZONES|122" } },
            { MobileLookupEnum.Doorcounts, new[] { "2/3|TWO_OR_THREE|2", "4/5|FOUR_OR_FIVE|4", "6/7|SIX_OR_SEVEN|6" } },
            { MobileLookupEnum.EmissionClasses, new[] { "Euro 4|EURO4|4", "Euro 5|EURO5|5", "Euro 6|EURO6|6", "Euro 6d|EURO6D|9" } },
            { MobileLookupEnum.EmissionStickers, new[] { "1 (Keine)|EMISSIONSSTICKER_NONE|1", "2 (Rot)|EMISSIONSSTICKER_RED|2", "3 (Gelb)|EMISSIONSSTICKER_YELLOW|3", "4 (Grün)|EMISSIONSSTICKER_GREEN|4" } },
            { MobileLookupEnum.ExteriorColors, new[] { "Schwarz|BLACK|102", "Weiß|WHITE|113", "Silber|SILVER|112", "Grau|GREY|106", "Blau|BLUE|104", "Rot|RED|111", "Metallic|METALLIC|M1" } },
            { MobileLookupEnum.InteriorTypes, new[] { "Vollleder|FULL_LEATHER|L1", "Teilleder|PART_LEATHER|L2", "Stoff|FABRIC|L3", "Alcantara|ALCANTARA|L4" } },
            { MobileLookupEnum.DaytimeRunningLamps, new[] { "Tagfahrlicht|DAYTIME_RUNNING_LIGHTS|129", "LED-Tagfahrlicht|LED_RUNNING_LIGHTS|130" } },
            { MobileLookupEnum.ParkingAssistants, new[] { "Einparkhilfe vorne|FRONT_SENSORS|40", "Einparkhilfe hinten|REAR_SENSORS|41", "Rückfahrkamera|REAR_VIEW_CAM|42", "Selbstlenkende Systeme|AUTOMATIC_PARKING|43" } },
            { MobileLookupEnum.SpeedControls, new[] { "Tempomat|CRUISE_CONTROL|14", "Abstandstempomat|ADAPTIVE_CRUISE_CONTROL|15" } },
            { MobileLookupEnum.TrailerCouplingTypes, new[] { "Anhängerkupplung|TRAILER_COUPLING_FIX|20", "Anhängerkupplung abnehmbar|TRAILER_COUPLING_DETACHABLE|21", "Anhängerkupplung schwenkbar|TRAILER_COUPLING_SWIVELING|22" } },
            { MobileLookupEnum.HeadlightTypes, new[] { "Xenonscheinwerfer|XENON_HEADLIGHTS|31", "LED-Scheinwerfer|LED_HEADLIGHTS|32", "Laserlicht|LASER_HEADLIGHTS|33" } },
            { MobileLookupEnum.Airbags, new[] { "Fahrer-Airbag|DRIVER_AIRBAG|50", "Front-Airbags|FRONT_AIRBAGS|51", "Front- und Seiten-Airbags|FRONT_AND_SIDE_AIRBAGS|52" } },
            { MobileLookupEnum.BendingLightsTypes, new[] { "Kurvenlicht|BENDING_LIGHTS|60", "Adaptives Kurvenlicht|ADAPTIVE_BENDING_LIGHTS|61" } },
            { MobileLookupEnum.SlidingDoorTypes, new[] { "Schiebetür rechts|SLIDING_DOOR_RIGHT|70", "Schiebetür links|SLIDING_DOOR_LEFT|71", "Schiebetür beidseitig|SLIDING_DOOR_BOTH_SIDED|72" } },
            { MobileLookupEnum.Batteries, new[] { "Batterie gekauft|BATTERY_PURCHASED|80", "Batterie gemietet|BATTERY_RENTED|81" } },
            { MobileLookupEnum.RadioTypes, new[] { "Radio|TUNER|90", "DAB-Radio|DAB_RADIO|91" } },
            { MobileLookupEnum.BreakdownServices, new[] { "Reifenpannenset|REPAIR_KIT|95", "Notrad|EMERGENCY_WHEEL|96", "Reserverad|SPARE_WHEEL|97" } },
            { MobileLookupEnum.HydraulicInstallations, new[] { "Kipper|TIPPER|", "Ladekran|CRANE|", "Frontlader|FRONT_LOADER|" } },
            { MobileLookupEnum.DrivingCabs, new[] { "Nahverkehrsfahrerhaus|LOCAL_CAB|", "Fernverkehrsfahrerhaus|LONG_DISTANCE_CAB|" } },
            { MobileLookupEnum.DrivingMode, new[] { "Fahrersitz|SEAT|", "Fahrerstand|STAND|", "Mitgänger|WALK_BEHIND|" } },
            { MobileLookupEnum.WheelFormulas, new[] { "4x2|FOUR_BY_TWO|", "4x4|FOUR_BY_FOUR|", "6x4|SIX_BY_FOUR|" } },
            { MobileLookupEnum.Features, new[] { "ABS|ABS|1", "Allradantrieb|FOUR_WHEEL_DRIVE|11", "Navigationssystem|NAVIGATION_SYSTEM|23", "Sitzheizung|ELECTRIC_HEATED_SEATS|34", "Panoramadach|PANORAMIC_GLASS_ROOF|37", "Schiebedach|SUNROOF|38", "Bluetooth|BLUETOOTH|124", "Alufelgen|ALLOY_WHEELS|15A", "Standheizung|AUXILIARY_HEATING|16", "Lenkradheizung||125" } },
            { MobileLookupEnum.Conditions, new[] { "Neufahrzeug|NEW|N", "Gebrauchtfahrzeug|USED|U" } },
            { MobileLookupEnum.Usages, new[] { "Jahreswagen|EMPLOYEES_CAR|J", "Oldtimer|CLASSIC|O", "Vorführfahrzeug|DEMONSTRATION|D", "Tageszulassung|PRE_REGISTRATION|S" } },
        };

        // Per vehicle class: display name | mobile.de key | AutoScout24 key, then its body categories.
        private static readonly Dictionary<VehicleClasses, string[]> CategoryTable = new Dictionary<VehicleClasses, string[]>
        {
            { VehicleClasses.Car, new[] { "Pkw|Car|C", "Limousine|Limousine|6", "Kombi|EstateCar|5", "Cabrio/Roadster|Cabrio|2", "Sportwagen/Coupé|SportsCar|3", "SUV/Geländewagen/Pickup|OffRoad|4", "Kleinwagen|SmallCar|1", "Van/Minibus|Van|12", "Andere|OtherCar|7" } },
            { VehicleClasses.Motorbike, new[] { "Motorrad|Motorbike|B", "Motorrad|Motorcycle|101", "Motorroller/Scooter|Scooter|103", "Quad|Quad|104", "Mofa/Mokick/Moped|MotorAssistedBicycleAndSmallMoped|105" } },
            { VehicleClasses.MobileHome, new[] { "Wohnmobil|MobileHome|N", "Kastenwagen|VanMotorhome|", "Integrierter|Integrated|", "Alkoven|Alcoves|", "Teilintegrierter|PartlyIntegrated|", "Wohnwagen|Caravan|" } },
            { VehicleClasses.VanUpTo7500, new[] { "Transporter bis 7,5 t|VanUpTo7500|X", "Kasten|BoxVan|", "Pritsche|PlatformVan|" } },
            { VehicleClasses.TruckOver7500, new[] { "Lkw über 7,5 t|TruckOver7500|T", "Andere Lkw|OtherTruckOver7500|" } },
            { VehicleClasses.SemiTrailerTruck, new[] { "Sattelzugmaschine|SemiTrailerTruck|ST", "Standard-Sattelzugmaschine|StandardTractor|", "Schwerlast-Sattelzugmaschine|HeavyLoadTractor|" } },
            { VehicleClasses.Trailer, new[] { "Anhänger|Trailer|L", "Kofferanhänger|BoxTrailer|", "Pritschenanhänger|PlatformTrailer|" } },
            { VehicleClasses.SemiTrailer, new[] { "Sattelauflieger|SemiTrailer|SL", "Kühlauflieger|RefrigeratedSemiTrailer|", "Planenauflieger|CurtainsiderSemiTrailer|" } },
            { VehicleClasses.Bus, new[] { "Bus|Bus|BU", "Reisebus|Coach|", "Stadtbus|CityBus|", "Kleinbus|MiniBus|" } },
            { VehicleClasses.ConstructionMachine, new[] { "Baumaschine|ConstructionMachine|BM", "Bagger|Excavator|", "Radlader|WheelLoader|" } },
            { VehicleClasses.AgriculturalVehicle, new[] { "Landwirtschaftliches Fahrzeug|AgriculturalVehicle|AG", "Traktor|Tractor|", "Mähdrescher|CombineHarvester|" } },
            { VehicleClasses.ForkliftTruck, new[] { "Stapler|ForkliftTruck|FT", "Frontstapler|FrontForklift|", "Seitenstapler|SideForklift|" } },
        };

        // Categories that describe the vehicle itself rather than its equipment.
        private static readonly MobileLookupEnum[] VehicleDataEnums =
        {
            MobileLookupEnum.Fuels, MobileLookupEnum.Gears, MobileLookupEnum.Doorcounts, MobileLookupEnum.EmissionClasses,
            MobileLookupEnum.EmissionStickers, MobileLookupEnum.ExteriorColors, MobileLookupEnum.Conditions, MobileLookupEnum.Usages,
        };

        private readonly List<FeatureWrapper> features = new List<FeatureWrapper>();
        private readonly Dictionary<VehicleClasses, FeatureWrapperGroup> categoryGroups = new Dictionary<VehicleClasses, FeatureWrapperGroup>();

        /// <summary>
        /// Display texts that a caller could not match to an entry, collected for diagnosis.
        /// </summary>
        public List<string> notTranslatetStrings = new List<string>();

        public FeatureLookUp()
        {
            foreach (var category in FeatureTable)
            {
                features.AddRange(category.Value.Select(row => CreateWrapper(row, category.Key)));
            }
            foreach (var vehicleClass in CategoryTable)
            {
                var head = vehicleClass.Value[0].Split('|');
                var categories = vehicleClass.Value.Skip(1).Select(row => CreateWrapper(row, MobileLookupEnum.Default)).ToList();
                categoryGroups.Add(vehicleClass.Key, new FeatureWrapperGroup(head[0], categories, CreateKeys(head[1], head[2]), vehicleClass.Key));
            }
        }

        private static FeatureWrapper CreateWrapper(string row, MobileLookupEnum mobileLookupEnum)
        {
            var parts = row.Split('|');
            return new FeatureWrapper(parts[0], mobileLookupEnum, CreateKeys(parts[1], parts[2]));
        }

        private static Dictionary<string, VehicleMarket> CreateKeys(string mobileKey, string autoscoutKey)
        {
            var keys = new Dictionary<string, VehicleMarket>();
            if (mobileKey.Length > 0)
                keys.Add(mobileKey, VehicleMarket.Mobile);
            if (autoscoutKey.Length > 0)
                keys.Add(autoscoutKey, VehicleMarket.Autoscout24);
            return keys;
        }

        /// <summary>
        /// True when the entry carries the key; for a market other than Undefined the key must
        /// belong to that market.
        /// </summary>
        private static bool HasKey(FeatureWrapper feature, string key, VehicleMarket market)
        {
            VehicleMarket keyMarket;
            return key != null && feature.FeatureOnMarkets.TryGetValue(key, out keyMarket)
                && (market == VehicleMarket.Undefined || keyMarket == market);
        }

        /// <summary>
        /// Every entry of one category, as a new list (callers may change it).
        /// </summary>
        public List<FeatureWrapper> GetFeaturesByMobileEnum(MobileLookupEnum mobileLookupEnum)
        {
            return features.Where(x => x.MobileLookupEnum == mobileLookupEnum).ToList();
        }

        public List<FeatureWrapper> GetFuels() { return GetFeaturesByMobileEnum(MobileLookupEnum.Fuels); }
        public List<FeatureWrapper> GetGears() { return GetFeaturesByMobileEnum(MobileLookupEnum.Gears); }
        public List<FeatureWrapper> GetClimatisations() { return GetFeaturesByMobileEnum(MobileLookupEnum.Climatisations); }
        public List<FeatureWrapper> GetDoorCounts() { return GetFeaturesByMobileEnum(MobileLookupEnum.Doorcounts); }
        public List<FeatureWrapper> GetEmissionClasses() { return GetFeaturesByMobileEnum(MobileLookupEnum.EmissionClasses); }
        public List<FeatureWrapper> GetEnviSticker() { return GetFeaturesByMobileEnum(MobileLookupEnum.EmissionStickers); }
        public List<FeatureWrapper> GetExteriorColour() { return GetFeaturesByMobileEnum(MobileLookupEnum.ExteriorColors); }
        public List<FeatureWrapper> GetInterior() { return GetFeaturesByMobileEnum(MobileLookupEnum.InteriorTypes); }
        public List<FeatureWrapper> GetDaytimeRunningLamps() { return GetFeaturesByMobileEnum(MobileLookupEnum.DaytimeRunningLamps); }
        public List<FeatureWrapper> GetParkingAssistant() { return GetFeaturesByMobileEnum(MobileLookupEnum.ParkingAssistants); }
        public List<FeatureWrapper> GetSpeedControls() { return GetFeaturesByMobileEnum(MobileLookupEnum.SpeedControls); }
        public List<FeatureWrapper> GetTrailerCouplingType() { return GetFeaturesByMobileEnum(MobileLookupEnum.TrailerCouplingTypes); }
        public List<FeatureWrapper> GetHeadlightType() { return GetFeaturesByMobileEnum(MobileLookupEnum.HeadlightTypes); }
        public List<FeatureWrapper> GetAirbags() { return GetFeaturesByMobileEnum(MobileLookupEnum.Airbags); }
        public List<FeatureWrapper> GetBendingLightTypes() { return GetFeaturesByMobileEnum(MobileLookupEnum.BendingLightsTypes); }
        public List<FeatureWrapper> GetSlidingDoor() { return GetFeaturesByMobileEnum(MobileLookupEnum.SlidingDoorTypes); }
        public List<FeatureWrapper> GetBattery() { return GetFeaturesByMobileEnum(MobileLookupEnum.Batteries); }
        public List<FeatureWrapper> GetRadioTypes() { return GetFeaturesByMobileEnum(MobileLookupEnum.RadioTypes); }
        public List<FeatureWrapper> GetBreakdownService() { return GetFeaturesByMobileEnum(MobileLookupEnum.BreakdownServices); }

        /// <summary>
        /// Conditions and usages together: both describe the state of a vehicle (new, used, demo ...).
        /// </summary>
        public List<FeatureWrapper> GetConditions()
        {
            return features.Where(x => x.MobileLookupEnum == MobileLookupEnum.Conditions || x.MobileLookupEnum == MobileLookupEnum.Usages).ToList();
        }

        /// <summary>
        /// Every entry that is equipment, i.e. all categories but the vehicle's own data (fuel,
        /// gear, doors, emission, colour, condition).
        /// </summary>
        public List<FeatureWrapper> GetAllByPropertyFeatureSupportedFeatures()
        {
            return features.Where(x => !VehicleDataEnums.Contains(x.MobileLookupEnum)).ToList();
        }

        /// <summary>
        /// Every entry, of any category, that carries the key on some market.
        /// </summary>
        public List<FeatureWrapper> GetFeaturesByKey(string key)
        {
            return features.Where(x => HasKey(x, key, VehicleMarket.Undefined)).ToList();
        }

        /// <summary>
        /// The equipment entry (category Features) with the key on the market, or null.
        /// </summary>
        public FeatureWrapper GetFeatureByKey(VehicleMarket market, string key)
        {
            return features.FirstOrDefault(x => x.MobileLookupEnum == MobileLookupEnum.Features && HasKey(x, key, market));
        }

        /// <summary>
        /// An entry of any category that exists only on AutoScout24 and carries the key, or null.
        /// </summary>
        public FeatureWrapper GetOnlyAs24FeaturesExtendedByKey(string key)
        {
            return features.FirstOrDefault(x => x.FeatureOnMarkets.Values.All(m => m == VehicleMarket.Autoscout24) && HasKey(x, key, VehicleMarket.Autoscout24));
        }

        /// <summary>
        /// The entry of one category with the key on the market, or null (the ByKey lookups below;
        /// categories without entries here always give null).
        /// </summary>
        private FeatureWrapper GetByKey(MobileLookupEnum mobileLookupEnum, VehicleMarket market, string key)
        {
            return features.FirstOrDefault(x => x.MobileLookupEnum == mobileLookupEnum && HasKey(x, key, market));
        }

        public FeatureWrapper GetFuelByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.Fuels, market, key); }
        public FeatureWrapper GetGearByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.Gears, market, key); }
        public FeatureWrapper GetClimatisationByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.Climatisations, market, key); }
        public FeatureWrapper GetEmmisionClassByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.EmissionClasses, market, key); }
        public FeatureWrapper GetEnviStickerByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.EmissionStickers, market, key); }
        public FeatureWrapper GetExteriorColourByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.ExteriorColors, market, key); }
        public FeatureWrapper GetInteriorByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.InteriorTypes, market, key); }
        public FeatureWrapper GetDayTimeRunningLampByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.DaytimeRunningLamps, market, key); }
        public FeatureWrapper GetParkingAssistsByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.ParkingAssistants, market, key); }
        public FeatureWrapper GetSpeedControlByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.SpeedControls, market, key); }
        public FeatureWrapper GetCouplingTypeByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.TrailerCouplingTypes, market, key); }
        public FeatureWrapper GetHeadLightTypeByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.HeadlightTypes, market, key); }
        public FeatureWrapper GetAirbagByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.Airbags, market, key); }
        public FeatureWrapper GetBendingLightTypeByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.BendingLightsTypes, market, key); }
        public FeatureWrapper GetSlidingDoorByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.SlidingDoorTypes, market, key); }
        public FeatureWrapper GetBatteryByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.Batteries, market, key); }
        public FeatureWrapper GetRadioTypeByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.RadioTypes, market, key); }
        public FeatureWrapper GetBreakDownServiceByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.BreakdownServices, market, key); }
        public FeatureWrapper GetHydraulicInstallationByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.HydraulicInstallations, market, key); }
        public FeatureWrapper GetDrivingCabByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.DrivingCabs, market, key); }
        public FeatureWrapper GetDrivingModebyKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.DrivingMode, market, key); }
        public FeatureWrapper GetWheelFormulaByKey(VehicleMarket market, string key) { return GetByKey(MobileLookupEnum.WheelFormulas, market, key); }

        /// <summary>
        /// A condition or a usage (both describe the state of the vehicle) with the key on the market.
        /// </summary>
        public FeatureWrapper GetCondtionByKey(VehicleMarket market, string key)
        {
            return GetByKey(MobileLookupEnum.Conditions, market, key) ?? GetByKey(MobileLookupEnum.Usages, market, key);
        }

        /// <summary>
        /// The door count with the key on any market, or with the display name (e.g. "4/5").
        /// </summary>
        public FeatureWrapper GetDoorCountByKeyOrValue(string keyOrValue)
        {
            return features.FirstOrDefault(x => x.MobileLookupEnum == MobileLookupEnum.Doorcounts && (HasKey(x, keyOrValue, VehicleMarket.Undefined) || x.DisplayName == keyOrValue));
        }

        /// <summary>
        /// The vehicle class with all its body categories (a new group and list on each call).
        /// Unknown classes give an empty group named after the class.
        /// </summary>
        public FeatureWrapperGroup GetCategoryGroupItem(VehicleClasses vehicleClass)
        {
            FeatureWrapperGroup group;
            if (!categoryGroups.TryGetValue(vehicleClass, out group))
                return new FeatureWrapperGroup(vehicleClass.ToString(), null, null, vehicleClass);
            return new FeatureWrapperGroup(group.DisplayValue, group.FeatureWrappers.ToList(), group.FeatureOnMarkets, vehicleClass);
        }

        /// <summary>
        /// The body category of the vehicle class with the key on the market (Undefined: any
        /// market), or null.
        /// </summary>
        public FeatureWrapper GetCategoryByKey(VehicleClasses vehicleClass, string key, VehicleMarket market)
        {
            FeatureWrapperGroup group;
            return categoryGroups.TryGetValue(vehicleClass, out group) ? group.FeatureWrappers.FirstOrDefault(x => HasKey(x, key, market)) : null;
        }
    }
}
