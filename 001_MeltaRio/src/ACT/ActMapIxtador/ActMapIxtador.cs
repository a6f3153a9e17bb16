/*
 * Declares the constants, enums and fixed-layout structs that carry map styles, layers, proxy
 * settings, markers, polygons and polylines across a platform-invoke boundary. Each struct uses
 * sequential layout with 8-byte packing and the Unicode character set, so its strings sit inline
 * as fixed-width UTF-16 buffers whose widths come from Constants. Marker, polygon and polyline
 * structs begin with an integer mask built from their nested MaskType flags. Polygons and
 * polylines hold their vertices behind an IntPtr with a separate vertex count.
 */
using System;
using System.Runtime.InteropServices;

namespace ACT.ActMapIxtador
{
    static class Constants
    {
        /// <summary>
        /// Sizes here are in characters, not bytes: ByValTStr under CharSet.Unicode reserves that
        /// many UTF-16 code units. The last unit holds the terminating null, so a 256-unit buffer
        /// keeps at most 255 characters, and the marshaler truncates longer strings.
        /// </summary>
        public const Int32 MapStyleNameSize = 256;
        public const Int32 LayerIdSize = 64;
        public const Int32 LayerNameSize = 64;
        public const Int32 ObjectIdSize = 64;
        public const Int32 LabelSize = 256;
        public const Int32 IconIdSize = 64;
        public const Int32 IconPathSize = 260;
        public const Int32 HostNameSize = 256;
        public const Int32 UserNameSize = 256;
        public const Int32 PasswordSize = 256;
        public const Int32 FontNameSize = 32; // フォント名サイズ(LF_FACESIZE)
        public const Int32 MinLon = -180; // 経度最小値
        public const Int32 MaxLon = 180; // 経度最大値
        /// <summary>
        /// Latitude stops at ±80 rather than the geographic ±90, so the accepted latitude band is
        /// narrower than longitude's ±180.
        /// </summary>
        public const Int32 MinLat = -80; // 緯度最小値
        public const Int32 MaxLat = 80; // 緯度最大値
        /// <summary>
        /// 1800 lies outside both the longitude range (±180) and the latitude range (±80), so it
        /// can never be mistaken for a real coordinate.
        /// </summary>
        public const Int32 ErrorLonLat = 1800; // 経度緯度エラー値
        public const Int32 MinZoom = 0; // ズーム最小値
        public const Int32 MaxZoom = 18; // ズーム最大値
    }

    enum ConvertResult
    {
        /// <summary>
        /// Fail is zero, so a default-initialized ConvertResult reads as failure.
        /// </summary>
        Fail = 0,
        ThreeParam = 1,
        OneMesh = 2,
        TwoMesh = 3,
        ThreeMesh = 4,
        FourMesh = 5,
        Theoretical = 6
    }

    enum Datum
    {
        /// <summary>
        /// Tokyo is zero, so a default-initialized Datum selects it.
        /// </summary>
        Tokyo = 0,
        Jgd2000 = 1,
        Jgd2011 = 2
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct FillStyle
    {
        public Int32 type; // 種別
        public UInt32 foreColor; // 前景色
        public UInt32 backColor; // 背景色
        /// <summary>
        /// A Boolean struct field marshals by default as a 4-byte Win32 BOOL, not a single byte, so
        /// the unmanaged field must be 32 bits wide.
        /// </summary>
        public Boolean useBackColor; // 背景色を使用するか
    };

