namespace Carbon.Enums
{
    /// <summary>
    /// Interior of a vehicle; None when the listing names none.
    /// </summary>
    public enum InteriorType
    {
        None
    }
}
