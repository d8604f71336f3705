using System;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Base.Network
{
    /// <summary>
    /// The values of the next spider request. LastPath is the path and query of the request (it
    /// carries last id and counts); the body carries software id, key and token. After each answer
    /// the token is the hash of software id, server execution time, LastPath and request count, so
    /// every request proves that the one before was answered.
    /// </summary>
    public class SpiderExchangeRequestContent
    {
        public SpiderExchangeRequestContent(string softwareId, string softwareKey)
        {
            SoftwareId = softwareId ?? string.Empty;
            SoftwareKey = softwareKey ?? string.Empty;
            Token = string.Empty;
            LastPath = string.Empty;
        }

        public string SoftwareId { get; private set; }
        public string SoftwareKey { get; private set; }
        public string Token { get; set; }
        public int LastId { get; set; }
        public int RequestCount { get; set; }
        public int ConnectionCount { get; set; }
        public bool ShouldUpdateServerCounts { get; set; }
        public string LastPath { get; private set; }

        /// <summary>
        /// Builds the path of the next request. A resend asks again from the same last id.
        /// </summary>
        public void RefreshValues(bool isResend, VehicleMarket market)
        {
            LastPath = string.Format("/spider/{0}?lastId={1}&requestCount={2}&connectionCount={3}&resend={4}",
                market.ToString().ToLowerInvariant(), LastId, RequestCount, ConnectionCount, isResend ? 1 : 0);
        }

        public void ResetLastId()
        {
            LastId = 0;
        }

        /// <summary>
        /// The form-encoded body of the request.
        /// </summary>
        public string GetBody()
        {
            return string.Format("softwareId={0}&softwareKey={1}&token={2}",
                Uri.EscapeDataString(SoftwareId), Uri.EscapeDataString(SoftwareKey), Uri.EscapeDataString(Token ?? string.Empty));
        }
    }
}
