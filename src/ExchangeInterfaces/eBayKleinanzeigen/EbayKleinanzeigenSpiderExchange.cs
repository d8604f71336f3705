using System.Xml;
using Carbon.Configs;
using Carbon.DataModel;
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
        public EbayKleinanzeigenSpiderExchange()
            : base(new SpiderExchangeHost(AppsConfig.Host_EbayKleinanzeigenSpider, VehicleMarket.EbayKleinanzeigen), new EbayKleinanzeigenSpiderExchangeParser())
        {
        }
    }

    /// <summary>
    /// Reads the vehicles of the eBay Kleinanzeigen spider answers.
    /// </summary>
    public class EbayKleinanzeigenSpiderExchangeParser : SpiderExchangeParserBase
    {
        // Kleinanzeigen has no keys of its own in the lookup: its spider sends the mobile.de keys.
        protected override CarContainer ParseVehicle(XmlElement element)
        {
            return ReadMarketVehicle(element, VehicleMarket.EbayKleinanzeigen, VehicleMarket.Mobile);
        }
    }
}
