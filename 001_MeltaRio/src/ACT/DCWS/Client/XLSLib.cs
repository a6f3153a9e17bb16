/*
 * Wraps one XlsBridge Excel instance and at most one open Book, which a workbook path and a sheet
 * name direct. Callers set the path or sheet and then read or write. Most public operations first
 * call EnableExcel, which starts Excel, opens the book at the path and checks the sheet. When
 * something fails, they free Excel and throw a wrapped exception. FreeObject is the one place that
 * disposes the book or Excel, and the Excel and Book setters call it before taking a new instance.
 * The static IsImportWizarding flag, shared by all instances, turns SaveWorkbook into a no-op
 * during an import.
 */
namespace ACT.DCWS.Client
{
    /// <summary>
    /// Excelクラス
    /// </summary>
    public class XLSLib : System.IDisposable
    {
        /// <summary>
        /// Msg
        /// </summary>
        private static class Msg
        {
            /// <summary>
            /// Messages for the exceptions and error dialogs below.
            /// </summary>
            public const string WorkbookPathNotChange = "ワークブックをオープン中にWorkbookPathプロパティの変更はできません。";
            public const string CreateExcelFailed = "EXCELのインスタンス生成に失敗しました。";
            public const string FreeBookError = "Bookの解放時にエラーが発生しました。";
            public const string FreeExcelError = "Excelの解放時にエラーが発生しました。";
        }

        #region フィールド

        /// <summary>
        /// ワークブックのパス
        /// </summary>
        private string workbookPath_ = string.Empty;

        /// <summary>
        /// ワークシートの名前
        /// </summary>
        private string workSheetName_ = string.Empty;

        /// <summary>
        /// XlsBridgeライブラリのExcelクラスのインスタンス
        /// </summary>
        private ACT.XlsBridge.Excel excel_ = null;   

        /// <summary>
        /// XlsBridgeライブラリのBookクラスのインスタンス
        /// </summary>
        private ACT.XlsBridge.Book book_ = null;

        /// <summary>
        /// Dispose済みか否か
        /// </summary>
        private bool disposed_ = false;
        #endregion


        /// <summary>
        /// Book is 1 and Excel is (1 &lt;&lt; 1) | 1 = 3. FreeObject compares them with &gt;=, so
        /// freeing Excel always frees the Book first, while freeing Book keeps Excel running.
        /// </summary>
        public enum FreeKind
        {
            Book = 1,
            Excel = 1 << 1 | Book,
        }

        /// <summary>
        /// EXCELのクラスのプロパティ
        /// </summary>
        public ACT.XlsBridge.Excel Excel
        {
            get
            {
                return this.excel_;
            }
            set
            {
                // Assigning a new, non-null instance first disposes the current Excel and its
                // Book. Assigning null only drops the reference; FreeObject relies on this to
                // clear the field after disposing, without calling itself again.
                if (value != null)
                    this.FreeObject(FreeKind.Excel);
                this.excel_ = value;
            }
        }

        /// <summary>
        /// ワークブックのクラスのプロパティ
        /// </summary>
        public ACT.XlsBridge.Book Book
        {
            get
            {
                return this.book_;
            }
            set
            {
                // A new, non-null book disposes the current one first; null only clears the
                // reference.
                if (value != null)
                    this.FreeObject(FreeKind.Book);
                this.book_ = value;
            }
        }

        /// <summary>
        /// ワークブックのパスのプロパティ
        /// </summary>
        public string WorkbookPath
        {
            get 
            {
                return this.workbookPath_;
            }
            set 
            {
                // Setting the same value is always allowed. A different path is accepted only
                // while no book is open, because EnableExcel would otherwise close the open book
                // on the next call.
                if (value != this.workbookPath_)
                {
                    if (this.Book == null)
                    {
                        this.workbookPath_ = value;
                        return;
                    }
                    throw new System.Exception(Msg.WorkbookPathNotChange);
                }
            }
        }

        /// <summary>
        /// ワークシートの名前のプロパティ
        /// </summary>
        public string WorksheetName
        {
            get 
            {
                return this.workSheetName_;
            }
            set
            {
                // Not checked here; EnableExcel checks that the sheet exists on the next data
                // operation.
                this.workSheetName_ = value;
            }
        }

        /// <summary>
        /// インポートウィザード実行中か否か
        /// </summary>
        public static bool IsImportWizarding { get; set; }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public XLSLib() 
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ワークブックのパス</param>
        public XLSLib(string path)
        {
            // Only stores the path; Excel is not started and nothing is opened until an operation
            // needs it.
            this.workbookPath_ = path;
        }

