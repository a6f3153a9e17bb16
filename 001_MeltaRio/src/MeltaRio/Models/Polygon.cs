using MeltaRio.DcService;
using System.Collections.Generic;

namespace MeltaRio.Models
{
    /// <summary>
    /// エリア情報
    /// </summary>
    internal class Polygon
    {
        /// <summary>
        /// イニシャライザです。
        /// </summary>
        public Polygon()
        {
            // Starts with an empty list, so Pnts is never null unless it is assigned null.
            this.Pnts = new List<Pnt>();
        }

        /// <summary>
        /// IDを取得または設定します。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 座標リストを取得または設定します。
        /// </summary>
        public List<Pnt> Pnts { get; set; }
    }
}
