using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace ACT.Utilities
{
	internal static class StringUtility
	{
		/// <summary>
		/// Get comma separated decimal
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimalPlace"></param>
		/// <returns></returns>
		public static string GetCommaSeparatedDecimal(double value, int decimalPlace)
		{
			var format = $"N{decimalPlace}";
			return value.ToString(format);
		}

		/// <summary>
		/// Custom split with tab (Escpecial \t\")
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static List<string> SplitTab(string str)
		{
			var columns = new List<string>(str.Split('\t'));
			int offset = 0;
			string escape = "";
			while (offset < columns.Count)
			{
				string s = columns[offset];
				// An empty escape means no quoted cell is open right now.
				if (String.IsNullOrEmpty(escape))
				{
					// "+1は空文字を除く処理
					if (1 < s.Length &&
						s.StartsWith("\"") && !s.EndsWith("\""))
					{
						// The tab removed by Split is put back, and the cell is taken out of the
						// list, so offset stays where it is.
						escape += s + "\t";
						// Removing shifts the next cell to offset, so offset is not advanced.
						columns.RemoveAt(offset);
						continue;
					}

					offset++;
					continue;
				}

				// 最後まで閉じていない場合は
				// 最後まで見つけて1つにまとめる
				if (s.EndsWith("\""))
				{
					escape += s;
					// The joined text replaces the closing cell in its position.
					columns[offset] = escape;
					offset++;
					escape = "";
					continue;
				}

				// If the quote is never closed, the remaining cells are used up and the partial
				// text is dropped.
				escape += s + "\t";
				columns.RemoveAt(offset);
			}

			return columns;
		}

		/// <summary>
		/// Simple Split.
		/// </summary>
		/// <remarks>
		/// SplitOptions=.None
		/// </remarks>
		/// <param name="self"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string[] Split(this string self, string separator)
		{
			// Null gives NullReferenceException, the same as a real instance call on null.
			if (self == null) throw new NullReferenceException();
			return self.Split(new string[] { separator }, StringSplitOptions.None);
		}

		/// <summary>
		/// Substring end of string.
		/// </summary>
		/// <param name="self"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">length is less than 0</exception>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string SubstringEnd(this string self, int length)
		{
			if (self == null) throw new NullReferenceException();
			if (length < 0) throw new ArgumentException("length");

			// If length is greater than the string, the whole string is returned unchanged. For
			// example "abc".SubstringEnd(2) gives "bc".
			if (self.Length >= length)
			{
				return self.Substring(self.Length - length, length);
			}
			else
			{
				return self;
			}
		}

		/// <summary>
		/// Regex is a number and length?
		/// </summary>
		/// <param name="self"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">length is less than 0</exception>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static bool IsNumberAndLength(this string self, int length)
		{
			if (self == null) throw new NullReferenceException();
			if (length < 0) throw new ArgumentException("length");

			// The doubled braces produce a literal quantifier, so length 3 gives ^[0-9]{3}$, which
			// means exactly three digits.
			var regex = new Regex(string.Format(@"^[0-9]{{{0}}}$", length));
			return regex.IsMatch(self);
		}

		/// <summary>
		/// Regex is a number or alphabet and length?
		/// </summary>
		/// <param name="self"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">length is less than 0</exception>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static bool IsAlphabetAndNumberAndLength(this string self, int length)
		{
			if (self == null) throw new NullReferenceException();
			if (length < 0) throw new ArgumentException("length");

			var regex = new Regex(string.Format(@"^[0-9a-zA-Z]{{{0}}}$", length));
			return regex.IsMatch(self);
		}

		/// <summary>
		/// Regex is a number or alphabet and length and space delimited? (Head)
		/// </summary>
		/// <param name="self"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">length is less than 0</exception>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static bool IsAlphabetAndNumberAndLengthFirst(this string self, int length)
		{
			if (self == null) throw new NullReferenceException();
			if (length < 0) throw new ArgumentException("length");

			// The token must be followed by whitespace or the end of the string, so "AB12 x"
			// matches length 4 but "AB12x" does not.
			var regex = new Regex(string.Format(@"^[0-9a-zA-Z]{{{0}}}([\s]|$)", length));
			return regex.IsMatch(self);
		}

		/// <summary>
		/// Get left string until space.
		/// </summary>
		/// <param name="self">実体</param>
		/// <returns>抜き出し文字列、先頭が空白または空文字の場合は空文字を返却する</returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string GetLeftUntilSpace(this string self)
		{
			if (self == null) throw new NullReferenceException();

			var regex = new Regex(@"^([^\s]+)");
			var match = regex.Match(self);
			if (match.Success)
			{
				// This is the whole match, which is the leading run of non-space characters. It is
				// empty when the string starts with a space.
				return match.Groups[0].Captures[0].Value;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Trim double quotations.
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string TrimDoubleQuotation(this string self)
		{
			if (self == null) throw new NullReferenceException();

			var target = new StringBuilder(self);
			if (self.IsQuoted("\""))
			{
				// The second Remove works on the already shortened builder, so target.Length
				// already reflects the first removal. For example "\"ab\"" gives "ab".
				target.Remove(0, 1).Remove(target.Length - 1, 1);
			}

			return target.ToString();
		}

		/// <summary>
		/// Unescape CSV
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string UnescapeCsv(this string self)
		{
			if (self == null) throw new NullReferenceException();
			// This removes the outer quotes and turns doubled quotes back into single ones.
			return self.TrimQuotes("\"");
		}

		/// <summary>
		/// Escape from CSV
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string EscapeCsv(this string self)
		{
			if (self == null) throw new NullReferenceException();
			// force=true means the value is always enclosed in quotes.
			return self.AddQuotes("\"", ",", true);
		}

		/// <summary>
		/// Add quote
		/// </summary>
		/// <param name="self"></param>
		/// <param name="quote"></param>
		/// <param name="separator"></param>
		/// <param name="force"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string AddQuotes(this string self, string quote, string separator, bool force)
		{
			if (self == null) throw new NullReferenceException();

			StringBuilder str = new StringBuilder(self);

			bool enclose = false;
			// A value that contains the quote always gets the quotes doubled and is enclosed. For
			// example a"b gives "a""b".
			if (self.IndexOf(quote) >= 0)
			{
				str.Replace(quote, quote + quote);
				enclose = true;
			}
			else if (force
			   || (self.IndexOf(separator) >= 0)
			   || (self.IndexOf("\r") >= 0)
			   || (self.IndexOf("\n") >= 0))
			{
				enclose = true;
			}

			if (enclose)
			{
				str.Insert(0, quote).Append(quote);
			}

			return str.ToString();
		}

		/// <summary>
		/// Trim quote
		/// </summary>
		/// <param name="self"></param>
		/// <param name="quote"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static string TrimQuotes(this string self, string quote)
		{
			if (self == null) throw new NullReferenceException();

			StringBuilder str = new StringBuilder(self);
			if (self.IsQuoted(quote))
			{
				// The inner doubled quotes are collapsed to one. Quotes that are not doubled are
				// left as they are.
				return str.Remove(0, quote.Length)
					.Remove(str.Length - quote.Length, quote.Length)
					.Replace(quote + quote, quote)
					.ToString();
			}

			return self;
		}

		/// <summary>
		/// Is quoted?
		/// </summary>
		/// <param name="self"></param>
		/// <param name="quote"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static bool IsQuoted(this string self, string quote)
		{
			if (self == null) throw new NullReferenceException();

			// The string must be at least two quotes long, so a single " is not treated as quoted.
			return !string.IsNullOrEmpty(quote) && !string.IsNullOrEmpty(self)
				&& self.Length >= quote.Length * 2
				&& self.StartsWith(quote) && self.EndsWith(quote);
		}

		/// <summary>
		/// Get limit byte string
		/// </summary>
		/// <param name="self"></param>
		/// <param name="max"></param>
		/// <param name="encoding"></param>
		/// <returns></returns>
		public static string GetLimitString(this string self, int max, Encoding encoding)
		{
			// The limit is in encoded bytes, not characters. When it is exceeded, the text is cut
			// down to max-3 bytes and "..." is appended.
			var okay = encoding.GetByteCount(self);
			if (okay > max)
			{
				var str = new StringBuilder(self);
				var okayMax = max - 3;
				while (okay > okayMax && str.Length > 0)
				{
					// Removes one character for each byte over the limit, then measures again.
					// Multi-byte characters can remove more than is needed, which is why the loop
					// checks again.
					var count = Math.Min(okay - okayMax, str.Length);
					str.Remove(str.Length - count, count);
					okay = encoding.GetByteCount(str.ToString());
				}
				return str.Append("...").ToString();
			}

			return self;
		}

		/// <summary>
		/// Append with repeat count
		/// </summary>
		/// <param name="self"></param>
		/// <param name="value"></param>
		/// <param name="repeatCount"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">repeatCount is less than 0</exception>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static StringBuilder Append(this StringBuilder self, string value, int repeatCount)
		{
			if (self == null) throw new NullReferenceException();
			if (repeatCount < 0) throw new ArgumentException("repeatCount");

			for (var i = 0; i < repeatCount; i++)
			{
				self.Append(value);
			}

			return self;
		}

		/// <summary>
		/// Append ColumnSeparator with one line and return up.
		/// </summary>
		/// <param name="self"></param>
		/// <param name="format"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static StringBuilder AppendFormatLine(this StringBuilder self, string format, params object[] args)
		{
			if (self == null) throw new NullReferenceException();

			// AppendLine appends Environment.NewLine.
			return self.AppendFormat(format, args).AppendLine();
		}

		/// <summary>
		/// Append value with separator if any value already exists.
		/// </summary>
		/// <param name="self"></param>
		/// <param name="value"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static StringBuilder AppendWithSeparator(this StringBuilder self, string value, string separator)
		{
			if (self == null) throw new NullReferenceException();

			// No separator is added before the first value.
			if (self.Length > 0)
			{
				self.Append(separator);
			}

			return self.Append(value);
		}

		/// <summary>
		/// Is empty length
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException">self is null</exception>
		public static bool IsEmpty(this StringBuilder self)
		{
			if (self == null) throw new NullReferenceException();

			return self.Length == 0;
		}
	}
}
