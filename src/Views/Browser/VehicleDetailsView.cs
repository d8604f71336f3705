using System;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.DataModel;

namespace Carbon.Views.Browser
{
	/// <summary>
	/// Shows the details of one vehicle in a read-only text box, scaled by the zoom factor set in
	/// the details context menu.
	/// </summary>
	public class VehicleDetailsView : UserControl
	{
		private readonly RichTextBox detailsTextBox = new RichTextBox();

		public VehicleDetailsView()
		{
			detailsTextBox.ReadOnly = true;
			detailsTextBox.BorderStyle = BorderStyle.None;
			detailsTextBox.BackColor = System.Drawing.Color.White;
			detailsTextBox.Dock = DockStyle.Fill;
			Controls.Add(detailsTextBox);
			Dock = DockStyle.Fill;
			ContextMenuStripChanged += (s, e) => detailsTextBox.ContextMenuStrip = ContextMenuStrip;
		}

		public void SetDetailsFromCarContainer(CarContainer carContainer)
		{
			if (carContainer == null)
			{
				detailsTextBox.Clear();
				return;
			}
			detailsTextBox.Text = string.Join(Environment.NewLine, new[]
			{
				carContainer.marke_modell,
				"Börse: " + carContainer.Market,
				"Preis: " + carContainer.Price.ToString("N0") + " €",
				"Erstzulassung: " + carContainer.FirstRegistration,
				"Kilometer: " + carContainer.Mileage.ToString("N0"),
				"Leistung: " + carContainer.Power + " kW",
				"Standort: " + carContainer.zip + " " + carContainer.ort,
				"Telefon: " + carContainer.telefon,
				"Gefunden: " + carContainer.FoundDate,
				carContainer.carurl
			});
			SetZoom();
		}

		public void SetZoom()
		{
			float zoom = AppsConfig.BrowserControlZoomFactor / 100f;
			if (zoom > 0)
			{
				detailsTextBox.ZoomFactor = zoom;
			}
		}
	}
}
