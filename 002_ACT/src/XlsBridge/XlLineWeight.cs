namespace ACT.XlsBridge;
/// <summary>
/// 線の太さを定義している定数です。
/// </summary>
internal enum XlLineWeight
{
	/// <summary>細い線。</summary>
	xlHairline = 1,

	/// <summary>薄い線。</summary>
	xlThin = 2,

	/// <summary>普通の線。</summary>
	xlMedium = -4138,

	/// <summary>太い線。</summary>
	xlThick = 4,
}
