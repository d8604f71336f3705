using System.Drawing;

namespace Carbon.Configs
{
	/// <summary> The colours of the program's windows. </summary>
	public static class AppsColorTheme
	{
		public static readonly Color WindowBackgroundColor = Color.FromArgb(240, 240, 240);
		public static readonly Color LabelBackgroundColor = Color.FromArgb(70, 90, 120);
		public static readonly Color LabelTextColor = Color.White;
	}
}
