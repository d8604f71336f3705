namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Works off the AutoScout24 interface jobs.
    /// </summary>
    public class AutoscoutInterfaceManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
    {
        public AutoscoutInterfaceManagingWorker() : base("AutoscoutInterfaceManagingWorker", 250)
        {
        }
    }
}
