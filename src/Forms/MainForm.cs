/*
 * Part of the main window: it builds and styles the layout, wires the quick bar and list events,
 * and reacts to found vehicles and to app-level events. Startup setup needs quickBar from
 * InitializeControls before SetView and SetActions use it, and SetView creates the status-strip
 * controller that UpdateStatusText and the later show or hide depend on. Given a found vehicle
 * (CarContainer), helpers update its filter's hit count, play a sound, send mail, place an
 * automatic call or start number-lookup threads, and open the vehicle in a preview or a browser.
 * LoadFilter picks the filter file through GetLatestFilterFilePath, which may ask the user before
 * it uses a backup. Shared state runs through the static AppsConfig settings, including the
 * shutdown flags set by the logout handler and by the options dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.Controllers;
using Carbon.DataModel;
using Carbon.Factories;
using Carbon.Helpers;
using Carbon.InterfaceBridge;
using Carbon.Logger;
using Carbon.Mail;
using Carbon.Storage.Repositories;
using Carbon.Telephony;
using Carbon.ThreadManaging;
using Carbon.Views.CustomControls;
using Carbon.Views.List.Filter;
using MobileLookupData.Enums;
using VO.Classes;
using VO.Views.CustomControls;
using IxneNiaWebParameters = Carbon.IxneNia.Classes.IxneNiaWebParameters;
using IxneNiaLogOn = Carbon.IxneNia.Classes.IxneNiaLogOn;

namespace Carbon.Forms
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Forwards text to the status-strip controller. Before SetView creates that controller the
		/// text is dropped, and any exception from the controller is swallowed so a status update
		/// never reaches the caller.
		/// </summary>
		private void UpdateStatusText(string text)
		{
			try
			{
				if (mainStatusStripController != null)
				{
					mainStatusStripController.UpdateStatusText(text);
					return;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Creates the quick bar. SetView styles and docks it and SetActions assigns its button
		/// actions, so this must run before both or they hit a null field.
		/// </summary>
		private void InitializeControls()
		{
			quickBar = new QuickBar();
		}

		/// <summary>
		/// Applies theme colors, docking, fonts and menu renderers to the designer controls. It
		/// then places the quick bar in the upper split panel and sets panel and menu visibility
		/// from AppsConfig.
		/// </summary>
		private void SetView()
		{
			// The status-strip controller must exist before the Show or Hide call further down,
			// and UpdateStatusText drops text until it is created.
			mainFilterDetailsController = new MainFilterDetailsController(this.filterDetailsUserControl, this.OnFocusAnyMainFormControlOnMouseMove);
			mainStatusStripController = new MainStatusStripController(mainStatusStrip, vehicleThroughputController);
			SetImages();
			// One color table is shared by all five tool-strip renderers created below, so the
			// menu strip and the context menus use the same colors.
			MainFormColorTable colorScheme = new MainFormColorTable();
			this.BackColor = AppsColorTheme.WindowBackgroundColor;
			this.allVehiclesListView.BackColor = Color.White;
			this.filterListView.BackColor = Color.White;
			this.mainFormMenuStrip.BackColor = AppsColorTheme.WindowBackgroundColor;
			this.filterLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.filterLabel.ForeColor = AppsColorTheme.LabelTextColor;
			this.filterDetailsLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.filterDetailsLabel.ForeColor = AppsColorTheme.LabelTextColor;
			this.filteredVehiclesLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.filteredVehiclesLabel.ForeColor = AppsColorTheme.LabelTextColor;
			this.autoRefreshVehicleDetailsCheckBox.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.autoRefreshVehicleDetailsCheckBox.ForeColor = AppsColorTheme.LabelTextColor;
			this.filteredVehiclesFlowLayoutPanel.BackColor = AppsColorTheme.LabelBackgroundColor;
			this.quickBar.BackColor = AppsColorTheme.WindowBackgroundColor;
			this.rootSplitContainer.Panel1.BackColor = AppsColorTheme.WindowBackgroundColor;
			this.rootSplitContainer.Panel2.BackColor = AppsColorTheme.WindowBackgroundColor;
			this.filterLabel.Dock = DockStyle.Top;
			this.filterDetailsLabel.Dock = DockStyle.Top;
			this.filteredVehiclesFlowLayoutPanel.Dock = DockStyle.Top;
			this.quickBar.Dock = DockStyle.Fill;
			this.rootChildSplitContainer.Dock = DockStyle.Fill;
			this.infoPanelUpperLabel.Dock = DockStyle.Top;
			this.infoPanelLowerLabel.Dock = DockStyle.Top;
			this.filterAndVehiclesSplitContainer.Dock = DockStyle.Fill;
			this.allVehiclesListView.Dock = DockStyle.Fill;
			this.filteredVehiclesListView.Dock = DockStyle.Fill;
			this.filterListView.Dock = DockStyle.Fill;
			// The three configured fonts are refreshed from their stored properties, but only the
			// filtered-vehicles font is applied to a control in this method.
			AppsConfig.TrefferVerwaltungFont.UpdateFontFromProperies();
			AppsConfig.GefilterteFont.UpdateFontFromProperies();
			AppsConfig.ParkplatzFont.UpdateFontFromProperies();
			filteredVehiclesListView.Font = AppsConfig.GefilterteFont.GetFont();
			this.mainFormMenuStrip.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.allVehiclesContextMenu.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filteredVehiclesContextMenuStrip.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filterContextMenuStrip.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.vehicleDetailsContextMenuStrip.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filterLabel.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filterDetailsLabel.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filteredVehiclesLabel.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.autoRefreshVehicleDetailsCheckBox.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.infoPanelUpperLabel.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.infoPanelLowerLabel.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.filterListView.Font = Carbon.Storage.Repositories.Font.GetFont(Carbon.Views.Fonts.FontFamily.Roboto_Light, 10);
			this.mainFormMenuStrip.RenderMode = ToolStripRenderMode.Professional;
			this.mainFormMenuStrip.Renderer = new ToolStripProfessionalRenderer(colorScheme);
			this.allVehiclesContextMenu.RenderMode = ToolStripRenderMode.Professional;
			this.allVehiclesContextMenu.Renderer = new ToolStripProfessionalRenderer(colorScheme);
			this.filteredVehiclesContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
			this.filteredVehiclesContextMenuStrip.Renderer = new ToolStripProfessionalRenderer(colorScheme);
			this.filterContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
			this.filterContextMenuStrip.Renderer = new ToolStripProfessionalRenderer(colorScheme);
			this.vehicleDetailsContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
			this.vehicleDetailsContextMenuStrip.Renderer = new ToolStripProfessionalRenderer(colorScheme);
			// The quick bar goes into the first panel of the root split. That splitter is fixed at
			// 100 pixels with a 1-pixel bar, so the user cannot resize it.
			rootSplitContainer.Panel1.Controls.Add(quickBar);
			rootSplitContainer.SplitterDistance = 100;
			rootSplitContainer.SplitterWidth = 1;
			rootSplitContainer.IsSplitterFixed = true;
			rootSplitContainer.BackColor = Color.FromArgb(255, 189, 189, 189);
			this.InfoPanelHide();
			this.premiumPlusMenuItem.Visible = false;
			// When showQuickBar is false the quick bar panel is collapsed and the second panel
			// takes the whole split.
			if (AppsConfig.showQuickBar == true)
			{
				rootSplitContainer.Panel1Collapsed = false;
			}
			else
			{
				rootSplitContainer.Panel1Collapsed = true;
			}
			if (AppsConfig.showStatusleiste == true)
			{
				this.mainStatusStripController.Show();
			}
			else
			{
				this.mainStatusStripController.Hide();
			}
			// These menu items, the auto-refresh check box and the sale-contract entries with
			// their separators start hidden whatever the settings say.
			this.filteredVehiclesViewMenuItem.Visible = false;
			this.autoRefreshVehicleDetailsCheckBox.Visible = false;
			this.createSaleContractAllVehiclesToolStripMenuItem.Visible = false;
			this.allVehiclesSaleContractSeparator.Visible = false;
			this.createSaleContractFilteredVehiclesToolStripMenuItem.Visible = false;
			this.filteredVehiclesSaleContractSeparator.Visible = false;
		}

		/// <summary>
		/// Adds one column for each visible column from the factory, in factory order, with its
		/// name, width and alignment. Hidden columns are skipped, so column indexes count visible
		/// columns only. Columns are appended, not replaced, so the list is expected to start with
		/// none.
		/// </summary>
		private void PopullateFilterListViewColumns()
		{
			foreach (Column column in FilterColumnsFactory.Instance.CreateForMain())
			{
				if (column.IsVisible)
				{
					filterListView.Columns.Add(column.Name, column.Width, column.HorizontalAlignment);
				}
			}
		}

		/// <summary>
		/// Maps each quick bar button to its handler. quickBar must already exist, which
		/// InitializeControls ensures.
		/// </summary>
		private void SetActions()
		{
			quickBar.NewFilterBarItemAction = this.OnQuickbarCreateFilterButtonClicked;
			quickBar.FilterBarItemAction = this.OnQuickbarShowFilterButtonClicked;
			quickBar.AllVehicleBarItemAction = this.OnQuickbarShowAllVehiclesButtonClicked;
			quickBar.FilterMatchingBarItemAction = this.OnQuickbarShowFilterResultsManagmentButtonClicked;
			quickBar.SettingsBarItemAction = this.OnQuickbarShowOptionsButtonClicked;
			quickBar.ParkingBarItemAction = this.OnQuickbarShowParkedVehiclesButtonClicked;
		}

		/// <summary>
		/// All three lists move focus on mouse move. Only the two vehicle lists get the
		/// column-width-changing handler; the filter list's columns are not covered.
		/// </summary>
		private void AttachEvents()
		{
			allVehiclesListView.MouseMove += this.OnFocusAnyMainFormControlOnMouseMove;
			allVehiclesListView.ColumnWidthChanging += this.OnAnyListViewColumnWidthChanging;
			filteredVehiclesListView.MouseMove += this.OnFocusAnyMainFormControlOnMouseMove;
			filteredVehiclesListView.ColumnWidthChanging += this.OnAnyListViewColumnWidthChanging;
			filterListView.MouseMove += this.OnFocusAnyMainFormControlOnMouseMove;
		}

		/// <summary>
		/// Handles a server-side logout notice. The appIsShuttingDown check lets the body run only
		/// once even if notices repeat, and both shutdown flags are set before anything else. It
		/// then asks the server, with the software id, key and local MAC address, why the session
		/// ended. It logs that reason, or a generic API reason when none is parsed.
		/// </summary>
		private void OnReciveShutDownNotification(object o)
		{
			if (!AppsConfig.appIsShuttingDown)
			{
				AppsConfig.appIsShuttingDown = true;
				AppsConfig.forceShutdown = true;
				IxneNiaWebParameters webParams = new IxneNiaWebParameters();
				webParams.HTTPHost = AppsConfig.ARHOST_HTTP;
				webParams.PHPFolder = AppsConfig.PHPFolder;
				webParams.UserAgent = AppsConfig.AppUserAgent;
				webParams.CredentialsPHP = AppsConfig.CredentialsPHP;
				IxneNiaLogOn checkResult = new IxneNiaLogOn(webParams, ErrorLogging.GetInstance());
				AppsConfig.localMacAddress = MacAddressHelper.GetLocalMacAddress();
				string result = checkResult.CheckForDoubleId(
					AppsConfig.SoftwareId,
					AppsConfig.SoftwareKey,
					AppsConfig.localMacAddress);
				string reason = checkResult.ParseDoubleId(result);
				if (!string.IsNullOrEmpty(reason))
				{
					AppsConfig.RunLogger.WriteLog("Abgemeldet durch " + reason);
				}
				else
				{
					AppsConfig.RunLogger.WriteLog("Abgemeldet durch API");
				}
				// Close is marshalled onto the form's UI thread through Invoke because the notice
				// may arrive on another thread. Invoke waits until Close has run.
				this.Invoke((MethodInvoker) this.Close);
			}
		}

		/// <summary>
		/// Shows the settings dialog modally, then checks three outcomes one after another: OK
		/// applies the settings, a proxy change offers a restart, and a changed spider route stops
		/// the mobile spider. The using declaration disposes the dialog when the method returns, so
		/// its properties stay readable until then.
		/// </summary>
		private void ShowOptionsWindow()
		{
			using SettingsForm settingsForm = new SettingsForm();
			settingsForm.ShowDialog();
			if (settingsForm.DialogResult == DialogResult.OK)
			{
				TodoAfterOptionsClose(false);
			}
			// The proxy flag is checked whether or not the dialog ended with OK. Accepting the
			// restart sets both shutdown flags, as the logout handler does, before the form is
			// closed.
			if (settingsForm.ProxySettingsChanged == true)
			{
				if (MessageBox.Show(
						GetProxySettingsChangedRestartAppQuestion(),
						AppsConfig.AppNameAndVersion,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question
					) == DialogResult.Yes)
				{
					AppsConfig.appIsShuttingDown = true;
					AppsConfig.forceShutdown = true;
					Close();
				}
			}
			// The spider is stopped only when its route changed; other setting changes leave it as
			// it is.
			if (settingsForm.SpiderRouteChanged == true)
			{
				StopMobileSpider();
			}
		}

		private void ReadEbayKleinanzeigenCachingServer()
		{
		}

		/// <summary>
		/// Finds the filter list row for the filter that found the vehicle and writes that filter's
		/// current FilterCount into its Treffer column. When no row or no filter container is
		/// found, the list stays unchanged.
		/// </summary>
		private void UpdateListViewFilterCount(CarContainer carContainerParam)
		{
			FilterListItem filterListItem = GetFilterListItemBy(carContainerParam.foundFromFilter);
			if (filterListItem != null)
			{
				FilterContainer fc = filterListItem.GetFilterContainer();
				if (fc != null)
				{
					filterListItem.UpdateColumn("Treffer", fc.FilterCount.ToString());
				}
			}
		}

		/// <summary>
		/// Places an automatic call for a found vehicle and returns whether a call or a number
		/// lookup was started. Nothing happens while automaticPhoneMenuItem is checked, so that
		/// item works as a stop switch. lockObjectPhone keeps two vehicles from passing this check
		/// at the same time. Calls are allowed either for all filters by setting or only for
		/// filters with AutomatischeWahlAktiviert.
		/// </summary>
		private bool MakeAutomaticPhoneCall(CarContainer carContainerParam)
		{
			bool wasCalled = false;
			lock (lockObjectPhone)
			{
				if (automaticPhoneMenuItem.Checked == false)
				{
					bool automaticDial = false;
					// The per-filter flag is read only when the global setting is off. An unknown
					// filter id leaves automaticDial false, so no call is made.
					if (AppsConfig.useAutomatischeWahlAlleFilter == false)
					{
						FilterContainer filter = Filter.GetFilterByFilterId(carContainerParam.foundFromFilter);
						if (filter != null)
						{
							if (filter.AutomatischeWahlAktiviert == true)
							{
								automaticDial = true;
							}
						}
					}
					if (AppsConfig.useAutomatischeWahlAlleFilter == true || automaticDial == true)
					{
						// A known number is dialled directly. With LockAutomaticCalling the stop
						// switch is set first, so no further automatic calls happen until the item
						// is unchecked.
						if (carContainerParam.telefon != "")
						{
							if (AppsConfig.LockAutomaticCalling == true)
							{
								automaticPhoneMenuItem.Checked = true;
							}
							CallOfferer.GetInstance().MakeCall(carContainerParam, String.Empty);
							wasCalled = true;
						}
						else
						{
							// An Autoscout24 vehicle without a number starts background lookup
							// threads that dial through CallOfferer. wasCalled becomes true when
							// the threads are started, not when a call is made. Example: global
							// setting off, filter with automatic dialing, empty telefon,
							// Autoscout24, no plugin: one de_norm lookup thread starts and the
							// method returns true.
							if (carContainerParam.Market == VehicleMarket.Autoscout24)
							{
								if (AppsConfig.LockAutomaticCalling == true)
								{
									automaticPhoneMenuItem.Checked = true;
								}
								wasCalled = true;
								// With the phone-number search plugin, four lookups run in
								// parallel, each on its own AutoscoutInterface and thread, and all
								// get the same CarContainer. Each thread is added to
								// threadListAutomaticCalling under its lock and registered with
								// ThreadRepo. The field keeps only the last thread started.
								if (PluginManager.HasAs24PhoneNumberSearch)
								{
									AutoscoutInterface autoscout_interface = new AutoscoutInterface();
									autoscout_interface.CallOffererMakeCallEvent += CallOfferer.GetInstance().MakeCall;
									autoscout_interface.WriteLogEvent += ErrorLogging.GetInstance().WriteLogException;
									autoscout_interface.RemoveThread += this.OnReadThreadsAutoscoutRemoveThread;
									thread_start_autoscout_interface_callofferer = new Thread(autoscout_interface.read_autoscout_telnumber_de_print);
									thread_start_autoscout_interface_callofferer.Name = "read_autoscout_telnumber_de_print";
									lock (threadListAutomaticCalling)
									{
										threadListAutomaticCalling.Add(thread_start_autoscout_interface_callofferer);
									}
									thread_start_autoscout_interface_callofferer.Start(carContainerParam);
									ThreadRepo.Instance.AddToThreadPool(thread_start_autoscout_interface_callofferer, false);
									autoscout_interface = new AutoscoutInterface();
									autoscout_interface.CallOffererMakeCallEvent += CallOfferer.GetInstance().MakeCall;
									autoscout_interface.WriteLogEvent += ErrorLogging.GetInstance().WriteLogException;
									autoscout_interface.RemoveThread += this.OnReadThreadsAutoscoutRemoveThread;
									thread_start_autoscout_interface_callofferer = new Thread(autoscout_interface.read_autoscout_telnumber_eu_print);
									thread_start_autoscout_interface_callofferer.Name = "read_autoscout_telnumber_eu_print";
									lock (threadListAutomaticCalling)
									{
										threadListAutomaticCalling.Add(thread_start_autoscout_interface_callofferer);
									}
									thread_start_autoscout_interface_callofferer.Start(carContainerParam);
									ThreadRepo.Instance.AddToThreadPool(thread_start_autoscout_interface_callofferer, false);
									autoscout_interface = new AutoscoutInterface();
									autoscout_interface.CallOffererMakeCallEvent += CallOfferer.GetInstance().MakeCall;
									autoscout_interface.WriteLogEvent += ErrorLogging.GetInstance().WriteLogException;
									autoscout_interface.RemoveThread += this.OnReadThreadsAutoscoutRemoveThread;
									thread_start_autoscout_interface_callofferer = new Thread(autoscout_interface.read_autoscout_telnumber_pl_print);
									thread_start_autoscout_interface_callofferer.Name = "read_autoscout_telnumber_pl_print";
									lock (threadListAutomaticCalling)
									{
										threadListAutomaticCalling.Add(thread_start_autoscout_interface_callofferer);
									}
									thread_start_autoscout_interface_callofferer.Start(carContainerParam);
									ThreadRepo.Instance.AddToThreadPool(thread_start_autoscout_interface_callofferer, false);
									autoscout_interface = new AutoscoutInterface();
									autoscout_interface.CallOffererMakeCallEvent += CallOfferer.GetInstance().MakeCall;
									autoscout_interface.WriteLogEvent += ErrorLogging.GetInstance().WriteLogException;
									autoscout_interface.RemoveThread += this.OnReadThreadsAutoscoutRemoveThread;
									thread_start_autoscout_interface_callofferer = new Thread(autoscout_interface.read_autoscout_telnumber_de_norm);
									thread_start_autoscout_interface_callofferer.Name = "read_autoscout_telnumber_de_norm";
									lock (threadListAutomaticCalling)
									{
										threadListAutomaticCalling.Add(thread_start_autoscout_interface_callofferer);
									}
									thread_start_autoscout_interface_callofferer.Start(carContainerParam);
									ThreadRepo.Instance.AddToThreadPool(thread_start_autoscout_interface_callofferer, false);
								}
								else
								{
									// Without the plugin only the de_norm lookup runs, and its
									// thread is kept in globalListOfThreads instead of
									// threadListAutomaticCalling.
									AutoscoutInterface autoscout_interface = new AutoscoutInterface();
									autoscout_interface.CallOffererMakeCallEvent += CallOfferer.GetInstance().MakeCall;
									autoscout_interface.WriteLogEvent += ErrorLogging.GetInstance().WriteLogException;
									autoscout_interface.RemoveThread += this.OnReadThreadsAutoscoutRemoveThread;
									thread_start_autoscout_interface_callofferer = new Thread(autoscout_interface.read_autoscout_telnumber_de_norm);
									thread_start_autoscout_interface_callofferer.Name = "read_autoscout_telnumber_de_norm";
									thread_start_autoscout_interface_callofferer.Start(carContainerParam);
									globalListOfThreads.Add(thread_start_autoscout_interface_callofferer);
									ThreadRepo.Instance.AddToThreadPool(thread_start_autoscout_interface_callofferer, false);
								}
							}
							else
							{
								// Mobile and EbayKleinanzeigen vehicles without a number are
								// skipped, and the method returns false for them.
								if (carContainerParam.Market == VehicleMarket.Mobile)
								{
								}
								else
								{
									if (carContainerParam.Market == VehicleMarket.EbayKleinanzeigen)
									{
									}
									else
									{
										// Any other market sets the stop switch even without
										// LockAutomaticCalling and logs the market and the vehicle
										// URL. Automatic calling then stays off until the item is
										// unchecked.
										automaticPhoneMenuItem.Checked = true;
										ErrorLogging.GetInstance().WriteLogException("MakeAutomaticPhoneCall", carContainerParam.Market.ToString(), carContainerParam.carurl);
									}
								}
							}
						}
					}
				}
			}
			return wasCalled;
		}

		/// <summary>
		/// Sends a mail for the vehicle when the global all-vehicles setting is on. Otherwise it
		/// sends one only when the filter that found the vehicle has sendMailNotification, and an
		/// unknown filter id sends nothing.
		/// </summary>
		private void SendMail(CarContainer container)
		{
			CarContainerMailer mailer = new CarContainerMailer();
			if (AppsConfig.email_activenotificationallcars)
			{
				mailer.SendMail(container);
				return;
			}
			FilterContainer filter = Filter.GetFilterByFilterId(container.foundFromFilter);
			if (filter != null && filter.sendMailNotification)
			{
				mailer.SendMail(container);
			}
		}

		private void PlaySound(CarContainer carContainerParam)
		{
			// "Kein Sound" and the sound settings switched off disable playback. A value that
			// contains a backslash (or, on Mono, a rooted path) is used as a full path, and any
			// other value is a file name under the sounds folder.
			if (AppsConfig.soundActive && AppsConfig.soundSpeaker && carContainerParam.FoundFromFilterSound != "Kein Sound")
			{
				string soundPath = "";
				if (carContainerParam.FoundFromFilterSound.Contains("\\") || Path.IsPathRooted(carContainerParam.FoundFromFilterSound))
				{
					soundPath = carContainerParam.FoundFromFilterSound;
				}
				else
				{
					// The folder and the file name are joined by plain concatenation, so
					// SoundsPath must end with a separator for the file to land inside it.
					soundPath = AppPaths.SoundsPath + carContainerParam.FoundFromFilterSound;
				}
				SoundNotification.PlaySoundAsync(soundPath);
			}
		}

		/// <summary>
		/// A null container is ignored. With MaximizeWindowAfterBallonClick the vehicle is shown in
		/// the form's own details view; otherwise it opens in the browser.
		/// </summary>
		private void OpenForCarContainer(CarContainer cc)
		{
			if (cc != null)
			{
				if (AppsConfig.MaximizeWindowAfterBallonClick == true)
				{
					OpenPreviewForCarContainer(cc);
				}
				else
				{
					OpenBrowserForCarContainer(cc);
				}
			}
		}

		private void OpenBrowserForCarContainer(CarContainer cc)
		{
			OpenVehicleInBrowser.Open(cc);
		}

		/// <summary>
		/// Only a minimized window is maximized; a window of normal size keeps its size and is just
		/// activated. Auto refresh is unchecked before the details are set, and the matching filter
		/// is selected after them. Any exception in these steps is logged with the vehicle URL and
		/// not rethrown.
		/// </summary>
		private void OpenPreviewForCarContainer(CarContainer cc)
		{
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			this.Activate();
			try
			{
				autoRefreshVehicleDetailsCheckBox.Checked = false;
				vehicleDetailsView.SetDetailsFromCarContainer(cc);
				SelectFilterForCarContainer(cc);
			}
			catch (Exception err)
			{
				ErrorLogging.GetInstance().WriteLogException("OpenPreviewForCarContainer", cc.carurl, err.Message);
			}
		}

		/// <summary>
		/// Loads the filter file chosen by GetLatestFilterFilePath. The list view is refreshed only
		/// when loading succeeds and at least one filter exists. The resave check runs whether or
		/// not a file was loaded. The hit-management window is created once, when ViewConfig
		/// enables it; a later call keeps the existing one.
		/// </summary>
		internal void LoadFilter()
		{
			string latestFilterFilePath = GetLatestFilterFilePath();
			if (string.IsNullOrEmpty(latestFilterFilePath) == false)
			{
				if (Filter.LoadFromXml(latestFilterFilePath, false))
				{
					if (Filter.GetFilterCount() != 0)
					{
						UpdateFilterListView();
					}
				}
			}
			if (Filter.RepositoryNeedsResave == true)
			{
				Filter.SaveToXml();
			}
			if (ViewConfig.isActiveFilterTrefferVerwaltung == true)
			{
				if (this.filterTrefferVerwaltungForm == null)
				{
					InitFilterTrefferVerwaltung();
				}
			}
		}

		/// <summary>
		/// Returns the filter file to load, or an empty string when none exists or the user
		/// declines a backup.
		/// </summary>
		private string GetLatestFilterFilePath()
		{
			string latestFilterFilePath = string.Empty;
			// Pick order: the current Autoreader .dfg file, then the newest timestamped Autoreader .dfg,
			// then the current filter.xml, then the newest timestamped Filter .xml. The first hit
			// wins, so an existing .dfg always beats any .xml. Only a backup is asked about.
			string regExDraromexFilter = "((A|a)utoreader_(\\d{4})-(\\d{2})-(\\d{2})_(\\d{6}).dfg)";
			string regExNormalFilter = "((F|f)ilter_(\\d{4})-(\\d{2})-(\\d{2})_(\\d{6}).xml)";
			string currentFilterFilePath = AppPaths.FilterPathWithFile("filter", "xml");
			string currentDraromexFilterFilePath = AppPaths.FilterPathWithFile(Storage.FilterContainerRepository.CRYPT_DATA_FILE_NAME, Storage.FilterContainerRepository.CRYPT_DATA_FILE_END);
			// Both listings cover only the top level of the filter folder and hold full paths, so
			// the Contains checks compare against the full paths built by AppPaths.
			List<string> dfgFilePaths = System.IO.Directory.GetFiles(AppPaths.FilterPath, "*.dfg", SearchOption.TopDirectoryOnly).ToList();
			dfgFilePaths.Sort();
			List<string> xmlFilePaths = System.IO.Directory.GetFiles(AppPaths.FilterPath, "*.xml", SearchOption.TopDirectoryOnly).ToList();
			xmlFilePaths.Sort();
			// The current Autoreader file is returned at once, without the backup question below.
			if (dfgFilePaths.Contains(currentDraromexFilterFilePath))
			{
				return currentDraromexFilterFilePath;
			}
			Regex reg = new Regex(regExDraromexFilter);
			// The patterns are not anchored, so a timestamped name matches anywhere in the full
			// path. The fixed-width date and time fields make string order follow time order for
			// names with the same casing, so the descending sort puts the newest backup first.
			List<string> draromexFilterFiles = dfgFilePaths.Where(p => reg.IsMatch(p)).ToList();
			if (draromexFilterFiles.Count > 0)
			{
				latestFilterFilePath = draromexFilterFiles.OrderByDescending(d => d).ToList()[0];
			}
			if (string.IsNullOrEmpty(latestFilterFilePath))
			{
				if (xmlFilePaths.Contains(currentFilterFilePath))
				{
					// The current filter.xml is no backup: it is returned without the question.
					return currentFilterFilePath;
				}
				else
				{
					reg = new Regex(regExNormalFilter);
					List<string> normalFilterFiles = xmlFilePaths.Where(p => reg.IsMatch(p)).ToList();
					if (normalFilterFiles.Count > 0)
					{
						latestFilterFilePath = normalFilterFiles.OrderByDescending(d => d).ToList()[0];
					}
				}
			}
			// Every backup found in the dfg or xml branches reaches this question. Answering No
			// returns an empty path, and LoadFilter then loads nothing.
			if (string.IsNullOrEmpty(latestFilterFilePath) == false)
			{
				// The date shown in the question comes from the file system creation time, not
				// from the timestamp in the file name.
				DateTime creationTime = File.GetCreationTime(latestFilterFilePath);
				string message = string.Concat(
					"Die aktuelle Filterdatei konnte nicht gefunden werden!\r\r",
					"Möchten sie das aktuellste Backup laden? \r\r",
					"Es wird dann ein Backup vom " + creationTime + " Uhr verwendet."
				);
				if (MessageBox.Show(message, "Filter wurde nicht gefunden, Backup laden?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return latestFilterFilePath;
				}
				return string.Empty;
			}
			return latestFilterFilePath;
		}
	}
}
