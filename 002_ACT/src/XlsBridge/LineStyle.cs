namespace ACT.XlsBridge;
/// <summary>
/// 線のスタイルを示す定数を列挙したものです。
/// </summary>
public enum LineStyle
{
    /// <summary>指定されていません。</summary>
    Ignore,

    /// <summary>途切れのない直線です。</summary>
    Continuous,

    /// <summary>-----------------------------------------</summary>
    Dash,

    /// <summary>-----･-----･-----･-----･----</summary>
    DashDot,

    /// <summary>-----･･-----･･-----･･----</summary>
    DashDotDot,

    /// <summary>・・・・・・・・・・・・・・・・・・・・・・・・・・・・・</summary>
    Dot,

    /// <summary>二重線</summary>
    Double,

    /// <summary>罫線無し</summary>
    None,

    /// <summary>-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-＼-</summary>
    SlantDashDot,
}
