/*
 * Wraps a worksheet COM object. It reads and renames the sheet, deletes it, and hands out Range
 * wrappers for an address, for the whole Rows or Columns collection, or for a CellRange, which
 * builds its range from this sheet. GetValueCellRange finds the bounding box of occupied cells
 * with four wildcard Find calls on the Cells range. Each returned Range belongs to the caller, who
 * must dispose it.
 */
using System;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Worksheet オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Worksheet : ComObjectContainer
    {
        /// <summary>
        /// ワークシートを生成します。
        /// </summary>
        /// <param name="comObject">ワークシートを表すCOMオブジェクト。</param>
        /// <returns>ワークシート。</returns>
        public static Worksheet Create(ComObject comObject)
        {
            try
            {
                return new Worksheet(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// シート名を取得します。
        /// </summary>
        /// <returns>シート名。</returns>
        public string GetName()
        {
            return Convert.ToString(ComObject.GetProperty("Name"));
        }

        /// <summary>
        /// シート名を設定します。
        /// </summary>
        /// <param name="name">新しいシート名。</param>
        public void SetName(string name)
        {
            ComObject.SetProperty("Name", new object[] { name });
        }

        /// <summary>
        /// シートを削除します。
        /// </summary>
        public void Delete()
        {
            ComObject.InvokeMethod("Delete", null);
        }

        /// <summary>
        /// CellRangeで指定したセル範囲を取得します。
        /// </summary>
        /// <param name="range">セル範囲。</param>
        /// <param name="onlyVisible">自動の位置を表示されているセルだけで求める場合はtrue。</param>
        /// <returns>セル範囲。</returns>
        public Range GetRange(CellRange range, bool onlyVisible = false)
        {
            // The CellRange, not this sheet, decides which cells are meant; onlyVisible is passed
            // on to it unchanged.
            return range.GetRange(this, onlyVisible);
        }

        /// <summary>
        /// A1形式のアドレスで指定したセル範囲を取得します。
        /// </summary>
        /// <param name="address">A1形式のアドレス。</param>
        /// <returns>セル範囲。</returns>
        public Range GetRange(string address)
        {
            // The address string is the Range property's only argument, so "A1:C3" or a defined
            // name both work, and an invalid address fails inside the COM call.
            return Range.Create(ComObject.Create(ComObject.GetProperty("Range", new object[] { address }), ComObject));
        }

        /// <summary>
        /// 値が入っているセルを含む最小の範囲を取得します。
        /// </summary>
        /// <param name="onlyVisible">表示されているセルだけを対象にする場合はtrue。</param>
        /// <returns>値が入っているセルの範囲。値が入っているセルがない場合はnull。</returns>
        public CellRange GetValueCellRange(bool onlyVisible)
        {
            // 値は非表示のセルを検索せず、数式は非表示のセルも検索する。
            var lookIn = onlyVisible ? XlFindLookIn.xlValues : XlFindLookIn.xlFormulas;
            // Cells covers the whole sheet. Searching backwards by rows from the default start
            // wraps round to the occupied cell with the greatest row. If that search finds
            // nothing, the sheet has no content and null is returned.
            using (var cells = Range.Create(ComObject.Create(ComObject.GetProperty("Cells"), ComObject)))
            using (var lastRow = cells.Find(lookIn, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, null))
            {
                if (lastRow == null)
                {
                    return null;
                }
                // 最後のセルの次から検索すると先頭に戻るので、最初のセルが見つかる。
                using (var lastColumn = cells.Find(lookIn, XlSearchOrder.xlByColumns, XlSearchDirection.xlPrevious, null))
                using (var firstRow = cells.Find(lookIn, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, lastRow))
                using (var firstColumn = cells.Find(lookIn, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, lastColumn))
                {
                    // With values only in B7 and D3: lastRow finds B7, lastColumn finds D3,
                    // firstRow wraps from B7 to D3, and firstColumn wraps from D3 to B7. This
                    // gives rows 3 to 7 and columns 2 to 4, so the corners can come from different
                    // cells.
                    return new CellRange(firstRow.GetRow(), firstColumn.GetColumn(), lastRow.GetRow(), lastColumn.GetColumn());
                }
            }
        }

        /// <summary>
        /// シートのすべての行を取得します。
        /// </summary>
        /// <returns>すべての行。</returns>
        public Range GetRows()
        {
            // The whole-sheet Rows and Columns objects are returned as Range wrappers for the
            // caller to dispose.
            return Range.Create(ComObject.Create(ComObject.GetProperty("Rows"), ComObject));
        }

        /// <summary>
        /// シートのすべての列を取得します。
        /// </summary>
        /// <returns>すべての列。</returns>
        public Range GetColumns()
        {
            return Range.Create(ComObject.Create(ComObject.GetProperty("Columns"), ComObject));
        }

        private Worksheet(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
