/*
 * Second step of the text import wizard: the user picks the start row, start column and header
 * option, and a preview grid shows the result. The constructor stores the shared ULImpExp object
 * and the limits for the row and column pickers. Window_Loaded copies those limits and the current
 * start settings into the view model, resets the ULImpExp column indexes to -1, clears its field
 * list and only then sets loaded_. The first preview runs from Window_ContentRendered. Each later
 * change writes the settings back, reparses through ImportPreview and rebuilds the table.
 */
using MeltaRio;
using ACT.Utilities;
using System;
using System.Windows;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportTextWindow2画面
    /// </summary>
    public partial class ImportTextWindow2 : Window
    {
        #region 変数

        /// <summary>
        /// ビューモデル
        /// </summary>
        private readonly ImportTextWindow2ViewModel data_ = new ImportTextWindow2ViewModel();

        /// <summary>
        /// ウィザード結果プロパティ
        /// </summary>
        private WizardResult result_;

        /// <summary>
        /// テキストファイルインポート情報
        /// </summary>
        private readonly ULImpExp impExpData_ = null;

        /// <summary>
        /// 読込済かどうか
        /// </summary>
        private bool loaded_ = false;

        /// <summary>
        /// 最大行
        /// </summary>
        private readonly int maxRow_ = 1;

        /// <summary>
        /// 最大列
        /// </summary>
        private readonly int maxColumn_ = 1;

        #endregion

        #region プロパティ

        /// <summary>
        /// ウィザード結果プロパティ
        /// </summary>
        public WizardResult Result
        {
            get { return this.result_; }
            private set { this.result_ = value; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="impExpData"></param>
        /// <param name="maxRow"></param>
        /// <param name="maxColumn"></param>
        public ImportTextWindow2(ULImpExp impExpData, int maxRow, int maxColumn)
        {
            MeltaRio.WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.impExpData_ = impExpData;
            this.DataContext = this.data_;
            this.maxRow_ = maxRow;
            this.maxColumn_ = maxColumn;
        }

        /// <summary>
        /// プレビューデータを更新
        /// </summary>
        private void UpdatePreview()
        {
            // Returns at once when the window was built without import data; loaded_ also stays
            // false in that case, so the change handlers do nothing.
            if (this.impExpData_ == null)
            {
                return;
            }

            using (new ACT.Utilities.WaitCursor())
            {
                try
                {
                    // The three settings are written before ImportPreview so the parse uses them;
                    // afterwards StartRecord and StartField equal the view model values, which
                    // lets the up-down handlers skip repeated events.
                    this.impExpData_.StartRecord = this.data_.RowIndex;
                    this.impExpData_.TopHeader = this.data_.HasHeader;
                    this.impExpData_.StartField = this.data_.ColumnIndex;
                    this.impExpData_.ImportPreview(this);
                    this.UpdateDataContext();
                }
                catch (Exception e)
                {
                    // A failure while parsing or building the table shows the message and closes
                    // the window without setting Result.
                    var s = string.Format("プレビュー更新中にエラーが発生しました。{0}{1}", Environment.NewLine, e.Message);
                    WpfUtilities.ShowErrorMessage(this, s, "エラー");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// プレビューテーブルデータを更新
        /// </summary>
        private void UpdateDataContext()
        {
            try
            {
                // Same pattern as the first step: Ok is enabled up front, then cleared in finally
                // if the grid has no rows or no columns, even when building the table throws.
                this.data_.Ok = true;

                //テーブル作成
                var dt = new System.Data.DataTable();
                dt.Columns.Clear();
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    // Generic column names avoid DataTable's duplicate-name error; the field name
                    // is kept as Caption and copied to the grid header below.
                    dt.Columns.Add(string.Format("column{0}", i));
                    dt.Columns[i].Caption = this.impExpData_.Field[i].Name;
                }

                //データ格納
                dt.Rows.Clear();
                for (var i = 0; i <= this.impExpData_.Record.Count - 1; i++)
                {
                    // Caps the preview at records 0 to 100. Record 101 triggers one marker row
                    // with the continuation text in the first cell and stops the loop, so 300
                    // records give 102 rows.
                    if (i > 100)
                    {
                        var row = dt.NewRow();
                        for (var j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                row[dt.Columns[j]] = "（続く...）";
                            }
                            else
                            {
                                row[dt.Columns[j]] = "";
                            }
                        }
                        dt.Rows.Add(row);
                        break;
                    }
                    var row1 = dt.NewRow();
                    for (var j = 0; j < dt.Columns.Count; j++)
                    {
                        // Reads record values by field position; a record with fewer values than
                        // fields throws here and UpdatePreview reports it.
                        row1[dt.Columns[j]] = this.impExpData_.Record[i][j];
                    }
                    dt.Rows.Add(row1);
                }
                this.data_.Table = dt;
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    this.dataGridPreview.Columns[i].Header = this.data_.Table.Columns[i].Caption;
                }
            }
            finally
            {
                //データがなければ追加ボタンは不可
                if (this.dataGridPreview.Items.Count == 0)
                {
                    this.data_.Ok = false;
                }
                if (this.dataGridPreview.Columns.Count == 0)
                {
                    this.data_.Ok = false;
                }
            }
        }

        #region イベント

        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.impExpData_ != null)
            {
                using (new ACT.Utilities.WaitCursor())
                {
                    //初期化
                    this.data_.MaxRowIndex = this.maxRow_;
                    this.data_.RowIndex = this.impExpData_.StartRecord;
                    this.data_.HasHeader = this.impExpData_.TopHeader;
                    this.data_.MaxColumnIndex = this.maxColumn_;
                    this.data_.ColumnIndex = this.impExpData_.StartField;
                    // Every column role index is reset to -1 and the field list is emptied, so
                    // mappings from an earlier pass do not carry into this preview. This runs
                    // before loaded_ is set and before the first preview.
                    this.impExpData_.TagIndex = -1;
                    this.impExpData_.LonIndex = -1;
                    this.impExpData_.LatIndex = -1;
                    this.impExpData_.NodeIndex = -1;
                    this.impExpData_.AddressIndex = -1;
                    this.impExpData_.ZIPCodeIndex = -1;
                    this.impExpData_.AddressCodeIndex = -1;
                    this.impExpData_.NewAddressIndex = -1;
                    this.impExpData_.Field.Clear();
                    this.loaded_ = true;
                }
            }
        }

        /// <summary>
        /// ウィンドウコンテンツがレンダリングされた後発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            this.UpdatePreview();
        }

        /// <summary>
        /// 「戻る」ボタンクリック時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPrev_Click(object sender, RoutedEventArgs e)
        {
            // Prev gives a false DialogResult, so the caller must read Result to tell going back
            // apart from other ways the dialog can close.
            this.Result = WizardResult.Prev;
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 「次へ」ボタンクリック時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Next reports true; ULImpExp already holds the settings used by the last preview.
            this.Result = WizardResult.Next;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntegerUpDownRow_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Reparses only when the picked row differs from the last value written to
            // StartRecord. For example, with both at 3 a repeated event is ignored, while moving
            // to 4 reparses and sets StartRecord to 4.
            if (this.loaded_ && (this.data_.RowIndex != this.impExpData_.StartRecord))
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// チェック変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxHeader_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking both reparse, so HasHeader reaches TopHeader either way.
            if (this.loaded_)
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// チェック変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxHeader_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.loaded_)
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// 値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntegerUpDownColumn_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Same rule as the row picker, compared against StartField.
            if (this.loaded_ && (this.data_.ColumnIndex != this.impExpData_.StartField))
            {
                this.UpdatePreview();
            }
        }

        #endregion
    }
}
