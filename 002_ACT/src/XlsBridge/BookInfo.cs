/*
 * Holds a snapshot of a workbook: its path, sheet names, properties, active sheet and state. Only
 * its internal constructor sets the path, names, properties and active sheet, while ReadOnly and
 * Saved stay settable from outside.
 */
using System.Collections.Generic;

namespace ACT.XlsBridge
{
	public sealed class BookInfo
	{
		public string FilePath { get; private set; }
		public SheetNameCollection SheetNames { get; private set; }
		public BookProperties BookProperties { get; private set; }

		public bool ReadOnly { get; set; }
		public string ActiveSheetName { get; private set; }
		public bool Saved { get; set; }

		internal BookInfo(
			string filePath, IList<string> sheetNames, BookProperties bookProperties,
			bool readOnly, string activeSheetName, bool saved
		) {
			FilePath = filePath;
			// The given list is wrapped in a SheetNameCollection, not stored as is.
			SheetNames = new SheetNameCollection(sheetNames);
			BookProperties = bookProperties;
			ReadOnly = readOnly;
			ActiveSheetName = activeSheetName;
			Saved = saved;
		}
	}
}
