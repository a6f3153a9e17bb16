/*
 * Stores a record's values as strings in a positional Fields list and exposes them as named
 * properties, each backed by a column index where -1 means the column is absent. The constructor
 * calls the virtual Initialize, so a derived override sets its own column layout, and each
 * column-backed property reads and writes through GetPropertyValue and SetPropertyValue. Setters
 * raise change notifications through ViewModelBase. NormalizeLonLat clears coordinates that fail
 * to parse or fall out of range, and ConvertLonLat rewrites them for another datum.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace MeltaRio.Models
{
    public class Record : ViewModels.ViewModelBase
    {
        private string id_;
        private int number_;
        /// <summary>
        /// Starts empty, so any mapped column index throws on access until Fields is assigned or
        /// filled far enough to cover it.
        /// </summary>
        private List<string> fields_ = new List<string>();

        public Record()
        {
            Initialize();
        }

        /// <summary>
        /// Clears Lon or Lat to an empty string when it does not parse as a double in the current
        /// culture or lies outside longitude -180 to 180 or latitude -80 to 80, ends included; e.g.
        /// Lat "85" and Lon "abc" are both cleared. An unmapped column reads as "", fails to parse,
        /// and the clearing write is ignored.
        /// </summary>
        public void NormalizeLonLat()
        {
            if (double.TryParse(Lon, out var lon))
            {
                if (lon < -180 || lon > 180)
                {
                    Lon = "";
                }
            }
            else
            {
                Lon = "";
            }

            if (double.TryParse(Lat, out var lat))
            {
                if (lat < -80 || lat > 80)
                {
                    Lat = "";
                }
            }
            else
            {
                Lat = "";
            }
        }

        /// <summary>
        /// Both datums are validated before the equality check, so an invalid datum throws
        /// ArgumentException even when old and new are equal. Missing or unparsable coordinates are
        /// left untouched without error.
        /// </summary>
        public void ConvertLonLat(Datum oldDatum, Datum newDatum)
        {
            if (!DatumUtilities.IsValid(oldDatum))
            {
                throw new ArgumentException("無効な値です。", nameof(oldDatum));
            }

            if (!DatumUtilities.IsValid(newDatum))
            {
                throw new ArgumentException("無効な値です。", nameof(newDatum));
            }

            if (oldDatum == newDatum)
            {
                return;
            }

            if (!HasLonLat)
            {
                return;
            }

            if (double.TryParse(Lon, out var lon) && double.TryParse(Lat, out var lat))
            {
                Utilities.ConvertDatum(
                    Global.ItrfObj, oldDatum,
                    lon, lat, newDatum,
                    out var newLon, out var newLat);
                // Written back with six decimals, e.g. 139.7 becomes "139.700000"; each write goes
                // through its setter and raises a notification.
                Lon = newLon.ToString("0.000000");
                Lat = newLat.ToString("0.000000");
            }
        }

        public string Id
        {
            get => id_;
            set
            {
                // Id and Number notify on every assignment, even when the value is unchanged.
                id_ = value;
                NotifyPropertyChanged(nameof(Id));
            }
        }

        public int Number
        {
            get => number_;
            set
            {
                number_ = value;
                NotifyPropertyChanged(nameof(Number));
            }
        }

        /// <summary>
        /// Ordered first in JSON output. Replacing the list raises only a Fields notification, not
        /// one per column-backed property, although all of them now read from the new list.
        /// </summary>
        [JsonPropertyOrder(-1)]
        public List<string> Fields
        {
            get => fields_;
            set
            {
                fields_ = value;
                NotifyPropertyChanged(nameof(Fields));
            }
        }

        public int NameIndex { get; set; }
        public string Name
        {
            get => GetPropertyValue(NameIndex);
            set
            {
                if (SetPropertyValue(NameIndex, value))
                {
                    NotifyPropertyChanged(nameof(Name));
                }
            }
        }

        public int LonIndex { get; set; }
        public string Lon
        {
            get => GetPropertyValue(LonIndex);
            set
            {
                if (SetPropertyValue(LonIndex, value))
                {
                    NotifyPropertyChanged(nameof(Lon));
                }
            }
        }

        public int LatIndex { get; set; }
        public string Lat
        {
            get => GetPropertyValue(LatIndex);
            set
            {
                if (SetPropertyValue(LatIndex, value))
                {
                    NotifyPropertyChanged(nameof(Lat));
                }
            }
        }

        public int NodeIndex { get; set; }
        public string Node
        {
            get => GetPropertyValue(NodeIndex);
            set
            {
                if (SetPropertyValue(NodeIndex, value))
                {
                    NotifyPropertyChanged(nameof(Node));
                }
            }
        }

        public int AddressIndex { get; set; }
        /// <summary>
        /// 住所を取得、または、設定します。
        /// </summary>
        public string Address
        {
            get => GetPropertyValue(AddressIndex);
            set
            {
                if (SetPropertyValue(AddressIndex, value))
                {
                    NotifyPropertyChanged(nameof(Address));
                }
            }
        }

        public int ZipIndex { get; set; }
        /// <summary>
        /// 郵便番号を取得、または、設定します。
        /// </summary>
        public string Zip
        {
            get => GetPropertyValue(ZipIndex);
            set
            {
                if (SetPropertyValue(ZipIndex, value))
                {
                    NotifyPropertyChanged(nameof(Zip));
                }
            }
        }

        public int AddressCodeIndex { get; set; }
        /// <summary>
        /// 住所コードを取得、または、設定します。
        /// </summary>
        public string AddressCode
        {
            get => GetPropertyValue(AddressCodeIndex);
            set
            {
                if (SetPropertyValue(AddressCodeIndex, value))
                {
                    NotifyPropertyChanged(nameof(AddressCode));
                }
            }
        }

        public int ResultAddressIndex { get; set; }
        /// <summary>
        /// ジオコーディング結果住所を取得、または、設定します。
        /// </summary>
        public string ResultAddress
        {
            get => GetPropertyValue(ResultAddressIndex);
            set
            {
                if (SetPropertyValue(ResultAddressIndex, value))
                {
                    NotifyPropertyChanged(nameof(ResultAddress));
                }
            }
        }

        public int GeoLevelIndex { get; set; }
        /// <summary>
        /// ジオコーディングレベルを取得、または、設定します。
        /// </summary>
        public string GeoLevel
        {
            get => GetPropertyValue(GeoLevelIndex);
            set
            {
                if (SetPropertyValue(GeoLevelIndex, value))
                {
                    NotifyPropertyChanged(nameof(GeoLevel));
                }
            }
        }

        public int LoadIndex { get; set; }
        /// <summary>
        /// 積載量を取得、または、設定します。
        /// </summary>
        public string Load
        {
            get => GetPropertyValue(LoadIndex);
            set
            {
                if (SetPropertyValue(LoadIndex, value))
                {
                    NotifyPropertyChanged(nameof(Load));
                }
            }
        }

        /// <summary>
        /// Checks only that both strings are non-empty, not that they parse; ConvertLonLat still
        /// parses before using them.
        /// </summary>
        public bool HasLonLat => !string.IsNullOrEmpty(Lon) && !string.IsNullOrEmpty(Lat);


        /// <summary>
        /// True only for text parsing as an int above zero: "5" is true, while "0", "-3" and "1.5"
        /// are false.
        /// </summary>
        public bool HasLoad => !string.IsNullOrWhiteSpace(Load) && int.TryParse(Load, out var result) && result > 0;

        public IconStyleHolder IconStyle { get; set; }

        public LabelStyleHolder LabelStyle { get; set; }

        /// <summary>
        /// Marks every column unmapped; derived overrides call this first and then assign their own
        /// indices, so a plain Record reads "" for every column and ignores writes.
        /// </summary>
        protected virtual void Initialize()
        {
            NameIndex = -1;
            LonIndex = -1;
            LatIndex = -1;
            NodeIndex = -1;
            AddressIndex = -1;
            ZipIndex = -1;
            AddressCodeIndex = -1;
            ResultAddressIndex = -1;
            GeoLevelIndex = -1;
            LoadIndex = -1;
        }

        protected bool IsValidFieldIndex(int index) => index >= 0 && index < fields_.Count;

        /// <summary>
        /// -1 returns an empty string; any other index outside 0 to Count - 1 throws
        /// InvalidOperationException, e.g. index 5 with three fields, or index -2.
        /// </summary>
        protected string GetPropertyValue(int index)
        {
            string result;

            if (index == -1)
            {
                result = "";
            }
            else
            {
                if (!IsValidFieldIndex(index))
                {
                    throw new System.InvalidOperationException();
                }

                result = fields_[index];
            }

            return result;
        }

        /// <summary>
        /// Returns false only for an unmapped column. For any valid index it returns true even when
        /// the stored value was already equal, so property setters notify on every write to a
        /// mapped column; other invalid indices throw InvalidOperationException.
        /// </summary>
        protected bool SetPropertyValue(int index, string value)
        {
            var result = false;

            if (index == -1)
            {
                result = false;
            }
            else
            {
                if (!IsValidFieldIndex(index))
                {
                    throw new System.InvalidOperationException();
                }

                if (fields_[index] != value)
                {
                    fields_[index] = value;
                }

                result = true;
            }

            return result;
        }
    }
}
