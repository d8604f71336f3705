/*
 * Gives the program one FoundVehiclesRepository through static methods; Add at once calls every
 * listener registered at that moment, and no found vehicle is kept.
 */
namespace Carbon.Storage.Repositories
{
    /// <summary>
    /// The program's one listener list for found vehicles.
    /// </summary>
    public static class FoundVehicles
    {
        private static readonly FoundVehiclesRepository repository = new FoundVehiclesRepository();

        /// <summary>
        /// A vehicle added while no listener is registered reaches no one, because the repository
        /// only invokes its listeners.
        /// </summary>
        public static void Add(string vehicleId, System.DateTime foundTime) => repository.Add(vehicleId, foundTime);
        public static void AddEventListener(FoundVehiclesRepository.NewFoundVehicleDelegate eventListener) => repository.AddEventListener(eventListener);
        public static void RemoveEventListener(FoundVehiclesRepository.NewFoundVehicleDelegate eventListener) => repository.RemoveEventListener(eventListener);
    }
}
