/*
 * Holds the bound state of the first text import step: the delimiter flags, the quote choices and
 * the chosen quote, the preview table, and a flag for whether the next button is enabled. Each
 * setter stores its value and raises a change notification named after the property. The class
 * itself neither keeps the two delimiter flags consistent nor checks that Quotation is one of
 * Quotations. Both are handled by the window, which sets the flags as opposites and picks the
 * quote from the list.
 */
using MeltaRio.ViewModels;
using System.Collections.ObjectModel;
using System.Data;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportTextWindow1ビューモデル（テキストインポート用１）
    /// </summary>
    internal class ImportTextWindow1ViewModel : ViewModelBase
    {
        #region フィールド変数

        /// <summary>
        /// 区切り文字列
        /// </summary>
        public bool delimiterComma_ = false;

        /// <summary>
        /// 区切り文字列
        /// </summary>
        public bool delimiterTab_ = true;

        /// <summary>
        /// 「"」,「'」のコレクション
        /// </summary>
        private ObservableCollection<string> quotations_ = new ObservableCollection<string>() { "\"", "'", "（なし）" };

        /// <summary>
        /// 選択した引用符
        /// </summary>
        private string quotation_;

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
        /// 区切り文字列
        /// </summary>
        public bool DelimiterTab
        {
            get
            {
                return this.delimiterTab_;
            }

            set
            {
                this.delimiterTab_ = value;
                this.NotifyPropertyChanged("DelimiterTab");
            }
        }

        /// <summary>
        /// 区切り文字列
        /// </summary>
        public bool DelimiterComma
        {
            get
            {
                return this.delimiterComma_;
            }

            set
            {
                this.delimiterComma_ = value;
                this.NotifyPropertyChanged("DelimiterComma");
            }
        }

        /// <summary>
        /// 「"」,「'」のコレクション
        /// </summary>
        public ObservableCollection<string> Quotations
        {
            get
            {
                return this.quotations_;
            }

            set
            {
                this.quotations_ = value;
                this.NotifyPropertyChanged("Quotations");
            }
        }

        /// <summary>
        /// 選択した引用符
        /// </summary>
        public string Quotation
        {
            get
            {
                return this.quotation_;
            }

            set
            {
                this.quotation_ = value;
                this.NotifyPropertyChanged("Quotation");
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
