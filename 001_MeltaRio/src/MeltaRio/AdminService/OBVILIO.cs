#pragma warning disable 1591

namespace MeltaRio.AdminService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OBVILIOSoap", Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public class OBVILIO : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetUsableNWInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsableDCServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsableGeoServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInformation4OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInformation3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInformation2OperationCompleted;
        
        private System.Threading.SendOrPostCallback VarifyStartInvokeOperationCompleted;
        
        private System.Threading.SendOrPostCallback NoticeEndInvokeOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUserInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckSpeedChangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDCListenerStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDCListenerStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSpeedChangeStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSpeedChangeStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDCCalcStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDCCalcStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDCCalcResultOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDCCalcResultOperationCompleted;
        
        private System.Threading.SendOrPostCallback StartDCCalcOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public OBVILIO() {
            this.Url = global::MeltaRio.Properties.Settings.Default.DcwsClientIxtador_AdminService_OBVILIO;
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
        
        /// <remarks/>
        public event GetUsableNWInfosCompletedEventHandler GetUsableNWInfosCompleted;
        
        /// <remarks/>
        public event GetUsableDCServerCompletedEventHandler GetUsableDCServerCompleted;
        
        /// <remarks/>
        public event GetUsableGeoServerCompletedEventHandler GetUsableGeoServerCompleted;
        
        /// <remarks/>
        public event GetUserInformationCompletedEventHandler GetUserInformationCompleted;
        
        /// <remarks/>
        public event GetUserInformation4CompletedEventHandler GetUserInformation4Completed;
        
        /// <remarks/>
        public event GetUserInformation3CompletedEventHandler GetUserInformation3Completed;
        
        /// <remarks/>
        public event GetUserInformation2CompletedEventHandler GetUserInformation2Completed;
        
        /// <remarks/>
        public event VarifyStartInvokeCompletedEventHandler VarifyStartInvokeCompleted;
        
        /// <remarks/>
        public event NoticeEndInvokeCompletedEventHandler NoticeEndInvokeCompleted;
        
        /// <remarks/>
        public event AddUserInfoCompletedEventHandler AddUserInfoCompleted;
        
        /// <remarks/>
        public event CheckSpeedChangeCompletedEventHandler CheckSpeedChangeCompleted;
        
        /// <remarks/>
        public event SetDCListenerStatusCompletedEventHandler SetDCListenerStatusCompleted;
        
        /// <remarks/>
        public event GetDCListenerStatusCompletedEventHandler GetDCListenerStatusCompleted;
        
        /// <remarks/>
        public event SetSpeedChangeStatusCompletedEventHandler SetSpeedChangeStatusCompleted;
        
        /// <remarks/>
        public event GetSpeedChangeStatusCompletedEventHandler GetSpeedChangeStatusCompleted;
        
        /// <remarks/>
        public event SetDCCalcStatusCompletedEventHandler SetDCCalcStatusCompleted;
        
        /// <remarks/>
        public event GetDCCalcStatusCompletedEventHandler GetDCCalcStatusCompleted;
        
        /// <remarks/>
        public event SetDCCalcResultCompletedEventHandler SetDCCalcResultCompleted;
        
        /// <remarks/>
        public event GetDCCalcResultCompletedEventHandler GetDCCalcResultCompleted;
        
        /// <remarks/>
        public event StartDCCalcCompletedEventHandler StartDCCalcCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUsableNWInfos", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUsableNWInfos(Environ Environ, ref NWInfo[] NWInfos) {
            object[] results = this.Invoke("GetUsableNWInfos", new object[] {
                        Environ,
                        NWInfos});
            NWInfos = ((NWInfo[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsableNWInfosAsync(Environ Environ, NWInfo[] NWInfos) {
            this.GetUsableNWInfosAsync(Environ, NWInfos, null);
        }
        
        /// <remarks/>
        public void GetUsableNWInfosAsync(Environ Environ, NWInfo[] NWInfos, object userState) {
            if ((this.GetUsableNWInfosOperationCompleted == null)) {
                this.GetUsableNWInfosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsableNWInfosOperationCompleted);
            }
            this.InvokeAsync("GetUsableNWInfos", new object[] {
                        Environ,
                        NWInfos}, this.GetUsableNWInfosOperationCompleted, userState);
        }
        
        private void OnGetUsableNWInfosOperationCompleted(object arg) {
            if ((this.GetUsableNWInfosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsableNWInfosCompleted(this, new GetUsableNWInfosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUsableDCServer", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUsableDCServer(ref Environ Environ, NWInfo NWInfo) {
            object[] results = this.Invoke("GetUsableDCServer", new object[] {
                        Environ,
                        NWInfo});
            Environ = ((Environ)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsableDCServerAsync(Environ Environ, NWInfo NWInfo) {
            this.GetUsableDCServerAsync(Environ, NWInfo, null);
        }
        
        /// <remarks/>
        public void GetUsableDCServerAsync(Environ Environ, NWInfo NWInfo, object userState) {
            if ((this.GetUsableDCServerOperationCompleted == null)) {
                this.GetUsableDCServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsableDCServerOperationCompleted);
            }
            this.InvokeAsync("GetUsableDCServer", new object[] {
                        Environ,
                        NWInfo}, this.GetUsableDCServerOperationCompleted, userState);
        }
        
        private void OnGetUsableDCServerOperationCompleted(object arg) {
            if ((this.GetUsableDCServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsableDCServerCompleted(this, new GetUsableDCServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUsableGeoServer", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUsableGeoServer(ref Environ Environ) {
            object[] results = this.Invoke("GetUsableGeoServer", new object[] {
                        Environ});
            Environ = ((Environ)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsableGeoServerAsync(Environ Environ) {
            this.GetUsableGeoServerAsync(Environ, null);
        }
        
        /// <remarks/>
        public void GetUsableGeoServerAsync(Environ Environ, object userState) {
            if ((this.GetUsableGeoServerOperationCompleted == null)) {
                this.GetUsableGeoServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsableGeoServerOperationCompleted);
            }
            this.InvokeAsync("GetUsableGeoServer", new object[] {
                        Environ}, this.GetUsableGeoServerOperationCompleted, userState);
        }
        
        private void OnGetUsableGeoServerOperationCompleted(object arg) {
            if ((this.GetUsableGeoServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsableGeoServerCompleted(this, new GetUsableGeoServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUserInformation", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUserInformation(Environ Environ, ref UserInformation UserInformation) {
            object[] results = this.Invoke("GetUserInformation", new object[] {
                        Environ,
                        UserInformation});
            UserInformation = ((UserInformation)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserInformationAsync(Environ Environ, UserInformation UserInformation) {
            this.GetUserInformationAsync(Environ, UserInformation, null);
        }
        
        /// <remarks/>
        public void GetUserInformationAsync(Environ Environ, UserInformation UserInformation, object userState) {
            if ((this.GetUserInformationOperationCompleted == null)) {
                this.GetUserInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInformationOperationCompleted);
            }
            this.InvokeAsync("GetUserInformation", new object[] {
                        Environ,
                        UserInformation}, this.GetUserInformationOperationCompleted, userState);
        }
        
        private void OnGetUserInformationOperationCompleted(object arg) {
            if ((this.GetUserInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInformationCompleted(this, new GetUserInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUserInformation4", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUserInformation4(Environ Environ, ref UserInformation4 UserInformation) {
            object[] results = this.Invoke("GetUserInformation4", new object[] {
                        Environ,
                        UserInformation});
            UserInformation = ((UserInformation4)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserInformation4Async(Environ Environ, UserInformation4 UserInformation) {
            this.GetUserInformation4Async(Environ, UserInformation, null);
        }
        
        /// <remarks/>
        public void GetUserInformation4Async(Environ Environ, UserInformation4 UserInformation, object userState) {
            if ((this.GetUserInformation4OperationCompleted == null)) {
                this.GetUserInformation4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInformation4OperationCompleted);
            }
            this.InvokeAsync("GetUserInformation4", new object[] {
                        Environ,
                        UserInformation}, this.GetUserInformation4OperationCompleted, userState);
        }
        
        private void OnGetUserInformation4OperationCompleted(object arg) {
            if ((this.GetUserInformation4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInformation4Completed(this, new GetUserInformation4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUserInformation3", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUserInformation3(Environ Environ, ref UserInformation3 UserInformation) {
            object[] results = this.Invoke("GetUserInformation3", new object[] {
                        Environ,
                        UserInformation});
            UserInformation = ((UserInformation3)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserInformation3Async(Environ Environ, UserInformation3 UserInformation) {
            this.GetUserInformation3Async(Environ, UserInformation, null);
        }
        
        /// <remarks/>
        public void GetUserInformation3Async(Environ Environ, UserInformation3 UserInformation, object userState) {
            if ((this.GetUserInformation3OperationCompleted == null)) {
                this.GetUserInformation3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInformation3OperationCompleted);
            }
            this.InvokeAsync("GetUserInformation3", new object[] {
                        Environ,
                        UserInformation}, this.GetUserInformation3OperationCompleted, userState);
        }
        
        private void OnGetUserInformation3OperationCompleted(object arg) {
            if ((this.GetUserInformation3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInformation3Completed(this, new GetUserInformation3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetUserInformation2", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetUserInformation2(Environ Environ, ref UserInformation2 UserInformation) {
            object[] results = this.Invoke("GetUserInformation2", new object[] {
                        Environ,
                        UserInformation});
            UserInformation = ((UserInformation2)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserInformation2Async(Environ Environ, UserInformation2 UserInformation) {
            this.GetUserInformation2Async(Environ, UserInformation, null);
        }
        
        /// <remarks/>
        public void GetUserInformation2Async(Environ Environ, UserInformation2 UserInformation, object userState) {
            if ((this.GetUserInformation2OperationCompleted == null)) {
                this.GetUserInformation2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInformation2OperationCompleted);
            }
            this.InvokeAsync("GetUserInformation2", new object[] {
                        Environ,
                        UserInformation}, this.GetUserInformation2OperationCompleted, userState);
        }
        
        private void OnGetUserInformation2OperationCompleted(object arg) {
            if ((this.GetUserInformation2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInformation2Completed(this, new GetUserInformation2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/VarifyStartInvoke", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VarifyStartInvoke(int ServerKindCode, string Command, Environ Environ, string SiteIP, ref string ResultMessage, ref string ParamList) {
            object[] results = this.Invoke("VarifyStartInvoke", new object[] {
                        ServerKindCode,
                        Command,
                        Environ,
                        SiteIP,
                        ResultMessage,
                        ParamList});
            ResultMessage = ((string)(results[1]));
            ParamList = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void VarifyStartInvokeAsync(int ServerKindCode, string Command, Environ Environ, string SiteIP, string ResultMessage, string ParamList) {
            this.VarifyStartInvokeAsync(ServerKindCode, Command, Environ, SiteIP, ResultMessage, ParamList, null);
        }
        
        /// <remarks/>
        public void VarifyStartInvokeAsync(int ServerKindCode, string Command, Environ Environ, string SiteIP, string ResultMessage, string ParamList, object userState) {
            if ((this.VarifyStartInvokeOperationCompleted == null)) {
                this.VarifyStartInvokeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVarifyStartInvokeOperationCompleted);
            }
            this.InvokeAsync("VarifyStartInvoke", new object[] {
                        ServerKindCode,
                        Command,
                        Environ,
                        SiteIP,
                        ResultMessage,
                        ParamList}, this.VarifyStartInvokeOperationCompleted, userState);
        }
        
        private void OnVarifyStartInvokeOperationCompleted(object arg) {
            if ((this.VarifyStartInvokeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VarifyStartInvokeCompleted(this, new VarifyStartInvokeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/NoticeEndInvoke", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NoticeEndInvoke(int ServerKindCode, string Command, Environ Environ, string SiteIP, ref string ResultMessage) {
            object[] results = this.Invoke("NoticeEndInvoke", new object[] {
                        ServerKindCode,
                        Command,
                        Environ,
                        SiteIP,
                        ResultMessage});
            ResultMessage = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void NoticeEndInvokeAsync(int ServerKindCode, string Command, Environ Environ, string SiteIP, string ResultMessage) {
            this.NoticeEndInvokeAsync(ServerKindCode, Command, Environ, SiteIP, ResultMessage, null);
        }
        
        /// <remarks/>
        public void NoticeEndInvokeAsync(int ServerKindCode, string Command, Environ Environ, string SiteIP, string ResultMessage, object userState) {
            if ((this.NoticeEndInvokeOperationCompleted == null)) {
                this.NoticeEndInvokeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNoticeEndInvokeOperationCompleted);
            }
            this.InvokeAsync("NoticeEndInvoke", new object[] {
                        ServerKindCode,
                        Command,
                        Environ,
                        SiteIP,
                        ResultMessage}, this.NoticeEndInvokeOperationCompleted, userState);
        }
        
        private void OnNoticeEndInvokeOperationCompleted(object arg) {
            if ((this.NoticeEndInvokeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NoticeEndInvokeCompleted(this, new NoticeEndInvokeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/AddUserInfo", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddUserInfo(UserInfo UserInfo) {
            object[] results = this.Invoke("AddUserInfo", new object[] {
                        UserInfo});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddUserInfoAsync(UserInfo UserInfo) {
            this.AddUserInfoAsync(UserInfo, null);
        }
        
        /// <remarks/>
        public void AddUserInfoAsync(UserInfo UserInfo, object userState) {
            if ((this.AddUserInfoOperationCompleted == null)) {
                this.AddUserInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserInfoOperationCompleted);
            }
            this.InvokeAsync("AddUserInfo", new object[] {
                        UserInfo}, this.AddUserInfoOperationCompleted, userState);
        }
        
        private void OnAddUserInfoOperationCompleted(object arg) {
            if ((this.AddUserInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUserInfoCompleted(this, new AddUserInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/CheckSpeedChange", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckSpeedChange(Environ Environ, ref string ResultMessage) {
            object[] results = this.Invoke("CheckSpeedChange", new object[] {
                        Environ,
                        ResultMessage});
            ResultMessage = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void CheckSpeedChangeAsync(Environ Environ, string ResultMessage) {
            this.CheckSpeedChangeAsync(Environ, ResultMessage, null);
        }
        
        /// <remarks/>
        public void CheckSpeedChangeAsync(Environ Environ, string ResultMessage, object userState) {
            if ((this.CheckSpeedChangeOperationCompleted == null)) {
                this.CheckSpeedChangeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckSpeedChangeOperationCompleted);
            }
            this.InvokeAsync("CheckSpeedChange", new object[] {
                        Environ,
                        ResultMessage}, this.CheckSpeedChangeOperationCompleted, userState);
        }
        
        private void OnCheckSpeedChangeOperationCompleted(object arg) {
            if ((this.CheckSpeedChangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckSpeedChangeCompleted(this, new CheckSpeedChangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/SetDCListenerStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetDCListenerStatus(string IP, string Port, int DCListenerStatus) {
            object[] results = this.Invoke("SetDCListenerStatus", new object[] {
                        IP,
                        Port,
                        DCListenerStatus});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SetDCListenerStatusAsync(string IP, string Port, int DCListenerStatus) {
            this.SetDCListenerStatusAsync(IP, Port, DCListenerStatus, null);
        }
        
        /// <remarks/>
        public void SetDCListenerStatusAsync(string IP, string Port, int DCListenerStatus, object userState) {
            if ((this.SetDCListenerStatusOperationCompleted == null)) {
                this.SetDCListenerStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDCListenerStatusOperationCompleted);
            }
            this.InvokeAsync("SetDCListenerStatus", new object[] {
                        IP,
                        Port,
                        DCListenerStatus}, this.SetDCListenerStatusOperationCompleted, userState);
        }
        
        private void OnSetDCListenerStatusOperationCompleted(object arg) {
            if ((this.SetDCListenerStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDCListenerStatusCompleted(this, new SetDCListenerStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetDCListenerStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDCListenerStatus(string IP, string Port, ref int DCListenerStatus) {
            object[] results = this.Invoke("GetDCListenerStatus", new object[] {
                        IP,
                        Port,
                        DCListenerStatus});
            DCListenerStatus = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetDCListenerStatusAsync(string IP, string Port, int DCListenerStatus) {
            this.GetDCListenerStatusAsync(IP, Port, DCListenerStatus, null);
        }
        
        /// <remarks/>
        public void GetDCListenerStatusAsync(string IP, string Port, int DCListenerStatus, object userState) {
            if ((this.GetDCListenerStatusOperationCompleted == null)) {
                this.GetDCListenerStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDCListenerStatusOperationCompleted);
            }
            this.InvokeAsync("GetDCListenerStatus", new object[] {
                        IP,
                        Port,
                        DCListenerStatus}, this.GetDCListenerStatusOperationCompleted, userState);
        }
        
        private void OnGetDCListenerStatusOperationCompleted(object arg) {
            if ((this.GetDCListenerStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDCListenerStatusCompleted(this, new GetDCListenerStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/SetSpeedChangeStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetSpeedChangeStatus(Environ Environ, int SpeedChangeStatus) {
            object[] results = this.Invoke("SetSpeedChangeStatus", new object[] {
                        Environ,
                        SpeedChangeStatus});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SetSpeedChangeStatusAsync(Environ Environ, int SpeedChangeStatus) {
            this.SetSpeedChangeStatusAsync(Environ, SpeedChangeStatus, null);
        }
        
        /// <remarks/>
        public void SetSpeedChangeStatusAsync(Environ Environ, int SpeedChangeStatus, object userState) {
            if ((this.SetSpeedChangeStatusOperationCompleted == null)) {
                this.SetSpeedChangeStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSpeedChangeStatusOperationCompleted);
            }
            this.InvokeAsync("SetSpeedChangeStatus", new object[] {
                        Environ,
                        SpeedChangeStatus}, this.SetSpeedChangeStatusOperationCompleted, userState);
        }
        
        private void OnSetSpeedChangeStatusOperationCompleted(object arg) {
            if ((this.SetSpeedChangeStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSpeedChangeStatusCompleted(this, new SetSpeedChangeStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetSpeedChangeStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetSpeedChangeStatus(string IP, string Port, ref int SpeedChangeStatus) {
            object[] results = this.Invoke("GetSpeedChangeStatus", new object[] {
                        IP,
                        Port,
                        SpeedChangeStatus});
            SpeedChangeStatus = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetSpeedChangeStatusAsync(string IP, string Port, int SpeedChangeStatus) {
            this.GetSpeedChangeStatusAsync(IP, Port, SpeedChangeStatus, null);
        }
        
        /// <remarks/>
        public void GetSpeedChangeStatusAsync(string IP, string Port, int SpeedChangeStatus, object userState) {
            if ((this.GetSpeedChangeStatusOperationCompleted == null)) {
                this.GetSpeedChangeStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpeedChangeStatusOperationCompleted);
            }
            this.InvokeAsync("GetSpeedChangeStatus", new object[] {
                        IP,
                        Port,
                        SpeedChangeStatus}, this.GetSpeedChangeStatusOperationCompleted, userState);
        }
        
        private void OnGetSpeedChangeStatusOperationCompleted(object arg) {
            if ((this.GetSpeedChangeStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSpeedChangeStatusCompleted(this, new GetSpeedChangeStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/SetDCCalcStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetDCCalcStatus(Environ Environ, string CalcID, int DCCalcStatus, int Progress, string Messages) {
            object[] results = this.Invoke("SetDCCalcStatus", new object[] {
                        Environ,
                        CalcID,
                        DCCalcStatus,
                        Progress,
                        Messages});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SetDCCalcStatusAsync(Environ Environ, string CalcID, int DCCalcStatus, int Progress, string Messages) {
            this.SetDCCalcStatusAsync(Environ, CalcID, DCCalcStatus, Progress, Messages, null);
        }
        
        /// <remarks/>
        public void SetDCCalcStatusAsync(Environ Environ, string CalcID, int DCCalcStatus, int Progress, string Messages, object userState) {
            if ((this.SetDCCalcStatusOperationCompleted == null)) {
                this.SetDCCalcStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDCCalcStatusOperationCompleted);
            }
            this.InvokeAsync("SetDCCalcStatus", new object[] {
                        Environ,
                        CalcID,
                        DCCalcStatus,
                        Progress,
                        Messages}, this.SetDCCalcStatusOperationCompleted, userState);
        }
        
        private void OnSetDCCalcStatusOperationCompleted(object arg) {
            if ((this.SetDCCalcStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDCCalcStatusCompleted(this, new SetDCCalcStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetDCCalcStatus", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDCCalcStatus(Environ Environ, string CalcID, ref int DCCalcStatus, ref int Progress, ref int RestSecond, ref string Messages) {
            object[] results = this.Invoke("GetDCCalcStatus", new object[] {
                        Environ,
                        CalcID,
                        DCCalcStatus,
                        Progress,
                        RestSecond,
                        Messages});
            DCCalcStatus = ((int)(results[1]));
            Progress = ((int)(results[2]));
            RestSecond = ((int)(results[3]));
            Messages = ((string)(results[4]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetDCCalcStatusAsync(Environ Environ, string CalcID, int DCCalcStatus, int Progress, int RestSecond, string Messages) {
            this.GetDCCalcStatusAsync(Environ, CalcID, DCCalcStatus, Progress, RestSecond, Messages, null);
        }
        
        /// <remarks/>
        public void GetDCCalcStatusAsync(Environ Environ, string CalcID, int DCCalcStatus, int Progress, int RestSecond, string Messages, object userState) {
            if ((this.GetDCCalcStatusOperationCompleted == null)) {
                this.GetDCCalcStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDCCalcStatusOperationCompleted);
            }
            this.InvokeAsync("GetDCCalcStatus", new object[] {
                        Environ,
                        CalcID,
                        DCCalcStatus,
                        Progress,
                        RestSecond,
                        Messages}, this.GetDCCalcStatusOperationCompleted, userState);
        }
        
        private void OnGetDCCalcStatusOperationCompleted(object arg) {
            if ((this.GetDCCalcStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDCCalcStatusCompleted(this, new GetDCCalcStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/SetDCCalcResult", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetDCCalcResult(Environ Environ, string CalcID, string DCCalcResult) {
            object[] results = this.Invoke("SetDCCalcResult", new object[] {
                        Environ,
                        CalcID,
                        DCCalcResult});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SetDCCalcResultAsync(Environ Environ, string CalcID, string DCCalcResult) {
            this.SetDCCalcResultAsync(Environ, CalcID, DCCalcResult, null);
        }
        
        /// <remarks/>
        public void SetDCCalcResultAsync(Environ Environ, string CalcID, string DCCalcResult, object userState) {
            if ((this.SetDCCalcResultOperationCompleted == null)) {
                this.SetDCCalcResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDCCalcResultOperationCompleted);
            }
            this.InvokeAsync("SetDCCalcResult", new object[] {
                        Environ,
                        CalcID,
                        DCCalcResult}, this.SetDCCalcResultOperationCompleted, userState);
        }
        
        private void OnSetDCCalcResultOperationCompleted(object arg) {
            if ((this.SetDCCalcResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDCCalcResultCompleted(this, new SetDCCalcResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/GetDCCalcResult", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDCCalcResult(Environ Environ, string CalcID, ref string DCCalcResult) {
            object[] results = this.Invoke("GetDCCalcResult", new object[] {
                        Environ,
                        CalcID,
                        DCCalcResult});
            DCCalcResult = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetDCCalcResultAsync(Environ Environ, string CalcID, string DCCalcResult) {
            this.GetDCCalcResultAsync(Environ, CalcID, DCCalcResult, null);
        }
        
        /// <remarks/>
        public void GetDCCalcResultAsync(Environ Environ, string CalcID, string DCCalcResult, object userState) {
            if ((this.GetDCCalcResultOperationCompleted == null)) {
                this.GetDCCalcResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDCCalcResultOperationCompleted);
            }
            this.InvokeAsync("GetDCCalcResult", new object[] {
                        Environ,
                        CalcID,
                        DCCalcResult}, this.GetDCCalcResultOperationCompleted, userState);
        }
        
        private void OnGetDCCalcResultOperationCompleted(object arg) {
            if ((this.GetDCCalcResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDCCalcResultCompleted(this, new GetDCCalcResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.zalsano.co.jp/DCADMIN/StartDCCalc", RequestNamespace="http://distcalc.zalsano.co.jp/DCADMIN", ResponseNamespace="http://distcalc.zalsano.co.jp/DCADMIN", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StartDCCalc(Environ Environ, ref string CalcID, ref string errorMessage) {
            object[] results = this.Invoke("StartDCCalc", new object[] {
                        Environ,
                        CalcID,
                        errorMessage});
            CalcID = ((string)(results[1]));
            errorMessage = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void StartDCCalcAsync(Environ Environ, string CalcID, string errorMessage) {
            this.StartDCCalcAsync(Environ, CalcID, errorMessage, null);
        }
        
        /// <remarks/>
        public void StartDCCalcAsync(Environ Environ, string CalcID, string errorMessage, object userState) {
            if ((this.StartDCCalcOperationCompleted == null)) {
                this.StartDCCalcOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartDCCalcOperationCompleted);
            }
            this.InvokeAsync("StartDCCalc", new object[] {
                        Environ,
                        CalcID,
                        errorMessage}, this.StartDCCalcOperationCompleted, userState);
        }
        
        private void OnStartDCCalcOperationCompleted(object arg) {
            if ((this.StartDCCalcCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartDCCalcCompleted(this, new StartDCCalcCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
}

#pragma warning restore 1591
