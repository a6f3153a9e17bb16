/*
 * Holds the state that documents derived from it share: identity and name, the source file and
 * which columns hold name, coordinates, node, address and other fields, plus the attached map
 * layer and drawing styles. Subclasses supply lookup, clearing, label text, selection and view
 * updates. The base class adds datum conversion of record and point coordinates, and colour
 * setters that build style holders and hand them to the attached Layer. Setting Id or Name raises
 * a property change notification through ViewModelBase even when the value is unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using MeltaRio.DcService;
using MeltaRio.ViewModels;
using Win32Api = ACT.Win32Api;

namespace MeltaRio.Models
{
    abstract class BaseDocument : ViewModelBase
    {
        public BaseDocument()
        {
            FileType = FileType.None;
            // The quote character defaults to a double quote, and no file type or import datum is
            // chosen yet.
            Quote = "\"";
            ImportDatum = Datum.None;
            // Every column index starts at -1, which is no valid list position, so no column is
            // mapped until one is assigned.
            NameIndex = -1;
            LonIndex = -1;
            LatIndex = -1;
            NodeIndex = -1;
            AddressIndex = -1;
            ZipIndex = -1;
            AddressCodeIndex = -1;
            ResultAddressIndex = -1;
            GeoLevelIndex = -1;
            LoadIndex = -1;
            Headers = new List<Header>();
            CanRename = true;
            CanClose = true;
            NumberShowLabel = true;
        }

        /// <summary>
        /// Rewrites a record's Lon and Lat in place from oldDatum to newDatum through the shared
        /// ITRF object. Conversion runs only when both strings parse as numbers and neither is
        /// exactly zero, so an empty, unparsable or zero coordinate is left untouched. The result
        /// is written with six decimals, e.g. a converted longitude of 139.7 becomes "139.700000".
        /// </summary>
        protected static void ConvertDatum(int oldDatum, int newDatum, Record record)
        {
            double x;
            double y;
            if (!string.IsNullOrEmpty(record.Lon) && !string.IsNullOrEmpty(record.Lat) &&
                double.TryParse(record.Lon, out x) && x != 0 &&
                double.TryParse(record.Lat, out y) && y != 0)
            {
                double x2;
                double y2;
                // The int datum codes are cast straight to Datum, so callers pass the enum's
                // numeric values.
                Utilities.ConvertDatum(Global.ItrfObj, (Datum)oldDatum, x, y, (Datum)newDatum, out x2, out y2);
                record.Lon = x2.ToString("0.000000");
                record.Lat = y2.ToString("0.000000");
            }
        }

        /// <summary>
        /// Same parse, skip and six-decimal rules as the Record overload, applied to a Pnt; change
        /// both together to keep them consistent.
        /// </summary>
        protected static void ConvertDatum(int oldDatum, int newDatum, Pnt point)
        {
            double x;
            double y;
            if (!string.IsNullOrEmpty(point.Lon) && !string.IsNullOrEmpty(point.Lat) &&
               double.TryParse(point.Lon, out x) && x != 0 &&
               double.TryParse(point.Lat, out y) && y != 0)
            {
                double x2;
                double y2;
                Utilities.ConvertDatum(Global.ItrfObj, (Datum)oldDatum, x, y, (Datum)newDatum, out x2, out y2);
                point.Lon = x2.ToString("0.000000");
                point.Lat = y2.ToString("0.000000");
            }
        }

        public abstract Record Find(string id);

        public abstract void ClearNode();

        /// <summary>
        /// Renames the document and, when a layer is attached, the layer too, so both carry the
        /// same name.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            if (Layer != null)
            {
                Layer.Name = name;
            }
        }

        public abstract void UpdateDatum(int oldDatum, int newDatum);

        public string Id
        {
            get { return id_; }
            set
            {
                id_ = value;
                NotifyPropertyChanged("Id");
            }
        }
        string id_;

        public string Name
        {
            get { return name_; }
            set
            {
                name_ = value;
                NotifyPropertyChanged("Name");
            }
        }
        string name_;

        public bool CanRename { get; set; }

        public bool CanClose { get; set; }

        public Layer Layer { get; set; }

        public string FilePath { get; set; }

        public string Worksheet { get; set; }

        public FileType FileType { get; set; }

        public bool HasHeader { get; set; }

        public int StartRow { get; set; }

        public int StartColumn { get; set; }

        public string Quote { get; set; }

        /// <summary>
        /// Column positions in the source file, each -1 until assigned.
        /// </summary>
        public int NameIndex { get; set; }

        public int LonIndex { get; set; }

        public int LatIndex { get; set; }

        public int NodeIndex { get; set; }

        public int AddressIndex { get; set; }

        public int ZipIndex { get; set; }

        public int AddressCodeIndex { get; set; }

        public int ResultAddressIndex { get; set; }

        public int GeoLevelIndex { get; set; }

        public int LoadIndex { get; set; }

        public List<Header> Headers { get; set; }

        public Datum ImportDatum { get; set; }

        public IconStyleHolder IconStyle { get; set; }

        public LabelStyleHolder LabelStyle { get; set; }

        public PolylineStyleHolder PolylineStyle { get; set; }

        public PolygonStyleHolder PolygonStyle { get; set; }

        public bool NumberShowLabel { get; set; }

        public abstract void AddAllMapObjects();

        /// <summary>
        /// Parses an HTML colour code such as "#FF0000" with ColorTranslator.FromHtml, converts it
        /// to a Win32 COLORREF and sets it as the label background. The layer's current label style
        /// is the starting point when it has one, else the default from settings. The layer's
        /// document clears its label styles before the layer receives the new holder and refreshes
        /// labels through UpdateLabelStyle; with no layer nothing is stored.
        /// </summary>
        public virtual void SetLabelStyle(string colorCode)
        {
            uint colorRef = Win32Api.Win32ApiHelper.ToColorRef(ColorTranslator.FromHtml(colorCode));
            var style = Layer == null || Layer.LabelStyle == null ?
                        Global.Settings.DefaultLabelStyle.Style :
                        Layer.LabelStyle.Style;
            style.backColor = colorRef;
            if (Layer != null)
            {
                Layer.Doc.ClearLabelStyle();
                Layer.LabelStyle = new LabelStyleHolder() { Style = style };
                Layer.UpdateLabelStyle();
            }
        }

        /// <summary>
        /// Darkens the colour before converting it, so lines are drawn a shade darker than the
        /// given code. The start is always the settings' default polyline style, not the layer's
        /// current one, and unlike the label path no refresh call follows the assignment.
        /// </summary>
        public virtual void SetPolylineStyle(string colorCode)
        {
            uint colorRef = Win32Api.Win32ApiHelper.ToColorRef(ColorTranslator.FromHtml(ColorUtility.ConvertToDarker(colorCode)));
            var style = Global.Settings.DefaultPolylineStyle.Style;
            style.color = colorRef;
            if (Layer != null)
            {
                Layer.PolylineStyle = new PolylineStyleHolder() { Style = style };
            }
        }

        /// <summary>
        /// Builds the polygon outline from the default polyline style, darkened the same way, and
        /// stores it as the holder's LineStyle; nothing is stored without a layer.
        /// </summary>
        public virtual void SetPolygonStyle(string colorCode)
        {
            uint colorRef = Win32Api.Win32ApiHelper.ToColorRef(ColorTranslator.FromHtml(ColorUtility.ConvertToDarker(colorCode)));
            var style = Global.Settings.DefaultPolylineStyle.Style;
            style.color = colorRef;
            if (Layer != null)
            {
                Layer.PolygonStyle = new PolygonStyleHolder() { LineStyle = style };
            }
        }

        public abstract void UpdateLabelText(Record record);

        public abstract void ClearIconStyle();

        public abstract void ClearLabelStyle();

        public abstract void UpdateSelectedRecord(List<Record> selectedRecords);

        public abstract void UpdateView();

        /// <summary>
        /// The base Load and Save do nothing; subclasses that read or write files override them.
        /// </summary>
        public virtual void Load(string filePath, bool zip)
        {
        }

        public virtual void Save(string filePath, bool zip)
        {
        }

        protected bool? ChangeLabelColor { get; set; }

        protected string ColorCode { get; set; }

    }
}
