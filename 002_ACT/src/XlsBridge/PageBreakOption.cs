using System;

namespace ACT.XlsBridge;
/// <summary>
/// <see cref="Sheet.SetPageBreak(CellRange,PageBreakOption)"/>
/// の動作オプションをまとめたものです。
/// </summary>
[Flags]
public enum PageBreakOption
{
    /// <summary>何もしません。</summary>
    None                = 0x00000000,

    /// <summary>水平方向（縦の改ページ線）の改ページを挿入します。</summary>
    HorizontalPageBreak = 0x00000001,

    /// <summary>垂直方向（横の改ページ線）の改ページを挿入します。</summary>
    VerticalPageBreak   = 0x00000002,
}
