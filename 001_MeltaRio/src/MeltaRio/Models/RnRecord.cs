/*
 * Holds one row of a general route-search result as a Record with fifteen display slots. SetRn
 * turns one route element from the service into text for those slots. Each property reads or
 * writes its slot by index and notifies only when SetPropertyValue returns true. The constructor
 * runs Initialize, which fixes the slot order every property depends on.
 */
namespace MeltaRio.Models
{
    /// <summary>
    /// 一般経路探索結果情報
    /// </summary>
    internal class RnRecord : Record
    {
        /// <summary>
        /// イニシャライザです。
        /// </summary>
        public RnRecord()
        {
            // Slot indexes must be set before SetRn or any property is used.
            this.Initialize();
        }
        
        /// <summary>
        /// 経路情報を設定します。
        /// </summary>
        /// <param name="rn">経路情報</param>
        public void SetRn(MeltaRio.DcService.Rn rn)
        {
            int locFlag = rn.LocFlag;
            int linkFlag = rn.LinkFlag;
            int icType = rn.ICType;
            string s;
            // The checks run in order and the first match wins. LocFlag 1 outranks any IC type, IC
            // types 1 and 2 outrank LinkFlag, and an element matching none gets the last label.
            // For LocFlag 0, ICType 0 and LinkFlag 3 the division is the road label.
            if (locFlag == 1)
            {
                s = "地点";
            }
            else if (icType == 1)
            {
                s = "料金所(入口)";
            }
            else if (icType == 2)
            {
                s = "料金所(出口)";
            }
            else if (linkFlag != 0)
            {
                s = "道路";
            }
            else
            {
                s = "交差点または料金所(通過)";
            }
            // The label is set once after the checks, so Division always receives one of the five
            // texts.
            this.Division = s;
            this.Name = rn.Name;
            // Each count is formatted with group separators and no decimals.
            this.TimeDsec = rn.DSec.ToString("N0");
            this.TimeMinute = rn.Time.ToString("N0");
            // Time is split into hours and minutes, so 125 gives "02:05". Hours above 99 print all
            // their digits.
            this.TimeHour = $"{rn.Time / 60:00}:{rn.Time % 60:00}";
            this.DistMeter = rn.Dist.ToString("N0");
            // Casting to double keeps the fraction, so 1500 gives "1.5" rather than a
            // whole-kilometre value.
            this.DistKilo = $"{(double)rn.Dist / 1000:N1}";
            // All five toll classes use the same format, for example 1230 as "1,230" under comma
            // grouping.
            this.TollSS = rn.Toll_SS.ToString("N0");
            this.TollS = rn.Toll_S.ToString("N0");
            this.TollM = rn.Toll_M.ToString("N0");
            this.TollL = rn.Toll_L.ToString("N0");
            this.TollLL = rn.Toll_LL.ToString("N0");
            // A coordinate of "0" from the service is shown as an empty cell instead of a zero
            // value.
            this.Lon = rn.Lon == "0" ? "" : rn.Lon;
            this.Lat = rn.Lat == "0" ? "" : rn.Lat;
            // The node code is stored as text like every other slot.
            this.Node = rn.NLCode.ToString();
        }

        /// <summary>
        /// 区分のインデックスを取得または設定します。
        /// </summary>
        public int DivisionIndex { get; set; }

        /// <summary>
        /// 区分を取得または設定します。
        /// </summary>
        public string Division
        {
            get
            {
                // Reads whichever slot DivisionIndex names, so the value follows the order set in
                // Initialize.
                return this.GetPropertyValue(this.DivisionIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.DivisionIndex, value))
                {
                    // The notification carries the property name, so bindings refresh only when
                    // the stored value was reported as changed.
                    this.NotifyPropertyChanged("Division");
                }
            }
        }

        /// <summary>
        /// 所要時間[秒] のインデックスを取得または設定します。
        /// </summary>
        public int TimeDsecIndex { get; set; }

