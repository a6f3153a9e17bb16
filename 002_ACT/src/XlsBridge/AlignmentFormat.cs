/*
 * Pushes a horizontal and a vertical alignment onto one worksheet range. Each axis left at Ignore
 * is skipped, so only the chosen setting is changed.
 */
namespace ACT.XlsBridge
{
	public sealed class AlignmentFormat : CellFormat
	{
		public AlignmentFormat()
		{
			HorizontalType = HorizontalPosition.Ignore;
			VerticalType = VerticalPosition.Ignore;
		}

		public HorizontalPosition HorizontalType { get; set; }
		public VerticalPosition VerticalType { get; set; }

		internal override void Apply(Worksheet sheet)
		{
			// The range handle is disposed when the block ends, after both settings have been
			// written.
			using (var range = sheet.GetRange(Range, false)) {
				if (HorizontalType != HorizontalPosition.Ignore) {
					range.SetHorizontalAlignment(ConstantsConverter.GetXlHorizontalPosition(HorizontalType));
				}
				if (VerticalType != VerticalPosition.Ignore) {
					range.SetVerticalAlignment(ConstantsConverter.GetXlVerticalPosition(VerticalType));
				}
			}
		}
	}
}