    enum FillType
    {
        None = 0,
        Solid = 1,
        BDiagonal = 2,
        Cross = 3,
        DiagCross = 4,
        FDiagonal = 5,
        Horizontal = 6,
        Vertical = 7,
        Translucent = 8
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct IxtadorMarker
    {
        /// <summary>
        /// SetMarkersで更新する項目
        /// </summary>
        [Flags]
        public enum MaskType
        {
            TEXT = 0x0001, // 文字列
            LON_LAT = 0x0002, // 経度緯度
            ICON_STYLE = 0x0004, // アイコンスタイル
            LABEL_STYLE = 0x0008, // ラベルスタイル
        }

        /// <summary>
        /// Combine MaskType flags with bitwise OR. For example, TEXT | LON_LAT = 0x0003 selects the
        /// text and the coordinates and leaves the ICON_STYLE and LABEL_STYLE bits clear.
        /// </summary>
        public Int32 mask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.ObjectIdSize)]
        public String id; // マーカーID
        public Double lon; // 経度
        public Double lat; // 緯度
        /// <summary>
        /// Embedded by value, so the icon style's own inline string buffers are laid out inside the
        /// marker rather than referenced.
        /// </summary>
        public IconStyle iconStyle; // アイコンスタイル
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.LabelSize)]
        public String text; // マーカー上に表示する文字列
        public LabelStyle labelStyle; // ラベルスタイル
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct IxtadorPoint
    {
        /// <summary>
        /// Points form a chain through this pointer to the next unmanaged IxtadorPoint.
        /// </summary>
        public IntPtr next; // 次の経度緯度
        public Double lon;
        public Double lat;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct IxtadorPolygon
    {
        /// <summary>
        /// SetPolygonsで更新する項目
        /// </summary>
        [Flags]
        public enum MaskType
        {
            LINE_STYLE = 0x0001, // ラインスタイル
            FILL_STYLE = 0x0002, // 塗り潰しスタイル
        }

        /// <summary>
        /// Built from this struct's MaskType. LINE_STYLE | FILL_STYLE = 0x0003 selects both styles.
        /// </summary>
        public Int32 mask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.ObjectIdSize)]
        public String id; // 境界ID
        /// <summary>
        /// A raw pointer, so the struct carries no managed array. The vertex memory it points to
        /// must stay allocated and unmoved while the unmanaged side reads it, and size must match
        /// the vertex count there.
        /// </summary>
        public IntPtr points; // 頂点
        public Int32 size; // 頂点数
        public LineStyle lineStyle; // ラインスタイル
        public FillStyle fillStyle; // 塗り潰しスタイル
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct IxtadorPolyline
    {
        /// <summary>
        /// SetPolylinesで更新する項目
        /// </summary>
        [Flags]
        public enum MaskType
        {
            LINE_STYLE = 0x0001, // ラインスタイル
        }

        public Int32 mask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.ObjectIdSize)]
        public String id; // 線ID
        /// <summary>
        /// Same contract as the polygon's vertex pointer: the memory must stay valid for the call,
        /// with size giving its vertex count.
        /// </summary>
        public IntPtr points; // 頂点
        public Int32 size; // 頂点数
        public LineStyle lineStyle; // ラインスタイル
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct IconStyle
    {
        public Int32 type; // 種別
        public Int32 size; // サイズ
        public UInt32 foreColor; // 前景色
        public UInt32 backColor; // 背景色
        public Boolean halo; // 縁取り
        public Boolean shade; // 影
        public Int32 shape; // 図形の形状
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.FontNameSize)]
        public String fontName; // フォント名
        /// <summary>
        /// Held as Int16 rather than Char, so only one UTF-16 code unit fits. A character outside
        /// the Basic Multilingual Plane cannot be stored here.
        /// </summary>
        public Int16 character; // 図形形状を表す文字コード
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.IconPathSize)]
        public String fileName; // アイコン・画像のファイル・URL
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct LabelStyle
    {
        public Int32 type; // 種別
        public Int32 size; // 文字サイズ
        public UInt32 foreColor; // 文字色
        public UInt32 backColor; // 背景色
        public Boolean bold; // 太字
        public Boolean italic; // 斜体
        public Boolean halo; // 縁取り
        public Boolean shade; // 影
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.FontNameSize)]
        public String fontName; // フォント名
        public Int32 position; // 表示位置
        public Double offsetX; // Xオフセット
        public Double offsetY; // Yオフセット
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct LineStyle
    {
        public Int32 type; // 種別
        public Int32 width; // 線幅
        public UInt32 color; // 色
    }

    /// <summary>
    /// アイコンスタイル種別(IconStyle.type)
    /// </summary>
    static class IconStyleType
    {
        public const Int32 WarningIcon = 2; // アイコン
    }

    /// <summary>
    /// ラベルスタイル種別(LabelStyle.type)
    /// </summary>
    static class LabelStyleType
    {
        public const Int32 StringLabelUp = 0;
    }

    /// <summary>
    /// ラインスタイル種別(LineStyle.type)
    /// </summary>
    static class LineStyleType
    {
        public const Int32 RealLine = 0; // 実線
    }

    /// <summary>
    /// 塗り潰しスタイル種別(FillStyle.type)
    /// </summary>
    static class FillStyleType
    {
        /// <summary>
        /// Derived from FillType.Solid, so it stays 1 and cannot drift from the enum.
        /// </summary>
        public const Int32 Solid = (Int32)FillType.Solid; // 塗り潰し
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct MapStyleInfo
    {
        /// <summary>
        /// The name buffer of 256 code units makes this struct considerably larger than its numeric
        /// fields alone.
        /// </summary>
        public Int32 providerId; // プロバイダID
        public Int32 id; // タイルID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.MapStyleNameSize)]
        public String name; // タイル名
        public Int32 minZoom; // ズーム最小値
        public Int32 maxZoom; // ズーム最大値
        public Boolean printable; // 印刷可能か
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct LayerInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.LayerIdSize)]
        public String id; // レイヤID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.LayerNameSize)]
        public String name; // レイヤ名
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct ProxyData
    {
        /// <summary>
        /// Three 256-unit buffers give 3 × 256 × 2 = 1536 bytes of inline string storage.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.HostNameSize)]
        public String hostName; // ホスト名
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.UserNameSize)]
        public String userName; // ユーザ名
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.PasswordSize)]
        public String password; // パスワード
    }

    /// <summary>
    /// ページスクロールの方向
    /// </summary>
    enum ScrollDirection
    {
        /// <summary>
        /// Explicit values keep each direction's integer fixed if members are reordered.
        /// </summary>
        Up = 0, // 上
        Down = 1, // 下
        Left = 2, // 左
        Right = 3, // 右
    }

    /// <summary>
    /// マウス操作モード(SetOperationMode)
    /// </summary>
    static class MouseOperationMode
    {
        /// <summary>
        /// Kept as Int32 constants rather than an enum, so they pass straight through as plain
        /// integers.
        /// </summary>
        public const Int32 Standard = 0; // 標準
        public const Int32 SelectRectangle = 1; // 矩形選択
        public const Int32 SelectCircle = 2; // 円選択
        public const Int32 ZoomIn = 3; // 拡大
        public const Int32 ZoomOut = 4; // 縮小
    }
}
