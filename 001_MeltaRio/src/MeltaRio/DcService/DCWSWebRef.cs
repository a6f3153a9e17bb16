#pragma warning disable 1591

namespace MeltaRio.DcService
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class ENNParam {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int transportField;
        
        private NodePnt startPntField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int Transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
        
        public NodePnt StartPnt {
            get {
                return this.startPntField;
            }
            set {
                this.startPntField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class NodePnt {
        
        private string lonField;
        
        private string latField;
        
        private string nodeField;
        
        public string Lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        public string Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        public string Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class GNNParam {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int transportField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int Transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class TrdList {
        
        private Trd[] trdsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Trd[] Trds {
            get {
                return this.trdsField;
            }
            set {
                this.trdsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class Trd {
        
        private string inRdNameField;
        
        private string inICNameField;
        
        private string outRdNameField;
        
        private string outICNameField;
        
        private int toll_SSField;
        
        private int toll_SField;
        
        private int toll_MField;
        
        private int toll_LField;
        
        private int toll_LLField;
        
        private int distField;
        
        public string InRdName {
            get {
                return this.inRdNameField;
            }
            set {
                this.inRdNameField = value;
            }
        }
        
        public string InICName {
            get {
                return this.inICNameField;
            }
            set {
                this.inICNameField = value;
            }
        }
        
        public string OutRdName {
            get {
                return this.outRdNameField;
            }
            set {
                this.outRdNameField = value;
            }
        }
        
        public string OutICName {
            get {
                return this.outICNameField;
            }
            set {
                this.outICNameField = value;
            }
        }
        
        public int Toll_SS {
            get {
                return this.toll_SSField;
            }
            set {
                this.toll_SSField = value;
            }
        }
        
        public int Toll_S {
            get {
                return this.toll_SField;
            }
            set {
                this.toll_SField = value;
            }
        }
        
        public int Toll_M {
            get {
                return this.toll_MField;
            }
            set {
                this.toll_MField = value;
            }
        }
        
        public int Toll_L {
            get {
                return this.toll_LField;
            }
            set {
                this.toll_LField = value;
            }
        }
        
        public int Toll_LL {
            get {
                return this.toll_LLField;
            }
            set {
                this.toll_LLField = value;
            }
        }
        
        public int Dist {
            get {
                return this.distField;
            }
            set {
                this.distField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class RnList {
        
        private Rn[] rnsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Rn[] Rns {
            get {
                return this.rnsField;
            }
            set {
                this.rnsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class Rn {
        
        private int locFlagField;
        
        private int linkFlagField;
        
        private string nLCodeField;
        
        private string nameField;
        
        private int timeField;
        
        private int dSecField;
        
        private int distField;
        
        private int iCTypeField;
        
        private int toll_SSField;
        
        private int toll_SField;
        
        private int toll_MField;
        
        private int toll_LField;
        
        private int toll_LLField;
        
        private string lonField;
        
        private string latField;
        
        public int LocFlag {
            get {
                return this.locFlagField;
            }
            set {
                this.locFlagField = value;
            }
        }
        
        public int LinkFlag {
            get {
                return this.linkFlagField;
            }
            set {
                this.linkFlagField = value;
            }
        }
        
        public string NLCode {
            get {
                return this.nLCodeField;
            }
            set {
                this.nLCodeField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        public int DSec {
            get {
                return this.dSecField;
            }
            set {
                this.dSecField = value;
            }
        }
        
        public int Dist {
            get {
                return this.distField;
            }
            set {
                this.distField = value;
            }
        }
        
        public int ICType {
            get {
                return this.iCTypeField;
            }
            set {
                this.iCTypeField = value;
            }
        }
        
        public int Toll_SS {
            get {
                return this.toll_SSField;
            }
            set {
                this.toll_SSField = value;
            }
        }
        
        public int Toll_S {
            get {
                return this.toll_SField;
            }
            set {
                this.toll_SField = value;
            }
        }
        
        public int Toll_M {
            get {
                return this.toll_MField;
            }
            set {
                this.toll_MField = value;
            }
        }
        
        public int Toll_L {
            get {
                return this.toll_LField;
            }
            set {
                this.toll_LField = value;
            }
        }
        
        public int Toll_LL {
            get {
                return this.toll_LLField;
            }
            set {
                this.toll_LLField = value;
            }
        }
        
        public string Lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        public string Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class PntList {
        
        private Pnt[] pntsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Pnt[] Pnts {
            get {
                return this.pntsField;
            }
            set {
                this.pntsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class COW4Param {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int calcKindField;
        
        private int transportField;
        
        private NodePnt startPntField;
        
        private int areaKindField;
        
        private int areaRangeField;
        
        private int areaDirectionField;
        
        private int highwayOutputField;
        
        private int tollOutputField;
        
        private int pntsOutputField;
        
        private int rnsOutputField;
        
        private int trdsOutputField;
        
        private int routeKindField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int CalcKind {
            get {
                return this.calcKindField;
            }
            set {
                this.calcKindField = value;
            }
        }
        
        public int Transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
        
        public NodePnt StartPnt {
            get {
                return this.startPntField;
            }
            set {
                this.startPntField = value;
            }
        }
        
        public int AreaKind {
            get {
                return this.areaKindField;
            }
            set {
                this.areaKindField = value;
            }
        }
        
        public int AreaRange {
            get {
                return this.areaRangeField;
            }
            set {
                this.areaRangeField = value;
            }
        }
        
        public int AreaDirection {
            get {
                return this.areaDirectionField;
            }
            set {
                this.areaDirectionField = value;
            }
        }
        
        public int HighwayOutput {
            get {
                return this.highwayOutputField;
            }
            set {
                this.highwayOutputField = value;
            }
        }
        
        public int TollOutput {
            get {
                return this.tollOutputField;
            }
            set {
                this.tollOutputField = value;
            }
        }
        
        public int PntsOutput {
            get {
                return this.pntsOutputField;
            }
            set {
                this.pntsOutputField = value;
            }
        }
        
        public int RnsOutput {
            get {
                return this.rnsOutputField;
            }
            set {
                this.rnsOutputField = value;
            }
        }
        
        public int TrdsOutput {
            get {
                return this.trdsOutputField;
            }
            set {
                this.trdsOutputField = value;
            }
        }
        
        public int RouteKind {
            get {
                return this.routeKindField;
            }
            set {
                this.routeKindField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class COW3Param {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int calcKindField;
        
        private int transportField;
        
        private NodePnt startPntField;
        
        private int areaKindField;
        
        private int areaRangeField;
        
        private int areaDirectionField;
        
        private int highwayOutputField;
        
        private int tollOutputField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int CalcKind {
            get {
                return this.calcKindField;
            }
            set {
                this.calcKindField = value;
            }
        }
        
        public int Transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
        
        public NodePnt StartPnt {
            get {
                return this.startPntField;
            }
            set {
                this.startPntField = value;
            }
        }
        
        public int AreaKind {
            get {
                return this.areaKindField;
            }
            set {
                this.areaKindField = value;
            }
        }
        
        public int AreaRange {
            get {
                return this.areaRangeField;
            }
            set {
                this.areaRangeField = value;
            }
        }
        
        public int AreaDirection {
            get {
                return this.areaDirectionField;
            }
            set {
                this.areaDirectionField = value;
            }
        }
        
        public int HighwayOutput {
            get {
                return this.highwayOutputField;
            }
            set {
                this.highwayOutputField = value;
            }
        }
        
        public int TollOutput {
            get {
                return this.tollOutputField;
            }
            set {
                this.tollOutputField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class COW2Param {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int calcKindField;
        
        private int notUseHiwayField;
        
        private GeoPnt startGeoPntField;
        
        private int areaKindField;
        
        private int areaRangeField;
        
        private int areaDirectionField;
        
        private int highwayOutputField;
        
        private int tollOutputField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int CalcKind {
            get {
                return this.calcKindField;
            }
            set {
                this.calcKindField = value;
            }
        }
        
        public int NotUseHiway {
            get {
                return this.notUseHiwayField;
            }
            set {
                this.notUseHiwayField = value;
            }
        }
        
        public GeoPnt StartGeoPnt {
            get {
                return this.startGeoPntField;
            }
            set {
                this.startGeoPntField = value;
            }
        }
        
        public int AreaKind {
            get {
                return this.areaKindField;
            }
            set {
                this.areaKindField = value;
            }
        }
        
        public int AreaRange {
            get {
                return this.areaRangeField;
            }
            set {
                this.areaRangeField = value;
            }
        }
        
        public int AreaDirection {
            get {
                return this.areaDirectionField;
            }
            set {
                this.areaDirectionField = value;
            }
        }
        
        public int HighwayOutput {
            get {
                return this.highwayOutputField;
            }
            set {
                this.highwayOutputField = value;
            }
        }
        
        public int TollOutput {
            get {
                return this.tollOutputField;
            }
            set {
                this.tollOutputField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class GeoPnt {
        
        private string searchStringField;
        
        private int geoLevelField;
        
        private string addrCodeField;
        
        private string addressField;
        
        private string restAddressField;
        
        private string zipCodeField;
        
        private string lonField;
        
        private string latField;
        
        private string nodeField;
        
        public string SearchString {
            get {
                return this.searchStringField;
            }
            set {
                this.searchStringField = value;
            }
        }
        
        public int GeoLevel {
            get {
                return this.geoLevelField;
            }
            set {
                this.geoLevelField = value;
            }
        }
        
        public string AddrCode {
            get {
                return this.addrCodeField;
            }
            set {
                this.addrCodeField = value;
            }
        }
        
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string RestAddress {
            get {
                return this.restAddressField;
            }
            set {
                this.restAddressField = value;
            }
        }
        
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        public string Lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        public string Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        public string Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class GeoLoc {
        
        private string searchStringField;
        
        private int geoLevelField;
        
        private string addrCodeField;
        
        private string addressField;
        
        private string restAddressField;
        
        private string zipCodeField;
        
        private string nodeField;
        
        private string lonField;
        
        private string latField;
        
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

        private string tagField;

        public string SearchString
        {
            get
            {
                return this.searchStringField;
            }
            set
            {
                this.searchStringField = value;
            }
        }
        
        public int GeoLevel {
            get {
                return this.geoLevelField;
            }
            set {
                this.geoLevelField = value;
            }
        }
        
        public string AddrCode {
            get {
                return this.addrCodeField;
            }
            set {
                this.addrCodeField = value;
            }
        }
        
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string RestAddress {
            get {
                return this.restAddressField;
            }
            set {
                this.restAddressField = value;
            }
        }
        
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        public string Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
        
        public string Lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        public string Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        public int Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        public int DSec {
            get {
                return this.dSecField;
            }
            set {
                this.dSecField = value;
            }
        }
        
        public int Dist {
            get {
                return this.distField;
            }
            set {
                this.distField = value;
            }
        }
        
        public int HighwayTime {
            get {
                return this.highwayTimeField;
            }
            set {
                this.highwayTimeField = value;
            }
        }
        
        public int HighwayDSec {
            get {
                return this.highwayDSecField;
            }
            set {
                this.highwayDSecField = value;
            }
        }
        
        public int HighwayDist {
            get {
                return this.highwayDistField;
            }
            set {
                this.highwayDistField = value;
            }
        }
        
        public int Toll_SS {
            get {
                return this.toll_SSField;
            }
            set {
                this.toll_SSField = value;
            }
        }
        
        public int Toll_S {
            get {
                return this.toll_SField;
            }
            set {
                this.toll_SField = value;
            }
        }
        
        public int Toll_M {
            get {
                return this.toll_MField;
            }
            set {
                this.toll_MField = value;
            }
        }
        
        public int Toll_L {
            get {
                return this.toll_LField;
            }
            set {
                this.toll_LField = value;
            }
        }
        
        public int Toll_LL {
            get {
                return this.toll_LLField;
            }
            set {
                this.toll_LLField = value;
            }
        }

        public string Tag
        {
            get
            {
                return this.tagField;
            }
            set
            {
                this.tagField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/DCWS")]
    public class COWParam {
        
        private int datumField;
        
        private int coordinateFormatField;
        
        private int calcKindField;
        
        private int notUseHiwayField;
        
        private GeoPnt startGeoPntField;
        
        private int areaKindField;
        
        private int areaRangeField;
        
        private int areaDirectionField;
        
        public int Datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        public int CoordinateFormat {
            get {
                return this.coordinateFormatField;
            }
            set {
                this.coordinateFormatField = value;
            }
        }
        
        public int CalcKind {
            get {
                return this.calcKindField;
            }
            set {
                this.calcKindField = value;
            }
        }
        
        public int NotUseHiway {
            get {
                return this.notUseHiwayField;
            }
            set {
                this.notUseHiwayField = value;
            }
        }
        
        public GeoPnt StartGeoPnt {
            get {
                return this.startGeoPntField;
            }
            set {
                this.startGeoPntField = value;
            }
        }
        
        public int AreaKind {
            get {
                return this.areaKindField;
            }
            set {
                this.areaKindField = value;
            }
        }
        
        public int AreaRange {
            get {
                return this.areaRangeField;
            }
            set {
                this.areaRangeField = value;
            }
        }
        
        public int AreaDirection {
            get {
                return this.areaDirectionField;
            }
            set {
                this.areaDirectionField = value;
            }
        }
    }
}
#pragma warning restore 1591
