namespace ACT.DCWS.Client
{
    /// <summary>インポート・エクスポートのエラーコード</summary>
    public enum ErrorCode
    {
        /// <summary>エラーなし</summary>
        None,

        /// <summary>Indexが有効範囲外</summary>
        InvalidIndex,

        /// <summary>フィールドインデックスの重複</summary>
        DuplicateIndex,

        /// <summary>ファイルが存在しない</summary>
        NotExistFile,

        /// <summary>フォルダが存在しない</summary>
        NotFolderFile,

        /// <summary>パスが未設定</summary>
        NullPath,

        /// <summary>Excelが見つからない</summary>
        NotExistExcel,
    }
}
