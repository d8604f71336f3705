namespace Carbon.Enums
{
    /// <summary>
    /// Which vehicle lists the main window shows (AppsConfig.DisplayVehicleList).
    /// </summary>
    public enum DisplayVehicleListOptions
    {
        OnlyFilteredList,
        AllVehiclesList,
        BothLists
    }
}
