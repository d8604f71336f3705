using System;
using System.Drawing;

namespace Carbon.Helpers
{
	/// <summary>
	/// Light random colours for list rows, so black text stays readable.
	/// </summary>
	public static class RandomColorGenerator
	{
		private static readonly Random random = new Random();

		public static Color GetRandomColor()
		{
			lock (random)
			{
				return Color.FromArgb(255, random.Next(128, 256), random.Next(128, 256), random.Next(128, 256));
			}
		}
	}
}
