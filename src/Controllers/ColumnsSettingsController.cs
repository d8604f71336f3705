using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Carbon.Interfaces;

namespace Carbon.Controllers
{
	/// <summary>
	/// Gives a columns page (IColumnsSettingsControl) its behaviour: the columns of a vehicle list in
	/// display order, checked when shown; up and down move the selected column, the number box sets its
	/// width and the default button restores the designer's columns. Layouts are "Name|Width|1;..."
	/// (1 shown, 0 hidden), as ViewConfig keeps them.
	/// </summary>
	public class ColumnsSettingsController
	{
		/// <summary> The columns of the vehicle lists (MainForm's designer) in the order of their sub items. </summary>
		public const string DefaultLayout = "Gefunden|120|1;Börse|90|1;Fahrzeug|220|1;Preis|80|1;EZ|70|1;km|80|1;kW|50|1;PLZ / Ort|150|1;Filter|150|1";

		private readonly IColumnsSettingsControl control;

		public ColumnsSettingsController(IColumnsSettingsControl control, string layout, bool showOnlyTime)
		{
			this.control = control;
			Fill(layout);
			(showOnlyTime ? control.ShortTimeFormatRadioButton : control.LongTimeFormatRadioButton).Checked = true;
			control.ColumnsListView.SelectedIndexChanged += (s, e) => ShowSelectedWidth();
			control.WidthNumericUpDown.ValueChanged += (s, e) => { if (Selected != null) Selected.Tag = (int)control.WidthNumericUpDown.Value; };
			control.PositionIncreaseButton.Click += (s, e) => MoveSelected(-1);
			control.PositionDecreaseButton.Click += (s, e) => MoveSelected(1);
			control.DefaultButton.Click += (s, e) => Fill(DefaultLayout);
			control.ApplyToFilteredVehiclesButton.Click += (s, e) => FilteredLayout = Layout;
		}

		/// <summary> The layout as shown on the page. </summary>
		public string Layout
		{
			get { return string.Join(";", control.ColumnsListView.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + (int)i.Tag + "|" + (i.Checked ? 1 : 0))); }
		}

		/// <summary> Set when the layout was handed on to the filtered-vehicles list; null otherwise. </summary>
		public string FilteredLayout { get; private set; }

		public bool ShowOnlyTime
		{
			get { return control.ShortTimeFormatRadioButton.Checked; }
		}

		/// <summary> Orders, sizes and hides the columns of a list (found by header text); hidden ones get width 0. </summary>
		public static void Apply(ListView listView, string layout)
		{
			int displayIndex = 0;
			foreach (string[] column in Parse(layout))
			{
				ColumnHeader header = listView.Columns.Cast<ColumnHeader>().FirstOrDefault(h => h.Text == column[0]);
				if (header != null)
				{
					header.DisplayIndex = displayIndex++;
					header.Width = column[2] == "1" ? int.Parse(column[1]) : 0;
				}
			}
		}

		private static IEnumerable<string[]> Parse(string layout)
		{
			return (string.IsNullOrEmpty(layout) ? DefaultLayout : layout).Split(';').Select(c => c.Split('|')).Where(c => c.Length == 3);
		}

		private ListViewItem Selected
		{
			get { return control.ColumnsListView.SelectedItems.Count == 1 ? control.ColumnsListView.SelectedItems[0] : null; }
		}

		private void Fill(string layout)
		{
			ListView listView = control.ColumnsListView;
			listView.BeginUpdate();
			listView.Items.Clear();
			foreach (string[] column in Parse(layout))
			{
				listView.Items.Add(new ListViewItem(column[0]) { Tag = int.Parse(column[1]), Checked = column[2] == "1" });
			}
			listView.EndUpdate();
		}

		private void ShowSelectedWidth()
		{
			if (Selected != null)
			{
				NumericUpDown width = control.WidthNumericUpDown;
				width.Value = Math.Max(width.Minimum, Math.Min(width.Maximum, (int)Selected.Tag));
			}
		}

		private void MoveSelected(int step)
		{
			ListViewItem item = Selected;
			if (item == null || item.Index + step < 0 || item.Index + step >= control.ColumnsListView.Items.Count)
			{
				return;
			}
			int index = item.Index + step;
			control.ColumnsListView.Items.Remove(item);
			control.ColumnsListView.Items.Insert(index, item);
			item.Selected = true;
		}
	}
}
