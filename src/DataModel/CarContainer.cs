/*
 * Holds one vehicle advert with its price, registration, feature lists, seller contact and the
 * state of the filter that found it, and moves that data between objects and XML. Equals and
 * GetHashCode compare a fixed set of listing fields. Identifier instead hashes the fields that the
 * AppsConfig duplicate flags enable, and GetHashCodeForFiltering hashes the cached JSON form.
 * GetVehicleXmlFragment writes child elements and LoadXmlVehicleElement reads them back by the
 * same element names. On load, stored key lists are resolved through LibDataCenter lookups into
 * the Features dictionary. The Parkplatz constructor, GetClone and TransferVehicleData each copy a
 * different subset of members and share the Features dictionary instead of copying it.
 */
using Carbon.Configs;
using Carbon.Enums;
using Carbon.Logger;
using Carbon.LibraryDataCenter;
using Features.DataModels;
using MobileLookupData.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using MergedLookupLibrary.DataModels;

namespace Carbon.DataModel
{
    public class CarContainer : ICarMarketIdentifiable
    {
        /// <summary>
        /// Guards only FoundByFilter. Every other member is read and written without
        /// synchronization.
        /// </summary>
        [JsonIgnore]
        private readonly object _lock = new object();
        /// <summary>
        /// Reached only through SetFoundFilter, GetFoundFilter and DeleteFoundFilterReference. It
        /// is not copied by GetClone, TransferVehicleData or the Parkplatz constructor, and is
        /// neither serialized nor written to XML.
        /// </summary>
        [JsonIgnore]
        private FilterContainer FoundByFilter;
        /// <summary>
        /// Sentinel that standtage returns when CreationDate is unset or not yet in the past. The
        /// default constructor also assigns it.
        /// </summary>
        [JsonIgnore]
        public const int DEFAULT_STOCK_DAYS_VALUE = -1;
        /// <summary>
        /// Cache behind Identifier. Zero means "not computed yet", so a computed hash that happens
        /// to be zero is recomputed on every read. Nothing in this class resets it after the first
        /// computation.
        /// </summary>
        [JsonIgnore]
        private int conditionalHashCode;
        /// <summary>
        /// Backing field for standtage. The getter overwrites it on every read from CreationDate,
        /// so a value stored through the setter or copied in the Parkplatz constructor is replaced
        /// at the next read.
        /// </summary>
        [JsonIgnore]
        private int _standtage;
        /// <summary>
        /// Filled lazily by GetHashCodeForFiltering and then reused as long as it is non-empty.
        /// Later property changes are not reflected until a caller sets it back to empty. Being
        /// JsonIgnore, it never ends up inside its own serialization.
        /// </summary>
        [JsonIgnore]
        public string JsonString = string.Empty;

        [JsonIgnore]
        private const string DATETIME_FORMAT = "MM\\/yy";
        [JsonIgnore]
        private const string BCA_WEBISTE_LINK_BASE = "http://specials.example/index.php?VehId=";

        /// <summary>
        /// Raised by the telefon setter on every assignment, including the empty-string assignment
        /// in the default constructor, where no handler can be attached yet.
        /// </summary>
        [JsonIgnore]
        public Action PhoneNumberIsSet;
        /// <summary>
        /// Raised by the entfernung setter on every assignment, in the same way as
        /// PhoneNumberIsSet.
        /// </summary>
        [JsonIgnore]
        public Action DistanceIsSet;

        /// <summary>
        /// Maps a lookup category to the resolved feature entries. GetVehicleXmlFragment turns each
        /// category into a sorted key list through ReadKeysFromFeatures, and LoadXmlVehicleElement
        /// rebuilds it through AddFeatureFromKey. The clone and transfer methods share this same
        /// dictionary instance, so edits through one object show in the other.
        /// </summary>
        public Dictionary<MobileLookupEnum, List<FeatureWrapper>> Features;

        [JsonIgnore]
        private string _telefon;
        [JsonIgnore]
        private string _entfernung;
        /// <summary>
        /// Nullable flag that no constructor, copy method or XML method in this class touches. It
        /// only travels through JSON.
        /// </summary>
        public bool? AdIsOffline;

        /// <summary>
        /// Stores the filter reference under _lock, so a concurrent GetFoundFilter sees either the
        /// old or the new reference. The filter object itself is not protected.
        /// </summary>
        public void SetFoundFilter(FilterContainer filter)
        {
            lock (this._lock)
            {
                FoundByFilter = filter;
            }
        }

        public FilterContainer GetFoundFilter()
        {
            lock (this._lock)
            {
                return FoundByFilter;
            }
        }

        /// <summary>
        /// After this call GetFoundFilter returns null until SetFoundFilter is called again.
        /// </summary>
        public void DeleteFoundFilterReference()
        {
            lock (this._lock)
            {
                FoundByFilter = null;
            }
        }

        /// <summary>
        /// Market decides which URL rewrite GetPreviewImageUrl applies and which per-market key
        /// ReadKeysFromFeatures picks. It is also part of Equals, GetHashCode and, if enabled,
        /// Identifier.
        /// </summary>
        public VehicleMarket Market { get; set; }
        public VehicleOrigin Origin { get; set; }
        /// <summary>
        /// Not serialized to JSON, but written to and read from XML as "fromThread".
        /// GetVehicleXmlFragment calls ToString on it, so it must not be null when exporting.
        /// </summary>
        [JsonIgnore]
        public string fromThread { get; set; }
        public VehicleClasses Class { get; set; }
        [JsonIgnore]
        public PriceChangeStatus LastPriceChange { get; set; }
        [JsonIgnore]
        public TimeSpan? DiffTime { get; set; }
        [JsonIgnore]
        public string Source { get; set; }

        /// <summary>
        /// Days between CreationDate and today, or -1. The stored value is recomputed on every
        /// read, so CreationDate is the only real input.
        /// </summary>
        [JsonIgnore]
        public int standtage
        {
            get
            {
                if (CreationDate != DateTime.MinValue && CreationDate < DateTime.Now)
                {
                    // Both sides are midnight values, so the time of day does not matter. Example:
                    // a CreationDate ten calendar days ago at 23:00 gives 10. A CreationDate
                    // earlier today gives 0. A CreationDate later than now or equal to
                    // DateTime.MinValue takes the -1 branch.
                    this._standtage = (int)(DateTime.Today - CreationDate.Date).TotalDays;
                }
                else
                {
                    this._standtage = DEFAULT_STOCK_DAYS_VALUE;
                }

                return _standtage;
            }
            set { this._standtage = value; }
        }

        /// <summary>
        /// Not in JSON. It goes to XML as "dbID" and, when missing there, comes back as 0. GetClone
        /// and TransferVehicleData do not copy it.
        /// </summary>
        [JsonIgnore]
        public int DbId { get; set; }
        public string carid { get; set; }
        public bool? HasChanged { get; set; }
        [JsonIgnore]
        public bool? IsLoadedByReload { get; set; }
        public DateTime? LastUpdateOverInterfaceBrirdge { get; set; } = null;
        public string carurl { get; set; }
        public string Category { get; set; }
        public string CategoryOriginalKey { get; set; }
        public FeatureWrapper CategoryFeatureWrapper { get; set; }
        public string Marke { get; set; }
        public string MarkeOriginalKey { get; set; }
        public Make MakeObj { get; set; }
        public string Modell { get; set; }
        public string ModellOriginalKey { get; set; }
        public Model ModelObj { get; set; }
        /// <summary>
        /// Compared and hashed by Equals, GetHashCode and GetShortDescription. Nothing in this
        /// class derives it from Marke and Modell, so it must be filled separately.
        /// </summary>
        public string marke_modell { get; set; }
        [JsonIgnore]
        public string TrimLine { get; set; }
        [JsonIgnore]
        public string ModelRange { get; set; }
        [JsonIgnore]
        public string FirstModelsProductionDate { get; set; }
        public string Modellbeschreibung { get; set; }
        public AdPriceRating AdVehiclePriceRating { get; set; }
        /// <summary>
        /// Whole-currency integer price. It takes part in Equals and GetHashCode, and in Identifier
        /// when the price flag is on.
        /// </summary>
        public int Price { get; set; }
        public string mwst { get; set; }
        public int preis_netto { get; set; }
        public int preis_mwst { get; set; }
        public int preis_haendler { get; set; }
        public int preis_netto_haendler { get; set; }
        public int preis_mwst_haendler { get; set; }
        /// <summary>
        /// Null in the default constructor means unknown. An XML load without "prevOwner" sets 0
        /// instead of null.
        /// </summary>
        public int? NumberOfPreviousOwners { get; set; }
        /// <summary>
        /// The three nullable condition flags start as null (unknown). GetVehicleXmlFragment omits
        /// null values, and LoadXmlVehicleElement then fills missing ones as roadworthy true,
        /// unrepaired damage false and accident false.
        /// </summary>
        public bool? IsMobileRoadWorthy { get; set; } = null;
        public bool? IsMobileDamageUnrepaired { get; set; } = null;
        public bool? IsMobileAccidentDamaged { get; set; } = null;
        /// <summary>
        /// Derived only from the free FeaturesCSV text, not from the IsMobile* flags. It is an
        /// ordinal, case-sensitive substring search for any of the three German labels. An empty
        /// FeaturesCSV, the constructor default, gives false. A null FeaturesCSV would throw on
        /// Contains.
        /// </summary>
        public bool GetIsAccident()
        {
            var isacc = false;
            if (FeaturesCSV.Contains("Beschädigtes Fahrzeug (nicht repariert)") || FeaturesCSV.Contains("Unfallfahrzeug") || FeaturesCSV.Contains("Unfallwagen"))
            {
                isacc = true;
            }
            return isacc;
        }

