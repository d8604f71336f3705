using System.Xml;
using Carbon.Configs;
using Carbon.DataModel;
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
        public AS24SpiderExchange()
            : base(new SpiderExchangeHost(AppsConfig.Host_AS24Spider, VehicleMarket.Autoscout24), new AS24SpiderExchangeParser())
        {
        }
    }

    /// <summary>
    /// Reads the vehicles of the AutoScout24 spider answers.
    /// </summary>
    public class AS24SpiderExchangeParser : SpiderExchangeParserBase
    {
        // AutoScout24 sends its ids (e.g. fuel "D"); equipment unknown to the general lookup goes
        // through the AutoScout24 extended lookup (FeatureWrapperParser.SetEquipment).
        protected override CarContainer ParseVehicle(XmlElement element)
        {
            return ReadMarketVehicle(element, VehicleMarket.Autoscout24, VehicleMarket.Autoscout24);
        }
    }
}
