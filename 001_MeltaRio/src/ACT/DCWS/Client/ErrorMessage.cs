/*
 * Maps each ErrorCode to a fixed Japanese message for display. ErrorCode.None maps to an empty
 * string, and every other listed code has its own sentence.
 */
namespace ACT.DCWS.Client
{
    /// <summary>エラーメッセージ取得クラス</summary>
    public static class ErrorMessage
    {
        /// <summary>エラーコードに対応するメッセージを返します。</summary>
        /// <param name="errorCode">エラーコード</param>
        /// <returns>メッセージ</returns>
        public static string Get(ErrorCode errorCode)
        {
            switch (errorCode)
            {
                case ErrorCode.None:
                    return "";
                case ErrorCode.InvalidIndex:
                    return "Indexが有効範囲外です。";
                case ErrorCode.DuplicateIndex:
                    return "フィールドインデックス(名称、経度、緯度等)が重複しています。";
                case ErrorCode.NotExistFile:
                    return "ファイルが存在しません。";
                case ErrorCode.NotFolderFile:
                    return "フォルダが存在しません。";
                case ErrorCode.NullPath:
                    return "パスが設定されていません。";
                case ErrorCode.NotExistExcel:
                    return "Excelが見つかりませんでした。";
                // Any code without its own case, including a value outside the listed members,
                // falls through to the generic unknown-error text.
                default:
                    return "不明なエラーです。";
            }
        }
    }
}
