#pragma warning disable 1591

using Carbon.MIB6AdService;

namespace Carbon.MIB6SearchService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearch", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge")]
        public Header Header;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchParameters SearchParameter;
        
        public GetSearchRequest() {
        }
        
        public GetSearchRequest(Header Header, SearchParameters SearchParameter) {
            this.Header = Header;
            this.SearchParameter = SearchParameter;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchResponse", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchResults GetSearchResult;
        
        public GetSearchResponse() {
        }
        
        public GetSearchResponse(SearchResults GetSearchResult) {
            this.GetSearchResult = GetSearchResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchReduced", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchReducedRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge")]
        public Header Header;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchParameters SearchParameter;
        
        public GetSearchReducedRequest() {
        }
        
        public GetSearchReducedRequest(Header Header, SearchParameters SearchParameter) {
            this.Header = Header;
            this.SearchParameter = SearchParameter;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchReducedResponse", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchReducedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchResults GetSearchReducedResult;
        
        public GetSearchReducedResponse() {
        }
        
        public GetSearchReducedResponse(SearchResults GetSearchReducedResult) {
            this.GetSearchReducedResult = GetSearchReducedResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCount", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCountRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge")]
        public Header Header;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchParameters SearchParameter;
        
        public GetSearchCountRequest() {
        }
        
        public GetSearchCountRequest(Header Header, SearchParameters SearchParameter) {
            this.Header = Header;
            this.SearchParameter = SearchParameter;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCountResponse", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCountResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchResults GetSearchCountResult;
        
        public GetSearchCountResponse() {
        }
        
        public GetSearchCountResponse(SearchResults GetSearchCountResult) {
            this.GetSearchCountResult = GetSearchCountResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCountDetailed", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCountDetailedRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge")]
        public Header Header;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchParameters SearchParameter;
        
        public GetSearchCountDetailedRequest() {
        }
        
        public GetSearchCountDetailedRequest(Header Header, SearchParameters SearchParameter) {
            this.Header = Header;
            this.SearchParameter = SearchParameter;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCountDetailedResponse", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCountDetailedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchResults GetSearchCountDetailedResult;
        
        public GetSearchCountDetailedResponse() {
        }
        
        public GetSearchCountDetailedResponse(SearchResults GetSearchCountDetailedResult) {
            this.GetSearchCountDetailedResult = GetSearchCountDetailedResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCustomerStock", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCustomerStockRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge")]
        public Header Header;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchParameters SearchParameter;
        
        public GetSearchCustomerStockRequest() {
        }
        
        public GetSearchCustomerStockRequest(Header Header, SearchParameters SearchParameter) {
            this.Header = Header;
            this.SearchParameter = SearchParameter;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSearchCustomerStockResponse", WrapperNamespace="http://www.ixnenia.de/MobileInterfaceBridge", IsWrapped=true)]
    public class GetSearchCustomerStockResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ixnenia.de/MobileInterfaceBridge", Order=0)]
        public SearchResults GetSearchCustomerStockResult;
        
        public GetSearchCustomerStockResponse() {
        }
        
        public GetSearchCustomerStockResponse(SearchResults GetSearchCustomerStockResult) {
            this.GetSearchCustomerStockResult = GetSearchCustomerStockResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchServiceSoapClient : System.ServiceModel.ClientBase<Carbon.MIB6SearchService.SearchServiceSoap>, Carbon.MIB6SearchService.SearchServiceSoap {
        
        public SearchServiceSoapClient() {
        }
        
        public SearchServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SearchServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Carbon.MIB6SearchService.GetSearchResponse Carbon.MIB6SearchService.SearchServiceSoap.GetSearch(Carbon.MIB6SearchService.GetSearchRequest request) {
            return base.Channel.GetSearch(request);
        }
        
        public Carbon.MIB6SearchService.SearchResults GetSearch(Header Header, Carbon.MIB6SearchService.SearchParameters SearchParameter) {
            Carbon.MIB6SearchService.GetSearchRequest inValue = new Carbon.MIB6SearchService.GetSearchRequest();
            inValue.Header = Header;
            inValue.SearchParameter = SearchParameter;
            Carbon.MIB6SearchService.GetSearchResponse retVal = ((Carbon.MIB6SearchService.SearchServiceSoap)(this)).GetSearch(inValue);
            return retVal.GetSearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Carbon.MIB6SearchService.GetSearchReducedResponse Carbon.MIB6SearchService.SearchServiceSoap.GetSearchReduced(Carbon.MIB6SearchService.GetSearchReducedRequest request) {
            return base.Channel.GetSearchReduced(request);
        }
        
        public Carbon.MIB6SearchService.SearchResults GetSearchReduced(Header Header, Carbon.MIB6SearchService.SearchParameters SearchParameter) {
            Carbon.MIB6SearchService.GetSearchReducedRequest inValue = new Carbon.MIB6SearchService.GetSearchReducedRequest();
            inValue.Header = Header;
            inValue.SearchParameter = SearchParameter;
            Carbon.MIB6SearchService.GetSearchReducedResponse retVal = ((Carbon.MIB6SearchService.SearchServiceSoap)(this)).GetSearchReduced(inValue);
            return retVal.GetSearchReducedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Carbon.MIB6SearchService.GetSearchCountResponse Carbon.MIB6SearchService.SearchServiceSoap.GetSearchCount(Carbon.MIB6SearchService.GetSearchCountRequest request) {
            return base.Channel.GetSearchCount(request);
        }
        
        public Carbon.MIB6SearchService.SearchResults GetSearchCount(Header Header, Carbon.MIB6SearchService.SearchParameters SearchParameter) {
            Carbon.MIB6SearchService.GetSearchCountRequest inValue = new Carbon.MIB6SearchService.GetSearchCountRequest();
            inValue.Header = Header;
            inValue.SearchParameter = SearchParameter;
            Carbon.MIB6SearchService.GetSearchCountResponse retVal = ((Carbon.MIB6SearchService.SearchServiceSoap)(this)).GetSearchCount(inValue);
            return retVal.GetSearchCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Carbon.MIB6SearchService.GetSearchCountDetailedResponse Carbon.MIB6SearchService.SearchServiceSoap.GetSearchCountDetailed(Carbon.MIB6SearchService.GetSearchCountDetailedRequest request) {
            return base.Channel.GetSearchCountDetailed(request);
        }
        
        public Carbon.MIB6SearchService.SearchResults GetSearchCountDetailed(Header Header, Carbon.MIB6SearchService.SearchParameters SearchParameter) {
            Carbon.MIB6SearchService.GetSearchCountDetailedRequest inValue = new Carbon.MIB6SearchService.GetSearchCountDetailedRequest();
            inValue.Header = Header;
            inValue.SearchParameter = SearchParameter;
            Carbon.MIB6SearchService.GetSearchCountDetailedResponse retVal = ((Carbon.MIB6SearchService.SearchServiceSoap)(this)).GetSearchCountDetailed(inValue);
            return retVal.GetSearchCountDetailedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Carbon.MIB6SearchService.GetSearchCustomerStockResponse Carbon.MIB6SearchService.SearchServiceSoap.GetSearchCustomerStock(Carbon.MIB6SearchService.GetSearchCustomerStockRequest request) {
            return base.Channel.GetSearchCustomerStock(request);
        }
        
        public Carbon.MIB6SearchService.SearchResults GetSearchCustomerStock(Header Header, Carbon.MIB6SearchService.SearchParameters SearchParameter) {
            Carbon.MIB6SearchService.GetSearchCustomerStockRequest inValue = new Carbon.MIB6SearchService.GetSearchCustomerStockRequest();
            inValue.Header = Header;
            inValue.SearchParameter = SearchParameter;
            Carbon.MIB6SearchService.GetSearchCustomerStockResponse retVal = ((Carbon.MIB6SearchService.SearchServiceSoap)(this)).GetSearchCustomerStock(inValue);
            return retVal.GetSearchCustomerStockResult;
        }
    }
}
#pragma warning restore 1591
