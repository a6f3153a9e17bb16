/*
 * Holds the options for one route calculation as independent boolean flags: which quantity takes
 * priority, whether the start and end points stay fixed, which transport modes may be used, the
 * route form and which output items are wanted. The constructor sets the defaults, and callers
 * change single flags afterwards through the setters.
 */
namespace MeltaRio.Views {
    /// <summary>経路計算パラメータを処理するためのクラス</summary>
    public class CalcRouteParam {
        /// <summary>コンストラクタ</summary>
        public CalcRouteParam() {
            // 優先条件
            this.CalcKindTime = true;
            // Time priority starts on and distance priority starts off, so the defaults leave
            // exactly one of the pair set. No code in this class keeps the two flags exclusive
            // when a caller changes one of them.
            this.CalcKindDist = false;
            this.FixStart = true;
            this.FixEnd = true;

            // 利用交通手段
            this.UseHighway = false;
            // Every transport mode starts disabled, so a default instance allows none of highway,
            // rail, air, ferry, toll-class ferry or ship until a caller turns one on.
            this.UseRailroad = false;
            this.UseAirway = false;
            this.UseFerry = false;
            this.UsePayRoadFerry = false;
            this.UseShip = false;

            // 経路形態
            this.RouteOutput = true;
            // Of the two route kinds only the detailed one starts enabled. Route output and all
            // four output items (toll, highway, Trds, Rns) start on.
            this.RouteKindSimple = false;
            this.RouteKindDetail = true;
            this.TollOutput = true;
            this.HighwayOutput = true;
            this.TrdsOutput = true;
            this.RnsOutput = true;
        }

        /// <summary>優先条件（時間）</summary>
        public bool CalcKindTime { get; set; }
        /// <summary>優先条件（距離）</summary>
        public bool CalcKindDist { get; set; }
        /// <summary>優先条件（始点を固定する）</summary>
        public bool FixStart { get; set; }
        /// <summary>優先条件（終点を固定する）</summary>
        public bool FixEnd { get; set; }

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

        /// <summary>経路形態（経路を出力する）</summary>
        public bool RouteOutput { get; set; }
        /// <summary>経路形態（単純な経路を求める）</summary>
        public bool RouteKindSimple { get; set; }
        /// <summary>経路形態（詳細な経路を求める）</summary>
        public bool RouteKindDetail { get; set; }

        /// <summary>出力項目（料金を出力する）</summary>
        public bool TollOutput { get; set; }
        /// <summary>出力項目（高速道路情報を出力する）</summary>
        public bool HighwayOutput { get; set; }
        /// <summary>出力項目（Trds情報を出力する）</summary>
        public bool TrdsOutput { get; set; }
        /// <summary>出力項目（Rns情報を出力する）</summary>
        public bool RnsOutput { get; set; }
    }
}
