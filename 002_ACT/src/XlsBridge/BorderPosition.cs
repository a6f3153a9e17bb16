using System;

namespace ACT.XlsBridge;
/// <summary>
/// 罫線位置を表します。
/// </summary>
[Flags]
public enum BorderPosition
{
    /// <summary>指定されていないことを表します。</summary>
    Ignore           = 0,
    /// <summary>下端部</summary>
    EdgeBottom       = 1,
    /// <summary>左端部</summary>
    EdgeLeft         = 2,
    /// <summary>右端部</summary>
    EdgeRight        = 4,
    /// <summary>上端部</summary>
    EdgeTop          = 8,
    /// <summary>すべての端</summary>
    Box              = 15,

    /// <summary>対角線(左上&lt;-&gt;右下)</summary>
    DiagonalDown     = 16,
    /// <summary>対角線(左下&lt;-&gt;右上)</summary>
    DiagonalUp       = 32,

    /// <summary>水平方向の罫線</summary>
    InsideHorizontal = 64,
    /// <summary>垂直方向の罫線</summary>
    InsideVertical  = 128,
}
