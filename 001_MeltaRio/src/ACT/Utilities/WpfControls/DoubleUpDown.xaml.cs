/*
 * Holds a double in a WPF spin box made of a text box and up and down buttons from the XAML.
 * Value, MinValue, MaxValue and Increment are dependency properties, defaulting to 1, 0, 100 and
 * 1. Their CLR setters hold MinValue <= Value <= MaxValue: Value rejects anything outside, and
 * each bound setter moves the other bound and then clamps Value. OnValueChanged mirrors each new
 * Value into the text box and raises the bubbling ValueChanged event. Text is parsed and clamped
 * on focus loss or an arrow key, and UpValue and DownValue step by Increment, stopping at the
 * bounds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ACT.Utilities.WpfControls
{
    /// <summary>
    /// DoubleUpDown.xaml の相互作用ロジック
    /// </summary>
    public partial class DoubleUpDown : UserControl
    {
        /// <summary>
        /// 初期化処理
        /// </summary>
        public DoubleUpDown()
        {
            // Builds the XAML elements; textBoxValue must exist before the change callback or the
            // text handlers use it.
            InitializeComponent();
        }

        /// <summary>
        /// 値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((double)1, OnValueChanged));

        /// <summary>小数点数UpDownの値</summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }

            set
            {
                // Inclusive bounds: with the defaults, 0 and 100 are stored while -0.1 throws
                // ArgumentOutOfRangeException. Bindings and styles write through SetValue and
                // bypass this check.
                if (MinValue <= value && value <= MaxValue)
                {
                    // The change callback fires only when the stored double differs from the
                    // previous one.
                    SetValue(ValueProperty, value);
                    return;
                }

                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 最小値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((double)0, OnMinValueChanged));

        /// <summary>小数点数UpDownの最小値</summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }

            set
            {
                // Raising MaxValue before storing MinValue lets the later clamp pass Value's range
                // check. With the defaults, MinValue = 200 sets MaxValue to 200, stores 200, and
                // moves Value from 1 to 200.
                if (MaxValue < value) { MaxValue = value; }

                SetValue(MinValueProperty, value);

                if (Value < MinValue) { Value = MinValue; }
            }
        }

        /// <summary>
        /// 最大値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((double)100, OnMaxValueChanged));

        /// <summary>小数点数UpDownの最大値</summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }

            set
            {
                // Mirrors MinValue: MaxValue = -1 with the defaults first sets MinValue to -1,
                // then stores -1 and clamps Value from 1 to -1.
                if (MinValue > value) { MinValue = value; }

                SetValue(MaxValueProperty, value);

                if (Value > MaxValue) { Value = MaxValue; }
            }
        }

        /// <summary>
        /// 増減値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((double)1));

        /// <summary>
        /// 小数UpDownの増減値
        /// </summary>
        public double Increment
        {
            // Accepts any double; a negative step swaps the directions of Up and Down.
            get { return (double)GetValue(IncrementProperty); }

            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// 値変更通知のルーティングイベント
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent(
                "ValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(DoubleUpDown));

        /// <summary>
        /// ルーティングイベント(値変更通知)
        /// </summary>
        public event RoutedEventHandler ValueChanged
        {
            add { this.AddHandler(ValueChangedEvent, value); }

            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// 値変更通知イベント呼出
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            // Raised on this control and bubbled to its ancestors.
            var eventArgs = new RoutedEventArgs(ValueChangedEvent);
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// textbox表示内容を取得する
        /// </summary>
        /// <returns>
        /// 表示されている内容が数値の場合、表示の内容を返す
        /// 表示されている内容が数値でない場合、DoubleUpDown.Value値 を返す
        /// </returns>
        private double GetTextBoxValue()
        {
            double value;

            // Parsed with the current culture. The default double styles also accept thousands
            // separators and exponent forms such as "1e2". Unparsable text falls back to Value,
            // and numbers below MinValue or above MaxValue are replaced by that bound and written
            // back to the box. The caller decides whether to commit.
            if (!double.TryParse(textBoxValue.Text, out value))
            {
                value = Value;
                textBoxValue.Text = value.ToString();
            }
            else if (value < MinValue)
            {
                value = MinValue;
                textBoxValue.Text = value.ToString();
            }
            else if (value > MaxValue)
            {
                value = MaxValue;
                textBoxValue.Text = value.ToString();
            }

            return value;
        }

        /// <summary>
        /// 上向きの処理を実施する
        /// </summary>
        /// <param name="value">計算対象の値</param>
        /// <returns>処理実施した場合、真を返す</returns>
        private bool UpValue(double value)
        {
            bool ret = false;

            // A non-negative Increment moves toward MaxValue, snapping to it when the step would
            // pass it. Double addition does not throw on overflow: a sum past double.MaxValue
            // becomes infinity, fails the comparison, and snaps to MaxValue. Steps carry binary
            // rounding, so 0.1 + 0.2 is not exactly 0.3, and bound checks compare exact doubles.
            if (Increment >= 0)
            {
                try
                {
                    if (MaxValue >= (value + Increment))
                    {
                        Value = (value + Increment);
                        ret = true;
                    }
                    else if (MaxValue != value)
                    {
                        Value = MaxValue;
                        ret = true;
                    }
                }
                catch
                {
                    // As the arithmetic does not throw, this runs only if an assignment to Value
                    // throws; it then falls back to MaxValue unless value is already there.
                    if (MaxValue != value)
                    {
                        Value = MaxValue;
                        ret = true;
                    }
                }
            }
            else
            {
                // A negative Increment makes Up go toward MinValue. With MinValue 0 and Increment
                // -2, 1 would become -1, so Value snaps to 0.
                try
                {
                    if ((value + Increment) >= MinValue)
                    {
                        Value = (value + Increment);
                        ret = true;
                    }
                    else if (MinValue != value)
                    {
                        Value = MinValue;
                        ret = true;
                    }
                }
                catch
                {
                    if (MinValue != value)
                    {
                        Value = MinValue;
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 下向きの処理を実施する
        /// </summary>
        /// <param name="value">計算対象の値</param>
        /// <returns>処理実施した場合、真を返す</returns>
        private bool DownValue(double value)
        {
            bool ret = false;

            // Mirrors UpValue: subtracting a non-negative Increment moves toward MinValue, and a
            // negative one moves toward MaxValue. Either way the result snaps to the bound it
            // would pass, and the method returns false only when value already sits on that bound.
            if (Increment >= 0)
            {
                try
                {
                    if ((value - Increment) >= MinValue)
                    {
                        Value = (value - Increment);
                        ret = true;
                    }
                    else if (MinValue != value)
                    {
                        Value = MinValue;
                        ret = true;
                    }
                }
                catch
                {
                    if (MinValue != value)
                    {
                        Value = MinValue;
                        ret = true;
                    }
                }
            }
            else
            {
                try
                {
                    if (MaxValue >= (value - Increment))
                    {
                        Value = (value - Increment);
                        ret = true;
                    }
                    else if (MaxValue != value)
                    {
                        Value = MaxValue;
                        ret = true;
                    }
                }
                catch
                {
                    if (MaxValue != value)
                    {
                        Value = MaxValue;
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 値設定の DependencyProperty 値変更時の処理
        /// </summary>
        /// <param name="obj">通知対象の DependencyObject</param>
        /// <param name="e">DependencyPropertyChanged イベント</param>
        private static void OnValueChanged(
            System.Windows.DependencyObject obj,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Static callback; the control instance is recovered from obj.
            var spin = obj as DoubleUpDown;
            if (spin != null)
            {
                // Writes the new value into the text box before ValueChanged handlers run, so they
                // see matching text.
                spin.textBoxValue.Text = e.NewValue.ToString();
                spin.RaiseValueChangedEvent();
            }
        }

        /// <summary>
        /// 最小値設定の DependencyProperty 値変更時の処理
        /// </summary>
        /// <param name="obj">通知対象の DependencyObject</param>
        /// <param name="e">DependencyPropertyChanged イベント</param>
        private static void OnMinValueChanged(
            System.Windows.DependencyObject obj,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 最大値設定の DependencyProperty 値変更時の処理
        /// </summary>
        /// <param name="obj">通知対象の DependencyObject</param>
        /// <param name="e">DependencyPropertyChanged イベント</param>
        private static void OnMaxValueChanged(
            System.Windows.DependencyObject obj,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// textboxからフォーカスが外れた時の処理
        /// </summary>
        /// <param name="sender">イベントトリガ</param>
        /// <param name="e">イベントパラメータ</param>
        private void TextBoxValue_LostFocus(object sender, RoutedEventArgs e)
        {
            double value = GetTextBoxValue();

            // Commits the parsed and clamped text when it differs from the current Value.
            if (value != Value) { Value = value; }
        }

        /// <summary>
        /// textboxでのキー押下の処理
        /// </summary>
        /// <param name="sender">イベントトリガ</param>
        /// <param name="e">イベントパラメータ</param>
        private void TextBoxValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handled in the preview phase, before the text box processes the key. The step starts
            // from the typed text, and the key is marked handled only when a step occurred.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                double value = GetTextBoxValue();

                if (e.Key == Key.Up)
                {
                    if (UpValue(value)) { e.Handled = true; }
                }
                else
                {
                    if (DownValue(value)) { e.Handled = true; }
                }
            }
        }

        /// <summary>
        /// 上方向ボタンの処理
        /// </summary>
        /// <param name="sender">イベントトリガ</param>
        /// <param name="e">イベントパラメータ</param>
        private void SpinRowUp_Click(object sender, RoutedEventArgs e)
        {
            // Buttons step from the committed Value rather than from uncommitted text.
            UpValue(Value);
        }

        /// <summary>
        /// 下方向ボタンの処理
        /// </summary>
        /// <param name="sender">イベントトリガ</param>
        /// <param name="e">イベントパラメータ</param>
        private void SpinRowDown_Click(object sender, RoutedEventArgs e)
        {
            DownValue(Value);
        }
    }
}
