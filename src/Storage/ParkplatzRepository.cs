/*
 * Holds the parking vehicles in a list paired with a set of keys. Each key is the vehicle's market
 * string followed by its carid, so a vehicle with the same market and id is stored only once. Load
 * and Add both check the set before adding, Remove and Clear keep the set and the list in step,
 * and reading and writing go through ParkingVehiclesManager.
 */
using System;
using System.Collections.Generic;
using Carbon.Classes.Data.ParkingVehicles;
using Carbon.DataModel;
using Carbon.Enums;

namespace Carbon.Storage
{
  public class ParkplatzRepository
  {
    /// <summary>
    /// Called after Add stores a new vehicle; it is not called for duplicates or by Load.
    /// </summary>
    public Action<CarContainerParkplatz> RaiseAddContainer;
    private HashSet<string> Keys;
    private List<CarContainerParkplatz> ParkingVehicles;

    public ParkplatzRepository()
    {
      Keys = new HashSet<string>();
      ParkingVehicles = new List<CarContainerParkplatz>();
    }

    public void Load()
    {
      // Reads before clearing, so an exception from the manager leaves the current vehicles in
      // place; among duplicates in the loaded data, the first one is kept.
      var parkingVehicles = new ParkingVehiclesManager().Load();
      Clear();

      foreach (var container in parkingVehicles)
      {
        if (Keys.Add(container.Market.GetString() + container.carid))
          ParkingVehicles.Add(container);
      }
    }

    public void Save()
    {
      var parkingVehiclesManager = new ParkingVehiclesManager();
      parkingVehiclesManager.Save(ParkingVehicles);
    }

    public List<CarContainerParkplatz> GetList()
    {
      return ParkingVehicles;
    }

    public bool Contains(CarContainerParkplatz vehicle)
    {
      return Keys.Contains(vehicle.Market.GetString() + vehicle.carid);
    }

    public bool Contains(CarContainer vehicle)
    {
      return Keys.Contains(vehicle.Market.GetString() + vehicle.carid);
    }

    public void Add(CarContainerParkplatz vehicle)
    {
      if (Keys.Add(vehicle.Market.GetString() + vehicle.carid))
      {
        ParkingVehicles.Add(vehicle);

        if (RaiseAddContainer != null)
          RaiseAddContainer(vehicle);
      }
    }

    public bool Remove(CarContainerParkplatz container)
    {
      // The list is touched only when the key was present, and the result is true only when both
      // removals succeed.
      return Keys.Remove(container.Market.GetString() + container.carid) && ParkingVehicles.Remove(container);
    }

    public void Clear()
    {
      Keys.Clear();
      ParkingVehicles.Clear();
    }

    public int IndexOf(CarContainerParkplatz vehicle)
    {
      return ParkingVehicles.IndexOf(vehicle);
    }

    public int Count()
    {
      return ParkingVehicles.Count;
    }

  }
}
