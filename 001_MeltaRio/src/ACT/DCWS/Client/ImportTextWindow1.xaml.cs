/*
 * First step of a text import wizard: the user picks comma or tab delimiting and a quote
 * character, and a preview grid shows how the file parses with them. Window_Loaded copies the
 * current format from the shared ULImpExp object into the view model and only then sets loaded_,
 * so change events raised during that setup do not reparse. The first preview runs in
 * Window_ContentRendered. Each later change writes the choice back into ULImpExp, calls
 * ImportPreview and rebuilds the table in UpdateDataContext. The caller reads Result and
 * DialogResult after the window closes.
 */
using MeltaRio;
using MeltaRio.Models;
using ACT.Utilities;
using System;
using System.Windows;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// ImportTextWindow1画面
    /// </summary>
    public partial class ImportTextWindow1 : Window
    {
        #region 変数

        /// <summary>
        /// ビューモデル
        /// </summary>
        private readonly ImportTextWindow1ViewModel data_ = new ImportTextWindow1ViewModel();

        /// <summary>
        /// ウィザード結果プロパティ
        /// </summary>
        private WizardResult result_;

        /// <summary>
        /// テキストファイルインポート情報
        /// </summary>
        private ULImpExp impExpData_ = null;

        /// <summary>
        /// 読込済かどうか
        /// </summary>
        private bool loaded_ = false;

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
        public ImportTextWindow1(ULImpExp impExpData)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.impExpData_ = impExpData;
            // Bindings in the window resolve against data_, so the delimiter, quote, table and Ok
            // properties drive the controls.
            this.DataContext = this.data_;
        }

        /// <summary>
        /// プレビューデータを更新
        /// </summary>
        private void UpdatePreview()
        {
            // Returns silently when no import data was given, or after Window_Loaded cleared it on
            // failure.
            if (this.impExpData_ == null)
            {
                return;
            }

            using (new ACT.Utilities.WaitCursor())
            {
                try
                {
                    // Only the comma flag decides the format: true gives Csv and anything else
                    // gives Tsv, so DelimiterTab is not read here.
                    this.impExpData_.Format = this.data_.DelimiterComma ? FileType.Csv : FileType.Tsv;
                    this.impExpData_.Quote = this.data_.Quotation;
                    // ImportPreview reparses with the settings just written, and UpdateDataContext
                    // then reads its Field and Record lists, so these two calls must stay in this
                    // order.
                    this.impExpData_.ImportPreview(this);
                    this.UpdateDataContext();
                }
                catch (Exception e)
                {
                    // Any failure in parsing or building the table shows the message and closes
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
                // Ok is set true up front and cleared in the finally block when the grid ends up
                // with no rows or no columns; an exception in between still reaches that check
                // before it propagates to UpdatePreview.
                this.data_.Ok = true;

                //テーブル作成
                var dt = new System.Data.DataTable();
                dt.Columns.Clear();
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    // Columns get generic unique names, with the field name kept as Caption,
                    // because DataTable rejects duplicate column names and repeated field names
                    // would otherwise clash.
                    dt.Columns.Add(string.Format("column{0}", i));
                    dt.Columns[i].Caption = this.impExpData_.Field[i].Name;
                }

                //データ格納
                dt.Rows.Clear();
                for (var i = 0; i <= this.impExpData_.Record.Count - 1; i++)
                {
                    // Copies at most 101 records (indexes 0 to 100). On reaching index 101 it adds
                    // one marker row, with the continuation text in the first column and blanks
                    // elsewhere, then stops. For 250 records the table holds 102 rows; for 5
                    // records it holds 5 rows and no marker.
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
                        // Reads values by field position, so each record needs at least as many
                        // values as there are fields; a shorter one throws here and is reported by
                        // UpdatePreview.
                        row1[dt.Columns[j]] = this.impExpData_.Record[i][j];
                    }
                    dt.Rows.Add(row1);
                }
                this.data_.Table = dt;
                for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
                {
                    // Headers are set from the captions after Table is assigned, which expects the
                    // grid to hold a column for each field by then.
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
                try
                {
                    // Both flags are set from one format value as opposites, so exactly one
                    // delimiter starts selected.
                    this.data_.DelimiterComma = this.impExpData_.Format == FileType.Csv;
                    this.data_.DelimiterTab = this.impExpData_.Format != FileType.Csv;
                    // Defaults the quote to the first entry of the view model's list and writes it
                    // to the import data, so the first preview uses the quote the combo shows.
                    this.data_.Quotation = this.data_.Quotations[0];
                    this.impExpData_.Quote = this.data_.Quotation;
                    this.loaded_ = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Window_Loadedでエラーが発生しました。{0}{1}", Environment.NewLine, ex), "エラー", MessageBoxButton.OK, MessageBoxImage.Error);

                    // Clearing the import data makes any later UpdatePreview return at once.
                    this.impExpData_ = null;
                    this.Close();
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
        /// 「次へ」ボタンクリック時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            // Next is reported both through Result and a true DialogResult; the caller decides
            // which step follows.
            this.Result = WizardResult.Next;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 区切り文字（カンマ）選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioCSV_Checked(object sender, RoutedEventArgs e)
        {
            // Ignores events raised before Window_Loaded finishes; the first preview comes from
            // Window_ContentRendered instead.
            if (this.loaded_)
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// 区切り文字（タブ）選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioTSV_Checked(object sender, RoutedEventArgs e)
        {
            if (this.loaded_)
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// 引用符選択変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboQuote_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.loaded_)
            {
                this.UpdatePreview();
            }
        }

        #endregion
    }
}
