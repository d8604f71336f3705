/*
 * Event handlers and background control for the main window. The Load handler runs a modal logon
 * and then wires timers, split containers, list sorters and the parking form, while the Closing
 * handler decides whether to ask before shutting down. A one-second carmarket timer compares
 * configuration flags with the running vehicle-source workers and client managers. It creates a
 * source when it is enabled and absent and stops it when it is disabled and present; stop
 * callbacks null the field so a later tick can create it again. An hourly logon timer checks the
 * logon again, counts consecutive failures in logonFailCounter and closes the form on a locked ID
 * or repeated failures, and a nonzero counter also makes closing skip the confirmation. A
 * one-minute memory timer shows memory load in the title, and the info panel helpers resize a
 * split container to show one or two lines of text.
 */
namespace Carbon.Forms {
  using System;
  using System.IO;
  using System.Web.Services;
  using System.ComponentModel;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Threading;
  using System.Diagnostics;
  using Microsoft.Win32;
  using Carbon.Logger;
  using Carbon.Logger.ShutdownLogger;
  using Carbon.ExchangeInterfaces.Base.Worker;
  using Carbon.ExchangeInterfaces.AutoScout24;
  using Carbon.App;
  using Carbon.Classes;
  using Carbon.Debugging.Windows;
  using Carbon.Configs;
  using Carbon.Filtering;
  using Carbon.Views;
  using Carbon.Telephony;
  using Carbon.DataModel;
  using Carbon.Helpers;
  using Carbon.Storage;
  using Carbon.Import;
  using Carbon.SingleInstances;
  using Carbon.Views.Window;
  using Carbon.Views.Browser;
  using Carbon.WPF_MessageBox;
  using Carbon.WPF_ParkingPlace;
  using Carbon.IxneNia.Classes;
  using Carbon.Enums;
  using Carbon.WebService;
  using Carbon.PopupWindows;
  using Carbon.ExchangeInterfaces.eBayKleinanzeigen;
  using Carbon.ExchangeInterfaces.Mobile;
  using VO.Classes;

  public partial class MainForm {
    /// <summary> Open Logging Window </summary>
    private void OpenLoggingWindow() {
      // Any exception from creating or showing the modal logging window is swallowed, so a failure
      // never reaches the menu handler; the using declaration disposes the window when the method
      // exits.
      try {
        using LoggingWindow oLoggingWindow = new LoggingWindow();
        oLoggingWindow.ShowDialog();
      } catch (Exception) { }
    }

    /// <summary> Main Menu Item Test Parking Place - EventHandler </summary>
    private void OnDebugTestFensterClick(object sender, EventArgs e) {
      // The static isActive flag gates opening, so a click while a parking place window is active
      // does nothing; ShowDialog blocks until the new window closes.
      if (!ParkingPlaceMainWindow.isActive) {
        ParkingPlaceMainWindow parkingPlaceMainWindow = new ParkingPlaceMainWindow();
        parkingPlaceMainWindow.ShowDialog();
      }
    }

    /// <summary> Main Menu Item Deactivate - EventHandler </summary>
    private void OnDeactivateToolStripMenuItemClick(object sender, EventArgs e) {
      // Deactivation is done entirely by the shared SetFilterChecked helper, called with false.
      SetFilterChecked(false);
    }

    /// <summary> Event handler for context menu of vehicle detail browser control </summary>
    private void OnBrowserControlContextMenuOpening(object sender, CancelEventArgs e) {
      // Each time the details context menu opens, the zoom factor stored in AppsConfig is marked
      // in it, so the menu reflects the stored value.
      BrowserControlZoomManager.SetCurrentZoom(
        this.vehicleDetailsContextMenuStrip, AppsConfig.BrowserControlZoomFactor
      );
    }

    /// <summary>
    /// The sender is cast with as, so a sender that is not a ToolStripMenuItem reaches
    /// GetSelectedZoom as null.
    /// </summary>
    private void OnBrowserControlContextMenuClick(object sender, EventArgs e) {
      // The chosen zoom is written to the shared config first, and only then does SetZoom refresh
      // the details view.
      AppsConfig.BrowserControlZoomFactor = BrowserControlZoomManager.GetSelectedZoom(
        sender as ToolStripMenuItem
      );

      this.vehicleDetailsView.SetZoom();
    }

    /// <summary> Main Menu Item Debug MobileAdIdRepository - EventHandler </summary>
    private void OnDebugMobileAdIdRepositoryWindowMenuItemClick(object sender, EventArgs e) {
      MobileAdIdRepositoryWindow.ShowModalWindow();
    }

    /// <summary> Main Menu Item PremiumPlus - EventHandler </summary>
    private void OnPremiumPlusToolStripMenuItemClick(object sender, EventArgs e) {
      PlusPerformanceAdvertiseForm.ShowSingleWindow(this);
    }

