namespace ACT.XlsBridge;
/// <summary>
/// テキストの修飾子です。
/// </summary>
internal enum XlTextQualifier
{
	/// <summary>二重引用符 (") を使用。</summary>
	xlTextQualifierDoubleQuote = 1,

	/// <summary>テキスト修飾子なし。</summary>
	xlTextQualifierNone = -4142,

	/// <summary>一重引用符 (') を使用。</summary>
	xlTextQualifierSingleQuote = 2,
}
