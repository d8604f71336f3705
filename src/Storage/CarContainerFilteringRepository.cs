/*
 * Queues CarContainer objects in arrival order and is safe to use from several threads. Add
 * appends a container, and GetFirstAndDelete hands back the oldest one and drops it, returning
 * null when nothing is queued. Each call locks the list for its whole change.
 */
using System.Collections.Generic;
using System.Linq;
using Carbon.DataModel;

namespace Carbon.Storage
{
    public class CarContainerFilteringRepository
    {
        /// <summary>
        /// Doubles as the lock for both methods, so reassigning it would break the shared locking.
        /// </summary>
        List<CarContainer> CarContainerList;

        public CarContainerFilteringRepository()
        {
            CarContainerList = new List<CarContainer>();
        }

        public void Add(CarContainer vehicle)
        {
            lock (CarContainerList)
            {
                CarContainerList.Add(vehicle);
            }
        }
        public CarContainer GetFirstAndDelete()
        {
            CarContainer firstInLine = null;
            lock (CarContainerList)
            {
                if (CarContainerList.Count > 0)
                {
                    firstInLine = CarContainerList.First();
                    // Remove deletes the first matching element, which is the one First() just
                    // returned.
                    CarContainerList.Remove(firstInLine);
                }
            }
            return firstInLine;
        }
    }
}
