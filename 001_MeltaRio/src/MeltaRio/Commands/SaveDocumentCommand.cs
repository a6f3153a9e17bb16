/*
 * Saves a document to a .dcdata file. The document comes from the parameter or is picked in
 * ExportWindow when the parameter is not a document. Execute matches the concrete type and passes
 * each recognised type to the same SaveDocument. SaveDocument derives a default path from the
 * document's own FilePath or from the last saved path, shows a save dialog and calls Save. It then
 * stores the chosen file in settings, which later feeds GetDefaultPath. SaveDocument catches and
 * reports its own errors, so Execute's catch sees only ExportWindow failures and the
 * unsupported-type exception.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

using MeltaRio.Models;
using MeltaRio.ViewModels;
using MeltaRio.Views;
using ACT.Utilities;

namespace MeltaRio.Commands
{
	/// <summary>
	/// 計算結果データを保存するコマンドです。
	/// </summary>
	internal class SaveDocumentCommand : ICommand
	{

		/// <summary>
		/// ダイアログのキャプション。
		/// </summary>
		private static class Caption
		{
			/// <summary>
			/// CalcDocumentの保存を行ったときに作成するダイアログのメッセージです。
			/// </summary>
			internal const string SaveDocument = "計算結果データ保存";
		}

		/// <summary>
		/// 保存時に表示するメッセージ。
		/// </summary>
		private static class Message
		{
			/// <summary>
			/// 未定義のドキュメントに対して表示するメッセージ。
			/// </summary>
			internal const string NotSupported = "対応してないデータを保存しようとしました。";
			
			/// <summary>
			/// 保存に失敗したとき。
			/// </summary>
			internal const string SaveFailed = "計算結果データ保存中にエラーが発生しました。";
		}

		/// <summary>
		/// CanExecuteChangedイベントハンドラです。
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		// ===========================================================================

		/// <summary>
		/// コマンドを実行できるかどうかを表すブール値を取得します。
		/// </summary>
		/// <param name="parameter">パラメータとして引き渡されるオブジェクト。</param>
		/// <returns>実行できる場合はtrue、できない場合はfalse。</returns>
		public bool CanExecute(object parameter)
		{
			// The command is always enabled.
			return true;
		}

		/// <summary>
		/// 保存しようとしているドキュメントがなければ
		/// 出力ダイアログを表示して選択してもらいます。
		/// 未対応のドキュメントの場合はエラーを表示します。
		/// </summary>
		/// <param name="parameter">保存するドキュメント。</param>
		public void Execute(object parameter)
		{
			MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

			try
			{

				BaseDocument document = parameter as BaseDocument;
				if (document == null)
				{
					// With no document parameter, the user picks one in ExportWindow. Cancel, or
					// OK without a selection, returns quietly.
					var window = new MeltaRio.Views.ExportWindow(withData: true)
					{
						Owner = viewModel.Window
					};

					var result = window.ShowDialog();
					if (result.GetValueOrDefault() && window.Document != null)
					{
						document = window.Document;
					}
					else
					{
						return;
					}
				}

				// ファイル保存処理
				CalcRouteDocument calcRouteDoc = document as CalcRouteDocument;
				// The checks are separate ifs that each call the same BaseDocument overload. The
				// closing check throws NotSupported only when none of the five casts matched.
				if (calcRouteDoc != null)
				{
					this.SaveDocument(viewModel, calcRouteDoc);
				}

				// 面分析
				CalcAreaDocument calcAreaDoc = document as CalcAreaDocument;
				if (calcAreaDoc != null)
				{
					this.SaveDocument(viewModel, calcAreaDoc);
				}

				// 直線距離計算
				CalcCircleDocument calcCircleDoc = document as CalcCircleDocument;
				if (calcCircleDoc != null)
				{
					this.SaveDocument(viewModel, calcCircleDoc);
				}

				// 任意地点最適地計算
				CalcOptPointDocument calcOptPointDoc = document as CalcOptPointDocument;
				if (calcOptPointDoc != null)
				{
					this.SaveDocument(viewModel, calcOptPointDoc);
				}

				// ファイル保存処理(登録した地点)
				LocationDocument locationDoc = document as LocationDocument;
				if (locationDoc != null)
				{
					this.SaveDocument(viewModel, locationDoc);
				}

				// それ以外
				if (calcRouteDoc == null
					&& calcAreaDoc == null
					&& calcCircleDoc == null
					&& calcOptPointDoc == null
					&& locationDoc == null)
				{
					// 不明なファイル
					throw new Exception(Message.NotSupported);
				}

			}
			catch (Exception ex)
			{
				Logger.Write(
					LogEntryType.Error
					, 2015
					, Message.SaveFailed
					, ex);

				// エラー発生したことはビューに表示
				WpfUtilities.ShowErrorMessage(
					viewModel.Window,
					Message.SaveFailed,
					Caption.SaveDocument);
			}

		}

		/// <summary>
		/// 保存先の設定がなければマイドキュメントと既定の拡張子を使い、
		/// 設定があればそのファイルパスのフォルダ部分と拡張子部分を利用します。
		/// </summary>
		/// <param name="docName">名前。</param>
		private static string GetDefaultPath(string docName)
		{
			// 設定がなかったら規定値を使う。
			string dir, ext;
			// Without a saved path, the default is the Personal folder with ".dcdata". Otherwise
			// the folder and extension of the last save are reused: last save "work\old.dcdata"
			// and name "R1" give "work\R1.dcdata".
			if (string.IsNullOrEmpty(Global.Settings.SaveDocumentFilePath))
			{
				dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				ext = ".dcdata";
			}
			else
			{
				// Path.GetDirectoryName returns null for a root path, in which case the setting
				// itself is used as the folder.
				dir = Path.GetDirectoryName(Global.Settings.SaveDocumentFilePath)
					?? Global.Settings.SaveDocumentFilePath;
				ext = Path.GetExtension(Global.Settings.SaveDocumentFilePath);
			}
			return Path.Combine(dir, docName + ext);
		}

		/// <summary>
		/// ドキュメントの既定の保存先パスを取得します。
		/// </summary>
		/// <param name="doc">ドキュメント。</param>
		/// <param name="fileName">ファイル名。</param>
		/// <returns>保存先パス。</returns>
		private static string GetDefaultExportFile(BaseDocument doc, string fileName)
		{
			// A document that already has a FilePath stays in that folder. Its extension comes
			// from doc.FileType.GetName() rather than the settings.
			if (string.IsNullOrEmpty(doc.FilePath))
			{
				return GetDefaultPath(fileName);
			}
			else
			{
				return Path.ChangeExtension(
					Path.Combine(Path.GetDirectoryName(doc.FilePath), fileName),
					doc.FileType.GetName());
			}
		}

		/// <summary>
		/// 保存先を指定してもらい、引数のドキュメントを保存します。
		/// </summary>
		/// <param name="viewModel">ビューモデル。</param>
		/// <param name="doc">ドキュメント。</param>
		private void SaveDocument(MainViewModel viewModel, BaseDocument doc)
		{

			try
			{
				string path = GetDefaultExportFile(doc, doc.Name);

				// 保存ファイルのフィルタ構成
				var dialog = new SafeSaveFileDialog()
				{
					AddExtension = true,
					Filter = "計算結果データ(*.dcdata)|*.dcdata",
					FilterIndex = 1,
					Title = "保存する計算結果データファイルを指定してください",
					RestoreDirectory = true,
					CheckFileExists = false,
					CheckPathExists = true,
					OverwritePrompt = true
				};

				// 保存ファイルを指定する場合はデフォルトパスを与えない。
				if (string.IsNullOrEmpty(path))
				{
					// Path.GetDirectoryName of the Personal folder gives that folder's parent as
					// the starting directory.
					dialog.FileName = "";
					dialog.InitialDirectory = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
				}
				// 保存ファイルの親ディレクトリはあるため拡張子を変えたデフォルトパスを与える。
				else
				{
					dialog.FileName = Path.GetFileName(path);
					dialog.InitialDirectory = Path.GetDirectoryName(path);
				}

				// ファイル保存ダイアログを出す
				bool? res = dialog.ShowDialog(viewModel.Window);
				// A null result counts as Cancel.
				if (!res.GetValueOrDefault(false))
				{
					return;
				}

				using (new WaitCursor())
				{
					// The setting is updated only after Save returns. If Save throws, the previous
					// path is kept and the local catch reports the error.
					doc.Save(dialog.FileName, true);

					// 保存先フォルダを覚えておく。
					Global.Settings.SaveDocumentFilePath = dialog.FileName;
				}

			}
			catch (Exception ex)
			{
				Logger.Write(
					LogEntryType.Error
					, 2015
					, Message.SaveFailed
					, ex);

				// エラー発生したことはビューに表示
				WpfUtilities.ShowErrorMessage(
					viewModel.Window,
					Message.SaveFailed,
					Caption.SaveDocument);
			}
		}

	}
}
