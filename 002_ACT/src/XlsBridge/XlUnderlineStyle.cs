namespace ACT.XlsBridge;
/// <summary>
/// 下線のスタイルを定義している定数です。
/// </summary>
internal enum XlUnderlineStyle
{
	/// <summary>二重下線</summary>
	xlUnderlineStyleDouble = -4119,

	/// <summary>二重下線（売掛金、買掛金）</summary>
	xlUnderlineStyleDoubleAccounting = 5,

	/// <summary>なし</summary>
	xlUnderlineStyleNone = -4142,

	/// <summary>単一下線</summary>
	xlUnderlineStyleSingle = 2,

	/// <summary>単一下線（売掛金、買掛金）</summary>
	xlUnderlineStyleSingleAccounting = 4,
}
