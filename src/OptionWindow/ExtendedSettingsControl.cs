/*
 * Holds six on/off options for a settings page in public properties and mirrors them into check
 * boxes. The caller sets the properties before the control loads. The Load handler copies them
 * into the boxes, and each CheckedChanged handler copies its box's state back to its property, so
 * the caller reads the properties afterward to get the user's choices. Nothing here stores the
 * values anywhere else.
 */
using Carbon.Configs;
using System;
using System.Windows.Forms;

namespace Carbon.OptionWindow
{
    public partial class ExtendedSettingsControl : UserControl
    {
        public bool MobileOverSpider { get; set; }

        public bool MobileOverAlternate { get; set; }

        public bool EbayKleinanzeigenOverSpider { get; set; }

        public bool EbayKleinanzeigenOverAlternate { get; set; }

        public bool ShowVehiclesCounter { get; set; }

        public bool PrioritizeMobileBackUpSpiderHost { get; set; }

        /// <summary>
        /// Colors the headline from the app theme, attaches a tooltip to the backup-route box and
        /// disables the Kleinanzeigen controls.
        /// </summary>
        public ExtendedSettingsControl()
        {
            InitializeComponent();

            headlineLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
            headlineLabel.ForeColor = AppsColorTheme.LabelTextColor;
            ToolTip aTip = new ToolTip();
            aTip.AutoPopDelay = 10000;
            aTip.InitialDelay = 1000;
            aTip.ReshowDelay = 500;
            aTip.ShowAlways = true;
            aTip.SetToolTip(CB_PriroritizeBackupMobileHost, "Verzögerter Bezug, Aber es werden Inseratswiederhohlungen die älter als 24Std sind, erhalten");

            // With these boxes disabled, the user cannot change the two Kleinanzeigen properties,
            // but Load still shows their stored values.
            useEbayKleinanzeigenServerCheckBox.Enabled = false;
            useEbayKleinanzeigenAlternateCheckBox.Enabled = false;
            ebayLabel.Enabled = false;
        }

        /// <summary>
        /// Properties set after this event are not shown in the boxes. A Checked assignment that
        /// changes a box raises its CheckedChanged handler, which writes the same value back.
        /// </summary>
        private void OnExtendedSettingsControlLoad(object sender, EventArgs e)
        {
            useMobileServerCheckBox.Checked = MobileOverSpider;
            useMobileAlternateCheckBox.Checked = MobileOverAlternate;
            useEbayKleinanzeigenServerCheckBox.Checked = EbayKleinanzeigenOverSpider;
            useEbayKleinanzeigenAlternateCheckBox.Checked = EbayKleinanzeigenOverAlternate;
            showVehicleCounterCheckBox.Checked = ShowVehiclesCounter;
            CB_PriroritizeBackupMobileHost.Checked = PrioritizeMobileBackUpSpiderHost;
        }

        /// <summary>
        /// This handler and the ones below keep each property equal to its box once the control is
        /// loaded.
        /// </summary>
        private void OnUseMobileServerCheckedChanged(object sender, EventArgs e)
        {
            MobileOverSpider = useMobileServerCheckBox.Checked;
        }

        private void OnUseMobileAlternateCheckedChanged(object sender, EventArgs e)
        {
            MobileOverAlternate = useMobileAlternateCheckBox.Checked;
        }

        private void OnUseEbayKleinanzeigenServerChanged(object sender, EventArgs e)
        {
            EbayKleinanzeigenOverSpider = useEbayKleinanzeigenServerCheckBox.Checked;
        }

        private void OnUseEbayKleinanzeigenAlternateChanged(object sender, EventArgs e)
        {
            EbayKleinanzeigenOverAlternate = useEbayKleinanzeigenAlternateCheckBox.Checked;
        }

        private void OnShowVehicleCounterCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ShowVehiclesCounter = showVehicleCounterCheckBox.Checked;
        }

        private void OnPrioritizeBackupMobileHostCheckedChanged(object sender, EventArgs e)
        {
            PrioritizeMobileBackUpSpiderHost = CB_PriroritizeBackupMobileHost.Checked;
        }
    }
}
