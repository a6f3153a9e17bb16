namespace ACT.XlsBridge;
/// <summary>
/// セルの塗りつぶしのパターンを示す定数です。
/// </summary>
internal enum XlPattern
{
	/// <summary>格子</summary>
	xlPatternChecker = 9,

	/// <summary>斜線格子</summary>
	xlPatternCrissCross = 16,

	/// <summary>右下がりの太い斜線</summary>
	xlPatternDown = -4121,

	/// <summary>16% 灰色</summary>
	xlPatternGray16 = 17,

	/// <summary>25% 灰色</summary>
	xlPatternGray25 = -4124,

	/// <summary>50% 灰色</summary>
	xlPatternGray50 = -4125,

	/// <summary>75% 灰色</summary>
	xlPatternGray75 = -4126,

	/// <summary>8% 灰色</summary>
	xlPatternGray8 = 18,

	/// <summary>格子線</summary>
	xlPatternGrid = 15,

	/// <summary>太い横縞</summary>
	xlPatternHorizontal = -4128,

	/// <summary>右下がりの細い斜線</summary>
	xlPatternLightDown = 13,

	/// <summary>細い横縞</summary>
	xlPatternLightHorizontal = 11,

	/// <summary>右上がりの細い斜線</summary>
	xlPatternLightUp = 14,

	/// <summary>細い縦縞</summary>
	xlPatternLightVertical = 12,

	/// <summary>パターンなし</summary>
	xlPatternNone = -4142,

	/// <summary>75% の濃いモアレ</summary>
	xlPatternSemiGray75 = 10,

	/// <summary>塗りつぶし</summary>
	xlPatternSolid = 1,

	/// <summary>右上がりの太い斜線</summary>
	xlPatternUp = -4162,

	/// <summary>太い縦縞</summary>
	xlPatternVertical = -4166,
}
