// Stand-in for the maker's MobileInterfaceBridge ad service (SOAP 1.1 over HTTP, namespace
// http://www.ixnenia.de/MobileInterfaceBridge), operation GetAdReduced on any path. For each key
// of the request's AdParameter it answers one AdResults: for an <Ad Key="..."> of its data file the
// ReturnedBuffer is the reduced ad <ad key=".."><images><image url=".."/>..</images><phone>..</phone></ad>
// built from that entry (code 200); an unknown key gives ExceptionType AdNotFound (404), an empty
// ClientID in the SOAP header ClientUnknown (401) for every key. Any other operation is a SOAP fault.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Carbon.StandIns
{
	public class InterfaceBridgeServer : HttpStandIn
	{
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace Mib = "http://www.ixnenia.de/MobileInterfaceBridge";
		private readonly string dataFile;

		public InterfaceBridgeServer(int port, string dataFile = null)
		{
			this.dataFile = dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "bridge.xml");
			Start("bridge", port);
		}

		protected override void Answer(HttpListenerContext context)
		{
			XDocument request = XDocument.Load(context.Request.InputStream);
			XElement operation = request.Root.Element(Soap + "Body").Elements().First();
			XElement body;
			int status = 200;
			if (operation.Name == Mib + "GetAdReduced")
			{
				// Mono's WCF client writes the header with its field names (clientIDField), .NET's as ClientID.
				string clientId = (string)request.Root.Element(Soap + "Header")?.Descendants().FirstOrDefault(x => x.Name.LocalName == "ClientID" || x.Name.LocalName == "clientIDField") ?? string.Empty;
				XElement ads = XDocument.Load(dataFile).Root;
				body = new XElement(Mib + "GetAdReducedResponse", new XElement(Mib + "GetAdReducedResult",
					operation.Descendants(Mib + "Keys").Elements().Select(key => Result(key.Value, clientId, ads))));
			}
			else
			{
				status = 500;
				body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unbekannte Operation " + operation.Name.LocalName));
			}
			byte[] answer = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body))).ToString(SaveOptions.DisableFormatting));
			Write(context, status, "text/xml; charset=utf-8", answer);
		}

		private static XElement Result(string key, string clientId, XElement ads)
		{
			XElement ad = ads.Elements("Ad").FirstOrDefault(x => (string)x.Attribute("Key") == key);
			string buffer = string.Empty, exception = "None";
			int code = 200;
			if (clientId.Length == 0)
			{
				code = 401;
				exception = "ClientUnknown";
			}
			else if (ad == null)
			{
				code = 404;
				exception = "AdNotFound";
			}
			else
			{
				buffer = new XElement("ad", new XAttribute("key", key),
					new XElement("images", ad.Elements("Image").Select(x => new XElement("image", new XAttribute("url", x.Value)))),
					new XElement("phone", (string)ad.Element("Phone") ?? string.Empty)).ToString(SaveOptions.DisableFormatting);
			}
			return new XElement(Mib + "AdResults",
				new XElement(Mib + "Key", key),
				new XElement(Mib + "ReturnedHttpCode", code),
				new XElement(Mib + "OriginalHttpCode", code),
				new XElement(Mib + "ReturnedBuffer", buffer),
				new XElement(Mib + "ExceptionMessage", exception == "None" ? string.Empty : "Anzeige " + key + ": " + exception),
				new XElement(Mib + "ExceptionType", exception));
		}
	}
}
