/*
 * Loads a saved calculation-result file (.dcdata) into the main view model. Execute takes the path
 * from a non-empty string parameter. Otherwise it shows a file dialog, prefilled from the last
 * loaded path when the parameter is not a string. LoadDocument reads the document type, creates
 * the matching document through DocumentManager and loads the file into it. It then adds a layer
 * and, when the file had no styles, a random colour. Finally it lists and selects the document,
 * redraws the map and remembers the path. Failures, including unknown types, are logged and shown
 * as a generic load error.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Commands
{
	internal class LoadDocumentCommand : ICommand
	{

		/// <summary>
		/// ダイアログのキャプション。
		/// </summary>
		private static class Caption
		{
			internal const string Load = "計算結果データ読み込み";
		}

		/// <summary>
		/// 読み込み時に表示するメッセージ。
		/// </summary>
		private static class Message
		{
			internal const string LoadFailed = "計算結果データ読み込み中にエラーが発生しました。";
			
			internal const string NotSupportExt = "対応していないファイル形式です。";
			
			internal const string NotSupportType = "対応していないデータ種別です。";
		}
		
		/// <summary>
		/// CanExecuteChangedイベントハンドラです。
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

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
		/// 引数からファイルパスを受け取って読み込みを行います。
		/// ファイルパスは1.引数 2.保存したパス 3.ファイル選択ダイアログの順番で利用されます。
		/// </summary>
		/// <param name="parameter">計算結果データファイルの絶対パス。</param>
		public void Execute(object parameter)
		{
			MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

			try
			{
				// fileパスを取得する
				bool insisted = false;
				string filePath;
				// Only a non-empty string skips the dialog. An empty string opens the dialog with
				// no preset file, and any non-string parameter prefills the dialog with the saved
				// path.
				if (parameter is string && parameter != null)
				{
					filePath = parameter as string;
					insisted = !String.IsNullOrEmpty(filePath);
				}
				else
				{
					filePath = Global.Settings.LoadDocumentFilePath;
				}
				if (!insisted)
				{ 
					filePath = this.GetFilePath(viewModel.Window, filePath);
				}
				if (String.IsNullOrEmpty(filePath))
				{
					return;
				}

				// 拡張子判定後、読み込み処理呼出し。
				if (System.IO.Path.GetExtension(filePath).ToLower() == ".dcdata".ToLower())
				{
					// The extension is compared case-insensitively, so ".DCDATA" is accepted. Any
					// other extension only shows NotSupportExt.
					LoadDocument(filePath, viewModel);
				}
				else
				{
					WpfUtilities.ShowErrorMessage(
								 viewModel.Window,
								 Message.NotSupportExt,
								 Caption.Load);
				}

			}
			catch (Exception ex)
			{ 
				Logger.Write(
					LogEntryType.Error
					, 2014
					, Message.LoadFailed
					, ex);

				// エラー発生したことはビューに表示
				WpfUtilities.ShowErrorMessage(
					viewModel.Window,
					Message.LoadFailed,
					Caption.Load);
			}

		}

		/// <summary>
		/// ファイル選択ダイアログを表示して読み込むファイルを指定してもらいます。
		/// </summary>
		/// <param name="parent">親ウィンドウ。</param>
		/// <param name="filePath">初期表示するファイルパス。</param>
		/// <returns>選択されたファイルパス。キャンセルされた場合はnull。</returns>
		private string GetFilePath(Window parent, string filePath)
		{

			// ファイル選択ダイアログを表示して管理ファイルを指定してもらう
			// 読み込みファイルのフィルタ構成
			var dialog = new SafeOpenFileDialog()
			{
				FileName = string.IsNullOrEmpty(filePath) ? "" : Path.GetFileName(filePath),
				InitialDirectory = string.IsNullOrEmpty(filePath) ? "" : Path.GetDirectoryName(filePath),
				Filter = "計算結果データ(*.dcdata)|*.dcdata",
				FilterIndex = 1,
				Title = "読み込む計算結果データファイルを選択してください",
				RestoreDirectory = true,
				CheckFileExists = true,
				CheckPathExists = true,
			};

			// ファイル読み込みダイアログを出す
			bool? result = dialog.ShowDialog(parent);
			// A null or false result counts as Cancel and yields null, which Execute treats as
			// nothing to load.
			if (!result.HasValue || !result.Value)
			{
				return null;
			}

			return dialog.FileName;
		}

		/// <summary>
		/// ファイルを読み込みます。
		/// </summary>
		/// <param name="filePath">計算結果データファイルの絶対パス。</param>
		/// <param name="viewModel">ビューモデル。</param>
		private void LoadDocument(string filePath, MainViewModel viewModel)
		{

			// カーソル変更
			using (new WaitCursor())
			{
				// ファイルを読み込む
				int type = Utilities.ReadZipJson<BaseDocumentExp>(filePath, true).DocumentType;

				// The file is read twice: first as BaseDocumentExp only to get DocumentType, then
				// fully by Load into the concrete document. An unknown type throws, and Execute's
				// catch shows the generic LoadFailed text rather than NotSupportType.
				BaseDocument loadedDocument;
				if (type == (int)DocumentType.Route)
				{
					// 作成
					loadedDocument = viewModel.DocumentManager.CreateCalcRouteDocument(null);
				}
				else if(type == (int)DocumentType.Area)
				{
					// 作成
					loadedDocument = viewModel.DocumentManager.CreateCalcAreaDocument(null);
				}
				else if (type == (int)DocumentType.Circle)
				{
					// 作成
					loadedDocument = viewModel.DocumentManager.CreateCalcCircleDocument(null);
				}
				else if (type == (int)DocumentType.OptPoint)
				{
					// 作成
					loadedDocument = viewModel.DocumentManager.CreateCalcOptPointDocument(null);
				}
				else
				{
					throw new Exception(Message.NotSupportType);
				}
				// 読み込んだオブジェクトの中身をコピーする。
				loadedDocument.Load(filePath, true);

				// レイヤーを作成する
				loadedDocument.Layer = new Layer(viewModel.Map, loadedDocument);

				// 重なりにくくランダムカラーを利用し適用
				if (Global.Settings.ChangeLabelColor)
				{
					// A colour is applied only when both styles are null, so styles saved in the
					// file are kept. Route documents use a polyline style and the other three
					// types use a polygon style.
					string colorCode = ColorUtility.GetRandomColorCode();

					if (type == (int)DocumentType.Route)
					{
						if (loadedDocument.LabelStyle == null
							&& loadedDocument.PolylineStyle == null)
						{
							loadedDocument.SetLabelStyle(colorCode);
							loadedDocument.SetPolylineStyle(colorCode);
						}
					}
					else if (type == (int)DocumentType.Area
						|| type == (int)DocumentType.Circle
						|| type == (int)DocumentType.OptPoint)
					{
						if (loadedDocument.LabelStyle == null
							&& loadedDocument.PolygonStyle == null)
						{
							loadedDocument.SetLabelStyle(colorCode);
							loadedDocument.SetPolygonStyle(colorCode);
						}
					}
				}
				
				// リスト表示
				viewModel.AddCalcResultDocument(loadedDocument);
				// The load path is saved as the last step, so a load that throws earlier leaves
				// the previous setting unchanged.
				viewModel.SelectedDocument = loadedDocument;

				// 地図を書き直す
				viewModel.DrawMap();
				
				// 読み込んだファイルのパスを保持しておく
				Global.Settings.LoadDocumentFilePath = filePath;
			}
		}
 
	}
}
