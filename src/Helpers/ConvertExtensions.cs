using System;
using System.Globalization;

namespace Carbon.Helpers
{
	/// <summary> Text forms of values in the program's XML files (culture-independent). </summary>
	public static class ConvertExtensions
	{
		/// <summary> "true" or "false". </summary>
		public static string BoolToString(this bool value)
		{
			return value ? "true" : "false";
		}

		/// <summary> true/false in any case, also 1/0, ja/nein, yes/no; anything else throws FormatException. </summary>
		public static bool StringToBool(this string text)
		{
			switch ((text ?? string.Empty).Trim().ToLowerInvariant())
			{
				case "true":
				case "1":
				case "ja":
				case "yes":
					return true;
				case "false":
				case "0":
				case "nein":
				case "no":
				case "":
					return false;
				default:
					throw new FormatException("Kein Wahrheitswert: " + text);
			}
		}

		/// <summary> The number without group separators, e.g. "15000" or "-1". </summary>
		public static string IntToStringRaw(this int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary> Reads a whole number such as "15000" or "-1"; throws FormatException otherwise. </summary>
		public static int StringToInt(this string text)
		{
			return int.Parse((text ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
	}
}
