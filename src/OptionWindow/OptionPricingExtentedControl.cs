/*
 * Holds extended pricing and margin-display settings as plain properties and mirrors them into the
 * designer's check boxes and text boxes. The caller sets the properties before the control is
 * first loaded. The Load handler then copies them into the controls, and each CheckedChanged or
 * TextChanged handler writes the control's current state back into its property, so the caller
 * reads the edited values from the same properties afterwards. Numeric settings use 0 to mean "not
 * set", which shows as an empty text box and becomes 0 again when the box is cleared.
 */
using System;
using System.Windows.Forms;

namespace Carbon.OptionWindow
{
    public partial class OptionPricingExtentedControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Auto-properties with no validation; they are the only state shared between the caller
        /// and the controls, and they change live while the user edits.
        /// </summary>
        public bool IncludeFeaturesForPricing { get; set; }
        public bool LogPricingActions { get; set; }
        public bool ShowPriceMarginInsteadPriceProposalInLists { get; set; }
        public bool ShowPriceMarginInsteadPriceProposalInDetails { get; set; }
        public bool ShowPriceProposalInPricingResultWindow { get; set; }
        public bool HideNegativeMarginValue { get; set; }
        public bool UseMargingDisplayLimit { get; set; }
        /// <summary>
        /// The margin limits and thresholds hold whatever int their text box last parsed, negative
        /// values included.
        /// </summary>
        public int MargingDisplayLimitMin { get; set; }
        public int MargingDisplayLimitMax { get; set; }
        public int MargingDisplayThresholdNegative { get; set; }
        public int MargingDisplayThresholdPositive { get; set; }
        public bool OnlyPrivateWhenMakeModelMissing { get; set; }
        /// <summary>
        /// The text box handler stores only 0 or a positive value here; a caller setting the
        /// property directly is not limited.
        /// </summary>
        public int LittleMargingDisplayThreshold { get; set; }

        #endregion

        public OptionPricingExtentedControl()
        {
            InitializeComponent();
            // Theme colours replace the designer's Silver background and must come after
            // InitializeComponent, because LabelPricing only exists once it has run.
            LabelPricing.BackColor = Carbon.Configs.AppsColorTheme.LabelBackgroundColor;
            LabelPricing.ForeColor = Carbon.Configs.AppsColorTheme.LabelTextColor;
        }

        private void OptionPricingExtentedControlLoad(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged when the value differs, and the handler writes
            // the same value back, so loading leaves the properties as they were.
            logPricingCheckBox.Checked = LogPricingActions;
            includeFeaturesForPricingCheckBox.Checked = IncludeFeaturesForPricing;
            onlyPrivateWhenMakeModelMissingCheckBox.Checked = OnlyPrivateWhenMakeModelMissing;
            showPriceMargingInListCheckBox.Checked = ShowPriceMarginInsteadPriceProposalInLists;
            showPriceMargingInDetailsCheckBox.Checked = ShowPriceMarginInsteadPriceProposalInDetails;
            showPriceProposalInPricingResultWindowCheckBox.Checked = ShowPriceProposalInPricingResultWindow;
            useMargingDisplayLimitCheckBox.Checked = UseMargingDisplayLimit;
            hideNegativeMarginCheckBox.Checked = HideNegativeMarginValue;
            // Zero is skipped so the box stays empty instead of showing 0; assigning Text raises
            // TextChanged, which parses it back, e.g. -250 becomes "-250" and then -250 again.
            if (MargingDisplayLimitMin != 0)
            {
                margingDisplayLimitMinTextBox.Text = MargingDisplayLimitMin.ToString();
            }
            if (MargingDisplayThresholdNegative != 0)
            {
                negativeThresholdTextbox.Text = MargingDisplayThresholdNegative.ToString();
            }
            if (MargingDisplayLimitMax != 0)
            {
                margingDisplayLimitMaxTextBox.Text = MargingDisplayLimitMax.ToString();
            }
            if (MargingDisplayThresholdPositive != 0)
            {
                positiveThresholdTextbox.Text = MargingDisplayThresholdPositive.ToString();
            }
            if (LittleMargingDisplayThreshold != 0)
            {
                littleMargingDisplayThresholdTextBox.Text = LittleMargingDisplayThreshold.ToString();
            }
        }

