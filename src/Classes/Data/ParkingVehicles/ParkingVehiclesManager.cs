using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Carbon.App;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Classes.Data.ParkingVehicles
{
    /// <summary>
    /// Reads and writes the parking list, parking.xml in the config folder: one vehicle element per
    /// entry, in CarContainer's XML fragment format.
    /// </summary>
    public class ParkingVehiclesManager
    {
        private static readonly object fileLock = new object();
        private readonly string path = AppPaths.ConfigPathWithFile("parking", "xml");

        /// <summary>
        /// A missing or unreadable file gives an empty list; a vehicle that cannot be read is
        /// logged and left out.
        /// </summary>
        public List<CarContainerParkplatz> Load()
        {
            List<CarContainerParkplatz> vehicles = new List<CarContainerParkplatz>();
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (fileLock)
                {
                    if (!File.Exists(path))
                    {
                        return vehicles;
                    }
                    doc.Load(path);
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.GetInstance().WriteLogException("ParkingVehiclesManager:Load", path, ex.Message);
                return vehicles;
            }

            foreach (XmlElement element in doc.DocumentElement.SelectNodes("vehicle"))
            {
                try
                {
                    CarContainerParkplatz vehicle = new CarContainerParkplatz();
                    if (vehicle.LoadXmlVehicleElement(element))
                    {
                        vehicles.Add(vehicle);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogging.GetInstance().WriteLogException("ParkingVehiclesManager:Load", "Fahrzeug nicht lesbar", ex.Message);
                }
            }
            return vehicles;
        }

        /// <summary>
        /// Replaces the file with the given list.
        /// </summary>
        public void Save(List<CarContainerParkplatz> vehicles)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("parking");
            doc.AppendChild(root);
            foreach (CarContainerParkplatz vehicle in vehicles)
            {
                root.AppendChild(vehicle.GetVehicleXmlFragment(doc.CreateElement("vehicle"), doc));
            }
            lock (fileLock)
            {
                doc.Save(path);
            }
        }
    }
}
