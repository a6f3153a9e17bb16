/*
 * Wraps one open workbook and exposes sheet and cell operations on it by sheet name. Each
 * operation gets the Worksheets collection, a Worksheet or a Range wrapper only for the length of
 * the call and disposes it in a using block, so only the workbook wrapper outlives a call.
 * GetSheet is the shared lookup behind the per-sheet methods. Dispose releases only workbook_, and
 * app_ is read only to map a FileType in SaveAs.
 */
using System;

namespace ACT.XlsBridge
{
	/// <summary>
	/// Excel で開いた1つのブックを表します。Dispose でブックを保存せずに閉じます。
	/// </summary>
	public sealed class Book : IDisposable
	{
		internal Book(ExcelApp app, Workbook workbook)
		{
			app_ = app;
			workbook_ = workbook;
		}

		/// <summary>
		/// ブックの情報を取得します。
		/// </summary>
		public BookInfo GetBookInfo()
		{
			return workbook_.GetBookInfo();
		}

		/// <summary>
		/// 最後のシートの後ろにシートを作成します。名前が null のときは既定の名前になります。
		/// </summary>
		public void CreateSheet(string sheetName)
		{
			using (Worksheets sheets = workbook_.GetWorksheets())
			using (Worksheet sheet = sheets.Add()) {
				// A null name keeps the name Excel gave the new sheet.
				if (sheetName != null) {
					sheet.SetName(sheetName);
				}
			}
		}

		/// <summary>
		/// シート名を変更します。
		/// </summary>
		public void SetSheetName(string sheetName, string newSheetName)
		{
			using (Worksheet sheet = GetSheet(sheetName)) {
				sheet.SetName(newSheetName);
			}
		}

		/// <summary>
		/// シートを削除します。
		/// </summary>
		public void DeleteSheet(string sheetName)
		{
			using (Worksheet sheet = GetSheet(sheetName)) {
				sheet.Delete();
			}
		}

		/// <summary>
		/// 先頭のシート以外のシートを削除します。
		/// </summary>
		public void DeleteSheetExceptFirst()
		{
			using (Worksheets sheets = workbook_.GetWorksheets()) {
				// The names are taken before any deletion, so the loop never indexes a collection
				// that shrinks as it goes. Starting at 1 keeps the first sheet, and a book with
				// one sheet deletes nothing.
				var names = sheets.GetSheetNames();
				for (int i = 1; i < names.Length; i++) {
					using (Worksheet sheet = sheets.GetItem(names[i])) {
						sheet.Delete();
					}
				}
			}
		}

		/// <summary>
		/// セル範囲の値を0から始まる2次元配列で取得します。
		/// </summary>
		public object[,] GetValues(string sheetName, CellRange range, bool onlyVisible)
		{
			using (Worksheet sheet = GetSheet(sheetName))
			using (Range cells = sheet.GetRange(range, onlyVisible)) {
				var value = cells.GetValue();
				// 1つのセルのときは配列ではなく値そのものが返る。
				var values = value as object[,];
				if (values == null) {
					return new object[,] { { value } };
				}
				// The values are copied into a zero-based array by offsetting from the source's
				// lower bounds. For a 2x3 block whose bounds start at 1, values[1,1] goes to
				// result[0,0] and values[2,3] goes to result[1,2].
				var result = new object[values.GetLength(0), values.GetLength(1)];
				for (int i = 0; i < values.GetLength(0); i++) {
					for (int j = 0; j < values.GetLength(1); j++) {
						result[i, j] = values[values.GetLowerBound(0) + i, values.GetLowerBound(1) + j];
					}
				}
				return result;
			}
		}

		/// <summary>
		/// セル範囲の値を消去します。
		/// </summary>
		public void ClearValues(string sheetName, CellRange range)
		{
			using (Worksheet sheet = GetSheet(sheetName))
			using (Range cells = sheet.GetRange(range)) {
				cells.ClearContents();
			}
		}

		/// <summary>
		/// セル範囲の先頭セルから値を設定します。先頭セルの行または列の指定がないときは1行目、1列目です。
		/// </summary>
		/// <returns>設定できた場合はtrue。</returns>
		public bool SetValues(object[,] values, string sheetName, CellRange range, bool onlyVisible)
		{
			try {
				// Any top-left value below 1 becomes 1. For TopLeft (0,3) and a 2x4 array, the
				// target is rows 1..2 and columns 3..6.
				int row = Math.Max(range.TopLeft.Row, 1);
				int column = Math.Max(range.TopLeft.Column, 1);
				var target = new CellRange(row, column, row + values.GetLength(0) - 1, column + values.GetLength(1) - 1);
				using (Worksheet sheet = GetSheet(sheetName))
				using (Range cells = sheet.GetRange(target, onlyVisible)) {
					cells.SetValue(values);
				}
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// ブックを保存します。
		/// </summary>
		public void Save()
		{
			workbook_.Save();
		}

		/// <summary>
		/// ブックを指定したファイル形式で名前を付けて保存します。
		/// </summary>
		public void SaveAs(string path, FileType fileType)
		{
			workbook_.SaveAs(path, app_.GetFileTypeValue(fileType));
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			// Repeated calls do nothing.
			if (disposed_) {
				return;
			}

			workbook_.Dispose();
			disposed_ = true;
		}

		#endregion

		private Worksheet GetSheet(string sheetName)
		{
			// The collection wrapper is released here, but the returned Worksheet belongs to the
			// caller, which must dispose it.
			using (Worksheets sheets = workbook_.GetWorksheets()) {
				return sheets.GetItem(sheetName);
			}
		}

		private readonly ExcelApp app_;
		private readonly Workbook workbook_;
		private bool disposed_ = false;
	}
}
