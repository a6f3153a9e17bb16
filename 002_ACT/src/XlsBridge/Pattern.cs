namespace ACT.XlsBridge;
/// <summary>
/// 背景色のパターンを示す定数を列挙したものです。
/// </summary>
public enum Pattern
{
    /// <summary>指定していません。</summary>
    Ignore,

    /// <summary>．．</summary>
    Checker,

    /// <summary>xｘ</summary>
    CrissCross,

    /// <summary>＼＼＼</summary>
    Down,

    /// <summary>▓▓▓</summary>
    Gray16,

    /// <summary>▒▒▒</summary>
    Gray25,

    /// <summary>░░░</summary>
    Gray50,

    /// <summary>▒▒▒</summary>
    Gray75,

    /// <summary>░░░</summary>
    Gray8,

    /// <summary>＋＋＋</summary>
    Grid,

    /// <summary>－－－</summary>
    Horizontal,

    /// <summary>＼＼＼</summary>
    LightDown,

    /// <summary>===</summary>
    LightHorizontal,

    /// <summary>／／／</summary>
    LightUp,

    /// <summary>|||</summary>
    LightVertical,

    /// <summary>なし</summary>
    None,

    /// <summary>▒▒▒</summary>
    SemiGray75,

    /// <summary>■■■</summary>
    Solid,

    /// <summary>／／／</summary>
    Up,

    /// <summary>｜｜｜</summary>
    Vertical
}
