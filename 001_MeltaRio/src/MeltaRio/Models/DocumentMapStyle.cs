/*
 * Wraps the map library's IconStyle, LabelStyle, LineStyle and FillStyle values in holder classes
 * so they can be serialized as flat properties. Each property reads or writes one field of the
 * wrapped private style directly, with no range checks. The raw Style properties carry JsonIgnore,
 * so JSON output holds the individual fields, and reading rebuilds the style through the property
 * setters. CreateClone on each holder returns null for null input and otherwise a new holder whose
 * Style is set from the source.
 */
using System.Xml.Serialization;
using ACT.ActMapIxtador;
using System.Windows.Media;

namespace MeltaRio.Models
{
    /// <summary>
    /// アイコンスタイル情報
    /// </summary>
    public class IconStyleHolder
    {
        /// <summary>
        /// IconStyle
        /// </summary>
        private IconStyle style_;

        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <param name="holder"></param>
        /// <returns></returns>
        public static IconStyleHolder CreateClone(IconStyleHolder holder)
        {
            // Null input gives null, so callers can clone an optional style without checking
            // first.
            if (holder == null)
            {
                return null;
            }
            // Assigning Style copies the value if IconStyle is a struct, but shares one instance
            // if it is a class.
            return new IconStyleHolder() { Style = holder.Style };
        }

        /// <summary>
        /// アイコン・道路形式[0:円,1:四角,2:アイコン,3:画像]
        /// </summary>
        [XmlElement("type")]
        public int Type
        {
            // No check is made here, so a value outside the ranges in the summary is stored as
            // given.
            get { return style_.type; }
            set { style_.type = value; }
        }

        /// <summary>
        /// サイズ[線:1-9、アイコン:12,16,20,24、矢印:16,32,48,64]
        /// </summary>
        [XmlElement("size")]
        public int Size
        {
            // Which of the listed size ranges applies depends on Type, but the setter accepts any
            // int.
            get { return style_.size; }
            set { style_.size = value; }
        }

        /// <summary>
        /// 表示色
        /// </summary>
        [XmlElement("foreColor")]
        public uint ForeColor
        {
            // Colors are stored as uint as received. Their channel layout is whatever IconStyle
            // defines.
            get { return style_.foreColor; }
            set { style_.foreColor = value; }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [XmlElement("backColor")]
        public uint BackColor
        {
            get { return style_.backColor; }
            set { style_.backColor = value; }
        }

        /// <summary>
        /// 縁取りするかどうか
        /// </summary>
        [XmlElement("halo")]
        public bool Halo
        {
            get { return style_.halo; }
            set { style_.halo = value; }
        }

        /// <summary>
        /// 影を付けるかどうか
        /// </summary>
        [XmlElement("shade")]
        public bool Shade
        {
            get { return style_.shade; }
            set { style_.shade = value; }
        }

        /// <summary>
        /// 図形を表示する場合の形状
        /// </summary>
        [XmlElement("shape")]
        public int Shape
        {
            get { return style_.shape; }
            set { style_.shape = value; }
        }

        /// <summary>
        /// フォント名
        /// </summary>
        [XmlElement("fontName")]
        public string FontName
        {
            get { return style_.fontName; }
            set { style_.fontName = value; }
        }

        /// <summary>
        /// 図形形状を文字で指定する場合の文字コード
        /// </summary>
        [XmlElement("charactor")]
        public int Character
        {
            get { return style_.character; }
            // The setter narrows int to short. In an unchecked context, values outside -32768 to
            // 32767 wrap; for example, 40000 becomes -25536, and the getter then returns -25536.
            set { style_.character = (short)value; }
        }

        /// <summary>
        /// アイコン形式・画像形式のファイル・URL
        /// </summary>
        [XmlElement("fileName")]
        public string FileName
        {
            // Holds a file path or a URL as plain text. It is not checked or resolved here.
            get { return style_.fileName; }
            set { style_.fileName = value; }
        }

        /// <summary>
        /// スタイルを取得／設定
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public IconStyle Style
        {
            // JsonIgnore keeps this out of JSON. Serialization goes through the flat properties
            // above instead.
            get { return style_; }
            set { style_ = value; }
        }
     }

