/*
 * Holds the stored application settings. These cover the selected document id, the map view
 * (datum, center lon/lat, zoom, map style), default icon, label, polyline and polygon styles, and
 * two optional flags. They also cover the visible columns of each result and point list, plus the
 * icon, label and label-text settings of each calculation's point window. Validate walks these in
 * a fixed order and returns the first failure with its message, or (true, null). Column lists are
 * compared with header arrays from the document classes. Label text lists are compared with the
 * live settings on the MainViewModel passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace MeltaRio.SerializeData
{
    /// <summary>
    /// 設定の表現
    /// </summary>
    class SettingExp : SerializeData.BaseDocumentExp
    {
        /// <summary>
        /// 整合性の検証
        /// </summary>
        /// <param name="viewModel">ビューモデル</param>
        /// <returns>Item1：検証結果(true：正常、false：異常)
        ///          Item2：異常の場合のメッセージ</returns>
        public (bool, string) Validate(MainViewModel viewModel)
        {
            // Zoom levels 0 through 18 inclusive pass; for example the property's initial -1
            // fails, 0 and 18 pass, and 19 fails.
            bool CheckZoomLevel() => 0 <= this.ZoomLevel && this.ZoomLevel <= 18;

            // Zoom is checked first, so an object whose ZoomLevel was never assigned reports the
            // zoom message before anything else.
            if (!CheckZoomLevel())
                return (false, "ズームレベルが正しくありません。");
            // The doubles are turned into text for the string-based validators; double.ToString
            // uses the current culture, so ValidateLon receives that culture's number format.
            if (!Validator.ValidateLon(this.CenterLon.ToString(), false))
                return (false, "中心経度が正しくありません。");
            if (!Validator.ValidateLat(this.CenterLat.ToString(), false))
                return (false, "中心緯度が正しくありません。");
            // The four default styles are each checked by the Validator overload chosen by their
            // static type: IconStyleHolder, LabelStyleHolder, PolylineStyleHolder and
            // PolygonStyleHolder.
            if (!Validator.Validate(this.DefaultIconStyle))
                return (false, "デフォルトアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.DefaultLabelStyle))
                return (false, "デフォルトラベルスタイルが正しくありません。");
            if (!Validator.Validate(this.DefaultPolylineStyle))
                return (false, "デフォルトポリラインスタイルが正しくありません。");
            if (!Validator.Validate(this.DefaultPolygonStyle))
                return (false, "デフォルトポリゴンスタイルが正しくありません。");
            // Each column check passes three things: the stored list, the text of the number
            // column and the expected header names. ToList copies the static header collection
            // into a new list on every call. Location, distance, center and window lists use
            // "地点No.", while toll-road and route-point lists use "No.".
            if (!Validator.Validate(this.ShowLocationColumns, "地点No.", CalcRouteDocument.LocHeaders.ToList()))
                return (false, "計算結果地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowTrdColumns, "No.", CalcRouteDocument.TrdHeaders.ToList()))
                return (false, "計算結果経由有料道路カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowRnColumns, "No.", CalcRouteDocument.RnHeaders.ToList()))
                return (false, "計算結果経由地点カラム表示設定が正しくありません。");
            // Distance and center result columns use the CalcCircleDocument header sets; the
            // opt-point result list uses CalcOptPointDocument.TargetHeaders.
            if (!Validator.Validate(this.ShowDistColumns, "地点No.", CalcCircleDocument.TargetHeaders.ToList()))
                return (false, "計算結果直線距離カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowOptPointColumns, "地点No.", CalcOptPointDocument.TargetHeaders.ToList()))
                return (false, "計算結果納品先地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCenterColumns, "地点No.", CalcCircleDocument.CenterHeaders.ToList()))
                return (false, "計算結果基準地点カラム表示設定が正しくありません。");
            // From here the lists belong to the point window of each calculation, with headers
            // taken from the target document classes.
            if (!Validator.Validate(this.ShowCalcRouteTargetColumns, "地点No.", CalcRouteTargetDocument.ItemHeaders.ToList()))
                return (false, "ルート計算対象地点カラム表示設定が正しくありません。");
            // Both area window lists, center and target, are compared with
            // CalcAreaTargetDocument.ItemHeaders.
            if (!Validator.Validate(this.ShowCalcAreaCenterColumns, "地点No.", CalcAreaTargetDocument.ItemHeaders.ToList()))
                return (false, "基準地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCalcAreaTargetColumns, "地点No.", CalcAreaTargetDocument.ItemHeaders.ToList()))
                return (false, "到達圏・流入圏計対象地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCalcMatrixStartColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders.ToList()))
                return (false, "発着マトリクス計算発地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCalcMatrixEndColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders.ToList()))
                return (false, "発着マトリクス計算着地点カラム表示設定が正しくありません。");
            // Both circle window lists, center and target, are compared with
            // CalcMatrixTargetDocument.ItemHeaders.
            if (!Validator.Validate(this.ShowCalcCircleCenterColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders.ToList()))
                return (false, "直線距離圏計算基準地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCalcCircleTargetColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders.ToList()))
                return (false, "最適拠点立地計算基準地点カラム表示設定が正しくありません。");
            if (!Validator.Validate(this.ShowCalcOptPointTargetColumns, "地点No.", CalcOptPointTargetDocument.ItemHeaders.ToList()))
                return (false, "最適拠点立地計算対象地点カラム表示設定が正しくありません。");
            // Window icon and label styles are checked with no null skip, like the defaults; the
            // label text checks that follow run only when their list is present.
            if (!Validator.Validate(this.CalcAreaTargetIconStyle))
                return (false, "到達圏・流入圏計算地点ウィンドウアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.CalcAreaTargetLabelStyle))
                return (false, "到達圏・流入圏計算地点ウィンドウラベルスタイルが正しくありません。");
            // A null stored list skips this check, so settings without it pass. When it is
            // present, it is compared with the view model's current area center settings. Because
            // && short-circuits, viewModel and viewModel.CalcAreaTarget are touched only when the
            // list exists, so a null viewModel gets through only if every such list is null.
            if (CalcAreaTargetCenterLabelSettings != null && !Validator.Validate(this.CalcAreaTargetCenterLabelSettings, viewModel.CalcAreaTarget.CenterLabelSettings))
                return (false, "到達圏・流入圏計算地点ウィンドウ基準地点ラベルテキスト設定が正しくありません。");
            if (CalcAreaTargetTargetLabelSettings != null && !Validator.Validate(this.CalcAreaTargetTargetLabelSettings, viewModel.CalcAreaTarget.TargetLabelSettings))
                return (false, "到達圏・流入圏計算地点ウィンドウ対象地点ラベルテキスト設定が正しくありません。");
            if (!Validator.Validate(this.CalcCircleTargetIconStyle))
                return (false, "直線距離圏計算地点ウィンドウアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.CalcCircleTargetLabelStyle))
                return (false, "直線距離圏計算地点ウィンドウラベルスタイルが正しくありません。");
            // Same optional pattern for the circle window: each stored list is compared with the
            // matching list on viewModel.CalcCircleTarget.
            if (CalcCircleTargetCenterLabelSettings != null && !Validator.Validate(this.CalcCircleTargetCenterLabelSettings, viewModel.CalcCircleTarget.CenterLabelSettings))
                return (false, "直線距離圏計算地点ウィンドウ基準地点ラベルテキスト設定が正しくありません。");
            if (CalcCircleTargetTargetLabelSettings != null && !Validator.Validate(this.CalcCircleTargetTargetLabelSettings, viewModel.CalcCircleTarget.TargetLabelSettings))
                return (false, "直線距離圏計算地点ウィンドウ対象地点ラベルテキスト設定が正しくありません。");
            if (!Validator.Validate(this.CalcMatrixTargetIconStyle))
                return (false, "発着マトリクス計算地点ウィンドウアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.CalcMatrixTargetLabelStyle))
                return (false, "発着マトリクス計算地点ウィンドウラベルスタイルが正しくありません。");
            // The matrix window has start and end lists instead of center and target, compared
            // with StartLabelSettings and EndLabelSettings.
            if (CalcMatrixTargetStartLabelSettings != null && !Validator.Validate(this.CalcMatrixTargetStartLabelSettings, viewModel.CalcMatrixTarget.StartLabelSettings))
                return (false, "発着マトリクス計算地点ウィンドウ発地点ラベルテキスト設定が正しくありません。");
            if (CalcMatrixTargetEndLabelSettings != null && !Validator.Validate(this.CalcMatrixTargetEndLabelSettings, viewModel.CalcMatrixTarget.EndLabelSettings))
                return (false, "発着マトリクス計算地点ウィンドウ着地点ラベルテキスト設定が正しくありません。");
            if (!Validator.Validate(this.CalcOptPointTargetIconStyle))
                return (false, "最適拠点立地計算地点ウィンドウアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.CalcOptPointTargetLabelStyle))
                return (false, "最適拠点立地計算地点ウィンドウラベルスタイルが正しくありません。");
            // The opt-point window has only a target list among these settings, with no center
            // counterpart.
            if (CalcOptPointTargetTargetLabelSettings != null && !Validator.Validate(this.CalcOptPointTargetTargetLabelSettings, viewModel.CalcOptPointTarget.TargetLabelSettings))
                return (false, "最適拠点立地計算地点ウィンドウ対象地点ラベルテキスト設定が正しくありません。");
            if (!Validator.Validate(this.CalcRouteTargetIconStyle))
                return (false, "ルート計算地点ウィンドウアイコンスタイルが正しくありません。");
            if (!Validator.Validate(this.CalcRouteTargetLabelStyle))
                return (false, "ルート計算地点ウィンドウラベルスタイルが正しくありません。");
            // The stored route list is compared with LocLabelSettings of
            // viewModel.CalcRouteTarget.
            if (CalcRouteTargetTargetLabelSettings != null && !Validator.Validate(this.CalcRouteTargetTargetLabelSettings, viewModel.CalcRouteTarget.LocLabelSettings))
                return (false, "ルート計算地点ウィンドウ対象地点ラベルテキスト設定が正しくありません。");

            // Reached only when every unconditional check passed and every non-null label text
            // list matched.
            return (true, null);
        }

        /// <summary>
        /// 表示中のドキュメント
        /// </summary>
        public string SelectedDocumentId
        {
            // Identifier text of the document on display; Validate does not check it.
            get;
            set;
        }
        /// <summary>
        /// 座標系インデックス
        /// </summary>
        public int Datum
        {
            // Starts at -1; Validate does not look at this field, so -1 passes validation.
            get;
            set;
        } = -1;
        /// <summary>
        /// 中心経度
        /// </summary>
        public double CenterLon
        {
            // Longitude and latitude are stored as doubles, default to 0, and are validated
            // through their string form in Validate.
            get;
            set;
        }
        /// <summary>
        /// 中心緯度
        /// </summary>
        public double CenterLat
        {
            get;
            set;
        }
        /// <summary>
        /// ズームレベルインデックス
        /// </summary>
        public int ZoomLevel
        {
            // Starts at -1, outside 0 to 18, so an object whose ZoomLevel is never assigned fails
            // Validate.
            get;
            set;
        } = -1;
        /// <summary>
        /// マップスタイル
        /// </summary>
        public int MapStyleId
        {
            // Starts at -1 and is not checked in Validate.
            get;
            set;
        } = -1;
        /// <summary>
        /// デフォルトアイコンスタイル
        /// </summary>
        public IconStyleHolder DefaultIconStyle
        {
            // The four defaults are checked in Validate with no null skip in this class.
            get;
            set;
        }
        /// <summary>
        /// デフォルトラベルスタイル
        /// </summary>
        public LabelStyleHolder DefaultLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// デフォルトポリラインスタイル
        /// </summary>
        public PolylineStyleHolder DefaultPolylineStyle
        {
            get;
            set;
        }
        /// <summary>
        /// デフォルトポリゴンスタイル
        /// </summary>
        public PolygonStyleHolder DefaultPolygonStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：地図状のオブジェクト色変更可否
        /// </summary>
        public System.Nullable<bool> ChangeLabelColor
        {
            // Nullable, so null (no stored value) stays distinct from false; Validate checks
            // neither this flag nor OutputCalcParam.
            get;
            set;
        }
        /// <summary>
        /// 設定：エクスポート時パラメータのファイル出力可否
        /// </summary>
        public System.Nullable<bool> OutputCalcParam
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：計算結果地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowLocationColumns
        {
            // Each column list is checked against a header list and a number-column name; Validate
            // shows which headers apply to which list.
            get;
            set;
        }
        /// <summary>
        /// 設定：経由有料道路リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowTrdColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：経由地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowRnColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離計算結果リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowDistColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：納品先地点計算結果リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowOptPointColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：计算結果基準地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCenterColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：ルート計算対象地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcRouteTargetColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算基準地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcAreaCenterColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算対象地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcAreaTargetColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算発地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcMatrixStartColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算着地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcMatrixEndColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離計算基準地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcCircleCenterColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離計算対象地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcCircleTargetColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：最適拠点立地計算対象地点リスト表示カラム
        /// </summary>
        public List<ViewColumnData> ShowCalcOptPointTargetColumns
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算時地点ウィンドウアイコンスタイル
        /// </summary>
        public IconStyleHolder CalcAreaTargetIconStyle
        {
            // Required in Validate like the other window icon and label styles, with no null skip.
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算時地点ウィンドウラベルスタイル
        /// </summary>
        public LabelStyleHolder CalcAreaTargetLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算時地点ウィンドウ基準地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcAreaTargetCenterLabelSettings
        {
            // Optional in Validate: null passes, and a non-null list must agree with
            // viewModel.CalcAreaTarget.CenterLabelSettings.
            get;
            set;
        }
        /// <summary>
        /// 設定：到達圏・流入圏計算時地点ウィンドウ対象地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcAreaTargetTargetLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離圏計算時地点ウィンドウアイコンスタイル
        /// </summary>
        public IconStyleHolder CalcCircleTargetIconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離圏計算時地点ウィンドウラベルスタイル
        /// </summary>
        public LabelStyleHolder CalcCircleTargetLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離圏計算時地点ウィンドウ基準地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcCircleTargetCenterLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：直線距離圏計算時地点ウィンドウ対象地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcCircleTargetTargetLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算時地点ウィンドウアイコンスタイル
        /// </summary>
        public IconStyleHolder CalcMatrixTargetIconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算時地点ウィンドウラベルスタイル
        /// </summary>
        public LabelStyleHolder CalcMatrixTargetLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算時地点ウィンドウ発地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcMatrixTargetStartLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：発着マトリクス計算時地点ウィンドウ着地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcMatrixTargetEndLabelSettings
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：最適拠点立地計算時地点ウィンドウアイコンスタイル
        /// </summary>
        public IconStyleHolder CalcOptPointTargetIconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：最適拠点立地計算時地点ウィンドウラベルスタイル
        /// </summary>
        public LabelStyleHolder CalcOptPointTargetLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：最適拠点立地計算時地点ウィンドウ対象地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcOptPointTargetTargetLabelSettings
        {
            // The only label text list for the opt-point window; compared with
            // viewModel.CalcOptPointTarget.TargetLabelSettings when not null.
            get;
            set;
        }
        /// <summary>
        /// 設定：ルート計算時地点ウィンドウアイコンスタイル
        /// </summary>
        public IconStyleHolder CalcRouteTargetIconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：ルート計算時地点ウィンドウラベルスタイル
        /// </summary>
        public LabelStyleHolder CalcRouteTargetLabelStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 設定：ルート計算時地点ウィンドウ対象地点ラベルテキスト設定
        /// </summary>
        public List<LabelTextSetting> CalcRouteTargetTargetLabelSettings
        {
            // Compared with viewModel.CalcRouteTarget.LocLabelSettings when not null; null skips
            // the check.
            get;
            set;
        }
    }
}
