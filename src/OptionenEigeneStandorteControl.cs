/*
 * Shows and edits a list of own locations, plus a default search radius and two routing choices.
 * When the control loads, PrepareContent copies the public properties into the controls and lists
 * the active entries from LocationsRepository; from then on the event handlers write control state
 * back into those properties. Adding, editing and deleting work on the LocationContainer objects
 * kept in each row's Tag, and all three set LocationsHaveChanges. The host should set the
 * properties before the first Load, then read them back and call SaveLocationsIfNeeded to persist
 * location changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Carbon.OptionWindow;
using Carbon.DataModel;
using Carbon.Configs;
using Carbon.Storage;
using Carbon.Views;
using Carbon.Views.CustomControls;

namespace Carbon
{
    public class OptionenEigeneStandorteControl : UserControl
    {
        #region Attributes
        #region Constants

        private const String INVALID_INPUT_MESSAGE_BOX_CAPTION = "Eingabefehler!";
        /// <summary>
        /// Used as a combo box item and as the fallback selection found by FindStringExact, so it
        /// must match one of the item strings exactly.
        /// </summary>
        private const String DEFAULT_AMBIT = "50";

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Label optionTitlelabel;
        internal ListView locationsListView;
        private ColumnHeader descriptionVolumnHeader;
        private ColumnHeader zipColumnHeader;
        private ColumnHeader cityColumnHeader;
        private Button deleteButton;
        private Button editButton;
        private CheckBox useLocationForAllFilterCheckBox;
        private Label ambitLabel;
        private ComboBox ambitComboBox;
        private ColumnHeader streetColumnHeader;
        private Label routeHeaderLabel;
        private CheckBox routeGoogleMapsCheckBox;
        private CheckBox routeDBCheckBox;
        private Button newLocationButton;
        private ColumnHeader countryColumnHeader;
        private ContextMenuStrip locationListViewContextMenu;
        private ToolStripMenuItem addLocationContextMenuItem;
        private ToolStripMenuItem editLocationContextMenuItem;
        private ToolStripMenuItem deleteLocationContextMenuItem;

        #endregion
        #endregion

        public OptionenEigeneStandorteControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent because InitView touches controls that only exist
            // once the designer code has created them.
            this.RouteDB = false;
            this.LocationsHaveChanges = false;
            this.InitView();
        }

        #region Properties
        public Boolean UseLocationsForAllFilter { get; set; }
        /// <summary>
        /// Holds the radius combo box text: a digit string such as "50", or "unbegrenzt". It is
        /// refreshed when the combo box loses focus and when the filter checkbox changes.
        /// </summary>
        public String DefaultRadius { get; set; }
        // flag if some changes occur and need to be saved
        public Boolean LocationsHaveChanges { get; private set; }
        // route with DeutscheBahn
        public Boolean RouteDB { get; set; }
        // route with GoogleMaps
        public Boolean RouteGoogleMaps { get; set; }

        #endregion

        #region public methods

        public void SaveLocationsIfNeeded()
        {
            // The flag is cleared only when Save succeeds. If it fails, the changes stay marked
            // and the next call retries.
            if (LocationsHaveChanges && LocationsRepository.Save())
            {
                LocationsHaveChanges = false;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Applies theme colours and the context menu renderer, fills the radius choices, and
        /// starts with edit and delete disabled because no row is selected yet.
        /// </summary>
        private void InitView()
        {
            this.optionTitlelabel.BackColor = AppsColorTheme.LabelBackgroundColor;
            this.optionTitlelabel.ForeColor = AppsColorTheme.LabelTextColor;

            MainFormColorTable colorTable = new MainFormColorTable();
            locationListViewContextMenu.Font = Storage.Repositories.Font.GetFont(Views.Fonts.FontFamily.Roboto_Light, 10f);
            locationListViewContextMenu.RenderMode = ToolStripRenderMode.Professional;
            locationListViewContextMenu.Renderer = new ToolStripProfessionalRenderer(colorTable);

            this.editLocationContextMenuItem.Image = AppsImages.Pencil;
            this.deleteLocationContextMenuItem.Image = AppsImages.TrashBin;

            this.PopullateAmbitComboBox();

            this.SetEnabledForLocationsButtons();
        }

        /// <summary>
        /// Seven fixed choices. Selecting DEFAULT_AMBIT makes "50" the value until PrepareContent
        /// replaces it with DefaultRadius on Load.
        /// </summary>
        private void PopullateAmbitComboBox()
        {
            this.ambitComboBox.Items.Add("5");
            this.ambitComboBox.Items.Add("10");
            this.ambitComboBox.Items.Add("20");
            this.ambitComboBox.Items.Add(DEFAULT_AMBIT);
            this.ambitComboBox.Items.Add("100");
            this.ambitComboBox.Items.Add("200");
            this.ambitComboBox.Items.Add("unbegrenzt");

            this.ambitComboBox.SelectedIndex = this.ambitComboBox.FindStringExact(DEFAULT_AMBIT);
        }

        /// <summary>
        /// Called once from the Load handler, so the public properties must already hold their
        /// values by then.
        /// </summary>
        private void PrepareContent()
        {
            // A radius not in the list is appended and selected. For example, "75" is not found,
            // so Items.Add puts it at index 7 and returns 7, which becomes SelectedIndex.
            int defaultRadiusIndex = this.ambitComboBox.FindStringExact(DefaultRadius);
            if (defaultRadiusIndex >= 0)
            {
                this.ambitComboBox.SelectedIndex = defaultRadiusIndex;
            }
            else
            {
                this.ambitComboBox.SelectedIndex = this.ambitComboBox.Items.Add(DefaultRadius);
            }

            // Entries whose IsActive is false, such as rows removed by DeleteSelectedLocation, are
            // not shown.
            foreach (LocationContainer location in LocationsRepository.GetAll(false))
            {
                if (location.IsActive)
                {
                    // Changes the Description of the returned object itself before display, not
                    // only the text of the list row.
                    location.Description = location.Description.Replace(",", ";");
                    this.locationsListView.Items.Add(this.CreateListViewItem(location));
                }
            }

            this.useLocationForAllFilterCheckBox.Checked = this.UseLocationsForAllFilter;
            // Called directly because setting Checked to its current value raises no
            // CheckedChanged. Without this call, the ambit controls' enabled state and
            // DefaultRadius would not match a checkbox that stays unchecked.
            OnChkStandorteFuerAlleFilterCheckedChanged(null, null);

            // If these assignments change Checked, the CheckedChanged handlers run and write the
            // same values back into the properties.
            this.routeDBCheckBox.Checked = this.RouteDB;
            this.routeGoogleMapsCheckBox.Checked = this.RouteGoogleMaps;
        }

        /// <summary>
        /// Subitems follow the column order: description (item text), country, zip, city, street.
        /// Tag holds the object so edit and delete can reach it. Returns null for a null location.
        /// </summary>
        private ListViewItem CreateListViewItem(LocationContainer location)
        {
            ListViewItem item = null;

            if (location != null)
            {
                item = new ListViewItem(location.Description);
                item.SubItems.Add(location.Country);
                item.SubItems.Add(location.ZipCode);
                item.SubItems.Add(location.City);
                item.SubItems.Add(location.Street);
                item.Tag = location;
            }
            return item;
        }

        /// <summary>
        /// SubItems indexes 1 to 4 must match the order set in CreateListViewItem, because index 0
        /// is the item text itself.
        /// </summary>
        private void UpdateListViewItem(LocationContainer location, ListViewItem listViewItem)
        {
            listViewItem.Text = location.Description;
            listViewItem.SubItems[1].Text = location.Country;
            listViewItem.SubItems[2].Text = location.ZipCode;
            listViewItem.SubItems[3].Text = location.City;
            listViewItem.SubItems[4].Text = location.Street;
            listViewItem.Tag = location;
        }

        private void ShowInvalidInputMessageBox(String message)
        {
            MessageBox.Show(message, INVALID_INPUT_MESSAGE_BOX_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns null unless exactly one row is selected. The designer sets MultiSelect to false,
        /// so at most one row can be selected.
        /// </summary>
        private ListViewItem GetSelectedListViewItem()
        {
            ListViewItem item = null;

            if(this.locationsListView.SelectedItems.Count == 1)
            {
                item = this.locationsListView.SelectedItems[0];
            }
            return item;
        }

        private void OnLocationsListViewSelectedIndexChanged(Object sender, System.EventArgs e)
        {
            this.SetEnabledForLocationsButtons();
        }

        /// <summary>
        /// Keeps the buttons and context menu items in step. Called from InitView and on every
        /// selection change.
        /// </summary>
        private void SetEnabledForLocationsButtons()
        {
            if (this.locationsListView.SelectedItems.Count > 0)
            {
                this.editButton.Enabled = true;
                this.deleteButton.Enabled = true;
                this.editLocationContextMenuItem.Enabled = true;
                this.deleteLocationContextMenuItem.Enabled = true;
            }
            else
            {
                this.editButton.Enabled = false;
                this.deleteButton.Enabled = false;
                this.editLocationContextMenuItem.Enabled = false;
                this.deleteLocationContextMenuItem.Enabled = false;
            }
        }

        #endregion

        #region events
        private void OnOptionenEigeneStandorteControlLoad(object sender, EventArgs e)
        {
            this.PrepareContent();
        }

        private void OnChkStandorteFuerAlleFilterCheckedChanged(object sender, EventArgs e)
        {
            // Also captures the current combo box text into DefaultRadius, so toggling the
            // checkbox records the radius even if the combo box never lost focus.
            this.UseLocationsForAllFilter = useLocationForAllFilterCheckBox.Checked;
            this.DefaultRadius = this.ambitComboBox.Text;

            if (this.UseLocationsForAllFilter)
            {
                this.ambitLabel.Enabled = true;
                this.ambitComboBox.Enabled = true;
            }
            else
            {
                this.ambitLabel.Enabled = false;
                this.ambitComboBox.Enabled = false;
            }
        }

        private void OnAmbitComboBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // digits and control chars are valid
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void OnAmbitComboBoxLeave(object sender, EventArgs e)
        {
            // An emptied field falls back to "50". If that item were missing, the first item is
            // chosen, and the exception from an empty list is ignored.
            if (String.IsNullOrEmpty(ambitComboBox.Text))
            {
                // set default
                int defaultRadiusIndex = ambitComboBox.FindStringExact(DEFAULT_AMBIT);
                if (defaultRadiusIndex >= 0)
                {
                    ambitComboBox.SelectedIndex = defaultRadiusIndex;
                }
                else
                {
                    try { ambitComboBox.SelectedIndex = 0; }
                    catch (Exception) { }
                }
            }
            // set default
            this.DefaultRadius = ambitComboBox.Text;
        }

        private void OnRouteDBCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            this.RouteDB = this.routeDBCheckBox.Checked;
        }

        private void OnRouteGoogleMapsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            this.RouteGoogleMaps = this.routeGoogleMapsCheckBox.Checked;
        }

        private void OnAddLocationButtonClick(object sender, EventArgs e)
        {
            this.AddLocation();
        }

        /// <summary>
        /// The edit window gets null, meaning a new entry. A null result and a location the
        /// repository already knows both end in the duplicate message.
        /// </summary>
        private void AddLocation()
        {
            using LocationContainerEditWindow locationContainerEditWindow = new LocationContainerEditWindow(null);
            if (locationContainerEditWindow.ShowDialog() == DialogResult.OK)
            {
                LocationContainer newLocation = locationContainerEditWindow.LocationContainer;
                if (newLocation != null && !LocationsRepository.IsKnownLocation(newLocation))
                {
                    LocationsRepository.Add(newLocation);
                    ListViewItem itemToAdd = this.CreateListViewItem(newLocation);
                    this.locationsListView.Items.Add(itemToAdd);

                    this.LocationsHaveChanges = true;
                }
                else
                {
                    this.ShowInvalidInputMessageBox("Es sind keine doppelten Einträge erlaubt.");
                }
            }
        }

        private void OnLocationsListViewDoubleClick(object sender, EventArgs e)
        {
            // Does nothing unless exactly one row is selected, because EditLiocation checks
            // GetSelectedListViewItem.
            this.EditLiocation();
        }

        private void OnEditLocationButtonClick(Object sender, EventArgs e)
        {
            this.EditLiocation();
        }

        /// <summary>
        /// The row is refreshed from selectedLocation, the same instance passed to the edit window,
        /// not from the window's LocationContainer property. The repository is not called here;
        /// only the change flag is set.
        /// </summary>
        private void EditLiocation()
        {
            ListViewItem selectedItem = this.GetSelectedListViewItem();
            if (selectedItem != null)
            {
                LocationContainer selectedLocation = selectedItem.Tag as LocationContainer;
                if (selectedLocation != null)
                {
                    using LocationContainerEditWindow locationContainerEditWindow = new LocationContainerEditWindow(selectedLocation);
                    if (locationContainerEditWindow.ShowDialog() == DialogResult.OK)
                    {
                        this.UpdateListViewItem(selectedLocation, selectedItem);

                        this.LocationsHaveChanges = true;
                    }
                }
            }
        }

        private void OnDeleteLocationButtonClick(Object sender, EventArgs e)
        {
            this.DeleteSelectedLocation();
        }

        /// <summary>
        /// True for exactly one selected row, unless AppsConfig.ShowWarningsForVehicleDelete asks
        /// for confirmation and the user answers No. Button2 (No) is the default button, so
        /// pressing Enter keeps the location.
        /// </summary>
        private Boolean CanDeleteSelectedLocation()
        {
            Boolean canDelete = false;

            if (this.locationsListView.SelectedItems.Count == 1)
            {
                canDelete = true;
                if (AppsConfig.ShowWarningsForVehicleDelete)
                {
                    DialogResult result = MessageBox.Show(
                        "Möchten Sie den Standort entfernen?",
                        "Standort entfernen?",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                    {
                        canDelete = false;
                    }
                    else
                    {
                        canDelete = true;
                    }
                }
            }
            return canDelete;
        }

        /// <summary>
        /// The row is removed and the object is only marked inactive, not removed from the
        /// repository. PrepareContent skips inactive entries, and persisting is left to
        /// SaveLocationsIfNeeded.
        /// </summary>
        private void DeleteSelectedLocation()
        {
            if (this.CanDeleteSelectedLocation())
            {
                ListViewItem selectedItem = this.GetSelectedListViewItem();
                if (selectedItem != null)
                {
                    this.locationsListView.Items.Remove(selectedItem);
                    LocationContainer selectedLocation = selectedItem.Tag as LocationContainer;
                    if (selectedLocation != null)
                    {
                        selectedLocation.IsActive = false;
                    }
                    this.LocationsHaveChanges = true;
                }
            }
        }

        private void OnDeleteLocationContextMenuItemClick(object sender, EventArgs e)
        {
            this.DeleteSelectedLocation();
        }

        private void OnEditLocationContextMenuItemClick(object sender, EventArgs e)
        {
            this.EditLiocation();
        }

        private void OnAddLocationContextMenuItemClick(object sender, EventArgs e)
        {
            this.AddLocation();
        }
        #endregion

        #region designer

        /// <summary>
        /// components owns the context menu, which was created with this.components as its
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Load leads to PrepareContent, and the ambit combo box
        /// gets MaxLength 3 plus its KeyPress and Leave handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.optionTitlelabel = new Label();
            this.locationsListView = new ListView();
            this.descriptionVolumnHeader = new ColumnHeader();
            this.countryColumnHeader = new ColumnHeader();
            this.zipColumnHeader = new ColumnHeader();
            this.cityColumnHeader = new ColumnHeader();
            this.streetColumnHeader = new ColumnHeader();
            this.locationListViewContextMenu = new ContextMenuStrip(this.components);
            this.addLocationContextMenuItem = new ToolStripMenuItem();
            this.editLocationContextMenuItem = new ToolStripMenuItem();
            this.deleteLocationContextMenuItem = new ToolStripMenuItem();
            this.deleteButton = new Button();
            this.editButton = new Button();
            this.useLocationForAllFilterCheckBox = new CheckBox();
            this.ambitLabel = new Label();
            this.ambitComboBox = new ComboBox();
            this.routeDBCheckBox = new CheckBox();
            this.routeGoogleMapsCheckBox = new CheckBox();
            this.routeHeaderLabel = new Label();
            this.newLocationButton = new Button();
            this.locationListViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionTitlelabel
            // 
            this.optionTitlelabel.BackColor = System.Drawing.Color.Silver;
            this.optionTitlelabel.Dock = DockStyle.Top;
            this.optionTitlelabel.Location = new System.Drawing.Point(0, 0);
            this.optionTitlelabel.Name = "optionTitlelabel";
            this.optionTitlelabel.Size = new System.Drawing.Size(513, 20);
            this.optionTitlelabel.TabIndex = 14;
            this.optionTitlelabel.Text = "Eigene Standorte && Routenplanung";
            this.optionTitlelabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // locationsListView
            // 
            this.locationsListView.Columns.AddRange(new ColumnHeader[] {
                this.descriptionVolumnHeader,
                this.countryColumnHeader,
                this.zipColumnHeader,
                this.cityColumnHeader,
                this.streetColumnHeader});
            this.locationsListView.ContextMenuStrip = this.locationListViewContextMenu;
            this.locationsListView.FullRowSelect = true;
            this.locationsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.locationsListView.HideSelection = false;
            this.locationsListView.Location = new System.Drawing.Point(0, 121);
            this.locationsListView.MultiSelect = false;
            this.locationsListView.Name = "locationsListView";
            this.locationsListView.Size = new System.Drawing.Size(513, 192);
            this.locationsListView.TabIndex = 7;
            this.locationsListView.UseCompatibleStateImageBehavior = false;
            this.locationsListView.View = View.Details;
            this.locationsListView.SelectedIndexChanged += new EventHandler(this.OnLocationsListViewSelectedIndexChanged);
            this.locationsListView.DoubleClick += new EventHandler(this.OnLocationsListViewDoubleClick);
            // 
            // descriptionVolumnHeader
            // 
            this.descriptionVolumnHeader.Text = "Bezeichnung";
            this.descriptionVolumnHeader.Width = 120;
            // 
            // countryColumnHeader
            // 
            this.countryColumnHeader.Text = "Land";
            this.countryColumnHeader.Width = 100;
            // 
            // zipColumnHeader
            // 
            this.zipColumnHeader.Text = "PLZ";
            // 
            // cityColumnHeader
            // 
            this.cityColumnHeader.Text = "Ort";
            this.cityColumnHeader.Width = 90;
            // 
            // streetColumnHeader
            // 
            this.streetColumnHeader.Text = "Straße";
            this.streetColumnHeader.Width = 120;
            // 
            // locationListViewContextMenu
            // 
            this.locationListViewContextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.locationListViewContextMenu.Items.AddRange(new ToolStripItem[] {
                this.addLocationContextMenuItem,
                this.editLocationContextMenuItem,
                this.deleteLocationContextMenuItem});
            this.locationListViewContextMenu.Name = "locationListViewContextMenu";
            this.locationListViewContextMenu.Size = new System.Drawing.Size(181, 92);
            // 
            // addLocationContextMenuItem
            // 
            this.addLocationContextMenuItem.Name = "addLocationContextMenuItem";
            this.addLocationContextMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addLocationContextMenuItem.Text = "Hinzufügen";
            this.addLocationContextMenuItem.Click += new EventHandler(this.OnAddLocationContextMenuItemClick);
            // 
            // editLocationContextMenuItem
            // 
            this.editLocationContextMenuItem.Name = "editLocationContextMenuItem";
            this.editLocationContextMenuItem.Size = new System.Drawing.Size(180, 22);
            this.editLocationContextMenuItem.Text = "Ändern";
            this.editLocationContextMenuItem.Click += new EventHandler(this.OnEditLocationContextMenuItemClick);
            // 
            // deleteLocationContextMenuItem
            // 
            this.deleteLocationContextMenuItem.Name = "deleteLocationContextMenuItem";
            this.deleteLocationContextMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteLocationContextMenuItem.Text = "Löschen";
            this.deleteLocationContextMenuItem.Click += new EventHandler(this.OnDeleteLocationContextMenuItemClick);
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(211, 92);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(98, 23);
            this.deleteButton.TabIndex = 6;
            this.deleteButton.Text = "Löschen";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new EventHandler(this.OnDeleteLocationButtonClick);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(107, 92);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(98, 23);
            this.editButton.TabIndex = 5;
            this.editButton.Text = "Ändern";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new EventHandler(this.OnEditLocationButtonClick);
            // 
            // useLocationForAllFilterCheckBox
            // 
            this.useLocationForAllFilterCheckBox.AutoSize = true;
            this.useLocationForAllFilterCheckBox.Location = new System.Drawing.Point(3, 23);
            this.useLocationForAllFilterCheckBox.Name = "useLocationForAllFilterCheckBox";
            this.useLocationForAllFilterCheckBox.Size = new System.Drawing.Size(220, 17);
            this.useLocationForAllFilterCheckBox.TabIndex = 20;
            this.useLocationForAllFilterCheckBox.Text = "Standorte für alle Filter anwenden";
            this.useLocationForAllFilterCheckBox.UseVisualStyleBackColor = true;
            this.useLocationForAllFilterCheckBox.CheckedChanged += new EventHandler(this.OnChkStandorteFuerAlleFilterCheckedChanged);
            // 
            // ambitLabel
            // 
            this.ambitLabel.Location = new System.Drawing.Point(23, 46);
            this.ambitLabel.Name = "ambitLabel";
            this.ambitLabel.Size = new System.Drawing.Size(112, 21);
            this.ambitLabel.TabIndex = 21;
            this.ambitLabel.Text = "Standard-Umkreis";
            this.ambitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ambitComboBox
            // 
            this.ambitComboBox.FormattingEnabled = true;
            this.ambitComboBox.Location = new System.Drawing.Point(141, 46);
            this.ambitComboBox.MaxLength = 3;
            this.ambitComboBox.Name = "ambitComboBox";
            this.ambitComboBox.Size = new System.Drawing.Size(86, 21);
            this.ambitComboBox.TabIndex = 0;
            this.ambitComboBox.KeyPress += new KeyPressEventHandler(this.OnAmbitComboBoxKeyPress);
            this.ambitComboBox.Leave += new EventHandler(this.OnAmbitComboBoxLeave);
            // 
            // routeDBCheckBox
            // 
            this.routeDBCheckBox.AutoSize = true;
            this.routeDBCheckBox.Location = new System.Drawing.Point(3, 365);
            this.routeDBCheckBox.Name = "routeDBCheckBox";
            this.routeDBCheckBox.Size = new System.Drawing.Size(112, 17);
            this.routeDBCheckBox.TabIndex = 0;
            this.routeDBCheckBox.Text = "Deutsche Bahn";
            this.routeDBCheckBox.UseVisualStyleBackColor = true;
            this.routeDBCheckBox.CheckedChanged += new EventHandler(this.OnRouteDBCheckBoxCheckedChanged);
            // 
            // routeGoogleMapsCheckBox
            // 
            this.routeGoogleMapsCheckBox.AutoSize = true;
            this.routeGoogleMapsCheckBox.Location = new System.Drawing.Point(3, 342);
            this.routeGoogleMapsCheckBox.Name = "routeGoogleMapsCheckBox";
            this.routeGoogleMapsCheckBox.Size = new System.Drawing.Size(99, 17);
            this.routeGoogleMapsCheckBox.TabIndex = 1;
            this.routeGoogleMapsCheckBox.Text = "Google Maps";
            this.routeGoogleMapsCheckBox.UseVisualStyleBackColor = true;
            this.routeGoogleMapsCheckBox.CheckedChanged += new EventHandler(this.OnRouteGoogleMapsCheckBoxCheckedChanged);
            // 
            // routeHeaderLabel
            // 
            this.routeHeaderLabel.Location = new System.Drawing.Point(0, 316);
            this.routeHeaderLabel.Name = "routeHeaderLabel";
            this.routeHeaderLabel.Size = new System.Drawing.Size(144, 23);
            this.routeHeaderLabel.TabIndex = 25;
            this.routeHeaderLabel.Text = "Routenplanung";
            this.routeHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // newLocationButton
            // 
            this.newLocationButton.Location = new System.Drawing.Point(3, 92);
            this.newLocationButton.Name = "newLocationButton";
            this.newLocationButton.Size = new System.Drawing.Size(98, 23);
            this.newLocationButton.TabIndex = 26;
            this.newLocationButton.Text = "Neu";
            this.newLocationButton.UseVisualStyleBackColor = true;
            this.newLocationButton.Click += new EventHandler(this.OnAddLocationButtonClick);
            // 
            // OptionenEigeneStandorteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.newLocationButton);
            this.Controls.Add(this.routeHeaderLabel);
            this.Controls.Add(this.routeGoogleMapsCheckBox);
            this.Controls.Add(this.optionTitlelabel);
            this.Controls.Add(this.useLocationForAllFilterCheckBox);
            this.Controls.Add(this.routeDBCheckBox);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.ambitLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.ambitComboBox);
            this.Controls.Add(this.locationsListView);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionenEigeneStandorteControl";
            this.Size = new System.Drawing.Size(513, 417);
            this.Load += new EventHandler(this.OnOptionenEigeneStandorteControlLoad);
            this.locationListViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
