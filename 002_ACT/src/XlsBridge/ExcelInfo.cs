/*
 * Bundles a version number with two read-only lists of FileTypeInfo entries. Each list can be
 * searched by FileType or by extension and returns the first match, or null when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace ACT.XlsBridge {
	public sealed class FileTypeInfoCollection : System.Collections.ObjectModel.ReadOnlyCollection<FileTypeInfo> {
		/// <summary>
		/// Scans the list in order, so when types repeat, the earliest entry wins.
		/// </summary>
		public FileTypeInfo FindFileType(FileType fileType) {
			foreach (FileTypeInfo info in Items) {
				if (info.Type == fileType) return info;
			}
			return null;
		}
		/// <summary>
		/// Only the argument is lowercased, so an entry matches only if its Ext is stored in
		/// lowercase. A null ext throws before the scan starts.
		/// </summary>
		public FileTypeInfo FindFileType(string ext) {
			string _ext = ext.ToLower();
			foreach (FileTypeInfo info in Items) {
				if (info.Ext == _ext) return info;
			}
			return null;
		}

		internal FileTypeInfoCollection(IList<FileTypeInfo> fileTypeInfos) : base(fileTypeInfos) { }
	}

	public sealed class ExcelInfo {
		public int Version { get; private set; }
		public FileTypeInfoCollection SupportedFileTypes { get; private set; }
		public FileTypeInfoCollection SupportedFixedFileTypes { get; private set; }
		/// <summary>
		/// Both lists are wrapped, not copied, so later changes to them show through the read-only
		/// collections.
		/// </summary>
		internal ExcelInfo(
			int version,
			IList<FileTypeInfo> supportFileTypes,
			IList<FileTypeInfo> supportFixedFileTypes) {
			Version = version;
			SupportedFileTypes = new FileTypeInfoCollection(supportFileTypes);
			SupportedFixedFileTypes = new FileTypeInfoCollection(supportFixedFileTypes);
		}
	}

	public class FileTypeInfo {
		public FileType Type { get; private set; }
		public string Ext { get; private set; }
		public string Name { get; private set; }
		internal FileTypeInfo(FileType type, string ext, string name) {
			Type = type;
			Ext = ext;
			Name = name;
		}
	}
}