    /// <summary>
    /// ラベルスタイル
    /// </summary>
    public class LabelStyleHolder
    {
        /// <summary>
        /// LabelStyle
        /// </summary>
        private LabelStyle style_;

        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <param name="holder"></param>
        /// <returns></returns>
        public static LabelStyleHolder CreateClone(LabelStyleHolder holder)
        {
            // Same contract as the icon clone: null gives null, otherwise a new holder around the
            // same Style value.
            if (holder == null)
            {
                return null;
            }
            return new LabelStyleHolder() { Style = holder.Style };
        }

        /// <summary>
        /// 文字形式
        /// </summary>
        [XmlElement("type")]
        public int Type
        {
            // The label properties pass straight through to the wrapped LabelStyle with no
            // validation.
            get { return style_.type; }
            set { style_.type = value; }
        }

        /// <summary>
        /// 文字サイズ
        /// </summary>
        [XmlElement("size")]
        public int Size
        {
            get { return style_.size; }
            set { style_.size = value; }
        }

        /// <summary>
        /// 文字色
        /// </summary>
        [XmlElement("foreColor")]
        public uint ForeColor
        {
            get { return style_.foreColor; }
            set { style_.foreColor = value; }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [XmlElement("backColor")]
        public uint BackColor
        {
            get { return style_.backColor; }
            set { style_.backColor = value; }
        }

        /// <summary>
        /// 太字
        /// </summary>
        [XmlElement("bold")]
        public bool Bold
        {
            get { return style_.bold; }
            set { style_.bold = value; }
        }

        /// <summary>
        /// 斜体
        /// </summary>
        [XmlElement("italic")]
        public bool Italic
        {
            get { return style_.italic; }
            set { style_.italic = value; }
        }

        /// <summary>
        /// 縁取り
        /// </summary>
        [XmlElement("halo")]
        public bool Halo
        {
            get { return style_.halo; }
            set { style_.halo = value; }
        }

        /// <summary>
        /// 影
        /// </summary>
        [XmlElement("shade")]
        public bool Shade
        {
            get { return style_.shade; }
            set { style_.shade = value; }
        }

        /// <summary>
        /// 文字
        /// </summary>
        [XmlElement("fontName")]
        public string FontName
        {
            get { return style_.fontName; }
            set
            {
                // The font name is stored as given, including null or an empty string.
                style_.fontName = value;
            }
        }

        /// <summary>
        /// 表示位置
        /// </summary>
        [XmlElement("position")]
        public int Position
        {
            // Position and the two offsets go to the wrapped style unchanged. The offsets are
            // doubles, unlike the integer size.
            get { return style_.position; }
            set { style_.position = value; }
        }

        /// <summary>
        /// Xオフセット
        /// </summary>
        [XmlElement("offsetX")]
        public double OffsetX
        {
            get { return style_.offsetX; }
            set { style_.offsetX = value; }
        }

        /// <summary>
        /// Yオフセット
        /// </summary>
        [XmlElement("offsetY")]
        public double OffsetY
        {
            get { return style_.offsetY; }
            set { style_.offsetY = value; }
        }

        /// <summary>
        /// スタイルを取得／設定
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public LabelStyle Style
        {
            // JsonIgnore keeps this out of JSON, so label styles round-trip through the flat
            // properties.
            get { return style_; }
            set { style_ = value; }
        }
    }

    /// <summary>
    /// 線スタイル
    /// </summary>
    public class PolylineStyleHolder
    {
        /// <summary>
        /// LineStyle
        /// </summary>
        private LineStyle style_;

        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <param name="holder"></param>
        /// <returns></returns>
        public static PolylineStyleHolder CreateClone(PolylineStyleHolder holder)
        {
            // Null gives null; otherwise a new holder wrapping the source's LineStyle.
            if (holder == null)
            {
                return null;
            }
            return new PolylineStyleHolder() { Style = holder.Style };
        }

