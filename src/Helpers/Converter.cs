using System;
using System.Drawing;
using System.Globalization;

namespace Carbon.Helpers
{
	public static class Converter
	{
		/// <summary> "#RRGGBB", or "#AARRGGBB" for a colour that is not opaque. </summary>
		public static string ColorToHexString(Color color)
		{
			return color.A == 255
				? string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B)
				: string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
		}

		/// <summary> Reads "#RRGGBB" / "#AARRGGBB" (with or without '#') or a colour name. </summary>
		public static Color ColorFromHexString(string text)
		{
			string hex = (text ?? string.Empty).Trim().TrimStart('#');
			int value;
			if ((hex.Length == 6 || hex.Length == 8) && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
			{
				return Color.FromArgb(hex.Length == 6 ? unchecked((int)0xFF000000) | value : value);
			}
			Color named = Color.FromName(text.Trim());
			if (!named.IsKnownColor)
			{
				throw new FormatException("Keine Farbe: " + text);
			}
			return named;
		}

		/// <summary> The whole number of the text, or null when it holds none. </summary>
		public static int? StringToInt(string text)
		{
			int value;
			return int.TryParse((text ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
		}
	}
}
