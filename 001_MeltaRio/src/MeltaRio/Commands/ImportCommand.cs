/*
 * Imports a location file as a new document in the main view model. Execute takes the file path
 * from a string parameter, or from a file dialog that starts at the last imported path. It then
 * checks the extension against the text, CSV, xls and xlsx constants and passes the file to
 * ImportDocument. ImportDocument runs the UserLocation import wizard and builds a LocationDocument
 * from the wizard's fields, column indexes and rows. It may start an address search for rows
 * without coordinates, then adds, selects and draws the document and stores its path for the next
 * dialog.
 */
using ACT.DCWS.Client;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;

namespace MeltaRio.Commands
{
    /// <summary>インポートコマンド</summary>
    class ImportCommand : ICommand
    {
        #region パブリックメソッド

        /// <summary>
        /// 指定したコマンドパラメータはこのコマンドを実行するのに適切な状態かを示す値を返します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // Always enabled, because Execute checks the parameter itself and falls back to the
            // dialog.
            return true;
        }

        /// <summary>
        /// 指定したコマンドパラメータを使用して現在のコマンドを実行します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        public void Execute(object parameter)
        {
            // The view model comes from the application-wide property bag under the key
            // "MainViewModel", so the command holds no state of its own between calls.
            MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

            try
            {
                // インポートパラメーターが「パラメータあり」かどうかを表すフラグ
                bool hasParameter = false;
                string filePath;

                if (parameter is string && parameter != null)
                {
                    // パラメータがファイルパスのみの文字列型である場合は、ダイアログを表示させずにインポートする
                    filePath = parameter as string;
                    // An empty string counts as no parameter, so it falls through to the dialog
                    // with an empty starting path and no preselected file.
                    hasParameter = !string.IsNullOrEmpty(filePath);
                }
                else
                {
                    // パラメータがない場合は、ディレクトリに前回選択した設計図ファイルのパスを設定する
                    filePath = Global.Settings.ImportFilePath;
                }

                // Stays 0.0 until queried. GetImportFilePath treats values above 0 as Excel
                // present and 12 or more as also allowing the xlsx filter.
                double excelVersion = 0.0;
                // パラメータがない場合は、ファイルパスを選択するダイアログを表示する
                if (!hasParameter)
                {
                    // Excelインストール確認対象のため、Excelのインストールの有無を取得しておく
                    excelVersion = Utilities.GetExcelVersion();
                    // Returns null when the dialog is cancelled, which the check below turns into
                    // a silent return with nothing imported.
                    filePath = this.GetImportFilePath(viewModel.Window, excelVersion, filePath);
                }

                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                // Lower-casing both sides makes the extension check case-insensitive, so a file
                // named DATA.CSV matches the CSV constant.
                string ext = Path.GetExtension(filePath).ToLower();

                if (ext == Constants.FILE_EXT_TEXT.ToLower()
                    || ext == Constants.FILE_EXT_CSV.ToLower()
                    || ext == Constants.FILE_EXT_EXCEL.ToLower()
                    || ext == Constants.FILE_EXT_EXCELX.ToLower())
                {
                    // A path passed as a parameter skipped the dialog, so the Excel version has
                    // not been read yet. Without this the wizard would receive 0.0.
                    if (hasParameter)
                    {
                        // パラメータがない処理でExcelのインストール確認している場合するため、ない場合はここで取得
                        excelVersion = Utilities.GetExcelVersion();
                    }

                    UserLocation userLocation = new UserLocation
                    {
                        FilePath = filePath
                    };

                    // The file path is the only value set here; the wizard inside ImportDocument
                    // fills in the rest of the UserLocation.
                    this.ImportDocument(viewModel, userLocation, excelVersion);
                }
                else
                {
                    // Any other extension, including none, ends with an error message, and no
                    // document is created.
                    WpfUtilities.ShowErrorMessage(viewModel.Window, Message.NotSupportExt, Caption.Import);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the steps above, including the wizard, document building and
                // address search, ends here as a single generic import error.
                Logger.Write(LogEntryType.Error, MessageCode.Common.ImportLocationsFailed, Message.ImportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ImportFailed, Caption.Import);
            }
        }

        #endregion パブリックメソッド

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on
                // its own input events without the command raising the event itself.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #region プライベートメソッド

        /// <summary>
        /// インポートするファイルのパスを選択します。
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="version">エクセルバージョン</param>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>成功した場合はインポートするファイルのパス、失敗した場合は null。</returns>
        private string GetImportFilePath(Window parent, double version, string filePath)
        {
            // The dialog starts at the last file's folder and name. With no stored path both are
            // empty and the dialog uses its default location.
            SafeOpenFileDialog dlg = new SafeOpenFileDialog
            {
                FileName = string.IsNullOrEmpty(filePath) ? "" : Path.GetFileName(filePath),
                InitialDirectory = string.IsNullOrEmpty(filePath) ? "" : Path.GetDirectoryName(filePath),
                Filter = "テキストファイル(*.txt)|*.txt|CSVファイル(*.csv)|*.csv",
                Title = "インポートするファイルを選択してください",
                RestoreDirectory = true,
                CheckFileExists = true,
                CheckPathExists = true
            };

            // Filter entries are appended in the order txt, csv, xls, xlsx, which fixes the
            // 1-based FilterIndex values chosen below.
            if (version > 0)
            {
                // Excelがインストールされている場合
                dlg.Filter += "|EXCEL97-2003ワークブック(*.xls)|*.xls";
            }

            if (version >= 12)
            {
                // Excel 2007(バージョン12)以上の場合
                dlg.Filter += "|EXCELワークブック(*.xlsx)|*.xlsx";
            }

            // The preselected filter follows the previous file's extension. For example, a
            // previous "list.csv" gives index 2, and xls or xlsx only select their filter when
            // that entry was appended.
            string ext = Path.GetExtension(dlg.FileName).ToLower();

            if (version >= 12 && ext == Constants.FILE_EXT_EXCELX)
            {
                dlg.FilterIndex = 4;
            }
            else if (version > 0 && ext == Constants.FILE_EXT_EXCEL)
            {
                dlg.FilterIndex = 3;
            }
            else if (ext == Constants.FILE_EXT_CSV)
            {
                dlg.FilterIndex = 2;
            }
            else
            {
                dlg.FilterIndex = 1;
            }

            // ShowDialog returns a nullable bool, so both false and null are treated as cancel.
            if (dlg.ShowDialog(parent) != true)
            {
                return null;
            }

            return dlg.FileName;
        }

        /// <summary>
        /// 地点ファイルのインポートを行います。
        /// </summary>
        /// <param name="viewModel">ビューモデル</param>
        /// <param name="userLocation">地点ドキュメント情報</param>
        /// <param name="excelVersion">エクセルバージョン</param>
        private void ImportDocument(MainViewModel viewModel, UserLocation userLocation, double excelVersion)
        {
            // モーダルダイアログでファイルインポート定義を取得する（ボタンが押されればファイルインポート定義をインポート定義インスタンスに設定し、OKを返す）
            if (!userLocation.ImportWizard(viewModel.Window, (Models.Datum)Global.Settings.Datum, excelVersion))
            {
                // Wizard cancelled: nothing is added, and the stored import path keeps its old
                // value.
                return;
            }

            // An empty path after the wizard also ends the import without creating a document.
            if (string.IsNullOrEmpty(userLocation.FilePath))
            {
                return;
            }

            LocationDocument doc = this.CreateLocationDocument(viewModel, userLocation);

            // Address search is offered only when at least one row was read into the document.
            if (doc.Records.Count > 0)
            {
                // doc インスタンスの地点レコードリストから住所検索し地点レイヤーを生成
                this.SearchAddress(viewModel, doc);
            }

            // このデータは地点ドキュメントのために使うカラム情報なので、Layerによる描画前にCreateViewColumnを行わなければならない。
            doc.CreateViewColumns();

            // The document is added and selected before DrawMap, so the redraw already includes
            // it.
            viewModel.AddDocument(doc);
            viewModel.SelectedDocument = doc;

            // The stored path is updated only after an import completes, and it becomes the
            // dialog's starting point next time.
            viewModel.DrawMap();

            // ファイルパスを保存
            Global.Settings.ImportFilePath = doc.FilePath;
        }

        /// <summary>
        /// ユーザ位置情報1行分を LocationDocument にインポートします。
        /// </summary>
        /// <param name="viewModel">ビューモデル</param>
        /// <param name="userLocation">ユーザ位置</param>
        /// <returns>LocationDocument</returns>
        private LocationDocument CreateLocationDocument(MainViewModel viewModel, UserLocation userLocation)
        {
            // Copies the wizard's results into a new document: file metadata, one header per
            // field, the column index of each role, a map layer, and one record per imported row.
            LocationDocument doc = viewModel.DocumentManager.CreateLocationDocument(null);
            doc.FilePath = userLocation.FilePath;
            doc.Name = userLocation.Name;
            doc.FileType = userLocation.Format;
            doc.ImportDatum = userLocation.ImportDatum;
            doc.HasHeader = userLocation.TopHeader;

            // Headers follow the wizard's field order, so each index assigned below is a position
            // in this list.
            foreach (ACT.DCWS.Client.FieldInfo field in userLocation.Field)
            {
                doc.Headers.Add(new Models.Header
                {
                    Name = field.Name,
                    Quote = field.Quote
                });
            }

            // Each index names the column that holds that role. NameIndex is used right after to
            // index Headers directly, so it must fall inside the header list.
            doc.GeoLevelIndex = userLocation.GeoLevelIndex;
            doc.AddressCodeIndex = userLocation.AddressCodeIndex;
            doc.AddressIndex = userLocation.AddressIndex;
            doc.LatIndex = userLocation.LatIndex;
            doc.LonIndex = userLocation.LonIndex;
            doc.NameIndex = userLocation.TagIndex;
            doc.NodeIndex = userLocation.NodeIndex;
            doc.ResultAddressIndex = userLocation.NewAddressIndex;
            doc.ZipIndex = userLocation.ZIPCodeIndex;
            doc.LoadIndex = userLocation.LoadIndex;

            // 表示名は初期状態ではTrueにする
            doc.Headers[doc.NameIndex].ShowLabel = true;

            // 地点情報にレイヤーを対応付ける
            doc.Layer = new Models.Layer(viewModel.Map, doc);

            // 重要：Record，Layer，Labelはそれぞれ対応しているため，ここで描画色情報を渡しておくとLayerでもその色情報化での描画となる
            if (Global.Settings.ChangeLabelColor)
            {
                // One random colour is chosen per document when the setting is on, so all of its
                // records and labels share it.
                string labelColorCode = ColorUtility.GetRandomColorCode();
                doc.SetLabelStyle(labelColorCode);
            }

            foreach (ACT.DCWS.Client.UserLoc userLoc in userLocation.Record)
            {
                Record record = doc.CreateRecord();

                // Reads columns until the row's indexer returns null or throws, so each record
                // takes as many fields as its row has. For example, a row with three values fills
                // Fields[0] to Fields[2] and stops at index 3.
                for (int i = 0; true; i++)
                {
                    string value;

                    try
                    {
                        value = userLoc[i];

                        if (value == null)
                        {
                            break;
                        }
                    }
                    catch
                    {
                        break;
                    }

                    record.Fields[i] = value;
                }

                record.NormalizeLonLat();
                doc.Add(record);
            }

            return doc;
        }

        /// <summary>
        /// 住所検索を行います。
        /// </summary>
        /// <param name="viewModel">ビューモデル</param>
        /// <param name="doc">地点ドキュメント</param>
        private void SearchAddress(MainViewModel viewModel, LocationDocument doc)
        {
            // Returns early when every record already has coordinates.
            if (!doc.Records.Exists(x => x.HasLonLat == false))
            {
                return;
            }

            // These flags decide which modes the mode window offers. If neither column has data,
            // no window is shown and the records stay without coordinates.
            bool hasAddress = doc.Records.Exists(x => { return !string.IsNullOrEmpty(x.Address); });
            bool hasZip = doc.Records.Exists(x => { return !string.IsNullOrEmpty(x.Zip); });

            if (hasAddress || hasZip)
            {
                SearchAddressModeWindow dlg = new SearchAddressModeWindow(hasAddress, hasZip)
                {
                    Owner = viewModel.Window
                };
                dlg.ShowDialog();

                // Cancel skips the search, but ImportDocument still adds and draws the document.
                if (dlg.Result == SearchAddressModeWindow.SearchAddressModeResult.Cancel)
                {
                    return;
                }

                // 検索する地点リストを作成する
                List<Models.Record> searchRecords = new List<Models.Record>();
                // Only records with a value in the chosen mode's column are sent; records that
                // already have coordinates are included too.
                foreach (Models.Record record in doc.Records)
                {
                    if (!string.IsNullOrEmpty(dlg.SearchMode == SearchMode.Address ? record.Address : record.Zip))
                    {
                        searchRecords.Add(record);
                    }
                }

                if (searchRecords.Count <= 0)
                {
                    WpfUtilities.ShowErrorMessage(viewModel.Window, "検索できる地点がありませんでした。", MessageBoxCaption.Error);
                    return;
                }

                // The search is delegated to SearchAddressCommand with a null View because no grid
                // needs refreshing here. Batch is true only for the mode window's batch choice.
                var viewItemSource = new SearchAddressCommand();
                {
                    var param = new SearchAddressCommandParam
                    {
                        Batch = dlg.Result == SearchAddressModeWindow.SearchAddressModeResult.Batch,
                        Doc = doc,
                        Records = searchRecords,
                        SearchMode = dlg.SearchMode,
                        View = null
                    };

                    viewItemSource.Execute(param);
                }
            }
        }

        /// <summary>
        /// ダイアログなどで使用するコーション用のテキスト文字列定数。
        /// </summary>
        private static class Caption
        {
            /// <summary>インポート</summary>
            public const string Import = "インポート";

            /// <summary>住所検索</summary>
            public static readonly string SearchAddress = "住所検索";

            /// <summary>郵便番号検索</summary>
            public static readonly string SearchZip = "郵便番号検索";

            /// <summary>警告</summary>
            public static readonly string Warning = "警告";
        }

        /// <summary>
        /// メッセージダイアログで使用するメッセージ用のテキスト文字列定数。
        /// </summary>
        private static class Message
        {
            /// <summary>インポートの失敗メッセージ</summary>
            public const string ImportFailed = "インポート中にエラーが発生しました。";

            /// <summary>対応していないファイル形式のメッセージ</summary>
            public const string NotSupportExt = "対応していないファイル形式です。";
        }

#endregion プライベートメソッド
    }
}