    /// <summary> Event handler for MainForm Move event </summary>
    private void OnMainFormMove(object sender, EventArgs e) {
      // Only while the debt popup plugin is present, every move of the main form passes the form
      // as both arguments to CorrectBounds, so its bounds are corrected after each move.
      if (PluginManager.HasDebtPopup) {
        WindowCollisionCorrection.CorrectBounds(this, this);
      }
    }

    /// <summary>
    /// Tries the support executables in list order. The first one that exists and starts ends the
    /// method, a start failure is logged and the next file is tried, and the information box
    /// appears only when none started. Example: first file missing, second present, so the second
    /// is launched and no box is shown.
    /// </summary>
    private void OnStartQuickSupportToolStripMenuItemClick(object sender, EventArgs e) {
      List<string> files = new List<string> { "Quick Support.exe", "VOServiceV6.exe" };

      foreach (var file in files) {
        // Each name is resolved against the program folder returned by
        // AppsConfig.GetPathOfProgram, joined with a backslash.
        string programFilePath = AppsConfig.GetPathOfProgram() + @"\" + file;

        if (File.Exists(programFilePath)) {
          try {
            Process.Start(programFilePath);
            return;
          } catch (Exception ex) {
            ErrorLogging.GetInstance().WriteLogException(
                                             "OnStartQuickSupportToolStripMenuItemClick", "", ex.Message
                                           );
          }
        }
      }

      // Reached when no file existed or every Process.Start threw; the application name is used as
      // the caption.
      string msg = "Es wurde kein TeamViewer Quick Support gefunden.";
      string caption = AppsConfig.ApplicationName;
      MessageBox.Show(
        msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information
      );
    }

    /// <summary> Toggle coloring of the listview-items and color setting of their </summary>
    private void OnColorAllFilterMenuItemClick() {
      // The global coloring flag is flipped first; the loop below reads the new value to choose
      // between random colors and white for the items.
      AppsConfig.IsFilterColoringActive = !AppsConfig.IsFilterColoringActive;

      foreach (ListViewItem i in this.filterListView.Items) {
        // Items whose Tag is not a FilterContainer are skipped, so only filter rows are recolored.
        FilterContainer filter = i.Tag as FilterContainer;
        if (filter != null) {

          if (AppsConfig.IsFilterColoringActive) {
            // Each filter gets its own random color, stored on both the list item and the
            // FilterContainer, so the saved filter data carries the same color as the row.
            Color color = RandomColorGenerator.GetRandomColor();
            i.BackColor = color;
            filter.FilterColor = color;
          } else {
            i.BackColor = Color.White;
            filter.FilterColor = Color.White;
          }
        }
      }

      // Persists the filter repository after recoloring, so the new FilterColor values, or the
      // reset to white, are written to XML.
      Storage.Repositories.Filter.SaveToXml();
    }

    /// <summary>
    /// An empty import changes nothing; any exception from importing, inserting or saving is logged
    /// instead of being passed on.
    /// </summary>
    private void OnImportPlatinumSearchParametersClick(object sender, EventArgs e) {
      try {
        PlatinumImporter importer = new PlatinumImporter();
        List<FilterContainer> importedFilters = importer.Import();

        if (importedFilters.Count > 0) {
          // The imported list is inserted with both flags true and saved to XML before the count
          // and list views are refreshed, so the views show the stored state.
          Storage.Repositories.Filter.InsertList(importedFilters, true, true);
          Storage.Repositories.Filter.SaveToXml();
          // Both refreshes go through Invoke, which runs them on the form's UI thread and waits
          // for each one, count view first, then the list.
          this.Invoke(new Action(this.UpdateFilterCountView));
          this.Invoke(new Action(this.UpdateFilterListView));
        }
      } catch (Exception ex) {
        ErrorLogging.GetInstance().WriteLogException(
                                         "OnPlatinumSuchparameterImportierenClick", "", ex.Message
                                       );
      }
    }

    /// <summary> Event handler for MainForm Closing event </summary>
    private void OnMainFormClosing(object sender, FormClosingEventArgs e) {

      // Closing is immediate when the reason is anything but a user close, a forced shutdown is
      // flagged, the hourly logon has failed at least once, or closing without warning is
      // configured; only when all four are false is the user asked.
      bool finishImmediately = e.CloseReason != CloseReason.UserClosing;
      finishImmediately |= AppsConfig.forceShutdown;
      finishImmediately |= this.logonFailCounter > 0;
      finishImmediately |= AppsConfig.CloseApplicationWithoutWarning;

      // close immediately if user isn't prompted about closing or countext menu has calling close-system
      if (finishImmediately) {
        // Both paths hand the original close reason to ProgrammHerunterfahren.
        ProgrammHerunterfahren(e.CloseReason);
      } else {
        // ask user for closing application
        string msg = "Möchten Sie den " + AppsConfig.ApplicationName + " beenden?";
        // MessageBoxWindow.Show returns true for Yes; a No result cancels the close through
        // e.Cancel and leaves the form running.
        bool result = MessageBoxWindow.Show(
                                         AppsConfig.ApplicationName, msg,
                                         MessageIconStyle.Question,
                                         MessageBoxButtonStyle.YesNo
                                       );

        if (result) {
          ProgrammHerunterfahren(e.CloseReason);
          // This shutdown log entry is written only on the path where the user confirmed, after
          // ProgrammHerunterfahren returns.
          ShutdownLogManager.Instance.WriteShutdownLog("Verlasse ProgrammHerunterfahren Logik", "");
        } else {
          e.Cancel = true; // give back control to gui
        }
      }
    }

