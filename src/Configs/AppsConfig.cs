using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Carbon.App;
using Carbon.Enums;
using Carbon.Logger;

namespace Carbon.Configs
{
	/// <summary>
	/// The program's settings. Every public static field or property that is not read-only and not
	/// marked [XmlIgnore] is a setting: Load reads them at start from config.xml in the config
	/// folder and Save writes them back, together with ViewConfig. Setting objects (fonts,
	/// credentials, pricing) are written with their public properties.
	/// </summary>
	public static class AppsConfig
	{
		static AppsConfig()
		{
			Load();
		}

		#region Fixed values and run state

		public static readonly string ApplicationName = "Carbon";
		public static readonly string ApplicationNameForLogin = "Carbon";
		/// <summary> Version of the filter store format (Update15..Update18 lift older files to it). </summary>
		public static readonly double filterVersionNumber = 1.8;
		[XmlIgnore] public static readonly RunLogger RunLogger = new RunLogger();
		[XmlIgnore] public static readonly AmbitSearch AmbitSearch = new AmbitSearch();

#if DEBUG
		public static readonly bool IsDebugBuild = true;
#else
		public static readonly bool IsDebugBuild = false;
#endif

		public static string NumberDecimalSeperator
		{
			get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
		}

		[XmlIgnore] public static string AppNameAndVersion = ApplicationName;
		[XmlIgnore] public static string localMacAddress = string.Empty;
		[XmlIgnore] public static bool appIsShuttingDown;
		[XmlIgnore] public static bool forceShutdown;
		/// <summary> Set when the spider exchange answered 515 (global lock); no spider may ask again. </summary>
		[XmlIgnore] public static bool isSpiderExchangeLocked;
		/// <summary> The filter sound shown when the settings were opened. </summary>
		[XmlIgnore] public static string soundToneOnOptionsLoad;

		private static bool? soundDeviceFound;

		[XmlIgnore]
		public static bool SoundDeviceFound
		{
			get
			{
				if (!soundDeviceFound.HasValue)
				{
					soundDeviceFound = DetectSoundDevice();
				}
				return soundDeviceFound.Value;
			}
			set { soundDeviceFound = value; }
		}

		/// <summary> The proxy of the settings, or null when none is used. </summary>
		[XmlIgnore]
		public static IWebProxy AppProxyConfig
		{
			get
			{
				if (!UseProxy || string.IsNullOrEmpty(ProxyHost))
				{
					return null;
				}
				var proxy = ProxyPort > 0 ? new WebProxy(ProxyHost, ProxyPort) : new WebProxy(ProxyHost);
				if (!string.IsNullOrEmpty(ProxyUserName))
				{
					proxy.Credentials = new NetworkCredential(ProxyUserName, ProxyPassword);
				}
				return proxy;
			}
		}

		#endregion

		#region Licence and servers (every address is a setting; start.sh and the tests set them)

		public static string SoftwareId = string.Empty;
		public static string SoftwareKey = string.Empty;
		public static ProductEnum ApplicationState = ProductEnum.Carbon;

		/// <summary> Licence and routing server, "host[:port]" or "http://host:port". </summary>
		public static string ARHOST_HTTP = string.Empty;
		public static string PHPFolder = string.Empty;
		public static string ARHOST_FTP = string.Empty;
		public static string ARHOST_MAIL = string.Empty;
		/// <summary> Port of the support mail server, and the port its one retry after a failed send uses. </summary>
		public static int ARHOST_MAIL_Port = 587;
		public static int ARHOST_MAIL_RetryPort = 25;
		public static string AppUserAgent = "Mozilla/5.0 (compatible; Carbon)";

		public static string Host_MobileSpider = string.Empty;
		public static string Host_MobileSpiderBackup = string.Empty;
		public static bool PrioritizeMobileBackupHost;
		public static string Host_AS24Spider = string.Empty;
		public static string Host_EbayKleinanzeigenSpider = string.Empty;
		public static string Host_AlternateMobile = string.Empty;
		public static string Host_AlternateEbayKl = string.Empty;
		public static string Host_InterfaceBridge = string.Empty;

		/// <summary> Bases of the markets' listing pages (phone lookups, picture reloads). </summary>
		public static string MarketPageBase_AS24 = string.Empty;
		public static string MarketPageBase_EbayKleinanzeigen = string.Empty;

