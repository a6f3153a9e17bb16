/*
 * Wraps the workbook collection COM object and keeps the Workbook wrappers it has opened or added
 * in books_, so repeated opens of the same file share one wrapper. Each new wrapper is created
 * with this instance passed in. Update removes a wrapper from books_.
 */
using System;
using System.Collections.Generic;

namespace ACT.XlsBridge
{
	#region Workbooks

	/// <summary>Excel.Workbooksインスタンスのラッパークラスです。</summary>
	internal sealed class Workbooks : ComObjectContainer
	{
		private readonly List<Workbook> books_ = new List<Workbook>();

		/// <summary>Workbooksのインスタンスを生成します。</summary>
		/// <param name="comObject">Excel.Workbooksのオブジェクトです。</param>
		/// <returns>生成されたインスタンスです。</returns>
		public static Workbooks Create(ComObject comObject)
		{
			try
			{
				return new Workbooks(comObject);
			}
			catch
			{
				// If construction fails, the COM object is disposed before rethrowing, so the
				// caller does not release it again.
				comObject.Dispose();
				throw;
			}
		}

		/// <summary>Bookの情報を更新します。</summary>
		/// <param name="book">対象となるBookのインスタンスです。</param>
		public void Update(Workbook book)
		{
			this.books_.Remove(book);
		}

		/// <summary>指定したパスのExcelファイルを開きます。</summary>
		/// <param name="path">Excelファイルのパスです。</param>
		/// <returns>開いたExcelファイルのクラスのインスタンスです。</returns>
		public Workbook Open(string path)
		{
			// Matching compares the lower-cased file name with each tracked book's lower-cased
			// GetName(). Two paths ending in the same file name therefore return the same wrapper
			// and add to its reference count.
			string currentFile = System.IO.Path.GetFileName(path).ToLower();
			for (int i = 0; i < books_.Count; i++)
			{
				if (currentFile == books_[i].GetName().ToLower())
				{
					books_[i].IncrementReferenceCount();
					return books_[i];
				}
			}
			// Only a file not already tracked reaches the COM Open call, and its wrapper is then
			// added to books_.
			Workbook book = Workbook.Create(WorkbookObject.Create(this.ComObject.InvokeMethod("Open", path), this.ComObject), this);
			books_.Add(book);
			return book;
		}

		/// <summary>Excelファイル(互換保持モード)を作成します。</summary>
		/// <returns>作成されたExcelファイルのインスタンスです。</returns>
		public Workbook Add()
		{
			Workbook book = Workbook.Create(WorkbookObject.Create(this.ComObject.InvokeMethod("Add"), this.ComObject), this);
			books_.Add(book);
			return book;
		}

		/// <summary>COM相互運用オブジェクトの数を返します。</summary>
		/// <returns>数です。</returns>
		public int Count()
		{
			return Convert.ToInt32(this.ComObject.GetProperty("Count"));
		}

		private Workbooks(ComObject comObject) : base(comObject) { }
	}

	#endregion
}
