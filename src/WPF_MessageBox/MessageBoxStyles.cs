/*
 * Icon and button choices for the message box; None leaves the title unchanged.
 */
namespace Carbon.WPF_MessageBox
{
	public enum MessageIconStyle
	{
		None,
		Information,
		Question,
		Warning,
		Error
	}

	public enum MessageBoxButtonStyle
	{
		Ok,
		OkCancel,
		YesNo
	}
}