    /// <summary> Event handler for MainForm Load event </summary>
    private void OnMainFormLoad(object sender, EventArgs e) {
      using SplashForm logonForm = new SplashForm(LogOnAction.LogOn, this, ErrorLogging.GetInstance());
      // The splash form runs the logon modally with this form as owner; LogOnResult is read after
      // ShowDialog returns, and the using declaration keeps the splash form alive until the method
      // ends.
      logonForm.Owner = this;
      logonForm.ShowDialog();

      IxneNiaLogOnResult logOnResult = logonForm.LogOnResult;
      // Any status other than OK disposes the main form and returns, so none of the timers,
      // workers or layout below is set up.
      if (logOnResult.LogOnStatus != IxneNiaLogOnResultStatus.OK) {
        this.Dispose();
        return;
      }

      // The shutting-down flag is cleared only after a successful logon, before any timer or
      // worker starts.
      AppsConfig.appIsShuttingDown = false;

      // Menu items follow the plugin set: start/stop is hidden without pricing, and the automatic
      // phone item is shown only with automatic phone calls.
      if (!PluginManager.HasPricing) {
        this.startStopMenuItem.Visible = false;
      }

      if (PluginManager.HasAutomaticPhoneCall) {
        this.automaticPhoneMenuItem.Visible = true;
      }

      // The separator and the hang-up item start hidden regardless of plugins.
      this.verticalSeparator.Visible = false;
      this.hangUpCallMenuItem.Visible = false; // einmalig ausblenden

      // The filter details controller is initialized in both online and offline mode.
      this.mainFilterDetailsController.Initialize();

      // In offline mode this whole block is skipped: no versioned title, no carmarket, memory or
      // logon timer, no vehicle queue, no column width handlers and no status strip update timer.
      if (!this.offlineMode) {
        AppsConfig.AppNameAndVersion = (AppsConfig.ApplicationName + " V." + Versionnumber.FileVersion);
        this.Text = AppsConfig.AppNameAndVersion + " (.NET Framework 3.5)";

        // With a one-second interval, OnCarmarketTimerTick starts the enabled sources about a
        // second after load and follows config changes within about a second.
        this.carmarketTimer.Interval = 1000;
        this.carmarketTimer.Tick += new EventHandler(this.OnCarmarketTimerTick);
        this.carmarketTimer.Start();

        this.vehiclesQueue.Start();

        this.memoryLoadTimer.Interval = 60000; // Aktualisierung 60 Sekunden
        this.memoryLoadTimer.Tick += new EventHandler(this.OnMemoryLoadTimerTick);
        this.memoryLoadTimer.Start();

        // The filter list's column width events are only hooked in online mode.
        this.filterListView.ColumnWidthChanged +=
          new ColumnWidthChangedEventHandler(this.OnFilterListViewColumnWidthChanged);
        this.filterListView.ColumnWidthChanging +=
          new ColumnWidthChangingEventHandler(this.OnAnyListViewColumnWidthChanging);

        // 3,600,000 ms is 60 minutes, so the first recheck of the logon happens one hour after
        // load, not at load.
        this.logonTimer.Interval = 3600000; // einmal pro stunde den LogOn aktualisieren
        this.logonTimer.Tick += new EventHandler(this.OnLogonTimerTick);
        this.logonTimer.Start();

        this.mainStatusStripController.StartUpdateTimer();
      }

      /*****************************/
      // Main SplitContainer
      /*****************************/
      this.filterAndVehiclesSplitContainer.SplitterMoved +=
        new SplitterEventHandler(this.OnMainFormSplitCarlistsSplitterMoved);
      // Both panels of this split container keep at least 200 pixels.
      this.allVehiclesAndFilterDetailsSplitContainer.Panel1MinSize = 200;
      this.allVehiclesAndFilterDetailsSplitContainer.Panel2MinSize = 200;
      this.allVehiclesAndFilterDetailsSplitContainer.SplitterMoved +=
            new SplitterEventHandler(this.OnMainFormFilterDetailsSplitterMoved);

      // For horizontal vehicle details both panels get a 100-pixel minimum; otherwise the vehicle
      // panel keeps 700 and the details panel, Panel2, keeps 450.
      if (AppsConfig.showVehicleDetailsHorizontal) {
        this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1MinSize = 100;
        this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2MinSize = 100;
      } else {
        this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1MinSize = 700;
        this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2MinSize = 450;
      }

      this.filteredVehiclesAndFilterDetailsSplitContainer.SplitterMoved +=
        new SplitterEventHandler(this.OnMainFormVehicleDetailsSpliterMoved);
      // The vehicle details view is placed into Panel2 at runtime, after the minimum sizes are
      // set.
      this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2.Controls.Add(
                                                                    this.vehicleDetailsView);

      SetMainFormViewstate(false);

      // Only the handlers are attached here; nothing in this method starts the zip worker.
      this.zipBackgroundWorker.DoWork += OnZipBackgroundWorkerDoWork;
      this.zipBackgroundWorker.RunWorkerCompleted += OnZipBackgroundWorkerCompleted;

      // Sorters are created only where still null, so existing sorters are kept.
      InitListViewItemSorters();

      // Runs the sound-off menu handler once with null sender and arguments, so that handler must
      // not rely on either.
      this.OnSoundOffToolStripMenuItemClick(null, null);

      this.popupWindowsManager = new PopupWindowsManager(this);

      // ParkplatzForm laden und daten an das Form übergeben
      parkplatzForm = new ParkplatzForm();

      // Removed parked vehicles are reported back to the main form through this delegate.
      this.parkplatzForm.ParkedVehiclesRemovedAction = ParkplatzFormParkedVehiclesRemoved;

      LoadFilteredVehicles();

      // The form is made fully opaque only as the last step, after logon and all setup.
      this.Opacity = 1d;
    }

