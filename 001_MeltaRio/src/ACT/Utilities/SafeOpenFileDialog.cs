using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace ACT.Utilities
{
	/// <summary>
	/// Wraps OpenFileDialog so that a bad start folder does not stop the dialog from opening.
	/// Result fields are copied back only after a dialog has been shown.
	/// </summary>
	internal class SafeOpenFileDialog
	{
		/// <summary>
		/// The name of the file selected in the file dialog box.
		/// </summary>
		public string FileName { get; set; } = string.Empty;

		/// <summary>
		/// An array of the file names of all selected files in the dialog box.
		/// </summary>
		public string[] FileNames { get; private set; } = new string[0];

		/// <summary>
		/// Gets or sets the current file name filter string, which determines the choices that appear in the "Save as file type" or Files of type box in the dialog box.
		/// </summary>
		public string Filter { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the initial directory displayed by the file dialog box.
		/// </summary>
		public string InitialDirectory { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets a value indicating whether the dialog box checks that the file exists before closing.
		/// </summary>
		public bool? CheckFileExists { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist.
		/// </summary>
		public bool? CheckPathExists { get; set; }

		/// <summary>
		/// Gets or sets the index of the file currently selected in the file dialog box.
		/// </summary>
		public int FilterIndex { get; set; }

		/// <summary>
		/// Is safe file name
		/// </summary>
		public string SafeFileName { get; private set; } = string.Empty;

		/// <summary>
		/// Gets or sets a value indicating whether the dialog box restores the current directory before closing.
		/// </summary>
		public bool? RestoreDirectory { get; set; }

		/// <summary>
		/// Gets or Sets the file open dialog title
		/// </summary>
		public string Title { get; set; } = string.Empty;

		/// <summary>
		/// Shows the file dialog box, falling back to other initial directories on failure.
		/// </summary>
		public bool? ShowDialog(Window owner)
		{
			// Start folders are tried in a fixed order: the caller's folder, none, Documents, then
			// the system drive root. Any exception moves on to the next one.
			try
			{
				return this.ShowDialogSub(owner, InitialDirectoryType.Default);
			}
			catch (Exception)
			{
			}

			try
			{
				return this.ShowDialogSub(owner, InitialDirectoryType.Empty);
			}
			catch (Exception)
			{
			}

			try
			{
				return this.ShowDialogSub(owner, InitialDirectoryType.MyDocument);
			}
			catch (Exception)
			{
			}

			// This is the last fallback and it is not wrapped, so an exception here reaches the
			// caller.
			return this.ShowDialogSub(owner, InitialDirectoryType.SystemDrive);
		}

		private bool? ShowDialogSub(Window owner, InitialDirectoryType initialDirectoryType)
		{
			// A new dialog is built for each attempt so that nothing set by a failed attempt
			// carries over.
			var dialog = new OpenFileDialog();

			if (!string.IsNullOrEmpty(this.FileName))
			{
				dialog.FileName = this.FileName;
			}

			// The Empty case sets no start folder and lets the dialog pick its own.
			switch (initialDirectoryType)
			{
				case InitialDirectoryType.Default:
					if (!string.IsNullOrEmpty(this.InitialDirectory))
					{
						dialog.InitialDirectory = this.InitialDirectory;
					}
					break;
				case InitialDirectoryType.MyDocument:
					dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					break;
				case InitialDirectoryType.SystemDrive:
					// GetPathRoot of the system folder gives the drive root, for example "C:\".
					dialog.InitialDirectory = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
					break;
			}

			if (!string.IsNullOrEmpty(this.Filter))
			{
				dialog.Filter = this.Filter;
			}

			// FilterIndex is always passed on, even when it is 0, because it has no "not set"
			// state.
			dialog.FilterIndex = this.FilterIndex;

			if (!string.IsNullOrEmpty(this.Title))
			{
				dialog.Title = this.Title;
			}

			// The nullable flags are applied only when the caller set them, so the dialog keeps
			// its own defaults otherwise.
			if (this.RestoreDirectory.HasValue)
			{
				dialog.RestoreDirectory = this.RestoreDirectory.Value;
			}

			if (this.CheckFileExists.HasValue)
			{
				dialog.CheckFileExists = this.CheckFileExists.Value;
			}

			if (this.CheckPathExists.HasValue)
			{
				dialog.CheckPathExists = this.CheckPathExists.Value;
			}

			// The result fields are copied back even on cancel, so FileName afterwards reflects
			// the dialog and not the caller's value.
			var result = dialog.ShowDialog(owner);
			this.FileName = dialog.FileName;
			this.FileNames = dialog.FileNames;
			this.FilterIndex = dialog.FilterIndex;
			this.SafeFileName = dialog.SafeFileName;
			return result;
		}

		private enum InitialDirectoryType
		{
			Default,
			Empty,
			MyDocument,
			SystemDrive
		}
	}
}
