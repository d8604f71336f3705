using System;
using System.Diagnostics;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Logger;
using MobileLookupData.Enums;

namespace Carbon.Classes
{
	/// <summary>
	/// Opens a vehicle's listing in the browser chosen in the settings (AppsConfig.useBrowser,
	/// AppsConfig.browserPath for "benutzerdefiniert"); the system's default browser otherwise.
	/// </summary>
	public static class OpenVehicleInBrowser
	{
		/// <summary>
		/// Opens the listing; for a mobile.de vehicle with a dealer page the dealer page instead
		/// when AppsConfig.OpenDealerDetailsPage is set.
		/// </summary>
		public static bool Open(CarContainer cc)
		{
			if (cc == null || string.IsNullOrEmpty(cc.carurl))
			{
				return false;
			}
			string dealerPage = cc.SellerInfo != null ? cc.SellerInfo.MobileDealerHomepageURL : null;
			bool openDealerPage = AppsConfig.OpenDealerDetailsPage && cc.Market == VehicleMarket.Mobile && !string.IsNullOrEmpty(dealerPage);
			return OpenUrl(openDealerPage ? dealerPage : cc.carurl);
		}

		/// <summary>Opens an address in the chosen browser, else in the system's default browser.</summary>
		public static bool OpenUrl(string url)
		{
			string browser = GetBrowserCommand(AppsConfig.useBrowser, AppsConfig.browserPath);
			try
			{
				if (browser != null)
				{
					Process.Start(browser, "\"" + url + "\"");
					return true;
				}
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("OpenVehicleInBrowser.Open", browser, ex.Message);
			}
			try
			{
				Process.Start(url);
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("OpenVehicleInBrowser.Open", url, ex.Message);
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
