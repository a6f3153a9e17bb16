namespace ACT.XlsBridge;
/// <summary>
/// ドキュメントを固定ドキュメント形式の種類です。
/// </summary>
internal enum XlFixedFormatType
{
	/// <summary>Portable Document Format (PDF)。</summary>
	xlTypePDF = 0,

	/// <summary>XML Paper Specification (XPS)。</summary>
	xlTypeXPS = 1,
}
