using System.Windows;

namespace MeltaRio.Views
{
    /// <summary>
    /// 文字列編集ウィンドウ
    /// </summary>
    internal partial class EditWindow : Window
    {
        /// <summary>
        /// 文字列編集ウィンドウ コンストラクタ
        /// </summary>
        /// <param name="text">編集前の文字列</param>
        /// <param name="maxLength">最大文字数（0以下は制限なし）</param>
        public EditWindow(string text, int maxLength)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.textBoxText.Text = text;
            // TextBox.MaxLength 0 means no limit, so -1 from the callers also leaves it unlimited.
            this.textBoxText.MaxLength = System.Math.Max(0, maxLength);
            this.textBoxText.SelectAll();
        }

        /// <summary>
        /// 編集後の文字列
        /// </summary>
        public string NewText { get; private set; }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.NewText = this.textBoxText.Text;
            this.DialogResult = true;
        }
    }
}
