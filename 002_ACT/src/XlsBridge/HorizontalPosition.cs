namespace ACT.XlsBridge;
/// <summary>
/// セルにおけるテキストの横方向の配置を示す定数を列挙したものです。
/// </summary>
public enum HorizontalPosition
{
    /// <summary>指定していません。</summary>
    Ignore,

    /// <summary>標準。</summary>
    General,

    /// <summary>左詰め。</summary>
    Left,

    /// <summary>中央揃え。</summary>
    Center,

    /// <summary>右詰め。</summary>
    Right,

    /// <summary>繰り返し。</summary>
    Fill,

    /// <summary>両端揃え。</summary>
    Justify,

    /// <summary>選択範囲内で中央。</summary>
    CenterAcrossSelection,

    /// <summary>均等割り付け。</summary>
    Distributed
}
