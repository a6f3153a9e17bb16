/*
 * Applies column width, row height and row or column hiding to the cells of the inherited Range on
 * a worksheet. Only settings that differ from the constructor's defaults of -1 and Ignore are
 * written.
 */
namespace ACT.XlsBridge
{
	/// <summary>
	/// 列の幅と行の高さ、行と列の表示状態を定義したクラスです。-1 と Ignore は変更しないことを表します。
	/// </summary>
	public sealed class SizeFormat : CellFormat
	{
		public SizeFormat()
		{
			Width = -1;
			Height = -1;
			HiddenRow = BoolState.Ignore;
			HiddenColumn = BoolState.Ignore;
		}

		/// <summary>列の幅を設定または取得します。</summary>
		public int Width { get; set; }

		/// <summary>行の高さを設定または取得します。</summary>
		public int Height { get; set; }

		/// <summary>行を非表示にするかどうかを設定または取得します。</summary>
		public BoolState HiddenRow { get; set; }

		/// <summary>列を非表示にするかどうかを設定または取得します。</summary>
		public BoolState HiddenColumn { get; set; }

		internal override void Apply(Worksheet sheet)
		{
			using (var range = sheet.GetRange(Range)) {
				// The test is >= 0, so a width of 0 is applied and hides the columns, while any
				// negative value leaves the width unchanged.
				if (Width >= 0) {
					range.SetColumnWidth(Width);
				}
				if (Height >= 0) {
					range.SetRowHeight(Height);
				}
				if (HiddenRow != BoolState.Ignore) {
					range.SetRowHidden(ConstantsConverter.GetBool(HiddenRow));
				}
				if (HiddenColumn != BoolState.Ignore) {
					range.SetColumnHidden(ConstantsConverter.GetBool(HiddenColumn));
				}
			}
		}
	}
}
