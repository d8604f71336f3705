using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Carbon.App;
using Carbon.Configs;
using Carbon.Logger;

namespace Carbon.WebService
{
	/// <summary>
	/// Compares the running version with the newest one the update server names
	/// (AppsConfig.UpdateVersionURL answers with one line such as "6.0.1.0").
	/// </summary>
	public class VersionChecker
	{
		private Version maxVersion;

		/// <summary>The newest version, read once per checker; null when the server gave none.</summary>
		public Version GetMaxVersion()
		{
			if (maxVersion == null)
			{
				try
				{
					using (WebClient client = new WebClient())
					{
						client.Headers[HttpRequestHeader.UserAgent] = AppsConfig.AppUserAgent;
						Version.TryParse(client.DownloadString(AppsConfig.UpdateVersionURL).Trim(), out maxVersion);
					}
				}
				catch (Exception ex)
				{
					ErrorLogging.GetInstance().WriteLogException("VersionChecker.GetMaxVersion", AppsConfig.UpdateVersionURL, ex.Message);
				}
			}
			return maxVersion;
		}

		/// <summary>True when the running version is the newest, or the newest is not known.</summary>
		public bool GetCurrentVersion()
		{
			Version running;
			Version max = GetMaxVersion();
			return max == null || !Version.TryParse(Versionnumber.FileVersion, out running) || running >= max;
		}

		/// <summary>True when a file in the update folder already has the newest version.</summary>
		public bool IsDownloadedVersionAlreadyMaxVersion()
		{
			Version max = GetMaxVersion();
			if (max == null || !Directory.Exists(AppPaths.UpdatePath))
			{
				return false;
			}
			foreach (string file in Directory.GetFiles(AppPaths.UpdatePath))
			{
				try
				{
					Version downloaded;
					if (Version.TryParse(FileVersionInfo.GetVersionInfo(file).FileVersion ?? string.Empty, out downloaded) && downloaded >= max)
					{
						return true;
					}
				}
				catch (Exception)
				{
				}
			}
			return false;
		}
	}
}
