namespace ACT.XlsBridge;
/// <summary>
/// <see cref="Range.PageBreak"/> プロパティおよびページ区切り設定に必要な
/// <see cref="Sheet.SetPageBreak(CellRange, PageBreakOption)"/> に指定
/// するパラメーターです。
/// </summary>
/// <seealso href="https://docs.microsoft.com/ja-jp/office/vba/api/excel.worksheet.hpagebreaks"/>
/// <seealso href="https://docs.microsoft.com/ja-jp/office/vba/api/Excel.Worksheet.vpagebreaks"/>
public enum XlPageBreak
{
	/// <summary>
	/// 改ページ設定を解除し、再計算時に自動的に挿入する
	/// </summary>
	xlPageBreakAutomatic = -4105,
	/// <summary>
	/// 改ページを設定する
	/// </summary>
	xlPageBreakManual = -4135,
	/// <summary>
	/// 改ページ設定を解除し、改ページをなくす
	/// </summary>
	xlPageBreakNone = 4142,
}
