using Carbon.Storage.Repositories;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Works off the AutoScout24 interface jobs one by one: reads each vehicle's pictures from its
    /// listing page.
    /// </summary>
    public class AutoscoutInterfaceManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
    {
        public AutoscoutInterfaceManagingWorker() : base("AutoscoutInterfaceManagingWorker", 250)
        {
        }

        protected override void DoWork()
        {
            AutoscoutInterfaceJob job;
            while (!StopRequested && (job = AutoscoutInterfaceVehicles.GetNextAndRemove()) != null)
            {
                job.Interface.ReadAutoscoutPictures(job.Vehicle);
            }
        }
    }
}
