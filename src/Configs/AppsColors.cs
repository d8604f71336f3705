using System.Drawing;

namespace Carbon.Configs
{
	/// <summary> Colours of the price rating marks in the vehicle details. </summary>
	public static class AppsColors
	{
		public static readonly SolidBrush VERY_GOOD_PRICE_BACKGROUND = new SolidBrush(Color.FromArgb(200, 235, 200));
		public static readonly SolidBrush VERY_GOOD_PRICE_BORDER = new SolidBrush(Color.FromArgb(0, 120, 0));
		public static readonly SolidBrush GOOD_PRICE_BACKGROUND = new SolidBrush(Color.FromArgb(220, 240, 210));
		public static readonly SolidBrush GOOD_PRICE_BORDER = new SolidBrush(Color.FromArgb(60, 160, 60));
		public static readonly SolidBrush REASONABLE_PRICE_BACKGROUND = new SolidBrush(Color.FromArgb(235, 245, 225));
		public static readonly SolidBrush REASONABLE_PRICE_BORDER = new SolidBrush(Color.FromArgb(130, 190, 90));
		public static readonly SolidBrush INCREASED_PRICE_BACKGROUND = new SolidBrush(Color.FromArgb(255, 235, 205));
		public static readonly SolidBrush INCREASED_PRICE_BORDER = new SolidBrush(Color.FromArgb(230, 140, 30));
		public static readonly SolidBrush HIGH_PRICE_BACKGROUND = new SolidBrush(Color.FromArgb(255, 215, 215));
		public static readonly SolidBrush HIGH_PRICE_BORDER = new SolidBrush(Color.FromArgb(200, 30, 30));
		public static readonly SolidBrush NO_RATING_BACKGROUND = new SolidBrush(Color.FromArgb(235, 235, 235));
		public static readonly SolidBrush NO_RATING_BORDER = new SolidBrush(Color.FromArgb(150, 150, 150));
	}
}
