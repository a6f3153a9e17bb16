/*
 * Shows a wizard step where the user picks one worksheet from the sheet names the owner supplies,
 * and previews the rows read from that sheet. Loaded fills the sheet list and selects the first
 * entry. ContentRendered then runs the first preview, and later selection changes re-run it once
 * loaded_ is set. Each preview gives the chosen sheet to impExpData_, asks it to read a preview,
 * and rebuilds the grid table from its Field and Record lists. Next sets Result and closes the
 * dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MeltaRio;
using ACT.Utilities;
using System.Windows;

namespace ACT.DCWS.Client
{
	/// <summary>
	/// ImportExcelWindow1.xaml の相互作用ロジック
	/// </summary>
	public partial class ImportExcelWindow1 : Window
	{
		/// <summary>
		/// ウィザードの結果
		/// </summary>
		private WizardResult result_;

		/// <summary>
		/// オーナーから受け取るインポートデータ。
		/// </summary>
		private ULImpExp impExpData_;

		/// <summary>
		/// DataContext として使用するデータ。
		/// </summary>
		private readonly ImportExcelWindow1ViewModel data_ = new ImportExcelWindow1ViewModel();

		/// <summary>
		/// Window.Loadedイベントで setする。
		/// </summary>
		private bool loaded_;

		/// <summary>
		/// オーナーから送られるExcelファイルのシート名一覧。
		/// </summary>
		private readonly IList<string> sheetNames_;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="impExpData">
		/// オーナーから受け取るデータ。
		/// </param>
		/// <param name="sheetNames">
		/// シート名一覧。
		/// </param>
		public ImportExcelWindow1(ULImpExp impExpData, IList<string> sheetNames)
		{
			// ウィンドウアイコンを非表示
			WpfUtilities.HideWindowIcon(this);

			this.InitializeComponent();
			this.impExpData_ = impExpData;
			this.DataContext = this.data_;

			this.sheetNames_ = sheetNames;
		}

		/// <summary>
		/// このダイアログ表示の結果を取得します。
		/// </summary>
		public WizardResult Result
		{
			get => this.result_;
			private set => this.result_ = value;
		}

		/// <summary>
		/// プレビューを更新します。
		/// 呼出しの前に data_ を適切に設定して下さい。
		/// </summary>
		private void UpdatePreview()
		{
			// impExpData_ is null when the owner passed none, or after Loaded failed and cleared
			// it.
			if (this.impExpData_ == null)
				return;

			using (new WaitCursor())
			{
				try
				{
					this.impExpData_.Worksheet = this.data_.Sheet;
					this.impExpData_.ImportPreview(this);
					this.UpdateDataContext();
				}
				catch (Exception ex)
				{
					var message = string.Format(
						"プレビュー更新中にエラーが発生しました。{0}{1}",
						Environment.NewLine,
						ex.Message);
					WpfUtilities.ShowErrorMessage(this, message, "エラー");
					// Closing here leaves DialogResult and Result unset, so the caller sees the
					// default Result.
					this.Close();
				}
			}
		}

		/// <summary>
		/// data_ を更新します。
		/// </summary>
		private void UpdateDataContext()
		{
			try
			{
				// Ok starts true, and the finally block turns it off if the grid ends up with no
				// rows or no columns.
				this.data_.Ok = true;

				var table = new DataTable();
				table.Columns.Clear();
				for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
				{
					// Positional names (column0, column1, …) keep the table's column names
					// distinct whatever the fields are called. The real field name goes into
					// Caption and is later copied to the grid headers.
					table.Columns.Add(string.Format("column{0}", i));
					table.Columns[i].Caption = this.impExpData_.Field[i].Name;
				}
				table.Rows.Clear();
				for (var i = 0; i <= this.impExpData_.Record.Count - 1; i++)
				{
					// Only records 0 to 100 are copied. If a record at index 101 exists, one
					// marker row with "（続く...）" in its first cell stands in for the rest. For
					// example, 250 records give 101 data rows plus the marker row.
					if (i > 100)
					{
						var row1 = table.NewRow();
						for (var j = 0; j < table.Columns.Count; j++)
							if (j == 0)
								row1[table.Columns[j]] = "（続く...）";
							else
								row1[table.Columns[j]] = "";
						table.Rows.Add(row1);
						break;
					}

					var row = table.NewRow();
					for (var j = 0; j < table.Columns.Count; j++)
					{
						// Reads one value per table column, so each record needs at least
						// Field.Count values.
						row[table.Columns[j]] = this.impExpData_.Record[i][j];
					}
					table.Rows.Add(row);
				}
				this.data_.Table = table;

				for (var i = 0; i <= this.impExpData_.Field.Count - 1; i++)
				{
					// Headers are set by index, so the grid's columns must be in the same order as
					// the table's columns.
					this.dataGridPreview.Columns[i].Header = this.data_.Table.Columns[i].Caption;
				}
			}
			finally
			{
				// This check runs even when building the table threw, and that exception still
				// reaches UpdatePreview's catch.
				if (this.dataGridPreview.Items.Count == 0)
					this.data_.Ok = false;
				if (this.dataGridPreview.Columns.Count == 0)
					this.data_.Ok = false;
			}
		}

		/// <summary>
		/// Window_Loaded イベントハンドラです。
		/// </summary>
		/// <param name="sender">不使用。</param>
		/// <param name="e">不使用。</param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.data_.HeaderText = string.Format(
				"ワークシートが{0}枚あります。インポートするワークシートを選択してください。",
				this.sheetNames_.Count().ToString());
			this.data_.Sheets.Clear();
			for (var i = 0; i <= this.sheetNames_.Count() - 1; i++)
			{
				this.data_.Sheets.Add(this.sheetNames_[i]);
			}
			if (this.data_.Sheets.Count > 0)
				this.data_.Sheet = this.data_.Sheets[0];

			if (this.impExpData_ != null)
			{
				using (new WaitCursor())
				{
					try
					{
						this.impExpData_.Worksheet = this.data_.Sheet;
						// loaded_ is set only after the worksheet assignment succeeds. A failure
						// therefore keeps later selection changes from running previews.
						this.loaded_ = true;
					}
					catch (Exception ex)
					{
						MessageBox.Show(
							string.Format("Window_Loadedでエラーが発生しました。{0}{1}", Environment.NewLine, ex),
							"エラー",
							MessageBoxButton.OK, 
							MessageBoxImage.Error);
						// Clearing impExpData_ makes any later UpdatePreview call return at once.
						this.impExpData_ = null;
						this.Close();
					}
				}
			}
		}

		private void Window_ContentRendered(object sender, EventArgs e)
		{
			// The first preview runs after the window has been drawn, not during Loaded.
			this.UpdatePreview();
		}

		private void ButtonNext_Click(object sender, RoutedEventArgs e)
		{
			this.Result = WizardResult.Next;
			this.DialogResult = true;
			this.Close();
		}

		private void ComboSheetName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Skips the selection changes raised while Loaded fills Sheets and selects the first
			// entry.
			if (!this.loaded_)
				return;

			this.UpdatePreview();
		}
	}
}
