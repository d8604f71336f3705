using System;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.Forms
{
	/// <summary>
	/// Settings window. OK saves AppsConfig and closes with DialogResult.OK; Cancel changes nothing.
	/// ProxySettingsChanged and SpiderRouteChanged tell the main window what it has to redo.
	/// </summary>
	public class SettingsForm : Form
	{
		public SettingsForm()
		{
			Text = "Einstellungen";
			Size = new Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
			Button cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
			Button okButton = new Button { Text = "OK" };
			okButton.Click += OnOkButtonClick;
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);
			Controls.Add(buttons);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public bool ProxySettingsChanged { get; set; }

		public bool SpiderRouteChanged { get; set; }

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			AppsConfig.Save();
			DialogResult = DialogResult.OK;
		}
	}
}
