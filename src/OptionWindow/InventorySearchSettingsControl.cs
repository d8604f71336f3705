/*
 * Shows two inventory settings from the static AppsConfig and writes each edit straight back to
 * it, with no separate save step.
 */
using Carbon.Configs;
using Carbon.Logger;
using System.Windows.Forms;

namespace Carbon.OptionWindow
{
    public partial class InventorySearchSettingsControl : UserControl
    {
        public InventorySearchSettingsControl()
        {
            InitializeComponent();
            // This handler is attached before the text is set, so filling the box normally runs it
            // once and stores the same value. The check box handler is attached after Checked is
            // set, so its initial state writes nothing.
            VehiclePerFilterNumberTextBox.TextChanged += OnVehiclePerFilterNumberTextBoxTextChanged;
            VehiclePerFilterNumberTextBox.Text = AppsConfig.MaxInventoryFilteredVehiclesForInterfaceVehicles.ToString();
            IsVehicleReloadActiveCheckBox.Checked = AppsConfig.IsReadInventoryActiveOnStart;
            IsVehicleReloadActiveCheckBox.CheckedChanged += IsVehicleReloadActiveCheckBox_CheckedChanged;
        }

        private void IsVehicleReloadActiveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (sender is CheckBox box)
            {
                AppsConfig.IsReadInventoryActiveOnStart = box.Checked;
            }
        }

        private void OnVehiclePerFilterNumberTextBoxTextChanged(object sender, System.EventArgs e)
        {
            // Only values of zero or more are stored: "-5" is ignored without a log entry, and
            // text that does not parse, such as an empty box, is logged. In both cases the config
            // keeps its old value.
            if (int.TryParse(VehiclePerFilterNumberTextBox.Text, out int result))
            {
                if (result >= 0)
                {
                    AppsConfig.MaxInventoryFilteredVehiclesForInterfaceVehicles = result;
                }
            }
            else
            {
                ErrorLogging.GetInstance().WriteLogMessage("InventorySearchSettingsControl, OnVehiclePerFilterNumberTextBoxTextChanged", "textparsen schlug fehl");
            }
        }
    }
}
