namespace ACT.XlsBridge;
/// <summary>
/// Find のメソッドもしくは Replace の Lookat 引数の一方もしくは他方を表します。
/// </summary>
public enum XlLookAt
{
    /// <summary>語句の全体を検索対象とする条件です。</summary>
    xlWhole = 1,

    /// <summary>語句の一部も検索対象とする条件です。</summary>
    xlPart = 2
}