		/// <summary> Route planner the details page's route link opens, the destination appended. </summary>
		public static string RoutePageBase = "https://www.google.com/maps/dir/?api=1&destination=";

		/// <summary> Update server: version text and download of the new setup. </summary>
		public static string UpdateVersionURL = string.Empty;
		public static string UpdateURL = string.Empty;

		public static readonly NetworkCredential CredentialsPHP = new NetworkCredential(string.Empty, string.Empty);
		public static readonly NetworkCredential CredentialsMail = new NetworkCredential(string.Empty, string.Empty);
		public static readonly NetworkCredential CredentialsFTPDraromex = new NetworkCredential(string.Empty, string.Empty);

		public static bool UseProxy;
		public static string ProxyHost = string.Empty;
		public static int ProxyPort = 8080;
		public static string ProxyUserName = string.Empty;
		public static string ProxyPassword = string.Empty;

		#endregion

		#region Markets

		public static bool runMobile = true;
		public static bool MobileOverSpider = true;
		public static bool MobileOverAlternate;
		public static bool runAutoscout = true;
		public static bool runEbayKleinanzeigen = true;
		public static bool EbayKleinanzeigenOverSpider = true;
		public static bool EbayKleinanzeigenOverAlternate;
		public static bool AllVehiclesAreNewAdvertisedKlebay;
		public static bool LogSocketsConnection;
		public static bool LogSocketsVehicleThroughput;
		public static bool IsReadInventoryActiveOnStart;
		public static int MaxInventoryFilteredVehiclesForInterfaceVehicles = 50;

		#endregion

		#region Duplicate filter (the fields that make two listings the same vehicle)

		public static bool duplicateFilter_MarkeModell = true;
		public static bool duplicateFilter_Kategorie = true;
		public static bool duplicateFilter_Preis = true;
		public static bool duplicateFilter_EZ = true;
		public static bool duplicateFilter_km = true;
		public static bool duplicateFilter_kw = true;
		public static bool duplicateFilter_PLZLand = true;
		public static bool duplicateFilter_Boerse;

		#endregion

		#region View and behaviour

		public static bool showQuickBar = true;
		public static bool showStatusleiste = true;
		public static bool showVehicleDetailsHorizontal;
		public static bool showMobileTelData = true;
		public static DisplayVehicleListOptions DisplayVehicleList = DisplayVehicleListOptions.BothLists;
		public static bool IsFilterColoringActive;
		/// <summary> A list under the mouse gets the focus, so the wheel scrolls it without a click. </summary>
		public static bool ScrollWithoutClick;
		public static Color VehiclePrivateColor = Color.FromArgb(255, 255, 224);
		public static bool MarkFeaturesInVehicleDetails = true;
		public static bool MarkFreeTextSearchInVehicleDetails = true;
		public static bool MarkSellerInVehicleDetails = true;
		public static int BrowserControlZoomFactor = 100;
		public static bool MaximizeWindowAfterBallonClick = true;
		public static bool CloseApplicationWithoutWarning;
		public static bool ShowWarningsForVehicleDelete = true;
		/// <summary> Purge the all-vehicles list when memory runs short (or, when ByVehicleCount, by count). </summary>
		public static bool DeleteAllCarsList = true;
		public static bool DeleteAllCarsListByVehicleCount;
		public static bool OpenDealerDetailsPage;
		/// <summary> standardbrowser, internetexplorer, mozillafirefox, opera, chrome or benutzerdefiniert (browserPath). </summary>
		public static string useBrowser = "standardbrowser";
		public static string browserPath = string.Empty;

		public static readonly FontConfig GefilterteFont = new FontConfig();
		public static readonly FontConfig ParkplatzFont = new FontConfig();
		public static readonly FontConfig TrefferVerwaltungFont = new FontConfig();
		public static readonly PricingConfig Pricing = new PricingConfig();

		#endregion

		#region Notification: sound, mail, phone

		public static string sound_tone = string.Empty;
		public static bool useAutomatischeWahlAlleFilter;
		public static bool LockAutomaticCalling;
		public static bool email_activenotificationallcars;
		public static string email_servername = string.Empty;
		public static string email_serverport = "587";
		public static string email_absenderadresse = string.Empty;
		public static string email_empfaengeradresse = string.Empty;
		public static string email_username = string.Empty;
		public static string email_passwort = string.Empty;
		/// <summary> None, SSL/TLS or STARTTLS. </summary>
		public static string email_server_security = "None";
		/// <summary> None or Basic. </summary>
		public static string email_server_authentication = "None";
		public static bool email_messageAsHTML = true;

