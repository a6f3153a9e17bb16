namespace ACT.XlsBridge;
/// <summary>
/// テキストファイルの解析形式です。
/// </summary>
internal enum XlTextParsingType
{
	/// <summary>区切り文字あり。</summary>
	xlDelimited = 1,

	/// <summary>固定幅</summary>
	xlFixedWidth = 2,
}
