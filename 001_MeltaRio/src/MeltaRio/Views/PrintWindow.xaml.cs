/*
 * Runs a modal print-settings dialog and hands the view logic to a PrintViewModel, which becomes
 * the DataContext. The constructor loads the printer settings once and stores whether that worked
 * in loaded_. After the first render, the dialog closes with false if no printers exist or loading
 * failed. Changing the printer refreshes its data only when loading succeeded. OK checks the
 * selections, then updates and saves the settings and closes with true, after which callers read
 * PrinterSettings.
 */
using System;
using System.Windows;

using ACT.Utilities;
using SD = System.Drawing.Printing;

namespace MeltaRio.Views
{
    /// <summary>
    /// PrintWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PrintWindow : Window
    {
        #region Captionクラス

        /// <summary>
        /// Captionクラス
        /// </summary>
        private class Caption
        {
            /// <summary>
            /// エラー
            /// </summary>
            public const string Error = "エラー";
        }

        #endregion
        #region Messageクラス

        /// <summary>
        /// Messageクラス
        /// </summary>
        private class Message
        {
            /// <summary>
            /// プリンターが見つかりませんでした。
            /// </summary>
            public const string PrinterNotFound = "プリンターが見つかりませんでした。";

            /// <summary>
            /// プリンターの設定を取得できませんでした。
            /// </summary>
            public const string LoadPrinterSettingsFailed = "プリンターの設定を取得できませんでした。";

            /// <summary>
            /// プリンターのデータを取得できませんでした。
            /// </summary>
            public const string UpdatePrinterDataFailed = "プリンターのデータを取得できませんでした。";

            /// <summary>
            /// プリンターのプロパティを処理できませんでした。
            /// </summary>
            public const string ShowPrinterPropertyFailed = "プリンターのプロパティを処理できませんでした。";
        }

        #endregion

        #region コンストラクタ

        public PrintWindow()
        {
            WpfUtilities.HideWindowIcon(this);

            this.InitializeComponent();

            // The view model is set as DataContext before loading, so whatever LoadPrinterSettings
            // fills is already reachable by the XAML bindings.
            this.viewModel_ = new ViewModels.PrintViewModel();
            this.DataContext = this.viewModel_;

            try
            {
                // If this throws, loaded_ keeps its default of false, and the error is only logged
                // here; the user sees it later in Window_ContentRendered.
                this.loaded_ = this.viewModel_.LoadPrinterSettings();
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 9000, Message.LoadPrinterSettingsFailed, ex);
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プリンターの設定を取得します。
        /// </summary>
        public SD.PrinterSettings PrinterSettings
        {
            // Each read asks the view model again, so after OK returns true this reflects the
            // state that was just saved.
            get { return this.viewModel_.GetPrinterSettings(); }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// ウィンドウの表示時に実行されます。
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // ContentRendered lets the message appear over a visible dialog. An empty printer list
            // wins over a load failure: with no printers and a failed load, only PrinterNotFound
            // is shown. Setting DialogResult requires the window to have been opened with
            // ShowDialog.
            if (this.viewModel_.Printers.Count == 0)
            {
                WpfUtilities.ShowErrorMessage(this, Message.PrinterNotFound, Caption.Error);
                this.DialogResult = false;
            }
            else if (!this.loaded_)
            {
                WpfUtilities.ShowErrorMessage(this, Message.LoadPrinterSettingsFailed, Caption.Error);
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// プリンターの変更時に実行されます。
        /// </summary>
        private void ComboBoxPrinters_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Without successfully loaded settings, no refresh is attempted and no error is shown.
            if (!this.loaded_)
            {
                return;
            }

            // done stays false both when UpdatePrinterData returns false and when it throws, so
            // either case ends in the single message below.
            var done = false;

            using (new WaitCursor())
            {
                try
                {
                    if (this.viewModel_.UpdatePrinterData())
                    {
                        done = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(LogEntryType.Error, 9003, Message.UpdatePrinterDataFailed, ex);
                }
            }

            // The message is shown after the using block, so the wait cursor is already restored
            // while the box is open.
            if (!done)
            {
                WpfUtilities.ShowErrorMessage(this, Message.UpdatePrinterDataFailed, Caption.Error);
            }
        }

        /// <summary>
        /// プリンタのプロパティ表示ボタンのクリック時に実行されます。
        /// </summary>
        private void ButtonProperty_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The window is passed as the owner for whatever the view model displays.
                this.viewModel_.ShowPrinterProperty(this);
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 9004, Message.ShowPrinterPropertyFailed, ex);
                WpfUtilities.ShowErrorMessage(this, Message.ShowPrinterPropertyFailed, Caption.Error);
            }
        }

        /// <summary>
        /// 印刷の方向ラジオボタンのクリック時に実行されます。
        /// </summary>
        private void RadioOrientation_Click(object sender, RoutedEventArgs e)
        {
            // Both radio buttons raise this on Checked; 縦 is bound to Portrait and 横 to Landscape.
            // The group unchecks 縦 before 横's Checked is raised, so Portrait is current here.
            // Exactly one preview image is left visible.
            if (this.viewModel_.Portrait)
            {
                this.imagePortrait.Visibility = Visibility.Visible;
                this.imageLandscape.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.imagePortrait.Visibility = Visibility.Collapsed;
                this.imageLandscape.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// OKボタンのクリック時に実行されます。
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order and the first failure shows its message and keeps the dialog
            // open. Paper size and source are required only when their lists are non-empty; for
            // example, with zero paper sizes a null SelectedPaperSize passes.
            if (string.IsNullOrEmpty(this.viewModel_.SelectedPrinter))
            {
                WpfUtilities.ShowErrorMessage(this, "プリンターが選択されていません。", Caption.Error);
                return;
            }

            if (this.viewModel_.PaperSizes.Count > 0 &&
                this.viewModel_.SelectedPaperSize == null)
            {
                WpfUtilities.ShowErrorMessage(this, "用紙サイズが選択されていません。", Caption.Error);
                return;
            }

            if (this.viewModel_.PaperSources.Count > 0 &&
                this.viewModel_.SelectedPaperSource == null)
            {
                WpfUtilities.ShowErrorMessage(this, "給紙方法が選択されていません。", Caption.Error);
                return;
            }

            // Neither call is guarded: an exception from either leaves the handler before
            // DialogResult is set, so the dialog stays open.
            this.viewModel_.UpdateSettings();
            this.viewModel_.SavePrinterSettings();

            // Setting true closes the dialog and makes ShowDialog return true.
            this.DialogResult = true;
        }

        #endregion

        #region プライベートフィールド

        private readonly ViewModels.PrintViewModel viewModel_;
        /// <summary>
        /// Written only in the constructor; it gates the printer-change refresh and triggers the
        /// early close on render.
        /// </summary>
        private readonly bool loaded_;

        #endregion
    }
}
