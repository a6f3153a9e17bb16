namespace ACT.XlsBridge;
/// <summary>
/// 用紙サイズを示す定数です。
/// </summary>
internal enum XlPaperSize
{
	/// <summary>レター (8-1/2 x 11 インチ)</summary>
	xlPaperLetter = 1,

	/// <summary>レター スモール (8-1/2 x 11 インチ)</summary>
	xlPaperLetterSmall = 2,

	/// <summary>タブロイド (11 x 17 インチ)</summary>
	xlPaperTabloid = 3,

	/// <summary>レジャー (17 x 11 インチ)</summary>
	xlPaperLedger = 4,

	/// <summary>リーガル (8-1/2 x 14 インチ)</summary>
	xlPaperLegal = 5,

	/// <summary>ステートメント (5-1/2 x 8-1/2 インチ)</summary>
	xlPaperStatement = 6,

	/// <summary>エグゼクティブ (7-1/2 x 10-1/2 インチ)</summary>
	xlPaperExecutive = 7,

	/// <summary>A3 (297 x 420 mm)</summary>
	xlPaperA3 = 8,

	/// <summary>A4 (210 x 297 mm)</summary>
	xlPaperA4 = 9,

	/// <summary>A4 スモール (210 x 297 mm)</summary>
	xlPaperA4Small = 10,

	/// <summary>A5 (148 x 210 mm)</summary>
	xlPaperA5 = 11,

	/// <summary>B4 (250 x 354 mm)</summary>
	xlPaperB4 = 12,

	/// <summary>B5 (182 x 257 mm)</summary>
	xlPaperB5 = 13,

	/// <summary>フォリオ (8-1/2 x 13 インチ)</summary>
	xlPaperFolio = 14,

	/// <summary>クォート (215 x 275 mm)</summary>
	xlPaperQuarto = 15,

	/// <summary>10 x 14 インチ</summary>
	xlPaper10x14 = 16,

	/// <summary>11 x 17 インチ</summary>
	xlPaper11x17 = 17,

	/// <summary>ノート (8-1/2 x 11 インチ)</summary>
	xlPaperNote = 18,

	/// <summary>封筒 #9</summary>
	xlPaperEnvelope9 = 19,

	/// <summary>封筒 #10</summary>
	xlPaperEnvelope10 = 20,

	/// <summary>封筒 #11</summary>
	xlPaperEnvelope11 = 21,

	/// <summary>封筒 #12</summary>
	xlPaperEnvelope12 = 22,

	/// <summary>封筒 #14</summary>
	xlPaperEnvelope14 = 23,

	/// <summary>C サイズ シート</summary>
	xlPaperCsheet = 24,

	/// <summary>D サイズ シート</summary>
	xlPaperDsheet = 25,

	/// <summary>E サイズ シート</summary>
	xlPaperEsheet = 26,

	/// <summary>封筒 DL</summary>
	xlPaperEnvelopeDL = 27,

	/// <summary>封筒 C5</summary>
	xlPaperEnvelopeC5 = 28,

	/// <summary>封筒 C3</summary>
	xlPaperEnvelopeC3 = 29,

	/// <summary>封筒 C4</summary>
	xlPaperEnvelopeC4 = 30,

	/// <summary>封筒 C6</summary>
	xlPaperEnvelopeC6 = 31,

	/// <summary>封筒 C65</summary>
	xlPaperEnvelopeC65 = 32,

	/// <summary>封筒 B4</summary>
	xlPaperEnvelopeB4 = 33,

	/// <summary>封筒 B5</summary>
	xlPaperEnvelopeB5 = 34,

	/// <summary>封筒 B6</summary>
	xlPaperEnvelopeB6 = 35,

	/// <summary>封筒 (110 x 230 mm)</summary>
	xlPaperEnvelopeItaly = 36,

	/// <summary>封筒 モナーク</summary>
	xlPaperEnvelopeMonarch = 37,

	/// <summary>封筒 (3-5/8 x 6-1/2 インチ)</summary>
	xlPaperEnvelopePersonal = 38,

	/// <summary>US 標準ファンフォールド</summary>
	xlPaperFanfoldUS = 39,

	/// <summary>ドイツ 標準ファンフォールド</summary>
	xlPaperFanfoldStdGerman = 40,

	/// <summary>ドイツ リーガル ファンフォールド</summary>
	xlPaperFanfoldLegalGerman = 41,

	/// <summary>ユーザー定義</summary>
	xlPaperUser = 256,
}
