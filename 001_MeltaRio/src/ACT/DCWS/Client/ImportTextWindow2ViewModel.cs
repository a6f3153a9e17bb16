/*
 * Holds the bound state of the second text import step: the header flag, the start row and column
 * with their upper limits, the preview table, and a flag for whether the next button is enabled.
 * Each setter stores the value and raises a change notification with the property name as a
 * string, so renaming a property needs that string changed too. No range check is made here:
 * RowIndex and ColumnIndex are stored as given, whatever their maximums hold.
 */
using MeltaRio.ViewModels;
using System.Data;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportTextWindow2ビューモデル（テキストインポート用２）
    /// </summary>
    internal class ImportTextWindow2ViewModel : ViewModelBase
    {
        #region フィールド変数

        /// <summary>
        /// ヘッダー有り
        /// </summary>
        private bool hasHeader_ = false;

        /// <summary>
        /// 行インデックス
        /// </summary>
        private int rowIndex_ = 1;

        /// <summary>
        /// 最大インデックス
        /// </summary>
        private int maxRowIndex_ = 1;

        /// <summary>
        /// 列インデックス
        /// </summary>
        private int columnIndex_ = 1;

        /// <summary>
        /// 最大インデックス
        /// </summary>
        private int maxColumnIndex_ = 1;

        /// <summary>
        /// 取り込んでいるデータのテーブル
        /// </summary>
        private DataTable table_ = new DataTable();

        /// <summary>
        /// 取り込み可能かどうかのフラグ
        /// </summary>
        private bool ok_;

        #endregion

        #region プロパティ

        /// <summary>
        /// ヘッダー有り
        /// </summary>
        public bool HasHeader
        {
            get
            {
                return this.hasHeader_;
            }

            set
            {
                this.hasHeader_ = value;
                this.NotifyPropertyChanged("HasHeader");
            }
        }

        /// <summary>
        /// 行インデックス
        /// </summary>
        public int RowIndex
        {
            get
            {
                return this.rowIndex_;
            }

            set
            {
                this.rowIndex_ = value;
                this.NotifyPropertyChanged("RowIndex");
            }
        }

        /// <summary>
        /// 行最大インデックス
        /// </summary>
        public int MaxRowIndex
        {
            get
            {
                return this.maxRowIndex_;
            }

            set
            {
                this.maxRowIndex_ = value;
                this.NotifyPropertyChanged("MaxRowIndex");
            }
        }

        /// <summary>
        /// 列インデックス
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return this.columnIndex_;
            }

            set
            {
                this.columnIndex_ = value;
                this.NotifyPropertyChanged("ColumnIndex");
            }
        }

        /// <summary>
        /// 列最大インデックス
        /// </summary>
        public int MaxColumnIndex
        {
            get
            {
                return this.maxColumnIndex_;
            }

            set
            {
                this.maxColumnIndex_ = value;
                this.NotifyPropertyChanged("MaxColumnIndex");
            }
        }

        /// <summary>
        /// 取り込んでいるデータのテーブル
        /// </summary>
        public DataTable Table
        {
            get
            {
                return this.table_;
            }

            set
            {
                this.table_ = value;
                this.NotifyPropertyChanged("Table");
            }
        }

        /// <summary>
        /// OKボタンの押下可否
        /// </summary>
        public bool Ok
        {
            get
            {
                return this.ok_;
            }

            set
            {
                this.ok_ = value;
                this.NotifyPropertyChanged("Ok");
            }
        }

        #endregion
    }
}
