namespace Carbon.Enums
{
    /// <summary>
    /// Edition of the program (AppsConfig.ApplicationState).
    /// </summary>
    public enum ProductEnum
    {
        Carbon,
        Carbon_Lite
    }
}
