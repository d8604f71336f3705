using System.Net;

namespace Carbon.IxneNia.Classes
{
	/// <summary>
	/// Where and how the licence server is asked: host (with or without "http://"), the folder of its
	/// scripts, the user agent and the credentials for the script folder.
	/// </summary>
	public class IxneNiaWebParameters
	{
		public string HTTPHost { get; set; }
		public string PHPFolder { get; set; }
		public string UserAgent { get; set; }
		public NetworkCredential CredentialsPHP { get; set; }

		/// <summary>
		/// URL of a script in the PHP folder: http://{HTTPHost}/{PHPFolder}/{script}.
		/// </summary>
		public string GetScriptUrl(string script)
		{
			string host = (HTTPHost ?? string.Empty).Trim().TrimEnd('/');
			if (!host.StartsWith("http://") && !host.StartsWith("https://"))
			{
				host = "http://" + host;
			}
			string folder = (PHPFolder ?? string.Empty).Trim().Trim('/');
			return host + "/" + (folder.Length > 0 ? folder + "/" : string.Empty) + script;
		}
	}
}
