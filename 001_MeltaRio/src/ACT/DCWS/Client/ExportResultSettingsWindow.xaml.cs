/*
 * Runs the export settings dialog, where the user picks an output file, format, worksheet and
 * datum, and the window checks them before closing with a true dialog result. The state lives in
 * ExportSettingsWindowViewModel, which is the DataContext. Setting its FilePath derives the format
 * and reloads the sheet list, so the window sets it after the content has rendered and again after
 * each file choice. The filter list of the save dialog depends on the Excel version passed in, and
 * its FileOk handler rejects names whose extension disagrees with the chosen filter. On OK the
 * checks run in order: supported extension, sheet name, then an overwrite prompt if the file
 * exists. Only an accepted result writes the calc-parameter checkbox and the window width back to
 * Global.Settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using MeltaRio;
using MeltaRio.Models;
using ACT.XlsBridge;
using Path = System.IO.Path;

namespace ACT.DCWS.Client
{
    /// <summary>ExportResultSettingsWindow.xaml の相互作用ロジック</summary>
    public partial class ExportSettingsWindow : Window
    {
        /// <summary>メッセージクラス</summary>
        private class Message
        {
            /// <summary>
            /// These are the texts for the save dialog and the warning boxes; the two Format
            /// entries take the sheet name as {0}.
            /// </summary>
            public const string TitleSelectSaveFile = "保存するファイルを指定してください";
            public const string NotSameExtension = "「ファイル名」の拡張子と「ファイルの種類」が異なっています。";
            public const string NotSupportExtension = "サポートしていないファイル形式が入力されています。\r\nファイルの拡張子を確認してください。";
            public const string SheetLengthOver = "ワークシート名が31文字を超えています。";
            public const string SheetHasForbiddenChar = "ワークシート名に使用できない文字が含まれています。";
            public const string SheetForbiddenChar = "[使用できない文字]";
            public const string SheetForbiddenCharStartEnd = "[先頭と末尾に使用できない文字]";
            public const string OverWriteDefaultSheet = "既に存在するファイルに既定のワークシートを作成します。\r\n上書きしてもよろしいですか？";
            public const string OverWriteNewSheetFormat = "既に存在するファイルに新規ワークシート（{0}）を作成します。\r\n上書きしてもよろしいですか？";
            public const string OverWriteUpdateSheetFormat = "既に存在するファイルのワークシート（{0}）を更新します。上書きしてもよろしいですか？";
            public const string OverWriteFile = "指定されたファイルは既に存在します。\r\n上書きしてもよろしいですか？";
        }

        /// <summary>ウインドウの最小幅</summary>
        private const int WindowMinWidth = 508;

        /// <summary>ビューモデル</summary>
        private readonly ExportSettingsWindowViewModel viewModel_;

        /// <summary>Excelのバージョン</summary>
        private readonly double excelVersion_;

        /// <summary>出力ファイルのパス</summary>
        private readonly string path_;

        /// <summary>計算結果のデータかどうか</summary>
        private readonly bool isCalcResult_;

        /// <summary>コンストラクタ</summary>
        /// <param name="path">出力ファイルのパス</param>
        /// <param name="importDatum">取込時の原典システム</param>
        /// <param name="nowDatum">現在の原典システム</param>
        /// <param name="excelVersion">Excelのバージョン</param>
        /// <param name="isCalcResult">計算結果の出力かどうか</param>
        public ExportSettingsWindow(string path, Datum importDatum, Datum nowDatum, double excelVersion, bool isCalcResult)
        {
            WpfUtilities.HideWindowIcon(this);

            InitializeComponent();

            // ビューモデルの保持
            var selected = (importDatum != MeltaRio.Models.Datum.None)
                ? importDatum
                : (DatumUtilities.IsValid((MeltaRio.Models.Datum)Global.Settings.ExportDatum))
                    ? (MeltaRio.Models.Datum)Global.Settings.ExportDatum
                    : nowDatum;
            // The initial datum is the import datum when it is not Datum.None, else the saved
            // export datum if DatumUtilities accepts it, else the current datum. For example,
            // importing with Datum.None and an invalid saved setting falls back to nowDatum.
            this.viewModel_ = new ExportSettingsWindowViewModel(selected);
            this.DataContext = this.viewModel_;

            // Excelのバージョンの保持
            this.excelVersion_ = excelVersion;

            // ファイルパスの保持
            this.path_ = path;

            // 計算結果かどうか
            this.isCalcResult_ = isCalcResult;

            // 幅の設定
            if (Global.Settings.WidthExportSettingsWindow > 0)
            {
                // A stored width of zero or less keeps the XAML width; a positive value is the
                // width saved by ButtonOk_Click on an accepted result.
                Width = Global.Settings.WidthExportSettingsWindow;
            }
        }

        /// <summary>出力先のファイルパス</summary>
        public string FilePath
        {
            // Reads straight from the view model, whose path stays null until
            // Window_ContentRendered assigns the constructor's path.
            get { return this.viewModel_.FilePath; }
        }

        /// <summary>出力先のファイルパスが変更されたかどうか</summary>
        public bool FilePathUpdated { get; private set; }

        /// <summary>出力形式</summary>
        public MeltaRio.Models.FileType Format
        {
            get { return this.viewModel_.Format; }
        }

        /// <summary>出力先のシート名</summary>
        public string SheetName
        {
            get { return this.viewModel_.Sheet; }
        }

        /// <summary>出力原典システム</summary>
        public MeltaRio.Models.Datum Datum
        {
            // The view model keeps the datum as an int, so it is cast back to the enum here.
            get { return (MeltaRio.Models.Datum)this.viewModel_.Datum; }
        }

        /// <summary>保存するファイルパスを返します。</summary>
        /// <param name="parent">親ウインドウ</param>
        private Tuple<string, int> GetExportFilePath(Window parent)
        {
            // Shows a save dialog and returns the chosen path with its filter index, or null when
            // it is cancelled. Overwrite confirmation is left to ButtonOk_Click, which words it
            // per worksheet. CheckFileExists is off so that a new file name is accepted.
            var ofd = new Utilities.SafeSaveFileDialog()
            {
                Title = Message.TitleSelectSaveFile,
                RestoreDirectory = true,
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = false,
                AddExtension = true
            };

            // The handler keeps the dialog open when the typed extension disagrees with the
            // selected filter.
            ofd.FileOk += this.SaveFileDialog_FileOk;

            if (string.IsNullOrEmpty(this.FilePath))
            {
                ofd.FileName = "";
                // With no current path, the dialog starts in the parent directory of the user's
                // Personal folder, because GetDirectoryName strips its last segment.
                ofd.InitialDirectory = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            else
            {
                ofd.FileName = Path.GetFileName(this.FilePath);
                ofd.InitialDirectory = Path.GetDirectoryName(this.FilePath);
            }

            // Filter indexes are 1-based: 1 is txt, 2 is csv, 3 is xls when excelVersion_ is above
            // 0, and 4 is xlsx from version 12 up. The xlsx filter is only added when xls is too,
            // so index 4 always means xlsx. For example, excelVersion_ 11 yields three filters and
            // 0 yields two.
            ofd.Filter = "テキストファイル(*.txt)|*.txt|CSVファイル(*.csv)|*.csv";
            if (this.excelVersion_ > 0)
            {
                ofd.Filter += "|EXCEL97-2003ワークブック(*.xls)|*.xls";
            }
            if (this.excelVersion_ >= 12)
            {
                ofd.Filter += "|EXCELワークブック(*.xlsx)|*.xlsx";
            }
            // The starting filter follows the view model's current format. It falls back to csv or
            // txt when that Excel format is not offered, and a Tsv or None format selects txt.
            if (this.excelVersion_ >= 12 && this.Format == MeltaRio.Models.FileType.Xlsx)
            {
                ofd.FilterIndex = 4;
            }
            else if (this.excelVersion_ > 0 && this.Format == MeltaRio.Models.FileType.Xls)
            {
                ofd.FilterIndex = 3;
            }
            else
            {
                if (this.Format == MeltaRio.Models.FileType.Csv)
                {
                    ofd.FilterIndex = 2;
                }
                else
                {
                    ofd.FilterIndex = 1;
                }
            }

            //ダイアログを表示する
            var result = ofd.ShowDialog(parent);

            // The dialog result is a nullable bool; null and false both count as cancel.
            if (result == null || result.Value == false)
            {
                return null;
            }
            return new Tuple<string, int>(ofd.FileName, ofd.FilterIndex);
        }

        /// <summary>UI設定</summary>
        private void UpdateUI()
        {
            // シートの有無
            this.comboSheetName.IsEnabled = this.viewModel_.IsExcel;
        }

        #region Events

        /// <summary>Window.Loaded</summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The checkbox is restored even when its group is hidden, so for non-calc exports OK
            // writes the saved setting back unchanged.
            this.checkBoxCalcInfo.IsChecked = Global.Settings.OutputCalcParam;
            if (!isCalcResult_)
            {
                this.groupCalcInfo.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>Window.ContentRendered</summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Height is pinned to the rendered height so only the width can be resized, with
            // WindowMinWidth as the floor. This runs after rendering, when Height holds the
            // laid-out value.
            this.ResizeMode = ResizeMode.CanResize;
            this.MinHeight = this.Height;
            this.MaxHeight = this.Height;
            this.MinWidth = WindowMinWidth;
            using (new Utilities.WaitCursor())
            {
                // 保存先のファイルパスを設定（ここでシート情報を取得するのでシートコンボボックスに正しくセット出来る）
                this.viewModel_.FilePath = path_;
            }
            // Runs after FilePath is set so the sheet combo's enabled state matches the IsExcel
            // value just derived.
            UpdateUI();
        }
        #endregion Events

        #region File Events

        /// <summary>ファイル選択 ボタン</summary>
        private void ButtonSelectFile_Click(object sender, RoutedEventArgs e)
        {
            // The path is replaced only when the dialog was confirmed. The view model setter
            // derives the format again from the chosen file's extension, and FilePathUpdated tells
            // the caller that the user picked a file.
            var fd = GetExportFilePath(this);
            if (fd != null)
            {
                using (new Utilities.WaitCursor())
                {
                    this.viewModel_.FilePath = fd.Item1;
                    this.FilePathUpdated = true;
                    UpdateUI();
                }
            }
        }

        /// <summary>File 保存のFileOkイベントを処理する</summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            var sfd = (Microsoft.Win32.SaveFileDialog)sender;

            var isNotSame = false;

            // Lowercasing makes the comparison case-insensitive, so "DATA.CSV" passes filter 2.
            var ext = Path.GetExtension(sfd.FileName).ToLower();

            // Each line is its own condition because && binds tighter than ||. For example, filter
            // 2 with "out.txt" gives ".txt" != ".csv", so Cancel keeps the dialog open and a
            // warning follows. The Excel conditions repeat the version tests used to build the
            // filters.
            if (sfd.FilterIndex == 1 && ext != ".txt" ||
                sfd.FilterIndex == 2 && ext != ".csv" ||
                sfd.FilterIndex == 3 && this.excelVersion_ > 0 && ext != ".xls" ||
                sfd.FilterIndex == 4 && this.excelVersion_ >= 12 && ext != ".xlsx")
            {
                isNotSame = true;
                e.Cancel = true;
            }

            if (isNotSame)
            {
                WpfUtilities.ShowWarningMessage(this, Message.NotSameExtension, "警告");
            }
        }

        #endregion File Events

        #region Common Events

        /// <summary>このダイアログの OK ボタンを処理する</summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // 現在のファイルパスの拡張子がサポートされているか調べる
            if (!this.viewModel_.SupportedFileType)
            {
                // An unknown or missing extension leaves SupportedFileType false, and the window
                // stays open.
                var message = Message.NotSupportExtension;
                WpfUtilities.ShowWarningMessage(this, message, this.Title);
                return;
            }

            // シート名のチェック
            bool isLengthOkay;
            bool isCharaOkay;
            // The Excel class reports length and character validity separately, and both results
            // are collected before any warning is shown.
            Excel.ValidateSheetNameEx(this.SheetName, out isLengthOkay, out isCharaOkay);
            var sb = new StringBuilder();

            // An empty name skips the length warning; it stands for the default worksheet in the
            // overwrite prompts below.
            if (this.SheetName.Length > 0 && !isLengthOkay)
            {
                sb.AppendLine(Message.SheetLengthOver);
            }
            if (!isCharaOkay)
            {
                string forbiddenChars, forbiddenCharsAtStartOrEnd;
                Excel.GetSheetNameForbiddenChars(out forbiddenChars, out forbiddenCharsAtStartOrEnd);

                // The warning lists the forbidden characters, then the characters forbidden only
                // at the start or end, each under its own heading.
                var message = Message.SheetHasForbiddenChar + Environment.NewLine
                    + Environment.NewLine
                    + Message.SheetForbiddenChar + "\r\n" + forbiddenChars
                    + "\r\n" + Message.SheetForbiddenCharStartEnd + "\r\n" + forbiddenCharsAtStartOrEnd;

                sb.AppendLine(message);
            }
            // Both problems are reported together in one box, and the window stays open.
            if (sb.Length > 0)
            {
                WpfUtilities.ShowWarningMessage(this, sb.ToString(), this.Title);
                return;
            }

            // ファイルがあるか
            if (!File.Exists(this.FilePath))
            {
                // A file that does not exist yet needs no confirmation.
                DialogResult = true;
            }
            else
            {
                string message;
                if (this.Format == MeltaRio.Models.FileType.Xls ||
                    this.Format == MeltaRio.Models.FileType.Xlsx)
                {
                    // An empty sheet name means the default worksheet.
                    if (string.IsNullOrEmpty(this.viewModel_.Sheet))
                    {
                        message = Message.OverWriteDefaultSheet;
                    }
                    else
                    {
                        // The sheet lookup ignores case and full/half width under Japanese
                        // culture, so "Sheet1" matches "ＳＨＥＥＴ１". A match is shown in the existing
                        // sheet's own spelling; a name with no match is announced as a new sheet.
                        var ci = new System.Globalization.CultureInfo("ja-JP");
                        var idx = viewModel_.Sheets.FindIndex(x =>
                        {
                            return string.Compare(x, viewModel_.Sheet, ci, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreWidth) == 0;
                        });
                        if (idx < 0)
                        {
                            message = string.Format(Message.OverWriteNewSheetFormat, this.viewModel_.Sheet);
                        }
                        else
                        {
                            message = string.Format(Message.OverWriteUpdateSheetFormat, this.viewModel_.Sheets[idx]);
                        }
                    }
                }
                else
                {
                    message = Message.OverWriteFile;
                }
                // Answering No leaves DialogResult null, so the window stays open for another
                // choice.
                if (WpfUtilities.ShowYesNoMessage(this, message, this.Title) == MessageBoxResult.Yes)
                {
                    DialogResult = true;
                }
            }

            // Settings are written only for an accepted result, so failed validation or a declined
            // overwrite keeps the previous checkbox state and width.
            if (DialogResult != null && DialogResult.Value == true)
            {
                Global.Settings.OutputCalcParam = this.checkBoxCalcInfo.IsChecked;
                Global.Settings.WidthExportSettingsWindow = Width;

                Close();
            }
        }

        #endregion Common Events
    }
}
