/*
 * Translates a saved search filter, given as an XML node, into typed feature entries on a
 * FilterContainer by matching each XML value against lookup lists from the shared LibDataCenter
 * feature lookup. Start first decides which XML format it has. If any of seven market-key nodes is
 * present, it reads keys and display attributes from those nodes. Otherwise it reads the plain
 * German-named nodes and rewrites known old labels to current display names. Conditions, colour
 * and metallic are read the same way in both cases. Each match is appended to filter.Features
 * under a MobileLookupEnum category, and most values that find no match are recorded once, tagged
 * with their section, in the lookup's shared notTranslatetStrings collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Carbon.DataModel;
using MobileLookupData.Enums;
using Features.DataModels;

namespace Carbon.Filtering.Updates
{
    /// <summary>
    /// Has no state beyond the fixed key list, so one instance can run Start on any number of
    /// filters.
    /// </summary>
    class Update16
    {
        /// <summary>
        /// Market keys that the combined climatisation choice expands to. Both the market-key path
        /// and the old path read this list when the selection is "Klimaanlage / Klimaautomatik".
        /// </summary>
        private List<string> climatisationKeyList;

        /// <summary>
        /// Fills the key list once per instance, so Start never has to rebuild it.
        /// </summary>
        public Update16()
        {
            climatisationKeyList = new List<string>()
            {
              "MANUAL_CLIMATISATION", "AUTOMATIC_CLIMATISATION", "AUTOMATIC_CLIMATISATION_2_ZONES", "AUTOMATIC_CLIMATISATION_3_ZONES", "AUTOMATIC_CLIMATISATION_4_ZONES"
            };
        }

        /// <summary>
        /// Mutates the passed filter in place and returns that same instance. The xml node is
        /// queried with relative XPath paths, so it must be the element that directly contains the
        /// filter's child nodes. No state is carried between calls except the lookup's
        /// notTranslatetStrings collection, which keeps growing across calls.
        /// </summary>
        public FilterContainer Start(FilterContainer filter, XmlNode xml)
        {
            // Set when at least one market-key node exists. It selects the market-key path over
            // the old path, even if only one of the seven nodes is present and the old nodes are
            // also there.
            bool OneOfNodeAreExist = false;  

			if (xml.SelectSingleNode("MarketKeyKlimatisierung/KlimaData") != null)
			{
			    OneOfNodeAreExist = true;
			}
            if (xml.SelectSingleNode("MarketKeyFuels/FuelData") != null)
            {
                OneOfNodeAreExist = true;
            } 
			if (xml.SelectSingleNode("MarketKeyDoorCount/DoorCountData") != null)
			{
				OneOfNodeAreExist = true;
			}
			if (xml.SelectSingleNode("MarketKeyEmissionClass/EmissionClassData") != null)
			{
				OneOfNodeAreExist = true;
			}
			if (xml.SelectSingleNode("MarketKeyEnviSticker/EnviStickerData") != null)
			{
				OneOfNodeAreExist = true;
			}	
			if (xml.SelectSingleNode("MarketKeyGears/GearsData") != null)
			{
				OneOfNodeAreExist = true;
			}
			if (xml.SelectSingleNode("AusstattungenKeyMarket/Data") != null)
			{
				OneOfNodeAreExist = true;
			}

            // The market-key path. Each section below is independent and reads its own node, so a
            // missing node only skips that section.
            if (OneOfNodeAreExist)
            {
				// Queried again rather than reused from the check above, because the check only
				// set the flag.
				XmlNode climatisierungNode = xml.SelectSingleNode("MarketKeyKlimatisierung/KlimaData");

				if (climatisierungNode != null)
				{
                    // Requires a display attribute on KlimaData. The combined label means both
                    // manual and automatic climatisation, so it is expanded into every entry of
                    // the key list instead of being looked up itself.
                    if (climatisierungNode.Attributes["display"].InnerText.Equals("Klimaanlage / Klimaautomatik")) 
                    {
                        // Each of the five keys picks the first climatisation whose
                        // FeatureOnMarkets contains it. Keys with no match are skipped without
                        // being recorded as untranslated.
                        foreach (var item in climatisationKeyList)
                        {
                            var clima_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(item));
                            if (clima_item != null)
                            {
                                // The same pattern appears in every section: create the category
                                // list with the first item, otherwise append. Appending does not
                                // check whether the item is already in the list, so repeated input
                                // adds it again.
                                if (!filter.Features.ContainsKey(MobileLookupEnum.Climatisations))
                                {
                                    filter.Features.Add(MobileLookupEnum.Climatisations, new List<FeatureWrapper>() { clima_item });
                                }
                                else
                                {
                                    filter.Features[MobileLookupEnum.Climatisations].Add(clima_item);
                                }
                            }
                        }
                   
                    }
                    else
                    {
                        // Outside the combined label, the market key sits in a Key child rather
                        // than in the display attribute.
                        var climaKey = climatisierungNode.SelectSingleNode("Key");
                        if(climaKey != null)
                        {
                            // An empty key and the value "beliebig" are both treated as no
                            // selection and add nothing.
                            if (!string.IsNullOrEmpty(climaKey.InnerText) && climaKey.InnerText != "beliebig")
                            {
                                var newClimaItem = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(climaKey.InnerText));
                                if (newClimaItem != null)
                                {
                                    if (!filter.Features.ContainsKey(MobileLookupEnum.Climatisations))
                                    {
                                        filter.Features.Add(MobileLookupEnum.Climatisations, new List<FeatureWrapper>() { newClimaItem });
                                    }
                                    else
                                    {
                                        filter.Features[MobileLookupEnum.Climatisations].Add(newClimaItem);
                                    }
                                }
                                else
                                {
                                    // The entry combines the raw key with a section tag. The
                                    // Contains check keeps the shared collection free of repeats
                                    // when the same value fails again on later calls.
                                    if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(climaKey.InnerText + "  |  FilterUpdate 16 - clima"))
                                    {
                                        Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(climaKey.InnerText + "  |  FilterUpdate 16 - clima");
                                    }
          
                                }
                            }
						}

                   }
				}

            
				// FUEL
				var node_fuels = xml.SelectNodes("Fuels/Fuel");
                // Fuels/Fuel comes from the old format. If any of its entries contains the
                // substring "beliebig", no fuels are taken from the market nodes at all.
                bool foundBeliebig = false;
				foreach (XmlNode item in node_fuels)
					if (item.InnerText.Contains("beliebig"))
					{
                        foundBeliebig = true;
					}
				if (!foundBeliebig)
				{
					// Unlike the single-node sections, this loop handles every FuelData node, so
					// several fuels can be added.
					var fuelNodes = xml.SelectNodes("MarketKeyFuels/FuelData");
					foreach (XmlNode fuelData in fuelNodes)
					{
						// Fuels are matched by the display attribute against DisplayName, not by a
						// market key, so the attribute text must equal the lookup's display name
						// exactly (case-sensitive).
						var fuel_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetFuels().FirstOrDefault(x => x.DisplayName.Equals(fuelData.Attributes["display"].InnerText));
                        if (fuel_item != null)
                        {
                            if (!filter.Features.ContainsKey(MobileLookupEnum.Fuels))
                            {
                                filter.Features.Add(MobileLookupEnum.Fuels, new List<FeatureWrapper>() { fuel_item });
                            }
                            else
                            {
                                filter.Features[MobileLookupEnum.Fuels].Add(fuel_item);
                            }
                        }
                        else
                        {
                            if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(fuelData.Attributes["display"].InnerText + " | FilterUpdate 16 - Fuels"))
                            {
                                Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(fuelData.Attributes["display"].InnerText + " | FilterUpdate 16 - Fuels");
                            }
                        }

					}
				}
				// DOORCOUNT  
				XmlNode doorcountNode = xml.SelectSingleNode("MarketKeyDoorCount/DoorCountData");
				// Here the node's own text is used as the market key; there is no Key child and no
				// check for "beliebig".
				if (doorcountNode != null && !string.IsNullOrEmpty(doorcountNode.InnerText))
				{
					var doorcount_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetDoorCounts().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(doorcountNode.InnerText));
                    if (doorcount_item != null)
                    {
                        if (!filter.Features.ContainsKey(MobileLookupEnum.Doorcounts))
                        {
                            filter.Features.Add(MobileLookupEnum.Doorcounts, new List<FeatureWrapper>() { doorcount_item });
                        }
                        else
                        {
                            filter.Features[MobileLookupEnum.Doorcounts].Add(doorcount_item);
                        }
                    }
                    else
                    {
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(doorcountNode.InnerText + " | FilterUpdate 16 - DoorCount"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(doorcountNode.InnerText + " | FilterUpdate 16 - DoorCount");
                        }
                    }

				}
					
				// EMMISIONLCLASS
				XmlNode emmisionClassNode = xml.SelectSingleNode("MarketKeyEmissionClass/EmissionClassData");
				// The text only gates the lookup. The match itself uses the display attribute
				// against DisplayName, so the node needs both non-empty text and a display
				// attribute.
				if (emmisionClassNode != null && !string.IsNullOrEmpty(emmisionClassNode.InnerText) && !emmisionClassNode.InnerText.Equals("beliebig")) 
				{
					var emissionClass_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetEmissionClasses().FirstOrDefault(x => x.DisplayName.Equals(emmisionClassNode.Attributes["display"].InnerText));
                    if (emissionClass_item != null)
                    {
                        if (!filter.Features.ContainsKey(MobileLookupEnum.EmissionClasses))
                        {
                            filter.Features.Add(MobileLookupEnum.EmissionClasses, new List<FeatureWrapper>() { emissionClass_item });
                        }
                        else
                        {
                            filter.Features[MobileLookupEnum.EmissionClasses].Add(emissionClass_item);
                        }
                    }
                    else
                    {
                        // The logged value is the display attribute, because that is what failed
                        // to match.
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(emmisionClassNode.Attributes["display"].InnerText + " | FilterUpdate 16 - EmmisionClasses"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(emmisionClassNode.Attributes["display"].InnerText + " | FilterUpdate 16 - EmmisionClasses");
                        }
                    }

				}
					
				// EMMISIONSTICKER
				XmlNode reportEnviStickerNode = xml.SelectSingleNode("MarketKeyEnviSticker/EnviStickerData");
				if (reportEnviStickerNode != null)
				{
					// Like climatisation, the sticker key is read from a Key child and matched
					// against FeatureOnMarkets.
					var keyNodes = reportEnviStickerNode.SelectSingleNode("Key");
					if (keyNodes != null && !string.IsNullOrEmpty(keyNodes.InnerText))
					{
						var emissionS_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetEnviSticker().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(keyNodes.InnerText));
                        if (emissionS_item != null)
                        {
                            if (!filter.Features.ContainsKey(MobileLookupEnum.EmissionStickers))
                            {
                                filter.Features.Add(MobileLookupEnum.EmissionStickers, new List<FeatureWrapper>() { emissionS_item });
                            }
                            else
                            {
                                filter.Features[MobileLookupEnum.EmissionStickers].Add(emissionS_item);
                            }
                        }
                        else
                        {
                            if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(keyNodes.InnerText + " | FilterUpdate 16 - EmmisionSticker"))
                            {
                                Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(keyNodes.InnerText + " | FilterUpdate 16 - EmmisionSticker");
                            }
                        }

					}				
				}
					
				// GEARS
				XmlNode reportGearsNode = xml.SelectSingleNode("MarketKeyGears/GearsData");
				if (reportGearsNode != null)
				{
					var gearskeyNode = reportGearsNode.SelectSingleNode("Key");
					// An empty or missing Key skips the gear section without recording anything.
					if (gearskeyNode != null && !string.IsNullOrEmpty(gearskeyNode.InnerText))
					{
						var gears_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetGears().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(gearskeyNode.InnerText));

                        if (gears_item != null)
                        {
                            if (!filter.Features.ContainsKey(MobileLookupEnum.Gears))
                            {
                                filter.Features.Add(MobileLookupEnum.Gears, new List<FeatureWrapper>() { gears_item });
                            }
                            else
                            {
                                filter.Features[MobileLookupEnum.Gears].Add(gears_item);
                            }
                        }
                        else
                        {
                            if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(gearskeyNode.InnerText + " | FilterUpdate 16 - Gears"))
                            {
                                Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(gearskeyNode.InnerText + " | FilterUpdate 16 - Gears");
                            }
                        }
					}			
				}
					
				// AUSSTATUNGEN
				var ausstattungsList = xml.SelectNodes("AusstattungenKeyMarket/Data");
                // SelectNodes on an XmlNode returns a list that may be empty, in which case the
                // loop does nothing.
                if (ausstattungsList != null)
                {
                    foreach (XmlNode ausstattung in ausstattungsList)
                    {
                        var aussstatungKey = ausstattung.SelectSingleNode("Key");
                        if (aussstatungKey != null && !string.IsNullOrEmpty(aussstatungKey.InnerText))
                        {
                            // Searches all property-backed features at once, so one equipment node
                            // can land in any category.
                            var ausstattung_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().
                                                   GetAllByPropertyFeatureSupportedFeatures()
                                                   .FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(aussstatungKey.InnerText));
                            if (ausstattung_item != null)
                            {
                                // The category comes from the matched item's own MobileLookupEnum,
                                // not from a fixed enum value as in the sections above.
                                if (!filter.Features.ContainsKey(ausstattung_item.MobileLookupEnum))
                                {
                                    filter.Features.Add(ausstattung_item.MobileLookupEnum, new List<FeatureWrapper>() { ausstattung_item });
                                }
                                else
                                {
                                    filter.Features[ausstattung_item.MobileLookupEnum].Add(ausstattung_item);
                                }
                            }
                            else
                            {
                                if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(aussstatungKey.InnerText + " | FilterUpdate 16 - Ausstaungen"))
                                {
                                    Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(aussstatungKey.InnerText + " | FilterUpdate 16 - Ausstaungen");
                                }
                            }

                        }
                    }
                }
            }
            else
            {
            // OLD

			XmlNode node_klimatisierung = xml.SelectSingleNode("Klimatisierung");
			// The old path. Node text is compared exactly, so "beliebig" with different case or
			// surrounding spaces would be looked up as a value.
			if (node_klimatisierung != null && !node_klimatisierung.InnerText.Equals("beliebig"))
			{
                if (node_klimatisierung.InnerText.Equals("Klimaanlage / Klimaautomatik"))
                {
					foreach (var item in climatisationKeyList)
					{
						var clima_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(item));
						if (clima_item != null)
						{
							if (!filter.Features.ContainsKey(MobileLookupEnum.Climatisations))
							{
								filter.Features.Add(MobileLookupEnum.Climatisations, new List<FeatureWrapper>() { clima_item });
							}
							else
							{
								filter.Features[MobileLookupEnum.Climatisations].Add(clima_item);
							}
						}
					}
					
                }
                else
                {
					// Only this branch stores the raw text on filter.klimatisierung. The combined
					// label and "beliebig" leave that field unchanged.
					filter.klimatisierung = node_klimatisierung.InnerText;
					if (!string.IsNullOrEmpty(node_klimatisierung.InnerText))
					{
						// Old values are matched by DisplayName rather than by market key.
						var clima_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations().FirstOrDefault(x => x.DisplayName.Equals(node_klimatisierung.InnerText));
                        if (clima_item != null)
                        {
                            if (!filter.Features.ContainsKey(MobileLookupEnum.Climatisations))
                            {
                                filter.Features.Add(MobileLookupEnum.Climatisations, new List<FeatureWrapper>() { clima_item });
                            }
                            else
                            {
                                filter.Features[MobileLookupEnum.Climatisations].Add(clima_item);
                            }
                        }
                        else
                        {
                            if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(node_klimatisierung.InnerText + " | FilterUpdate 16 - Klima OLD"))
                            {
                                Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(node_klimatisierung.InnerText + " | FilterUpdate 16 - Klima OLD");
                            }
                        }
					}
                }
        
			}
            // FUEL
            var node_fuels = xml.SelectNodes("Fuels/Fuel");
            // Old fuel labels are collected first so that grouped labels can be expanded before
            // any lookup.
            if (node_fuels != null && node_fuels.Count > 0)
            {
                List<string> fuelItems = new List<string>();
                foreach (XmlNode item in node_fuels)
                {
                    var value = item.InnerText;
                    if (!string.IsNullOrEmpty(value))
                    {
                        fuelItems.Add(value);
                    }
                }
                // Remove drops only the first occurrence. For example, ["Diesel", "Gas"] becomes
                // ["Diesel", "Autogas (LPG)", "Erdgas (CNG)"], with the expansions appended at the
                // end.
                if (fuelItems.Count > 0)
                {
                    if (fuelItems.Contains("Gas"))
                    {
                        fuelItems.Remove("Gas");
                        fuelItems.Add("Autogas (LPG)");
                        fuelItems.Add("Erdgas (CNG)");
                    }

                    // "Hybrid" is expanded the same way into the petrol and diesel hybrid display
                    // names.
                    if (fuelItems.Contains("Hybrid"))
                    {
                        fuelItems.Remove("Hybrid");
                        fuelItems.Add("Hybrid (Benzin/Elektro)");
                        fuelItems.Add("Hybrid (Diesel/Elektro)");
                    }
                }
                // The lookup is exact and case-sensitive, so each expanded name must equal a fuel
                // DisplayName character for character.
                foreach (var fuel in fuelItems)
                {
                    var fuel_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetFuels().FirstOrDefault(x => x.DisplayName.Equals(fuel));
                    if (fuel_item != null)
                    {
                        if (!filter.Features.ContainsKey(MobileLookupEnum.Fuels))
                        {
                            filter.Features.Add(MobileLookupEnum.Fuels, new List<FeatureWrapper>() { fuel_item });
                        }
                        else
                        {
                            filter.Features[MobileLookupEnum.Fuels].Add(fuel_item);
                        }
                    }
                    else
                    {
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(fuel + " | FilterUpdate 16 - Fuels OLD"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(fuel + " | FilterUpdate 16 - Fuels OLD");
                        }
                    }

                }

            }
            // DOORCOUNT  
            XmlNode _doorcountNode = xml.SelectSingleNode("Tueren");
            // The old door count is free text; only its first character is used.
            if (_doorcountNode != null && !string.IsNullOrEmpty(_doorcountNode.InnerText) && !_doorcountNode.InnerText.Equals("beliebig"))
            {
                // The initial -1 is always overwritten by TryParse, which yields 0 when parsing
                // fails.
                int result = -1;
                var doorChars = _doorcountNode.InnerText.ToArray();

                // For example, "4/5" gives '4', parses to 4, and picks the first door count whose
                // DisplayName contains "4". A text whose first character is not a digit adds
                // nothing and is not recorded.
                if (Int32.TryParse(doorChars[0].ToString(), out result))
                {
                    var doorcount_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp()
                                         .GetDoorCounts().FirstOrDefault(x => x.DisplayName.Contains(result.ToString()));
                    if (doorcount_item != null )
                    {
                        if (!filter.Features.ContainsKey(MobileLookupEnum.Doorcounts))
                        {
                            filter.Features.Add(MobileLookupEnum.Doorcounts, new List<FeatureWrapper>() { doorcount_item });
                        }
                        else
                        {
                            filter.Features[MobileLookupEnum.Doorcounts].Add(doorcount_item);
                        }
                    }
                    else
                    {
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(_doorcountNode.InnerText + " | FilterUpdate 16 - DoorCounts OLD"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(_doorcountNode.InnerText + " | FilterUpdate 16 - DoorCounts OLD");
                        }
                    }
                }
             
            }
            // SCHADSTOFFKLASSE
            XmlNode schadstoffKlasse = xml.SelectSingleNode("Schadstoffklasse");
            // Only this exact spelling of "beliebig" is skipped; an empty text still goes to the
            // lookup below.
            if (schadstoffKlasse != null && !schadstoffKlasse.InnerText.Equals("beliebig"))
            {
                var value = schadstoffKlasse.InnerText;
                // Rewrites the old label Euro6b to Euro6 before the case-insensitive DisplayName
                // match.
                if (!string.IsNullOrEmpty(value) && value.Equals("Euro6b"))
                {
                    value = "Euro6";
                }

                var schadstoff_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetEmissionClasses().FirstOrDefault(x => x.DisplayName.ToLower().Equals(value.ToLower()));
                    if (schadstoff_item != null)
                {
                    if (!filter.Features.ContainsKey(MobileLookupEnum.EmissionClasses))
                    {
                        filter.Features.Add(MobileLookupEnum.EmissionClasses, new List<FeatureWrapper>() { schadstoff_item });
                    }
                    else
                    {
                        filter.Features[MobileLookupEnum.EmissionClasses].Add(schadstoff_item);
                    }
                }
                else
                {
                    // The log uses the original text, so "Euro6b" is recorded even though "Euro6"
                    // was searched.
                    if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(schadstoffKlasse.InnerText + " | FilterUpdate 16 - Schadstoff OLD"))
                    {
                        Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(schadstoffKlasse.InnerText + " | FilterUpdate 16 - Schadstoff OLD");
                    }
                }

            }

            // ENVIPLAKETTE
            XmlNode uweltPlakettenNode = xml.SelectSingleNode("Umweltplakette");
            if (uweltPlakettenNode != null && !uweltPlakettenNode.InnerText.Equals("beliebig"))
            {
                // Each old sticker label is rewritten to the current numbered display name. For
                // example, "grüne Umweltplakette" becomes "4 (Grün)". Labels not in this list pass
                // through unchanged.
                var value = uweltPlakettenNode.InnerText;
                if (!string.IsNullOrEmpty(value) && value.Equals("rote Umweltplakette"))
                {
                    value = "2 (Rot)";
                }
                if (!string.IsNullOrEmpty(value) && value.Equals("gelbe Umweltplakette"))
                {
                    value = "3 (Gelb)";
                }
                if (!string.IsNullOrEmpty(value) && value.Equals("grüne Umweltplakette"))
                {
                    value = "4 (Grün)";
                }	
                if (!string.IsNullOrEmpty(value) && value.Equals("blaue Umweltplakette"))
                {
                    value = "5 (Blau)";
                }	
                if (!string.IsNullOrEmpty(value) && value.Equals("keine Umweltplakette"))
                {
                    value = "1 (Keine)";
                }	

                // Compared after lowering both sides, so case differences between old text and
                // display names still match.
                var emissionsticker_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetEnviSticker().
                                            FirstOrDefault(x => x.DisplayName.ToLower().Equals(value.ToLower()));
                if (emissionsticker_item != null)
                {
                    if (!filter.Features.ContainsKey(MobileLookupEnum.EmissionStickers))
                    {
                        filter.Features.Add(MobileLookupEnum.EmissionStickers, new List<FeatureWrapper>() { emissionsticker_item });
                    }
                    else
                    {
                        filter.Features[MobileLookupEnum.EmissionStickers].Add(emissionsticker_item);
                    }
                }
                else
                {
                    if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(uweltPlakettenNode.InnerText + " | FilterUpdate 16 - Umweltplakette OLD"))
                    {
                        Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(uweltPlakettenNode.InnerText + " | FilterUpdate 16 - Umweltplakette OLD");
                    }
                }

            }

			// GETRIEBEART
			XmlNode getriebeArt = xml.SelectSingleNode("Getriebeart");
			// Gears need no relabelling and are matched case-insensitively on DisplayName.
			if (getriebeArt != null && !getriebeArt.InnerText.Equals("beliebig"))
			{
				var value = getriebeArt.InnerText;
				var gear_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetGears().FirstOrDefault(x => x.DisplayName.ToLower().Equals(value.ToLower()));
                if (gear_item != null)
                {
                    if (!filter.Features.ContainsKey(MobileLookupEnum.Gears))
                    {
                        filter.Features.Add(MobileLookupEnum.Gears, new List<FeatureWrapper>() { gear_item });
                    }
                    else
                    {
                        filter.Features[MobileLookupEnum.Gears].Add(gear_item);
                    }
                }
                else
                {
                    if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(getriebeArt.InnerText + " | FilterUpdate 16 - Getriebeart OLD"))
                    {
                        Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(getriebeArt.InnerText + " | FilterUpdate 16 - Getriebeart OLD");
                    }
                }

			}

            // AUSSTATUNGEN
            XmlNode _ausstattungsList = xml.SelectSingleNode("Ausstattung");
            // The old equipment list is one comma-separated string rather than separate nodes.
            if (_ausstattungsList != null && !string.IsNullOrEmpty(_ausstattungsList.InnerText))
            {
				List<string> _ausstattungList = new List<string>();
   
				_ausstattungList.AddRange(_ausstattungsList.InnerText.Split(',').ToList());

                foreach (var ausstattung in _ausstattungList)
                {
                 
                    // An anonymous object with a single value, so the Translator substitution
                    // below can replace it with another instance of the same shape.
                    var item = new {
                        value = ausstattung.Trim()
                    };
                    // This entry sets filter.brutto instead of adding a feature. The continue
                    // skips both the lookup and the untranslated log.
                    if (item.value.Equals("MwSt. ausweisbar"))
                    {
                        filter.brutto = true;
                        continue;
                    }
                    string oldDisplayValue = "";
                    // Old display names that have a current equivalent are swapped through the
                    // Translator map. For example, if "A" maps to "B", the lookup below searches
                    // "B".
                    if (Carbon.LibraryDataCenter.Translator.Instance.OldToNewDisplayValue.TryGetValue(ausstattung.Trim(), out oldDisplayValue))
                    {
                        item = new {
                            value = oldDisplayValue
                        };
                    }

                    // Matched exactly against DisplayName among all property-backed features. The
                    // result's own category decides where it is stored.
                    var ausstattung_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetAllByPropertyFeatureSupportedFeatures().FirstOrDefault(x => x.DisplayName.Equals(item.value));
                    if (ausstattung_item != null)
                    {
                        if (!filter.Features.ContainsKey(ausstattung_item.MobileLookupEnum))
                        {
                            filter.Features.Add(ausstattung_item.MobileLookupEnum, new List<FeatureWrapper>() { ausstattung_item });
                        }
                        else
                        {
                            filter.Features[ausstattung_item.MobileLookupEnum].Add(ausstattung_item);
                        }
                    }
                    else
                    {
                        // The log uses the untrimmed split entry, so a leading space from ", "
                        // stays in the recorded text.
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(ausstattung + " | FilterUpdate 16 - Ausstatungen OLD"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(ausstattung + " | FilterUpdate 16 - Ausstatungen OLD");
                        }
                    }
                }
				
                
            
            }
            }

            // CONDITIONS

            XmlNode fahrzeugArt = xml.SelectSingleNode("Fahrzeugart");
			// Gathers condition names from both formats into one list. Fahrzeugart contributes one
			// entry, and Conditions/Condition entries are added only if not already present.
			List<string> comList = new List<string>();
			if (fahrzeugArt != null)
			{
				var fart = fahrzeugArt.InnerText;
				// Fahrzeugart is compared before trimming, so " beliebig" with surrounding spaces
				// is not caught here. That case is handled by the whole-list check below.
				if (fart != "beliebig" && fart != "")
				{
					comList.Add(fart.Trim());
				}
			}

			var comNodes = xml.SelectNodes("Conditions/Condition");
			foreach (XmlNode item in comNodes)
			{
				string tmpComName = item.InnerText.Trim();
				
				if (!string.IsNullOrEmpty(tmpComName) && !comList.Contains(tmpComName))
				{
					comList.Add(tmpComName);
				}      
			}
			// A single "beliebig" anywhere in the collected list skips every condition, including
			// other values listed beside it.
			if (comList.Count > 0 && !comList.Contains("beliebig"))
			{
               
				foreach (var item in comList)
				{
					// The anonymous object gives the relabelling steps below a value they can
					// replace.
					var com_item = new{
						displayvalue = item.Trim()
					}; 

					// besonder Beschreibung fuer Conditions in dem neuen String
					if (com_item.displayvalue.Equals("Neuwagen"))
					{
						com_item =  new{
							displayvalue = "Neufahrzeug"
						}; 
					}
					if (com_item.displayvalue.Equals("Gebrauchtwagen"))
					{
						com_item =  new{
							displayvalue = "Gebrauchtfahrzeug"
						}; 
					}
					if (com_item.displayvalue.Equals("Vorführwagen"))
					{
						com_item =  new{
							displayvalue = "Vorführfahrzeug"
						}; 
					}       

					// Exact DisplayName match after the mapping. On failure, the original unmapped
					// name is recorded.
					var condition_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetConditions().FirstOrDefault(x => x.DisplayName.Equals(com_item.displayvalue));
                    if (condition_item != null)
                    {
                        if (!filter.Features.ContainsKey(MobileLookupEnum.Conditions))
                        {
                            filter.Features.Add(MobileLookupEnum.Conditions, new List<FeatureWrapper>() { condition_item });
                        }
                        else
                        {
                            filter.Features[MobileLookupEnum.Conditions].Add(condition_item);
                        }
                    }
                    else
                    {
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(item + " | FilterUpdate 16 - Conditions OLD"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(item + " | FilterUpdate 16 - Conditions OLD");
                        }
                    }

				} 
			}


            // FARBE
            XmlNode farbeNode = xml.SelectSingleNode("Farbe");
            // Skipped if the text contains "beliebig" anywhere, even alongside real colours.
            if (farbeNode != null && !farbeNode.InnerText.Contains("beliebig") && !string.IsNullOrEmpty(farbeNode.InnerText))
            {
                List<string> farbeList = new List<string>();
                // Splits on commas and spaces and drops empty parts. For example, "rot, weiss"
                // gives ["rot", "weiss"], and a colour written as two words becomes two separate
                // entries.
                farbeList = farbeNode.InnerText.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // The old spelling is replaced with "Weiß" and moved to the end of the list. Only
                // the first occurrence is replaced.
                if(farbeList.Contains("weiss"))
                {
                    farbeList.Remove("weiss");
                    farbeList.Add("Weiß");
                }
                foreach (var farbe in farbeList)
                {
                    var item = new {
                        farbe = farbe
                    };
                    // Compared after lowering both sides, so "Weiß" still matches regardless of
                    // case.
                    var farbe_item = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColour().FirstOrDefault(x => x.DisplayName.ToLower().Equals(item.farbe.ToLower()));
                    if (farbe_item != null)
                    {
                        // Colours are filed under the matched item's own category, as with
                        // equipment.
                        if (!filter.Features.ContainsKey(farbe_item.MobileLookupEnum))
                        {
                            filter.Features.Add(farbe_item.MobileLookupEnum, new List<FeatureWrapper>() { farbe_item });
                        }
                        else
                        {
                            filter.Features[farbe_item.MobileLookupEnum].Add(farbe_item);
                        }
                    }
                    else
                    {
                        if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(item.farbe + " | FilterUpdate 16 - Farbe OLD"))
                        {
                            Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(item.farbe + " | FilterUpdate 16 - Farbe OLD");
                        }
                    }
                }
            }
 
			// METALLIC
			XmlNode metallicNode = xml.SelectSingleNode("metallic");
			// The node is found only with the exact lowercase name "metallic". Its text "Ja" is
			// compared ignoring case under the current culture.
			if (metallicNode != null &&  metallicNode.InnerText.Equals("Ja", StringComparison.CurrentCultureIgnoreCase))
			{
                // The metallic flag becomes a feature through its key, and only the first returned
                // feature is added.
                var items = Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().GetFeaturesByKey("METALLIC");
                if (items != null && items.Count > 0)
                {
                    if (!filter.Features.ContainsKey(items[0].MobileLookupEnum))
                    {
                        filter.Features.Add(items[0].MobileLookupEnum, new List<FeatureWrapper>() { items[0] });
                    }
                    else
                    {
                        filter.Features[items[0].MobileLookupEnum].Add(items[0]);
                    }
                }
                else
                 {
                    // This fixed entry is recorded when the key lookup returns nothing, and the
                    // Contains check keeps it to a single entry.
                    if (!Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains("metallic | FilterUpdate 16 - Mettalic Eigenschaft OLD"))
                    {
                        Carbon.LibraryDataCenter.LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add("metallic | FilterUpdate 16 - Mettalic Eigenschaft OLD");
                    }

                }
			}
            // Returns the same instance that was passed in, now holding the added features and any
            // brutto or klimatisierung changes.
            return filter;
        }
    }
}