    private void OnMainFormShown(object sender, EventArgs e) {
      // CallOfferer setup waits for Shown, which WinForms raises after Load has completed and the
      // form is first displayed.
      CallOfferer.GetInstance().Initialize();
    }

    /*****************************************/
    // Button Event Handler
    /*****************************************/

    /// <summary> Event Handlers for Quickbar buttons </summary>
    private void OnQuickbarCreateFilterButtonClicked(object sender, EventArgs e) {
      // The quick bar and menu handlers here route to shared helpers, so a button and its menu
      // item behave the same.
      CreateFilter();
    }

    private void OnOptionsToolStripMenuItemClick(object sender, EventArgs e) {
      ShowOptionsWindow();
    }

    /// <summary> Event Handlers for Quickbar buttons </summary>
    private void OnQuickbarShowOptionsButtonClicked(object sender, EventArgs e) {
      ShowOptionsWindow();
    }

    private void OnQuickbarShowParkedVehiclesButtonClicked(object sender, EventArgs e) {
      // Passes null sender and arguments, so ShowParkplatzDialog must accept them.
      ShowParkplatzDialog(null, null);
    }

    private void OnQuickbarShowFilterResultsManagmentButtonClicked(object sender, EventArgs e) {
      // Reuses the filter result management menu handler with null sender and arguments.
      this.OnMainMenuItemFilterTrefferVerwaltungClick(null, null);
    }

    /*****************************************/
    // Timer Event Handler
    /*****************************************/

