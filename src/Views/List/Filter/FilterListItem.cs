using System.Collections.Generic;
using System.Windows.Forms;
using Carbon.DataModel;

namespace Carbon.Views.List.Filter
{
	/// <summary>
	/// A filter list row. It holds its filter in Tag and one sub-item per visible column, named after
	/// the column, so a cell can be updated by column name.
	/// </summary>
	public class FilterListItem : ListViewItem
	{
		public FilterListItem(FilterContainer filterContainer, IEnumerable<Column> columns)
		{
			Tag = filterContainer;
			Checked = filterContainer.IsActive;
			bool first = true;
			foreach (Column column in columns)
			{
				if (!column.IsVisible)
				{
					continue;
				}
				string text = column.GetText != null ? column.GetText(filterContainer) : string.Empty;
				if (first)
				{
					Text = text;
					SubItems[0].Name = column.Name;
					first = false;
				}
				else
				{
					SubItems.Add(new ListViewSubItem(this, text) { Name = column.Name });
				}
			}
		}

		public FilterContainer GetFilterContainer()
		{
			return Tag as FilterContainer;
		}

		/// <summary>
		/// A column that is not shown has no sub-item, so the call changes nothing.
		/// </summary>
		public void UpdateColumn(string columnName, string text)
		{
			ListViewSubItem subItem = SubItems[columnName];
			if (subItem != null && subItem.Text != text)
			{
				subItem.Text = text;
			}
		}
	}
}
