/*
 * Persists a list of seller block entries as XML in the application's config folder. Callers edit
 * the shared static list directly, then call save_to_file to write it or load_from_file to replace
 * it with the file contents. Both methods report success as a bool and log failures instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Carbon.App;
using Carbon.Configs;
using Carbon.Logger;

namespace Carbon.Net_SelfRead
{
	public static class SellerBlackListRepository
	{
		/// <summary>
		/// Each entry is one blocked text, kept in file order; duplicates are allowed.
		/// </summary>
		public static List<string> AnbietersperreList = new List<string>();

		public static bool load_from_file()
		{
			// Cleared first, so a missing file or one that fails to parse leaves the list empty.
			AnbietersperreList.Clear();

			var xmlDocument = new XmlDocument();

			try
			{
				string path = AppPaths.ConfigPathWithFile("vendor_black_list", "xml");

				if (File.Exists(path))
				{
					xmlDocument.Load(path);

					var xmlNodeList = xmlDocument.SelectNodes("AutoreaderClassicNetAnbieterSperre/anbietersperre");

					if (xmlNodeList != null)
					{
					  foreach (XmlNode item in xmlNodeList)
					  {
					    // Entries without an AnbieterText child are skipped without notice.
					    XmlNode xmlNode = item.SelectSingleNode("AnbieterText");

					    if (xmlNode != null)
					    {
					      AnbietersperreList.Add(xmlNode.InnerText);
					    }
					  }
					}

					AppsConfig.RunLogger.WriteLog("Anbietersperre geladen");
					return true;
				}
		    AppsConfig.RunLogger.WriteLog("Anbietersperre nicht geladen (Keine Anbietersperre-Datei vorhanden)");
				// A missing file returns false with only a run-log note, not an error-log entry.
				return false;
			}
			catch (Exception ex)
			{
				AppsConfig.RunLogger.WriteLog("Anbietersperre nicht geladen (Fehler beim Laden der Anbietersperre-Datei)");
				ErrorLogging.GetInstance().WriteLogException("Anbietersperre:load_from_file", "", ex.Message);

				return false;
			}
		}

		public static bool save_to_file()
		{
			var xmlDocument = new XmlDocument();
			// Builds the same structure load_from_file reads: a root with Version "0.1" and one
			// anbietersperre/AnbieterText pair per list entry, so a later load restores the
			// entries in the same order.
			XmlNode xmlNode = xmlDocument.CreateElement("AutoreaderClassicNetAnbieterSperre");

			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("Version");
			xmlAttribute.Value = "0.1";

		  if (xmlNode.Attributes != null)
		  {
		    xmlNode.Attributes.Append(xmlAttribute);
		  }

			xmlDocument.AppendChild(xmlNode);

			for (var i = 0; i < AnbietersperreList.Count; i++)
			{
				var anbietersperreNode = xmlDocument.CreateElement("anbietersperre");
				xmlNode.AppendChild(anbietersperreNode);

				var anbieterTextNode = xmlDocument.CreateElement("AnbieterText");
				anbieterTextNode.AppendChild(xmlDocument.CreateTextNode(AnbietersperreList[i]));
				anbietersperreNode.AppendChild(anbieterTextNode);
			}

			try
			{
				// Only the path lookup and the write are guarded; Save replaces any existing file.
				string path = AppPaths.ConfigPathWithFile("vendor_black_list", "xml");
				xmlDocument.Save(path);
				AppsConfig.RunLogger.WriteLog("Anbietersperre gespeichert");
				return true;
			}
			catch (Exception ex)
			{
				AppsConfig.RunLogger.WriteLog("Anbietersperre nicht gespeichert (Fehler beim Speichern der Anbietersperre-Datei)");
				ErrorLogging.GetInstance().WriteLogException("Anbietersperre:save_to_file", "", ex.Message);

				return false;
			}
		}
	}
}
