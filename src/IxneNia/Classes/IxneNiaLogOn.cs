using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Carbon.Configs;
using Carbon.Logger;

namespace Carbon.IxneNia.Classes
{
	/// <summary>
	/// Licence logon against the licence server. Wire format (form-encoded POST, UTF-8):
	/// logon.php: id, mac, key, keyfile (text of the local key file, empty if there is none),
	/// version, app, start (1 at program start, 0 for the hourly check);
	/// doubleid.php: id, key, mac.
	/// Both answer with text lines "name=value": logon.php with status=OK|LOCKED|MACWRONG|KEYWRONG|
	/// UNKNOWNID|EXPIRED and reason=..., doubleid.php with double=0|1 and reason=....
	/// </summary>
	public class IxneNiaLogOn
	{
		public const int TimeoutMs = 15000;

		private readonly IxneNiaWebParameters parameters;
		private readonly ErrorLogging logger;

		public IxneNiaLogOn(IxneNiaWebParameters parameters, ErrorLogging logger)
		{
			this.parameters = parameters;
			this.logger = logger;
		}

		public IxneNiaLogOnResult CheckWebForID(string keyPath, string softwareId, string macAddress, string softwareKey,
			string version, bool isStart, string applicationName)
		{
			string keyFile = string.Empty;
			try
			{
				if (!string.IsNullOrEmpty(keyPath) && File.Exists(keyPath))
				{
					keyFile = File.ReadAllText(keyPath).Trim();
				}
			}
			catch (Exception ex)
			{
				Log("CheckWebForID:keyfile", ex.Message);
			}
			string answer;
			try
			{
				answer = Post("logon.php",
					"id", softwareId, "mac", macAddress, "key", softwareKey, "keyfile", keyFile,
					"version", version, "app", applicationName, "start", isStart ? "1" : "0");
			}
			catch (WebException ex)
			{
				Log("CheckWebForID", ex.Status + " " + ex.Message);
				bool noPage = ex.Status != WebExceptionStatus.ProtocolError
					|| ((HttpWebResponse) ex.Response).StatusCode == HttpStatusCode.NotFound;
				return new IxneNiaLogOnResult(noPage ? IxneNiaLogOnResultStatus.NoPage : IxneNiaLogOnResultStatus.Exception,
					"Der Lizenzserver ist nicht erreichbar (" + ex.Message + ")");
			}
			catch (Exception ex)
			{
				Log("CheckWebForID", ex.Message);
				return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Exception, ex.Message);
			}
			return ParseLogOnAnswer(answer);
		}

		/// <summary>
		/// Reads the logon answer; anything but a known status word is an Exception.
		/// </summary>
		public static IxneNiaLogOnResult ParseLogOnAnswer(string answer)
		{
			Dictionary<string, string> values = ParseLines(answer);
			string status, reason;
			values.TryGetValue("status", out status);
			values.TryGetValue("reason", out reason);
			switch ((status ?? string.Empty).ToUpperInvariant())
			{
				case "OK": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.OK, reason);
				case "LOCKED": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Locked, reason ?? "Die ID ist gesperrt.");
				case "MACWRONG": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.MacWrong, reason ?? "Die ID ist für einen anderen Rechner angemeldet.");
				case "KEYWRONG": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.KeyWrong, reason ?? "Der Lizenzschlüssel ist ungültig.");
				case "UNKNOWNID": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.UnknownId, reason ?? "Die ID ist unbekannt.");
				case "EXPIRED": return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Expired, reason ?? "Die Lizenz ist abgelaufen.");
				default: return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Exception, "Unbekannte Antwort des Lizenzservers");
			}
		}

		/// <summary>
		/// Asks the server whether the id is logged on elsewhere; returns its raw answer, or an empty
		/// string when it cannot be asked.
		/// </summary>
		public string CheckForDoubleId(string softwareId, string softwareKey, string macAddress)
		{
			try
			{
				return Post("doubleid.php", "id", softwareId, "key", softwareKey, "mac", macAddress);
			}
			catch (Exception ex)
			{
				Log("CheckForDoubleId", ex.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// The reason of a double logon from a CheckForDoubleId answer; empty when there is none.
		/// </summary>
		public string ParseDoubleId(string result)
		{
			Dictionary<string, string> values = ParseLines(result);
			string flag, reason;
			if (!values.TryGetValue("double", out flag) || flag != "1")
			{
				return string.Empty;
			}
			return values.TryGetValue("reason", out reason) && reason.Length > 0 ? reason : "doppelte Anmeldung der ID";
		}

		internal static Dictionary<string, string> ParseLines(string text)
		{
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string line in (text ?? string.Empty).Split('\n'))
			{
				int i = line.IndexOf('=');
				if (i > 0)
				{
					values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
				}
			}
			return values;
		}

		/// <summary>
		/// Form-encoded POST of name/value pairs to a script; returns the answer text.
		/// </summary>
		internal string Post(string script, params string[] nameValues)
		{
			StringBuilder body = new StringBuilder();
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
			{
				if (body.Length > 0) body.Append('&');
				body.Append(nameValues[i]).Append('=').Append(Uri.EscapeDataString(nameValues[i + 1] ?? string.Empty));
			}
			byte[] data = Encoding.UTF8.GetBytes(body.ToString());
			HttpWebRequest request = (HttpWebRequest) WebRequest.Create(parameters.GetScriptUrl(script));
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.Timeout = TimeoutMs;
			request.ReadWriteTimeout = TimeoutMs;
			request.UserAgent = parameters.UserAgent;
			if (parameters.CredentialsPHP != null)
			{
				request.Credentials = parameters.CredentialsPHP;
			}
			if (AppsConfig.UseProxy && AppsConfig.AppProxyConfig != null)
			{
				request.Proxy = AppsConfig.AppProxyConfig;
			}
			request.ContentLength = data.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
			}
			using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		private void Log(string where, string message)
		{
			if (logger != null)
			{
				logger.WriteLogException("IxneNiaLogOn." + where, parameters.GetScriptUrl(string.Empty), message);
			}
		}
	}
}
