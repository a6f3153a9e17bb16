namespace MeltaRio.SerializeData;

/// <summary>
/// ドキュメント種別（保存ファイルの DocumentType の値）
/// </summary>
internal enum DocumentType
{
    /// <summary>経路計算</summary>
    Route = 1,
    /// <summary>到達圏・流入圏計算</summary>
    Area = 2,
    /// <summary>直線距離円計算</summary>
    Circle = 3,
    /// <summary>最適拠点立地計算</summary>
    OptPoint = 4,
    /// <summary>到達圏・流入圏計算</summary>
    CalcArea = Area,
    /// <summary>直線距離円計算</summary>
    CalcCircle = Circle,
    /// <summary>最適拠点立地計算</summary>
    CalcOptPoint = OptPoint,
}

/// <summary>
/// 検証で照合するドキュメント種別の値
/// </summary>
internal static class DocumentKind
{
    /// <summary>最適拠点立地計算</summary>
    public const int CalcOptPoint = (int)DocumentType.CalcOptPoint;
}
