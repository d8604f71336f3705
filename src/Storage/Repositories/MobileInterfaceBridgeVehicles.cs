using System.Collections.Concurrent;
using Carbon.InterfaceBridge;

namespace Carbon.Storage.Repositories
{
	/// <summary>
	/// The program's one queue of mobile.de jobs waiting for the interface bridge worker (FIFO).
	/// </summary>
	public static class MobileInterfaceBridgeVehicles
	{
		private static readonly ConcurrentQueue<MobileInterfaceBridgeJob> jobs = new ConcurrentQueue<MobileInterfaceBridgeJob>();

		public static void Add(MobileInterfaceBridgeJob job) => jobs.Enqueue(job);

		/// <summary> The oldest job, removed from the queue, or null. </summary>
		public static MobileInterfaceBridgeJob GetNextAndRemove()
		{
			MobileInterfaceBridgeJob job;
			return jobs.TryDequeue(out job) ? job : null;
		}
	}
}
