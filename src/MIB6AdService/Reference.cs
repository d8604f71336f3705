using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using Carbon.MIB6AdService;

namespace Carbon.MIB6AdService {

	[GeneratedCode("System.Xml", "4.8.3761.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
	public class Header : INotifyPropertyChanged {
		private string clientIDField;
		private string clientKeyField;
		private string clientTokenField;
		private string clientVField;
		private System.Xml.XmlAttribute[] anyAttrField;

		[XmlElement(Order = 0)]
		public string ClientID {
			get {
				return clientIDField;
			}
			set {
				clientIDField = value;
				RaisePropertyChanged("ClientID");
			}
		}

		[XmlElement(Order = 1)]
		public string ClientKey {
			get {
				return clientKeyField;
			}
			set {
				clientKeyField = value;
				RaisePropertyChanged("ClientKey");
			}
		}

		[XmlElement(Order = 2)]
		public string ClientToken {
			get {
				return clientTokenField;
			}
			set {
				clientTokenField = value;
				RaisePropertyChanged("ClientToken");
			}
		}

		[XmlElement(Order = 3)]
		public string ClientV {
			get {
				return clientVField;
			}
			set {
				clientVField = value;
				RaisePropertyChanged("ClientV");
			}
		}

		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr {
			get {
				return anyAttrField;
			}
			set {
				anyAttrField = value;
				RaisePropertyChanged("AnyAttr");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			var propertyChanged = PropertyChanged;
			if (propertyChanged != null) {
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.Xml", "4.8.3761.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
	public class AdResults : INotifyPropertyChanged {
		private string keyField;
		private int returnedHttpCodeField;
		private int originalHttpCodeField;
		private string locationField;
		private string returnedBufferField;
		private string originalBufferField;
		private string exceptionMessageField;
		private BridgeExceptionType exceptionTypeField;
		private string searchStringField;
		private string executionTimeField;
		private string executionDebugField;

		public AdResults() {
			this.keyField = "";
			this.returnedHttpCodeField = 0;
			this.originalHttpCodeField = 0;
			this.locationField = "";
			this.returnedBufferField = "";
			this.exceptionMessageField = "";
			this.exceptionTypeField = BridgeExceptionType.None;
			this.searchStringField = "";
			this.executionTimeField = "";
			this.executionDebugField = "";
		}

		[XmlElement(Order = 0)]
		[DefaultValue("")]
		public string Key {
			get {
				return this.keyField;
			}
			set {
				this.keyField = value;
				this.RaisePropertyChanged("Key");
			}
		}

		[XmlElement(Order = 1)]
		[DefaultValue(0)]
		public int ReturnedHttpCode {
			get {
				return this.returnedHttpCodeField;
			}
			set {
				this.returnedHttpCodeField = value;
				this.RaisePropertyChanged("ReturnedHttpCode");
			}
		}

		[XmlElement(Order = 2)]
		[DefaultValue(0)]
		public int OriginalHttpCode {
			get {
				return this.originalHttpCodeField;
			}
			set {
				this.originalHttpCodeField = value;
				this.RaisePropertyChanged("OriginalHttpCode");
			}
		}

		[XmlElement(Order = 3)]
		[DefaultValue("")]
		public string Location {
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
				this.RaisePropertyChanged("Location");
			}
		}

		[XmlElement(Order = 4)]
		[DefaultValue("")]
		public string ReturnedBuffer {
			get {
				return this.returnedBufferField;
			}
			set {
				this.returnedBufferField = value;
				this.RaisePropertyChanged("ReturnedBuffer");
			}
		}

		[XmlElement(Order = 5)]
		public string OriginalBuffer {
			get {
				return this.originalBufferField;
			}
			set {
				this.originalBufferField = value;
				this.RaisePropertyChanged("OriginalBuffer");
			}
		}

		[XmlElement(Order = 6)]
		[DefaultValue("")]
		public string ExceptionMessage {
			get {
				return this.exceptionMessageField;
			}
			set {
				this.exceptionMessageField = value;
				this.RaisePropertyChanged("ExceptionMessage");
			}
		}

		[XmlElement(Order = 7)]
		[DefaultValue(BridgeExceptionType.None)]
		public BridgeExceptionType ExceptionType {
			get {
				return this.exceptionTypeField;
			}
			set {
				this.exceptionTypeField = value;
				this.RaisePropertyChanged("ExceptionType");
			}
		}

		[XmlElement(Order = 8)]
		[DefaultValue("")]
		public string SearchString {
			get {
				return this.searchStringField;
			}
			set {
				this.searchStringField = value;
				this.RaisePropertyChanged("SearchString");
			}
		}

		[XmlElement(Order = 9)]
		[DefaultValue("")]
		public string ExecutionTime {
			get {
				return this.executionTimeField;
			}
			set {
				this.executionTimeField = value;
				this.RaisePropertyChanged("ExecutionTime");
			}
		}

		[XmlElement(Order = 10)]
		[DefaultValue("")]
		public string ExecutionDebug {
			get {
				return this.executionDebugField;
			}
			set {
				this.executionDebugField = value;
				this.RaisePropertyChanged("ExecutionDebug");
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			var propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.Xml", "4.8.3761.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
	public class AdParameters : INotifyPropertyChanged {
		private AdDestinationTypes adDestinationField;
		private bool adDestinationFieldSpecified;
		private string[] keysField;

		[XmlElement(Order = 0)]
		public AdDestinationTypes AdDestination {
			get {
				return this.adDestinationField;
			}
			set {
				this.adDestinationField = value;
				this.RaisePropertyChanged("AdDestination");
			}
		}

		[XmlIgnore]
		public bool AdDestinationSpecified {
			get {
				return this.adDestinationFieldSpecified;
			}
			set {
				this.adDestinationFieldSpecified = value;
				this.RaisePropertyChanged("AdDestinationSpecified");
			}
		}

		[XmlArray(Order = 1)]
		public string[] Keys {
			get {
				return this.keysField;
			}
			set {
				this.keysField = value;
				this.RaisePropertyChanged("Keys");
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			var propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAd", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdRequest {

		[MessageHeader(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
		public Header Header;

		[MessageBodyMember(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdParameters AdParameter;

		public GetAdRequest() {
		}

		public GetAdRequest(Header Header, AdParameters AdParameter) {
			this.Header = Header;
			this.AdParameter = AdParameter;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdResponse", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdResponse {

		[MessageBodyMember(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdResults[] GetAdResult;

		public GetAdResponse() {
		}

		public GetAdResponse(AdResults[] GetAdResult) {
			this.GetAdResult = GetAdResult;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdImages", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdImagesRequest {

		[MessageHeaderAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
		public Header Header;

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdParameters AdParameter;

		public GetAdImagesRequest() {
		}

		public GetAdImagesRequest(Header Header, AdParameters AdParameter) {
			this.Header = Header;
			this.AdParameter = AdParameter;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdImagesResponse", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdImagesResponse {

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdResults[] GetAdImagesResult;

		public GetAdImagesResponse() {
		}

		public GetAdImagesResponse(AdResults[] GetAdImagesResult) {
			this.GetAdImagesResult = GetAdImagesResult;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdReduced", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdReducedRequest {

		[MessageHeaderAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
		public Header Header;

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdParameters AdParameter;

		public GetAdReducedRequest() {
		}

		public GetAdReducedRequest(Header Header, AdParameters AdParameter) {
			this.Header = Header;
			this.AdParameter = AdParameter;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdReducedResponse", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdReducedResponse {

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdResults[] GetAdReducedResult;

		public GetAdReducedResponse() {
		}

		public GetAdReducedResponse(AdResults[] GetAdReducedResult) {
			this.GetAdReducedResult = GetAdReducedResult;
		}
	}


	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdSeller", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdSellerRequest {

		[MessageHeaderAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
		public Header Header;

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdParameters AdParameter;

		public GetAdSellerRequest() {
		}

		public GetAdSellerRequest(Header Header, AdParameters AdParameter) {
			this.Header = Header;
			this.AdParameter = AdParameter;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdSellerResponse", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdSellerResponse {

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdResults[] GetAdSellerResult;

		public GetAdSellerResponse() {
		}

		public GetAdSellerResponse(AdResults[] GetAdSellerResult) {
			this.GetAdSellerResult = GetAdSellerResult;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdMinimal", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdMinimalRequest {

		[MessageHeaderAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge")]
		public Header Header;

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdParameters AdParameter;

		public GetAdMinimalRequest() {
		}

		public GetAdMinimalRequest(Header Header, AdParameters AdParameter) {
			this.Header = Header;
			this.AdParameter = AdParameter;
		}
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[MessageContract(WrapperName = "GetAdMinimalResponse", WrapperNamespace = "http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped = true)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class GetAdMinimalResponse {

		[MessageBodyMemberAttribute(Namespace = "http://www.ixnenia.de/MobileInterfaceBridge", Order = 0)]
		public AdResults[] GetAdMinimalResult;

		public GetAdMinimalResponse() {
		}

		public GetAdMinimalResponse(AdResults[] GetAdMinimalResult) {
			this.GetAdMinimalResult = GetAdMinimalResult;
		}
	}
}
