// Stand-in for the routing script of the maker's licence server (routing.php beside logon.php, so
// it shares the licence stand-in's host: it listens on the same port under the path
// /<folder>/routing.php, the licence stand-in answers every other path). The data file holds the
// routes, one a line: "<id or *> <market> <host type> <address>", e.g. "* Mobile Spider 127.0.0.1:8081".
// Started as "routing=<port>=<folder>[=<data file>]" (Program.cs), with the licence stand-in's port and folder.
// Wire format: form-encoded POST (or query) "id"; the answer is the ServerRoutingData document
// <Markets><Market Typ="Mobile"><Host Typ="Spider">address</Host></Market></Markets> with the
// routes of that id (its own lines and the "*" lines); no id is answered with 400.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace Carbon.StandIns
{
	public class RoutingServer : HttpStandIn
	{
		private readonly string dataFile;

		public RoutingServer(int port, string folder, string dataFile)
		{
			this.dataFile = dataFile;
			folder = (folder ?? string.Empty).Trim('/');
			Start("routing", port, (folder.Length > 0 ? folder + "/" : string.Empty) + "routing.php/");
		}

		protected override void Answer(HttpListenerContext context)
		{
			// The body's "id" (its name as written) comes before the query's.
			string id = (ReadForm(context.Request, new NameValueCollection(StringComparer.Ordinal))["id"] ?? context.Request.QueryString["id"] ?? string.Empty).Trim();
			Write(context, id.Length == 0 ? 400 : 200, "text/xml; charset=utf-8", id.Length == 0 ? "no id\n" : Routes(id));
		}

		/// <summary>The routing document for an id from the data file's lines.</summary>
		private string Routes(string id)
		{
			var routes = File.ReadAllLines(dataFile)
				.Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				.Where(p => p.Length == 4 && (p[0] == "*" || p[0].Equals(id, StringComparison.OrdinalIgnoreCase)));
			StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Markets>\n");
			foreach (var market in routes.GroupBy(p => p[1]))
			{
				xml.Append("  <Market Typ=\"").Append(SecurityElement.Escape(market.Key)).Append("\">\n");
				foreach (string[] p in market)
				{
					xml.Append("    <Host Typ=\"").Append(SecurityElement.Escape(p[2])).Append("\">").Append(SecurityElement.Escape(p[3])).Append("</Host>\n");
				}
				xml.Append("  </Market>\n");
			}
			return xml.Append("</Markets>\n").ToString();
		}
	}
}
