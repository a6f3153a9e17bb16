/*
 * Holds one distance-measurement result row as a Record whose display columns sit in slots chosen
 * by index properties. The constructor runs Initialize to fix the slot order. SetLoc fills the
 * distance text from a meter value and copies position data from another record. Each property
 * reads or writes its slot through GetPropertyValue and SetPropertyValue, and raises a change
 * notification only when the setter returns true.
 */
namespace MeltaRio.Models
{
    /// <summary>
    /// マーキング距離計測結果情報
    /// </summary>
    internal class DistRecord : Record
    {
        /// <summary>
        /// イニシャライザです。
        /// </summary>
        public DistRecord()
        {
            // Initialize is virtual, so the constructor fixes the slot indexes before any property
            // is used.
            this.Initialize();
        }

        /// <summary>
        /// 距離計測結果を設定します。
        /// </summary>
        /// <param name="record">地物情報</param>
        /// <param name="meter">距離[m]。負の値は圏外を表します。</param>
        /// <param name="distType">距離種別</param>
        public void SetLoc(
            Record record,
            double meter,
            bool distType)
        {
            // Zero counts as in range and only negative values mean out of range. Under comma
            // grouping and point decimals, 12345.6 m gives "12,346" in meters and "12.3" in
            // kilometers.
            if (meter >= 0)
            {
                this.DistMeter = meter.ToString("N0");
                this.DistKilo = (meter / 1000).ToString("N1");
            }
            else
            {
                // Both distance columns get the same out-of-range text, so neither keeps an
                // earlier value.
                this.DistMeter = "圏外";
                this.DistKilo = "圏外";
            }
            // Position fields are copied whatever the distance, so an out-of-range row still
            // carries the source record's coordinates and node.
            this.Lon = record.Lon;
            this.Lat = record.Lat;
            this.Node = record.Node;
        }

        /// <summary>
        /// 距離[m] のインデックスを取得または設定します。
        /// </summary>
        public int DistMeterIndex { get; set; }

        /// <summary>
        /// 距離[m]を取得または設定します。
        /// </summary>
        public string DistMeter
        {
            get
            {
                return this.GetPropertyValue(this.DistMeterIndex);
            }
            set
            {
                // The notification fires only when SetPropertyValue returns true for this slot.
                if (this.SetPropertyValue(this.DistMeterIndex, value))
                {
                    this.NotifyPropertyChanged("DistMeter");
                }
            }
        }

        /// <summary>
        /// 距離[km] のインデックスを取得または設定します。
        /// </summary>
        public int DistKiloIndex { get; set; }

        /// <summary>
        /// 距離[km]を取得または設定します。
        /// </summary>
        public string DistKilo
        {
            get
            {
                return this.GetPropertyValue(this.DistKiloIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.DistKiloIndex, value))
                {
                    this.NotifyPropertyChanged("DistKilo");
                }
            }
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        protected override void Initialize()
        {
            // Slot order is name, meters, kilometers, longitude, latitude, node. base.Initialize
            // runs first, so these assignments are the ones left in effect.
            base.Initialize();
            this.NameIndex = 0;
            this.DistMeterIndex = 1;
            this.DistKiloIndex = 2;
            this.LonIndex = 3;
            this.LatIndex = 4;
            this.NodeIndex = 5;
        }
    }
}
