using System;
using System.Collections.Generic;

namespace Carbon.Storage
{
    /// <summary>
    /// Listeners told of each found vehicle (id and time found).
    /// </summary>
    public class FoundVehiclesRepository
    {
        public delegate void NewFoundVehicleDelegate(KeyValuePair<string, DateTime> vehicle);
        private NewFoundVehicleDelegate events;

        /// <summary>Tells the listeners of a vehicle just found.</summary>
        public void Add(string vehicleId, DateTime foundTime)
        {
            events?.Invoke(new KeyValuePair<string, DateTime>(vehicleId, foundTime));
        }

        public void AddEventListener(NewFoundVehicleDelegate eventListener)
        {
            events += eventListener;
        }

        public void RemoveEventListener(NewFoundVehicleDelegate eventListener)
        {
            events -= eventListener;
        }
    }
}
