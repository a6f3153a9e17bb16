namespace ACT.XlsBridge;
/// <summary>
/// セル内の水平方向の配置を示す定数です。
/// </summary>
internal enum XlHorizontalPosition
{
	/// <summary>標準</summary>
	xlGeneral = 1,

	/// <summary>左詰め</summary>
	xlLeft = -4131,

	/// <summary>中央揃え</summary>
	xlCenter = -4108,

	/// <summary>右詰め</summary>
	xlRight = -4152,

	/// <summary>繰り返し</summary>
	xlFill = 5,

	/// <summary>両端揃え</summary>
	xlJustify = -4130,

	/// <summary>選択範囲内で中央</summary>
	xlCenterAcrossSelection = 7,

	/// <summary>均等割り付け</summary>
	xlDistributed = -4117,
}
