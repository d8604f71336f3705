/*
 * Exercises the licence logon against a LicenceServer on a free port. It covers MainForm's start
 * under a refusing server, CheckWebForID against a refusing server and against a port where
 * nothing listens, the parsing of status answers, and the double-id check. The AppsConfig values
 * that the form reads are saved and restored around the form test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Carbon.Configs;
using Carbon.Forms;
using Carbon.IxneNia.Classes;
using Carbon.StandIns;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>The start: the licence logon behind which the whole program sits.</summary>
	public class StartTests
	{
		private static IxneNiaLogOn LogOnAt(int port)
		{
			// The logon targets the local server's "licence" folder. The second argument is passed
			// as null.
			return new IxneNiaLogOn(new IxneNiaWebParameters { HTTPHost = "127.0.0.1:" + port, PHPFolder = "licence" }, null);
		}

		[Fact]
		public void MainFormLoad_ShowsTheRefusalAndDisposesTheForm()
		{
			// These shared settings are saved here and restored in finally.
			string host = AppsConfig.ARHOST_HTTP, folder = AppsConfig.PHPFolder, id = AppsConfig.SoftwareId, key = AppsConfig.SoftwareKey;
			int port = TestSupport.FreePort();
			using (var server = new LicenceServer(port))
			{
				try
				{
					AppsConfig.ARHOST_HTTP = "127.0.0.1:" + port;
					AppsConfig.PHPFolder = "licence";
					AppsConfig.SoftwareId = "T2-4711";
					AppsConfig.SoftwareKey = "KEY";
					string shown = null;
					MainForm form = null;
					// The form runs its own message loop on an STA thread. A 100 ms timer copies
					// the splash form's private status text once it contains "nicht möglich". Run
					// returns only after the form closes itself, and the form must then be
					// disposed after exactly one server request.
					TestSupport.RunSta(() =>
					{
						form = new MainForm();
						var watch = new Timer { Interval = 100 };
						watch.Tick += delegate
						{
							var splash = Application.OpenForms.OfType<SplashForm>().FirstOrDefault();
							string text = splash != null ? ((Label)TestSupport.Get(splash, "statusLabel")).Text : "";
							if (text.Contains("nicht möglich")) shown = text;
						};
						watch.Start();
						Application.Run(form);
						watch.Dispose();
					});
					Assert.True(form.IsDisposed);
					Assert.Equal(1, server.RequestCount);
					Assert.Contains("T2-4711", shown);
				}
				finally
				{
					AppsConfig.ARHOST_HTTP = host; AppsConfig.PHPFolder = folder; AppsConfig.SoftwareId = id; AppsConfig.SoftwareKey = key;
				}
			}
		}

		[Fact]
		public void CheckWebForID_GivesTheRefusalForTheRequest()
		{
			int port = TestSupport.FreePort();
			using (new LicenceServer(port))
			{
				// The id contains "&", "ü" and "=", and the message must echo it unchanged, so it
				// reaches the server and comes back intact.
				IxneNiaLogOnResult result = LogOnAt(port).CheckWebForID(null, "7 & ü=1", "M", "", "1.0", true, "Carbon");
				Assert.Equal(IxneNiaLogOnResultStatus.KeyWrong, result.LogOnStatus);
				Assert.Contains("ID 7 & ü=1 wurde kein", result.Message);
			}
		}

		[Fact]
		public void CheckWebForID_IsNoPageWhenNothingListens()
		{
			// Nothing listens on the free port, so the request fails and the status is NoPage.
			IxneNiaLogOnResult result = LogOnAt(TestSupport.FreePort()).CheckWebForID(null, "7", "M", "K", "1.0", true, "Carbon");
			Assert.Equal(IxneNiaLogOnResultStatus.NoPage, result.LogOnStatus);
		}

		[Theory]
		[InlineData("status=LOCKED\n", IxneNiaLogOnResultStatus.Locked, "gesperrt")]
		[InlineData("reason=x\r\nstatus=expired\r\n", IxneNiaLogOnResultStatus.Expired, "x")]
		[InlineData("<html>Fehler</html>", IxneNiaLogOnResultStatus.Exception, "Unbekannte Antwort")]
		public void ParseLogOnAnswer_MapsTheStatusWord(string answer, IxneNiaLogOnResultStatus status, string message)
		{
			IxneNiaLogOnResult result = IxneNiaLogOn.ParseLogOnAnswer(answer);
			Assert.Equal(status, result.LogOnStatus);
			Assert.Contains(message, result.Message);
		}

		[Fact]
		public void CheckForDoubleId_ReadsTheServersAnswer()
		{
			int port = TestSupport.FreePort();
			using (new LicenceServer(port))
			{
				IxneNiaLogOn logOn = LogOnAt(port);
				// An empty result means no double logon. "double=1" with an empty reason gives the
				// default text.
				Assert.Equal("", logOn.ParseDoubleId(logOn.CheckForDoubleId("7", "K", "M")));
				Assert.Equal("doppelte Anmeldung der ID", logOn.ParseDoubleId("double=1\nreason="));
			}
		}
	}
}