    /// <summary> Handles the Tick event of the logon_timer control </summary>
    private void OnLogonTimerTick(object sender, EventArgs e) {
      // A fresh parameter set is built from AppsConfig on every tick, so host, folder, agent or
      // credential changes take effect at the next hourly check.
      IxneNiaWebParameters parameters = new IxneNiaWebParameters();
      parameters.HTTPHost = AppsConfig.ARHOST_HTTP;
      parameters.PHPFolder = AppsConfig.PHPFolder;
      parameters.UserAgent = AppsConfig.AppUserAgent;
      parameters.CredentialsPHP = AppsConfig.CredentialsPHP;

      IxneNiaLogOn logOn = new IxneNiaLogOn(
        parameters, ErrorLogging.GetInstance());

      IxneNiaServerRouting serverRouting = new IxneNiaServerRouting(
        parameters, ErrorLogging.GetInstance());

      // sonst ist der Logon ggf. inaktiv
      AppsConfig.localMacAddress = Carbon.Helpers.MacAddressHelper.GetLocalMacAddress();

      // The MAC address is refreshed just before the check, and keyPath names a file key.txt in
      // the config folder, passed along with software id, key and file version.
      string keyPath = AppPaths.ConfigPathWithFile("key", "txt");
      IxneNiaLogOnResult logonResult = logOn.CheckWebForID(
        keyPath,
        AppsConfig.SoftwareId, AppsConfig.localMacAddress, AppsConfig.SoftwareKey,
        Versionnumber.FileVersion, false, AppsConfig.ApplicationNameForLogin
      );

      // OK resets the failure counter, so only consecutive failures count toward closing.
      if (logonResult.LogOnStatus == IxneNiaLogOnResultStatus.OK) {
        this.logonFailCounter = 0;
      } else if (logonResult.LogOnStatus == IxneNiaLogOnResultStatus.Locked) {
        // An dieser Stelle kein Logon möglich, weil die ID gesperrt wurde - Abbruch
        ErrorLogging.GetInstance().WriteLogException(
                                         "OnLogonTimerTick:CloseBlock",
                                         "Value " + logonResult.LogOnStatus.ToString() +
                                         " | Counter " + this.logonFailCounter.ToString(), "");
        AppsConfig.RunLogger.WriteLog("ID gesperrt - Programm wird beendet");
        // A locked ID closes the form at once, without using the failure counter.
        this.Close();
      } else {
        // MacWrong, Exception and NoPage are tolerated while the counter is at most 2. Counters 0,
        // 1 and 2 become 1, 2 and 3, so three failures in a row are only logged, and a fourth with
        // counter 3 falls into the closing branch. Any other non-OK status closes even on the
        // first failure.
        if (this.logonFailCounter <= 2 &&
            ((logonResult.LogOnStatus == IxneNiaLogOnResultStatus.MacWrong) ||
             (logonResult.LogOnStatus == IxneNiaLogOnResultStatus.Exception) ||
             (logonResult.LogOnStatus == IxneNiaLogOnResultStatus.NoPage))) {
          this.logonFailCounter = this.logonFailCounter + 1;

          ErrorLogging.GetInstance().WriteLogException(
                                           "OnLogonTimerTick:logon_fail",
                                           "Value " + logonResult.LogOnStatus.ToString() +
                                           " | Counter " + this.logonFailCounter.ToString(), "");
          AppsConfig.RunLogger.WriteLog("Fehler beim stündichen LogOn");
        } else {
          // Abbruch in allen anderen Fällen
          ErrorLogging.GetInstance().WriteLogException(
                                           "OnLogonTimerTick:Close",
                                           "Value " + logonResult.LogOnStatus.ToString() +
                                           " | Counter " + this.logonFailCounter.ToString(), "");
          AppsConfig.RunLogger.WriteLog("Fehler beim stündichen LogOn - Programm wird beendet");
          // When failures were counted, logonFailCounter is above zero here, which makes
          // OnMainFormClosing shut down without asking.
          this.Close();
        }
      }

      // Server routes are refreshed on every tick whatever the logon status, even after Close was
      // called above; a false result is only logged.
      if (!serverRouting.SetServerRoutes(AppsConfig.SoftwareId)) {
        ErrorLogging.GetInstance().WriteLogMessage("OnLogonTimerTick:set_server_routes",
          "Failed to receive valid hosts");
      }

      // Version checking runs only after a successful logon.
      if (logonResult.LogOnStatus == IxneNiaLogOnResultStatus.OK) {
        this.CheckVersion();
      }

      // Throughput is logged once per tick, in every branch.
      this.vehicleThroughputController.LogVehicleThroughput(AppsConfig.RunLogger);
    }

    /// <summary>
    /// A background update download starts only when all four hold: the running version is not
    /// current, no local update file exists, the downloaded version is not already the maximum, and
    /// no downloader exists yet. Nothing here sets silentDownloader back to null, so at most one
    /// download is started per run.
    /// </summary>
    private void CheckVersion() {
      VersionChecker vc = new VersionChecker();
      if (!vc.GetCurrentVersion() && !Helper.HasLocalUpdateFile() &&
          !vc.IsDownloadedVersionAlreadyMaxVersion() && this.silentDownloader == null) {
        AppsConfig.RunLogger.WriteLog("Version nicht mehr aktuell. SilentDownload wird ausgeführt.");

        this.silentDownloader = new Carbon.SilentDownload.SilentDownloader(
          Helper.GetUpdateDownloadURL(), AppPaths.UpdatePath, null);
        // The completion handler is attached before Download is called, so a quick completion
        // still reaches it.
        this.silentDownloader.DownloadAsyncCompleted +=
          new EventHandler<DownloadAsyncCompletedEventArgs>(this.OnSilentVersionDownloaderFinished);
        silentDownloader.Download();
      }
    }

    /// <summary>
    /// The info panel shows one line with the running file version; the empty lower text gives the
    /// 24-pixel panel height.
    /// </summary>
    private void OnSilentVersionDownloaderFinished(object sender, EventArgs e) {
      AppsConfig.RunLogger.WriteLog("SilentDownload abgeschlossen");
      string appVersion = Versionnumber.FileVersion;
      string text = "Ihre " + AppsConfig.ApplicationName + " Version " + appVersion +
        " ist nicht mehr aktuell. Starten Sie das Programm neu, um das Update zu installieren.";
      InfoPanelShow(text, String.Empty);
    }

