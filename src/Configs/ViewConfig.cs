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
	}
}
