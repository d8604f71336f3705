namespace Carbon.Enums
{
    /// <summary>
    /// Errors collected in FilterContainer.FilterErrorList.
    /// </summary>
    public enum FilterError
    {
    }
}
