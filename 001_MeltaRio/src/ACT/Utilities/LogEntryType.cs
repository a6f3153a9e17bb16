namespace ACT.Utilities;

/// <summary>
/// ログの種別。イベントログには同名の種別で書き込まれる。
/// </summary>
internal enum LogEntryType
{
    /// <summary>情報</summary>
    Information,
    /// <summary>警告</summary>
    Warning,
    /// <summary>エラー</summary>
    Error,
}
