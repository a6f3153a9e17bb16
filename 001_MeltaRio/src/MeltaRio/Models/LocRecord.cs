/*
 * Holds one location result as display strings in the positional field list inherited from Record,
 * with a fixed column for each value. SetLoc copies a DcService.Loc into those columns, formatting
 * times, distances and tolls as text, and each property setter raises a change notification
 * through the base class. The Initialize override fixes the layout at indices 0 to 18, so Fields
 * must already hold at least 19 entries before SetLoc or any property here is used, or the base
 * accessors throw InvalidOperationException.
 */
namespace MeltaRio.Models
{
    internal class LocRecord : Record
    {
        /// <summary>
        /// Initialize only assigns index numbers, so running it here after the base constructor's
        /// virtual call leaves the same layout.
        /// </summary>
        public LocRecord()
        {
            Initialize();
        }

        /// <summary>
        /// Writes every mapped column except Name. Each assignment goes through SetPropertyValue,
        /// so a Fields list shorter than 19 entries makes one write throw
        /// InvalidOperationException, leaving the columns written before it already changed.
        /// </summary>
        public void SetLoc(DcService.Loc loc, bool a)
        {
            // A negative DSec marks the location as unreachable: all ten time and distance columns
            // then get the same fixed marker text instead of numbers, while tolls, coordinates and
            // node below are written in both cases.
            if (loc.DSec >= 0)
            {
                // N0 formats with group separators and no decimals in the current culture, so
                // 12345 becomes "12,345" under an English culture.
                TimeDsec = loc.DSec.ToString("N0");
                TimeMinute = loc.Time.ToString("N0");
                // Splits Time into hours and remaining minutes with two-digit padding, e.g. 135
                // gives 135 / 60 = 2 and 135 % 60 = 15, so "02:15"; the hour part grows past two
                // digits from 6000 upward.
                TimeHour = string.Format("{0:00}:{1:00}", loc.Time / 60, loc.Time % 60);
                HighwayTimeDsec = loc.HighwayDSec.ToString("N0");
                HighwayTimeMinute = loc.HighwayTime.ToString("N0");
                HighwayTimeHour = string.Format("{0:00}:{1:00}", loc.HighwayTime / 60, loc.HighwayTime % 60);
                DistMeter = loc.Dist.ToString("N0");
                // Dividing by 1000.0 keeps the fraction before N1 rounds to one decimal: Dist
                // 12345 gives 12.345, shown as "12.3".
                DistKilo = (loc.Dist / 1000.0).ToString("N1");
                HighwayDistMeter = loc.HighwayDist.ToString("N0");
                HighwayDistKilo = (loc.HighwayDist / 1000.0).ToString("N1");
            }
            else
            {
                TimeDsec = "圏外";
                TimeMinute = "圏外";
                TimeHour = "圏外";
                HighwayTimeDsec = "圏外";
                HighwayTimeMinute = "圏外";
                HighwayTimeHour = "圏外";
                DistMeter = "圏外";
                DistKilo = "圏外";
                HighwayDistMeter = "圏外";
                HighwayDistKilo = "圏外";
            }
            TollSS = loc.Toll_SS.ToString("N0");
            TollS = loc.Toll_S.ToString("N0");
            TollM = loc.Toll_M.ToString("N0");
            TollL = loc.Toll_L.ToString("N0");
            TollLL = loc.Toll_LL.ToString("N0");
            // Lon, Lat and Node are copied without formatting or range check; NormalizeLonLat in
            // Record clears out-of-range coordinates.
            Lon = loc.Lon;
            Lat = loc.Lat;
            Node = loc.Node;
        }

        public int TimeDsecIndex { get; set; }
        public string TimeDsec
        {
            get => GetPropertyValue(TimeDsecIndex);
            set
            {
                if (SetPropertyValue(TimeDsecIndex, value))
                {
                    NotifyPropertyChanged(nameof(TimeDsec));
                }
            }
        }

        public int TimeMinuteIndex { get; set; }
        public string TimeMinute
        {
            get => GetPropertyValue(TimeMinuteIndex);
            set
            {
                if (SetPropertyValue(TimeMinuteIndex, value))
                {
                    NotifyPropertyChanged(nameof(TimeMinute));
                }
            }
        }

        public int TimeHourIndex { get; set; }
        public string TimeHour
        {
            get => GetPropertyValue(TimeHourIndex);
            set
            {
                if (SetPropertyValue(TimeHourIndex, value))
                {
                    NotifyPropertyChanged(nameof(TimeHour));
                }
            }
        }

        public int HighwayTimeDsecIndex { get; set; }
        public string HighwayTimeDsec
        {
            get => GetPropertyValue(HighwayTimeDsecIndex);
            set
            {
                if (SetPropertyValue(HighwayTimeDsecIndex, value))
                {
                    NotifyPropertyChanged(nameof(HighwayTimeDsec));
                }
            }
        }

