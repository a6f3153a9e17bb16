namespace MeltaRio.Models
{
    /// <summary>
    /// フィールド種別
    /// </summary>
    /// <remarks>保存ファイルに数値で書かれるため、0 から NullableInt まで連番です。</remarks>
    public enum FieldType
    {
        /// <summary>番号</summary>
        Number,
        /// <summary>名称</summary>
        Name,
        /// <summary>経度</summary>
        Lon,
        /// <summary>緯度</summary>
        Lat,
        /// <summary>ノードコード</summary>
        Node,
        /// <summary>荷量</summary>
        Load,
        /// <summary>所要時間(0.1秒)</summary>
        TimeDsec,
        /// <summary>所要時間(分)</summary>
        TimeMinute,
        /// <summary>所要時間(時:分)</summary>
        TimeHour,
        /// <summary>道のり(m)</summary>
        DistMeter,
        /// <summary>道のり(km)</summary>
        DistKilo,
        /// <summary>高速所要時間(0.1秒)</summary>
        HighwayTimeDsec,
        /// <summary>高速所要時間(分)</summary>
        HighwayTimeMinute,
        /// <summary>高速所要時間(時:分)</summary>
        HighwayTimeHour,
        /// <summary>高速道のり(m)</summary>
        HighwayDistMeter,
        /// <summary>高速道のり(km)</summary>
        HighwayDistKilo,
        /// <summary>二輪・軽料金(円)</summary>
        TollSS,
        /// <summary>普通料金(円)</summary>
        TollS,
        /// <summary>中型料金(円)</summary>
        TollM,
        /// <summary>大型料金(円)</summary>
        TollL,
        /// <summary>特大料金(円)</summary>
        TollLL,
        /// <summary>整数（空欄可）</summary>
        NullableInt,
    }
}
