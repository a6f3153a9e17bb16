/*
 * Backs the export settings window with a file path setter. The setter derives the output format,
 * the Excel flag and the support flag from the extension, then reloads worksheet names from an
 * existing workbook. The order matters because SetSheets reads IsExcel, which SetFileType sets
 * first. The datum is held as an int beside a fixed two-entry list. On every non-null path change
 * the selected sheet resets to an empty string.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace ACT.DCWS.Client
{
    /// <summary>ExportResultSettingsWindow.xamlのビューモデル</summary>
    internal class ExportSettingsWindowViewModel
        : ViewModelBase
    {
        #region Fields

        /// <summary>出力先のファイルパス</summary>
        private string filePath_;

        /// <summary>シート名</summary>
        private string sheet_;

        /// <summary>ファイル形式がExcel形式であるかどうか</summary>
        private bool isExcel_;

        /// <summary>出力原典システム</summary>
        private int datum_;

        /// <summary>シート名一覧</summary>
        private ObservableCollection<string> sheets_ = new ObservableCollection<string>();

        /// <summary>出力原典システム一覧</summary>
        private ObservableCollection<MeltaRio.Models.DatumData> datums_ = new ObservableCollection<MeltaRio.Models.DatumData>();

        #endregion Fields

        #region Constructors

        /// <summary>コンストラクタ</summary>
        /// <param name="datum">初期値</param>
        public ExportSettingsWindowViewModel(Datum datum)
        {
            // The list is fixed at two entries with Ids 0 and 1. datum_ holds the enum cast to
            // int, so it lines up with an entry only when the enum's numeric value is 0 or 1.
            this.datums_.Add(new MeltaRio.Models.DatumData() { Id = 0, Name = "日本測地系（旧日本測地系）" });
            this.datums_.Add(new MeltaRio.Models.DatumData() { Id = 1, Name = "世界測地系（JGD2000）" });

            this.datum_ = (int)datum;
        }

        #endregion Constructors

        #region Properties

        /// <summary>出力先のファイルパス</summary>
        public string FilePath
        {
            get { return this.filePath_; }
            set
            {
                // The FilePath notification fires before Format, IsExcel and SupportedFileType
                // change, so a listener on FilePath still sees the previous file's flags.
                this.filePath_ = value;
                this.NotifyPropertyChanged(nameof(this.FilePath));
                if (this.FilePath != null)
                {
                    // ファイルの種類を取得
                    this.SetFileType();

                    // シート一覧を更新
                    this.SetSheets();
                }
                else
                {
                    // A null path clears the derived flags but leaves Sheets and Sheet as they
                    // were.
                    this.Format = FileType.None;
                    this.SupportedFileType = false;
                    this.IsExcel = false;
                }
            }
        }

        /// <summary>サポートしている拡張子であるか</summary>
        public bool SupportedFileType { get; private set; }

        /// <summary>出力形式</summary>
        public FileType Format { get; private set; }

        /// <summary>シート名（選択項目）</summary>
        public ObservableCollection<string> Sheets
        {
            get { return this.sheets_; }
            set
            {
                // Replacing the collection raises a notification. SetSheets instead clears and
                // refills the existing instance, which the ObservableCollection reports by itself.
                this.sheets_ = value;
                this.NotifyPropertyChanged(nameof(this.Sheets));
            }
        }

        /// <summary>シート名</summary>
        public string Sheet
        {
            get { return this.sheet_; }
            set
            {
                this.sheet_ = value;
                this.NotifyPropertyChanged(nameof(this.Sheet));
            }
        }

        /// <summary>Excel形式かどうか</summary>
        public bool IsExcel
        {
            get { return this.isExcel_; }
            set
            {
                this.isExcel_ = value;
                this.NotifyPropertyChanged(nameof(this.IsExcel));
            }
        }

        /// <summary>出力原典システム</summary>
        public int Datum
        {
            get { return this.datum_; }
            set
            {
                this.datum_ = value;
                this.NotifyPropertyChanged(nameof(this.Datum));
            }
        }

        /// <summary>出力原典システム一覧</summary>
        public ObservableCollection<MeltaRio.Models.DatumData> Datums
        {
            get { return this.datums_; }
            set
            { 
                this.datums_ = value;
                this.NotifyPropertyChanged(nameof(this.Datums));
            }
        }

        #endregion Properties

        #region Private method

        /// <summary>ファイル形式を設定する</summary>
        private void SetFileType()
        {
            // The extension is lowercased, so "Book.XLSX" maps to Xlsx. A path with no extension
            // gives an empty string and falls to None, and a .txt file is written as Tsv.
            var ext = Path.GetExtension(this.filePath_)?.ToLower();
            if (ext == ".txt")
            {
                this.Format = FileType.Tsv;
                this.IsExcel = false;
                this.SupportedFileType = true;
            }
            else if (ext == ".csv")
            {
                this.Format = FileType.Csv;
                this.IsExcel = false;
                this.SupportedFileType = true;
            }
            else if (ext == ".xls")
            {
                this.Format = FileType.Xls;
                this.IsExcel = true;
                this.SupportedFileType = true;
            }
            else if (ext == ".xlsx")
            {
                this.Format = FileType.Xlsx;
                this.IsExcel = true;
                this.SupportedFileType = true;
            }
            else
            {
                this.Format = FileType.None;
                this.IsExcel = false;
                this.SupportedFileType = false;
            }
        }

        /// <summary>シート名一覧を設定する</summary>
        private void SetSheets()
        {
            var result = false;

            // Excelファイルが存在すればシート名一覧を取得
            try
            {
                // Names are read only for an Excel extension on an existing file, so a new
                // workbook path yields an empty list.
                if (this.IsExcel && File.Exists(this.FilePath))
                {
                    var sheetNames = MeltaRio.Utilities.GetWorksheetNames(this.FilePath);
                    if (sheetNames.Count > 0)
                    {
                        // The list is replaced only once names were read. It is cleared in place,
                        // so bound views keep the same collection.
                        this.Sheets.Clear();
                        foreach (var name in sheetNames)
                        {
                            this.Sheets.Add(name);
                        }
                        result = true;
                    }
                }
            }
            catch
            {
            }

            // Any exception while reading, a workbook with no sheet names, or a non-Excel path all
            // end with an empty list.
            if (!result)
            {
                // シート名一覧を初期化
                this.Sheets.Clear();
            }

            // 選択しているシート名を初期化
            this.Sheet = "";
        }

        #endregion Private method
    }
}
