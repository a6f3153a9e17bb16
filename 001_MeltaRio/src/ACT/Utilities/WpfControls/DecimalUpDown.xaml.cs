/*
 * A WPF spin box for a decimal value, built from a text box and up and down buttons declared in
 * the XAML. Value, MinValue, MaxValue and Increment are dependency properties with defaults 1, 0,
 * 100 and 1. Their CLR setters keep MinValue <= Value <= MaxValue, with the bound setters dragging
 * each other and clamping Value. Every change of Value rewrites the text box and raises the
 * bubbling ValueChanged routed event. Typed text is parsed and clamped when focus leaves or an
 * arrow key is pressed. Buttons and arrow keys step by Increment through UpValue and DownValue,
 * snapping to any bound a step would pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ACT.Utilities.WpfControls
{
    /// <summary>
    /// DecimalUpDown.xaml の相互作用ロジック
    /// </summary>
    public partial class DecimalUpDown : UserControl
    {
        /// <summary>
        /// 初期化処理
        /// </summary>
        public DecimalUpDown()
        {
            // Creates the XAML elements, including textBoxValue, which OnValueChanged and
            // GetTextBoxValue write to.
            InitializeComponent();
        }

        /// <summary>
        /// 値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata((decimal)1, OnValueChanged));

        /// <summary>小数点数UpDownの値</summary>
        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }

            set
            {
                // Bounds are inclusive: with the defaults, 100 is stored and 100.5 throws.
                // Bindings and styles set the property through SetValue directly, so they skip
                // this check.
                if (MinValue <= value && value <= MaxValue)
                {
                    // WPF calls OnValueChanged only when the stored value actually changes, so
                    // assigning the current value neither rewrites the text nor raises
                    // ValueChanged.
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
            DependencyProperty.Register("MinValue", typeof(decimal), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata((decimal)0, OnMinValueChanged));

        /// <summary>小数点数UpDownの最小値</summary>
        public decimal MinValue
        {
            get { return (decimal)GetValue(MinValueProperty); }

            set
            {
                // MaxValue is raised first so that the clamp below passes Value's range check.
                // Setting MinValue to 150 with the defaults makes MaxValue 150, then MinValue 150,
                // then moves Value from 1 to 150.
                if (MaxValue < value) { MaxValue = value; }

                SetValue(MinValueProperty, value);

                if (Value < MinValue) { Value = MinValue; }
            }
        }

        /// <summary>
        /// 最大値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(decimal), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata((decimal)100, OnMaxValueChanged));

        /// <summary>小数点数UpDownの最大値</summary>
        public decimal MaxValue
        {
            get { return (decimal)GetValue(MaxValueProperty); }

            set
            {
                // Mirrors MinValue. Lowering MaxValue to -5 with the defaults first sets MinValue
                // to -5, which leaves Value at 1; it then stores -5 as MaxValue and clamps Value
                // to -5.
                if (MinValue > value) { MinValue = value; }

                SetValue(MaxValueProperty, value);

                if (Value > MaxValue) { Value = MaxValue; }
            }
        }

        /// <summary>
        /// 増減値設定の DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(decimal), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata((decimal)1));

        /// <summary>
        /// 小数UpDownの増減値
        /// </summary>
        public decimal Increment
        {
            // Not validated. A zero step leaves the value where it is, and a negative one makes Up
            // move toward MinValue and Down toward MaxValue.
            get { return (decimal)GetValue(IncrementProperty); }

            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// 値変更通知のルーティングイベント
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent(
                "ValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(DecimalUpDown));

        /// <summary>
        /// ルーティングイベント(値変更通知)
        /// </summary>
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }

            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// 値変更通知イベント呼出
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            // Bubbles from this control up through its ancestors.
            var eventArgs = new RoutedEventArgs(ValueChangedEvent);
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// textbox表示内容を取得する
        /// </summary>
        /// <returns>
        /// 表示されている内容が数値の場合、表示の内容を返す
        /// 表示されている内容が数値でない場合、DecimalUpDown.Value値 を返す
        /// </returns>
        private decimal GetTextBoxValue()
        {
            decimal value;

            // Text is parsed with the current culture, where decimal accepts thousands separators
            // but not exponents. Unparsable text is replaced by the committed Value, and
            // out-of-range numbers by the bound they pass. With range 0..100, "250" returns 100
            // and the box shows 100. Value itself is not set here.
            if (!decimal.TryParse(textBoxValue.Text, out value))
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
        private bool UpValue(decimal value)
        {
            bool ret = false;

            // A positive or zero Increment moves toward MaxValue, and a step that would pass it
            // snaps to MaxValue. The method returns false only when value already equals MaxValue.
            // For example, with MaxValue 100 and Increment 1, 99.5 becomes 100, and the next press
            // does nothing.
            if (Increment >= decimal.Zero)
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
                    // Reached when value + Increment overflows decimal, which throws
                    // OverflowException; the step is then treated as past the bound.
                    if (MaxValue != value)
                    {
                        Value = MaxValue;
                        ret = true;
                    }
                }
            }
            else
            {
                // A negative Increment makes Up move toward MinValue. With MinValue 0 and
                // Increment -0.5, 0.2 would give -0.3, so Value snaps to 0.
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
        private bool DownValue(decimal value)
        {
            bool ret = false;

            // Mirrors UpValue: a positive Increment subtracts toward MinValue and snaps to it, and
            // a negative one moves toward MaxValue.
            if (Increment >= decimal.Zero)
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
                    // Covers a subtraction that overflows decimal, as in UpValue.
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
            // The callback is static, so the instance comes from obj.
            var spin = obj as DecimalUpDown;
            if (spin != null)
            {
                // Keeps the text box showing the committed value, formatted with the current
                // culture, before handlers of ValueChanged run.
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
            decimal value = GetTextBoxValue();

            // Commits the parsed and clamped text; invalid text has already been reset to Value
            // inside GetTextBoxValue.
            if (value != Value) { Value = value; }
        }

        /// <summary>
        /// textboxでのキー押下の処理
        /// </summary>
        /// <param name="sender">イベントトリガ</param>
        /// <param name="e">イベントパラメータ</param>
        private void TextBoxValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown runs before the text box handles the key. The typed text, not the
            // committed Value, is the base of the step. The key is marked handled only when a step
            // was made, so at a bound the arrow still reaches the text box.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                decimal value = GetTextBoxValue();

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
            // The buttons step from the committed Value, not from text that has not yet been
            // committed.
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
