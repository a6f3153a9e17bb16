/*
 * Holds the parameters, records, polygons, styles and label settings of an area calculation
 * document and checks them in a single pass. Validate runs its checks in a fixed order and stops
 * at the first failure. It then returns false with a Japanese message naming that field, or true
 * with a null message when every check passes. The caller's default label settings are passed to
 * Validator together with the matching label list.
 */
using System.Collections.Generic;
using MeltaRio.DcService;
using MeltaRio.Models;

namespace MeltaRio.SerializeData;

internal class CalcAreaExp : BaseDocumentExp
{
    // 到達圏/流入圏計算パラメータ
    public CA3Param? CaParam { get; set; }

    // 片道一括計算パラメータ
    public COW3Param? CowParam { get; set; }

    // 測地系
    public int Datum { get; set; }

    // 道路情報
    public NWInfo? NwInfo { get; set; }

    // 計算対象地点のレコードリスト
    public List<LocRecord>? TargetRecords { get; set; }

    // 計算基準地点のレコード
    public List<Record>? CenterRecords { get; set; }

    // ポリゴンリスト
    public List<Polygon>? Polygons { get; set; }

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
        // At least one of the two parameter sets must be present. Either one alone is enough, and
        // each one that is set is then validated on its own.
        if (CaParam == null && CowParam == null) return (false, "到達圏・流入圏計算パラメータと片道一括計算パラメータが正しくありません。");
        if (CaParam is not null && !Validator.Validate(CaParam))
            return (false, "到達圏・流入圏計算パラメータが正しくありません。");
        if (!Validator.Validate(CenterLabelSettings, centerLabelSettings))
            return (false, "計算基準地点ラベルテキスト設定が正しくありません。");
        // An empty base-point list fails here, before element validation, so the document needs at
        // least one base point.
        if (CenterRecords!.Count == 0 || !Validator.Validate(CenterRecords))
            return (false, "計算基準地点レコードが正しくありません。");
        if (CowParam is not null && !Validator.Validate(CowParam)) return (false, "片道一括計算パラメータが正しくありません。");
        if (!Validator.ValidateDatum(Datum)) return (false, "測地系が正しくありません。");
        // Type code 2 identifies this document kind. The other classes expect 1, 3 and 6, so a
        // document read into the wrong class fails at this check.
        if (DocumentType != 2)
            return (false, "ドキュメント種別が正しくありません。");
        if (!Validator.Validate(IconStyle)) return (false, "アイコンスタイルが正しくありません。");
        if (!Validator.Validate(LabelStyle)) return (false, "ラベルスタイルが正しくありません。");
        if (string.IsNullOrEmpty(Name)) return (false, "ドキュメント名称が正しくありません。");
        // Road data is passed to Validator even when it is null, whereas the circle document skips
        // this check for a null value.
        if (!Validator.Validate(NwInfo)) return (false, "計算用道路データ情報が正しくありません。");
        if (!Validator.Validate(Polygons)) return (false, "ポリゴンデータが正しくありません。");
        if (!Validator.Validate(PolygonStyle)) return (false, "ポリゴンスタイルが正しくありません。");
        if (!Validator.Validate(TargetLabelSettings, targetLabelSettings)) return (false, "計算対象地点ラベルテキストが正しくありません。");
        if (!Validator.Validate(TargetRecords)) return (false, "計算対象地点レコードが正しくありません。");
        return (true, null);
    }
}
