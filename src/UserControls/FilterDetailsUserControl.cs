using System.Drawing;
using System.Windows.Forms;

namespace Carbon.UserControls
{
	/// <summary>
	/// The filter details panel: one read-only grid whose row headers name the filter fields and whose
	/// single column holds the selected filter's values (both painted by MainFilterDetailsController).
	/// </summary>
	public class FilterDetailsUserControl : UserControl
	{
		public DataGridView dataGridView_Filterdetails;

		public FilterDetailsUserControl()
		{
			dataGridView_Filterdetails = new DataGridView();
			dataGridView_Filterdetails.Name = "dataGridView_Filterdetails";
			dataGridView_Filterdetails.ReadOnly = true;
			dataGridView_Filterdetails.AllowUserToAddRows = false;
			dataGridView_Filterdetails.AllowUserToDeleteRows = false;
			dataGridView_Filterdetails.AllowUserToResizeRows = false;
			dataGridView_Filterdetails.ColumnHeadersVisible = false;
			// Set after each binding: Mono generates no columns for a grid narrower than a row
			// header width that was set before the first binding.
			dataGridView_Filterdetails.DataBindingComplete += (s, e) => ((DataGridView) s).RowHeadersWidth = 160;
			dataGridView_Filterdetails.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridView_Filterdetails.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView_Filterdetails.BackgroundColor = Color.White;
			dataGridView_Filterdetails.BorderStyle = BorderStyle.None;
			dataGridView_Filterdetails.Dock = DockStyle.Fill;
			Controls.Add(dataGridView_Filterdetails);
		}
	}
}