        /// <summary>
        /// 所要時間[秒]を取得または設定します。
        /// </summary>
        public string TimeDsec
        {
            get
            {
                // Seconds value in slot TimeDsecIndex.
                return this.GetPropertyValue(this.TimeDsecIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TimeDsecIndex, value))
                {
                    this.NotifyPropertyChanged("TimeDsec");
                }
            }
        }

        /// <summary>
        /// 所要時間[分] のインデックスを取得または設定します。
        /// </summary>
        public int TimeMinuteIndex { get; set; }

        /// <summary>
        /// 所要時間[分]を取得または設定します。
        /// </summary>
        public string TimeMinute
        {
            get
            {
                // Minutes value in slot TimeMinuteIndex.
                return this.GetPropertyValue(this.TimeMinuteIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TimeMinuteIndex, value))
                {
                    this.NotifyPropertyChanged("TimeMinute");
                }
            }
        }

        /// <summary>
        /// 所要時間[時分] のインデックスを取得または設定します。
        /// </summary>
        public int TimeHourIndex { get; set; }

        /// <summary>
        /// 所要時間[時分]を取得または設定します。
        /// </summary>
        public string TimeHour
        {
            get
            {
                // Hours-and-minutes text in slot TimeHourIndex.
                return this.GetPropertyValue(this.TimeHourIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TimeHourIndex, value))
                {
                    this.NotifyPropertyChanged("TimeHour");
                }
            }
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
                // Meter text in slot DistMeterIndex.
                return this.GetPropertyValue(this.DistMeterIndex);
            }
            set
            {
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
                // Kilometre text in slot DistKiloIndex.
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
        /// 小型車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollSSIndex { get; set; }

        /// <summary>
        /// 小型車料金を取得または設定します。
        /// </summary>
        public string TollSS
        {
            get
            {
                // Toll slots 7 to 11 share the same get and notify-on-change pattern.
                return this.GetPropertyValue(this.TollSSIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TollSSIndex, value))
                {
                    this.NotifyPropertyChanged("TollSS");
                }
            }
        }

        /// <summary>
        /// 普通車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollSIndex { get; set; }

        /// <summary>
        /// 普通車料金を取得または設定します。
        /// </summary>
        public string TollS
        {
            get
            {
                return this.GetPropertyValue(this.TollSIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TollSIndex, value))
                {
                    this.NotifyPropertyChanged("TollS");
                }
            }
        }

        /// <summary>
        /// 大型車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollMIndex { get; set; }

        /// <summary>
        /// 大型車料金を取得または設定します。
        /// </summary>
        public string TollM
        {
            get
            {
                return this.GetPropertyValue(this.TollMIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TollMIndex, value))
                {
                    this.NotifyPropertyChanged("TollM");
                }
            }
        }

        /// <summary>
        /// 特大車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollLIndex { get; set; }

        /// <summary>
        /// 特大車料金を取得または設定します。
        /// </summary>
        public string TollL
        {
            get
            {
                return this.GetPropertyValue(this.TollLIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TollLIndex, value))
                {
                    this.NotifyPropertyChanged("TollL");
                }
            }
        }

        /// <summary>
        /// 超大車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollLLIndex { get; set; }

        /// <summary>
        /// 超大車料金を取得または設定します。
        /// </summary>
        public string TollLL
        {
            get
            {
                return this.GetPropertyValue(this.TollLLIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.TollLLIndex, value))
                {
                    this.NotifyPropertyChanged("TollLL");
                }
            }
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize runs first, then the fifteen slots are assigned: division, name,
            // three time forms, two distance forms, five tolls, then longitude, latitude and node.
            // Changing one index without the others would make two properties share a slot.
            base.Initialize();
            this.DivisionIndex = 0;
            this.NameIndex = 1;
            this.TimeDsecIndex = 2;
            this.TimeMinuteIndex = 3;
            this.TimeHourIndex = 4;
            this.DistMeterIndex = 5;
            this.DistKiloIndex = 6;
            this.TollSSIndex = 7;
            this.TollSIndex = 8;
            this.TollMIndex = 9;
            this.TollLIndex = 10;
            this.TollLLIndex = 11;
            this.LonIndex = 12;
            this.LatIndex = 13;
            this.NodeIndex = 14;
        }
    }
}
