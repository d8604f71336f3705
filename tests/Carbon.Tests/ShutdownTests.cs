/*
 * Runs the main form's closing handler for a Windows shutdown while a worker runs, a pooled thread
 * sleeps, a new filter sits in the shared repository and the AutoScout24 spider host has a new
 * value. It then checks the results of that shutdown: the worker stopped, the thread ended, the
 * filters and config were written, and the steps were logged. The finally block puts back the
 * host, the shutdown flags, the config file and the filter file so that later tests start from the
 * earlier state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Carbon.App;
using Carbon.Classes.ManageableWorker;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Forms;
using Carbon.Storage;
using Carbon.Tests.Support;
using Carbon.ThreadManaging;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>The close: ProgrammHerunterfahren as OnMainFormClosing runs it when no question is asked.</summary>
	public class ShutdownTests
	{
		private class Worker : ManageableWorker
		{
			public Worker() : base("t2-shutdown", 50) { }
		}

		[Fact]
		public void ClosingWithoutQuestion_StopsWorkAndSavesFiltersAndConfig()
		{
			string configPath = AppsConfig.ConfigFilePath;
			// A null here means no config file existed before the test, so the finally block
			// deletes the file instead of writing the old text back.
			string configBefore = File.Exists(configPath) ? File.ReadAllText(configPath) : null;
			string dfg = AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END);
			string host = AppsConfig.Host_AS24Spider;
			string filterName = "t2-" + Guid.NewGuid();
			var worker = new Worker();
			try
			{
				// A free loopback port gives a host value that appears in no earlier config, so
				// the config assertion below can find it only if the shutdown saved the config.
				AppsConfig.Host_AS24Spider = "127.0.0.1:" + TestSupport.FreePort();
				Carbon.Storage.Repositories.Filter.InsertList(new List<FilterContainer> { new FilterContainer { Filtername = filterName } }, false);
				worker.Start();
				var threadEnded = new ManualResetEventSlim();
				// The thread sleeps forever and can end only by being interrupted or aborted; its
				// finally sets threadEnded, which the test waits on for up to 5 s.
				ThreadRepo.Instance.AddToThreadPool(() => { try { Thread.Sleep(Timeout.Infinite); } finally { threadEnded.Set(); } }, "t2-shutdown");

				TestSupport.RunSta(() =>
				{
					using (var form = new MainForm())
					{
						TestSupport.Call(form, "OnMainFormClosing", form, new FormClosingEventArgs(CloseReason.WindowsShutDown, false));
					}
				});

				Assert.False(worker.IsRunning);
				Assert.True(threadEnded.Wait(5000));
				// The temporary filter file must be gone once the filters are saved.
				Assert.False(File.Exists(AppPaths.FilterPathWithFile(FilterContainerRepository.CRYPT_DATA_TEMP_FILE_NAME, FilterContainerRepository.CRYPT_DATA_FILE_END)));
				var saved = new FilterContainerRepository();
				Assert.True(saved.LoadFromXml(dfg));
				Assert.Contains(saved.GetFilterList(), f => f.Filtername == filterName);
				Assert.Contains("<Host_AS24Spider>" + AppsConfig.Host_AS24Spider + "</Host_AS24Spider>", File.ReadAllText(configPath));
				string log = File.ReadAllText(AppPaths.LogsPathWithFile("shutdownlog_" + DateTime.Now.ToString("yyyy-MM-dd"), "txt"));
				Assert.Contains("Starte ProgrammHerunterfahren | WindowsShutDown", log);
				Assert.Contains("Filter gespeichert | True", log);
				Assert.Contains("Konfiguration gespeichert", log);
			}
			finally
			{
				worker.Abort();
				AppsConfig.appIsShuttingDown = false;
				AppsConfig.Host_AS24Spider = host;
				// Clears the private ShuttingDown flag on the Workers repository through
				// reflection; otherwise later tests would find the repository still in shutdown.
				TestSupport.Set(TestSupport.Get(typeof(Carbon.Storage.Repositories.Workers), "repository"), "ShuttingDown", false);
				if (configBefore == null) File.Delete(configPath); else File.WriteAllText(configPath, configBefore);
				File.Delete(dfg);
				// Rereads the shared Filter repository after its file was deleted, so its list
				// follows the file and not the filter inserted above.
				Carbon.Storage.Repositories.Filter.LoadFromXml(dfg);
			}
		}
	}
}
