/*
 * Adds two labels to the given status strip. The spring label on the left takes the free width for
 * status text. The second label shows the vehicles-per-minute count read from the throughput
 * controller. Status text may be set from any thread, and the count refreshes once a second only
 * between StartUpdateTimer and StopUpdateTimer.
 */
using System.Windows.Forms;

namespace Carbon.Controllers
{
	/// <summary>
	/// Fills the main status strip: a status text on the left and, once the update timer runs, the
	/// vehicles received in the last minute on the right.
	/// </summary>
	public class MainStatusStripController
	{
		private readonly StatusStrip statusStrip;
		private readonly VehicleThroughputController throughputController;
		private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
		private readonly ToolStripStatusLabel throughputLabel = new ToolStripStatusLabel();
		/// <summary>
		/// This is the Windows Forms timer, so ticks run on the UI thread and UpdateThroughput can
		/// set the label without Invoke.
		/// </summary>
		private readonly Timer updateTimer = new Timer();

		public MainStatusStripController(StatusStrip statusStrip, VehicleThroughputController throughputController)
		{
			this.statusStrip = statusStrip;
			this.throughputController = throughputController;
			statusLabel.Spring = true;
			statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			statusStrip.Items.Add(statusLabel);
			statusStrip.Items.Add(throughputLabel);
			updateTimer.Interval = 1000;
			updateTimer.Tick += (s, e) => UpdateThroughput();
		}

		public void UpdateStatusText(string text)
		{
			// Off the UI thread the write is posted with BeginInvoke and the call returns at once;
			// the label changes later on the UI thread.
			if (statusStrip.InvokeRequired)
			{
				statusStrip.BeginInvoke((MethodInvoker)(() => statusLabel.Text = text));
			}
			else
			{
				statusLabel.Text = text;
			}
		}

		public void Show()
		{
			statusStrip.Visible = true;
		}

		public void Hide()
		{
			statusStrip.Visible = false;
		}

		public void StartUpdateTimer()
		{
			// Fills the label at once so it is not blank during the first second before the first
			// tick.
			UpdateThroughput();
			updateTimer.Start();
		}

		public void StopUpdateTimer()
		{
			updateTimer.Stop();
		}

		private void UpdateThroughput()
		{
			// With a null controller the label keeps its current text.
			if (throughputController != null)
			{
				throughputLabel.Text = throughputController.GetVehiclesPerMinute() + " Fahrzeuge/min";
			}
		}
	}
}
