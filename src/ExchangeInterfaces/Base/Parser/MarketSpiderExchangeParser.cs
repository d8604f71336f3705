using System.Xml;
using Carbon.DataModel;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Base.Parser
{
    /// <summary>
    /// Reads the vehicles of one market's spider answers, whose feature keys are those of keyMarket
    /// (see ReadMarketVehicle).
    /// </summary>
    public class MarketSpiderExchangeParser : SpiderExchangeParserBase
    {
        private readonly VehicleMarket market;
        private readonly VehicleMarket keyMarket;

        public MarketSpiderExchangeParser(VehicleMarket market, VehicleMarket keyMarket)
        {
            this.market = market;
            this.keyMarket = keyMarket;
        }

        protected override CarContainer ParseVehicle(XmlElement element)
        {
            return ReadMarketVehicle(element, market, keyMarket);
        }
    }
}
