using Carbon.ExchangeInterfaces.Base;
using Carbon.ExchangeInterfaces.Base.Network;
using Carbon.ExchangeInterfaces.Base.Parser;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Mobile
{
    /// <summary>
    /// Polls the mobile.de spider exchange for new vehicles.
    /// </summary>
    public class MobileSpiderExchange : SpiderExchangeBase
    {
        // mobile.de sends its own keys (e.g. fuel "DIESEL").
        public MobileSpiderExchange(string host)
            : base(new SpiderExchangeHost(host, VehicleMarket.Mobile), new MarketSpiderExchangeParser(VehicleMarket.Mobile, VehicleMarket.Mobile))
        {
        }
    }
}
