/*
 * Lists every FilterContainer key of FilterTrefferManagement's dictionary with its name and
 * FilterCount. The constructor hooks seven static FilterTrefferManagement events to handlers that
 * all call RefreshRows, then fills the list once; Dispose unhooks the same seven. RefreshRows
 * moves itself onto the UI thread when needed and rebuilds all rows from scratch each time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.DataModel;

namespace Carbon.Forms
{
	/// <summary>
	/// Hit management window: one row per filter known to FilterTrefferManagement with its hit
	/// count; every change reported by FilterTrefferManagement refreshes the rows.
	/// </summary>
	public class FilterTrefferVerwaltungForm : Form
	{
		private readonly ListView filterListView;

		public FilterTrefferVerwaltungForm()
		{
			Text = "Filter-Trefferverwaltung";
			Size = new Size(480, 400);
			StartPosition = FormStartPosition.CenterParent;
			filterListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			filterListView.Columns.Add("Filter", 300);
			filterListView.Columns.Add("Treffer", 80, HorizontalAlignment.Right);
			Controls.Add(filterListView);
			// Static events keep a reference to this form until the handlers are removed in
			// Dispose.
			FilterTrefferManagement.FilterTrefferManagementAddFilter += OnFilterChanged;
			FilterTrefferManagement.FilterTrefferManagementRemoveFilter += OnFilterChanged;
			FilterTrefferManagement.myFilterTrefferManagement_UpdateFilterContainer += OnFilterUpdated;
			FilterTrefferManagement.myFilterTrefferManagement_AddCarContainer += OnCarContainerAdded;
			FilterTrefferManagement.myFilterTrefferManagement_DeleteCarContainer += OnCarContainersChanged;
			FilterTrefferManagement.myFilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer += OnAllRemoved;
			FilterTrefferManagement.myFilterTrefferManagement_RemoveAllCarContainerFromFilter += OnRemovedFromFilter;
			RefreshRows();
		}

		public void RefreshRows()
		{
			// Events can still arrive while or after the form is disposed, and touching the
			// disposed ListView then would fail.
			if (IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				// BeginInvoke queues the call on the UI thread without blocking the raising
				// thread; the IsDisposed check runs again when the queued call executes.
				BeginInvoke(new Action(RefreshRows));
				return;
			}
			// Repainting is held off while clearing and re-adding; an empty dictionary leaves an
			// empty list.
			filterListView.BeginUpdate();
			filterListView.Items.Clear();
			foreach (FilterContainer filter in FilterTrefferManagement.GetFilterTrefferDict().Keys)
			{
				ListViewItem item = new ListViewItem(filter.Filtername);
				item.SubItems.Add(filter.FilterCount.ToString());
				// The row keeps its FilterContainer object, not just the displayed name.
				item.Tag = filter;
				filterListView.Items.Add(item);
			}
			filterListView.EndUpdate();
		}

		/// <summary>
		/// Every handler ignores its arguments and rebuilds the whole list.
		/// </summary>
		private void OnFilterChanged(FilterContainer fc) { RefreshRows(); }
		private void OnFilterUpdated(FilterContainer oldFilter, FilterContainer newFilter) { RefreshRows(); }
		private void OnCarContainerAdded(CarContainer cc, FilterContainer fc) { RefreshRows(); }
		private void OnCarContainersChanged(object sender, List<CarContainer> ccList) { RefreshRows(); }
		private void OnAllRemoved(object sender) { RefreshRows(); }
		private void OnRemovedFromFilter(object sender, FilterContainer fc) { RefreshRows(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Each removal must match a subscription in the constructor.
				FilterTrefferManagement.FilterTrefferManagementAddFilter -= OnFilterChanged;
				FilterTrefferManagement.FilterTrefferManagementRemoveFilter -= OnFilterChanged;
				FilterTrefferManagement.myFilterTrefferManagement_UpdateFilterContainer -= OnFilterUpdated;
				FilterTrefferManagement.myFilterTrefferManagement_AddCarContainer -= OnCarContainerAdded;
				FilterTrefferManagement.myFilterTrefferManagement_DeleteCarContainer -= OnCarContainersChanged;
				FilterTrefferManagement.myFilterTrefferManagement_UpdateFilterContainer_RemoveAllCarContainer -= OnAllRemoved;
				FilterTrefferManagement.myFilterTrefferManagement_RemoveAllCarContainerFromFilter -= OnRemovedFromFilter;
			}
			base.Dispose(disposing);
		}
	}
}
