using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.Views.CustomControls
{
	/// <summary>
	/// Flat colours for the main menu and the context menus: window background for the bars, white
	/// drop-downs and a light grey for the selected or pressed item.
	/// </summary>
	public class MainFormColorTable : ProfessionalColorTable
	{
		private static readonly Color Selected = Color.FromArgb(255, 221, 221, 221);
		private static readonly Color Border = Color.FromArgb(255, 189, 189, 189);

		public override Color MenuStripGradientBegin { get { return AppsColorTheme.WindowBackgroundColor; } }
		public override Color MenuStripGradientEnd { get { return AppsColorTheme.WindowBackgroundColor; } }
		public override Color ToolStripDropDownBackground { get { return Color.White; } }
		public override Color ImageMarginGradientBegin { get { return Color.White; } }
		public override Color ImageMarginGradientMiddle { get { return Color.White; } }
		public override Color ImageMarginGradientEnd { get { return Color.White; } }
		public override Color MenuBorder { get { return Border; } }
		public override Color MenuItemBorder { get { return Border; } }
		public override Color MenuItemSelected { get { return Selected; } }
		public override Color MenuItemSelectedGradientBegin { get { return Selected; } }
		public override Color MenuItemSelectedGradientEnd { get { return Selected; } }
		public override Color MenuItemPressedGradientBegin { get { return Selected; } }
		public override Color MenuItemPressedGradientMiddle { get { return Selected; } }
		public override Color MenuItemPressedGradientEnd { get { return Selected; } }
		public override Color SeparatorDark { get { return Border; } }
		public override Color CheckBackground { get { return Selected; } }
		public override Color CheckSelectedBackground { get { return Selected; } }
		public override Color CheckPressedBackground { get { return Selected; } }
	}
}
