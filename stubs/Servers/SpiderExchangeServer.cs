// Stand-in for the maker's spider exchange servers (mobile.de, AutoScout24, eBay Kleinanzeigen): serves
// the vehicles of its data file (SpiderExchangeServer.xml beside it: accounts and one vehicle list per
// market) and keeps one request chain per software id and market. Wire format:
//   POST /spider/<mobile|autoscout24|ebaykleinanzeigen>?lastId=&requestCount=&connectionCount=&resend=
//   body (form) softwareId, softwareKey, token
//   answer: XML fragment, the <Vehicle> elements then <Header ErrorCode ExecutionTime [LastDbId] [APIDelay]/>,
//   HTTP header "X-Server: <next requestCount>;<connectionCount>"; an unknown market is answered with 404.
// Rules: an empty token opens a new chain (one more connection of the id); every other token must be
// md5(softwareId + ExecutionTime of the last answer + path and query of the last request + its
// requestCount), kept as it was when the last answer was cut with a lastId other than 0. Error codes:
// 100 ok; 272 the request's counts are not the server's (X-Server tells them); 301 token does not
// continue the chain (Header LastDbId tells where the chain stood); 401 unknown id; 403 wrong key;
// 515 more connections than the account's maxConnections (global lock). At most the market's
// maxVehicles vehicles go into an answer; a cut answer has no LastDbId and the next request
// (resend=1) gets the rest.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Carbon.StandIns
{
	public class SpiderExchangeServer : HttpStandIn
	{
		private class Session
		{
			public string NextToken;
			public int RequestCount;
			public int Connections;
			public int ConfirmedLastId;
			public int Cursor = -1;
		}

		private readonly XmlDocument data = new XmlDocument();
		private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

		public SpiderExchangeServer(int port, string dataFile = null)
		{
			data.Load(dataFile ?? DefaultDataFile);
			Start("spider", port);
		}

		public static string DefaultDataFile
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(SpiderExchangeServer).Assembly.Location), "SpiderExchangeServer.xml"); }
		}

		/// <summary>Number of requests answered so far.</summary>
		public int RequestCount { get; private set; }

		protected override void Answer(HttpListenerContext context)
		{
			Stopwatch watch = Stopwatch.StartNew();
			HttpListenerRequest request = context.Request;
			NameValueCollection form = ReadForm(request, new NameValueCollection());
			string marketName = request.Url.AbsolutePath.StartsWith("/spider/") ? request.Url.AbsolutePath.Substring(8) : string.Empty;
			XmlElement market = data.SelectSingleNode("/Spider/Market[@name='" + marketName.Replace("'", "") + "']") as XmlElement;
			RequestCount++;
			if (market == null)
			{
				Write(context, 404, "text/xml; charset=utf-8", "not found");
				return;
			}

			string softwareId = form["softwareId"] ?? string.Empty;
			string token = form["token"] ?? string.Empty;
			int lastId = Int(request.QueryString["lastId"]);
			int requestCount = Int(request.QueryString["requestCount"]);
			int connectionCount = Int(request.QueryString["connectionCount"]);
			bool resend = request.QueryString["resend"] == "1";
			XmlElement account = data.SelectSingleNode("/Spider/Account[@id='" + softwareId.Replace("'", "") + "']") as XmlElement;

			Session session;
			string key = softwareId + "|" + marketName;
			if (!sessions.TryGetValue(key, out session))
				sessions[key] = session = new Session();
			if (token.Length == 0)
				session.Connections++;

			int errorCode = 100;
			StringBuilder body = new StringBuilder();
			int? lastDbId = null;
			bool cut = false;
			if (account == null)
				errorCode = 401;
			else if (account.GetAttribute("key") != (form["softwareKey"] ?? string.Empty))
				errorCode = 403;
			else if (session.Connections > Int(account.GetAttribute("maxConnections")))
				errorCode = 515;
			else if (token.Length > 0 && token != session.NextToken)
			{
				errorCode = 301;
				lastDbId = session.ConfirmedLastId;
			}
			else
			{
				if (requestCount != session.RequestCount || connectionCount != session.Connections)
					errorCode = 272;
				// A resend continues the cut answer; otherwise the vehicles after the request's lastId.
				int from = resend && session.Cursor >= 0 ? session.Cursor : lastId;
				List<XmlElement> waiting = market.SelectNodes("Vehicle").Cast<XmlElement>().Where(v => Int(v.GetAttribute("dbId")) > from).ToList();
				int max = Int(market.GetAttribute("maxVehicles"));
				List<XmlElement> sent = waiting.Take(max > 0 ? max : waiting.Count).ToList();
				cut = sent.Count < waiting.Count;
				foreach (XmlElement vehicle in sent)
					body.Append(vehicle.OuterXml);
				session.Cursor = cut ? Int(sent.Last().GetAttribute("dbId")) : -1;
				if (!cut)
				{
					lastDbId = sent.Count > 0 ? Int(sent.Last().GetAttribute("dbId")) : lastId;
					session.ConfirmedLastId = lastDbId.Value;
				}
			}

			string executionTime = watch.Elapsed.TotalSeconds.ToString("0.000000", CultureInfo.InvariantCulture);
			if (errorCode < 400 && !(cut && lastId != 0))
			{
				// The chain moves on as the client moves it: a new token and the next request count.
				session.NextToken = Md5(softwareId + executionTime + request.Url.PathAndQuery + requestCount);
				session.RequestCount = (errorCode == 272 ? session.RequestCount : requestCount) + 1;
			}
			body.AppendFormat("<Header ErrorCode=\"{0}\" ExecutionTime=\"{1}\"", errorCode, executionTime);
			if (lastDbId > 0)
				body.AppendFormat(" LastDbId=\"{0}\"", lastDbId);
			if (market.HasAttribute("apiDelay"))
				body.AppendFormat(" APIDelay=\"{0}\"", market.GetAttribute("apiDelay"));
			body.Append("/>");
			context.Response.Headers["X-Server"] = session.RequestCount + ";" + session.Connections;
			Write(context, 200, "text/xml; charset=utf-8", body.ToString());
		}

		private static int Int(string value)
		{
			int result;
			return int.TryParse(value, out result) ? result : 0;
		}

		private static string Md5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
			}
		}
	}
}
