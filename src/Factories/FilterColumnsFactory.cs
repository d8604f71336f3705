using System.Collections.Generic;
using Carbon.Configs;
using System.Windows.Forms;
using Carbon.Views.List.Filter;

namespace Carbon.Factories
{
	/// <summary>
	/// Builds the column sets of the filter lists. "Treffer" is the hit count that the main form
	/// updates after each match. Widths the user set (ViewConfig.FilterListColumnWidths,
	/// "Name=Width;...") replace the defaults.
	/// </summary>
	public class FilterColumnsFactory
	{
		public static FilterColumnsFactory Instance { get; } = new FilterColumnsFactory();

		public List<Column> CreateForMain()
		{
			List<Column> columns = new List<Column>
			{
				new Column("Filtername", 200, HorizontalAlignment.Left, f => f.Filtername),
				new Column("Treffer", 60, HorizontalAlignment.Right, f => f.FilterCount.ToString()),
				new Column("Marke", 120, HorizontalAlignment.Left, f => f.Make),
				new Column("Modell", 160, HorizontalAlignment.Left, f => f.Models),
			};
			foreach (string pair in (ViewConfig.FilterListColumnWidths ?? string.Empty).Split(';'))
			{
				string[] parts = pair.Split('=');
				int width;
				Column column = parts.Length == 2 ? columns.Find(c => c.Name == parts[0]) : null;
				if (column != null && int.TryParse(parts[1], out width) && width >= 0)
				{
					column.Width = width;
				}
			}
			return columns;
		}
	}
}
