/*
 * A vertical zoom slider for levels 0 to 19, stored in the ZoomLevel dependency property. The
 * slider grid has an upper and a lower row, and UpdateSplitter sizes them in proportion to the
 * level. Clicks, panel resizes and five preset buttons turn back into a level. Changes from the
 * user go through SetZoomLevel, which also raises ZoomLevelChanged. Setting ZoomLevel directly
 * only redraws, through the property-changed callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeltaRio.Views {
    /// <summary>ScaleBar.xaml の相互作用ロジック</summary>
    public partial class ScaleBar : UserControl {
        /// <summary>ZoomLevelプロパティの定義</summary>
        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register("ZoomLevel", typeof(int), typeof(ScaleBar),
                new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnZoomLevelChanged)));

        /// <summary>コンストラクタ</summary>
        public ScaleBar() {
            this.InitializeComponent();

            // The property default is already 0, so the setter ignores this and no callback fires.
            // The rows keep their XAML sizes until the level first changes.
            this.ZoomLevel = 0;
        }

        /// <summary>ZoomLevel</summary>
        public int ZoomLevel {
            get {
                return (int)this.GetValue(ZoomLevelProperty);
            }
            set {
                // Out-of-range and unchanged values are dropped silently. This check lives only in
                // the CLR wrapper, so a binding or a direct SetValue on ZoomLevelProperty does not
                // pass through it.
                if ((value >= 0 && value <= 19) &&
                    (this.ZoomLevel != value)) {

                    this.SetValue(ZoomLevelProperty, value);
                }
            }
        }

        /// <summary>ZoomLevelが変更すると発生するイベント</summary>
        public event EventHandler ZoomLevelChanged;

        /// <summary>ZoomLevelが変更すると発生するメソッド</summary>
        /// <param name="obj">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void OnZoomLevelChanged(
            DependencyObject obj, DependencyPropertyChangedEventArgs e) {

            // Runs for every actual change of the property value, whatever wrote it.
            ScaleBar scaleBar = obj as ScaleBar;
            if (scaleBar != null) {
                scaleBar.UpdateSplitter();
            }
        }

        /// <summary>ZoomLevelを設定し、イベントを発生させる</summary>
        /// <param name="newLevel">ZoomLevel</param>
        private void SetZoomLevel(int newLevel) {
            // The event is raised even if the setter rejected the value, so every caller checks
            // the 0..19 range before calling. A write straight to ZoomLevel never raises
            // ZoomLevelChanged.
            if (newLevel != this.ZoomLevel) {
                this.ZoomLevel = newLevel;
                // イベント発生
                if (this.ZoomLevelChanged != null) {
                    this.ZoomLevelChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>Splitterを更新する</summary>
        private void UpdateSplitter() {
            // The rows split as level : (18 - level) on an 18-step scale; for example, level 6
            // gives 33.3* above and 66.7* below. Level 19 is drawn the same as level 18.
            double level = Math.Min((double)this.ZoomLevel, 18.0);
            this.rowUpper.Height =
                    new System.Windows.GridLength(100.0 * (level / 18.0),
                                                  System.Windows.GridUnitType.Star);
            this.rowLower.Height =
                    new System.Windows.GridLength(100.0 * ((18.0 - level) / 18.0),
                                                  System.Windows.GridUnitType.Star);
        }

        /// <summary>WrapPanelのサイズを変更したときのイベント</summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">SizeChangedEventArgs</param>
        private void WrapPanel_SizeChanged(object sender, SizeChangedEventArgs e) {
            // 比率を小数点６位を丸めて計算（そうしないと境界付近で例外が発生）
            int newLevel = (int)(Math.Round(this.rowUpper.Height.Value /
                (this.rowUpper.Height.Value + this.rowLower.Height.Value) * 18.999999, 6));

            // newLevel is the upper row's share of both rows, scaled by just under 19 and
            // truncated. Rows of 33.3* and 66.7* give 0.333 × 18.999999 ≈ 6.33, so level 6.
            if (newLevel < 0 || newLevel > 19) {
                return;
            }
            this.SetZoomLevel(newLevel);

            // Called directly because SetZoomLevel only triggers a redraw when the level actually
            // changes.
            UpdateSplitter();

            // イベント終了
            e.Handled = true;
        }

        /// <summary>上部をドラッグしたときのイベント</summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void PanelUpper_MouseDown(object sender, MouseButtonEventArgs e) {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) {
                Point point = e.GetPosition(this.gridSlider);

                // The click's fraction of the slider height times 18.999999, truncated. On a
                // 190-pixel slider, y = 95 gives about 9.5, so level 9. The bottom edge gives
                // 18.999999, so level 18, and a click cannot reach 19.
                int newLevel = (int)(point.Y / this.gridSlider.ActualHeight * 18.999999);
                if (newLevel < 0 || newLevel > 19) {
                    return;
                }
                this.SetZoomLevel(newLevel);

                UpdateSplitter();

                // イベント終了
                e.Handled = true;
            }
        }

        /// <summary>下部をドラッグしたときのイベント</summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void PanelLower_MouseDown(object sender, MouseButtonEventArgs e) {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) {
                Point point = e.GetPosition(this.gridSlider);

                // Same mapping as the upper panel, so a click on either panel moves the level to
                // the clicked height.
                int newLevel = (int)(point.Y / this.gridSlider.ActualHeight * 18.999999);
                if (newLevel < 0 || newLevel > 19) {
                    return;
                }
                this.SetZoomLevel(newLevel);

                UpdateSplitter();

                // イベント終了
                e.Handled = true;
            }
        }

        /// <summary>田舎縮尺移動ボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonZoom0_Click(object sender, RoutedEventArgs e) {
            // The five preset buttons set levels 6, 9, 12, 15 and 18, three apart. The property
            // callback redraws the rows when the level changes.
            this.SetZoomLevel(6);
        }

        /// <summary>村落縮尺移動ボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonZoom1_Click(object sender, RoutedEventArgs e) {
            this.SetZoomLevel(9);
        }

        /// <summary>市街地縮尺移動ボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonZoom2_Click(object sender, RoutedEventArgs e) {
            this.SetZoomLevel(12);
        }

        /// <summary>都市中心縮尺移動ボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonZoom3_Click(object sender, RoutedEventArgs e) {
            this.SetZoomLevel(15);
        }

        /// <summary>都市詳細縮尺移動ボタンが押下された際の処理</summary>
        /// <param name="sender">イベント発生原のオブジェクト</param>
        /// <param name="e">ルーティングイベントの情報</param>
        private void ButtonZoom4_Click(object sender, RoutedEventArgs e) {
            this.SetZoomLevel(18);
        }

    }
}
