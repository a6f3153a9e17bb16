namespace MeltaRio.Models
{
    /// <summary>
    /// 圏域探索パラメータ
    /// </summary>
    public class CcParam
    {
        /// <summary>
        /// 圏域サイズ
        /// </summary>
        public int AreaRange { get; set; }

        /// <summary>
        /// 圏域線出力有無
        /// </summary>
        public bool PolygonOutput { get; set; }

        /// <summary>
        /// 直線距離出力有無
        /// </summary>
        public bool DistanceOutput { get; set; }
    }
}