        /// <summary>
        /// 線形式
        /// </summary>
        [XmlElement("type")]
        public int Type
        {
            // Line type, width and color are stored without range checks.
            get { return style_.type; }
            set { style_.type = value; }
        }

        /// <summary>
        /// 線幅
        /// </summary>
        [XmlElement("width")]
        public int Width
        {
            get { return style_.width; }
            set { style_.width = value; }
        }

        /// <summary>
        /// 色
        /// </summary>
        [XmlElement("color")]
        public uint Color
        {
            get { return style_.color; }
            set { style_.color = value; }
        }

        /// <summary>
        /// スタイルを取得／設定
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public LineStyle Style
        {
            // JsonIgnore keeps this out of JSON, so line styles round-trip through Type, Width and
            // Color.
            get { return style_; }
            set { style_ = value; }
        }
    }

    /// <summary>
    /// 面スタイル
    /// </summary>
    public class PolygonStyleHolder
    {
        /// <summary>
        /// LineStyle
        /// </summary>
        private LineStyle lineStyle_;

        /// <summary>
        /// FillStyle
        /// </summary>
        private FillStyle fillStyle_;

        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <param name="holder"></param>
        /// <returns></returns>
        public static PolygonStyleHolder CreateClone(PolygonStyleHolder holder)
        {
            // Both the line style and the fill style are carried over, so a clone keeps outline
            // and fill together.
            if (holder == null)
            {
                return null;
            }
            return new PolygonStyleHolder() { LineStyle = holder.LineStyle, FillStyle = holder.FillStyle };
        }

        /// <summary>
        /// 線形式
        /// </summary>
        public int LineType
        {
            // These properties have no XmlElement attribute, so XML element names default to the
            // property names, such as LineType.
            get { return lineStyle_.type; }
            set { lineStyle_.type = value; }
        }

        /// <summary>
        /// 線幅
        /// </summary>
        public int LineWidth
        {
            get { return lineStyle_.width; }
            set { lineStyle_.width = value; }
        }

        /// <summary>
        /// 線色
        /// </summary>
        public uint LineColor
        {
            get { return lineStyle_.color; }
            set { lineStyle_.color = value; }
        }

        /// <summary>
        /// 線スタイルを取得／設定
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public LineStyle LineStyle
        {
            // JsonIgnore keeps this out of JSON; the outline is serialized through LineType,
            // LineWidth and LineColor.
            get { return lineStyle_; }
            set { lineStyle_ = value; }
        }

        /// <summary>
        /// 塗りつぶし形式
        /// </summary>
        public int FillType
        {
            // The fill properties read and write the separate fill style, independently of the
            // outline.
            get { return fillStyle_.type; }
            set { fillStyle_.type = value; }
        }

        /// <summary>
        /// 塗りつぶし前景色
        /// </summary>
        public uint FillForeColor
        {
            get { return fillStyle_.foreColor; }
            set { fillStyle_.foreColor = value; }
        }

        /// <summary>
        /// 塗りつぶし背景色
        /// </summary>
        public uint FillBackColor
        {
            get { return fillStyle_.backColor; }
            set { fillStyle_.backColor = value; }
        }

        /// <summary>
        /// 塗りつぶし背景有無
        /// </summary>
        public bool FillUseBackColor
        {
            // This flag sits in the fill style beside FillBackColor and is stored as given.
            get { return fillStyle_.useBackColor; }
            set { fillStyle_.useBackColor = value; }
        }

        /// <summary>
        /// 塗りつぶしスタイルを取得／設定
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public FillStyle FillStyle
        {
            // JsonIgnore keeps this out of JSON; the fill is serialized through the four Fill
            // properties.
            get { return fillStyle_; }
            set { fillStyle_ = value; }
        }
    }
}