        private void OnLogPricingCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            LogPricingActions = logPricingCheckBox.Checked;
        }

        private void OnIncludeFeaturesForPricingCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            IncludeFeaturesForPricing = includeFeaturesForPricingCheckBox.Checked;
        }

        private void OnShowPriceMarginInListCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ShowPriceMarginInsteadPriceProposalInLists = showPriceMargingInListCheckBox.Checked;
        }

        private void OnShowPriceMargingInDetailsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ShowPriceMarginInsteadPriceProposalInDetails = showPriceMargingInDetailsCheckBox.Checked;
        }

        private void OnShowPriceProposalInPricingResultWindowCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ShowPriceProposalInPricingResultWindow = showPriceProposalInPricingResultWindowCheckBox.Checked;
        }

        private void OnUseMargingDisplayLimitCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            UseMargingDisplayLimit = useMargingDisplayLimitCheckBox.Checked;
        }

        private void OnMargingDisplayLimitMinTextBoxTextChanged(object sender, EventArgs e)
        {
            var txt = margingDisplayLimitMinTextBox.Text;
            // Empty text resets to 0, matching the empty display that Load uses for 0.
            if (string.IsNullOrEmpty(txt))
            {
                MargingDisplayLimitMin = 0;
                return;
            }
            var value = 0;
            // If parsing fails, as with "12a", a lone "-" or a number beyond the Int32 range, the
            // property keeps its previous value rather than taking 0.
            if (int.TryParse(txt, out value))
            {
                MargingDisplayLimitMin = value;
            }
        }

        private void OnMargingDisplayLimitMaxTextBoxTextChanged(object sender, EventArgs e)
        {
            // Same parse rules as the minimum handler: empty gives 0, unparsable text changes
            // nothing.
            var txt = margingDisplayLimitMaxTextBox.Text;
            if (string.IsNullOrEmpty(txt))
            {
                MargingDisplayLimitMax = 0;
                return;
            }
            var value = 0;
            if (int.TryParse(txt, out value))
            {
                MargingDisplayLimitMax = value;
            }
        }

        private void OnNegativeThresholdTextboxTextChanged(object sender, EventArgs e)
        {
            // Same parse rules as the minimum handler; negative input such as "-100" is stored as
            // is.
            var txt = negativeThresholdTextbox.Text;
            if (string.IsNullOrEmpty(txt))
            {
                MargingDisplayThresholdNegative = 0;
                return;
            }
            var value = 0;
            if (int.TryParse(txt, out value))
            {
                MargingDisplayThresholdNegative = value;
            }
        }

        private void OnPositiveThresholdTextboxTextChanged(object sender, EventArgs e)
        {
            // Same parse rules as the minimum handler, applied to the positive threshold.
            var txt = positiveThresholdTextbox.Text;
            if (string.IsNullOrEmpty(txt))
            {
                MargingDisplayThresholdPositive = 0;
                return;
            }
            var value = 0;
            if (int.TryParse(txt, out value))
            {
                MargingDisplayThresholdPositive = value;
            }
        }

        private void OnOnlyPrivateWhenMakeModelMissingCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            OnlyPrivateWhenMakeModelMissing = onlyPrivateWhenMakeModelMissingCheckBox.Checked;
        }

        private void OnHideNegativeMarginCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            HideNegativeMarginValue = hideNegativeMarginCheckBox.Checked;
        }

        private void OnlittleMargingDisplayThresholdTextBox_TextChanged(object sender, EventArgs e)
        {
            // This box is a plain TextBox rather than a numeric one, so any text can arrive here;
            // only text that parses as an int changes the setting.
            var txt = littleMargingDisplayThresholdTextBox.Text;
            if (string.IsNullOrEmpty(txt))
            {
                LittleMargingDisplayThreshold = 0;
                return;
            }
            var value = 0;
            if (int.TryParse(txt, out value))
            {
                // Zero and negative values collapse to 0, e.g. "-5" stores 0 and "30" stores 30.
                if (value > 0)
                {
                    LittleMargingDisplayThreshold = value;
                }
                else
                {
                    LittleMargingDisplayThreshold = 0;
                }                
            }
        }
    }
}
