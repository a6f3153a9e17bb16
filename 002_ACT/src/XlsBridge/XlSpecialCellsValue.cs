using System;

namespace ACT.XlsBridge;
/// <summary>
/// 検索する値をフラグで表します。
/// </summary>
[Flags]
internal enum XlSpecialCellsValue
{
    /// <summary>何もしません。</summary>
    None = 0x0000,

    /// <summary>エラー値。</summary>
    xlErrors = 0x0010,

    /// <summary>論理値。</summary>
    xlLogical = 0x0004,

    /// <summary>数値。</summary>
    xlNumbers = 0x0001,

    /// <summary>テキスト値。</summary>
    xlTextValues = 0x0002
}
