/*
 * Wraps the Excel Application COM object and, right after creation, reads its major version to
 * build an ExcelInfo listing the save and fixed-format file types it offers. That cached Info then
 * drives GetFileTypeValue and both IsSupported checks, so all three answer from the version read
 * once in Create. The other members forward single property gets, property sets or method calls to
 * the COM object, and wrap any object result, such as workbooks, dialogs or ranges, in new
 * container objects.
 */
using System;
using System.Collections.Generic;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Application オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class ExcelApp : ComObjectContainer
    {
        /// <summary>
        /// Excelオブジェクトを生成します。
        /// </summary>
        /// <param name="comObject">Excelオブジェクトを表すCOMオブジェクト。</param>
        /// <returns>Excelオブジェクト。</returns>
        public static ExcelApp Create(ComObject comObject)
        {
            // Ownership of comObject passes to the new ExcelApp; the outer catch releases it
            // whether the constructor or the version read fails, and then rethrows.
            try
            {
                var excel = new ExcelApp(comObject);
                try
                {
                    // Info must be filled before the object is returned, because GetFileTypeValue
                    // and both IsSupported methods read from it.
                    excel.Info = excel.GetExcelInfo();
                    return excel;
                }
                catch
                {
                    // A failure while reading the version disposes the half-built wrapper before
                    // the outer handler also disposes comObject.
                    excel.Dispose();
                    throw;
                }
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Excelオブジェクト情報を取得します。
        /// </summary>
        public ExcelInfo Info { get; private set; }

        /// <summary>
        /// Excelのファイル形式の値を取得します。
        /// </summary>
        /// <param name="type">ファイル形式。</param>
        /// <returns>Excelのファイル形式の値。</returns>
        public int GetFileTypeValue(FileType type)
        {
            // Excel versions 9 to 11 get only the three legacy mappings. For example, asking for
            // Xlsx on version 11 skips the switch and reaches the exception below.
            if (IsFileType2003Version(Info.Version))
            {
                switch (type)
                {
                    case FileType.Csv:
                        return 6;       // xlCSV

                    case FileType.Tsv:
                        return -4158;   // xlTextWindows

                    case FileType.Xls:
                        return 43;      // xlExcel9795
                }
            }
            else
            {
                // Any other version, including 0 from a version string that would not parse, uses
                // the newer format numbers, and Xls maps to a different value here than in the
                // legacy branch.
                switch (type)
                {
                    case FileType.Csv:
                        return 6;       // xlCSV

                    case FileType.Tsv:
                        return -4158;   // xlTextWindows

                    case FileType.Xls:
                        return 56;      // xlExcel8

                    case FileType.Xlsx:
                        return 51;      // xlOpenXMLWorkbook

                    case FileType.Xlsm:
                        return 52;      // xlOpenXMLWorkbookMacroEnabled

                    case FileType.Xlsb:
                        return 50;      // xlExcel12

                    case FileType.Ods:
                        return 60;      // xlOpenDocumentSpreadsheet
                }
            }
            // Reached for Pdf and Xps on every version, and for any type the active switch does
            // not list, so callers get ArgumentException instead of a guessed number.
            throw new ArgumentException("対応していないファイル形式です。", "type");
        }

        /// <summary>
        /// 指定したファイル形式がサポートされているかどうかを調べます。
        /// </summary>
        /// <param name="fileType">ファイル形式。</param>
        /// <returns>指定したファイル形式がサポートされているかど うか。</returns>
        public bool IsSupportedFileType(FileType fileType)
        {
            bool support = false;
            // Searches the list cached in Info from start to end; an empty list, or a type that is
            // not in it, returns false.
            foreach (var type in Info.SupportedFileTypes)
            {
                if (type.Type == fileType)
                {
                    support = true;
                    break;
                }
            }
            return support;
        }

        /// <summary>
        /// 指定した固定書式ファイル形式がサポートされているかどうかを調べます。
        /// </summary>
        /// <param name="fileType">固定書式ファイル形式。</param>
        /// <returns>指定した固定書式ファイル形式がサポートされているかど うか。</returns>
        public bool IsSupportedFixedFileType(FileType fileType)
        {
            bool support = false;
            // The fixed-format list is empty on versions 9 to 11, so this returns false there for
            // every type, Pdf and Xps included.
            foreach (var type in Info.SupportedFixedFileTypes)
            {
                if (type.Type == fileType)
                {
                    support = true;
                    break;
                }
            }
            return support;
        }

        /// <summary>
        /// ブックのコレクションを取得します。
        /// </summary>
        /// <returns>ブックのコレクション。</returns>
        public Workbooks GetWorkbooks()
        {
            // Each call creates a new Workbooks wrapper around the returned COM object instead of
            // reusing one.
            return Workbooks.Create(ComObject.Create(ComObject.GetProperty("Workbooks"), ComObject));
        }

        /// <summary>
        /// 可視状態を設定します。
        /// </summary>
        /// <param name="value">新しい状態。</param>
        public void SetVisible(bool value)
        {
            ComObject.SetProperty("Visible", new object[] { value });
        }

        /// <summary>
        /// アラートの表示状態を設定します。
        /// </summary>
        /// <param name="value">新しい状態。</param>
        public void SetDisplayAlerts(bool value)
        {
            ComObject.SetProperty("DisplayAlerts", new object[] { value });
        }

        /// <summary>
        /// DDE、OLE、WebService、および Web Publishing からのリモート呼び出しを無視する状態を取得します。
        /// </summary>
        /// <returns>DDE、OLE、WebService、および Web Publishing からのリモート呼び出しを無視する状態。</returns>
        public bool GetIgnoreRemoteRequests()
        {
            // The direct cast unboxes the result, so it throws InvalidCastException if the
            // property does not come back as a boxed bool.
            return (bool)ComObject.GetProperty("IgnoreRemoteRequests");
        }

        /// <summary>
        /// DDE、OLE、WebService、および Web Publishing からのリモート呼び出しを無視する状態を設定します。
        /// </summary>
        /// <param name="value">新しい状態。</param>
        public void SetIgnoreRemoteRequests(bool value)
        {
            ComObject.SetProperty("IgnoreRemoteRequests", new object[] { value });
        }

        /// <summary>
        /// ダイアログシートを取得します。
        /// </summary>
        /// <param name="num">ダイアログシートのタイプ。</param>
        /// <returns>ダイアログシート。</returns>
        public Dialog GetDialogs(int num)
        {
            // The number is passed as the index argument of the Dialogs property, and the returned
            // object is wrapped as a new Dialog.
            return Dialog.Create(ComObject.Create(ComObject.GetProperty("Dialogs", new object[] { num }), ComObject));
        }

        /// <summary>
        /// ネットワークプリンタを含め、このシステムの活性プリンタの名前を取得します。
        /// </summary>
        /// <returns>システムの活性プリンタの名前。</returns>
        public string GetActivePrinter()
        {
            return ComObject.GetProperty("ActivePrinter") as string;
        }

        /// <summary>
        /// ネットワークプリンタを含め、このシステムの活性プリンタを設定します。
        /// </summary>
        /// <param name="printerName">新しいプリンタの名前。</param>
        public void SetActivePrinter(string printerName)
        {
            ComObject.SetProperty("ActivePrinter", new object[] { printerName });
        }

        /// <summary>
        /// ウィンドウ ハンドルを取得します。
        /// </summary>
        /// <returns>ウィンドウ ハンドル。</returns>
        public IntPtr GetHwnd()
        {
            // Unboxes the property as int and widens it into an IntPtr; a result of any other
            // boxed type makes the cast throw.
            return new IntPtr((int)ComObject.GetProperty("Hwnd"));
        }

        /// <summary>
        /// 複数の Range オブジェクトの結合範囲を返します。
        /// </summary>
        /// <param name="range1">Range オブジェクト。</param>
        /// <param name="range2">Range オブジェクト。</param>
        /// <returns>結合範囲。</returns>
        public Range Union(Range range1, Range range2)
        {
            // Only the raw COM objects inside the two ranges are passed, so range1 and range2 stay
            // with the caller; the result is a new Range around whatever Union returns.
            return Range.Create(
                ComObject.Create(
                    ComObject.InvokeMethod(
                        "Union",
                        new object[]
                        {
                            range1.ComObject.Object,
                            range2.ComObject.Object
                        }),
                        ComObject));
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="comObject">Excelオブジェクトを表すCOMオブジェクト。</param>
        private ExcelApp(ComObject comObject)
            : base(comObject)
        {
        }

        /// <summary>
        /// ExcelApp情報を取得します。
        /// </summary>
        /// <returns>ExcelApp情報。</returns>
        private ExcelInfo GetExcelInfo()
        {
            // Keeps only the major part of the version string. For example, "16.0" splits into
            // "16" and "0" and gives 16, while "11.0" gives 11 and selects the legacy lists.
            string[] versionSplits = ((string)ComObject.GetProperty("Version")).Split('.');
            int version;
            // If the first part is not an integer, the version becomes 0, which lies outside 9 to
            // 11 and so gets the full list of newer formats.
            if (versionSplits == null || versionSplits.Length == 0 || !int.TryParse(versionSplits[0], out version))
            {
                version = 0;
            }

            List<FileTypeInfo> supportedFileTypes = new List<FileTypeInfo>();
            List<FileTypeInfo> supportedFixedFileTypes = new List<FileTypeInfo>();
            if (IsFileType2003Version(version))
            {
                // Excel 97-2003
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Csv, ".csv", "CSV(カンマ区切り)"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Tsv, ".txt", "テキスト(タブ区切り)"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xls, ".xls", "Excel 97-2003 ブック"));
            }
            else
            {
                // Other
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Csv, ".csv", "CSV(カンマ区切り)"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Tsv, ".txt", "テキスト(タブ区切り)"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xls, ".xls", "Excel 97-2003 ブック"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xlsx, ".xlsx", "Excel ブック"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xlsm, ".xlsm", "Excel マクロ有効ブック"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xlsb, ".xlsb", "Excel バイナリ ブック"));
                (supportedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Ods, ".ods", "OpenDocument スプレッドシート"));

                (supportedFixedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Pdf, ".pdf", "PDF"));
                (supportedFixedFileTypes as IList<FileTypeInfo>).Add(new FileTypeInfo(FileType.Xps, ".xps", "XPS ドキュメント"));
            }
            // Both lists go into the ExcelInfo; on versions 9 to 11 the fixed-format list stays
            // empty.
            return new ExcelInfo(version, supportedFileTypes, supportedFixedFileTypes);
        }

        /// <summary>
        /// Excel 97-2003のバージョンかどうかを調べます。
        /// </summary>
        /// <param name="version">バージョン。</param>
        /// <returns>Excel 97-2003のバージョンかどうか。</returns>
        private static bool IsFileType2003Version(int version)
        {
            // The range is inclusive: 9, 10 and 11 return true, while 8 or 12 return false, and
            // every caller in this class then treats them like newer versions.
            return 9 <= version && version <= 11;
        }
    }
}
