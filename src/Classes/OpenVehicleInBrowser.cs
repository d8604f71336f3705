using System;
using System.Diagnostics;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Classes
{
	/// <summary>
	/// Opens a vehicle's listing in the browser chosen in the settings (AppsConfig.useBrowser,
	/// AppsConfig.browserPath for "benutzerdefiniert"); the system's default browser otherwise.
	/// </summary>
	public static class OpenVehicleInBrowser
	{
		public static bool Open(CarContainer cc)
		{
			if (cc == null || string.IsNullOrEmpty(cc.carurl))
			{
				return false;
			}
			string browser = GetBrowserCommand(AppsConfig.useBrowser, AppsConfig.browserPath);
			try
			{
				if (browser != null)
				{
					Process.Start(browser, "\"" + cc.carurl + "\"");
					return true;
				}
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("OpenVehicleInBrowser.Open", browser, ex.Message);
			}
			try
			{
				Process.Start(cc.carurl);
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("OpenVehicleInBrowser.Open", cc.carurl, ex.Message);
				return false;
			}
		}

		/// <summary>The program for the browser setting; null for the default browser.</summary>
		public static string GetBrowserCommand(string useBrowser, string browserPath)
		{
			switch (useBrowser)
			{
				case "internetexplorer": return "iexplore.exe";
				case "mozillafirefox": return "firefox";
				case "opera": return "opera";
				case "chrome": return "chrome";
				case "benutzerdefiniert": return string.IsNullOrEmpty(browserPath) ? null : browserPath;
				default: return null;
			}
		}
	}
}
