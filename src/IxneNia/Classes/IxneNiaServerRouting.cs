using System;
using System.IO;
using System.Xml.Serialization;
using Carbon.Configs;
using Carbon.IxneNia.Modell;
using Carbon.Logger;

namespace Carbon.IxneNia.Classes
{
	/// <summary>
	/// Reads the server routes for a software id from routing.php (form-encoded POST "id") on the
	/// licence server. The answer is a ServerRoutingData.Markets document, e.g.
	/// &lt;Markets&gt;&lt;Market Typ="Mobile"&gt;&lt;Host Typ="Spider"&gt;127.0.0.1:8081&lt;/Host&gt;&lt;/Market&gt;&lt;/Markets&gt;.
	/// Market Mobile: hosts Spider, SpiderBackup, Alternate; market EbayKleinanzeigen: host Alternate.
	/// </summary>
	public class IxneNiaServerRouting
	{
		private readonly IxneNiaLogOn connection;
		private readonly ErrorLogging logger;

		public IxneNiaServerRouting(IxneNiaWebParameters parameters, ErrorLogging logger)
		{
			this.connection = new IxneNiaLogOn(parameters, null);
			this.logger = logger;
		}

		/// <summary>
		/// Sets AppsConfig.Host_* from the routes; false when no route could be read. Hosts the
		/// answer does not name keep their values.
		/// </summary>
		public bool SetServerRoutes(string softwareId)
		{
			ServerRoutingData.Markets markets;
			try
			{
				string answer = connection.Post("routing.php", "id", softwareId);
				XmlSerializer serializer = new XmlSerializer(typeof(ServerRoutingData.Markets));
				using (StringReader reader = new StringReader(answer))
				{
					markets = (ServerRoutingData.Markets) serializer.Deserialize(reader);
				}
			}
			catch (Exception ex)
			{
				if (logger != null)
				{
					logger.WriteLogException("IxneNiaServerRouting.SetServerRoutes", softwareId, ex.Message);
				}
				return false;
			}
			bool found = false;
			foreach (ServerRoutingData.MarketsMarket market in markets.Market ?? new ServerRoutingData.MarketsMarket[0])
			{
				foreach (ServerRoutingData.MarketsMarketHost host in market.Host ?? new ServerRoutingData.MarketsMarketHost[0])
				{
					string value = (host.Value ?? string.Empty).Trim();
					if (value.Length == 0)
					{
						continue;
					}
					string key = (market.Typ + "/" + host.Typ).ToLowerInvariant();
					switch (key)
					{
						case "mobile/spider": AppsConfig.Host_MobileSpider = value; break;
						case "mobile/spiderbackup": AppsConfig.Host_MobileSpiderBackup = value; break;
						case "mobile/alternate": AppsConfig.Host_AlternateMobile = value; break;
						case "ebaykleinanzeigen/alternate": AppsConfig.Host_AlternateEbayKl = value; break;
						default: continue;
					}
					found = true;
				}
			}
			return found;
		}
	}
}
