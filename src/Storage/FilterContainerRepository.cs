/*
 * Keeps the application's filter containers in one lock-guarded list and moves them between memory
 * and an XML file, which can be encrypted. Loading reads each filter element through TryParseXml,
 * which maps both the key-based and the plain-text elements onto a FilterContainer, resolves
 * makes, models, categories and features against the lookup libraries, runs version updates and
 * then registers the container through Insert. Saving goes the other way: BuildFilterXmlDocument
 * writes every container under the same lock, SaveToXml encrypts the result and SaveToXmlUncrypted
 * writes plain XML. Filter IDs stay unique through the filterIds list. FilterListHasChanges marks
 * when the cached sorted copy must be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Carbon.WPF_FilterInput;
using Carbon.Helpers;
using Carbon.LibraryDataCenter;
using Carbon.Logger;
using Carbon.KategorieVerwaltung;
using Carbon.Configs;
using Carbon.Classes;
using Carbon.Enums;
using Carbon.DataModel;
using Carbon.App;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;
using Features.DataModels;
using Carbon.Encryption;
using Carbon.Storage.Classes;
using Carbon.Filtering.Updates;

namespace Carbon.Storage
{
    /// <summary>
    /// Dieses Repository verwaltet alle Filter-Datencontainer, welche von der Anwendung genutzt werden.
    /// 
    /// Vorerst werden alle Filter-Datencontainer in einer Liste gespeichert.
    /// </summary>    
    public class FilterContainerRepository
    {
        /// <summary>
        /// Name parts for the encrypted store. SaveToXml writes the main name with this extension.
        /// During shutdown it first writes the TEMP name and moves that over the main file only
        /// after it decrypts and parses again. LoadFromXml treats any path whose extension ends
        /// with the extension constant as encrypted.
        /// </summary>
        public const string CRYPT_DATA_FILE_NAME = "Autoreader";
        public const string CRYPT_DATA_TEMP_FILE_NAME = "AutoreaderTEMP";
        public const string CRYPT_DATA_FILE_END = "dfg";
        /// <summary>
        /// Key handed to Crypting in both directions. Encrypt and Decrypt use this same constant,
        /// so a file is only readable with the key value it was written with.
        /// </summary>
        private const string CRYPT_KEY = "CHANGE_ME_CRYPT_KEY";
        private const string FALLBACK_MIN_YEAR_FIRSTREG = "1800";

        #region Ignored Elements On Saving

        /// <summary>
        /// Guards filterContainerList and the cached filterClassList, and in Insert, InsertList,
        /// Delete and loading also filterIds. A C# lock can be entered again by the thread that
        /// holds it, and LoadFromXml needs this: TryParseXml calls Insert while the lock is already
        /// held.
        /// </summary>
        private readonly object filterContainerListLockObject = new object();

        /// <summary>
        /// Wird zu dev collecten und verwalten der FilterContainer verwendet
        /// </summary>       
        private readonly List<FilterContainer> filterContainerList = new List<FilterContainer>();

        /// <summary>
        /// [MultiThreading-Save]
        /// Wird für die Verwaltung der FilterTrefferGruppen eingesetzt
        /// </summary>
        private List<FilterContainer> filterClassList = new List<FilterContainer>();

        /// <summary>
        /// Wird für die sortierte Ansicht verwendet
        /// </summary>
        private readonly FilterContainerComparer Comparer = new FilterContainerComparer();

        #endregion

        #region Public Properties

        /// <summary>
        /// Doit die Repository Änderungen erfahren hat soll sie in die Datei gespeichert werden
        /// Diese Properties markiert die Filter/Repository sodass es mit der Anwendung geschlossen bzw.
        /// sobald änderungen im Repository vorgenommen wurden zwischendurch in die Datei gespeichert wird
        /// </summary>
        public bool RepositoryNeedsResave { get; set; }

        /// <summary>
        /// Gibt an ob die Filterduchsicht Anzeige aktualisiert werden muss, 
        /// da sich die Anzahl der Filter verändert haben
        /// </summary>
        public bool FilterListHasChanges { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with no filters, no known IDs and both flags cleared. filterIds must exist before
        /// any load or Insert, since both consult it to keep IDs unique.
        /// </summary>
        public FilterContainerRepository()
        {
            RepositoryNeedsResave = false;

            filterIds = new List<int>();
            FilterListHasChanges = false;
        }

        #endregion

        /// <summary>
        /// Returns null both for empty input and when Crypting throws, so callers cannot tell the
        /// two apart. SaveToXml relies on this: TrySaveEncryptedDatas rejects null, so a failed
        /// encryption makes the save return false without writing anything.
        /// </summary>
        private string Encrypt(string toEncrypt)
        {
            if(!string.IsNullOrEmpty(toEncrypt))
            {
                try
                {
                    return new Crypting().TryEncrypt(CRYPT_KEY, toEncrypt);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like Encrypt and uses the same key. A null result means empty input or a failed
        /// decryption. LoadFromXml then skips LoadXml, and TryParseXml finds no root node in the
        /// empty document and returns false.
        /// </summary>
        private string Decrypt(string toDecrypt)
        {
            if (!string.IsNullOrEmpty(toDecrypt))
            {
                try
                {
                    return new Crypting().TryDecrypt(CRYPT_KEY, toDecrypt);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Every ID currently in use or reserved by SetUniqueFilterId. GetUniqueFilterId draws
        /// until it finds a value absent from this list, and Delete removes an ID again so it can
        /// be reused.
        /// </summary>
        private readonly List<int> filterIds;        
        /// <summary>
        /// Read once, when the type is first used. A later change to
        /// AppsConfig.NumberDecimalSeperator is not seen by the version parsing in TryParseXml.
        /// </summary>
        private static readonly string NumberDecimalSeperator = AppsConfig.NumberDecimalSeperator;
        /// <summary>
        /// Static, so all repository instances share one random sequence seeded from the hash of
        /// the current time. GetUniqueFilterId calls Next(), which yields values from 0 up to
        /// int.MaxValue minus one.
        /// </summary>
        private static readonly Random RandomGenerator = new Random(DateTime.Now.GetHashCode());
        

        #region Domain Operations

        /// <summary>
        /// Hands one container, the version it was read with and its raw filter node to
        /// FilterContainerUpdater, and returns whatever that produces. TryParseXml passes a copy
        /// and then replaces its working container with the result.
        /// </summary>
        private FilterContainer UpdateFilter(FilterContainer myFilterContainer, double oldVersionNumber, XmlNode xml)
        {
            return new FilterContainerUpdater().UpdateFilter(myFilterContainer, oldVersionNumber, xml);
        }

        /// <summary>
        /// Returns false when the file does not exist or TryParseXml fails. In both cases the list
        /// has already been cleared, unless appending. For a plain XML file a malformed document
        /// makes XmlDocument.Load throw, and that exception leaves this method unhandled. With
        /// appendLoadedFilter, every loaded filter that has a FilterIndex gets a fresh random ID,
        /// so imported filters cannot collide with those already in the list.
        /// </summary>
        public bool LoadFromXml(string filterFilename, bool appendLoadedFilter = false)
        {
            var xmlDoc = new XmlDocument();
            // With XmlResolver set to null, the parser does not fetch external resources, such as
            // a referenced DTD, while loading.
            xmlDoc.XmlResolver = null;
            string fileEnding = Path.GetExtension(filterFilename);
            lock (filterContainerListLockObject)
            {
                // Without append, the current list and its ids are cleared inside the lock before
                // the file is read. If the file then fails to load, the repository stays empty.
                if (!appendLoadedFilter)
                {
                    filterContainerList.Clear();
                    filterIds.Clear();
                }

                if (File.Exists(filterFilename))
                {
                    // Path.GetExtension keeps the leading dot, for example ".dfg", so EndsWith is
                    // used instead of comparing the extension with the constant for equality.
                    if (fileEnding.EndsWith(CRYPT_DATA_FILE_END))
                    {
                        // If decryption fails or the file is empty, datas is null and LoadXml is
                        // skipped. The empty document then makes TryParseXml return false.
                        string datas = TryLoadDecryptedDatas(filterFilename);
                        if(!string.IsNullOrEmpty(datas))
                        {
                            xmlDoc.LoadXml(datas);
                        }
                    }
                    else
                    {
                        xmlDoc.Load(filterFilename);
                    }         
                }
                else
                {
                    AppsConfig.RunLogger.WriteLog("Filter nicht geladen (Keine Filter-Datei vorhanden)");
                    return false;
                }
                // Parsing runs while the lock is still held, so the locked accessors never expose
                // a half-loaded list to another thread.
                return TryParseXml(xmlDoc, appendLoadedFilter);
            }
        }


        /// <summary>
        /// Builds one FilterContainer per filter element. With loadIntoProgramm false this becomes
        /// a read-only check used by TrySaveEncryptedDatas: containers are built but not inserted,
        /// and filterIds is not touched. Most optional elements are read inside TryHandle, so a bad
        /// value leaves that property as initialised and parsing goes on. An exception outside
        /// TryHandle ends the loop in the outer catch. Filters inserted before that point stay in
        /// the list while the method returns false.
        /// </summary>
        private bool TryParseXml(XmlDocument xmlDoc, bool appendLoadedFilter, bool loadIntoProgramm = true)
        {
            double localFilterVersionFloat;

            if (xmlDoc == null)
                return false;


            try
            {
                // Two root names are accepted. BuildFilterXmlDocument always writes
                // AutoreaderCarbon; the other name is only read. Without either root nothing is
                // loaded and false is returned.
                var myNode = xmlDoc.SelectSingleNode("AutoreaderCarbon");
                if(myNode == null)
                {
                    myNode = xmlDoc.SelectSingleNode("AutoreaderClassicNetFilter");
                }

                if(myNode == null)
                {
                    return false;
                }


                XmlAttribute versionAttribute = myNode.Attributes["Version"];
                // A file without a parsable Version attribute is treated as version 0.1. Further
                // down, this sends each of its filters through UpdateFilter whenever
                // AppsConfig.filterVersionNumber is higher.
                localFilterVersionFloat = 0.1;//Alter Filter v0.1
                try
                {
                    // A dot in the stored version is rewritten to the configured separator before
                    // double.Parse, which reads with the current culture. With separator "," a
                    // stored "1.5" becomes "1,5" and parses as 1.5. A missing attribute throws a
                    // NullReferenceException here; the catch logs it and falls back to 0.1.
                    var version = versionAttribute.Value.Replace(".", NumberDecimalSeperator);
                    localFilterVersionFloat = double.Parse(version);
                }
                catch (Exception exception)
                {
                    ErrorLogging.GetInstance().WriteLogException(
                        "FilterContainerRepository:LoadFromFile",
                        "Filterversion: " + versionAttribute?.Value + " | Seperator: " + NumberDecimalSeperator, exception.Message);
                    localFilterVersionFloat = 0.1;
                }

                // Only direct filter children of the root are read; each one becomes exactly one
                // container.
                foreach (XmlNode filter in myNode.SelectNodes("filter"))
                {
                    #region Declarations

                    // A fresh container per filter element. Everything below fills it, and a
                    // property whose element is missing keeps whatever FilterContainer initialises
                    // it to.
                    var filterContainer = new FilterContainer();

                    XmlNode node_filtercreationdate = filter.SelectSingleNode("CreationDate");
                    if (node_filtercreationdate != null)
                    {
                        // The saved text uses the round-trip "o" format from
                        // BuildFilterXmlDocument, and DateTime.Parse reads it back. A parse
                        // failure is swallowed by TryHandle and the default creation date stays.
                        TryHandle(Environment.StackTrace, () => filterContainer.CreationDate = DateTime.Parse(node_filtercreationdate.InnerText));
                    }
                    XmlNode node_filterindex = filter.SelectSingleNode("FilterIndex");
                    if (node_filterindex != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            // Imported filters never keep their stored ID. A new random ID is
                            // drawn and registered at once, and the repository is marked for
                            // resave so the new ID is written on the next save.
                            if (appendLoadedFilter)
                            {
                                SetUniqueFilterId(filterContainer);
                                RepositoryNeedsResave = true;
                            }
                            else
                            {
                                filterContainer.FilterId = int.Parse(node_filterindex.InnerText);
                                // A duplicate or zero ID in the file is replaced by a new random
                                // one, and the file is marked for resave. Only IDs that are kept
                                // are recorded in filterIds, so later filters in the same file are
                                // checked against them. A read-back check that loads nothing into
                                // the program leaves the IDs and the flag alone.
                                if (loadIntoProgramm && !IsFilterIdUnique(filterContainer.FilterId))
                                {
                                    SetUniqueFilterId(filterContainer);
                                    RepositoryNeedsResave = true;
                                }
                                else if (loadIntoProgramm)
                                {
                                    filterIds.Add(filterContainer.FilterId);
                                }
                            }
                        });
                    }
                    // Catches a filter whose ID is still 0 at this point, for instance when there
                    // was no FilterIndex element and the container's ID stayed at 0. Zero is never
                    // kept as an ID when the filter is loaded into the program.
                    if (filterContainer.FilterId == 0 && loadIntoProgramm)
                    {
                        SetUniqueFilterId(filterContainer);
                        RepositoryNeedsResave = true;
                    }
                    XmlNode node_filterpriority = filter.SelectSingleNode("FilterPriority");
                    if (node_filterpriority != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.FilterPriority = int.Parse(node_filterpriority.InnerText));
                    }
                    XmlNode node_isactive = filter.SelectSingleNode("IsActive");
                    if (node_isactive != null)
                    {
                        // Every boolean element goes through StringToBool, the reading counterpart
                        // of the BoolToString calls that BuildFilterXmlDocument uses when writing.
                        TryHandle(Environment.StackTrace, () => filterContainer.IsActive = node_isactive.InnerText.StringToBool());
                    }
                    XmlNode node_filter_autoscout = filter.SelectSingleNode("Filter_Autoscout");
                    if (node_filter_autoscout != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.doFilterAutoscout = node_filter_autoscout.InnerText.StringToBool());
                    }
                    XmlNode node_filter_mobile = filter.SelectSingleNode("Filter_Mobile");
                    if (node_filter_mobile != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.doFilterMobile = node_filter_mobile.InnerText.StringToBool());
                    }
                    XmlNode node_filtername = filter.SelectSingleNode("FilterName");
                    if (node_filtername != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.Filtername = node_filtername.InnerText);
                    }
                    XmlNode nodeFilterKlebay = filter.SelectSingleNode("Filter_Klebay");
                    if (nodeFilterKlebay != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.doFilterEbayKleinanzeigen = nodeFilterKlebay.InnerText.StringToBool());
                    }
                    XmlNode nodeFiltercolor = filter.SelectSingleNode("FilterColor");
                    if (nodeFiltercolor != null)
                    {
                        // Colours are stored as hex text by Converter.ColorToHexString and read
                        // with ColorFromHexString. An unreadable value leaves the default colour.
                        TryHandle(Environment.StackTrace, () => filterContainer.FilterColor = Converter.ColorFromHexString(nodeFiltercolor.InnerText));
                    }
                    XmlNode nodeFiltersound = filter.SelectSingleNode("FilterSound");
                    if (nodeFiltersound != null)
                    {
                        TryHandle(Environment.StackTrace, () => {
                            // An empty FilterSound element falls back to the configured default
                            // tone instead of storing an empty string.
                            if (string.IsNullOrEmpty(nodeFiltersound.InnerText))
                            {
                                filterContainer.FilterSound = AppsConfig.sound_tone;
                                return;
                            }
                            filterContainer.FilterSound = nodeFiltersound.InnerText;
                        });
                    }

                    XmlNode node_automatische_wahl = filter.SelectSingleNode("AutomatischeWahlAktiviert");
                    if (node_automatische_wahl != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.AutomatischeWahlAktiviert = node_automatische_wahl.InnerText.StringToBool());
                    }
                    #endregion


                    XmlNode newMakeNode = filter.SelectSingleNode("NewMake");
                    // GenerateMakeRelatedXmlNode writes a NewMake element even when no make is
                    // selected, but then without attributes. Such an empty element is treated as
                    // absent here, and the plain-text Marke element is tried instead.
                    if (newMakeNode != null && newMakeNode.Attributes.Count > 0)
                    {
                        filterContainer.SelectedMake = LoadSelectedMake(newMakeNode);
                        if (filterContainer.SelectedMake != null)
                        {
                            // Keeps the Make text in step with the resolved make by overwriting it
                            // with that make's display value.
                            filterContainer.Make = filterContainer.SelectedMake.DisplayValue;                            
                        }
                    }

                    if(filterContainer.SelectedMake == null)
                    {
                        XmlNode makeNode = filter.SelectSingleNode("Marke");
                        if (makeNode != null)
                        {
                            TryHandle(Environment.StackTrace, () =>
                            {
                                // The Marke text is stored in Make even when no lookup entry
                                // matches, so the next save writes it back unchanged.
                                filterContainer.Make = makeNode.InnerText;

                                if (!string.IsNullOrEmpty(makeNode.InnerText))
                                {
                                    LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes();
                                    // Tries MMesaValue, then AsApiValue, then MMesaKey, each time
                                    // taking the first make that compares equal. The comparison
                                    // ignores case and nonspacing marks under the current culture,
                                    // so "café" and "CAFE" count as equal.
                                    filterContainer.SelectedMake = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => String.Compare(x.MMesaValue, makeNode.InnerText, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) == 0);
                                    if (filterContainer.SelectedMake == null)
                                    {
                                        filterContainer.SelectedMake = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => String.Compare(x.AsApiValue, makeNode.InnerText, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) == 0);
                                    }
                                    if (filterContainer.SelectedMake == null)
                                    {
                                        filterContainer.SelectedMake = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => String.Compare(x.MMesaKey, makeNode.InnerText, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) == 0);
                                    }
                                }
                            });
                        }
                    }

                    // Modell, Ubergabe_Object:Datencontainer für die Modelle
                    XmlNode modelsNode = filter.SelectSingleNode("Modelle");

                    // Comma list of model names. Split keeps the surrounding spaces, so "A, B"
                    // yields "A" and " B". LoadNewModel(string) trims each entry later, when these
                    // names are turned into model wrappers.
                    if (modelsNode != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            filterContainer.Models = modelsNode.InnerText;
                            filterContainer.ModellsForFiltering = filterContainer.Models.Split(',').ToList();
                        });
                    }

                    // Key-based models are only resolved when a make is known, because
                    // LoadNewModel looks them up in that make's model groups and model lists.
                    if (filterContainer.SelectedMake != null)
                    {
                        if (filter.SelectNodes("NewModelle/Modell") != null)
                        {
                            var modellNodeList = (filter.SelectNodes("NewModelle/Modell"));
                            var selectedModels = new List<ModelWrapper>();

                            foreach(XmlElement node in modellNodeList)
                            {
                                var tempModels = LoadNewModel(node, filterContainer.SelectedMake);
                                if(tempModels != null && tempModels.Count > 0)
                                {
                                    foreach(var tempModel in tempModels)
                                    {
                                        // Several stored elements can resolve to the same model,
                                        // so entries are kept only once per display name. Example:
                                        // elements resolving to "Beta", "Alpha" and "Beta" keep
                                        // two wrappers.
                                        if(!selectedModels.Any(x => x.DisplayName.Equals(tempModel.DisplayName))) 
                                        {
                                            selectedModels.Add(tempModel);
                                        }
                                    }                                    
                                }
                            }

                            if(selectedModels.Count > 0)
                            {
                                filterContainer.NewModels = selectedModels;

                                var modelStringList = new List<string>();
                                foreach(var m in filterContainer.NewModels)
                                {
                                    modelStringList.Add(m.DisplayName);
                                }
                                modelStringList.Sort();
                                // The text forms are rebuilt from the resolved models, sorted and
                                // joined with ", ". The example above gives Models "Alpha, Beta"
                                // and ModellsForFiltering ["Alpha", "Beta"], replacing whatever
                                // the Modelle element held.
                                filterContainer.Models = string.Join(", ", modelStringList.ToArray());
                                filterContainer.ModellsForFiltering = modelStringList;
                            }
                            else
                            {
                                // When elements are present but none resolves, the list is left
                                // empty, so the fallback below can still convert the Modelle text.
                                filterContainer.NewModels = new List<ModelWrapper>();
                            }
                        }
                    }

                    // Fallback for files that carry only the Modelle text: each non-empty name is
                    // resolved against the make. Unlike the key-based branch above, results are
                    // not filtered for duplicates.
                    if (filterContainer.SelectedMake != null && filterContainer.NewModels.Count == 0 && filterContainer.ModellsForFiltering.Count > 0)//Dann sind die neuen Models leer
                    {
                        var newModelsFromFilterModelsList = new List<ModelWrapper>();
                        foreach (var tempModelString in filterContainer.ModellsForFiltering)
                        {
                            if (!string.IsNullOrEmpty(tempModelString))
                            {
                                var tempModels = LoadNewModel(tempModelString, filterContainer.SelectedMake);

                                if (tempModels != null)
                                {
                                    newModelsFromFilterModelsList.AddRange(tempModels);
                                }
                            }
                        }
                        if (newModelsFromFilterModelsList.Count > 0)
                        {
                            filterContainer.NewModels = newModelsFromFilterModelsList;
                        }
                        else
                        {
                            filterContainer.NewModels = new List<ModelWrapper>();
                        }
                    }

                    XmlNode negatedModelsNode = filter.SelectSingleNode("Modellausschluss");


                    // The exclusion text is split the same way as Modelle. No fallback turns it
                    // into NewExclusion; only the NewExcludeModelle elements below fill that list.
                    if (negatedModelsNode != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            filterContainer.modellausschluss = negatedModelsNode.InnerText;
                            filterContainer.NegatedModellsForFiltering = filterContainer.modellausschluss.Split(',').ToList();
                        });
                    }

                    // Same resolution and duplicate check as the model list above, but the
                    // modellausschluss text is not rebuilt from the result.
                    if (filterContainer.SelectedMake != null)
                    {
                        if (filter.SelectNodes("NewExcludeModelle/Modell") != null)
                        {
                            var modellNodeList = (filter.SelectNodes("NewExcludeModelle/Modell"));
                            var newExcludeModels = new List<ModelWrapper>();

                            foreach (XmlElement node in modellNodeList)
                            {
                                var tempModels = LoadNewModel(node, filterContainer.SelectedMake);
                                if (tempModels != null && tempModels.Count > 0)
                                {
                                    foreach (var tempModel in tempModels)
                                    {
                                        if (!newExcludeModels.Any(x => x.DisplayName.Equals(tempModel.DisplayName)))
                                        {
                                            newExcludeModels.Add(tempModel);
                                        }
                                    }
                                }
                            }

                            if (newExcludeModels.Count > 0)
                            {
                                filterContainer.NewExclusion = (newExcludeModels);
                            }
                            else
                            {
                                filterContainer.NewExclusion = new List<ModelWrapper>();
                            }
                        }
                    }

                    XmlNode node_nurmodellanfangpruefen = filter.SelectSingleNode("NurModellanfangPruefen");


                    if (node_nurmodellanfangpruefen != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.nurModellanfangPruefen = node_nurmodellanfangpruefen.InnerText.StringToBool());
                    }

                    XmlNode exactMatchNode = filter.SelectSingleNode("ExactMatch");


                    if (exactMatchNode != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ExactMatch = exactMatchNode.InnerText.StringToBool());
                    }


                    XmlNode node_kategorien = filter.SelectSingleNode("Kategorien");


                    if (node_kategorien != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.Kategorien = node_kategorien.InnerText);
                    }

                    // Category selection keyed by vehicle class, in the old form. Each stored key
                    // is translated through Translator's old-to-new table for its class and then
                    // looked up as a feature.
                    filterContainer.FilterCategories = LoadFilterCategories(filter);

                    if (filterContainer.FilterCategories != null && filterContainer.FilterCategories.Count > 0)
                    {
                        foreach(var keyValuePair in filterContainer.FilterCategories)
                        {
                            // GetCategoryGroupItem supplies the display text, market mapping and
                            // class for the new group. Its result is used without a null check and
                            // outside TryHandle, so if it returns null the load ends in the outer
                            // catch.
                            var vClassGroup = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryGroupItem(keyValuePair.Key);                            
                            var newFeatureWrapperGroup = new FeatureWrapperGroup(vClassGroup.DisplayValue, new List<FeatureWrapper>(), vClassGroup.FeatureOnMarkets, vClassGroup.VehicleClass);

                            foreach(var oldCategory in keyValuePair.Value)
                            {
                                Dictionary<string, string> translaterDict = null;
                                // The translation table is per vehicle class. When the class has
                                // no table, its old keys are skipped without a log entry.
                                Translator.Instance.AllOldVehicleClassTranslation.TryGetValue(keyValuePair.Key, out translaterDict);

                                if(translaterDict != null && !translaterDict.Equals(default(KeyValuePair<string, string>)))
                                {
                                    string newInternalKeyPropably = string.Empty;
                                    translaterDict.TryGetValue(oldCategory, out newInternalKeyPropably);

                                    if(!string.IsNullOrEmpty(newInternalKeyPropably))
                                    {
                                        // Translated keys are looked up with
                                        // VehicleMarket.Undefined. The key-based format instead
                                        // passes a concrete market for each key.
                                        var tempFeature = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryByKey(keyValuePair.Key, newInternalKeyPropably, VehicleMarket.Undefined);

                                        if(tempFeature != null)
                                        {
                                            if(!newFeatureWrapperGroup.FeatureWrappers.Contains(tempFeature))
                                            {
                                                newFeatureWrapperGroup.FeatureWrappers.Add(tempFeature);
                                            }
                                        }
                                        else
                                        {
                                            ErrorLogging.GetInstance().WriteLogException("TryParseXml", "Übersetzter Wert konnte nicht gefunden werden: old:" + oldCategory + " new:" + newInternalKeyPropably, "");
                                        }
                                    }
                                    else
                                    {
                                        ErrorLogging.GetInstance().WriteLogException("TryParseXml", "Alter Kategorie WErt konnte nicht übersetzt werden: " + oldCategory, "");
                                    }
                                }
                            }
                            // The group is added even when none of its keys translated, so the
                            // class stays present with an empty feature list.
                            filterContainer.FilterCategoryFeatureWrapperGroup.Add(keyValuePair.Key, newFeatureWrapperGroup);
                        }                       
                    }

                    // BuildFilterXmlDocument always writes this element, so it is present in any
                    // file this class has saved. LoadNewVehicleClassCategorys then replaces
                    // FilterCategoryFeatureWrapperGroup with a fresh dictionary, and the groups
                    // converted from old categories above are discarded in favour of the stored
                    // ones.
                    XmlNode newCategories = filter.SelectSingleNode("NewCategoriesFeatureWrap");
                    if (newCategories != null)
                    {
                        LoadNewVehicleClassCategorys(filterContainer, newCategories);
                    }

                    XmlNode node_preisvon = filter.SelectSingleNode("PreisVon");


                    // Price, registration, mileage, seat, capacity and power bounds are handed to
                    // CheckService as raw text together with the container; the matching
                    // BuildFilterXmlDocument elements are written through IntToStringRaw or as
                    // plain strings.
                    if (node_preisvon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckPriceFrom(filterContainer, node_preisvon.InnerText));

                    XmlNode node_preisbis = filter.SelectSingleNode("PreisBis");


                    if (node_preisbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckPriceTo(filterContainer, node_preisbis.InnerText));
                    
                    XmlNode node_brutto = filter.SelectSingleNode("Brutto");

                    if (node_brutto != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.brutto = node_brutto.InnerText.StringToBool());
                    }
                    XmlNode node_filterdealerpriceifpossible = filter.SelectSingleNode("DealerPriceIfPossible");

                    if (node_filterdealerpriceifpossible != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.filterdealerpriceifpossible = node_filterdealerpriceifpossible.InnerText.StringToBool());
                    }

                    XmlNode node_filterdealerpriceonly = filter.SelectSingleNode("DealerPriceOnly");


                    if (node_filterdealerpriceonly != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.filterdealerpriceonly = node_filterdealerpriceonly.InnerText.StringToBool());
                    }

                    XmlNode node_ezmonatvon = filter.SelectSingleNode("EzMonatVon");


                    if (node_ezmonatvon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckEZMonatVonValue(filterContainer, node_ezmonatvon.InnerText));

                    XmlNode node_ezmonatbis = filter.SelectSingleNode("EzMonatBis");


                    if (node_ezmonatbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckEZMonatBisValue(filterContainer, node_ezmonatbis.InnerText));

                    XmlNode node_ezjahrvon = filter.SelectSingleNode("EzJahrVon");

                    if (node_ezjahrvon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckEZJahrVonValue(filterContainer, node_ezjahrvon.InnerText));

                    XmlNode node_ezjahrbis = filter.SelectSingleNode("EzJahrBis");

                    if (node_ezjahrbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckEZJahrBisValue(filterContainer, node_ezjahrbis.InnerText));

                    XmlNode node_nichtaelterals = filter.SelectSingleNode("NichtAelterAls");


                    if (node_nichtaelterals != null)
                    {
                        // NichtAelterAls and NichtJuengerAls are plain integers. A non-numeric
                        // value makes int.Parse throw, TryHandle swallows it, and the value stays
                        // as initialised.
                        TryHandle(Environment.StackTrace, () => filterContainer.Eznichtaelterals = int.Parse(node_nichtaelterals.InnerText));
                    }
                    XmlNode node_nichtjuengerals = filter.SelectSingleNode("NichtJuengerAls");

                    if (node_nichtjuengerals != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.Eznichtjuengerals = int.Parse(node_nichtjuengerals.InnerText));
                    }
                    XmlNode node_kilometervon = filter.SelectSingleNode("KilometerVon");

                    if (node_kilometervon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckMileageFrom(filterContainer, node_kilometervon.InnerText));

                    XmlNode node_kilometerbis = filter.SelectSingleNode("KilometerBis");


                    if (node_kilometerbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckMileageTo(filterContainer, node_kilometerbis.InnerText));


                    XmlNode seatsMinNode = filter.SelectSingleNode("SitzeVon");

                    if (seatsMinNode != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckSeatsFrom(filterContainer, seatsMinNode.InnerText));

                    XmlNode seatsMaxNode = filter.SelectSingleNode("SitzeBis");


                    if (seatsMaxNode != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckSeatsTo(filterContainer, seatsMaxNode.InnerText));

                    XmlNode node_hubraumvon = filter.SelectSingleNode("HubraumVon");


                    if (node_hubraumvon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckCapacityFrom(filterContainer, node_hubraumvon.InnerText));

                    XmlNode node_hubraumbis = filter.SelectSingleNode("HubraumBis");


                    if (node_hubraumbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckCapacityTo(filterContainer, node_hubraumbis.InnerText));

                    XmlNode node_kwvon = filter.SelectSingleNode("KwVon");


                    if (node_kwvon != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckPowerFrom(filterContainer, node_kwvon.InnerText));

                    XmlNode node_kwbis = filter.SelectSingleNode("KwBis");


                    if (node_kwbis != null)
                        TryHandle(Environment.StackTrace, () => CheckService.CheckPowerTo(filterContainer, node_kwbis.InnerText));

                    XmlNode node_anbieter = filter.SelectSingleNode("Anbieter");


                    if (node_anbieter != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            filterContainer.anbieter = node_anbieter.InnerText;
                            // The Anbieter text is stored first and then ConvertSellerType is
                            // called on the container. The explicit seller-type flags below are
                            // assigned after that call, so when their elements are present they
                            // take precedence.
                            filterContainer.ConvertSellerType();
                        });
                    }

                    XmlNode privateSellerNode = filter.SelectSingleNode("IsPrivatSeller");


                    if (privateSellerNode != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.IsPrivatSeller = privateSellerNode.InnerText.StringToBool());
                    }

                    XmlNode dealerSellerNode = filter.SelectSingleNode("IsDealerSeller");


                    if (dealerSellerNode != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.IsDealerSeller = dealerSellerNode.InnerText.StringToBool());
                    }

                    XmlNode comercialSellerNode = filter.SelectSingleNode("IsComercialSeller");


                    if (comercialSellerNode != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.IsComercialSeller = comercialSellerNode.InnerText.StringToBool());
                    }

                    XmlNode isOnlyNewNode = filter.SelectSingleNode("IsOnlyNew");


                    if (isOnlyNewNode != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.IsOnlyNew = isOnlyNewNode.InnerText.StringToBool());
                    }

                    XmlNode node_klimatisierung = filter.SelectSingleNode("Klimatisierung");


                    if (node_klimatisierung != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.klimatisierung = node_klimatisierung.InnerText);
                    }

                    // The combined air-conditioning text is expanded into feature form. Every
                    // climatisation feature is added to Features[Climatisations], except the one
                    // whose markets contain the NO_CLIMATISATION key and any already present. If
                    // the lookup returns nothing, a message is logged and Features stays
                    // unchanged.
                    if (filterContainer.klimatisierung.Equals("Klimaanlage / Klimaautomatik"))//<-- WICHTIG
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var climatisations = LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations();
                            if (climatisations != null && climatisations.Count > 0)
                            {
                                var noClimatisation = climatisations.FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey("NO_CLIMATISATION"));

                                if(noClimatisation != null)
                                {
                                    climatisations.Remove(noClimatisation);

                                    foreach (var climaFeature in climatisations)
                                    {
                                        if (filterContainer.Features.ContainsKey(MobileLookupEnum.Climatisations))
                                        {
                                            if (!filterContainer.Features[MobileLookupEnum.Climatisations].Contains(climaFeature))
                                            {
                                                filterContainer.Features[MobileLookupEnum.Climatisations].Add(climaFeature);
                                            }
                                        }
                                        else
                                        {
                                            filterContainer.Features.Add(MobileLookupEnum.Climatisations, new List<FeatureWrapper> { climaFeature });
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ErrorLogging.GetInstance().WriteLogException("TryParseXml", "Die Konvertierung von Klimaanlage / Klimaautomatik war nicht erfolgreich", "Filtername: " + filterContainer.Filtername);
                            }
                        });
                    }

                    XmlNode node_kraftstoffart = filter.SelectSingleNode("Kraftstoffart");


                    if (node_kraftstoffart != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var fuelValue = node_kraftstoffart.InnerText;
                            if (fuelValue != "beliebig" && fuelValue != "")//<- ganz wichtig sonst geht das ganze nachher 3ma zum festen condition
                            {
                                filterContainer.Fuels.Add(fuelValue);
                            }
                        });
                    }
                    else
                    {
                        // Without a Kraftstoffart element, the list form Fuels/Fuel is read; this
                        // is what BuildFilterXmlDocument writes. Empty entries are skipped.
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var fuels = filter.SelectNodes("Fuels/Fuel");
                            foreach (XmlNode fuel in fuels)
                            {
                                var fuelValue = fuel.InnerText;
                                if (!string.IsNullOrEmpty(fuelValue))
                                {
                                    filterContainer.Fuels.Add(fuelValue);
                                }
                            }
                        });
                    }

                    XmlNode node_fahrzeugart = filter.SelectSingleNode("Fahrzeugart");


                    if (node_fahrzeugart != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var fahrzeugart = node_fahrzeugart.InnerText;
                            // Same rule as for the fuel text: "beliebig" and an empty value do not
                            // become a condition entry. If the list ends up empty, the default is
                            // added further below.
                            if (fahrzeugart != "beliebig" && fahrzeugart != "")
                            {
                                filterContainer.ConditionUseages.Add(fahrzeugart);
                            }
                        });                        
                    }
                    else
                    {
                        // Without a Fahrzeugart element, the list form Conditions/Condition
                        // written by BuildFilterXmlDocument is read, skipping empty entries.
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var conditions = filter.SelectNodes("Conditions/Condition");
                            foreach (XmlNode condition in conditions)
                            {
                                var value = condition.InnerText;
                                if (!string.IsNullOrEmpty(value))
                                {
                                    filterContainer.ConditionUseages.Add(value);
                                }
                            }
                        });
                    }
                    if (filterContainer.ConditionUseages != null && filterContainer.ConditionUseages.Count == 0)
                    {
                        filterContainer.ConditionUseages.Add("beliebig");//WICHTIG!! IN COUNT = 0 GEHT DER FILTER NICH
                    }

                    XmlNode node_tueren = filter.SelectSingleNode("Tueren");

                    if (node_tueren != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.anzahldertueren = node_tueren.InnerText);
                    }

                    XmlNode node_schadstoffklasse = filter.SelectSingleNode("Schadstoffklasse");

                    if (node_schadstoffklasse != null)
                        TryHandle(Environment.StackTrace, () => filterContainer.schadstoffklasse = node_schadstoffklasse.InnerText);

                    XmlNode node_unfallfahrzeug = filter.SelectSingleNode("Unfallfahrzeug");


                    if (node_unfallfahrzeug != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.unfallfahrzeug = node_unfallfahrzeug.InnerText);
                    }

                    XmlNode node_naechstehu = filter.SelectSingleNode("NaechsteHU");


                    if (node_naechstehu != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.naechstehu = node_naechstehu.InnerText);
                    }

                    XmlNode node_farbe = filter.SelectSingleNode("Farbe");

                    if (node_farbe != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.farbe = node_farbe.InnerText);
                    }

                    XmlNode node_metallic = filter.SelectSingleNode("metallic");


                    if (node_metallic != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.metallic = node_metallic.InnerText.StringToBool());
                    }

                    // A set metallic flag is also mapped into the exterior-colour features by
                    // finding the lookup entry whose display name is "Metallic". If no such entry
                    // exists, nothing is added.
                    if (filterContainer.metallic)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var allExteriorColors = LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColour();
                            var metallic = allExteriorColors.FirstOrDefault(x => x.DisplayName.Equals("Metallic"));
                            if (metallic != null)
                            {
                                if (filterContainer.Features.ContainsKey(MobileLookupEnum.ExteriorColors) && !filterContainer.Features[MobileLookupEnum.ExteriorColors].Contains(metallic))
                                {
                                    filterContainer.Features[MobileLookupEnum.ExteriorColors].Add(metallic);
                                }
                                else
                                {
                                    filterContainer.Features.Add(MobileLookupEnum.ExteriorColors, new List<FeatureWrapper> { metallic });
                                }
                            }
                        });
                    }

                    XmlNode node_postleitzahlen = filter.SelectSingleNode("Plz");

                    if (node_postleitzahlen != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.postleitzahlen = node_postleitzahlen.InnerText);
                    }

                    XmlNode node_umkreis = filter.SelectSingleNode("Umkreis");


                    if (node_umkreis != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.umkreis = node_umkreis.InnerText);
                    }

                    XmlNode node_land = filter.SelectSingleNode("Land");

                    // An empty Land element adds "Alle Länder" to the existing country list.
                    // Otherwise the comma list replaces it, with empty entries removed: "DE,,AT"
                    // gives ["DE", "AT"]. BuildFilterXmlDocument writes the list under Country, so
                    // files saved here take the else branch.
                    if (node_land != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            var land = node_land.InnerText;
                            if (string.IsNullOrEmpty(land))
                            {                                
                                filterContainer.land.Add("Alle Länder");
                            }
                            else
                            {
                                filterContainer.land = land.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();                                
                            }
                        });                       
                    }
                    else
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            // Country holds the same comma form. A missing Country element leaves
                            // land as FilterContainer initialised it.
                            var nodeCountry = filter.SelectSingleNode("Country");
                            if(nodeCountry != null)
                            {
                                var countriesString = nodeCountry.InnerText;
                                if(string.IsNullOrEmpty(countriesString))
                                {
                                    filterContainer.land.Add("Alle Länder");
                                }
                                else
                                {
                                    filterContainer.land = countriesString.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                                }
                            }
                        });
                    }

                    // Must run before the three summaries below, since they are derived from
                    // Features, together with the climatisation and metallic entries added above.
                    // The Ausstattung, Umweltplakette and Getriebeart texts in the file are never
                    // read; they are always recomputed here.
                    LoadFeaturesByReference(filter, filterContainer);

                    TryHandle(Environment.StackTrace, () =>
                    {
                        filterContainer.Ausstattung = FeatureWrapperHelper.GetDisplayValues(filterContainer.Features, MobileLookupEnum.Features, false);
                    });
                    TryHandle(Environment.StackTrace, () =>
                    {
                        filterContainer.umweltplakette = FeatureWrapperHelper.GetDisplayValues(filterContainer.Features, MobileLookupEnum.EmissionStickers, true);
                    });
                    TryHandle(Environment.StackTrace, () =>
                    {
                        filterContainer.getriebeart = FeatureWrapperHelper.GetDisplayValues(filterContainer.Features, MobileLookupEnum.Gears, true);
                    });

                    XmlNode node_sendmailnotification = filter.SelectSingleNode("SendMailNotification");

                    if (node_sendmailnotification != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.sendMailNotification = node_sendmailnotification.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleertueren = filter.SelectSingleNode("IgnoreLeerTueren");


                    if (node_ignoreleertueren != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerAnzahlDerTueren = node_ignoreleertueren.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleererstzulassung = filter.SelectSingleNode("IgnoreLeerErstzulassung");


                    if (node_ignoreleererstzulassung != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerErstzulassung = node_ignoreleererstzulassung.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerfarbe = filter.SelectSingleNode("IgnoreLeerFarbe");


                    if (node_ignoreleerfarbe != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerFarbe = node_ignoreleerfarbe.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerfreitext = filter.SelectSingleNode("IgnoreLeerFreitext");


                    if (node_ignoreleerfreitext != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerFreitext = node_ignoreleerfreitext.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleergetriebe = filter.SelectSingleNode("IgnoreLeerGetriebe");


                    if (node_ignoreleergetriebe != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerGetriebe = node_ignoreleergetriebe.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerhubraum = filter.SelectSingleNode("IgnoreLeerHubraum");


                    if (node_ignoreleerhubraum != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerHubraum = node_ignoreleerhubraum.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerkategorie = filter.SelectSingleNode("IgnoreLeerKategorie");


                    if (node_ignoreleerkategorie != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerKategorie = node_ignoreleerkategorie.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerkilometerstand = filter.SelectSingleNode("IgnoreLeerKilometerstand");


                    if (node_ignoreleerkilometerstand != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerKilometerstand = node_ignoreleerkilometerstand.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerklima = filter.SelectSingleNode("IgnoreLeerKlima");


                    if (node_ignoreleerklima != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerKlima = node_ignoreleerklima.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerkw = filter.SelectSingleNode("IgnoreLeerKw");


                    if (node_ignoreleerkw != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerKw = node_ignoreleerkw.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerplzundland = filter.SelectSingleNode("IgnoreLeerPlzUndLand");


                    if (node_ignoreleerplzundland != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerPlzUndLand = node_ignoreleerplzundland.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerpreis = filter.SelectSingleNode("IgnoreLeerPreis");


                    if (node_ignoreleerpreis != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerPreis = node_ignoreleerpreis.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerschadstoff = filter.SelectSingleNode("IgnoreLeerSchadstoff");


                    if (node_ignoreleerschadstoff != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerSchadstoff = node_ignoreleerschadstoff.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerumweltplakette = filter.SelectSingleNode("IgnoreLeerUmweltplakette");


                    if (node_ignoreleerumweltplakette != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerUmweltplakette = node_ignoreleerumweltplakette.InnerText.StringToBool());
                    }

                    XmlNode node_ignoreleerhauptuntersuchung = filter.SelectSingleNode("IgnoreLeerHauptuntersuchung");


                    if (node_ignoreleerhauptuntersuchung != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ignoreLeerHauptuntersuchung = node_ignoreleerhauptuntersuchung.InnerText.StringToBool());
                    }

                    XmlNode node_IgnoreMissingConditionUsage = filter.SelectSingleNode("IgnoreMissingConditionUsage");


                    if (node_IgnoreMissingConditionUsage != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.IgnoreMissingConditionUsage = node_IgnoreMissingConditionUsage.InnerText.StringToBool());
                    }

                    XmlNode node_activeexactmarketequipmentsearch = filter.SelectSingleNode("ActiveExactMarketEquipmentSearch");


                    if (node_activeexactmarketequipmentsearch != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.activeExactMarketEquipmentSearch = node_activeexactmarketequipmentsearch.InnerText.StringToBool());
                    }

                    XmlNode node_DoPricingForFilteredVehicles = filter.SelectSingleNode("DoPricingForFilteredVehicles");


                    if (node_DoPricingForFilteredVehicles != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.DoPricingForFilteredVehicles = node_DoPricingForFilteredVehicles.InnerText.StringToBool());
                    }

                    XmlNode node_PriceMarginMin = filter.SelectSingleNode("PriceMarginMin");


                    if (node_PriceMarginMin != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.PriceMarginMin = node_PriceMarginMin.InnerText.StringToInt());
                    }

                    XmlNode node_PriceMarginMax = filter.SelectSingleNode("PriceMarginMax");


                    if (node_PriceMarginMax != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.PriceMarginMax = node_PriceMarginMax.InnerText.StringToInt());
                    }

                    XmlNode node_VollTextList = filter.SelectSingleNode("VollTextList");


                    if (node_VollTextList != null)
                    {
                        TryHandle(Environment.StackTrace, () =>
                        {
                            // Each VollTextItem needs all four attributes. A missing one throws
                            // inside the inner TryHandle, so only that item is dropped. Items with
                            // empty content are skipped, just as BuildFilterXmlDocument never
                            // writes them.
                            var fullTextSearchItems = node_VollTextList.SelectNodes("VollTextItem");

                            if(fullTextSearchItems != null && fullTextSearchItems.Count > 0)
                            {
                                foreach(XmlElement element in fullTextSearchItems)
                                {
                                    TryHandle(Environment.StackTrace, () =>
                                    {
                                        var volltextItem = new FullTextSearchItem();
                                        volltextItem.SearchType = EnumConverter.ToSearchType(element.Attributes["searchType"].Value);
                                        volltextItem.IncludeType = EnumConverter.ToIncludeType(element.Attributes["includeType"].Value);
                                        volltextItem.Content = element.Attributes["content"].Value;
                                        volltextItem.AndOrType = EnumConverter.ToAndOrType(element.Attributes["andOrType"].Value);

                                        if(volltextItem != null && !string.IsNullOrEmpty(volltextItem.Content))
                                        {
                                            filterContainer.VolltextItemList.Add(volltextItem);
                                        }
                                    });
                                }
                            }
                        });
                    }

                    //ERSTZULASSUNG VON /BIS
                    filterContainer =  LoadFirstModelsProductionYear(filter, filterContainer);
                    
                    XmlNode node_TrimLine = filter.SelectSingleNode("TrimLine");


                    if (node_TrimLine != null)
                    {
                        // TrimLine and ModelRange are written only when non-empty, so an absent
                        // element just leaves the initial value.
                        TryHandle(Environment.StackTrace, () => filterContainer.TrimLine = node_TrimLine.InnerText);
                    }

                    XmlNode node_ModelRange = filter.SelectSingleNode("ModelRange");


                    if (node_ModelRange != null)
                    {
                        TryHandle(Environment.StackTrace, () => filterContainer.ModelRange = node_ModelRange.InnerText);
                    }

                    XmlNode node_BatteryCapacity = filter.SelectSingleNode("BatteryCapacity");


                    if (node_BatteryCapacity != null)
                    {
                        // BatteryCapacity is nullable, and BuildFilterXmlDocument writes it only
                        // when it has a value.
                        TryHandle(Environment.StackTrace, () => filterContainer.BatteryCapacity = Converter.StringToInt(node_BatteryCapacity.InnerText));
                    }

                    //SELLER
                    XmlNode node_Seller = filter.SelectSingleNode("Seller");


                    if (node_Seller != null)
                    {
                        // LoadSellerFilter reads the Value attribute of each child it finds
                        // without a null check, so a child without that attribute throws.
                        // TryHandle then leaves Seller unset rather than half-filled, because the
                        // assignment only happens after the method returns.
                        TryHandle(Environment.StackTrace, () => filterContainer.Seller = LoadSellerFilter(node_Seller));
                    }


                    XmlNode nodeLastVehicleSucessfullFiltered = filter.SelectSingleNode("LastVehicleSucessfullFiltered");


                    if (nodeLastVehicleSucessfullFiltered != null)
                    {
                        // The timestamp is written with DateTime.ToString(), which uses the
                        // current culture, and read back through
                        // ParseHelper.ParseToNullableDateTime.
                        TryHandle(Environment.StackTrace, () => filterContainer.LastVehicleSucessfullFiltered = ParseHelper.ParseToNullableDateTime(nodeLastVehicleSucessfullFiltered.InnerText));
                    }

                    XmlNode node_vehicleClassInventory = filter.SelectSingleNode("SelectedClassForInventory");


                    if (node_vehicleClassInventory != null)
                    {
                        TryHandle(Environment.StackTrace, () => {                            
                            // After a successful parse, a value equal to VehicleClasses.Default is
                            // replaced with Car. The inventory class therefore never stays at
                            // Default once this element is read.
                            filterContainer.SelectedClassForInventory = ParseHelper.ParseEnumType<VehicleClasses>(node_vehicleClassInventory.InnerText);                            
                            if(filterContainer.SelectedClassForInventory.Equals(VehicleClasses.Default))
                            {
                                filterContainer.SelectedClassForInventory = VehicleClasses.Car;
                            }
                        });
                    }

                    //Updates des Filters
                    TryHandle(Environment.StackTrace, () =>
                    {
                        // The lambda assigns the captured filterContainer, so the updated copy is
                        // what gets checked and inserted below. If UpdateFilter throws, TryHandle
                        // keeps the original container and no resave is requested.
                        if (AppsConfig.filterVersionNumber > localFilterVersionFloat)
                        {
                            filterContainer = UpdateFilter(filterContainer.GetAsCopy(), localFilterVersionFloat, filter);
                            RepositoryNeedsResave = true;
                        }
                    });

                    // Runs for check-only parses too; only the insertion depends on
                    // loadIntoProgramm.
                    CheckService.CheckSearchServiceAvialable(filterContainer);

                    if (loadIntoProgramm)
                    {
                        // saveFile is false so the file is not rewritten once per loaded filter.
                        // checkFilterId is false because the ID was already checked and registered
                        // above. Insert takes the same lock, which this thread already holds.
                        Insert(filterContainer, false, false);
                    }
                }

                AppsConfig.RunLogger.WriteLog("Filter geladen");
                return true;
            }
            catch (Exception e)
            {
                // Any exception not caught by TryHandle lands here. Filters inserted so far
                // remain, and the rest of the file is not read.
                AppsConfig.RunLogger.WriteLog("Filter nicht geladen (Fehler beim Laden der Filter-Datei)");
                ErrorLogging.GetInstance().WriteLogException("loadfilter", e.TargetSite.ReflectedType + "." + e.TargetSite.Name + "\n\n" + e.StackTrace, e.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Restores the per-class category groups written by AppendNewFilterCategories. For each
        /// vClass element the class attribute is parsed; an unparsable one is logged and that group
        /// skipped. Categories come from the comma-separated mkey and akey lists, each key resolved
        /// through GetCategoryByKey for the matching market and kept once. A group is added only if
        /// at least one feature resolved.
        /// </summary>
        private void LoadNewVehicleClassCategorys(FilterContainer filter, XmlNode newVehicleCategories)
        {
            var vehicleClassListNodeSet = newVehicleCategories.SelectNodes("vClass");
            if (vehicleClassListNodeSet != null)
            {
                filter.FilterCategoryFeatureWrapperGroup = new Dictionary<VehicleClasses, FeatureWrapperGroup>();                

                foreach (XmlElement categoryGrooupElement in vehicleClassListNodeSet)
                {
                    var currentVehicletype = VehicleClasses.Default;
                    var currentVehicleTypeString = categoryGrooupElement.GetAttribute("class");
                    try
                    {                        
                        currentVehicletype = ParseHelper.ParseEnum<VehicleClasses>(currentVehicleTypeString);
                    }
                    catch (Exception e)
                    {
                        ErrorLogging.GetInstance().WriteLogException("LoadNewVehicleClassCategorys", "Fehler beim Parsen der vClass: " + currentVehicleTypeString, e.Message);
                        continue;
                    }
 
                    var categoryNodeSet = categoryGrooupElement.SelectNodes("category");
                    var tempList = new List<FeatureWrapper>();

                    if (categoryNodeSet != null)
                    {
                        foreach (XmlElement xmlElement in categoryNodeSet)
                        {
                            // Example: mkey="a,,b" yields the keys "a" and "b", because empty
                            // entries are removed. A missing attribute makes GetAttribute return
                            // an empty string, which gives no keys.
                            var vClassInternalKeysMobile = xmlElement.GetAttribute("mkey").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                            var vClassInternalKeysAS = xmlElement.GetAttribute("akey").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                            var displayValue = xmlElement.GetAttribute("Display");

                            foreach (var key in vClassInternalKeysMobile)
                            {
                                var feature = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryByKey(currentVehicletype, key, VehicleMarket.Mobile);
                                if(feature != null && !tempList.Contains(feature))
                                {
                                    tempList.Add(feature);
                                }
                            }

                            foreach (var key in vClassInternalKeysAS)
                            {
                                var feature = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryByKey(currentVehicletype, key, VehicleMarket.Autoscout24);
                                if (feature != null && !tempList.Contains(feature))
                                {
                                    tempList.Add(feature);
                                }
                            }
                        }
                    }

                    if(tempList.Count > 0)
                    {
                        var tempVehicleGroup = LibDataCenter.Instance.InstanceFeatureLookUp().GetCategoryGroupItem(currentVehicletype);
                        var injectedGroup = new FeatureWrapperGroup(tempVehicleGroup.DisplayValue, tempList, tempVehicleGroup.FeatureOnMarkets, currentVehicletype);
                        // A second vClass element for the same class makes Add throw. Nothing in
                        // this method or around its call catches that, so the load ends in
                        // TryParseXml's outer catch.
                        filter.FilterCategoryFeatureWrapperGroup.Add(currentVehicletype, injectedGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the feature selections written under NeueFeatures. Each Enum element names a
        /// MobileLookupEnum, and each of its Display children names one feature by display text.
        /// Any exception, such as an Enum element without a Value attribute, is logged with the
        /// filter name and ends the method; features added so far are kept.
        /// </summary>
        private void LoadFeaturesByReference(XmlNode filter, FilterContainer filterContainer)
        {
            try
            {                
                // Usages and Conditions are fetched once per filter and searched together, because
                // entries under either key are matched against both lists and Usages entries end
                // up under the Conditions key.
                var allUsages = LibDataCenter.Instance.InstanceFeatureLookUp().GetFeaturesByMobileEnum(MobileLookupEnum.Usages);
                var allConditions = LibDataCenter.Instance.InstanceFeatureLookUp().GetFeaturesByMobileEnum(MobileLookupEnum.Conditions);

                var combinedAllList = new List<FeatureWrapper>();
                combinedAllList.AddRange(allUsages);
                combinedAllList.AddRange(allConditions);
                

                XmlNode newFeatures = filter.SelectSingleNode("NeueFeatures");
                if(newFeatures != null)
                {
                    var mobileLookupNodeList = newFeatures.SelectNodes("Enum");

                    if (mobileLookupNodeList != null && mobileLookupNodeList.Count > 0)
                    {
                        foreach (XmlNode mobileLookupElement in mobileLookupNodeList)
                        {
                            MobileLookupEnum currentEnum = MobileLookupEnum.Default;
                            currentEnum = ParseHelper.ParseEnumType<MobileLookupEnum>(mobileLookupElement.Attributes["Value"].Value);

                            var displayNodeSet = mobileLookupElement.SelectNodes("Display");
                            List<FeatureWrapper> currentFeatureList = null;
                            // An Enum element is processed only if it has Display children and its
                            // Value parsed to something other than Default.
                            if (displayNodeSet != null && displayNodeSet.Count > 0 && currentEnum != MobileLookupEnum.Default)
                            {
                                if (currentEnum.Equals(MobileLookupEnum.ExteriorColors))//No buildIn excluded
                                {
                                    currentFeatureList = LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColour();
                                }
                                else
                                {
                                    currentFeatureList = LibDataCenter.Instance.InstanceFeatureLookUp().GetFeaturesByMobileEnum(currentEnum);
                                }

                                FeatureWrapper foundFeature = null;

                                foreach(XmlNode display in displayNodeSet)
                                {
                                    if (currentEnum.Equals(MobileLookupEnum.Conditions) || currentEnum.Equals(MobileLookupEnum.Usages))
                                    {
                                        // The display text is trimmed and matched with exact,
                                        // case-sensitive Equals against DisplayName; the first
                                        // match wins.
                                        foundFeature = combinedAllList.FirstOrDefault(x => x.DisplayName.Equals(display.InnerText.Trim()));
                                    }
                                    else
                                    {
                                        foundFeature = currentFeatureList.FirstOrDefault(x => x.DisplayName.Equals(display.InnerText.Trim()));
                                    }

                                    if (foundFeature != null)
                                    {
                                        //USAGE ITS TO BE MERGED WITH CONDITIONS!!! DEVICES
                                        if (currentEnum.Equals(MobileLookupEnum.Usages))
                                        {
                                            if (filterContainer.Features.ContainsKey(MobileLookupEnum.Conditions))
                                            {
                                                // Entries stored under Usages are appended to the
                                                // Conditions list, without the duplicate check the
                                                // other keys get.
                                                filterContainer.Features[MobileLookupEnum.Conditions].Add(foundFeature);
                                            }
                                            else
                                            {
                                                filterContainer.Features.Add(MobileLookupEnum.Conditions, new List<FeatureWrapper> { foundFeature });
                                            }
                                        }
                                        else
                                        {
                                            // Every other key gets its own list, created on first
                                            // use and holding each feature once.
                                            if (filterContainer.Features.ContainsKey(currentEnum))
                                            {
                                                if (!filterContainer.Features[currentEnum].Contains(foundFeature))
                                                {
                                                    filterContainer.Features[currentEnum].Add(foundFeature);
                                                }
                                            }
                                            else
                                            {
                                                filterContainer.Features.Add(currentEnum, new List<FeatureWrapper> { foundFeature });
                                            }
                                        }                                    
                                    }
                                    else
                                    {
                                        // A display name that matches no feature is recorded once
                                        // in the lookup's notTranslatetStrings collection, with a
                                        // fixed suffix naming this loader, and the feature is
                                        // dropped.
                                        if(!LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Contains(display.InnerText + " | FilterRepo Laden der NeuenFeatures"))
                                        {
                                            LibDataCenter.Instance.InstanceFeatureLookUp().notTranslatetStrings.Add(display.InnerText + " | FilterRepo Laden der NeuenFeatures");
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }                               
            }
            catch (Exception e)
            {
                ErrorLogging.GetInstance().WriteLogException("FilterContainerRepository,LoadFeaturesByReference", "Beim Lesen der Filter (NeueFeaatures) ist ein Fehler aufgetreten Filtername:" + filterContainer.Filtername, e.Message);
            }
        }

        /// <summary>
        /// Wird nicht mehr verwendet daher wurde es nicht übersetzt er nimmt ein dictionary und soll zu einen neuen verarbeiten
        /// </summary>
        private List<ModelWrapper> LoadNewModellRelatedFilterSettings(XmlNode filter, string tagName, Make filterMake, double versionsnummer)
        {
            var newModelsList = new List<ModelWrapper>();
            XmlNodeList newModelsNodeList = filter.SelectNodes(tagName);
            if (newModelsNodeList != null)
            {
                if (newModelsNodeList.Count > 0)
                {
                    foreach (XmlElement xmlElement in newModelsNodeList)
                    {
                        var key_Mk = xmlElement.GetAttribute("Mk");//"MobileLookup";
                        var key_Ak = xmlElement.GetAttribute("Ak");//AS24
                        var key_Ck = xmlElement.GetAttribute("Ck");//C++
                        var key_AsApi = xmlElement.GetAttribute("AsApiKey");
                        var key_ASHomepage = xmlElement.GetAttribute("ASHomepageKey");
                        var key_ASPublicApi = xmlElement.GetAttribute("ASPublicApiKey");
                        var key_MHomepage = xmlElement.GetAttribute("MHomepageKey");
                        var key_MMesaKey = xmlElement.GetAttribute("MMesaKey");
                        var key_MMobileHomepage = xmlElement.GetAttribute("MMobileHomepageKey");
                        var displayValue = xmlElement.GetAttribute("DisplayValue");
                    }
                }
                return null;
            }
            return new List<ModelWrapper>();
        }

        /// <summary>
        /// Reads the file line by line and joins the lines without separators, so line breaks in
        /// the stored text are gone before Decrypt sees it. An empty path, a missing file or any
        /// I/O or decryption failure yields null.
        /// </summary>
        private string TryLoadDecryptedDatas(string file)
        {
            try
            {
                if (string.IsNullOrEmpty(file))
                    return null;

                if (!File.Exists(file))
                    return null;
                string line = "";
                string completeEncrytedString = string.Empty;

                using (var stream = new StreamReader(file))
                {
                    while ((line = stream.ReadLine()) != null)
                    {
                        completeEncrytedString += line;                        
                    }
                }
                return Decrypt(completeEncrytedString);
            }
            catch(Exception)            
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null only for a null node. Otherwise it returns a dictionary, empty when there
        /// is no FilterCategories element. Each child group carries the class name in its Value
        /// attribute, and each grandchild carries a category key in its own Value attribute. A key
        /// is kept only if the class's category list has an entry whose InternalKey or DisplayName
        /// equals it, and each key is kept once.
        /// </summary>
        private Dictionary<VehicleClasses, List<string>> LoadFilterCategories(XmlNode filterNode)
        {
            Dictionary<VehicleClasses, List<string>> filterCategories = null;
            if (filterNode != null)
            {
                filterCategories = new Dictionary<VehicleClasses, List<string>>();
                var categoriesNode = filterNode.SelectSingleNode("FilterCategories");

                if (categoriesNode != null)
                {
                    var enumType = typeof(VehicleClasses);
                    var vehicleClass = VehicleClasses.Default;
                    var tempList = new List<string>();

                    foreach (XmlNode categoryGroupNode in categoriesNode.ChildNodes)
                    {
                        tempList = new List<string>();
                        // A group without a Value attribute throws a NullReferenceException here.
                        // This method does not catch it, so the load ends in TryParseXml's outer
                        // catch.
                        var enumString = categoryGroupNode.Attributes["Value"].Value;

                        // A group with an undefined class name is logged and skipped, so the other
                        // groups still load.
                        if(Enum.IsDefined(enumType, enumString))
                        {
                            vehicleClass = (VehicleClasses)Enum.Parse(enumType, enumString);
                        }
                        else
                        {
                            ErrorLogging.GetInstance().WriteLogMessage("FilterContainerRepository:LoadFilterCategories", string.Format("Das Enum \"{0}\" ist im Type VehicleClass nicht definiert!", enumString));
                            continue;
                        }
                        
                        var list = CategoryContainerRepository.GetAllCategoriesFrom(vehicleClass);

                        foreach (XmlNode category in categoryGroupNode.ChildNodes)
                        {
                            var internalKey = category.Attributes["Value"].Value;
                            if (internalKey != null)
                            {
                                // Example: for a category with InternalKey "k" and DisplayName
                                // "Name", both "k" and "Name" are accepted and stored as written,
                                // so the list may hold a display name instead of a key.
                                if (list.Exists(x => (x.InternalKey.Equals(internalKey) || x.DisplayName.Equals(internalKey))))
                                {
                                    if (!tempList.Contains(internalKey))
                                    {
                                        tempList.Add(internalKey);
                                    }
                                }
                            }
                        }
                        // A second group for the same class makes Add throw, with the same outcome
                        // as a missing attribute. A group whose keys all fail the check is still
                        // added with an empty list.
                        filterCategories.Add(vehicleClass, tempList);
                    }
                }
            }
            return filterCategories;
        }

        /// <summary>
        /// Reads the four optional month and year bounds with Converter.StringToInt, outside any
        /// TryHandle. A missing element leaves its value unchanged. SaveFirstModelsProductionYear
        /// writes only values that are not null, so a null value round-trips as a missing element.
        /// The same container instance is returned.
        /// </summary>
        private FilterContainer LoadFirstModelsProductionYear(XmlNode filterNode, FilterContainer filterContainer)
        {
            if (filterNode != null)
            {
                var firstModelsMinMonthNode = filterNode.SelectSingleNode("MinFirstModelsProductionMonth");
                if (firstModelsMinMonthNode != null)
                    filterContainer.MinFirstModelsProductionMonth = Converter.StringToInt(firstModelsMinMonthNode.InnerText);

                var firstModelsMaxMonthNode = filterNode.SelectSingleNode("MaxFirstModelsProductionMonth");
                if (firstModelsMaxMonthNode != null)
                    filterContainer.MaxFirstModelsProductionMonth = Converter.StringToInt(firstModelsMaxMonthNode.InnerText);

                var firstModelsMinYearNode = filterNode.SelectSingleNode("MinFirstModelsProductionYear");
                if (firstModelsMinYearNode != null)
                    filterContainer.MinFirstModelsProductionYear = Converter.StringToInt(firstModelsMinYearNode.InnerText);

                var firstModelsMaxYearNode = filterNode.SelectSingleNode("MaxFirstModelsProductionYear");
                if (firstModelsMaxYearNode != null)
                    filterContainer.MaxFirstModelsProductionYear = Converter.StringToInt(firstModelsMaxYearNode.InnerText);
            }
            return filterContainer;
        }

        /// <summary>
        /// Returns null for a null node; otherwise a SellerFilter whose fields are set only for the
        /// child elements present. Each child is expected to carry its data in a Value attribute.
        /// </summary>
        private SellerFilter LoadSellerFilter(XmlNode sellerFilterNode)
        {
            SellerFilter sellerFilter = null;
            if (sellerFilterNode != null)
            {
                sellerFilter = new SellerFilter();
                var attributeValueName = "Value";

                XmlNode textFilterModeNode = sellerFilterNode.SelectSingleNode("NameFilterTextMode");
                if(textFilterModeNode != null)
                {
                    var textFilterModeAttribute = textFilterModeNode.Attributes[attributeValueName].Value;
                    if(!string.IsNullOrEmpty(textFilterModeAttribute))
                    {
                        var enumType = typeof(FilterMode);
                        // Enum.IsDefined with a string is case-sensitive, so only an exact member
                        // name is accepted. An unknown name is logged and NameFilterMode keeps its
                        // default.
                        if (Enum.IsDefined(enumType, textFilterModeAttribute))
                        {
                            sellerFilter.NameFilterMode = (FilterMode)Enum.Parse(typeof(FilterMode), textFilterModeAttribute);
                        }
                        else
                        {
                            ErrorLogging.GetInstance().WriteLogMessage("FilterContainerRepository:LoadSellerFilter", string.Format("Der Wert \"{0}\" ist in dem Enum \"{1}\" nicht definiert!", textFilterModeAttribute, enumType));
                        }                        
                    }
                }

                // CustomerId is set only when LoadCustomerIdFilterValue returns a complete value;
                // otherwise SellerFilter keeps its default.
                var customerIdFilterValue = LoadCustomerIdFilterValue(sellerFilterNode, attributeValueName);
                if(customerIdFilterValue != null)
                {
                    sellerFilter.CustomerId = customerIdFilterValue;
                }

                XmlNode sellerFilterNameNode = sellerFilterNode.SelectSingleNode("Name");
                if (sellerFilterNameNode != null)
                    sellerFilter.Name = sellerFilterNameNode.Attributes[attributeValueName].Value;

                XmlNode sellerFilterStreetNode = sellerFilterNode.SelectSingleNode("Street");
                if (sellerFilterStreetNode != null)
                    sellerFilter.Street = sellerFilterStreetNode.Attributes[attributeValueName].Value;

                XmlNode sellerFilterZipcodeNode = sellerFilterNode.SelectSingleNode("Zipcode");
                if (sellerFilterZipcodeNode != null)
                    sellerFilter.Zipcode = sellerFilterZipcodeNode.Attributes[attributeValueName].Value;

                XmlNode sellerFilterCityNode = sellerFilterNode.SelectSingleNode("City");
                if (sellerFilterCityNode != null)
                    sellerFilter.City = sellerFilterCityNode.Attributes[attributeValueName].Value;

                XmlNode ignoreEmptyValuesNode = sellerFilterNode.SelectSingleNode("IgnoreEmptyValues");
                if (ignoreEmptyValuesNode != null)
                    sellerFilter.IgnoreEmptyValues = ParseHelper.ParseToBool(ignoreEmptyValuesNode.Attributes[attributeValueName].Value, false);
            }
            return sellerFilter;
        }

        /// <summary>
        /// A customer-ID filter is built only when a Value that ParseHelper.ParseToNullableInt
        /// turns into a number and a defined Mode other than None are both present. Example: Value
        /// "123" with Mode "None" returns null, as does a Mode without a Value.
        /// </summary>
        private FilterValue<int?> LoadCustomerIdFilterValue(XmlNode sellerFilterNode, string attributeValueName)
        {
            FilterValue<int?> customerIdFilterValue = null;
            XmlNode customerIdFilterValueNode = sellerFilterNode.SelectSingleNode("CustomerId");
            if (customerIdFilterValueNode != null)
            {
                FilterMode filterMode = FilterMode.None;
                int? customerIdFilterValueValue = null;

                var customerIdValueNode = customerIdFilterValueNode.SelectSingleNode("Value");
                if (customerIdValueNode != null)
                {
                    var customerIdFilterString = customerIdValueNode.Attributes[attributeValueName].Value;
                    if (!string.IsNullOrEmpty(customerIdFilterString))
                    {
                        customerIdFilterValueValue = ParseHelper.ParseToNullableInt(customerIdFilterString);
                    }
                }

                var customerIdFilterModeNode = customerIdFilterValueNode.SelectSingleNode("Mode");
                if (customerIdFilterModeNode != null)
                {
                    var customerIdFilterModeString = customerIdFilterModeNode.Attributes[attributeValueName].Value;
                    if (!string.IsNullOrEmpty(customerIdFilterModeString))
                    {
                        var enumType = typeof(FilterMode);
                        if(Enum.IsDefined(enumType, customerIdFilterModeString))
                        {
                            filterMode = (FilterMode)Enum.Parse(enumType, customerIdFilterModeString);
                        }
                        else
                        {
                            ErrorLogging.GetInstance().WriteLogMessage("FilterContainerRepository:LoadCustomerIdFilterValue", string.Format("Der Wert \"{0}\" ist in dem Enum \"{1}\" nicht definiert!", customerIdFilterModeString, enumType));
                        }
                    }
                }

                if (customerIdFilterValueValue.HasValue && filterMode != FilterMode.None)
                {
                    customerIdFilterValue = new FilterValue<int?>(customerIdFilterValueValue, filterMode);
                }
            }
            return customerIdFilterValue;
        }

        /// <summary>
        /// Builds the document, encrypts its InnerXml and writes it through TrySaveEncryptedDatas.
        /// Returns false when encryption yields null or writing fails. Building takes the list
        /// lock; encryption and writing happen after it is released.
        /// </summary>
        public bool SaveToXml()
        {
            var datas = BuildFilterXmlDocument();
            if (TrySaveEncryptedDatas(Encrypt(datas.InnerXml)))
                return true;
            return false;
        }

        /// <summary>
        /// Writes the same document as plain XML through TrySaveOn. LoadFromXml reads such a file
        /// when its extension does not end in the encrypted extension.
        /// </summary>
        public bool SaveToXmlUncrypted()
        {
            var datas = BuildFilterXmlDocument();
            if (TrySaveOn(datas))
                return true;
            return false;
        }

        /// <summary>
        /// Writes to the filter path for the name "filter" and extension "xml" and clears
        /// RepositoryNeedsResave on success. A null document, which BuildFilterXmlDocument returns
        /// after a build error, gives false without touching the file.
        /// </summary>
        private bool TrySaveOn(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
                return false;

            try
            {
                string pathWithFile = AppPaths.FilterPathWithFile("filter", "xml");
                xmlDocument.Save(pathWithFile);
                RepositoryNeedsResave = false;
                AppsConfig.RunLogger.WriteLog("Filter gespeichert");
                return true;
            }
            catch (Exception e)
            {
                AppsConfig.RunLogger.WriteLog("Filter nicht gespeichert (Fehler beim Speichern der Filter)");
                ErrorLogging.GetInstance().WriteLogException("FilterContainerRepository", "Fehler beim Speichern des Dokumentes", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Two strategies. Normally the encrypted text overwrites the main file directly. During
        /// shutdown it goes to the TEMP file first, is read back, decrypted and parsed with
        /// TryParseXml in check mode, and only if that succeeds is the main file replaced. A failed
        /// check leaves the previous main file intact. Unlike TrySaveOn, neither path clears
        /// RepositoryNeedsResave.
        /// </summary>
        private bool TrySaveEncryptedDatas(string datasToSave)
        {
            if (datasToSave == null || datasToSave.Length <= 0)
                return false;
            try
            {
                if (AppsConfig.appIsShuttingDown)
                {
                    var path = AppPaths.FilterPathWithFile(CRYPT_DATA_TEMP_FILE_NAME, CRYPT_DATA_FILE_END);
                    string finalFileName = AppPaths.FilterPathWithFile(CRYPT_DATA_FILE_NAME, CRYPT_DATA_FILE_END);                    

                    File.WriteAllText(path, datasToSave);
                    // After writing, the TEMP file is decrypted with the same key. An empty result
                    // or a parse failure returns false and leaves the TEMP file in place beside
                    // the untouched main file.
                    if(File.Exists(path) && path.EndsWith(CRYPT_DATA_FILE_END))
                    {
                        string resultDatas = TryLoadDecryptedDatas(path);

                        if(string.IsNullOrEmpty(resultDatas))
                        {
                            return false;//Fehler beim entschlüssen   
                        }
                        else
                        {
                            try
                            {
                                var xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(resultDatas);
                                // Check mode builds containers without inserting them or touching
                                // filterIds, so the live list is not affected by the check.
                                if (!TryParseXml(xmlDoc, false, false))
                                    return false;
                            }
                            catch(Exception)
                            {
                                return false;//Fehler beim parsen
                            }
                        }

                        // File.Move throws when the destination exists, so the old main file is
                        // deleted first. Between the two calls only the TEMP file holds the data.
                        if(File.Exists(finalFileName))
                        {
                            File.Delete(finalFileName);
                        }       
                        
                        if(File.Exists(path))
                        {
                            File.Move(path, finalFileName);
                            if(File.Exists(path))
                            {
                                File.Delete(path);
                            }
                        }
                    }
                }
                else
                {
                    File.WriteAllText(AppPaths.FilterPathWithFile(CRYPT_DATA_FILE_NAME, CRYPT_DATA_FILE_END), datasToSave);
                }
                return true;
            }            
            catch (Exception)
            {                
                return false;
            }
        }

        /// <summary>
        /// Always returns an element named tagName, empty for a null or empty list. Wrappers
        /// without a NEWModel are not written. A model LoadNewModel could not resolve keeps a null
        /// NEWModel, so it disappears from the key-based form on the next save, though it stays in
        /// the Models text.
        /// </summary>
        private XmlNode GenerateModellRelatedXmlNode(XmlDocument filterDocument, List<ModelWrapper> newModels, string tagName)
        {
            var modellNode = filterDocument.CreateElement(tagName);

            if (newModels != null)
            {
                if (newModels.Count() > 0)
                {
                    foreach (var singleModel in newModels)
                    {
                        if (singleModel != null && singleModel.NEWModel != null)
                        {
                            var element = filterDocument.CreateElement("Modell");
                            
                            element.SetAttribute("AsApiKey", singleModel.NEWModel.AsApiKey);
                            element.SetAttribute("ASHomepageKey", singleModel.NEWModel.ASHomepageKey);
                            element.SetAttribute("ASPublicApiKey", singleModel.NEWModel.ASPublicApiKey);
                            element.SetAttribute("MHomepageKey", singleModel.NEWModel.MHomepageKey);
                            element.SetAttribute("MMesaKey", singleModel.NEWModel.MMesaKey);
                            element.SetAttribute("MMobileHomepageKey", singleModel.NEWModel.MMobileHomepageKey);
                            element.SetAttribute("DisplayValue", singleModel.NEWModel.DisplayValue);
                            // Type holds Parent or Child. On load, an empty or Parent type makes
                            // LoadNewModel try the make's model groups first, while Child goes
                            // straight to the flat model list.
                            element.SetAttribute("Type", singleModel.TypeEnum.ToString());

                            modellNode.AppendChild(element);
                        }
                    }
                }
            }

            return modellNode;
        }

        /// <summary>
        /// Writes the make's keys as attributes, or an empty element when no make is selected.
        /// TryParseXml treats an element without attributes as no key-based make, and
        /// LoadSelectedMake resolves the keys in its own order.
        /// </summary>
        private XmlNode GenerateMakeRelatedXmlNode(XmlDocument filterDocument, Make selectedMake, string tagName)
        {
            var element = filterDocument.CreateElement(tagName);

            if (selectedMake != null)
            {
                element.SetAttribute("AsApiKey", selectedMake.AsApiKey);
                element.SetAttribute("ASHomepageKey", selectedMake.ASHomepageKey);
                element.SetAttribute("ASPublicApiKey", selectedMake.ASPublicApiKey);
                element.SetAttribute("MHomepageKey", selectedMake.MHomepageKey);
                element.SetAttribute("MMesaKey", selectedMake.MMesaKey);
                element.SetAttribute("MMobileHomepageKey", selectedMake.MMobileHomepageKey);
                element.SetAttribute("DisplayValue", selectedMake.DisplayValue);
            }

            return element;            
        }

        /// <summary>
        /// Serialises every container into a new document while holding the list lock, so inserts
        /// and deletes wait until it is done. Both the plain-text elements and the key-based ones
        /// are written, so TryParseXml can use either path. Any exception not caught inside ends
        /// the build with a log entry and a null result.
        /// </summary>
        private System.Xml.XmlDocument BuildFilterXmlDocument()
        {
            var buildDocument = new XmlDocument();
            var myNode = buildDocument.CreateElement("AutoreaderCarbon");

            var version = buildDocument.CreateAttribute("Version");
            // ToString uses the current culture, so under a comma culture the attribute holds, for
            // example, "1,5". TryParseXml's dot replacement then changes nothing, and double.Parse
            // reads the value with the same culture.
            version.Value = AppsConfig.filterVersionNumber.ToString();
            lock (filterContainerListLockObject) // Der ZuKlickende-FilterReader hantiert interaktuell mit diesem Filter.
            {
                // The count is taken once inside the lock. Inserts and deletes need the same lock,
                // so the count stays valid for the whole loop.
                var numberOfFilterInDocument = filterContainerList.Count;
                var numberAttribut = buildDocument.CreateAttribute("Anzahl");
                // Anzahl is written with group separators ("N0", for example "1,234" under an
                // English culture) and is never read by TryParseXml, which counts the filter
                // elements themselves.
                numberAttribut.Value = numberOfFilterInDocument.ToString("N0");

                myNode.Attributes.Append(version);
                myNode.Attributes.Append(numberAttribut);

                buildDocument.AppendChild(myNode);
                try
                {
                    for (int index = 0; index < numberOfFilterInDocument; index++)
                    {
                        // Elements are appended in a fixed order, but TryParseXml looks each one
                        // up by name, so the order plays no part in loading.
                        var filter = buildDocument.CreateElement("filter");
                        myNode.AppendChild(filter);

                        #region Other Values

                        var node_filtercreationdate = buildDocument.CreateElement("CreationDate");
                        // "o" is the round-trip format, which DateTime.Parse in TryParseXml reads
                        // back.
                        node_filtercreationdate.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].CreationDate.ToString("o")));
                        filter.AppendChild(node_filtercreationdate);

                        XmlNode node_filterindex = buildDocument.CreateElement("FilterIndex");
                        node_filterindex.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].FilterId + ""));
                        filter.AppendChild(node_filterindex);

                        XmlNode node_filterpriority = buildDocument.CreateElement("FilterPriority");
                        node_filterpriority.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].FilterPriority + ""));
                        filter.AppendChild(node_filterpriority);

                        XmlNode node_isactive = buildDocument.CreateElement("IsActive");
                        node_isactive.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IsActive.BoolToString()));
                        filter.AppendChild(node_isactive);

                        XmlNode node_filter_autoscout = buildDocument.CreateElement("Filter_Autoscout");
                        node_filter_autoscout.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].doFilterAutoscout.BoolToString()));
                        filter.AppendChild(node_filter_autoscout);

                        XmlNode node_filter_mobile = buildDocument.CreateElement("Filter_Mobile");
                        node_filter_mobile.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].doFilterMobile.BoolToString()));
                        filter.AppendChild(node_filter_mobile);

                        XmlNode node_filtername = buildDocument.CreateElement("FilterName");
                        node_filtername.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Filtername));
                        filter.AppendChild(node_filtername);

                        XmlNode node_filter_Klebay = buildDocument.CreateElement("Filter_Klebay");
                        node_filter_Klebay.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].doFilterEbayKleinanzeigen.BoolToString()));
                        filter.AppendChild(node_filter_Klebay);

                        // A colour that ColorToHexString cannot convert is logged and its
                        // FilterColor element left out. The filter is still written, and on load
                        // its colour stays at the container default.
                        try
                        {
                            XmlNode node_filtercolor = buildDocument.CreateElement("FilterColor");
                            node_filtercolor.AppendChild(buildDocument.CreateTextNode(Converter.ColorToHexString(filterContainerList[index].FilterColor)));
                            filter.AppendChild(node_filtercolor);
                        }
                        catch (Exception e)
                        {
                            ErrorLogging.GetInstance().WriteLogException("FilterContainerList:save_to_file", filterContainerList[index].FilterColor.ToString(), e.Message);
                        }

                        XmlNode node_filtersound = buildDocument.CreateElement("FilterSound");
                        node_filtersound.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].FilterSound));
                        filter.AppendChild(node_filtersound);

                        XmlNode node_automatische_wahl = buildDocument.CreateElement("AutomatischeWahlAktiviert");
                        node_automatische_wahl.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].AutomatischeWahlAktiviert.BoolToString()));
                        filter.AppendChild(node_automatische_wahl);

                        // Marke, Modelle and Modellausschluss are still written as text next to
                        // the key-based NewMake, NewModelle and NewExcludeModelle elements.
                        // TryParseXml uses the text forms only when the key-based ones are missing
                        // or do not resolve.
                        XmlNode node_marke = buildDocument.CreateElement("Marke");
                        node_marke.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Make));
                        filter.AppendChild(node_marke);

                        XmlNode node_modelle = buildDocument.CreateElement("Modelle");
                        node_modelle.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Models));
                        filter.AppendChild(node_modelle);

                        XmlNode node_Modellausschluss = buildDocument.CreateElement("Modellausschluss");
                        node_Modellausschluss.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].modellausschluss));
                        filter.AppendChild(node_Modellausschluss);

                        filter.AppendChild(GenerateMakeRelatedXmlNode(buildDocument, filterContainerList[index].SelectedMake, "NewMake"));
                        filter.AppendChild(GenerateModellRelatedXmlNode(buildDocument, filterContainerList[index].NewModels, "NewModelle"));
                        filter.AppendChild(GenerateModellRelatedXmlNode(buildDocument, filterContainerList[index].NewExclusion, "NewExcludeModelle"));

                        XmlNode node_nurmodellanfangpruefen = buildDocument.CreateElement("NurModellanfangPruefen");
                        node_nurmodellanfangpruefen.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].nurModellanfangPruefen.BoolToString()));
                        filter.AppendChild(node_nurmodellanfangpruefen);

                        XmlNode node_exactmatch = buildDocument.CreateElement("ExactMatch");
                        node_exactmatch.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ExactMatch.BoolToString()));
                        filter.AppendChild(node_exactmatch);

                        XmlNode node_kategorien = buildDocument.CreateElement("Kategorien");
                        node_kategorien.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Kategorien));
                        filter.AppendChild(node_kategorien);

                        // Both category formats are written. On load, the NewCategoriesFeatureWrap
                        // groups replace those converted from FilterCategories.
                        AppendFilterCategories(filterContainerList[index].FilterCategories, filter, buildDocument);
                        AppendNewFilterCategories(filterContainerList[index].FilterCategoryFeatureWrapperGroup, filter, buildDocument);

                        XmlNode node_preisvon = buildDocument.CreateElement("PreisVon");
                        node_preisvon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].PriceMin.IntToStringRaw()));
                        filter.AppendChild(node_preisvon);

                        XmlNode node_preisbis = buildDocument.CreateElement("PreisBis");
                        node_preisbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].PriceMax.IntToStringRaw()));
                        filter.AppendChild(node_preisbis);

                        XmlNode node_brutto = buildDocument.CreateElement("Brutto");
                        node_brutto.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].brutto.BoolToString()));
                        filter.AppendChild(node_brutto);

                        XmlNode node_filterdealerpriceifpossible = buildDocument.CreateElement("DealerPriceIfPossible");
                        node_filterdealerpriceifpossible.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].filterdealerpriceifpossible.BoolToString()));
                        filter.AppendChild(node_filterdealerpriceifpossible);

                        XmlNode node_filterdealerpriceonly = buildDocument.CreateElement("DealerPriceOnly");
                        node_filterdealerpriceonly.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].filterdealerpriceonly.BoolToString()));
                        filter.AppendChild(node_filterdealerpriceonly);

                        XmlNode node_ezmonatvon = buildDocument.CreateElement("EzMonatVon");
                        node_ezmonatvon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Ezmonatvon));
                        filter.AppendChild(node_ezmonatvon);

                        XmlNode node_ezmonatbis = buildDocument.CreateElement("EzMonatBis");
                        node_ezmonatbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Ezmonatbis));
                        filter.AppendChild(node_ezmonatbis);

                        XmlNode node_ezjahrvon = buildDocument.CreateElement("EzJahrVon");
                        node_ezjahrvon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Ezjahrvon));
                        filter.AppendChild(node_ezjahrvon);

                        XmlNode node_ezjahrbis = buildDocument.CreateElement("EzJahrBis");
                        node_ezjahrbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Ezjahrbis));
                        filter.AppendChild(node_ezjahrbis);

                        XmlNode node_nichtaelterals = buildDocument.CreateElement("NichtAelterAls");
                        // Written as plain integers, which TryParseXml reads back with int.Parse.
                        node_nichtaelterals.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Eznichtaelterals + ""));
                        filter.AppendChild(node_nichtaelterals);

                        XmlNode node_nichtjuengerals = buildDocument.CreateElement("NichtJuengerAls");
                        node_nichtjuengerals.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Eznichtjuengerals + ""));
                        filter.AppendChild(node_nichtjuengerals);

                        XmlNode node_kilometervonn = buildDocument.CreateElement("KilometerVon");
                        node_kilometervonn.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].MileageMin.IntToStringRaw()));
                        filter.AppendChild(node_kilometervonn);

                        XmlNode node_kilometerbis = buildDocument.CreateElement("KilometerBis");
                        node_kilometerbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].MileageMax.IntToStringRaw()));
                        filter.AppendChild(node_kilometerbis);

                        XmlNode node_sitzevon = buildDocument.CreateElement("SitzeVon");
                        node_sitzevon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].SeatsCountMin.IntToStringRaw()));
                        filter.AppendChild(node_sitzevon);

                        XmlNode node_sitzebis = buildDocument.CreateElement("SitzeBis");
                        node_sitzebis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].SeatsCountMax.IntToStringRaw()));
                        filter.AppendChild(node_sitzebis);

                        XmlNode node_hubraumvon = buildDocument.CreateElement("HubraumVon");
                        node_hubraumvon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Hubraumvon.IntToStringRaw()));
                        filter.AppendChild(node_hubraumvon);

                        XmlNode node_hubraumbis = buildDocument.CreateElement("HubraumBis");
                        node_hubraumbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Hubraumbis.IntToStringRaw()));
                        filter.AppendChild(node_hubraumbis);

                        XmlNode node_kwvon = buildDocument.CreateElement("KwVon");
                        node_kwvon.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].kwvon.IntToStringRaw()));
                        filter.AppendChild(node_kwvon);

                        XmlNode node_kwbis = buildDocument.CreateElement("KwBis");
                        node_kwbis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].kwbis.IntToStringRaw()));
                        filter.AppendChild(node_kwbis);


                        XmlNode node_isDealer = buildDocument.CreateElement("IsDealerSeller");
                        node_isDealer.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IsDealerSeller.BoolToString()));
                        filter.AppendChild(node_isDealer);

                        XmlNode node_isPrivat = buildDocument.CreateElement("IsPrivatSeller");
                        node_isPrivat.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IsPrivatSeller.BoolToString()));
                        filter.AppendChild(node_isPrivat);

                        XmlNode node_iscomercial = buildDocument.CreateElement("IsComercialSeller");
                        node_iscomercial.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IsComercialSeller.BoolToString()));
                        filter.AppendChild(node_iscomercial);

                        XmlNode node_isonlynew = buildDocument.CreateElement("IsOnlyNew");
                        node_isonlynew.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IsOnlyNew.BoolToString()));
                        filter.AppendChild(node_isonlynew);

                        //klimastring
                        XmlNode node_klimatisierung = buildDocument.CreateElement("Klimatisierung");
                        node_klimatisierung.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].klimatisierung));
                        filter.AppendChild(node_klimatisierung);

                        //Fuels
                        XmlNode node_fuels = buildDocument.CreateElement("Fuels");

                        // Fuels and conditions are written only as lists; no Kraftstoffart or
                        // Fahrzeugart element is written. After one save, TryParseXml therefore
                        // always takes the list branches.
                        foreach(string singleFuel in filterContainerList[index].Fuels)
                        {
                            XmlNode singleFuelNode = buildDocument.CreateElement("Fuel");
                            singleFuelNode.AppendChild(buildDocument.CreateTextNode(singleFuel));
                            node_fuels.AppendChild(singleFuelNode);
                        }
                        filter.AppendChild(node_fuels);

                        //ConditionsUsages
                        XmlNode node_conditionUsages = buildDocument.CreateElement("Conditions");

                        foreach (string singleCondition in filterContainerList[index].ConditionUseages)
                        {
                            XmlNode singeConditionNode = buildDocument.CreateElement("Condition");
                            singeConditionNode.AppendChild(buildDocument.CreateTextNode(singleCondition));
                            node_conditionUsages.AppendChild(singeConditionNode);
                        }
                        filter.AppendChild(node_conditionUsages);

                        XmlNode node_anzahldertueren = buildDocument.CreateElement("Tueren");
                        node_anzahldertueren.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].anzahldertueren));
                        filter.AppendChild(node_anzahldertueren);

                        XmlNode node_schadstoffklasse = buildDocument.CreateElement("Schadstoffklasse");
                        node_schadstoffklasse.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].schadstoffklasse));
                        filter.AppendChild(node_schadstoffklasse);

                        // Umweltplakette, Getriebeart and Ausstattung are written as summary text
                        // only; the loader recomputes them from the NeueFeatures entries.
                        XmlNode node_umweltplakette = buildDocument.CreateElement("Umweltplakette");
                        node_umweltplakette.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].umweltplakette));
                        filter.AppendChild(node_umweltplakette);

                        XmlNode node_getriebeart = buildDocument.CreateElement("Getriebeart");
                        node_getriebeart.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].getriebeart));
                        filter.AppendChild(node_getriebeart);

                        XmlNode node_unfallfahrzeug = buildDocument.CreateElement("Unfallfahrzeug");
                        node_unfallfahrzeug.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].unfallfahrzeug));
                        filter.AppendChild(node_unfallfahrzeug);

                        XmlNode node_naechstehu = buildDocument.CreateElement("NaechsteHU");
                        node_naechstehu.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].naechstehu));
                        filter.AppendChild(node_naechstehu);

                        XmlNode node_farbe = buildDocument.CreateElement("Farbe");
                        node_farbe.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].farbe));
                        filter.AppendChild(node_farbe);

                        XmlNode node_postleitzahlen = buildDocument.CreateElement("Plz");
                        node_postleitzahlen.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].postleitzahlen));
                        filter.AppendChild(node_postleitzahlen);

                        XmlNode node_umkreis = buildDocument.CreateElement("Umkreis");
                        node_umkreis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].umkreis));
                        filter.AppendChild(node_umkreis);

                        // Countries are written under Country, joined with commas, which
                        // TryParseXml's Country branch splits again.
                        XmlNode node_land = buildDocument.CreateElement("Country");
                        node_land.AppendChild(buildDocument.CreateTextNode(string.Join(",", filterContainerList[index].land.ToArray())));
                        filter.AppendChild(node_land);

                        XmlNode node_Ausstattung = buildDocument.CreateElement("Ausstattung");
                        node_Ausstattung.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].Ausstattung));
                        filter.AppendChild(node_Ausstattung);

                        // NeueFeatures is written only when at least one feature key exists, and
                        // an Enum element is left out when its list is empty.
                        if (filterContainerList[index].Features != null)
                        {
                            if (filterContainerList[index].Features.Count > 0)
                            {
                                var node_Features = buildDocument.CreateElement("NeueFeatures");

                                foreach(var featureEnum in filterContainerList[index].Features)
                                {
                                    var featureEnumNode = buildDocument.CreateElement("Enum");

                                    var featureEnumAttribute = buildDocument.CreateAttribute("Value");
                                    featureEnumAttribute.Value = featureEnum.Key.ToString();
                                    featureEnumNode.Attributes.Append(featureEnumAttribute);

                                    List<string> tempDisplayValues = new List<string>();

                                    // Each feature is stored by DisplayName.
                                    // LoadFeaturesByReference matches it back exactly after
                                    // trimming, so if the lookup later shows a different display
                                    // text, the feature is not restored.
                                    foreach(var ew in featureEnum.Value)
                                    {
                                        tempDisplayValues.Add(ew.DisplayName);
                                    }

                                    if (tempDisplayValues.Count > 0)
                                    {
                                        foreach (var displaySingle in tempDisplayValues)
                                        {
                                            var displayNode = buildDocument.CreateElement("Display");
                                            displayNode.InnerText = displaySingle;
                                            featureEnumNode.AppendChild(displayNode);
                                        }
                                        node_Features.AppendChild(featureEnumNode);
                                    }
                                }
                                filter.AppendChild(node_Features);
                            }
                        }

                        XmlNode node_sendmailnotification = buildDocument.CreateElement("SendMailNotification");
                        node_sendmailnotification.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].sendMailNotification.BoolToString()));
                        filter.AppendChild(node_sendmailnotification);

                        XmlNode node_ignoreleertueren = buildDocument.CreateElement("IgnoreLeerTueren");
                        node_ignoreleertueren.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerAnzahlDerTueren.BoolToString()));
                        filter.AppendChild(node_ignoreleertueren);

                        XmlNode node_ignoreleererstzulassung = buildDocument.CreateElement("IgnoreLeerErstzulassung");
                        node_ignoreleererstzulassung.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerErstzulassung.BoolToString()));
                        filter.AppendChild(node_ignoreleererstzulassung);

                        XmlNode node_ignoreleerfarbe = buildDocument.CreateElement("IgnoreLeerFarbe");
                        node_ignoreleerfarbe.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerFarbe.BoolToString()));
                        filter.AppendChild(node_ignoreleerfarbe);

                        XmlNode node_ignoreleerfreitext = buildDocument.CreateElement("IgnoreLeerFreitext");
                        node_ignoreleerfreitext.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerFreitext.BoolToString()));
                        filter.AppendChild(node_ignoreleerfreitext);

                        XmlNode node_ignoreleergetriebe = buildDocument.CreateElement("IgnoreLeerGetriebe");
                        node_ignoreleergetriebe.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerGetriebe.BoolToString()));
                        filter.AppendChild(node_ignoreleergetriebe);

                        XmlNode node_ignoreleerhubraum = buildDocument.CreateElement("IgnoreLeerHubraum");
                        node_ignoreleerhubraum.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerHubraum.BoolToString()));
                        filter.AppendChild(node_ignoreleerhubraum);

                        XmlNode node_ignoreleerkategorie = buildDocument.CreateElement("IgnoreLeerKategorie");
                        node_ignoreleerkategorie.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerKategorie.BoolToString()));
                        filter.AppendChild(node_ignoreleerkategorie);

                        XmlNode node_ignoreleerkilometerstand = buildDocument.CreateElement("IgnoreLeerKilometerstand");
                        node_ignoreleerkilometerstand.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerKilometerstand.BoolToString()));
                        filter.AppendChild(node_ignoreleerkilometerstand);

                        XmlNode node_ignoreleerklima = buildDocument.CreateElement("IgnoreLeerKlima");
                        node_ignoreleerklima.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerKlima.BoolToString()));
                        filter.AppendChild(node_ignoreleerklima);

                        XmlNode node_ignoreleerkw = buildDocument.CreateElement("IgnoreLeerKw");
                        node_ignoreleerkw.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerKw.BoolToString()));
                        filter.AppendChild(node_ignoreleerkw);

                        XmlNode node_ignoreleerplzundland = buildDocument.CreateElement("IgnoreLeerPlzUndLand");
                        node_ignoreleerplzundland.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerPlzUndLand.BoolToString()));
                        filter.AppendChild(node_ignoreleerplzundland);

                        XmlNode node_ignoreleerpreis = buildDocument.CreateElement("IgnoreLeerPreis");
                        node_ignoreleerpreis.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerPreis.BoolToString()));
                        filter.AppendChild(node_ignoreleerpreis);

                        XmlNode node_ignoreleerschadstoff = buildDocument.CreateElement("IgnoreLeerSchadstoff");
                        node_ignoreleerschadstoff.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerSchadstoff.BoolToString()));
                        filter.AppendChild(node_ignoreleerschadstoff);

                        XmlNode node_ignoreleerumweltplakette = buildDocument.CreateElement("IgnoreLeerUmweltplakette");
                        node_ignoreleerumweltplakette.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerUmweltplakette.BoolToString()));
                        filter.AppendChild(node_ignoreleerumweltplakette);

                        XmlNode node_ignoreleerhauptuntersuchung = buildDocument.CreateElement("IgnoreLeerHauptuntersuchung");
                        node_ignoreleerhauptuntersuchung.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ignoreLeerHauptuntersuchung.BoolToString()));
                        filter.AppendChild(node_ignoreleerhauptuntersuchung);

                        XmlNode node_IgnoreMissingConditionUsage = buildDocument.CreateElement("IgnoreMissingConditionUsage");
                        node_IgnoreMissingConditionUsage.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].IgnoreMissingConditionUsage.BoolToString()));
                        filter.AppendChild(node_IgnoreMissingConditionUsage);

                        XmlNode node_activeexactmarketequipmentsearch = buildDocument.CreateElement("ActiveExactMarketEquipmentSearch");
                        node_activeexactmarketequipmentsearch.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].activeExactMarketEquipmentSearch.BoolToString()));
                        filter.AppendChild(node_activeexactmarketequipmentsearch);

                        XmlNode node_DoPricingForFilteredVehicles = buildDocument.CreateElement("DoPricingForFilteredVehicles");
                        node_DoPricingForFilteredVehicles.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].DoPricingForFilteredVehicles.BoolToString()));
                        filter.AppendChild(node_DoPricingForFilteredVehicles);

                        XmlNode node_PriceMarginMin = buildDocument.CreateElement("PriceMarginMin");
                        node_PriceMarginMin.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].PriceMarginMin.IntToStringRaw()));
                        filter.AppendChild(node_PriceMarginMin);

                        XmlNode node_PriceMarginMax = buildDocument.CreateElement("PriceMarginMax");
                        node_PriceMarginMax.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].PriceMarginMax.IntToStringRaw()));
                        filter.AppendChild(node_PriceMarginMax);

                        // VollTextList appears only when there are items, and items with empty
                        // content are left out.
                        if (filterContainerList[index].VolltextItemList.Count > 0)
                        {
                            XmlNode node_VollTextList = buildDocument.CreateElement("VollTextList");

                            foreach (var volltextItem in filterContainerList[index].VolltextItemList)
                            {
                                if (!string.IsNullOrEmpty(volltextItem.Content))
                                {
                                    var volltextElement = buildDocument.CreateElement("VollTextItem");
                                    volltextElement.SetAttribute("searchType", volltextItem.SearchType.ToString());
                                    volltextElement.SetAttribute("includeType", volltextItem.IncludeType.ToString());
                                    volltextElement.SetAttribute("content", volltextItem.Content);
                                    volltextElement.SetAttribute("andOrType", volltextItem.AndOrType.ToString());
                                    node_VollTextList.AppendChild(volltextElement);
                                }
                            }
                            filter.AppendChild(node_VollTextList);
                        }

                        XmlNode node_LastVehicleSucessfullFiltered = buildDocument.CreateElement("LastVehicleSucessfullFiltered");
                        // Written with the current culture's default DateTime format, and only
                        // when a value exists. A missing element leaves the loaded value as
                        // initialised.
                        if (filterContainerList[index].LastVehicleSucessfullFiltered.HasValue)
                        {
                            node_LastVehicleSucessfullFiltered.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].LastVehicleSucessfullFiltered.Value.ToString()));
                            filter.AppendChild(node_LastVehicleSucessfullFiltered);
                        }

                        if (!string.IsNullOrEmpty(filterContainerList[index].TrimLine))
                        {
                            XmlNode node_TrimLine = buildDocument.CreateElement("TrimLine");
                            node_TrimLine.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].TrimLine));
                            filter.AppendChild(node_TrimLine);
                        }

                        if (!string.IsNullOrEmpty(filterContainerList[index].ModelRange))
                        {
                            XmlNode node_ModelRange = buildDocument.CreateElement("ModelRange");
                            node_ModelRange.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].ModelRange));
                            filter.AppendChild(node_ModelRange);
                        }

                        // Receives the index because it reads filterContainerList itself, which is
                        // only valid while this method holds the lock.
                        SaveFirstModelsProductionYear(buildDocument, filter, index);

                        if (filterContainerList[index].BatteryCapacity.HasValue)
                        {
                            XmlNode node_BatteryCapacity = buildDocument.CreateElement("BatteryCapacity");
                            node_BatteryCapacity.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].BatteryCapacity.ToString()));
                            filter.AppendChild(node_BatteryCapacity);
                        }

                        // Seller is written only when set. LoadSellerFilter rebuilds it from
                        // whichever child elements exist.
                        if (filterContainerList[index].Seller != null)
                        {
                            AppendSellerFilterNode(buildDocument, filter, filterContainerList[index].Seller);
                        }

                        // The enum name is written. TryParseXml parses it back and turns Default
                        // into Car.
                        XmlNode node_vehicleClassInventory = buildDocument.CreateElement("SelectedClassForInventory");
                        node_vehicleClassInventory.AppendChild(buildDocument.CreateTextNode(filterContainerList[index].SelectedClassForInventory.ToString()));
                        filter.AppendChild(node_vehicleClassInventory);

                        #endregion
                    }

                    // The lock is released as the document is returned; encryption and writing are
                    // done by the caller outside it.
                    return buildDocument;
                }
                catch (Exception e)
                {
                    AppsConfig.RunLogger.WriteLog("Filter nicht gespeichert (Fehler beim Erstellen der Filter-Datei)");
                    ErrorLogging.GetInstance().WriteLogException("FilterContainerRepository", "Fehler beim Generieren des Dokumentes", e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Writes the old category dictionary as one node per class, with one child per stored key.
        /// An empty dictionary still produces an empty FilterCategories element.
        /// </summary>
        private void AppendFilterCategories(Dictionary<VehicleClasses, List<string>> categoriesDictionary, XmlNode parentNode, XmlDocument document)
        {
            var filterCategories = document.CreateElement("FilterCategories");

            foreach (var categoryGroup in categoriesDictionary)
            {
                AppendFilterCategory(categoryGroup, filterCategories, document);
            }
            parentNode.AppendChild(filterCategories);
        }

        private void AppendFilterCategory(KeyValuePair<VehicleClasses, List<string>> categoryKeyValuePair, XmlNode parentNode, XmlDocument document)
        {
            // LoadFilterCategories walks these children without checking their element names and
            // reads only a Value attribute from each.
            var categoryGroupNode = XmlHelper.CreateAttributeValueNode("Class", categoryKeyValuePair.Key.ToString(), document);

            foreach (var category in categoryKeyValuePair.Value)
            {
                categoryGroupNode.AppendChild(XmlHelper.CreateAttributeValueNode("InternalKey", category, document));
            }
            parentNode.AppendChild(categoryGroupNode);
        }

        /// <summary>
        /// A vClass element is written for every class, but its class attribute and category
        /// children only when the group has features, so an empty group leaves an empty vClass.
        /// Each category stores its display name and the comma-joined keys the feature has on each
        /// market.
        /// </summary>
        private void AppendNewFilterCategories(Dictionary<VehicleClasses, FeatureWrapperGroup> categoryFeatureWrapper, XmlNode parentNode, XmlDocument document)
        {
            var filterCategories = document.CreateElement("NewCategoriesFeatureWrap");

            foreach(var featureWrapperGroupByType in categoryFeatureWrapper)
            {
                var vehicleGroupNode = document.CreateElement("vClass");

                if (featureWrapperGroupByType.Value.FeatureWrappers.Count > 0)
                {
                    vehicleGroupNode.SetAttribute("class", featureWrapperGroupByType.Key.ToString());

                    foreach (var featureWrapperElement in featureWrapperGroupByType.Value.FeatureWrappers)
                    {
                        string displayTag = "";

                        // FeatureOnMarkets maps keys to markets, and the keys are split by market
                        // so LoadNewVehicleClassCategorys can resolve each for that market.
                        // Example: {k1: Mobile, k2: Autoscout24, k3: Mobile} gives mkey "k1,k3"
                        // and akey "k2", in the dictionary's enumeration order.
                        var mobileKeys = featureWrapperElement.FeatureOnMarkets.Where(x => x.Value.Equals(VehicleMarket.Mobile))
                            .Select(x => x.Key).ToList();

                        var autoscoutKeys = featureWrapperElement.FeatureOnMarkets.Where(x => x.Value.Equals(VehicleMarket.Autoscout24))
                            .Select(x => x.Key).ToList();

                        var categoryNode = document.CreateElement("category");
                        categoryNode.SetAttribute("Display", featureWrapperElement.DisplayName);
                        categoryNode.SetAttribute("mkey", string.Join(",", mobileKeys.ToArray()));
                        categoryNode.SetAttribute("akey", string.Join(",", autoscoutKeys.ToArray()));
                        vehicleGroupNode.AppendChild(categoryNode);
                    }
                }
                filterCategories.AppendChild(vehicleGroupNode);
            }
            parentNode.AppendChild(filterCategories);

        }

        /// <summary>
        /// Writes each of the four bounds only when it has a value. The index must be valid in
        /// filterContainerList, which holds while BuildFilterXmlDocument keeps the lock.
        /// </summary>
        private void SaveFirstModelsProductionYear(XmlDocument filterDocument, XmlNode filterNode, int filterContainerIndex)
        {
            var filterContainerToSave = filterContainerList[filterContainerIndex];
            if (filterContainerToSave != null)
            {
                if (filterContainerToSave.MinFirstModelsProductionMonth != null)
                {
                    var firstModelsMinMonthNode = filterDocument.CreateElement("MinFirstModelsProductionMonth");
                    firstModelsMinMonthNode.AppendChild(filterDocument.CreateTextNode(filterContainerList[filterContainerIndex].MinFirstModelsProductionMonth.Value.ToString()));
                    filterNode.AppendChild(firstModelsMinMonthNode);
                }

                if (filterContainerToSave.MaxFirstModelsProductionMonth != null)
                {
                    var firstModelsMaxMonthNode = filterDocument.CreateElement("MaxFirstModelsProductionMonth");
                    firstModelsMaxMonthNode.AppendChild(filterDocument.CreateTextNode(filterContainerList[filterContainerIndex].MaxFirstModelsProductionMonth.Value.ToString()));
                    filterNode.AppendChild(firstModelsMaxMonthNode);
                }

                if (filterContainerToSave.MinFirstModelsProductionYear != null)
                {
                    var firstModelsMinYearNode = filterDocument.CreateElement("MinFirstModelsProductionYear");
                    firstModelsMinYearNode.AppendChild(filterDocument.CreateTextNode(filterContainerList[filterContainerIndex].MinFirstModelsProductionYear.Value.ToString()));
                    filterNode.AppendChild(firstModelsMinYearNode);
                }

                if (filterContainerToSave.MaxFirstModelsProductionYear != null)
                {
                    var firstModelsMaxYearNode = filterDocument.CreateElement("MaxFirstModelsProductionYear");
                    firstModelsMaxYearNode.AppendChild(filterDocument.CreateTextNode(filterContainerList[filterContainerIndex].MaxFirstModelsProductionYear.Value.ToString()));
                    filterNode.AppendChild(firstModelsMaxYearNode);
                }
            }
        }

        /// <summary>
        /// Writes only the seller fields that are set: CustomerId when IsCustomerIdValid allows it,
        /// NameFilterTextMode unless it is None, and the text fields unless empty.
        /// IgnoreEmptyValues is always written, using bool.ToString(), so as "True" or "False".
        /// </summary>
        private void AppendSellerFilterNode(XmlDocument filterDocument, XmlNode filterNode, SellerFilter sellerFilter)
        {
            if (sellerFilter != null)
            {
                var sellerNode = filterDocument.CreateElement("Seller");

                if (sellerFilter.IsCustomerIdValid())
                {
                    var customerIdNode = filterDocument.CreateElement("CustomerId");
                    // The ID is written as text together with the mode name;
                    // LoadCustomerIdFilterValue needs both to restore it.
                    customerIdNode.AppendChild(XmlHelper.CreateAttributeValueNode("Value", ("" + sellerFilter.CustomerId.Value), filterDocument));
                    customerIdNode.AppendChild(XmlHelper.CreateAttributeValueNode("Mode", sellerFilter.CustomerId.Mode.ToString(), filterDocument));
                    sellerNode.AppendChild(customerIdNode);
                }

                if (sellerFilter.NameFilterMode != FilterMode.None)
                {
                    sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("NameFilterTextMode", sellerFilter.NameFilterMode.ToString(), filterDocument));
                }

                if (!string.IsNullOrEmpty(sellerFilter.Name))
                {
                    sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("Name", sellerFilter.Name, filterDocument));
                }

                if (!string.IsNullOrEmpty(sellerFilter.Street))
                {
                    sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("Street", sellerFilter.Street, filterDocument));
                }

                if (!string.IsNullOrEmpty(sellerFilter.Zipcode))
                {
                    sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("Zipcode", sellerFilter.Zipcode, filterDocument));
                }

                if (!string.IsNullOrEmpty(sellerFilter.City))
                {
                    sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("City", sellerFilter.City, filterDocument));
                }
                sellerNode.AppendChild(XmlHelper.CreateAttributeValueNode("IgnoreEmptyValues", sellerFilter.IgnoreEmptyValues.ToString(), filterDocument));
                filterNode.AppendChild(sellerNode);
            }
        }

        //Domain Specific Methods
        #region Domain Specific Methods

        public void Insert(FilterContainer filterContainerParam, bool saveFile = true, bool checkFilterId = true)
        {
            // Adds a container. With checkFilterId, a zero or already used ID is replaced by a
            // random one; otherwise the given ID is registered. With checkFilterId false the ID is
            // neither checked nor registered, so the caller must already have put it into
            // filterIds, as TryParseXml does. The save runs after the lock is released, and
            // SaveToXml takes it again while building.
            lock (filterContainerListLockObject)
            {
                if (checkFilterId && !IsFilterIdUnique(filterContainerParam.FilterId))
                {
                    SetUniqueFilterId(filterContainerParam);
                }
                else if (checkFilterId)
                {
                    filterIds.Add(filterContainerParam.FilterId);
                }

                filterContainerList.Add(filterContainerParam);
                // Tells GetSortedFilterClassList to rebuild its sorted copy on the next call.
                FilterListHasChanges = true;                
                //MultiThreading-Save
                if (ViewConfig.isActiveFilterTrefferVerwaltung)
                {
                    // FilterTrefferManagement mirrors the list only while
                    // ViewConfig.isActiveFilterTrefferVerwaltung is set. Insert, InsertList,
                    // Update and Delete all notify it while holding the lock.
                    FilterTrefferManagement.AddFilter(filterContainerParam);
                }
            }
            if (saveFile)
                SaveToXml();
        }

        /// <summary>
        /// Swaps oldDelete for newInsert only when oldDelete is in the list. newInsert takes over
        /// the old ID, so filterIds needs no change. The new container is appended at the end, not
        /// placed at the old position. Nothing is saved here, and RepositoryNeedsResave is not set.
        /// </summary>
        public void Update(FilterContainer oldDelete, FilterContainer newInsert)
        {
            lock (filterContainerListLockObject)
            {
                if (filterContainerList.Contains(oldDelete))
                {
                    newInsert.FilterId = oldDelete.FilterId;
                    filterContainerList.Remove(oldDelete);
                    filterContainerList.Add(newInsert);
                    FilterListHasChanges = true;
                    //MultiThreading-Save
                    if (ViewConfig.isActiveFilterTrefferVerwaltung)
                    {
                        FilterTrefferManagement.UpdateFilterContainer(oldDelete, newInsert);
                    }
                }
            }
        }

        /// <summary>
        /// Handles each ID as Insert does, but saves only once, after the whole batch. A null
        /// collection throws ArgumentNullException; an empty one still triggers the save when
        /// saveFile is true.
        /// </summary>
        public void InsertList(List<FilterContainer> collection, bool saveFile = true, bool checkFilterId = true)
        {
            if (collection != null)
            {
                lock (filterContainerListLockObject)
                {
                    foreach (var filterContainer in collection)
                    {
                        if (checkFilterId && !IsFilterIdUnique(filterContainer.FilterId))
                        {
                            SetUniqueFilterId(filterContainer);
                        }
                        else if (checkFilterId)
                        {
                            filterIds.Add(filterContainer.FilterId);
                        }

                        filterContainerList.Add(filterContainer);
                        FilterListHasChanges = true;
                        if (ViewConfig.isActiveFilterTrefferVerwaltung)
                        {
                            FilterTrefferManagement.AddFilter(filterContainer);
                        }
                    }
                }
                if (saveFile)
                {
                    SaveToXml();
                }
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Null or unknown containers are ignored. A removed container first has its
        /// filtered-vehicle list cleared, and its ID is released from filterIds so
        /// GetUniqueFilterId may hand it out again. Nothing is saved here.
        /// </summary>
        public void Delete(FilterContainer filterContainerParam)
        {
            if (filterContainerParam == null)
                return;

            lock (filterContainerListLockObject)
            {
                if (filterContainerList.Contains(filterContainerParam))
                {
                    filterContainerParam.DeleteAllFilteredVehicleList();
                    filterContainerList.Remove(filterContainerParam);
                    FilterListHasChanges = true;
                    // MultiThreading-Save
                    if (ViewConfig.isActiveFilterTrefferVerwaltung)
                    {
                        FilterTrefferManagement.RemoveFilter(filterContainerParam);
                    }
                    filterIds.Remove(filterContainerParam.FilterId);
                }
            }
        }

        /// <summary>
        /// Linear scan under the lock that returns the first container with the ID, or null. Any
        /// exception is logged and also yields null.
        /// </summary>
        public FilterContainer GetFilterByFilterId(int id)
        {
            try
            {
                lock (filterContainerListLockObject)
                {
                    foreach (var filterContainer in filterContainerList)
                    {
                        if (filterContainer.FilterId == id)
                        {
                            return filterContainer;
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                ErrorLogging.GetInstance().WriteLogException("GetFilterByFilterId", "", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the internal list object itself, not a copy; the lock only covers reading the
        /// reference. GetFilterListAsCopy is the variant that hands out copied containers.
        /// </summary>
        public List<FilterContainer> GetFilterList()
        {
            List<FilterContainer> toReturn;
            lock (filterContainerListLockObject)
            {
                toReturn = filterContainerList;
            }
            return toReturn;
        }

        /// <summary>
        /// Copies each container with GetAsCopy into a new list. It also clears
        /// FilterListHasChanges, so a change made before this call no longer makes
        /// GetSortedFilterClassList rebuild its cached sorted list.
        /// </summary>
        public List<FilterContainer> GetFilterListAsCopy()
        {
            List<FilterContainer> returnList = null;
            lock (filterContainerListLockObject)
            {
                returnList = new List<FilterContainer>();
                foreach (var singleContainer in filterContainerList)
                {
                    returnList.Add(singleContainer.GetAsCopy());
                }
                FilterListHasChanges = false;
                return returnList;

            }
        }

        /// <summary>
        /// Rebuilds the cached sorted copy only when FilterListHasChanges is set; otherwise the
        /// same cached list object is returned. The copy comes from GetFilterListAsCopy, whose
        /// nested lock on the same object is allowed for the thread already holding it.
        /// </summary>
        public List<FilterContainer> GetSortedFilterClassList()
        {
            lock (filterContainerListLockObject)
            {
                if (FilterListHasChanges)
                {
                    filterClassList = GetFilterListAsCopy();
                    // List.Sort is not stable, so containers the comparer treats as equal may
                    // change their relative order between rebuilds.
                    filterClassList.Sort(Comparer.Compare);
                    FilterListHasChanges = false;
                }
                return filterClassList;
            }
        }

        public int GetFilterCount()
        {
            lock (filterContainerListLockObject)
            {
                return filterContainerList.Count;
            }
        }

        /// <summary>
        /// Returns null both when no filter has the ID and when the found filter has no name.
        /// </summary>
        public string GetFilternameBy(int filterId)
        {
            string filtername = null;
            var filter = GetFilterByFilterId(filterId);
            if (filter != null)
            {
                filtername = filter.Filtername;
            }
            return filtername;
        }

        #endregion

        #region FilterId-Specific Methods

        /// <summary>
        /// Zero always counts as taken, so the loader and Insert give a random ID to filters stored
        /// without one. Example: 0 gives false; 42 with 42 in filterIds gives false; 43 gives true.
        /// The callers in this class call it while holding the list lock.
        /// </summary>
        public bool IsFilterIdUnique(int filterId)
        {
            if (filterId == 0)
            {
                return false;
            }
            return !filterIds.Contains(filterId);
        }

        /// <summary>
        /// Assigns a fresh random ID and registers it at once, so a later draw cannot return the
        /// same value. The container's previous ID is not removed from filterIds.
        /// </summary>
        private void SetUniqueFilterId(FilterContainer filterContainer)
        {
            if (filterContainer != null)
            {
                filterContainer.FilterId = GetUniqueFilterId();
                filterIds.Add(filterContainer.FilterId);
            }
        }

        /// <summary>
        /// Draws until the value is not in filterIds. With few IDs in use, the first draw almost
        /// always succeeds.
        /// </summary>
        private int GetUniqueFilterId()
        {
            int newFilterContainerId;
            do
            {
                newFilterContainerId = RandomGenerator.Next();
            }
            while (filterIds.Contains(newFilterContainerId));

            return newFilterContainerId;
        }

        #endregion

        #region Obsolete/Methode

        /// <summary>
        /// Resolves the stored make by trying, in order, MMesaKey, AsApiKey, ASPublicApiKey,
        /// MMobileHomepageKey and finally the display value. The first hit wins, and null is
        /// returned when none match.
        /// </summary>
        private Make LoadSelectedMake(XmlNode node)
        {
            XmlElement MainElement = (XmlElement)node;
            string MMesaKey = string.Empty;
            string AsApiKey = string.Empty;
            string ASPublicApiKey = string.Empty;
            string MMobileHomepageKey = string.Empty;
            string DisplayValue = string.Empty;

            AsApiKey = MainElement.GetAttribute("AsApiKey");
            string ASHomepageKey = MainElement.GetAttribute("ASHomepageKey");
            ASPublicApiKey = MainElement.GetAttribute("ASPublicApiKey");
            string MHomepageKey = MainElement.GetAttribute("MHomepageKey");
            MMesaKey = MainElement.GetAttribute("MMesaKey");
            MMobileHomepageKey = MainElement.GetAttribute("MMobileHomepageKey");
            DisplayValue = MainElement.GetAttribute("DisplayValue");

            var mergedLib = LibDataCenter.Instance.InstanceMergedLookupLib();
            //Der reihe nach mit Ausnahmebehandlung durchertiaeren bis fall das ende erreicht ist gibt es hoffentlich Eintät oder default Make giobt. -> lookupresult

            mergedLib.GetMakes();

            Make toReturn = null;

            // Keys are compared with exact, case-sensitive string equality; only the display-value
            // fallback uses Helper.StringCompare.
            if (!(string.IsNullOrEmpty(MMesaKey)))
                toReturn = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMesaKey.Equals(MMesaKey));

            if (toReturn == null && !(string.IsNullOrEmpty(AsApiKey)))
                toReturn = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.AsApiKey.Equals(AsApiKey));

            if (toReturn == null && !(string.IsNullOrEmpty(ASPublicApiKey)))
                toReturn = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.ASPublicApiKey.Equals(ASPublicApiKey));            

            if (toReturn == null && !(string.IsNullOrEmpty(MMobileHomepageKey)))
                toReturn = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMobileHomepageKey.Equals(MMobileHomepageKey));

            if (toReturn == null && !(string.IsNullOrEmpty(DisplayValue)))
                toReturn = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => Helper.StringCompare(x.DisplayValue, DisplayValue));

            if (toReturn != null)
                return toReturn;
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Resolves one stored model element against the make. Returns null when the element has no
        /// attributes, when it lacks all of DisplayValue, MMesaKey and AsApiKey, or on any
        /// exception. A parent entry resolves to one Parent wrapper holding all models of its
        /// group. Otherwise one Child wrapper is returned, which keeps the stored display value and
        /// a null NEWModel when no model matches.
        /// </summary>
        private List<ModelWrapper> LoadNewModel(XmlElement node, Make filterMake)
        {
            string MMesaKey = string.Empty;
            string AsApiKey = string.Empty;
            string ASHomepageKey = string.Empty;
            string ASPublicApiKey = string.Empty;
            string MHomepageKey = string.Empty;
            string MMobileHomepageKey = string.Empty;
            string DisplayValue = string.Empty;
            string type = string.Empty;
            var model = new ModelWrapper(ModelTypeEnum.Child);
            var toReturnModelWrapper = new List<ModelWrapper>();

            try
            {
                if (node != null && node.Attributes != null && node.Attributes.Count >= 1)
                {
                    AsApiKey = node.GetAttribute("AsApiKey");
                    ASHomepageKey = node.GetAttribute("ASHomepageKey");
                    ASPublicApiKey = node.GetAttribute("ASPublicApiKey");
                    MHomepageKey = node.GetAttribute("MHomepageKey");
                    MMesaKey = node.GetAttribute("MMesaKey");
                    MMobileHomepageKey = node.GetAttribute("MMobileHomepageKey");
                    DisplayValue = node.GetAttribute("DisplayValue");
                    type = node.GetAttribute("Type");

                    // Without any of these three identifiers there is nothing to match, so null is
                    // returned before the make is queried.
                    if (string.IsNullOrEmpty(DisplayValue) && string.IsNullOrEmpty(MMesaKey) && string.IsNullOrEmpty(AsApiKey))
                        return null;

                    var modelGroupFromMake = filterMake.GetModelGroup();
                    ModelGroup modelGroupParent = null;

                    if (modelGroupFromMake != null)
                    {
                        // Group lookup tries MMesaKey, then AsApiKey, then DisplayValue, each by
                        // exact equality. Without a group match, execution falls through to the
                        // flat model search below.
                        if (string.IsNullOrEmpty(type) || type.Equals("Parent"))
                        {
                            if (string.IsNullOrEmpty(MMesaKey) == false)
                                modelGroupParent = modelGroupFromMake.FirstOrDefault(x => x.MMesaKey.Equals(MMesaKey));

                            if (modelGroupParent == null)
                            {
                                if (string.IsNullOrEmpty(AsApiKey) == false)
                                    modelGroupParent = modelGroupFromMake.FirstOrDefault(x => x.AsApiKey.Equals(AsApiKey));
                            }

                            if (modelGroupParent == null)
                            {
                                if (string.IsNullOrEmpty(DisplayValue) == false)
                                    modelGroupParent = modelGroupFromMake.FirstOrDefault(x => x.DisplayValue.Equals(DisplayValue));
                            }

                            if (modelGroupParent != null)
                            {
                                // The parent's children come from MergedLookUpHelper's extended
                                // model list for the group, each marked checked. The parent's own
                                // NEWModel is a Model built from the group.
                                var extendedModels = MergedLookUpHelper.GetExtendedModelListFromModelGroup(filterMake, modelGroupParent);

                                var tempChildList = new List<ModelWrapper>();

                                foreach(var m in extendedModels)
                                {
                                    var tempModel = new ModelWrapper(ModelTypeEnum.Child)
                                    {
                                        DisplayName = m.DisplayValue,
                                        NEWModel = m,
                                        IsChecked = true,
                                    };
                                    tempChildList.Add(tempModel);
                                }

                                var tempParent = new ModelWrapper(ModelTypeEnum.Parent)
                                {
                                    DisplayName = modelGroupParent.DisplayValue,
                                    IsChecked = true,
                                    ModelGroupOfParent = tempChildList,
                                    NEWModel = new Model(modelGroupParent),
                                };

                                return new List<ModelWrapper> { tempParent };
                            }
                        }                        
                    }
                    
                    // The flat search collects every model from every model list of the make, then
                    // tries MMesaKey, then AsApiKey, and last a comparison of lower-cased display
                    // values.
                    List<Models> makeModelsList = filterMake.GetModels();

                    var exModel = new List<Model>();
                    foreach (var model_grup in makeModelsList)
                    {
                        exModel.AddRange(model_grup.GetModels());
                    }

                    if (!string.IsNullOrEmpty(MMesaKey))
                        model.NEWModel = exModel.FirstOrDefault(x => x.MMesaKey.Equals(MMesaKey));

                    if (model.NEWModel == null && (!string.IsNullOrEmpty(AsApiKey)))
                        model.NEWModel = exModel.FirstOrDefault(x => x.AsApiKey.Equals(AsApiKey));

                    // This final fallback runs even when DisplayValue is empty; then only a model
                    // whose display value is also empty could match.
                    if (model.NEWModel == null)
                        model.NEWModel = exModel.FirstOrDefault(x => x.DisplayValue.ToLower().Equals(DisplayValue.ToLower()));

                    if (model.NEWModel != null)
                    {
                        model.DisplayName = model.NEWModel.DisplayValue;
                    }
                    else
                    {
                        model.DisplayName = DisplayValue;
                    }
                    model.IsChecked = true;
                    toReturnModelWrapper.Add(model);
                    return toReturnModelWrapper;
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Counterpart for the Modelle text, which has only a display name. The name is trimmed
        /// first, so " B" from a split Modelle text becomes "B"; an empty name returns null. Groups
        /// are matched with Helper.StringCompare, then two rewrites of "(alle Modelle)" are tried,
        /// and otherwise the flat model list is searched. Any exception inside the try yields null.
        /// </summary>
        private List<ModelWrapper> LoadNewModel(string Displayname, Make filterMake)
        {
            Displayname = Displayname.Trim();
            var model = new ModelWrapper(ModelTypeEnum.Child);
            var toReturnModelWrapper = new List<ModelWrapper>();

            try
            {
                if (string.IsNullOrEmpty(Displayname))
                    return null;

                // When GetModelGroup returns null, group matching is skipped and only the flat
                // list is searched.
                var modelGroupFromMake = filterMake.GetModelGroup();
                ModelGroup modelGroupParent = null;

                if (modelGroupFromMake != null)
                {
                    if (modelGroupParent == null && (string.IsNullOrEmpty(Displayname) == false))
                        modelGroupParent = modelGroupFromMake.FirstOrDefault(x => Helper.StringCompare(Displayname, x.DisplayValue));

                    // Contains lower-cases both sides, but Replace is case-sensitive, so only the
                    // exact spelling "alle Modelle" is rewritten. Example: "X (alle Modelle)"
                    // becomes "X (alle)", which with spaces removed ("X(alle)") is compared
                    // against each group's display value, also stripped of spaces.
                    if(modelGroupParent == null && Displayname.ToLower().Contains("(Alle Modelle)".ToLower()))
                    {
                        var tempvalue = Displayname.Replace("alle Modelle", "alle");
                        modelGroupParent = modelGroupFromMake.FirstOrDefault(x => Helper.StringCompare(tempvalue.Replace(" ", ""), x.DisplayValue.Replace(" ", "")));
                    }

                    // A second rewrite of the same input: "X (alle Modelle)" becomes "X
                    // -Reihe(alle)" and is compared as "X-Reihe(alle)" against the group names
                    // stripped of spaces.
                    if (modelGroupParent == null && Displayname.ToLower().Contains("(Alle Modelle)".ToLower()))
                    {
                        var tempvalue = Displayname.Replace("(alle Modelle)", "-Reihe(alle)");
                        modelGroupParent = modelGroupFromMake.FirstOrDefault(x => Helper.StringCompare(tempvalue.Replace(" ", ""), x.DisplayValue.Replace(" ", "")));
                    }
                }


                if (modelGroupParent != null)
                {
                    var extendedModels = MergedLookUpHelper.GetExtendedModelListFromModelGroup(filterMake, modelGroupParent);

                    var tempChildList = new List<ModelWrapper>();

                    foreach (var m in extendedModels)
                    {
                        var tempModel = new ModelWrapper(ModelTypeEnum.Child)
                        {
                            DisplayName = m.DisplayValue,
                            NEWModel = m,
                            IsChecked = true,
                        };
                        tempChildList.Add(tempModel);
                    }

                    var tempParent = new ModelWrapper(ModelTypeEnum.Parent)
                    {
                        DisplayName = modelGroupParent.DisplayValue,
                        IsChecked = true,
                        ModelGroupOfParent = tempChildList,
                        NEWModel = new Model(modelGroupParent),
                    };

                    return new List<ModelWrapper> { tempParent };
                }

                List<Models> makeModelsList = filterMake.GetModels();

                var exModel = new List<Model>();
                foreach (var model_grup in makeModelsList)
                {
                    exModel.AddRange(model_grup.GetModels());
                }                

                // Without a group match, the first model in the make whose display value
                // Helper.StringCompare accepts is used. An unmatched name still returns a Child
                // wrapper carrying the name and a null NEWModel.
                model.NEWModel = exModel.FirstOrDefault(x => Helper.StringCompare(Displayname, x.DisplayValue));

                if (model.NEWModel != null)
                {
                    model.DisplayName = model.NEWModel.DisplayValue;
                }
                else
                {
                    model.DisplayName = Displayname;
                }
                model.IsChecked = true;
                toReturnModelWrapper.Add(model);
                return toReturnModelWrapper;
                
            }
            catch (Exception)
            {
                
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Runs the action and reports whether it completed. Any exception is swallowed and turned
        /// into false, which lets the parser move on after one bad element. The callers in this
        /// class do not use the returned value.
        /// </summary>
        private bool TryHandle(string stacktrace, Action action)
        {
            try
            {
                if (action != null)
                {
                    action.Invoke();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
