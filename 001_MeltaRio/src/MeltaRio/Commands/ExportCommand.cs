/*
 * Exports an open calculation or address-search document to a file as a WPF command. Execute takes
 * the document from the command parameter, or from a selection dialog when none is given, and
 * dispatches on its runtime type to one ExportDocument overload. Each overload builds a default
 * path from the document's own file or the last successful export and shows the export settings
 * dialog. It then copies headers and records into a UserLocation, optionally appends
 * calculation-condition rows, and runs that object's ExportWizard. On success the path is stored
 * in Global.Settings.ExportFilePath, which GetDefaultPath reads to seed the folder and extension
 * of later exports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Act.Dcws;
using ACT.DCWS.Client;
using ACT.Utilities;
using MeltaRio.DcService;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using CcParam = MeltaRio.Models.CcParam;
using COPParam = MeltaRio.DcService.COPParam;

namespace MeltaRio.Commands
{
    /// <summary>
    /// エクスポートするコマンド
    /// </summary>
    internal class ExportCommand : System.Windows.Input.ICommand
    {
        #region # 定数定義

        /// <summary>
        /// コマンドエラーのイベントID
        /// </summary>
        private const int CommandErrorEventId = 2003;

        /// <summary>
        /// Caption passed to every error message box this command shows.
        /// </summary>
        private static class Caption
        {
            /// <summary>
            /// エクスポート
            /// </summary>
            public const string Export = "エクスポート";
        }

        /// <summary>
        /// NotSupported is only the text of the exception thrown for an unhandled document type.
        /// Execute catches that exception at once, so the user sees ExportFailed, and NotSupported
        /// reaches only the log through the exception.
        /// </summary>
        private static class Message
        {
            /// <summary>
            /// 対応していないドキュメント
            /// </summary>
            public const string NotSupported = "対応してないドキュメントをエクスポートしようとしました。";

            /// <summary>
            /// エクスポート中にエラーが発生しました。
            /// </summary>
            public const string ExportFailed = "エクスポート中にエラーが発生しました。";
        }

        #endregion

        #region ICommand メンバ

        /// <summary>
        /// コマンドが実行できるかどうかを決定するメソッドを定義します。
        /// </summary>
        /// <param name="parameter">コマンドによって使用されるデータ。このオブジェクトがコマンドで不要な場合は、
        /// そのオブジェクトは null に設定できます。</param>
        /// <returns>このコマンドを実行できる場合は true。それ以外の場合は false。</returns>
        public bool CanExecute(object parameter)
        {
            // The command is always enabled and no document availability is checked here, so
            // Execute has to cope with a missing parameter by asking the user.
            return true;
        }

        /// <summary>
        /// コマンドが実行できる状態かどうかを示す値を決定する際に使用するメソッドを定義します。
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to the global RequerySuggested event rather than kept by this
            // class, so WPF decides when CanExecute is queried again; nothing in this class raises
            // the event itself.
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// コマンドの呼び出し時に実行するメソッドを定義します。
        /// </summary>
        /// <param name="parameter">コマンドによって使用されるデータ。このオブジェクトがコマンドで不要な場合は、
        /// そのオブジェクトは null に設定できます。</param>
        public void Execute(object parameter)
        {
            // Read outside the try block: the catch handler and every dialog below use
            // viewModel.Window as owner, so the "MainViewModel" property must be set before the
            // command runs.
            var viewModel = System.Windows.Application.Current.Properties["MainViewModel"] as MainViewModel;

            try
            {
                // Any parameter that is not a BaseDocument, including null, yields null here and
                // takes the selection-dialog path below.
                var doc = parameter as BaseDocument;

                // Context Menuから実行された場合
                if (doc == null)
                {
                    // ドキュメントをユーザーに選択させる
                    var window = new ExportWindow(withData: false) {Owner = viewModel.Window};
                    // Cancelling the dialog (ShowDialog returns false or null) or closing it
                    // without a chosen document ends the command quietly, with no message.
                    if (window.ShowDialog() != true ||
                        window.Document == null)
                    {
                        return;
                    }
                    // A document picked in the dialog then goes through the same type dispatch as
                    // one passed in.
                    doc = window.Document;
                }

                // Cases are tested top to bottom and the first matching type wins. Any other
                // document type throws, and the catch below turns that into the generic failure
                // message.
                switch (doc)
                {
                    case CalcRouteDocument routeDoc:
                        ExportDocument(viewModel, routeDoc);
                        break;
                    case CalcAreaDocument areaDoc:
                        ExportDocument(viewModel, areaDoc);
                        break;
                    case CalcCircleDocument circleDoc:
                        ExportDocument(viewModel, circleDoc);
                        break;
                    case CalcOptPointDocument optPointDoc:
                        ExportDocument(viewModel, optPointDoc);
                        break;
                    // Address-search documents are the only ones exported without a leading number
                    // column.
                    case LocationDocument locDoc:
                        ExportDocument(viewModel, locDoc);
                        break;
                    default:
                        throw new Exception(Message.NotSupported);
                }
            }
            catch (Exception ex)
            {
                // Each ExportDocument overload has its own identical handler that swallows its
                // exceptions. This one therefore sees only failures from the dialog and the type
                // dispatch, and the user gets a single message either way.
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        #endregion

        #region 共通処理

        /// <summary>
        /// 名前をつけて保存のデフォルトファイルパスを取得する
        /// </summary>
        /// <param name="docName">ドキュメント名</param>
        /// <returns>パス</returns>
        private static string GetDefaultPath(string docName)
        {
            // Builds a path from a document name and the last successful export path, which the
            // ExportDocument overloads save after each export.
            string dir;
            string ext;
            // Before any export has been saved, the default is My Documents with ".txt", e.g.
            // docName "Sales" gives "<MyDocuments>\Sales.txt".
            if (string.IsNullOrEmpty(Global.Settings.ExportFilePath))
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                ext = ".txt";
            }
            else
            {
                // Otherwise the folder of the last export is reused, e.g. a last export of
                // "D:\out\a.csv" with docName "Sales" gives "D:\out\Sales.csv". For a root path
                // GetDirectoryName returns null, and the whole setting is then used as the folder.
                dir = System.IO.Path.GetDirectoryName(Global.Settings.ExportFilePath) ?? Global.Settings.ExportFilePath;
                // If the last export path had no extension, GetExtension returns an empty string
                // and the suggested file name gets no extension.
                ext = System.IO.Path.GetExtension(Global.Settings.ExportFilePath);
            }

            return System.IO.Path.Combine(dir, docName + ext);
        }

        #endregion

        #region 未分類
        
        /// <summary>
        /// 住所検索要求ドキュメントをエクスポートする
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="doc">住所検索要求ドキュメント</param>
        private void ExportDocument(MainViewModel viewModel, LocationDocument doc)
        {
            try
            {
                // The suggestion uses the document's own folder and file type when it has a file,
                // otherwise the saved export path (see GetDefaultExportFile).
                var defaultFile = GetDefaultExportFile(doc, doc.Name);
                var excelVersion = Utilities.GetExcelVersion();

                // The last argument is false here, while every calculation export passes true.
                var setting = new ExportSettingsWindow(defaultFile, doc.ImportDatum, (Datum)Global.Settings.Datum, excelVersion, false) {Owner = viewModel.Window};
                // Cancelling the settings dialog ends the export with nothing written and the
                // saved export path unchanged.
                if (setting.ShowDialog() != true)
                {
                    return;
                }

                // 住所検索要求ドキュメントを作成する
                var userLoc = CreateUserLocation(doc, doc.Name, doc.HasHeader, null, doc.Headers);
                // No number column name is passed to CreateUserLocation, so output columns line up
                // with the document's fields. Fields[i] goes to userRecord[i], and the column
                // indexes are passed unshifted, unlike CreateUserLoc, which adds one for the
                // number column.
                foreach (var record in doc.Records)
                {
                    var userRecord = new UserLoc(record.NameIndex, record.LonIndex, record.LatIndex, record.NodeIndex, record.AddressIndex, record.ZipIndex, record.AddressCodeIndex, record.ResultAddressIndex, record.GeoLevelIndex, record.LoadIndex);
                    for (var i = 0; i < record.Fields.Count; i++)
                    {
                        userRecord[i] = record.Fields[i];
                    }
                    userLoc.Record.Add(userRecord);
                }

                // The wizard gets the path, format, sheet name and output datum chosen in the
                // dialog plus the application datum. Only when it returns true is the FilePath
                // held by userLoc saved as the base for the next default path.
                if (userLoc.ExportWizard(viewModel.Window, setting.FilePath, setting.Format, setting.SheetName, setting.Datum, (Datum)Global.Settings.Datum))
                {
                    Global.Settings.ExportFilePath = userLoc.FilePath;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so Execute's own handler does not show a second
                // message.
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        /// <summary>
        /// 最短経路計算のドキュメントをエクスポートする
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="doc">最短経路計算のドキュメント</param>
        private void ExportDocument(MainViewModel viewModel, CalcRouteDocument doc)
        {
            try
            {
                // Only the tab currently shown is exported: 0 is start and destination points, 1
                // is toll roads passed, 2 is waypoints. Any other index exports nothing and shows
                // nothing. The tab label is appended to the name, e.g. "Route1" on tab 1 gives
                // "Route1 経由有料道路". Tab 0 numbers rows as "地点No." with the document's headers; the
                // others use "No." with static headers.
                switch (doc.SelectedTabIndex)
                {
                    case 0:
                        ExportCalcRouteDocument(viewModel, doc, doc.Name + " スタート地点と目的地点", "地点No.", doc.Headers, doc.LocRecords);
                        break;

                    case 1:
                        ExportCalcRouteDocument(viewModel, doc, doc.Name + " 経由有料道路", "No.", CalcRouteDocument.TrdHeaders, doc.TrdRecords);
                        break;

                    case 2:
                        ExportCalcRouteDocument(viewModel, doc, doc.Name + " 経由地点", "No.", CalcRouteDocument.RnHeaders, doc.RnRecords);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        /// <summary>
        /// 最短経路計算のドキュメントをエクスポートする
        /// </summary>
        /// <typeparam name="T">レコードのタイプ</typeparam>
        /// <param name="viewModel"></param>
        /// <param name="doc">最短経路計算のドキュメント</param>
        /// <param name="fileName">デフォルトのファイル名</param>
        /// <param name="numFieldName">番号フィールド名</param>
        /// <param name="headers">ヘッダ</param>
        /// <param name="records">レコード</param>
        private static void ExportCalcRouteDocument<T>(MainViewModel viewModel, CalcRouteDocument doc, string fileName, string numFieldName, IList<Header> headers, ObservableCollection<T> records) where T : Record
        {
            // The suggested file name is the tab-specific fileName, while CreateUserLocation still
            // sets Name to the plain document name.
            var defaultFile = GetDefaultExportFile(doc, fileName);
            var excelVersion = Utilities.GetExcelVersion();

            var setting = new ExportSettingsWindow(defaultFile, doc.ImportDatum, (Datum)Global.Settings.Datum, excelVersion, true) {Owner = viewModel.Window};
            // Cancelling leaves the saved export path untouched.
            if (setting.ShowDialog() != true)
            {
                return;
            }

            // 最短経路計算のドキュメントを作成する
            var userLoc = CreateUserLocation(doc, fileName, true, numFieldName, headers);
            // A number column name is always given here, so field 0 holds the row number and
            // CreateUserLoc shifts every column index by one. Records are written in collection
            // order, with no load column.
            foreach (var record in records)
            {
                userLoc.Record.Add(CreateUserLoc(record, false));
            }

            // 計算条件情報を出力する
            if (Global.Settings.OutputCalcParam.Value)
            {
                // The three common rows (export time, function, road data) come first, followed by
                // the parameter-specific rows.
                var calcInfos = CreateDefaultCalcInfo(viewModel);
                // CrParam is used when set; otherwise the rows come from CorParam through its own
                // overload, which adds the fixed start/end row.
                calcInfos.AddRange(doc.CrParam != null ? CreateCalcInfoList(doc.CrParam) : CreateCalcInfoList(doc.CorParam));
                userLoc.CalcInfos = calcInfos;
            }

            // Same success rule as the other overloads: the path is saved only when the wizard
            // returns true.
            if (userLoc.ExportWizard(viewModel.Window, setting.FilePath, setting.Format, setting.SheetName, setting.Datum, (Datum)Global.Settings.Datum))
            {
                Global.Settings.ExportFilePath = userLoc.FilePath;
            }
        }

        /// <summary>
        /// 到達圏／流入圏計算のドキュメントをエクスポートする
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="doc">到達圏／流入圏計算のドキュメント</param>
        private void ExportDocument(MainViewModel viewModel, CalcAreaDocument doc)
        {
            try
            {
                // Same default-path logic as the other overloads, named after the document.
                var defaultFile = GetDefaultExportFile(doc, doc.Name);
                var excelVersion = Utilities.GetExcelVersion();

                var setting = new ExportSettingsWindow(defaultFile, doc.ImportDatum, (Datum)Global.Settings.Datum, excelVersion, true) {Owner = viewModel.Window};
                // Cancelling ends the export without writing or saving a path.
                if (setting.ShowDialog() != true)
                {
                    return;
                }

                // 到達圏／流入圏計算のドキュメントを作成する
                var userLoc = CreateUserLocation(doc, doc.Name, true, "地点No.", doc.Headers);

                // 中心地点
                userLoc.Record.Add(CreateCenterUserLoc(doc));

                // 計算範囲線
                foreach (var record in doc.TargetRecords)
                {
                    // Target rows follow the single center row added just above, so the output is
                    // the center first and then the range-line rows, none with a load column.
                    userLoc.Record.Add(CreateUserLoc(record, false));
                }

                // 計算条件情報を出力する
                if (Global.Settings.OutputCalcParam.Value)
                {
                    // Calculation rows are written only when the OutputCalcParam setting is on;
                    // the area parameters' rows follow the three common ones.
                    var calcInfos = CreateDefaultCalcInfo(viewModel);
                    calcInfos.AddRange(CreateCalcInfoList(doc.CaParam));
                    userLoc.CalcInfos = calcInfos;
                }

                // The export path is saved only on wizard success.
                if (userLoc.ExportWizard(viewModel.Window, setting.FilePath, setting.Format, setting.SheetName, setting.Datum, (Datum)Global.Settings.Datum))
                {
                    Global.Settings.ExportFilePath = userLoc.FilePath;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        /// <summary>
        /// 直線距離圏計算のドキュメントをエクスポートする
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="doc">直線距離圏計算のドキュメント</param>
        private void ExportDocument(MainViewModel viewModel, CalcCircleDocument doc)
        {
            try
            {
                var defaultFile = GetDefaultExportFile(doc, doc.Name);
                var excelVersion = Utilities.GetExcelVersion();

                var setting = new ExportSettingsWindow(defaultFile, doc.ImportDatum, (Datum)Global.Settings.Datum, excelVersion, true) {Owner = viewModel.Window};
                // Cancelling ends the export without writing or saving a path.
                if (setting.ShowDialog() != true)
                {
                    return;
                }

                // 直線距離圏計算のドキュメントを作成する
                var userLoc = CreateUserLocation(doc, doc.Name, true, "地点No.", doc.Headers);

                // 中心地点
                userLoc.Record.Add(CreateCenterUserLoc(doc));

                // 計算範囲線
                foreach (var record in doc.TargetRecords)
                {
                    // As in the area export, these rows follow the center row and carry no load
                    // column.
                    userLoc.Record.Add(CreateUserLoc(record, false));
                }

                // 計算条件情報を出力する
                if (Global.Settings.OutputCalcParam.Value)
                {
                    var calcInfos = CreateDefaultCalcInfo(viewModel);
                    // For the circle calculation only the range row follows the common rows.
                    calcInfos.AddRange(CreateCalcInfoList(doc.CcParam));
                    userLoc.CalcInfos = calcInfos;
                }

                // The export path is saved only on wizard success.
                if (userLoc.ExportWizard(viewModel.Window, setting.FilePath, setting.Format, setting.SheetName, setting.Datum, (Datum)Global.Settings.Datum))
                {
                    Global.Settings.ExportFilePath = userLoc.FilePath;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        /// <summary>
        /// 最適拠点立地計算のドキュメントをエクスポートする
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="doc">最適拠点立地計算のドキュメント</param>
        private void ExportDocument(MainViewModel viewModel, CalcOptPointDocument doc)
        {
            try
            {
                var defaultFile = GetDefaultExportFile(doc, doc.Name);
                var excelVersion = Utilities.GetExcelVersion();

                var setting = new ExportSettingsWindow(defaultFile, doc.ImportDatum, (Datum)Global.Settings.Datum, excelVersion, true) {Owner = viewModel.Window};
                // Cancelling ends the export without writing or saving a path.
                if (setting.ShowDialog() != true)
                {
                    return;
                }

                // 最適拠点立地計算のドキュメントを作成する
                var userLoc = CreateUserLocation(doc, doc.Name, true, "地点No.", doc.Headers);

                // 重心地点
                userLoc.Record.Add(CreateCenterUserLoc(doc));

                // 結果地点
                foreach (var record in doc.TargetRecords)
                {
                    // Passing true makes this the only export that carries the record's load
                    // column, shifted by one like the other indexes.
                    userLoc.Record.Add(CreateUserLoc(record, true));
                }

                // 計算条件情報を出力する
                if (Global.Settings.OutputCalcParam.Value)
                {
                    var calcInfos = CreateDefaultCalcInfo(viewModel);
                    // Method and transport rows follow the common rows.
                    calcInfos.AddRange(CreateCalcInfoList(doc.Param));
                    userLoc.CalcInfos = calcInfos;
                }

                // The export path is saved only on wizard success.
                if (userLoc.ExportWizard(viewModel.Window, setting.FilePath, setting.Format, setting.SheetName, setting.Datum, (Datum)Global.Settings.Datum))
                {
                    Global.Settings.ExportFilePath = userLoc.FilePath;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, CommandErrorEventId, Message.ExportFailed, ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ExportFailed, Caption.Export);
            }
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// UserLocationオブジェクトを作成する
        /// </summary>
        /// <param name="doc">ドキュメント</param>
        /// <param name="fileName">名称</param>
        /// <param name="hasHeader">接頭情報出力フラグ</param>
        /// <param name="numberString">連番の項目名称</param>
        /// <param name="headers">出力項目</param>
        /// <returns></returns>
        private static UserLocation CreateUserLocation(BaseDocument doc, string fileName, bool hasHeader, string numberString, IList<Header> headers)
        {
            var userLocation = new UserLocation();
            // FilePath and Format are set from the document before the wizard runs; the dialog's
            // choices are passed to ExportWizard separately.
            SetFilePathAndFormat(doc, fileName, userLocation);
            // Name is always the document name, even when fileName carries a tab suffix, so only
            // the file path reflects the tab.
            userLocation.Name = doc.Name;
            userLocation.TopHeader = hasHeader;
            userLocation.Quote = doc.Quote;
            userLocation.ImportDatum = doc.ImportDatum;

            // When a name is given, the number column becomes field 0, always quoted. This is why
            // callers passing a name must shift record column indexes by one, as CreateUserLoc and
            // CreateCenterUserLoc do.
            if (!string.IsNullOrEmpty(numberString))
            {
                userLocation.Field.Add(new FieldInfo { Name = numberString, Quote = true });
            }
            // Header fields follow in order, each keeping its own quote setting.
            foreach (var header in headers)
            {
                userLocation.Field.Add(new FieldInfo {Name = header.Name, Quote = header.Quote});
            }

            return userLocation;
        }

        /// <summary>
        /// UserLocオブジェクトを作成する
        /// </summary>
        /// <param name="record">レコード</param>
        /// <param name="load">需要量を出力するかどうか</param>
        /// <returns>ユーザーロケーションレコード</returns>
        private static UserLoc CreateUserLoc(Record record, bool load)
        {
            // An index of -1 means no load column; it stays so unless load is requested.
            var loadIndex = -1;
            if (load)
            {
                // Only non-negative indexes are shifted; negative ones keep their "not present"
                // value. For example, LoadIndex 4 becomes 5 because column 0 now holds the number,
                // and -1 stays -1.
                loadIndex = (record.LoadIndex >= 0) ? record.LoadIndex + 1 : record.LoadIndex;
            }
            // Every column index gets the same shift rule, e.g. LonIndex 2 becomes 3.
            var userRecord = new UserLoc((record.NameIndex >= 0) ? record.NameIndex + 1 : record.NameIndex,
                                         (record.LonIndex >= 0) ? record.LonIndex + 1 : record.LonIndex,
                                         (record.LatIndex >= 0) ? record.LatIndex + 1 : record.LatIndex,
                                         (record.NodeIndex >= 0) ? record.NodeIndex + 1 : record.NodeIndex,
                                         (record.AddressIndex >= 0) ? record.AddressIndex + 1 : record.AddressIndex,
                                         (record.ZipIndex >= 0) ? record.ZipIndex + 1 : record.ZipIndex,
                                         (record.AddressCodeIndex >= 0) ? record.AddressCodeIndex + 1 : record.AddressCodeIndex,
                                         (record.ResultAddressIndex >= 0) ? record.ResultAddressIndex + 1 : record.ResultAddressIndex,
                                         (record.GeoLevelIndex >= 0) ? record.GeoLevelIndex + 1 : record.GeoLevelIndex,
                                         loadIndex);
            // "N0" formats with the current culture's group separator and no decimals, e.g. 1234
            // gives "1,234" under English or Japanese culture.
            userRecord[0] = record.Number.ToString("N0");
            // Fields move one slot right to make room for the number in slot 0.
            for (var i = 0; i < record.Fields.Count; i++)
            {
                userRecord[i + 1] = record.Fields[i];
            }

            return userRecord;
        }

        /// <summary>
        /// 中心地点のレコードを作成する
        /// </summary>
        /// <param name="baseDoc">計算のドキュメント</param>
        /// <returns></returns>
        private static UserLoc CreateCenterUserLoc(BaseDocument baseDoc)
        {
            // Column indexes come from the document rather than a record, are shifted for the
            // number column the same way, and the load index is always -1.
            var userRecord = new UserLoc((baseDoc.NameIndex >= 0) ? baseDoc.NameIndex + 1 : baseDoc.NameIndex,
                                         (baseDoc.LonIndex >= 0) ? baseDoc.LonIndex + 1 : baseDoc.LonIndex,
                                         (baseDoc.LatIndex >= 0) ? baseDoc.LatIndex + 1 : baseDoc.LatIndex,
                                         (baseDoc.NodeIndex >= 0) ? baseDoc.NodeIndex + 1 : baseDoc.NodeIndex,
                                         (baseDoc.AddressIndex >= 0) ? baseDoc.AddressIndex + 1 : baseDoc.AddressIndex,
                                         (baseDoc.ZipIndex >= 0) ? baseDoc.ZipIndex + 1 : baseDoc.ZipIndex,
                                         (baseDoc.AddressCodeIndex >= 0) ? baseDoc.AddressCodeIndex + 1 : baseDoc.AddressCodeIndex,
                                         (baseDoc.ResultAddressIndex >= 0) ? baseDoc.ResultAddressIndex + 1 : baseDoc.ResultAddressIndex,
                                         (baseDoc.GeoLevelIndex >= 0) ? baseDoc.GeoLevelIndex + 1 : baseDoc.GeoLevelIndex,
                                         -1);

            Record record;
            Record calcRecord;
            // A fresh record from the document's own factory supplies a field layout matching the
            // document. Its key values are then taken from CenterRecords[0], which must exist, or
            // the indexer throws and the calling overload reports a failed export.
            switch (baseDoc)
            {
                case CalcAreaDocument doc:
                    record = doc.CreateTargetRecord();
                    calcRecord = doc.CenterRecords[0];
                    break;
                case CalcCircleDocument doc:
                    record = doc.CreateTargetRecord();
                    calcRecord = doc.CenterRecords[0];
                    break;
                case CalcOptPointDocument doc:
                    record = doc.CreateRecord();
                    calcRecord = doc.CenterRecords[0];
                    break;
                default:
                    // Every caller in this class passes one of the three types above.
                    throw new ArgumentException("対応していないドキュメントです。", nameof(baseDoc));
            }

            // Only name, longitude, latitude and node are copied; other fields keep what the
            // factory method filled in.
            record.Name = calcRecord.Name;
            record.Lon = calcRecord.Lon;
            record.Lat = calcRecord.Lat;
            record.Node = calcRecord.Node;
            // The number shown is the center record's number, not that of the freshly created
            // record.
            userRecord[0] = calcRecord.Number.ToString("N0");
            for (var i = 0; i < record.Fields.Count; i++)
            {
                userRecord[i + 1] = record.Fields[i];
            }
            return userRecord;
        }

        /// <summary>
        /// ファイルパスからファイル形式を取得する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイル形式</returns>
        private static FileType GetFormat(string filePath)
        {
            if (filePath != null)
            {
                // The extension is matched case-insensitively, e.g. "A.XLSX" gives Xlsx. Any other
                // extension, including ".txt" or none, falls back to Tsv.
                switch (System.IO.Path.GetExtension(filePath).ToLower())
                {
                    case ".csv":
                        return FileType.Csv;
                    case ".xls":
                        return FileType.Xls;
                    case ".xlsx":
                        return FileType.Xlsx;
                    default:
                        return FileType.Tsv;
                }
            }
            // A null path also falls back to Tsv.
            return FileType.Tsv;
        }

        /// <summary>
        /// ファイルパスを設定する
        /// </summary>
        /// <param name="doc">エクスポート対象のドキュメント</param>
        /// <param name="fileName">フォールバック時のファイル名</param>
        /// <param name="userLocation">エクスポート先ドキュメント</param>
        private static void SetFilePathAndFormat(BaseDocument doc, string fileName, UserLocation userLocation)
        {
            // Both branches compute the same path; only the format source differs. A document
            // without a file gets its format from the default path's extension, e.g. the ".txt"
            // default gives Tsv, while a document with a file keeps its own FileType.
            if (string.IsNullOrEmpty(doc.FilePath))
            {
                userLocation.FilePath = GetDefaultExportFile(doc, fileName);
                userLocation.Format = GetFormat(userLocation.FilePath);
            }
            else
            {
                userLocation.FilePath = GetDefaultExportFile(doc, fileName);
                userLocation.Format = doc.FileType;
            }
        }

        /// <summary>
        /// デフォルトのエクスポートファイルパスを作成する
        /// </summary>
        /// <param name="doc">エクスポート対象のドキュメント</param>
        /// <param name="fileName">フォールバック時のファイル名</param>
        /// <returns>ファイルパス</returns>
        private static string GetDefaultExportFile(BaseDocument doc, string fileName)
        {
            // A document with no file of its own falls back to the path based on the last export.
            if (string.IsNullOrEmpty(doc.FilePath))
            {
                return GetDefaultPath(fileName);
            }
            else
            {
                // Otherwise the file goes in the document's folder under the given name, with the
                // extension taken from its FileType. If fileName itself contains a dot,
                // ChangeExtension replaces the text after the last dot.
                return System.IO.Path.ChangeExtension(
                    System.IO.Path.Combine(System.IO.Path.GetDirectoryName(doc.FilePath), fileName),
                    FileTypeUtilities.GetName(doc.FileType));
            }
        }

        /// <summary>
        /// 出力オプションの初期状態を生成する
        /// </summary>
        /// <param name="viewModel">メインビューモデル</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateDefaultCalcInfo(MainViewModel viewModel)
        {
            // Builds the three rows that open every calculation-condition block, in a fixed order.
            var calcInfos = new List<CalcInfo>();

            var name = "計算日時";
            // This is the time of export. In a custom format "/" is the current culture's date
            // separator, so the text can vary by culture.
            var value = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            calcInfos.Add(new CalcInfo { Name = name, Value = value });

            name = "計算機能";
            // Taken from the view model's selected document, not the document being exported. Any
            // type other than the four calculation documents gives an empty value.
            value = ConvertSelectDocumentTypesToString(viewModel);
            calcInfos.Add(new CalcInfo { Name = name, Value = value });

            name = "計算用道路データ";
            value = viewModel.RoadName;
            calcInfos.Add(new CalcInfo { Name = name, Value = value });

            return calcInfos;
        }

        /// <summary>
        /// 計算条件情報を作成する
        /// </summary>
        /// <param name="param">CRParam</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateCalcInfoList(CRParam param)
        {
            var calcInfos = new List<CalcInfo>();

            var name = "計算方法";
            // CalcKind 1 means time-shortest; any other value means distance-shortest.
            var value = $"ルート計算、{(param.CalcKind == 1 ? "時間最短" : "距離最短")}";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "使用する交通機関";
            // The integer is cast to the Transport flags, and every set flag is listed.
            value = ConvertTransportEnumsToString((Transport)param.Transport);
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            return calcInfos;
        }

        /// <summary>
        /// 計算条件情報を作成する
        /// </summary>
        /// <param name="param">CORParam</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateCalcInfoList(CORParam param)
        {
            var calcInfos = new List<CalcInfo>();

            var name = "計算方法";
            var value = $"最短ルート計算、{(param.CalcKind == 1 ? "時間最短" : "距離最短")}";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "発着地固定";
            var list = new List<string>();
            // Each flag is listed only when it equals exactly 1. With neither set the value is
            // empty; FixStart 1 and FixEnd 0 gives "発地固定".
            if (param.FixStart == 1)
            {
                list.Add("発地固定");
            }
            if (param.FixEnd == 1)
            {
                list.Add("着地固定");
            }
            value = string.Join(", ", list);
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "使用する交通機関";
            value = ConvertTransportEnumsToString((Transport)param.Transport);
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            return calcInfos;
        }

        /// <summary>
        /// 計算条件情報を作成する
        /// </summary>
        /// <param name="param">CA3Param</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateCalcInfoList(CA3Param param)
        {
            var calcInfos = new List<CalcInfo>();

            var name = "計算方向";
            // AreaDirection 0 means reachable area; any other value means inflow area.
            var value = param.AreaDirection == 0 ? "到達圏" : "流入圏";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "計算範囲";
            var unit = param.AreaKind == 1 ? "分" : "km";
            // AreaKind 1 selects minutes with AreaRange divided by 600, otherwise km with
            // AreaRange divided by 1000. For example, 18000 with kind 1 gives "30 分", and 5000
            // with kind 0 gives "5 km".
            var range = param.AreaKind == 1 ? param.AreaRange / 600 : param.AreaRange / 1000;
            value = $"{range} {unit}";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "計算方法";
            // The method row follows AreaKind too, so time ranges always read as time-shortest.
            value = param.AreaKind == 1 ? "時間最短" : "距離最短";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "使用する交通機関";
            value = ConvertTransportEnumsToString((Transport)param.Transport);
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            return calcInfos;
        }

        /// <summary>
        /// 計算条件情報を作成する
        /// </summary>
        /// <param name="param">CcParam</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateCalcInfoList(CcParam param)
        {
            var calcInfos = new List<CalcInfo>();

            var name = "計算範囲";
            // AreaRange is divided by 1000 to give km, e.g. 3000 gives "3 km".
            var value = $"{param.AreaRange / 1000} km";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            return calcInfos;
        }

        /// <summary>
        /// 計算条件情報を作成する
        /// </summary>
        /// <param name="param">COPParam</param>
        /// <returns>計算条件情報オブジェクト</returns>
        private static List<CalcInfo> CreateCalcInfoList(COPParam param)
        {
            var calcInfos = new List<CalcInfo>();

            var name = "計算方法";
            // CalcKind 1 means time-shortest; any other value means distance-shortest.
            var value = param.CalcKind == 1 ? "時間最短" : "距離最短";
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            name = "使用する交通機関";
            value = ConvertTransportEnumsToString((Transport)param.Transport);
            calcInfos.Add(new CalcInfo {Name = name, Value = value});

            return calcInfos;
        }

        /// <summary>
        /// 計算機能を文字列にして返す
        /// </summary>
        /// <param name="viewModel">メインビューモデル</param>
        /// <returns>計算機能の文字列</returns>
        private static string ConvertSelectDocumentTypesToString(MainViewModel viewModel)
        {
            // Types are tested in order and the first match is returned.
            if (viewModel.SelectedDocument is CalcRouteDocument)
            {
                return "最短経路計算";
            }
            if (viewModel.SelectedDocument is CalcAreaDocument)
            {
                return "到達圏／流入圏計算";
            }
            if (viewModel.SelectedDocument is CalcCircleDocument)
            {
                return "直線距離圏計算";
            }
            if (viewModel.SelectedDocument is CalcOptPointDocument)
            {
                return "最適拠点立地計算";
            }

            return string.Empty;
        }

        /// <summary>
        /// 交通機関を文字列にして返す
        /// </summary>
        /// <param name="transport">交通機関</param>
        /// <returns>交通機関の文字列</returns>
        private static string ConvertTransportEnumsToString(Transport transport)
        {
            // Each set flag adds its label in this fixed order, joined with ", ". Highway plus
            // Ferry gives "高速道路, フェリー", and no set flags give an empty string.
            var list = new List<string>();
            if (transport.HasFlag(Transport.Highway))
            {
                list.Add("高速道路");
            }
            if (transport.HasFlag(Transport.Railway))
            {
                list.Add("鉄道");
            }
            if (transport.HasFlag(Transport.Air))
            {
                list.Add("航空機");
            }
            if (transport.HasFlag(Transport.Ferry))
            {
                list.Add("フェリー");
            }
            if (transport.HasFlag(Transport.ShipNorth))
            {
                list.Add("フェリー(北海道、沖縄のみ)");
            }
            if (transport.HasFlag(Transport.Sea))
            {
                list.Add("内航船");
            }

            return string.Join(", ", list);
        }
        #endregion
    }
}
