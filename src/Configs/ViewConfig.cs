namespace Carbon.Configs
{
	/// <summary> Layout and view settings of the main window; saved and loaded with AppsConfig. </summary>
	public static class ViewConfig
	{
		/// <summary> The hit management (hits per filter, FilterTrefferManagement) is switched on. </summary>
		public static bool isActiveFilterTrefferVerwaltung = true;

		/// <summary> Splitter positions in pixels; 0 = not set (the designer's position). </summary>
		public static int CarlistsSplitterDistance;
		public static int FilterDetailsSplitterDistance;
		public static int VehicleDetailsSplitterDistance;

		/// <summary> Column widths of the filter list, "Name=Width;..."; empty = defaults. </summary>
		public static string FilterListColumnWidths = string.Empty;

		/// <summary> Columns of the vehicle lists in display order, "Name|Width|1;..." (1 shown, 0 hidden); empty = defaults. </summary>
		public static string AllVehiclesListColumns = string.Empty;
		public static string FilteredVehiclesListColumns = string.Empty;
		/// <summary> The "Gefunden" column of the vehicle lists shows only the time. </summary>
		public static bool VehicleListsShowOnlyTime;
	}
}
