/*
 * Gives a background and border brush pair for each of five price ratings, from very good down to
 * high, plus one pair for vehicles without a rating. The brushes are shared static instances, so a
 * change to one of them shows wherever that brush is used.
 */
using System.Windows.Media;

namespace Carbon.Configs
{
	/// <summary> Colours of the price rating marks in the vehicle details (WPF brushes, read only where a rating is shown). </summary>
	public static class AppsColors
	{
		/// <summary>
		/// Each background is a pale tint and its border a darker shade of the same hue: green for
		/// the three better ratings, orange for increased and red for high.
		/// </summary>
		public static readonly SolidColorBrush VERY_GOOD_PRICE_BACKGROUND = new SolidColorBrush(Color.FromRgb(200, 235, 200));
		public static readonly SolidColorBrush VERY_GOOD_PRICE_BORDER = new SolidColorBrush(Color.FromRgb(0, 120, 0));
		public static readonly SolidColorBrush GOOD_PRICE_BACKGROUND = new SolidColorBrush(Color.FromRgb(220, 240, 210));
		public static readonly SolidColorBrush GOOD_PRICE_BORDER = new SolidColorBrush(Color.FromRgb(60, 160, 60));
		public static readonly SolidColorBrush REASONABLE_PRICE_BACKGROUND = new SolidColorBrush(Color.FromRgb(235, 245, 225));
		public static readonly SolidColorBrush REASONABLE_PRICE_BORDER = new SolidColorBrush(Color.FromRgb(130, 190, 90));
		public static readonly SolidColorBrush INCREASED_PRICE_BACKGROUND = new SolidColorBrush(Color.FromRgb(255, 235, 205));
		public static readonly SolidColorBrush INCREASED_PRICE_BORDER = new SolidColorBrush(Color.FromRgb(230, 140, 30));
		public static readonly SolidColorBrush HIGH_PRICE_BACKGROUND = new SolidColorBrush(Color.FromRgb(255, 215, 215));
		public static readonly SolidColorBrush HIGH_PRICE_BORDER = new SolidColorBrush(Color.FromRgb(200, 30, 30));
		/// <summary>
		/// A neutral grey pair, so an unrated vehicle still gets a mark that matches the rated ones
		/// in shape.
		/// </summary>
		public static readonly SolidColorBrush NO_RATING_BACKGROUND = new SolidColorBrush(Color.FromRgb(235, 235, 235));
		public static readonly SolidColorBrush NO_RATING_BORDER = new SolidColorBrush(Color.FromRgb(150, 150, 150));
	}
}
