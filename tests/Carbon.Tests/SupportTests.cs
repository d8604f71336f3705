/*
 * Runs MainForm and the support forms against servers on loopback ports: LicenceServer,
 * RoutingServer and UpdateServer, plus python3 FTP and TLS SMTP servers started as processes
 * through Server. Each test points AppsConfig's static settings at a free port. Where Saved is
 * used, it restores those settings, the FTP credentials, the certificate callback and the worker
 * registry's shutdown flag on dispose. Private handlers such as OnLogonTimerTick and CheckVersion
 * are invoked by reflection. Pump turns the message loops of the test thread and the shared STA
 * thread until an asynchronous result appears, and Lines gathers log lines so a test can check
 * what was logged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Forms;
using Carbon.IxneNia.Classes;
using Carbon.Logger;
using Carbon.SingleInstances;
using Carbon.StandIns;
using Carbon.Tests.Support;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>
	/// Issue 7, behind the logon: the hourly logon tick, server routes, update check, forced logout,
	/// support upload and mail, Quick Support, logging window, PremiumPlus, zoom menu, memory watchdog.
	/// </summary>
	public class SupportTests
	{
		/// <summary>
		/// The software id set on the program, and the first field of every line in the licence and
		/// routing data files.
		/// </summary>
		private const string Id = "I7-TEST";

		// ---------- hourly logon tick ----------

		[Theory]
		[InlineData("none", 0, 1, false)]      // no answer: counted
		[InlineData("none", 3, 3, true)]       // the fourth failure in a row closes
		[InlineData("error", 2, 3, false)]     // an error is counted
		[InlineData("mac", 0, 1, false)]       // id registered for another computer: counted
		[InlineData("locked", 0, 0, true)]     // locked id closes at once
		[InlineData("unknown", 0, 0, true)]    // any other refusal closes at once
		public void LogonTick_EachRefusal_CountsOrCloses(string refusal, int before, int after, bool closes)
		{
			// The licence data gives Id one line: the word locked for the locked row, and a
			// hardware address for the others.
			string data = TempFile(refusal == "locked" ? Id + " locked" : Id + " 00-00-5E-00-53-00");
			int port = TestSupport.FreePort();
			// A using statement accepts null, so the none and error rows run with no server at
			// all; Saved is disposed last, after the form, and puts the settings back.
			using (new Saved())
			using (refusal == "mac" || refusal == "locked" ? new LicenceServer(port, data) : refusal == "unknown" ? new LicenceServer(port) : null)
			using (MainForm form = new MainForm())
			{
				// 99999 lies above the largest TCP port, 65535, so the error row cannot even
				// connect; the other rows use the free port, where nothing listens for the none
				// row.
				AppsConfig.ARHOST_HTTP = refusal == "error" ? "127.0.0.1:99999" : "127.0.0.1:" + port;
				AppsConfig.SoftwareId = Id;
				AppsConfig.SoftwareKey = "KEY";
				AppsConfig.CloseApplicationWithoutWarning = true;
				bool closed = false;
				form.FormClosed += delegate { closed = true; };
				// Reading Handle creates the form's window, which the close relies on; the value
				// itself is not used.
				IntPtr handle = form.Handle;
				// Seeds the private failure counter: for the none row with 3, this tick's failure
				// is the fourth in a row, so the form closes and the counter still reads 3.
				Set(form, "logonFailCounter", before);
				Call(form, "OnLogonTimerTick", null, EventArgs.Empty);
				// Five seconds for a close that should come, and 200 ms otherwise, which is still
				// enough to catch an early close that should not happen.
				Pump(() => closed, closes ? 5000 : 200);
				Assert.Equal(after, Get(form, "logonFailCounter"));
				Assert.Equal(closes, closed);
			}
		}

		// ---------- server routes (routing.php beside logon.php on the licence host) ----------

		[Fact]
		public void LogonTick_ReadsServerRoutesOfItsId()
		{
			// Two routes for Id and one for another id, whose alternate mobile route must not be
			// applied.
			string routes = TempFile(Id + " Mobile Spider 127.0.0.1:1111\n" + Id + " EbayKleinanzeigen Alternate 127.0.0.1:2222\nOTHER Mobile Alternate 127.0.0.1:3333");
			int port = TestSupport.FreePort();
			using (new Saved())
			using (new LicenceServer(port, TempFile(Id + " 00-00-5E-00-53-00")))
			using (new RoutingServer(port, "licence", routes))
			using (MainForm form = new MainForm())
			{
				AppsConfig.ARHOST_HTTP = "127.0.0.1:" + port;
				AppsConfig.PHPFolder = "licence";
				AppsConfig.SoftwareId = Id;
				AppsConfig.SoftwareKey = "KEY";
				// Only the other id names this route, so the value set here must survive the tick.
				AppsConfig.Host_AlternateMobile = "kept";
				Call(form, "OnLogonTimerTick", null, EventArgs.Empty);
				// The licence answer again holds an address, so the tick counts a failure, yet it
				// still reads the routes.
				Assert.Equal(1, Get(form, "logonFailCounter"));
				Assert.Equal("127.0.0.1:1111", AppsConfig.Host_MobileSpider);
				Assert.Equal("127.0.0.1:2222", AppsConfig.Host_AlternateEbayKl);
				Assert.Equal("kept", AppsConfig.Host_AlternateMobile);

				// An id without routes changes nothing.
				var routing = new IxneNiaServerRouting(new IxneNiaWebParameters { HTTPHost = AppsConfig.ARHOST_HTTP, PHPFolder = "licence" }, null);
				// SetServerRoutes reports false when no line names the id, and leaves the settings
				// as they were.
				Assert.False(routing.SetServerRoutes("NOBODY"));
				Assert.Equal("127.0.0.1:1111", AppsConfig.Host_MobileSpider);
			}
		}

		// ---------- update check and silent download ----------

		[Theory]
		[InlineData(true)]
		[InlineData(false)] // the setup address answers 404: no update message
		public void CheckVersion_DownloadsNewerSetupAndShowsInfoPanel(bool setupServed)
		{
			// A version far above the running one, so an update is due.
			string folder = UpdateData("99.0.0.0");
			if (!setupServed)
			{
				File.Delete(Path.Combine(folder, "CarbonSetup.exe"));
			}
			int port = TestSupport.FreePort();
			using (new Saved())
			using (new UpdateServer(port, folder))
			using (MainForm form = new MainForm())
			{
				PointAtUpdate(port);
				// Where the download should land; it is deleted in finally so that no later
				// CheckVersion finds a waiting update file.
				string target = Path.Combine(AppPaths.UpdatePath, "CarbonSetup.exe");
				try
				{
					Call(form, "CheckVersion");
					Label label = (Label) Field(form, "infoPanelUpperLabel");
					// Two seconds are enough to see that no message comes when the setup is
					// missing.
					Pump(() => label.Text.Contains("nicht mehr aktuell"), setupServed ? 10000 : 2000);
					if (!setupServed)
					{
						Assert.DoesNotContain("nicht mehr aktuell", label.Text);
						Assert.False(File.Exists(target));
						return;
					}
					Assert.Contains("Version " + Versionnumber.FileVersion + " ist nicht mehr aktuell", label.Text);
					// The saved file must match the served bytes exactly.
					Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "CarbonSetup.exe")), File.ReadAllBytes(target));
				}
				finally
				{
					File.Delete(target);
				}
			}
		}

		[Theory]
		[InlineData("6.0.0.0", false)] // the running version is the newest
		[InlineData(null, false)]      // no version known: no download
		[InlineData("99.0.0.0", true)] // an update file is already there
		public void CheckVersion_DownloadsNothing(string serverVersion, bool localFile)
		{
			int port = TestSupport.FreePort();
			// A file of another name in the update folder, written by the third row before the
			// check.
			string local = Path.Combine(AppPaths.UpdatePath, "Waiting.exe");
			using (new Saved())
			using (serverVersion != null ? new UpdateServer(port, UpdateData(serverVersion)) : null)
			using (MainForm form = new MainForm())
			{
				PointAtUpdate(port);
				try
				{
					if (localFile)
					{
						File.WriteAllText(local, "setup");
					}
					Call(form, "CheckVersion");
					// The private silentDownloader stays null when no download was started; in the
					// null row no server runs, so no version can be read.
					Assert.Null(Field(form, "silentDownloader"));
				}
				finally
				{
					File.Delete(local);
				}
			}
		}

		// ---------- forced logout ----------

		[Fact]
		public void ShutdownNotification_ChecksDoubleIdAndCloses()
		{
			int port = TestSupport.FreePort();
			using (new Saved())
			using (LicenceServer licence = new LicenceServer(port, TempFile(Id + " 00-00-5E-00-53-00")))
			using (MainForm form = new MainForm())
			using (Lines run = new Lines(AppsConfig.RunLogger))
			{
				AppsConfig.ARHOST_HTTP = "127.0.0.1:" + port;
				AppsConfig.SoftwareId = Id;
				bool closed = false;
				form.FormClosed += delegate { closed = true; };
				IntPtr handle = form.Handle;
				// The shutdown notice makes the form ask the licence server once and then close.
				NotificationCenter.Notify(NotificationCenter.Notification.AppShutdown);
				Pump(() => closed, 5000);
				Assert.True(closed);
				Assert.Equal(1, licence.RequestCount);
				// The id is registered for another computer: the double-ID check names that logon.
				Assert.Contains(run.All, l => l.EndsWith("Abgemeldet durch Anmeldung der ID " + Id + " an einem anderen Rechner"));
			}
		}

		// ---------- support upload and mail ----------

		[Fact]
		public void SupportUpload_SendsFileToFtpThenMailsSupport()
		{
			// pyftpdlib serves ftpDir writable on ftpPort, with the same user and password that
			// are set on AppsConfig below.
			string ftpDir = TempDir();
			int ftpPort = TestSupport.FreePort(), smtpPort = TestSupport.FreePort();
			string file = Path.Combine(TempDir(), "logs.zip");
			File.WriteAllText(file, "small log archive");
			using (new Saved())
			using (Server ftp = new Server("-m pyftpdlib -i 127.0.0.1 -p " + ftpPort + " -w -d " + ftpDir + " -u carbon -P secret", ftpPort))
			using (Server smtp = TlsSmtp(smtpPort))
			using (Lines errors = new Lines(ErrorLogging.GetInstance()))
			{
				AppsConfig.ARHOST_FTP = "ftp://127.0.0.1:" + ftpPort;
				AppsConfig.CredentialsFTPDraromex.UserName = "carbon";
				AppsConfig.CredentialsFTPDraromex.Password = "secret";
				AppsConfig.ARHOST_MAIL = "127.0.0.1";
				AppsConfig.ARHOST_MAIL_Port = smtpPort;
				AppsConfig.SoftwareId = Id;
				using (FTPForm form = new FTPForm())
				{
					SimpleLog report = new SimpleLog("uploadedreport");
					report.WriteLog("sent with logs.zip");
					// The file is on the server when this call returns, so it is read at once; the
					// mail goes out afterwards and is awaited below.
					form.UploadFtpWebRequest(file, true);
					Assert.Equal("small log archive", File.ReadAllText(Path.Combine(ftpDir, "logs.zip")));
					// The uploaded reports are deleted from the logs folder.
					Assert.False(File.Exists(report.CurrentFilePath));
					// The mail goes over TLS: the server takes no message before STARTTLS.
					MailForm mail = (MailForm) Field(form, "mailForm");
					// Waits until the form's mail child reports success; Pump turns the loops so
					// that its completion arrives.
					Pump(() => Field(mail, "sendStatus").Equals(MailForm.mailSendStatus.Succeed), 10000);
					Assert.Contains("automatisch hochgeladen (silent_mode)", smtp.Output);
					Assert.Contains("Subject: Draromex-Support: " + Id, smtp.Output);
					Assert.DoesNotContain(errors.All, l => l.Contains("calc_percentage"));
				}
			}
		}

		[Fact]
		public void MailForm_RetryOnRetryPortHoldsForOneSend()
		{
			int smtpPort = TestSupport.FreePort();
			using (new Saved())
			using (Server smtp = TlsSmtp(smtpPort))
			using (Lines errors = new Lines(ErrorLogging.GetInstance()))
			{
				AppsConfig.ARHOST_MAIL = "127.0.0.1";
				AppsConfig.ARHOST_MAIL_Port = TestSupport.FreePort(); // nobody listens there
				// The first send fails on the mail port and is tried once more here, where the TLS
				// server listens.
				AppsConfig.ARHOST_MAIL_RetryPort = smtpPort;
				// The form and its timers live on the UI thread, as in the program.
				MailForm mail = null;
				// Built and started on the shared STA thread; mail is assigned inside the lambda
				// and read after RunSta returns.
				TestSupport.RunSta(() => (mail = new MailForm(true)).StartMailSend(new ContactClass("first message")));
				Pump(() => Field(mail, "sendStatus").Equals(MailForm.mailSendStatus.Succeed), 10000);
				Assert.Contains("first message", smtp.Output);
				// The next send starts on the mail port again (and has no retry left).
				TestSupport.RunSta(() => mail.StartMailSend(new ContactClass("second message")));
				// Two SendCompleted errors in all: one from the first send's failed try on the
				// mail port, and one from the second send, which has no retry and fails there too.
				Pump(() => errors.All.Count(l => l.Contains("MailForm:SendCompleted")) == 2, 10000);
				Assert.Equal(2, errors.All.Count(l => l.Contains("MailForm:SendCompleted")));
				Assert.DoesNotContain("second message", smtp.Output);
				// Disposed on the thread that created it.
				TestSupport.RunSta(mail.Dispose);
				// A message that cannot be built fails without throwing.
				using (MailForm broken = new MailForm(true))
				{
					// Null in place of a message is logged under MailForm:StartMailSend rather
					// than thrown.
					broken.StartMailSend(null);
					Assert.Contains(errors.All, l => l.Contains("MailForm:StartMailSend"));
				}
			}
		}

		// ---------- menu items and timers of the main window ----------

		[Fact]
		public void QuickSupport_StartsTheProgramFound()
		{
			string program = Path.Combine(AppsConfig.GetPathOfProgram(), "Quick Support.exe");
			string marker = Path.Combine(TempDir(), "started");
			// A shell script under the name the menu handler looks for; when run, it creates the
			// marker file.
			File.WriteAllText(program, "#!/bin/sh\ntouch '" + marker + "'\n");
			try
			{
				// The script needs the execute bit before it can be started as a program.
				Process.Start("chmod", "+x '" + program + "'").WaitForExit();
				using (MainForm form = new MainForm())
				{
					Call(form, "OnStartQuickSupportToolStripMenuItemClick", null, EventArgs.Empty);
					Pump(() => File.Exists(marker), 5000);
					Assert.True(File.Exists(marker));
				}
			}
			finally
			{
				File.Delete(program);
			}
		}

		[Fact]
		public void LoggingWindow_ShowsTheChosenLog()
		{
			// A log of its own, which no other test or worker writes to or deletes.
			SimpleLog log = new SimpleLog("loggingwindow");
			log.WriteLog("line for the logging window");
			using (LoggingWindow window = new LoggingWindow())
			{
				TextBox text = window.Controls.OfType<TextBox>().Single();
				// Choosing the log's file name loads that log into the window's only text box.
				window.Controls.OfType<ComboBox>().Single().SelectedItem = Path.GetFileName(log.CurrentFilePath);
				Assert.Contains("line for the logging window", text.Text);
			}
		}

		[Fact]
		public void PremiumPlus_OpensOneWindow()
		{
			using (MainForm form = new MainForm())
			{
				Call(form, "OnPremiumPlusToolStripMenuItemClick", null, EventArgs.Empty);
				// A second click must not open another window.
				Call(form, "OnPremiumPlusToolStripMenuItemClick", null, EventArgs.Empty);
				var open = Application.OpenForms.OfType<PlusPerformanceAdvertiseForm>().ToList();
				Assert.Single(open);
				// Closes the window so it does not linger into later tests.
				open[0].Close();
			}
		}

		[Fact]
		public void ZoomMenu_SetsZoomAndChecksItsItem()
		{
			// The zoom factor is not among Saved's names, so it is kept here and put back in
			// finally.
			int zoom = AppsConfig.BrowserControlZoomFactor;
			try
			{
				using (MainForm form = new MainForm())
				{
					ToolStripMenuItem item = (ToolStripMenuItem) Field(form, "zoom125MenuItem");
					// The clicked item is passed as sender, and the handler takes 125 from it.
					Call(form, "OnBrowserControlContextMenuClick", item, EventArgs.Empty);
					Assert.Equal(125, AppsConfig.BrowserControlZoomFactor);
					// The opening handler checks the item matching the current zoom and unchecks
					// the rest, including the 100 item.
					Call(form, "OnBrowserControlContextMenuOpening", null, new System.ComponentModel.CancelEventArgs());
					Assert.True(item.Checked);
					Assert.False(((ToolStripMenuItem) Field(form, "zoom100MenuItem")).Checked);
				}
			}
			finally
			{
				AppsConfig.BrowserControlZoomFactor = zoom;
			}
		}

		[Theory]
		[InlineData(true, false, true)]
		[InlineData(true, true, false)]  // purging by vehicle count: no memory watch
		[InlineData(false, false, false)]
		public void MemoryWatchdog_ShowsLoadWhenPurgingByMemory(bool deleteAll, bool byCount, bool shown)
		{
			using (new Saved())
			using (MainForm form = new MainForm())
			{
				AppsConfig.DeleteAllCarsList = deleteAll;
				AppsConfig.DeleteAllCarsListByVehicleCount = byCount;
				// A known title, so the suffix the tick may append can be checked with EndsWith.
				form.Text = "Carbon";
				Call(form, "OnMemoryLoadTimerTick", null, EventArgs.Empty);
				Assert.Equal(shown, form.Text.EndsWith("% Arbeitsspeicherauslastung]"));
			}
		}

		// ---------- helpers ----------

		private static void PointAtUpdate(int port)
		{
			// Both URLs point at the UpdateServer on the given port.
			AppsConfig.UpdateVersionURL = "http://127.0.0.1:" + port + "/version.txt";
			AppsConfig.UpdateURL = "http://127.0.0.1:" + port + "/CarbonSetup.exe";
		}

		private static string UpdateData(string version)
		{
			string folder = TempDir();
			// version.txt holds the version and a newline; the setup is a five-byte file, enough
			// for the byte comparison.
			File.WriteAllText(Path.Combine(folder, "version.txt"), version + "\n");
			File.WriteAllBytes(Path.Combine(folder, "CarbonSetup.exe"), new byte[] { 77, 90, 1, 2, 3 });
			return folder;
		}

		private static string TempDir()
		{
			// A fresh folder under the system temp path on each call; "N" writes the Guid as 32
			// digits without hyphens.
			string dir = Path.Combine(Path.GetTempPath(), "carbon-i7-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// An aiosmtpd server that takes a login and mail only after STARTTLS, with a new
		/// self-signed certificate that the test trusts (Saved puts the certificate check back). It
		/// allows old ciphers, because Mono's SmtpClient speaks TLS 1.0 only.
		/// </summary>
		private static Server TlsSmtp(int port)
		{
			string dir = TempDir(), cert = Path.Combine(dir, "cert.pem"), key = Path.Combine(dir, "key.pem");
			Process.Start("openssl", "req -x509 -newkey ec -pkeyopt ec_paramgen_curve:prime256v1 -nodes -days 1 -subj /CN=127.0.0.1 -keyout " + key + " -out " + cert).WaitForExit();
			string trusted = new X509Certificate2(cert).GetCertHashString();
			// A process-wide hook: a server certificate is accepted only when its hash equals that
			// of the new one, and Saved puts the previous callback back.
			ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == trusted;
			// The script gets cert, key and port as sys.argv 1 to 3. Debugging prints each message
			// to stdout, which Server gathers into Output. The authenticator accepts any login,
			// and the endless wait keeps the process alive.
			return new Server("-c \"import ssl,sys,threading;from aiosmtpd.controller import Controller;from aiosmtpd.handlers import Debugging;from aiosmtpd.smtp import AuthResult;"
				+ "c=ssl.create_default_context(ssl.Purpose.CLIENT_AUTH);c.load_cert_chain(sys.argv[1],sys.argv[2]);c.set_ciphers('ALL:@SECLEVEL=0');"
				+ "Controller(Debugging(),hostname='127.0.0.1',port=int(sys.argv[3]),tls_context=c,require_starttls=True,authenticator=lambda *a:AuthResult(success=True)).start();threading.Event().wait()\" "
				+ cert + " " + key + " " + port, port);
		}

		private static string TempFile(string text)
		{
			// Each file gets its own folder, so the fixed name data.txt never clashes.
			string path = Path.Combine(TempDir(), "data.txt");
			File.WriteAllText(path, text + "\n");
			return path;
		}

		/// <summary>Runs the message loops (this thread's and the UI thread's, where WinForms hands
		/// completions) until the condition holds or the time is up.</summary>
		private static void Pump(Func<bool> done, int timeoutMs)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The condition is checked first, so Pump returns at once when it already holds; it
			// does not fail on timeout, so callers assert afterwards.
			while (!done() && watch.ElapsedMilliseconds < timeoutMs)
			{
				Application.DoEvents();
				// The shared STA thread owns the forms built through RunSta, so its loop is turned
				// as well.
				Carbon.Tests.Support.TestSupport.RunSta(Application.DoEvents);
				Thread.Sleep(20);
			}
		}

		private static FieldInfo FieldInfo(object owner, string name)
		{
			// Looks only at the object's runtime type: unlike TestSupport.Get it does not walk
			// base types, so a private field declared in a base class is not found.
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}

		private static object Field(object owner, string name)
		{
			return FieldInfo(owner, name).GetValue(owner);
		}

		/// <summary>
		/// Reads an int field, as the counter checks need.
		/// </summary>
		private static int Get(object owner, string name)
		{
			return (int) Field(owner, name);
		}

		private static void Set(object owner, string name, object value)
		{
			FieldInfo(owner, name).SetValue(owner, value);
		}

		private static void Call(object owner, string name, params object[] args)
		{
			// Finds only non-public instance methods; an exception thrown by the method arrives
			// wrapped in a TargetInvocationException.
			owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
		}

		/// <summary>Keeps the settings and shutdown state a test changes and puts them back.</summary>
		private sealed class Saved : IDisposable
		{
			/// <summary>
			/// Each name must be a public static field of AppsConfig, because GetField without
			/// flags finds only public members; an unknown name makes the constructor throw.
			/// </summary>
			private static readonly string[] Names =
			{
				"ARHOST_HTTP", "PHPFolder", "ARHOST_FTP", "ARHOST_MAIL", "ARHOST_MAIL_Port", "ARHOST_MAIL_RetryPort", "SoftwareId", "SoftwareKey",
				"Host_MobileSpider", "Host_AlternateMobile", "Host_AlternateEbayKl", "UpdateVersionURL", "UpdateURL",
				"CloseApplicationWithoutWarning", "DeleteAllCarsList", "DeleteAllCarsListByVehicleCount", "appIsShuttingDown", "forceShutdown"
			};
			/// <summary>
			/// The values are read when the using starts, before the test changes anything.
			/// </summary>
			private readonly Dictionary<string, object> values = Names.ToDictionary(n => n, n => typeof(AppsConfig).GetField(n).GetValue(null));
			private readonly string ftpUser = AppsConfig.CredentialsFTPDraromex.UserName, ftpPassword = AppsConfig.CredentialsFTPDraromex.Password;
			private readonly System.Net.Security.RemoteCertificateValidationCallback certificateCheck = ServicePointManager.ServerCertificateValidationCallback;

			public void Dispose()
			{
				foreach (var value in values)
				{
					// SetValue takes null as its target for a static field.
					typeof(AppsConfig).GetField(value.Key).SetValue(null, value.Value);
				}
				AppsConfig.CredentialsFTPDraromex.UserName = ftpUser;
				AppsConfig.CredentialsFTPDraromex.Password = ftpPassword;
				ServicePointManager.ServerCertificateValidationCallback = certificateCheck;
				// A close runs the shutdown, which stops the worker registry for good.
				object workers = typeof(Carbon.Storage.Repositories.Workers).GetField("repository", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
				// Clears the registry's non-public ShuttingDown flag so that later tests can use
				// it again.
				workers.GetType().GetProperty("ShuttingDown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(workers, false);
			}
		}

		/// <summary>Collects the lines a log writes while it is open.</summary>
		private sealed class Lines : IDisposable
		{
			private readonly SimpleLog log;
			private readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();

			public Lines(SimpleLog log)
			{
				this.log = log;
				// A ConcurrentQueue, because lines may be written from other threads; Enqueue is
				// subscribed as a method group.
				log.LineWritten += lines.Enqueue;
			}

			public List<string> All
			{
				get { return lines.ToList(); }
			}

			public void Dispose()
			{
				// A delegate for the same queue and method equals the one added in the
				// constructor, so this removes it.
				log.LineWritten -= lines.Enqueue;
			}
		}

		/// <summary>A Debian server (python3 module) started for one test, stopped at the end.</summary>
		private sealed class Server : IDisposable
		{
			private readonly Process process;
			private readonly ConcurrentQueue<string> output = new ConcurrentQueue<string>();

			public Server(string arguments, int port)
			{
				// -u turns off python's output buffering, so printed lines reach the pipe while
				// the server runs and Output sees them.
				ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "-u " + arguments)
				{
					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true
				};
				process = Process.Start(start);
				process.OutputDataReceived += (s, e) => { if (e.Data != null) output.Enqueue(e.Data); };
				// Error output is read and dropped so that its pipe never fills and stalls the
				// process.
				process.ErrorDataReceived += (s, e) => { };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				Stopwatch watch = Stopwatch.StartNew();
				// Tries to connect for up to 10 s until the port accepts; after that the
				// constructor returns anyway.
				while (watch.ElapsedMilliseconds < 10000)
				{
					try
					{
						using (new TcpClient("127.0.0.1", port))
						{
							return;
						}
					}
					catch (SocketException)
					{
						Thread.Sleep(100);
					}
				}
			}

			public string Output
			{
				get { return string.Join("\n", output); }
			}

			public void Dispose()
			{
				try
				{
					// Kill throws if the process has already exited; that and any other error are
					// ignored, so Dispose still releases the process.
					process.Kill();
					process.WaitForExit(5000);
				}
				catch (Exception)
				{
				}
				process.Dispose();
			}
		}
	}
}
