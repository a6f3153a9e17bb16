using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace MeltaRio.Models
{
    /// <summary>
    /// 集配点探索地点
    /// </summary>
    public class OptPointLoc
    {
        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 地点名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 経度
        /// </summary>
        public string Lon { get; set; }

        /// <summary>
        /// 緯度
        /// </summary>
        public string Lat { get; set; }

        /// <summary>
        /// ノードコード
        /// </summary>
        public string Node { get; set; }

        /// <summary>
        /// 荷量
        /// </summary>
        public string Load { get; set; }

        /// <summary>
        /// アイコンスタイル
        /// </summary>
        public IconStyleHolder IconStyle { get; set; }

        /// <summary>
        /// ラベルスタイル
        /// </summary>
        public LabelStyleHolder LabelStyle { get; set; }
    }

    /// <summary>
    /// 探索データ
    /// </summary>
    public class CalcOptPointData
    {
        /// <summary>
        /// バージョン
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public int Version;

        /// <summary>
        /// ユーザーID
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public string UserId;

        /// <summary>
        /// 計算ID
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public string CalcId;

        /// <summary>
        /// 集配点探索パラメータ
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public DcService.COPParam Param;

        /// <summary>
        /// 荷量種別
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public LoadKind LoadKind;

        /// <summary>
        /// 終点の固定荷量
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public int FixedLoad;

        /// <summary>
        /// 地点
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public List<OptPointLoc> Locs;

        /// <summary>
        /// ネットワーク情報
        /// </summary>
        [System.Text.Json.Serialization.JsonInclude]
        public DcService.NWInfo NwInfo;

        /// <summary>
        /// CSV出力用ノード座標
        /// </summary>
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public DcService.NodePnt[] Pnts;

        /// <summary>
        /// CSV出力用到着荷量
        /// </summary>
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public int[] Tons;
    }
}
