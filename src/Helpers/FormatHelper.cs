using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace Carbon.Helpers
{
	public static class FormatHelper
	{
		private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");

		/// <summary> The value as text; empty for null (or a nullable without value). </summary>
		public static string GetEmptyNullableText(object value)
		{
			return value == null ? string.Empty : value.ToString();
		}

		/// <summary> "12.500 km"; empty when the value is missing (0 or less). </summary>
		public static string GetNumberWithUnit(int value, string unit)
		{
			return value > 0 ? value.ToString("N0", German) + " " + unit : string.Empty;
		}

		/// <summary> "12.500 €"; without a price "Preis auf Anfrage" (at a BCA auction "Auktion"). </summary>
		public static string GetNumberWithUnitForPrice(int price, string unit, bool isAuction)
		{
			if (price > 0)
			{
				return GetNumberWithUnit(price, unit);
			}
			return isAuction ? "Auktion" : "Preis auf Anfrage";
		}

		/// <summary> A description from the market's JSON: encoded, "\\" and line breaks become &lt;br&gt;, **text** bold. </summary>
		public static string FormatMobileJsonStringToHtmlText(string text)
		{
			string html = WebUtility.HtmlEncode(text ?? string.Empty).Replace("\\\\", "<br>").Replace("\r\n", "<br>").Replace("\n", "<br>");
			return Regex.Replace(html, @"\*\*(.+?)\*\*", "<b>$1</b>");
		}

		/// <summary> A description of the spider feed (text with &lt;br&gt; tags): encoded, the line breaks kept. </summary>
		public static string FormatMobileLegacyXMLHtmlHybridStringToHtmlText(string text)
		{
			string html = WebUtility.HtmlEncode(text ?? string.Empty);
			return Regex.Replace(html, @"&lt;br\s*/?&gt;", "<br>", RegexOptions.IgnoreCase).Replace("\n", "<br>");
		}
	}
}
