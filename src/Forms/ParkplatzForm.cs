/*
 * Shows a set of vehicles in a four-column details list and lets the user drop the selected ones.
 * SetVehicles replaces the whole list and stores each vehicle object in its row's Tag. GetVehicles
 * and RemoveSelected read vehicles back only through that Tag, so the rows are the one record of
 * what the window currently lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Carbon.DataModel;

namespace Carbon.Forms
{
	/// <summary>
	/// Lists the parked vehicles; "Entfernen" takes the selected ones off the list and hands them to
	/// ParkedVehiclesRemovedAction. Closing only hides the window, so the main window keeps it.
	/// </summary>
	public class ParkplatzForm : Form
	{
		private readonly ListView vehicleListView;

		public ParkplatzForm()
		{
			Text = "Parkplatz";
			Size = new Size(640, 420);
			StartPosition = FormStartPosition.CenterParent;
			// The list is added to Controls before the bottom-docked button. WinForms docks
			// later-added controls first, so the button takes its strip and the list fills what is
			// left.
			vehicleListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			vehicleListView.Columns.Add("Börse", 140);
			vehicleListView.Columns.Add("Fahrzeug", 240);
			vehicleListView.Columns.Add("Preis", 80, HorizontalAlignment.Right);
			vehicleListView.Columns.Add("Fahrzeug-ID", 140);
			Button removeButton = new Button { Text = "Entfernen", Dock = DockStyle.Bottom };
			removeButton.Click += OnRemoveButtonClick;
			Controls.Add(vehicleListView);
			Controls.Add(removeButton);
		}

		public Action<List<CarContainerParkplatz>> ParkedVehiclesRemovedAction { get; set; }

		public void SetVehicles(IEnumerable<CarContainerParkplatz> vehicles)
		{
			vehicleListView.BeginUpdate();
			vehicleListView.Items.Clear();
			foreach (CarContainerParkplatz vehicle in vehicles)
			{
				ListViewItem item = new ListViewItem(vehicle.Market.ToString());
				item.SubItems.Add(vehicle.Marke + " " + vehicle.Modell);
				// N0 formats in the current culture with no decimals, so 12500 shows as 12.500
				// under German settings.
				item.SubItems.Add(vehicle.Price.ToString("N0"));
				item.SubItems.Add(vehicle.carid);
				item.Tag = vehicle;
				vehicleListView.Items.Add(item);
			}
			vehicleListView.EndUpdate();
		}

		/// <summary>The vehicles now in the list.</summary>
		public List<CarContainerParkplatz> GetVehicles()
		{
			List<CarContainerParkplatz> vehicles = new List<CarContainerParkplatz>();
			foreach (ListViewItem item in vehicleListView.Items)
			{
				vehicles.Add((CarContainerParkplatz) item.Tag);
			}
			return vehicles;
		}

		public void RemoveSelected()
		{
			List<CarContainerParkplatz> removed = new List<CarContainerParkplatz>();
			foreach (ListViewItem item in vehicleListView.SelectedItems)
			{
				removed.Add((CarContainerParkplatz) item.Tag);
				vehicleListView.Items.Remove(item);
			}
			// The callback gets one list per click holding every removed vehicle. It is skipped
			// when nothing was selected or no handler is set.
			if (removed.Count > 0 && ParkedVehiclesRemovedAction != null)
			{
				ParkedVehiclesRemovedAction(removed);
			}
		}

		private void OnRemoveButtonClick(object sender, EventArgs e)
		{
			RemoveSelected();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a close by the user becomes a hide; other reasons, such as application exit,
			// close the window normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
