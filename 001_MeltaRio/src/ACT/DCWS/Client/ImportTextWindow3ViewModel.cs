/*
 * Holds the state bound to the column-mapping import window: the three item lists the combos show,
 * one selected index per role, the preview DataTable, the Ok flag and the datum choice. Every
 * property setter stores its value and raises NotifyPropertyChanged with the property's own name
 * so bindings refresh. The window fills the lists in place, relying on ObservableCollection's own
 * change events rather than the setters. FieldInfo is a small holder for a field name and whether
 * it was quoted.
 */
using System.Collections.ObjectModel;
using System.Data;
using MeltaRio;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace ACT.DCWS.Client
{
    internal class ImportTextWindow3ViewModel : ViewModelBase
    {
        public ImportTextWindow3ViewModel()
        {
            // The two datum choices are added with Ids 0 and 1, in that order.
            this.datums_.Add(new DatumData() { Id = 0, Name = "日本測地系（旧日本測地系）" });
            this.datums_.Add(new DatumData() { Id = 1, Name = "世界測地系（JGD2000）" });

            // Without global settings, datum_ keeps 0 and the first entry is selected.
            if (Global.Settings != null)
            {
                this.datum_ = Global.Settings.ImportDatum;
            }
        }

        // UiControl.ItemsSourceに使用。こっちはListBox用。
        public ObservableCollection<string> RequiredFields
        {
            get { return this.requiredFields_; }
            set
            {
                this.requiredFields_ = value;
                this.NotifyPropertyChanged("RequiredFields");
            }
        }
        /// <summary>
        /// Holds field names only, in field order. Its Count is the field count that SetIndex,
        /// CheckIndex and HasLonLat use as the range limit.
        /// </summary>
        private ObservableCollection<string> requiredFields_ = new ObservableCollection<string>();

        public ObservableCollection<string> CreatableRequiredFields
        {
            get { return this.creatableRequiredFields_; }
            set
            {
                this.creatableRequiredFields_ = value;
                this.NotifyPropertyChanged("CreatableRequiredFields");
            }
        }
        /// <summary>
        /// Holds the field names plus one trailing entry, so it is one longer than RequiredFields.
        /// </summary>
        private ObservableCollection<string> creatableRequiredFields_ = new ObservableCollection<string>();

        public ObservableCollection<string> CreatableFields  // UiControl.ItemsSourceに使用
        {
            get { return this.creatableFields_; }
            set
            {
                this.creatableFields_ = value;
                this.NotifyPropertyChanged("CreatableFields");
            }
        }
        /// <summary>
        /// Holds the field names plus two trailing entries; index Count-2 of this list equals the
        /// field count.
        /// </summary>
        private ObservableCollection<string> creatableFields_ = new ObservableCollection<string>();

        public int TagIndex // UiControl.SelectedIndexに使用
        {
            get { return this.nameIndex_; }
            set
            {
                this.nameIndex_ = value;
                this.NotifyPropertyChanged("TagIndex");
            }
        }
        /// <summary>
        /// Backs TagIndex. Like every index field here, it starts at 0, the first entry, until the
        /// window assigns an initial value.
        /// </summary>
        private int nameIndex_;

        public int LonIndex // UiControl.SelectedIndexに使用
        {
            get { return this.lonIndex_; }
            set
            {
                this.lonIndex_ = value;
                this.NotifyPropertyChanged("LonIndex");
            }
        }
        private int lonIndex_;

        public int LatIndex // UiControl.SelectedIndexに使用
        {
            get { return this.latIndex_; }
            set
            {
                this.latIndex_ = value;
                this.NotifyPropertyChanged("LatIndex");
            }
        }
        private int latIndex_;

        public int NodeIndex // UiControl.SelectedIndexに使用
        {
            get { return this.nodeIndex_; }
            set
            {
                this.nodeIndex_ = value;
                this.NotifyPropertyChanged("NodeIndex");
            }
        }
        private int nodeIndex_;

        public int AddressIndex // UiControl.SelectedIndexに使用
        {
            get { return this.addressIndex_; }
            set
            {
                this.addressIndex_ = value;
                this.NotifyPropertyChanged("AddressIndex");
            }
        }
        private int addressIndex_;

        public int ZipIndex // UiControl.SelectedIndexに使用
        {
            get { return this.zipIndex_; }
            set
            {
                this.zipIndex_ = value;
                this.NotifyPropertyChanged("ZipIndex");
            }
        }
        private int zipIndex_;

        public int AddressCodeIndex // UiControl.SelectedIndexに使用
        {
            get { return this.addressCodeIndex_; }
            set
            {
                this.addressCodeIndex_ = value;
                this.NotifyPropertyChanged("AddressCodeIndex");
            }
        }
        private int addressCodeIndex_;

        public int NewAddressIndex // UiControl.SelectedIndexに使用
        {
            get { return this.resultAddressIndex_; }
            set
            {
                this.resultAddressIndex_ = value;
                this.NotifyPropertyChanged("NewAddressIndex");
            }
        }
        /// <summary>
        /// Backs NewAddressIndex, just as resultLoadIndex_ below backs LoadIndex.
        /// </summary>
        private int resultAddressIndex_;

        public int LoadIndex // UiControl.SelectedIndexに使用
        {
            get { return this.resultLoadIndex_; }
            set
            {
                this.resultLoadIndex_ = value;
                this.NotifyPropertyChanged("LoadIndex");
            }
        }
        private int resultLoadIndex_;

        public DataTable Table // UiControl.ItemsSourceに使用
        {
            get { return this.table_; }
            set
            {
                this.table_ = value;
                this.NotifyPropertyChanged("Table");
            }
        }
        /// <summary>
        /// Starts as an empty table so the preview grid has a non-null source before the first
        /// preview; the window assigns a newly built table on every preview.
        /// </summary>
        private DataTable table_ = new DataTable();

        public bool Ok
        {
            get { return this.ok_; }
            set
            {
                this.ok_ = value;
                this.NotifyPropertyChanged("Ok");
            }
        }
        /// <summary>
        /// The window sets this in UpdateDataContext and again in CheckIndex, which leaves it true
        /// only when the grid has rows and columns and no field is claimed by two roles.
        /// </summary>
        private bool ok_;

        /// <summary>
        /// 日本測地系／世界測地系を使用可能にするか。
        /// </summary>
        public bool EnableDatum
        {
            get
            {
                return this.enableDatum_;
            }
            set
            {
                this.enableDatum_ = value;
                this.NotifyPropertyChanged("EnableDatum");
            }
        }
        private bool enableDatum_;

        /// <summary>
        /// 日本測地系／世界測地か。
        /// </summary>
        public int Datum // UiControl.SelectedIndexに使用
        {
            get
            {
                return this.datum_;
            }
            set
            {
                this.datum_ = value;
                this.NotifyPropertyChanged("Datum");
            }
        }
        /// <summary>
        /// This is a selected index into Datums, not an Id lookup. It matches the Id only because
        /// the constructor adds the entries in Id order, and the window casts it to Datum on the
        /// next button.
        /// </summary>
        private int datum_;

        /// <summary>
        /// 日本測地系・世界測地系選択コンボボックス用
        /// </summary>
        public ObservableCollection<DatumData> Datums
        {
            get { return this.datums_; }
            set
            {
                this.datums_ = value;
                this.NotifyPropertyChanged("Datums");
            }
        }
        private ObservableCollection<DatumData> datums_ = new ObservableCollection<DatumData>();

    }


    /// <summary>
    /// Holds one field's name and whether it had been enclosed in quotes; the constructor gives a
    /// new instance an empty, non-null name and false.
    /// </summary>
    public class FieldInfo
    {
        public string Name { get; set; }                // フィールド名
        public bool Quote { get; set; }                 // 引用符でいったん括られていたかどうか

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FieldInfo()
        {
            this.Name = string.Empty;
            this.Quote = false;
        }
    }
}
