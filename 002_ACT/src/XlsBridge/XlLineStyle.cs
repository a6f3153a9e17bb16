namespace ACT.XlsBridge;
/// <summary>
/// 罫線の種類を示す定数です。
/// </summary>
internal enum XlLineStyle
{
	/// <summary>実線</summary>
	xlContinuous = 1,

	/// <summary>破線</summary>
	xlDash = -4115,

	/// <summary>一点鎖線</summary>
	xlDashDot = 4,

	/// <summary>二点鎖線</summary>
	xlDashDotDot = 5,

	/// <summary>点線</summary>
	xlDot = -4118,

	/// <summary>二重線</summary>
	xlDouble = -4119,

	/// <summary>線なし</summary>
	xlLineStyleNone = -4142,

	/// <summary>斜破線</summary>
	xlSlantDashDot = 13,
}
