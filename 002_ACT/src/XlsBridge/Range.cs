/*
 * Wraps a cell range COM object and exposes reads, writes and formatting as late-bound property
 * and method calls on the held ComObject, converting counts and positions with Convert.ToInt32.
 * Intermediate objects such as Rows, Columns, EntireRow, EntireColumn and Borders are wrapped only
 * for the span of a using block. Find, GetInterior, GetBorder and GetFont return new wrappers that
 * the caller must dispose. Every child ComObject is created with this range's ComObject as its
 * parent.
 */
using System;
using System.Reflection;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Range オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Range : ComObjectContainer
    {
        /// <summary>
        /// セル範囲を生成します。
        /// </summary>
        /// <param name="comObject">セル範囲を表すCOMオブジェクト。</param>
        /// <returns>セル範囲。</returns>
        public static Range Create(ComObject comObject)
        {
            try
            {
                return new Range(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 先頭セルの行番号を取得します。
        /// </summary>
        /// <returns>行番号。</returns>
        public int GetRow()
        {
            // Row and Column describe the range's top-left cell: for B3:D7 this gives row 3, and
            // GetColumn gives column 2.
            return Convert.ToInt32(ComObject.GetProperty("Row"));
        }

        /// <summary>
        /// 先頭セルの列番号を取得します。
        /// </summary>
        /// <returns>列番号。</returns>
        public int GetColumn()
        {
            return Convert.ToInt32(ComObject.GetProperty("Column"));
        }

        /// <summary>
        /// 行数を取得します。
        /// </summary>
        /// <returns>行数。</returns>
        public int GetRowCount()
        {
            // The Rows collection is wrapped just long enough to read its Count. For B3:D7 the
            // result is 5, and GetColumnCount gives 3 in the same way.
            using (var rows = ComObject.Create(ComObject.GetProperty("Rows"), ComObject))
            {
                return Convert.ToInt32(rows.GetProperty("Count"));
            }
        }

        /// <summary>
        /// 列数を取得します。
        /// </summary>
        /// <returns>列数。</returns>
        public int GetColumnCount()
        {
            using (var columns = ComObject.Create(ComObject.GetProperty("Columns"), ComObject))
            {
                return Convert.ToInt32(columns.GetProperty("Count"));
            }
        }

        /// <summary>
        /// 要素の数を取得します。
        /// </summary>
        /// <returns>要素の数。</returns>
        public int GetCount()
        {
            // Count on the range itself counts cells, so B3:D7 gives 15 where GetRowCount gives 5.
            return Convert.ToInt32(ComObject.GetProperty("Count"));
        }

        /// <summary>
        /// 値を含むセルを検索します。
        /// </summary>
        /// <param name="lookIn">検索対象(数式または値)。値のときは非表示のセルを検索しません。</param>
        /// <param name="order">検索の順序。</param>
        /// <param name="direction">検索の方向。</param>
        /// <param name="after">このセルの次から検索します。nullのときは先頭セルの次から検索します。</param>
        /// <returns>見つかったセル。見つからないときはnull。</returns>
        public Range Find(XlFindLookIn lookIn, XlSearchOrder order, XlSearchDirection direction, Range after)
        {
            // What is "*" with LookAt xlPart, so any non-empty content matches and the call finds
            // the next occupied cell in the given order and direction. Missing.Value leaves After
            // out, so the search starts after the range's first cell; with xlPrevious it therefore
            // wraps round to the last occupied cell in that order.
            var cell = ComObject.InvokeMethod(
                "Find",
                new object[]
                {
                    "*",                                                    //What
                    after == null ? Missing.Value : after.ComObject.Object, //After{Optional; Variant}
                    lookIn,                                                 //LookIn{Optional; Variant}
                    XlLookAt.xlPart,                                        //LookAt{Optional; Variant}
                    order,                                                  //SearchOrder{Optional; Variant}
                    direction                                               //SearchDirection{Optional; XlSearchDirection}
                });
            // Find gives null when no cell has content. That null is passed on as is rather than
            // wrapped, so callers must check for it before use.
            if (cell == null)
            {
                return null;
            }
            return Range.Create(ComObject.Create(cell, ComObject));
        }

        /// <summary>
        /// 値を取得します。複数のセルのときは1から始まる2次元配列です。
        /// </summary>
        /// <returns>値。</returns>
        public object GetValue()
        {
            // Value2 is read instead of Value, so dates and currency come back as plain doubles
            // rather than as DateTime or decimal.
            return ComObject.GetProperty("Value2");
        }

        /// <summary>
        /// 値を設定します。
        /// </summary>
        /// <param name="value">値。</param>
        public void SetValue(object value)
        {
            // Writing a single value to a multi-cell range puts it in every cell, while a
            // two-dimensional array sized like the range sets each cell separately.
            ComObject.SetProperty("Value2", new object[] { value });
        }

        /// <summary>
        /// 値と数式を消去します。
        /// </summary>
        public void ClearContents()
        {
            ComObject.InvokeMethod("ClearContents");
        }

        /// <summary>
        /// 水平方向の配置を設定します。
        /// </summary>
        /// <param name="position">水平方向の配置。</param>
        public void SetHorizontalAlignment(XlHorizontalPosition position)
        {
            ComObject.SetProperty("HorizontalAlignment", new object[] { position });
        }

        /// <summary>
        /// 垂直方向の配置を設定します。
        /// </summary>
        /// <param name="position">垂直方向の配置。</param>
        public void SetVerticalAlignment(XlVerticalPosition position)
        {
            ComObject.SetProperty("VerticalAlignment", new object[] { position });
        }

        /// <summary>
        /// 表示形式をユーザーの言語の文字列で設定します。
        /// </summary>
        /// <param name="format">表示形式。</param>
        public void SetNumberFormatLocal(string format)
        {
            ComObject.SetProperty("NumberFormatLocal", new object[] { format });
        }

        /// <summary>
        /// 列の幅を設定します。
        /// </summary>
        /// <param name="width">列の幅。</param>
        public void SetColumnWidth(double width)
        {
            // ColumnWidth is measured in character-width units and RowHeight in points; setting
            // either one to 0 hides the column or row.
            ComObject.SetProperty("ColumnWidth", new object[] { width });
        }

        /// <summary>
        /// 行の高さを設定します。
        /// </summary>
        /// <param name="height">行の高さ。</param>
        public void SetRowHeight(double height)
        {
            ComObject.SetProperty("RowHeight", new object[] { height });
        }

        /// <summary>
        /// 範囲を含む行全体の表示状態を設定します。
        /// </summary>
        /// <param name="hidden">非表示にする場合はtrue。</param>
        public void SetRowHidden(bool hidden)
        {
            // EntireRow widens the range to whole rows, so hiding B3:D7 hides rows 3 to 7 across
            // every column. The temporary object is disposed after this single write.
            using (var rows = ComObject.Create(ComObject.GetProperty("EntireRow"), ComObject))
            {
                rows.SetProperty("Hidden", new object[] { hidden });
            }
        }

        /// <summary>
        /// 範囲を含む列全体の表示状態を設定します。
        /// </summary>
        /// <param name="hidden">非表示にする場合はtrue。</param>
        public void SetColumnHidden(bool hidden)
        {
            using (var columns = ComObject.Create(ComObject.GetProperty("EntireColumn"), ComObject))
            {
                columns.SetProperty("Hidden", new object[] { hidden });
            }
        }

        /// <summary>
        /// 塗りつぶしを取得します。
        /// </summary>
        /// <returns>塗りつぶし。</returns>
        public Interior GetInterior()
        {
            // The returned Interior owns its new ComObject and the caller must dispose it; GetFont
            // follows the same rule.
            return Interior.Create(ComObject.Create(ComObject.GetProperty("Interior"), ComObject));
        }

        /// <summary>
        /// 指定した位置の罫線を取得します。
        /// </summary>
        /// <param name="position">罫線の位置。</param>
        /// <returns>罫線。</returns>
        public Border GetBorder(XlBorderPosition position)
        {
            // Only the Borders collection is scoped to this using block. The returned Border is
            // created with the range's ComObject as its parent, not the collection's, and the
            // collection is disposed before the caller receives the Border.
            using (var borders = ComObject.Create(ComObject.GetProperty("Borders"), ComObject))
            {
                return Border.Create(ComObject.Create(borders.GetProperty("Item", new object[] { position }), ComObject));
            }
        }

        /// <summary>
        /// フォントを取得します。
        /// </summary>
        /// <returns>フォント。</returns>
        public Font GetFont()
        {
            return Font.Create(ComObject.Create(ComObject.GetProperty("Font"), ComObject));
        }

        private Range(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
