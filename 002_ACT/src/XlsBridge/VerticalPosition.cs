namespace ACT.XlsBridge;
/// <summary>
/// セルにおけるテキストの縦方向の配置を示す定数を列挙したものです。
/// </summary>
public enum VerticalPosition
{
    /// <summary>指定していません。</summary>
    Ignore,

    /// <summary>上端。</summary>
    Top,

    /// <summary>中央。</summary>
    Center,

    /// <summary>下端。</summary>
    Bottom,

    /// <summary>全体。</summary>
    Fill,

    /// <summary>上下に整列。</summary>
    Justify,

    /// <summary>上下に均等に分散。</summary>
    Distributed
}
