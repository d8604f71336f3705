using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.Classes.Data.ParkingVehicles;
using Carbon.Configs;
using Carbon.Enums;
using Carbon.Controllers;
using Carbon.DataModel;
using Carbon.ExchangeInterfaces.Base.Worker;
using Carbon.ExchangeInterfaces.eBayKleinanzeigen;
using Carbon.ExchangeInterfaces.Mobile;
using Carbon.Factories;
using Carbon.Filtering;
using Carbon.Logger;
using Carbon.Logger.ShutdownLogger;
using Carbon.PopupWindows;
using Carbon.Storage;
using Carbon.Storage.Repositories;
using Carbon.Telephony;
using Carbon.ThreadManaging;
using Carbon.Views;
using Carbon.Views.CustomControls;
using Carbon.Views.List.Filter;
using Carbon.WPF_FilterInput.ViewModels;
using MobileLookupData.Enums;

namespace Carbon.Forms
{
	public partial class MainForm
	{
		private QuickBar quickBar;
		private MainFilterDetailsController mainFilterDetailsController;
		private MainStatusStripController mainStatusStripController;
		private readonly VehicleThroughputController vehicleThroughputController = new VehicleThroughputController();
		private VehicleDelayableQueue vehiclesQueue;
		private PopupWindowsManager popupWindowsManager;
		private ParkplatzForm parkplatzForm;
		private FilterTrefferVerwaltungForm filterTrefferVerwaltungForm;
		private Carbon.SilentDownload.SilentDownloader silentDownloader;
		private ListViewColumnSorter filterListViewItemSorter;
		private ListViewColumnSorter vehicleListViewItemSorter;

		private SpiderExchangeWorker mobileWorker;
		private SpiderExchangeWorker autoscout24Worker;
		private SpiderExchangeWorker ebayKleinanzeigenSpiderWorker;
		private AlternateEbayClientManager alternateApiEbayClientManager;
		private AlternateMobileClientManager alternateApiMobileClientManager;
		private Carbon.Classes.ManageableWorker.ImageDownloadingWorker imageDownloadWorker;
		private FilterManagingWorker filteringWorker;
		private InterfaceBridge.MobileInterfaceBridgeManagingWorker mobileInterfaceBridgeWorker;
		private InterfaceBridge.AutoscoutInterfaceManagingWorker autoscout24InterfaceWorker;

		private readonly object lockObjectPhone = new object();
		private readonly List<Thread> threadListAutomaticCalling = new List<Thread>();
		private readonly List<Thread> globalListOfThreads = new List<Thread>();
		private Thread thread_start_autoscout_interface_callofferer;
		private int logonFailCounter = 0;
		/// <summary>Without a connection no timers or market workers are started (see OnMainFormLoad).</summary>
		private bool offlineMode = false;
		/// <summary>Set while the filter list is rebuilt, so ItemChecked does not change filters.</summary>
		private bool isUpdatingFilterListView = false;

		public MainForm()
		{
			InitializeComponent();
			InitializeControls();
			SetView();
			PopullateFilterListViewColumns();
			SetActions();
			AttachEvents();
			this.debugMenuItem.Visible = AppsConfig.IsDebugBuild;
			this.vehiclesQueue = new VehicleDelayableQueue(TimeSpan.Zero, this.OnVehiclesQueueDequeued);
			// A forced logout (spider exchange code 515) reaches the window through the notification center.
			Carbon.App.NotificationCenter.Subscribe(Carbon.App.NotificationCenter.Notification.AppShutdown, this.OnReciveShutDownNotification);
			this.Disposed += delegate { Carbon.App.NotificationCenter.Unsubscribe(Carbon.App.NotificationCenter.Notification.AppShutdown, this.OnReciveShutDownNotification); };
		}

