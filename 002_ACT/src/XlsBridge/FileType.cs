namespace ACT.XlsBridge;
/// <summary>
/// ファイルの種類をまとめたものです。
/// </summary>
public enum FileType
{
	/// <summary>
	/// Entries without a summary are text or fixed-layout formats.
	/// </summary>
	Unknown,
	Tsv,
	/// <summary>Excel 97-2003 ブック</summary>
	Xls,
	/// <summary>Excel ブック</summary>
	Xlsx,
	Csv,
	/// <summary>Excel マクロ有効ブック</summary>
	Xlsm,
	/// <summary>Excel バイナリ ブック</summary>
	Xlsb,
	Pdf,
	/// <summary>XPS ドキュメント</summary>
	Xps,
    Ods,

	/// <summary>ファイル形式が無効です (拡張子から類推します)。</summary>
	Invalid = Unknown,
	/// <summary>テキスト (タブ区切り)</summary>
	Text = Tsv,
	/// <summary>Excel 97-2003 ブック</summary>
	Excel97To2003 = Xls,
	/// <summary>Excel 97-2003 ブック</summary>
	Biff5 = Xls,
	/// <summary>Excel ブック</summary>
	Excel = Xlsx,
	/// <summary>Excel ブック</summary>
	OpenXml = Xlsx,
}
