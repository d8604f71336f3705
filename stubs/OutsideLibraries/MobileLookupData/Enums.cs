// Stands in for the maker's MobileLookupData library (namespace MobileLookupData.Enums): the lookup
// categories, markets, vehicle classes and origins that Carbon uses as keys. Called members only.
namespace MobileLookupData.Enums
{
    /// <summary>
    /// Category of a feature lookup entry; the key under which Carbon groups FeatureWrappers.
    /// </summary>
    public enum MobileLookupEnum
    {
        Default,
        Features,
        Fuels,
        Gears,
        Climatisations,
        Doorcounts,
        EmissionClasses,
        EmissionStickers,
        ExteriorColors,
        InteriorTypes,
        DaytimeRunningLamps,
        ParkingAssistants,
        SpeedControls,
        TrailerCouplingTypes,
        HeadlightTypes,
        Airbags,
        BendingLightsTypes,
        SlidingDoorTypes,
        Batteries,
        RadioTypes,
        BreakdownServices,
        DrivingCabs,
        HydraulicInstallations,
        WheelFormulas,
        Conditions,
        Usages,
        DrivingMode,
    }

    /// <summary>
    /// The market a vehicle or a lookup key comes from.
    /// </summary>
    public enum VehicleMarket
    {
        Undefined,
        Mobile,
        Autoscout24,
        EbayKleinanzeigen,
        BCA,
    }

    /// <summary>
    /// Vehicle classes of the markets; Default stands for "not set".
    /// </summary>
    public enum VehicleClasses
    {
        Default,
        Car,
        Motorbike,
        MobileHome,
        VanUpTo7500,
        TruckOver7500,
        SemiTrailerTruck,
        Trailer,
        SemiTrailer,
        Bus,
        ConstructionMachine,
        AgriculturalVehicle,
        ForkliftTruck,
    }

    /// <summary>
    /// The feed a vehicle arrived through.
    /// </summary>
    public enum VehicleOrigin
    {
        Spider,
        Alternate,
    }

    /// <summary>
    /// State of a feature found when an ad is analysed.
    /// </summary>
    public enum FeatureConditions
    {
        None,
    }
}
