/*
 * Runs the import and export wizards for current-location data, and loads or saves that data
 * through the inherited ULImpExp machinery. ImportWizard sends text and CSV files, or any file
 * when no Excel version is given, through ImportText, and other files through ImportExcel. Both
 * collect their settings on a temporary ULImpExp across three dialog pages and copy them onto this
 * instance only once every page is finished. Import then checks those settings and loads the data.
 * ExportWizard sets path, format and sheet, converts the datum if needed and calls Export. While
 * an import runs, the static XLSLib.IsImportWizarding flag is held true.
 */
using ACT.DCWS.Client;

namespace ACT.DCWS.Client
{
    /// <summary>
    /// Adds the wizard flow on top of ULImpExp; the path, format, column indexes and loaded
    /// Field/Record data all live in the inherited state that the wizards fill in.
    /// </summary>
    public class UserLocation : ULImpExp
    {
        /// <summary>
        /// メッセージ群
        /// </summary>
        private class Msg
        {
            /// <summary>
            /// インポートウィザード中にエラーが発生しました。
            /// </summary>
            public const string ImportWizardError = "インポートウィザード中にエラーが発生しました。";

            /// <summary>
            /// エクスポートウィザード中にエラーが発生しました。
            /// </summary>
            public const string ExportWizardError = "エクスポートウィザード中にエラーが発生しました。";

            /// <summary>
            /// EXCELが見つかりませんでした。
            /// </summary>
            public const string ExcelNotFound = "EXCELが見つかりませんでした。";

            /// <summary>
            /// ワークシートが見つかりません。
            /// </summary>
            public const string WorksheetNotFound = "ワークシートが見つかりません。";
        }

        /// <summary>
        /// 現在位置のインポート用ウィザード
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="newDatum">世界測地系が生成する世界測地系値</param>
        /// <param name="excelVersion">Excelのバージョン</param>
        /// <returns>True:成功 False:失敗</returns>
        public bool ImportWizard(System.Windows.Window parent, MeltaRio.Models.Datum newDatum, double excelVersion)
        {
            // Stays false unless a wizard finishes and the import completes, so a cancel on any
            // page or an exception reports failure to the caller.
            var result = false;
            // While this static flag is true, XLSLib.SaveWorkbook returns without saving for every
            // XLSLib instance, so workbooks opened only to be read are not written back. The
            // finally block clears it on every exit: success, early return on cancel, or
            // exception.
            XLSLib.IsImportWizarding = true;

            try
            {
                string importPath = this.FilePath;
                // The extension is lowercased, so "DATA.CSV" and "data.csv" both give ".csv".
                string exe = System.IO.Path.GetExtension(importPath).ToLower();

                // テキストはエンコーディングがOSで異なるか否かでインポート方法が異なる
                if (exe == ".txt" || exe == ".csv" || excelVersion == 0)
                {
                    // Example: "points.csv" takes this branch. So does "book.xlsx" when
                    // excelVersion is 0. "book.xlsx" with excelVersion 16.0 goes to ImportExcel. A
                    // false result means the user cancelled, and the method returns false without
                    // an error dialog.
                    if (!ImportText(parent, importPath, newDatum))
                        return result;
                }
                else
                {
                    // ImportExcel reads the Excel version again on its own and throws if none is
                    // found; that exception is handled by the catch below.
                    if (!ImportExcel(parent, importPath, newDatum))
                        return result;
                }
                // Reached only when the chosen path returned true, which includes the full Import
                // having run without throwing.
                result = true;
            }
            catch (System.Exception ex)
            {
                // Every exception from the wizards, the checks in Import or the load itself ends
                // up here: it is logged with event id 10002, shown to the user with its message
                // under the fixed heading, and the method returns false.
                ACT.Utilities.Logger.Write(ACT.Utilities.LogEntryType.Error, 10002, Msg.ImportWizardError, ex);
                var msg = string.Format("{0}{1}{2}", Msg.ImportWizardError, System.Environment.NewLine, ex.Message);
                MeltaRio.WpfUtilities.ShowErrorMessage(parent, msg, "エラー");
            }
            finally
            {
                XLSLib.IsImportWizarding = false;
            }

            return result;
        }

