/*
 * Holds one imported row as up to 255 string cells addressed by column number, with named
 * properties such as Tag, Lon and Lat that read and write the cell chosen by a column index fixed
 * at construction. ULImpExp creates one per data row, passing its column indices, fills cells
 * through the indexer, and later reads Count() to know how many cells to export. An index of -1
 * marks a named value as absent: its getter returns an empty string and its setter does nothing.
 * Any other index goes through InRange, which throws IndexOutOfRangeException when it falls
 * outside 0 to 254.
 */
namespace ACT.DCWS.Client
{
    using System;

    /// <summary>クラス。</summary>
    public class UserLoc
    {
        #region private変数

        /// <summary>名称インデックス。</summary>
        private readonly int tagIndex_;

        /// <summary>経度インデックス。</summary>
        private readonly int lonIndex_;

        /// <summary>緯度インデックス。</summary>
        private readonly int latIndex_;

        /// <summary>ノードインデックス。</summary>
        private readonly int nodeIndex_;

        /// <summary>住所インデックス。</summary>
        private readonly int addressIndex_;

        /// <summary>解析住所インデックス。</summary>
        private readonly int newAddressIndex_;

        /// <summary>経緯度取得種別インデックス。</summary>
        private readonly int geoLevelIndex_;

        /// <summary>郵便番号インデックス。</summary>
        private readonly int zipCodeIndex_;

        /// <summary>住所コードインデックス。</summary>
        private readonly int addressCodeIndex_;

        /// <summary>荷量インデックス。</summary>
        private readonly int loadIndex_;

        /// <summary>行を構成する配列。</summary>
        private readonly string[] data_ = new string[255];
        #endregion

        #region プロパティ

