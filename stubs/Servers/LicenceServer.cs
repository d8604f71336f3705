// Stand-in for the maker's licence server (logon.php and doubleid.php under any folder). It is a
// stand-in that ALWAYS REFUSES: it knows no valid licence, so every logon is answered with a refusal
// whose reason is taken from the request (missing id, key or MAC, or unknown id); it never answers
// status=OK. An optional data file (lines "<id> locked" or "<id> <MAC>") names locked ids and ids
// registered for a computer: a locked id is refused with LOCKED, a registered id from another MAC
// with MACWRONG, from its own MAC with KEYWRONG (the stand-in knows no valid key).
// Wire format (form-encoded POST or query string; answer: text lines "name=value"):
//   logon.php   id, mac, key, keyfile, version, app, start -> status=UNKNOWNID|KEYWRONG|MACWRONG|LOCKED, reason=...
//   doubleid.php id, key, mac -> double=1, reason=... when the data file registers the id for another MAC, else double=0
// Any other path is answered with 404.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace Carbon.StandIns
{
	public class LicenceServer : HttpStandIn
	{
		private readonly Dictionary<string, string> registered = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public LicenceServer(int port, string dataFile = null)
		{
			if (dataFile != null)
			{
				foreach (string line in File.ReadAllLines(dataFile))
				{
					string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2 && !parts[0].StartsWith("#"))
					{
						registered[parts[0]] = parts[1];
					}
				}
			}
			Start("licence", port);
		}

		/// <summary>Number of requests answered so far.</summary>
		public int RequestCount { get; private set; }

		protected override void Answer(HttpListenerContext context)
		{
			NameValueCollection values = ReadForm(context.Request, new NameValueCollection(context.Request.QueryString));
			string script = context.Request.Url.AbsolutePath;
			script = script.Substring(script.LastIndexOf('/') + 1).ToLowerInvariant();
			string body;
			int code = 200;
			if (script == "logon.php")
			{
				body = Refuse(values, registered);
			}
			else if (script == "doubleid.php")
			{
				body = DoubleId(values, registered);
			}
			else
			{
				code = 404;
				body = "not found\n";
			}
			RequestCount++;
			Write(context, code, "text/plain; charset=utf-8", body);
		}

		/// <summary>The refusal for a logon request; there is no path to status=OK.</summary>
		public static string Refuse(NameValueCollection values, Dictionary<string, string> registered)
		{
			string id = (values["id"] ?? string.Empty).Trim();
			if (id.Length == 0)
			{
				return "status=UNKNOWNID\nreason=Es wurde keine Software-ID angegeben.\n";
			}
			if ((values["key"] ?? string.Empty).Trim().Length == 0)
			{
				return "status=KEYWRONG\nreason=Für die ID " + id + " wurde kein Lizenzschlüssel angegeben.\n";
			}
			if ((values["mac"] ?? string.Empty).Trim().Length == 0)
			{
				return "status=MACWRONG\nreason=Für die ID " + id + " wurde keine MAC-Adresse übermittelt.\n";
			}
			string entry;
			if (registered.TryGetValue(id, out entry))
			{
				if (entry.Equals("locked", StringComparison.OrdinalIgnoreCase))
				{
					return "status=LOCKED\nreason=Die ID " + id + " ist gesperrt.\n";
				}
				if (!entry.Equals(values["mac"].Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return "status=MACWRONG\nreason=Die ID " + id + " ist für einen anderen Rechner angemeldet.\n";
				}
				return "status=KEYWRONG\nreason=Der Lizenzschlüssel passt nicht zur ID " + id + ".\n";
			}
			return "status=UNKNOWNID\nreason=Die ID " + id + " ist dem Lizenzserver nicht bekannt.\n";
		}

		/// <summary>The double logon answer: an id registered for another computer is in use there.</summary>
		private static string DoubleId(NameValueCollection values, Dictionary<string, string> registered)
		{
			string id = (values["id"] ?? string.Empty).Trim(), entry;
			if (registered.TryGetValue(id, out entry) && !entry.Equals("locked", StringComparison.OrdinalIgnoreCase)
				&& !entry.Equals((values["mac"] ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
			{
				return "double=1\nreason=Anmeldung der ID " + id + " an einem anderen Rechner\n";
			}
			return "double=0\n";
		}
	}
}
