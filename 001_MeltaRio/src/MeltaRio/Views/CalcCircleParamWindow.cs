/*
 * A dialog that edits a caller-owned CalcCircleParam and turns it into a CcParam for the circle
 * calculation. The constructor disables the distance option when there are no target locations.
 * Loaded copies the stored settings into the controls, and each checkbox change re-evaluates
 * whether OK is allowed. OK closes the dialog, and Closing validates the range, writes the
 * controls back into the shared parameter object, then builds the CcParam. CcParam therefore stays
 * null unless the dialog was accepted with a valid range.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using MeltaRio.Models;

namespace MeltaRio.Views
{
    /// <summary>
    /// 円計算用パラメータ等の設定画面クラスです。
    /// </summary>
    partial class CalcCircleParamWindow : Window
    {
        /// <summary>
        /// Inclusive bounds for the range entry, checked only in Window_Closing; the warning text
        /// repeats these values.
        /// </summary>
        private const int CalcRangeMin = 1;
        private const int CalcRangeMax = 9999;

        /// <summary>
        /// Shared with the caller and changed in place, so accepted values persist into the next
        /// dialog built from the same object.
        /// </summary>
        private readonly CalcCircleParam param_;
        private CcParam ccParam_;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="param"></param>
        /// <param name="targetLocCount"></param>
        public CalcCircleParamWindow(CalcCircleParam param, int targetLocCount)
        {
            WpfUtilities.HideWindowIcon(this);

            this.InitializeComponent();
            this.param_ = param;

            // A count of zero or less disables the distance option; SetControls then forces the
            // boundary option on so OK can still be used.
            if(targetLocCount < 1)
            {
                this.checkBoxDistOutput.IsEnabled = false;
            }

            // Sets the OK button to match the checkboxes' state before the window loads.
            this.UpdateUI();
        }

        /// <summary>
        /// 計算用パラメータを取得します。
        /// </summary>
        public CcParam CcParam
        {
            get { return this.ccParam_; }
        }

        /// <summary>
        /// UIの状態を更新します。
        /// </summary>
        private void UpdateUI()
        {
            // OK is allowed only while at least one of the two outputs is selected.
            if(WpfUtilities.IsEffectiveChecked(this.checkBoxPolygonOutput) ||
                WpfUtilities.IsEffectiveChecked(this.checkBoxDistOutput))
            {
                this.buttonOk.IsEnabled = true;
            }
            else
            {
                this.buttonOk.IsEnabled = false;
            }
        }

        /// <summary>
        /// コントロールのデフォルト状態を設定します。
        /// </summary>
        private void SetControlsDefaultState()
        {
        }

        /// <summary>
        /// コントロールに情報を設定します。
        /// </summary>
        private void SetControls()
        {
            this.upDownAreaRange.Value = this.param_.AreaRange;
            // This only ever checks the box and never clears it, so XAML or earlier state is not
            // overridden toward unchecked.
            if(this.param_.PolygonOutput || !this.checkBoxDistOutput.IsEnabled)
            {
                this.checkBoxPolygonOutput.IsChecked = true;
            }

            // A stored DistOutput of true is ignored while the option is disabled, and UpdateParam
            // then writes false back for it.
            if(this.checkBoxDistOutput.IsEnabled && this.param_.DistOutput)
            {
                this.checkBoxDistOutput.IsChecked = true;
            }
        }

        /// <summary>
        /// パラメータ情報を設定します。
        /// </summary>
        private void UpdateParam()
        {
            this.param_.AreaRange = this.upDownAreaRange.Value;
            // An indeterminate (null) checkbox counts as false.
            this.param_.PolygonOutput = this.checkBoxPolygonOutput.IsChecked.GetValueOrDefault();
            this.param_.DistOutput = this.checkBoxDistOutput.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// 円パラメータ情報を作成します。
        /// </summary>
        private void CreateCcParam()
        {
            // The range is scaled by 1000 and truncated, for example 2.5 becomes 2500 and the
            // default 10 becomes 10000; the maximum 9999 gives 9999000, which fits in an int.
            this.ccParam_ = new CcParam()
            {
                AreaRange = (int)(this.param_.AreaRange * 1000),
                PolygonOutput = this.param_.PolygonOutput,
                DistanceOutput = this.param_.DistOutput,
            };
        }

        /// <summary>
        /// Window_Loadedハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetControls();
            this.SetControlsDefaultState();
        }

        /// <summary>
        /// Window_Closingハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing without OK leaves DialogResult false or null, so neither the parameter
            // object nor CcParam is touched.
            if(!this.DialogResult.GetValueOrDefault())
            {
                return;
            }

            if(this.upDownAreaRange.Value < CalcRangeMin || this.upDownAreaRange.Value > CalcRangeMax)
            {
                WpfUtilities.ShowWarningMessage(this, "計算範囲の入力値が指定範囲外です。1から9999までの数字を入力してください。", "警告");
                this.upDownAreaRange.Focus();
                // Cancelling keeps the dialog open with focus on the bad entry, and nothing is
                // committed.
                e.Cancel = true;
                return;
            }

            // UpdateParam must run first because CreateCcParam reads from param_, not from the
            // controls.
            this.UpdateParam();
            this.CreateCcParam();
        }

        /// <summary>
        /// ButtonOk_Clickハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, which raises Closing, where the actual
            // validation and commit happen.
            this.DialogResult = true;
        }

        /// <summary>
        /// checkBoxPolygonOutput_CheckedChangedハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxPolygonOutput_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// checkBoxDistOutput_CheckedChangedハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBoxDistOutput_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateUI();
        }
    }

    /// <summary>
    /// 円計算パラメータクラスです。
    /// </summary>
    public class CalcCircleParam
    {
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public CalcCircleParam()
        {
            // Defaults are a range of 10 with boundary output on and distance output off.
            this.AreaRange = 10;
            this.PolygonOutput = true;
            this.DistOutput = false;
        }

        /// <summary>
        /// 計算範囲を設定または取得します。
        /// </summary>
        public double AreaRange { get; set; }

        /// <summary>
        /// 境界線情報を出力するかどうかを設定または取得します。
        /// </summary>
        public bool PolygonOutput { get; set; }

        /// <summary>
        /// 距離情報を出力するかどうかを設定または取得します。
        /// </summary>
        public bool DistOutput { get; set; }
    }
}
