/*
 * Wraps one Excel workbook and moves its data to and from plain objects. GetBookInfo reads the
 * path, the worksheet names, eight built-in document properties, the read-only and saved flags and
 * the active sheet name into a BookInfo, while SetBookProperties writes the non-null fields of a
 * BookProperties back. Other members forward saving, printing and simple property reads to the COM
 * object, and every intermediate wrapper made for a read or write is disposed in a using block.
 * Disposing the workbook first reports it to the Workbooks collection captured at creation, and
 * only then disposes the underlying COM object.
 */
using System;
using System.Reflection;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Workbook オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Workbook : ComObjectContainer
    {
        /// <summary>
        /// Set by Create and used only in Dispose, to report this workbook back to the collection
        /// that created it.
        /// </summary>
        private Workbooks books_;

        /// <summary>
        /// Excelブックを生成します。
        /// </summary>
        /// <param name="comObject">Excelブックを表すCOMオブジェクト。</param>
        /// <returns>Excelブック。</returns>
        public static Workbook Create(ComObject comObject, Workbooks books)
        {
            try
            {
                // books_ is assigned by the object initializer after the private constructor runs;
                // if construction throws, the initializer never runs and comObject is disposed
                // here instead.
                return new Workbook(comObject) { books_ = books };
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Excelブック情報を取得します。
        /// </summary>
        /// <returns>Excelブック情報。</returns>
        public BookInfo GetBookInfo()
        {
            string path = GetFullName();
            string[] sheetNames;
            // The Worksheets wrapper lives only long enough to copy the names out, so no COM
            // reference to it stays open after this block.
            using (Worksheets sheets = GetWorksheets())
            {
                sheetNames = sheets.GetSheetNames();
            }
            var bookProperties = new BookProperties();
            // All eight properties are fetched by their built-in key names and disposed together
            // when the nested using blocks end, even if one GetValue throws.
            using (BuiltinDocumentProperties properties = GetBuiltinDocumentProperties())
            {
                using (DocumentProperty title = properties.GetItem("Title"))
                using (DocumentProperty subject = properties.GetItem("Subject"))
                using (DocumentProperty author = properties.GetItem("Author"))
                using (DocumentProperty manager = properties.GetItem("Manager"))
                using (DocumentProperty company = properties.GetItem("Company"))
                using (DocumentProperty category = properties.GetItem("Category"))
                using (DocumentProperty keywords = properties.GetItem("Keywords"))
                using (DocumentProperty comments = properties.GetItem("Comments"))
                {
                    // A property whose value is not a string comes back as null through the as
                    // cast in DocumentProperty.GetValue.
                    bookProperties.Title = title.GetValue();
                    bookProperties.Subject = subject.GetValue();
                    bookProperties.Author = author.GetValue();
                    bookProperties.Manager = manager.GetValue();
                    bookProperties.Company = company.GetValue();
                    bookProperties.Category = category.GetValue();
                    bookProperties.Keywords = keywords.GetValue();
                    bookProperties.Comments = comments.GetValue();
                }
            }

            bool isReadOnly = GetReadOnly();
            bool isSaved = GetSaved();

            string activeSheet = null;
            // The active sheet is queried only when the book has at least one worksheet; with zero
            // worksheets, activeSheet stays null.
            if (sheetNames.Length != 0)
            {
                using (Worksheet sheets = GetActiveSheet())
                {
                    activeSheet = sheets.GetName();
                }
            }
            // Arguments are positional, so this order must follow the BookInfo constructor, with
            // the active sheet name placed before the saved flag.
            return new BookInfo(
                path,
                sheetNames,
                bookProperties,
                isReadOnly,
                activeSheet,
                isSaved);
        }

        /// <summary>
        /// ワークブックの内蔵文書のプロパティを設定します。
        /// </summary>
        /// <param name="bookProperties">Excelブックの情報。</param>
        /// <returns>操作の実行結果。</returns>
        public bool SetBookProperties(BookProperties bookProperties)
        {
            // A null argument is rejected before any COM object is fetched.
            if (bookProperties == null)
            {
                throw new ArgumentNullException("bookProperties");
            }

            // All eight property wrappers are fetched even when only a few fields are set, and
            // each is released when its block ends.
            using (BuiltinDocumentProperties properties = GetBuiltinDocumentProperties())
            {
                using (DocumentProperty title = properties.GetItem("Title"))
                using (DocumentProperty subject = properties.GetItem("Subject"))
                using (DocumentProperty author = properties.GetItem("Author"))
                using (DocumentProperty manager = properties.GetItem("Manager"))
                using (DocumentProperty company = properties.GetItem("Company"))
                using (DocumentProperty category = properties.GetItem("Category"))
                using (DocumentProperty keywords = properties.GetItem("Keywords"))
                using (DocumentProperty comments = properties.GetItem("Comments"))
                {
                    // A null field leaves the existing property untouched, while an empty string
                    // is written and so clears it; for example, Title = null keeps the old title.
                    if (bookProperties.Title != null)
                    {
                        title.SetValue(bookProperties.Title);
                    }
                    if (bookProperties.Subject != null)
                    {
                        subject.SetValue(bookProperties.Subject);
                    }
                    if (bookProperties.Author != null)
                    {
                        author.SetValue(bookProperties.Author);
                    }
                    if (bookProperties.Manager != null)
                    {
                        manager.SetValue(bookProperties.Manager);
                    }
                    if (bookProperties.Company != null)
                    {
                        company.SetValue(bookProperties.Company);
                    }
                    if (bookProperties.Category != null)
                    {
                        category.SetValue(bookProperties.Category);
                    }
                    if (bookProperties.Keywords != null)
                    {
                        keywords.SetValue(bookProperties.Keywords);
                    }
                    if (bookProperties.Comments != null)
                    {
                        comments.SetValue(bookProperties.Comments);
                    }
                }
            }
            // The result is true on every return path; failures show up only as exceptions from
            // the COM calls.
            return true;
        }

        /// <summary>
        /// Worksheetのコレクションを取得します。
        /// </summary>
        /// <returns>Worksheetのコレクション。</returns>
        public Worksheets GetWorksheets()
        {
            // Each call wraps the Worksheets COM object in a new container, which GetBookInfo
            // disposes after use.
            return Worksheets.Create(ComObject.Create(ComObject.GetProperty("Worksheets"), ComObject));
        }

        /// <summary>
        /// 指定したブックを保存します。
        /// </summary>
        public void Save()
        {
            ComObject.InvokeMethod("Save", null);
        }

        /// <summary>
        /// 指定したブックを指定された名前で保存します。
        /// </summary>
        /// <param name="path">ファイル名、フルパス名。</param>
        /// <param name="fileType">ブック形式を指定する数値。</param>
        public void SaveAs(string path, int fileType)
        {
            // Only Filename and FileFormat are passed, in that position order; fileType is a
            // numeric Excel format, such as a value from ExcelApp.GetFileTypeValue, and the
            // remaining SaveAs parameters are omitted.
            ComObject.InvokeMethod(
                "SaveAs",
                new object[]
                {
                    path,
                    fileType
                });
        }

        /// <summary>
        /// ブックが読み取り専用であるかどうかを取得します。
        /// </summary>
        /// <returns>ブックが読み取り専用であるかど うか。</returns>
        public bool GetReadOnly()
        {
            // Convert.ToBoolean accepts the boxed COM result without needing an exact bool unbox.
            return Convert.ToBoolean(ComObject.GetProperty("ReadOnly"));
        }

        /// <summary>
        /// ブックが最後に保存された後に変更されたかどうかを取得します。
        /// </summary>
        /// <returns>ブックが最後に保存された後に変更されたかど うか。</returns>
        public bool GetSaved()
        {
            return Convert.ToBoolean(ComObject.GetProperty("Saved"));
        }

        /// <summary>
        /// ブックの名前を取得します。
        /// </summary>
        /// <returns>ブックの名前。</returns>
        public string GetName()
        {
            return Convert.ToString(ComObject.GetProperty("Name"));
        }

        /// <summary>
        /// 指定したブックのフォルダ名を含むフルパス名を返します。
        /// ファイルがディスクに保存されていない場合は、Bookの名前が返されます。
        /// </summary>
        /// <returns>ブックのフルパス名。</returns>
        public string GetFullName()
        {
            return Convert.ToString(ComObject.GetProperty("FullName"));
        }

        /// <summary>
        /// 表示されているワークブックの最上部のワークシートを取得します。
        /// </summary>
        /// <returns>ワークシート。</returns>
        public Worksheet GetActiveSheet()
        {
            var sheet = ComObject.GetProperty("ActiveSheet");
            // A null ActiveSheet result is passed back as null instead of being wrapped.
            if (sheet == null)
            {
                return null;
            }
            // Wraps whatever object ActiveSheet returns as a new Worksheet, which the caller
            // disposes.
            return Worksheet.Create(ComObject.Create(sheet, ComObject));
        }

        /// <summary>
        /// Excelブックの組み込み文書のプロパティを取得します。
        /// </summary>
        /// <returns>Excelブックの組み込み文書のプロパティ。</returns>
        public BuiltinDocumentProperties GetBuiltinDocumentProperties()
        {
            // A new BuiltinDocumentProperties wrapper is built on each call; GetBookInfo and
            // SetBookProperties each dispose their own.
            return BuiltinDocumentProperties.Create(
                ComObject.Create(
                    ComObject.GetProperty("BuiltinDocumentProperties"),
                    ComObject));
        }

        /// <summary>
        /// ワークブックをプリンターに出力します（Sheets メソッドとシートのプロパティを使用して制御されます）。
        /// </summary>
        /// <param name="activePrinter">アクティブ プリンタの名前。</param>
        /// <param name="copies">ページの印刷にかかる回数。</param>
        /// <param name="collate">複数の部数が印刷される場合、true の場合は、アプリケーションがページを順番に印刷するように指定します。</param>
        /// <param name="printToFile">true の場合、指定されたプリンターファイルに出力します。</param>
        /// <param name="filePath">印刷するプリンターファイルのファイル名。</param>
        public void PrintOut(string activePrinter, int copies, bool collate, bool printToFile, string filePath)
        {
            // With printToFile true, a null, empty or whitespace filePath throws an
            // ArgumentException that carries no message; with printToFile false, the path is not
            // checked.
            if (printToFile && string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentException();
            }
            // Arguments are positional in PrintOut's order. From, To and Preview are left as
            // Missing.Value so Excel uses its defaults, and filePath is passed even when
            // printToFile is false.
            ComObject.InvokeMethod(
                "PrintOut",
                new object[]
                {
                    Missing.Value,  //From{Optional; Variant}
                    Missing.Value,  //To{Optional; Variant}
                    copies,         //Copies{Optional; Variant}
                    Missing.Value,  //Preview{Optional; Variant}
                    activePrinter,  //ActivePrinter{Optional; Variant}
                    printToFile,    //PrintToFile{Optional; Variant}
                    collate,        //Collate{Optional; Variant}
                    filePath        //PrToFileName{Optional; Variant}
                });
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="comObject">Excelブックを表すCOMオブジェクト。</param>
        private Workbook(ComObject comObject)
            : base(comObject)
        {
        }

        /// <summary>
        /// マネージリソース破棄時に実行する汎用的な解放処理を定義します。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合はtrue。アンマネージリソースのみ破棄する場合はfalse。</param>
        protected override void Dispose(bool disposing)
        {
            // Update runs before the base class disposes, so the collection is told about this
            // workbook while its COM object is still held; it runs for both values of disposing.
            books_.Update(this);
            base.Dispose(disposing);
        }
    }
}
