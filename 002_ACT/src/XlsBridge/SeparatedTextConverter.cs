/*
 * Converts between delimited text and two-dimensional object arrays. ConvertFromText joins
 * physical lines until SplitString reports a complete record, so quoted fields can span lines, and
 * stores each record as a row. ConvertToText writes each row as one line, quoting the cells that
 * need it. Neither method disposes the reader or writer it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ACT.XlsBridge
{
	/// <summary>区切り文字テキスト変換ユーティリティーです。</summary>
	internal static class SeparatedTextConverter
	{
		/// <summary>区切り文字テキストをオブジェクト配列に変換します。</summary>
		/// <param name="reader">入力テキストのストリームです。</param>
		/// <param name="delimiter">区切り文字です。</param>
		/// <param name="maxCellNum">最大セル数です。</param>
		/// <returns>オブジェクト配列です。</returns>
		public static object[,] ConvertFromText(StreamReader reader, char delimiter, int maxCellNum)
		{
			object[,] values = null;
			try
			{
				List<string[]> strs = new List<string[]>();
				int rows = 0;
				int columns = 0;
				string str = "";
				// The cell limit is checked before each read against the widest record so far.
				// With maxCellNum 6 and three-column records, reading stops after two rows.
				while (rows * columns < maxCellNum && reader.Peek() >= 0)
				{
					str += reader.ReadLine();
					List<string> fields;
					// At end of stream an incomplete quoted record is accepted as it is, so no
					// read text is left unstored.
					if (SplitString(str, delimiter, out fields) || reader.Peek() < 0)
					{
						if (columns < fields.Count)
						{
							columns = fields.Count;
						}
						strs.Add(fields.ToArray());
						rows++;
						str = "";
					}
					else
					{
						// The line break that ReadLine removed is put back, so a quoted field
						// spanning two lines keeps its newline.
						str += Environment.NewLine;
					}
				}
				// The array is as wide as the widest record, so shorter rows leave null in their
				// trailing cells.
				values = new object[rows, columns];
				for (int i = 0; i < rows; i++)
				{
					for (int j = 0; j < strs[i].Length; j++)
					{
						values[i, j] = strs[i][j];
					}
				}
			}
			catch (Exception)
			{
			}
			// An exception while reading or splitting leaves values null, and null is returned.
			return values;
		}

		/// <summary>オブジェクト配列を区切り文字テキストに変換します。</summary>
		/// <param name="values">オブジェクト配列です。</param>
		/// <param name="delimiter">区切り文字です。</param>
		/// <param name="writer">オブジェクト配列出力先となるStreamWriterです。</param>
		/// <returns>成功時はtrue、それ以外はfalseを返します。</returns>
		public static bool ConvertToText(object[,] values, char delimiter, StreamWriter writer)
		{
			bool result;
			try
			{
				for (int i = 0; i < values.GetLength(0); i++)
				{
					StringBuilder str = new StringBuilder();
					for (int j = 0; j < values.GetLength(1); j++)
					{
						if (j != 0)//初回ではない場合のみ
						{
							str.Append(delimiter);
						}
						String cellText = null;
						if (values[i, j] != null)
						{
							cellText = values[i, j].ToString();
							//NOTE: 改行, ダブルクォーテーション, 区切り文字 含む場合はダブルクォーテーションで囲む
							bool quote = false;
							// With a comma delimiter, the cell text say "hi" is written as "say
							// ""hi""". A null cell becomes an empty field.
							if (cellText.Contains('\r') || cellText.Contains('\n') || cellText.Contains('"') || cellText.Contains(delimiter))
							{
								quote = true;
							}
							cellText = cellText.Replace("\"", "\"\"");
							if (quote)
							{
								cellText = string.Format("\"{0}\"", cellText);
							}
						}
						str.Append(cellText);
					}
					writer.WriteLine(str);
				}
				result = true;
			}
			catch (Exception)
			{
				throw;
			}
			return result;
		}

		//NOTE: Microsoft.VisualBasic.FileSystem.Inputを参考にしています。
		private static bool SplitString(string str, char delimiter, out List<string> fields)
		{
			// Returns false only when a quoted field has no closing quote, telling the caller to
			// append the next line and retry. The unfinished text is still added as a field.
			fields = new List<string>();
			bool isComp = true;
			//空文字時
			if (string.IsNullOrEmpty(str))
			{
				fields.Add("");
				return isComp;
			}
			int pos = 0;
			while (pos < str.Length)
			{
				if (str[pos] != '"')
				{
					int index = str.IndexOfAny(new char[] { delimiter, '\r', '\n' }, pos);
					if (index == -1)
					{
						fields.Add(str.Substring(pos, str.Length - pos));
						break;
					}
					else
					{
						//デリミタだった場合のみ
						if (str[index] == delimiter)
						{
							fields.Add(str.Substring(pos, index - pos));
							pos = index + 1;
						}
						else
						{
							// An unquoted field that reaches CR or LF throws. ConvertFromText
							// catches the exception and returns null.
							throw new Exception();
						}
					}
				}
				else
				{
					//""で囲っているもの
					int pos2 = pos + 1;
					bool isComp2 = false;
					while (pos2 < str.Length)
					{
						int index = str.IndexOf('"', pos2);
						if (index == -1)
						{
							break;
						}
						else
						{
							if (index + 1 < str.Length)
							{
								//"デリミタだった場合のみ
								if (str[index + 1] == delimiter)
								{
									// Doubled quotes inside the field are collapsed. For
									// example, "a""b" yields a"b.
									fields.Add(str.Substring(pos + 1, index - pos - 1).Replace("\"\"", "\""));
									pos = index + 2;
									isComp2 = true;
								}
								else if (str[index + 1] == '"')
								{
									// A doubled quote is an escaped quote inside the field, so
									// scanning skips past both characters.
									pos2 = index + 2;
								}
								else
								{
									// A lone quote not followed by the delimiter stays part of the
									// field, and scanning continues after it.
									pos2 = index + 1;
								}
								if (isComp2)
								{
									break;
								}
							}
							else
							{
								// A closing quote at the very end of the text ends the last field.
								fields.Add(str.Substring(pos + 1, index - pos - 1).Replace("\"\"", "\""));
								pos = index + 1;
								isComp2 = true;
								break;
							}
						}
					}
					if (!isComp2)
					{
						fields.Add(str.Substring(pos, str.Length - pos));
						pos = str.Length;
						isComp = false;
					}
				}
			}
			return isComp;
		}
	}
}
