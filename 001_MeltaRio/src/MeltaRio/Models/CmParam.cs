namespace MeltaRio.Models
{
    /// <summary>
    /// ネットワーク経路作図パラメータ
    /// </summary>
    public class CmParam
    {
        /// <summary>
        /// 探索種別
        /// </summary>
        public int CalcKind { get; set; }

        /// <summary>
        /// 輸送種別
        /// </summary>
        public int Transport { get; set; }

        /// <summary>
        /// 出力単位
        /// </summary>
        public bool OutputUnitMeter { get; set; }

        /// <summary>
        /// 始終点出力要否
        /// </summary>
        public bool OutputReverse { get; set; }

        /// <summary>
        /// 所要時間作図有無
        /// </summary>
        public bool OutputTime { get; set; }

        /// <summary>
        /// 所要時間雛形ファイルパス
        /// </summary>
        public string TimeFilePath { get; set; }

        /// <summary>
        /// 所要時間雛形シート名
        /// </summary>
        public string TimeWorksheetName { get; set; }

        /// <summary>
        /// 道のり作図有無
        /// </summary>
        public bool OutputDist { get; set; }

        /// <summary>
        /// 道のり雛形ファイルパス
        /// </summary>
        public string DistFilePath { get; set; }

        /// <summary>
        /// 道のり雛形シート名
        /// </summary>
        public string DistWorksheetName { get; set; }

        /// <summary>
        /// 始終点出力要否
        /// </summary>
        public bool OutputTwoPoint { get; set; }

        /// <summary>
        /// 始終点雛形ファイルパス
        /// </summary>
        public string TwoPointFilePath { get; set; }

        /// <summary>
        /// 始終点雛形シート名
        /// </summary>
        public string TwoPointWorksheetName { get; set; }
    }
}
