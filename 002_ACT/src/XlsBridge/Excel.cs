/*
 * Starts a hidden spreadsheet application through COM, keeps wrappers for its application and
 * workbooks, and hands out Book objects for new or opened files. Instance methods throw
 * ObjectDisposedException after Dispose. Failures while creating or opening a book are wrapped in
 * XlsBridgeException with a matching code, and any partly built Book is disposed first. Static
 * helpers copy and delete files, and check or clean sheet names against the forbidden character
 * sets and the 31-character limit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace ACT.XlsBridge
{
	public class Excel : IDisposable
	{
		public Excel()
		{
			try {
				app_ = GetExcelApp();
				// If fetching the workbooks fails, the app that was already started is disposed
				// before the error is wrapped.
				try {
					workbooks_ = app_.GetWorkbooks();
				}
				catch {
					app_.Dispose();
					throw;
				}
			}
			catch (Exception ex) {
				throw new XlsBridgeException(ErrorCode.CreateExcelFailed, ex);
			}
		}

		~Excel()
		{
			if (disposed_) {
				return;
			}

			Dispose(false);
			disposed_ = true;
		}

		public ExcelInfo GetExcelInfo()
		{
			if (disposed_) {
				throw new ObjectDisposedException("ACT.XlsBridge.Excel");
			}

			try {
				// Any failure while reading the info becomes a null result rather than an
				// exception.
				return app_.Info;
			}
			catch (Exception) {
				return null;
			}
		}

		public Book CreateBook(string bookPath, FileType fileType)
		{
			if (disposed_) {
				throw new ObjectDisposedException("ACT.XlsBridge.Excel");
			}

			Book book = null;
			try {
				if (string.IsNullOrEmpty(bookPath)) {
					throw new ArgumentException();
				}

				FileType actualFileType = fileType;
				// Invalid asks for the type to be worked out from the path; if that also gives
				// Invalid, the book is refused.
				if (actualFileType == FileType.Invalid) {
					actualFileType = Functions.GetFileType(bookPath);
				}
				if (actualFileType == FileType.Invalid) {
					throw new XlsBridgeException(ErrorCode.FileTypeNotSupported);
				}

				if (!app_.IsSupportedFileType(actualFileType)) {
					throw new XlsBridgeException(ErrorCode.FileTypeNotSupported);
				}

				book = new Book(app_, workbooks_.Add());
				// The new workbook is cut down to its first sheet before it is saved under the
				// path.
				book.DeleteSheetExceptFirst();
				book.SaveAs(bookPath, fileType);
				return book;
			}
			catch (Exception ex) {
				(book as IDisposable)?.Dispose();
				throw new XlsBridgeException(ErrorCode.CreateBookFailed, ex);
			}
		}

		public Book OpenBook(string bookPath)
		{
			if (disposed_) {
				throw new ObjectDisposedException("ACT.XlsBridge.Excel");
			}

			Book book = null;
			try {
				if (string.IsNullOrEmpty(bookPath)) {
					throw new ArgumentException();
				}

				// If Open throws, book is still null, so the catch has nothing to dispose.
				book = new Book(app_, workbooks_.Open(bookPath));
				return book;
			}
			catch (Exception ex) {
				(book as IDisposable)?.Dispose();
				throw new XlsBridgeException(ErrorCode.OpenBookFailed, ex);
			}
		}

		public static bool DeleteBook(string bookPath)
		{
			try {
				File.Delete(bookPath);
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		public static bool CopyBook(string srcBookPath, string destBookPath)
		{
			try {
				File.Copy(srcBookPath, destBookPath, true);
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		public static bool ValidateSheetName(string name)
		{
			bool length;
			bool forbiddenChar;
			return ValidateSheetNameEx(name, out length, out forbiddenChar);
		}

		public static bool ValidateSheetNameEx(string name, out bool length, out bool forbiddenChar)
		{
			length = true;
			// Names of 1 to 31 UTF-16 chars pass the length check; an empty name sets length to
			// false.
			if (name.Length == 0 || name.Length > 31) {
				length = false;
			}

			forbiddenChar = true;
			if (name.IndexOfAny(XlsConstants.ForbiddenChars) >= 0) {
				forbiddenChar = false;
			}
			// These characters are refused only at the first or last position, so one that appears
			// only in the middle passes this check.
			foreach (var ch in XlsConstants.ForbiddenCharsStartEnd) {
				if (name.StartsWith(ch.ToString()) || name.EndsWith(ch.ToString())) {
					forbiddenChar = false;
					break;
				}
			}

			return length && forbiddenChar;
		}

		public static void GetSheetNameForbiddenChars(
			out string forbiddenChars, out string forbiddenCharsStartEnd)
		{
			var buffer = new StringBuilder();

			// The character set is appended as text, so each output string lists the forbidden
			// characters one after another.
			buffer.Append(XlsConstants.ForbiddenChars);
			forbiddenChars = buffer.ToString();

			buffer.Clear();
			buffer.Append(XlsConstants.ForbiddenCharsStartEnd);
			forbiddenCharsStartEnd = buffer.ToString();
		}

		public static string NormalizeSheetName(string sheetName, char replaceChar)
		{
			var buffer = new StringBuilder(sheetName);

			// Forbidden characters are replaced wherever they occur, and the start/end set is then
			// replaced only at the two ends.
			foreach (var ch in XlsConstants.ForbiddenChars) {
				buffer = buffer.Replace(ch, replaceChar);
			}
			// Skipped for an empty name, so buffer[0] is never read out of range.
			if (buffer.Length > 0) {
				foreach (var ch in XlsConstants.ForbiddenCharsStartEnd) {
					if (buffer[0] == ch) {
						buffer[0] = replaceChar;
					}
					if (buffer[buffer.Length - 1] == ch) {
						buffer[buffer.Length - 1] = replaceChar;
					}
				}
			}

			// Truncation counts text elements, so a surrogate pair or combined character counts as
			// one and is never split; ValidateSheetNameEx instead counts UTF-16 chars.
			var strInfo = new StringInfo(buffer.ToString());
			if (strInfo.LengthInTextElements > 31) {
				buffer = new StringBuilder(strInfo.SubstringByTextElements(0, 31));
			}

			return buffer.ToString();
		}

		public static string ConvertToColumnString(int column)
		{
			return Functions.ConvertToColumnString(column);
		}

		private static ExcelApp GetExcelApp()
		{
			// The lookup returns null when no such ProgID is registered, which is reported as
			// ExcelNotFound.
			var type_app = Type.GetTypeFromProgID("Excel.Application");
			if (type_app == null) {
				throw new XlsBridgeException(ErrorCode.ExcelNotFound);
			}
			var raw_app = Activator.CreateInstance(type_app);
			var app = ExcelApp.Create(ApplicationObject.Create(raw_app, null));
			try {
				// Hides the window and turns off alert dialogs; if either call fails, the app is
				// disposed before the error is rethrown.
				app.SetVisible(false);
				app.SetDisplayAlerts(false);
				return app;
			}
			catch {
				app.Dispose();
				throw;
			}
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			if (disposed_) {
				return;
			}

			Dispose(true);
			disposed_ = true;
			GC.SuppressFinalize(this);
		}

		#endregion

		protected virtual void Dispose(bool disposing)
		{
			// The workbooks wrapper is released before the application that owns it.
			workbooks_?.Dispose();
			app_?.Dispose();

			workbooks_ = null;
			app_ = null;
		}

		private ExcelApp app_;
		private Workbooks workbooks_;
		private bool disposed_ = false;
	}
}
