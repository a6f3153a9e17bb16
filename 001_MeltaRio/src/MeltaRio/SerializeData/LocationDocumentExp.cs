/*
 * Holds a location document: the source file settings, the column index for each field, headers,
 * records, view columns and styles. Validate checks them in a fixed order and returns false with a
 * Japanese message at the first failure, or true with a null message. The column indexes are
 * checked against the records that are loaded, through the local CheckIndex function.
 */
using System.Collections.Generic;
using System.Linq;
using MeltaRio.Models;

namespace MeltaRio.SerializeData;

internal class LocationDocumentExp : BaseDocumentExp
{
    public (bool, string?) Validate(LabelTextSettings? defaultLabelSettings)
    {
        // A value of -1 always passes, and so does any index when there are no records. Otherwise
        // the index must be below the smallest field count across the records. For example, with
        // records of 5 and 3 fields, index 2 passes and index 3 fails.
        bool CheckIndex(int index)
        {
            if (index != -1 && Records.Count != 0)
            {
                if (Records.Count > 0) return index < Records.Min(x => x.Fields.Count);
                return false;
            }

            return true;
        }

        // Every header must have a non-empty name. An empty header list passes.
        bool CheckHeaders()
        {
            if (Headers!.Count < 0) return false;
            foreach (Header header in Headers) 
                if (string.IsNullOrEmpty(header.Name)) 
                    return false;
            return true;
        }

        // The index checks are interleaved with the other checks rather than grouped. When several
        // fields are wrong, the message returned belongs to the earliest check in this sequence.
        if (!CheckIndex(AddressCodeIndex)) return (false, "住所コードインデックスが正しくありません。");
        if (!Validator.ValidateDatum(Datum)) return (false, "測地系が正しくありません。");
        if (DocumentType != 6) return (false, "ドキュメント種別が正しくありません。");
        if (!CheckIndex(GeoLevelIndex)) return (false, "解析住所レベルインデックスが正しくありません。");
        if (!CheckHeaders()) return (false, "ヘッダーが正しくありません。");
        if (!Validator.Validate(IconStyle)) return (false, "アイコンスタイルが正しくありません。");
        if (!Validator.Validate(LabelSettings, defaultLabelSettings)) return (false, "ラベルテキスト設定が正しくありません。");
        if (!Validator.Validate(LabelStyle)) return (false, "ラベルスタイルが正しくありません。");
        if (!CheckIndex(LatIndex)) return (false, "緯度インデックスが正しくありません。");
        if (!CheckIndex(LoadIndex)) return (false, "荷量インデックスが正しくありません。");
        if (!CheckIndex(LonIndex)) return (false, "経度インデックスが正しくありません。");
        if (string.IsNullOrEmpty(Name)) return (false, "ドキュメント名称が正しくありません。");
        if (!CheckIndex(NameIndex)) return (false, "名称が正しくありません。");
        if (!CheckIndex(NodeIndex)) return (false, "ノードコードインデックスが正しくありません。");
        if (!Validator.Validate(Records)) return (false, "レコードリストが正しくありません。");
        if (!CheckIndex(ResultAddressIndex)) return (false, "解析住所レベルインデックスが正しくありません。");
        // The start row and column only need to be zero or more. No upper bound against the file
        // is checked.
        if (StartColumn < 0) return (false, "データ開始列が正しくありません。");
        if (StartRow < 0) return (false, "データ開始行が正しくありません。");
        // The view columns are passed to Validator together with a fixed point-number label and
        // the header list.
        if (!Validator.Validate(ViewColumns, "地点No.", Headers)) return (false, "ビューカラム設定が正しくありません。");
        if (!CheckIndex(ZipIndex)) return (false, "郵便番号インデックスが正しくありません。");
        return (true, null);
    }

    // 名称
    public string? Name { get; set; }

    // 測地系
    public int Datum { get; set; }

    // ファイルパス
    public string? FilePath { get; set; }

    // ワークシート名
    public string? Worksheet { get; set; }

    // サポートファイルタイプ
    public FileType FileType { get; set; }

    // ヘッダー
    public bool HasHeader { get; set; }

    // 開始行数
    public int StartRow { get; set; }

    // 開始列数
    public int StartColumn { get; set; }

    // 囲み文字
    public string? Quote { get; set; }

    // 名称インデックス
    public int NameIndex { get; set; }

    // 緯度経度(経度)
    public int LonIndex { get; set; }

    // 緯度経度(緯度)
    public int LatIndex { get; set; }

    // ノードコード
    public int NodeIndex { get; set; }

    // ファイル上の住所
    public int AddressIndex { get; set; }

    // 郵便番号
    public int ZipIndex { get; set; }

    // 住所コード
    public int AddressCodeIndex { get; set; }

    // 解析住所
    public int ResultAddressIndex { get; set; }

    // 解析住所レベル
    public int GeoLevelIndex { get; set; }

    // 荷量
    public int LoadIndex { get; set; }

    // ヘッダー行リスト
    public List<Header>? Headers { get; set; }

    public bool CanRename { get; set; }

    public bool CanClose { get; set; }

    // レコードリスト
    public List<Record> Records { get; set; } = null!;

    // アイコン
    public IconStyleHolder IconStyle { get; set; } = null!;

    // ラベル
    public LabelStyleHolder LabelStyle { get; set; } = null!;

    // ビューカラム
    public List<ViewColumnData>? ViewColumns { get; set; }

    // ラベルテキスト
    public List<LabelTextSetting>? LabelSettings { get; set; }
}
