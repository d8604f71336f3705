/*
 * Exposes two socket-logging flags as properties that the caller sets before the control loads;
 * OnLoad copies them into the check boxes, and each CheckedChanged handler writes its box's state
 * back into the matching property.
 */
using System;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.OptionWindow
{
    public partial class OptionenLoggingControl : UserControl
    {
        public bool LogSocketsConnection { get; set; }
        public bool LogSocketsVehicleThroughput { get; set; }

        public OptionenLoggingControl()
        {
            InitializeComponent();
            headlineLabel.BackColor = AppsColorTheme.LabelBackgroundColor;
            headlineLabel.ForeColor = AppsColorTheme.LabelTextColor;
        }

        /// <summary>
        /// Load runs before the control is first shown, so values set after that are not copied
        /// into the boxes.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            logSocketsConnectionCheckBox.Checked = LogSocketsConnection;
            logSocketsVehicleThroughputCheckBox.Checked = LogSocketsVehicleThroughput;
        }

        private void OnCheckChangedLogSocketsConnection(object sender, EventArgs e)
        {
            LogSocketsConnection = logSocketsConnectionCheckBox.Checked;
        }

        private void OnCheckChangedLogSocketsVehicleThroughput(object sender, EventArgs e)
        {
            LogSocketsVehicleThroughput = logSocketsVehicleThroughputCheckBox.Checked;
        }
    }
}