		#endregion

		#region Settings window pages (SettingsForm copies them into the pages and back)

		/// <summary> The filtered vehicles are saved at the end and loaded at the next start (with their found time, or the start time). </summary>
		public static bool loadsavefilteredcars;
		public static bool SaveOriginalFilteredVehicleDatetime;
		/// <summary> Purge by count: the all-vehicles list is emptied when it holds more than this many vehicles. </summary>
		public static int DeleteAllCarsList_eachquantity = 5000;
		/// <summary> Double click on a vehicle: 1 opens it, 2 dials, 3 does both. </summary>
		public static int DoubleclickBehavior = 1;
		public static bool ShowAdditionalCategories;
		public static bool activeAnbietersperre;
		public static bool ReadOnlyGermanVehicles;
		public static bool ReadOnlyNewVehicles;
		public static bool IsFilterForBCAActive;
		public static bool IgnoreWhenMissingPhoneNumber;
		public static bool activeDuplicateFilter = true;
		public static bool isActiveFilterDetails = true;
		public static bool activeFahrzeugdetailsFTV = true;
		public static bool splitorientationFTVFz_Fzdetails_ishorizontal = true;
		public static bool activeFahrzeugdetailsParkplatz = true;
		public static bool splitorientationParkplatzFz_Fzdetails_ishorizontal = true;
		public static bool showFilterDetails = true;
		public static bool showVehicleDetails = true;
		public static bool ShowBandwidthVolumeInStatusbar;
		public static bool ShowVehiclesCounter;
		public static bool UseLocationsForAllFilter;
		public static string DefaultRadius = "50";
		public static bool RouteDB;
		public static bool RouteGoogleMaps;
		public static bool soundActive = true;
		public static bool soundSpeaker = true;
		public static bool ballonActive = true;
		/// <summary> 1 bottom right, 2 bottom left. </summary>
		public static int ballonPosition = 1;
		/// <summary> Seconds, 1 to 20. </summary>
		public static int ballonShowDuration = 5;
		public static bool ThickBorderForBallon;
		public static bool email_activenotification;
		public static bool email_useMobilBrowersUrl;
		public static bool email_useMAPI;

		#endregion

		#region Methods

		public static string ConfigFilePath
		{
			get { return AppPaths.ConfigPathWithFile("config", "xml"); }
		}

		/// <summary>
		/// The program's folder, or a folder beside it. The logs are kept in the user's Logs folder,
		/// so "logs" gives that one.
		/// </summary>
		public static string GetPathOfProgram(string folder = null)
		{
			if (string.Equals(folder, "logs", StringComparison.OrdinalIgnoreCase))
			{
				return AppPaths.LogsPath;
			}
			string programPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			return string.IsNullOrEmpty(folder) ? programPath : Path.Combine(programPath, folder);
		}

		/// <summary> Physical memory in use, in percent; -1 when it cannot be found out. </summary>
		public static int GetMemoryLoad()
		{
			try
			{
				if (File.Exists("/proc/meminfo"))
				{
					var values = File.ReadAllLines("/proc/meminfo")
						.Select(l => l.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries))
						.Where(p => p.Length >= 2)
						.GroupBy(p => p[0])
						.ToDictionary(g => g.Key, g => double.Parse(g.First()[1], CultureInfo.InvariantCulture));
					double total, available;
					if (values.TryGetValue("MemTotal", out total) && values.TryGetValue("MemAvailable", out available) && total > 0)
					{
						return (int)Math.Round((total - available) * 100 / total);
					}
					return -1;
				}
				var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
				if (info.TotalPhysicalMemory == 0)
				{
					return -1;
				}
				return (int)Math.Round((info.TotalPhysicalMemory - info.AvailablePhysicalMemory) * 100.0 / info.TotalPhysicalMemory);
			}
			catch (Exception)
			{
				return -1;
			}
		}

		private static bool DetectSoundDevice()
		{
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					return Directory.Exists("/dev/snd") && Directory.GetFiles("/dev/snd", "pcm*").Length > 0;
				}
				return waveOutGetNumDevs() > 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		[System.Runtime.InteropServices.DllImport("winmm.dll")]
		private static extern int waveOutGetNumDevs();

