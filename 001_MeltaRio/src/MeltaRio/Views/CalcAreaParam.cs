/*
 * Holds the area calculation choices that CalcAreaParamWindow loads into its controls when shown
 * and writes back on OK. Each radio pair is stored as two flags, but the window restores each pair
 * from its first flag only (Reach, AreaKindTime, CalcKindTime).
 */
namespace MeltaRio.Views {
    /// <summary>到達圏・流入圏計算パラメータを処理するためのクラス</summary>
    public class CalcAreaParam {
        /// <summary>コンストラクタ</summary>
        public CalcAreaParam() {
            // 計算方向
            this.AreaDirectionReach = true;
            // Kept opposite to AreaDirectionReach, matching what the window writes back.
            this.AreaDirectionInflow = false;

            // 優先条件
            this.CalcKindTime = true;
            this.CalcKindDist = false;

            // 計算範囲（30 分）
            this.AreaKindTime = true;
            this.AreaKindDist = false;
            // The unit follows AreaKindTime: minutes when true, kilometres otherwise.
            this.AreaRange = 30;

            // 利用交通手段
            this.UseHighway = false;
            // All transports start off; the window also ignores stored values for boxes that the
            // map mode hides.
            this.UseRailroad = false;
            this.UseAirway = false;
            this.UseFerry = false;
            this.UsePayRoadFerry = false;
            this.UseShip = false;

            // 出力項目
            this.PolygonOutput = true;
            // Polygon output starts on because OK stays disabled until at least one output is
            // checked.
            this.DistOutput = false;
        }

        /// <summary>計算方向（到達圏）</summary>
        public bool AreaDirectionReach { get; set; }
        /// <summary>計算方向（流入圏）</summary>
        public bool AreaDirectionInflow { get; set; }

        /// <summary>優先条件（時間）</summary>
        public bool CalcKindTime { get; set; }
        /// <summary>優先条件（距離）</summary>
        public bool CalcKindDist { get; set; }

        /// <summary>計算範囲の種別（時間）</summary>
        public bool AreaKindTime { get; set; }
        /// <summary>計算範囲の種別（距離）</summary>
        public bool AreaKindDist { get; set; }
        /// <summary>計算範囲</summary>
        public int AreaRange { get; set; }

        /// <summary>利用交通手段（高速道路）</summary>
        public bool UseHighway { get; set; }
        /// <summary>利用交通手段（鉄道）</summary>
        public bool UseRailroad { get; set; }
        /// <summary>利用交通手段（航空機）</summary>
        public bool UseAirway { get; set; }
        /// <summary>利用交通手段（フェリー）</summary>
        public bool UseFerry { get; set; }
        /// <summary>利用交通手段（有料道路級フェリー）</summary>
        public bool UsePayRoadFerry { get; set; }
        /// <summary>利用交通手段（船舶）</summary>
        public bool UseShip { get; set; }

        /// <summary>出力項目（ポリゴンを計算表示する）</summary>
        public bool PolygonOutput { get; set; }
        /// <summary>出力項目（所要時間と道のりを表示する）</summary>
        public bool DistOutput { get; set; }
    }
}
