namespace ACT.XlsBridge;

/// <summary>
/// (Excel 2003) 作成されるブックのファイルタイプを示します。
/// </summary>
internal enum XlFileFormat2003
{
    /// <summary>現在のプラットフォームのテキスト形式</summary>
    xlCurrentPlatformText = -4158,

    /// <summary>CSV (コンマ区切り) 形式</summary>
    xlCSV = 6,

    /// <summary>Microsoft Excel 97-2003 形式。</summary>
    xlExcel9795 = 43,

    /// <summary>SYLK 形式。</summary>
    xlSYLK = 2,
}

/// <summary>
/// Excel save format codes for Excel 2007 and later; 2003 uses different codes for the same
/// formats, xlExcel9795 = 43 against xlExcel8 = 56 for xls.
/// </summary>
internal enum XlFileFormat2007
{
    /// <summary>
    /// 現在のプラットフォームのテキスト形式。
    /// </summary>
    xlCurrentPlatformText = -4158,

    /// <summary>
    /// CSV (コンマ区切り) 形式
    /// </summary>
    xlCSV = 6,

    /// <summary>
    /// Microsoft Excel 97/2000/XP/2003 形式。
    /// </summary>
    xlExcel8 = 56,

    /// <summary>
    /// 作成中のブックのファイルタイプを、
    /// Excel 2007 以降のバージョンの Excel で判別されている Excel ブックの "xlsx" にします。
    /// マクロは保存できません。
    /// </summary>
    xlOpenXMLWorkbook = 51,

    /// <summary>
    /// 作成中のブックのファイルタイプを、
    /// Excel 2007 以降のバージョンの Excel で判別されている "xlsm" にします。
    /// </summary>
    xlOpenXMLWorkbookMacroEnabled = 52,

    /// <summary>
    /// 作成中のブックのファイルタイプを、
    /// Excel 2007 以降のバージョンの Excel で判別されている "xlsb" にします。
    /// </summary>
    xlExcel12 = 50,

    /// <summary>
    /// 作成中のブックのファイルタイプを、
    /// OpenDocument スプレッドシートの "ods" にします。
    /// </summary>
    xlOpenDocumentSpreadsheet = 60,

    /// <summary>
    /// SYLK (シンボリック・リンク) 形式。
    /// </summary>
    xlSYLK = 2,
}
