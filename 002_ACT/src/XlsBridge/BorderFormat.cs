/*
 * Draws borders on a range. Position is tested bit by bit, so one format can style several edges
 * at once with the same line style, weight and colour.
 */
namespace ACT.XlsBridge
{
	public sealed class BorderFormat : CellFormat
	{
		public BorderFormat()
		{
			Position = BorderPosition.Ignore;
			LineStyle = LineStyle.Ignore;
			Weight = LineWeight.Ignore;
			Color = null;
		}

		public BorderPosition Position { get; set; }
		public LineStyle LineStyle { get; set; }
		public LineWeight Weight { get; set; }
		public Color Color { get; set; }

		internal override void Apply(Worksheet sheet)
		{
			// Ignore means there is nothing to draw, so no range is fetched at all.
			if (Position == BorderPosition.Ignore) {
				return;
			}

			var positions = new[] {
				BorderPosition.EdgeBottom, BorderPosition.EdgeLeft, BorderPosition.EdgeRight, BorderPosition.EdgeTop,
				BorderPosition.DiagonalDown, BorderPosition.DiagonalUp, BorderPosition.InsideHorizontal, BorderPosition.InsideVertical
			};

			foreach (var pos in positions) {
				// Each of the eight edges whose bits are not set in Position is skipped; a
				// Position combining EdgeLeft and EdgeRight reaches the border code for just those
				// passes.
				if ((Position & pos) == 0) {
					continue;
				}

				// A new range and border handle are fetched and released for each selected edge,
				// not shared across the loop.
				using (var range = sheet.GetRange(Range, false)) {
					using (var border = range.GetBorder(ConstantsConverter.GetXlBorderPosition(pos))) {
						if (LineStyle != LineStyle.Ignore) {
							border.SetLineStyle(ConstantsConverter.GetXlLineStyle(LineStyle));
						}
						if (Weight != LineWeight.Ignore) {
							border.SetWeight(ConstantsConverter.GetXlLineWeight(Weight));
						}
						if (Color != null) {
							border.SetColor(Color.CreateColorStructure());
						}
					}
				}
			}
		}
	}
}
