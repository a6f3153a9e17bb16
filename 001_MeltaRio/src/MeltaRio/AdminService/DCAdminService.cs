namespace MeltaRio.AdminService {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class Environ {
        
        private string userIDField;
        
        private string uUIDField;
        
        private string hWUIDField;
        
        private string wSURLField;
        
        private string hostField;
        
        private int portField;
        
        /// <remarks/>
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        public string HWUID {
            get {
                return this.hWUIDField;
            }
            set {
                this.hWUIDField = value;
            }
        }
        
        /// <remarks/>
        public string WSURL {
            get {
                return this.wSURLField;
            }
            set {
                this.wSURLField = value;
            }
        }
        
        /// <remarks/>
        public string Host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class UserInfo {
        
        private string userIDField;
        
        private string passwordField;
        
        private string pINField;
        
        private string ipField;
        
        private string serviceCodeField;
        
        private string startDateField;
        
        private string endDateField;
        
        private string nameField;
        
        private string name_KanaField;
        
        private string companyField;
        
        private string company_KanaField;
        
        private string departmentField;
        
        private string zipCodeField;
        
        private string addressField;
        
        private string telNoField;
        
        private string faxNoField;
        
        private string mailField;
        
        private string salesCompanyField;
        
        /// <remarks/>
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public string PIN {
            get {
                return this.pINField;
            }
            set {
                this.pINField = value;
            }
        }
        
        /// <remarks/>
        public string IP {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        public string EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Name_Kana {
            get {
                return this.name_KanaField;
            }
            set {
                this.name_KanaField = value;
            }
        }
        
        /// <remarks/>
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        public string Company_Kana {
            get {
                return this.company_KanaField;
            }
            set {
                this.company_KanaField = value;
            }
        }
        
        /// <remarks/>
        public string Department {
            get {
                return this.departmentField;
            }
            set {
                this.departmentField = value;
            }
        }
        
        /// <remarks/>
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        public string TelNo {
            get {
                return this.telNoField;
            }
            set {
                this.telNoField = value;
            }
        }
        
        /// <remarks/>
        public string FaxNo {
            get {
                return this.faxNoField;
            }
            set {
                this.faxNoField = value;
            }
        }
        
        /// <remarks/>
        public string Mail {
            get {
                return this.mailField;
            }
            set {
                this.mailField = value;
            }
        }
        
        /// <remarks/>
        public string SalesCompany {
            get {
                return this.salesCompanyField;
            }
            set {
                this.salesCompanyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class UserInformation2 {
        
        private string memberKindField;
        
        private string expiryDateField;
        
        private int calcIntervalField;
        
        private int calcRouteMaxLocsField;
        
        private int calcOptRouteMaxLocsField;
        
        private int calcAreaMaxTimeField;
        
        private int calcAreaMaxDistField;
        
        private int calcAreaMaxLocsField;
        
        private int geoMaxAddressLevelField;
        
        private int geoIntervalField;
        
        private int geoEnumIntervalField;
        
        private int geoMaxLocsField;
        
        private int calcCountField;
        
        private int maxCalcCountField;
        
        private int geoCountField;
        
        private int maxGeoCountField;
        
        private int expand_I32_1Field;
        
        private int expand_I32_2Field;
        
        private int expand_I32_3Field;
        
        private int expand_I32_4Field;
        
        private string expand_Str_1Field;
        
        private string expand_Str_2Field;
        
        private string expand_Str_3Field;
        
        private string expand_Str_4Field;
        
        /// <remarks/>
        public string MemberKind {
            get {
                return this.memberKindField;
            }
            set {
                this.memberKindField = value;
            }
        }
        
        /// <remarks/>
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        /// <remarks/>
        public int CalcInterval {
            get {
                return this.calcIntervalField;
            }
            set {
                this.calcIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int CalcRouteMaxLocs {
            get {
                return this.calcRouteMaxLocsField;
            }
            set {
                this.calcRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcOptRouteMaxLocs {
            get {
                return this.calcOptRouteMaxLocsField;
            }
            set {
                this.calcOptRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxTime {
            get {
                return this.calcAreaMaxTimeField;
            }
            set {
                this.calcAreaMaxTimeField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxDist {
            get {
                return this.calcAreaMaxDistField;
            }
            set {
                this.calcAreaMaxDistField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxLocs {
            get {
                return this.calcAreaMaxLocsField;
            }
            set {
                this.calcAreaMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxAddressLevel {
            get {
                return this.geoMaxAddressLevelField;
            }
            set {
                this.geoMaxAddressLevelField = value;
            }
        }
        
        /// <remarks/>
        public int GeoInterval {
            get {
                return this.geoIntervalField;
            }
            set {
                this.geoIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoEnumInterval {
            get {
                return this.geoEnumIntervalField;
            }
            set {
                this.geoEnumIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxLocs {
            get {
                return this.geoMaxLocsField;
            }
            set {
                this.geoMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcCount {
            get {
                return this.calcCountField;
            }
            set {
                this.calcCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxCalcCount {
            get {
                return this.maxCalcCountField;
            }
            set {
                this.maxCalcCountField = value;
            }
        }
        
        /// <remarks/>
        public int GeoCount {
            get {
                return this.geoCountField;
            }
            set {
                this.geoCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxGeoCount {
            get {
                return this.maxGeoCountField;
            }
            set {
                this.maxGeoCountField = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_1 {
            get {
                return this.expand_I32_1Field;
            }
            set {
                this.expand_I32_1Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_2 {
            get {
                return this.expand_I32_2Field;
            }
            set {
                this.expand_I32_2Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_3 {
            get {
                return this.expand_I32_3Field;
            }
            set {
                this.expand_I32_3Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_4 {
            get {
                return this.expand_I32_4Field;
            }
            set {
                this.expand_I32_4Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_1 {
            get {
                return this.expand_Str_1Field;
            }
            set {
                this.expand_Str_1Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_2 {
            get {
                return this.expand_Str_2Field;
            }
            set {
                this.expand_Str_2Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_3 {
            get {
                return this.expand_Str_3Field;
            }
            set {
                this.expand_Str_3Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_4 {
            get {
                return this.expand_Str_4Field;
            }
            set {
                this.expand_Str_4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class UserInformation3 {
        
        private string memberKindField;
        
        private string expiryDateField;
        
        private int calcIntervalField;
        
        private int calcRouteMaxLocsField;
        
        private int calcOptRouteMaxLocsField;
        
        private int calcAreaMaxTimeField;
        
        private int calcAreaMaxDistField;
        
        private int calcAreaMaxLocsField;
        
        private int geoMaxAddressLevelField;
        
        private int geoIntervalField;
        
        private int geoEnumIntervalField;
        
        private int geoMaxLocsField;
        
        private int calcCountField;
        
        private int maxCalcCountField;
        
        private int geoCountField;
        
        private int maxGeoCountField;
        
        private string serviceCodeField;
        
        private int maxConnectionField;
        
        private int expand_I32_1Field;
        
        private int expand_I32_2Field;
        
        private int expand_I32_3Field;
        
        private int expand_I32_4Field;
        
        private string expand_Str_1Field;
        
        private string expand_Str_2Field;
        
        private string expand_Str_3Field;
        
        private string expand_Str_4Field;
        
        /// <remarks/>
        public string MemberKind {
            get {
                return this.memberKindField;
            }
            set {
                this.memberKindField = value;
            }
        }
        
        /// <remarks/>
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        /// <remarks/>
        public int CalcInterval {
            get {
                return this.calcIntervalField;
            }
            set {
                this.calcIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int CalcRouteMaxLocs {
            get {
                return this.calcRouteMaxLocsField;
            }
            set {
                this.calcRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcOptRouteMaxLocs {
            get {
                return this.calcOptRouteMaxLocsField;
            }
            set {
                this.calcOptRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxTime {
            get {
                return this.calcAreaMaxTimeField;
            }
            set {
                this.calcAreaMaxTimeField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxDist {
            get {
                return this.calcAreaMaxDistField;
            }
            set {
                this.calcAreaMaxDistField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxLocs {
            get {
                return this.calcAreaMaxLocsField;
            }
            set {
                this.calcAreaMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxAddressLevel {
            get {
                return this.geoMaxAddressLevelField;
            }
            set {
                this.geoMaxAddressLevelField = value;
            }
        }
        
        /// <remarks/>
        public int GeoInterval {
            get {
                return this.geoIntervalField;
            }
            set {
                this.geoIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoEnumInterval {
            get {
                return this.geoEnumIntervalField;
            }
            set {
                this.geoEnumIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxLocs {
            get {
                return this.geoMaxLocsField;
            }
            set {
                this.geoMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcCount {
            get {
                return this.calcCountField;
            }
            set {
                this.calcCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxCalcCount {
            get {
                return this.maxCalcCountField;
            }
            set {
                this.maxCalcCountField = value;
            }
        }
        
        /// <remarks/>
        public int GeoCount {
            get {
                return this.geoCountField;
            }
            set {
                this.geoCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxGeoCount {
            get {
                return this.maxGeoCountField;
            }
            set {
                this.maxGeoCountField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public int MaxConnection {
            get {
                return this.maxConnectionField;
            }
            set {
                this.maxConnectionField = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_1 {
            get {
                return this.expand_I32_1Field;
            }
            set {
                this.expand_I32_1Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_2 {
            get {
                return this.expand_I32_2Field;
            }
            set {
                this.expand_I32_2Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_3 {
            get {
                return this.expand_I32_3Field;
            }
            set {
                this.expand_I32_3Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_4 {
            get {
                return this.expand_I32_4Field;
            }
            set {
                this.expand_I32_4Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_1 {
            get {
                return this.expand_Str_1Field;
            }
            set {
                this.expand_Str_1Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_2 {
            get {
                return this.expand_Str_2Field;
            }
            set {
                this.expand_Str_2Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_3 {
            get {
                return this.expand_Str_3Field;
            }
            set {
                this.expand_Str_3Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_4 {
            get {
                return this.expand_Str_4Field;
            }
            set {
                this.expand_Str_4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class UserInformation4 {
        
        private string memberKindField;
        
        private string expiryDateField;
        
        private int calcIntervalField;
        
        private int calcRouteMaxLocsField;
        
        private int calcOptRouteMaxLocsField;
        
        private int calcAreaMaxTimeField;
        
        private int calcAreaMaxDistField;
        
        private int calcAreaMaxLocsField;
        
        private int geoMaxAddressLevelField;
        
        private int geoIntervalField;
        
        private int geoEnumIntervalField;
        
        private int geoMaxLocsField;
        
        private int calcCountField;
        
        private int maxCalcCountField;
        
        private int geoCountField;
        
        private int maxGeoCountField;
        
        private string serviceCodeField;
        
        private int maxConnectionField;
        
        private int calcOptPntMaxLocsField;
        
        private int expand_I32_1Field;
        
        private int expand_I32_2Field;
        
        private int expand_I32_3Field;
        
        private int expand_I32_4Field;
        
        private string expand_Str_1Field;
        
        private string expand_Str_2Field;
        
        private string expand_Str_3Field;
        
        private string expand_Str_4Field;
        
        /// <remarks/>
        public string MemberKind {
            get {
                return this.memberKindField;
            }
            set {
                this.memberKindField = value;
            }
        }
        
        /// <remarks/>
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        /// <remarks/>
        public int CalcInterval {
            get {
                return this.calcIntervalField;
            }
            set {
                this.calcIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int CalcRouteMaxLocs {
            get {
                return this.calcRouteMaxLocsField;
            }
            set {
                this.calcRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcOptRouteMaxLocs {
            get {
                return this.calcOptRouteMaxLocsField;
            }
            set {
                this.calcOptRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxTime {
            get {
                return this.calcAreaMaxTimeField;
            }
            set {
                this.calcAreaMaxTimeField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxDist {
            get {
                return this.calcAreaMaxDistField;
            }
            set {
                this.calcAreaMaxDistField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxLocs {
            get {
                return this.calcAreaMaxLocsField;
            }
            set {
                this.calcAreaMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxAddressLevel {
            get {
                return this.geoMaxAddressLevelField;
            }
            set {
                this.geoMaxAddressLevelField = value;
            }
        }
        
        /// <remarks/>
        public int GeoInterval {
            get {
                return this.geoIntervalField;
            }
            set {
                this.geoIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoEnumInterval {
            get {
                return this.geoEnumIntervalField;
            }
            set {
                this.geoEnumIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxLocs {
            get {
                return this.geoMaxLocsField;
            }
            set {
                this.geoMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcCount {
            get {
                return this.calcCountField;
            }
            set {
                this.calcCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxCalcCount {
            get {
                return this.maxCalcCountField;
            }
            set {
                this.maxCalcCountField = value;
            }
        }
        
        /// <remarks/>
        public int GeoCount {
            get {
                return this.geoCountField;
            }
            set {
                this.geoCountField = value;
            }
        }
        
        /// <remarks/>
        public int MaxGeoCount {
            get {
                return this.maxGeoCountField;
            }
            set {
                this.maxGeoCountField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public int MaxConnection {
            get {
                return this.maxConnectionField;
            }
            set {
                this.maxConnectionField = value;
            }
        }
        
        /// <remarks/>
        public int CalcOptPntMaxLocs {
            get {
                return this.calcOptPntMaxLocsField;
            }
            set {
                this.calcOptPntMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_1 {
            get {
                return this.expand_I32_1Field;
            }
            set {
                this.expand_I32_1Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_2 {
            get {
                return this.expand_I32_2Field;
            }
            set {
                this.expand_I32_2Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_3 {
            get {
                return this.expand_I32_3Field;
            }
            set {
                this.expand_I32_3Field = value;
            }
        }
        
        /// <remarks/>
        public int Expand_I32_4 {
            get {
                return this.expand_I32_4Field;
            }
            set {
                this.expand_I32_4Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_1 {
            get {
                return this.expand_Str_1Field;
            }
            set {
                this.expand_Str_1Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_2 {
            get {
                return this.expand_Str_2Field;
            }
            set {
                this.expand_Str_2Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_3 {
            get {
                return this.expand_Str_3Field;
            }
            set {
                this.expand_Str_3Field = value;
            }
        }
        
        /// <remarks/>
        public string Expand_Str_4 {
            get {
                return this.expand_Str_4Field;
            }
            set {
                this.expand_Str_4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class UserInformation {
        
        private string memberKindField;
        
        private string expiryDateField;
        
        private int calcIntervalField;
        
        private int calcRouteMaxLocsField;
        
        private int calcOptRouteMaxLocsField;
        
        private int calcAreaMaxTimeField;
        
        private int calcAreaMaxDistField;
        
        private int calcAreaMaxLocsField;
        
        private int geoMaxAddressLevelField;
        
        private int geoIntervalField;
        
        private int geoEnumIntervalField;
        
        private int geoMaxLocsField;
        
        /// <remarks/>
        public string MemberKind {
            get {
                return this.memberKindField;
            }
            set {
                this.memberKindField = value;
            }
        }
        
        /// <remarks/>
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        /// <remarks/>
        public int CalcInterval {
            get {
                return this.calcIntervalField;
            }
            set {
                this.calcIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int CalcRouteMaxLocs {
            get {
                return this.calcRouteMaxLocsField;
            }
            set {
                this.calcRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcOptRouteMaxLocs {
            get {
                return this.calcOptRouteMaxLocsField;
            }
            set {
                this.calcOptRouteMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxTime {
            get {
                return this.calcAreaMaxTimeField;
            }
            set {
                this.calcAreaMaxTimeField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxDist {
            get {
                return this.calcAreaMaxDistField;
            }
            set {
                this.calcAreaMaxDistField = value;
            }
        }
        
        /// <remarks/>
        public int CalcAreaMaxLocs {
            get {
                return this.calcAreaMaxLocsField;
            }
            set {
                this.calcAreaMaxLocsField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxAddressLevel {
            get {
                return this.geoMaxAddressLevelField;
            }
            set {
                this.geoMaxAddressLevelField = value;
            }
        }
        
        /// <remarks/>
        public int GeoInterval {
            get {
                return this.geoIntervalField;
            }
            set {
                this.geoIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoEnumInterval {
            get {
                return this.geoEnumIntervalField;
            }
            set {
                this.geoEnumIntervalField = value;
            }
        }
        
        /// <remarks/>
        public int GeoMaxLocs {
            get {
                return this.geoMaxLocsField;
            }
            set {
                this.geoMaxLocsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.zalsano.co.jp/DCADMIN")]
    public partial class NWInfo {
        
        private string folderField;
        
        private string noteField;
        
        private bool isDetailExistField;
        
        private bool isTollExistField;
        
        private System.Guid nWIDField;
        
        private System.Guid nWID_WithoutSpeedField;
        
        /// <remarks/>
        public string Folder {
            get {
                return this.folderField;
            }
            set {
                this.folderField = value;
            }
        }
        
        /// <remarks/>
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public bool IsDetailExist {
            get {
                return this.isDetailExistField;
            }
            set {
                this.isDetailExistField = value;
            }
        }
        
        /// <remarks/>
        public bool IsTollExist {
            get {
                return this.isTollExistField;
            }
            set {
                this.isTollExistField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid NWID {
            get {
                return this.nWIDField;
            }
            set {
                this.nWIDField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid NWID_WithoutSpeed {
            get {
                return this.nWID_WithoutSpeedField;
            }
            set {
                this.nWID_WithoutSpeedField = value;
            }
        }
    }
}
