namespace ACT.XlsBridge;
/// <summary>
/// 返却値の原因となるエラーコードです。
/// </summary>
public enum ErrorCode
{
    #region 未定義
    /// <summary>未定義。</summary>
    Undefined         = 0,
    #endregion

    #region Book クラス

    /// <summary>保存に失敗しました。</summary>
    SaveBookFailed    = 1000,

    #endregion

    #region Book クラスまたは App クラス

    /// <summary>Excel が見つかりませんでした。</summary>
    ExcelNotFound     = 1001,

    /// <summary>対象のファイルがサポート外です。</summary>
    FileTypeNotSupported = 1002,

    /// <summary>ファイルに変更が行えません。</summary>
    BookIsReadOnly = 1003,

    #endregion

    #region App クラス

    /// <summary>シートが見つかりませんでした。</summary>
    SheetNotFound     = 1004,

    /// <summary>画像の挿入に失敗しました。</summary>
    OpenImageFailed   = 1005,

    /// <summary>キャンセルしました。</summary>
    Canceled          = 1006,

    /// <summary>ブック作成に失敗しました。</summary>
    CreateBookFailed  = 1007,

    /// <summary>ブックを開くのに失敗しました。</summary>
    OpenBookFailed    = 1008,

    /// <summary>背景の Excel の実行に失敗しました。</summary>
    CreateExcelFailed = 1009,

    #endregion
}
