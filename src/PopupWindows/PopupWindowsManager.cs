using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.DataModel;

namespace Carbon.PopupWindows
{
	/// <summary>
	/// Keeps the balloon windows of the main window: one small window per match in a screen corner
	/// (AppsConfig.ballonPosition), stacked upwards, closed after AppsConfig.ballonShowDuration
	/// seconds or on a click, which hands the vehicle to the click action.
	/// </summary>
	public class PopupWindowsManager
	{
		private readonly List<Form> balloons = new List<Form>();

		public PopupWindowsManager(Form owner)
		{
			Owner = owner;
		}

		public Form Owner { get; private set; }

		/// <summary>Shows the balloon of a vehicle unless balloons are switched off.</summary>
		public void ShowPopup(CarContainer vehicle, Action<CarContainer> clickAction)
		{
			if (!AppsConfig.ballonActive)
			{
				return;
			}
			Form balloon = new BalloonForm();
			balloon.Text = vehicle.marke_modell;
			Label label = new Label { Dock = DockStyle.Fill, Padding = new Padding(6), BackColor = vehicle.FoundFromFilterColor };
			label.Text = vehicle.marke_modell + Environment.NewLine + vehicle.Price.ToString("N0") + " €, " + vehicle.FirstRegistration + ", "
				+ vehicle.Mileage.ToString("N0") + " km" + Environment.NewLine + vehicle.zip + " " + vehicle.ort + Environment.NewLine + vehicle.Market;
			balloon.Controls.Add(label);
			Timer timer = new Timer { Interval = Math.Max(1, AppsConfig.ballonShowDuration) * 1000 };
			EventHandler onClick = (s, e) =>
			{
				CloseBalloon(balloon);
				clickAction?.Invoke(vehicle);
			};
			balloon.Click += onClick;
			label.Click += onClick;
			timer.Tick += (s, e) => CloseBalloon(balloon);
			balloon.FormClosed += (s, e) =>
			{
				timer.Dispose();
				balloons.Remove(balloon);
			};
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			int x = AppsConfig.ballonPosition == 1 ? area.Right - balloon.Width - 4 : area.Left + 4;
			balloon.Location = new Point(x, area.Bottom - (balloons.Count + 1) * (balloon.Height + 4));
			balloons.Add(balloon);
			balloon.Show();
			timer.Start();
		}

		private static void CloseBalloon(Form balloon)
		{
			if (!balloon.IsDisposed)
			{
				balloon.Close();
			}
		}

		private class BalloonForm : Form
		{
			public BalloonForm()
			{
				FormBorderStyle = FormBorderStyle.FixedSingle;
				ShowInTaskbar = false;
				TopMost = true;
				StartPosition = FormStartPosition.Manual;
				Size = new Size(300, 90);
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}
	}
}
