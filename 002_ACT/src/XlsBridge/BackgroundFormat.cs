/*
 * Sets the interior fill of a range: background colour, pattern and pattern colour. Each is
 * written only when given, so a null colour or an Ignore pattern leaves the cell's current value
 * in place.
 */
namespace ACT.XlsBridge
{
	public sealed class BackgroundFormat : CellFormat
	{
		public BackgroundFormat()
		{
			BackgroundColor = null;
			Pattern = Pattern.Ignore;
			PatternColor = null;
		}

		public Color BackgroundColor { get; set; }

		public Pattern Pattern { get; set; }

		public Color PatternColor { get; set; }

		internal override void Apply(Worksheet sheet)
		{
			using (var range = sheet.GetRange(Range, false)) {
				// The interior handle is nested inside the range handle, so both are disposed in
				// reverse order once the writing is done.
				using (var interior = range.GetInterior()) {
					if (BackgroundColor != null) {
						interior.SetColor(BackgroundColor.CreateColorStructure());
					}
					if (Pattern != Pattern.Ignore) {
						interior.SetPattern(ConstantsConverter.GetXlPattern(Pattern));
					}
					if (PatternColor != null) {
						interior.SetPatternColor(PatternColor.CreateColorStructure());
					}
				}
			}
		}
	}
}
