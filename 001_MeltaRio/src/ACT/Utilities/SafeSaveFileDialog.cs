using System;
using System.ComponentModel;
using System.Windows;
using Microsoft.Win32;

namespace ACT.Utilities
{
	/// <summary>
	/// The save counterpart of SafeOpenFileDialog. It uses the same four start folders in the same
	/// order and also passes on AddExtension, OverwritePrompt and a FileOk handler.
	/// </summary>
	internal class SafeSaveFileDialog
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
		/// Gets or sets a value indicating whether the dialog box automatically adds an extension to the file name if the user omits the extension.
		/// </summary>
		public bool? AddExtension { get; set; }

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
		/// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a file name that already exists.
		/// </summary>
		public bool? OverwritePrompt { get; set; }

		/// <summary>
		/// Is safe file name
		/// </summary>
		public string SafeFileName { get; private set; } = string.Empty;

		/// <summary>
		/// Gets or sets a value indicating whether the dialog box restores the current directory before closing.
		/// </summary>
		public bool? RestoreDirectory { get; set; }

		/// <summary>
		/// Gets or Sets the file save dialog title
		/// </summary>
		public string Title { get; set; } = string.Empty;

		/// <summary>
		/// The event handler to FileOk
		/// </summary>
		public CancelEventHandler FileOk { get; set; }

		/// <summary>
		/// Shows the file dialog box, falling back to other initial directories on failure.
		/// </summary>
		public bool? ShowDialog(Window owner)
		{
			// Each failed attempt is dropped silently and the next start folder is tried.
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

			// This last attempt is not wrapped, so its exception reaches the caller.
			return this.ShowDialogSub(owner, InitialDirectoryType.SystemDrive);
		}

		private bool? ShowDialogSub(Window owner, InitialDirectoryType initialDirectoryType)
		{
			var dialog = new SaveFileDialog();

			// The try/finally makes sure the FileOk handler is removed from this dialog even when
			// showing it throws.
			try
			{
				if (this.FileOk != null)
				{
					// The handler is attached again for each attempt because every attempt creates
					// a new dialog.
					dialog.FileOk += this.FileOk;
				}

				if (!string.IsNullOrEmpty(this.FileName))
				{
					dialog.FileName = this.FileName;
				}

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
						// This gives the drive root of the system folder, for example "C:\".
						dialog.InitialDirectory = System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
						break;
				}

				if (!string.IsNullOrEmpty(this.Filter))
				{
					dialog.Filter = this.Filter;
				}

				// FilterIndex is copied as is, including 0.
				dialog.FilterIndex = this.FilterIndex;

				if (!string.IsNullOrEmpty(this.Title))
				{
					dialog.Title = this.Title;
				}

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

				if (this.AddExtension.HasValue)
				{
					dialog.AddExtension = this.AddExtension.Value;
				}

				if (this.OverwritePrompt.HasValue)
				{
					dialog.OverwritePrompt = this.OverwritePrompt.Value;
				}

				// FileName and the other results are overwritten whatever the dialog returns.
				var result = dialog.ShowDialog(owner);
				this.FileName = dialog.FileName;
				this.FileNames = dialog.FileNames;
				this.FilterIndex = dialog.FilterIndex;
				this.SafeFileName = dialog.SafeFileName;
				return result;
			}
			finally
			{
				// If FileOk was replaced during the dialog, this removes the new value, not the
				// one that was attached.
				if (this.FileOk != null)
				{
					dialog.FileOk -= this.FileOk;
				}
			}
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
