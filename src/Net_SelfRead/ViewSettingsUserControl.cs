/*
 * Shows view options as check boxes and radio buttons and exposes each option as a bool property
 * for the host to read and write. Most properties read and write a control's Checked state
 * directly, so they are current at any time. Four are plain auto-properties. UpdateView copies
 * them into the controls once, on Load, and CheckedChanged handlers keep them in step after that.
 * The radio-button handlers are hooked only after that copy, so the initial load does not feed
 * back into the properties. The vehicle details panel and all its controls start hidden.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Threading;

using Carbon.Configs;

namespace Carbon.Net_SelfRead
{
    public class ViewSettingsUserControl : UserControl
    {
        /// <summary>
        /// The order matters: InitializeComponent must create the controls before SetVisibilities
        /// and SetStyle use them.
        /// </summary>
        public ViewSettingsUserControl()
        {
            InitializeComponent();
            SetVisibilities();
            SetStyle();
        }

        #region Public Properties
        public bool ShowQuickBar
        {
            get { return showQuickBarCheckBox.Checked; }
            set { showQuickBarCheckBox.Checked = value; }
        }

        public bool ShowStatusStrip
        {
            get { return showStatusStripCheckBox.Checked; }
            set { showStatusStripCheckBox.Checked = value; }
        }

        /// <summary>
        /// Kept only in the auto-property. Only UpdateView pushes it to the radio buttons, and only
        /// on Load, so a write after Load does not change the display.
        /// </summary>
        public bool ShowAllVehiclesList { get; set; }

        public bool ShowFilterList { get; set; }

        public bool ShowFilterDetails
        {
            get { return showFilterDetailsCheckBox.Checked; }
            set { showFilterDetailsCheckBox.Checked = value; }
        }

        /// <summary>
        /// The check box's CheckedChanged handler sets this value.
        /// </summary>
        public bool ShowBandwidthVolumeInStatusbar { get; set; }

        public bool ShowVehicleDetails
        {
            get { return showVehicleDetailsCheckBox.Checked; }
            set { showVehicleDetailsCheckBox.Checked = value; }
        }

        /// <summary>
        /// True selects the horizontal radio button. False, the default, selects vertical when
        /// UpdateView runs.
        /// </summary>
        public bool IsVehicleDetailsHorizontal { get; set; }

        public bool MarkFeaturesInVehicleDetails
        {
            get { return markFeaturesInVehicleDetailsCheckBox.Checked; }
            set { markFeaturesInVehicleDetailsCheckBox.Checked = value; }
        }

        public bool MarkFreeTextSearchInVehicleDetails
        {
            get { return markFreeTextSearchInVehicleDetailsCheckBox.Checked; }
            set { markFreeTextSearchInVehicleDetailsCheckBox.Checked = value; }
        }

        public bool MarkSellerInVehicleDetails
        {
            get { return markSellerInVehicleDetailsCheckBox.Checked; }
            set { markSellerInVehicleDetailsCheckBox.Checked = value; }
        }

        public bool ScrollWithoutClick
        {
            get { return scrollWithoutClickCheckBox.Checked; }
            set { scrollWithoutClickCheckBox.Checked = value; }
        }

        public bool AutoColorFilter
        {
            get { return autoColorFilterCheckBox.Checked; }
            set { autoColorFilterCheckBox.Checked = value; }
        }
        #endregion

        #region Private Methods
        void SetVisibilities()
        {
            // This also hides every control inside the panel: the orientation buttons, the three
            // marking check boxes and showVehicleDetailsCheckBox.
            vehicleDetailsPanel.Visible = false;
        }

        void SetStyle()
        {
            // The designer sets the label to Silver, and these theme colours replace that value
            // after InitializeComponent.
            viewSettingsDescriptionLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
            viewSettingsDescriptionLabel.ForeColor = AppsColorTheme.LabelTextColor;
        }

        void UpdateView()
        {
            // This raises the check box's handler, which is already wired, and the handler writes
            // the same value back.
            showBandwidthVolumeInStatusbarCheckbox.Checked = ShowBandwidthVolumeInStatusbar;

            // If both flags are true, the second block runs last and the filter list wins. If both
            // are false, neither block runs and the designer default stays checked, which is the
            // "only filtered" button.
            if (ShowAllVehiclesList)
            {
                showAllVehiclesListRadioButton.Checked = true;
                showFilterListRadioButton.Checked = false;
            }

            if (ShowFilterList)
            {
                showAllVehiclesListRadioButton.Checked = false;
                showFilterListRadioButton.Checked = true;
            }

            if (IsVehicleDetailsHorizontal)
            {
                showVehicleDetailsHorizontalRadioButton.Checked = true;
                showVehicleDetailsVerticalRadioButton.Checked = false;
            }
            else
            {
                showVehicleDetailsHorizontalRadioButton.Checked = false;
                showVehicleDetailsVerticalRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Hooked after UpdateView so that checking buttons during the initial copy cannot run
        /// these handlers and overwrite the flags. For example, checking the "all" button unchecks
        /// the "only filtered" button, and its handler would clear both flags.
        /// </summary>
        void HookEvents()
        {
            // These three buttons sit directly on this control and form one group. The orientation
            // buttons sit in vehicleDetailsPanel and form a separate group.
            showOnlyFilteredVehiclesListRadioButton.CheckedChanged += OnShowOnlyFilteredVehiclesListRadioButtonCheckedChanged;
            showAllVehiclesListRadioButton.CheckedChanged += OnShowAllVehiclesListRadioButtonCheckedChanged;
            showFilterListRadioButton.CheckedChanged += OnShowFilterListRadioButtonCheckedChanged;

            showVehicleDetailsHorizontalRadioButton.CheckedChanged += OnShowVehicleDetailsHorizontalRadioButtonCheckedChanged;
            showVehicleDetailsVerticalRadioButton.CheckedChanged += OnShowVehicleDetailsVerticalRadioButtonCheckedChanged;
        }

        /// <summary>
        /// Checks exactly one of the two orientation buttons, from the value the calling handler
        /// has just stored.
        /// </summary>
        void UpdateVehicleDetailsOrientationView(bool isVehicleDetailsHorizontal)
        {
            if (isVehicleDetailsHorizontal)
            {
                showVehicleDetailsHorizontalRadioButton.Checked = true;
                showVehicleDetailsVerticalRadioButton.Checked = false;
            }
            else
            {
                showVehicleDetailsHorizontalRadioButton.Checked = false;
                showVehicleDetailsVerticalRadioButton.Checked = true;
            }
        }
        #endregion

        #region Event Handlers
        void OnViewSettingsUserControlLoad(object sender, EventArgs e)
        {
            // The flags must be applied before the handlers are attached.
            UpdateView();
            HookEvents();
        }

        void OnShowVehicleDetailsHorizontalRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Acts only when this button becomes checked. When the other button is unchecked, its
            // own handler tests Checked and returns without change.
            if (showVehicleDetailsHorizontalRadioButton.Checked)
            {
                IsVehicleDetailsHorizontal = true;
                UpdateVehicleDetailsOrientationView(IsVehicleDetailsHorizontal);
            }
        }

        void OnShowVehicleDetailsVerticalRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            if (showVehicleDetailsVerticalRadioButton.Checked)
            {
                IsVehicleDetailsHorizontal = false;
                UpdateVehicleDetailsOrientationView(IsVehicleDetailsHorizontal);
            }
        }

        /// <summary>
        /// Runs on every CheckedChanged, whether the button was checked or unchecked. Clearing both
        /// flags is how the "only filtered" choice is recorded.
        /// </summary>
        void OnShowOnlyFilteredVehiclesListRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            ShowAllVehiclesList = false;
            ShowFilterList = false;
        }

        /// <summary>
        /// Runs whether the button was checked or unchecked, and always sets these values.
        /// </summary>
        void OnShowAllVehiclesListRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            ShowAllVehiclesList = true;
            ShowFilterList = false;
        }

        void OnShowFilterListRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            ShowAllVehiclesList = false;
            ShowFilterList = true;
        }

        void OnShowBandwidthVolumeInStatusbarCheckedChanged(object sender, EventArgs e)
        {
            // Wired in InitializeComponent, not HookEvents, so it is active from construction
            // onward.
            ShowBandwidthVolumeInStatusbar = showBandwidthVolumeInStatusbarCheckbox.Checked;
        }

        #endregion

        #region UI Controls
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is not null and disposal comes from code
            // (disposing true). The base class still runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and labels every control. SuspendLayout and ResumeLayout batch layout
        /// while the controls are added. Only Load and the bandwidth check box's CheckedChanged are
        /// wired here.
        /// </summary>
        void InitializeComponent()
        {
            viewSettingsDescriptionLabel = new System.Windows.Forms.Label();
            colorDialog = new System.Windows.Forms.ColorDialog();
            showQuickBarCheckBox = new System.Windows.Forms.CheckBox();
            showStatusStripCheckBox = new System.Windows.Forms.CheckBox();
            showFilterDetailsCheckBox = new System.Windows.Forms.CheckBox();
            showAllVehiclesListRadioButton = new System.Windows.Forms.RadioButton();
            showFilterListRadioButton = new System.Windows.Forms.RadioButton();
            showOnlyFilteredVehiclesListRadioButton = new System.Windows.Forms.RadioButton();
            markSellerInVehicleDetailsCheckBox = new System.Windows.Forms.CheckBox();
            markFreeTextSearchInVehicleDetailsCheckBox = new System.Windows.Forms.CheckBox();
            markFeaturesInVehicleDetailsCheckBox = new System.Windows.Forms.CheckBox();
            showVehicleDetailsVerticalRadioButton = new System.Windows.Forms.RadioButton();
            showVehicleDetailsHorizontalRadioButton = new System.Windows.Forms.RadioButton();
            showVehicleDetailsCheckBox = new System.Windows.Forms.CheckBox();
            scrollWithoutClickCheckBox = new System.Windows.Forms.CheckBox();
            vehicleDetailsPanel = new System.Windows.Forms.Panel();
            showBandwidthVolumeInStatusbarCheckbox = new System.Windows.Forms.CheckBox();
            autoColorFilterCheckBox = new System.Windows.Forms.CheckBox();
            vehicleDetailsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // viewSettingsDescriptionLabel
            // 
            viewSettingsDescriptionLabel.BackColor = System.Drawing.Color.Silver;
            viewSettingsDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            viewSettingsDescriptionLabel.Location = new System.Drawing.Point(0, 0);
            viewSettingsDescriptionLabel.Name = "viewSettingsDescriptionLabel";
            viewSettingsDescriptionLabel.Size = new System.Drawing.Size(495, 20);
            viewSettingsDescriptionLabel.TabIndex = 12;
            viewSettingsDescriptionLabel.Text = "Darstellung - Allgemein";
            viewSettingsDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorDialog
            // 
            colorDialog.Color = System.Drawing.Color.Red;
            // 
            // showQuickBarCheckBox
            // 
            showQuickBarCheckBox.AutoSize = true;
            showQuickBarCheckBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showQuickBarCheckBox.Location = new System.Drawing.Point(3, 23);
            showQuickBarCheckBox.Name = "showQuickBarCheckBox";
            showQuickBarCheckBox.Size = new System.Drawing.Size(133, 17);
            showQuickBarCheckBox.TabIndex = 0;
            showQuickBarCheckBox.Text = "QuickBar anzeigen";
            showQuickBarCheckBox.UseVisualStyleBackColor = true;
            // 
            // showStatusStripCheckBox
            // 
            showStatusStripCheckBox.AutoSize = true;
            showStatusStripCheckBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showStatusStripCheckBox.Location = new System.Drawing.Point(3, 46);
            showStatusStripCheckBox.Name = "showStatusStripCheckBox";
            showStatusStripCheckBox.Size = new System.Drawing.Size(147, 17);
            showStatusStripCheckBox.TabIndex = 1;
            showStatusStripCheckBox.Text = "Statusleiste anzeigen";
            showStatusStripCheckBox.UseVisualStyleBackColor = true;
            // 
            // showFilterDetailsCheckBox
            // 
            showFilterDetailsCheckBox.AutoSize = true;
            showFilterDetailsCheckBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showFilterDetailsCheckBox.Location = new System.Drawing.Point(3, 186);
            showFilterDetailsCheckBox.Name = "showFilterDetailsCheckBox";
            showFilterDetailsCheckBox.Size = new System.Drawing.Size(152, 17);
            showFilterDetailsCheckBox.TabIndex = 2;
            showFilterDetailsCheckBox.Text = "Filterdetails aktivieren";
            showFilterDetailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // showAllVehiclesListRadioButton
            // 
            showAllVehiclesListRadioButton.AutoSize = true;
            showAllVehiclesListRadioButton.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showAllVehiclesListRadioButton.Location = new System.Drawing.Point(3, 137);
            showAllVehiclesListRadioButton.Name = "showAllVehiclesListRadioButton";
            showAllVehiclesListRadioButton.Size = new System.Drawing.Size(192, 17);
            showAllVehiclesListRadioButton.TabIndex = 7;
            showAllVehiclesListRadioButton.Text = "Liste alle Fahrzeuge anzeigen";
            showAllVehiclesListRadioButton.UseVisualStyleBackColor = true;
            // 
            // showFilterListRadioButton
            // 
            showFilterListRadioButton.AutoSize = true;
            showFilterListRadioButton.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showFilterListRadioButton.Location = new System.Drawing.Point(3, 159);
            showFilterListRadioButton.Name = "showFilterListRadioButton";
            showFilterListRadioButton.Size = new System.Drawing.Size(210, 17);
            showFilterListRadioButton.TabIndex = 8;
            showFilterListRadioButton.Text = "Liste der Fahrzeugfilter anzeigen";
            showFilterListRadioButton.UseVisualStyleBackColor = true;
            // 
            // showOnlyFilteredVehiclesListRadioButton
            // 
            showOnlyFilteredVehiclesListRadioButton.AutoSize = true;
            showOnlyFilteredVehiclesListRadioButton.Checked = true;
            showOnlyFilteredVehiclesListRadioButton.Location = new System.Drawing.Point(3, 115);
            showOnlyFilteredVehiclesListRadioButton.Name = "showOnlyFilteredVehiclesListRadioButton";
            showOnlyFilteredVehiclesListRadioButton.Size = new System.Drawing.Size(217, 17);
            showOnlyFilteredVehiclesListRadioButton.TabIndex = 20;
            showOnlyFilteredVehiclesListRadioButton.TabStop = true;
            showOnlyFilteredVehiclesListRadioButton.Text = "Nur gefilterte Fahrzeuge anzeigen";
            showOnlyFilteredVehiclesListRadioButton.UseVisualStyleBackColor = true;
            // 
            // markSellerInVehicleDetailsCheckBox
            // 
            markSellerInVehicleDetailsCheckBox.AutoSize = true;
            markSellerInVehicleDetailsCheckBox.Location = new System.Drawing.Point(25, 91);
            markSellerInVehicleDetailsCheckBox.Name = "markSellerInVehicleDetailsCheckBox";
            markSellerInVehicleDetailsCheckBox.Size = new System.Drawing.Size(352, 17);
            markSellerInVehicleDetailsCheckBox.TabIndex = 36;
            markSellerInVehicleDetailsCheckBox.Text = "Händlerdaten des Filter in den Fahrzeugdetails markieren";
            markSellerInVehicleDetailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // markFreeTextSearchInVehicleDetailsCheckBox
            // 
            markFreeTextSearchInVehicleDetailsCheckBox.AutoSize = true;
            markFreeTextSearchInVehicleDetailsCheckBox.Location = new System.Drawing.Point(25, 68);
            markFreeTextSearchInVehicleDetailsCheckBox.Name = "markFreeTextSearchInVehicleDetailsCheckBox";
            markFreeTextSearchInVehicleDetailsCheckBox.Size = new System.Drawing.Size(351, 17);
            markFreeTextSearchInVehicleDetailsCheckBox.TabIndex = 35;
            markFreeTextSearchInVehicleDetailsCheckBox.Text = "Freitextsuche der Filter in den Fahrzeugdetails markieren";
            markFreeTextSearchInVehicleDetailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // markFeaturesInVehicleDetailsCheckBox
            // 
            markFeaturesInVehicleDetailsCheckBox.AutoSize = true;
            markFeaturesInVehicleDetailsCheckBox.Location = new System.Drawing.Point(25, 45);
            markFeaturesInVehicleDetailsCheckBox.Name = "markFeaturesInVehicleDetailsCheckBox";
            markFeaturesInVehicleDetailsCheckBox.Size = new System.Drawing.Size(356, 17);
            markFeaturesInVehicleDetailsCheckBox.TabIndex = 34;
            markFeaturesInVehicleDetailsCheckBox.Text = "Ausstattungen der Filter in den Fahrzeugdetails markieren";
            markFeaturesInVehicleDetailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // showVehicleDetailsVerticalRadioButton
            // 
            showVehicleDetailsVerticalRadioButton.AutoSize = true;
            showVehicleDetailsVerticalRadioButton.Location = new System.Drawing.Point(207, 22);
            showVehicleDetailsVerticalRadioButton.Name = "showVehicleDetailsVerticalRadioButton";
            showVehicleDetailsVerticalRadioButton.Size = new System.Drawing.Size(160, 17);
            showVehicleDetailsVerticalRadioButton.TabIndex = 33;
            showVehicleDetailsVerticalRadioButton.Text = "Fahrzeugdetails vertikal";
            showVehicleDetailsVerticalRadioButton.UseVisualStyleBackColor = true;
            // 
            // showVehicleDetailsHorizontalRadioButton
            // 
            showVehicleDetailsHorizontalRadioButton.AutoSize = true;
            showVehicleDetailsHorizontalRadioButton.Location = new System.Drawing.Point(25, 22);
            showVehicleDetailsHorizontalRadioButton.Name = "showVehicleDetailsHorizontalRadioButton";
            showVehicleDetailsHorizontalRadioButton.Size = new System.Drawing.Size(173, 17);
            showVehicleDetailsHorizontalRadioButton.TabIndex = 32;
            showVehicleDetailsHorizontalRadioButton.Text = "Fahrzeugdetails horizontal";
            showVehicleDetailsHorizontalRadioButton.UseVisualStyleBackColor = true;
            // 
            // showVehicleDetailsCheckBox
            // 
            showVehicleDetailsCheckBox.AutoSize = true;
            showVehicleDetailsCheckBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showVehicleDetailsCheckBox.Location = new System.Drawing.Point(2, 1);
            showVehicleDetailsCheckBox.Name = "showVehicleDetailsCheckBox";
            showVehicleDetailsCheckBox.Size = new System.Drawing.Size(175, 17);
            showVehicleDetailsCheckBox.TabIndex = 31;
            showVehicleDetailsCheckBox.Text = "Fahrzeugdetails aktivieren";
            showVehicleDetailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // scrollWithoutClickCheckBox
            // 
            scrollWithoutClickCheckBox.AutoSize = true;
            scrollWithoutClickCheckBox.Location = new System.Drawing.Point(3, 92);
            scrollWithoutClickCheckBox.Name = "scrollWithoutClickCheckBox";
            scrollWithoutClickCheckBox.Size = new System.Drawing.Size(230, 17);
            scrollWithoutClickCheckBox.TabIndex = 42;
            scrollWithoutClickCheckBox.Text = "Im Hauptfenster ohne Klick scrollen";
            scrollWithoutClickCheckBox.UseVisualStyleBackColor = true;
            // 
            // vehicleDetailsPanel
            // 
            vehicleDetailsPanel.Controls.Add(markSellerInVehicleDetailsCheckBox);
            vehicleDetailsPanel.Controls.Add(markFreeTextSearchInVehicleDetailsCheckBox);
            vehicleDetailsPanel.Controls.Add(markFeaturesInVehicleDetailsCheckBox);
            vehicleDetailsPanel.Controls.Add(showVehicleDetailsVerticalRadioButton);
            vehicleDetailsPanel.Controls.Add(showVehicleDetailsHorizontalRadioButton);
            vehicleDetailsPanel.Controls.Add(showVehicleDetailsCheckBox);
            vehicleDetailsPanel.Location = new System.Drawing.Point(1, 232);
            vehicleDetailsPanel.Name = "vehicleDetailsPanel";
            vehicleDetailsPanel.Size = new System.Drawing.Size(384, 114);
            vehicleDetailsPanel.TabIndex = 31;
            // 
            // showBandwidthVolumeInStatusbarCheckbox
            // 
            showBandwidthVolumeInStatusbarCheckbox.AutoSize = true;
            showBandwidthVolumeInStatusbarCheckbox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            showBandwidthVolumeInStatusbarCheckbox.Location = new System.Drawing.Point(3, 69);
            showBandwidthVolumeInStatusbarCheckbox.Name = "showBandwidthVolumeInStatusbar";
            showBandwidthVolumeInStatusbarCheckbox.Size = new System.Drawing.Size(271, 17);
            showBandwidthVolumeInStatusbarCheckbox.TabIndex = 43;
            showBandwidthVolumeInStatusbarCheckbox.Text = "Datenvolumen in der Statusleiste anzeigen";
            showBandwidthVolumeInStatusbarCheckbox.UseVisualStyleBackColor = true;
            showBandwidthVolumeInStatusbarCheckbox.CheckedChanged += OnShowBandwidthVolumeInStatusbarCheckedChanged;
            // 
            // autoColorFilterCheckBox
            // 
            autoColorFilterCheckBox.AutoSize = true;
            autoColorFilterCheckBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            autoColorFilterCheckBox.Location = new System.Drawing.Point(3, 209);
            autoColorFilterCheckBox.Name = "autoColorFilterCheckBox";
            autoColorFilterCheckBox.Size = new System.Drawing.Size(235, 17);
            autoColorFilterCheckBox.TabIndex = 44;
            autoColorFilterCheckBox.Text = "Filter und Treffer automatisch färben";
            autoColorFilterCheckBox.UseVisualStyleBackColor = true;
            // 
            // ViewSettingsUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(autoColorFilterCheckBox);
            Controls.Add(showBandwidthVolumeInStatusbarCheckbox);
            Controls.Add(scrollWithoutClickCheckBox);
            Controls.Add(vehicleDetailsPanel);
            Controls.Add(showOnlyFilteredVehiclesListRadioButton);
            Controls.Add(viewSettingsDescriptionLabel);
            Controls.Add(showFilterListRadioButton);
            Controls.Add(showAllVehiclesListRadioButton);
            Controls.Add(showFilterDetailsCheckBox);
            Controls.Add(showStatusStripCheckBox);
            Controls.Add(showQuickBarCheckBox);
            Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Name = "ViewSettingsUserControl";
            Size = new System.Drawing.Size(495, 517);
            Load += OnViewSettingsUserControlLoad;
            vehicleDetailsPanel.ResumeLayout(false);
            vehicleDetailsPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label viewSettingsDescriptionLabel;

        /// <summary>
        /// Created with Red as its colour but not added to Controls.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialog;

        private System.Windows.Forms.CheckBox showQuickBarCheckBox;
        private System.Windows.Forms.CheckBox showStatusStripCheckBox;
        private System.Windows.Forms.CheckBox showFilterDetailsCheckBox;
        private System.Windows.Forms.RadioButton showAllVehiclesListRadioButton;
        private System.Windows.Forms.RadioButton showFilterListRadioButton;
        private System.Windows.Forms.RadioButton showOnlyFilteredVehiclesListRadioButton;
        private System.Windows.Forms.CheckBox markSellerInVehicleDetailsCheckBox;
        private System.Windows.Forms.CheckBox markFreeTextSearchInVehicleDetailsCheckBox;
        private System.Windows.Forms.CheckBox markFeaturesInVehicleDetailsCheckBox;
        private System.Windows.Forms.RadioButton showVehicleDetailsVerticalRadioButton;
        private System.Windows.Forms.RadioButton showVehicleDetailsHorizontalRadioButton;
        private System.Windows.Forms.CheckBox showVehicleDetailsCheckBox;
        private System.Windows.Forms.CheckBox scrollWithoutClickCheckBox;
        /// <summary>
        /// Public, unlike the other controls, so code outside this class can reach the panel that
        /// SetVisibilities hides.
        /// </summary>
        public System.Windows.Forms.Panel vehicleDetailsPanel;
        /// <summary>
        /// Its control Name is "showBandwidthVolumeInStatusbar", without the Checkbox suffix, so a
        /// lookup by name must use that string.
        /// </summary>
        private System.Windows.Forms.CheckBox showBandwidthVolumeInStatusbarCheckbox;
        private System.Windows.Forms.CheckBox autoColorFilterCheckBox;
        #endregion
    }
}
