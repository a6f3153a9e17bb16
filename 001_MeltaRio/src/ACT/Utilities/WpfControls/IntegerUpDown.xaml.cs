/*
 * Implements an integer spin box: a text box with up and down buttons over four dependency
 * properties, Value, MinValue, MaxValue and Increment, with defaults 1, 0, 100 and 1. The CLR
 * setters keep MinValue <= Value <= MaxValue; when one bound moves past the other, the setters
 * adjust that bound and then Value. Typed text is parsed and clamped when the box loses focus or
 * before an arrow-key step, while the buttons step from the committed Value. Every change of Value
 * is copied back into the text box and raised as the bubbling ValueChanged routed event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ACT.Utilities.WpfControls
{
    /// <summary>IntegerUpDown.xaml の相互作用ロジック</summary>
    public partial class IntegerUpDown : UserControl
    {
        /// <summary>ValueProperty の DependencyProperty を示します。</summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                                        typeof(int),
                                        typeof(IntegerUpDown),
                                        new FrameworkPropertyMetadata(1, new PropertyChangedCallback(OnValueChanged)));

        /// <summary>MinValueProperty の DependencyProperty を示します。</summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue",
                                        typeof(int),
                                        typeof(IntegerUpDown),
                                        new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnMinValueChanged)));

        /// <summary>MaxValueProperty の DependencyProperty を示します。</summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue",
                                        typeof(int),
                                        typeof(IntegerUpDown),
                                        new FrameworkPropertyMetadata(100, new PropertyChangedCallback(OnMaxValueChanged)));

        /// <summary>IncrementProperty の DependencyProperty を示します。</summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment",
                                        typeof(int),
                                        typeof(IntegerUpDown),
                                        new FrameworkPropertyMetadata(1, new PropertyChangedCallback(OnIncrementChanged)));

        /// <summary>ValueChangedEvent の RouteEvent を示します。
        /// このイベントは UI スレッドで発生します。</summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged",
                                             RoutingStrategy.Bubble,
                                             typeof(RoutedEventHandler),
                                             typeof(IntegerUpDown));

        /// <summary>新しい IntegerUpDown クラスのインスタンスを初期化します。</summary>
        public IntegerUpDown()
        {
            this.InitializeComponent();
        }

        /// <summary>現在の値を取得または設定します。</summary>
        public int Value
        {
            get
            {
                return (int)GetValue(ValueProperty);
            }
            set
            {
                // The range check lives only in this CLR wrapper. Values set directly through the
                // dependency property, as bindings and XAML do, bypass it.
                if (this.MinValue <= value && value <= this.MaxValue)
                {
                    SetValue(ValueProperty, value);
                }
                else
                {
                    // Out-of-range values throw instead of clamping, so GetTextBoxValue, UpValue
                    // and DownValue clamp before they assign.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>現在の値を取得または設定します。</summary>
        public int MinValue
        {
            get
            {
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                // Max is raised first so the Value assignment below stays in range. For example,
                // with Min 0, Max 100 and Value 50, setting Min to 150 raises Max to 150, stores
                // Min 150, then lifts Value to 150.
                if (this.MaxValue < value)
                {
                    this.MaxValue = value;
                }
                SetValue(MinValueProperty, value);
                if (this.Value < this.MinValue)
                {
                    this.Value = this.MinValue;
                }
            }
        }

        /// <summary>現在の値を取得または設定します。</summary>
        public int MaxValue
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                // This mirrors MinValue. For example, with Min 10, Max 100 and Value 50, setting
                // Max to 5 first lowers Min to 5, then stores Max 5 and pulls Value down to 5.
                if (this.MinValue > value)
                {
                    this.MinValue = value;
                }
                SetValue(MaxValueProperty, value);
                if (this.Value > this.MaxValue)
                {
                    this.Value = this.MaxValue;
                }
            }
        }

        /// <summary>現在の値を取得または設定します。</summary>
        public int Increment
        {
            get
            {
                return (int)GetValue(IncrementProperty);
            }
            set
            {
                // There is no sign check, so a negative Increment reverses the direction of
                // UpValue and DownValue.
                SetValue(IncrementProperty, value);
            }
        }

        /// <summary>ValueChanged RoutedEventHandler</summary>
        public event RoutedEventHandler ValueChanged
        {
            add
            {
                AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        /// <summary>ValueChanged RoutedEvent を発生させます。</summary>
        private void RaiseValueChangedEvent()
        {
            // The event bubbles from this control, so ancestors can also handle ValueChanged.
            var newEventArgs = new RoutedEventArgs(ValueChangedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>TextBoxの値取得</summary>
        /// <returns>値</returns>
        private int GetTextBoxValue()
        {
            // Unparsable text reverts to the current Value and out-of-range numbers clamp to the
            // nearer bound; the box is rewritten in either case. For example, with range 0..100,
            // "150" becomes 100 and "abc" becomes Value.
            int result;
            if (!int.TryParse(this.textBoxValue.Text, out result))
            {
                result = this.Value;
                this.textBoxValue.Text = result.ToString();
            }
            else
            {
                if (result < this.MinValue)
                {
                    result = this.MinValue;
                    this.textBoxValue.Text = result.ToString();
                }
                else if (result > this.MaxValue)
                {
                    result = this.MaxValue;
                    this.textBoxValue.Text = result.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Steps value by Increment toward MaxValue, or toward MinValue when Increment is negative,
        /// and clamps at that bound. It returns true when Value was assigned. For example, with
        /// range 0..100 and Increment 5, 98 goes to 100 and returns true, while 100 stays and
        /// returns false.
        /// </summary>
        private bool UpValue(int value)
        {
            var isUpValue = false;

            if (0 <= this.Increment)
            {
                // checked makes int overflow throw OverflowException, and the catch treats that as
                // passing the bound. For example, a value near int.MaxValue with a positive step
                // snaps to MaxValue.
                try
                {
                    if (this.MaxValue >= checked(value + this.Increment))
                    {
                        this.Value = checked(value + this.Increment);
                        isUpValue = true;
                    }
                    else
                    {
                        if (this.MaxValue != value)
                        {
                            this.Value = this.MaxValue;
                            isUpValue = true;
                        }
                    }
                }
                catch
                {
                    if (this.MaxValue != value)
                    {
                        this.Value = this.MaxValue;
                        isUpValue = true;
                    }
                }
            }
            else
            {
                // With a negative Increment, value + Increment moves down, so MinValue is the
                // limit here.
                try
                {
                    if (checked(value + this.Increment) >= this.MinValue)
                    {
                        this.Value = checked(value + this.Increment);
                        isUpValue = true;
                    }
                    else
                    {
                        if (this.MinValue != value)
                        {
                            this.Value = this.MinValue;
                            isUpValue = true;
                        }
                    }
                }
                catch
                {
                    if (this.MinValue != value)
                    {
                        this.Value = this.MinValue;
                        isUpValue = true;
                    }
                }
            }

            return isUpValue;
        }

        /// <summary>
        /// Mirrors UpValue: it subtracts Increment bounded by MinValue, or by MaxValue when
        /// Increment is negative, because subtracting a negative step moves the value up.
        /// </summary>
        private bool DownValue(int value)
        {
            var isDownValue = false;

            if (0 <= this.Increment)
            {
                try
                {
                    if (checked(value - this.Increment) >= this.MinValue)
                    {
                        this.Value = checked(value - this.Increment);
                        isDownValue = true;
                    }
                    else
                    {
                        if (this.MinValue != value)
                        {
                            this.Value = this.MinValue;
                            isDownValue = true;
                        }
                    }
                }
                catch
                {
                    // Overflow from subtracting, such as a value near int.MinValue with a positive
                    // step, clamps to MinValue here.
                    if (this.MinValue != value)
                    {
                        this.Value = this.MinValue;
                        isDownValue = true;
                    }
                }
            }
            else
            {
                try
                {
                    if (this.MaxValue >= checked(value - this.Increment))
                    {
                        this.Value = checked(value - this.Increment);
                        isDownValue = true;
                    }
                    else
                    {
                        if (this.MaxValue != value)
                        {
                            this.Value = this.MaxValue;
                            isDownValue = true;
                        }
                    }
                }
                catch
                {
                    if (this.MaxValue != value)
                    {
                        this.Value = this.MaxValue;
                        isDownValue = true;
                    }
                }
            }

            return isDownValue;
        }

        #region TextBoxValue Events

        /// <summary>ValueChanged</summary>
        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Runs for every actual change of Value from any source, including bindings and
            // clamping; WPF does not call it when the new value equals the old one.
            var uc = obj as IntegerUpDown;
            if (uc != null)
            {
                // The text box is rewritten on each change, which replaces any typed text not yet
                // applied.
                uc.textBoxValue.Text = e.NewValue.ToString();
                uc.RaiseValueChangedEvent();
            }
        }

        private static void OnMinValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnMaxValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnIncrementChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>TextBoxValue.LostFocus</summary>
        private void TextBoxValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // The returned value is already clamped into range, so the Value setter below cannot
            // throw; an equal value skips the assignment and the event.
            var newValue = GetTextBoxValue();
            if (newValue != this.Value)
            {
                this.Value = newValue;
            }
        }

        /// <summary>TextBoxValue.PreviewKeyDown</summary>
        private void TextBoxValue_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Arrow keys step from the typed text rather than the committed Value. For example,
            // typing 40 and pressing Up with Increment 1 gives 41.
            if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
            {
                var curValue = GetTextBoxValue();
                var isValueUped = false;
                if (e.Key == System.Windows.Input.Key.Up)
                {
                    if (UpValue(curValue))
                    {
                        isValueUped = true;
                    }
                }
                else
                {
                    if (DownValue(curValue))
                    {
                        isValueUped = true;
                    }
                }

                // The key is marked handled only when the value changed; otherwise it goes on to
                // the text box.
                if (isValueUped)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>SpinRowUp.Click</summary>
        private void SpinRowUp_Click(object sender, RoutedEventArgs e)
        {
            // The buttons step from Value itself rather than parsing the text box.
            UpValue(this.Value);
        }

        /// <summary>SpinRowDown.Click</summary>
        private void SpinRowDown_Click(object sender, RoutedEventArgs e)
        {
            DownValue(this.Value);
        }

        #endregion TextBoxValue Events
    }
}
