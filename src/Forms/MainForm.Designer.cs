namespace Carbon.Forms
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainFormMenuStrip = new System.Windows.Forms.MenuStrip();
			this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
			this.rootSplitContainer = new System.Windows.Forms.SplitContainer();
			this.rootChildSplitContainer = new System.Windows.Forms.SplitContainer();
			this.filterAndVehiclesSplitContainer = new System.Windows.Forms.SplitContainer();
			this.allVehiclesAndFilterDetailsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.filterListSplitContainer = new System.Windows.Forms.SplitContainer();
			this.filteredVehiclesAndFilterDetailsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.infoPanelUpperLabel = new System.Windows.Forms.Label();
			this.infoPanelLowerLabel = new System.Windows.Forms.Label();
			this.filterLabel = new System.Windows.Forms.Label();
			this.filterDetailsLabel = new System.Windows.Forms.Label();
			this.filteredVehiclesLabel = new System.Windows.Forms.Label();
			this.filteredVehiclesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.autoRefreshVehicleDetailsCheckBox = new System.Windows.Forms.CheckBox();
			this.filterListView = new VO.Views.CustomControls.NoFlickerListView();
			this.allVehiclesListView = new VO.Views.CustomControls.NoFlickerListView();
			this.filteredVehiclesListView = new VO.Views.CustomControls.NoFlickerListView();
			this.filterDetailsUserControl = new Carbon.UserControls.FilterDetailsUserControl();
			this.vehicleDetailsView = new Carbon.Views.Browser.VehicleDetailsView();
			this.carmarketTimer = new System.Windows.Forms.Timer(this.components);
			this.memoryLoadTimer = new System.Windows.Forms.Timer(this.components);
			this.logonTimer = new System.Windows.Forms.Timer(this.components);
			this.zipBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.allVehiclesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.filteredVehiclesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.filterContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.vehicleDetailsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importPlatinumSearchParametersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.activateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deactivateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.colorAllFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterTrefferVerwaltungMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filteredVehiclesViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.parkplatzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.automaticPhoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.verticalSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.hangUpCallMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.soundOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startQuickSupportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loggingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.premiumPlusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugTestFensterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugMobileAdIdRepositoryWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allVehiclesOpenBrowserMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allVehiclesShowDetailsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allVehiclesSaleContractSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.createSaleContractAllVehiclesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filteredVehiclesOpenBrowserMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filteredVehiclesShowDetailsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filteredVehiclesSaleContractSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.createSaleContractFilteredVehiclesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterContextNewFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterContextActivateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterContextDeactivateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoom50MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoom75MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoom100MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoom125MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoom150MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainFormMenuStrip.SuspendLayout();
			this.mainStatusStrip.SuspendLayout();
			this.rootSplitContainer.Panel1.SuspendLayout();
			this.rootChildSplitContainer.Panel1.SuspendLayout();
			this.filterAndVehiclesSplitContainer.Panel1.SuspendLayout();
			this.allVehiclesAndFilterDetailsSplitContainer.Panel1.SuspendLayout();
			this.filterListSplitContainer.Panel1.SuspendLayout();
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1.SuspendLayout();
			this.rootSplitContainer.Panel2.SuspendLayout();
			this.rootChildSplitContainer.Panel2.SuspendLayout();
			this.filterAndVehiclesSplitContainer.Panel2.SuspendLayout();
			this.allVehiclesAndFilterDetailsSplitContainer.Panel2.SuspendLayout();
			this.filterListSplitContainer.Panel2.SuspendLayout();
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2.SuspendLayout();
			this.rootSplitContainer.SuspendLayout();
			this.rootChildSplitContainer.SuspendLayout();
			this.filterAndVehiclesSplitContainer.SuspendLayout();
			this.allVehiclesAndFilterDetailsSplitContainer.SuspendLayout();
			this.filterListSplitContainer.SuspendLayout();
			this.filteredVehiclesAndFilterDetailsSplitContainer.SuspendLayout();
			this.filteredVehiclesFlowLayoutPanel.SuspendLayout();
			this.allVehiclesContextMenu.SuspendLayout();
			this.filteredVehiclesContextMenuStrip.SuspendLayout();
			this.filterContextMenuStrip.SuspendLayout();
			this.vehicleDetailsContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			//
			// mainFormMenuStrip
			//
			this.mainFormMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileMenuItem, this.filterMenuItem, this.viewMenuItem, this.startStopMenuItem, this.automaticPhoneMenuItem, this.verticalSeparator, this.hangUpCallMenuItem, this.soundOffMenuItem, this.helpMenuItem, this.debugMenuItem});
			this.mainFormMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainFormMenuStrip.Name = "mainFormMenuStrip";
			this.mainFormMenuStrip.Size = new System.Drawing.Size(1400, 24);
			this.mainFormMenuStrip.TabIndex = 0;
			//
			// fileMenuItem
			//
			this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.optionsMenuItem, this.importPlatinumSearchParametersMenuItem, this.fileSeparator, this.exitMenuItem});
			this.fileMenuItem.Name = "fileMenuItem";
			this.fileMenuItem.Text = "Datei";
			//
			// optionsMenuItem
			//
			this.optionsMenuItem.Name = "optionsMenuItem";
			this.optionsMenuItem.Text = "Einstellungen";
			this.optionsMenuItem.Click += new System.EventHandler(this.OnOptionsToolStripMenuItemClick);
			//
			// importPlatinumSearchParametersMenuItem
			//
			this.importPlatinumSearchParametersMenuItem.Name = "importPlatinumSearchParametersMenuItem";
			this.importPlatinumSearchParametersMenuItem.Text = "Platinum Suchparameter importieren";
			this.importPlatinumSearchParametersMenuItem.Click += new System.EventHandler(this.OnImportPlatinumSearchParametersClick);
			//
			// fileSeparator
			//
			this.fileSeparator.Name = "fileSeparator";
			//
			// exitMenuItem
			//
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.Text = "Beenden";
			this.exitMenuItem.Click += new System.EventHandler(this.OnExitToolStripMenuItemClick);
			//
			// filterMenuItem
			//
			this.filterMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newFilterMenuItem, this.activateMenuItem, this.deactivateMenuItem, this.colorAllFilterMenuItem, this.filterTrefferVerwaltungMenuItem});
			this.filterMenuItem.Name = "filterMenuItem";
			this.filterMenuItem.Text = "Filter";
			//
			// newFilterMenuItem
			//
			this.newFilterMenuItem.Name = "newFilterMenuItem";
			this.newFilterMenuItem.Text = "Neuer Filter";
			this.newFilterMenuItem.Click += new System.EventHandler(this.OnQuickbarCreateFilterButtonClicked);
			//
			// activateMenuItem
			//
			this.activateMenuItem.Name = "activateMenuItem";
			this.activateMenuItem.Text = "Alle Filter aktivieren";
			this.activateMenuItem.Click += new System.EventHandler(this.OnActivateToolStripMenuItemClick);
			//
			// deactivateMenuItem
			//
			this.deactivateMenuItem.Name = "deactivateMenuItem";
			this.deactivateMenuItem.Text = "Alle Filter deaktivieren";
			this.deactivateMenuItem.Click += new System.EventHandler(this.OnDeactivateToolStripMenuItemClick);
			//
			// colorAllFilterMenuItem
			//
			this.colorAllFilterMenuItem.Name = "colorAllFilterMenuItem";
			this.colorAllFilterMenuItem.Text = "Alle Filter einfärben";
			this.colorAllFilterMenuItem.Click += new System.EventHandler(this.OnColorAllFilterToolStripMenuItemClick);
			//
			// filterTrefferVerwaltungMenuItem
			//
			this.filterTrefferVerwaltungMenuItem.Name = "filterTrefferVerwaltungMenuItem";
			this.filterTrefferVerwaltungMenuItem.Text = "Filtertrefferverwaltung";
			this.filterTrefferVerwaltungMenuItem.Click += new System.EventHandler(this.OnMainMenuItemFilterTrefferVerwaltungClick);
			//
			// viewMenuItem
			//
			this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.filteredVehiclesViewMenuItem, this.parkplatzMenuItem});
			this.viewMenuItem.Name = "viewMenuItem";
			this.viewMenuItem.Text = "Ansicht";
			//
			// filteredVehiclesViewMenuItem
			//
			this.filteredVehiclesViewMenuItem.Name = "filteredVehiclesViewMenuItem";
			this.filteredVehiclesViewMenuItem.Text = "Gefilterte Fahrzeuge";
			//
			// parkplatzMenuItem
			//
			this.parkplatzMenuItem.Name = "parkplatzMenuItem";
			this.parkplatzMenuItem.Text = "Parkplatz";
			this.parkplatzMenuItem.Click += new System.EventHandler(this.ShowParkplatzDialog);
			//
			// startStopMenuItem
			//
			this.startStopMenuItem.Name = "startStopMenuItem";
			this.startStopMenuItem.Text = "Start/Stop";
			//
			// automaticPhoneMenuItem
			//
			this.automaticPhoneMenuItem.Name = "automaticPhoneMenuItem";
			this.automaticPhoneMenuItem.Text = "Automatische Wahl pausieren";
			//
			// verticalSeparator
			//
			this.verticalSeparator.Name = "verticalSeparator";
			//
			// hangUpCallMenuItem
			//
			this.hangUpCallMenuItem.Name = "hangUpCallMenuItem";
			this.hangUpCallMenuItem.Text = "Auflegen";
			//
			// soundOffMenuItem
			//
			this.soundOffMenuItem.Name = "soundOffMenuItem";
			this.soundOffMenuItem.Text = "Sound aus";
			this.soundOffMenuItem.Click += new System.EventHandler(this.OnSoundOffToolStripMenuItemClick);
			//
			// helpMenuItem
			//
			this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.startQuickSupportMenuItem, this.loggingMenuItem, this.premiumPlusMenuItem});
			this.helpMenuItem.Name = "helpMenuItem";
			this.helpMenuItem.Text = "Hilfe";
			//
			// startQuickSupportMenuItem
			//
			this.startQuickSupportMenuItem.Name = "startQuickSupportMenuItem";
			this.startQuickSupportMenuItem.Text = "Quick Support starten";
			this.startQuickSupportMenuItem.Click += new System.EventHandler(this.OnStartQuickSupportToolStripMenuItemClick);
			//
			// loggingMenuItem
			//
			this.loggingMenuItem.Name = "loggingMenuItem";
			this.loggingMenuItem.Text = "Logging";
			this.loggingMenuItem.Click += new System.EventHandler(this.OnLoggingToolStripMenuItemClick);
			//
			// premiumPlusMenuItem
			//
			this.premiumPlusMenuItem.Name = "premiumPlusMenuItem";
			this.premiumPlusMenuItem.Text = "PremiumPlus";
			this.premiumPlusMenuItem.Click += new System.EventHandler(this.OnPremiumPlusToolStripMenuItemClick);
			//
			// debugMenuItem
			//
			this.debugMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.debugTestFensterMenuItem, this.debugMobileAdIdRepositoryWindowMenuItem});
			this.debugMenuItem.Name = "debugMenuItem";
			this.debugMenuItem.Text = "Debug";
			//
			// debugTestFensterMenuItem
			//
			this.debugTestFensterMenuItem.Name = "debugTestFensterMenuItem";
			this.debugTestFensterMenuItem.Text = "Test Fenster";
			this.debugTestFensterMenuItem.Click += new System.EventHandler(this.OnDebugTestFensterClick);
			//
			// debugMobileAdIdRepositoryWindowMenuItem
			//
			this.debugMobileAdIdRepositoryWindowMenuItem.Name = "debugMobileAdIdRepositoryWindowMenuItem";
			this.debugMobileAdIdRepositoryWindowMenuItem.Text = "MobileAdIdRepository";
			this.debugMobileAdIdRepositoryWindowMenuItem.Click += new System.EventHandler(this.OnDebugMobileAdIdRepositoryWindowMenuItemClick);
			this.automaticPhoneMenuItem.CheckOnClick = true;
			this.automaticPhoneMenuItem.Visible = false;
			this.soundOffMenuItem.CheckOnClick = true;
			//
			// mainStatusStrip
			//
			this.mainStatusStrip.Location = new System.Drawing.Point(0, 838);
			this.mainStatusStrip.Name = "mainStatusStrip";
			this.mainStatusStrip.Size = new System.Drawing.Size(1400, 22);
			this.mainStatusStrip.TabIndex = 2;
			//
			// allVehiclesContextMenu
			//
			this.allVehiclesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.allVehiclesOpenBrowserMenuItem, this.allVehiclesShowDetailsMenuItem, this.allVehiclesSaleContractSeparator, this.createSaleContractAllVehiclesToolStripMenuItem});
			this.allVehiclesContextMenu.Name = "allVehiclesContextMenu";
			//
			// filteredVehiclesContextMenuStrip
			//
			this.filteredVehiclesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.filteredVehiclesOpenBrowserMenuItem, this.filteredVehiclesShowDetailsMenuItem, this.filteredVehiclesSaleContractSeparator, this.createSaleContractFilteredVehiclesToolStripMenuItem});
			this.filteredVehiclesContextMenuStrip.Name = "filteredVehiclesContextMenuStrip";
			//
			// filterContextMenuStrip
			//
			this.filterContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.filterContextNewFilterMenuItem, this.filterContextActivateMenuItem, this.filterContextDeactivateMenuItem});
			this.filterContextMenuStrip.Name = "filterContextMenuStrip";
			//
			// vehicleDetailsContextMenuStrip
			//
			this.vehicleDetailsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.zoom50MenuItem, this.zoom75MenuItem, this.zoom100MenuItem, this.zoom125MenuItem, this.zoom150MenuItem});
			this.vehicleDetailsContextMenuStrip.Name = "vehicleDetailsContextMenuStrip";
			this.vehicleDetailsContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.OnBrowserControlContextMenuOpening);
			//
			// allVehiclesOpenBrowserMenuItem
			//
			this.allVehiclesOpenBrowserMenuItem.Name = "allVehiclesOpenBrowserMenuItem";
			this.allVehiclesOpenBrowserMenuItem.Text = "Im Browser öffnen";
			this.allVehiclesOpenBrowserMenuItem.Click += new System.EventHandler(this.OnVehicleListOpenBrowserClick);
			//
			// allVehiclesShowDetailsMenuItem
			//
			this.allVehiclesShowDetailsMenuItem.Name = "allVehiclesShowDetailsMenuItem";
			this.allVehiclesShowDetailsMenuItem.Text = "Details anzeigen";
			this.allVehiclesShowDetailsMenuItem.Click += new System.EventHandler(this.OnVehicleListShowDetailsClick);
			//
			// allVehiclesSaleContractSeparator
			//
			this.allVehiclesSaleContractSeparator.Name = "allVehiclesSaleContractSeparator";
			//
			// createSaleContractAllVehiclesToolStripMenuItem
			//
			this.createSaleContractAllVehiclesToolStripMenuItem.Name = "createSaleContractAllVehiclesToolStripMenuItem";
			this.createSaleContractAllVehiclesToolStripMenuItem.Text = "Kaufvertrag erstellen";
			//
			// filteredVehiclesOpenBrowserMenuItem
			//
			this.filteredVehiclesOpenBrowserMenuItem.Name = "filteredVehiclesOpenBrowserMenuItem";
			this.filteredVehiclesOpenBrowserMenuItem.Text = "Im Browser öffnen";
			this.filteredVehiclesOpenBrowserMenuItem.Click += new System.EventHandler(this.OnVehicleListOpenBrowserClick);
			//
			// filteredVehiclesShowDetailsMenuItem
			//
			this.filteredVehiclesShowDetailsMenuItem.Name = "filteredVehiclesShowDetailsMenuItem";
			this.filteredVehiclesShowDetailsMenuItem.Text = "Details anzeigen";
			this.filteredVehiclesShowDetailsMenuItem.Click += new System.EventHandler(this.OnVehicleListShowDetailsClick);
			//
			// filteredVehiclesSaleContractSeparator
			//
			this.filteredVehiclesSaleContractSeparator.Name = "filteredVehiclesSaleContractSeparator";
			//
			// createSaleContractFilteredVehiclesToolStripMenuItem
			//
			this.createSaleContractFilteredVehiclesToolStripMenuItem.Name = "createSaleContractFilteredVehiclesToolStripMenuItem";
			this.createSaleContractFilteredVehiclesToolStripMenuItem.Text = "Kaufvertrag erstellen";
			//
			// filterContextNewFilterMenuItem
			//
			this.filterContextNewFilterMenuItem.Name = "filterContextNewFilterMenuItem";
			this.filterContextNewFilterMenuItem.Text = "Neuer Filter";
			this.filterContextNewFilterMenuItem.Click += new System.EventHandler(this.OnQuickbarCreateFilterButtonClicked);
			//
			// filterContextActivateMenuItem
			//
			this.filterContextActivateMenuItem.Name = "filterContextActivateMenuItem";
			this.filterContextActivateMenuItem.Text = "Alle Filter aktivieren";
			this.filterContextActivateMenuItem.Click += new System.EventHandler(this.OnActivateToolStripMenuItemClick);
			//
			// filterContextDeactivateMenuItem
			//
			this.filterContextDeactivateMenuItem.Name = "filterContextDeactivateMenuItem";
			this.filterContextDeactivateMenuItem.Text = "Alle Filter deaktivieren";
			this.filterContextDeactivateMenuItem.Click += new System.EventHandler(this.OnDeactivateToolStripMenuItemClick);
			// 
			// filterContextEditMenuItem, filterContextDeleteMenuItem (the selected filter)
			// 
			this.filterContextEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterContextEditMenuItem.Name = "filterContextEditMenuItem";
			this.filterContextEditMenuItem.Text = "Filter bearbeiten";
			this.filterContextEditMenuItem.Click += new System.EventHandler(this.OnFilterListViewItemActivate);
			this.filterContextDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterContextDeleteMenuItem.Name = "filterContextDeleteMenuItem";
			this.filterContextDeleteMenuItem.Text = "Filter löschen";
			this.filterContextDeleteMenuItem.Click += new System.EventHandler(this.OnFilterContextDeleteMenuItemClick);
			this.filterContextMenuStrip.Items.Add(this.filterContextEditMenuItem);
			this.filterContextMenuStrip.Items.Add(this.filterContextDeleteMenuItem);
			this.filterListView.ItemActivate += new System.EventHandler(this.OnFilterListViewItemActivate);
			//
			// zoom50MenuItem
			//
			this.zoom50MenuItem.Name = "zoom50MenuItem";
			this.zoom50MenuItem.Text = "Zoom 50 %";
			this.zoom50MenuItem.Tag = 50;
			this.zoom50MenuItem.Click += new System.EventHandler(this.OnBrowserControlContextMenuClick);
			//
			// zoom75MenuItem
			//
			this.zoom75MenuItem.Name = "zoom75MenuItem";
			this.zoom75MenuItem.Text = "Zoom 75 %";
			this.zoom75MenuItem.Tag = 75;
			this.zoom75MenuItem.Click += new System.EventHandler(this.OnBrowserControlContextMenuClick);
			//
			// zoom100MenuItem
			//
			this.zoom100MenuItem.Name = "zoom100MenuItem";
			this.zoom100MenuItem.Text = "Zoom 100 %";
			this.zoom100MenuItem.Tag = 100;
			this.zoom100MenuItem.Click += new System.EventHandler(this.OnBrowserControlContextMenuClick);
			//
			// zoom125MenuItem
			//
			this.zoom125MenuItem.Name = "zoom125MenuItem";
			this.zoom125MenuItem.Text = "Zoom 125 %";
			this.zoom125MenuItem.Tag = 125;
			this.zoom125MenuItem.Click += new System.EventHandler(this.OnBrowserControlContextMenuClick);
			//
			// zoom150MenuItem
			//
			this.zoom150MenuItem.Name = "zoom150MenuItem";
			this.zoom150MenuItem.Text = "Zoom 150 %";
			this.zoom150MenuItem.Tag = 150;
			this.zoom150MenuItem.Click += new System.EventHandler(this.OnBrowserControlContextMenuClick);
			//
			// rootSplitContainer
			//
			this.rootSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.rootSplitContainer.Name = "rootSplitContainer";
			this.rootSplitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.rootSplitContainer.Panel2.Controls.Add(this.rootChildSplitContainer);
			this.rootSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.rootSplitContainer.Location = new System.Drawing.Point(0, 24);
			this.rootSplitContainer.Size = new System.Drawing.Size(1400, 814);
			this.rootSplitContainer.SplitterDistance = 100;
			//
			// rootChildSplitContainer
			//
			this.rootChildSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootChildSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.rootChildSplitContainer.Name = "rootChildSplitContainer";
			this.rootChildSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.rootChildSplitContainer.Panel1.Controls.Add(this.infoPanelLowerLabel);
			this.rootChildSplitContainer.Panel1.Controls.Add(this.infoPanelUpperLabel);
			this.rootChildSplitContainer.Panel2.Controls.Add(this.filterAndVehiclesSplitContainer);
			this.rootChildSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.rootChildSplitContainer.IsSplitterFixed = true;
			this.rootChildSplitContainer.Panel1MinSize = 0;
			this.rootChildSplitContainer.SplitterWidth = 1;
			this.rootChildSplitContainer.Size = new System.Drawing.Size(1299, 814);
			this.rootChildSplitContainer.SplitterDistance = 0;
			//
			// filterAndVehiclesSplitContainer
			//
			this.filterAndVehiclesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterAndVehiclesSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.filterAndVehiclesSplitContainer.Name = "filterAndVehiclesSplitContainer";
			this.filterAndVehiclesSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.filterAndVehiclesSplitContainer.Panel1.Controls.Add(this.allVehiclesAndFilterDetailsSplitContainer);
			this.filterAndVehiclesSplitContainer.Panel2.Controls.Add(this.filteredVehiclesAndFilterDetailsSplitContainer);
			this.filterAndVehiclesSplitContainer.Size = new System.Drawing.Size(1299, 813);
			this.filterAndVehiclesSplitContainer.SplitterDistance = 400;
			//
			// allVehiclesAndFilterDetailsSplitContainer
			//
			this.allVehiclesAndFilterDetailsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allVehiclesAndFilterDetailsSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.allVehiclesAndFilterDetailsSplitContainer.Name = "allVehiclesAndFilterDetailsSplitContainer";
			this.allVehiclesAndFilterDetailsSplitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.allVehiclesAndFilterDetailsSplitContainer.Panel1.Controls.Add(this.filterListSplitContainer);
			this.allVehiclesAndFilterDetailsSplitContainer.Panel2.Controls.Add(this.filterDetailsUserControl);
			this.allVehiclesAndFilterDetailsSplitContainer.Panel2.Controls.Add(this.filterDetailsLabel);
			this.allVehiclesAndFilterDetailsSplitContainer.Size = new System.Drawing.Size(1299, 400);
			this.allVehiclesAndFilterDetailsSplitContainer.SplitterDistance = 950;
			//
			// filterListSplitContainer
			//
			this.filterListSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterListSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.filterListSplitContainer.Name = "filterListSplitContainer";
			this.filterListSplitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.filterListSplitContainer.Panel1.Controls.Add(this.filterListView);
			this.filterListSplitContainer.Panel1.Controls.Add(this.filterLabel);
			this.filterListSplitContainer.Panel2.Controls.Add(this.allVehiclesListView);
			this.filterListSplitContainer.Size = new System.Drawing.Size(950, 400);
			this.filterListSplitContainer.SplitterDistance = 400;
			//
			// filteredVehiclesAndFilterDetailsSplitContainer
			//
			this.filteredVehiclesAndFilterDetailsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filteredVehiclesAndFilterDetailsSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.filteredVehiclesAndFilterDetailsSplitContainer.Name = "filteredVehiclesAndFilterDetailsSplitContainer";
			this.filteredVehiclesAndFilterDetailsSplitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1.Controls.Add(this.filteredVehiclesListView);
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1.Controls.Add(this.filteredVehiclesFlowLayoutPanel);
			this.filteredVehiclesAndFilterDetailsSplitContainer.Size = new System.Drawing.Size(1299, 409);
			this.filteredVehiclesAndFilterDetailsSplitContainer.SplitterDistance = 750;
			//
			// infoPanelUpperLabel
			//
			this.infoPanelUpperLabel.Name = "infoPanelUpperLabel";
			this.infoPanelUpperLabel.Size = new System.Drawing.Size(300, 24);
			this.infoPanelUpperLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.infoPanelUpperLabel.Text = "";
			//
			// infoPanelLowerLabel
			//
			this.infoPanelLowerLabel.Name = "infoPanelLowerLabel";
			this.infoPanelLowerLabel.Size = new System.Drawing.Size(300, 24);
			this.infoPanelLowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.infoPanelLowerLabel.Text = "";
			//
			// filterLabel
			//
			this.filterLabel.Name = "filterLabel";
			this.filterLabel.Size = new System.Drawing.Size(300, 24);
			this.filterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.filterLabel.Text = " Filter";
			//
			// filterDetailsLabel
			//
			this.filterDetailsLabel.Name = "filterDetailsLabel";
			this.filterDetailsLabel.Size = new System.Drawing.Size(300, 24);
			this.filterDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.filterDetailsLabel.Text = " Filterdetails";
			//
			// filteredVehiclesLabel
			//
			this.filteredVehiclesLabel.Name = "filteredVehiclesLabel";
			this.filteredVehiclesLabel.Size = new System.Drawing.Size(300, 24);
			this.filteredVehiclesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.filteredVehiclesLabel.Text = " Gefilterte Fahrzeuge";
			this.filteredVehiclesLabel.AutoSize = true;
			this.filteredVehiclesLabel.Margin = new System.Windows.Forms.Padding(0, 5, 10, 0);
			//
			// autoRefreshVehicleDetailsCheckBox
			//
			this.autoRefreshVehicleDetailsCheckBox.AutoSize = true;
			this.autoRefreshVehicleDetailsCheckBox.Checked = true;
			this.autoRefreshVehicleDetailsCheckBox.Name = "autoRefreshVehicleDetailsCheckBox";
			this.autoRefreshVehicleDetailsCheckBox.Text = "Details automatisch aktualisieren";
			//
			// filteredVehiclesFlowLayoutPanel
			//
			this.filteredVehiclesFlowLayoutPanel.Controls.Add(this.filteredVehiclesLabel);
			this.filteredVehiclesFlowLayoutPanel.Controls.Add(this.autoRefreshVehicleDetailsCheckBox);
			this.filteredVehiclesFlowLayoutPanel.Name = "filteredVehiclesFlowLayoutPanel";
			this.filteredVehiclesFlowLayoutPanel.Size = new System.Drawing.Size(750, 26);
			this.filteredVehiclesFlowLayoutPanel.WrapContents = false;
			//
			// filterListView
			//
			this.filterListView.ContextMenuStrip = this.filterContextMenuStrip;
			this.filterListView.FullRowSelect = true;
			this.filterListView.HideSelection = false;
			this.filterListView.Name = "filterListView";
			this.filterListView.UseCompatibleStateImageBehavior = false;
			this.filterListView.View = System.Windows.Forms.View.Details;
			this.filterListView.CheckBoxes = true;
			this.filterListView.MultiSelect = false;
			this.filterListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnFilterListViewItemChecked);
			this.filterListView.SelectedIndexChanged += new System.EventHandler(this.OnFilterListViewSelectedIndexChanged);
			//
			// allVehiclesListView
			//
			this.allVehiclesListView.ContextMenuStrip = this.allVehiclesContextMenu;
			this.allVehiclesListView.FullRowSelect = true;
			this.allVehiclesListView.HideSelection = false;
			this.allVehiclesListView.Name = "allVehiclesListView";
			this.allVehiclesListView.UseCompatibleStateImageBehavior = false;
			this.allVehiclesListView.View = System.Windows.Forms.View.Details;
			this.allVehiclesListView.Columns.Add("Gefunden", 120);
			this.allVehiclesListView.Columns.Add("Börse", 90);
			this.allVehiclesListView.Columns.Add("Fahrzeug", 220);
			this.allVehiclesListView.Columns.Add("Preis", 80, System.Windows.Forms.HorizontalAlignment.Right);
			this.allVehiclesListView.Columns.Add("EZ", 70);
			this.allVehiclesListView.Columns.Add("km", 80, System.Windows.Forms.HorizontalAlignment.Right);
			this.allVehiclesListView.Columns.Add("kW", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.allVehiclesListView.Columns.Add("PLZ / Ort", 150);
			this.allVehiclesListView.Columns.Add("Filter", 150);
			this.allVehiclesListView.ItemActivate += new System.EventHandler(this.OnVehicleListItemActivate);
			//
			// filteredVehiclesListView
			//
			this.filteredVehiclesListView.ContextMenuStrip = this.filteredVehiclesContextMenuStrip;
			this.filteredVehiclesListView.FullRowSelect = true;
			this.filteredVehiclesListView.HideSelection = false;
			this.filteredVehiclesListView.Name = "filteredVehiclesListView";
			this.filteredVehiclesListView.UseCompatibleStateImageBehavior = false;
			this.filteredVehiclesListView.View = System.Windows.Forms.View.Details;
			this.filteredVehiclesListView.Columns.Add("Gefunden", 120);
			this.filteredVehiclesListView.Columns.Add("Börse", 90);
			this.filteredVehiclesListView.Columns.Add("Fahrzeug", 220);
			this.filteredVehiclesListView.Columns.Add("Preis", 80, System.Windows.Forms.HorizontalAlignment.Right);
			this.filteredVehiclesListView.Columns.Add("EZ", 70);
			this.filteredVehiclesListView.Columns.Add("km", 80, System.Windows.Forms.HorizontalAlignment.Right);
			this.filteredVehiclesListView.Columns.Add("kW", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.filteredVehiclesListView.Columns.Add("PLZ / Ort", 150);
			this.filteredVehiclesListView.Columns.Add("Filter", 150);
			this.filteredVehiclesListView.ItemActivate += new System.EventHandler(this.OnVehicleListItemActivate);
			//
			// filterDetailsUserControl
			//
			this.filterDetailsUserControl.Name = "filterDetailsUserControl";
			//
			// vehicleDetailsView
			//
			this.vehicleDetailsView.ContextMenuStrip = this.vehicleDetailsContextMenuStrip;
			this.vehicleDetailsView.Name = "vehicleDetailsView";
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1400, 860);
			this.Controls.Add(this.rootSplitContainer);
			this.Controls.Add(this.mainStatusStrip);
			this.Controls.Add(this.mainFormMenuStrip);
			this.MainMenuStrip = this.mainFormMenuStrip;
			this.MinimumSize = new System.Drawing.Size(1200, 700);
			this.Name = "MainForm";
			this.Opacity = 0D;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Carbon";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnMainFormClosing);
			this.Load += new System.EventHandler(this.OnMainFormLoad);
			this.Shown += new System.EventHandler(this.OnMainFormShown);
			this.Move += new System.EventHandler(this.OnMainFormMove);
			this.mainFormMenuStrip.ResumeLayout(false);
			this.mainStatusStrip.ResumeLayout(false);
			this.rootSplitContainer.Panel1.ResumeLayout(false);
			this.rootChildSplitContainer.Panel1.ResumeLayout(false);
			this.filterAndVehiclesSplitContainer.Panel1.ResumeLayout(false);
			this.allVehiclesAndFilterDetailsSplitContainer.Panel1.ResumeLayout(false);
			this.filterListSplitContainer.Panel1.ResumeLayout(false);
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel1.ResumeLayout(false);
			this.rootSplitContainer.Panel2.ResumeLayout(false);
			this.rootChildSplitContainer.Panel2.ResumeLayout(false);
			this.filterAndVehiclesSplitContainer.Panel2.ResumeLayout(false);
			this.allVehiclesAndFilterDetailsSplitContainer.Panel2.ResumeLayout(false);
			this.filterListSplitContainer.Panel2.ResumeLayout(false);
			this.filteredVehiclesAndFilterDetailsSplitContainer.Panel2.ResumeLayout(false);
			this.rootSplitContainer.ResumeLayout(false);
			this.rootChildSplitContainer.ResumeLayout(false);
			this.filterAndVehiclesSplitContainer.ResumeLayout(false);
			this.allVehiclesAndFilterDetailsSplitContainer.ResumeLayout(false);
			this.filterListSplitContainer.ResumeLayout(false);
			this.filteredVehiclesAndFilterDetailsSplitContainer.ResumeLayout(false);
			this.filteredVehiclesFlowLayoutPanel.ResumeLayout(false);
			this.allVehiclesContextMenu.ResumeLayout(false);
			this.filteredVehiclesContextMenuStrip.ResumeLayout(false);
			this.filterContextMenuStrip.ResumeLayout(false);
			this.vehicleDetailsContextMenuStrip.ResumeLayout(false);
			this.mainFormMenuStrip.PerformLayout();
			this.filteredVehiclesFlowLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.MenuStrip mainFormMenuStrip;
		private System.Windows.Forms.StatusStrip mainStatusStrip;
		private System.Windows.Forms.SplitContainer rootSplitContainer;
		private System.Windows.Forms.SplitContainer rootChildSplitContainer;
		private System.Windows.Forms.SplitContainer filterAndVehiclesSplitContainer;
		private System.Windows.Forms.SplitContainer allVehiclesAndFilterDetailsSplitContainer;
		private System.Windows.Forms.SplitContainer filterListSplitContainer;
		private System.Windows.Forms.SplitContainer filteredVehiclesAndFilterDetailsSplitContainer;
		private System.Windows.Forms.Label infoPanelUpperLabel;
		private System.Windows.Forms.Label infoPanelLowerLabel;
		private System.Windows.Forms.Label filterLabel;
		private System.Windows.Forms.Label filterDetailsLabel;
		private System.Windows.Forms.Label filteredVehiclesLabel;
		private System.Windows.Forms.FlowLayoutPanel filteredVehiclesFlowLayoutPanel;
		private System.Windows.Forms.CheckBox autoRefreshVehicleDetailsCheckBox;
		private VO.Views.CustomControls.NoFlickerListView filterListView;
		private VO.Views.CustomControls.NoFlickerListView allVehiclesListView;
		private VO.Views.CustomControls.NoFlickerListView filteredVehiclesListView;
		private Carbon.UserControls.FilterDetailsUserControl filterDetailsUserControl;
		private Carbon.Views.Browser.VehicleDetailsView vehicleDetailsView;
		private System.Windows.Forms.Timer carmarketTimer;
		private System.Windows.Forms.Timer memoryLoadTimer;
		private System.Windows.Forms.Timer logonTimer;
		private System.ComponentModel.BackgroundWorker zipBackgroundWorker;
		private System.Windows.Forms.ContextMenuStrip allVehiclesContextMenu;
		private System.Windows.Forms.ContextMenuStrip filteredVehiclesContextMenuStrip;
		private System.Windows.Forms.ContextMenuStrip filterContextMenuStrip;
		private System.Windows.Forms.ContextMenuStrip vehicleDetailsContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importPlatinumSearchParametersMenuItem;
		private System.Windows.Forms.ToolStripSeparator fileSeparator;
		private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newFilterMenuItem;
		private System.Windows.Forms.ToolStripMenuItem activateMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deactivateMenuItem;
		private System.Windows.Forms.ToolStripMenuItem colorAllFilterMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterTrefferVerwaltungMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filteredVehiclesViewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem parkplatzMenuItem;
		private System.Windows.Forms.ToolStripMenuItem startStopMenuItem;
		private System.Windows.Forms.ToolStripMenuItem automaticPhoneMenuItem;
		private System.Windows.Forms.ToolStripSeparator verticalSeparator;
		private System.Windows.Forms.ToolStripMenuItem hangUpCallMenuItem;
		private System.Windows.Forms.ToolStripMenuItem soundOffMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem startQuickSupportMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loggingMenuItem;
		private System.Windows.Forms.ToolStripMenuItem premiumPlusMenuItem;
		private System.Windows.Forms.ToolStripMenuItem debugMenuItem;
		private System.Windows.Forms.ToolStripMenuItem debugTestFensterMenuItem;
		private System.Windows.Forms.ToolStripMenuItem debugMobileAdIdRepositoryWindowMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allVehiclesOpenBrowserMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allVehiclesShowDetailsMenuItem;
		private System.Windows.Forms.ToolStripSeparator allVehiclesSaleContractSeparator;
		private System.Windows.Forms.ToolStripMenuItem createSaleContractAllVehiclesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filteredVehiclesOpenBrowserMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filteredVehiclesShowDetailsMenuItem;
		private System.Windows.Forms.ToolStripSeparator filteredVehiclesSaleContractSeparator;
		private System.Windows.Forms.ToolStripMenuItem createSaleContractFilteredVehiclesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterContextNewFilterMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterContextActivateMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterContextDeactivateMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterContextEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterContextDeleteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoom50MenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoom75MenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoom100MenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoom125MenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoom150MenuItem;
	}
}
