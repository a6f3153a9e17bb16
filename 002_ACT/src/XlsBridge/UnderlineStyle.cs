namespace ACT.XlsBridge;
/// <summary>
/// 下線のスタイルを示す定数を列挙したものです。
/// </summary>
public enum UnderlineStyle
{
    /// <summary>指定していません。</summary>
    Ignore,

    /// <summary>二重下線。</summary>
    Double,

    /// <summary>二重下線 (売掛金、買掛金)。</summary>
    DoubleAccounting,

    /// <summary>下線なし。</summary>
    None,

    /// <summary>単一下線。</summary>
    Single,

    /// <summary>売掛金、買掛金単一下線。</summary>
    Accounting
}
