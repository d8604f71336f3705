using Carbon.InterfaceBridge;

namespace Carbon.Storage.Repositories
{
	/// <summary>
	/// The program's one queue of AutoScout24 jobs waiting for the AutoScout24 interface worker.
	/// </summary>
	public static class AutoscoutInterfaceVehicles
	{
		private static readonly AutoscoutInterfaceVehiclesRepository repository = new AutoscoutInterfaceVehiclesRepository();

		public static void Add(AutoscoutInterfaceJob job) => repository.Add(job);
		public static AutoscoutInterfaceJob GetNextAndRemove() => repository.GetNextAndRemove();
	}
}