        /// <summary>
        /// 現在位置のエクスポート用ウィザード
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="filePath">ファイル名</param>
        /// <param name="format">ファイル種類</param>
        /// <param name="sheetName">シート名(Excelのみ、CSVは無し)</param>
        /// <param name="exportDatum">世界測地系</param>
        /// <param name="nowDatum">現在の世界測地系値</param>
        /// <returns>True:成功 False:失敗</returns>
        public bool ExportWizard(System.Windows.Window parent, string filePath, MeltaRio.Models.FileType format, string sheetName, MeltaRio.Models.Datum exportDatum, MeltaRio.Models.Datum nowDatum)
        {
            var result = false;

            try
            {
                // These are stored on the instance before any check runs, so they stay set even if
                // the Excel check or the export then fails.
                this.FilePath = filePath;
                this.Format = format;
                this.Worksheet = sheetName;
                // Only Xls and Xlsx need an installed Excel; Csv and Txt exports go ahead without
                // one.
                if (this.Format == MeltaRio.Models.FileType.Xls || this.Format == MeltaRio.Models.FileType.Xlsx)
                {
                    // Excelがインスコされているか
                    if (MeltaRio.Utilities.GetExcelVersion() == 0.0)
                        throw new System.Exception(ErrorMessage.Get(ErrorCode.NotExistExcel));
                }

                // The enum is compared as an int with the stored setting. Conversion runs only
                // when they differ; for example, equal values skip ConvertDatum and export the
                // data as it is.
                if ((int)exportDatum != MeltaRio.Global.Settings.Datum)
                {
                    ConvertDatum(parent, nowDatum, exportDatum);
                }
                Export();
                // The chosen export datum is saved to settings only after Export returns without
                // throwing, so a failed export leaves the previous setting in place.
                MeltaRio.Global.Settings.ExportDatum = (int)exportDatum;
                result = true;
            }
            catch (System.Exception ex)
            {
                // Export failures use event id 10003, so they can be told apart from import
                // failures in the log.
                ACT.Utilities.Logger.Write(ACT.Utilities.LogEntryType.Error, 10003, Msg.ExportWizardError, ex);
                var msg = string.Format("{0}{1}{2}", Msg.ExportWizardError, System.Environment.NewLine, ex.Message);
                MeltaRio.WpfUtilities.ShowErrorMessage(parent, msg, "エラー");
            }

            return result;
        }

        /// <summary>
        /// インポート
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="newDatum">世界測地系が生成する世界測地系値</param>
        private void Import(System.Windows.Window parent, MeltaRio.Models.Datum newDatum)
        {
            // These checks run before the try block, so a missing path, a missing file or two
            // columns mapped to the same index throws without reaching the QuitExcel in the
            // finally below. ImportExcel covers that case with its own finally.
            if (string.IsNullOrEmpty(FilePath))
                throw new System.Exception(ErrorMessage.Get(ErrorCode.NullPath));

            if (System.IO.File.Exists(this.FilePath) == false)
                throw new System.Exception(ErrorMessage.Get(ErrorCode.NotExistFile));

            // CheckIndex returns false when two assigned column indexes are equal, which becomes a
            // DuplicateIndex error.
            if (CheckIndex() == false)
                throw new System.Exception(ErrorMessage.Get(ErrorCode.DuplicateIndex));

            try
            {
                using (new ACT.Utilities.WaitCursor())
                {
                    // The data set is named after the file without folder or extension; for
                    // example, "C:\work\points.csv" becomes "points".
                    this.Name = System.IO.Path.GetFileNameWithoutExtension(this.FilePath);
                    // Clearing Field and Record first keeps rows and columns from an earlier
                    // import out of the new load.
                    this.Field.Clear();
                    this.Record.Clear();
                    this.PrivateImport(parent, newDatum);
                }
            }
            finally
            {
                // Runs even when PrivateImport throws, so an Excel instance started for the load
                // does not stay open.
                this.QuitExcel();
            }
        }

