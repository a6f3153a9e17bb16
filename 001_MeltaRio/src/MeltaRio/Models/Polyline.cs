using MeltaRio.DcService;

namespace MeltaRio.Models
{
    /// <summary>
    /// 経路情報
    /// </summary>
    internal class Polyline
    {
        /// <summary>
        /// IDを取得または設定します。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 座標情報を取得または設定します。
        /// </summary>
        public DcService.Pnt[] Pnts { get; set; }
    }
}