		/// <summary> Reads the settings file; settings it does not hold keep their values. </summary>
		public static bool Load()
		{
			string path = ConfigFilePath;
			if (!File.Exists(path))
			{
				return false;
			}
			try
			{
				var document = new XmlDocument();
				document.XmlResolver = null;
				document.Load(path);
				foreach (var type in new[] { typeof(AppsConfig), typeof(ViewConfig) })
				{
					var section = document.DocumentElement?[type.Name];
					if (section != null)
					{
						ReadMembers(section, type, null);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("AppsConfig.Load", path, ex.Message);
				return false;
			}
		}

		/// <summary> Writes all settings; the file is replaced only when the new one is complete. </summary>
		public static bool Save()
		{
			string path = ConfigFilePath;
			try
			{
				var document = new XmlDocument();
				document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
				var root = document.AppendChild(document.CreateElement("Config"));
				foreach (var type in new[] { typeof(AppsConfig), typeof(ViewConfig) })
				{
					WriteMembers((XmlElement)root.AppendChild(document.CreateElement(type.Name)), type, null);
				}
				string tempPath = path + ".tmp";
				document.Save(tempPath);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				File.Move(tempPath, path);
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("AppsConfig.Save", path, ex.Message);
				return false;
			}
		}

		#endregion

		#region Reflection over the settings

		private static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Color);
		}

		/// <summary> A static class gives its static members, a setting object its instance properties. </summary>
		private static MemberInfo[] GetSettingMembers(Type type, bool isStatic)
		{
			var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			return type.GetFields(flags).Where(f => !f.IsLiteral).Cast<MemberInfo>()
				.Concat(type.GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
				.Where(m => !m.IsDefined(typeof(XmlIgnoreAttribute), false))
				.ToArray();
		}

		private static Type MemberType(MemberInfo member)
		{
			return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
		}

		private static bool IsWritable(MemberInfo member)
		{
			return member is FieldInfo ? !((FieldInfo)member).IsInitOnly : ((PropertyInfo)member).GetSetMethod() != null;
		}

		private static object GetValue(MemberInfo member, object owner)
		{
			return member is FieldInfo ? ((FieldInfo)member).GetValue(owner) : ((PropertyInfo)member).GetValue(owner, null);
		}

		private static void WriteMembers(XmlElement parent, Type type, object owner)
		{
			foreach (var member in GetSettingMembers(type, owner == null))
			{
				Type memberType = MemberType(member);
				object value = GetValue(member, owner);
				if (IsSimple(memberType) && IsWritable(member))
				{
					var element = parent.OwnerDocument.CreateElement(member.Name);
					string text = ToText(value);
					if (text.Length > 0)
					{
						element.InnerText = text;
					}
					parent.AppendChild(element);
				}
				else if (owner == null && !IsSimple(memberType) && value != null && value.GetType().IsClass)
				{
					WriteMembers((XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(member.Name)), value.GetType(), value);
				}
			}
		}

		private static void ReadMembers(XmlElement parent, Type type, object owner)
		{
			foreach (var member in GetSettingMembers(type, owner == null))
			{
				var element = parent[member.Name];
				if (element == null)
				{
					continue;
				}
				Type memberType = MemberType(member);
				try
				{
					if (IsSimple(memberType) && IsWritable(member))
					{
						object value = FromText(element.InnerText, memberType);
						if (member is FieldInfo)
						{
							((FieldInfo)member).SetValue(owner, value);
						}
						else
						{
							((PropertyInfo)member).SetValue(owner, value, null);
						}
					}
					else if (owner == null && !IsSimple(memberType))
					{
						object value = GetValue(member, null);
						if (value != null)
						{
							ReadMembers(element, value.GetType(), value);
						}
					}
				}
				catch (Exception ex)
				{
					ErrorLogging.GetInstance().WriteLogException("AppsConfig.Load", member.Name + " = " + element.InnerText, ex.Message);
				}
			}
		}

		private static string ToText(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (value is Color)
			{
				return ((Color)value).ToArgb().ToString(CultureInfo.InvariantCulture);
			}
			if (value is DateTime)
			{
				return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static object FromText(string text, Type type)
		{
			if (type == typeof(string))
			{
				return text;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, text, true);
			}
			if (type == typeof(Color))
			{
				return Color.FromArgb(int.Parse(text, CultureInfo.InvariantCulture));
			}
			if (type == typeof(DateTime))
			{
				return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
