/*
 * Parses tab-separated format text into CellFormat objects. Each line holds a range address in
 * field 0, a format kind in field 1, and key=value settings in the remaining fields.
 * ConvertToCellFormatSub picks a Create method by kind, and each Create method builds its format's
 * CellRange and fills properties through the Get helpers. Lines with fewer than two fields, or
 * with an unknown kind, are skipped. A bad address, an unknown key, a malformed pair or a value
 * its getter rejects throws, and both public entry points catch that and return null instead of a
 * partial collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ACT.XlsBridge
{
	/// <summary>書式テキスト変換ユーティリティーです。</summary>
	public static class FormatTextConverter
	{
		private static readonly char[] TabSplitter = new char[] { '\t' };
		private static readonly char[] EqualSplitter = new char[] { '=' };

		/// <summary>
		/// 指定したテキストファイルからCellFormatのコレクションに変換します。
		/// </summary>
		/// <param name="path">入力対象のテキストファイルです。</param>
		/// <param name="encoding">入力対象となるテキストファイルの文字コードです。</param>
		/// <returns>CellFormatのコレクションです。</returns>
		public static ICollection<CellFormat> ConvertToCellFormat(string path, Encoding encoding)
		{
			try
			{
				ICollection<CellFormat> cellFormats = new List<CellFormat>();
				using (var reader = new StreamReader(path, encoding))
				{
					while (reader.Peek() >= 0)
					{
						// ReadLine strips line endings and each line is handled on its own, so one
						// format spec must fit on a single line.
						ConvertToCellFormatSub(reader.ReadLine(), cellFormats);
					}
				}
				return cellFormats;
			}
			catch (Exception)
			{
				// Any failure discards everything read so far, whether it is a missing file, a
				// read error or one bad line.
				return null;
			}
		}

		/// <summary>
		/// 任意のListから、CellFormatのコレクションに変換します。
		/// </summary>
		/// <param name="lines">書式のテキストデータです。</param>
		/// <returns>CellFormatのコレクションです。</returns>
		public static ICollection<CellFormat> ConvertToCellFormat(IList<String> lines)
		{
			try
			{
				ICollection<CellFormat> cellFormats = new List<CellFormat>();
				for (int i = 0; i < lines.Count; i++)
				{
					ConvertToCellFormatSub(lines[i], cellFormats);
				}
				return cellFormats;
			}
			catch (Exception)
			{
				// A null list or any bad line yields null, matching the file-based overload.
				return null;
			}
		}

		private static void ConvertToCellFormatSub(string line, ICollection<CellFormat> formats)
		{
			// Example line: "A1:C3", TAB, "FONT", TAB, "BOLD=1", TAB, "SIZE=12" gives a FontFormat
			// on A1:C3 with Bold set to True and Size set to 12.
			string[] fields = line.Split(TabSplitter);
			if (fields.Length >= 2)
			{
				CellFormat cellFormat = null;
				// The kind is trimmed and upper-cased, so "font" and " Font " both match. Any
				// other kind leaves cellFormat null, and the line is dropped.
				switch (fields[1].Trim().ToUpper())
				{
					case "ALIGNMENT":
						cellFormat = CreateAlignmentFormat(fields);
						break;
					case "BACKGROUND":
						cellFormat = CreateBackgroundFormat(fields);
						break;
					case "BORDER":
						cellFormat = CreateBorderFormat(fields);
						break;
					case "FONT":
						cellFormat = CreateFontFormat(fields);
						break;
					case "NUMBERFORMAT":
						cellFormat = CreateNumberFormat(fields);
						break;
					case "SIZE":
						cellFormat = CreateSizeFormat(fields);
						break;
				}
				if (cellFormat != null)
				{
					formats.Add(cellFormat);
				}
			}
		}

		private static BorderFormat CreateBorderFormat(String[] fields)
		{
			BorderFormat border = new BorderFormat();
			// Field 0 goes straight to the CellRange constructor, so an invalid address throws and
			// fails the whole conversion.
			border.Range = new CellRange(fields[0]);
			{
				// Settings start at field 2. Blank fields, such as those produced by doubled tabs,
				// are ignored.
				for (int i = 2; i < fields.Length; i++)
				{
					if (!String.IsNullOrWhiteSpace(fields[i]))
					{
						// Keys are trimmed and upper-cased, but values pass on as written. A value
						// that itself contains '=' splits into more than two parts and is
						// rejected.
						String[] values = fields[i].Split(EqualSplitter);
						if (values.Length == 2)
						{
							switch (values[0].Trim().ToUpper())
							{
								case "POSITION":
									border.Position = GetBorderPosition(values[1]);
									break;
								case "LINESTYLE":
									border.LineStyle = GetLineStyle(values[1]);
									break;
								case "WEIGHT":
									border.Weight = GetLineWeight(values[1]);
									break;
								case "COLOR":
									border.Color = GetColor(values[1]);
									break;
								default:
									throw new ArgumentException();
							}
						}
						else
						{
							throw new ArgumentException();
						}
					}
				}
			}
			return border;
		}

		private static NumberFormat CreateNumberFormat(String[] fields)
		{
			NumberFormat number = new NumberFormat();
			number.Range = new CellRange(fields[0]);
			for (int i = 2; i < fields.Length; i++)
			{
				if (!String.IsNullOrWhiteSpace(fields[i]))
				{
					String[] values = fields[i].Split(EqualSplitter);
					if (values.Length == 2)
					{
						switch (values[0].Trim().ToUpper())
						{
							case "FORMAT":
								// The format text is stored untrimmed, so spaces around it are
								// kept.
								number.Format = values[1];
								break;
							default:
								throw new ArgumentException();
						}
					}
					else
					{
						throw new ArgumentException();
					}
				}
			}
			return number;
		}

		private static AlignmentFormat CreateAlignmentFormat(String[] fields)
		{
			AlignmentFormat alignment = new AlignmentFormat();
			alignment.Range = new CellRange(fields[0]);
			{
				for (int i = 2; i < fields.Length; i++)
				{
					if (!String.IsNullOrWhiteSpace(fields[i]))
					{
						String[] values = fields[i].Split(EqualSplitter);
						if (values.Length == 2)
						{
							switch (values[0].Trim().ToUpper())
							{
								// The key must be written exactly as HORIZENTALTYPE, in any letter
								// case, to reach the horizontal setting.
								case "HORIZENTALTYPE":
									alignment.HorizontalType = GetHorizontalPosition(values[1]);
									break;
								case "VERTICALTYPE":
									alignment.VerticalType = GetVerticalPosition(values[1]);
									break;
								default:
									throw new ArgumentException();
							}
						}
						else
						{
							throw new ArgumentException();
						}
					}
				}
			}
			return alignment;
		}

		private static BackgroundFormat CreateBackgroundFormat(String[] fields)
		{
			BackgroundFormat background = new BackgroundFormat();
			background.Range = new CellRange(fields[0]);
			for (int i = 2; i < fields.Length; i++)
			{
				if (!String.IsNullOrWhiteSpace(fields[i]))
				{
					String[] values = fields[i].Split(EqualSplitter);
					if (values.Length == 2)
					{
						switch (values[0].Trim().ToUpper())
						{
							case "BACKGROUNDCOLOR":
								background.BackgroundColor = GetColor(values[1]);
								break;
							case "PATTERN":
								background.Pattern = GetPattern(values[1]);
								break;
							case "PATTERNCOLOR":
								background.PatternColor = GetColor(values[1]);
								break;
							default:
								throw new ArgumentException();
						}
					}
					else
					{
						throw new ArgumentException();
					}
				}
			}
			return background;
		}

		private static SizeFormat CreateSizeFormat(String[] fields)
		{
			SizeFormat size = new SizeFormat();
			size.Range = new CellRange(fields[0]);
			{
				for (int i = 2; i < fields.Length; i++)
				{
					if (!String.IsNullOrWhiteSpace(fields[i]))
					{
						String[] values = fields[i].Split(EqualSplitter);
						if (values.Length == 2)
						{
							switch (values[0].Trim().ToUpper())
							{
								case "WIDTH":
									// GetInt32 never throws: an unparsable width or height becomes
									// -1.
									size.Width = GetInt32(values[1]);
									break;
								case "HEIGHT":
									size.Height = GetInt32(values[1]);
									break;
								case "HIDDENROW":
									size.HiddenRow = GetBoolState(values[1]);
									break;
								case "HIDDENCOLUMN":
									size.HiddenColumn = GetBoolState(values[1]);
									break;
								default:
									throw new ArgumentException();
							}
						}
						else
						{
							throw new ArgumentException();
						}
					}
				}
			}
			return size;
		}

		private static FontFormat CreateFontFormat(String[] fields)
		{
			FontFormat font = new FontFormat();
			{
				font.Range = new CellRange(fields[0]);
				for (int i = 2; i < fields.Length; i++)
				{
					if (!String.IsNullOrWhiteSpace(fields[i]))
					{
						String[] values = fields[i].Split(EqualSplitter);
						if (values.Length == 2)
						{
							switch (values[0].Trim().ToUpper())
							{
								case "FONTNAME":
									// The font name is stored untrimmed. A blank name is later
									// skipped by FontFormat.Apply.
									font.FontName = values[1];
									break;
								case "SIZE":
									font.Size = GetInt32(values[1]);
									break;
								case "COLOR":
									font.Color = GetColor(values[1]);
									break;
								case "BOLD":
									font.Bold = GetBoolState(values[1]);
									break;
								case "ITALIC":
									font.Italic = GetBoolState(values[1]);
									break;
								case "STRIKETHROUGH":
									font.Strikethrough = GetBoolState(values[1]);
									break;
								case "SUBSCRIPT":
									font.Subscript = GetBoolState(values[1]);
									break;
								case "SUPERSCRIPT":
									font.Superscript = GetBoolState(values[1]);
									break;
								case "SHADOW":
									font.Shadow = GetBoolState(values[1]);
									break;
								case "UNDERLINESTYLE":
									font.UnderlineStyle = GetUnderlineStyle(values[1]);
									break;
								default:
									throw new ArgumentException();
							}
						}
						else
						{
							throw new ArgumentException();
						}
					}
				}
			}
			return font;
		}

		#region GetValue

		private static BorderPosition GetBorderPosition(string value)
		{
			int val;
			// Each enum getter follows this pattern: parse an integer, confirm it with the
			// matching Validate helper, then cast. Anything else throws, and the whole conversion
			// returns null.
			if (int.TryParse(value, out val) && BorderPositionUtilities.Validate(val))
			{
				return (BorderPosition)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static LineStyle GetLineStyle(string value)
		{
			int val;
			if (int.TryParse(value, out val) && LineStyleUtilities.Validate(val))
			{
				return (LineStyle)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static LineWeight GetLineWeight(string value)
		{
			int val;
			if (int.TryParse(value, out val) && LineWeightUtilities.Validate(val))
			{
				return (LineWeight)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static Color GetColor(string value)
		{
			// Expects "(r,g,b)" with unsigned decimal components. Spaces are removed first, so "(
			// 255, 0, 0 )" gives Color(255, 0, 0), while a missing parenthesis or a minus sign
			// throws.
			var regEx = new Regex(@"^\s*\(\s*([0-9]+)\s*,\s*([0-9]+)\s*,\s*([0-9]+)\s*\)\s*$");
			var match = regEx.Match(value.Replace(" ", ""));
			if (match.Success && match.Groups.Count == 4)
			{
				return new Color(Convert.ToInt32(match.Groups[1].Value), Convert.ToInt32(match.Groups[2].Value), Convert.ToInt32(match.Groups[3].Value));
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static HorizontalPosition GetHorizontalPosition(string value)
		{
			int val;
			if (Int32.TryParse(value, out val) && HorizontalPositionUtilities.Validate(val))
			{
				return (HorizontalPosition)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static VerticalPosition GetVerticalPosition(string value)
		{
			int val;
			if (Int32.TryParse(value, out val) && VerticalPositionUtilities.Validate(val))
			{
				return (VerticalPosition)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static Pattern GetPattern(string value)
		{
			int val;
			if (Int32.TryParse(value, out val) && PatternUtilities.Validate(val))
			{
				return (Pattern)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private static int GetInt32(string value)
		{
			int val;
			// Unlike the enum getters, this trims the text and falls back to -1 instead of
			// throwing.
			if (!Int32.TryParse(value.Trim(), out val))
			{
				val = -1;
			}
			return val;
		}

		private static BoolState GetBoolState(string value)
		{
			int val;
			// Any integer other than 0 means True, so "2" gives True. Text that is not an integer
			// gives Ignore rather than an error.
			if (!int.TryParse(value, out val))
			{
				return BoolState.Ignore;
			}
			else
			{
				return (val != 0) ? BoolState.True : BoolState.False;
			}
		}

		private static UnderlineStyle GetUnderlineStyle(string value)
		{
			int val;
			if (int.TryParse(value, out val) && UnderlineStyleUtilities.Validate(val))
			{
				return (UnderlineStyle)val;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		#endregion
	}
}
