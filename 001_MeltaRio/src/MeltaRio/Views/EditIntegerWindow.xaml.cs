using System;
using System.Windows;

namespace MeltaRio.Views
{
    /// <summary>
    /// 整数値編集ウィンドウ
    /// </summary>
    internal partial class EditIntegerWindow : Window
    {
        /// <summary>
        /// 整数値編集ウィンドウ コンストラクタ
        /// </summary>
        /// <param name="value">編集前の値（文字列）</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public EditIntegerWindow(string value, int min, int max)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.upDownValue.MinValue = min;
            this.upDownValue.MaxValue = max;
            // The up/down control throws on a value out of range, so the old text is clamped;
            // text that is not a number starts at the minimum.
            int number;
            this.upDownValue.Value = int.TryParse(value, out number) ? Math.Min(Math.Max(number, min), max) : min;
        }

        /// <summary>
        /// 編集後の値
        /// </summary>
        public int NewValue { get; private set; }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // 入力中の値はフォーカスを失うときに確定するため、先にボタンへフォーカスを移す
            ((UIElement)sender).Focus();
            this.NewValue = this.upDownValue.Value;
            this.DialogResult = true;
        }
    }
}
