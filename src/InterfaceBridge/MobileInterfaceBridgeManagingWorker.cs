namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Works off the mobile.de interface bridge jobs.
    /// </summary>
    public class MobileInterfaceBridgeManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
    {
        public MobileInterfaceBridgeManagingWorker() : base("MobileInterfaceBridgeManagingWorker", 250)
        {
        }
    }
}
