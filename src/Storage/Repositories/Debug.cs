/*
 * Passes each call to one DebugRepository held in a static field, so every spider's debug infos
 * and every listener meet in the same store.
 */
namespace Carbon.Storage.Repositories
{
    /// <summary>
    /// The program's one store of spider debug infos.
    /// </summary>
    public static class Debug
    {
        private static readonly DebugRepository repository = new DebugRepository();

        /// <summary>
        /// Only forwards the four texts; the repository decides what reaches listeners.
        /// </summary>
        public static void Add(string spider, string host, string error, string info) => repository.Add(spider, host, error, info);
        public static void AddEventListener(DebugRepository.DebugInfoEventDelegate eventListener) => repository.AddEventListener(eventListener);
        public static void RemoveEventListener(DebugRepository.DebugInfoEventDelegate eventListener) => repository.RemoveEventListener(eventListener);
    }
}