        #region パブリックメソッド

        /// <summary>
        /// EXCEL開始
        /// </summary>
        /// <returns>True:新規に開始、False:既に開始</returns>
        public bool StartExcel()
        {
            // Returns true only when this call created the Excel instance. OpenWorkbook and
            // CreateWorkbook read a false result as "already started". A failure to create it is
            // wrapped in CreateExcelFailed.
            bool wasStart = false;
            try
            {
                if (this.Excel == null)
                {
                    this.Excel = new ACT.XlsBridge.Excel();
                    wasStart = true;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(Msg.CreateExcelFailed, ex);
            }

            return wasStart;
        }

        /// <summary>
        /// EXCEL終了
        /// </summary>
        /// <returns>True：成功、False：EXCELが存在せず。</returns>
        public bool QuitExcel()
        {
            // Returns false when no Excel can be reached. Otherwise it frees the Book and Excel
            // and returns true. On an exception, it frees them anyway and throws a wrapped error.
            var result = false;

            try
            {
                double version;
                // When no instance is held, ExcelExists briefly creates one to probe for Excel and
                // frees it again, so after this call Excel is never left running.
                if (this.ExcelExists(out version))
                {
                    this.FreeObject(FreeKind.Excel);
                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("EXCEL終了中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// EXCELの存在チェック
        /// </summary>
        /// <param name="version">EXCELのバージョン</param>
        /// <returns>True：存在、False：非存在</returns>
        public bool ExcelExists(out double version)
        {
            var result = false;
            // Every exception is swallowed, so failures give false with a version of 0.0. When an
            // instance is already held, the result is true even if the version query fails and
            // gives 0.0.
            version = 0.0;
            try
            {
                if (this.Excel == null)
                {
                    try
                    {
                        this.Excel = new ACT.XlsBridge.Excel();
                        version = this.GetVersion();
                        result = true;
                    }
                    finally
                    {
                        // A probe instance created here is always freed, so checking for Excel
                        // does not start it for later calls.
                        this.FreeObject(FreeKind.Excel);
                    }
                }
                else
                {
                    version = this.GetVersion();
                    result = true;
                }
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// Returns 0.0 when no instance is held or the version query throws, never an exception.
        /// </summary>
        private double GetVersion()
        {
            if (this.Excel == null)
                return 0.0;
            try
            {
                return this.Excel.GetExcelInfo().Version;
            }
            catch { return 0.0; }
        }

        /// <summary>
        /// ワークブックのオープン
        /// </summary>
        /// <returns>True：成功 False：失敗</returns>
        public bool OpenWorkbook()
        {
            var result = false;
            try
            {
                // EXCELを"開始"
                if (this.StartExcel() == false)
                    return result;    // 開始済みならそのまま戻る

                if (this.Book != null)
                {
                    // The paths are compared after ToUpper, so "C:\A.xlsx" and "c:\a.XLSX" count
                    // as the same file. A different path closes the current book first.
                    if (this.Book.GetBookInfo().FilePath.ToUpper() != this.workbookPath_.ToUpper())
                    {
                        this.CloseWorkbook();
                    }
                }

                if (this.Book == null)
                {
                    if (string.IsNullOrEmpty(this.workbookPath_) == false)
                    {
                        if (!System.IO.File.Exists(this.workbookPath_))
                        {
                            throw new System.Exception("EXCELファイル（" + this.workbookPath_ + "）が存在しません。");
                        }
                        try
                        {
                            // ワークブックをオープン
                            this.Book = this.Excel.OpenBook(this.workbookPath_);
                            result = true;
                        }
                        catch (System.Exception ex)
                        {
                            // The inner failure frees Excel and throws. The outer catch then frees
                            // it again and wraps the exception a second time, so the caller sees
                            // the open error as an inner exception.
                            this.FreeObject(FreeKind.Excel);
                            throw new System.Exception("EXCELファイル（" + this.workbookPath_ + "）のオープンに失敗しました。", ex);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("EXCELファイル（" + this.workbookPath_ + "）のオープンに失敗しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// ワークブックを閉じる。
        /// </summary>
        /// <returns>True：成功 False：失敗</returns>
        public bool CloseWorkbook()
        {
            try
            {
                // With no book open, closing counts as success; only the Book is disposed and
                // Excel keeps running.
                if (this.Book == null)
                    return true;
                else
                {
                    this.FreeObject(FreeKind.Book);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークブックを閉じる際に例外（" + ex.Message + "）が発生しました。", ex);
            }
        }

        /// <summary>
        /// ワークブックの保存
        /// </summary>
        /// <returns>True：成功 False：失敗</returns>
        public bool SaveWorkbook()
        {
            var result = false;
            // Checked before anything else, so no workbook is saved while the import wizard runs.
            if (XLSLib.IsImportWizarding)
            {
                return result;
            }
            try
            {
                if (this.Book == null)
                    return result;

                // A read-only book returns false without saving, and no exception is thrown.
                if (this.Book.GetBookInfo().ReadOnly)
                    return result;

                this.Book.Save();
                result = true;
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークブック保存中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// ワークブックの生成
        /// </summary>
        /// <returns>True：成功 False：失敗</returns>
        public bool CreateWorkbook(string path)
        {
            var result = false;

            try
            {
                // Returns false, without an exception, when the file already exists or its folder
                // is missing.
                if (System.IO.File.Exists(path))
                    return result;
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                    return result;

                // A book is created only when this call started Excel; if Excel is already
                // running, the method returns false.
                if (this.StartExcel())
                {
                    ACT.XlsBridge.FileType type;
                    if (this.GetVersion() >= 12.0)    // エクセル2007以上
                    {
                        // On Excel 12.0 or later, the type comes from the extension. "out.XLS" is
                        // lowercased to end with ".xls" and gives Excel97To2003, while "out.xlsx"
                        // does not end with ".xls" and gives Excel. Below 12.0, the 97-2003 type
                        // is always used.
                        type = (!string.IsNullOrEmpty(path) && path.ToLower().EndsWith(".xls")) ? ACT.XlsBridge.FileType.Excel97To2003 : ACT.XlsBridge.FileType.Excel;
                    }
                    else
                    {
                        type = ACT.XlsBridge.FileType.Excel97To2003;
                    }
                    this.Book = this.Excel.CreateBook(path, type);
                    this.workbookPath_ = path;
                    // The sheet name is cleared, so EnableExcel treats the new book as
                    // workbook-only until a sheet is chosen.
                    this.workSheetName_ = string.Empty;

                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);

                throw new System.Exception("ワークブック作成中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// 書き込み禁止か否かチェック
        /// </summary>
        /// <returns>True:禁止、False:OK</returns>
        public bool IsBookReadOnly()
        {
            try
            {
                // With no book open, the null access is caught and rethrown as a wrapped
                // exception.
                return this.Book.GetBookInfo().ReadOnly;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("ワークブックの読み取り専用フラグを取得中に例外（" + ex.Message + "）が発生しました。", ex);
            }
        }


        /// <summary>
        /// ワークシート名の一覧取得
        /// </summary>
        /// <returns>名前の一覧</returns>
        public System.Collections.Generic.List<string> GetSheetNames()
        {
            // Returns null, not an empty list, when Excel cannot be enabled or no book is open.
            System.Collections.Generic.List<string> sheetNames = null;
            try
            {
                if (this.EnableExcel() == false)
                    return sheetNames;

                if (this.Book == null)
                    return sheetNames;


                sheetNames = new System.Collections.Generic.List<string>();

                var info = this.book_.GetBookInfo();
                for (int i = 0; i < info.SheetNames.Count; ++i)
                    sheetNames.Add(info.SheetNames[i]);
            }
            catch
            {
                // Exceptions are swallowed after Excel is freed. The caller then gets null, or the
                // partly filled list if the failure came during the loop.
                this.FreeObject(FreeKind.Excel);
            }
            return sheetNames;
        }
        
        /// <summary>
        /// ワークシートの存在チェック
        /// </summary>
        /// <param name="sheetName">ワークシートの名前</param>
        /// <returns>True：OK False:存在せず</returns>
        public bool WorksheetExists(string sheetName)
        {
            bool result = false;
            try
            {
                if (this.EnableExcel() == false)
                    return result;

                if (this.Book == null)
                    return result;

                // A null name is looked up as an empty string, not passed through.
                result = this.Book.GetBookInfo().SheetNames.ExistSameSheet(sheetName ?? string.Empty);
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークシートの存在チェック中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// ワークシートのアクティブ化.
        /// </summary>
        /// <param name="sheetName">ワークシートの名前。</param>
        /// <returns>True：成功、False：失敗。</returns>
        public bool ActiveWorksheet(string sheetName)
        {
            bool result = false;
            try
            {
                // An empty name takes the book's active sheet, which needs an open book. The name
                // is stored before EnableExcel runs, so EnableExcel checks that this sheet exists
                // and throws if it does not.
                if (string.IsNullOrEmpty(sheetName))
                {
                    var info = this.Book.GetBookInfo();
                    this.workSheetName_ = info.ActiveSheetName;
                }
                else
                {
                    this.workSheetName_ = sheetName;
                }

                if (!this.EnableExcel())
                {
                    return result;
                }
                // The method only records the sheet name and reports whether Excel could be
                // enabled for it.
                result = true;
                return result;
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークシート(" + sheetName + ")をアクティブ中に例外（" +  ex.Message + "）が発生しました。", ex);
            }
        }

        /// <summary>
        /// ワークシートの作成
        /// </summary>
        /// <param name="sheetName">ワークシートの名前</param>
        /// <returns>作成したワークシートの名前</returns>
        public string CreateWorksheet(string sheetName)
        {
            try
            {
                // An empty name lets MeltaRio.Utilities.CreateDefaultSheet choose one, and its
                // result is returned. Otherwise the given name is created and returned unchanged.
                if (string.IsNullOrEmpty(sheetName))
                {
                    return MeltaRio.Utilities.CreateDefaultSheet(this.Book);
                }
                else
                {
                    this.Book.CreateSheet(sheetName);
                    return sheetName;
                }
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークシート(" + sheetName + ")を作成中に例外（" + ex.Message + "）が発生しました。", ex);
            }
        }

        /// <summary>
        /// アクティブなワークシートの名前の変更
        /// </summary>
        /// <param name="sheetName">新しいワークシートの名前。</param>
        /// <returns>True：成功、False：失敗。</returns>
        public bool RenameActiveWorksheet(string sheetName)
        {
            var result = false;

            // Read outside the try, so a missing book fails here without freeing Excel or wrapping
            // the error. A book with no sheets returns false.
            var info = this.Book.GetBookInfo();
            if (info.SheetNames.Count == 0)
                return result;
            try
            {
                this.Book.SetSheetName(info.ActiveSheetName, sheetName);
                // The stored sheet name follows the rename, so later GetData and SetData calls
                // target the renamed sheet.
                this.workSheetName_ = sheetName;
                result = true;
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークシートの名前(" + sheetName + ")を変更中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// 一つ目以外のシートの削除。
        /// </summary>
        /// <returns>True：成功、False：失敗。</returns>
        public bool DeleteWorksheetsExceptFirst()
        {
            var result = false;

            try
            {
                if (this.EnableExcel() == false)
                    return result;

                if (this.Book == null)
                    return result;

                var info = this.Book.GetBookInfo();
                if (info.SheetNames.Count > 1)
                {
                    // Starts at index 1, so the sheet at index 0 is kept. A book with one sheet is
                    // left unchanged and still returns true.
                    for (int i = 1; i < info.SheetNames.Count; ++i)
                        this.book_.DeleteSheet(info.SheetNames[i]);
                }
                result = true;
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("ワークシートの削除中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// EXCELからのデータ取得
        /// </summary>
        /// <param name="startRow">開始行番号</param>
        /// <param name="startCol">開始列番号</param>
        /// <returns>取得したデータ</returns>
        public object[,] GetData(int startRow, int startCol)
        {
            object[,] result = null;

            try
            {
                if (this.EnableExcel() == false)
                    return result;

                // The read starts at the given row and column of the current sheet, with -1 passed
                // for the other two range arguments. It returns null when Excel cannot be enabled.
                result = this.book_.GetValues(this.workSheetName_, new ACT.XlsBridge.CellRange(startRow, startCol, -1, -1), false);
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("EXCELからのデータ取得中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// EXCELへのデータ設定
        /// </summary>
        /// <param name="startRow">開始行番号</param>
        /// <param name="startCol">開始列番号</param>
        /// <param name="data">設定するデータ</param>
        /// <returns>True:成功 False:失敗</returns>
        public bool SetData(int startRow, int startCol, object[,] data)
        {
            var result = false;

            try
            {
                if (this.EnableExcel() == false)
                    return result;

                // Writing to a sheet that does not exist returns false. SetData needs a sheet name
                // that names an existing sheet.
                if (this.Book.GetBookInfo().SheetNames.ExistSameSheet(this.workSheetName_) == false)
                    return result;

                // The range at the start cell is cleared before writing, with the same -1
                // arguments as GetData. The result of SetValues is returned as the method's
                // result.
                this.Book.ClearValues(this.workSheetName_, new ACT.XlsBridge.CellRange(startRow, startCol, -1, -1));
                result = this.book_.SetValues(data, this.workSheetName_, new ACT.XlsBridge.CellRange(startRow, startCol), false);
            }
            catch (System.Exception ex)
            {
                this.FreeObject(FreeKind.Excel);
                throw new System.Exception("EXCELへデータ設定中に例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// 利用可能状態にもっていく（開始 + ファイルのオープン + シート名のチェック）
        /// </summary>
        /// <returns>True:利用可能 False:ワークシートが利用できない</returns>
        private bool EnableExcel()
        {
            // Brings the object to a usable state: Excel started, book at workbookPath_ open and
            // sheet checked. It returns true when no path is set, when no sheet name is set
            // (workbook only), or when the named sheet exists. It throws when the file or sheet is
            // missing, and every exception is wrapped again in the catch below.
            var result = false;

            try
            {
                // EXCELを"開始"
                this.StartExcel();

                // Same case-insensitive path comparison as OpenWorkbook: a book opened from
                // another path is closed before the current path is opened.
                if (this.Book != null)
                {
                    if (this.Book.GetBookInfo().FilePath.ToUpper() != this.workbookPath_.ToUpper())
                    {
                        this.CloseWorkbook();
                    }
                }
                if (this.Book == null)
                {
                    if (this.workbookPath_ != string.Empty)
                    {
                        if (!System.IO.File.Exists(this.workbookPath_))
                        {
                            throw new System.Exception("EXCELファイル（" + this.workbookPath_ + "）が存在しません。");
                        }
                        try
                        {
                            this.Book = this.Excel.OpenBook(this.workbookPath_);
                        }
                        catch (System.Exception ex)
                        {
                            this.FreeObject(FreeKind.Excel);
                            throw new System.Exception("EXCELファイル（" + this.workbookPath_ + "）のオープンに失敗しました。", ex);
                        }
                    }
                    else
                    {
                        return true;		// workbookPathが指定されてない
                    }
                }

                // ワークシートのチェック
                if (this.workSheetName_ != string.Empty)
                {
                    if (this.Book.GetBookInfo().SheetNames.ExistSameSheet(this.workSheetName_))
                    {
                        result = true;
                    }
                    else
                    {
                        // A missing sheet frees Excel and its book before throwing, so the next
                        // call starts over.
                        this.FreeObject(FreeKind.Excel);
                        throw new System.Exception("ワークシート（" + this.workSheetName_ + "）が存在しません。");
                    }
                }
                else
                {
                    return true;		// WorkbookOnlyモード
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("EnableExcelで例外（" + ex.Message + "）が発生しました。", ex);
            }

            return result;
        }

        /// <summary>
        /// 解放
        /// </summary>
        /// <param name="freeKind">Excel：Excel解放まで、Book:Book解放まで</param>
        private void FreeObject(FreeKind freeKind)
        {
            // Book owner解除
            if (freeKind >= FreeKind.Book && this.Book != null)
            {
                // A Book level free disposes only the book. For example, FreeObject(FreeKind.Book)
                // passes 1 >= 1 here but fails 1 >= 3 below, so Excel stays open. A dispose
                // failure is shown in a message box, not thrown, and the reference is always
                // cleared.
                try
                {
                    this.Book.Dispose();
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show(Msg.FreeBookError + System.Environment.NewLine + ex, "エラー", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    this.Book = null;
                }
            }

            // Excel owner解除
            if (freeKind >= FreeKind.Excel && this.Excel != null)
            {
                // Reached only for FreeKind.Excel. The Excel instance is disposed after the book,
                // and its reference is cleared even if Dispose throws.
                try
                {
                    this.Excel.Dispose();
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show(Msg.FreeExcelError + System.Environment.NewLine + ex, "エラー", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    this.Excel = null;
                }
            }
        }

        #region IDisposableメンバ

        /// <summary>
        /// オブジェクトの後始末
        /// </summary>
        public void Dispose()
        {
            // Frees the book and Excel. The finalizer is suppressed, since nothing is left for it
            // to release.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// デストラクタ。
        /// </summary>
        ~XLSLib()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// オブジェクトの後始末。
        /// </summary>
        /// <param name="disposing">True：managedリソースを解放</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing. This path uses the fields directly, not FreeObject, so no
            // message box is shown, and the book is disposed before Excel. The disposing argument
            // does not change what is released.
            if (this.disposed_) return;
            this.book_?.Dispose();
            this.book_ = null;
            this.excel_?.Dispose();
            this.excel_ = null;
            this.disposed_ = true;
        }

        #endregion
    }
}
