using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace Carbon.MIB6AdService {

	// The parts of the ad service reference that Reference.cs uses and does not hold: its two
	// enumerations, the service contract and the client (the operation the program calls only).

	[XmlType(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
	public enum BridgeExceptionType {
		None,
		ClientUnknown,
		AdNotFound,
		ServerError,
	}

	[XmlType(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
	public enum AdDestinationTypes {
		Mobile,
	}

	[ServiceContract(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", ConfigurationName = "MIB6AdService.AdServiceSoap")]
	public interface AdServiceSoap {

		[OperationContract(Action = "http://www.ixnenia.de/MobileInterfaceBridge/GetAdReduced", ReplyAction = "*")]
		[XmlSerializerFormat(SupportFaults = true)]
		GetAdReducedResponse GetAdReduced(GetAdReducedRequest request);
	}

	public class AdServiceSoapClient : ClientBase<AdServiceSoap>, AdServiceSoap {

		public AdServiceSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
		}

		GetAdReducedResponse AdServiceSoap.GetAdReduced(GetAdReducedRequest request) {
			return Channel.GetAdReduced(request);
		}

		public AdResults[] GetAdReduced(Header Header, AdParameters AdParameter) {
			return ((AdServiceSoap)this).GetAdReduced(new GetAdReducedRequest(Header, AdParameter)).GetAdReducedResult;
		}
	}
}
