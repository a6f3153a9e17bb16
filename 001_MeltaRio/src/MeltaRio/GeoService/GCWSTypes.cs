#pragma warning disable 1591

namespace MeltaRio.GeoService {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class Param {
        private int addressLevelField;
        private int datumField;
        private string searchEnumStringField;
        private int searchFlagField;
        
        public int AddressLevel { get { return this.addressLevelField; } set { this.addressLevelField = value; } }
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public string SearchEnumString { get { return this.searchEnumStringField; } set { this.searchEnumStringField = value; } }
        public int SearchFlag { get { return this.searchFlagField; } set { this.searchFlagField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class GeoItem {
        private string searchStringField;
        private int resultLevelField;
        private string resultCodeField;
        private string resultAddressField;
        private string resultRestAddressField;
        private string resultZipField;
        private string lonField;
        private string latField;
        private string tagField;
        
        public string SearchString { get { return this.searchStringField; } set { this.searchStringField = value; } }
        public int ResultLevel { get { return this.resultLevelField; } set { this.resultLevelField = value; } }
        public string ResultCode { get { return this.resultCodeField; } set { this.resultCodeField = value; } }
        public string ResultAddress { get { return this.resultAddressField; } set { this.resultAddressField = value; } }
        public string ResultRestAddress { get { return this.resultRestAddressField; } set { this.resultRestAddressField = value; } }
        public string ResultZip { get { return this.resultZipField; } set { this.resultZipField = value; } }
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
        public string Tag { get { return this.tagField; } set { this.tagField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class GeoInfo {
        private string folderField;
        private string noteField;
        
        public string Folder { get { return this.folderField; } set { this.folderField = value; } }
        public string Note { get { return this.noteField; } set { this.noteField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class CommonParam {
        private int datumField;
        private int searchFlagField;
        
        public int Datum { get { return this.datumField; } set { this.datumField = value; } }
        public int SearchFlag { get { return this.searchFlagField; } set { this.searchFlagField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class SearchAddressItem {
        private string searchStringField;
        private int resultLevelField;
        private string resultCodeField;
        private string resultAddressField;
        private string lonField;
        private string latField;
        
        public string SearchString { get { return this.searchStringField; } set { this.searchStringField = value; } }
        public int ResultLevel { get { return this.resultLevelField; } set { this.resultLevelField = value; } }
        public string ResultCode { get { return this.resultCodeField; } set { this.resultCodeField = value; } }
        public string ResultAddress { get { return this.resultAddressField; } set { this.resultAddressField = value; } }
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class SearchAddressCodeItem {
        private string searchAddressCodeField;
        private string resultAddressField;
        private string lonField;
        private string latField;
        
        public string SearchAddressCode { get { return this.searchAddressCodeField; } set { this.searchAddressCodeField = value; } }
        public string ResultAddress { get { return this.resultAddressField; } set { this.resultAddressField = value; } }
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class AddressItem {
        private string addressCodeField;
        private string addressField;
        
        public string AddressCode { get { return this.addressCodeField; } set { this.addressCodeField = value; } }
        public string Address { get { return this.addressField; } set { this.addressField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class CreateFullAddressByCodeItem {
        private string addressCodeField;
        private string fullAddressField;
        
        public string AddressCode { get { return this.addressCodeField; } set { this.addressCodeField = value; } }
        public string FullAddress { get { return this.fullAddressField; } set { this.fullAddressField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class GetNearestAddressItem {
        private string lonField;
        private string latField;
        private string resultCodeField;
        private string resultAddressField;
        
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
        public string ResultCode { get { return this.resultCodeField; } set { this.resultCodeField = value; } }
        public string ResultAddress { get { return this.resultAddressField; } set { this.resultAddressField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class SearchZipItem {
        private string searchZipField;
        private string resultCodeField;
        private string resultAddressField;
        private string lonField;
        private string latField;
        
        public string SearchZip { get { return this.searchZipField; } set { this.searchZipField = value; } }
        public string ResultCode { get { return this.resultCodeField; } set { this.resultCodeField = value; } }
        public string ResultAddress { get { return this.resultAddressField; } set { this.resultAddressField = value; } }
        public string Lon { get { return this.lonField; } set { this.lonField = value; } }
        public string Lat { get { return this.latField; } set { this.latField = value; } }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://distcalc.example/GCWS")]
    public partial class ZipItem {
        private string zipField;
        private string addressCodeField;
        private string addressField;
        
        public string Zip { get { return this.zipField; } set { this.zipField = value; } }
        public string AddressCode { get { return this.addressCodeField; } set { this.addressCodeField = value; } }
        public string Address { get { return this.addressField; } set { this.addressField = value; } }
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
    public delegate void SearchAddressCompletedEventHandler(object sender, SearchAddressCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SearchAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SearchAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SearchAddressCodeCompletedEventHandler(object sender, SearchAddressCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SearchAddressCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SearchAddressCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CountLowerAddressByCodeCompletedEventHandler(object sender, CountLowerAddressByCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CountLowerAddressByCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CountLowerAddressByCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void EnumLowerAddressByCodeCompletedEventHandler(object sender, EnumLowerAddressByCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EnumLowerAddressByCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal EnumLowerAddressByCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CreateFullAddressByCodeCompletedEventHandler(object sender, CreateFullAddressByCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateFullAddressByCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CreateFullAddressByCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetNearestAddressCompletedEventHandler(object sender, GetNearestAddressCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNearestAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetNearestAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SearchZipCompletedEventHandler(object sender, SearchZipCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SearchZipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal SearchZipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CountAddressByZipCompletedEventHandler(object sender, CountAddressByZipCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CountAddressByZipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CountAddressByZipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void EnumAddressByZipCompletedEventHandler(object sender, EnumAddressByZipCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EnumAddressByZipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal EnumAddressByZipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void GetGCWSMessageCompletedEventHandler(object sender, GetGCWSMessageCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetGCWSMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetGCWSMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
}

#pragma warning restore 1591