		/// <summary>
		/// Ends the program's work: timers, queue and market clients stop, the workers are stopped
		/// (aborted after a grace period), registered threads are ended, then the filters are saved
		/// (through the temp file, since appIsShuttingDown is set) and the config is written.
		/// </summary>
		private void ProgrammHerunterfahren(CloseReason closeReason)
		{
			ShutdownLogManager.Instance.WriteShutdownLog("Starte ProgrammHerunterfahren", closeReason.ToString());
			AppsConfig.appIsShuttingDown = true;
			try
			{
				this.carmarketTimer.Stop();
				this.memoryLoadTimer.Stop();
				this.logonTimer.Stop();
				if (this.mainStatusStripController != null)
				{
					this.mainStatusStripController.StopUpdateTimer();
				}
				if (this.vehiclesQueue != null)
				{
					this.vehiclesQueue.Dispose();
				}
				DisposeEbayKleinanzeigenAlternate();
				DisposeMobileAlternate();
				ShutdownLogManager.Instance.WriteShutdownLog("Stoppe Worker", "");
				Workers.StopWorkOnShutdown();
				ShutdownLogManager.Instance.WriteShutdownLog("Beende Threads", ThreadRepo.Instance.GetAliveThreads().ToString());
				ThreadRepo.Instance.KillAllRunningThreads();
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("ProgrammHerunterfahren", "Stop", ex.Message);
			}
			SaveFilteredVehicles();
			bool filterSaved = Filter.SaveToXml();
			ShutdownLogManager.Instance.WriteShutdownLog("Filter gespeichert", filterSaved.ToString());
			AppsConfig.Save();
			ShutdownLogManager.Instance.WriteShutdownLog("Konfiguration gespeichert", "");
			AppsConfig.RunLogger.WriteLog("Programm beendet (" + closeReason + ")");
		}

		/// <summary>Called by the market clients on their own threads for every vehicle they get.</summary>
		private void FoundVehicleEntry(CarContainer vehicle)
		{
			if (vehicle == null || AppsConfig.appIsShuttingDown)
			{
				return;
			}
			this.vehicleThroughputController.AddVehicle(vehicle.Market);
			this.vehiclesQueue.Enqueue(vehicle);
			this.imageDownloadWorker?.Add(vehicle);
		}

		/// <summary>
		/// The spider asks to hold vehicles back for the given number of seconds; a negative value
		/// means no delay was sent and keeps the current one.
		/// </summary>
		private void APIDelayAction(VehicleMarket market, int delayInSeconds)
		{
			if (delayInSeconds >= 0 && this.vehiclesQueue.Delay != TimeSpan.FromSeconds(delayInSeconds))
			{
				this.vehiclesQueue.Delay = TimeSpan.FromSeconds(delayInSeconds);
				AppsConfig.RunLogger.WriteLog("API-Verzögerung " + market + ": " + delayInSeconds + " s");
			}
		}

		/// <summary>
		/// Runs on the UI thread (queue timer): lists the vehicles and hands them to the filter
		/// worker. With purging by count the list is emptied once it holds more than the set number.
		/// </summary>
		private void OnVehiclesQueueDequeued(List<CarContainer> vehicles)
		{
			this.allVehiclesListView.BeginUpdate();
			if (AppsConfig.DeleteAllCarsList && AppsConfig.DeleteAllCarsListByVehicleCount && this.allVehiclesListView.Items.Count > AppsConfig.DeleteAllCarsList_eachquantity)
			{
				this.allVehiclesListView.Items.Clear();
			}
			foreach (CarContainer vehicle in vehicles)
			{
				this.allVehiclesListView.Items.Insert(0, CreateVehicleListItem(vehicle));
				CarContainerFiltering.Add(vehicle);
			}
			this.allVehiclesListView.EndUpdate();
		}

		/// <summary>A vehicle matched a filter (called by the filter worker on its thread).</summary>
		private void FilteringFinishedEvent(CarContainer vehicle)
		{
			if (AppsConfig.appIsShuttingDown || this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Action<CarContainer>(this.FilteringFinishedEvent), vehicle);
				return;
			}
			this.filteredVehiclesListView.Items.Insert(0, CreateVehicleListItem(vehicle));
			UpdateListViewFilterCount(vehicle);
			if (this.autoRefreshVehicleDetailsCheckBox.Checked)
			{
				this.vehicleDetailsView.SetDetailsFromCarContainer(vehicle);
			}
			PlaySound(vehicle);
			SendMail(vehicle);
			MakeAutomaticPhoneCall(vehicle);
			this.popupWindowsManager?.ShowPopup(vehicle, this.OpenForCarContainer);
		}

