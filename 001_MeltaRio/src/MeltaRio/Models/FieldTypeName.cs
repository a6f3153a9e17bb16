namespace MeltaRio.Models
{
    /// <summary>
    /// データドキュメント(フィールド名)
    /// </summary>
    public class FieldTypeName
    {
        /// <summary>
        /// フィールド名:地点Number
        /// </summary>
        public const string Number0 = "地点No.";

        /// <summary>
        /// フィールド名:拠点マスタNumber
        /// </summary>
        public const string Number1 = "No.";

        /// <summary>
        /// フィールド名:区分
        /// </summary>
        public const string Division = "区分";

        /// <summary>
        /// フィールド名:地点名
        /// </summary>
        public const string Name0 = "地点名";

        /// <summary>
        /// フィールド名:名称
        /// </summary>
        public const string Name1 = "名称";

        /// <summary>
        /// フィールド名:入口道路名
        /// </summary>
        public const string InRdName = "入口道路名";

        /// <summary>
        /// フィールド名:入口IC
        /// </summary>
        public const string InICName = "入口IC";

        /// <summary>
        /// フィールド名:出口道路名
        /// </summary>
        public const string OutRdName = "出口道路名";

        /// <summary>
        /// フィールド名:出口IC
        /// </summary>
        public const string OutICName = "出口IC";

        /// <summary>
        /// フィールド名:荷量
        /// </summary>
        public const string Load = "荷量";

        /// <summary>
        /// フィールド名:所要時間(0.1秒)
        /// </summary>
        public const string TimeDsec = "所要時間(0.1秒)";

        /// <summary>
        /// フィールド名:所要時間(分)
        /// </summary>
        public const string TimeMinute = "所要時間(分)";

        /// <summary>
        /// フィールド名:所要時間(時:分)
        /// </summary>
        public const string TimeHour = "所要時間(時:分)";

        /// <summary>
        /// フィールド名:道のり(m)
        /// </summary>
        public const string DistMeter0 = "道のり(m)";

        /// <summary>
        /// フィールド名:道のり(m)
        /// </summary>
        public const string DistMeter1 = "直線距離(m)";

        /// <summary>
        /// フィールド名:道のり(km)
        /// </summary>
        public const string DistKilo0 = "道のり(km)";

        /// <summary>
        /// フィールド名:道のり(km)
        /// </summary>
        public const string DistKilo1 = "直線距離(km)";

        /// <summary>
        /// フィールド名:高速所要時間(0.1秒)
        /// </summary>
        public const string HighwayTimeDsec = "高速所要時間(0.1秒)";

        /// <summary>
        /// フィールド名:高速所要時間(分)
        /// </summary>
        public const string HighwayTimeMinute = "高速所要時間(分)";

        /// <summary>
        /// フィールド名:高速所要時間(時:分)
        /// </summary>
        public const string HighwayTimeHour = "高速所要時間(時:分)";

        /// <summary>
        /// フィールド名:高速道のり(m)
        /// </summary>
        public const string HighwayDistMeter = "高速道のり(m)";

        /// <summary>
        /// フィールド名:高速道のり(km)
        /// </summary>
        public const string HighwayDistKilo = "高速道のり(km)";

        /// <summary>
        /// フィールド名:二輪・軽料金
        /// </summary>
        public const string TollSS = "二輪・軽料金(円)";

        /// <summary>
        /// フィールド名:普通料金
        /// </summary>
        public const string TollS = "普通料金(円)";

        /// <summary>
        /// フィールド名:中型料金
        /// </summary>
        public const string TollM = "中型料金(円)";

        /// <summary>
        /// フィールド名:大型料金
        /// </summary>
        public const string TollL = "大型料金(円)";

        /// <summary>
        /// フィールド名:特大料金
        /// </summary>
        public const string TollLL = "特大料金(円)";

        /// <summary>
        /// フィールド名:経度
        /// </summary>
        public const string Lon = "経度";

        /// <summary>
        /// フィールド名:緯度
        /// </summary>
        public const string Lat = "緯度";

        /// <summary>
        /// フィールド名:ノードコード
        /// </summary>
        public const string Node = "ノードコード";

        /// <summary>
        /// フィールド名:基準点
        /// </summary>
        public const string Center = "基準点";
    }
}
