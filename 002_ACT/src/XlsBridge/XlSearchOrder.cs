namespace ACT.XlsBridge;
/// <summary>
/// 検索順序を表す定数です。
/// </summary>
public enum XlSearchOrder
{
    /// <summary>列ごとに検索します。</summary>
    xlByColumns = 2,

    /// <summary>行ごとに検索します。</summary>
    xlByRows = 1,
}