        public int Mileage { get; set; }
        public int Power { get; set; }
        public int hubraum { get; set; }
        /// <summary>
        /// Display text of the first registration. This string, not FirstRegistrationDate, is what
        /// Equals, GetHashCode and Identifier use.
        /// </summary>
        public string FirstRegistration { get; set; }
        /// <summary>
        /// Exported as the "R" pattern and parsed back with Convert.ToDateTime. Unlike
        /// FirstRegistration, it plays no part in equality or hashing.
        /// </summary>
        public DateTime FirstRegistrationDate { get; set; }
        public string ConditionUsage { get; set; }
        public string Fuel { get; set; }
        public string FuelOriginalKey { get; set; }
        public string hu_au { get; set; }
        public string FeaturesCSV { get; set; }
        public string FeaturesCSVOriginalKey { get; set; }
        /// <summary>
        /// Written to XML as a comma-joined list and read back with empty entries removed. The
        /// default constructor creates an empty list, and the Parkplatz constructor copies the
        /// reference rather than the contents.
        /// </summary>
        [JsonIgnore]
        public List<string> FeaturesCSVOriginalKeyEdited { get; set; }
        public InteriorType InteriorType { get; set; }
        public bool IsMetallic { get; set; }
        public string InteriorTypeOriginalKey { get; set; }
        public string colorExterior { get; set; }
        public string colorExteriorOriginalKey { get; set; }
        public string DaytimeRunningLampOriginalKey { get; set; }
        public string ParkingAssistantsOriginalKey { get; set; }
        public string SpeedControlOriginalKey { get; set; }
        public string TrailerCouplingTypeOriginalKey { get; set; }
        public string HeadlightsOriginalKey { get; set; }
        public string AirbagsOriginalKey { get; set; }
        public string BendinglightsTypeOriginalKey { get; set; }
        public string klima { get; set; }
        public string ClimatisationOriginalKey { get; set; }
        public string anzahltueren { get; set; }
        public string DoorsOriginalKey { get; set; }
        public string schadstoff { get; set; }
        public string EmissionClassOriginalKey { get; set; }
        public string umweltplakette { get; set; }
        public string EnvironmentalStickerOriginalKey { get; set; }
        public string SlidingDoorOriginalKey { get; set; }
        public string UsedCarSealOriginalKey { get; set; }
        /// <summary>
        /// The default constructor uses -1. An XML load with no "seatCount" element yields 0
        /// instead.
        /// </summary>
        public int SeatCount { get; set; }
        public string SeatsOriginalKey { get; set; }
        public string BatteryOriginalKey { get; set; }
        public int? BatteryCapacity { get; set; }
        public string RadioOriginalKey { get; set; }
        public string BreakdownServiceOriginalKey { get; set; }
        public string Gear { get; set; }
        public string GearOriginalKey { get; set; }
        /// <summary>
        /// Index 0 is the source for GetPreviewImageUrl. Not in JSON, but written to XML under
        /// "imageList".
        /// </summary>
        [JsonIgnore]
        public List<string> picturelist { get; set; }
        /// <summary>
        /// One dictionary per image, keyed 1 to 5 by size variant. Only AddImageToPictureDictionary
        /// fills it during an XML load, with entries in the same order as picturelist.
        /// </summary>
        [JsonIgnore]
        public List<Dictionary<int, string>> picture_dict_list { get; set; }
        public Seller SellerInfo { get; set; }
        public string haendler_privat { get; set; }
        /// <summary>
        /// Every set fires PhoneNumberIsSet, even when the value is unchanged. This includes the
        /// copies in TransferVehicleData and GetClone, and the XML load.
        /// </summary>
        public string telefon
        {
            get => _telefon;
            set
            {
                _telefon = value;
                PhoneNumberIsSet?.Invoke();
            }
        }
        public string telefax { get; set; }
        /// <summary>
        /// Every set fires DistanceIsSet, on the same occasions as telefon.
        /// </summary>
        public string entfernung
        {
            get => _entfernung;
            set
            {
                _entfernung = value;
                DistanceIsSet?.Invoke();
            }
        }
        public string ort { get; set; }
        public string zip { get; set; }
        public string CountryAndZip { get; set; }
        public string anbieter_html { get; set; }
        public string anbieter_mail { get; set; }
        public List<string> PhoneNumbers { get; set; }
        [JsonIgnore]
        public bool Called { get; set; }
        /// <summary>
        /// Computed by GenerateHashConditional on the first read and cached afterwards. Later edits
        /// to the hashed fields, or to the AppsConfig duplicate flags, do not change the returned
        /// value for this instance.
        /// </summary>
        [JsonIgnore]
        public int Identifier
        {
            get
            {
                if (conditionalHashCode == 0)
                {
                    conditionalHashCode = this.GenerateHashConditional();
                }

                return conditionalHashCode;
            }
        }
        [JsonIgnore]
        public string freitext_info { get; set; } = string.Empty;
        /// <summary>
        /// Number of the filter that produced this hit. It is stored in the XML "filter" block and
        /// defaults to 0.
        /// </summary>
        [JsonIgnore]
        public int foundFromFilter { get; set; }
        [JsonIgnore]
        public Color FoundFromFilterColor { get; set; }
        [JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public string FoundFromFilterSound { get; set; }
        [JsonIgnore]
        public DateTime FoundDate { get; set; }
        [JsonIgnore]
        public bool Seen { get; set; }
        [JsonIgnore]
        public Color SeenColor { get; set; }
        [JsonIgnore]
        public bool WasCached { get; set; }
        [JsonIgnore]
        public bool IsInContactFormQue { get; set; }
        [JsonIgnore]
        public bool ContactFormSend { get; set; }
        /// <summary>
        /// DateTime.MinValue means unknown. standtage reports -1 for it, and LoadXmlVehicleElement
        /// maps one specific parsed tick value back to it.
        /// </summary>
        public DateTime CreationDate { get; set; } = DateTime.MinValue;
        public DateTime ModificationDate { get; set; } = DateTime.MinValue;
        public bool ContactFormCancleAfterOnlineCheck { get; set; }
        [JsonIgnore]
        public bool IsSuccessfulRead { get; set; }
        [JsonIgnore]
        public bool IsCrossAdvert { get; set; }
        /// <summary>
        /// The three highlight strings feed GetHighligthsHtmlText and the XML "highlight1" to
        /// "highlight3" elements. GetClone and TransferVehicleData do not copy them.
        /// </summary>
        [JsonIgnore]
        public string Highlight1 { get; set; } = string.Empty;
        [JsonIgnore]
        public string Highlight2 { get; set; } = string.Empty;
        [JsonIgnore]
        public string Highlight3 { get; set; } = string.Empty;
        [JsonIgnore]
        public DateTime ContactFormSendDate { get; set; } = DateTime.MinValue;
        [JsonIgnore]
        public string HelperProperty { get; set; }
        [JsonIgnore]
        public List<Localisation> RouteItemsSource { get; set; }

        public CarContainer()
        {
            // Initialises most strings to empty so that GetHashCode, GenerateHashConditional and
            // GetVehicleXmlFragment can call ToLower or ToString on them. Members not listed, such
            // as ort, SeatsOriginalKey, SellerInfo and several *OriginalKey properties, stay null.
            // The telefon and entfernung assignments fire their events while they are still
            // unsubscribed. The standtage assignment only touches the backing field.
            this.Features = new Dictionary<MobileLookupEnum, List<FeatureWrapper>>();
            Marke = string.Empty;
            MarkeOriginalKey = string.Empty;
            Modell = string.Empty;
            ModellOriginalKey = string.Empty;
            Category = string.Empty;
            CategoryOriginalKey = string.Empty;
            Price = 0;
            FirstRegistration = string.Empty;
            FirstRegistrationDate = DateTime.MinValue;
            Mileage = 0;
            Power = 0;
            CountryAndZip = string.Empty;
            zip = string.Empty;
            foundFromFilter = 0;
            FoundFromFilterColor = Color.White;
            Source = string.Empty;
            FoundFromFilterSound = string.Empty;
            FoundDate = default(DateTime);
            SeenColor = Color.Black;
            standtage = DEFAULT_STOCK_DAYS_VALUE;
            carid = string.Empty;
            carurl = string.Empty;
            fromThread = string.Empty;
            marke_modell = string.Empty;
            Modellbeschreibung = string.Empty;
            Category = string.Empty;
            preis_netto = 0;
            preis_mwst = 0;
            preis_haendler = 0;
            preis_netto_haendler = 0;
            preis_mwst_haendler = 0;
            FirstRegistration = string.Empty;
            NumberOfPreviousOwners = null;
            colorExterior = string.Empty;
            ConditionUsage = string.Empty;
            hu_au = string.Empty;
            hubraum = 0;
            Fuel = string.Empty;
            FuelOriginalKey = string.Empty;
            schadstoff = string.Empty;
            umweltplakette = string.Empty;
            haendler_privat = string.Empty;
            telefon = string.Empty;
            telefax = string.Empty;
            CountryAndZip = string.Empty;
            zip = string.Empty;
            entfernung = string.Empty;
            FeaturesCSV = string.Empty;
            FeaturesCSVOriginalKey = string.Empty;
            FeaturesCSVOriginalKeyEdited = new List<string>();
            Gear = string.Empty;
            GearOriginalKey = string.Empty;
            freitext_info = string.Empty;
            mwst = string.Empty;
            klima = string.Empty;
            anzahltueren = string.Empty;
            anbieter_html = string.Empty;
            anbieter_mail = string.Empty;
            Class = VehicleClasses.Default;
            picturelist = new List<string>();
            picture_dict_list = new List<Dictionary<int, string>>();
            // -1 marks an unknown seat count. The XML export keeps it, because "-1" is not empty.
            SeatCount = -1;
            WasCached = false;
            conditionalHashCode = 0;
            HasChanged = null;
            IsMobileDamageUnrepaired = null;
            IsMobileAccidentDamaged = null;
            IsMobileRoadWorthy = null;
            TrimLine = string.Empty;
            ModelRange = string.Empty;
            FirstModelsProductionDate = string.Empty;
            BatteryCapacity = null;
            InteriorType = InteriorType.None;
            Highlight1 = string.Empty;
            Highlight2 = string.Empty;
            Highlight3 = string.Empty;
            BreakdownServiceOriginalKey = string.Empty;
            BatteryOriginalKey = string.Empty;
            RadioOriginalKey = string.Empty;
        }

        public CarContainer(CarContainerParkplatz ccp)
        {
            //Infos für CarContainerParkplatz Vorgänger
            this.foundFromFilter = ccp.foundFromFilter;
            this.FoundFromFilterColor = ccp.FoundFromFilterColor;
            this.FoundFromFilterSound = ccp.FoundFromFilterSound;
            this.FoundDate = ccp.FoundDate;
            this.ContactFormSend = ccp.ContactFormSend;
            this.ContactFormSendDate = ccp.ContactFormSendDate;
            this.Features = ccp.Features;
            this.Market = ccp.Market;
            this.CreationDate = ccp.CreationDate;
            // Written to the backing field only. The next standtage read recomputes it from
            // CreationDate anyway.
            this._standtage = ccp.standtage;
            this.carid = ccp.carid;
            this.carurl = ccp.carurl;
            this.fromThread = ccp.fromThread;
            this.marke_modell = ccp.marke_modell;

            this.Marke = ccp.Marke;
            this.MarkeOriginalKey = ccp.MarkeOriginalKey;
            this.Modell = ccp.Modell;
            this.ModellOriginalKey = ccp.ModellOriginalKey;
            this.Modellbeschreibung = ccp.Modellbeschreibung;
            this.Category = ccp.Category;
            this.CategoryOriginalKey = ccp.CategoryOriginalKey;
            this.SeatCount = ccp.SeatCount;
            this.SeatsOriginalKey = ccp.SeatsOriginalKey;

            this.Price = ccp.Price;
            this.preis_netto = ccp.preis_netto;
            this.preis_mwst = ccp.preis_mwst;
            this.preis_haendler = ccp.preis_haendler;
            this.preis_netto_haendler = ccp.preis_netto_haendler;
            this.preis_mwst_haendler = ccp.preis_mwst_haendler;
            this.FirstRegistration = ccp.FirstRegistration;
            this.Mileage = ccp.Mileage;
            this.colorExterior = ccp.colorExterior;
            this.ConditionUsage = ccp.ConditionUsage;
            this.hu_au = ccp.hu_au;
            this.Power = ccp.Power;
            this.hubraum = ccp.hubraum;
            this.Fuel = ccp.Fuel;
            this.FuelOriginalKey = ccp.FuelOriginalKey;
            this.schadstoff = ccp.schadstoff;
            this.umweltplakette = ccp.umweltplakette;
            this.haendler_privat = ccp.haendler_privat;
            this.telefon = ccp.telefon;
            this.telefax = ccp.telefax;
            this.CountryAndZip = ccp.CountryAndZip;
            this.zip = ccp.zip;
            this.ort = ccp.ort;
            this.entfernung = ccp.entfernung;
            this.NumberOfPreviousOwners = ccp.NumberOfPreviousOwners;
            this.FeaturesCSV = ccp.FeaturesCSV;
            this.FeaturesCSVOriginalKey = ccp.FeaturesCSVOriginalKey;
            this.FeaturesCSVOriginalKeyEdited = ccp.FeaturesCSVOriginalKeyEdited;
            this.Gear = ccp.Gear;
            this.GearOriginalKey = ccp.GearOriginalKey;
            this.freitext_info = ccp.freitext_info;
            this.mwst = ccp.mwst;
            this.klima = ccp.klima;
            this.anzahltueren = ccp.anzahltueren;
            this.anbieter_html = ccp.anbieter_html;
            this.anbieter_mail = ccp.anbieter_mail;
            this.Class = ccp.Class;
            // New lists, so adding or removing images here does not affect the source. The
            // per-image dictionaries inside picture_dict_list are still the same objects. Both
            // source lists must be non-null, because the List copy constructor throws
            // ArgumentNullException otherwise.
            this.picturelist = new List<string>(ccp.picturelist);
            this.picture_dict_list = new List<Dictionary<int, string>>(ccp.picture_dict_list);
            this.SeatCount = ccp.SeatCount;
            this.WasCached = ccp.WasCached;
            this.HasChanged = ccp.HasChanged;

            this.IsMobileDamageUnrepaired = ccp.IsMobileDamageUnrepaired;
            this.IsMobileAccidentDamaged = ccp.IsMobileAccidentDamaged;
            this.IsMobileRoadWorthy = ccp.IsMobileRoadWorthy;
            this.TrimLine = ccp.TrimLine;
            this.ModelRange = ccp.ModelRange;
            this.FirstModelsProductionDate = ccp.FirstModelsProductionDate;
            this.Highlight1 = ccp.Highlight1;
            this.Highlight2 = ccp.Highlight2;
            this.Highlight3 = ccp.Highlight3;
            this.BreakdownServiceOriginalKey = ccp.BreakdownServiceOriginalKey;

            this.BatteryOriginalKey = ccp.BatteryOriginalKey;
            this.BatteryCapacity = ccp.BatteryCapacity;
            this.RadioOriginalKey = ccp.RadioOriginalKey;
            this.DaytimeRunningLampOriginalKey = ccp.DaytimeRunningLampOriginalKey;
            this.ParkingAssistantsOriginalKey = ccp.ParkingAssistantsOriginalKey;
            this.SpeedControlOriginalKey = ccp.SpeedControlOriginalKey;
            this.TrailerCouplingTypeOriginalKey = ccp.TrailerCouplingTypeOriginalKey;
            this.HeadlightsOriginalKey = ccp.HeadlightsOriginalKey;
            this.AirbagsOriginalKey = ccp.AirbagsOriginalKey;
            this.BendinglightsTypeOriginalKey = ccp.BendinglightsTypeOriginalKey;
            this.ClimatisationOriginalKey = ccp.ClimatisationOriginalKey;
            this.DoorsOriginalKey = ccp.DoorsOriginalKey;
            this.EmissionClassOriginalKey = ccp.EmissionClassOriginalKey;
            this.EnvironmentalStickerOriginalKey = ccp.EnvironmentalStickerOriginalKey;
            this.InteriorTypeOriginalKey = ccp.InteriorTypeOriginalKey;
            this.SlidingDoorOriginalKey = ccp.SlidingDoorOriginalKey;
            this.UsedCarSealOriginalKey = ccp.UsedCarSealOriginalKey;
        }

        public string GetCategoryDoorTerm()
        {
            // Joins the category with a door count label. Example: Category "Kombi" and
            // anzahltueren "5" give "Kombi (5-Türer)". Only the door count "3" gives "3-Türer",
            // and only a category gives the category alone. An empty category with anzahltueren
            // "0" or empty gives "". At most two parts exist, so the Join over the tail holds a
            // single item.
            List<string> strs = new List<string>();
            if (!string.IsNullOrEmpty(this.Category))
            {
                strs.Add(this.Category);
            }
            if (!string.IsNullOrEmpty(this.anzahltueren) && this.anzahltueren != "0")
            {
                strs.Add(string.Format("{0}-Türer", this.anzahltueren));
            }
            if (strs.Count <= 0)
            {
                return string.Empty;
            }
            if (strs.Count == 1)
            {
                return strs[0];
            }
            return string.Format("{0} ({1})", strs[0], string.Join(", ", strs.ToArray(), 1, strs.Count - 1));
        }

        /// <summary>
        /// Vergleicht anhand der vorgegebenen Parameter zwischen zwei Elementen
        /// Aktuell: Model, Preis, Erstzulasssung, Kilometerleistung, Leistung, Land/PLZ, Boerse
        /// </summary>
        /// <param name="obj">Objekt für den Vergleich</param>
        /// <returns>Wird mit True zurückgegeben wenn gleich</returns>
        public override bool Equals(object obj)
        {
            // A null or non-CarContainer argument fails the type pattern and returns false. The
            // seven fields compared are the ones listed in the summary. The comparison is ordinal
            // and case-sensitive for strings, with the first mismatch returning false.
            if (!(obj is CarContainer dataRow))
            {
                return false;
            }
            if (marke_modell != dataRow.marke_modell)
            {
                return false;
            }

            if (Price != dataRow.Price)
            {
                return false;
            }
            if (FirstRegistration != dataRow.FirstRegistration)
            {
                return false;
            }
            if (Mileage != dataRow.Mileage)
            {
                return false;
            }
            if (Power != dataRow.Power)
            {
                return false;
            }
            if (CountryAndZip != dataRow.CountryAndZip)
            {
                return false;
            }
            if (Market != dataRow.Market)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Lowercases the string fields and formats integers with "N0", so the text depends on
            // the current culture's group separator (12500 becomes "12,500" or "12.500"). Objects
            // equal under Equals produce identical text and therefore equal hashes. marke_modell,
            // FirstRegistration and CountryAndZip must be non-null, or ToLower throws.
            return (marke_modell.ToLower() + Price.ToString("N0") + FirstRegistration.ToLower() + Mileage.ToString("N0") + Power.ToString("N0") + CountryAndZip.ToLower() + this.Market.GetString().ToLower()).GetHashCode();
        }

        public string GetHighligthsHtmlText()
        {
            // Starts from the placeholder and appends the second and third highlights with
            // "</br>". Example: Highlight1 "A" and Highlight3 "C" give "A</br>C". With Highlight1
            // empty and Highlight2 "B", the result is "Keine Highlights</br>B". With all three
            // empty, it is just the placeholder.
            string highlights = "Keine Highlights";

            if (!string.IsNullOrEmpty(Highlight1))
                highlights = Highlight1;

            if (!string.IsNullOrEmpty(Highlight2))
                highlights = highlights + "</br>" + Highlight2;

            if (!string.IsNullOrEmpty(Highlight3))
                highlights = highlights + "</br>" + Highlight3;

            return highlights;
        }

        public string GetShortDescription()
        {
            // Model text plus the market's GetString form, separated by one space.
            return marke_modell + " " + this.Market.GetString();
        }

        public CarContainer GetClone()
        {
            // Starts from the default constructor, so members not copied below keep its defaults.
            // DbId, SellerInfo, Seen, ModificationDate, the three highlights and
            // FeaturesCSVOriginalKeyEdited (a new empty list) are among these. The Identifier and
            // JSON caches are not copied either, so the clone computes its own.
            CarContainer clone = new CarContainer();
            clone.ContactFormSend = ContactFormSend;
            clone.ContactFormSendDate = ContactFormSendDate;
            // Same dictionary instance as the source. Feature changes on either object are visible
            // on both.
            clone.Features = Features;
            clone.Market = Market;
            clone.Origin = Origin;
            clone.Marke = Marke;
            clone.Modell = Modell;
            clone.Category = Category;
            clone.CategoryOriginalKey = CategoryOriginalKey;
            clone.Price = Price;
            clone.FirstRegistration = FirstRegistration;
            clone.FirstRegistrationDate = FirstRegistrationDate;
            clone.Mileage = Mileage;
            clone.Power = Power;
            clone.CountryAndZip = CountryAndZip;
            clone.zip = zip;
            clone.MarkeOriginalKey = MarkeOriginalKey;
            clone.ModellOriginalKey = ModellOriginalKey;
            clone.EnvironmentalStickerOriginalKey = EnvironmentalStickerOriginalKey;
            clone.EmissionClassOriginalKey = EmissionClassOriginalKey;
            clone.DoorsOriginalKey = DoorsOriginalKey;
            clone.DaytimeRunningLampOriginalKey = DaytimeRunningLampOriginalKey;
            clone.ParkingAssistantsOriginalKey = ParkingAssistantsOriginalKey;
            clone.SpeedControlOriginalKey = SpeedControlOriginalKey;
            clone.TrailerCouplingTypeOriginalKey = TrailerCouplingTypeOriginalKey;
            clone.HeadlightsOriginalKey = HeadlightsOriginalKey;
            clone.AirbagsOriginalKey = AirbagsOriginalKey;
            clone.BendinglightsTypeOriginalKey = BendinglightsTypeOriginalKey;
            clone.ClimatisationOriginalKey = ClimatisationOriginalKey;
            clone.BatteryOriginalKey = BatteryOriginalKey;
            clone.RadioOriginalKey = RadioOriginalKey;
            clone.BreakdownServiceOriginalKey = BreakdownServiceOriginalKey;
            clone.InteriorTypeOriginalKey = InteriorTypeOriginalKey;
            clone.SlidingDoorOriginalKey = SlidingDoorOriginalKey;
            clone.SeatsOriginalKey = SeatsOriginalKey;
            clone.UsedCarSealOriginalKey = UsedCarSealOriginalKey;

            clone.anbieter_html = anbieter_html;
            clone.anbieter_mail = anbieter_mail;
            clone.anzahltueren = anzahltueren;
            clone.FeaturesCSV = FeaturesCSV;
            clone.CreationDate = CreationDate;
            // Has no lasting effect, because the getter recomputes standtage from the CreationDate
            // copied just above.
            clone.standtage = standtage;
            clone.carid = carid;
            clone.carurl = carurl;
            clone.ConditionUsage = ConditionUsage;
            clone.colorExterior = colorExterior;
            clone.foundFromFilter = foundFromFilter;
            clone.FoundFromFilterColor = FoundFromFilterColor;
            clone.FoundFromFilterSound = FoundFromFilterSound;
            clone.FoundDate = FoundDate;
            clone.freitext_info = freitext_info;
            clone.fromThread = fromThread;
            clone.Gear = Gear;
            clone.haendler_privat = haendler_privat;
            clone.hu_au = hu_au;
            clone.hubraum = hubraum;
            clone.Category = Category;
            clone.NumberOfPreviousOwners = NumberOfPreviousOwners;
            clone.klima = klima;
            clone.Fuel = Fuel;
            clone.ort = ort;
            clone.entfernung = entfernung;
            clone.marke_modell = marke_modell;
            clone.Modellbeschreibung = Modellbeschreibung;
            clone.mwst = mwst;
            // Appends into the fresh lists the constructor created, so the clone's lists are
            // independent. The dictionaries inside picture_dict_list are shared with the source.
            clone.picturelist.AddRange(picturelist);
            clone.picture_dict_list.AddRange(picture_dict_list);
            clone.preis_netto = preis_netto;
            clone.preis_mwst = preis_mwst;
            clone.preis_haendler = preis_haendler;
            clone.preis_netto_haendler = preis_netto_haendler;
            clone.preis_mwst_haendler = preis_mwst_haendler;
            clone.schadstoff = schadstoff;
            clone.SeenColor = SeenColor;
            clone.telefax = telefax;
            clone.telefon = telefon;
            clone.umweltplakette = umweltplakette;
            clone.SeatCount = SeatCount;
            clone.Source = Source;
            clone.HasChanged = HasChanged;
            clone.IsMobileDamageUnrepaired = IsMobileDamageUnrepaired;
            clone.IsMobileAccidentDamaged = IsMobileAccidentDamaged;
            clone.IsMobileRoadWorthy = IsMobileRoadWorthy;
            clone.TrimLine = TrimLine;
            clone.ModelRange = ModelRange;
            clone.FirstModelsProductionDate = FirstModelsProductionDate;
            clone.BatteryCapacity = BatteryCapacity;
            return clone;
        }

        public string GetPreviewImageUrl()
        {
            // Returns null when there are no pictures or when Market is none of the three handled
            // cases. Only the first picture is used.
            String previewImage = null;

            if (picturelist.Count > 0)
            {
                switch (Market)
                {
                    case VehicleMarket.Mobile:
                        // VehicleMarket.Mobile: swaps the size rule in the query string, e.g.
                        // "...?rule=mo-640.jpg" becomes "...?rule=mo-160.jpg". A URL without that
                        // exact text is returned unchanged.
                        previewImage = picturelist[0].Replace("?rule=mo-640.jpg", "?rule=mo-160.jpg");
                        break;
                    case VehicleMarket.Autoscout24:
                        previewImage = picturelist[0] + "/240x180.jpg";
                        if (previewImage.Contains("https://"))
                        {
                            previewImage = previewImage.Replace("https://", "http://");
                        }
                        break;
                    case VehicleMarket.EbayKleinanzeigen:
                        // VehicleMarket.EbayKleinanzeigen: replaces the case-sensitive "_1.JPG"
                        // suffix with "_18.JPG". A URL without it stays unchanged.
                        previewImage = picturelist[0].Replace("_1.JPG", "_18.JPG");
                        break;
                    default:
                        break;
                }
            }

            return previewImage;
        }

        /// <summary>
        /// Diese Methode wird beim Anklicken eines Fahrzeuges der TablesTabPage gerufen
        /// und vertauscht das ausgewählte Fahrzeuges mit dem neuen View. 
        /// </summary>
        /// <param name="car">CarContainer Objekt</param>
        public void TransferVehicleData(CarContainer car)
        {
            //Fahrzeugangaben
            this.Marke = car.Marke;
            // Overwrites this object's listing data with that of car in place, so existing
            // references to this object see the new data. Market, Origin, DbId, SellerInfo, the
            // highlights, Seen and the found-from-filter fields are left as they were. The cached
            // Identifier is not reset, so it keeps any value computed before the transfer.
            this.Modell = car.Modell;
            this.Category = car.Category;
            this.CategoryOriginalKey = car.CategoryOriginalKey;
            this.Price = car.Price;
            this.FirstRegistration = car.FirstRegistration;
            this.FirstRegistrationDate = car.FirstRegistrationDate;
            this.Mileage = car.Mileage;
            this.Power = car.Power;
            this.CountryAndZip = car.CountryAndZip;
            this.zip = car.zip;

            //Kontakt
            this.ContactFormSend = car.ContactFormSend;
            this.ContactFormSendDate = car.ContactFormSendDate;
            this.MarkeOriginalKey = car.MarkeOriginalKey;
            this.ModellOriginalKey = car.ModellOriginalKey;
            this.DaytimeRunningLampOriginalKey = car.DaytimeRunningLampOriginalKey;
            this.ParkingAssistantsOriginalKey = car.ParkingAssistantsOriginalKey;
            this.SpeedControlOriginalKey = car.SpeedControlOriginalKey;
            this.TrailerCouplingTypeOriginalKey = car.TrailerCouplingTypeOriginalKey;
            this.HeadlightsOriginalKey = car.HeadlightsOriginalKey;
            this.AirbagsOriginalKey = car.AirbagsOriginalKey;
            this.BendinglightsTypeOriginalKey = car.BendinglightsTypeOriginalKey;
            this.ClimatisationOriginalKey = car.ClimatisationOriginalKey;
            this.DoorsOriginalKey = car.DoorsOriginalKey;
            this.EmissionClassOriginalKey = car.EmissionClassOriginalKey;
            this.InteriorTypeOriginalKey = car.InteriorTypeOriginalKey;
            this.SeatsOriginalKey = car.SeatsOriginalKey;
            this.SlidingDoorOriginalKey = car.SlidingDoorOriginalKey;
            this.UsedCarSealOriginalKey = car.UsedCarSealOriginalKey;
            this.anbieter_html = car.anbieter_html;
            this.anbieter_mail = car.anbieter_mail;

            this.anzahltueren = car.anzahltueren;
            this.FeaturesCSV = car.FeaturesCSV;
            // Shares car's dictionary instead of copying it.
            this.Features = car.Features;
            this.CreationDate = car.CreationDate;
            this.standtage = car.standtage;
            this.carid = car.carid;
            this.carurl = car.carurl;
            this.ConditionUsage = car.ConditionUsage;
            this.colorExterior = car.colorExterior;
            this.freitext_info = car.freitext_info;
            this.Gear = car.Gear;
            this.haendler_privat = car.haendler_privat;
            this.hu_au = car.hu_au;
            this.hubraum = car.hubraum;
            this.NumberOfPreviousOwners = car.NumberOfPreviousOwners;
            this.klima = car.klima;
            this.Fuel = car.Fuel;
            this.marke_modell = car.marke_modell;
            this.Modellbeschreibung = car.Modellbeschreibung;
            this.mwst = car.mwst;
            // Fresh list copies, as in the Parkplatz constructor: the lists are separate, but the
            // inner picture dictionaries are the same objects.
            this.picturelist = new List<string>(car.picturelist);
            this.picture_dict_list = new List<Dictionary<int, string>>(car.picture_dict_list);
            this.preis_netto = car.preis_netto;
            this.preis_mwst = car.preis_mwst;
            this.preis_haendler = car.preis_haendler;
            this.preis_netto_haendler = car.preis_netto_haendler;
            this.preis_mwst_haendler = car.preis_mwst_haendler;
            this.schadstoff = car.schadstoff;
            this.SeenColor = car.SeenColor;
            this.telefax = car.telefax;
            // Assigning through the property fires PhoneNumberIsSet for any handler already
            // attached to this object.
            this.telefon = car.telefon;
            this.umweltplakette = car.umweltplakette;
            this.SeatCount = car.SeatCount;
            this.Source = car.Source;
            this.IsMobileDamageUnrepaired = car.IsMobileDamageUnrepaired;
            this.IsMobileAccidentDamaged = car.IsMobileAccidentDamaged;
            this.IsMobileRoadWorthy = car.IsMobileRoadWorthy;
            this.TrimLine = car.TrimLine;
            this.ModelRange = car.ModelRange;
            this.FirstModelsProductionDate = car.FirstModelsProductionDate;
            this.BatteryCapacity = car.BatteryCapacity;
        }

        private Int32 GenerateHashConditional()
        {
            // Concatenates the fields enabled by the AppsConfig duplicate flags, without
            // separators, and hashes the result. Example: with only the make/model and price flags
            // on, Marke "VW", Modell "Golf" and Price 12500 give "vwgolf12,500" (the separator
            // depends on culture). With every flag off, it returns the hash of the empty string.
            // Unlike GetHashCode, the market text is not lowercased here.
            string hashStr = string.Empty;

            if (AppsConfig.duplicateFilter_MarkeModell)
            {
                var str = this.Marke + this.Modell;
                str = str.ToLower();
                hashStr = hashStr + str;
            }
            if (AppsConfig.duplicateFilter_Kategorie)
            {
                hashStr = hashStr + this.Category.ToLower();
            }
            if (AppsConfig.duplicateFilter_Preis)
            {
                hashStr = hashStr + this.Price.ToString("N0");
            }
            if (AppsConfig.duplicateFilter_EZ)
            {
                hashStr = hashStr + this.FirstRegistration.ToLower();
            }
            if (AppsConfig.duplicateFilter_km)
            {
                hashStr = hashStr + this.Mileage.ToString("N0");
            }
            if (AppsConfig.duplicateFilter_kw)
            {
                hashStr = hashStr + this.Power.ToString("N0");
            }
            if (AppsConfig.duplicateFilter_PLZLand)
            {
                hashStr = hashStr + this.CountryAndZip.ToLower();
            }
            if (AppsConfig.duplicateFilter_Boerse)
            {
                hashStr = hashStr + this.Market.GetString();
            }
            return hashStr.GetHashCode();
        }

        public int GetHashCodeForFiltering()
        {
            // Serialises this object with Json.NET once and then hashes the cached string.
            // JsonIgnore members, including the filter and UI state, do not influence the result.
            // Because of the cache, later edits only count after JsonString is cleared.
            if (string.IsNullOrEmpty(JsonString)) { JsonString = JsonConvert.SerializeObject(this); }
            return JsonString.GetHashCode();
        }

        /// <summary>
        /// Generiert ein xml Fahrzeug Element aus zugehörigen Properties.
        /// </summary>
        /// <param name="xmlVehicle">Fahrzeug Wurzel Element</param>
        /// <param name="doc">Dokument welches im Moment bearbeitet wird.</param>
        /// <returns>Xml Element welches die zugehörigen Informationen des Fahrzeugs enthält.</returns>
        public XmlElement GetVehicleXmlFragment(XmlElement xmlVehicle, XmlDocument doc)
        {
            // Appends the vehicle's child elements to xmlVehicle, which must be created from doc,
            // and returns that same element. With the flag set, any null or empty value is left
            // out, and LoadXmlVehicleElement then applies its own default for that element.
            // Element names here must stay identical to the XPaths used there.
            Boolean ignoreEmptyElements = true;

            #region Fahrzeug selbst

            // Enum names are written, and EnumConverter turns them back on load.
            CreateXmlElement(new XmlData("boerse", Market.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("origin", Origin.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("fromThread", fromThread.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("vehicleclass", Class.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // Written with the culture-dependent default ToString. LoadXmlVehicleElement reads it
            // inside a try block and falls back to default(DateTime) if it cannot parse it.
            CreateXmlElement(new XmlData("foundDate", FoundDate.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // These dates are written year first on the 24-hour clock, which Convert.ToDateTime
            // reads back under any culture.
            CreateXmlElement(new XmlData("creationDate", CreationDate.ToString("yyyy-MM-dd HH:mm:ss"), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("modificationDate", ModificationDate.ToString("yyyy-MM-dd HH:mm:ss"), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("dbID", DbId.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("carID", carid.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // A null nullable renders as "", so the element is skipped and the load default of
            // false applies. The same holds for the other nullable values written below.
            CreateXmlElement(new XmlData("hasChanged", HasChanged.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("carUrl", carurl, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("categoryOC", CategoryOriginalKey, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("category", Category, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("makeOC", MarkeOriginalKey, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("make", Marke, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("modelOC", ModellOriginalKey, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("model", Modell, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("make_model", marke_modell, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("trimLine", TrimLine, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("modelrange", ModelRange, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("firstModelProdDate", FirstModelsProductionDate, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("modeldescription", Modellbeschreibung, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("price", Price.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("mwst", mwst, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("price_netto", preis_netto.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("price_mwst", preis_mwst.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("price_netto_trader", preis_netto_haendler.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("price_mwst_trader", preis_mwst_haendler.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // A null owner count is omitted here and comes back as 0, not null.
            CreateXmlElement(new XmlData("prevOwner", NumberOfPreviousOwners.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // An unknown roadworthy flag is omitted here and reads back as true on load.
            CreateXmlElement(new XmlData("roadworthy", this.IsMobileRoadWorthy.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("damageUnrepaired", this.IsMobileDamageUnrepaired.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("accidentDamage", this.IsMobileAccidentDamaged.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("mileage", Mileage.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("power", Power.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("engineCylinderCapacity", hubraum.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("firstRegristationDis", FirstRegistration, xmlVehicle, doc, ignoreEmptyElements));
            // The "R" pattern is culture-invariant and never empty, so this element is always
            // written.
            CreateXmlElement(new XmlData("firstRegristation", FirstRegistrationDate.ToString("R"), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("conditionUsage", ConditionUsage, xmlVehicle, doc, ignoreEmptyElements));
            // Taken from Features, not from FuelOriginalKey. The load stores this list in
            // FuelOriginalKey and resolves it back into Features.
            CreateXmlElement(new XmlData("fuelOC", ReadKeysFromFeatures(MobileLookupEnum.Fuels, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("hu_au", hu_au, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("featureCSV", FeaturesCSV, xmlVehicle, doc, ignoreEmptyElements));
            // The key list comes from Features under MobileLookupEnum.Features, while the sibling
            // "featureCSV" holds the free text. On load this list becomes FeaturesCSVOriginalKey.
            CreateXmlElement(new XmlData("featureCSVOC", ReadKeysFromFeatures(MobileLookupEnum.Features, Features), xmlVehicle, doc, ignoreEmptyElements));
            // An empty edited-key list joins to "" and is omitted. The load then produces an empty
            // list again.
            CreateXmlElement(new XmlData("featureCSVED", string.Join(",", this.FeaturesCSVOriginalKeyEdited.ToArray()), xmlVehicle, doc, ignoreEmptyElements));
            // An enum name is never empty, so this element is always present.
            CreateXmlElement(new XmlData("interoprType", InteriorType.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("interoprTypeOC", ReadKeysFromFeatures(MobileLookupEnum.InteriorTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("colorExter", colorExterior, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("colorExterOC", ReadKeysFromFeatures(MobileLookupEnum.ExteriorColors, Features), xmlVehicle, doc, ignoreEmptyElements));

            CreateXmlElement(new XmlData("dayTimeRunningLampOC", ReadKeysFromFeatures(MobileLookupEnum.DaytimeRunningLamps, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("parkingAssistantOC", ReadKeysFromFeatures(MobileLookupEnum.ParkingAssistants, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("speedControlOC", ReadKeysFromFeatures(MobileLookupEnum.SpeedControls, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("trailerCouplingOC", ReadKeysFromFeatures(MobileLookupEnum.TrailerCouplingTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("headlightsOC", ReadKeysFromFeatures(MobileLookupEnum.HeadlightTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("airBagOC", ReadKeysFromFeatures(MobileLookupEnum.Airbags, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("bendingLightOC", ReadKeysFromFeatures(MobileLookupEnum.BendingLightsTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("cliatisationOC", ReadKeysFromFeatures(MobileLookupEnum.Climatisations, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("doorscountOC", ReadKeysFromFeatures(MobileLookupEnum.Doorcounts, Features), xmlVehicle, doc, ignoreEmptyElements));


            CreateXmlElement(new XmlData("emissionClassOC", ReadKeysFromFeatures(MobileLookupEnum.EmissionClasses, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("enviromentalStickerOC", ReadKeysFromFeatures(MobileLookupEnum.EmissionStickers, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("slidingDoorOC", ReadKeysFromFeatures(MobileLookupEnum.SlidingDoorTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("seatCount", SeatCount.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("batteryOC", ReadKeysFromFeatures(MobileLookupEnum.Batteries, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("batteryCapacity", BatteryCapacity.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("radioOC", ReadKeysFromFeatures(MobileLookupEnum.RadioTypes, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("breakdownServiceOC", ReadKeysFromFeatures(MobileLookupEnum.BreakdownServices, Features), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("gearOC", ReadKeysFromFeatures(MobileLookupEnum.Gears, Features), xmlVehicle, doc, ignoreEmptyElements));
            // Written straight from the property. Unlike the other *OC elements, it is not rebuilt
            // from Features.
            CreateXmlElement(new XmlData("usedSealOC", UsedCarSealOriginalKey, xmlVehicle, doc, ignoreEmptyElements));

            // The container element is always appended, even with no pictures. Each URL becomes
            // one "image" child, and empty URLs are skipped.
            XmlElement xmlImageList = doc.CreateElement("imageList");
            foreach (var url in picturelist)
            {
                //XML erzeugen
                CreateXmlElement(new XmlData("image", url, xmlImageList, doc, ignoreEmptyElements));
            }
            xmlVehicle.AppendChild(xmlImageList);

            CreateXmlElement(new XmlData("freitext", freitext_info, xmlVehicle, doc, ignoreEmptyElements));

            CreateXmlElement(new XmlData("highlight1", Highlight1, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("highlight2", Highlight2, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("highlight3", Highlight3, xmlVehicle, doc, ignoreEmptyElements));

            // The whole "seller" block is written only when SellerInfo exists.
            // LoadXmlVehicleElement creates a Seller only if this element is found.
            if (SellerInfo != null)
            {
                XmlElement xmlSeller = doc.CreateElement("seller");

                CreateXmlElement(new XmlData("sellerName",
                                             SellerInfo.Name,
                                             xmlSeller,
                                             doc,
                                             ignoreEmptyElements));

                CreateXmlElement(new XmlData("sellerStreet",
                                             SellerInfo.Street,
                                             xmlSeller,
                                             doc,
                                             ignoreEmptyElements));

                CreateXmlElement(new XmlData("sellerCustomerID",
                                             SellerInfo.CustomerId.ToString(),
                                             xmlSeller,
                                             doc,
                                             ignoreEmptyElements));

                CreateXmlElement(new XmlData("sellerHomepage",
                                             SellerInfo.MobileDealerHomepageURL,
                                             xmlSeller,
                                             doc,
                                             ignoreEmptyElements));

                xmlVehicle.AppendChild(xmlSeller);
            }

            #endregion Fahrzeug selbst

            #region Anbieter Angaben

            CreateXmlElement(new XmlData("inseratsType", haendler_privat, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("telefon", telefon, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("telefax", telefax, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("distance", entfernung, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("town", ort, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("zip", zip, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("townZipCombined", CountryAndZip, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("sellerHtml", anbieter_html, xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("sellerMail", anbieter_mail, xmlVehicle, doc, ignoreEmptyElements));
            // Non-nullable bools render as "True" or "False", so these flags are always written.
            CreateXmlElement(new XmlData("called", Called.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("sendContactForm", ContactFormSend.ToString(), xmlVehicle, doc, ignoreEmptyElements));
            // The date is written whether or not the form was sent. On load it is read only when
            // "sendContactForm" parses as true.
            CreateXmlElement(new XmlData("sendContactFormDate", ContactFormSendDate.ToString("R"), xmlVehicle, doc, ignoreEmptyElements));

            #endregion Anbieter Angaben

            #region Filert.NET spezifische Fahrzeugangaben

            // Filter data goes into its own "filter" child, which is appended even when all its
            // values are defaults.
            XmlElement filterElement = doc.CreateElement("filter");

            CreateXmlElement(new XmlData("foundFromFilter", foundFromFilter.ToString(), filterElement, doc, ignoreEmptyElements));
            // Colours are stored as signed ARGB integers, e.g. Color.White becomes -1 and
            // Color.Black becomes -16777216. Reloaded with Color.FromArgb, they keep the same ARGB
            // value but are not named colours, so Color equality against Color.White fails while
            // ToArgb comparisons still match.
            CreateXmlElement(new XmlData("filterColor", FoundFromFilterColor.ToArgb().ToString(), filterElement, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("filterSound", FoundFromFilterSound, filterElement, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("seen", Seen.ToString(), filterElement, doc, ignoreEmptyElements));
            CreateXmlElement(new XmlData("seenColor", SeenColor.ToArgb().ToString(), filterElement, doc, ignoreEmptyElements));

            xmlVehicle.AppendChild(filterElement);

            #endregion Filert.NET spezifische Fahrzeugangaben

            return xmlVehicle;
        }

        protected void CreateXmlElement(XmlData data)
        {
            // Skips the element when skipping is requested and the value is null or empty.
            // Otherwise it creates the element, sets its text through InnerText (which escapes
            // markup characters) and appends it to data.XmlVehicle. That parent may be the vehicle
            // root or a sub-element such as imageList, seller or filter.
            if (data.IgnoreEmptyElements == true && string.IsNullOrEmpty(data.Value))
                return;

            XmlElement xmlElement = data.Document.CreateElement(data.Elementname);
            xmlElement.InnerText = data.Value;
            data.XmlVehicle.AppendChild(xmlElement);
        }

        /// <summary>
        /// Groups the arguments for one CreateXmlElement call: the element name, its text, the
        /// parent it is appended to, the owning document and the skip-empty flag.
        /// </summary>
        protected class XmlData
        {
            public string Elementname { get; set; }
            public string Value { get; set; }
            public XmlElement XmlVehicle { get; set; }
            public XmlDocument Document { get; set; }
            public bool IgnoreEmptyElements { get; set; }

            public XmlData(string elementname, string value, XmlElement xmlVehicle, XmlDocument doc, bool ignoreEmptyElements)
            {
                Elementname = elementname;
                Value = value;
                XmlVehicle = xmlVehicle;
                Document = doc;
                IgnoreEmptyElements = ignoreEmptyElements;
            }
        }

        protected string ReadKeysFromFeatures(MobileLookupEnum lookupenum, Dictionary<MobileLookupEnum, List<FeatureWrapper>> features)
        {
            // Turns one feature category into a sorted, comma-joined key list for the current
            // Market. A null dictionary or a missing category gives "".
            List<FeatureWrapper> lookupFeaturesItems = new List<FeatureWrapper>();
            List<string> lookupfeaturekeyitems = new List<string>();

            if (features != null)
            {
                if (features.ContainsKey(lookupenum))
                {
                    lookupFeaturesItems = features[lookupenum];
                }
            }

            if (lookupFeaturesItems.Count > 0)
            {
                foreach (var item in lookupFeaturesItems)
                {
                    if (item != null)
                    {
                        // Chooses the key in order: the key for this Market, then the
                        // VehicleMarket.Mobile key, then the VehicleMarket.Autoscout24 key. An
                        // item with none of these is logged and left out. If several keys map to
                        // the same market, the first one in enumeration order wins.
                        var match = item.FeatureOnMarkets.FirstOrDefault(x => x.Value.Equals(this.Market));

                        // FirstOrDefault returns a pair with a null key when nothing matches. A
                        // real dictionary entry cannot have a null key, so comparing with default
                        // detects "no match".
                        if (!match.Equals(default(KeyValuePair<string, VehicleMarket>)))
                        {
                            lookupfeaturekeyitems.Add(match.Key);//Es gibt eine Zuordnung in der aktuellen Marktplatz
                        }
                        else
                        {
                            var match2 = item.FeatureOnMarkets.FirstOrDefault(x => x.Value.Equals(VehicleMarket.Mobile));

                            if (!match2.Equals(default(KeyValuePair<string, VehicleMarket>)))
                            {
                                lookupfeaturekeyitems.Add(match2.Key);//Es gibt keine Zuordnung in der Aktuellen Marktplatz dann wird die Mobile Zuordnung gezogen
                            }
                            else
                            {
                                var match3 = item.FeatureOnMarkets.FirstOrDefault(x => x.Value.Equals(VehicleMarket.Autoscout24));

                                if (!match3.Equals(default(KeyValuePair<string, VehicleMarket>)))
                                {
                                    lookupfeaturekeyitems.Add(match3.Key);//Es gibt keine Zuordnung in der Aktuellen Marktplatz und in Mobile dann wird die As24 Zuordnung gezogen
                                }
                                else
                                {
                                    ErrorLogging.GetInstance().WriteLogDebugOrEnhanced("ReadKeysFromFeatures", $"{item.DisplayName} - Es konnte kein Key aus der Eigenschaft bezogen werden.");
                                }
                            }
                        }
                    }
                }
            }

            // Sorting makes the output independent of list order. Example: items whose chosen keys
            // are "B" and then "A" give "A,B". Identical feature sets therefore always export
            // identical text.
            lookupfeaturekeyitems.Sort();

            return string.Join(",", lookupfeaturekeyitems.ToArray());
        }

        protected string ReadXmlElement(XmlElement input, string xPath)
        {
            // Evaluates xPath relative to input and returns the node's Value. Every call in this
            // class ends in text(), so the result is the element text, or "" when the element is
            // absent or has no text.
            var result = string.Empty;

            var node = input.SelectSingleNode(xPath);
            if (node != null)
            {
                result = node.Value;
            }

            return result;
        }

        protected int ReadAndParseXMLElementToInt(XmlElement input, string xPath, int defaultValue = 0)
        {
            // Returns defaultValue only when the element is missing or empty. Present but
            // unparsable text such as "abc" yields 0, because TryParse's out value is returned
            // regardless of success.
            var result = string.Empty;

            var node = input.SelectSingleNode(xPath);
            if (node != null)
            {
                result = node.Value;
            }

            if (string.IsNullOrEmpty(result)) { return defaultValue; }

            int parsed;
            int.TryParse(result, out parsed);

            return parsed;
        }

        protected bool ReadAndParseXMLElementToBool(XmlElement input, string xPath, bool defaultValue)
        {
            // As with the int reader, defaultValue applies only to missing or empty text.
            // bool.TryParse accepts "True" or "false" in any letter case, and any other text, e.g.
            // "yes", yields false.
            var result = string.Empty;

            var node = input.SelectSingleNode(xPath);
            if (node != null)
            {
                result = node.Value;
            }

            if (string.IsNullOrEmpty(result)) { return defaultValue; }

            bool parsed;
            bool.TryParse(result, out parsed);

            return parsed;
        }

        /// <summary>
        /// Generiert ein CarContainer aus einem vorhandenen Xml Element.
        /// </summary>
        /// <param name="xmlvehicle">Xml Element welches zu einm CarContainer transferiert werden soll.</param>
        /// <returns>True wenn die Umwandlung gelungen ist.</returns>
        public bool LoadXmlVehicleElement(XmlElement xmlvehicle)
        {
            #region Fahrzeug selbst

            // Meant for a freshly constructed container: Features, picturelist and
            // picture_dict_list are appended to, not replaced, so a second load on the same object
            // duplicates entries. Market is read first because the FeaturesCSV key resolution
            // below depends on it. A missing or unparsable creationDate, modificationDate,
            // firstRegristation or (when sent) sendContactFormDate makes Convert.ToDateTime throw
            // out of this method.
            this.Market = EnumConverter.ToVehicleMarket(this.ReadXmlElement(xmlvehicle, "boerse/text()"));
            this.Origin = EnumConverter.ToVehicleOrigin(this.ReadXmlElement(xmlvehicle, "origin/text()"));
            this.fromThread = this.ReadXmlElement(xmlvehicle, "fromThread/text()");

            this.Class = EnumConverter.ToVehicleClass(this.ReadXmlElement(xmlvehicle, "vehicleclass/text()"));

            // Guarded separately because "foundDate" is written with a culture-dependent format
            // and may not parse back.
            try
            { this.FoundDate = Convert.ToDateTime((this.ReadXmlElement(xmlvehicle, "foundDate/text()"))); }
            catch (Exception)
            { this.FoundDate = default(DateTime); }

            this.CreationDate = Convert.ToDateTime((this.ReadXmlElement(xmlvehicle, "creationDate/text()")));
            // A parsed value with exactly this tick count is normalised to DateTime.MinValue, so
            // standtage and other MinValue checks treat the date as unset.
            if (this.CreationDate.Ticks.Equals(432000000000))//DateTime.MinValue
            {
                this.CreationDate = DateTime.MinValue;
            }

            this.ModificationDate = Convert.ToDateTime((this.ReadXmlElement(xmlvehicle, "modificationDate/text()")));
            if (this.ModificationDate.Ticks.Equals(432000000000))//DateTime.MinValue
            {
                this.ModificationDate = DateTime.MinValue;
            }

            this.DbId = this.ReadAndParseXMLElementToInt(xmlvehicle, "dbID/text()", 0);
            this.carid = this.ReadXmlElement(xmlvehicle, "carID/text()");
            this.HasChanged = this.ReadAndParseXMLElementToBool(xmlvehicle, "hasChanged/text()", false);
            this.carurl = this.ReadXmlElement(xmlvehicle, "carUrl/text()");


            this.CategoryOriginalKey = this.ReadXmlElement(xmlvehicle, "categoryOC/text()");
            this.Category = this.ReadXmlElement(xmlvehicle, "category/text()");

            //Hersteller
            this.MarkeOriginalKey = this.ReadXmlElement(xmlvehicle, "makeOC/text()");
            this.Marke = this.ReadXmlElement(xmlvehicle, "make/text()");

            // Resolved only when a make key is present, by matching either key property of the
            // merged lookup. Without a match MakeObj stays null, and the model lookup below is
            // skipped.
            if (!string.IsNullOrEmpty(this.MarkeOriginalKey))
            {
                this.MakeObj = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMesaKey.Equals(this.MarkeOriginalKey) || x.AsApiKey.Equals(this.MarkeOriginalKey));
            }

            //Modell
            this.ModellOriginalKey = this.ReadXmlElement(xmlvehicle, "modelOC/text()");
            this.Modell = this.ReadXmlElement(xmlvehicle, "model/text()");

            // Scans each model container in order and stops at the first model whose key matches
            // either key property. ModelObj stays unset if none does.
            if (this.MakeObj != null && !string.IsNullOrEmpty(this.ModellOriginalKey))
            {
                foreach (var modelContainer in this.MakeObj.GetModels())
                {
                    var model = modelContainer.GetModels().FirstOrDefault(x => x.MMesaKey.Equals(this.ModellOriginalKey) || x.AsApiKey.Equals(this.ModellOriginalKey));
                    if (model != null)
                    {
                        this.ModelObj = model;
                        break;
                    }
                }
            }

            this.marke_modell = this.ReadXmlElement(xmlvehicle, "make_model/text()");
            this.TrimLine = this.ReadXmlElement(xmlvehicle, "trimLine/text()");
            this.ModelRange = this.ReadXmlElement(xmlvehicle, "modelrange/text()");
            this.FirstModelsProductionDate = this.ReadXmlElement(xmlvehicle, "firstModelProdDate/text()");
            this.Modellbeschreibung = this.ReadXmlElement(xmlvehicle, "modeldescription/text()");



            //Preis
            this.Price = this.ReadAndParseXMLElementToInt(xmlvehicle, "price/text()", 0);
            this.mwst = this.ReadXmlElement(xmlvehicle, "mwst/text()");
            this.preis_netto = this.ReadAndParseXMLElementToInt(xmlvehicle, "price_netto/text()", 0);
            this.preis_mwst = this.ReadAndParseXMLElementToInt(xmlvehicle, "price_mwst/text()", 0);
            this.preis_netto_haendler = this.ReadAndParseXMLElementToInt(xmlvehicle, "price_netto_trader/text()", 0);
            this.preis_mwst_haendler = this.ReadAndParseXMLElementToInt(xmlvehicle, "price_mwst_trader/text()", 0);

            //Fahrzeugzustand
            this.NumberOfPreviousOwners = this.ReadAndParseXMLElementToInt(xmlvehicle, "prevOwner/text()", 0);

            // The defaults differ on purpose per flag: a vehicle is assumed roadworthy and free of
            // damage when the element is absent.
            this.IsMobileRoadWorthy = this.ReadAndParseXMLElementToBool(xmlvehicle, "roadworthy/text()", true);
            this.IsMobileDamageUnrepaired = this.ReadAndParseXMLElementToBool(xmlvehicle, "damageUnrepaired/text()", false);
            this.IsMobileAccidentDamaged = this.ReadAndParseXMLElementToBool(xmlvehicle, "accidentDamage/text()", false);

            //Fahrzeugdaten
            this.Mileage = this.ReadAndParseXMLElementToInt(xmlvehicle, "mileage/text()", 0);
            this.Power = this.ReadAndParseXMLElementToInt(xmlvehicle, "power/text()", 0);
            this.hubraum = this.ReadAndParseXMLElementToInt(xmlvehicle, "engineCylinderCapacity/text()", 0);
            this.FirstRegistration = this.ReadXmlElement(xmlvehicle, "firstRegristationDis/text()");
            this.FirstRegistrationDate = Convert.ToDateTime(this.ReadXmlElement(xmlvehicle, "firstRegristation/text()"));

            //Fahrzeugzustand
            this.ConditionUsage = this.ReadXmlElement(xmlvehicle, "conditionUsage/text()");

            this.FuelOriginalKey = this.ReadXmlElement(xmlvehicle, "fuelOC/text()");

            // Each comma-separated, trimmed key is looked up among all fuels. Unlike
            // AddFeatureFromKey, matches are added without a duplicate check, so a key list that
            // names the same fuel twice adds it twice.
            foreach (var key in this.FuelOriginalKey.Split(',').ToList())
            {
                var foundItem = LibDataCenter.Instance.InstanceFeatureLookUp().GetFuels().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim()));

                if (foundItem != null)
                {
                    if (this.Features.ContainsKey(MobileLookupEnum.Fuels))
                    { this.Features[MobileLookupEnum.Fuels].Add(foundItem); }
                    else
                    { this.Features.Add(MobileLookupEnum.Fuels, new List<FeatureWrapper> { foundItem }); }
                }
            }

            this.hu_au = this.ReadXmlElement(xmlvehicle, "hu_au/text()");
            this.FeaturesCSV = this.ReadXmlElement(xmlvehicle, "featureCSV/text()");
            this.FeaturesCSVOriginalKey = this.ReadXmlElement(xmlvehicle, "featureCSVOC/text()");
            // Empty entries are removed, so a missing element gives an empty list rather than a
            // list holding "".
            this.FeaturesCSVOriginalKeyEdited = this.ReadXmlElement(xmlvehicle, "featureCSVED/text()").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Each key is resolved for the current Market first and then for VehicleMarket.Mobile.
            // For Autoscout24 vehicles only, a last lookup returns an entry that carries its own
            // category, and that category is used instead of MobileLookupEnum.Features. Keys here
            // are not trimmed, unlike the other lists.
            foreach (var key in this.FeaturesCSVOriginalKey.Split(',').ToList())
            {
                var foundItem = LibDataCenter.Instance.InstanceFeatureLookUp().GetFeatureByKey(this.Market, key);

                if (foundItem != null)
                {
                    this.AddFeatureFromKey(MobileLookupEnum.Features, foundItem);
                }
                else
                {
                    foundItem = LibDataCenter.Instance.InstanceFeatureLookUp().GetFeatureByKey(VehicleMarket.Mobile, key);

                    if (foundItem != null)
                    {
                        this.AddFeatureFromKey(MobileLookupEnum.Features, foundItem);
                    }
                    else if (foundItem == null)
                    {
                        if (this.Market.Equals(VehicleMarket.Autoscout24))
                        {
                            var foundItem2 = LibDataCenter.Instance.InstanceFeatureLookUp().GetOnlyAs24FeaturesExtendedByKey(key);

                            if (foundItem2 != null)
                            {
                                this.AddFeatureFromKey(foundItem2.MobileLookupEnum, foundItem2);
                            }
                        }
                    }
                }
            }

            this.InteriorType = EnumConverter.ToInteriorType(this.ReadXmlElement(xmlvehicle, "interoprType/text()"));
            this.InteriorTypeOriginalKey = this.ReadXmlElement(xmlvehicle, "interoprTypeOC/text()");
            // Every *OC list from here on follows the same pattern. The comma-separated keys are
            // trimmed, and each is matched against the category's lookup list by FeatureOnMarkets
            // key. AddFeatureFromKey ignores both a null result and an item already present.
            foreach (var key in this.InteriorTypeOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.InteriorTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetInterior().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.colorExterior = this.ReadXmlElement(xmlvehicle, "colorExter/text()");
            this.colorExteriorOriginalKey = this.ReadXmlElement(xmlvehicle, "colorExterOC/text()");
            foreach (var key in this.colorExteriorOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.ExteriorColors, LibDataCenter.Instance.InstanceFeatureLookUp().GetExteriorColour().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.DaytimeRunningLampOriginalKey = this.ReadXmlElement(xmlvehicle, "dayTimeRunningLampOC/text()");
            foreach (var key in this.DaytimeRunningLampOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.DaytimeRunningLamps, LibDataCenter.Instance.InstanceFeatureLookUp().GetDaytimeRunningLamps().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.ParkingAssistantsOriginalKey = this.ReadXmlElement(xmlvehicle, "parkingAssistantOC/text()");
            foreach (var key in this.ParkingAssistantsOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.ParkingAssistants, LibDataCenter.Instance.InstanceFeatureLookUp().GetParkingAssistant().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.SpeedControlOriginalKey = this.ReadXmlElement(xmlvehicle, "speedControlOC/text()");
            foreach (var key in this.SpeedControlOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.SpeedControls, LibDataCenter.Instance.InstanceFeatureLookUp().GetSpeedControls().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.TrailerCouplingTypeOriginalKey = this.ReadXmlElement(xmlvehicle, "trailerCouplingOC/text()");
            foreach (var key in this.TrailerCouplingTypeOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.TrailerCouplingTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetTrailerCouplingType().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.HeadlightsOriginalKey = this.ReadXmlElement(xmlvehicle, "headlightsOC/text()");
            foreach (var key in this.HeadlightsOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.HeadlightTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetHeadlightType().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.AirbagsOriginalKey = this.ReadXmlElement(xmlvehicle, "airBagOC/text()");
            foreach (var key in this.AirbagsOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.Airbags, LibDataCenter.Instance.InstanceFeatureLookUp().GetAirbags().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.BendinglightsTypeOriginalKey = this.ReadXmlElement(xmlvehicle, "bendingLightOC/text()");
            foreach (var key in this.BendinglightsTypeOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.BendingLightsTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetBendingLightTypes().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.ClimatisationOriginalKey = this.ReadXmlElement(xmlvehicle, "cliatisationOC/text()");
            foreach (var key in this.ClimatisationOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.Climatisations, LibDataCenter.Instance.InstanceFeatureLookUp().GetClimatisations().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.DoorsOriginalKey = this.ReadXmlElement(xmlvehicle, "doorscountOC/text()");
            foreach (var key in this.DoorsOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.Doorcounts, LibDataCenter.Instance.InstanceFeatureLookUp().GetDoorCounts().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.EmissionClassOriginalKey = this.ReadXmlElement(xmlvehicle, "emissionClassOC/text()");
            foreach (var key in this.EmissionClassOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.EmissionClasses, LibDataCenter.Instance.InstanceFeatureLookUp().GetEmissionClasses().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.EnvironmentalStickerOriginalKey = this.ReadXmlElement(xmlvehicle, "enviromentalStickerOC/text()");
            foreach (var key in this.EnvironmentalStickerOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.EmissionStickers, LibDataCenter.Instance.InstanceFeatureLookUp().GetEnviSticker().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.SlidingDoorOriginalKey = this.ReadXmlElement(xmlvehicle, "slidingDoorOC/text()");
            foreach (var key in this.SlidingDoorOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.SlidingDoorTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetSlidingDoor().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            // A missing seat count gives 0, not the -1 the default constructor uses.
            this.SeatCount = this.ReadAndParseXMLElementToInt(xmlvehicle, "seatCount/text()", 0);
            this.BatteryOriginalKey = this.ReadXmlElement(xmlvehicle, "batteryOC/text()");
            foreach (var key in this.BatteryOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.Batteries, LibDataCenter.Instance.InstanceFeatureLookUp().GetBattery().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            // A missing capacity gives 0 rather than null.
            this.BatteryCapacity = this.ReadAndParseXMLElementToInt(xmlvehicle, "batteryCapacity/text()", 0);
            this.RadioOriginalKey = this.ReadXmlElement(xmlvehicle, "radioOC/text()");
            foreach (var key in this.RadioOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.RadioTypes, LibDataCenter.Instance.InstanceFeatureLookUp().GetRadioTypes().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.BreakdownServiceOriginalKey = this.ReadXmlElement(xmlvehicle, "breakdownServiceOC/text()");
            foreach (var key in this.BreakdownServiceOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.BreakdownServices, LibDataCenter.Instance.InstanceFeatureLookUp().GetBreakdownService().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.GearOriginalKey = this.ReadXmlElement(xmlvehicle, "gearOC/text()");

            foreach (var key in this.GearOriginalKey.Split(',').ToList())
            {
                this.AddFeatureFromKey(MobileLookupEnum.Gears, LibDataCenter.Instance.InstanceFeatureLookUp().GetGears().FirstOrDefault(x => x.FeatureOnMarkets.ContainsKey(key.Trim())));
            }

            this.UsedCarSealOriginalKey = this.ReadXmlElement(xmlvehicle, "usedSealOC/text()");

            // Each image URL goes to picturelist and, at the same position, to picture_dict_list
            // as its size variants.
            XmlNodeList node = xmlvehicle.SelectNodes("imageList/image/text()");
            if (node != null && node.Count > 0)
            {
                foreach (XmlNode selnode in node)
                {
                    this.picturelist.Add(selnode.Value);
                    this.AddImageToPictureDictionary(selnode.Value);
                }
            }

            this.freitext_info = this.ReadXmlElement(xmlvehicle, "freitext/text()");

            this.Highlight1 = this.ReadXmlElement(xmlvehicle, "highlight1/text()");
            this.Highlight2 = this.ReadXmlElement(xmlvehicle, "highlight2/text()");
            this.Highlight3 = this.ReadXmlElement(xmlvehicle, "highlight3/text()");

            // The Seller is built only when a "seller" element exists. The paths read from the
            // first such element, and missing sub-elements give "" or 0.
            XmlNodeList sellerList = xmlvehicle.SelectNodes("seller");
            if (sellerList != null && sellerList.Count > 0)
            {
                Seller seller = new Seller
                {
                    Name = this.ReadXmlElement(xmlvehicle, "seller/sellerName/text()"),
                    Street = this.ReadXmlElement(xmlvehicle, "seller/sellerStreet/text()"),
                    CustomerId = this.ReadAndParseXMLElementToInt(xmlvehicle, "seller/sellerCustomerID/text()", 0),
                    MobileDealerHomepageURL = this.ReadXmlElement(xmlvehicle, "seller/sellerHomepage/text()"),
                };

                this.SellerInfo = seller;
            }


            #endregion Fahrzeug selbst

            #region Anbieter Angaben

            //Anbieter
            this.haendler_privat = this.ReadXmlElement(xmlvehicle, "inseratsType/text()");
            // These assignments go through the properties, so handlers attached before the load
            // receive PhoneNumberIsSet and DistanceIsSet.
            this.telefon = this.ReadXmlElement(xmlvehicle, "telefon/text()");
            this.telefax = this.ReadXmlElement(xmlvehicle, "telefax/text()");
            this.entfernung = this.ReadXmlElement(xmlvehicle, "distance/text()");
            this.ort = this.ReadXmlElement(xmlvehicle, "town/text()");
            this.zip = this.ReadXmlElement(xmlvehicle, "zip/text()");
            this.CountryAndZip = this.ReadXmlElement(xmlvehicle, "townZipCombined/text()");
            this.anbieter_html = this.ReadXmlElement(xmlvehicle, "sellerHtml/text()");
            this.anbieter_mail = this.ReadXmlElement(xmlvehicle, "sellerMail/text()");
            this.Called = this.ReadAndParseXMLElementToBool(xmlvehicle, "called/text()", false);
            this.ContactFormSend = this.ReadAndParseXMLElementToBool(xmlvehicle, "sendContactForm/text()", false);
            // When the flag is false, ContactFormSendDate keeps its existing value
            // (DateTime.MinValue on a new object).
            if (this.ContactFormSend == true)
            {
                this.ContactFormSendDate = Convert.ToDateTime(this.ReadXmlElement(xmlvehicle, "sendContactFormDate/text()"));
            }

            #endregion Anbieter Angaben

            #region Filert.NET spezifische

            this.foundFromFilter = this.ReadAndParseXMLElementToInt(xmlvehicle, "filter/foundFromFilter/text()", 0);
            // A missing colour parses as 0, which is fully transparent black, not the White or
            // Black the default constructor sets.
            this.FoundFromFilterColor = Color.FromArgb(this.ReadAndParseXMLElementToInt(xmlvehicle, "filter/filterColor/text()", 0));
            this.FoundFromFilterSound = this.ReadXmlElement(xmlvehicle, "filter/filterSound/text()");
            this.Seen = this.ReadAndParseXMLElementToBool(xmlvehicle, "filter/seen/text()", false);
            this.SeenColor = Color.FromArgb(this.ReadAndParseXMLElementToInt(xmlvehicle, "filter/seenColor/text()", 0));

            #endregion Filert.NET spezifische

            // Returns true on every normal completion. Failures surface only as exceptions.
            return true;
        }

        private void AddImageToPictureDictionary(string value)
        {
            // Builds five size variants of one URL by replacing "mo-640.jpg". Example:
            // "...?rule=mo-640.jpg" maps key 1 to "mo-80", 2 to "mo-200", 3 to "mo-240", 4 to
            // "mo-360" and 5 to the original. A URL without that text gives five identical
            // entries.
            Dictionary<int, string> imageEntry = new Dictionary<int, string>();
            imageEntry.Add(1, value.Replace("mo-640.jpg", "mo-80.jpg"));
            imageEntry.Add(2, value.Replace("mo-640.jpg", "mo-200.jpg"));
            imageEntry.Add(3, value.Replace("mo-640.jpg", "mo-240.jpg"));
            imageEntry.Add(4, value.Replace("mo-640.jpg", "mo-360.jpg"));
            imageEntry.Add(5, value.Replace("mo-640.jpg", "mo-640.jpg"));

            this.picture_dict_list.Add(imageEntry);
        }

        private void AddFeatureFromKey(MobileLookupEnum lookupEnum, FeatureWrapper foundItem)
        {
            // Ignores a null item, so callers can pass a FirstOrDefault result directly. It
            // creates the category list on first use and skips an item the list already contains,
            // according to FeatureWrapper's equality.
            if (foundItem != null)
            {
                if (this.Features.ContainsKey(lookupEnum))
                {
                    if (!this.Features[lookupEnum].Contains(foundItem))
                    {
                        this.Features[lookupEnum].Add(foundItem);
                    }
                }
                else
                {
                    this.Features.Add(lookupEnum, new List<FeatureWrapper> { foundItem });
                }
            }
        }
    }
}
