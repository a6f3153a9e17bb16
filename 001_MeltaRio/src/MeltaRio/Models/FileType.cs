namespace MeltaRio.Models
{
    /// <summary>
    /// ファイル種別
    /// </summary>
    public enum FileType
    {
        /// <summary>なし</summary>
        None,
        /// <summary>タブ区切りテキスト</summary>
        Tsv,
        /// <summary>テキスト</summary>
        Txt,
        /// <summary>CSV</summary>
        Csv,
        /// <summary>Excel 97-2003 ブック</summary>
        Xls,
        /// <summary>Excel ブック</summary>
        Xlsx,
        /// <summary>計算結果ドキュメント</summary>
        Document,
        /// <summary>ワークスペース</summary>
        Workspace,
        /// <summary>JSON</summary>
        Json,
    }
}
