/*
 * Keeps the program's own locations in one static list, filled from the locations XML file in the
 * config folder the first time the class is used and written back by Save. Queries read that list
 * in place. IsKnownLocation, HasActiveLocations and, when asked, the zip code and country helpers
 * look only at active entries, while Add appends without any check. Save writes only active
 * entries, using the same element names Load reads, so inactive entries do not survive a save and
 * reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Carbon.App;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Storage
{
  // ReSharper disable once InconsistentNaming
  public static class LocationsRepository
  {
    /// <summary>
    /// Every method shares this list, and GetAll without a filter hands out this same instance, so
    /// a caller that changes the returned list changes the repository.
    /// </summary>
    static readonly List<LocationContainer> locations;

    /// <summary>
    /// Runs once before the class is first used, so the file is read at that point and a load
    /// failure shows only in the log, leaving the list empty.
    /// </summary>
    static LocationsRepository()
    {
      locations = new List<LocationContainer>();
      Load();
    }

    /// <summary>
    /// Stops at the first active entry that IsSame accepts; inactive entries never match, and an
    /// empty list gives false.
    /// </summary>
    public static bool IsKnownLocation(LocationContainer locationParam)
    {
      bool result = false;

      foreach (var location in locations)
      {
        if (location.IsActive && location.IsSame(locationParam))
        {
          result = true;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Appends without checking for duplicates or activity, and the entry lives only in memory
    /// until Save is called.
    /// </summary>
    public static void Add(LocationContainer location)
    {
      locations.Add(location);
    }

    /// <summary>
    /// With onlyActive, a new list of the active entries is returned; the stored list keeps the
    /// inactive ones.
    /// </summary>
    public static List<LocationContainer> GetAll(bool onlyActive = false)
    {
      if (onlyActive)
      {
        var newListe = new List<LocationContainer>();

        foreach (var location in locations)
        {
          if (location.IsActive)
            newListe.Add(location);
        }

        return newListe;
      }

      // Returns the stored list itself, not a copy.
      return locations;
    }

    /// <summary>
    /// Joins the non-empty zip codes with ", " in list order, keeping duplicates; an empty list or
    /// one with no zip codes gives an empty string.
    /// </summary>
    public static string GetListedZipCodes(bool onlyActive = false)
    {
      string result = string.Empty;

      var liste = new List<LocationContainer>(GetAll(onlyActive));

      if (liste != null)
      {
        foreach (var location in liste)
        {
          if (!string.IsNullOrEmpty(location.ZipCode))
          {
            result += location.ZipCode + ", ";
          }
        }
        // Removes the separator left after the last entry: zip codes 10115 and 80331 build "10115,
        // 80331, ", which trims to "10115, 80331".
        result = result.TrimEnd(new[] { ' ', ',' });
      }

      return result;
    }

    /// <summary>
    /// Collects each non-empty country in list order and keeps duplicates, so two locations in the
    /// same country add it twice.
    /// </summary>
    public static List<string> GetListedCountries(bool onlyActive = false)
    {
      var result = new List<string>();

      var liste = new List<LocationContainer>(GetAll(onlyActive));

      if (liste != null)
      {
        foreach (var location in liste)
        {
          if (!string.IsNullOrEmpty(location.Country))
          {
            result.Add(location.Country);
          }
        }
      }

      return result;
    }

    public static bool HasActiveLocations()
    {
      // Goes through GetAll, which copies the active entries, so the result is true as soon as one
      // entry is active.
      return GetAll(true).Count > 0;
    }

    /// <summary>
    /// Replaces the whole list from the file and clears it first, so a missing file or missing site
    /// nodes leave it empty rather than holding old entries. Returns true when the site nodes were
    /// found, even if there are none.
    /// </summary>
    internal static bool Load()
    {
      locations.Clear();

      var standortDok = new XmlDocument();
      // With no resolver, external resources referenced in the file are not fetched while loading.
      standortDok.XmlResolver = null;

      try
      {
        string strFilename = AppPaths.ConfigPathWithFile("locations", "xml");

        if (File.Exists(strFilename))
        {
          standortDok.Load(strFilename);

          // Each site must be a standort element directly under the root element; elements
          // anywhere else are not read.
          var nodeListe = standortDok.SelectNodes("DraromexClassicNetEigeneStandorte/standort");

          if (nodeListe != null)
          {
            foreach (XmlNode node in nodeListe)
            {
              // Each field starts empty, or 0, so a missing child element gives a blank value and
              // the site still loads.
              int uniqueTmp = 0;
              string tmpBezeichnung = string.Empty;
              string tmpLand = string.Empty;
              string tmpStrasse = string.Empty;
              string tmpPlz = string.Empty;
              string tmpOrt = string.Empty;

              var atrUnique = node.SelectSingleNode("UniqueID");

              if (atrUnique != null)
              {
                // A non-numeric UniqueID is read as 0, so the site and those after it still load.
                int.TryParse(atrUnique.InnerText, out uniqueTmp);
              }

              var atrBezeichnung = node.SelectSingleNode("Bezeichnung");

              if (atrBezeichnung != null)
              {
                tmpBezeichnung = atrBezeichnung.InnerText;
              }

              var atrLand = node.SelectSingleNode("Land");

              if (atrLand != null)
              {
                tmpLand = atrLand.InnerText;
              }
              else
              {
                // A site with no Land element gets the default country, while the other missing
                // fields stay empty.
                tmpLand = CountriesRepository.COUNTRY_DEFAULT;
              }

              var atrStrasse = node.SelectSingleNode("Strasse");

              if (atrStrasse != null)
              {
                tmpStrasse = atrStrasse.InnerText;
              }

              var atrPlz = node.SelectSingleNode("PLZ");

              if (atrPlz != null)
              {
                tmpPlz = atrPlz.InnerText;
              }

              var atrOrt = node.SelectSingleNode("Ort");

              if (atrOrt != null)
              {
                tmpOrt = atrOrt.InnerText;
              }

              var Container = new LocationContainer
              {
                UniqueID = uniqueTmp,
                Description = tmpBezeichnung,
                Country = tmpLand,
                Street = tmpStrasse,
                ZipCode = tmpPlz,
                City = tmpOrt
              };
              // IsActive is not set here, so it keeps whatever value a new LocationContainer has.
              locations.Add(Container);
            }

            AppsConfig.RunLogger.WriteLog("Eigene Standorte geladen");

            return true;
          }

          AppsConfig.RunLogger.WriteLog("Eigene Standorte nicht geladen (Keine eigene Standorte vorhanden)");

          return false;
        }

        AppsConfig.RunLogger.WriteLog("Eigene Standorte nicht geladen (Keine Standorte-Datei vorhanden)");

        return false;
      }
      catch (Exception er)
      {
        // Any exception lands here after the list was cleared, so entries added before the failure
        // stay in it and the method returns false.
        AppsConfig.RunLogger.WriteLog("Eigene Standorte nicht geladen (Fehler beim Laden der Standorte-Datei)");

        ErrorLogging.GetInstance().WriteLogException("EigeneStandorte:Load", "Fehler beim Laden der Standorte",
            er.Message);

        return false;
      }
    }

    /// <summary>
    /// Builds the whole document in memory and then overwrites the locations file. Only the write
    /// is inside the try, so a failed write is logged and returns false.
    /// </summary>
    public static bool Save()
    {
      var erg = true;

      var standortDok = new XmlDocument();

      var baseNode = standortDok.CreateElement("DraromexClassicNetEigeneStandorte");

      var attrVersion = standortDok.CreateAttribute("Version");
      // The Version attribute is written, but Load does not read it.
      attrVersion.Value = "0.1";

      if (baseNode.Attributes != null)
        baseNode.Attributes.Append(attrVersion);

      standortDok.AppendChild(baseNode);

      foreach (var location in locations)
      {
        // Inactive entries are left out, so after a save and a reload they are gone.
        if (location.IsActive)
        {
          XmlNode standortNode = standortDok.CreateElement("standort");

          baseNode.AppendChild(standortNode);

          XmlNode uniqueNode = standortDok.CreateElement("UniqueID");
          // UniqueID is written as number text, which Load reads back with int.TryParse.
          uniqueNode.AppendChild(standortDok.CreateTextNode(location.UniqueID.ToString()));
          standortNode.AppendChild(uniqueNode);

          XmlNode bezeichnungNode = standortDok.CreateElement("Bezeichnung");
          bezeichnungNode.AppendChild(standortDok.CreateTextNode(location.Description));
          standortNode.AppendChild(bezeichnungNode);

          XmlNode landNode = standortDok.CreateElement("Land");
          landNode.AppendChild(standortDok.CreateTextNode(location.Country));
          standortNode.AppendChild(landNode);

          XmlNode strasseNode = standortDok.CreateElement("Strasse");
          strasseNode.AppendChild(standortDok.CreateTextNode(location.Street));
          standortNode.AppendChild(strasseNode);

          XmlNode plzNode = standortDok.CreateElement("PLZ");
          plzNode.AppendChild(standortDok.CreateTextNode(location.ZipCode));
          standortNode.AppendChild(plzNode);

          XmlNode ortNode = standortDok.CreateElement("Ort");
          ortNode.AppendChild(standortDok.CreateTextNode(location.City));
          standortNode.AppendChild(ortNode);
        }
      }

      try
      {
        standortDok.Save(AppPaths.ConfigPathWithFile("locations", "xml"));
        AppsConfig.RunLogger.WriteLog("Eigene Standorte gespeichert");
      }
      catch (Exception er)
      {
        AppsConfig.RunLogger.WriteLog("Eigene Standorte nicht gespeichert (Fehler beim Speichern der eigenen Standorte)");
        ErrorLogging.GetInstance().WriteLogException("EigeneStandorte:Save", "Fehler beim Speichern der Standorte", er.Message);
        erg = false;
      }

      return erg;
    }
  }
}
