// Stands in for the maker's VO library (namespace VO.Classes): which paid plugins the licence
// unlocks. This stand-in has no licence data, so every plugin is off; only the test assembly
// (Carbon.Tests, through the internal setters; OutsideLibraries.csproj makes internals visible to
// it) may switch one on.
namespace VO.Classes
{
    public static class PluginManager
    {
        public static bool HasAs24PhoneNumberSearch { get; internal set; }
        public static bool HasAutomaticPhoneCall { get; internal set; }
        public static bool HasDebtPopup { get; internal set; }
        public static bool HasEbayKleinanzeigen { get; internal set; }
        public static bool HasEnhancedLogging { get; internal set; }
        public static bool HasPricing { get; internal set; }
    }
}