        public int HighwayTimeMinuteIndex { get; set; }
        public string HighwayTimeMinute
        {
            get => GetPropertyValue(HighwayTimeMinuteIndex);
            set
            {
                if (SetPropertyValue(HighwayTimeMinuteIndex, value))
                {
                    NotifyPropertyChanged(nameof(HighwayTimeMinute));
                }
            }
        }

        public int HighwayTimeHourIndex { get; set; }
        public string HighwayTimeHour
        {
            get => GetPropertyValue(HighwayTimeHourIndex);
            set
            {
                if (SetPropertyValue(HighwayTimeHourIndex, value))
                {
                    NotifyPropertyChanged(nameof(HighwayTimeHour));
                }
            }
        }

        public int DistMeterIndex { get; set; }
        public string DistMeter
        {
            get => GetPropertyValue(DistMeterIndex);
            set
            {
                if (SetPropertyValue(DistMeterIndex, value))
                {
                    NotifyPropertyChanged(nameof(DistMeter));
                }
            }
        }

        public int DistKiloIndex { get; set; }
        public string DistKilo
        {
            get => GetPropertyValue(DistKiloIndex);
            set
            {
                if (SetPropertyValue(DistKiloIndex, value))
                {
                    NotifyPropertyChanged(nameof(DistKilo));
                }
            }
        }

        public int HighwayDistMeterIndex { get; set; }
        public string HighwayDistMeter
        {
            get => GetPropertyValue(HighwayDistMeterIndex);
            set
            {
                if (SetPropertyValue(HighwayDistMeterIndex, value))
                {
                    NotifyPropertyChanged(nameof(HighwayDistMeter));
                }
            }
        }

        public int HighwayDistKiloIndex { get; set; }
        public string HighwayDistKilo
        {
            get => GetPropertyValue(HighwayDistKiloIndex);
            set
            {
                if (SetPropertyValue(HighwayDistKiloIndex, value))
                {
                    NotifyPropertyChanged(nameof(HighwayDistKilo));
                }
            }
        }

        public int TollSSIndex { get; set; }
        public string TollSS
        {
            get => GetPropertyValue(TollSSIndex);
            set
            {
                if (SetPropertyValue(TollSSIndex, value))
                {
                    NotifyPropertyChanged(nameof(TollSS));
                }
            }
        }

        public int TollSIndex { get; set; }
        public string TollS
        {
            get => GetPropertyValue(TollSIndex);
            set
            {
                if (SetPropertyValue(TollSIndex, value))
                {
                    NotifyPropertyChanged(nameof(TollS));
                }
            }
        }

        public int TollMIndex { get; set; }
        public string TollM
        {
            get => GetPropertyValue(TollMIndex);
            set
            {
                if (SetPropertyValue(TollMIndex, value))
                {
                    NotifyPropertyChanged(nameof(TollM));
                }
            }
        }

        public int TollLIndex { get; set; }
        public string TollL
        {
            get => GetPropertyValue(TollLIndex);
            set
            {
                if (SetPropertyValue(TollLIndex, value))
                {
                    NotifyPropertyChanged(nameof(TollL));
                }
            }
        }

        public int TollLLIndex { get; set; }
        public string TollLL
        {
            get => GetPropertyValue(TollLLIndex);
            set
            {
                if (SetPropertyValue(TollLLIndex, value))
                {
                    NotifyPropertyChanged(nameof(TollLL));
                }
            }
        }

        /// <summary>
        /// The base call first resets every index to -1, then Name goes to 0 and the location
        /// values to 1 to 18. Address, Zip, AddressCode, ResultAddress, GeoLevel and Load stay -1,
        /// so on this type they read as empty strings and writes to them are ignored.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            NameIndex = 0;
            TimeDsecIndex = 1;
            TimeMinuteIndex = 2;
            TimeHourIndex = 3;
            // Plain distance sits at 4 and 5, before the highway time columns, so the Fields order
            // differs from the property declaration order; any code reading or writing Fields by
            // position must follow these numbers.
            DistMeterIndex = 4;
            DistKiloIndex = 5;
            HighwayTimeDsecIndex = 6;
            HighwayTimeMinuteIndex = 7;
            HighwayTimeHourIndex = 8;
            HighwayDistMeterIndex = 9;
            HighwayDistKiloIndex = 10;
            TollSSIndex = 11;
            TollSIndex = 12;
            TollMIndex = 13;
            TollLIndex = 14;
            TollLLIndex = 15;
            LonIndex = 16;
            LatIndex = 17;
            NodeIndex = 18;
        }
    }
}
