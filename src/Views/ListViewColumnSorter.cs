using System;
using System.Collections;
using System.Windows.Forms;

namespace Carbon.Views
{
	/// <summary>
	/// Sorts a details list by the clicked column; a second click on the same column reverses the
	/// order. Cells that both hold numbers (dots and spaces ignored) compare as numbers, others as text.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		public int SortColumn { get; private set; }
		public SortOrder Order { get; private set; } = SortOrder.None;

		public void Attach(ListView listView)
		{
			listView.ColumnClick += (s, e) =>
			{
				if (e.Column == SortColumn && Order == SortOrder.Ascending)
				{
					Order = SortOrder.Descending;
				}
				else
				{
					SortColumn = e.Column;
					Order = SortOrder.Ascending;
				}
				listView.ListViewItemSorter = this;
				listView.Sort();
			};
		}

		public int Compare(object x, object y)
		{
			if (Order == SortOrder.None)
			{
				return 0;
			}
			string a = GetText(x as ListViewItem);
			string b = GetText(y as ListViewItem);
			decimal da, db;
			int result = decimal.TryParse(Clean(a), out da) && decimal.TryParse(Clean(b), out db)
				? da.CompareTo(db)
				: string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
			return Order == SortOrder.Descending ? -result : result;
		}

		private string GetText(ListViewItem item)
		{
			if (item == null || SortColumn >= item.SubItems.Count)
			{
				return string.Empty;
			}
			return item.SubItems[SortColumn].Text;
		}

		private static string Clean(string text)
		{
			return text.Replace(".", "").Replace(" ", "").Replace("€", "");
		}
	}
}
