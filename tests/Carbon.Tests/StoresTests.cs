/*
 * Checks the stores that sit beside the filter store: the parking list and own sites kept in XML
 * files in the config folder, the per-filter hit lists and the static hit registry, the thread and
 * worker registries, the first-in-first-out hand-off queues, per-market spider parameters, the
 * delayable vehicle queue and the debug listeners. Tests that write config files run inside
 * KeepingFile. Tests that touch static state put it back in finally blocks, so later tests start
 * from the program's own data. SideBySide drives a store from several threads at once, and its
 * private collections are then read through TestSupport to check they stayed in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Carbon.App;
using Carbon.Classes;
using Carbon.Classes.ManageableWorker;
using Carbon.DataModel;
using Carbon.ExchangeInterfaces.Base.Parameter;
using Carbon.InterfaceBridge;
using Carbon.Storage;
using Carbon.Tests.Support;
using Carbon.ThreadManaging;
using MobileLookupData.Enums;
using Xunit;

namespace Carbon.Tests
{
	/// <summary>The stores beside the filter store: parking list, own locations, hits, registries and queues.</summary>
	public class StoresTests
	{
		/// <summary>Runs the body and puts a config-folder file back as it was.</summary>
		private static void KeepingFile(string path, Action body)
		{
			// A null snapshot stands for a missing file, so afterwards any file the body created
			// is deleted; an existing file, even an empty one, gets its old text back.
			string before = File.Exists(path) ? File.ReadAllText(path) : null;
			try { body(); }
			finally { if (before == null) File.Delete(path); else File.WriteAllText(path, before); }
		}

		[Fact]
		public void ParkingList_IsSavedAndLoadedOncePerVehicle()
		{
			KeepingFile(AppPaths.ConfigPathWithFile("parking", "xml"), () =>
			{
				var repo = new ParkplatzRepository();
				int raised = 0;
				// Counts the notifications; only adds the repository accepts should raise one.
				repo.RaiseAddContainer = v => raised++;
				repo.Add(new CarContainerParkplatz(VehicleRecordTests.Car("1")));
				// Same car id and market as the first add, so it is a duplicate: after three adds
				// raised is 2, one for the first car and one for the copy on another market below.
				repo.Add(new CarContainerParkplatz(VehicleRecordTests.Car("1")));
				CarContainer other = VehicleRecordTests.Car("1");
				other.Market = VehicleMarket.Autoscout24;
				repo.Add(new CarContainerParkplatz(other));
				Assert.Equal(2, raised);
				repo.Save();

				var loaded = new ParkplatzRepository();
				loaded.Load();
				// A second Load must not append the saved entries again, so the count stays 2.
				loaded.Load();
				Assert.Equal(2, loaded.Count());
				Assert.True(loaded.Contains(other));
			});
		}

		[Fact]
		public void OwnLocations_AreSavedToLocationsXmlAndLoadedBack()
		{
			string path = AppPaths.ConfigPathWithFile("locations", "xml");
			KeepingFile(path, () =>
			{
				try
				{
					LocationsRepository.Add(new LocationContainer { UniqueID = 7, Description = "Filiale", ZipCode = "10115", City = "Berlin", Street = "Weg 1" });
					LocationsRepository.Add(new LocationContainer { UniqueID = 8, ZipCode = "80331", IsActive = false });
					Assert.True(LocationsRepository.Save());
					// Load is private and static, so it is called on the type by reflection to
					// refill the list from the file just written.
					TestSupport.Call(typeof(LocationsRepository), "Load");

					// Only active sites are saved; a site is known by its trimmed, case-blind address.
					Assert.DoesNotContain(LocationsRepository.GetAll(), l => l.UniqueID == 8);
					// Site 7 was saved as "10115" and "Berlin"; this probe differs only by a
					// leading space and letter case.
					Assert.True(LocationsRepository.IsKnownLocation(new LocationContainer { ZipCode = " 10115", City = "BERLIN", Street = "Weg 1" }));

					// Asking for the active sites keeps the inactive ones in the list.
					LocationsRepository.Add(new LocationContainer { UniqueID = 9, ZipCode = "50667", IsActive = false });
					Assert.True(LocationsRepository.HasActiveLocations());
					Assert.Contains(LocationsRepository.GetAll(), l => l.UniqueID == 9);
				}
				finally
				{
					File.Delete(path);
					// The file is deleted and reloaded first, so the static list drops the test's
					// sites; KeepingFile then writes back the earlier file text.
					TestSupport.Call(typeof(LocationsRepository), "Load");
				}
			});
		}

		[Fact]
		public void FilterHits_AreKeptPerFilterAndRemovedById()
		{
			var filter = new FilterContainer();
			CarContainer a = VehicleRecordTests.Car("1"), b = VehicleRecordTests.Car("2");
			filter.AddVehicle(a);
			filter.AddVehicle(b);
			Assert.Equal(2, filter.FilterCount);
			// AddVehicle also gives each vehicle a back link to the filter that found it.
			Assert.Same(filter, a.GetFoundFilter());

			// A new record with the same car id, not the instance a: removal goes by id, and a's
			// back link is cleared along with it.
			filter.RemoveVehicles(new List<CarContainer> { VehicleRecordTests.Car("1") });
			Assert.Equal(new[] { b }, filter.GetFoundVehicles());
			Assert.Null(a.GetFoundFilter());

			filter.DeleteAllFilteredVehicleList();
			Assert.Equal(0, filter.FilterCount);
			Assert.Null(b.GetFoundFilter());
		}

		[Fact]
		public void HitRegistry_TracksFiltersAndTellsOfTheirHits()
		{
			FilterContainer one = new FilterContainer { FilterId = 1 }, two = new FilterContainer { FilterId = 2 }, three = new FilterContainer { FilterId = 3 };
			var added = new List<string>();
			// Each notification is recorded as "carid@filterId".
			FilterTrefferManagement.FilterTrefferManagement_AddCarContainer onHit = (cc, fc) => added.Add(cc.carid + "@" + fc.FilterId);
			// The event is static, so the handler comes off in finally; otherwise it would keep
			// collecting during later tests.
			FilterTrefferManagement.myFilterTrefferManagement_AddCarContainer += onHit;
			try
			{
				// Filter one is passed twice, yet after two is added the values read just 1 and 2:
				// a duplicate is registered once.
				FilterTrefferManagement.InitializeFilterTrefferManagement(new List<FilterContainer> { one, one });
				FilterTrefferManagement.AddFilter(two);
				Assert.Equal(new[] { 1, 2 }, FilterTrefferManagement.GetFilterTrefferDict().Values.OrderBy(v => v));

				CarContainer hit = VehicleRecordTests.Car("h");
				one.AddVehicle(hit);
				// x was never added to one and raises nothing; hit belongs to one, and the call
				// for two below raises nothing either, leaving "h@1" alone.
				FilterTrefferManagement.AddCarContainer(new List<CarContainer> { hit, VehicleRecordTests.Car("x") }, one);
				FilterTrefferManagement.AddCarContainer(hit, two);
				Assert.Equal(new[] { "h@1" }, added);

				// Three takes two's place; after one is removed, three is the only key.
				FilterTrefferManagement.UpdateFilterContainer(two, three);
				FilterTrefferManagement.RemoveFilter(one);
				Assert.Equal(new[] { three }, FilterTrefferManagement.GetFilterTrefferDict().Keys);

				// A copy taken while another thread adds and removes a filter is whole.
				var four = new FilterContainer { FilterId = 4 };
				// One thread adds and removes four over and over while the other takes copies;
				// every copy must still hold three.
				SideBySide(() => { FilterTrefferManagement.AddFilter(four); FilterTrefferManagement.RemoveFilter(four); },
					() => Assert.Contains(three, FilterTrefferManagement.GetFilterTrefferDict().Keys));
			}
			finally
			{
				FilterTrefferManagement.myFilterTrefferManagement_AddCarContainer -= onHit;
				FilterTrefferManagement.InitializeFilterTrefferManagement(Carbon.Storage.Repositories.Filter.GetFilterList());
			}
		}

		[Fact]
		public void ThreadRepo_StartsOnRequestAndEndsRegisteredThreads()
		{
			var started = new ManualResetEventSlim();
			// A fresh name each run keeps this thread apart from threads that other tests
			// registered.
			string name = "t2-" + Guid.NewGuid();
			// With the third argument false the action is registered but not started, as the 200
			// ms wait confirms; the same name with true then starts it.
			ThreadRepo.Instance.AddToThreadPool(() => { started.Set(); Thread.Sleep(Timeout.Infinite); }, name, false, false);
			Assert.False(started.Wait(200));
			ThreadRepo.Instance.AddToThreadPool(() => { started.Set(); Thread.Sleep(Timeout.Infinite); }, name, true);
			Assert.True(started.Wait(5000));
			Assert.True(ThreadRepo.Instance.GetAliveThreads() >= 1);

			// The threads sleep forever, so they end only through KillAllRunningThreads, which
			// gets up to 5 s.
			ThreadRepo.Instance.KillAllRunningThreads();
			Assert.True(SpinWait.SpinUntil(() => ThreadRepo.Instance.GetAliveThreads() == 0, 5000));
		}

		private class IdleWorker : ManageableWorker
		{
			public IdleWorker(bool stubborn) : base("t2-worker", 20) { Stubborn = stubborn; }
			public bool Stubborn;
			/// <summary>
			/// A willing worker's DoWork returns at once; a stubborn one loops for as long as the
			/// field stays true, and nothing here changes it.
			/// </summary>
			protected override void DoWork() { while (Stubborn) Thread.Sleep(20); }
		}

		[Fact]
		public void WorkerRepository_StopsWorkersAndAbortsThoseThatDoNotEnd()
		{
			IdleWorker willing = new IdleWorker(false), stubborn = new IdleWorker(true);
			bool stoppedAction = false;
			willing.Start();
			stubborn.Start();
			var repo = new WorkerRepository();
			repo.Add(willing);
			repo.Add(stubborn);
			// The action runs once the worker has stopped; the spin below waits for that stop
			// before the flag is read.
			willing.StopAndExecuteWhenStopped(() => stoppedAction = true);
			repo.Remove(willing);
			Assert.True(SpinWait.SpinUntil(() => !willing.IsRunning, 5000));
			Assert.True(stoppedAction);

			// The stubborn worker never leaves DoWork on its own, so only the shutdown stop can
			// end it within the 5 s.
			repo.StopWorkOnShutdown();
			Assert.True(SpinWait.SpinUntil(() => !stubborn.IsRunning, 5000));
		}

		/// <summary>Runs the actions side by side for half a second, each over and over.</summary>
		private static void SideBySide(params Action[] actions)
		{
			// All actions share one deadline, so they start and stop together.
			DateTime stop = DateTime.UtcNow.AddMilliseconds(500);
			// LongRunning gives each action its own thread instead of a pool slot, so the actions
			// really overlap; WaitAll rethrows whatever any of them threw.
			Task.WaitAll(actions.Select(action => Task.Factory.StartNew(() => { while (DateTime.UtcNow < stop) action(); }, TaskCreationOptions.LongRunning)).ToArray());
		}

		[Fact]
		public void Registries_StayInStepWhenUsedFromSeveralThreads()
		{
			var vehicles = new CarContainerRepository();
			CarContainer a = VehicleRecordTests.Car("a"), b = VehicleRecordTests.Car("b");
			// Each loop ends by removing what it added: a is deleted after every add, and b is
			// only ever added before a Clear. Whatever the interleaving, the store ends empty, and
			// the private id set must end empty too.
			SideBySide(() => { vehicles.Add(a); vehicles.Delete(a); }, () => { vehicles.Add(b); vehicles.Clear(); }, () => vehicles.GetCopy());
			Assert.Equal(0, vehicles.GetCount());
			Assert.Empty((HashSet<string>) TestSupport.Get(vehicles, "carIdHashes"));

			var workers = new WorkerRepository();
			IdleWorker one = new IdleWorker(false), two = new IdleWorker(false);
			// Each loop removes the worker it added, so the private Workers list must end empty.
			SideBySide(() => { workers.Add(one); workers.Remove(one); }, () => { workers.Add(two); workers.Remove(two); });
			Assert.Empty((List<ManageableWorker>) TestSupport.Get(workers, "Workers"));
		}

		[Fact]
		public void HandOffQueues_GiveFirstInFirstOut()
		{
			var vehicles = new CarContainerFilteringRepository();
			vehicles.Add(VehicleRecordTests.Car("1"));
			vehicles.Add(VehicleRecordTests.Car("2"));
			Assert.Equal("1", vehicles.GetFirstAndDelete().carid);
			Assert.Equal("2", vehicles.GetFirstAndDelete().carid);
			Assert.Null(vehicles.GetFirstAndDelete());

			var jobs = new AutoscoutInterfaceVehiclesRepository();
			jobs.Add(new AutoscoutInterfaceJob { Vehicle = VehicleRecordTests.Car("1") });
			jobs.Add(new AutoscoutInterfaceJob { Vehicle = VehicleRecordTests.Car("2") });
			Assert.Equal("1", jobs.GetNextAndRemove().Vehicle.carid);
			Assert.Equal("2", jobs.GetNextAndRemove().Vehicle.carid);
			Assert.Null(jobs.GetNextAndRemove());
		}

		[Fact]
		public void SpiderParameters_AreKeptPerMarketUpToTheLimit()
		{
			var repo = new SpiderExchangeParameterRepository();
			// Four offers with values 0 to 3 under the limit: only 0, 1 and 2 are kept.
			for (int i = 0; i < 4; i++) repo.AddOnlyWhenLimitNotReached(VehicleMarket.Mobile, new SpiderExchangeParameter("p", i.ToString()));
			// Add ignores the limit, so "x" becomes the fourth entry.
			repo.Add(VehicleMarket.Mobile, new SpiderExchangeParameter("q", "x"));
			List<SpiderExchangeParameter> mobile = repo.GetValue(VehicleMarket.Mobile);
			// Clearing the returned list leaves the store untouched, because GetValue hands out a
			// copy; a market with no entries gives an empty list.
			mobile.Clear();
			Assert.Equal(new[] { "0", "1", "2", "x" }, repo.GetValue(VehicleMarket.Mobile).Select(p => p.Value));
			Assert.Empty(repo.GetValue(VehicleMarket.Autoscout24));
			repo.Clear(VehicleMarket.Mobile);
			Assert.Empty(repo.GetValue(VehicleMarket.Mobile));
		}

		[Fact]
		public void VehicleQueue_HandsOutDueVehiclesInOrderOnItsTick()
		{
			var batches = new List<List<CarContainer>>();
			var queue = new VehicleDelayableQueue(TimeSpan.FromHours(1), batches.Add);
			queue.Enqueue(VehicleRecordTests.Car("1"));
			queue.Enqueue(VehicleRecordTests.Car("2"));
			// The private tick handler is called directly, with no timer wait; both cars are
			// younger than the hour-long delay, so nothing is handed out.
			TestSupport.Call(queue, "OnTimerTick", null, EventArgs.Empty);
			Assert.Empty(batches);

			// With no delay both cars are due: the two ticks yield a single batch holding both
			// cars in enqueue order, and no empty batch is handed out.
			queue.Delay = TimeSpan.Zero;
			TestSupport.Call(queue, "OnTimerTick", null, EventArgs.Empty);
			TestSupport.Call(queue, "OnTimerTick", null, EventArgs.Empty);
			Assert.Equal(new[] { "1", "2" }, batches.Single().Select(c => c.carid));
			queue.Dispose();
		}

		[Fact]
		public void DebugRepository_TellsItsListenersOnly()
		{
			var repo = new DebugRepository();
			var seen = new List<string>();
			DebugRepository.DebugInfoEventDelegate listener = (spider, host, error, info) => seen.Add(spider + "|" + host + "|" + error + "|" + info);
			// No listener is attached yet, so this entry reaches nobody, and the listener added
			// next does not receive it either.
			repo.Add("s", "h", "e", "nobody listens");
			repo.AddEventListener(listener);
			repo.Add("Mobile", "127.0.0.1", "timeout", "i");
			repo.RemoveEventListener(listener);
			repo.Add("s", "h", "e", "gone");
			// Only the call made while the listener was attached arrives, with its four arguments
			// in order.
			Assert.Equal(new[] { "Mobile|127.0.0.1|timeout|i" }, seen);
		}
	}
}
