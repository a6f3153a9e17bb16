namespace MeltaRio.Models
{
    /// <summary>
    /// 地図経緯度
    /// </summary>
    internal class LonLat
    {
        /// <summary>
        /// イニシャライザです。
        /// </summary>
        /// <param name="lon">経度</param>
        /// <param name="lat">緯度</param>
        public LonLat(double lon, double lat)
        {
            // Values are stored as given, with no range check. Lon is set first, followed by Lat.
            this.Lon = lon;
            this.Lat = lat;
        }

        /// <summary>
        /// 経度を取得します。
        /// </summary>
        public double Lon { get; private set; }

        /// <summary>
        /// 緯度を取得します。
        /// </summary>
        public double Lat { get; private set; }
    }
}
