#pragma warning disable 1591

namespace MeltaRio.DcService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class DCCommand {
        private string commandField;
        private string resultMessageField;
        private Environ environField;
        private Param paramField;
        private Loc[] locsField;
        private Pnt[] pntsField;
        private Rn[] rnsField;
        private Trd[] trdsField;
        private NWInfo nWInfoField;
        
        public string Command { get { return this.commandField; } set { this.commandField = value; } }
        public string ResultMessage { get { return this.resultMessageField; } set { this.resultMessageField = value; } }
        public Environ Environ { get { return this.environField; } set { this.environField = value; } }
        public Param Param { get { return this.paramField; } set { this.paramField = value; } }
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] public Loc[] Locs { get { return this.locsField; } set { this.locsField = value; } }
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] public Pnt[] Pnts { get { return this.pntsField; } set { this.pntsField = value; } }
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] public Rn[] Rns { get { return this.rnsField; } set { this.rnsField = value; } }
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] public Trd[] Trds { get { return this.trdsField; } set { this.trdsField = value; } }
        public NWInfo NWInfo { get { return this.nWInfoField; } set { this.nWInfoField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class Environ {
        private string userIDField;
        private string uUIDField;
        private string hWUIDField;
        private string wSURLField;
        private string hostField;
        private int portField;
        
        public string UserID { get { return this.userIDField; } set { this.userIDField = value; } }
        public string UUID { get { return this.uUIDField; } set { this.uUIDField = value; } }
        public string HWUID { get { return this.hWUIDField; } set { this.hWUIDField = value; } }
        public string WSURL { get { return this.wSURLField; } set { this.wSURLField = value; } }
        public string Host { get { return this.hostField; } set { this.hostField = value; } }
        public int Port { get { return this.portField; } set { this.portField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class Param {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class Loc {
        private string lonField;
        private string latField;
        private string tagField;
        private string nodeField;
        private int timeField;
        private int dSecField;
        private int distField;
        private int highwayTimeField;
        private int highwayDSecField;
        private int highwayDistField;
        private int toll_SSField;
        private int toll_SField;
        private int toll_MField;
        private int toll_LField;
        private int toll_LLField;
        
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
        public string Tag { get { return this.tagField; } set { this.tagField = value; } }
        public string Node { get { return this.nodeField; } set { this.nodeField = value; } }
        public int Time { get { return this.timeField; } set { this.timeField = value; } }
        public int DSec { get { return this.dSecField; } set { this.dSecField = value; } }
        public int Dist { get { return this.distField; } set { this.distField = value; } }
        public int HighwayTime { get { return this.highwayTimeField; } set { this.highwayTimeField = value; } }
        public int HighwayDSec { get { return this.highwayDSecField; } set { this.highwayDSecField = value; } }
        public int HighwayDist { get { return this.highwayDistField; } set { this.highwayDistField = value; } }
        public int Toll_SS { get { return this.toll_SSField; } set { this.toll_SSField = value; } }
        public int Toll_S { get { return this.toll_SField; } set { this.toll_SField = value; } }
        public int Toll_M { get { return this.toll_MField; } set { this.toll_MField = value; } }
        public int Toll_L { get { return this.toll_LField; } set { this.toll_LField = value; } }
        public int Toll_LL { get { return this.toll_LLField; } set { this.toll_LLField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class Pnt {
        private string lonField;
        private string latField;
        
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class NWInfo {
        private string folderField;
        private string noteField;
        private bool isDetailExistField;
        private bool isTollExistField;
        private System.Guid nWIDField;
        private System.Guid nWID_WithoutSpeedField;
        
        public string Folder { get { return this.folderField; } set { this.folderField = value; } }
        public string Note { get { return this.noteField; } set { this.noteField = value; } }
        public bool IsDetailExist { get { return this.isDetailExistField; } set { this.isDetailExistField = value; } }
        public bool IsTollExist { get { return this.isTollExistField; } set { this.isTollExistField = value; } }
        public System.Guid NWID { get { return this.nWIDField; } set { this.nWIDField = value; } }
        public System.Guid NWID_WithoutSpeed { get { return this.nWID_WithoutSpeedField; } set { this.nWID_WithoutSpeedField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class GNLParam {
        private int datumField;
        private int coordinateFormatField;
        private string lonField;
        private string latField;
        private int rangeField;
        private int transportField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
        public int Range { get { return this.rangeField; } set { this.rangeField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CRParam {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private int routeKindField;
        private int highwayOutputField;
        private int tollOutputField;
        private int pntsOutputField;
        private int rnsOutputField;
        private int trdsOutputField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public int RouteKind { get { return this.routeKindField; } set { this.routeKindField = value; } }
        public int HighwayOutput { get { return this.highwayOutputField; } set { this.highwayOutputField = value; } }
        public int TollOutput { get { return this.tollOutputField; } set { this.tollOutputField = value; } }
        public int PntsOutput { get { return this.pntsOutputField; } set { this.pntsOutputField = value; } }
        public int RnsOutput { get { return this.rnsOutputField; } set { this.rnsOutputField = value; } }
        public int TrdsOutput { get { return this.trdsOutputField; } set { this.trdsOutputField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CORParam {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private int routeKindField;
        private int highwayOutputField;
        private int tollOutputField;
        private int pntsOutputField;
        private int rnsOutputField;
        private int trdsOutputField;
        private int fixStartField;
        private int fixEndField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public int RouteKind { get { return this.routeKindField; } set { this.routeKindField = value; } }
        public int HighwayOutput { get { return this.highwayOutputField; } set { this.highwayOutputField = value; } }
        public int TollOutput { get { return this.tollOutputField; } set { this.tollOutputField = value; } }
        public int PntsOutput { get { return this.pntsOutputField; } set { this.pntsOutputField = value; } }
        public int RnsOutput { get { return this.rnsOutputField; } set { this.rnsOutputField = value; } }
        public int TrdsOutput { get { return this.trdsOutputField; } set { this.trdsOutputField = value; } }
        public int FixStart { get { return this.fixStartField; } set { this.fixStartField = value; } }
        public int FixEnd { get { return this.fixEndField; } set { this.fixEndField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CAParam {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private NodePnt startPntField;
        private int areaKindField;
        private int areaRangeField;
        private int areaDirectionField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public NodePnt StartPnt { get { return this.startPntField; } set { this.startPntField = value; } }
        public int AreaKind { get { return this.areaKindField; } set { this.areaKindField = value; } }
        public int AreaRange { get { return this.areaRangeField; } set { this.areaRangeField = value; } }
        public int AreaDirection { get { return this.areaDirectionField; } set { this.areaDirectionField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CA2Param {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private NodePnt startPntField;
        private int areaKindField;
        private int areaRangeField;
        private int areaDirectionField;
        private int polygonLevelField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public NodePnt StartPnt { get { return this.startPntField; } set { this.startPntField = value; } }
        public int AreaKind { get { return this.areaKindField; } set { this.areaKindField = value; } }
        public int AreaRange { get { return this.areaRangeField; } set { this.areaRangeField = value; } }
        public int AreaDirection { get { return this.areaDirectionField; } set { this.areaDirectionField = value; } }
        public int PolygonLevel { get { return this.polygonLevelField; } set { this.polygonLevelField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CA3Param {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private NodePnt startPntField;
        private int areaKindField;
        private int areaRangeField;
        private int areaDirectionField;
        private int donutPolygonLevelField;
        private int polygonDetailField;
        private int polygonKindField;
        private int polygonLevelField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public NodePnt StartPnt { get { return this.startPntField; } set { this.startPntField = value; } }
        public int AreaKind { get { return this.areaKindField; } set { this.areaKindField = value; } }
        public int AreaRange { get { return this.areaRangeField; } set { this.areaRangeField = value; } }
        public int AreaDirection { get { return this.areaDirectionField; } set { this.areaDirectionField = value; } }
        public int DonutPolygonLevel { get { return this.donutPolygonLevelField; } set { this.donutPolygonLevelField = value; } }
        public int PolygonDetail { get { return this.polygonDetailField; } set { this.polygonDetailField = value; } }
        public int PolygonKind { get { return this.polygonKindField; } set { this.polygonKindField = value; } }
        public int PolygonLevel { get { return this.polygonLevelField; } set { this.polygonLevelField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class GSParam {
        private string linkCodeField;
        private int speedFlagField;
        private int datumField;
        private int coordinateFormatField;
        
        public string LinkCode { get { return this.linkCodeField; } set { this.linkCodeField = value; } }
        public int SpeedFlag { get { return this.speedFlagField; } set { this.speedFlagField = value; } }
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class SSParam {
        private string linkCodeField;
        private int speedFlagField;
        private int speedABField;
        private int speedBAField;
        
        public string LinkCode { get { return this.linkCodeField; } set { this.linkCodeField = value; } }
        public int SpeedFlag { get { return this.speedFlagField; } set { this.speedFlagField = value; } }
        public int SpeedAB { get { return this.speedABField; } set { this.speedABField = value; } }
        public int SpeedBA { get { return this.speedBAField; } set { this.speedBAField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class CSLParam {
        private int datumField;
        private int coordinateFormatField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class RoadInfo {
        private string linkCodeField;
        private int censusTrafficField;
        private int roadKindField;
        private int roadWidthCodeField;
        
        public string LinkCode { get { return this.linkCodeField; } set { this.linkCodeField = value; } }
        public int CensusTraffic { get { return this.censusTrafficField; } set { this.censusTrafficField = value; } }
        public int RoadKind { get { return this.roadKindField; } set { this.roadKindField = value; } }
        public int RoadWidthCode { get { return this.roadWidthCodeField; } set { this.roadWidthCodeField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public partial class COPParam {
        private int datumField;
        private int coordinateFormatField;
        private int calcKindField;
        private int transportField;
        private int tonKmTypeField;
        private int pntsOutputField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int CoordinateFormat { get { return this.coordinateFormatField; } set { this.coordinateFormatField = value; } }
        public int CalcKind { get { return this.calcKindField; } set { this.calcKindField = value; } }
        public int Transport { get { return this.transportField; } set { this.transportField = value; } }
        public int TonKmType { get { return this.tonKmTypeField; } set { this.tonKmTypeField = value; } }
        public int PntsOutput { get { return this.pntsOutputField; } set { this.pntsOutputField = value; } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void InvokeServiceCompletedEventHandler(object sender, InvokeServiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InvokeServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal InvokeServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public bool Result { get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void InvokeServiceSeparateCompletedEventHandler(object sender, InvokeServiceSeparateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InvokeServiceSeparateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal InvokeServiceSeparateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public bool Result { get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetNearestLinkCompletedEventHandler(object sender, GetNearestLinkCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNearestLinkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetNearestLinkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetNearestLink2CompletedEventHandler(object sender, GetNearestLink2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNearestLink2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetNearestLink2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetCensusTrafficAndLinkShapeCompletedEventHandler(object sender, GetCensusTrafficAndLinkShapeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCensusTrafficAndLinkShapeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetCensusTrafficAndLinkShapeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcRouteCompletedEventHandler(object sender, CalcRouteCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcRouteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcRouteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOptRouteCompletedEventHandler(object sender, CalcOptRouteCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOptRouteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOptRouteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOptRoute2CompletedEventHandler(object sender, CalcOptRoute2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOptRoute2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOptRoute2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcAreaCompletedEventHandler(object sender, CalcAreaCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcAreaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcAreaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcArea2CompletedEventHandler(object sender, CalcArea2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcArea2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcArea2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcArea3CompletedEventHandler(object sender, CalcArea3CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcArea3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcArea3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOneWayCompletedEventHandler(object sender, CalcOneWayCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOneWayCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOneWayCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOneWay2CompletedEventHandler(object sender, CalcOneWay2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOneWay2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOneWay2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOneWay3CompletedEventHandler(object sender, CalcOneWay3CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOneWay3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOneWay3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcOneWay4CompletedEventHandler(object sender, CalcOneWay4CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcOneWay4CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcOneWay4CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetNearestNodeCompletedEventHandler(object sender, GetNearestNodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNearestNodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetNearestNodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void EnumNearNodeCompletedEventHandler(object sender, EnumNearNodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EnumNearNodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal EnumNearNodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetNetworkInfoCompletedEventHandler(object sender, GetNetworkInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNetworkInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetNetworkInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetSpeedCompletedEventHandler(object sender, GetSpeedCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSpeedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetSpeedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetSpeed2CompletedEventHandler(object sender, GetSpeed2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSpeed2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetSpeed2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SetSpeedCompletedEventHandler(object sender, SetSpeedCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetSpeedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SetSpeedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SetSpeed2CompletedEventHandler(object sender, SetSpeed2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetSpeed2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SetSpeed2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetListenerProcessInfoCompletedEventHandler(object sender, GetListenerProcessInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetListenerProcessInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetListenerProcessInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetDCWSMessageCompletedEventHandler(object sender, GetDCWSMessageCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDCWSMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetDCWSMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetLinkWithinRectCompletedEventHandler(object sender, GetLinkWithinRectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLinkWithinRectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetLinkWithinRectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CalcStraightLineCompletedEventHandler(object sender, CalcStraightLineCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CalcStraightLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CalcStraightLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetRoadKindCompletedEventHandler(object sender, GetRoadKindCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRoadKindCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetRoadKindCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetRoadWidthCodeCompletedEventHandler(object sender, GetRoadWidthCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRoadWidthCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetRoadWidthCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetRoadInfoAndLinkShapeCompletedEventHandler(object sender, GetRoadInfoAndLinkShapeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRoadInfoAndLinkShapeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetRoadInfoAndLinkShapeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetRoadInfoWithinRectCompletedEventHandler(object sender, GetRoadInfoWithinRectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRoadInfoWithinRectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetRoadInfoWithinRectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetRoadInfoDistanceCompletedEventHandler(object sender, GetRoadInfoDistanceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRoadInfoDistanceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetRoadInfoDistanceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void StartCalcOptPntCompletedEventHandler(object sender, StartCalcOptPntCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StartCalcOptPntCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal StartCalcOptPntCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CheckRequestCompletedEventHandler(object sender, CheckRequestCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CheckRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CancelRequestCompletedEventHandler(object sender, CancelRequestCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CancelRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetCalcOptPntCompletedEventHandler(object sender, GetCalcOptPntCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCalcOptPntCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetCalcOptPntCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
}

#pragma warning restore 1591
