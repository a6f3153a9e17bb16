/*
 * Holds the straight-line distance parameters, records, one polygon and the styles of a circle
 * calculation document, and validates them as a whole. Validate checks fields in a fixed order and
 * returns at the first failure with a message for that field. If every check passes, it returns
 * true and a null message. Label lists are checked against the default settings that the caller
 * supplies.
 */
using System.Collections.Generic;
using MeltaRio.DcService;
using MeltaRio.Models;

namespace MeltaRio.SerializeData;

internal class CalcCircleExp : BaseDocumentExp
{
    // 直線距離圏計算パラメータ
    public CcParam? CcParam { get; set; }

    // 測地系
    public int Datum { get; set; }

    // 道路情報
    public NWInfo? NwInfo { get; set; }

    // 計算対象地点のレコードリスト
    public List<DistRecord>? TargetRecords { get; set; }

    // 計算基準地点のレコード
    public List<Record>? CenterRecords { get; set; }

    // ポリゴン
    public Polygon? Polygon { get; set; }

    // アイコン
    public IconStyleHolder? IconStyle { get; set; }

    // ラベル
    public LabelStyleHolder? LabelStyle { get; set; }

    // ポリゴン
    public PolygonStyleHolder? PolygonStyle { get; set; }

    // ラベルテキスト(計算対象地点)
    public List<LabelTextSetting>? TargetLabelSettings { get; set; }

    // ラベルテキスト(基準地点)
    public List<LabelTextSetting>? CenterLabelSettings { get; set; }

    // 名称
    public string? Name { get; set; }

    public (bool, string?) Validate(LabelTextSettings? centerLabelSettings, LabelTextSettings? targetLabelSettings)
    {
        // The distance parameters are mandatory here, unlike the area and route documents, which
        // accept either of two parameter sets.
        if (CcParam is null || !Validator.Validate(CcParam)) return (false, "直線距離圏計算パラメータが正しくありません。");
        if (!Validator.Validate(CenterLabelSettings, centerLabelSettings))
            return (false, "計算基準地点ラベルテキスト設定が正しくありません。");
        // An empty base-point list is rejected before its records are validated.
        if (CenterRecords!.Count == 0 || !Validator.Validate(CenterRecords))
            return (false, "計算基準地点レコードが正しくありません。");
        if (!Validator.ValidateDatum(Datum)) return (false, "測地系が正しくありません。");
        // Type code 3 identifies a circle document, so data saved as another kind stops here.
        if (DocumentType != 3)
            return (false, "ドキュメント種別が正しくありません。");
        if (!Validator.Validate(IconStyle)) return (false, "アイコンスタイルが正しくありません。");
        if (!Validator.Validate(LabelStyle)) return (false, "ラベルスタイルが正しくありません。");
        if (string.IsNullOrEmpty(Name)) return (false, "ドキュメント名称が正しくありません。");
        // Road data is optional here: it is checked only when it is set.
        if (NwInfo is not null && !Validator.Validate(NwInfo)) return (false, "計算用道路データ情報が正しくありません。");
        // This document stores one polygon, not a list, and that polygon is checked directly.
        if (!Validator.Validate(Polygon)) return (false, "ポリゴンデータが正しくありません。");
        if (!Validator.Validate(PolygonStyle)) return (false, "ポリゴンスタイルが正しくありません。");
        if (!Validator.Validate(TargetLabelSettings, targetLabelSettings))
            return (false, "計算対象地点ラベルテキストが正しくありません。");
        if (!Validator.Validate(TargetRecords)) return (false, "計算対象地点レコードが正しくありません。");
        return (true, null);
    }
}
