using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Configs;
using Carbon.Helpers;
using Carbon.IxneNia.Classes;
using Carbon.Logger;

namespace Carbon.Forms
{
	/// <summary>
	/// Borderless start window that runs the licence logon once it is shown. OK closes it at once; a
	/// refusal is shown in the label and the window closes itself after RefusalShowMs (or on a click),
	/// so an unattended start ends without anyone pressing a button.
	/// </summary>
	public class SplashForm : Form
	{
		public const int RefusalShowMs = 5000;

		private readonly LogOnAction action;
		private readonly Form mainForm;
		private readonly ErrorLogging logger;
		private readonly Label statusLabel;
		private readonly Timer closeTimer;

		public SplashForm(LogOnAction action, Form mainForm, ErrorLogging logger)
		{
			this.action = action;
			this.mainForm = mainForm;
			this.logger = logger;
			LogOnResult = new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Exception, "Die Anmeldung wurde nicht ausgeführt.");
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = mainForm == null;
			Size = new Size(420, 140);
			BackColor = Color.White;
			Text = AppsConfig.ApplicationName;
			statusLabel = new Label();
			statusLabel.Dock = DockStyle.Fill;
			statusLabel.TextAlign = ContentAlignment.MiddleCenter;
			statusLabel.BorderStyle = BorderStyle.FixedSingle;
			statusLabel.Text = AppsConfig.ApplicationName + "\r\n\r\nAnmeldung am Lizenzserver ...";
			statusLabel.Click += delegate { if (closeTimer.Enabled) Close(); };
			Controls.Add(statusLabel);
			closeTimer = new Timer();
			closeTimer.Interval = RefusalShowMs;
			closeTimer.Tick += delegate { closeTimer.Stop(); Close(); };
			Shown += OnSplashFormShown;
		}

		/// <summary>Result of the logon; not OK until the server has said OK.</summary>
		public IxneNiaLogOnResult LogOnResult { get; private set; }

		private void OnSplashFormShown(object sender, EventArgs e)
		{
			if (action != LogOnAction.LogOn)
			{
				ShowLogOnResult();
				return;
			}
			// The answer is handed back to this window's own thread (not to a synchronisation context).
			Task.Run(new Func<IxneNiaLogOnResult>(RunLogOn)).ContinueWith(task =>
				BeginInvoke(new Action(() => { LogOnResult = task.Result; ShowLogOnResult(); })));
		}

		private void ShowLogOnResult()
		{
			if (LogOnResult.LogOnStatus == IxneNiaLogOnResultStatus.OK)
			{
				// The main window's filters are loaded while the splash is still shown.
				(mainForm as MainForm)?.LoadFilter();
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			if (logger != null)
			{
				logger.WriteLogException("SplashForm", "LogOn " + LogOnResult.LogOnStatus, LogOnResult.Message);
			}
			statusLabel.Text = "Anmeldung nicht möglich:\r\n" + LogOnResult.Message + "\r\n\r\n" +
				AppsConfig.ApplicationName + " wird beendet.";
			closeTimer.Start();
		}

		private IxneNiaLogOnResult RunLogOn()
		{
			try
			{
				return LogOn();
			}
			catch (Exception ex)
			{
				return new IxneNiaLogOnResult(IxneNiaLogOnResultStatus.Exception, ex.Message);
			}
		}

		private IxneNiaLogOnResult LogOn()
		{
			IxneNiaWebParameters webParams = new IxneNiaWebParameters();
			webParams.HTTPHost = AppsConfig.ARHOST_HTTP;
			webParams.PHPFolder = AppsConfig.PHPFolder;
			webParams.UserAgent = AppsConfig.AppUserAgent;
			webParams.CredentialsPHP = AppsConfig.CredentialsPHP;
			AppsConfig.localMacAddress = MacAddressHelper.GetLocalMacAddress();
			IxneNiaLogOn logOn = new IxneNiaLogOn(webParams, logger);
			return logOn.CheckWebForID(AppPaths.ConfigPathWithFile("key", "txt"), AppsConfig.SoftwareId,
				AppsConfig.localMacAddress, AppsConfig.SoftwareKey, Versionnumber.FileVersion, true,
				AppsConfig.ApplicationNameForLogin);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				closeTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
