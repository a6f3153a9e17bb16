/*
 * Converts the program's own formatting, printing and shape enums into the Xl- and Mso-prefixed
 * enums, one value at a time. Each static method is a single switch expression, and none of them
 * share any state. Most conversions run in one direction and throw ArgumentException for any value
 * without an arm, including integers cast to the enum that match no member. Paper size and shape
 * type also convert back, and those two reverse methods and GetXlPaperSize map unmatched values to
 * a catch-all member instead of throwing.
 */
using System;
using System.Drawing.Printing;

namespace ACT.XlsBridge {
	/// <summary>
	/// The class is stateless and internal, so the methods can be called in any order, and
	/// concurrent calls cannot interfere.
	/// </summary>
	internal static class ConstantsConverter {
		/// <summary>
		/// Only the three placement values are accepted. Any other value, such as one cast from an
		/// out-of-range integer, reaches the discard arm and throws ArgumentException with no
		/// message or parameter name.
		/// </summary>
		public static XlPlacement GetXlPlacement(Placement placement) {
			return placement switch {
				Placement.FreeFloating => XlPlacement.xlFreeFloating,
				Placement.Move => XlPlacement.xlMove,
				Placement.MoveAndSize => XlPlacement.xlMoveAndSize,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Eight horizontal alignments map by matching name. Any value not named in an arm throws
		/// instead of defaulting to General, so adding a member to HorizontalPosition needs a new
		/// arm here.
		/// </summary>
		public static XlHorizontalPosition GetXlHorizontalPosition(HorizontalPosition pos) {
			return pos switch {
				HorizontalPosition.Center => XlHorizontalPosition.xlCenter,
				HorizontalPosition.CenterAcrossSelection => XlHorizontalPosition.xlCenterAcrossSelection,
				HorizontalPosition.Distributed => XlHorizontalPosition.xlDistributed,
				HorizontalPosition.Fill => XlHorizontalPosition.xlFill,
				HorizontalPosition.General => XlHorizontalPosition.xlGeneral,
				HorizontalPosition.Justify => XlHorizontalPosition.xlJustify,
				HorizontalPosition.Left => XlHorizontalPosition.xlLeft,
				HorizontalPosition.Right => XlHorizontalPosition.xlRight,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Vertical alignment has six arms and no General counterpart. As with the horizontal case,
		/// an unlisted value throws ArgumentException.
		/// </summary>
		public static XlVerticalPosition GetXlVerticalPosition(VerticalPosition pos) {
			return pos switch {
				VerticalPosition.Bottom => XlVerticalPosition.xlBottom,
				VerticalPosition.Center => XlVerticalPosition.xlCenter,
				VerticalPosition.Distributed => XlVerticalPosition.xlDistributed,
				VerticalPosition.Fill => XlVerticalPosition.xlFill,
				VerticalPosition.Justify => XlVerticalPosition.xlJustify,
				VerticalPosition.Top => XlVerticalPosition.xlTop,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Nineteen fill patterns map one-to-one by name. Pattern.None is among them, so clearing a
		/// fill goes through xlPatternNone instead of the exception arm.
		/// </summary>
		public static XlPattern GetXlPattern(Pattern pattern) {
			return pattern switch {
				Pattern.Checker => XlPattern.xlPatternChecker,
				Pattern.CrissCross => XlPattern.xlPatternCrissCross,
				Pattern.Down => XlPattern.xlPatternDown,
				Pattern.Gray16 => XlPattern.xlPatternGray16,
				Pattern.Gray25 => XlPattern.xlPatternGray25,
				Pattern.Gray50 => XlPattern.xlPatternGray50,
				Pattern.Gray75 => XlPattern.xlPatternGray75,
				Pattern.Gray8 => XlPattern.xlPatternGray8,
				Pattern.Grid => XlPattern.xlPatternGrid,
				Pattern.Horizontal => XlPattern.xlPatternHorizontal,
				Pattern.LightDown => XlPattern.xlPatternLightDown,
				Pattern.LightHorizontal => XlPattern.xlPatternLightHorizontal,
				Pattern.LightUp => XlPattern.xlPatternLightUp,
				Pattern.LightVertical => XlPattern.xlPatternLightVertical,
				Pattern.None => XlPattern.xlPatternNone,
				Pattern.SemiGray75 => XlPattern.xlPatternSemiGray75,
				Pattern.Solid => XlPattern.xlPatternSolid,
				Pattern.Up => XlPattern.xlPatternUp,
				Pattern.Vertical => XlPattern.xlPatternVertical,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Chooses which line of a range a border applies to: the four outer edges, the two inside
		/// lines or the two diagonals. Any other value throws.
		/// </summary>
		public static XlBorderPosition GetXlBorderPosition(BorderPosition position) {
			return position switch {
				BorderPosition.DiagonalDown => XlBorderPosition.xlDiagonalDown,
				BorderPosition.DiagonalUp => XlBorderPosition.xlDiagonalUp,
				BorderPosition.EdgeBottom => XlBorderPosition.xlEdgeBottom,
				BorderPosition.EdgeLeft => XlBorderPosition.xlEdgeLeft,
				BorderPosition.EdgeRight => XlBorderPosition.xlEdgeRight,
				BorderPosition.EdgeTop => XlBorderPosition.xlEdgeTop,
				BorderPosition.InsideHorizontal => XlBorderPosition.xlInsideHorizontal,
				BorderPosition.InsideVertical => XlBorderPosition.xlInsideVertical,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// LineStyle.None becomes xlLineStyleNone, the only arm whose target is not just the source
		/// name with an xl prefix. The other seven add the prefix, and unlisted values throw.
		/// </summary>
		public static XlLineStyle GetXlLineStyle(LineStyle lineStyle) {
			return lineStyle switch {
				LineStyle.Continuous => XlLineStyle.xlContinuous,
				LineStyle.Dash => XlLineStyle.xlDash,
				LineStyle.DashDot => XlLineStyle.xlDashDot,
				LineStyle.DashDotDot => XlLineStyle.xlDashDotDot,
				LineStyle.Dot => XlLineStyle.xlDot,
				LineStyle.Double => XlLineStyle.xlDouble,
				LineStyle.None => XlLineStyle.xlLineStyleNone,
				LineStyle.SlantDashDot => XlLineStyle.xlSlantDashDot,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Only the four listed weights convert; every other value throws ArgumentException.
		/// </summary>
		public static XlLineWeight GetXlLineWeight(LineWeight lineWeight) {
			return lineWeight switch {
				LineWeight.Hairline => XlLineWeight.xlHairline,
				LineWeight.Medium => XlLineWeight.xlMedium,
				LineWeight.Thick => XlLineWeight.xlThick,
				LineWeight.Thin => XlLineWeight.xlThin,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Maps BoolState to a bool, so only True and False pass through. Any other BoolState value
		/// throws instead of being read as either one.
		/// </summary>
		public static bool GetBool(BoolState boolState) {
			return boolState switch {
				BoolState.True => true,
				BoolState.False => false,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// UnderlineStyle.Accounting maps to xlUnderlineStyleSingleAccounting, the single-line
		/// partner of DoubleAccounting. The other four arms match by name, and unlisted values
		/// throw.
		/// </summary>
		public static XlUnderlineStyle GetXlUnderlineStyle(UnderlineStyle underlineStyle) {
			return underlineStyle switch {
				UnderlineStyle.Double => XlUnderlineStyle.xlUnderlineStyleDouble,
				UnderlineStyle.DoubleAccounting => XlUnderlineStyle.xlUnderlineStyleDoubleAccounting,
				UnderlineStyle.None => XlUnderlineStyle.xlUnderlineStyleNone,
				UnderlineStyle.Single => XlUnderlineStyle.xlUnderlineStyleSingle,
				UnderlineStyle.Accounting => XlUnderlineStyle.xlUnderlineStyleSingleAccounting,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Accepts only Pdf and Xps. Any other FileType throws ArgumentException, so a caller
		/// exporting to a fixed format must pass one of these two.
		/// </summary>
		public static XlFixedFormatType GetXlFixedFormatType(FileType fileType) {
			return fileType switch {
				FileType.Pdf => XlFixedFormatType.xlTypePDF,
				FileType.Xps => XlFixedFormatType.xlTypeXPS,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Two export qualities convert; any other value throws.
		/// </summary>
		public static XlFixedFormatQuality GetXlFixedFormatQuality(FixedFormatQuality quality) {
			return quality switch {
				FixedFormatQuality.Standard => XlFixedFormatQuality.xlQualityStandard,
				FixedFormatQuality.Minimum => XlFixedFormatQuality.xlQualityMinimum,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Unlike the converters above, an unmatched PaperKind does not throw: Custom, or any kind
		/// without an arm, becomes xlPaperUser. Names are reordered between the two enums, for
		/// example Number10Envelope becomes xlPaperEnvelope10 and GermanLegalFanfold becomes
		/// xlPaperFanfoldLegalGerman, so a new arm must be matched by meaning, not by spelling.
		/// </summary>
		public static XlPaperSize GetXlPaperSize(PaperKind paperKind) {
			return paperKind switch {
				PaperKind.Standard10x14 => XlPaperSize.xlPaper10x14,
				PaperKind.Standard11x17 => XlPaperSize.xlPaper11x17,
				PaperKind.A3 => XlPaperSize.xlPaperA3,
				PaperKind.A4 => XlPaperSize.xlPaperA4,
				PaperKind.A4Small => XlPaperSize.xlPaperA4Small,
				PaperKind.A5 => XlPaperSize.xlPaperA5,
				PaperKind.B4 => XlPaperSize.xlPaperB4,
				PaperKind.B5 => XlPaperSize.xlPaperB5,
				PaperKind.CSheet => XlPaperSize.xlPaperCsheet,
				PaperKind.DSheet => XlPaperSize.xlPaperDsheet,
				PaperKind.Number10Envelope => XlPaperSize.xlPaperEnvelope10,
				PaperKind.Number11Envelope => XlPaperSize.xlPaperEnvelope11,
				PaperKind.Number12Envelope => XlPaperSize.xlPaperEnvelope12,
				PaperKind.Number14Envelope => XlPaperSize.xlPaperEnvelope14,
				PaperKind.Number9Envelope => XlPaperSize.xlPaperEnvelope9,
				PaperKind.B4Envelope => XlPaperSize.xlPaperEnvelopeB4,
				PaperKind.B5Envelope => XlPaperSize.xlPaperEnvelopeB5,
				PaperKind.B6Envelope => XlPaperSize.xlPaperEnvelopeB6,
				PaperKind.C3Envelope => XlPaperSize.xlPaperEnvelopeC3,
				PaperKind.C4Envelope => XlPaperSize.xlPaperEnvelopeC4,
				PaperKind.C5Envelope => XlPaperSize.xlPaperEnvelopeC5,
				PaperKind.C6Envelope => XlPaperSize.xlPaperEnvelopeC6,
				PaperKind.C65Envelope => XlPaperSize.xlPaperEnvelopeC65,
				PaperKind.DLEnvelope => XlPaperSize.xlPaperEnvelopeDL,
				PaperKind.ItalyEnvelope => XlPaperSize.xlPaperEnvelopeItaly,
				PaperKind.MonarchEnvelope => XlPaperSize.xlPaperEnvelopeMonarch,
				PaperKind.PersonalEnvelope => XlPaperSize.xlPaperEnvelopePersonal,
				PaperKind.ESheet => XlPaperSize.xlPaperEsheet,
				PaperKind.Executive => XlPaperSize.xlPaperExecutive,
				PaperKind.GermanLegalFanfold => XlPaperSize.xlPaperFanfoldLegalGerman,
				PaperKind.GermanStandardFanfold => XlPaperSize.xlPaperFanfoldStdGerman,
				PaperKind.USStandardFanfold => XlPaperSize.xlPaperFanfoldUS,
				PaperKind.Folio => XlPaperSize.xlPaperFolio,
				PaperKind.Ledger => XlPaperSize.xlPaperLedger,
				PaperKind.Legal => XlPaperSize.xlPaperLegal,
				PaperKind.Letter => XlPaperSize.xlPaperLetter,
				PaperKind.LetterSmall => XlPaperSize.xlPaperLetterSmall,
				PaperKind.Note => XlPaperSize.xlPaperNote,
				PaperKind.Quarto => XlPaperSize.xlPaperQuarto,
				PaperKind.Statement => XlPaperSize.xlPaperStatement,
				PaperKind.Tabloid => XlPaperSize.xlPaperTabloid,
				_ => XlPaperSize.xlPaperUser,
			};
		}
		/// <summary>
		/// Reverses GetXlPaperSize using the same forty-one pairs, and any size without an arm,
		/// xlPaperUser included, becomes PaperKind.Custom. A round trip keeps Custom as Custom
		/// (Custom -&gt; xlPaperUser -&gt; Custom), but a kind with no arm, such as PaperKind.A6,
		/// also comes back as Custom instead of as itself.
		/// </summary>
		public static PaperKind GetPaperKind(XlPaperSize paperSize) {
			return paperSize switch {
				XlPaperSize.xlPaper10x14 => PaperKind.Standard10x14,
				XlPaperSize.xlPaper11x17 => PaperKind.Standard11x17,
				XlPaperSize.xlPaperA3 => PaperKind.A3,
				XlPaperSize.xlPaperA4 => PaperKind.A4,
				XlPaperSize.xlPaperA4Small => PaperKind.A4Small,
				XlPaperSize.xlPaperA5 => PaperKind.A5,
				XlPaperSize.xlPaperB4 => PaperKind.B4,
				XlPaperSize.xlPaperB5 => PaperKind.B5,
				XlPaperSize.xlPaperCsheet => PaperKind.CSheet,
				XlPaperSize.xlPaperDsheet => PaperKind.DSheet,
				XlPaperSize.xlPaperEnvelope10 => PaperKind.Number10Envelope,
				XlPaperSize.xlPaperEnvelope11 => PaperKind.Number11Envelope,
				XlPaperSize.xlPaperEnvelope12 => PaperKind.Number12Envelope,
				XlPaperSize.xlPaperEnvelope14 => PaperKind.Number14Envelope,
				XlPaperSize.xlPaperEnvelope9 => PaperKind.Number9Envelope,
				XlPaperSize.xlPaperEnvelopeB4 => PaperKind.B4Envelope,
				XlPaperSize.xlPaperEnvelopeB5 => PaperKind.B5Envelope,
				XlPaperSize.xlPaperEnvelopeB6 => PaperKind.B6Envelope,
				XlPaperSize.xlPaperEnvelopeC3 => PaperKind.C3Envelope,
				XlPaperSize.xlPaperEnvelopeC4 => PaperKind.C4Envelope,
				XlPaperSize.xlPaperEnvelopeC5 => PaperKind.C5Envelope,
				XlPaperSize.xlPaperEnvelopeC6 => PaperKind.C6Envelope,
				XlPaperSize.xlPaperEnvelopeC65 => PaperKind.C65Envelope,
				XlPaperSize.xlPaperEnvelopeDL => PaperKind.DLEnvelope,
				XlPaperSize.xlPaperEnvelopeItaly => PaperKind.ItalyEnvelope,
				XlPaperSize.xlPaperEnvelopeMonarch => PaperKind.MonarchEnvelope,
				XlPaperSize.xlPaperEnvelopePersonal => PaperKind.PersonalEnvelope,
				XlPaperSize.xlPaperEsheet => PaperKind.ESheet,
				XlPaperSize.xlPaperExecutive => PaperKind.Executive,
				XlPaperSize.xlPaperFanfoldLegalGerman => PaperKind.GermanLegalFanfold,
				XlPaperSize.xlPaperFanfoldStdGerman => PaperKind.GermanStandardFanfold,
				XlPaperSize.xlPaperFanfoldUS => PaperKind.USStandardFanfold,
				XlPaperSize.xlPaperFolio => PaperKind.Folio,
				XlPaperSize.xlPaperLedger => PaperKind.Ledger,
				XlPaperSize.xlPaperLegal => PaperKind.Legal,
				XlPaperSize.xlPaperLetter => PaperKind.Letter,
				XlPaperSize.xlPaperLetterSmall => PaperKind.LetterSmall,
				XlPaperSize.xlPaperNote => PaperKind.Note,
				XlPaperSize.xlPaperQuarto => PaperKind.Quarto,
				XlPaperSize.xlPaperStatement => PaperKind.Statement,
				XlPaperSize.xlPaperTabloid => PaperKind.Tabloid,
				_ => PaperKind.Custom,
			};
		}
		/// <summary>
		/// Twenty-five shape types map by name with the mso prefix. ShapeType.Unknown, which
		/// GetShapeType produces, has no arm here and throws, so a shape read back as Unknown
		/// cannot be converted forward again.
		/// </summary>
		public static MsoShapeType GetMsoShapeType(ShapeType shapeType) {
			return shapeType switch {
				ShapeType.AutoShape => MsoShapeType.msoAutoShape,
				ShapeType.Callout => MsoShapeType.msoCallout,
				ShapeType.Canvas => MsoShapeType.msoCanvas,
				ShapeType.Chart => MsoShapeType.msoChart,
				ShapeType.Comment => MsoShapeType.msoComment,
				ShapeType.Diagram => MsoShapeType.msoDiagram,
				ShapeType.EmbeddedOLEObject => MsoShapeType.msoEmbeddedOLEObject,
				ShapeType.FormControl => MsoShapeType.msoFormControl,
				ShapeType.Freeform => MsoShapeType.msoFreeform,
				ShapeType.Group => MsoShapeType.msoGroup,
				ShapeType.IgxGraphic => MsoShapeType.msoIgxGraphic,
				ShapeType.Ink => MsoShapeType.msoInk,
				ShapeType.InkComment => MsoShapeType.msoInkComment,
				ShapeType.Line => MsoShapeType.msoLine,
				ShapeType.LinkedOLEObject => MsoShapeType.msoLinkedOLEObject,
				ShapeType.LinkedPicture => MsoShapeType.msoLinkedPicture,
				ShapeType.Media => MsoShapeType.msoMedia,
				ShapeType.OLEControlObject => MsoShapeType.msoOLEControlObject,
				ShapeType.Picture => MsoShapeType.msoPicture,
				ShapeType.Placeholder => MsoShapeType.msoPlaceholder,
				ShapeType.ScriptAnchor => MsoShapeType.msoScriptAnchor,
				ShapeType.ShapeTypeMixed => MsoShapeType.msoShapeTypeMixed,
				ShapeType.Table => MsoShapeType.msoTable,
				ShapeType.TextBox => MsoShapeType.msoTextBox,
				ShapeType.TextEffect => MsoShapeType.msoTextEffect,
				_ => throw new ArgumentException(),
			};
		}
		/// <summary>
		/// Any MsoShapeType without an arm becomes ShapeType.Unknown instead of throwing, so an
		/// unlisted shape kind yields a value, not an exception. Mixed selections come back as
		/// ShapeTypeMixed.
		/// </summary>
		public static ShapeType GetShapeType(MsoShapeType shapeType) {
			return shapeType switch {
				MsoShapeType.msoAutoShape => ShapeType.AutoShape,
				MsoShapeType.msoCallout => ShapeType.Callout,
				MsoShapeType.msoCanvas => ShapeType.Canvas,
				MsoShapeType.msoChart => ShapeType.Chart,
				MsoShapeType.msoComment => ShapeType.Comment,
				MsoShapeType.msoDiagram => ShapeType.Diagram,
				MsoShapeType.msoEmbeddedOLEObject => ShapeType.EmbeddedOLEObject,
				MsoShapeType.msoFormControl => ShapeType.FormControl,
				MsoShapeType.msoFreeform => ShapeType.Freeform,
				MsoShapeType.msoGroup => ShapeType.Group,
				MsoShapeType.msoIgxGraphic => ShapeType.IgxGraphic,
				MsoShapeType.msoInk => ShapeType.Ink,
				MsoShapeType.msoInkComment => ShapeType.InkComment,
				MsoShapeType.msoLine => ShapeType.Line,
				MsoShapeType.msoLinkedOLEObject => ShapeType.LinkedOLEObject,
				MsoShapeType.msoLinkedPicture => ShapeType.LinkedPicture,
				MsoShapeType.msoMedia => ShapeType.Media,
				MsoShapeType.msoOLEControlObject => ShapeType.OLEControlObject,
				MsoShapeType.msoPicture => ShapeType.Picture,
				MsoShapeType.msoPlaceholder => ShapeType.Placeholder,
				MsoShapeType.msoScriptAnchor => ShapeType.ScriptAnchor,
				MsoShapeType.msoShapeTypeMixed => ShapeType.ShapeTypeMixed,
				MsoShapeType.msoTable => ShapeType.Table,
				MsoShapeType.msoTextBox => ShapeType.TextBox,
				MsoShapeType.msoTextEffect => ShapeType.TextEffect,
				_ => ShapeType.Unknown,
			};
		}
	}
}
