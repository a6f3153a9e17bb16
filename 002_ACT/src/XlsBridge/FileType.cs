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
}
