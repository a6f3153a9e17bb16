/*
 * Static helpers for sheet names, cell address notation and file types. Addresses move between
 * text and numeric row and column values. In text, the markers "+" and "*" map to -1 and -2, and a
 * missing part maps to 0. ConvertToA1Format writes these forms, and ConvertFromA1Format and
 * ConvertFromR1C1Format read text back into a CellPosition, returning null when they cannot parse
 * it.
 */
using System;
using System.Text.RegularExpressions;

namespace ACT.XlsBridge
{
	internal static class Functions
	{
		/// <summary>シート名を規則に従うように修正します。</summary>
		/// <param name="sheetName">修正対象となるシート名です。</param>
		/// <returns>修正されたシート名を返します。</returns>
		public static String NormalizeSheetName(String sheetName)
		{
			// Only the 31-character limit is enforced here. Characters that ValidateSheetName
			// rejects are left in place.
			if (sheetName.Length > 31)
			{
				return sheetName.Substring(0, 31);
			}
			else
			{
				return sheetName;
			}
		}

		/// <summary>シートの名称が有効かどうかを返します。</summary>
		/// <param name="name">チェック対象となるシート名です。</param>
		/// <returns>有効な場合はtrue、それ以外はfalseを返します。</returns>
		public static bool ValidateSheetName(String name)
		{
			if (name.Length > 31)
			{
				return false;
			}
			else
			{
				// Both the ASCII and the full-width form of each listed character are rejected.
				char[] invalidCharactors = new char[] { ':', '：', '\\', '￥', '?', '？', '[', '［', ']', '］', '/', '／', '*', '＊' };
				if (name.IndexOfAny(invalidCharactors) >= 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 指定した行番号、列番号をExcelのA1形式に変換します。
		/// </summary>
		/// <param name="row">1から始まる行番号を指定します。</param>
		/// <param name="column">1から始まる列番号を指定します。</param>
		/// <returns>A1形式の文字列を返します。</returns>
		public static String ConvertToA1Format(Int32 row, Int32 column)
		{
			// Row 3 with column 28 gives "AB3". A column of -1 gives "+", a column of 0 gives an
			// empty column part, and any value below -2 yields null.
			if (column < -2 || row < -2)
				return null;

			String a1Column;
			if (column > 0)
				a1Column = ConvertToColumnString(column);
			else if (column == -1)
				a1Column = "+";
			else if (column == -2)
				a1Column = "*";
			else
				a1Column = "";

			String a1Row;
			if (row > 0)
				a1Row = row.ToString();
			else if (row == -1)
				a1Row = "+";
			else if (row == -2)
				a1Row = "*";
			else
				a1Row = "";

			return a1Column + a1Row;
		}

		/// <summary>
		/// Excelの行列指定(A1形式)から行番号、列にセルポジションを返します。
		/// </summary>
		/// <param name="a1Format">A1形式の文字列を指定します。</param>
		/// <returns>行番号、列番号の入ったCellPositionを返します。</returns>
		public static CellPosition ConvertFromA1Format(String a1Format)
		{
			if (String.IsNullOrWhiteSpace(a1Format))
			{
				return null;
			}
			String letterPart = "";
			String numericPart = "";
			{
				// The column-only form is tried first: letters, or "+#" or "*#" with the '#'
				// dropped. "C" gives row 0, column 3.
				Regex regEx = new Regex(String.Format(@"^([A-Z]+|\{0}{2}|\{1}{2})$", "+", "*", "#"));
				var match = regEx.Match(a1Format.ToUpper());
				if (match.Success)
				{
					letterPart = match.Groups[1].Value.Replace("#", "");
				}
				else
				{
					// Next comes the row-only form: a number without a leading zero, or "#+" or
					// "#*". "#+" gives row -1, column 0.
					regEx = new Regex(String.Format(@"^([1-9]+[0-9]*|{2}\{0}|{2}\{1})$", "+", "*", "#"));
					match = regEx.Match(a1Format.ToUpper());
					if (match.Success)
					{
						numericPart = match.Groups[1].Value.Replace("#", "");
					}
					else
					{
						// Last comes the combined form: "B*" gives row -2, column 2. Text that
						// matches none of the three forms returns null.
						regEx = new Regex(String.Format(@"^([A-Z]+|\{0}|\{1})([1-9]+[0-9]*|\{0}|\{1})$", "+", "*"));
						match = regEx.Match(a1Format.ToUpper());
						if (!match.Success)
						{
							return null;
						}
						letterPart = match.Groups[1].Value;
						numericPart = match.Groups[2].Value;
					}
				}
			}
			int column;
			if (letterPart == "+")
			{
				column = -1;
			}
			else if (letterPart == "*")
			{
				column = -2;
			}
			else if (letterPart.Length == 0)
			{
				column = 0;
			}
			else
			{
				column = ConvertFromColumnString(letterPart);
				if (column < 1)
				{
					return null;
				}
			}
			int row;
			if (numericPart == "+")
			{
				row = -1;
			}
			else if (numericPart == "*")
			{
				row = -2;
			}
			else if (numericPart.Length == 0)
			{
				row = 0;
			}
			else
			{
				// A row number too large for an int fails TryParse, and the method returns null.
				if (!int.TryParse(numericPart, out row))
				{
					return null;
				}
			}
			return new CellPosition(row, column);
		}

		/// <summary>
		/// 行列番号からexcelの列形式(A1:)への変換を行います。
		/// </summary>
		/// <param name="column">アルファベットに変換するセルの列です</param>
		/// <returns>A1形式に変換したときの文字列です。</returns>
		public static String ConvertToColumnString(int column)
		{
			if (column <= 0)
			{
				return null;
			}
			String ret = "";
			// Uses bijective base 26: decrementing before each digit makes 26 map to "Z". For 28,
			// the first pass gives 'B' and leaves 1, the second gives 'A', and reversing yields
			// "AB".
			for (int tmp = column; tmp > 0; tmp /= 26)
			{
				tmp--;
				Char c = (char)('A' + (tmp % 26));
				ret += c;
			}
			Char[] tempArray = ret.ToCharArray();
			Array.Reverse(tempArray);
			ret = new String(tempArray);
			return ret;
		}

		/// <summary>
		/// column形式(A1:)から行列番号への変換を行います。
		/// </summary>
		/// <param name="columnStr">変換するA1形式の列です</param>
		/// <returns>列の番号を表す値です。</returns>
		public static int ConvertFromColumnString(String columnStr)
		{
			if (String.IsNullOrWhiteSpace(columnStr))
				return -1;

			var regEx = new Regex(@"^([A-Z]+)$");
			var match = regEx.Match(columnStr.ToUpper());
			if (!match.Success)
				return -1;
			var strColumn = match.Groups[1].Value;
			int column = 0;
			for (int i = 0; i < strColumn.Length; i++)
			{
				// Each letter weighs 1 to 26 times a power of 26, so "AB" gives 1 * 26 + 2 = 28. A
				// term too large for an int makes Convert.ToInt32 throw OverflowException.
				column += Convert.ToInt32(((strColumn[i] - 'A' + 1) * System.Math.Pow(26, (strColumn.Length - i - 1))));
			}
			if (column <= 0)
				return -1;
			return column;
		}

		/// <summary>
		/// 指定したExcel形式(R1C1:)から、セルポジションを返します。
		/// </summary>
		/// <param name="a1Format">R1C1形式の文字列を指定します。</param>
		/// <returns>行番号、列番号の入ったCellPositionを返します。</returns>
		public static CellPosition ConvertFromR1C1Format(String a1Format)
		{
			try
			{
				if (String.IsNullOrWhiteSpace(a1Format))
					return null;

				String rowPart = "";
				// Accepts "(row,column)" with or without the parentheses, using signed integers.
				// "(2, 3)" gives row 2, column 3, and a value below -2 returns null.
				var regEx = new Regex(@"^\s*\(\s*(-{0,1}[0-9]+)\s*,\s*(-{0,1}[0-9]+)\s*\)\s*$");
				var match = regEx.Match(a1Format);
				if (!match.Success)
				{
					regEx = new Regex(@"^\s*(-{0,1}[0-9]+)\s*,\s*(-{0,1}[0-9]+)\s*$");
					match = regEx.Match(a1Format);
					if (!match.Success)
						return null;
				}
				rowPart = match.Groups[1].Value;
				String columnPart = match.Groups[2].Value;
				int column;
				if (!int.TryParse(columnPart, out column) || column < -2)
					return null;
				int row;
				if (!int.TryParse(rowPart, out row) || row < -2)
					return null;
				return new CellPosition(row, column);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// ファイル拡張子から、ファイル種別を類推します。
		/// </summary>
		/// <param name="path">パスです。</param>
		/// <returns>ファイル拡張子から類推されたファイル種別です。</returns>
		public static FileType GetFileType(String path)
		{
			FileType result = FileType.Unknown;
			// Only the lower-cased extension decides the type. ".txt" maps to Tsv, and any
			// extension not listed maps to Unknown.
			String ext = System.IO.Path.GetExtension(path).ToLower();
			switch (ext)
			{
				case ".csv":
					result = FileType.Csv;
					break;
				case ".txt":
					result = FileType.Tsv;
					break;
				case ".xls":
					result = FileType.Xls;
					break;
				case ".xlsx":
					result = FileType.Xlsx;
					break;
				case ".xlsm":
					result = FileType.Xlsm;
					break;
				case ".xlsb":
					result = FileType.Xlsb;
					break;
				case ".ods":
					result = FileType.Ods;
					break;
				case ".pdf":
					result = FileType.Pdf;
					break;
				case ".xps":
					result = FileType.Xps;
					break;
				default:
					result = FileType.Unknown;
					break;
			}
			return result;
		}
	}
}