        /// <summary>
        /// テキストファイルのインポート
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="importPath">インポートするファイルのパス</param>
        private bool ImportText(System.Windows.Window parent, string importPath, MeltaRio.Models.Datum newDatum)
        {
            var result = false;

            // The wizard pages edit this temporary object, not this instance, so cancelling at any
            // point leaves this instance's settings and data untouched. The using block disposes
            // it when the method leaves.
            using (var ul = new ULImpExp())
            {
                ul.FilePath = importPath;
                // Any extension other than ".csv" becomes Txt. This includes an .xlsx file sent
                // here because no Excel version was available.
                ul.Format = (System.IO.Path.GetExtension(importPath).ToLower() == ".csv" ? MeltaRio.Models.FileType.Csv : MeltaRio.Models.FileType.Txt);
                // The datum starts from the last saved import setting, so the wizard opens with
                // the user's previous choice.
                ul.ImportDatum = (MeltaRio.Models.Datum)MeltaRio.Global.Settings.ImportDatum;

                while (true)
                {
                    // The outer loop shows page 1. Each pass first resets the parse options and
                    // column indexes. Going back from page 2 therefore starts from defaults, where
                    // -1 marks a column as unassigned.
                    ul.Quote = "\"";
                    ul.StartRecord = 1;
                    ul.StartField = 1;
                    ul.TopHeader = false;
                    ul.TagIndex = -1;
                    ul.LonIndex = -1;
                    ul.LatIndex = -1;
                    ul.NodeIndex = -1;
                    ul.AddressIndex = -1;
                    ul.ZIPCodeIndex = -1;
                    ul.AddressCodeIndex = -1;
                    ul.NewAddressIndex = -1;
                    ul.GeoLevelIndex = -1;
                    ul.LoadIndex = -1;

                    ImportTextWindow1 wind1 = new ImportTextWindow1(ul);
                    wind1.Owner = parent;
                    wind1.ShowDialog();
                    if (wind1.Result == WizardResult.Cancel)
                        return result;

                    // The record and field counts are read after page 1 has loaded the file into
                    // the temporary object, and page 2 is built from them.
                    int recordCount = ul.Record.Count;
                    int fieldCount = ul.Field.Count;
                    bool back = false;
                    // The inner loop shows pages 2 and 3. Prev on page 3 shows page 2 again. Prev
                    // on page 2 sets back and leaves to the outer loop, which resets the settings
                    // and shows page 1. Cancel on any page returns false.
                    while (true)
                    {
                        ImportTextWindow2 wind2 = new ImportTextWindow2(ul, recordCount, fieldCount);
                        wind2.Owner = parent;
                        wind2.ShowDialog();
                        if (wind2.Result == WizardResult.Cancel)
                            return result;
                        if (wind2.Result == WizardResult.Prev)
                        {
                            back = true;
                            break;
                        }

                        ImportTextWindow3 wind3 = new ImportTextWindow3(ul);
                        wind3.Owner = parent;
                        wind3.ShowDialog();
                        if (wind3.Result == WizardResult.Prev)
                            continue;
                        else if (wind3.Result == WizardResult.Cancel)
                            return result;
                        break;
                    }
                    if (back)
                        continue;
                    break;
                }

                this.CheckIndex();

                // The finished wizard settings are copied onto this instance field by field. The
                // Excel path copies Worksheet as well.
                this.Name = ul.Name;
                this.Format = ul.Format;
                this.FilePath = ul.FilePath;
                this.TopHeader = ul.TopHeader;
                this.StartRecord = ul.StartRecord;
                this.StartField = ul.StartField;
                this.Quote = ul.Quote;
                this.TagIndex = ul.TagIndex;
                this.LonIndex = ul.LonIndex;
                this.LatIndex = ul.LatIndex;
                this.NodeIndex = ul.NodeIndex;
                this.AddressIndex = ul.AddressIndex;
                this.ZIPCodeIndex = ul.ZIPCodeIndex;
                this.AddressCodeIndex = ul.AddressCodeIndex;
                this.NewAddressIndex = ul.NewAddressIndex;
                this.GeoLevelIndex = ul.GeoLevelIndex;
                this.LoadIndex = ul.LoadIndex;
                this.ImportDatum = ul.ImportDatum;
                // Import validates the copied indexes and loads the file; any exception passes
                // through to ImportWizard's catch.
                this.Import(parent, newDatum);
                // The datum choice is saved as the next default only after the import succeeds.
                MeltaRio.Global.Settings.ImportDatum = (int)this.ImportDatum;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// エクセルファイルのインポート
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="importPath">インポートするファイルのパス</param>
        /// <param name="newDatum">世界測地系が生成する世界測地系値</param>
        /// <returns>True:成功 False:失敗</returns>
        private bool ImportExcel(System.Windows.Window parent, string importPath, MeltaRio.Models.Datum newDatum)
        {
            var result = false;
            double excelVersion = MeltaRio.Utilities.GetExcelVersion();
            // A version of 0 means no Excel was found. The error is logged with id 10001 and then
            // thrown, so ImportWizard also shows it to the user.
            if (excelVersion == 0)
            {
                // Excelのインスコがされていない
                ACT.Utilities.Logger.Write(ACT.Utilities.LogEntryType.Error, 10001, Msg.ExcelNotFound);
                throw new System.Exception(Msg.ExcelNotFound);
            }

            using (var ul = new ULImpExp())
            {
                ul.FilePath = importPath;

                // Starts as Xls and becomes Xlsx only when Excel is version 12.0 or later and the
                // extension is ".xlsx". For example, version 11.0 with "a.xlsx" stays Xls. Any
                // exception while reading the extension is ignored, which keeps Xls.
                ul.Format = MeltaRio.Models.FileType.Xls;
                try
                {
                    if (excelVersion >= 12.0 && System.IO.Path.GetExtension(ul.FilePath).ToLower() == ".xlsx")
                    {
                        ul.Format = MeltaRio.Models.FileType.Xlsx;
                    }
                }
                catch
                {
                }

                ul.ImportDatum = (MeltaRio.Models.Datum)MeltaRio.Global.Settings.ImportDatum;

                // The sheet list is read once, before the loop, and shared by every pass of page
                // 1. A null or empty list stops the import with a logged and thrown error.
                var wsList = ul.WorksheetNames();
                if (wsList == null || wsList.Count == 0)
                {
                    ACT.Utilities.Logger.Write(ACT.Utilities.LogEntryType.Error, 10002, Msg.WorksheetNotFound);
                    throw new System.Exception(Msg.WorksheetNotFound);
                }

                // Same page flow as ImportText, except that page 1 is the Excel version, which
                // gets the sheet list. Pages 2 and 3 are the same windows the text import uses.
                while (true)
                {
                    ul.Quote = "\"";
                    ul.StartRecord = 1;
                    ul.StartField = 1;
                    ul.TopHeader = false;
                    ul.TagIndex = -1;
                    ul.LonIndex = -1;
                    ul.LatIndex = -1;
                    ul.NodeIndex = -1;
                    ul.AddressIndex = -1;
                    ul.ZIPCodeIndex = -1;
                    ul.AddressCodeIndex = -1;
                    ul.NewAddressIndex = -1;
                    ul.GeoLevelIndex = -1;
                    ul.LoadIndex = -1;

                    var wind1 = new ImportExcelWindow1(ul, wsList);
                    wind1.Owner = parent;
                    wind1.ShowDialog();
                    if (wind1.Result == WizardResult.Cancel)
                    {
                        // On cancel, Excel is quit on both the temporary object and this instance
                        // before returning false, so no instance is left running.
                        ul.QuitExcel();
                        this.QuitExcel();
                        return result;
                    }

                    int recordCount = ul.Record.Count;
                    int fieldCount = ul.Field.Count;
                    bool back = false;
                    while (true)
                    {
                        var wind2 = new ImportTextWindow2(ul, recordCount, fieldCount);
                        wind2.Owner = parent;
                        wind2.ShowDialog();
                        if (wind2.Result == WizardResult.Cancel)
                        {
                            ul.QuitExcel();
                            this.QuitExcel();
                            return result;
                        }
                        if (wind2.Result == WizardResult.Prev)
                        {
                            back = true;
                            break;
                        }

                        ImportTextWindow3 wind3 = new ImportTextWindow3(ul);
                        wind3.Owner = parent;
                        wind3.ShowDialog();
                        if (wind3.Result == WizardResult.Prev)
                            continue;
                        else if (wind3.Result == WizardResult.Cancel)
                        {
                            ul.QuitExcel();
                            this.QuitExcel();
                            return result;
                        }
                        break;
                    }
                    if (back)
                        continue;
                    break;
                }

                this.CheckIndex();

                this.Name = ul.Name;
                this.Format = ul.Format;
                this.FilePath = ul.FilePath;
                // Only the Excel path copies the chosen worksheet; Import needs it to read the
                // right sheet.
                this.Worksheet = ul.Worksheet;
                this.TopHeader = ul.TopHeader;
                this.StartRecord = ul.StartRecord;
                this.StartField = ul.StartField;
                this.Quote = ul.Quote;
                this.TagIndex = ul.TagIndex;
                this.LonIndex = ul.LonIndex;
                this.LatIndex = ul.LatIndex;
                this.NodeIndex = ul.NodeIndex;
                this.AddressIndex = ul.AddressIndex;
                this.ZIPCodeIndex = ul.ZIPCodeIndex;
                this.AddressCodeIndex = ul.AddressCodeIndex;
                this.NewAddressIndex = ul.NewAddressIndex;
                this.GeoLevelIndex = ul.GeoLevelIndex;
                this.LoadIndex = ul.LoadIndex;
                this.ImportDatum = ul.ImportDatum;
                // The temporary object's Excel is quit before the using block disposes it; this
                // instance opens its own for the load.
                ul.QuitExcel();
            }

            // Import is called outside the using block, after the temporary object is gone. This
            // finally quits Excel even when Import throws from its checks, which run before
            // Import's own try.
            try
            {
                this.Import(parent, newDatum);
                MeltaRio.Global.Settings.ImportDatum = (int)this.ImportDatum;
                result = true;
            }
            finally
            {
                this.QuitExcel();
            }

            return result;
        }

        /// <summary>
        /// エクスポート
        /// </summary>
        private void Export()
        {
            // Checks the target before exporting: an empty path or a missing parent folder throws
            // before any Excel work starts.
            if (string.IsNullOrEmpty(this.FilePath))
                throw new System.Exception(ErrorMessage.Get(ErrorCode.NullPath));
            if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(this.FilePath)) == false)
                throw new System.Exception(ErrorMessage.Get(ErrorCode.NotFolderFile));

            // QuitExcel runs in the finally, so an Excel instance started by PrivateExport is
            // closed even if the export throws.
            try
            {
                using (new ACT.Utilities.WaitCursor())
                {
                    this.PrivateExport();
                }
            }
            finally
            {
                this.QuitExcel();
            }
        }

