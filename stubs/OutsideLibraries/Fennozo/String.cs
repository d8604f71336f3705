// Stands in for the maker's Fennozo library (namespace Fennozo.Extensions.String): string helpers.
// Called members only.
namespace Fennozo.Extensions.String
{
	public static class String
	{
		/// <summary>Equal text ignoring case; two nulls match, a null and a text do not.</summary>
		public static bool CaseInsensitiveMatch(string first, string second)
		{
			return string.Equals(first, second, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
