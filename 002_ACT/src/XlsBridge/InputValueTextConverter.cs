/*
 * Parses lines of the form range=value into InputValue items, either from a file read with a given
 * encoding or from a list of lines. Physical lines are joined with newlines until IsValidQuotation
 * calls the text complete, so a quoted value may span several lines. Each complete logical line is
 * then split at its first '='. A logical line without '=', text left unfinished at the end, or any
 * exception makes the whole call return null rather than a partial list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ACT.XlsBridge;

public static class InputValueTextConverter
{
    public static ICollection<InputValue>? ConvertToInputValue(
        string path, Encoding encoding)
    {
        try
        {
            ICollection<InputValue> inputValues
                = new List<InputValue>();
            using (var reader = new StreamReader(path, encoding))
            {
                var builder = new StringBuilder();
                // Peek gives -1 at end of stream. ReadLine drops the line break, so the else
                // branch puts a newline back when a logical line continues.
                while (reader.Peek() >= 0)
                {
                    var str = reader.ReadLine();
                    builder.Append(str);
                    if (IsValidQuotation(builder))
                    {
                        if (!ConvertToInputValueSub(
                            builder.ToString(), inputValues))
                        {
                            return null;
                        }
                        builder.Clear();
                    }
                    else
                    {
                        builder.Append(Environment.NewLine);
                    }
                }
                // Leftover text means an opened quote never closed, so the whole input is
                // rejected.
                if (builder.Length > 0)
                {
                    return null;
                }
            }

            return inputValues;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static ICollection<InputValue>? ConvertToInputValue(
        IList<string> lines)
    {
        try
        {
            ICollection<InputValue> inputValues
                = new List<InputValue>();
            var builder = new StringBuilder();
            for (var i = 0; i < lines.Count; i++)
            {
                builder.Append(lines[i]);
                if (IsValidQuotation(builder))
                {
                    if (!ConvertToInputValueSub(
                        builder.ToString(), inputValues))
                    {
                        return null;
                    }
                    builder.Clear();
                }
                else
                {
                    builder.Append(Environment.NewLine);
                }
            }
            if (builder.Length > 0)
            {
                return null;
            }

            return inputValues;
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static bool IsValidQuotation(StringBuilder str)
    {
        // Text is complete when it holds no double quote, or when everything after its first '='
        // starts and ends with a quote. For example, 'A1="x' is incomplete, but adding a newline
        // and 'y"' makes it match. A value such as A1=a"b can never match, so everything after it
        // piles up and the call returns null.
        return
            str.Length - str.ToString().Replace("\"", string.Empty).Length == 0 ||
            Regex.IsMatch(str.ToString());
    }

    private static bool ConvertToInputValueSub(
        string line, ICollection<InputValue> inputValues)
    {
        // An empty right side gives an empty value, so 'B2=' becomes range B2 with value "".
        var index = line.IndexOf(Splitter);
        if (index >= 0)
        {
            var inputValue
                = new InputValue
                {
                    Range = new CellRange(line.Substring(0, index)),
                    Value
                        = index + 1 >= line.Length ?
                        string.Empty :
                        line.Substring(index + 1, line.Length - (index + 1))
                };

            // "ABC"からABCにダブルクォートを外したものを値とする
            if (inputValue.Value.Length >= 2 &&
                inputValue.Value.StartsWith("\"") &&
                inputValue.Value.EndsWith("\""))
            {
                // Removes only the outermost pair, so inner quotes stay: ""a"" becomes "a". A
                // value that is a single quote character is kept as is, because the check needs at
                // least two characters.
                inputValue.Value
                    = inputValue.Value.Remove(
                        inputValue.Value.Length - 1, 1).Remove(0, 1);
            }

            inputValues.Add(inputValue);

            return true;
        }

        return false;
    }

    /// <summary>
    /// 「=」の後の値全体がダブルクォーテーションで囲まれているかをチェックする正規表現。
    /// ダブルクォーテーション数が０かどうかは、
    /// IsValidQuotationで行ってから、IsMatchを呼んでいる。
    /// </summary>
    private static readonly Regex Regex = new("^[^=]*=\".*\"$", RegexOptions.Singleline);

    private const string Splitter = "=";
}
