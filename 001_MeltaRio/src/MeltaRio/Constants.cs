namespace MeltaRio
{
    /// <summary>
    /// 定数
    /// </summary>
    internal static class Constants
    {
        /// <summary>テキストファイルの拡張子</summary>
        public const string FILE_EXT_TEXT = ".txt";
        /// <summary>CSVファイルの拡張子</summary>
        public const string FILE_EXT_CSV = ".csv";
        /// <summary>Excel 97-2003 ブックの拡張子</summary>
        public const string FILE_EXT_EXCEL = ".xls";
        /// <summary>Excel ブックの拡張子</summary>
        public const string FILE_EXT_EXCELX = ".xlsx";
    }

    /// <summary>
    /// メッセージボックスのキャプション
    /// </summary>
    internal static class MessageBoxCaption
    {
        /// <summary>エラー</summary>
        public const string Error = "エラー";
    }

    /// <summary>
    /// ログのイベントID
    /// </summary>
    internal static class MessageCode
    {
        /// <summary>
        /// 共通処理のイベントID
        /// </summary>
        public static class Common
        {
            /// <summary>地点の取り込み失敗</summary>
            public const int ImportLocationsFailed = 2002;
            /// <summary>住所検索失敗</summary>
            public const int SearchAddressFailed = 2008;
            /// <summary>郵便番号検索失敗</summary>
            public const int SearchZipFailed = 2009;
        }
    }
}
