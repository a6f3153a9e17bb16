namespace ACT.XlsBridge;
/// <summary>
/// ドキュメントを PDF または XPS にエクスポートするときの出力品質です。
/// </summary>
internal enum XlFixedFormatQuality
{
	/// <summary>
	/// Values match FixedFormatQuality in order, so Standard maps to 0 and Minimum to 1.
	/// </summary>
	xlQualityStandard = 0,
	xlQualityMinimum = 1,
}
