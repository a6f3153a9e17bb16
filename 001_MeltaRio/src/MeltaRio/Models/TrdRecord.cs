/*
 * Holds one row of a time-based traffic-regulation search result as a Record. SetTrd copies entry
 * and exit road and toll-gate names and formats five toll amounts. Each property reads or writes
 * its slot by index and raises a change notification only when SetPropertyValue returns true.
 * Initialize, called from the constructor, fixes the slot indexes all properties use.
 */
namespace MeltaRio.Models
{
    /// <summary>
    /// 時間交通規制探索結果情報
    /// </summary>
    internal class TrdRecord : Record
    {
        /// <summary>
        /// イニシャライザです。
        /// </summary>
        public TrdRecord()
        {
            // Slot indexes must be set before SetTrd or any property is used.
            this.Initialize();
        }

        /// <summary>
        /// 経路情報を設定します。
        /// </summary>
        /// <param name="trd">経路情報</param>
        public void SetTrd(MeltaRio.DcService.Trd trd)
        {
            // Names are copied as given. This method sets no coordinates or node, unlike SetRn in
            // the route record.
            this.InRdName = trd.InRdName;
            this.InICName = trd.InICName;
            this.OutRdName = trd.OutRdName;
            this.OutICName = trd.OutICName;
            // Toll amounts become text with group separators and no decimals, so 1230 gives
            // "1,230" under comma grouping.
            this.TollSS = trd.Toll_SS.ToString("N0");
            this.TollS = trd.Toll_S.ToString("N0");
            this.TollM = trd.Toll_M.ToString("N0");
            this.TollL = trd.Toll_L.ToString("N0");
            this.TollLL = trd.Toll_LL.ToString("N0");
        }

        /// <summary>
        /// 流入道路名のインデックスを取得または設定します。
        /// </summary>
        public int InRdNameIndex { get; set; }

        /// <summary>
        /// 流入道路名を取得または設定します。
        /// </summary>
        public string InRdName
        {
            get
            {
                // Reads whichever slot InRdNameIndex names.
                return this.GetPropertyValue(this.InRdNameIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.InRdNameIndex, value))
                {
                    // Notifies only when the stored value was reported as changed.
                    this.NotifyPropertyChanged("InRdName");
                }
            }
        }

        /// <summary>
        /// 流入料金所のインデックスを取得または設定します。
        /// </summary>
        public int InICNameIndex { get; set; }

        /// <summary>
        /// 流入料金所を取得または設定します。
        /// </summary>
        public string InICName
        {
            get
            {
                // Entry toll-gate text in slot InICNameIndex.
                return this.GetPropertyValue(this.InICNameIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.InICNameIndex, value))
                {
                    this.NotifyPropertyChanged("InICName");
                }
            }
        }

        /// <summary>
        /// 流出道路名のインデックスを取得または設定します。
        /// </summary>
        public int OutRdNameIndex { get; set; }

        /// <summary>
        /// 流出道路名を取得または設定します。
        /// </summary>
        public string OutRdName
        {
            get
            {
                // Exit road text in slot OutRdNameIndex.
                return this.GetPropertyValue(this.OutRdNameIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.OutRdNameIndex, value))
                {
                    this.NotifyPropertyChanged("OutRdName");
                }
            }
        }

        /// <summary>
        /// 流出料金所のインデックスを取得または設定します。
        /// </summary>
        public int OutICNameIndex { get; set; }

        /// <summary>
        /// 流出料金所を取得または設定します。
        /// </summary>
        public string OutICName
        {
            get
            {
                // Exit toll-gate text in slot OutICNameIndex.
                return this.GetPropertyValue(this.OutICNameIndex);
            }
            set
            {
                if (this.SetPropertyValue(this.OutICNameIndex, value))
                {
                    this.NotifyPropertyChanged("OutICName");
                }
            }
        }

        /// <summary>
        /// 小型自動車料金のインデックスを取得または設定します。
        /// </summary>
        public int TollSSIndex { get; set; }

        /// <summary>
        /// 小型自動車料金を取得または設定します。
        /// </summary>
        public string TollSS
        {
            get
            {
                // Toll slots 4 to 8 share the same get and notify-on-change pattern.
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
            // base.Initialize runs first, so these assignments take effect.
            base.Initialize();
            // NameIndex is 0, the same slot as InRdNameIndex, so Name and InRdName read and write
            // one value.
            this.NameIndex = 0;
            this.InRdNameIndex = 0;
            // Slots 1 to 8 follow in order: entry gate, exit road, exit gate, then the five tolls.
            // Lon, Lat and Node keep whatever base.Initialize assigned.
            this.InICNameIndex = 1;
            this.OutRdNameIndex = 2;
            this.OutICNameIndex = 3;
            this.TollSSIndex = 4;
            this.TollSIndex = 5;
            this.TollMIndex = 6;
            this.TollLIndex = 7;
            this.TollLLIndex = 8;
        }
    }
}
