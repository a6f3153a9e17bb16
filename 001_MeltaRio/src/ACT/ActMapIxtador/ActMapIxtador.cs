using System;
using System.Runtime.InteropServices;

namespace ACT.ActMapIxtador
{
    static class Constants
    {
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
        public const Int32 MinLon = -180; // 経度最小値
        public const Int32 MaxLon = 180; // 経度最大値
        /// <summary>
        /// Latitude stops at ±80 instead of ±90.
        /// </summary>
        public const Int32 MinLat = -80; // 緯度最小値
        public const Int32 MaxLat = 80; // 緯度最大値
        /// <summary>
        /// 1800 lies outside both the longitude and latitude ranges, so it cannot be mistaken for a
        /// real coordinate.
        /// </summary>
        public const Int32 ErrorLonLat = 1800; // 経度緯度エラー値
        public const Int32 MinZoom = 0; // ズーム最小値
        public const Int32 MaxZoom = 18; // ズーム最大値
    }

    enum ConvertResult
    {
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
        Tokyo = 0,
        Jgd2000 = 1,
        Jgd2011 = 2
    }

    /// <summary>
    /// Pack = 8 keeps each Double in the marshalled layout on an 8-byte boundary.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct FillStyle
    {
        public Int32 type; // 種別
        public UInt32 foreColor; // 前景色
        public UInt32 backColor; // 背景色
        /// <summary>
        /// In a struct, Boolean marshals as a 4-byte BOOL by default, so this field occupies four
        /// bytes.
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
        public Int32 mask;
        /// <summary>
        /// ByValTStr reserves SizeConst UTF-16 chars including the terminator, so an id keeps at
        /// most 63 characters and longer ones are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.ObjectIdSize)]
        public String id; // マーカーID
        public Double lon; // 経度
        public Double lat; // 緯度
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
        public Int32 mask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Constants.ObjectIdSize)]
        public String id; // 境界ID
        public IntPtr points; // 頂点
        /// <summary>
        /// Number of vertices reachable from points.
        /// </summary>
        public Int32 size; // 頂点数
        public LineStyle lineStyle; // ラインスタイル
        public FillStyle fillStyle; // 塗り潰しスタイル
    }
}
