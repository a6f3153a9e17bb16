using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace MeltaRio.DcService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ACTDCWSSoap", Namespace="http://distcalc.example/DCWS")]
    public class ACTDCWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback InvokeServiceOperationCompleted;
        private System.Threading.SendOrPostCallback InvokeServiceSeparateOperationCompleted;
        private System.Threading.SendOrPostCallback GetNearestLinkOperationCompleted;
        private System.Threading.SendOrPostCallback GetNearestLink2OperationCompleted;
        private System.Threading.SendOrPostCallback GetCensusTrafficAndLinkShapeOperationCompleted;
        private System.Threading.SendOrPostCallback CalcRouteOperationCompleted;
        private System.Threading.SendOrPostCallback CalcOptRouteOperationCompleted;
        private System.Threading.SendOrPostCallback CalcOptRoute2OperationCompleted;
        private System.Threading.SendOrPostCallback CalcAreaOperationCompleted;
        private System.Threading.SendOrPostCallback CalcArea2OperationCompleted;
        private System.Threading.SendOrPostCallback CalcArea3OperationCompleted;
        private System.Threading.SendOrPostCallback CalcOneWayOperationCompleted;
        private System.Threading.SendOrPostCallback CalcOneWay2OperationCompleted;
        private System.Threading.SendOrPostCallback CalcOneWay3OperationCompleted;
        private System.Threading.SendOrPostCallback CalcOneWay4OperationCompleted;
        private System.Threading.SendOrPostCallback GetNearestNodeOperationCompleted;
        private System.Threading.SendOrPostCallback EnumNearNodeOperationCompleted;
        private System.Threading.SendOrPostCallback GetNetworkInfoOperationCompleted;
        private System.Threading.SendOrPostCallback GetSpeedOperationCompleted;
        private System.Threading.SendOrPostCallback GetSpeed2OperationCompleted;
        private System.Threading.SendOrPostCallback SetSpeedOperationCompleted;
        private System.Threading.SendOrPostCallback SetSpeed2OperationCompleted;
        private System.Threading.SendOrPostCallback GetListenerProcessInfoOperationCompleted;
        private System.Threading.SendOrPostCallback GetDCWSMessageOperationCompleted;
        private System.Threading.SendOrPostCallback GetLinkWithinRectOperationCompleted;
        private System.Threading.SendOrPostCallback CalcStraightLineOperationCompleted;
        private System.Threading.SendOrPostCallback GetRoadKindOperationCompleted;
        private System.Threading.SendOrPostCallback GetRoadWidthCodeOperationCompleted;
        private System.Threading.SendOrPostCallback GetRoadInfoAndLinkShapeOperationCompleted;
        private System.Threading.SendOrPostCallback GetRoadInfoWithinRectOperationCompleted;
        private System.Threading.SendOrPostCallback GetRoadInfoDistanceOperationCompleted;
        private System.Threading.SendOrPostCallback StartCalcOptPntOperationCompleted;
        private System.Threading.SendOrPostCallback CheckRequestOperationCompleted;
        private System.Threading.SendOrPostCallback CancelRequestOperationCompleted;
        private System.Threading.SendOrPostCallback GetCalcOptPntOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;
        
        public ACTDCWS() {
            this.Url = global::MeltaRio.Properties.Settings.Default.DcwsClientIxtador_DcService_ACTDCWS;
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
        
        public event GetNearestLinkCompletedEventHandler GetNearestLinkCompleted;
        
        public event GetNearestLink2CompletedEventHandler GetNearestLink2Completed;
        
        public event GetCensusTrafficAndLinkShapeCompletedEventHandler GetCensusTrafficAndLinkShapeCompleted;
        
        public event CalcRouteCompletedEventHandler CalcRouteCompleted;
        
        public event CalcOptRouteCompletedEventHandler CalcOptRouteCompleted;
        
        public event CalcOptRoute2CompletedEventHandler CalcOptRoute2Completed;
        
        public event CalcAreaCompletedEventHandler CalcAreaCompleted;
        
        public event CalcArea2CompletedEventHandler CalcArea2Completed;
        
        public event CalcArea3CompletedEventHandler CalcArea3Completed;
        
        public event CalcOneWayCompletedEventHandler CalcOneWayCompleted;
        
        public event CalcOneWay2CompletedEventHandler CalcOneWay2Completed;
        
        public event CalcOneWay3CompletedEventHandler CalcOneWay3Completed;
        
        public event CalcOneWay4CompletedEventHandler CalcOneWay4Completed;
        
        public event GetNearestNodeCompletedEventHandler GetNearestNodeCompleted;
        
        public event EnumNearNodeCompletedEventHandler EnumNearNodeCompleted;
        
        public event GetNetworkInfoCompletedEventHandler GetNetworkInfoCompleted;
        
        public event GetSpeedCompletedEventHandler GetSpeedCompleted;
        
        public event GetSpeed2CompletedEventHandler GetSpeed2Completed;
        
        public event SetSpeedCompletedEventHandler SetSpeedCompleted;
        
        public event SetSpeed2CompletedEventHandler SetSpeed2Completed;
        
        public event GetListenerProcessInfoCompletedEventHandler GetListenerProcessInfoCompleted;
        
        public event GetDCWSMessageCompletedEventHandler GetDCWSMessageCompleted;
        
        public event GetLinkWithinRectCompletedEventHandler GetLinkWithinRectCompleted;
        
        public event CalcStraightLineCompletedEventHandler CalcStraightLineCompleted;
        
        public event GetRoadKindCompletedEventHandler GetRoadKindCompleted;
        
        public event GetRoadWidthCodeCompletedEventHandler GetRoadWidthCodeCompleted;
        
        public event GetRoadInfoAndLinkShapeCompletedEventHandler GetRoadInfoAndLinkShapeCompleted;
        
        public event GetRoadInfoWithinRectCompletedEventHandler GetRoadInfoWithinRectCompleted;
        
        public event GetRoadInfoDistanceCompletedEventHandler GetRoadInfoDistanceCompleted;
        
        public event StartCalcOptPntCompletedEventHandler StartCalcOptPntCompleted;
        
        public event CheckRequestCompletedEventHandler CheckRequestCompleted;
        
        public event CancelRequestCompletedEventHandler CancelRequestCompleted;
        
        public event GetCalcOptPntCompletedEventHandler GetCalcOptPntCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/InvokeService", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool InvokeService(ref DCCommand DistCalc) {
            object[] results = this.Invoke("InvokeService", new object[] {
                        DistCalc});
            DistCalc = ((DCCommand)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void InvokeServiceAsync(DCCommand DistCalc) {
            this.InvokeServiceAsync(DistCalc, null);
        }
        
        public void InvokeServiceAsync(DCCommand DistCalc, object userState) {
            if ((this.InvokeServiceOperationCompleted == null)) {
                this.InvokeServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeServiceOperationCompleted);
            }
            this.InvokeAsync("InvokeService", new object[] {
                        DistCalc}, this.InvokeServiceOperationCompleted, userState);
        }
        
        private void OnInvokeServiceOperationCompleted(object arg) {
            if ((this.InvokeServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvokeServiceCompleted(this, new InvokeServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/InvokeServiceSeparate", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool InvokeServiceSeparate(string inCommand, Environ inEnviron, Param inParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] Loc[] inLocs, ref string outResultMessage, ref Param outParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] outLocs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] outPnts, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Rn[] outRns, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Trd[] outTrds, ref NWInfo outNWInfo) {
            object[] results = this.Invoke("InvokeServiceSeparate", new object[] {
                        inCommand,
                        inEnviron,
                        inParam,
                        inLocs,
                        outResultMessage,
                        outParam,
                        outLocs,
                        outPnts,
                        outRns,
                        outTrds,
                        outNWInfo});
            outResultMessage = ((string)(results[1]));
            outParam = ((Param)(results[2]));
            outLocs = ((Loc[])(results[3]));
            outPnts = ((Pnt[])(results[4]));
            outRns = ((Rn[])(results[5]));
            outTrds = ((Trd[])(results[6]));
            outNWInfo = ((NWInfo)(results[7]));
            return ((bool)(results[0]));
        }
        
        public void InvokeServiceSeparateAsync(string inCommand, Environ inEnviron, Param inParam, Loc[] inLocs, string outResultMessage, Param outParam, Loc[] outLocs, Pnt[] outPnts, Rn[] outRns, Trd[] outTrds, NWInfo outNWInfo) {
            this.InvokeServiceSeparateAsync(inCommand, inEnviron, inParam, inLocs, outResultMessage, outParam, outLocs, outPnts, outRns, outTrds, outNWInfo, null);
        }
        
        public void InvokeServiceSeparateAsync(string inCommand, Environ inEnviron, Param inParam, Loc[] inLocs, string outResultMessage, Param outParam, Loc[] outLocs, Pnt[] outPnts, Rn[] outRns, Trd[] outTrds, NWInfo outNWInfo, object userState) {
            if ((this.InvokeServiceSeparateOperationCompleted == null)) {
                this.InvokeServiceSeparateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeServiceSeparateOperationCompleted);
            }
            this.InvokeAsync("InvokeServiceSeparate", new object[] {
                        inCommand,
                        inEnviron,
                        inParam,
                        inLocs,
                        outResultMessage,
                        outParam,
                        outLocs,
                        outPnts,
                        outRns,
                        outTrds,
                        outNWInfo}, this.InvokeServiceSeparateOperationCompleted, userState);
        }
        
        private void OnInvokeServiceSeparateOperationCompleted(object arg) {
            if ((this.InvokeServiceSeparateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvokeServiceSeparateCompleted(this, new InvokeServiceSeparateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetNearestLink", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNearestLink(Environ Env, int Datum, int CoordinateFormat, string Lon, string Lat, int Range, int NotUseHiway, ref string LinkCode) {
            object[] results = this.Invoke("GetNearestLink", new object[] {
                        Env,
                        Datum,
                        CoordinateFormat,
                        Lon,
                        Lat,
                        Range,
                        NotUseHiway,
                        LinkCode});
            LinkCode = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void GetNearestLinkAsync(Environ Env, int Datum, int CoordinateFormat, string Lon, string Lat, int Range, int NotUseHiway, string LinkCode) {
            this.GetNearestLinkAsync(Env, Datum, CoordinateFormat, Lon, Lat, Range, NotUseHiway, LinkCode, null);
        }
        
        public void GetNearestLinkAsync(Environ Env, int Datum, int CoordinateFormat, string Lon, string Lat, int Range, int NotUseHiway, string LinkCode, object userState) {
            if ((this.GetNearestLinkOperationCompleted == null)) {
                this.GetNearestLinkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNearestLinkOperationCompleted);
            }
            this.InvokeAsync("GetNearestLink", new object[] {
                        Env,
                        Datum,
                        CoordinateFormat,
                        Lon,
                        Lat,
                        Range,
                        NotUseHiway,
                        LinkCode}, this.GetNearestLinkOperationCompleted, userState);
        }
        
        private void OnGetNearestLinkOperationCompleted(object arg) {
            if ((this.GetNearestLinkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNearestLinkCompleted(this, new GetNearestLinkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetNearestLink2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNearestLink2(Environ Env, GNLParam GNLParam, ref string LinkCode, ref NWInfo NWInfo) {
            object[] results = this.Invoke("GetNearestLink2", new object[] {
                        Env,
                        GNLParam,
                        LinkCode,
                        NWInfo});
            LinkCode = ((string)(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetNearestLink2Async(Environ Env, GNLParam GNLParam, string LinkCode, NWInfo NWInfo) {
            this.GetNearestLink2Async(Env, GNLParam, LinkCode, NWInfo, null);
        }
        
        public void GetNearestLink2Async(Environ Env, GNLParam GNLParam, string LinkCode, NWInfo NWInfo, object userState) {
            if ((this.GetNearestLink2OperationCompleted == null)) {
                this.GetNearestLink2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNearestLink2OperationCompleted);
            }
            this.InvokeAsync("GetNearestLink2", new object[] {
                        Env,
                        GNLParam,
                        LinkCode,
                        NWInfo}, this.GetNearestLink2OperationCompleted, userState);
        }
        
        private void OnGetNearestLink2OperationCompleted(object arg) {
            if ((this.GetNearestLink2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNearestLink2Completed(this, new GetNearestLink2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetCensusTrafficAndLinkShape", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetCensusTrafficAndLinkShape(Environ Env, string LinkCode, int Datum, int CoordinateFormat, ref int CensusTraffic, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] LinkShape) {
            object[] results = this.Invoke("GetCensusTrafficAndLinkShape", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        CensusTraffic,
                        LinkShape});
            CensusTraffic = ((int)(results[1]));
            LinkShape = ((Pnt[])(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetCensusTrafficAndLinkShapeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int CensusTraffic, Pnt[] LinkShape) {
            this.GetCensusTrafficAndLinkShapeAsync(Env, LinkCode, Datum, CoordinateFormat, CensusTraffic, LinkShape, null);
        }
        
        public void GetCensusTrafficAndLinkShapeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int CensusTraffic, Pnt[] LinkShape, object userState) {
            if ((this.GetCensusTrafficAndLinkShapeOperationCompleted == null)) {
                this.GetCensusTrafficAndLinkShapeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCensusTrafficAndLinkShapeOperationCompleted);
            }
            this.InvokeAsync("GetCensusTrafficAndLinkShape", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        CensusTraffic,
                        LinkShape}, this.GetCensusTrafficAndLinkShapeOperationCompleted, userState);
        }
        
        private void OnGetCensusTrafficAndLinkShapeOperationCompleted(object arg) {
            if ((this.GetCensusTrafficAndLinkShapeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCensusTrafficAndLinkShapeCompleted(this, new GetCensusTrafficAndLinkShapeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcRoute", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcRoute(Environ Environ, CRParam CRParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Rn[] Rns, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Trd[] Trds, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcRoute", new object[] {
                        Environ,
                        CRParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            Pnts = ((Pnt[])(results[2]));
            Rns = ((Rn[])(results[3]));
            Trds = ((Trd[])(results[4]));
            NWInfo = ((NWInfo)(results[5]));
            return ((int)(results[0]));
        }
        
        public void CalcRouteAsync(Environ Environ, CRParam CRParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo) {
            this.CalcRouteAsync(Environ, CRParam, Locs, Pnts, Rns, Trds, NWInfo, null);
        }
        
        public void CalcRouteAsync(Environ Environ, CRParam CRParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo, object userState) {
            if ((this.CalcRouteOperationCompleted == null)) {
                this.CalcRouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcRouteOperationCompleted);
            }
            this.InvokeAsync("CalcRoute", new object[] {
                        Environ,
                        CRParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo}, this.CalcRouteOperationCompleted, userState);
        }
        
        private void OnCalcRouteOperationCompleted(object arg) {
            if ((this.CalcRouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcRouteCompleted(this, new CalcRouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOptRoute", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOptRoute(Environ Environ, CRParam CRParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Rn[] Rns, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Trd[] Trds, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOptRoute", new object[] {
                        Environ,
                        CRParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            Pnts = ((Pnt[])(results[2]));
            Rns = ((Rn[])(results[3]));
            Trds = ((Trd[])(results[4]));
            NWInfo = ((NWInfo)(results[5]));
            return ((int)(results[0]));
        }
        
        public void CalcOptRouteAsync(Environ Environ, CRParam CRParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo) {
            this.CalcOptRouteAsync(Environ, CRParam, Locs, Pnts, Rns, Trds, NWInfo, null);
        }
        
        public void CalcOptRouteAsync(Environ Environ, CRParam CRParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo, object userState) {
            if ((this.CalcOptRouteOperationCompleted == null)) {
                this.CalcOptRouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOptRouteOperationCompleted);
            }
            this.InvokeAsync("CalcOptRoute", new object[] {
                        Environ,
                        CRParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo}, this.CalcOptRouteOperationCompleted, userState);
        }
        
        private void OnCalcOptRouteOperationCompleted(object arg) {
            if ((this.CalcOptRouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOptRouteCompleted(this, new CalcOptRouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOptRoute2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOptRoute2(Environ Environ, CORParam CORParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Rn[] Rns, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Trd[] Trds, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOptRoute2", new object[] {
                        Environ,
                        CORParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            Pnts = ((Pnt[])(results[2]));
            Rns = ((Rn[])(results[3]));
            Trds = ((Trd[])(results[4]));
            NWInfo = ((NWInfo)(results[5]));
            return ((int)(results[0]));
        }
        
        public void CalcOptRoute2Async(Environ Environ, CORParam CORParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo) {
            this.CalcOptRoute2Async(Environ, CORParam, Locs, Pnts, Rns, Trds, NWInfo, null);
        }
        
        public void CalcOptRoute2Async(Environ Environ, CORParam CORParam, Loc[] Locs, Pnt[] Pnts, Rn[] Rns, Trd[] Trds, NWInfo NWInfo, object userState) {
            if ((this.CalcOptRoute2OperationCompleted == null)) {
                this.CalcOptRoute2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOptRoute2OperationCompleted);
            }
            this.InvokeAsync("CalcOptRoute2", new object[] {
                        Environ,
                        CORParam,
                        Locs,
                        Pnts,
                        Rns,
                        Trds,
                        NWInfo}, this.CalcOptRoute2OperationCompleted, userState);
        }
        
        private void OnCalcOptRoute2OperationCompleted(object arg) {
            if ((this.CalcOptRoute2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOptRoute2Completed(this, new CalcOptRoute2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcArea", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcArea(Environ Environ, CAParam CAParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcArea", new object[] {
                        Environ,
                        CAParam,
                        Pnts,
                        NWInfo});
            Pnts = ((Pnt[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CalcAreaAsync(Environ Environ, CAParam CAParam, Pnt[] Pnts, NWInfo NWInfo) {
            this.CalcAreaAsync(Environ, CAParam, Pnts, NWInfo, null);
        }
        
        public void CalcAreaAsync(Environ Environ, CAParam CAParam, Pnt[] Pnts, NWInfo NWInfo, object userState) {
            if ((this.CalcAreaOperationCompleted == null)) {
                this.CalcAreaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcAreaOperationCompleted);
            }
            this.InvokeAsync("CalcArea", new object[] {
                        Environ,
                        CAParam,
                        Pnts,
                        NWInfo}, this.CalcAreaOperationCompleted, userState);
        }
        
        private void OnCalcAreaOperationCompleted(object arg) {
            if ((this.CalcAreaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcAreaCompleted(this, new CalcAreaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcArea2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcArea2(Environ Environ, ref CA2Param CA2Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcArea2", new object[] {
                        Environ,
                        CA2Param,
                        Pnts,
                        NWInfo});
            CA2Param = ((CA2Param)(results[1]));
            Pnts = ((Pnt[])(results[2]));
            NWInfo = ((NWInfo)(results[3]));
            return ((int)(results[0]));
        }
        
        public void CalcArea2Async(Environ Environ, CA2Param CA2Param, Pnt[] Pnts, NWInfo NWInfo) {
            this.CalcArea2Async(Environ, CA2Param, Pnts, NWInfo, null);
        }
        
        public void CalcArea2Async(Environ Environ, CA2Param CA2Param, Pnt[] Pnts, NWInfo NWInfo, object userState) {
            if ((this.CalcArea2OperationCompleted == null)) {
                this.CalcArea2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcArea2OperationCompleted);
            }
            this.InvokeAsync("CalcArea2", new object[] {
                        Environ,
                        CA2Param,
                        Pnts,
                        NWInfo}, this.CalcArea2OperationCompleted, userState);
        }
        
        private void OnCalcArea2OperationCompleted(object arg) {
            if ((this.CalcArea2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcArea2Completed(this, new CalcArea2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcArea3", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcArea3(Environ Environ, ref CA3Param CA3Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcArea3", new object[] {
                        Environ,
                        CA3Param,
                        Pnts,
                        NWInfo});
            CA3Param = ((CA3Param)(results[1]));
            Pnts = ((Pnt[])(results[2]));
            NWInfo = ((NWInfo)(results[3]));
            return ((int)(results[0]));
        }
        
        public void CalcArea3Async(Environ Environ, CA3Param CA3Param, Pnt[] Pnts, NWInfo NWInfo) {
            this.CalcArea3Async(Environ, CA3Param, Pnts, NWInfo, null);
        }
        
        public void CalcArea3Async(Environ Environ, CA3Param CA3Param, Pnt[] Pnts, NWInfo NWInfo, object userState) {
            if ((this.CalcArea3OperationCompleted == null)) {
                this.CalcArea3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcArea3OperationCompleted);
            }
            this.InvokeAsync("CalcArea3", new object[] {
                        Environ,
                        CA3Param,
                        Pnts,
                        NWInfo}, this.CalcArea3OperationCompleted, userState);
        }
        
        private void OnCalcArea3OperationCompleted(object arg) {
            if ((this.CalcArea3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcArea3Completed(this, new CalcArea3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOneWay", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOneWay(Environ Environ, COWParam COWParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref GeoLoc[] GeoLocs, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOneWay", new object[] {
                        Environ,
                        COWParam,
                        GeoLocs,
                        NWInfo});
            GeoLocs = ((GeoLoc[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CalcOneWayAsync(Environ Environ, COWParam COWParam, GeoLoc[] GeoLocs, NWInfo NWInfo) {
            this.CalcOneWayAsync(Environ, COWParam, GeoLocs, NWInfo, null);
        }
        
        public void CalcOneWayAsync(Environ Environ, COWParam COWParam, GeoLoc[] GeoLocs, NWInfo NWInfo, object userState) {
            if ((this.CalcOneWayOperationCompleted == null)) {
                this.CalcOneWayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOneWayOperationCompleted);
            }
            this.InvokeAsync("CalcOneWay", new object[] {
                        Environ,
                        COWParam,
                        GeoLocs,
                        NWInfo}, this.CalcOneWayOperationCompleted, userState);
        }
        
        private void OnCalcOneWayOperationCompleted(object arg) {
            if ((this.CalcOneWayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOneWayCompleted(this, new CalcOneWayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOneWay2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOneWay2(Environ Environ, COW2Param COWParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref GeoLoc[] GeoLocs, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOneWay2", new object[] {
                        Environ,
                        COWParam,
                        GeoLocs,
                        NWInfo});
            GeoLocs = ((GeoLoc[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CalcOneWay2Async(Environ Environ, COW2Param COWParam, GeoLoc[] GeoLocs, NWInfo NWInfo) {
            this.CalcOneWay2Async(Environ, COWParam, GeoLocs, NWInfo, null);
        }
        
        public void CalcOneWay2Async(Environ Environ, COW2Param COWParam, GeoLoc[] GeoLocs, NWInfo NWInfo, object userState) {
            if ((this.CalcOneWay2OperationCompleted == null)) {
                this.CalcOneWay2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOneWay2OperationCompleted);
            }
            this.InvokeAsync("CalcOneWay2", new object[] {
                        Environ,
                        COWParam,
                        GeoLocs,
                        NWInfo}, this.CalcOneWay2OperationCompleted, userState);
        }
        
        private void OnCalcOneWay2OperationCompleted(object arg) {
            if ((this.CalcOneWay2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOneWay2Completed(this, new CalcOneWay2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOneWay3", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOneWay3(Environ Environ, COW3Param COW3Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOneWay3", new object[] {
                        Environ,
                        COW3Param,
                        Locs,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void CalcOneWay3Async(Environ Environ, COW3Param COW3Param, Loc[] Locs, NWInfo NWInfo) {
            this.CalcOneWay3Async(Environ, COW3Param, Locs, NWInfo, null);
        }
        
        public void CalcOneWay3Async(Environ Environ, COW3Param COW3Param, Loc[] Locs, NWInfo NWInfo, object userState) {
            if ((this.CalcOneWay3OperationCompleted == null)) {
                this.CalcOneWay3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOneWay3OperationCompleted);
            }
            this.InvokeAsync("CalcOneWay3", new object[] {
                        Environ,
                        COW3Param,
                        Locs,
                        NWInfo}, this.CalcOneWay3OperationCompleted, userState);
        }
        
        private void OnCalcOneWay3OperationCompleted(object arg) {
            if ((this.CalcOneWay3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOneWay3Completed(this, new CalcOneWay3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcOneWay4", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcOneWay4(Environ Environ, COW4Param COW4Param, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref PntList[] PntList, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref RnList[] RnList, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref TrdList[] TrdList, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcOneWay4", new object[] {
                        Environ,
                        COW4Param,
                        Locs,
                        PntList,
                        RnList,
                        TrdList,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            PntList = ((PntList[])(results[2]));
            RnList = ((RnList[])(results[3]));
            TrdList = ((TrdList[])(results[4]));
            NWInfo = ((NWInfo)(results[5]));
            return ((int)(results[0]));
        }
        
        public void CalcOneWay4Async(Environ Environ, COW4Param COW4Param, Loc[] Locs, PntList[] PntList, RnList[] RnList, TrdList[] TrdList, NWInfo NWInfo) {
            this.CalcOneWay4Async(Environ, COW4Param, Locs, PntList, RnList, TrdList, NWInfo, null);
        }
        
        public void CalcOneWay4Async(Environ Environ, COW4Param COW4Param, Loc[] Locs, PntList[] PntList, RnList[] RnList, TrdList[] TrdList, NWInfo NWInfo, object userState) {
            if ((this.CalcOneWay4OperationCompleted == null)) {
                this.CalcOneWay4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcOneWay4OperationCompleted);
            }
            this.InvokeAsync("CalcOneWay4", new object[] {
                        Environ,
                        COW4Param,
                        Locs,
                        PntList,
                        RnList,
                        TrdList,
                        NWInfo}, this.CalcOneWay4OperationCompleted, userState);
        }
        
        private void OnCalcOneWay4OperationCompleted(object arg) {
            if ((this.CalcOneWay4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcOneWay4Completed(this, new CalcOneWay4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetNearestNode", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNearestNode(Environ Environ, GNNParam GNNParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, ref NWInfo NWInfo) {
            object[] results = this.Invoke("GetNearestNode", new object[] {
                        Environ,
                        GNNParam,
                        Locs,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetNearestNodeAsync(Environ Environ, GNNParam GNNParam, Loc[] Locs, NWInfo NWInfo) {
            this.GetNearestNodeAsync(Environ, GNNParam, Locs, NWInfo, null);
        }
        
        public void GetNearestNodeAsync(Environ Environ, GNNParam GNNParam, Loc[] Locs, NWInfo NWInfo, object userState) {
            if ((this.GetNearestNodeOperationCompleted == null)) {
                this.GetNearestNodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNearestNodeOperationCompleted);
            }
            this.InvokeAsync("GetNearestNode", new object[] {
                        Environ,
                        GNNParam,
                        Locs,
                        NWInfo}, this.GetNearestNodeOperationCompleted, userState);
        }
        
        private void OnGetNearestNodeOperationCompleted(object arg) {
            if ((this.GetNearestNodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNearestNodeCompleted(this, new GetNearestNodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/EnumNearNode", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int EnumNearNode(Environ Environ, ENNParam ENNParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, ref NWInfo NWInfo) {
            object[] results = this.Invoke("EnumNearNode", new object[] {
                        Environ,
                        ENNParam,
                        Locs,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            NWInfo = ((NWInfo)(results[2]));
            return ((int)(results[0]));
        }
        
        public void EnumNearNodeAsync(Environ Environ, ENNParam ENNParam, Loc[] Locs, NWInfo NWInfo) {
            this.EnumNearNodeAsync(Environ, ENNParam, Locs, NWInfo, null);
        }
        
        public void EnumNearNodeAsync(Environ Environ, ENNParam ENNParam, Loc[] Locs, NWInfo NWInfo, object userState) {
            if ((this.EnumNearNodeOperationCompleted == null)) {
                this.EnumNearNodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumNearNodeOperationCompleted);
            }
            this.InvokeAsync("EnumNearNode", new object[] {
                        Environ,
                        ENNParam,
                        Locs,
                        NWInfo}, this.EnumNearNodeOperationCompleted, userState);
        }
        
        private void OnEnumNearNodeOperationCompleted(object arg) {
            if ((this.EnumNearNodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumNearNodeCompleted(this, new EnumNearNodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetNetworkInfo", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNetworkInfo(Environ Environ, ref NWInfo NWInfo) {
            object[] results = this.Invoke("GetNetworkInfo", new object[] {
                        Environ,
                        NWInfo});
            NWInfo = ((NWInfo)(results[1]));
            return ((int)(results[0]));
        }
        
        public void GetNetworkInfoAsync(Environ Environ, NWInfo NWInfo) {
            this.GetNetworkInfoAsync(Environ, NWInfo, null);
        }
        
        public void GetNetworkInfoAsync(Environ Environ, NWInfo NWInfo, object userState) {
            if ((this.GetNetworkInfoOperationCompleted == null)) {
                this.GetNetworkInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNetworkInfoOperationCompleted);
            }
            this.InvokeAsync("GetNetworkInfo", new object[] {
                        Environ,
                        NWInfo}, this.GetNetworkInfoOperationCompleted, userState);
        }
        
        private void OnGetNetworkInfoOperationCompleted(object arg) {
            if ((this.GetNetworkInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNetworkInfoCompleted(this, new GetNetworkInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetSpeed", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetSpeed(Environ Environ, string LinkCode, int SpeedFlag, int Datum, int CoordinateFormat, ref int SpeedAB, ref int SpeedBA, ref string NodeALon, ref string NodeALat, ref string NodeBLon, ref string NodeBLat) {
            object[] results = this.Invoke("GetSpeed", new object[] {
                        Environ,
                        LinkCode,
                        SpeedFlag,
                        Datum,
                        CoordinateFormat,
                        SpeedAB,
                        SpeedBA,
                        NodeALon,
                        NodeALat,
                        NodeBLon,
                        NodeBLat});
            SpeedAB = ((int)(results[1]));
            SpeedBA = ((int)(results[2]));
            NodeALon = ((string)(results[3]));
            NodeALat = ((string)(results[4]));
            NodeBLon = ((string)(results[5]));
            NodeBLat = ((string)(results[6]));
            return ((int)(results[0]));
        }
        
        public void GetSpeedAsync(Environ Environ, string LinkCode, int SpeedFlag, int Datum, int CoordinateFormat, int SpeedAB, int SpeedBA, string NodeALon, string NodeALat, string NodeBLon, string NodeBLat) {
            this.GetSpeedAsync(Environ, LinkCode, SpeedFlag, Datum, CoordinateFormat, SpeedAB, SpeedBA, NodeALon, NodeALat, NodeBLon, NodeBLat, null);
        }
        
        public void GetSpeedAsync(Environ Environ, string LinkCode, int SpeedFlag, int Datum, int CoordinateFormat, int SpeedAB, int SpeedBA, string NodeALon, string NodeALat, string NodeBLon, string NodeBLat, object userState) {
            if ((this.GetSpeedOperationCompleted == null)) {
                this.GetSpeedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpeedOperationCompleted);
            }
            this.InvokeAsync("GetSpeed", new object[] {
                        Environ,
                        LinkCode,
                        SpeedFlag,
                        Datum,
                        CoordinateFormat,
                        SpeedAB,
                        SpeedBA,
                        NodeALon,
                        NodeALat,
                        NodeBLon,
                        NodeBLat}, this.GetSpeedOperationCompleted, userState);
        }
        
        private void OnGetSpeedOperationCompleted(object arg) {
            if ((this.GetSpeedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSpeedCompleted(this, new GetSpeedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetSpeed2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetSpeed2(Environ Environ, GSParam GSParam, ref int SpeedAB, ref int SpeedBA, ref NodePnt NodeA, ref NodePnt NodeB, ref NWInfo NWInfo) {
            object[] results = this.Invoke("GetSpeed2", new object[] {
                        Environ,
                        GSParam,
                        SpeedAB,
                        SpeedBA,
                        NodeA,
                        NodeB,
                        NWInfo});
            SpeedAB = ((int)(results[1]));
            SpeedBA = ((int)(results[2]));
            NodeA = ((NodePnt)(results[3]));
            NodeB = ((NodePnt)(results[4]));
            NWInfo = ((NWInfo)(results[5]));
            return ((int)(results[0]));
        }
        
        public void GetSpeed2Async(Environ Environ, GSParam GSParam, int SpeedAB, int SpeedBA, NodePnt NodeA, NodePnt NodeB, NWInfo NWInfo) {
            this.GetSpeed2Async(Environ, GSParam, SpeedAB, SpeedBA, NodeA, NodeB, NWInfo, null);
        }
        
        public void GetSpeed2Async(Environ Environ, GSParam GSParam, int SpeedAB, int SpeedBA, NodePnt NodeA, NodePnt NodeB, NWInfo NWInfo, object userState) {
            if ((this.GetSpeed2OperationCompleted == null)) {
                this.GetSpeed2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpeed2OperationCompleted);
            }
            this.InvokeAsync("GetSpeed2", new object[] {
                        Environ,
                        GSParam,
                        SpeedAB,
                        SpeedBA,
                        NodeA,
                        NodeB,
                        NWInfo}, this.GetSpeed2OperationCompleted, userState);
        }
        
        private void OnGetSpeed2OperationCompleted(object arg) {
            if ((this.GetSpeed2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSpeed2Completed(this, new GetSpeed2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/SetSpeed", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetSpeed(Environ Env, string LinkCode, int SpeedFlag, int SpeedAB, int SpeedBA, ref int OldSpeedAB, ref int OldSpeedBA) {
            object[] results = this.Invoke("SetSpeed", new object[] {
                        Env,
                        LinkCode,
                        SpeedFlag,
                        SpeedAB,
                        SpeedBA,
                        OldSpeedAB,
                        OldSpeedBA});
            OldSpeedAB = ((int)(results[1]));
            OldSpeedBA = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        public void SetSpeedAsync(Environ Env, string LinkCode, int SpeedFlag, int SpeedAB, int SpeedBA, int OldSpeedAB, int OldSpeedBA) {
            this.SetSpeedAsync(Env, LinkCode, SpeedFlag, SpeedAB, SpeedBA, OldSpeedAB, OldSpeedBA, null);
        }
        
        public void SetSpeedAsync(Environ Env, string LinkCode, int SpeedFlag, int SpeedAB, int SpeedBA, int OldSpeedAB, int OldSpeedBA, object userState) {
            if ((this.SetSpeedOperationCompleted == null)) {
                this.SetSpeedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSpeedOperationCompleted);
            }
            this.InvokeAsync("SetSpeed", new object[] {
                        Env,
                        LinkCode,
                        SpeedFlag,
                        SpeedAB,
                        SpeedBA,
                        OldSpeedAB,
                        OldSpeedBA}, this.SetSpeedOperationCompleted, userState);
        }
        
        private void OnSetSpeedOperationCompleted(object arg) {
            if ((this.SetSpeedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSpeedCompleted(this, new SetSpeedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/SetSpeed2", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetSpeed2(Environ Env, SSParam SSParam, ref int OldSpeedAB, ref int OldSpeedBA, ref NWInfo NWInfo) {
            object[] results = this.Invoke("SetSpeed2", new object[] {
                        Env,
                        SSParam,
                        OldSpeedAB,
                        OldSpeedBA,
                        NWInfo});
            OldSpeedAB = ((int)(results[1]));
            OldSpeedBA = ((int)(results[2]));
            NWInfo = ((NWInfo)(results[3]));
            return ((int)(results[0]));
        }
        
        public void SetSpeed2Async(Environ Env, SSParam SSParam, int OldSpeedAB, int OldSpeedBA, NWInfo NWInfo) {
            this.SetSpeed2Async(Env, SSParam, OldSpeedAB, OldSpeedBA, NWInfo, null);
        }
        
        public void SetSpeed2Async(Environ Env, SSParam SSParam, int OldSpeedAB, int OldSpeedBA, NWInfo NWInfo, object userState) {
            if ((this.SetSpeed2OperationCompleted == null)) {
                this.SetSpeed2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSpeed2OperationCompleted);
            }
            this.InvokeAsync("SetSpeed2", new object[] {
                        Env,
                        SSParam,
                        OldSpeedAB,
                        OldSpeedBA,
                        NWInfo}, this.SetSpeed2OperationCompleted, userState);
        }
        
        private void OnSetSpeed2OperationCompleted(object arg) {
            if ((this.SetSpeed2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSpeed2Completed(this, new SetSpeed2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetListenerProcessInfo", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetListenerProcessInfo(Environ Env) {
            object[] results = this.Invoke("GetListenerProcessInfo", new object[] {
                        Env});
            return ((string)(results[0]));
        }
        
        public void GetListenerProcessInfoAsync(Environ Env) {
            this.GetListenerProcessInfoAsync(Env, null);
        }
        
        public void GetListenerProcessInfoAsync(Environ Env, object userState) {
            if ((this.GetListenerProcessInfoOperationCompleted == null)) {
                this.GetListenerProcessInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListenerProcessInfoOperationCompleted);
            }
            this.InvokeAsync("GetListenerProcessInfo", new object[] {
                        Env}, this.GetListenerProcessInfoOperationCompleted, userState);
        }
        
        private void OnGetListenerProcessInfoOperationCompleted(object arg) {
            if ((this.GetListenerProcessInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListenerProcessInfoCompleted(this, new GetListenerProcessInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetDCWSMessage", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDCWSMessage(Environ Environ, int MsgNumber) {
            object[] results = this.Invoke("GetDCWSMessage", new object[] {
                        Environ,
                        MsgNumber});
            return ((string)(results[0]));
        }
        
        public void GetDCWSMessageAsync(Environ Environ, int MsgNumber) {
            this.GetDCWSMessageAsync(Environ, MsgNumber, null);
        }
        
        public void GetDCWSMessageAsync(Environ Environ, int MsgNumber, object userState) {
            if ((this.GetDCWSMessageOperationCompleted == null)) {
                this.GetDCWSMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDCWSMessageOperationCompleted);
            }
            this.InvokeAsync("GetDCWSMessage", new object[] {
                        Environ,
                        MsgNumber}, this.GetDCWSMessageOperationCompleted, userState);
        }
        
        private void OnGetDCWSMessageOperationCompleted(object arg) {
            if ((this.GetDCWSMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDCWSMessageCompleted(this, new GetDCWSMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetLinkWithinRect", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetLinkWithinRect(Environ Env, int Datum, int CoordinateFormat, string LonLeft, string LatTop, string LonRight, string LatBottom, int CloseFlg, ref string[] LinkCodes, ref int LinkCodesNum) {
            object[] results = this.Invoke("GetLinkWithinRect", new object[] {
                        Env,
                        Datum,
                        CoordinateFormat,
                        LonLeft,
                        LatTop,
                        LonRight,
                        LatBottom,
                        CloseFlg,
                        LinkCodes,
                        LinkCodesNum});
            LinkCodes = ((string[])(results[1]));
            LinkCodesNum = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetLinkWithinRectAsync(Environ Env, int Datum, int CoordinateFormat, string LonLeft, string LatTop, string LonRight, string LatBottom, int CloseFlg, string[] LinkCodes, int LinkCodesNum) {
            this.GetLinkWithinRectAsync(Env, Datum, CoordinateFormat, LonLeft, LatTop, LonRight, LatBottom, CloseFlg, LinkCodes, LinkCodesNum, null);
        }
        
        public void GetLinkWithinRectAsync(Environ Env, int Datum, int CoordinateFormat, string LonLeft, string LatTop, string LonRight, string LatBottom, int CloseFlg, string[] LinkCodes, int LinkCodesNum, object userState) {
            if ((this.GetLinkWithinRectOperationCompleted == null)) {
                this.GetLinkWithinRectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLinkWithinRectOperationCompleted);
            }
            this.InvokeAsync("GetLinkWithinRect", new object[] {
                        Env,
                        Datum,
                        CoordinateFormat,
                        LonLeft,
                        LatTop,
                        LonRight,
                        LatBottom,
                        CloseFlg,
                        LinkCodes,
                        LinkCodesNum}, this.GetLinkWithinRectOperationCompleted, userState);
        }
        
        private void OnGetLinkWithinRectOperationCompleted(object arg) {
            if ((this.GetLinkWithinRectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLinkWithinRectCompleted(this, new GetLinkWithinRectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CalcStraightLine", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CalcStraightLine(Environ Environ, CSLParam CSLParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Loc[] Locs, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Pnts, ref NWInfo NWInfo) {
            object[] results = this.Invoke("CalcStraightLine", new object[] {
                        Environ,
                        CSLParam,
                        Locs,
                        Pnts,
                        NWInfo});
            Locs = ((Loc[])(results[1]));
            Pnts = ((Pnt[])(results[2]));
            NWInfo = ((NWInfo)(results[3]));
            return ((int)(results[0]));
        }
        
        public void CalcStraightLineAsync(Environ Environ, CSLParam CSLParam, Loc[] Locs, Pnt[] Pnts, NWInfo NWInfo) {
            this.CalcStraightLineAsync(Environ, CSLParam, Locs, Pnts, NWInfo, null);
        }
        
        public void CalcStraightLineAsync(Environ Environ, CSLParam CSLParam, Loc[] Locs, Pnt[] Pnts, NWInfo NWInfo, object userState) {
            if ((this.CalcStraightLineOperationCompleted == null)) {
                this.CalcStraightLineOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalcStraightLineOperationCompleted);
            }
            this.InvokeAsync("CalcStraightLine", new object[] {
                        Environ,
                        CSLParam,
                        Locs,
                        Pnts,
                        NWInfo}, this.CalcStraightLineOperationCompleted, userState);
        }
        
        private void OnCalcStraightLineOperationCompleted(object arg) {
            if ((this.CalcStraightLineCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalcStraightLineCompleted(this, new CalcStraightLineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetRoadKind", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRoadKind(Environ Env, string LinkCode, int Datum, int CoordinateFormat, ref int RoadKind) {
            object[] results = this.Invoke("GetRoadKind", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        RoadKind});
            RoadKind = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        public void GetRoadKindAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int RoadKind) {
            this.GetRoadKindAsync(Env, LinkCode, Datum, CoordinateFormat, RoadKind, null);
        }
        
        public void GetRoadKindAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int RoadKind, object userState) {
            if ((this.GetRoadKindOperationCompleted == null)) {
                this.GetRoadKindOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRoadKindOperationCompleted);
            }
            this.InvokeAsync("GetRoadKind", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        RoadKind}, this.GetRoadKindOperationCompleted, userState);
        }
        
        private void OnGetRoadKindOperationCompleted(object arg) {
            if ((this.GetRoadKindCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRoadKindCompleted(this, new GetRoadKindCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetRoadWidthCode", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRoadWidthCode(Environ Env, string LinkCode, int Datum, int CoordinateFormat, ref int RoadWidthCode) {
            object[] results = this.Invoke("GetRoadWidthCode", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        RoadWidthCode});
            RoadWidthCode = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        public void GetRoadWidthCodeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int RoadWidthCode) {
            this.GetRoadWidthCodeAsync(Env, LinkCode, Datum, CoordinateFormat, RoadWidthCode, null);
        }
        
        public void GetRoadWidthCodeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int RoadWidthCode, object userState) {
            if ((this.GetRoadWidthCodeOperationCompleted == null)) {
                this.GetRoadWidthCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRoadWidthCodeOperationCompleted);
            }
            this.InvokeAsync("GetRoadWidthCode", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        RoadWidthCode}, this.GetRoadWidthCodeOperationCompleted, userState);
        }
        
        private void OnGetRoadWidthCodeOperationCompleted(object arg) {
            if ((this.GetRoadWidthCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRoadWidthCodeCompleted(this, new GetRoadWidthCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetRoadInfoAndLinkShape", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRoadInfoAndLinkShape(Environ Env, string LinkCode, int Datum, int CoordinateFormat, ref int CensusTraffic, ref int RoadKind, ref int RoadWidthCode, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] LinkShape) {
            object[] results = this.Invoke("GetRoadInfoAndLinkShape", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        CensusTraffic,
                        RoadKind,
                        RoadWidthCode,
                        LinkShape});
            CensusTraffic = ((int)(results[1]));
            RoadKind = ((int)(results[2]));
            RoadWidthCode = ((int)(results[3]));
            LinkShape = ((Pnt[])(results[4]));
            return ((int)(results[0]));
        }
        
        public void GetRoadInfoAndLinkShapeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int CensusTraffic, int RoadKind, int RoadWidthCode, Pnt[] LinkShape) {
            this.GetRoadInfoAndLinkShapeAsync(Env, LinkCode, Datum, CoordinateFormat, CensusTraffic, RoadKind, RoadWidthCode, LinkShape, null);
        }
        
        public void GetRoadInfoAndLinkShapeAsync(Environ Env, string LinkCode, int Datum, int CoordinateFormat, int CensusTraffic, int RoadKind, int RoadWidthCode, Pnt[] LinkShape, object userState) {
            if ((this.GetRoadInfoAndLinkShapeOperationCompleted == null)) {
                this.GetRoadInfoAndLinkShapeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRoadInfoAndLinkShapeOperationCompleted);
            }
            this.InvokeAsync("GetRoadInfoAndLinkShape", new object[] {
                        Env,
                        LinkCode,
                        Datum,
                        CoordinateFormat,
                        CensusTraffic,
                        RoadKind,
                        RoadWidthCode,
                        LinkShape}, this.GetRoadInfoAndLinkShapeOperationCompleted, userState);
        }
        
        private void OnGetRoadInfoAndLinkShapeOperationCompleted(object arg) {
            if ((this.GetRoadInfoAndLinkShapeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRoadInfoAndLinkShapeCompleted(this, new GetRoadInfoAndLinkShapeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetRoadInfoWithinRect", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRoadInfoWithinRect(Environ Env, GNLParam gnlParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref RoadInfo[] RoadInfos, ref int RoadInfosNum) {
            object[] results = this.Invoke("GetRoadInfoWithinRect", new object[] {
                        Env,
                        gnlParam,
                        RoadInfos,
                        RoadInfosNum});
            RoadInfos = ((RoadInfo[])(results[1]));
            RoadInfosNum = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetRoadInfoWithinRectAsync(Environ Env, GNLParam gnlParam, RoadInfo[] RoadInfos, int RoadInfosNum) {
            this.GetRoadInfoWithinRectAsync(Env, gnlParam, RoadInfos, RoadInfosNum, null);
        }
        
        public void GetRoadInfoWithinRectAsync(Environ Env, GNLParam gnlParam, RoadInfo[] RoadInfos, int RoadInfosNum, object userState) {
            if ((this.GetRoadInfoWithinRectOperationCompleted == null)) {
                this.GetRoadInfoWithinRectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRoadInfoWithinRectOperationCompleted);
            }
            this.InvokeAsync("GetRoadInfoWithinRect", new object[] {
                        Env,
                        gnlParam,
                        RoadInfos,
                        RoadInfosNum}, this.GetRoadInfoWithinRectOperationCompleted, userState);
        }
        
        private void OnGetRoadInfoWithinRectOperationCompleted(object arg) {
            if ((this.GetRoadInfoWithinRectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRoadInfoWithinRectCompleted(this, new GetRoadInfoWithinRectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetRoadInfoDistance", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRoadInfoDistance(Environ Env, GNLParam gnlParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref RoadInfo[] RoadInfos, ref int RoadInfosNum) {
            object[] results = this.Invoke("GetRoadInfoDistance", new object[] {
                        Env,
                        gnlParam,
                        RoadInfos,
                        RoadInfosNum});
            RoadInfos = ((RoadInfo[])(results[1]));
            RoadInfosNum = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetRoadInfoDistanceAsync(Environ Env, GNLParam gnlParam, RoadInfo[] RoadInfos, int RoadInfosNum) {
            this.GetRoadInfoDistanceAsync(Env, gnlParam, RoadInfos, RoadInfosNum, null);
        }
        
        public void GetRoadInfoDistanceAsync(Environ Env, GNLParam gnlParam, RoadInfo[] RoadInfos, int RoadInfosNum, object userState) {
            if ((this.GetRoadInfoDistanceOperationCompleted == null)) {
                this.GetRoadInfoDistanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRoadInfoDistanceOperationCompleted);
            }
            this.InvokeAsync("GetRoadInfoDistance", new object[] {
                        Env,
                        gnlParam,
                        RoadInfos,
                        RoadInfosNum}, this.GetRoadInfoDistanceOperationCompleted, userState);
        }
        
        private void OnGetRoadInfoDistanceOperationCompleted(object arg) {
            if ((this.GetRoadInfoDistanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRoadInfoDistanceCompleted(this, new GetRoadInfoDistanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/StartCalcOptPnt", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int StartCalcOptPnt(Environ Environ, COPParam COPParam, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref NodePnt[] NodePnts, ref int[] Tons, ref string CalcID, ref NWInfo NWInfo) {
            object[] results = this.Invoke("StartCalcOptPnt", new object[] {
                        Environ,
                        COPParam,
                        NodePnts,
                        Tons,
                        CalcID,
                        NWInfo});
            NodePnts = ((NodePnt[])(results[1]));
            Tons = ((int[])(results[2]));
            CalcID = ((string)(results[3]));
            NWInfo = ((NWInfo)(results[4]));
            return ((int)(results[0]));
        }
        
        public void StartCalcOptPntAsync(Environ Environ, COPParam COPParam, NodePnt[] NodePnts, int[] Tons, string CalcID, NWInfo NWInfo) {
            this.StartCalcOptPntAsync(Environ, COPParam, NodePnts, Tons, CalcID, NWInfo, null);
        }
        
        public void StartCalcOptPntAsync(Environ Environ, COPParam COPParam, NodePnt[] NodePnts, int[] Tons, string CalcID, NWInfo NWInfo, object userState) {
            if ((this.StartCalcOptPntOperationCompleted == null)) {
                this.StartCalcOptPntOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartCalcOptPntOperationCompleted);
            }
            this.InvokeAsync("StartCalcOptPnt", new object[] {
                        Environ,
                        COPParam,
                        NodePnts,
                        Tons,
                        CalcID,
                        NWInfo}, this.StartCalcOptPntOperationCompleted, userState);
        }
        
        private void OnStartCalcOptPntOperationCompleted(object arg) {
            if ((this.StartCalcOptPntCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartCalcOptPntCompleted(this, new StartCalcOptPntCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CheckRequest", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CheckRequest(Environ Environ, string CalcID, ref int Status, ref int Progress, ref int RestSecond, ref string Messages) {
            object[] results = this.Invoke("CheckRequest", new object[] {
                        Environ,
                        CalcID,
                        Status,
                        Progress,
                        RestSecond,
                        Messages});
            Status = ((int)(results[1]));
            Progress = ((int)(results[2]));
            RestSecond = ((int)(results[3]));
            Messages = ((string)(results[4]));
            return ((int)(results[0]));
        }
        
        public void CheckRequestAsync(Environ Environ, string CalcID, int Status, int Progress, int RestSecond, string Messages) {
            this.CheckRequestAsync(Environ, CalcID, Status, Progress, RestSecond, Messages, null);
        }
        
        public void CheckRequestAsync(Environ Environ, string CalcID, int Status, int Progress, int RestSecond, string Messages, object userState) {
            if ((this.CheckRequestOperationCompleted == null)) {
                this.CheckRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckRequestOperationCompleted);
            }
            this.InvokeAsync("CheckRequest", new object[] {
                        Environ,
                        CalcID,
                        Status,
                        Progress,
                        RestSecond,
                        Messages}, this.CheckRequestOperationCompleted, userState);
        }
        
        private void OnCheckRequestOperationCompleted(object arg) {
            if ((this.CheckRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckRequestCompleted(this, new CheckRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/CancelRequest", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CancelRequest(Environ Environ, string CalcID) {
            object[] results = this.Invoke("CancelRequest", new object[] {
                        Environ,
                        CalcID});
            return ((int)(results[0]));
        }
        
        public void CancelRequestAsync(Environ Environ, string CalcID) {
            this.CancelRequestAsync(Environ, CalcID, null);
        }
        
        public void CancelRequestAsync(Environ Environ, string CalcID, object userState) {
            if ((this.CancelRequestOperationCompleted == null)) {
                this.CancelRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelRequestOperationCompleted);
            }
            this.InvokeAsync("CancelRequest", new object[] {
                        Environ,
                        CalcID}, this.CancelRequestOperationCompleted, userState);
        }
        
        private void OnCancelRequestOperationCompleted(object arg) {
            if ((this.CancelRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelRequestCompleted(this, new CancelRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://distcalc.example/DCWS/GetCalcOptPnt", RequestNamespace="http://distcalc.example/DCWS", ResponseNamespace="http://distcalc.example/DCWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetCalcOptPnt(Environ Environ, string CalcID, ref NodePnt ResultPnt, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ref Pnt[] Polygons) {
            object[] results = this.Invoke("GetCalcOptPnt", new object[] {
                        Environ,
                        CalcID,
                        ResultPnt,
                        Polygons});
            ResultPnt = ((NodePnt)(results[1]));
            Polygons = ((Pnt[])(results[2]));
            return ((int)(results[0]));
        }
        
        public void GetCalcOptPntAsync(Environ Environ, string CalcID, NodePnt ResultPnt, Pnt[] Polygons) {
            this.GetCalcOptPntAsync(Environ, CalcID, ResultPnt, Polygons, null);
        }
        
        public void GetCalcOptPntAsync(Environ Environ, string CalcID, NodePnt ResultPnt, Pnt[] Polygons, object userState) {
            if ((this.GetCalcOptPntOperationCompleted == null)) {
                this.GetCalcOptPntOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCalcOptPntOperationCompleted);
            }
            this.InvokeAsync("GetCalcOptPnt", new object[] {
                        Environ,
                        CalcID,
                        ResultPnt,
                        Polygons}, this.GetCalcOptPntOperationCompleted, userState);
        }
        
        private void OnGetCalcOptPntOperationCompleted(object arg) {
            if ((this.GetCalcOptPntCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCalcOptPntCompleted(this, new GetCalcOptPntCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url) {
            if (url == null || url == string.Empty) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)) {
                return true;
            }
            return false;
        }
    }
}
