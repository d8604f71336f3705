using System;
using System.Globalization;

namespace Carbon.Helpers
{
	public static class ParseHelper
	{
		/// <summary> The enum value of the name or number; throws ArgumentException when there is none. </summary>
		public static T ParseEnum<T>(string value) where T : struct
		{
			T result;
			if (!TryParseEnum(value, out result))
			{
				throw new ArgumentException(string.Format("\"{0}\" ist in {1} nicht definiert.", value, typeof(T).Name));
			}
			return result;
		}

		/// <summary> The enum value of the name or number, or default(T) when there is none. </summary>
		public static T ParseEnumType<T>(string value) where T : struct
		{
			T result;
			return TryParseEnum(value, out result) ? result : default(T);
		}

		private static bool TryParseEnum<T>(string value, out T result) where T : struct
		{
			return Enum.TryParse(value == null ? null : value.Trim(), true, out result) && Enum.IsDefined(typeof(T), result);
		}

		public static bool ParseToBool(string value, bool defaultValue)
		{
			bool result;
			return bool.TryParse(value == null ? null : value.Trim(), out result) ? result : defaultValue;
		}

		/// <summary> Invariant (as written with "o" or invariant ToString) first, then the current culture. </summary>
		public static DateTime? ParseToNullableDateTime(string value)
		{
			DateTime result;
			if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result)
				|| DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
			{
				return result;
			}
			return null;
		}

		public static int? ParseToNullableInt(string value)
		{
			int result;
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int?)null;
		}
	}
}
