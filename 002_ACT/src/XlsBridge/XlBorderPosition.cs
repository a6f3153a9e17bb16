namespace ACT.XlsBridge;
/// <summary>
/// 罫線の位置を示す定数です。
/// </summary>
internal enum XlBorderPosition
{
	/// <summary>左上から右下への斜線</summary>
	xlDiagonalDown = 5,

	/// <summary>左下から右上への斜線</summary>
	xlDiagonalUp = 6,

	/// <summary>左端</summary>
	xlEdgeLeft = 7,

	/// <summary>上端</summary>
	xlEdgeTop = 8,

	/// <summary>下端</summary>
	xlEdgeBottom = 9,

	/// <summary>右端</summary>
	xlEdgeRight = 10,

	/// <summary>内側の垂直線</summary>
	xlInsideVertical = 11,

	/// <summary>内側の水平線</summary>
	xlInsideHorizontal = 12,
}
