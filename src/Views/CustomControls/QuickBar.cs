using System;
using System.Drawing;
using System.Windows.Forms;

namespace Carbon.Views.CustomControls
{
	/// <summary>
	/// The bar at the left of the main window: one button per action, top to bottom. A button whose
	/// action is not set does nothing.
	/// </summary>
	public class QuickBar : Panel
	{
		public EventHandler NewFilterBarItemAction { get; set; }
		public EventHandler FilterBarItemAction { get; set; }
		public EventHandler AllVehicleBarItemAction { get; set; }
		public EventHandler FilterMatchingBarItemAction { get; set; }
		public EventHandler SettingsBarItemAction { get; set; }
		public EventHandler ParkingBarItemAction { get; set; }

		public QuickBar()
		{
			// Docked Top controls stack in reverse order of adding, so the last one added is on top.
			AddBarItem("Parkplatz", (s, e) => ParkingBarItemAction?.Invoke(s, e));
			AddBarItem("Einstellungen", (s, e) => SettingsBarItemAction?.Invoke(s, e));
			AddBarItem("Filtertreffer", (s, e) => FilterMatchingBarItemAction?.Invoke(s, e));
			AddBarItem("Alle Fahrzeuge", (s, e) => AllVehicleBarItemAction?.Invoke(s, e));
			AddBarItem("Filter", (s, e) => FilterBarItemAction?.Invoke(s, e));
			AddBarItem("Neuer Filter", (s, e) => NewFilterBarItemAction?.Invoke(s, e));
		}

		private void AddBarItem(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Name = text;
			button.Dock = DockStyle.Top;
			button.Height = 60;
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderSize = 0;
			button.TextAlign = ContentAlignment.BottomCenter;
			button.Click += click;
			Controls.Add(button);
		}
	}
}
