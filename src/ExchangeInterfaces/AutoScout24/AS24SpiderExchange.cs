using Carbon.Configs;
using Carbon.ExchangeInterfaces.Base;
using Carbon.ExchangeInterfaces.Base.Network;
using Carbon.ExchangeInterfaces.Base.Parser;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.AutoScout24
{
    /// <summary>
    /// Polls the AutoScout24 spider exchange for new vehicles.
    /// </summary>
    public class AS24SpiderExchange : SpiderExchangeBase
    {
        // AutoScout24 sends its ids (e.g. fuel "D"); equipment unknown to the general lookup goes
        // through the AutoScout24 extended lookup (FeatureWrapperParser.SetEquipment).
        public AS24SpiderExchange()
            : base(new SpiderExchangeHost(AppsConfig.Host_AS24Spider, VehicleMarket.Autoscout24), new MarketSpiderExchangeParser(VehicleMarket.Autoscout24, VehicleMarket.Autoscout24))
        {
        }
    }
}
