/*
 * Keeps CarContainer objects unique by their carid. A list holds the containers in insertion
 * order, and a HashSet of carids answers duplicate checks without scanning the list. Add, Delete
 * and Clear change both collections under the list's lock. GetCopy builds a second repository that
 * shares the same container objects. VehicleHashHistory is a separate helper that stores int
 * hashes along with a first-seen time.
 */
using System;
using System.Collections.Generic;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Storage
{
    /// <summary>
    /// HashList permits duplicates because Add does not check for them, and Contains scans the list
    /// linearly.
    /// </summary>
    internal class VehicleHashHistory
    {
        public DateTime FirstSeenDate;

        public List<int> HashList = new List<int>();

        public bool Contains(int hashValue)
        {
            return HashList.Contains(hashValue);
        }

        public void Add(int hashValue)
        {
            HashList.Add(hashValue);
        }
    }

    public class CarContainerRepository
    {
        /// <summary>
        /// Mirrors the carid values of CarContainers, and is the only thing checked when deciding
        /// whether a container is a duplicate.
        /// </summary>
        private System.Collections.Generic.HashSet<string> carIdHashes;


        public List<CarContainer> CarContainers { get; set; }

        public CarContainerRepository()
        {
            CarContainers = new List<CarContainer>();
            carIdHashes = new HashSet<string>();
        }

        /// <summary>
        /// A null list is only logged. Each element goes through the single-container Add, so null
        /// elements and repeated carids are skipped silently and its results are discarded.
        /// </summary>
        public void Add(List<CarContainer> containers)
        {
            if (containers != null)
            {
                foreach (var container in containers)
                {
                    Add(container);
                }
            }
            else
            {
                ErrorLogging.GetInstance().WriteLogMessage("CarContainerRepository,Add", "containers ist null");
            }
        }

        /// <summary>
        /// Returns false for null and for a carid that is already stored. Both collections change
        /// under the same lock in Add, Delete and Clear, so they stay in step.
        /// </summary>
        public bool Add(CarContainer container)
        {
            if (container != null)
            {
                lock (CarContainers)
                {
                    if (!carIdHashes.Contains(container.carid))
                    {
                        CarContainers.Add(container);
                        carIdHashes.Add(container.carid);
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            else
            {
                return false;
            }
        }

        public bool Delete(CarContainer container)
        {
            if(container != null)
            {
                lock (CarContainers)
                {
                    // The carid is dropped before the list removal, so it leaves the set even when
                    // this exact object was not in the list.
                    carIdHashes.Remove(container.carid);
                    return CarContainers.Remove(container);
                }
            }
            else
            {
                return false;
            }
        }

        public bool Clear()
        {
            if (CarContainers != null)
            {
                lock (CarContainers)
                {
                    CarContainers.Clear();
                    carIdHashes.Clear();
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Reads Count without taking the lock, so a concurrent Add or Delete may not be reflected.
        /// </summary>
        public int GetCount()
        {
            return CarContainers.Count;
        }

        /// <summary>
        /// Re-adding each container gives the copy its own list and carid set while sharing the
        /// container objects themselves. Taking this lock first and then the copy's own lock inside
        /// Add involves two different objects.
        /// </summary>
        public CarContainerRepository GetCopy()
        {
            CarContainerRepository copy = new CarContainerRepository();

            lock (CarContainers)
            {
                foreach (var container in CarContainers)
                    copy.Add(container);
            }

            return copy;
        }
    }
}
