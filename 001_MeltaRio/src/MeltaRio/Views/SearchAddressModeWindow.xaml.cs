/*
 * Asks the user how to run an address search: in batch or through a dialog, by address or by
 * postal code. Two flags from the caller decide which mode buttons are enabled and which one
 * starts checked. Result starts as Cancel, so closing the window any other way reads as a cancel.
 * Each action button sets Result and then calls Close, and the caller reads Result and SearchMode
 * after the window has closed.
 */
using System.Windows;

namespace MeltaRio.Views
{
    /// <summary>
    /// SearchAddressModeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchAddressModeWindow : Window
    {
        /// <summary>
        /// 住所検索ウィンドウの処理結果
        /// </summary>
        public enum SearchAddressModeResult
        {
            /// <summary>
            /// 一括
            /// </summary>
            Batch,

            /// <summary>
            /// ダイアログ
            /// </summary>
            Dialog,

            /// <summary>
            /// キャンセル
            /// </summary>
            Cancel
        }

        #region コンストラクタ

        public SearchAddressModeWindow(bool hasAddress, bool hasZip)
        {
            WpfUtilities.HideWindowIcon(this);

            this.hasAddress_ = hasAddress;
            this.hasZip_ = hasZip;
            // The default is set before InitializeComponent, so Result is already Cancel even if
            // the window closes before any button is used.
            this.Result = SearchAddressModeResult.Cancel;

            this.InitializeComponent();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 処理結果を取得します。
        /// </summary>
        public SearchAddressModeResult Result { get; private set; }

        /// <summary>
        /// 検索方式を取得します。
        /// </summary>
        public SearchMode SearchMode
        {
            get
            {
                // Any state other than a checked address button yields Zip; when both flags are
                // false and nothing gets checked, Zip is reported.
                return this.radioButtonAddress.IsChecked.Value ? SearchMode.Address : SearchMode.Zip;
            }
        }
        #endregion

        #region イベントハンドラ

        /// <summary>
        /// ウィンドウの表示時に実行されます。
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Address is preferred when both flags are true; when both are false, both buttons are
            // disabled and their checked state is left as the XAML sets it.
            this.radioButtonAddress.IsEnabled = this.hasAddress_;
            this.radioButtonZip.IsEnabled = this.hasZip_;

            if (this.hasAddress_)
            {
                this.radioButtonAddress.IsChecked = true;
                this.radioButtonZip.IsChecked = false;
            }
            else if (this.hasZip_)
            {
                this.radioButtonAddress.IsChecked = false;
                this.radioButtonZip.IsChecked = true;
            }
        }

        /// <summary>
        /// 一括検索ボタンのクリック時に実行されます。
        /// </summary>
        private void ButtonBatch_Click(object sender, RoutedEventArgs e)
        {
            // Result is set before Close so it is already final when the window closes.
            this.Result = SearchAddressModeResult.Batch;
            this.Close();
        }

        /// <summary>
        /// ダイアログボタンのクリック時に実行されます。
        /// </summary>
        private void ButtonDialog_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the batch button, choosing Dialog.
            this.Result = SearchAddressModeResult.Dialog;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンのクリック時に実行されます。
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Sets Cancel again explicitly, which matches the default.
            this.Result = SearchAddressModeResult.Cancel;
            this.Close();
        }

        #endregion

        #region プライベートフィールド

        /// <summary>
        /// Set once in the constructor and applied to the radio buttons in Window_Loaded, once the
        /// controls exist.
        /// </summary>
        private readonly bool hasAddress_;
        private readonly bool hasZip_;

        #endregion
    }
}
