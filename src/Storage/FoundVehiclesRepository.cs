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