        /// <summary>プロパティ</summary>
        public string this[int index]
        {
            // The indexer gives raw access by column number, which is how ULImpExp stores every
            // imported value regardless of mapping.
            get
            {
                // 指定されたインデックスが範囲外の場合は、例外を発生させる
                if (InRange(index) == false)
                {
                    return null;
                }

                // Slots never written are null, which Count() treats as unused.
                return this.data_[index];
            }

            set
            {
                // 指定されたインデックスが範囲外の場合は、例外を発生させる
                if (InRange(index) == false)
                {
                    return;
                }

                // Setting null makes Count() ignore the slot again, while setting an empty string
                // keeps it counted.
                this.data_[index] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public string Tag
        {
            // The -1 test comes first, so an unmapped Tag never reaches InRange; any other
            // negative index, -2 included, throws there instead.
            get
            {
                // 名称インデックスが-1の場合は、空文字
                if (this.tagIndex_ == -1 || InRange(this.tagIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.tagIndex_];
            }

            set
            {
                // 名称インデックスが-1の場合は、何もしない
                if (this.tagIndex_ == -1 || InRange(this.tagIndex_) == false)
                {
                    // Writes to an unmapped Tag are dropped without error.
                    return;
                }

                // 値を設定する
                this.data_[this.tagIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int TagIndex
        {
            get
            {
                return this.tagIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string Lon
        {
            // ConvertDatum in ULImpExp parses this string as a number and writes the converted
            // value back through the setter below.
            get
            {
                // 経度インデックスが-1の場合は、空文字
                if (this.lonIndex_ == -1 || InRange(this.lonIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.lonIndex_];
            }

            // Two named values given the same index read and write one shared slot; nothing here
            // prevents that.
            set
            {
                // 経度インデックスが-1の場合は、何もしない
                if (this.lonIndex_ == -1 || InRange(this.lonIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.lonIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int LonIndex
        {
            get
            {
                return this.lonIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string Lat
        {
            // An empty Lat, as after construction or from an unmapped column, fails TryParse in
            // ConvertDatum and leaves the record unconverted.
            get
            {
                // 緯度インデックスが-1の場合は、空文字
                if (this.latIndex_ == -1 || InRange(this.latIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.latIndex_];
            }

            set
            {
                // 緯度インデックスが-1の場合は、何もしない
                if (this.latIndex_ == -1 || InRange(this.latIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.latIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int LatIndex
        {
            get
            {
                return this.latIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string Node
        {
            get
            {
                // ノードインデックスが-1の場合は、空文字
                if (this.nodeIndex_ == -1 || InRange(this.nodeIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.nodeIndex_];
            }

            set
            {
                // ノードインデックスが-1の場合は、何もしない
                if (this.nodeIndex_ == -1 || InRange(this.nodeIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.nodeIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int NodeIndex
        {
            get
            {
                return this.nodeIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string Address
        {
            get
            {
                // 住所インデックスが-1の場合は、空文字
                if (this.addressIndex_ == -1 || InRange(this.addressIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.addressIndex_];
            }

            set
            {
                // 住所インデックスが-1の場合は、何もしない
                if (this.addressIndex_ == -1 || InRange(this.addressIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.addressIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int AddressIndex
        {
            get
            {
                return this.addressIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string NewAddress
        {
            get
            {
                // 解析住所インデックスが-1の場合は、空文字
                if (this.newAddressIndex_ == -1 || InRange(this.newAddressIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.newAddressIndex_];
            }

            set
            {
                // 解析住所インデックスが-1の場合は、何もしない
                if (this.newAddressIndex_ == -1 || InRange(this.newAddressIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.newAddressIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int NewAddressIndex
        {
            get
            {
                return this.newAddressIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string GeoLevel
        {
            // When both Load and GeoLevel are set to -2, SetFieldIndex appends the Load column
            // first, so GeoLevel gets the higher index.
            get
            {
                // 経緯度取得種別インデックスが-1の場合は、空文字
                if (this.geoLevelIndex_ == -1 || InRange(this.geoLevelIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.geoLevelIndex_];
            }

            set
            {
                // 経緯度取得種別インデックスが-1の場合は、何もしない
                if (this.geoLevelIndex_ == -1 || InRange(this.geoLevelIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.geoLevelIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int GeoLevelIndex
        {
            get
            {
                return this.geoLevelIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string ZIPCode
        {
            // Values are kept as the strings read; no format check is made here for postal codes
            // or any other field.
            get
            {
                // 郵便番号インデックスが-1の場合は、空文字
                if (this.zipCodeIndex_ == -1 || InRange(this.zipCodeIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.zipCodeIndex_];
            }

            set
            {
                // 郵便番号インデックスが-1の場合は、何もしない
                if (this.zipCodeIndex_ == -1 || InRange(this.zipCodeIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.zipCodeIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int ZIPCodeIndex
        {
            get
            {
                return this.zipCodeIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string AddressCode
        {
            get
            {
                // 住所コードインデックスが-1の場合は、空文字
                if (this.addressCodeIndex_ == -1 || InRange(this.addressCodeIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.addressCodeIndex_];
            }

            set
            {
                // 住所コードインデックスが-1の場合は、何もしない
                if (this.addressCodeIndex_ == -1 || InRange(this.addressCodeIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.addressCodeIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int AddressCodeIndex
        {
            get
            {
                return this.addressCodeIndex_;
            }
        }

        /// <summary>プロパティ</summary>
        public string Load
        {
            get
            {
                // 荷量インデックスが-1の場合は、空文字
                if (this.loadIndex_ == -1 || InRange(this.loadIndex_) == false)
                {
                    return string.Empty;
                }

                // 値を返す
                return this.data_[this.loadIndex_];
            }

            set
            {
                // 荷量インデックスが-1の場合は、何もしない
                if (this.loadIndex_ == -1 || InRange(this.loadIndex_) == false)
                {
                    return;
                }

                // 値を設定する
                this.data_[this.loadIndex_] = value;
            }
        }

        /// <summary>プロパティ</summary>
        public int LoadIndex
        {
            get
            {
                return this.loadIndex_;
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ。</summary>
        /// <param name="tagIndex">名称インデックス。</param>
        /// <param name="lonIndex">経度インデックス。</param>
        /// <param name="latIndex">緯度インデックス。</param>
        /// <param name="nodeIndex">ノードインデックス。</param>
        /// <param name="addressIndex">住所インデックス。</param>
        /// <param name="zipCodeIndex">郵便番号インデックス。</param>
        /// <param name="addressCodeIndex">住所コードインデックス。</param>
        /// <param name="newAddressIndex">解析住所インデックス。</param>
        /// <param name="geoLevelIndex">経緯度取得種別インデックス。</param>
        /// <param name="loadIndex">荷量インデックス。</param>
        public UserLoc(
            int tagIndex,
            int lonIndex,
            int latIndex,
            int nodeIndex,
            int addressIndex,
            int zipCodeIndex,
            int addressCodeIndex,
            int newAddressIndex,
            int geoLevelIndex,
            int loadIndex)
        {
            // インデックスを指定する
            this.tagIndex_ = tagIndex;
            // Indices are stored as given without checking; an invalid one first fails in the
            // property assignments below.
            this.lonIndex_ = lonIndex;
            this.latIndex_ = latIndex;
            this.nodeIndex_ = nodeIndex;
            this.addressIndex_ = addressIndex;
            this.zipCodeIndex_ = zipCodeIndex;
            this.addressCodeIndex_ = addressCodeIndex;
            this.newAddressIndex_ = newAddressIndex;
            this.geoLevelIndex_ = geoLevelIndex;
            this.loadIndex_ = loadIndex;

            // プロパティ初期化
            this.Tag = string.Empty;
            // Each mapped slot starts as an empty string, so Count() covers at least the highest
            // mapped index. Example: LonIndex 3, LatIndex 4 and the rest -1 give Count() of 5
            // before any value is set, and such a record exports five cells.
            this.Lon = string.Empty;
            this.Lat = string.Empty;
            this.Node = string.Empty;
            this.Address = string.Empty;
            this.ZIPCode = string.Empty;
            this.AddressCode = string.Empty;
            this.NewAddress = string.Empty;
            this.GeoLevel = string.Empty;
            this.Load = string.Empty;
        }
        #endregion

        #region public メソッド

        /// <summary>
        /// レコード内容を初期化する。
        /// </summary>
        public void Clear()
        {
            // The loop runs over all 255 slots, not just Count(), so values stored beyond the
            // mapped columns are removed too.
            for (int i = 0; i <= this.data_.Length - 1; i++)
            {
                // Clear resets every slot to null, as on construction.
                this.data_[i] = null;
            }

            // プロパティ初期化
            this.Tag = string.Empty;
            // Mapped slots are refilled with empty strings, so Count() matches a fresh record
            // built with the same indices.
            this.Lon = string.Empty;
            this.Lat = string.Empty;
            this.Node = string.Empty;
            this.Address = string.Empty;
            this.ZIPCode = string.Empty;
            this.AddressCode = string.Empty;
            this.NewAddress = string.Empty;
            this.GeoLevel = string.Empty;
            this.Load = string.Empty;
        }

        /// <summary>
        /// 行（レコード）カラム数の取得。
        /// </summary>
        /// <returns>行（レコード）カラム数。</returns>
        public int Count()
        {
            // 格納している最大データの位置（カラム数）を返す
            for (int i = this.data_.Length - 1; i >= 0; i--)
            {
                // Empty strings count as data.
                if (this.data_[i] != null)
                {
                    // Counting stops at the last non-null slot, so null gaps before it still
                    // count. Example: slots 0 and 6 set and the rest null gives 7.
                    return i + 1;
                }
            }

            // Zero only when every slot is null, which after construction requires all ten indices
            // to be -1.
            return 0;
        }
        #endregion

        #region private メソッド

        /// <summary>
        /// 配列の範囲を超えていないかを判定する。
        /// </summary>
        /// <param name="index">インデックス。</param>
        /// <returns>判定結果。</returns>
        private bool InRange(int index)
        {
            // 指定のインデックスが、配列の範囲内であるかを判定する
            // 範囲外の場合は、例外を発生させる
            if (index > this.data_.Length - 1 ||
                index < 0)
            {
                // Valid indices are 0 to 254, the fixed length of data_; the method never returns
                // false and throws with the InvalidIndex message instead.
                throw new IndexOutOfRangeException(ErrorMessage.Get(ErrorCode.InvalidIndex));
            }

            return true;
        }
        #endregion
    }
}