        /// <summary>
        /// インデックスチェック
        /// </summary>
        /// <returns>True:OK False:NG</returns>
        private bool CheckIndex()
        {
            // Checks that no two of nine column indexes point at the same column. Each block
            // compares one index only with those after it, which covers all 36 pairs once. A
            // negative index is skipped, so several unassigned (-1) columns never conflict. For
            // example, LonIndex 2 and AddressIndex 2 return false at the AddressIndex check.
            // GeoLevelIndex takes no part in these comparisons.
            var result = false;

            if (this.TagIndex >= 0)
            {
                if (this.TagIndex == this.LonIndex)
                    return result;
                if (this.TagIndex == this.LatIndex)
                    return result;
                if (this.TagIndex == this.NodeIndex)
                    return result;
                if (this.TagIndex == this.AddressIndex)
                    return result;
                if (this.TagIndex == this.ZIPCodeIndex)
                    return result;
                if (this.TagIndex == this.AddressCodeIndex)
                    return result;
                if (this.TagIndex == this.NewAddressIndex)
                    return result;
                if (this.TagIndex == this.LoadIndex)
                    return result;
            }

            if (this.LonIndex >= 0)
            {
                if (this.LonIndex == this.LatIndex)
                    return result;
                if (this.LonIndex == this.NodeIndex)
                    return result;
                if (this.LonIndex == this.AddressIndex)
                    return result;
                if (this.LonIndex == this.ZIPCodeIndex)
                    return result;
                if (this.LonIndex == this.AddressCodeIndex)
                    return result;
                if (this.LonIndex == this.NewAddressIndex)
                    return result;
                if (this.LonIndex == this.LoadIndex)
                    return result;
            }

            if (this.LatIndex >= 0)
            {
                if (this.LatIndex == this.NodeIndex)
                    return result;
                if (this.LatIndex == this.AddressIndex)
                    return result;
                if (this.LatIndex == this.ZIPCodeIndex)
                    return result;
                if (this.LatIndex == this.AddressCodeIndex)
                    return result;
                if (this.LatIndex == this.NewAddressIndex)
                    return result;
                if (this.LatIndex == this.LoadIndex)
                    return result;
            }

            if (this.NodeIndex >= 0)
            {
                if (this.NodeIndex == this.AddressIndex)
                    return result;
                if (this.NodeIndex == this.ZIPCodeIndex)
                    return result;
                if (this.NodeIndex == this.AddressCodeIndex)
                    return result;
                if (this.NodeIndex == this.NewAddressIndex)
                    return result;
                if (this.NodeIndex == this.LoadIndex)
                    return result;
            }

            if (this.AddressIndex >= 0)
            {
                if (this.AddressIndex == this.ZIPCodeIndex)
                    return result;
                if (this.AddressIndex == this.AddressCodeIndex)
                    return result;
                if (this.AddressIndex == this.NewAddressIndex)
                    return result;
                if (this.AddressIndex == this.LoadIndex)
                    return result;
            }

            if (this.ZIPCodeIndex >= 0)
            {
                if (this.ZIPCodeIndex == this.AddressCodeIndex)
                    return result;
                if (this.ZIPCodeIndex == this.NewAddressIndex)
                    return result;
                if (this.ZIPCodeIndex == this.LoadIndex)
                    return result;
            }

            if (this.AddressCodeIndex >= 0)
            {
                if (this.AddressCodeIndex == this.NewAddressIndex)
                    return result;
                if (this.AddressCodeIndex == this.LoadIndex)
                    return result;
            }

            if (this.NewAddressIndex >= 0)
            {
                if (this.NewAddressIndex == this.LoadIndex)
                    return result;
            }
            // Reached only when no assigned index equals another.
            result = true;

            return result;

        }
    }

}
