/*
 * Copies the program's stored settings into a set of option page controls and, on OK, copies them
 * back and persists them. The constructor reloads the seller block list from file, builds the
 * column controller over the current layout and fills the pages' properties through LoadPages. It
 * then registers the pages and selects the first one, which makes it visible so it can load.
 * OnOkButtonClick takes string snapshots of the proxy and spider-route settings, runs StorePages,
 * compares the snapshots, updates filter sounds and saves. OnFormClosed undoes in-place edits
 * whenever DialogResult is not OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.Controllers;
using Carbon.Enums;
using Carbon.Net_SelfRead;
using Carbon.OptionWindow;
using Carbon.Storage;
using Carbon.Storage.Repositories;

namespace Carbon.Forms
{
	/// <summary>
	/// Settings window: the list of pages on the left, the chosen page on the right. The pages get
	/// their values from AppsConfig before they load; OK copies them back, saves the config, the
	/// block list, the own locations and a new filter sound; Cancel leaves AppsConfig as it was and
	/// reloads the block list and locations the pages edit in place.
	/// ProxySettingsChanged and SpiderRouteChanged tell the main window what it has to redo.
	/// </summary>
	public class SettingsForm : Form
	{
		/// <summary>
		/// The items of this list are the page controls themselves, titled through DisplayMember.
		/// IntegralHeight is off so the docked list fills its full height instead of shrinking to
		/// whole rows.
		/// </summary>
		private readonly ListBox pageListBox = new ListBox { Dock = DockStyle.Left, Width = 190, IntegralHeight = false };
		private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

		private readonly OptionenAllgemeinControl allgemein = new OptionenAllgemeinControl();
		private readonly ViewSettingsUserControl view = new ViewSettingsUserControl();
		private readonly OptionenListeAlleFzControl columns = new OptionenListeAlleFzControl();
		private readonly OptionenFilterTrefferVerwaltungControl filterTreffer = new OptionenFilterTrefferVerwaltungControl();
		private readonly OptionenParkplatzControl parkplatz = new OptionenParkplatzControl();
		private readonly OptionenBoersenControl boersen = new OptionenBoersenControl();
		private readonly OptionenDuplikatFilterungControl duplikat = new OptionenDuplikatFilterungControl();
		private readonly OptionenAnbietersperreControl anbietersperre = new OptionenAnbietersperreControl();
		private readonly OptionenEigeneStandorteControl standorte = new OptionenEigeneStandorteControl();
		private readonly OptionenSoundBallonControl soundBallon = new OptionenSoundBallonControl();
		private readonly OptionenMailControl mail = new OptionenMailControl();
		private readonly OptionenBrowserControl browser = new OptionenBrowserControl();
		private readonly OptionenPricingControl pricing = new OptionenPricingControl();
		private readonly OptionPricingExtentedControl pricingExtended = new OptionPricingExtentedControl();
		private readonly InventorySearchSettingsControl inventorySearch;
		private readonly ExtendedSettingsControl extended = new ExtendedSettingsControl();
		private readonly OptionenLoggingControl logging = new OptionenLoggingControl();
		/// <summary>
		/// Wraps the columns page; StorePages takes the new column layouts and the time-only flag
		/// from this controller rather than from the page.
		/// </summary>
		private readonly ColumnsSettingsController columnsController;

		// The inventory page writes straight to AppsConfig; Cancel puts these back.
		private readonly bool isReadInventoryActiveOnStart = AppsConfig.IsReadInventoryActiveOnStart;
		private readonly int maxInventoryFilteredVehicles = AppsConfig.MaxInventoryFilteredVehiclesForInterfaceVehicles;

		public SettingsForm()
		{
			Text = "Einstellungen";
			Icon = AppsImages.SettingsForm;
			Size = new Size(760, 560);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
			// Only Cancel carries a DialogResult, which closes the modal dialog at once. OK has
			// none, so the form stays open until OnOkButtonClick has stored and saved everything
			// and then sets DialogResult itself.
			Button cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
			Button okButton = new Button { Text = "OK" };
			okButton.Click += OnOkButtonClick;
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);
			// Docking runs from the last added control back to the first. The button row therefore
			// spans the full bottom, the list takes the left side above it, and the page panel
			// fills the rest.
			Controls.Add(pagePanel);
			Controls.Add(pageListBox);
			Controls.Add(buttons);
			// Enter triggers OK and Esc triggers Cancel, so both keys take the same paths as the
			// buttons.
			AcceptButton = okButton;
			CancelButton = cancelButton;

			// Reads the block list fresh from file so the Anbietersperre page edits what is
			// stored. OK writes it back; any other close reloads it, discarding the edits.
			SellerBlackListRepository.load_from_file();
			inventorySearch = new InventorySearchSettingsControl();
			columnsController = new ColumnsSettingsController(columns, ViewConfig.AllVehiclesListColumns, ViewConfig.VehicleListsShowOnlyTime);
			// Must run before the first page is selected below: a page fills its boxes from these
			// properties when it is first shown, so values set later would not appear.
			LoadPages();
			// The insertion order is the order of the list on the left, so Allgemein at index 0 is
			// the page shown on opening.
			AddPage("Allgemein", allgemein);
			AddPage("Darstellung", view);
			AddPage("Liste alle Fahrzeuge", columns);
			AddPage("Filtertreffer-Verwaltung", filterTreffer);
			AddPage("Parkplatz", parkplatz);
			AddPage("Börsen", boersen);
			AddPage("Duplikatfilterung", duplikat);
			AddPage("Anbietersperre", anbietersperre);
			AddPage("Eigene Standorte", standorte);
			AddPage("Sound und Ballon", soundBallon);
			AddPage("E-Mail", mail);
			AddPage("Browser", browser);
			AddPage("Einpreisung", pricing);
			AddPage("Einpreisung (Erweitert)", pricingExtended);
			AddPage("Bestandssuche", inventorySearch);
			AddPage("Erweitert", extended);
			AddPage("Protokollierung", logging);
			pageListBox.DisplayMember = "Text";
			// SelectedItem is always one of the added pages; a cleared selection passes null, and
			// ShowPage then hides every page.
			pageListBox.SelectedIndexChanged += (s, e) => ShowPage((Control)pageListBox.SelectedItem);
			// The handler above is attached first, so this selection raises it and shows
			// Allgemein.
			pageListBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Set only by the OK handler; it stays false when the dialog ends any other way.
		/// </summary>
		public bool ProxySettingsChanged { get; set; }

		public bool SpiderRouteChanged { get; set; }

		private void AddPage(string title, Control page)
		{
			page.Text = title;
			page.Dock = DockStyle.Fill;
			// Every page starts hidden, so none loads until ShowPage makes it visible.
			page.Visible = false;
			pagePanel.Controls.Add(page);
			pageListBox.Items.Add(page);
		}

		/// <summary> A page loads (fills its boxes from its properties) when it is shown the first time. </summary>
		private void ShowPage(Control page)
		{
			// Exactly one page, or none for null, stays visible after the loop.
			foreach (Control other in pagePanel.Controls)
			{
				other.Visible = other == page;
			}
		}

		/// <summary>
		/// Copies from AppsConfig, ViewConfig and the pricing config into the page properties.
		/// StorePages writes the same properties back in the same order, so a setting added to one
		/// method has to be added to the other, including renamed pairs such as
		/// DeleteAllCarsList_periodic and DeleteAllCarsListByVehicleCount.
		/// </summary>
		private void LoadPages()
		{
			PricingConfig p = AppsConfig.Pricing;
			allgemein.loadsavefilteredcars = AppsConfig.loadsavefilteredcars;
			allgemein.SaveOriginalFilteredVehicleDatetime = AppsConfig.SaveOriginalFilteredVehicleDatetime;
			allgemein.DeleteAllCarsList = AppsConfig.DeleteAllCarsList;
			allgemein.DeleteAllCarsList_eachquantity = AppsConfig.DeleteAllCarsList_eachquantity;
			allgemein.DeleteAllCarsList_periodic = AppsConfig.DeleteAllCarsListByVehicleCount;
			allgemein.DoubleclickBehavior = AppsConfig.DoubleclickBehavior;
			allgemein.ShowAdditionalCategories = AppsConfig.ShowAdditionalCategories;

			view.ShowQuickBar = AppsConfig.showQuickBar;
			view.ShowStatusStrip = AppsConfig.showStatusleiste;
			// The three-way DisplayVehicleList becomes two flags. AllVehiclesList gives
			// true/false, BothLists gives false/true, and OnlyFilteredList gives false/false;
			// StorePages maps each pair back to the same option.
			view.ShowAllVehiclesList = AppsConfig.DisplayVehicleList == DisplayVehicleListOptions.AllVehiclesList;
			view.ShowFilterList = AppsConfig.DisplayVehicleList == DisplayVehicleListOptions.BothLists;
			view.ShowFilterDetails = AppsConfig.showFilterDetails;
			view.ShowBandwidthVolumeInStatusbar = AppsConfig.ShowBandwidthVolumeInStatusbar;
			view.ShowVehicleDetails = AppsConfig.showVehicleDetails;
			view.IsVehicleDetailsHorizontal = AppsConfig.showVehicleDetailsHorizontal;
			view.MarkFeaturesInVehicleDetails = AppsConfig.MarkFeaturesInVehicleDetails;
			view.MarkFreeTextSearchInVehicleDetails = AppsConfig.MarkFreeTextSearchInVehicleDetails;
			view.MarkSellerInVehicleDetails = AppsConfig.MarkSellerInVehicleDetails;
			view.ScrollWithoutClick = AppsConfig.ScrollWithoutClick;
			view.AutoColorFilter = AppsConfig.IsFilterColoringActive;

			// This flag is kept in ViewConfig; the other hit-management values live in AppsConfig.
			filterTreffer.isActiveFilterTrefferVerwaltung = ViewConfig.isActiveFilterTrefferVerwaltung;
			filterTreffer.isActiveFilterDetails = AppsConfig.isActiveFilterDetails;
			filterTreffer.activeFahrzeugdetailsFTV = AppsConfig.activeFahrzeugdetailsFTV;
			filterTreffer.splitorientationFTVFz_Fzdetails_ishorizontal = AppsConfig.splitorientationFTVFz_Fzdetails_ishorizontal;
			parkplatz.activeFahrzeugdetailsParkplatz = AppsConfig.activeFahrzeugdetailsParkplatz;
			parkplatz.splitorientationParkplatzFz_Fzdetails_ishorizontal = AppsConfig.splitorientationParkplatzFz_Fzdetails_ishorizontal;

			boersen.RunAutoscout = AppsConfig.runAutoscout;
			boersen.RunMobile = AppsConfig.runMobile;
			boersen.RunKlebay = AppsConfig.runEbayKleinanzeigen;
			boersen.AllVehiclesAreNewAdvertisedKlebay = AppsConfig.AllVehiclesAreNewAdvertisedKlebay;
			boersen.ReadOnlyGermanVehicles = AppsConfig.ReadOnlyGermanVehicles;
			boersen.ReadOnlyNewVehicles = AppsConfig.ReadOnlyNewVehicles;
			boersen.IsFilterForBCAActive = AppsConfig.IsFilterForBCAActive;
			boersen.IgnoreWhenMissingPhoneNumber = AppsConfig.IgnoreWhenMissingPhoneNumber;

			duplikat.activeDuplicateFilter = AppsConfig.activeDuplicateFilter;
			duplikat.duplicateFilter_MarkeModell = AppsConfig.duplicateFilter_MarkeModell;
			duplikat.duplicateFilter_Kategorie = AppsConfig.duplicateFilter_Kategorie;
			duplikat.duplicateFilter_Preis = AppsConfig.duplicateFilter_Preis;
			duplikat.duplicateFilter_EZ = AppsConfig.duplicateFilter_EZ;
			duplikat.duplicateFilter_km = AppsConfig.duplicateFilter_km;
			duplikat.duplicateFilter_kw = AppsConfig.duplicateFilter_kw;
			duplikat.duplicateFilter_PLZLand = AppsConfig.duplicateFilter_PLZLand;
			duplikat.duplicateFilter_Boerse = AppsConfig.duplicateFilter_Boerse;

			anbietersperre.activeAnbietersperre = AppsConfig.activeAnbietersperre;
			standorte.UseLocationsForAllFilter = AppsConfig.UseLocationsForAllFilter;
			standorte.DefaultRadius = AppsConfig.DefaultRadius;
			standorte.RouteDB = AppsConfig.RouteDB;
			standorte.RouteGoogleMaps = AppsConfig.RouteGoogleMaps;

			soundBallon.soundActive = AppsConfig.soundActive;
			soundBallon.soundSpeaker = AppsConfig.soundSpeaker;
			soundBallon.soundTone = AppsConfig.sound_tone;
			soundBallon.ballonActive = AppsConfig.ballonActive;
			soundBallon.ballonPosition = AppsConfig.ballonPosition;
			soundBallon.ballonShowDuration = AppsConfig.ballonShowDuration;
			soundBallon.ThickBorderForBallon = AppsConfig.ThickBorderForBallon;
			soundBallon.MaxWinAfterBallonClick = AppsConfig.MaximizeWindowAfterBallonClick;
			// The page keeps this itself at Load; set here too, for when OK comes before the page was shown.
			AppsConfig.soundToneOnOptionsLoad = AppsConfig.sound_tone;

			mail.activeNotification = AppsConfig.email_activenotification;
			mail.activeNotificationAllCars = AppsConfig.email_activenotificationallcars;
			mail.empfaengeradresse = AppsConfig.email_empfaengeradresse;
			mail.absenderadresse = AppsConfig.email_absenderadresse;
			mail.servername = AppsConfig.email_servername;
			mail.serverport = AppsConfig.email_serverport;
			mail.server_security = AppsConfig.email_server_security;
			mail.server_authentication = AppsConfig.email_server_authentication;
			mail.messageAsHTML = AppsConfig.email_messageAsHTML;
			mail.useMobilBrowersUrl = AppsConfig.email_useMobilBrowersUrl;
			mail.username = AppsConfig.email_username;
			mail.passwort = AppsConfig.email_passwort;
			mail.useMAPI = AppsConfig.email_useMAPI;

			browser.browserPath = AppsConfig.browserPath;
			browser.useBrowser = AppsConfig.useBrowser;
			browser.OpenDealerDetailsPage = AppsConfig.OpenDealerDetailsPage;

			// Both pricing pages read from the one PricingConfig taken from AppsConfig.Pricing at
			// the start; StorePages writes through the same kind of reference.
			pricing.ZipCode = p.ZipCode;
			pricing.IncludeDamagedVehiclesInAutomaticPricing = p.IncludeDamagedVehiclesInAutomaticPricing;
			pricing.PricingPositiveMargingBackgroundColor = p.PricingPositiveMargingBackgroundColor;
			pricing.PricingPositiveMargingTextColor = p.PricingPositiveMargingTextColor;
			pricing.PricingNegativeMargingBackgroundColor = p.PricingNegativeMargingBackgroundColor;
			pricing.PricingNegativeMargingTextColor = p.PricingNegativeMargingTextColor;
			pricingExtended.IncludeFeaturesForPricing = p.IncludeFeaturesForPricing;
			pricingExtended.LogPricingActions = p.LogPricingActions;
			pricingExtended.ShowPriceMarginInsteadPriceProposalInLists = p.ShowPriceMarginInsteadPriceProposalInLists;
			pricingExtended.ShowPriceMarginInsteadPriceProposalInDetails = p.ShowPriceMarginInsteadPriceProposalInDetails;
			pricingExtended.ShowPriceProposalInPricingResultWindow = p.ShowPriceProposalInPricingResultWindow;
			pricingExtended.HideNegativeMarginValue = p.HideNegativeMarginValue;
			pricingExtended.UseMargingDisplayLimit = p.UseMargingDisplayLimit;
			pricingExtended.MargingDisplayLimitMin = p.MargingDisplayLimitMin;
			pricingExtended.MargingDisplayLimitMax = p.MargingDisplayLimitMax;
			pricingExtended.MargingDisplayThresholdNegative = p.MargingDisplayThresholdNegative;
			pricingExtended.MargingDisplayThresholdPositive = p.MargingDisplayThresholdPositive;
			pricingExtended.OnlyPrivateWhenMakeModelMissing = p.OnlyPrivateWhenMakeModelMissing;
			pricingExtended.LittleMargingDisplayThreshold = p.LittleMargingDisplayThreshold;

			// Three of these values, together with the Mobile switch, make up the route snapshot
			// that the OK handler compares.
			extended.MobileOverSpider = AppsConfig.MobileOverSpider;
			extended.MobileOverAlternate = AppsConfig.MobileOverAlternate;
			extended.EbayKleinanzeigenOverSpider = AppsConfig.EbayKleinanzeigenOverSpider;
			extended.EbayKleinanzeigenOverAlternate = AppsConfig.EbayKleinanzeigenOverAlternate;
			extended.ShowVehiclesCounter = AppsConfig.ShowVehiclesCounter;
			extended.PrioritizeMobileBackUpSpiderHost = AppsConfig.PrioritizeMobileBackupHost;
			logging.LogSocketsConnection = AppsConfig.LogSocketsConnection;
			logging.LogSocketsVehicleThroughput = AppsConfig.LogSocketsVehicleThroughput;
		}

		/// <summary>
		/// Writes straight into the static config; nothing reaches disk until AppsConfig.Save runs
		/// in the OK handler. Because the writes are not undone on Cancel, this is called only from
		/// OK.
		/// </summary>
		private void StorePages()
		{
			PricingConfig p = AppsConfig.Pricing;
			AppsConfig.loadsavefilteredcars = allgemein.loadsavefilteredcars;
			AppsConfig.SaveOriginalFilteredVehicleDatetime = allgemein.SaveOriginalFilteredVehicleDatetime;
			AppsConfig.DeleteAllCarsList = allgemein.DeleteAllCarsList;
			AppsConfig.DeleteAllCarsList_eachquantity = allgemein.DeleteAllCarsList_eachquantity;
			AppsConfig.DeleteAllCarsListByVehicleCount = allgemein.DeleteAllCarsList_periodic;
			AppsConfig.DoubleclickBehavior = allgemein.DoubleclickBehavior;
			AppsConfig.ShowAdditionalCategories = allgemein.ShowAdditionalCategories;

			AppsConfig.showQuickBar = view.ShowQuickBar;
			AppsConfig.showStatusleiste = view.ShowStatusStrip;
			// BothLists wins whenever the filter list is checked. Example: ShowFilterList false
			// with ShowAllVehiclesList true gives AllVehiclesList, and both false gives
			// OnlyFilteredList.
			AppsConfig.DisplayVehicleList = view.ShowFilterList ? DisplayVehicleListOptions.BothLists
				: view.ShowAllVehiclesList ? DisplayVehicleListOptions.AllVehiclesList : DisplayVehicleListOptions.OnlyFilteredList;
			AppsConfig.showFilterDetails = view.ShowFilterDetails;
			AppsConfig.ShowBandwidthVolumeInStatusbar = view.ShowBandwidthVolumeInStatusbar;
			AppsConfig.showVehicleDetails = view.ShowVehicleDetails;
			AppsConfig.showVehicleDetailsHorizontal = view.IsVehicleDetailsHorizontal;
			AppsConfig.MarkFeaturesInVehicleDetails = view.MarkFeaturesInVehicleDetails;
			AppsConfig.MarkFreeTextSearchInVehicleDetails = view.MarkFreeTextSearchInVehicleDetails;
			AppsConfig.MarkSellerInVehicleDetails = view.MarkSellerInVehicleDetails;
			AppsConfig.ScrollWithoutClick = view.ScrollWithoutClick;
			AppsConfig.IsFilterColoringActive = view.AutoColorFilter;

			// The filtered-list layout is replaced only when the controller has one; a null
			// FilteredLayout keeps the current value.
			ViewConfig.AllVehiclesListColumns = columnsController.Layout;
			ViewConfig.FilteredVehiclesListColumns = columnsController.FilteredLayout ?? ViewConfig.FilteredVehiclesListColumns;
			ViewConfig.VehicleListsShowOnlyTime = columnsController.ShowOnlyTime;

			ViewConfig.isActiveFilterTrefferVerwaltung = filterTreffer.isActiveFilterTrefferVerwaltung;
			AppsConfig.isActiveFilterDetails = filterTreffer.isActiveFilterDetails;
			AppsConfig.activeFahrzeugdetailsFTV = filterTreffer.activeFahrzeugdetailsFTV;
			AppsConfig.splitorientationFTVFz_Fzdetails_ishorizontal = filterTreffer.splitorientationFTVFz_Fzdetails_ishorizontal;
			AppsConfig.activeFahrzeugdetailsParkplatz = parkplatz.activeFahrzeugdetailsParkplatz;
			AppsConfig.splitorientationParkplatzFz_Fzdetails_ishorizontal = parkplatz.splitorientationParkplatzFz_Fzdetails_ishorizontal;

			AppsConfig.runAutoscout = boersen.RunAutoscout;
			AppsConfig.runMobile = boersen.RunMobile;
			AppsConfig.runEbayKleinanzeigen = boersen.RunKlebay;
			AppsConfig.AllVehiclesAreNewAdvertisedKlebay = boersen.AllVehiclesAreNewAdvertisedKlebay;
			AppsConfig.ReadOnlyGermanVehicles = boersen.ReadOnlyGermanVehicles;
			AppsConfig.ReadOnlyNewVehicles = boersen.ReadOnlyNewVehicles;
			AppsConfig.IsFilterForBCAActive = boersen.IsFilterForBCAActive;
			AppsConfig.IgnoreWhenMissingPhoneNumber = boersen.IgnoreWhenMissingPhoneNumber;

			AppsConfig.activeDuplicateFilter = duplikat.activeDuplicateFilter;
			AppsConfig.duplicateFilter_MarkeModell = duplikat.duplicateFilter_MarkeModell;
			AppsConfig.duplicateFilter_Kategorie = duplikat.duplicateFilter_Kategorie;
			AppsConfig.duplicateFilter_Preis = duplikat.duplicateFilter_Preis;
			AppsConfig.duplicateFilter_EZ = duplikat.duplicateFilter_EZ;
			AppsConfig.duplicateFilter_km = duplikat.duplicateFilter_km;
			AppsConfig.duplicateFilter_kw = duplikat.duplicateFilter_kw;
			AppsConfig.duplicateFilter_PLZLand = duplikat.duplicateFilter_PLZLand;
			AppsConfig.duplicateFilter_Boerse = duplikat.duplicateFilter_Boerse;

			AppsConfig.activeAnbietersperre = anbietersperre.activeAnbietersperre;
			AppsConfig.UseLocationsForAllFilter = standorte.UseLocationsForAllFilter;
			AppsConfig.DefaultRadius = standorte.DefaultRadius;
			AppsConfig.RouteDB = standorte.RouteDB;
			AppsConfig.RouteGoogleMaps = standorte.RouteGoogleMaps;

			AppsConfig.soundActive = soundBallon.soundActive;
			AppsConfig.soundSpeaker = soundBallon.soundSpeaker;
			// The tone shown when the page loaded stays in soundToneOnOptionsLoad, so
			// ApplySoundToFilters can still tell which filters used the old tone after this
			// overwrite.
			AppsConfig.sound_tone = soundBallon.soundTone;
			AppsConfig.ballonActive = soundBallon.ballonActive;
			AppsConfig.ballonPosition = soundBallon.ballonPosition;
			AppsConfig.ballonShowDuration = soundBallon.ballonShowDuration;
			AppsConfig.ThickBorderForBallon = soundBallon.ThickBorderForBallon;
			AppsConfig.MaximizeWindowAfterBallonClick = soundBallon.MaxWinAfterBallonClick;

			AppsConfig.email_activenotification = mail.activeNotification;
			AppsConfig.email_activenotificationallcars = mail.activeNotificationAllCars;
			AppsConfig.email_empfaengeradresse = mail.empfaengeradresse;
			AppsConfig.email_absenderadresse = mail.absenderadresse;
			AppsConfig.email_servername = mail.servername;
			AppsConfig.email_serverport = mail.serverport;
			AppsConfig.email_server_security = mail.server_security;
			AppsConfig.email_server_authentication = mail.server_authentication;
			AppsConfig.email_messageAsHTML = mail.messageAsHTML;
			AppsConfig.email_useMobilBrowersUrl = mail.useMobilBrowersUrl;
			AppsConfig.email_username = mail.username;
			AppsConfig.email_passwort = mail.passwort;
			AppsConfig.email_useMAPI = mail.useMAPI;

			AppsConfig.browserPath = browser.browserPath;
			AppsConfig.useBrowser = browser.useBrowser;
			AppsConfig.OpenDealerDetailsPage = browser.OpenDealerDetailsPage;

			p.ZipCode = pricing.ZipCode;
			p.IncludeDamagedVehiclesInAutomaticPricing = pricing.IncludeDamagedVehiclesInAutomaticPricing;
			p.PricingPositiveMargingBackgroundColor = pricing.PricingPositiveMargingBackgroundColor;
			p.PricingPositiveMargingTextColor = pricing.PricingPositiveMargingTextColor;
			p.PricingNegativeMargingBackgroundColor = pricing.PricingNegativeMargingBackgroundColor;
			p.PricingNegativeMargingTextColor = pricing.PricingNegativeMargingTextColor;
			p.IncludeFeaturesForPricing = pricingExtended.IncludeFeaturesForPricing;
			p.LogPricingActions = pricingExtended.LogPricingActions;
			p.ShowPriceMarginInsteadPriceProposalInLists = pricingExtended.ShowPriceMarginInsteadPriceProposalInLists;
			p.ShowPriceMarginInsteadPriceProposalInDetails = pricingExtended.ShowPriceMarginInsteadPriceProposalInDetails;
			p.ShowPriceProposalInPricingResultWindow = pricingExtended.ShowPriceProposalInPricingResultWindow;
			p.HideNegativeMarginValue = pricingExtended.HideNegativeMarginValue;
			p.UseMargingDisplayLimit = pricingExtended.UseMargingDisplayLimit;
			p.MargingDisplayLimitMin = pricingExtended.MargingDisplayLimitMin;
			p.MargingDisplayLimitMax = pricingExtended.MargingDisplayLimitMax;
			p.MargingDisplayThresholdNegative = pricingExtended.MargingDisplayThresholdNegative;
			p.MargingDisplayThresholdPositive = pricingExtended.MargingDisplayThresholdPositive;
			p.OnlyPrivateWhenMakeModelMissing = pricingExtended.OnlyPrivateWhenMakeModelMissing;
			p.LittleMargingDisplayThreshold = pricingExtended.LittleMargingDisplayThreshold;

			AppsConfig.MobileOverSpider = extended.MobileOverSpider;
			AppsConfig.MobileOverAlternate = extended.MobileOverAlternate;
			AppsConfig.EbayKleinanzeigenOverSpider = extended.EbayKleinanzeigenOverSpider;
			AppsConfig.EbayKleinanzeigenOverAlternate = extended.EbayKleinanzeigenOverAlternate;
			AppsConfig.ShowVehiclesCounter = extended.ShowVehiclesCounter;
			AppsConfig.PrioritizeMobileBackupHost = extended.PrioritizeMobileBackUpSpiderHost;
			AppsConfig.LogSocketsConnection = logging.LogSocketsConnection;
			AppsConfig.LogSocketsVehicleThroughput = logging.LogSocketsVehicleThroughput;
		}

		/// <summary>
		/// Joins the five proxy values with "|" into one string, so a single before-and-after
		/// comparison detects a change in any of them.
		/// </summary>
		private static string ProxySettings()
		{
			return AppsConfig.UseProxy + "|" + AppsConfig.ProxyHost + "|" + AppsConfig.ProxyPort + "|" + AppsConfig.ProxyUserName + "|" + AppsConfig.ProxyPassword;
		}

		/// <summary>
		/// Example: unchecking Mobile turns the first field from True to False, so the snapshots
		/// differ and SpiderRouteChanged becomes true.
		/// </summary>
		private static string SpiderRoute()
		{
			return AppsConfig.runMobile + "|" + AppsConfig.MobileOverSpider + "|" + AppsConfig.MobileOverAlternate + "|" + AppsConfig.PrioritizeMobileBackupHost;
		}

		/// <summary> A new tone goes to all filters, or only to those that had the tone shown when the page loaded. </summary>
		private void ApplySoundToFilters()
		{
			// Nothing changes unless the update option is on and the tone differs from the one at
			// load.
			if (!soundBallon.filter_update_sounds || soundBallon.soundTone == AppsConfig.soundToneOnOptionsLoad)
			{
				return;
			}
			foreach (var filter in Filter.GetFilterList())
			{
				// Example: with tone A at load and B now, and OptionAll off, filters using A get B
				// while a filter using C keeps C. With OptionAll on, every filter gets B.
				if (soundBallon.filter_update_sounds_OptionAll || filter.FilterSound == AppsConfig.soundToneOnOptionsLoad)
				{
					filter.FilterSound = soundBallon.soundTone;
				}
			}
			// The filter file is written only when a new tone was actually applied.
			Filter.SaveToXml();
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			// Both snapshots have to be taken before StorePages overwrites the config; taken
			// afterwards they would always compare equal.
			string proxy = ProxySettings();
			string route = SpiderRoute();
			StorePages();
			ProxySettingsChanged = proxy != ProxySettings();
			SpiderRouteChanged = route != SpiderRoute();
			ApplySoundToFilters();
			// Locations, block list and config are written only here, after every page value has
			// been stored.
			standorte.SaveLocationsIfNeeded();
			SellerBlackListRepository.save_to_file();
			AppsConfig.Save();
			// Setting DialogResult closes the modal form, and OnFormClosed then sees OK and keeps
			// every change.
			DialogResult = DialogResult.OK;
		}

		/// <summary> Closed without OK (Cancel, the close box): puts back what the pages changed in place. </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The base call raises FormClosed first, so its subscribers run before the restore
			// below.
			base.OnFormClosed(e);
			// Any close that did not pass through the OK handler, whether Cancel, Esc or the close
			// box, falls through to the restore.
			if (DialogResult == DialogResult.OK)
			{
				return;
			}
			// Puts back the two inventory values captured when the form was created, since that
			// page writes them to AppsConfig directly.
			AppsConfig.IsReadInventoryActiveOnStart = isReadInventoryActiveOnStart;
			AppsConfig.MaxInventoryFilteredVehiclesForInterfaceVehicles = maxInventoryFilteredVehicles;
			SellerBlackListRepository.load_from_file();
			// Locations are reloaded from storage only when the page reports changes, which
			// discards its unsaved edits.
			if (standorte.LocationsHaveChanges)
			{
				LocationsRepository.Load();
			}
		}
	}
}
