using System.Windows.Forms;

namespace Carbon.Interfaces
{
	/// <summary>
	/// A settings page that shows the columns of a vehicle list; ColumnsSettingsController gives it its behaviour.
	/// </summary>
	public interface IColumnsSettingsControl
	{
		Button ApplyToFilteredVehiclesButton { get; }
		ListView ColumnsListView { get; }
		RadioButton LongTimeFormatRadioButton { get; }
		RadioButton ShortTimeFormatRadioButton { get; }
		Button ChangeFontButton { get; }
		Button PositionIncreaseButton { get; }
		Button PositionDecreaseButton { get; }
		Button DefaultButton { get; }
		Label FontDescriptionLabel { get; }
		NumericUpDown WidthNumericUpDown { get; }
		Label SettingsDescriptionLabel { get; }
	}
}
