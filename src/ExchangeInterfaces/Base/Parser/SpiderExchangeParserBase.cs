using System;
using System.Xml;
using Carbon.DataModel;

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
