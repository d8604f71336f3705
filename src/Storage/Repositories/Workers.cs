/*
 * Static access to one WorkerRepository, where workers are added and removed, with
 * StopWorkOnShutdown passed on for program exit.
 */
using Carbon.Classes.ManageableWorker;

namespace Carbon.Storage.Repositories
{
    /// <summary>
    /// The program's one registry of running workers.
    /// </summary>
    public static class Workers
    {
        private static readonly WorkerRepository repository = new WorkerRepository();

        public static void Add(ManageableWorker worker) => repository.Add(worker);
        public static void Remove(ManageableWorker worker) => repository.Remove(worker);
        public static void StopWorkOnShutdown() => repository.StopWorkOnShutdown();
    }
}
