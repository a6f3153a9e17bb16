namespace ACT.XlsBridge;
/// <summary>
/// Cell の位置で使用される定数をまとめたクラスです。
/// </summary>
public static class CellPositionValues
{
    /// <summary>None の定数値です。</summary>
    public const int None = 0;

    /// <summary>自動計算の定数値です。</summary>
    public const int Auto = -1;

    /// <summary>最大値の定数値です。</summary>
    public const int Max  = -2;

    /// <summary>None を表す文字列です。</summary>
    public const string NoneStr = "#";

    /// <summary>Auto を表す文字列です。</summary>
    public const string AutoStr = "+";

    /// <summary>Max を表す文字列です。</summary>
    public const string MaxStr  = "*";
}
