namespace ACT.XlsBridge;
/// <summary>
/// 検索方向を表す定数です。
/// </summary>
public enum XlSearchDirection
{
    /// <summary>順方向に検索します。</summary>
    xlNext = 1,

    /// <summary>逆方向に検索します。</summary>
    xlPrevious = 2,
}
