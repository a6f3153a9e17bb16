/*
 * Describes a rectangular cell range by a start and an end CellPosition, built from an address
 * string or from row and column numbers, and turns it into a sheet Range on demand. Every
 * constructor ends in one of two Construct overloads, which store the positions and reject
 * combinations that Validate or the single-cell check refuse, so a constructed instance holds
 * non-null positions that passed those checks. Positions may carry auto or max markers. RowCount
 * and ColumnCount report -1 for them, and GetRange resolves them against the sheet's occupied area
 * and its row and column counts before building an A1-style address.
 */
using System;

namespace ACT.XlsBridge
{
	/// <summary>セルの範囲を定義したクラスです。</summary>
	public sealed class CellRange
	{
		private CellPosition startCell_;
		private CellPosition endCell_;

		/// <summary>
		/// Splits on ':'. Two parts become the start and end, and one part becomes a single-cell
		/// range. Three or more parts, a blank address, or a part that neither A1 nor R1C1 parsing
		/// accepts raise an exception. For example, "A1:B5" gives a start at row 1, column 1 and an
		/// end at row 5, column 2.
		/// </summary>
		public CellRange(String address)
		{
			if (String.IsNullOrWhiteSpace(address))
			{
				throw new ArgumentNullException(address);
			}
			var values = address.Split(new String[] { ":" }, StringSplitOptions.None);
			if (values.Length == 2)
			{
				this.Construct(GetCellPosition(values[0]), GetCellPosition(values[1]));
			}
			else if (values.Length == 1)
			{
				this.Construct(GetCellPosition(address));
			}
			else
			{
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// CellRangeのコンストラクタです。
		/// </summary>
		/// <param name="startRow">開始セルの行位置を指定します。</param>
		/// <param name="startColumn">開始セルの列位置を指定します。</param>
		public CellRange(int startRow, int startColumn, int endRow, int endColumn)
		{
			this.Construct(new CellPosition(startRow, startColumn), new CellPosition(endRow, endColumn));
		}

		/// <summary>
		/// CellRangeのコンストラクタです。
		/// </summary>
		/// <param name="row">セルの行位置を指定します。</param>
		/// <param name="column">セルの列位置を指定します。</param>
		public CellRange(int row, int column)
		{
			this.Construct(new CellPosition(row, column));
		}

		/// <summary>
		/// (1,1):(-1,-1)のセルレンジのオブジェクトを作成します。
		/// (-1,-1)はシートの使用領域のマックスを指定したセルのポジションです
		/// </summary>
		/// <returns>作成されたオブジェクトです</returns>
		public static CellRange CreateUsedRangeFromTopLeft()
		{
			return new CellRange(1, 1, -1, -1);
		}

		/// <summary>先頭セルの位置を取得します</summary>
		public CellPosition TopLeft
		{
			get { return this.startCell_; }
		}

		/// <summary>最後尾のセル位置を取得します</summary>
		public CellPosition BottomRight
		{
			get { return this.endCell_; }
		}

		/// <summary>A1:B5形式の文字列を取得します。</summary>
		public string Address
		{
			// Joins both positions' addresses with a colon, so a single-cell range shows the same
			// address on both sides of the colon.
			get { return this.startCell_.Address + ":" + this.endCell_.Address; }
		}

		/// <summary>
		/// CellRangeで指定した行数の取得を行います。XlsBridgeでのみ動作します。
		/// 行位置指定がROW、MAXの場合は、-1を返します。
		/// </summary>
		public int RowCount
		{
			get
			{
				// -1 here means the count is unknown until the range is resolved against a sheet.
				// An auto or max end cell also gives -1.
				if (this.startCell_.IsAutoRow() || this.startCell_.IsMaxRow() || this.endCell_.IsAutoRow() || this.endCell_.IsMaxRow())
				{
					return -1;
				}
				// The count is inclusive: start row 2 and end row 5 give 5 - 2 + 1 = 4.
				return this.endCell_.Row - this.startCell_.Row + 1;
			}
		}

		/// <summary>
		/// CellRangeで指定した列数の取得を行います。XlsBridgeでのみ動作します。
		/// 列位置指定がCOLUMN、MAXの場合は、-1を返します。
		/// </summary>
		public int ColumnCount
		{
			get
			{
				if (this.startCell_.IsAutoColumn() || this.startCell_.IsMaxColumn() || this.endCell_.IsAutoColumn() || this.endCell_.IsMaxColumn())
				{
					return -1;
				}
				return this.endCell_.Column - this.startCell_.Column + 1;
			}
		}

		/// <summary>
		/// シートと、CellRangeからExcel.Rangeインスタンスを生成します。
		/// </summary>
		/// <param name="sheet">シートのインスタンスを指定して下さい。</param>
		/// <returns>Excel.Rangeのインスタンスを返します。</returns>
		internal Range GetRange(Worksheet sheet, bool onlyVisible = false)
		{
			// Auto positions get -1 as a placeholder, so the checks below can tell an unresolved
			// bound from a concrete one.
			int startRow = this.startCell_.IsAutoRow() ? -1 : this.startCell_.Row;
			int startColumn = this.startCell_.IsAutoColumn() ? -1 : this.startCell_.Column;
			int endRow = this.endCell_.IsAutoRow() ? -1 : this.endCell_.Row;
			int endColumn = this.endCell_.IsAutoColumn() ? -1 : this.endCell_.Column;

			#region ROWとCOLUMNを処理
			if ((this.startCell_.IsAutoRow() || this.startCell_.IsAutoColumn() ||
					 this.endCell_.IsAutoRow() || this.endCell_.IsAutoColumn()))
			{
				// COLUMNとROWを評価する前に、入っているセルを特定する。
				var valueCellRange = sheet.GetValueCellRange(onlyVisible) ?? new CellRange(1, 1);
				// When no occupied area is found, cell (1,1) stands in for it so the bounds below
				// still resolve.
				using (var valueCellRangeRange = sheet.GetRange(valueCellRange))
				{
					//NOTE: 厳密には列単位で見て値が入っている個数を計算するが、簡素化するために、値が入っているセルの最小領域を計算して、連続タブで区切られて何も入力されていない列をも値有りとしています。
					int valueRow = valueCellRangeRange.GetRow();
					int valueColumn = valueCellRangeRange.GetColumn();
					int valueRowCount = valueCellRangeRange.GetRowCount();
					int valueColumnCount = valueCellRangeRange.GetColumnCount();
					if (this.startCell_.IsAutoRow())
					{
						// An auto start takes the first occupied row, but is pulled up to a
						// concrete end row that lies above it. With occupied rows 3 to 7 and end
						// row 2, the start becomes Math.Min(3, 2) = 2.
						startRow = (endRow < 0) ? valueCellRangeRange.GetRow() : Math.Min(valueCellRangeRange.GetRow(), endRow);
					}
					if (this.startCell_.IsAutoColumn())
					{
						startColumn = (endColumn < 0) ? valueCellRangeRange.GetColumn() : Math.Min(valueCellRangeRange.GetColumn(), endColumn);
					}
					if (this.endCell_.IsAutoRow())
					{
						// An auto end takes the last occupied row but never falls below the start.
						// Occupied rows 3 to 7 (GetRow 3, GetRowCount 5) give 3 + 5 - 1 = 7, while
						// a start of 9 keeps the end at 9.
						endRow = (startRow < (valueRow + valueRowCount - 1)) ? (valueRow + valueRowCount - 1) : startRow;
					}
					if (this.endCell_.IsAutoColumn())
					{
						endColumn = (startColumn < (valueColumn + valueColumnCount - 1)) ? (valueColumn + valueColumnCount - 1) : startColumn;
					}
				}
			}
			#endregion ROWとCOLUMNを処理
			#region MAXを処理
			// Max markers are resolved after the auto pass, and the end takes the sheet's full row
			// or column count.
			if (this.endCell_.IsMaxRow())
			{
				using (var rows = sheet.GetRows())
				{
					endRow = rows.GetCount();
				}
			}
			if (this.endCell_.IsMaxColumn())
			{
				using (var columns = sheet.GetColumns())
				{
					endColumn = columns.GetCount();
				}
			}
			#endregion MAXを処理
			// Any bound still below 1 is left out of the address. Row bounds of 0 with columns 1
			// and 3 therefore produce "A:C", a whole-column reference.
			return sheet.GetRange(string.Format("{0}{1}:{2}{3}",
					(startColumn < 1) ? "" : Functions.ConvertToColumnString(startColumn),
					(startRow < 1) ? "" : startRow.ToString(),
					(endColumn < 1) ? "" : Functions.ConvertToColumnString(endColumn),
					(endRow < 1) ? "" : endRow.ToString()));
		}

		/// <summary>
		/// Tries A1 notation first and falls back to R1C1 notation. It returns null for a blank
		/// part or when both parsers fail, and Construct turns that null into an ArgumentException.
		/// </summary>
		private static CellPosition GetCellPosition(string pos)
		{
			if (string.IsNullOrWhiteSpace(pos))
			{
				return null;
			}
			var position = Functions.ConvertFromA1Format(pos);
			if (position != null)
			{
				return position;
			}
			return Functions.ConvertFromR1C1Format(pos);
		}

		/// <summary>
		/// The start cell may not carry a max marker, and start and end must agree on IsOnlyRow and
		/// IsOnlyColumn. Wherever the end column or row is concrete, the start may not exceed it.
		/// </summary>
		private bool Validate()
		{
			//先頭セルはオートまたはmaxにできない。
			if (this.startCell_.IsMaxColumn() || this.startCell_.IsMaxRow())
			{
				return false;
			}
			//先頭セルと末尾セルに、オートとMAXの組み合わせはダメ。
			if (this.startCell_.IsOnlyRow() != this.endCell_.IsOnlyRow() ||
					this.startCell_.IsOnlyColumn() != this.endCell_.IsOnlyColumn())
			{
				return false;
			}
			//先頭セルは、末尾セル以下
			if (this.endCell_.IsAutoColumn() == false && this.endCell_.IsMaxColumn() == false && this.startCell_.Column > this.endCell_.Column)
			{
				return false;
			}
			if (this.endCell_.IsAutoRow() == false && this.endCell_.IsMaxRow() == false && this.startCell_.Row > this.endCell_.Row)
			{
				return false;
			}
			return true;
		}

		private void Construct(CellPosition startPos, CellPosition endPos)
		{
			// A null position and a failed validation both raise ArgumentException, so the
			// constructor never returns a half-filled instance.
			this.startCell_ = startPos ?? throw new ArgumentException();
			this.endCell_ = endPos ?? throw new ArgumentException();

			if (!this.Validate())
			{
				throw new ArgumentException();
			}
		}

		private void Construct(CellPosition pos)
		{
			this.startCell_ = pos;
			this.endCell_ = pos;

			// A single cell uses one position for both start and end, and that position must be
			// concrete. Null, or any auto or max marker, is rejected.
			if (this.startCell_ == null || this.startCell_.IsAutoColumn() || this.startCell_.IsAutoRow() || this.startCell_.IsMaxColumn() || this.startCell_.IsMaxRow())
			{
				throw new ArgumentException();
			}
		}
	}
}