    /// <summary> Ermittlung der aktuellen Speicherauslastung </summary>
    private void OnMemoryLoadTimerTick(object sender, EventArgs e) {
      // Memory-based clearing runs only when clearing the all-vehicles list is enabled and has not
      // been switched to vehicle-count mode.
      if (AppsConfig.DeleteAllCarsList && !AppsConfig.DeleteAllCarsListByVehicleCount) {
        int memoryLoad = AppsConfig.GetMemoryLoad();

        // A result of -1 switches the config to vehicle-count mode, saves it and stops this timer;
        // the rest of the current tick still runs.
        if (memoryLoad == -1) {
          AppsConfig.DeleteAllCarsListByVehicleCount = true;
          AppsConfig.Save();
          ErrorLogging.GetInstance().WriteLogException(
            "memory_load_timer_Tick", "Attempt to stop memory load timer", "");
          this.memoryLoadTimer.Stop();
        }

        this.Text = AppsConfig.AppNameAndVersion + " [" + memoryLoad + "% Arbeitsspeicherauslastung]";

        // Above 85 percent, for example 86, the all-vehicles list is emptied between BeginUpdate
        // and EndUpdate; any exception is swallowed.
        if (memoryLoad > 85) {
          try {
            this.allVehiclesListView.BeginUpdate();
            this.allVehiclesListView.Items.Clear();
            this.allVehiclesListView.EndUpdate();
          } catch (Exception) { }
        }
      }
    }

    /// <summary>
    /// For each source, the wanted state from AppsConfig is compared with whether its worker or
    /// client manager field is set. A wanted but absent source is started, an unwanted but present
    /// one is stopped, and matching states do nothing.
    /// </summary>
    private void OnCarmarketTimerTick(object sender, EventArgs e) {
      // The mobile spider is managed only when at least one of the two spider hosts is set;
      // InitMobileWorker then picks between them.
      if (!String.IsNullOrEmpty(AppsConfig.Host_MobileSpiderBackup) ||
          !String.IsNullOrEmpty(AppsConfig.Host_MobileSpider)) {
        if (AppsConfig.runMobile && AppsConfig.MobileOverSpider && !IsMobileSpiderInitialized()) {
          StartMobileSpider();
        } else if ((!AppsConfig.runMobile || !AppsConfig.MobileOverSpider) && IsMobileSpiderInitialized()) {
          StopMobileSpider();
        }
      }

      if (!String.IsNullOrEmpty(AppsConfig.Host_AlternateMobile)) {
        if (AppsConfig.runMobile && AppsConfig.MobileOverAlternate && !IsMobileAlternateInitialized()) {
          InitMobileAlternate();
        } else if ((!AppsConfig.runMobile || !AppsConfig.MobileOverAlternate) && IsMobileAlternateInitialized()) {
          StopMobileAlternate();
        }
      }

      // The stop callback nulls autoscout24Worker once the worker has stopped, which lets a later
      // tick create a new one.
      if (AppsConfig.runAutoscout && this.autoscout24Worker == null) {
        AS24SpiderExchange spiderExchange = new AS24SpiderExchange();
        spiderExchange.FoundVehicleEvent = FoundVehicleEntry;
        spiderExchange.APIDelayAction = APIDelayAction;

        autoscout24Worker = new SpiderExchangeWorker(spiderExchange);
        autoscout24Worker.Start();
      } else if (!AppsConfig.runAutoscout && this.autoscout24Worker != null) {
        this.autoscout24Worker.StopAndExecuteWhenStopped(delegate() {
          this.autoscout24Worker = null;
        });
      }

      if (PluginManager.HasEbayKleinanzeigen) {
        // EbayKleinanzeigen ist eine deaktivierbare Komponente
        if (AppsConfig.EbayKleinanzeigenOverAlternate && AppsConfig.runEbayKleinanzeigen && !IsEbayKleinanzeigenInitializedAlternate() &&
            !String.IsNullOrEmpty(AppsConfig.Host_AlternateEbayKl)) {
          // Init and start happen together only when Host_AlternateEbayKl is set, because the
          // manager takes the host at construction.
          InitEbayKleinanzeigenAlternate();
          StartEbayKleinanzeigenAlternate();
        } else if ((!AppsConfig.EbayKleinanzeigenOverAlternate || !AppsConfig.runEbayKleinanzeigen) && IsEbayKleinanzeigenInitializedAlternate()) {
          // Disposing nulls alternateApiEbayClientManager, which is what lets a later tick
          // initialize it again.
          DisposeEbayKleinanzeigenAlternate();
        }

        // EbayKleinanzeigen ist eine deaktivierbare Komponente
        if (AppsConfig.EbayKleinanzeigenOverSpider && AppsConfig.runEbayKleinanzeigen && this.ebayKleinanzeigenSpiderWorker == null) {
          // Same pattern as the autoscout worker: shared callbacks, and a stop callback that nulls
          // the field.
          EbayKleinanzeigenSpiderExchange spiderExchange = new EbayKleinanzeigenSpiderExchange();
          spiderExchange.FoundVehicleEvent = FoundVehicleEntry;
          spiderExchange.APIDelayAction = APIDelayAction;

          ebayKleinanzeigenSpiderWorker = new SpiderExchangeWorker(spiderExchange);
          ebayKleinanzeigenSpiderWorker.Start();
        } else if ((!AppsConfig.EbayKleinanzeigenOverSpider || !AppsConfig.runEbayKleinanzeigen) && this.ebayKleinanzeigenSpiderWorker != null) {
          ebayKleinanzeigenSpiderWorker.StopAndExecuteWhenStopped(delegate() {
            ebayKleinanzeigenSpiderWorker = null;
          });
        }
      }

      // The image, filtering and two interface bridge workers are created and started on the first
      // tick where their field is null; nothing in this handler stops them.
      if (imageDownloadWorker == null) {
        imageDownloadWorker = new Carbon.Classes.ManageableWorker.
          ImageDownloadingWorker(AppPaths.ImageCachePath);
        this.imageDownloadWorker.Start();
      }

      if (this.filteringWorker == null) {
        this.filteringWorker = new FilterManagingWorker(this.FilteringFinishedEvent);
        this.filteringWorker.Start();
      }

      if (this.mobileInterfaceBridgeWorker == null) {
        this.mobileInterfaceBridgeWorker = new InterfaceBridge.MobileInterfaceBridgeManagingWorker();
        this.mobileInterfaceBridgeWorker.Start();
      }

      if (this.autoscout24InterfaceWorker == null) {
        this.autoscout24InterfaceWorker = new InterfaceBridge.AutoscoutInterfaceManagingWorker();
        this.autoscout24InterfaceWorker.Start();
      }
    }

