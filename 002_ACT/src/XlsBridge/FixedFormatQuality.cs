namespace ACT.XlsBridge;
/// <summary>
/// ファイルの印刷品質です。
/// </summary>
public enum FixedFormatQuality
{
    /// <summary>既定</summary>
    Standard,
    /// <summary>最小限</summary>
    Minimum,
}
