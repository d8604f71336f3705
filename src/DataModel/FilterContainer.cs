/*
 * Holds the criteria of one vehicle filter, and the vehicles it has matched so far. The criteria
 * are makes, model lists, price, mileage, registration, engine, seller, features, full-text items
 * and the ignoreLeer flags. A new instance starts from the defaults set in the parameterless
 * constructor. The copy constructor shares most collections with its source, while GetAsCopy
 * builds new lists and dictionaries through the two private copy helpers and returns null if
 * copying throws. Matched vehicles live in a private list guarded by one lock object: AddVehicle,
 * AddVehicles, RemoveVehicles and DeleteAllFilteredVehicleList change it, GetFoundVehicles hands
 * out snapshots, and FilterCount reports its size.
 */
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.KategorieVerwaltung;
using Carbon.Storage;
using Carbon.WPF_FilterInput;
using Features.DataModels;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Carbon.DataModel
{
    public class FilterContainer
    {
        /// <summary>
        /// Id given to every filter built by the parameterless constructor until a caller assigns
        /// another one.
        /// </summary>
        public const int DEFAULT_FILTER_ID = 0;
        /// <summary>
        /// Fallback priority, used at construction and whenever FilterPriority is set to a value
        /// outside 0 to 10.
        /// </summary>
        public const int DEFAULT_FILTER_PRIORITY = 5;
        /// <summary>
        /// Static, so one delegate is shared by every instance; subscribers receive the container
        /// concerned as the argument.
        /// </summary>
        public static Action<FilterContainer> FilterChanged;

        //DoFilterFlags
        public bool doFilterAutoscout { get; set; }

        public bool doFilterMobile { get; set; }
        public bool doFilterEbayKleinanzeigen { get; set; }
        public bool doFilterBCA { get; set; }
        
        public bool AutomatischeWahlAktiviert { get; set; }

        //Filtermerkmale
        public string Filtername { get; set; }

        public string Make { get; set; }
        /// <summary>
        /// Starts null and is passed by reference in both copy paths, so copies point at the same
        /// Make object as their source.
        /// </summary>
        public Make SelectedMake { get; set; } = null;
        private string _models;

        public string Models
        {
            get { return _models; }
            // Trims whitespace, then strips every trailing comma: " A3, A4,, " becomes "A3, A4".
            // The value must not be null because Trim is called on it directly, which is why the
            // parameterless constructor assigns an empty string.
            set
            {
                _models = value.Trim();
                if (_models.EndsWith(","))
                {
                    _models = _models.TrimEnd(',');
                }
            }
        }

        private string _modellausschluss;

        public string modellausschluss
        {
            get { return _modellausschluss; }
            // Same normalisation as Models. The constructors write the backing field directly,
            // which skips this step, while GetAsCopy goes through the property and so normalises
            // the value again.
            set {
                _modellausschluss = value.Trim();
                if (_modellausschluss.EndsWith(","))
                {
                    _modellausschluss = _modellausschluss.TrimEnd(',');
                }
            }
        }

        public bool nurModellanfangPruefen { get; set; }
        public bool ExactMatch { get; set; }

        public List<string> ModellsForFiltering { get; set; }

        public List<string> NegatedModellsForFiltering { get; set; }

        public string Kategorien { get; set; }
        /// <summary>
        /// Field-initialised empty, but the copy constructor replaces it with the source's list, so
        /// both filters then share one list.
        /// </summary>
        public List<ModelWrapper> NewModels { get; set; } = new List<ModelWrapper>();

        public Dictionary<VehicleClasses, List<string>> FilterCategories { get; set; }

        public List<ModelWrapper> NewExclusion { get; set; } = new List<ModelWrapper>();
        
        public int PriceMax { get; set; }

        public int PriceMin { get; set; }
        public bool brutto { get; set; }
        public bool filterdealerpriceifpossible { get; set; }

        public bool filterdealerpriceonly { get; set; }

        public string Ezmonatvon { get; set; }
        public string Ezmonatbis { get; set; }
        public string Ezjahrvon { get; set; }
        public string Ezjahrbis { get; set; }

        public int Eznichtaelterals { get; set; }
        public int Eznichtjuengerals { get; set; }

        public int MileageMin { get; set; }
        public int MileageMax { get; set; }

        public int Hubraumvon { get; set; }
        public int Hubraumbis { get; set; }

        public int SeatsCountMin { get; set; }

        public int SeatsCountMax { get; set; }

        public int kwvon { get; set; }
        public int kwbis { get; set; }

        public string anbieter { get; set; }
        public string klimatisierung { get; set; }
        public string anzahldertueren { get; set; }

        public string schadstoffklasse { get; set; }
        public string umweltplakette { get; set; }
        public string getriebeart { get; set; }
        public string unfallfahrzeug { get; set; }
        public string naechstehu { get; set; }

        public string farbe { get; set; }
        public bool metallic { get; set; }

        public string postleitzahlen { get; set; }
        public string umkreis { get; set; }

        public List<string> land { get; set; }
        public List<string> Fuels { get; set; }

        public List<string> ConditionUseages { get; set; }
        public string Ausstattung { get; set; }

        public bool sendMailNotification { get; set; }

        public bool ignoreLeerAnzahlDerTueren { get; set; }

        public bool ignoreLeerErstzulassung { get; set; }

        public bool ignoreLeerFarbe { get; set; }

        public bool ignoreLeerGetriebe { get; set; }

        public bool ignoreLeerHubraum { get; set; }

        public bool ignoreLeerKategorie { get; set; }

        public bool ignoreLeerKilometerstand { get; set; }
        public bool ignoreLeerKlima { get; set; }

        public bool ignoreLeerKw { get; set; }

        public bool ignoreLeerPlzUndLand { get; set; }

        public bool ignoreLeerPreis { get; set; }

        public bool ignoreLeerFreitext { get; set; }

        public bool ignoreLeerSchadstoff { get; set; }
        public bool ignoreLeerUmweltplakette { get; set; }
        public bool ignoreLeerHauptuntersuchung { get; set; }
        public bool IgnoreMissingConditionUsage { get; set; }

        public bool DoPricingForFilteredVehicles { get; set; }
        public int PriceMarginMax { get; set; }
        public int PriceMarginMin { get; set; }

        public bool activeExactMarketEquipmentSearch { get; set; }
        public string Volltext { get; set; }

        public bool IsPrivatSeller { get; set; }
        public bool IsComercialSeller { get; set; }
        public bool IsDealerSeller { get; set; }
        public bool IsOnlyNew { get; set; }

        /// <summary>
        /// Initialised here and again in the parameterless constructor. GetAsCopy rebuilds it key
        /// by key with new lists that hold the same FeatureWrapper objects.
        /// </summary>
        public Dictionary<MobileLookupEnum, List<FeatureWrapper>> Features = new Dictionary<MobileLookupEnum, List<FeatureWrapper>>();

        public string TrimLine { get; set; }
        public string ModelRange { get; set; }
        public int? BatteryCapacity { get; set; }
        public int? MinFirstModelsProductionMonth { get; set; }
        public int? MaxFirstModelsProductionMonth { get; set; }
        public int? MinFirstModelsProductionYear { get; set; }
        public int? MaxFirstModelsProductionYear { get; set; }

        public SellerFilter Seller { get; set; }

        /// <summary>
        /// Shared with the source by the copy constructor, but left as a new empty list by
        /// GetAsCopy.
        /// </summary>
        public List<FilterError> FilterErrorList = new List<FilterError>();
        /// <summary>
        /// Neither copy path carries this list over, so copies start with an empty one.
        /// </summary>
        public List<FilterStatus> Status = new List<FilterStatus>();

        /// <summary>
        /// Both copy paths give the copy its own items: the copy constructor clones each one, and
        /// GetAsCopy builds new items from four of their members.
        /// </summary>
        public List<FullTextSearchItem> VolltextItemList = new List<FullTextSearchItem>();
        public DateTime? LastVehicleSucessfullFiltered { get; set; }

        /// <summary>
        /// Defaults to true and is assigned by neither copy path, so every copy starts with true
        /// whatever the source holds.
        /// </summary>
        public bool IsInventoryFilteredAlowed = true;
        public bool VehiclesLoadedByBridge { get; set; }

        /// <summary>
        /// Vehicles matched by this filter. Every access in the vehicle management methods below
        /// takes foundVLock, and FilterCount reports the list's size.
        /// </summary>
        private List<CarContainer> foundVehicles = new List<CarContainer>();
        /// <summary>
        /// Guards foundVehicles against concurrent adds, removals and snapshot copies.
        /// </summary>
        private readonly object foundVLock = new object();

        /// <summary>
        /// The parameterless constructor creates one repository per filter. The copy constructor
        /// shares the source's repository, while GetAsCopy keeps the fresh one from its default
        /// construction.
        /// </summary>
        public CarContainerRepository InventoryCarContainerRepo { get; set; }

        //GUI Properties

        public Dictionary<VehicleClasses, FeatureWrapperGroup> FilterCategoryFeatureWrapperGroup { get; set; } = new Dictionary<VehicleClasses, FeatureWrapperGroup>();

        /// <summary>
        /// Defaults to Car and is copied as it stands by both copy paths.
        /// </summary>
        public VehicleClasses SelectedClassForInventory { get; set; } = VehicleClasses.Car;


        #region ctors

        /// <summary>
        /// Puts every criterion into its empty state. Strings become "", the price, mileage, seat,
        /// registration-age, Hubraum and kw bounds become -1, nullable production-date bounds and
        /// battery capacity become null, and lists and dictionaries become new empty instances. All
        /// three seller flags and three of the portal flags start true; doFilterBCA keeps its
        /// default of false.
        /// </summary>
        public FilterContainer()
        {
            Features = new Dictionary<MobileLookupEnum, List<FeatureWrapper>>();
            // Read from the application's pricing config once at construction, so existing filters
            // keep the value they were created with.
            DoPricingForFilteredVehicles = Carbon.Configs.AppsConfig.Pricing.UseAutomaticPricing;
            FilterId = DEFAULT_FILTER_ID;
            IsActive = true;
            FilterColor = Color.White;
            FilterSound = "";
            // Has no effect: FilterCount's setter discards the value, and the count always follows
            // foundVehicles, which is empty here.
            FilterCount = 0;
            // Writes the backing field directly, skipping the 0 to 10 check done by the
            // FilterPriority setter.
            filterPriority = DEFAULT_FILTER_PRIORITY;
            doFilterAutoscout = true;
            doFilterMobile = true;
            doFilterEbayKleinanzeigen = true;
            Filtername = "";
            Make = "";
            Models = "";
            // Assigned through the field, so the setter's trimming is skipped; an empty string
            // needs none.
            _modellausschluss = "";
            nurModellanfangPruefen = false;
            ExactMatch = false;
            Kategorien = "";
            PriceMin = -1;
            PriceMax = -1;
            MileageMin = -1;
            MileageMax = -1;
            SeatsCountMin = -1;
            SeatsCountMax = -1;
            brutto = true;
            filterdealerpriceifpossible = false;
            filterdealerpriceonly = false;
            Ezmonatvon = "";
            Ezmonatbis = "";
            Ezjahrvon = "";
            Ezjahrbis = "";
            Eznichtaelterals = -1;
            Eznichtjuengerals = -1;
            Hubraumvon = -1;
            Hubraumbis = -1;

            kwvon = -1;
            kwbis = -1;

            anbieter = "";
            klimatisierung = "";
            anzahldertueren = "";
            schadstoffklasse = "";
            umweltplakette = "";
            getriebeart = "";
            unfallfahrzeug = "";
            naechstehu = "";
            farbe = "";
            metallic = false;
            postleitzahlen = "";
            // Unlike the other text criteria, umkreis starts with the text "kein Umkreis" rather
            // than an empty string.
            umkreis = "kein Umkreis";
            land = new List<string>();
            Fuels = new List<string>();
            ConditionUseages = new List<string>();
            Ausstattung = "";

            sendMailNotification = false;
            ignoreLeerAnzahlDerTueren = false;
            ignoreLeerErstzulassung = false;
            ignoreLeerFarbe = false;
            ignoreLeerFreitext = false;
            ignoreLeerGetriebe = false;
            ignoreLeerHubraum = false;
            ignoreLeerKategorie = false;
            ignoreLeerKilometerstand = false;
            ignoreLeerKlima = false;
            ignoreLeerKw = false;
            ignoreLeerPlzUndLand = false;
            ignoreLeerPreis = false;
            ignoreLeerSchadstoff = false;
            ignoreLeerUmweltplakette = false;
            ignoreLeerHauptuntersuchung = false;
            IgnoreMissingConditionUsage = false;

            activeExactMarketEquipmentSearch = false;

            Volltext = "";
            // All three seller kinds stay enabled until ConvertSellerType or a caller narrows
            // them.
            IsDealerSeller = true;
            IsComercialSeller = true;
            IsPrivatSeller = true;
            IsOnlyNew = false;
            
            AutomatischeWahlAktiviert = false;

            ModellsForFiltering = new List<string>();
            NegatedModellsForFiltering = new List<string>();
            FilterCategories = new Dictionary<VehicleClasses, List<string>>();

            TrimLine = string.Empty;
            ModelRange = string.Empty;
            MinFirstModelsProductionMonth = null;
            MaxFirstModelsProductionMonth = null;
            MinFirstModelsProductionYear = null;
            MaxFirstModelsProductionYear = null;
            BatteryCapacity = null;
            Seller = null;

            VehiclesLoadedByBridge = false;
            InventoryCarContainerRepo = new CarContainerRepository();
            LastVehicleSucessfullFiltered = null;
        }

        /// <summary>
        /// Builds a copy that shares most reference-type members with the source. Features,
        /// FilterErrorList, land, Fuels, ConditionUseages, both model lists, FilterCategories,
        /// NewModels, NewExclusion, Seller, SelectedMake and InventoryCarContainerRepo are the same
        /// objects, so changing one filter's lists changes the other's. Found vehicles,
        /// PriceMarginMin, PriceMarginMax, HaveInsertedBCAVehicles and Status are not taken over.
        /// GetAsCopy builds new collections instead.
        /// </summary>
        public FilterContainer(FilterContainer container)
        {
            Features = container.Features;
            DoPricingForFilteredVehicles = container.DoPricingForFilteredVehicles;
            FilterId = container.FilterId;
            IsActive = container.IsActive;
            FilterErrorList = container.FilterErrorList;
            FilterColor = container.FilterColor;
            FilterSound = container.FilterSound;
            // No effect: the setter is empty, so the copy's count reflects its own empty found
            // list, whatever the source had found.
            FilterCount = container.FilterCount;
            // Copies the field directly, so the source's priority is taken over without running
            // the range check again.
            filterPriority = container.filterPriority;
            doFilterAutoscout = container.doFilterAutoscout;
            doFilterMobile = container.doFilterMobile;
            doFilterEbayKleinanzeigen = container.doFilterEbayKleinanzeigen;
            doFilterBCA = container.doFilterBCA;
            CreationDate = container.CreationDate;
            Filtername = container.Filtername;
            Make = container.Make;
            // Goes through the setter, which throws on a null source value and otherwise trims an
            // already normalised string again.
            Models = container.Models;
            _modellausschluss = container._modellausschluss;
            nurModellanfangPruefen = container.nurModellanfangPruefen;
            ExactMatch = container.ExactMatch;
            Kategorien = container.Kategorien;
            PriceMin = container.PriceMin;
            PriceMax = container.PriceMax;
            MileageMin = container.MileageMin;
            MileageMax = container.MileageMax;
            SeatsCountMin = container.SeatsCountMin;
            SeatsCountMax = container.SeatsCountMax;
            brutto = container.brutto;
            filterdealerpriceifpossible = container.filterdealerpriceifpossible;
            filterdealerpriceonly = container.filterdealerpriceonly;
            Ezmonatvon = container.Ezmonatvon;
            Ezmonatbis = container.Ezmonatbis;
            Ezjahrvon = container.Ezjahrvon;
            Ezjahrbis = container.Ezjahrbis;
            Eznichtaelterals = container.Eznichtaelterals;
            Eznichtjuengerals = container.Eznichtjuengerals;
            Hubraumvon = container.Hubraumvon;
            Hubraumbis = container.Hubraumbis;
            kwvon = container.kwvon;
            kwbis = container.kwbis;
            anbieter = container.anbieter;
            klimatisierung = container.klimatisierung;
            anzahldertueren = container.anzahldertueren;
            schadstoffklasse = container.schadstoffklasse;
            umweltplakette = container.umweltplakette;
            getriebeart = container.getriebeart;
            unfallfahrzeug = container.unfallfahrzeug;
            naechstehu = container.naechstehu;
            farbe = container.farbe;
            metallic = container.metallic;
            postleitzahlen = container.postleitzahlen;
            umkreis = container.umkreis;
            land = container.land;
            Fuels = container.Fuels;
            ConditionUseages = container.ConditionUseages;
            Ausstattung = container.Ausstattung;
            sendMailNotification = container.sendMailNotification;
            ignoreLeerAnzahlDerTueren = container.ignoreLeerAnzahlDerTueren;
            ignoreLeerErstzulassung = container.ignoreLeerErstzulassung;
            ignoreLeerFarbe = container.ignoreLeerFarbe;
            ignoreLeerFreitext = container.ignoreLeerFreitext;
            ignoreLeerGetriebe = container.ignoreLeerGetriebe;
            ignoreLeerHubraum = container.ignoreLeerHubraum;
            ignoreLeerKategorie = container.ignoreLeerKategorie;
            ignoreLeerKilometerstand = container.ignoreLeerKilometerstand;
            ignoreLeerKlima = container.ignoreLeerKlima;
            ignoreLeerKw = container.ignoreLeerKw;
            ignoreLeerPlzUndLand = container.ignoreLeerPlzUndLand;
            ignoreLeerPreis = container.ignoreLeerPreis;
            ignoreLeerSchadstoff = container.ignoreLeerSchadstoff;
            ignoreLeerUmweltplakette = container.ignoreLeerUmweltplakette;
            ignoreLeerHauptuntersuchung = container.ignoreLeerHauptuntersuchung;
            IgnoreMissingConditionUsage = container.IgnoreMissingConditionUsage;
            activeExactMarketEquipmentSearch = container.activeExactMarketEquipmentSearch;
            Volltext = container.Volltext;

            // VolltextItemList was set to an empty list by its field initialiser, so each cloned
            // item is appended to a list that belongs to the copy alone.
            foreach (var item in container.VolltextItemList)
            {
                VolltextItemList.Add(item.Clone() as FullTextSearchItem);
            }

            // The dictionary is new, but each FeatureWrapperGroup value is the source's own
            // object, not a copy.
            foreach (var c in container.FilterCategoryFeatureWrapperGroup)
            {
                FilterCategoryFeatureWrapperGroup.Add(c.Key, c.Value);
            }

            IsDealerSeller = container.IsDealerSeller;
            IsComercialSeller = container.IsComercialSeller;
            IsPrivatSeller = container.IsPrivatSeller;
            IsOnlyNew = container.IsOnlyNew;
            AutomatischeWahlAktiviert = container.AutomatischeWahlAktiviert;
            ModellsForFiltering = container.ModellsForFiltering;
            NegatedModellsForFiltering = container.NegatedModellsForFiltering;
            FilterCategories = container.FilterCategories;
            TrimLine = container.TrimLine;
            ModelRange = container.ModelRange;
            MinFirstModelsProductionMonth = container.MinFirstModelsProductionMonth;
            MaxFirstModelsProductionMonth = container.MaxFirstModelsProductionMonth;
            MinFirstModelsProductionYear = container.MinFirstModelsProductionYear;
            MaxFirstModelsProductionYear = container.MaxFirstModelsProductionYear;
            BatteryCapacity = container.BatteryCapacity;
            Seller = container.Seller;

            VehiclesLoadedByBridge = container.VehiclesLoadedByBridge;
            InventoryCarContainerRepo = container.InventoryCarContainerRepo;
            LastVehicleSucessfullFiltered = container.LastVehicleSucessfullFiltered;

            NewModels = container.NewModels;
            SelectedMake = container.SelectedMake;
            NewExclusion = container.NewExclusion;

            SelectedClassForInventory = container.SelectedClassForInventory;
        }

        /// <summary>
        /// Rebuilds the display string from FilterCategories. Each stored category is passed to
        /// CategoryContainerRepository.GetDisplayNameBy, and the result is appended with ", " to
        /// whatever Kategorien already holds, so existing text is kept rather than replaced.
        /// Example: empty Kategorien and two categories whose display names are "Limousine" and
        /// "Kombi" give "Limousine, Kombi, ", which the final trim turns into "Limousine, Kombi".
        /// When FilterCategories is null nothing changes.
        /// </summary>
        public void UpdateOldCategoriesFormat()
        {
            if (FilterCategories != null)
            {
                foreach (var filtercategories in FilterCategories)
                {
                    foreach (var c in filtercategories.Value)
                    {
                        var cname = CategoryContainerRepository.GetDisplayNameBy(c);
                        Kategorien += $"{cname}, ";
                    }
                }

                // TrimEnd removes any mix of trailing commas and spaces, so the separator after
                // the last name disappears.
                Kategorien = Kategorien.TrimEnd(',', ' ');
            }
        }

        #endregion ctors

        /// <summary>
        /// Translates the stored anbieter text into the three seller flags. Only the four exact
        /// texts below are recognised, compared case-sensitively with string.Equals. An empty or
        /// any other value leaves IsPrivatSeller, IsDealerSeller and IsComercialSeller unchanged.
        /// Example: "nur Privatinserate" sets the private flag true and both others false.
        /// </summary>
        public void ConvertSellerType()
        {
            if (anbieter != "")
            {
                if (anbieter.Equals("Händler- und Privatinserate"))
                {
                    IsPrivatSeller = true;
                    IsDealerSeller = true;
                    IsComercialSeller = true;
                }
                else if (anbieter.Equals("nur Händlerinserate"))
                {
                    IsPrivatSeller = false;
                    IsDealerSeller = true;
                    IsComercialSeller = false;
                }
                else if (anbieter.Equals("nur Privatinserate"))
                {
                    IsPrivatSeller = true;
                    IsDealerSeller = false;
                    IsComercialSeller = false;
                }
                else if (anbieter.Equals("gewerbl. Privatinserate (mobile.de)"))
                {
                    IsPrivatSeller = false;
                    IsDealerSeller = false;
                    IsComercialSeller = true;
                }
            }
        }

        /// <summary>
        /// Lists the enabled seller kinds in the fixed order private, dealer, commercial, each
        /// label followed by ", ". Trim removes the final space so the trailing comma can be cut.
        /// Example: with private and commercial enabled, "Privatanbieter, Firmenfahrzeuge, "
        /// becomes "Privatanbieter, Firmenfahrzeuge," and then "Privatanbieter, Firmenfahrzeuge".
        /// With no flag set the result is an empty string.
        /// </summary>
        public string GetSellerTypesString()
        {
            string ret = "";
            if (IsPrivatSeller)
                ret += "Privatanbieter, ";
            if (IsDealerSeller)
                ret += "Händlerinserate, ";
            if (IsComercialSeller)
                ret += "Firmenfahrzeuge, ";
            ret = ret.Trim();
            if (ret.EndsWith(","))
            {
                ret = ret.TrimEnd(',');
            }
            return ret;
        }


        /// <summary>
        /// Builds a copy with its own collections, starting from the parameterless constructor.
        /// Members not assigned here keep that constructor's or the field initialisers' defaults:
        /// found vehicles, Status, FilterErrorList, LastVehicleSucessfullFiltered,
        /// VehiclesLoadedByBridge, HaveInsertedBCAVehicles and IsInventoryFilteredAlowed.
        /// InventoryCarContainerRepo is a new repository. Lists and dictionaries are rebuilt, but
        /// FeatureWrapper and ModelWrapper objects inside them are shared with the source. Any
        /// exception is logged and turns into a null result, so callers must check for null.
        /// </summary>
        public FilterContainer GetAsCopy()
        {
            try
            {
                FilterContainer container = new FilterContainer();

                // The copy's Features starts empty from the constructor, so the first wrapper for
                // each key creates that key's list and later wrappers are appended to it.
                if (Features.Count > 0)
                {
                    foreach (var fe in Features)
                    {
                        foreach (var f in fe.Value)
                        {
                            if (container.Features.ContainsKey(fe.Key))
                            {
                                container.Features[fe.Key].Add(f);
                            }
                            else
                            {
                                container.Features.Add(fe.Key, new List<FeatureWrapper>() { f });
                            }
                        }
                    }
                }

                container.DoPricingForFilteredVehicles = this.DoPricingForFilteredVehicles;
                container.PriceMarginMin = this.PriceMarginMin;
                container.PriceMarginMax = this.PriceMarginMax;
                container.CreationDate = this.CreationDate;
                container.FilterColor = this.FilterColor;
                container.FilterSound = this.FilterSound;
                // Discarded by the empty setter, just as in the constructors; the copy's count is
                // 0 because its found list is empty.
                container.FilterCount = 0;
                // Uses the property setter, so the value passes through the 0 to 10 check again.
                container.FilterPriority = this.FilterPriority;
                container.doFilterAutoscout = this.doFilterAutoscout;
                container.doFilterMobile = this.doFilterMobile;
                container.doFilterEbayKleinanzeigen = this.doFilterEbayKleinanzeigen;
                container.doFilterBCA = this.doFilterBCA;
                container.anbieter = this.anbieter;
                container.brutto = this.brutto;
                container.filterdealerpriceifpossible = this.filterdealerpriceifpossible;
                container.filterdealerpriceonly = this.filterdealerpriceonly;
                container.Ezjahrbis = this.Ezjahrbis;
                container.Ezjahrvon = this.Ezjahrvon;
                container.Ezmonatbis = this.Ezmonatbis;
                container.Ezmonatvon = this.Ezmonatvon;
                container.Eznichtaelterals = this.Eznichtaelterals;
                container.Eznichtjuengerals = this.Eznichtjuengerals;
                container.farbe = this.farbe;
                container.FilterId = this.FilterId;
                container.Filtername = this.Filtername;
                container.getriebeart = this.getriebeart;
                container.Hubraumbis = this.Hubraumbis;
                container.Hubraumvon = this.Hubraumvon;
                container.IsActive = this.IsActive;
                container.Kategorien = this.Kategorien;
                container.MileageMax = this.MileageMax;
                container.MileageMin = this.MileageMin;
                container.klimatisierung = this.klimatisierung;
                container.anzahldertueren = this.anzahldertueren;
                container.schadstoffklasse = this.schadstoffklasse;
                container.umweltplakette = this.umweltplakette;
                container.kwbis = this.kwbis;
                container.kwvon = this.kwvon;
                container.Make = this.Make;
                container.metallic = this.metallic;
                // Set through the property, so the value is trimmed and trailing commas are
                // stripped once more; it must not be null.
                container.modellausschluss = this.modellausschluss;
                container.Models = this.Models;
                container.nurModellanfangPruefen = this.nurModellanfangPruefen;
                container.ExactMatch = this.ExactMatch;
                container.postleitzahlen = this.postleitzahlen;
                container.PriceMax = this.PriceMax;
                container.PriceMin = this.PriceMin;
                container.unfallfahrzeug = this.unfallfahrzeug;
                container.naechstehu = this.naechstehu;
                container.umkreis = this.umkreis;
                container.Ausstattung = this.Ausstattung;
                container.sendMailNotification = this.sendMailNotification;
                container.SeatsCountMin = this.SeatsCountMin;
                container.SeatsCountMax = this.SeatsCountMax;
                container.ignoreLeerAnzahlDerTueren = this.ignoreLeerAnzahlDerTueren;
                container.ignoreLeerErstzulassung = this.ignoreLeerErstzulassung;
                container.ignoreLeerFarbe = this.ignoreLeerFarbe;
                container.ignoreLeerFreitext = this.ignoreLeerFreitext;
                container.ignoreLeerGetriebe = this.ignoreLeerGetriebe;
                container.ignoreLeerHubraum = this.ignoreLeerHubraum;
                container.ignoreLeerKategorie = this.ignoreLeerKategorie;
                container.ignoreLeerKilometerstand = this.ignoreLeerKilometerstand;
                container.ignoreLeerKlima = this.ignoreLeerKlima;
                container.ignoreLeerKw = this.ignoreLeerKw;
                container.ignoreLeerPlzUndLand = this.ignoreLeerPlzUndLand;
                container.ignoreLeerPreis = this.ignoreLeerPreis;
                container.ignoreLeerSchadstoff = this.ignoreLeerSchadstoff;
                container.ignoreLeerUmweltplakette = this.ignoreLeerUmweltplakette;
                container.ignoreLeerHauptuntersuchung = this.ignoreLeerHauptuntersuchung;
                container.IgnoreMissingConditionUsage = this.IgnoreMissingConditionUsage;
                container.activeExactMarketEquipmentSearch = this.activeExactMarketEquipmentSearch;
                container.Volltext = this.Volltext;
                // A fresh list replaces the default one. Each item is rebuilt from only
                // SearchType, IncludeType, Content and AndOrType.
                container.VolltextItemList = new List<FullTextSearchItem>();
                foreach (var item in VolltextItemList)
                {
                    FullTextSearchItem vItem = new FullTextSearchItem
                    {
                        SearchType = item.SearchType,
                        IncludeType = item.IncludeType,
                        Content = item.Content,
                        AndOrType = item.AndOrType,
                    };
                    container.VolltextItemList.Add(vItem);
                }
                // CreateNewcategoryCopy returns an empty dictionary rather than null when there is
                // nothing to copy.
                container.FilterCategoryFeatureWrapperGroup = CreateNewcategoryCopy();
                container.AutomatischeWahlAktiviert = AutomatischeWahlAktiviert;
                container.IsPrivatSeller = IsPrivatSeller;
                container.IsComercialSeller = IsComercialSeller;
                container.IsDealerSeller = IsDealerSeller;
                container.IsOnlyNew = IsOnlyNew;
                container.ModellsForFiltering = Carbon.Helpers.Helper.CopyStringList(ModellsForFiltering);
                container.NegatedModellsForFiltering = Carbon.Helpers.Helper.CopyStringList(NegatedModellsForFiltering);
                container.land = Carbon.Helpers.Helper.CopyStringList(land);
                container.Fuels = Carbon.Helpers.Helper.CopyStringList(Fuels);
                container.ConditionUseages = Carbon.Helpers.Helper.CopyStringList(ConditionUseages);
                // Stays null in the copy when the source's FilterCategories is null, replacing the
                // empty dictionary set by the constructor.
                container.FilterCategories = CreateFilterCategoriesCopy();

                container.TrimLine = TrimLine;
                container.ModelRange = ModelRange;
                container.MinFirstModelsProductionMonth = MinFirstModelsProductionMonth;
                container.MaxFirstModelsProductionMonth = MaxFirstModelsProductionMonth;
                container.MinFirstModelsProductionYear = MinFirstModelsProductionYear;
                container.MaxFirstModelsProductionYear = MaxFirstModelsProductionYear;
                container.BatteryCapacity = BatteryCapacity;
                container.Seller = SellerFilter.CreateCopyFrom(this.Seller);

                // The copy's lists, created by the constructor, receive the same ModelWrapper
                // objects as the source. A null source list leaves the copy's list empty.
                if (NewModels != null)
                {
                    foreach (var model in NewModels)
                    {
                        container.NewModels.Add(model);
                    }
                }

                if (NewExclusion != null)
                {
                    foreach (var model in NewExclusion)
                    {
                        container.NewExclusion.Add(model);
                    }
                }

                container.SelectedMake = SelectedMake;
                container.SelectedClassForInventory = SelectedClassForInventory;

                return container;
            }
            catch (Exception ex)
            {
                // Message and stack trace are joined into one text for the error log, and the
                // partly built copy is dropped.
                Logger.ErrorLogging.GetInstance().WriteLogException("GetAsCopy", "Fehler beim erstellen einer Kopie des Filters",
                ex.Message + " - " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Copies the category map one level down: a new dictionary with a new list per vehicle
        /// class, holding the same strings. Returns null rather than an empty dictionary when
        /// FilterCategories is null.
        /// </summary>
        Dictionary<VehicleClasses, List<string>> CreateFilterCategoriesCopy()
        {
            Dictionary<VehicleClasses, List<string>> filters = null;

            if (FilterCategories != null)
            {
                filters = new Dictionary<VehicleClasses, List<string>>();
                foreach (var f in FilterCategories)
                {
                    List<string> newCategories = new List<string>();
                    foreach (var c in f.Value)
                    {
                        newCategories.Add(c);
                    }
                    filters.Add(f.Key, newCategories);
                }
            }
            return filters;
        }

        /// <summary>
        /// Copies each FeatureWrapperGroup by building a new group from its DisplayValue,
        /// FeatureOnMarkets and VehicleClass, plus a new list of the same FeatureWrapper objects.
        /// Always returns a dictionary, which is empty when the source is null or has no entries.
        /// The keys are taken as a list before the loop, so it does not iterate the live key
        /// collection.
        /// </summary>
        Dictionary<VehicleClasses, FeatureWrapperGroup> CreateNewcategoryCopy()
        {
            Dictionary<VehicleClasses, FeatureWrapperGroup> featureWrapperGroupCopy = new Dictionary<VehicleClasses, FeatureWrapperGroup>();
            if (FilterCategoryFeatureWrapperGroup != null && FilterCategoryFeatureWrapperGroup.Count > 0)
            {
                foreach (var key in FilterCategoryFeatureWrapperGroup.Keys.ToList())
                {
                    var obj = FilterCategoryFeatureWrapperGroup[key];
                    List<FeatureWrapper> wrapperList = new List<FeatureWrapper>();
                    foreach (var wrapper in obj.FeatureWrappers)
                    {
                        wrapperList.Add(wrapper);
                    }

                    FeatureWrapperGroup wrapperGroup = new FeatureWrapperGroup(obj.DisplayValue, wrapperList, obj.FeatureOnMarkets, obj.VehicleClass);
                    featureWrapperGroupCopy.Add(key, wrapperGroup);
                }
            }
            return featureWrapperGroupCopy;
        }

        #region GetterSetter

        /// <summary>
        /// Derived from the found-vehicle list rather than stored. The private setter is empty, so
        /// every assignment to FilterCount is ignored.
        /// </summary>
        public int FilterCount
        {
            get
            {
                return foundVehicles.Count;
            }
            private set
            {
            }
        }

        private int filterPriority;

        public int FilterPriority
        {
            get { return filterPriority; }
            set
            {
                // Accepts 0 to 10 inclusive. Any other value is replaced by
                // DEFAULT_FILTER_PRIORITY rather than clamped: 11 and -1 both become 5, while 10
                // stays 10.
                if (value < 0 || value > 10)
                {
                    filterPriority = DEFAULT_FILTER_PRIORITY;
                }
                else
                {
                    filterPriority = value;
                }
            }
        }

        /// <summary>
        /// Shows the stored 0-based priority as 1-based text: the default 5 displays as "6", and
        /// the range 0 to 10 displays as "1" to "11".
        /// </summary>
        public string DisplayFilterPriority
        {
            get
            {
                int displayValue = FilterPriority + 1;
                return displayValue.ToString();
            }
        }

        /// <summary>
        /// True when any one of the four production month or year bounds is set, even if the other
        /// three are null.
        /// </summary>
        public bool HasFirstModelsProductionDate()
        {
            return MinFirstModelsProductionMonth != null
                || MaxFirstModelsProductionMonth != null
                || MinFirstModelsProductionYear != null
                || MaxFirstModelsProductionYear != null;
        }

        /// <summary>
        /// Requires both an assigned Seller and a pass of that Seller's own IsValid check.
        /// </summary>
        public bool HasSellerFilter()
        {
            return Seller != null && Seller.IsValid();
        }

        #endregion GetterSetter

        #region Vehicle Management In Filter

        /// <summary>
        /// Ignores null. Under the lock the car first gets this filter as its found-filter
        /// reference and is then added. Duplicates are not checked, so adding the same car twice
        /// lists it twice.
        /// </summary>
        public void AddVehicle(CarContainer car)
        {
            if (car != null)
            {
                lock (foundVLock)
                {
                    car.SetFoundFilter(this);
                    foundVehicles.Add(car);
                }
            }
        }

        /// <summary>
        /// Adds the whole list under one lock and ignores null or empty input. Unlike AddVehicle,
        /// it does not set the cars' found-filter reference, and it checks the list for neither
        /// null entries nor duplicates.
        /// </summary>
        public void AddVehicles(List<CarContainer> cars)
        {
            if (cars != null && cars.Count > 0)
            {
                lock (foundVLock)
                {
                    foundVehicles.AddRange(cars);
                }
            }
        }

        /// <summary>
        /// Returns a new list filled under the lock, so callers can iterate or change it while
        /// other threads add or remove vehicles. The CarContainer objects in it are the same
        /// instances as in the filter.
        /// </summary>
        public List<CarContainer> GetFoundVehicles()
        {
            List<CarContainer> listTocopy = new List<CarContainer>();

            lock (foundVLock)
            {
                listTocopy.AddRange(foundVehicles);
            }

            return listTocopy;
        }

        /// <summary>
        /// Matches by carid, not by reference, so a different CarContainer instance with the same
        /// id removes the stored one. Every stored match loses its found-filter reference and is
        /// removed; if none is stored, the passed vehicle's reference is cleared anyway. Example:
        /// with two stored cars of carid 7, passing one car with carid 7 removes both. The lock is
        /// taken once per passed vehicle, and cars must not be null.
        /// </summary>
        public void RemoveVehicles(List<CarContainer> cars)
        {
            foreach (var vehicle in cars)
            {
                lock (foundVLock)
                {
                    {
                        // FindAll returns a separate list, so removing from foundVehicles inside
                        // the inner loop does not disturb this enumeration.
                        List<CarContainer> foundVehicle = foundVehicles.FindAll(x => x.carid.Equals(vehicle.carid));
                        if (foundVehicle != null && foundVehicle.Count > 0)
                        {
                            foreach (var fv in foundVehicle)
                            {
                                fv.DeleteFoundFilterReference();
                                foundVehicles.Remove(fv);
                            }
                        }
                        else
                        {
                            vehicle.DeleteFoundFilterReference();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears every found vehicle's reference to this filter before emptying the list, all
        /// under one lock so no add can slip in between.
        /// </summary>
        public void DeleteAllFilteredVehicleList()
        {
            lock (foundVLock)
            {
                foreach (var item in foundVehicles)
                {
                    item.DeleteFoundFilterReference();
                }

                foundVehicles.Clear();
            }
        }

        #endregion Vehicle Management In Filter

        public bool IsActive { get; set; }

        /// <summary>
        /// Not set by the parameterless constructor, so it holds DateTime's default until assigned;
        /// both copy paths take it over from the source.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Set by no constructor and not by GetAsCopy, so every new or copied filter starts with
        /// false.
        /// </summary>
        public bool HaveInsertedBCAVehicles { get; set; }

        /// <summary>
        /// Set to DEFAULT_FILTER_ID by the parameterless constructor and carried over by both copy
        /// paths.
        /// </summary>
        public int FilterId { get; set; }

        /// <summary>
        /// Starts as Color.White in the parameterless constructor.
        /// </summary>
        public Color FilterColor { get; set; }

        public string FilterSound { get; set; }

        /// <summary>
        /// Example: FilterId 3 and Filtername "Golf" give "[3 Golf]"; an empty name gives "[3 ]".
        /// </summary>
        public override string ToString()
        {
            return $"[{FilterId} {Filtername}]";
        }
    }
}
