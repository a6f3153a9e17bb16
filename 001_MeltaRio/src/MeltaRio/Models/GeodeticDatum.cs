namespace MeltaRio.Models
{
    /// <summary>
    /// 距離計算の楕円体を選ぶ測地系（Settings.Datum の値）
    /// </summary>
    public enum GeodeticDatum
    {
        /// <summary>既定（Bessel）</summary>
        Default = 0,
        /// <summary>GRS80</summary>
        GRS80Lon = 1,
        /// <summary>世界測地系（GRS80）</summary>
        WorldCoordinateLon = 2,
    }
}
