using System.Windows;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace MeltaRio.Views
{
    /// <summary>
    /// 出力ドキュメント選択ウィンドウ
    /// </summary>
    internal partial class ExportWindow : Window
    {
        /// <summary>
        /// 出力ドキュメント選択ウィンドウ コンストラクタ
        /// </summary>
        /// <param name="withData">true：データの保存、false：エクスポート</param>
        public ExportWindow(bool withData)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            if (withData)
            {
                this.Title = Caption.SaveDocument;
            }

            // データの保存は読み込み可能な計算結果のみ、エクスポートはすべてのドキュメント
            var viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;
            this.listBoxDocuments.ItemsSource = withData ? viewModel.DocumentManager.CalcResultDocuments : viewModel.DocumentManager.Documents;
        }

        /// <summary>
        /// 選択されたドキュメント
        /// </summary>
        public BaseDocument Document { get; private set; }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Document stays null when nothing is selected; the callers then stop quietly.
            this.Document = this.listBoxDocuments.SelectedItem as BaseDocument;
            this.DialogResult = true;
        }

        /// <summary>
        /// キャプションで使用する定数の定義
        /// </summary>
        private static class Caption
        {
            public const string SaveDocument = "ドキュメントの保存";
        }
    }
}
