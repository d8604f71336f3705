using System;
using System.Windows;
using System.Windows.Controls;
using Carbon.Classes.Data.ParkingVehicles;
using Carbon.DataModel;

namespace Carbon.WPF_ParkingPlace
{
	/// <summary>
	/// Test window of the parking place: lists the parked vehicles as they are stored. Only one is
	/// open at a time (isActive).
	/// </summary>
	public class ParkingPlaceMainWindow : Window
	{
		public static bool isActive;

		public ParkingPlaceMainWindow()
		{
			Title = "Parkplatz";
			Width = 480;
			Height = 360;
			ListBox list = new ListBox();
			foreach (CarContainerParkplatz vehicle in new ParkingVehiclesManager().Load())
			{
				list.Items.Add(vehicle.Market + "  " + vehicle.Marke + " " + vehicle.Modell + "  " + vehicle.Price.ToString("N0") + "  " + vehicle.carid);
			}
			Content = list;
			isActive = true;
		}

		protected override void OnClosed(EventArgs e)
		{
			isActive = false;
			base.OnClosed(e);
		}
	}
}
