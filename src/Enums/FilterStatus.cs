namespace Carbon.Enums
{
    /// <summary>
    /// States collected in FilterContainer.Status.
    /// </summary>
    public enum FilterStatus
    {
    }
}