		private string FilteredVehiclesPath
		{
			get { return Carbon.App.AppPaths.ConfigPathWithFile("filteredvehicles", "xml"); }
		}

		/// <summary>With "load and save filtered vehicles" the filtered list is written (newest first).</summary>
		private void SaveFilteredVehicles()
		{
			if (!AppsConfig.loadsavefilteredcars)
			{
				return;
			}
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				System.Xml.XmlElement root = (System.Xml.XmlElement) doc.AppendChild(doc.CreateElement("filteredvehicles"));
				foreach (ListViewItem item in this.filteredVehiclesListView.Items)
				{
					root.AppendChild(((CarContainer) item.Tag).GetVehicleXmlFragment(doc.CreateElement("vehicle"), doc));
				}
				doc.Save(FilteredVehiclesPath);
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("SaveFilteredVehicles", FilteredVehiclesPath, ex.Message);
			}
		}

		/// <summary>
		/// With "load and save filtered vehicles" the saved list comes back, each vehicle to its
		/// filter, with its found time or (SaveOriginalFilteredVehicleDatetime off) the start time.
		/// </summary>
		private void LoadFilteredVehicles()
		{
			if (!AppsConfig.loadsavefilteredcars || !File.Exists(FilteredVehiclesPath))
			{
				return;
			}
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.Load(FilteredVehiclesPath);
				DateTime now = DateTime.Now;
				this.filteredVehiclesListView.BeginUpdate();
				foreach (System.Xml.XmlElement element in doc.DocumentElement.SelectNodes("vehicle"))
				{
					CarContainer vehicle = new CarContainer();
					if (vehicle.LoadXmlVehicleElement(element))
					{
						if (!AppsConfig.SaveOriginalFilteredVehicleDatetime)
						{
							vehicle.FoundDate = now;
						}
						Filter.GetFilterByFilterId(vehicle.foundFromFilter)?.AddVehicle(vehicle);
						this.filteredVehiclesListView.Items.Add(CreateVehicleListItem(vehicle));
					}
				}
				this.filteredVehiclesListView.EndUpdate();
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("LoadFilteredVehicles", FilteredVehiclesPath, ex.Message);
			}
		}

		private ListViewItem CreateVehicleListItem(CarContainer vehicle)
		{
			ListViewItem item = new ListViewItem(vehicle.FoundDate.ToString(ViewConfig.VehicleListsShowOnlyTime ? "HH:mm:ss" : "dd.MM.yyyy HH:mm:ss"));
			item.SubItems.Add(vehicle.Market.ToString());
			item.SubItems.Add(vehicle.marke_modell);
			item.SubItems.Add(vehicle.Price.ToString("N0"));
			item.SubItems.Add(vehicle.FirstRegistration);
			item.SubItems.Add(vehicle.Mileage.ToString("N0"));
			item.SubItems.Add(vehicle.Power.ToString());
			item.SubItems.Add(vehicle.zip + " " + vehicle.ort);
			item.SubItems.Add((vehicle.foundFromFilter != 0 ? Filter.GetFilterByFilterId(vehicle.foundFromFilter)?.Filtername : null) ?? string.Empty);
			if (vehicle.foundFromFilter != 0 && AppsConfig.IsFilterColoringActive)
			{
				item.BackColor = vehicle.FoundFromFilterColor;
			}
			item.Tag = vehicle;
			return item;
		}

		/// <summary>Rebuilds the filter list from the store, sorted by name, keeping the selection.</summary>
		private void UpdateFilterListView()
		{
			FilterListItem selected = this.filterListView.SelectedItems.Count > 0 ? this.filterListView.SelectedItems[0] as FilterListItem : null;
			int selectedId = selected != null && selected.GetFilterContainer() != null ? selected.GetFilterContainer().FilterId : -1;
			List<Column> columns = FilterColumnsFactory.Instance.CreateForMain();
			this.isUpdatingFilterListView = true;
			this.filterListView.BeginUpdate();
			this.filterListView.Items.Clear();
			foreach (FilterContainer filter in Filter.GetFilterList().ToList().OrderBy(f => f.Filtername, StringComparer.CurrentCultureIgnoreCase))
			{
				FilterListItem item = new FilterListItem(filter, columns);
				if (AppsConfig.IsFilterColoringActive)
				{
					item.BackColor = filter.FilterColor;
				}
				this.filterListView.Items.Add(item);
				if (filter.FilterId == selectedId)
				{
					item.Selected = true;
				}
			}
			this.filterListView.EndUpdate();
			this.isUpdatingFilterListView = false;
			UpdateFilterCountView();
		}

		private void UpdateFilterCountView()
		{
			int active = Filter.GetFilterList().Count(f => f.IsActive);
			this.filterLabel.Text = " Filter (" + active + " von " + Filter.GetFilterCount() + " aktiv)";
		}

		private FilterListItem GetFilterListItemBy(int filterId)
		{
			foreach (ListViewItem item in this.filterListView.Items)
			{
				FilterListItem filterListItem = item as FilterListItem;
				if (filterListItem != null && filterListItem.GetFilterContainer() != null && filterListItem.GetFilterContainer().FilterId == filterId)
				{
					return filterListItem;
				}
			}
			return null;
		}

		/// <summary>Opens the filter editor for a new filter.</summary>
		private void CreateFilter()
		{
			EditFilter(null);
		}

		/// <summary>
		/// Opens the filter editor (null: a new filter). After OK the editor has stored the filter;
		/// the list is rebuilt and the filter selected, which shows it in the details panel.
		/// </summary>
		private void EditFilter(FilterContainer filter)
		{
			FilterManagerViewModel viewModel = new FilterManagerViewModel(filter);
			if (this.filterEditor(viewModel))
			{
				UpdateFilterListView();
				SelectFilter(FilterManagerViewModel.currentFilter.FilterId);
			}
		}

		/// <summary>Shows the editor and tells whether it saved; the WPF window is reached only here (tests set their own).</summary>
		internal Func<FilterManagerViewModel, bool> filterEditor = viewModel => ShowFilterEditorWindow(viewModel);

		private static bool ShowFilterEditorWindow(FilterManagerViewModel viewModel)
		{
			return WPF_FilterInput.View.FilterManagerWindow.ShowEditor(viewModel);
		}

		private void OnFilterListViewItemActivate(object sender, EventArgs e)
		{
			FilterContainer filter = this.filterListView.SelectedItems.Count > 0 ? this.filterListView.SelectedItems[0].Tag as FilterContainer : null;
			if (filter != null)
			{
				EditFilter(filter);
			}
		}

		private void OnFilterContextDeleteMenuItemClick(object sender, EventArgs e)
		{
			FilterContainer filter = this.filterListView.SelectedItems.Count > 0 ? this.filterListView.SelectedItems[0].Tag as FilterContainer : null;
			if (filter != null && MessageBox.Show("Filter \"" + filter.Filtername + "\" löschen?", AppsConfig.ApplicationName,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				DeleteFilter(filter);
			}
		}

		/// <summary>Removes the filter (with its hits) from the store, saves it and rebuilds the list; with no filter selected the details panel is blank.</summary>
		private void DeleteFilter(FilterContainer filter)
		{
			Filter.Delete(filter);
			Filter.SaveToXml();
			UpdateFilterListView();
			if (this.filterListView.SelectedItems.Count == 0)
			{
				this.mainFilterDetailsController.Initialize();
			}
		}

		/// <summary>Activates or deactivates every filter and saves the store.</summary>
		private void SetFilterChecked(bool isChecked)
		{
			foreach (FilterContainer filter in Filter.GetFilterList())
			{
				filter.IsActive = isChecked;
			}
			Filter.SaveToXml();
			UpdateFilterListView();
		}

		private void SelectFilterForCarContainer(CarContainer carContainer)
		{
			SelectFilter(carContainer.foundFromFilter);
		}

		private void SelectFilter(int filterId)
		{
			FilterListItem item = GetFilterListItemBy(filterId);
			if (item != null)
			{
				this.filterListView.SelectedItems.Clear();
				item.Selected = true;
				item.EnsureVisible();
			}
		}

		private void SetImages()
		{
			this.Icon = AppsImages.ApplicationForm;
		}

		/// <summary>
		/// Applies the layout settings: details beside or below the filtered list and the splitter
		/// positions last used. At start (false) the window first opens maximised.
		/// </summary>
		private void SetMainFormViewstate(bool fromOptions)
		{
			if (!fromOptions)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			SplitContainer detailsSplitContainer = this.filteredVehiclesAndFilterDetailsSplitContainer;
			Orientation orientation = AppsConfig.showVehicleDetailsHorizontal ? Orientation.Horizontal : Orientation.Vertical;
			if (detailsSplitContainer.Orientation != orientation)
			{
				// The smallest distance fits both orientations, so the switch cannot leave it out of range.
				detailsSplitContainer.SplitterDistance = detailsSplitContainer.Panel1MinSize;
				detailsSplitContainer.Orientation = orientation;
			}
			SetSplitterDistance(this.filterAndVehiclesSplitContainer, ViewConfig.CarlistsSplitterDistance);
			SetSplitterDistance(this.allVehiclesAndFilterDetailsSplitContainer, ViewConfig.FilterDetailsSplitterDistance);
			SetSplitterDistance(detailsSplitContainer, ViewConfig.VehicleDetailsSplitterDistance);
			ColumnsSettingsController.Apply(this.allVehiclesListView, ViewConfig.AllVehiclesListColumns);
			ColumnsSettingsController.Apply(this.filteredVehiclesListView, ViewConfig.FilteredVehiclesListColumns);
			// The view settings choose the left side (filter list with all vehicles, all vehicles
			// alone, or nothing but the filtered vehicles) and the two details panels.
			this.filterAndVehiclesSplitContainer.Panel1Collapsed = AppsConfig.DisplayVehicleList == DisplayVehicleListOptions.OnlyFilteredList;
			this.filterListSplitContainer.Panel1Collapsed = AppsConfig.DisplayVehicleList == DisplayVehicleListOptions.AllVehiclesList;
			this.allVehiclesAndFilterDetailsSplitContainer.Panel2Collapsed = !AppsConfig.showFilterDetails;
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2Collapsed = !AppsConfig.showVehicleDetails;
		}

		/// <summary>Distances that no longer fit the panel's minimum sizes are left out.</summary>
		private static void SetSplitterDistance(SplitContainer splitContainer, int distance)
		{
			int size = splitContainer.Orientation == Orientation.Vertical ? splitContainer.Width : splitContainer.Height;
			if (distance >= splitContainer.Panel1MinSize && distance <= size - splitContainer.Panel2MinSize - splitContainer.SplitterWidth)
			{
				splitContainer.SplitterDistance = distance;
			}
		}

		private void OnMainFormSplitCarlistsSplitterMoved(object sender, SplitterEventArgs e)
		{
			ViewConfig.CarlistsSplitterDistance = this.filterAndVehiclesSplitContainer.SplitterDistance;
		}

		private void OnMainFormFilterDetailsSplitterMoved(object sender, SplitterEventArgs e)
		{
			ViewConfig.FilterDetailsSplitterDistance = this.allVehiclesAndFilterDetailsSplitContainer.SplitterDistance;
		}

		private void OnMainFormVehicleDetailsSpliterMoved(object sender, SplitterEventArgs e)
		{
			ViewConfig.VehicleDetailsSplitterDistance = this.filteredVehiclesAndFilterDetailsSplitContainer.SplitterDistance;
		}

		/// <summary>Keeps the filter list's column widths for the next start.</summary>
		private void OnFilterListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			ViewConfig.FilterListColumnWidths = string.Join(";", this.filterListView.Columns.Cast<ColumnHeader>().Select(c => c.Text + "=" + c.Width).ToArray());
		}

		/// <summary>A hidden column (width 0) stays hidden.</summary>
		private void OnAnyListViewColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			ListView listView = sender as ListView;
			if (listView != null && listView.Columns[e.ColumnIndex].Width == 0)
			{
				e.Cancel = true;
				e.NewWidth = 0;
			}
		}

		/// <summary>With "scroll without click" the list under the mouse takes the focus while the window is active.</summary>
		private void OnFocusAnyMainFormControlOnMouseMove(object sender, MouseEventArgs e)
		{
			Control control = sender as Control;
			if (AppsConfig.ScrollWithoutClick && control != null && !control.Focused && Form.ActiveForm == this)
			{
				control.Focus();
			}
		}

		/// <summary>Packs a folder into a zip file; the argument is { folder, zip file }.</summary>
		private void OnZipBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			string[] paths = (string[]) e.Argument;
			if (File.Exists(paths[1]))
			{
				File.Delete(paths[1]);
			}
			ZipFile.CreateFromDirectory(paths[0], paths[1]);
			e.Result = paths[1];
		}

		private void OnZipBackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				ErrorLogging.GetInstance().WriteLogException("OnZipBackgroundWorkerCompleted", "", e.Error.Message);
				UpdateStatusText("Packen fehlgeschlagen");
			}
			else
			{
				UpdateStatusText("Gepackt: " + e.Result);
			}
		}

		/// <summary>Applies the "Sound aus" item to the sound output; a null sender (start) applies its initial state.</summary>
		private void OnSoundOffToolStripMenuItemClick(object sender, EventArgs e)
		{
			SoundNotification.Muted = this.soundOffMenuItem.Checked;
		}

		private void OnMainMenuItemFilterTrefferVerwaltungClick(object sender, EventArgs e)
		{
			if (!ViewConfig.isActiveFilterTrefferVerwaltung)
			{
				MessageBox.Show("Die Filtertrefferverwaltung ist ausgeschaltet. Sie kann in den Einstellungen eingeschaltet werden.",
					AppsConfig.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (this.filterTrefferVerwaltungForm == null || this.filterTrefferVerwaltungForm.IsDisposed)
			{
				InitFilterTrefferVerwaltung();
			}
			this.filterTrefferVerwaltungForm.Show();
			this.filterTrefferVerwaltungForm.Activate();
		}

		private void InitFilterTrefferVerwaltung()
		{
			FilterTrefferManagement.InitializeFilterTrefferManagement(Filter.GetFilterList());
			this.filterTrefferVerwaltungForm = new FilterTrefferVerwaltungForm();
		}

		private void ShowParkplatzDialog(object sender, EventArgs e)
		{
			this.parkplatzForm.SetVehicles(new ParkingVehiclesManager().Load());
			this.parkplatzForm.Show();
			this.parkplatzForm.Activate();
		}

		/// <summary>Vehicles taken off the parking list: the remaining list is saved.</summary>
		private void ParkplatzFormParkedVehiclesRemoved(List<CarContainerParkplatz> removed)
		{
			new ParkingVehiclesManager().Save(this.parkplatzForm.GetVehicles());
			UpdateStatusText(removed.Count + " Fahrzeug(e) vom Parkplatz entfernt");
		}

		/// <summary>Applies the view settings after the settings window closed with OK.</summary>
		private void TodoAfterOptionsClose(bool reloadFilterList)
		{
			this.rootSplitContainer.Panel1Collapsed = !AppsConfig.showQuickBar;
			if (AppsConfig.showStatusleiste)
			{
				this.mainStatusStripController.Show();
			}
			else
			{
				this.mainStatusStripController.Hide();
			}
			AppsConfig.GefilterteFont.UpdateFontFromProperies();
			this.filteredVehiclesListView.Font = AppsConfig.GefilterteFont.GetFont();
			SetMainFormViewstate(true);
			this.vehicleDetailsView.SetZoom();
			if (reloadFilterList)
			{
				UpdateFilterListView();
			}
		}

		private string GetProxySettingsChangedRestartAppQuestion()
		{
			return "Die Proxy-Einstellungen wurden geändert. Sie werden erst nach einem Neustart wirksam.\r\n\r\n" +
				"Möchten Sie den " + AppsConfig.ApplicationName + " jetzt beenden?";
		}

		private void OnQuickbarShowFilterButtonClicked(object sender, EventArgs e)
		{
			this.filterListSplitContainer.Panel1Collapsed = false;
			this.filterListView.Focus();
		}

		private void OnQuickbarShowAllVehiclesButtonClicked(object sender, EventArgs e)
		{
			this.filterListSplitContainer.Panel2Collapsed = false;
			this.allVehiclesListView.Focus();
		}

		private void InitFilterListViewItemSorter()
		{
			this.filterListViewItemSorter = new ListViewColumnSorter();
			this.filterListViewItemSorter.Attach(this.filterListView);
		}

		private void InitFilteredVehiclesListViewItemSorter()
		{
			this.vehicleListViewItemSorter = new ListViewColumnSorter();
			this.vehicleListViewItemSorter.Attach(this.filteredVehiclesListView);
		}

		private void OnExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		private void OnActivateToolStripMenuItemClick(object sender, EventArgs e)
		{
			SetFilterChecked(true);
		}

		private void OnColorAllFilterToolStripMenuItemClick(object sender, EventArgs e)
		{
			OnColorAllFilterMenuItemClick();
		}

		private void OnLoggingToolStripMenuItemClick(object sender, EventArgs e)
		{
			OpenLoggingWindow();
		}

		private void OnFilterListViewItemChecked(object sender, ItemCheckedEventArgs e)
		{
			FilterContainer filter = e.Item.Tag as FilterContainer;
			if (!this.isUpdatingFilterListView && filter != null && filter.IsActive != e.Item.Checked)
			{
				filter.IsActive = e.Item.Checked;
				Filter.RepositoryNeedsResave = true;
				UpdateFilterCountView();
			}
		}

		private void OnFilterListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.filterListView.SelectedItems.Count > 0 && this.filterListView.SelectedItems[0].Tag is FilterContainer)
			{
				this.mainFilterDetailsController.UpdateView((FilterContainer) this.filterListView.SelectedItems[0].Tag);
			}
		}

		/// <summary>Double-click: opens the vehicle (1), dials its seller (2) or both (3).</summary>
		private void OnVehicleListItemActivate(object sender, EventArgs e)
		{
			CarContainer vehicle = GetSelectedVehicle(sender as ListView);
			if (vehicle == null)
			{
				return;
			}
			if (AppsConfig.DoubleclickBehavior != 2)
			{
				OpenForCarContainer(vehicle);
			}
			if (AppsConfig.DoubleclickBehavior == 2 || AppsConfig.DoubleclickBehavior == 3)
			{
				CallOfferer.GetInstance().MakeCall(vehicle, string.Empty);
			}
		}

		private void OnVehicleListOpenBrowserClick(object sender, EventArgs e)
		{
			CarContainer vehicle = GetSelectedVehicle(GetContextMenuListView(sender));
			if (vehicle != null)
			{
				OpenBrowserForCarContainer(vehicle);
			}
		}

		private void OnVehicleListShowDetailsClick(object sender, EventArgs e)
		{
			CarContainer vehicle = GetSelectedVehicle(GetContextMenuListView(sender));
			if (vehicle != null)
			{
				OpenPreviewForCarContainer(vehicle);
			}
		}

		private static ListView GetContextMenuListView(object menuItemSender)
		{
			ToolStripItem item = menuItemSender as ToolStripItem;
			ContextMenuStrip menu = item != null ? item.Owner as ContextMenuStrip : null;
			return menu != null ? menu.SourceControl as ListView : null;
		}

		private static CarContainer GetSelectedVehicle(ListView listView)
		{
			if (listView == null || listView.SelectedItems.Count == 0)
			{
				return null;
			}
			return listView.SelectedItems[0].Tag as CarContainer;
		}
	}
}
