using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Carbon.DataModel;
using Carbon.Enums;
using Carbon.Helpers;
using Carbon.LibraryDataCenter;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Base.Parser
{
    /// <summary>
    /// Reads the chunks of one spider answer. A "Vehicle" element is one vehicle; the "Header"
    /// element, sent last, carries the attributes ErrorCode, ExecutionTime, LastDbId and APIDelay.
    /// One header object collects the whole answer until ResetForNextXML.
    /// </summary>
    public abstract class SpiderExchangeParserBase
    {
        private SpiderResponseHeader header = new SpiderResponseHeader();

        public void ResetForNextXML()
        {
            header = new SpiderResponseHeader();
        }

        public SpiderExchangeParserResult Parse(string buffer, Action<CarContainer> foundVehicle)
        {
            var result = new SpiderExchangeParserResult();
            CarContainer vehicle = null;

            try
            {
                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(buffer);
                XmlElement element = document.DocumentElement;

                if (element.Name == "Header")
                {
                    header.ErrorCode = ReadInt(element, "ErrorCode");
                    header.LastDbId = ReadInt(element, "LastDbId") ?? 0;
                    header.APIDelay = ReadInt(element, "APIDelay") ?? header.APIDelay;
                    header.ExecutionTime = element.GetAttribute("ExecutionTime");
                }
                else if (element.Name == "Vehicle")
                {
                    vehicle = ParseVehicle(element);

                    if (vehicle == null)
                        return result;

                    header.VehicleCount++;
                }
                else
                {
                    return result;
                }

                result.ExchangeHeader = header;
                result.IsValid = true;
            }
            catch (Exception)
            {
                // A chunk that cannot be read (broken XML, unreadable values) is invalid.
                return result;
            }

            if (vehicle != null)
                foundVehicle(vehicle);

            return result;
        }

        /// <summary>
        /// Reads the X-Server header of the HTTP answer: "requestCount;connectionCount".
        /// </summary>
        public SpiderExchangeParserHeaderResult ParseXServerHeader(string value)
        {
            var result = new SpiderExchangeParserHeaderResult();
            string[] parts = value.Split(';');
            int requestCount, connectionCount;

            if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out requestCount) && int.TryParse(parts[1].Trim(), out connectionCount))
            {
                result.RequestCount = requestCount;
                result.ConnectionCount = connectionCount;
                result.IsValid = true;
            }

            return result;
        }

        /// <summary>
        /// Turns a vehicle element into a vehicle, or null if it holds none. The default reads the
        /// vehicle XML fragment of CarContainer.
        /// </summary>
        protected virtual CarContainer ParseVehicle(XmlElement element)
        {
            var vehicle = new CarContainer();
            return vehicle.LoadXmlVehicleElement(element) ? vehicle : null;
        }

        /// <summary>
        /// Reads a market's vehicle element: attributes dbId, id and url; child elements make and
        /// model (attribute key), color (attributes name, metallic), vehicleclass, category, price, mileage, power, firstRegistration
        /// (MM/yyyy), zip, city, seller (the type; attributes name, street, customerId), phone, description, and the market's feature keys, each
        /// given to its FeatureWrapperParser setter with keyMarket (see FeatureSetters). A vehicle
        /// without an id is none.
        /// </summary>
        protected CarContainer ReadMarketVehicle(XmlElement element, VehicleMarket market, VehicleMarket keyMarket)
        {
            if (string.IsNullOrEmpty(element.GetAttribute("id")))
                return null;

            var vehicle = new CarContainer
            {
                Market = market,
                Origin = VehicleOrigin.Spider,
                Source = market + "-Spider",
                FoundDate = DateTime.Now,
                DbId = ReadInt(element, "dbId") ?? 0,
                carid = element.GetAttribute("id"),
                carurl = element.GetAttribute("url"),
                Class = EnumConverter.ToVehicleClass(Text(element, "vehicleclass")),
                Price = ParseHelper.ParseToNullableInt(Text(element, "price")) ?? 0,
                Mileage = ParseHelper.ParseToNullableInt(Text(element, "mileage")) ?? 0,
                Power = ParseHelper.ParseToNullableInt(Text(element, "power")) ?? 0,
                FirstRegistration = Text(element, "firstRegistration"),
                zip = Text(element, "zip"),
                ort = Text(element, "city"),
                haendler_privat = Text(element, "seller"),
                telefon = Text(element, "phone"),
                freitext_info = Text(element, "description"),
            };

            XmlElement seller = element["seller"];
            if (seller != null && seller.HasAttribute("name"))
                vehicle.SellerInfo = new Seller { Name = seller.GetAttribute("name"), Street = seller.GetAttribute("street"), CustomerId = ReadInt(seller, "customerId") ?? 0 };

            DateTime firstRegistration;
            if (DateTime.TryParseExact(vehicle.FirstRegistration, "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out firstRegistration))
                vehicle.FirstRegistrationDate = firstRegistration;

            // Make and model: by the market's key (as the merged lookup knows it), else the text.
            vehicle.MarkeOriginalKey = (element["make"] != null) ? element["make"].GetAttribute("key") : string.Empty;
            vehicle.MakeObj = LibDataCenter.Instance.InstanceMergedLookupLib().GetMakes().FirstOrDefault(x => x.MMesaKey == vehicle.MarkeOriginalKey || x.AsApiKey == vehicle.MarkeOriginalKey);
            vehicle.Marke = vehicle.MakeObj != null ? vehicle.MakeObj.DisplayValue : Text(element, "make");
            vehicle.ModellOriginalKey = (element["model"] != null) ? element["model"].GetAttribute("key") : string.Empty;
            vehicle.ModelObj = vehicle.MakeObj?.GetModels().SelectMany(x => x.GetModels()).FirstOrDefault(x => x.MMesaKey == vehicle.ModellOriginalKey || x.AsApiKey == vehicle.ModellOriginalKey);
            vehicle.Modell = vehicle.ModelObj != null ? vehicle.ModelObj.DisplayValue : Text(element, "model");
            vehicle.marke_modell = (vehicle.Marke + " " + vehicle.Modell).Trim();

            // The colour's name and metallic flag come first: SetExteriorColour adds "-metallic" to the name.
            vehicle.IsMetallic = element["color"] != null && element["color"].GetAttribute("metallic") == "true";
            vehicle.colorExterior = element["color"] != null ? element["color"].GetAttribute("name") : string.Empty;
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                Action<VehicleMarket, CarContainer, string> setter;
                if (FeatureSetters.TryGetValue(child.Name, out setter))
                    setter(keyMarket, vehicle, child.InnerText);
            }
            vehicle.FeaturesCSVOriginalKey = Text(element, "features");

            return vehicle;
        }

        /// <summary>
        /// The feature elements of a market's vehicle and their setters; an element may come more
        /// than once, "features" and "radio" hold comma separated keys.
        /// </summary>
        private static readonly Dictionary<string, Action<VehicleMarket, CarContainer, string>> FeatureSetters = new Dictionary<string, Action<VehicleMarket, CarContainer, string>>
        {
            { "category", FeatureWrapperParser.SetCategory },
            { "fuel", FeatureWrapperParser.SetFuel },
            { "gear", FeatureWrapperParser.SetGear },
            { "color", FeatureWrapperParser.SetExteriorColour },
            { "interior", FeatureWrapperParser.SetInterior },
            { "emissionClass", FeatureWrapperParser.SetEmissionClass },
            { "emissionSticker", FeatureWrapperParser.SetEnviSticker },
            { "doors", FeatureWrapperParser.SetDoorCount },
            { "climatisation", FeatureWrapperParser.SetClimatisation },
            { "airbag", FeatureWrapperParser.SetAirbags },
            { "hydraulicInstallation", FeatureWrapperParser.SetHydraulicInstallation },
            { "parkingAssistant", FeatureWrapperParser.SetParkingAssistant },
            { "speedControl", FeatureWrapperParser.SetSpeedControls },
            { "radio", FeatureWrapperParser.SetRadio },
            { "daytimeRunningLamp", FeatureWrapperParser.SetDaytimeRunningLamps },
            { "slidingDoor", FeatureWrapperParser.SetSlidingDoor },
            { "headlight", FeatureWrapperParser.SetHeadlightType },
            { "bendingLight", FeatureWrapperParser.SetBendingLightTypes },
            { "trailerCoupling", FeatureWrapperParser.SetTrailerCoulingType },
            { "breakdownService", FeatureWrapperParser.SetBreakdownService },
            { "battery", FeatureWrapperParser.SetBattery },
            { "drivingCab", FeatureWrapperParser.SetDrivingCabs },
            { "drivingMode", FeatureWrapperParser.SetDrivingModes },
            { "wheelFormula", FeatureWrapperParser.SetWheelFormula },
            { "condition", FeatureWrapperParser.SetConditions },
            { "usage", FeatureWrapperParser.SetConditions },
            { "features", (market, vehicle, keys) => FeatureWrapperParser.SetEquipment(market, vehicle, keys) },
        };

        private static string Text(XmlElement element, string name)
        {
            return element[name] != null ? element[name].InnerText.Trim() : string.Empty;
        }

        private static int? ReadInt(XmlElement element, string attribute)
        {
            int value;
            return int.TryParse(element.GetAttribute(attribute), out value) ? value : (int?)null;
        }
    }

    public class SpiderExchangeParserResult
    {
        public bool IsValid { get; set; }

        public SpiderResponseHeader ExchangeHeader { get; set; }
    }

    public class SpiderExchangeParserHeaderResult
    {
        public bool IsValid { get; set; }
        public int RequestCount { get; set; }
        public int ConnectionCount { get; set; }
    }
}
