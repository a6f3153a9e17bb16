namespace ACT.XlsBridge;
/// <summary>
/// 線の太さを示す定数を列挙したものです。
/// </summary>
public enum LineWeight
{
	/// <summary>指定しません。</summary>
	Ignore,

	/// <summary>細い線。</summary>
	Hairline,

	/// <summary>ごく細い線。</summary>
	Thin,

	/// <summary>普通の線。</summary>
	Medium,

	/// <summary>太い線。</summary>
	Thick
}
