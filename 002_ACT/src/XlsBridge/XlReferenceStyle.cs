namespace ACT.XlsBridge;
/// <summary>
/// 数式で使用される参照スタイルです。
/// </summary>
internal enum XlReferenceStyle
{
    /// <summary>A1 形式の参照スタイルです。</summary>
    xlA1 = 1,

    /// <summary>R1C1 形式の参照スタイルです。</summary>
    xlR1C1 = -4150,
}
