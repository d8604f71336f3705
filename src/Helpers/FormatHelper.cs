namespace Carbon.Helpers
{
	public static class FormatHelper
	{
		/// <summary> The value as text; empty for null (or a nullable without value). </summary>
		public static string GetEmptyNullableText(object value)
		{
			return value == null ? string.Empty : value.ToString();
		}
	}
}
