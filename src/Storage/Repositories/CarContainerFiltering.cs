using Carbon.DataModel;

namespace Carbon.Storage.Repositories
{
    /// <summary>
    /// The program's one hand-off queue of found vehicles waiting for the filter worker.
    /// </summary>
    public static class CarContainerFiltering
    {
        private static readonly CarContainerFilteringRepository repository = new CarContainerFilteringRepository();

        public static void Add(CarContainer vehicle) => repository.Add(vehicle);
        public static CarContainer GetFirstAndDelete() => repository.GetFirstAndDelete();
    }
}
