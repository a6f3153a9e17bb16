/*
 * Holds the state of the Excel import step for data binding: the list of sheet names, the chosen
 * sheet, a header text, the table loaded for the chosen sheet, and a flag saying whether import
 * can go ahead. Every setter stores the value and then raises a change notification named by a
 * string, so the bound view refreshes. Renaming a property therefore needs that string changed
 * too. Nothing here loads sheets or checks the selection; that is left to whoever sets these
 * properties.
 */
using MeltaRio.ViewModels;
using System.Collections.ObjectModel;
using System.Data;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportExcelWindow1ビューモデル（エクセルインポート用）
    /// </summary>
    internal class ImportExcelWindow1ViewModel : ViewModelBase
    {
        #region フィールド変数

        /// <summary>
        /// シートリスト
        /// </summary>
        private ObservableCollection<string> sheets_ = new ObservableCollection<string>();

        /// <summary>
        /// ヘッダー名
        /// </summary>
        private string headerText_;

        /// <summary>
        /// 選択したシートのデータテーブル
        /// </summary>
        private DataTable table_ = new DataTable();

        /// <summary>
        /// 取り込み可能がどうかのフラグ
        /// </summary>
        private bool ok_;

        /// <summary>
        /// 選択したシート
        /// </summary>
        private string sheet_;

        #endregion

        #region プロパティ

        /// <summary>
        /// ヘッダー名
        /// </summary>
        public string HeaderText
        {
            get
            {
                return this.headerText_;
            }

            set
            {
                this.headerText_ = value;
                this.NotifyPropertyChanged("HeaderText");
            }
        }

        /// <summary>
        /// シートリスト
        /// </summary>
        public ObservableCollection<string> Sheets
        {
            get
            {
                return this.sheets_;
            }

            set
            {
                // Replacing the whole collection needs the notification below, because the view is
                // still bound to the old instance; adding items to the existing collection
                // notifies on its own.
                this.sheets_ = value;
                this.NotifyPropertyChanged("Sheets");
            }
        }

        /// <summary>
        /// 選択したシート
        /// </summary>
        public string Sheet
        {
            get
            {
                return this.sheet_;
            }

            set
            {
                this.sheet_ = value;
                this.NotifyPropertyChanged("Sheet");
            }
        }

        /// <summary>
        /// 選択したシートのデータテーブル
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
        /// okプロパティ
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
