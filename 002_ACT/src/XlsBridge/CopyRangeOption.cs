using System;

namespace ACT.XlsBridge;
/// <summary>
/// <see cref="Book.CopyRange(CellRange,Book,CellRange,int,int,CopyRangeOption)"/>
/// の動作オプションをまとめたものです。
/// </summary>
[Flags]
public enum CopyRangeOption
{
    /// <summary>何もしません。</summary>
    None        = 0x00000000,

    /// <summary>コピー先の行の高さを変更します。</summary>
    RowHeight   = 0x00000001,

    /// <summary>コピー先の列幅を変更します。</summary>
    ColumnWidth = 0x00000002,
}
