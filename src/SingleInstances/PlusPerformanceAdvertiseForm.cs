using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.SingleInstances
{
	/// <summary>
	/// Information window about the PremiumPlus feature; at most one is open.
	/// </summary>
	public class PlusPerformanceAdvertiseForm : Form
	{
		private static PlusPerformanceAdvertiseForm openWindow;

		public PlusPerformanceAdvertiseForm()
		{
			Text = AppsConfig.ApplicationName + " PremiumPlus";
			Size = new Size(420, 220);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(new Label
			{
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Text = "PremiumPlus ist für Ihre Lizenz nicht freigeschaltet.\r\n\r\nBitte wenden Sie sich an Ihren Ansprechpartner."
			});
		}

		/// <summary>Shows the window, or brings the open one to the front.</summary>
		public static void ShowSingleWindow(Form owner)
		{
			if (openWindow == null || openWindow.IsDisposed)
			{
				openWindow = new PlusPerformanceAdvertiseForm();
				openWindow.FormClosed += delegate { openWindow = null; };
				openWindow.Show(owner);
			}
			else
			{
				openWindow.Activate();
			}
		}
	}
}
