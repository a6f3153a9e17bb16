namespace ACT.XlsBridge;
/// <summary>
/// ページの印刷方向です。
/// </summary>
internal enum XlPageOrientation
{
	/// <summary>縦向き。</summary>
	xlPortrait = 1,

	/// <summary>横向き。</summary>
	xlLandscape = 2,
}