    /// <summary>
    /// Removes a thread from globalListOfThreads. If it was also in threadListAutomaticCalling,
    /// every other listed thread that ThreadHelper reports as needing an abort is aborted and the
    /// list is cleared, all under a lock on that list.
    /// </summary>
    private void OnReadThreadsAutoscoutRemoveThread(System.Threading.Thread thread) {
      try {
        if (globalListOfThreads.Contains(thread)) {
          globalListOfThreads.Remove(thread);
        }

        lock (this.threadListAutomaticCalling) {
          if (threadListAutomaticCalling.Contains(thread)) {
            threadListAutomaticCalling.Remove(thread);

            try {
              // Abort is called while iterating, but the list is cleared only after the loop, so
              // the collection does not change inside the foreach.
              foreach (System.Threading.Thread createdThread in threadListAutomaticCalling) {
                if (ThreadHelper.NeedToAbortThread(createdThread)) {
                  createdThread.Abort();
                }
              }

              // OK. alles wird jetzt gelöscht
              threadListAutomaticCalling.Clear();

            } catch (System.Exception ex) {
              // Failures while aborting are logged under their own tag and do not reach the outer
              // catch.
              ErrorLogging.GetInstance().WriteLogException(
                                               "myReadThreads_myAutoscoutremoveThread", "CancelThreads", ex.Message
                                             );
            }
          }
        }
      } catch (System.Exception e) {
        ErrorLogging.GetInstance().WriteLogException(
                                         "myReadThreads_myAutoscoutremoveThread", "", e.Message
                                       );
      }
    }

    /// <summary>
    /// Init only builds the manager; starting it is a separate step in
    /// StartEbayKleinanzeigenAlternate.
    /// </summary>
    private void InitEbayKleinanzeigenAlternate() {
      InitAlternateApiEbayKleinanzeigen();
    }

    private void InitAlternateApiEbayKleinanzeigen() {
      this.alternateApiEbayClientManager = new AlternateEbayClientManager
          (AppsConfig.SoftwareId, this.GetApplicationVersion(),
          AppsConfig.Host_AlternateEbayKl,
          this.FoundVehicleEntry, "KlebayClientManager"
          );
    }

    /// <summary>
    /// Starts the client only while the source is enabled and has a host; without a host it logs,
    /// leaving the manager created but not started.
    /// </summary>
    private void StartEbayKleinanzeigenAlternate() {
      if (AppsConfig.runEbayKleinanzeigen) {
        if (!String.IsNullOrEmpty(AppsConfig.Host_AlternateEbayKl)) {
          this.alternateApiEbayClientManager.StartClient();
        } else {
          ErrorLogging.GetInstance().WriteLogMessage("InitEbayKleinanzeigenAlternate",
            "Kein Host für den Alternativen Kleinanzeigen bezug gefunden");
        }
      }
    }

    /// <summary>
    /// Initialized means only that the manager field is non-null, whether or not StartClient ran.
    /// </summary>
    private bool IsEbayKleinanzeigenInitializedAlternate() {
      return this.alternateApiEbayClientManager != null;
    }

    private void DisposeEbayKleinanzeigenAlternate() {
      DisposeAlternateApiEbayKleinanzeigen();
    }

    /// <summary>
    /// Disposes the client and clears the field; with no manager it does nothing.
    /// </summary>
    private void DisposeAlternateApiEbayKleinanzeigen() {
      if (this.alternateApiEbayClientManager != null) {
        this.alternateApiEbayClientManager.DisposeClient();
        this.alternateApiEbayClientManager = null;
      }
    }

    private bool IsMobileSpiderInitialized() {
      return this.mobileWorker != null;
    }

