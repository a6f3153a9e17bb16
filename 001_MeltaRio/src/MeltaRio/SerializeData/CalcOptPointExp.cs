/*
 * Holds the stored form of an optimal-site calculation document: its name, datum index,
 * calculation parameters, road network info, center and target point records, polygons, styles,
 * and the label text settings for both point sets. Validate checks these fields in a fixed order
 * using Validator. It returns at the first failure with a Japanese message, so the caller sees
 * only the earliest bad field. On success it returns (true, null). The two LabelTextSettings
 * arguments are the reference the stored label settings are compared with.
 */
using System;
using System.Collections.Generic;
using MeltaRio.Models;

namespace MeltaRio.SerializeData
{
    /// <summary>
    /// 最適拠点経立地計算の表現
    /// </summary>
    class CalcOptPointExp : SerializeData.BaseDocumentExp
    {
        /// <summary>
        /// 整合性の検証
        /// </summary>
        /// <param name="centerLabelSettings">基準地点ラベルテキスト設定</param>
        /// <param name="targetLabelSettings">計算対象地点ラベルテキスト設定</param>
        /// <returns>Item1：検証結果(true：正常、false：異常)
        ///          Item2：異常の場合のメッセージ</returns>
        public (bool, string) Validate(LabelTextSettings centerLabelSettings, LabelTextSettings targetLabelSettings)
        {
            // Param is tested for null here before Validator sees it; the later style and list
            // fields are handed to Validator directly.
            if (this.Param == null || !Validator.Validate(this.Param))
                return (false, "最適拠点立地計算パラメータが正しくありません。");
            // The stored center label settings are checked against the caller's
            // centerLabelSettings, not on their own.
            if (!Validator.Validate(this.CenterLabelSettings, centerLabelSettings))
                return (false, "計算基準地点ラベルテキスト設定が正しくありません。");
            // Center records must be present and hold at least one entry, so an empty list fails
            // with the center-record message. TargetRecords gets no such count test.
            if (this.CenterRecords == null || this.CenterRecords.Count == 0 || !Validator.Validate(this.CenterRecords))
                return (false, "計算基準地点レコードが正しくありません。");
            if (!Validator.ValidateDatum(this.Datum))
                return (false, "測地系が正しくありません。");
            // DocumentType comes from the base class; any kind other than
            // DocumentKind.CalcOptPoint fails here, even when every earlier check has passed.
            if (this.DocumentType != DocumentKind.CalcOptPoint)
                return (false, "ドキュメント種別が正しくありません。");
            if (!Validator.Validate(this.IconStyle))
                return (false, "アイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.LabelStyle))
                return (false, "ラベルスタイルが正しくありません。");
            // Fails on both null and the empty string; a name made only of spaces passes this
            // test.
            if (String.IsNullOrEmpty(this.Name))
                return (false, "ドキュメント名称が正しくありません。");
            if (!Validator.Validate(this.NwInfo))
                return (false, "計算用道路データ情報が正しくありません。");
            if (!Validator.Validate(this.Polygons))
                return (false, "ポリゴンデータが正しくありません。");
            if (!Validator.Validate(this.PolygonStyle))
                return (false, "ポリゴンスタイルが正しくありません。");
            if (!Validator.Validate(this.TargetLabelSettings, targetLabelSettings))
                return (false, "計算対象地点ラベルテキストが正しくありません。");
            if (!Validator.Validate(this.TargetRecords))
                return (false, "計算対象地点レコードが正しくありません。");

            // Item2 is null on success, so it carries text only when Item1 is false.
            return (true, null);
        }

        /// <summary>
        /// ドキュメント名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// 座標系インデックス
        /// </summary>
        public int Datum
        {
            // Checked by Validator.ValidateDatum. It has no initializer, so an unassigned value is
            // 0, unlike SettingExp.Datum which starts at -1.
            get;
            set;
        }
        /// <summary>
        /// パラメータ
        /// </summary>
        public DcService.COPParam Param
        {
            get;
            set;
        }
        /// <summary>
        /// ネットワーク情報
        /// </summary>
        public DcService.NWInfo NwInfo
        {
            get;
            set;
        }
        /// <summary>
        /// 計算対象地点レコード
        /// </summary>
        public List<Record> TargetRecords
        {
            get;
            set;
        }
        /// <summary>
        /// 計算基準地点レコード
        /// </summary>
        public List<Record> CenterRecords
        {
            get;
            set;
        }
        /// <summary>
        /// ポリゴン
        /// </summary>
        public List<Polygon> Polygons
        {
            get;
            set;
        }
        /// <summary>
        /// アイコンスタイル
        /// </summary>
        public IconStyleHolder IconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// ラベルスタイル
        /// </summary>
        public LabelStyleHolder LabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// ポリゴンスタイル
        /// </summary>
        public PolygonStyleHolder PolygonStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 対象地点ラベルテキスト
        /// </summary>
        public List<LabelTextSetting> TargetLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 計算基準地点ラベルテキスト
        /// </summary>
        public List<LabelTextSetting> CenterLabelSettings
        {
            get;
            set;
        }
    }
}
