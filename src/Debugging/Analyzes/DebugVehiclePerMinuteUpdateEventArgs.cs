/*
 * Carries data for a debug update: a vehicle count and a list of time differences, both optional
 * and defaulting to zero and null.
 */
using System;
using System.Collections.Generic;

namespace Carbon.Debugging.Analyzes
{
  public class DebugVehiclePerMinuteUpdateEventArgs : EventArgs
  {
    public DebugVehiclePerMinuteUpdateEventArgs(int vehiclesCount = 0, List<TimeSpan> vehiclesDiffTimes = null)
    {
      VehiclesCount = vehiclesCount;
      VehiclesDiffTimes = vehiclesDiffTimes;
    }

    public List<TimeSpan> VehiclesDiffTimes { get; set; }
    public int VehiclesCount { get; set; }
  }
}
