using System.Xml;
using Carbon.DataModel;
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
        public MobileSpiderExchange(string host)
            : base(new SpiderExchangeHost(host, VehicleMarket.Mobile), new MobileSpiderExchangeParser())
        {
        }
    }

    /// <summary>
    /// Reads the vehicles of the mobile.de spider answers.
    /// </summary>
    public class MobileSpiderExchangeParser : SpiderExchangeParserBase
    {
        // mobile.de sends its own keys (e.g. fuel "DIESEL").
        protected override CarContainer ParseVehicle(XmlElement element)
        {
            return ReadMarketVehicle(element, VehicleMarket.Mobile, VehicleMarket.Mobile);
        }
    }
}
