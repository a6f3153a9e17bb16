namespace ACT.XlsBridge;
/// <summary>
/// セル内の垂直方向の配置を示す定数です。
/// </summary>
internal enum XlVerticalPosition
{
	/// <summary>上端</summary>
	xlTop        = -4160,

	/// <summary>中央</summary>
	xlCenter     = -4108,

	/// <summary>下端に合わせる</summary>
	xlBottom     = -4107,

	/// <summary>必要に応じてセルをエントリで埋める</summary>
	xlFill        = 5,

	/// <summary>(上下に) 均等に分散する</summary>
	xlJustify    = -4130,

	/// <summary>セルの高さに合わせて (上下に) 均等に分散</summary>
	xlDistributed = -4117,
}
