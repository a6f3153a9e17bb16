/*
 * Turns each ErrorCode into a fixed Japanese message for display. Each listed code has its own
 * text, and Undefined shares its message with every code not listed.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// 日本語版のエラーメッセージです。
    /// </summary>
    internal static class ErrorMessage
    {
        /// <summary>
        /// 指定されたエラーコードのエラーメッセージを取得します。
        /// </summary>
        /// <param name="errorCode">エラーコード。</param>
        /// <returns>エラーメッセージ。</returns>
        public static string Get(ErrorCode errorCode)
        {
            // The switch has no side effects and returns a string literal on every path, so the
            // result is never null.
            switch (errorCode)
            {
                case ErrorCode.Undefined:
                    return "未定義のエラーが発生しました。";

                case ErrorCode.SaveBookFailed:
                    return "ブックの保存に失敗しました。";

                case ErrorCode.ExcelNotFound:
                    return "Excelが見つかりませんでした。";

                case ErrorCode.FileTypeNotSupported:
                    return "指定されたファイル形式にExcelが対応していません。";

                case ErrorCode.BookIsReadOnly:
                    return "指定されたブックが読み取り専用です。";

                case ErrorCode.SheetNotFound:
                    return "指定されたシートが見つかりませんでした。";

                case ErrorCode.OpenImageFailed:
                    return "画像を開けませんでした。";

                case ErrorCode.Canceled:
                    return "キャンセルされました。";

                case ErrorCode.CreateBookFailed:
                    return "ブックの作成に失敗しました。";

                case ErrorCode.OpenBookFailed:
                    return "ブックのオープンに失敗しました。";

                case ErrorCode.CreateExcelFailed:
                    return "Excelオブジェクトの作成に失敗しました。";

                // Any value outside the listed cases, including numbers cast to ErrorCode that
                // name no member, falls back to the Undefined text.
                default:
                    return "未定義のエラーが発生しました。";
            }
        }
    }
}
