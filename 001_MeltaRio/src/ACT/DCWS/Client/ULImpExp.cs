/*
 * Loads a table of location rows from a CSV, tab-separated or Excel file into Field (one FieldInfo
 * per column) and Record (one UserLoc per data row). It can convert each row's longitude and
 * latitude between geodetic datums, and writes Field, Record and CalcInfos back out in the same
 * formats. The public properties act as shared configuration: StartRecord and StartField are
 * 1-based row and column offsets, TopHeader says the first row read holds column names, and the
 * *Index properties map columns to UserLoc's named values. Callers set these before PrivateImport
 * or PrivateExport, which choose the text or Excel path from Format. The xlsLib_ field holds a
 * single Excel session, replaced by CreateXlsLibObject and released by QuitExcel or Dispose.
 */
namespace ACT.DCWS.Client
{
    using System.Linq;

    using ACT.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using MeltaRio.Models;
    using MeltaRio;
    

    /// <summary>クラス。</summary>
    public class ULImpExp : IDisposable
    {
        #region private変数

        /// <summary>XlsLibクラス。</summary>
        private XLSLib xlsLib_;

        /// <summary>Disposedフラグ。</summary>
        private bool disposed_;
        #endregion

        #region プロパティ

        /// <summary>プロパティ。</summary>
        public string FilePath { get; set; }

        /// <summary>プロパティ。</summary>
        public string Name { get; set; }

        /// <summary>プロパティ。</summary>
        public string Worksheet { get; set; }

        /// <summary>プロパティ。</summary>
        public FileType Format { get; set; }

        /// <summary>プロパティ。</summary>
        public bool TopHeader { get; set; }

        /// <summary>プロパティ。</summary>
        public int StartRecord { get; set; }

        /// <summary>プロパティ。</summary>
        public int StartField { get; set; }

        /// <summary>プロパティ。</summary>
        public string Quote { get; set; }

        /// <summary>プロパティ。</summary>
        public int TagIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int LonIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int LatIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int NodeIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int AddressIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int ZIPCodeIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int AddressCodeIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int NewAddressIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int GeoLevelIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public int LoadIndex { get; set; }

        /// <summary>プロパティ。</summary>
        public List<FieldInfo> Field { get; set; }

        /// <summary>プロパティ。</summary>
        public List<UserLoc> Record { get; set; }

        /// <summary>プロパティ。</summary>
        public List<CalcInfo> CalcInfos { get; set; }

        /// <summary>プロパティ。</summary>
        public Datum ImportDatum { get; set; }
        #endregion


        #region Msgクラス

        /// <summary>定数クラス。</summary>
        private class Msg
        {
            /// <summary>定数。</summary>
            public const string ConvertDatumFailed = "測地系の変換に失敗しました。";

            /// <summary>定数。</summary>
            public const string CreateItrfObjectFailed = "（変換オブジェクト作成に失敗しました。）";

            /// <summary>定数。</summary>
            public const string BookReadOnly = "ブックが読み取り専用のため、保存できません。";
        }
        #endregion

        #region コンストラクタ・デストラクタ・Dispose

