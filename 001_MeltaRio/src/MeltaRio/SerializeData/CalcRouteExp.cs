/*
 * Holds the route parameters, calculation points, toll-road and via-point records, the resulting
 * polyline and its styles for a route document. Validate checks them one by one in a fixed order
 * and returns the message of the first check that fails. It returns true with a null message when
 * nothing fails. The caller's default label settings are passed along with the location label
 * list.
 */
using System.Collections.Generic;
using MeltaRio.DcService;
using MeltaRio.Models;

namespace MeltaRio.SerializeData;

internal class CalcRouteExp : BaseDocumentExp
{
    // ルート計算パラメータ
    public CRParam? CrParam { get; set; }

    // 最短ルート計算パラメータ
    public CORParam? CorParam { get; set; }

    // 測地系
    public int Datum { get; set; }

    // 道路情報
    public NWInfo? NwInfo { get; set; }

    // 計算地点リスト
    public List<LocRecord>? LocRecords { get; set; }

    // 経由有料道路リスト
    public List<TrdRecord>? TrdRecords { get; set; }

    // 経由地点リスト
    public List<RnRecord>? RnRecords { get; set; }

    // ラインポイント
    public Polyline? Polyline { get; set; }

    // アイコン
    public IconStyleHolder? IconStyle { get; set; }

    // ラベル
    public LabelStyleHolder? LabelStyle { get; set; }

    // ライン
    public PolylineStyleHolder? PolylineStyle { get; set; }

    // ラベルテキスト
    public List<LabelTextSetting>? LocLabelSettings { get; set; }

    // 名称
    public string? Name { get; set; }

    public (bool, string?) Validate(LabelTextSettings? locLabelTextSettings)
    {
        // Either parameter set is enough on its own, but a document with neither one is rejected.
        // Each set that is present is validated on the next two lines.
        if (CrParam == null && CorParam == null) return (false, "ルート計算または最短ルート計算パラメータが正しくありません。");
        if (CrParam is not null && !Validator.Validate(CrParam)) return (false, "ルート計算パラメータが正しくありません。");
        if (CorParam is not null && !Validator.Validate(CorParam)) return (false, "最短ルート計算パラメータが正しくありません。");
        if (!Validator.ValidateDatum(Datum)) return (false, "測地系が正しくありません。");
        // Type code 1 identifies a route document. The area, circle and location documents expect
        // 2, 3 and 6.
        if (DocumentType != 1)
            return (false, "ドキュメント種別が正しくありません。");
        if (!Validator.Validate(IconStyle)) return (false, "アイコンスタイルが正しくありません。");
        if (!Validator.Validate(LabelStyle)) return (false, "ラベルスタイルが正しくありません。");
        // The caller's default settings are passed to Validator together with the document's own
        // label list.
        if (!Validator.Validate(LocLabelSettings, locLabelTextSettings)) return (false, "計算地点ラベルテキストが正しくありません。");
        if (!Validator.Validate(LocRecords)) return (false, "計算地点レコードが正しくありません。");
        if (string.IsNullOrEmpty(Name)) return (false, "ドキュメント名称が正しくありません。");
        // Road data is passed to Validator whether or not it is set, as in the area document.
        if (!Validator.Validate(NwInfo)) return (false, "計算用道路データ情報が正しくありません。");
        if (!Validator.Validate(Polyline)) return (false, "ポリラインデータが正しくありません。");
        if (!Validator.Validate(PolylineStyle)) return (false, "ポリラインスタイルが正しくありません。");
        if (!Validator.Validate(RnRecords)) return (false, "経由地点レコードが正しくありません。");
        if (!Validator.Validate(TrdRecords)) return (false, "経由有料道路レコードが正しくありません。");
        return (true, null);
    }
}
