using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Base.Network
{
    /// <summary>
    /// The spider exchange server of one market: "host[:port]" or a full "http://host:port" address.
    /// </summary>
    public class SpiderExchangeHost
    {
        public SpiderExchangeHost(string host, VehicleMarket market)
        {
            Host = host ?? string.Empty;
            Market = market;
        }

        public string Host { get; private set; }

        public VehicleMarket Market { get; private set; }

        /// <summary>
        /// The base address of the requests, without a trailing slash.
        /// </summary>
        public string BaseUrl
        {
            get { return (Host.Contains("://") ? Host : "http://" + Host).TrimEnd('/'); }
        }

        /// <summary>
        /// The name of the spider in logs and debug entries, e.g. "Mobile-Spider".
        /// </summary>
        public string GetSource()
        {
            return Market + "-Spider";
        }
    }
}
