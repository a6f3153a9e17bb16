/*
 * Holds the settings for an origin–destination matrix calculation as plain settable properties,
 * with defaults set in the constructor. By default, time is the priority condition and no extra
 * means of transport is used. Output is in minutes and metres, the calculation conditions are
 * included, and the reverse direction is left out. The travel-time and distance outputs are on and
 * the two-point output is off, and every file path and worksheet name starts empty for the caller
 * to fill. The class checks nothing, so any mix of flags can be set.
 */
namespace MeltaRio.Views {
    /// <summary>発着マトリクス計算パラメータを処理するためのクラス</summary>
    public class CalcMatrixParam {
        /// <summary>コンストラクタ</summary>
        public CalcMatrixParam() {
            // 優先条件
            this.CalcKindTime = true;
            // CalcKindTime and CalcKindDist are separate flags; nothing here keeps exactly one of
            // them true, and the defaults choose time.
            this.CalcKindDist = false;

            // 利用交通手段
            this.UseHighway = false;
            this.UseRailroad = false;
            this.UseAirway = false;
            this.UseFerry = false;
            this.UsePayRoadFerry = false;
            this.UseShip = false;

            // 出力単位
            this.OutputUnitMeter = true;
            // OutputUnitMeter and OutputUnitKilo are likewise independent, and the default picks
            // minutes and metres.
            this.OutputUnitKilo = false;
            this.OutputReverse = false;
            this.OutputCalcParam = true;

            // 出力ファイル
            this.TimeOutput = true;
            this.TimeFilePath = string.Empty;
            this.TimeWorksheetName = string.Empty;
            // Both the time and distance outputs default to on, though their paths stay empty
            // until set.
            this.DistOutput = true;
            this.DistFilePath = string.Empty;
            this.DistWorksheetName = string.Empty;
            // The two-point output is the only output that starts off.
            this.TwoPointOutput = false;
            this.TwoPointFilePath = string.Empty;
            this.TwoPointWorksheetName = string.Empty;
        }

        /// <summary>優先条件（時間）</summary>
        public bool CalcKindTime { get; set; }
        /// <summary>優先条件（距離）</summary>
        public bool CalcKindDist { get; set; }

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

        /// <summary>出力単位（分・m）</summary>
        public bool OutputUnitMeter { get; set; }
        /// <summary>出力単位（時:分・km）</summary>
        public bool OutputUnitKilo { get; set; }
        /// <summary>逆方向も出力する</summary>
        public bool OutputReverse { get; set; }
        /// <summary>計算条件を出力する</summary>
        public bool OutputCalcParam { get; set; }

        /// <summary>所要時間を出力する</summary>
        public bool TimeOutput { get; set; }
        /// <summary>所要時間の出力ファイル</summary>
        public string TimeFilePath { get; set; }
        /// <summary>所要時間の出力ワークシート名</summary>
        public string TimeWorksheetName { get; set; }

        /// <summary>道のりを出力する</summary>
        public bool DistOutput { get; set; }
        /// <summary>道のりの出力ファイル</summary>
        public string DistFilePath { get; set; }
        /// <summary>道のりの出力ワークシート名</summary>
        public string DistWorksheetName { get; set; }

        /// <summary>2地点間を出力する</summary>
        public bool TwoPointOutput { get; set; }
        /// <summary>2地点間の出力ファイル</summary>
        public string TwoPointFilePath { get; set; }
        /// <summary>2地点間の出力ワークシート名</summary>
        public string TwoPointWorksheetName { get; set; }
    }
}
