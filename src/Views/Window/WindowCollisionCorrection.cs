using System.Drawing;
using System.Windows.Forms;

namespace Carbon.Views.Window
{
	/// <summary>
	/// Keeps a window inside the working area of the screen that shows the reference control.
	/// </summary>
	public static class WindowCollisionCorrection
	{
		public static void CorrectBounds(Form window, Control reference)
		{
			Rectangle area = Screen.FromControl(reference).WorkingArea;
			Rectangle bounds = window.Bounds;
			if (window.WindowState != FormWindowState.Normal || area.Contains(bounds))
			{
				return;
			}
			window.Bounds = Correct(bounds, area);
		}

		/// <summary>The bounds moved (and, if larger, shrunk) into the area.</summary>
		public static Rectangle Correct(Rectangle bounds, Rectangle area)
		{
			int width = System.Math.Min(bounds.Width, area.Width);
			int height = System.Math.Min(bounds.Height, area.Height);
			int x = System.Math.Max(area.Left, System.Math.Min(bounds.X, area.Right - width));
			int y = System.Math.Max(area.Top, System.Math.Min(bounds.Y, area.Bottom - height));
			return new Rectangle(x, y, width, height);
		}
	}
}
