/*
 * Shows a dialog with information about the given User, taken from a UserInformationViewModel set
 * as its DataContext. The OK button closes it with a result of true.
 */
using System.Windows;

using MeltaRio.ViewModels;

namespace MeltaRio.Views {
    /// <summary>利用情報ウインドウ クラス</summary>
    public partial class UserInformationWindow : Window {

        #region フィールド

        private readonly UserInformationViewModel viewModel_;

        #endregion

        #region メソッド

        /// <summary>コンストラクタ</summary>
        /// <param name="user">業務権限情報</param>
        public UserInformationWindow(User user) {

            WpfUtilities.HideWindowIcon(this);

            InitializeComponent();

            // Assigned after InitializeComponent; the XAML bindings then resolve against this view
            // model.
            this.viewModel_ = new UserInformationViewModel(user);
            this.DataContext = this.viewModel_;
        }

        /// <summary>OKボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e) {
            // Closes the window and makes ShowDialog return true. Setting DialogResult is valid
            // only when the window was opened with ShowDialog.
            this.DialogResult = true;
        }

        #endregion
    }
}
