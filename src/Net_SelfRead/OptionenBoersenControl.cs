/*
 * Mirrors boolean exchange-reading options between public properties and checkboxes. A host sets
 * the properties before the control loads. On Load they are copied into the checkboxes once, and
 * after that each CheckedChanged handler writes its box's new state back to the matching property.
 * Properties changed after Load are not pushed to the boxes.
 */
using System;
using System.Windows.Forms;

namespace Carbon.Net_SelfRead
{
    public partial class OptionenBoersenControl : UserControl
    {
        public bool RunAutoscout { get; set; }
        public bool RunMobile { get; set; }
        public bool RunKlebay { get; set; }

        public bool AllVehiclesAreNewAdvertisedKlebay { get; set; }

        public bool ReadOnlyGermanVehicles { get; set; }
        public bool ReadOnlyNewVehicles { get; set; }
        public bool IsFilterForBCAActive { get; set; }
        public bool IgnoreWhenMissingPhoneNumber { get; set; }

        public OptionenBoersenControl()
        {
            InitializeComponent();

            // Hiding these boxes does not clear their values, so RunKlebay and
            // AllVehiclesAreNewAdvertisedKlebay still carry whatever the host set.
            runKlebayCheckbox.Visible = VO.Classes.PluginManager.HasEbayKleinanzeigen;
            allVehiclesAreNewAdvertisedKlebayCheckBox.Visible = VO.Classes.PluginManager.HasEbayKleinanzeigen;
            LabelBoersen.BackColor = Carbon.Configs.AppsColorTheme.LabelBackgroundColor;
            LabelBoersen.ForeColor = Carbon.Configs.AppsColorTheme.LabelTextColor;
        }

        /// <summary>
        /// Copying on Load rather than in the constructor means values the host assigns after
        /// construction are still shown.
        /// </summary>
        void OptionenBoersenControlLoad(object sender, EventArgs e)
        {
            InitializeControls();
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes, and the handler then
        /// stores that same value back, so this copy leaves the properties unchanged.
        /// </summary>
        void InitializeControls()
        {
            runAutoscoutCheckbox.Checked = RunAutoscout;
            runMobileCheckbox.Checked = RunMobile;
            runKlebayCheckbox.Checked = RunKlebay;
            allVehiclesAreNewAdvertisedKlebayCheckBox.Checked = AllVehiclesAreNewAdvertisedKlebay;
            IsFilterForBCAActiveCheckBox.Checked = IsFilterForBCAActive;
            // The BCA box always stays hidden but still receives and returns its value.
            IsFilterForBCAActiveCheckBox.Visible = false;
            NurFzDeutschlandCheck.Checked = ReadOnlyGermanVehicles;
            NurFzNeuCheck.Checked = ReadOnlyNewVehicles;
            IgnoreWhenMissingPhoneNumberCheck.Checked = IgnoreWhenMissingPhoneNumber;
        }

        void OnRunAutoscoutCheckedChanged(object sender, EventArgs e)
        {
            RunAutoscout = runAutoscoutCheckbox.Checked;
        }

        void OnRunMobileCheckedChanged(object sender, EventArgs e)
        {
            RunMobile = runMobileCheckbox.Checked;
        }

        void OnRunKlebayCheckedChanged(object sender, EventArgs e)
        {
            RunKlebay = runKlebayCheckbox.Checked;
        }

        void OnNurFzDeutschlandCheckedChanged(object sender, EventArgs e)
        {
            ReadOnlyGermanVehicles = NurFzDeutschlandCheck.Checked;
        }

        void OnNurFzNeuCheckedChanged(object sender, EventArgs e)
        {
            ReadOnlyNewVehicles = NurFzNeuCheck.Checked;
        }

        void OnIgnoreWhenMissingPhoneNumberCheckedChanged(object sender, EventArgs e)
        {
            IgnoreWhenMissingPhoneNumber = IgnoreWhenMissingPhoneNumberCheck.Checked;
        }

        void OnAllVehiclesAreNewAdvertisedKlebayCheckedChanged(object sender, EventArgs e)
        {
            AllVehiclesAreNewAdvertisedKlebay = allVehiclesAreNewAdvertisedKlebayCheckBox.Checked;
        }

        void OnIsFilterForBCAActiveCheckedChanged(object sender, EventArgs e)
        {
            IsFilterForBCAActive = IsFilterForBCAActiveCheckBox.Checked;
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, not from a finalizer,
        /// before the base class releases the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
