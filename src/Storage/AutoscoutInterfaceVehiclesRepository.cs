/*
 * Holds AutoscoutInterfaceJob objects as a first-in, first-out queue shared between threads. Add
 * appends a job, and GetNextAndRemove takes the oldest one, or null when the list is empty. Both
 * methods lock the same list so neither sees it mid-change.
 */
using Carbon.InterfaceBridge;
using System.Collections.Generic;
using System.Linq;

namespace Carbon.Storage
{
    public class AutoscoutInterfaceVehiclesRepository
    {
        /// <summary>
        /// Also used as the lock object, so it must not be replaced after construction.
        /// </summary>
        List<AutoscoutInterfaceJob> Jobs;

        public AutoscoutInterfaceVehiclesRepository()
        {
            Jobs = new List<AutoscoutInterfaceJob>();
        }

        public void Add(AutoscoutInterfaceJob job)
        {
            lock (Jobs)
            {
                Jobs.Add(job);
            }
        }
        public AutoscoutInterfaceJob GetNextAndRemove()
        {
            AutoscoutInterfaceJob nextRequest = null;
            lock (Jobs)
            {
                if (Jobs.Count > 0)
                {
                    nextRequest = Jobs.First();
                    // First() is index 0, so Remove takes out that entry and shifts the rest down
                    // one place.
                    Jobs.Remove(nextRequest);
                }
            }
            return nextRequest;
        }
    }
}
