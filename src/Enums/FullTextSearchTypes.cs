namespace Carbon.Enums
{
    /// <summary>
    /// Where a full-text rule looks. The values are those of the old "Volltext" format (Update17).
    /// </summary>
    public enum SearchType
    {
        FreeText = 0,
        Features = 1,
        FreeTextOrFeatures = 2
    }

    /// <summary>
    /// Whether the text must or must not be contained.
    /// </summary>
    public enum IncludeType
    {
        Include = 0,
        Exclude = 1
    }

    /// <summary>
    /// How a full-text rule is joined with the next one.
    /// </summary>
    public enum AndOrType
    {
        And = 0,
        Or = 1
    }
}
