using Carbon.Configs;
using Carbon.ExchangeInterfaces.Base;
using Carbon.ExchangeInterfaces.Base.Network;
using Carbon.ExchangeInterfaces.Base.Parser;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.eBayKleinanzeigen
{
    /// <summary>
    /// Polls the eBay Kleinanzeigen spider exchange for new vehicles.
    /// </summary>
    public class EbayKleinanzeigenSpiderExchange : SpiderExchangeBase
    {
        // Kleinanzeigen has no keys of its own in the lookup: its spider sends the mobile.de keys.
        public EbayKleinanzeigenSpiderExchange()
            : base(new SpiderExchangeHost(AppsConfig.Host_EbayKleinanzeigenSpider, VehicleMarket.EbayKleinanzeigen), new MarketSpiderExchangeParser(VehicleMarket.EbayKleinanzeigen, VehicleMarket.Mobile))
        {
        }
    }
}