        /// <summary>コンストラクタ。</summary>
        public ULImpExp()
        {
            // Index properties start at -1, the value UserLoc treats as an unmapped column;
            // StartRecord and StartField start at 1, so no rows or columns are skipped. Format
            // None falls through to the tab-separated branch of PrivateImport and PrivateExport.
            try
            {
                // 各プロパティ初期化
                FilePath = string.Empty;
                Name = string.Empty;
                Format = FileType.None;
                TopHeader = false;
                StartRecord = 1;
                StartField = 1;
                Quote = string.Empty;
                TagIndex = -1;
                LonIndex = -1;
                LatIndex = -1;
                NodeIndex = -1;
                AddressIndex = -1;
                ZIPCodeIndex = -1;
                AddressCodeIndex = -1;
                NewAddressIndex = -1;
                GeoLevelIndex = -1;
                LoadIndex = -1;
                Field = new List<FieldInfo>();
                Record = new List<UserLoc>();
                CalcInfos = new List<CalcInfo>();
                ImportDatum = Datum.None;
            }
            catch (Exception ex)
            {
                // A failure here is only shown in a message box and not rethrown, so construction
                // still returns an object.
                System.Windows.MessageBox.Show(
                    string.Format(
                        "ULImpExpでエラーが発生しました。{0}{1}",
                        Environment.NewLine,
                        ex),
                        "エラー",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>Excelを終了する。</summary>
        public void QuitExcel()
        {
            // Setting xlsLib_ to null after disposal lets WorksheetNames, ExistsExcel and
            // CreateXlsLibObject tell that no session is open; calling this with no session does
            // nothing.
            if (xlsLib_ != null)
            {
                // Excelアプリケーションを終了
                xlsLib_.QuitExcel();

                // XlsLibのオブジェクトを解放
                xlsLib_.Dispose();
                xlsLib_ = null;
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ワークシート名一覧を取得する。
        /// </summary>
        /// <returns>ワークシート名一覧。</returns>
        public List<string> WorksheetNames()
        {
            // Stays null if any step below throws, because the catch only shows a message box, so
            // callers receive null instead of an exception.
            var worksheetList = default(List<string>);

            try
            {
                // XlsLibのオブジェクトがNULLの場合は新規に作成する
                if (xlsLib_ == null)
                {
                    // An existing session is reused, and its open workbook is closed before
                    // WorkbookPath is replaced, so the names are read for the file at FilePath.
                    xlsLib_ = new XLSLib();
                }

                // ワークブックを閉じる
                xlsLib_.CloseWorkbook();

                // ワークブックパスをセットする
                xlsLib_.WorkbookPath = FilePath;

                // ワークシート名一覧を取得する
                worksheetList = xlsLib_.GetSheetNames();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(
                    string.Format(
                        "WorksheetNamesでエラーが発生しました。{0}{1}",
                        Environment.NewLine,
                        ex),
                        "エラー",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
            }

            return worksheetList;
        }

        /// <summary>
        /// 測地系の変換を行う。
        /// </summary>
        /// <param name="parent">ウィンドウクラス。</param>
        /// <param name="nowDatum">現在の測地系。</param>
        /// <param name="newDatum">新しい測地系。</param>
        public void ConvertDatum(System.Windows.Window parent, Datum nowDatum, Datum newDatum)
        {
            // Exceptions thrown inside this try are caught by the catch below, logged a second
            // time and rethrown wrapped in a new exception whose message is
            // Msg.ConvertDatumFailed, so callers always see that message with the detail in
            // InnerException.
            try
            {
                // 測地系変換オブジェクトが不正な場合は、例外を発行する。
                if (Global.ItrfObj == IntPtr.Zero)
                {
                    Logger.Write(
                        LogEntryType.Error,
                        10000,
                        "測地系の変換に失敗しました。（変換オブジェクト作成に失敗しました。）");

                    throw new Exception("測地系の変換に失敗しました。（変換オブジェクト作成に失敗しました。）");
                }

                foreach (UserLoc rec in Record)
                {
                    // 座標がDoubleにキャストできる場合のみ実行
                    double x, y;
                    // Records whose Lon or Lat does not parse as a number, such as the empty
                    // strings of unmapped columns, are left unchanged and do not fail the
                    // conversion.
                    if (!double.TryParse(rec.Lon, out x) || !double.TryParse(rec.Lat, out y))
                    {
                        continue;
                    }

                    // 座標を測地系変換する
                    double lon, lat;
                    // A return of 0 is treated as failure. Records earlier in the list have
                    // already been overwritten, so a failure midway leaves Record partly
                    // converted.
                    int returnValue = (int)Utilities.ConvertDatum(
                        Global.ItrfObj, nowDatum, x, y, newDatum,
                        out lon, out lat);

                    // 値が返却されなかった場合は、ログを記入し、例外を発行する。
                    if (returnValue == 0)
                    {
                        string message = string.Format(
                            "{0}（経度={1}、緯度={2}の変換に失敗しました。）",
                            Msg.ConvertDatumFailed,
                            x,
                            y);

                        Logger.Write(
                            LogEntryType.Error,
                            10000,
                            message);

                        throw new Exception(message);
                    }

                    // レコードの経度、緯度を変換値に更新する
                    rec.Lon = lon.ToString("0.000000");
                    rec.Lat = lat.ToString("0.000000");
                }
            }
            catch (Exception ex)
            {
                Logger.Write(
                    LogEntryType.Error,
                    10000,
                    Msg.ConvertDatumFailed,
                    ex);

                throw new Exception(Msg.ConvertDatumFailed, ex);
            }
        }

        /// <summary>
        /// Excelの存在判定を行う。
        /// </summary>
        /// <returns>Excelの存在判定。</returns>
        public bool ExistsExcel()
        {
            // Reuses the open session when there is one; otherwise a temporary XLSLib is made only
            // for the check and disposed at the end of the using block, so no session is kept.
            double version;

            // 判定
            if (xlsLib_ != null)
            {
                return xlsLib_.ExcelExists(out version);
            }
            else
            {
                using (XLSLib xlsLib = new XLSLib())
                {
                    return xlsLib.ExcelExists(out version);
                }
            }
        }

        /// <summary>
        /// プレビューインポート。
        /// </summary>
        /// <param name="a_parent">ウィンドウクラス。</param>
        public void ImportPreview( System.Windows.Window a_parent )
        {
            // 共通インポート処理
            PrivateImport(a_parent, Datum.None);
        }

        /// <summary>
        /// インポート（共通処理）。
        /// </summary>
        /// <param name="parent">ウィンドウクラス。</param>
        /// <param name="newDatum">新しい測地系。</param>
        protected void PrivateImport(System.Windows.Window parent, Datum newDatum)
        {
            // レコードをクリアする
            Field.Clear();
            // Both lists are emptied first, so after a failed import they are empty or partly
            // filled and hold nothing from an earlier file.
            Record.Clear();

            // ファイル形式により、インポート処理を行う
            if (Format == FileType.Xls || Format == FileType.Xlsx)
            {
                // Excelの存在判定
                if (ExistsExcel() == false)
                {
                    // Excel availability is checked before ImportXlsFile opens a session; any
                    // Format other than Xls, Xlsx or Csv, including None, is read as tab-separated
                    // text.
                    throw new Exception(ErrorMessage.Get(ErrorCode.NotExistExcel));
                }

                // Excelからインポートを行う
                ImportXlsFile();
            }
            else if (Format == FileType.Csv)
            {
                // CSVからインポートを行う
                ImportTextFile(",");
            }
            else
            {
                // タブ区切りとTABからインポートを行う
                ImportTextFile("\t");
            }

            // インポートファイルの測地系から変換する測地系を指定し変換を行う
            if (newDatum != Datum.None && ImportDatum != newDatum)
            {
                // Conversion runs only when a target datum is given and differs from ImportDatum;
                // ImportPreview passes Datum.None, so a preview keeps the coordinates exactly as
                // read.
                ConvertDatum(parent, ImportDatum, newDatum);
            }
        }

        /// <summary>
        /// エクスポート（共通処理）。
        /// </summary>
        protected void PrivateExport()
        {
            // ファイル形式により、エクスポート処理を行う
            if (Format == FileType.Xls || Format == FileType.Xlsx)
            {
                // Excelの存在判定
                if (ExistsExcel() == false)
                {
                    // Same format dispatch as PrivateImport: only Xls and Xlsx go through Excel,
                    // Csv uses commas and every other Format uses tabs. No datum conversion
                    // happens on export.
                    throw new Exception(ErrorMessage.Get(ErrorCode.NotExistExcel));
                }

                // Excelにエクスポートを行う
                ExportXlsFile();
            }
            else if (Format == FileType.Csv)
            {
                // CSVにエクスポートを行う
                ExportTextFile(",");
            }
            else
            {
                // タブ区切りとTABにエクスポートを行う
                ExportTextFile("\t");
            }
        }
        #endregion

        #region 共通

        /// <summary>
        /// XlsLibのオブジェクトを生成する。
        /// </summary>
        /// <param name="filePath">ファイルパス。</param>
        private void CreateXlsLibObject(string filePath = null)
        {
            // 既存のオブジェクトを解放する
            if (xlsLib_ != null)
            {
                // Any open session is quit and released first, so only one XLSLib instance is held
                // at a time.
                QuitExcel();
            }

            // XlsLibクラスのオブジェクトをインスタンス化
            xlsLib_ = null;

            if (filePath != null)
            {
                // ImportXlsFile passes FilePath here; ExportXlsFile calls without a path and sets
                // WorkbookPath itself afterwards.
                xlsLib_ = new XLSLib(filePath);
            }
            else
            {
                xlsLib_ = new XLSLib();
            }
        }

        /// <summary>
        /// トークンを修正する。
        /// </summary>
        /// <param name="tokens">トークン。</param>
        /// <param name="quote">クオート。</param>
        /// <param name="separator">区切り文字。</param>
        private void CorrectToken(ref string[] tokens, string quote, string separator)
        {
            // 修正（ダブルクオート内にダブルクオートがある場合）
            bool merged = false;
            // Rejoins a quoted field that splitting on the separator broke apart. Scanning
            // backwards from the second-to-last token, a token that starts with the quote but does
            // not end with it is joined to the next token with the separator put back; the later
            // tokens shift left and the array shrinks by one. Example with quote ' and separator
            // comma: tokens 'a / b / c' become 'a,b / c' in this pass and 'a,b,c' after the
            // recursive call below.
            for (int i = tokens.Length - 2; i >= 0; i--)
            {
                // With an empty quote every token both starts and ends with it, so nothing is
                // merged and the tokens stay as split.
                if (!string.IsNullOrEmpty(tokens[i]) && tokens[i].StartsWith(quote) && !tokens[i].EndsWith(quote))
                {
                    tokens[i] = tokens[i] + separator + tokens[i + 1];
                    merged = true;
                    for (int j = i + 1; j <= tokens.Length - 2; j++)
                    {
                        tokens[j] = tokens[j + 1];
                    }

                    // Only positions after i shift, so the remaining backward scan over lower
                    // indices stays valid after the resize.
                    System.Array.Resize(ref tokens, tokens.Length - 1);
                }
            }

            // 修正再帰判定
            foreach (string value in tokens)
            {
                // One backward pass joins an open token with only one neighbour, so recursion
                // repeats while, after a merge, some token at least two quote lengths long is
                // still open.
                if (merged && value.Length >= quote.Length * 2 && value.StartsWith(quote) && !value.EndsWith(quote))
                {
                    // Recursion stops when the open token contains the quote again after its first
                    // occurrence.
                    if (value.IndexOf(quote, quote.Length) > 0)
                    {
                        break;
                    }

                    CorrectToken(ref tokens, quote, separator);
                    break;
                }
            }
        }

        /// <summary>
        /// クオートの取得。
        /// </summary>
        /// <returns>クオート。</returns>
        private string GetQuote()
        {
            // An empty Quote defaults to the double quote; only a double or single quote is
            // accepted, and any other setting yields an empty string, which turns off merging in
            // CorrectToken and makes EncloseQuote add nothing.
            if (string.IsNullOrEmpty(this.Quote))
            {
                return "\"";
            }
            else if (this.Quote.Equals("\"") || this.Quote.Equals("'"))
            {
                return this.Quote;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region テキストファイルインポート

        /// <summary>
        /// テキストファイルをインポートする。
        /// </summary>
        /// <param name="separator">区切り文字。</param>
        private void ImportTextFile(string separator)
        {
            // 文字列全体を取得する
            string stringAll;
            // The whole file is read at once in code page 932 (Shift_JIS); ExportTextFile writes
            // with the same encoding.
            using (StreamReader reader = new StreamReader(this.FilePath, System.Text.Encoding.GetEncoding(932)))
            {
                stringAll = reader.ReadToEnd();
            }

            // 改行文字で区切る
            string[] oneLine = StringUtility.Split(stringAll, "\r\n");

            // フィールド最大値を取得する
            int maxField = 0;
            // First pass: the widest row from StartRecord onward sets the column count, measured
            // after dropping StartField - 1 leading tokens. Example: StartField 2 and a row of 5
            // tokens gives 4. Rows narrower than StartField give zero or less and never raise
            // maxField above its starting 0.
            for (int i = this.StartRecord - 1; i <= oneLine.Length - 1; i++)
            {
                string[] oneField = StringUtility.Split(oneLine[i], separator);

                // ダブルクオートの連続があった場合には、トークンを修正する
                string quote = this.GetQuote();
                // Width is measured after quoted fields are rejoined, so separators inside quotes
                // do not widen the table.
                CorrectToken(ref oneField, quote, separator);

                if (oneField.Length - this.StartField + 1 > maxField)
                {
                    maxField = oneField.Length - this.StartField + 1;
                }
            }

            // フィールドインデックスをセットする
            this.SetFieldIndex(ref maxField);

            // フィールドを初期化する
            this.Field.Clear();
            // Field is rebuilt with exactly maxField entries after SetFieldIndex may have widened
            // it to reach every mapped or appended column, so the Field lookups below by column
            // position stay within the list.
            for (int i = 0; i <= maxField - 1; i++)
            {
                this.Field.Add(new FieldInfo());
            }

            // 先頭行ヘッダのとき
            if (this.TopHeader)
            {
                // ヘッダ行を取得する
                string[] fieldName = StringUtility.Split(oneLine[this.StartRecord - 1], separator);

                // ダブルクオートの連続があった場合には、トークンを修正する
                string quote = this.GetQuote();
                this.CorrectToken(ref fieldName, quote, separator);

                // フィールド名として取得する
                for (int j = this.StartField - 1; j <= fieldName.Length - 1; j++)
                {
                    // The header is the first row read, at StartRecord - 1; its tokens from
                    // StartField onward name the columns, with enclosing quotes removed.
                    if (StringUtility.IsQuoted(fieldName[j], quote))
                    {
                        fieldName[j] = StringUtility.TrimQuotes(fieldName[j], quote);
                    }

                    // Token j maps to column j - StartField + 1; with StartField 3, token 2 names
                    // Field[0].
                    this.Field[j - this.StartField + 1].Name = fieldName[j];
                }
            }

            // 不十分なフィールド名を補完する
            this.SetFieldName(maxField);

            // レコードを取得する
            for (int i = 0; i <= oneLine.Length - 1; i++)
            {
                // LFを除去する
                oneLine[i] = oneLine[i].Replace("\n", string.Empty);

                // 読み込む開始行の前の場合は、読み込まない
                if (i < this.StartRecord - 1)
                {
                    // Lines above StartRecord are skipped. LF has already been stripped from every
                    // line, so a line holding only a stray LF counts as empty below.
                    continue;
                }

                // 当該行を区切り文字で切り出す
                string[] oneField = StringUtility.Split(oneLine[i], separator);

                // ダブルクオートの連続があった場合には、トークンを修正する
                string quote = this.GetQuote();
                this.CorrectToken(ref oneField, quote, separator);

                // ヘッダ行の場合は、次の行へ移行する
                if (this.TopHeader && i == this.StartRecord - 1)
                {
                    // When TopHeader is set, the header line, already used for names, yields no
                    // record.
                    continue;
                }

                // 空のレコードの場合は、次の行へ移行する
                // （※List.Add()実行後の処理で、末尾のレコードが空になるのを防ぐため。）
                if (oneLine[i] == string.Empty && i == oneLine.Length - 1)
                {
                    // Only the final line is skipped when empty, which is the piece left after a
                    // trailing CRLF; empty lines elsewhere still become records holding only the
                    // empty strings UserLoc sets for mapped columns.
                    continue;
                }

                // 各フィールドを取得する
                UserLoc rec = new UserLoc(
                    this.TagIndex,
                    this.LonIndex,
                    this.LatIndex,
                    this.NodeIndex,
                    this.AddressIndex,
                    this.ZIPCodeIndex,
                    this.AddressCodeIndex,
                    this.NewAddressIndex,
                    this.GeoLevelIndex,
                    this.LoadIndex);
                for (int j = this.StartField - 1; j <= oneField.Length - 1; j++)
                {
                    if (StringUtility.IsQuoted(oneField[j], quote))
                    {
                        oneField[j] = StringUtility.TrimQuotes(oneField[j], quote);
                        // A column is marked quoted once any of its values was quoted;
                        // CreateExportString reads this flag to quote the whole column again on
                        // export.
                        this.Field[j - this.StartField + 1].Quote = true;
                    }

                    // Values go into the record slot for their column; a column beyond UserLoc's
                    // 255 slots makes the indexer throw IndexOutOfRangeException.
                    rec[j - this.StartField + 1] = oneField[j];
                }

                this.Record.Add(rec);
            }
        }
        #endregion

        #region Excelファイルインポート

        /// <summary>
        /// Excelファイルをインポートする。
        /// </summary>
        private void ImportXlsFile()
        {
            // XlsLibのオブジェクトを作成する
            this.CreateXlsLibObject(this.FilePath);
            // Creating the object with FilePath quits any earlier Excel session first; the sheet
            // named by Worksheet is activated before its data is read.
            this.xlsLib_.ActiveWorksheet(this.Worksheet);

            // シートの情報をすべて取得する
            object[,] cells = this.xlsLib_.GetData(1, 1);

            string quote = this.GetQuote();

            // フィールド最大値を取得する
            int maxField = cells.GetLength(1) - this.StartField + 1;

            // フィールドインデックスをセットする
            this.SetFieldIndex(ref maxField);

            // フィールドを初期化する
            this.Field.Clear();
            // The code indexes cells from 0 in both dimensions, with StartRecord - 1 and
            // StartField - 1 as the first row and column used, as in the text import; the width is
            // the returned column count minus the skipped leading columns.
            for (int i = 0; i <= maxField - 1; i++)
            {
                this.Field.Add(new FieldInfo());
            }

            // 先頭行ヘッダのとき
            if (this.TopHeader)
            {
                // ヘッダ行の値をフィールド名とする
                for (int j = this.StartField - 1; j <= cells.GetLength(1) - 1; j++)
                {
                    // Empty cells come back as null and give an empty name, which SetFieldName
                    // later replaces.
                    string name = cells[StartRecord - 1, j] != null
                        ? cells[StartRecord - 1, j].ToString()
                        : string.Empty;
                    if (StringUtility.IsQuoted(name, quote))
                    {
                        name = StringUtility.TrimQuotes(name, quote);
                    }

                    this.Field[j - this.StartField + 1].Name = name;
                }
            }

            // 不十分なフィールド名を補完する
            this.SetFieldName(maxField);

            // レコードを取得する
            for (int i = 0; i <= cells.GetLength(0) - 1; i++)
            {
                // 読み取る開始行の前の場合は、読み込まない
                if (i < this.StartRecord - 1)
                {
                    continue;
                }

                // ヘッダ行の場合は、次の行へ移行する
                if (this.TopHeader && i == this.StartRecord - 1)
                {
                    continue;
                }

                // 各フィールドを取得する
                UserLoc rec = new UserLoc(
                    this.TagIndex,
                    this.LonIndex,
                    this.LatIndex,
                    this.NodeIndex,
                    this.AddressIndex,
                    this.ZIPCodeIndex,
                    this.AddressCodeIndex,
                    this.NewAddressIndex,
                    this.GeoLevelIndex,
                    this.LoadIndex);
                for (int j = this.StartField - 1; j <= cells.GetLength(1) - 1; j++)
                {
                    // Every row from StartRecord to the end of the returned range becomes a
                    // record, blank rows included, since there is no trailing-empty check here;
                    // null cells are stored as empty strings.
                    string value = cells[i, j] != null ? cells[i, j].ToString() : string.Empty;
                    if (StringUtility.IsQuoted(value, quote))
                    {
                        value = StringUtility.TrimQuotes(value, quote);
                        // Same per-column quote flag as the text import: once set, it stays set
                        // for that column.
                        this.Field[j - this.StartField + 1].Quote = true;
                    }

                    rec[j - this.StartField + 1] = value;
                }

                this.Record.Add(rec);
            }
        }
        #endregion

        #region フィールド名等

        /// <summary>
        /// フィールドインデックスをセットする。
        /// </summary>
        /// <param name="maxField">取得できた最大のフィールド数。</param>
        private void SetFieldIndex(ref int maxField)
        {
            // Widens maxField so every mapped column fits, and gives each index set to -2 a new
            // column after the current last one. Checks run in a fixed order, Tag, Lon, Lat, Node,
            // Address, ZIPCode, AddressCode, NewAddress, Load, GeoLevel, which decides the order
            // of appended columns. Example: maxField 5 with LonIndex -2 and LatIndex -2 gives
            // LonIndex 5, LatIndex 6 and maxField 7. The properties themselves are rewritten, so a
            // later import on the same object sees the assigned numbers instead of -2.
            if (this.TagIndex > maxField - 1)
            {
                // TagIndex has no -2 branch; it can only widen the table.
                maxField = this.TagIndex + 1;
            }

            if (this.LonIndex > maxField - 1)
            {
                maxField = this.LonIndex + 1;
            }
            else if (this.LonIndex == -2)
            {
                // The new column takes the current count as its index, then the count grows by
                // one.
                this.LonIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.LatIndex > maxField - 1)
            {
                maxField = this.LatIndex + 1;
            }
            else if (this.LatIndex == -2)
            {
                this.LatIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.NodeIndex > maxField - 1)
            {
                maxField = this.NodeIndex + 1;
            }
            else if (this.NodeIndex == -2)
            {
                this.NodeIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.AddressIndex > maxField - 1)
            {
                maxField = this.AddressIndex + 1;
            }
            else if (this.AddressIndex == -2)
            {
                this.AddressIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.ZIPCodeIndex > maxField - 1)
            {
                maxField = this.ZIPCodeIndex + 1;
            }
            else if (this.ZIPCodeIndex == -2)
            {
                this.ZIPCodeIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.AddressCodeIndex > maxField - 1)
            {
                maxField = this.AddressCodeIndex + 1;
            }
            else if (this.AddressCodeIndex == -2)
            {
                this.AddressCodeIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.NewAddressIndex > maxField - 1)
            {
                maxField = this.NewAddressIndex + 1;
            }
            else if (this.NewAddressIndex == -2)
            {
                this.NewAddressIndex = maxField;
                maxField = maxField + 1;
            }

            if (this.LoadIndex > maxField - 1)
            {
                maxField = this.LoadIndex + 1;
            }
            else if (this.LoadIndex == -2)
            {
                this.LoadIndex = maxField;
                maxField = maxField + 1;
            }

            // GeoLevel is checked last, so when both Load and GeoLevel are -2 the Load column
            // comes first.
            if (this.GeoLevelIndex > maxField - 1)
            {
                maxField = this.GeoLevelIndex + 1;
            }
            else if (this.GeoLevelIndex == -2)
            {
                this.GeoLevelIndex = maxField;
                maxField = maxField + 1;
            }
        }

        /// <summary>
        /// フィールド名をセットする。
        /// </summary>
        /// <param name="maxField">UserLoc、Calcの項目数。</param>
        private void SetFieldName(int maxField)
        {
            // Names each column that is still unnamed after the header step; a column matched by
            // several indices takes the label of the first match in this chain.
            for (int i = 0; i <= maxField - 1; i++)
            {
                if (Field[i].Name == string.Empty)
                {
                    if (i == TagIndex)
                    {
                        Field[i].Name = "名称";
                    }
                    else if (i == LonIndex)
                    {
                        Field[i].Name = "経度";
                    }
                    else if (i == LatIndex)
                    {
                        Field[i].Name = "緯度";
                    }
                    else if (i == NodeIndex)
                    {
                        Field[i].Name = "ノード";
                    }
                    else if (i == AddressIndex)
                    {
                        Field[i].Name = "住所";
                    }
                    else if (i == ZIPCodeIndex)
                    {
                        Field[i].Name = "郵便番号";
                    }
                    else if (i == AddressCodeIndex)
                    {
                        Field[i].Name = "住所コード";
                    }
                    else if (i == NewAddressIndex)
                    {
                        Field[i].Name = "解析住所";
                    }
                    else if (i == GeoLevelIndex)
                    {
                        Field[i].Name = "経緯度検索レベル";
                    }
                    else if (i == LoadIndex)
                    {
                        Field[i].Name = "荷量";
                    }
                    else
                    {
                        // Unmapped columns are named from their zero-based position, for example
                        // Field3 for the fourth column.
                        Field[i].Name = "Field" + i.ToString();
                    }
                }
            }
        }
        #endregion

        #region テキストファイルエクスポート

        /// <summary>
        /// テキストファイルをエクスポートする。
        /// </summary>
        /// <param name="separator">区切り文字。</param>
        private void ExportTextFile(string separator)
        {
            // エクスポート文字列作成
            System.Text.StringBuilder str = CreateExportString(separator);

            // エクスポート
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(FilePath, false, System.Text.Encoding.GetEncoding(932)))
            {
                // The file is overwritten, not appended to, in code page 932.
                writer.Write(str);
            }
        }
        #endregion

        #region Excelファイルエクスポート

        /// <summary>
        /// Excelファイルをエクスポートする。
        /// </summary>
        private void ExportXlsFile()
        {
            // エクスポート値作成
            object[,] values = CreateExportValues();

            // XlsLibのオブジェクトを作成する
            CreateXlsLibObject();

            // ファイルが未存在の場合は、作成を行う、また、ブック作成直後に、sheet1以外の不要なシートの削除を行う
            bool isCreateBook = !File.Exists(FilePath);
            // A missing file is created with only its first sheet kept, and that sheet is renamed
            // to Worksheet when one is given. For an existing book, an empty Worksheet or a name
            // that does not exist makes CreateWorksheet add a sheet, and Worksheet is updated to
            // the name it returns. The values are then written starting at (1, 1) and the book is
            // saved.
            if (isCreateBook)
            {
                // ブックを作成
                xlsLib_.CreateWorkbook(FilePath);

                // デフォルトのシート1を除き削除する
                xlsLib_.DeleteWorksheetsExceptFirst();
            }

            // ワークブックパスをセットする。
            xlsLib_.WorkbookPath = FilePath;

            // ワークシート名を一旦空にしてから、ワークブックを開く
            xlsLib_.WorksheetName = string.Empty;
            // WorksheetName is reset to empty before OpenWorkbook, and the target sheet is chosen
            // afterwards from Worksheet.
            xlsLib_.OpenWorkbook();

            // ブックが読み取り専用の場合
            if (xlsLib_.IsBookReadOnly())
            {
                // A read-only book stops the export with Msg.BookReadOnly before any sheet is
                // created or data written.
                throw new Exception(Msg.BookReadOnly);
            }

            // ワーク―シート名の処理
            if (isCreateBook)
            {
                // 新規ブック生成の場合のワークシート名指定
                if (!string.IsNullOrEmpty(Worksheet))
                {
                    // 作成直後のシートを指定シート名に変更
                    xlsLib_.RenameActiveWorksheet(Worksheet);
                }
            }
            else if (string.IsNullOrEmpty(Worksheet))
            {
                // 既存ブックの場合
                // ワークシートが指定されていない場合は新規にシートを作成する。
                Worksheet = xlsLib_.CreateWorksheet(null);
            }
            else if (!xlsLib_.WorksheetExists(Worksheet))
            {
                // 指定のワークシートが存在しない場合は新規作成する。
                Worksheet = xlsLib_.CreateWorksheet(Worksheet);
            }

            // アクティブにする
            xlsLib_.ActiveWorksheet(Worksheet);

            // エクスポート
            xlsLib_.SetData(1, 1, values);

            // 保存
            xlsLib_.SaveWorkbook();
        }
        #endregion

        #region エクスポート共通

        /// <summary>
        /// エクスポートする文字列を作成する。
        /// </summary>
        /// <param name="separator">区切り文字。</param>
        /// <returns>エクスポート用の文字列。</returns>
        private StringBuilder CreateExportString(string separator)
        {
            // Builds the text in this order: CalcInfos rows, then the header when TopHeader is
            // set, then one line per record, with lines joined by CRLF.
            StringBuilder str = new StringBuilder();
            string quote = this.GetQuote();

            for (int i = 0; i <= this.CalcInfos.Count - 1; i++)
            {
                // Each CalcInfo becomes a name and value pair, both always quoted. These lines get
                // no StartField padding, while CreateExportValues does pad them.
                string oneLine = this.EncloseQuote(CalcInfos[i].Name, quote, separator, true) + separator + this.EncloseQuote(CalcInfos[i].Value, quote, separator, true);

                // The count argument is StartRecord - 1 before the first line and 1 afterwards,
                // the same leading offset CreateExportValues builds with empty rows; StartField -
                // 1 is used the same way for separators within a line.
                StringUtility.Append(str, "\r\n", !StringUtility.IsEmpty(str) ? 1 : this.StartRecord - 1);
                str.Append(oneLine);
            }

            if (this.TopHeader)
            {
                StringBuilder topLine = new StringBuilder();
                for (int i = 0; i <= this.Field.Count - 1; i++)
                {
                    StringUtility.Append(topLine, separator, !StringUtility.IsEmpty(topLine) ? 1 : this.StartField - 1);
                    // Header names are always quoted, whatever their column's quote flag.
                    topLine.Append(this.EncloseQuote(this.Field[i].Name, quote, separator, true));
                }

                StringUtility.Append(str, "\r\n", !StringUtility.IsEmpty(str) ? 1 : this.StartRecord - 1);
                str.Append(topLine);
            }

            for (int i = 0; i <= this.Record.Count - 1; i++)
            {
                StringBuilder oneLine = new StringBuilder();
                // Record[i].Count() is the highest non-null slot plus one, and each position j is
                // looked up in Field, so Field must have at least that many entries, as it does
                // after an import.
                for (int j = 0; j <= this.Record[i].Count() - 1; j++)
                {
                    string value = this.Record[i][j];
                    // Record values are quoted only when their column was quoted on import or the
                    // value itself contains the quote, the separator or CRLF.
                    value = this.EncloseQuote(value, quote, separator, this.Field[j].Quote);

                    StringUtility.Append(oneLine, separator, !StringUtility.IsEmpty(oneLine) ? 1 : this.StartField - 1);
                    oneLine.Append(value);
                }

                StringUtility.Append(str, "\r\n", !StringUtility.IsEmpty(str) ? 1 : this.StartRecord - 1);
                str.Append(oneLine);
            }

            return str;
        }

        /// <summary>
        /// エクスポートするValuesを作成する。
        /// </summary>
        /// <returns>エクスポート用のValues。</returns>
        private object[,] CreateExportValues()
        {
            // 空文字の転置可能なList作成
            List<List<string>> lists = new List<List<string>>();

            // 行頭の空白
            int nullStart = this.StartField - 1;

            // 空行分
            int nullRowMax = this.StartRecord - 1;
            // StartRecord - 1 empty rows come first; having no cells, they stay all null in the
            // result array.
            for (int i = 0; i < nullRowMax; i++)
            {
                lists.Add(new List<string>());
            }

            // CalsInfos処理
            // ・その際は、CalcInfos.Name, .Valueのフィールドが末端に来るようにした。
            for (int i = 0; i <= this.CalcInfos.Count - 1; i++)
            {
                List<String> line = new List<string>();
                for (int j = 0; j < nullStart; j++)
                {
                    // StartField - 1 null cells shift each row right, CalcInfo rows included.
                    line.Add(null);
                }

                line.Add(this.CalcInfos[i].Name);
                line.Add(this.CalcInfos[i].Value);

                lists.Add(line);
            }

            // ヘッダー行の処理
            if (this.TopHeader)
            {
                List<string> topLine = new List<string>();
                for (int i = 0; i < nullStart; i++)
                {
                    topLine.Add(null);
                }

                for (int i = 0; i <= this.Field.Count - 1; i++)
                {
                    topLine.Add(this.Field[i].Name);
                }

                lists.Add(topLine);
            }

            // 通常のレコード分
            for (int i = 0; i <= this.Record.Count - 1; i++)
            {
                List<string> oneLine = new List<string>();
                for (int j = 0; j < nullStart; j++)
                {
                    oneLine.Add(null);
                }

                for (int j = 0; j <= this.Record[i].Count() - 1; j++)
                {
                    string value = this.Record[i][j];
                    oneLine.Add(value);
                }

                lists.Add(oneLine);
            }

            // The result is rectangular and as wide as the longest row. Enumerable.Max throws
            // InvalidOperationException on an empty sequence, which here happens only when
            // StartRecord is 1 and there are no CalcInfos, no header and no records.
            int maxCols = lists.Max(x => x.Count);
            int maxRows = lists.Count;
            object[,] resultArray = new object[maxRows, maxCols];
            for (int i = 0; i < maxRows; i++)
            {
                for (int j = 0; j < lists[i].Count; j++)
                {
                    // Cells past the end of a shorter row remain null. Example: StartRecord 2,
                    // StartField 3 and one record of 2 values give a 2 by 4 array whose first row
                    // and first two columns are null.
                    resultArray[i, j] = lists[i][j];
                }
            }

            return resultArray;
        }

        /// <summary>
        /// クオート付与。
        /// </summary>
        /// <param name="str">文字列。</param>
        /// <param name="quote">クオート。</param>
        /// <param name="separator">区切り文字。</param>
        /// <param name="defaultEnclose">クオートで囲める場合は囲む（通常は囲む）。</param>
        /// <returns>クオート付与後の文字列。</returns>
        private string EncloseQuote(string str, string quote, string separator, bool defaultEnclose)
        {
            // Returns str unchanged unless it must be wrapped. Embedded quotes are doubled and
            // force wrapping, as do the separator or CRLF inside the value, or defaultEnclose.
            // Example with a double quote: a"b becomes "a""b".
            string value = str;
            bool enclose = false;

            if (value != null)
            {
                // 任意のクオートが入ってる場合はクオートを重複させる
                if (!string.IsNullOrEmpty(quote) && value.IndexOf(quote) >= 0)
                {
                    value = value.Replace(quote, quote + quote);
                    enclose = true;
                }

                // 指定の区切り文字を含む場合は囲む
                if (!string.IsNullOrEmpty(separator) && value.IndexOf(separator) >= 0)
                {
                    enclose = true;
                }

                // 改行記号が入っている場合は囲む
                if (value.IndexOf("\r\n") >= 0)
                {
                    enclose = true;
                }
            }

            // デフォルトで囲む場合は囲む
            if (defaultEnclose)
            {
                enclose = true;
            }

            // 必要により囲む
            if (enclose)
            {
                // A null str with defaultEnclose set becomes two quotes, since concatenation
                // treats null as empty; with an empty quote nothing is added.
                value = quote + value + quote;
            }

            return value;
        }
        #endregion

        #region IDisposable メンバ

        /// <summary>オブジェクト破棄。</summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose(true) has already quit Excel.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>デストラクタ。</summary>
        ~ULImpExp()
        {
            // Runs only when Dispose was never called.
            this.Dispose(false);
        }

        /// <summary>
        /// オブジェクトの破棄。
        /// </summary>
        /// <param name="disposing">Disposingメソッドからアクセス。</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed_ flag makes repeated calls do nothing.
            if (this.disposed_)
            {
                return;
            }

            if (this.xlsLib_ != null)
            {
                // Excel is quit on both the Dispose and finalizer paths.
                this.QuitExcel();
            }

            this.disposed_ = true;
        }
        #endregion
    }
}
