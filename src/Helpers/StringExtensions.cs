using System.Linq;

namespace Carbon.Helpers
{
	public static class StringExtensions
	{
		/// <summary> True when every character is a digit 0-9 (also for the empty string). </summary>
		public static bool HasOnlyDigits(this string text)
		{
			return text.All(c => c >= '0' && c <= '9');
		}
	}
}
