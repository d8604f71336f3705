namespace Carbon.Storage.Classes
{
    /// <summary>
    /// How a seller filter value is applied. None means the value is not used.
    /// </summary>
    public enum FilterMode
    {
        None,
        Include,
        Exclude,
        Contains,
        StartsWith,
        Exact
    }
}
