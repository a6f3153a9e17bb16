namespace MeltaRio.GeoService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BRAVEVIOSoap", Namespace="http://distcalc.example/GCWS")]
    public partial class BRAVEVIO : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback InvokeServiceOperationCompleted;

        private System.Threading.SendOrPostCallback InvokeServiceSeparateOperationCompleted;

        private System.Threading.SendOrPostCallback SearchAddressOperationCompleted;

        private System.Threading.SendOrPostCallback SearchAddressCodeOperationCompleted;

        private System.Threading.SendOrPostCallback CountLowerAddressByCodeOperationCompleted;

        private System.Threading.SendOrPostCallback EnumLowerAddressByCodeOperationCompleted;

        private System.Threading.SendOrPostCallback CreateFullAddressByCodeOperationCompleted;

        private System.Threading.SendOrPostCallback GetNearestAddressOperationCompleted;

        private System.Threading.SendOrPostCallback SearchZipOperationCompleted;

        private System.Threading.SendOrPostCallback CountAddressByZipOperationCompleted;

        private System.Threading.SendOrPostCallback EnumAddressByZipOperationCompleted;

        private System.Threading.SendOrPostCallback GetGCWSMessageOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        public BRAVEVIO() {
            this.Url = global::MeltaRio.Properties.Settings.Default.DcwsClientIxtador_GeoService_BRAVEVIO;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event InvokeServiceCompletedEventHandler InvokeServiceCompleted;
        
        public event InvokeServiceSeparateCompletedEventHandler InvokeServiceSeparateCompleted;
        
        public event SearchAddressCompletedEventHandler SearchAddressCompleted;
        
        public event SearchAddressCodeCompletedEventHandler SearchAddressCodeCompleted;
        
        public event CountLowerAddressByCodeCompletedEventHandler CountLowerAddressByCodeCompleted;
        
        public event EnumLowerAddressByCodeCompletedEventHandler EnumLowerAddressByCodeCompleted;
        
        public event CreateFullAddressByCodeCompletedEventHandler CreateFullAddressByCodeCompleted;
        
        public event GetNearestAddressCompletedEventHandler GetNearestAddressCompleted;
        
        public event SearchZipCompletedEventHandler SearchZipCompleted;
        
        public event CountAddressByZipCompletedEventHandler CountAddressByZipCompleted;
        
        public event EnumAddressByZipCompletedEventHandler EnumAddressByZipCompleted;
        
        public event GetGCWSMessageCompletedEventHandler GetGCWSMessageCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/InvokeService", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool InvokeService(ref GeoCommand GCWSGeoCommand) {
            object[] results = this.Invoke("InvokeService", new object[] {
                        GCWSGeoCommand});
            GCWSGeoCommand = ((GeoCommand)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void InvokeServiceAsync(GeoCommand GCWSGeoCommand) {
            this.InvokeServiceAsync(GCWSGeoCommand, null);
        }
        
        public void InvokeServiceAsync(GeoCommand GCWSGeoCommand, object userState) {
            if ((this.InvokeServiceOperationCompleted == null)) {
                this.InvokeServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeServiceOperationCompleted);
            }
            this.InvokeAsync("InvokeService", new object[] {
                        GCWSGeoCommand}, this.InvokeServiceOperationCompleted, userState);
        }
        
        private void OnInvokeServiceOperationCompleted(object arg) {
            if ((this.InvokeServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvokeServiceCompleted(this, new InvokeServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/InvokeServiceSeparate", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool InvokeServiceSeparate(string inCommand, Environ inEnviron, Param inParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] GeoItem[] inGeoItems, ref string outResultMessage, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref GeoItem[] outGeoItems, ref GeoInfo outGeoInfo) {
            object[] results = this.Invoke("InvokeServiceSeparate", new object[] {
                        inCommand,
                        inEnviron,
                        inParam,
                        inGeoItems,
                        outResultMessage,
                        outGeoItems,
                        outGeoInfo});
            outResultMessage = ((string)(results[1]));
            outGeoItems = ((GeoItem[])(results[2]));
            outGeoInfo = ((GeoInfo)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void InvokeServiceSeparateAsync(string inCommand, Environ inEnviron, Param inParam, GeoItem[] inGeoItems, string outResultMessage, GeoItem[] outGeoItems, GeoInfo outGeoInfo) {
            this.InvokeServiceSeparateAsync(inCommand, inEnviron, inParam, inGeoItems, outResultMessage, outGeoItems, outGeoInfo, null);
        }
        
        public void InvokeServiceSeparateAsync(string inCommand, Environ inEnviron, Param inParam, GeoItem[] inGeoItems, string outResultMessage, GeoItem[] outGeoItems, GeoInfo outGeoInfo, object userState) {
            if ((this.InvokeServiceSeparateOperationCompleted == null)) {
                this.InvokeServiceSeparateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeServiceSeparateOperationCompleted);
            }
            this.InvokeAsync("InvokeServiceSeparate", new object[] {
                        inCommand,
                        inEnviron,
                        inParam,
                        inGeoItems,
                        outResultMessage,
                        outGeoItems,
                        outGeoInfo}, this.InvokeServiceSeparateOperationCompleted, userState);
        }
        
        private void OnInvokeServiceSeparateOperationCompleted(object arg) {
            if ((this.InvokeServiceSeparateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvokeServiceSeparateCompleted(this, new InvokeServiceSeparateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/SearchAddress", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SearchAddress(Environ Environ, CommonParam Param, int SearchAddressLevel, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref SearchAddressItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("SearchAddress", new object[] {
                        Environ,
                        Param,
                        SearchAddressLevel,
                        Items,
                        GeoInfo});
            Items = ((SearchAddressItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void SearchAddressAsync(Environ Environ, CommonParam Param, int SearchAddressLevel, SearchAddressItem[] Items, GeoInfo GeoInfo) {
            this.SearchAddressAsync(Environ, Param, SearchAddressLevel, Items, GeoInfo, null);
        }
        
        public void SearchAddressAsync(Environ Environ, CommonParam Param, int SearchAddressLevel, SearchAddressItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.SearchAddressOperationCompleted == null)) {
                this.SearchAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchAddressOperationCompleted);
            }
            this.InvokeAsync("SearchAddress", new object[] {
                        Environ,
                        Param,
                        SearchAddressLevel,
                        Items,
                        GeoInfo}, this.SearchAddressOperationCompleted, userState);
        }
        
        private void OnSearchAddressOperationCompleted(object arg) {
            if ((this.SearchAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchAddressCompleted(this, new SearchAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/SearchAddressCode", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SearchAddressCode(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref SearchAddressCodeItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("SearchAddressCode", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo});
            Items = ((SearchAddressCodeItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void SearchAddressCodeAsync(Environ Environ, CommonParam Param, SearchAddressCodeItem[] Items, GeoInfo GeoInfo) {
            this.SearchAddressCodeAsync(Environ, Param, Items, GeoInfo, null);
        }
        
        public void SearchAddressCodeAsync(Environ Environ, CommonParam Param, SearchAddressCodeItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.SearchAddressCodeOperationCompleted == null)) {
                this.SearchAddressCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchAddressCodeOperationCompleted);
            }
            this.InvokeAsync("SearchAddressCode", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo}, this.SearchAddressCodeOperationCompleted, userState);
        }
        
        private void OnSearchAddressCodeOperationCompleted(object arg) {
            if ((this.SearchAddressCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchAddressCodeCompleted(this, new SearchAddressCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/CountLowerAddressByCode", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CountLowerAddressByCode(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlElementAttribute("SearchAddressCode")] string SearchAddressCode1, ref int Count, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("CountLowerAddressByCode", new object[] {
                        Environ,
                        Param,
                        SearchAddressCode1,
                        Count,
                        GeoInfo});
            Count = ((int)(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CountLowerAddressByCodeAsync(Environ Environ, CommonParam Param, string SearchAddressCode1, int Count, GeoInfo GeoInfo) {
            this.CountLowerAddressByCodeAsync(Environ, Param, SearchAddressCode1, Count, GeoInfo, null);
        }
        
        public void CountLowerAddressByCodeAsync(Environ Environ, CommonParam Param, string SearchAddressCode1, int Count, GeoInfo GeoInfo, object userState) {
            if ((this.CountLowerAddressByCodeOperationCompleted == null)) {
                this.CountLowerAddressByCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCountLowerAddressByCodeOperationCompleted);
            }
            this.InvokeAsync("CountLowerAddressByCode", new object[] {
                        Environ,
                        Param,
                        SearchAddressCode1,
                        Count,
                        GeoInfo}, this.CountLowerAddressByCodeOperationCompleted, userState);
        }
        
        private void OnCountLowerAddressByCodeOperationCompleted(object arg) {
            if ((this.CountLowerAddressByCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CountLowerAddressByCodeCompleted(this, new CountLowerAddressByCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/EnumLowerAddressByCode", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int EnumLowerAddressByCode(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlElementAttribute("SearchAddressCode")] string SearchAddressCode1, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref AddressItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("EnumLowerAddressByCode", new object[] {
                        Environ,
                        Param,
                        SearchAddressCode1,
                        Items,
                        GeoInfo});
            Items = ((AddressItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void EnumLowerAddressByCodeAsync(Environ Environ, CommonParam Param, string SearchAddressCode1, AddressItem[] Items, GeoInfo GeoInfo) {
            this.EnumLowerAddressByCodeAsync(Environ, Param, SearchAddressCode1, Items, GeoInfo, null);
        }
        
        public void EnumLowerAddressByCodeAsync(Environ Environ, CommonParam Param, string SearchAddressCode1, AddressItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.EnumLowerAddressByCodeOperationCompleted == null)) {
                this.EnumLowerAddressByCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumLowerAddressByCodeOperationCompleted);
            }
            this.InvokeAsync("EnumLowerAddressByCode", new object[] {
                        Environ,
                        Param,
                        SearchAddressCode1,
                        Items,
                        GeoInfo}, this.EnumLowerAddressByCodeOperationCompleted, userState);
        }
        
        private void OnEnumLowerAddressByCodeOperationCompleted(object arg) {
            if ((this.EnumLowerAddressByCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumLowerAddressByCodeCompleted(this, new EnumLowerAddressByCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/CreateFullAddressByCode", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateFullAddressByCode(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref CreateFullAddressByCodeItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("CreateFullAddressByCode", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo});
            Items = ((CreateFullAddressByCodeItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CreateFullAddressByCodeAsync(Environ Environ, CommonParam Param, CreateFullAddressByCodeItem[] Items, GeoInfo GeoInfo) {
            this.CreateFullAddressByCodeAsync(Environ, Param, Items, GeoInfo, null);
        }
        
        public void CreateFullAddressByCodeAsync(Environ Environ, CommonParam Param, CreateFullAddressByCodeItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.CreateFullAddressByCodeOperationCompleted == null)) {
                this.CreateFullAddressByCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateFullAddressByCodeOperationCompleted);
            }
            this.InvokeAsync("CreateFullAddressByCode", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo}, this.CreateFullAddressByCodeOperationCompleted, userState);
        }
        
        private void OnCreateFullAddressByCodeOperationCompleted(object arg) {
            if ((this.CreateFullAddressByCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateFullAddressByCodeCompleted(this, new CreateFullAddressByCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/GetNearestAddress", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNearestAddress(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref GetNearestAddressItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("GetNearestAddress", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo});
            Items = ((GetNearestAddressItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetNearestAddressAsync(Environ Environ, CommonParam Param, GetNearestAddressItem[] Items, GeoInfo GeoInfo) {
            this.GetNearestAddressAsync(Environ, Param, Items, GeoInfo, null);
        }
        
        public void GetNearestAddressAsync(Environ Environ, CommonParam Param, GetNearestAddressItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.GetNearestAddressOperationCompleted == null)) {
                this.GetNearestAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNearestAddressOperationCompleted);
            }
            this.InvokeAsync("GetNearestAddress", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo}, this.GetNearestAddressOperationCompleted, userState);
        }
        
        private void OnGetNearestAddressOperationCompleted(object arg) {
            if ((this.GetNearestAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNearestAddressCompleted(this, new GetNearestAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/SearchZip", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SearchZip(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref SearchZipItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("SearchZip", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo});
            Items = ((SearchZipItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void SearchZipAsync(Environ Environ, CommonParam Param, SearchZipItem[] Items, GeoInfo GeoInfo) {
            this.SearchZipAsync(Environ, Param, Items, GeoInfo, null);
        }
        
        public void SearchZipAsync(Environ Environ, CommonParam Param, SearchZipItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.SearchZipOperationCompleted == null)) {
                this.SearchZipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchZipOperationCompleted);
            }
            this.InvokeAsync("SearchZip", new object[] {
                        Environ,
                        Param,
                        Items,
                        GeoInfo}, this.SearchZipOperationCompleted, userState);
        }
        
        private void OnSearchZipOperationCompleted(object arg) {
            if ((this.SearchZipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchZipCompleted(this, new SearchZipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/CountAddressByZip", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CountAddressByZip(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlElementAttribute("SearchZip")] string SearchZip1, ref int Count, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("CountAddressByZip", new object[] {
                        Environ,
                        Param,
                        SearchZip1,
                        Count,
                        GeoInfo});
            Count = ((int)(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CountAddressByZipAsync(Environ Environ, CommonParam Param, string SearchZip1, int Count, GeoInfo GeoInfo) {
            this.CountAddressByZipAsync(Environ, Param, SearchZip1, Count, GeoInfo, null);
        }
        
        public void CountAddressByZipAsync(Environ Environ, CommonParam Param, string SearchZip1, int Count, GeoInfo GeoInfo, object userState) {
            if ((this.CountAddressByZipOperationCompleted == null)) {
                this.CountAddressByZipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCountAddressByZipOperationCompleted);
            }
            this.InvokeAsync("CountAddressByZip", new object[] {
                        Environ,
                        Param,
                        SearchZip1,
                        Count,
                        GeoInfo}, this.CountAddressByZipOperationCompleted, userState);
        }
        
        private void OnCountAddressByZipOperationCompleted(object arg) {
            if ((this.CountAddressByZipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CountAddressByZipCompleted(this, new CountAddressByZipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/EnumAddressByZip", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int EnumAddressByZip(Environ Environ, CommonParam Param, [System.Xml.Serialization.XmlElementAttribute("SearchZip")] string SearchZip1, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref ZipItem[] Items, ref GeoInfo GeoInfo) {
            object[] results = this.Invoke("EnumAddressByZip", new object[] {
                        Environ,
                        Param,
                        SearchZip1,
                        Items,
                        GeoInfo});
            Items = ((ZipItem[])(results[1]));
            GeoInfo = ((GeoInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void EnumAddressByZipAsync(Environ Environ, CommonParam Param, string SearchZip1, ZipItem[] Items, GeoInfo GeoInfo) {
            this.EnumAddressByZipAsync(Environ, Param, SearchZip1, Items, GeoInfo, null);
        }
        
        public void EnumAddressByZipAsync(Environ Environ, CommonParam Param, string SearchZip1, ZipItem[] Items, GeoInfo GeoInfo, object userState) {
            if ((this.EnumAddressByZipOperationCompleted == null)) {
                this.EnumAddressByZipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumAddressByZipOperationCompleted);
            }
            this.InvokeAsync("EnumAddressByZip", new object[] {
                        Environ,
                        Param,
                        SearchZip1,
                        Items,
                        GeoInfo}, this.EnumAddressByZipOperationCompleted, userState);
        }
        
        private void OnEnumAddressByZipOperationCompleted(object arg) {
            if ((this.EnumAddressByZipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumAddressByZipCompleted(this, new EnumAddressByZipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/GCWS/GetGCWSMessage", RequestNamespace="http://distcalc.example/GCWS", ResponseNamespace="http://distcalc.example/GCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetGCWSMessage(Environ Environ, int MsgNumber) {
            object[] results = this.Invoke("GetGCWSMessage", new object[] {
                        Environ,
                        MsgNumber});
            return ((string)(results[0]));
        }
        
        public void GetGCWSMessageAsync(Environ Environ, int MsgNumber) {
            this.GetGCWSMessageAsync(Environ, MsgNumber, null);
        }
        
        public void GetGCWSMessageAsync(Environ Environ, int MsgNumber, object userState) {
            if ((this.GetGCWSMessageOperationCompleted == null)) {
                this.GetGCWSMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGCWSMessageOperationCompleted);
            }
            this.InvokeAsync("GetGCWSMessage", new object[] {
                        Environ,
                        MsgNumber}, this.GetGCWSMessageOperationCompleted, userState);
        }
        
        private void OnGetGCWSMessageOperationCompleted(object arg) {
            if ((this.GetGCWSMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGCWSMessageCompleted(this, new GetGCWSMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class GeoCommand {
        
        private string commandField;
        
        private string resultMessageField;
        
        private Environ environField;
        
        private Param paramField;
        
        private GeoItem[] geoItemsField;
        
        private GeoInfo geoInfoField;
        
        public string Command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        public string ResultMessage {
            get {
                return this.resultMessageField;
            }
            set {
                this.resultMessageField = value;
            }
        }
        
        public Environ Environ {
            get {
                return this.environField;
            }
            set {
                this.environField = value;
            }
        }
        
        public Param Param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public GeoItem[] GeoItems {
            get {
                return this.geoItemsField;
            }
            set {
                this.geoItemsField = value;
            }
        }
        
        public GeoInfo GeoInfo {
            get {
                return this.geoInfoField;
            }
            set {
                this.geoInfoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class Environ {
        
        private string userIDField;
        
        private string uUIDField;
        
        private string hWUIDField;
        
        private string wSURLField;
        
        private string hostField;
        
        private int portField;
        
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        public string HWUID {
            get {
                return this.hWUIDField;
            }
            set {
                this.hWUIDField = value;
            }
        }
        
        public string WSURL {
            get {
                return this.wSURLField;
            }
            set {
                this.wSURLField = value;
            }
        }
        
        public string Host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
    }
}