    private bool IsMobileAlternateInitialized() {
      return this.alternateApiMobileClientManager != null;
    }

    /// <summary>
    /// Unlike the other alternative client, the mobile manager is started right after construction.
    /// </summary>
    private void InitAlternateApiMobile() {
      this.alternateApiMobileClientManager = new AlternateMobileClientManager
          (AppsConfig.SoftwareId, this.GetApplicationVersion(),
          AppsConfig.Host_AlternateMobile,
          this.FoundVehicleEntry, "MobileClientManager"
          );

      this.alternateApiMobileClientManager.StartClient();
    }

    /// <summary>
    /// Builds the mobile spider worker without starting it.
    /// </summary>
    private void InitMobileWorker() {
      string mobileHost = string.Empty;

      // The backup host is used when it is set and either preferred or the only host; otherwise the
      // main host is used.
      if ((AppsConfig.PrioritizeMobileBackupHost || String.IsNullOrEmpty(AppsConfig.Host_MobileSpider)) && !String.IsNullOrEmpty(AppsConfig.Host_MobileSpiderBackup)) {
        // Example: with priority off, main host empty and backup set, the backup is used; with
        // priority on but backup empty, the main host is used.
        mobileHost = AppsConfig.Host_MobileSpiderBackup;
      } else {
        mobileHost = AppsConfig.Host_MobileSpider;
      }

      MobileSpiderExchange spiderExchange = new MobileSpiderExchange(mobileHost);
      spiderExchange.FoundVehicleEvent = FoundVehicleEntry;
      spiderExchange.APIDelayAction = APIDelayAction;

      this.mobileWorker = new SpiderExchangeWorker(spiderExchange);
    }

    /// <summary>
    /// A new worker replaces the field before starting; the carmarket tick calls this only when
    /// mobileWorker is null.
    /// </summary>
    private void StartMobileSpider() {
      InitMobileWorker();

      if (this.mobileWorker != null) {
        this.mobileWorker.Start();
      }
    }

    /// <summary>
    /// Without an alternative host nothing is created and only a log message is written.
    /// </summary>
    private void InitMobileAlternate() {
      if (!String.IsNullOrEmpty(AppsConfig.Host_AlternateMobile)) {
        InitAlternateApiMobile();
      } else {
        ErrorLogging.GetInstance().WriteLogMessage("InitMobileAlternate",
          "Kein Host für den Alternativen Mobile bezug gefunden");
      }
    }

    /// <summary>
    /// The stop runs asynchronously: the callback runs once the worker has stopped and only then
    /// clears mobileWorker, and a null worker makes the call do nothing.
    /// </summary>
    private void StopMobileSpider() {
      this.mobileWorker?.StopAndExecuteWhenStopped(delegate() {
        this.DisposeMobileSpider(); this.mobileWorker = null;
      });
    }

    private void StopMobileAlternate() {
      DisposeMobileAlternate();
    }

    private void DisposeMobileSpider() {
      // nothing to do right now
    }

    private void DisposeMobileAlternate() {
      if (this.alternateApiMobileClientManager != null) {
        this.alternateApiMobileClientManager.DisposeClient();
        this.alternateApiMobileClientManager = null;
      }
    }

    /// <summary>
    /// Version of the entry assembly, passed to both alternative client managers.
    /// </summary>
    private Version GetApplicationVersion() {
      return System.Reflection.Assembly.
          GetEntryAssembly().GetName().Version;
    }

    /// <summary>
    /// Shows the info panel through the splitter distance: 48 pixels when there is lower text, 24
    /// for a single line. Any lowerText other than an empty string, including null, counts as
    /// present, and each label gets a leading space.
    /// </summary>
    private void InfoPanelShow(string upperText, string lowerText) {
      if (lowerText != string.Empty) {
        this.rootChildSplitContainer.SplitterDistance = 48;
      } else {
        this.rootChildSplitContainer.SplitterDistance = 24;
      }

      this.infoPanelUpperLabel.Text = (" " + upperText);
      this.infoPanelLowerLabel.Text = (" " + lowerText);
    }

    /// <summary>
    /// Hiding collapses the panel to distance 0 and clears both labels.
    /// </summary>
    private void InfoPanelHide() {
      this.rootChildSplitContainer.SplitterDistance = 0;
      this.infoPanelUpperLabel.Text = String.Empty;
      this.infoPanelLowerLabel.Text = String.Empty;
    }

    /// <summary>
    /// Creates missing sorters only: the filter sorter whenever it is absent, and the filtered
    /// vehicles sorter only when both vehicle lists are displayed.
    /// </summary>
    private void InitListViewItemSorters() {

      if (filterListViewItemSorter == null) {
        InitFilterListViewItemSorter();
      }

      if (vehicleListViewItemSorter == null &&
          AppsConfig.DisplayVehicleList == DisplayVehicleListOptions.BothLists) {
        InitFilteredVehiclesListViewItemSorter();
      }
    }
  }
}
