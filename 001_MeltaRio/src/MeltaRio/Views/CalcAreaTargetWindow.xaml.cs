/*
 * Keeps the point lists for the reach and inflow area calculation: a center grid and an ordered
 * target grid, both editing the main view model's CalcAreaTarget document. The constructor takes
 * the shared MainViewModel from Application.Current.Properties and gives the document a new map
 * layer. If ChangeLabelColor is set, it also gives the labels and polygons one shared random
 * colour. Window_Loaded then puts that layer on the map, and Window_Closed removes it, clears the
 * document and turns CalcAreaMode off. The load, close, delete and drop handlers all run under the
 * Global.MutexProcessing lock.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Views
{
    /// <summary>
    /// 到達圏・流入圏計算地点ウィンドウ
    /// </summary>
    internal partial class CalcAreaTargetWindow : Window
    {
        /// <summary>
        /// メインビューモデル
        /// </summary>
        private readonly MainViewModel viewModel_;

        /// <summary>
        /// 到達圏・流入圏計算地点
        /// </summary>
        private readonly CalcAreaTargetDocument doc_;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public CalcAreaTargetWindow()
        {
            WpfUtilities.HideWindowIcon(this);
            WpfUtilities.DisableMinMaxButton(this);

            this.InitializeComponent();

            // MainWindow registers the view model under this key in its constructor, so this
            // window can only be built after the main window exists; with no entry the cast gives
            // null and reading CalcAreaTarget below throws.
            this.viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
            this.DataContext = this.viewModel_;

            this.doc_ = this.viewModel_.CalcAreaTarget;
            // The layer is created here, before Window_Loaded adds it to the map.
            this.doc_.Layer = new Layer(this.viewModel_.Map, this.doc_);

            // The colour is drawn anew each time the window opens and only when ChangeLabelColor
            // is set; otherwise the document keeps the label and polygon styles it already had.
            if (Global.Settings.ChangeLabelColor)
            {
                var colorCode = ColorUtility.GetRandomColorCode();
                this.doc_.SetLabelStyle(colorCode);
                this.doc_.SetPolygonStyle(colorCode);
            }

            // The calculate button is wired in code to the static area calculation command.
            this.buttonCalc.Command = MainViewModel.CalcAreaCommand;

            // The bounds restored here are the ones Window_Closed stores in
            // RectCalcAreaTargetWindow.
            Utilities.RestoreWindowBounds(this, Global.Settings.RectCalcAreaTargetWindow);
        }

        /// <summary>
        /// イベントハンドラー
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The layer built in the constructor reaches the map only at this point.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                this.viewModel_.AddCalcAreaTargetLayer();
            }
        }

        /// <summary>
        /// イベントハンドラー
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Calculation mode ends with the window, since its target list is cleared below.
                this.viewModel_.CalcAreaMode = false;

                // ウィンドウの位置と大きさを保存する
                Global.Settings.RectCalcAreaTargetWindow = new SerializeData.RectExp(this.Left, this.Top, this.ActualWidth, this.ActualHeight);

                // The layer is taken off the map before the document is emptied, so reopening the
                // window starts with empty lists and a new layer.
                this.viewModel_.RemoveCalcAreaTargetLayer();
                this.doc_.Clear();
            }
        }

        /// <summary>
        /// 選択されている地点を削除する
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // DeletePoint runs for both grids, so rows selected in either list are removed
                // from the same document, and the map is redrawn once after both.
                this.viewModel_.DeletePoint(this.dataGridCenter, this.doc_);
                this.viewModel_.DeletePoint(this.dataGridTarget, this.doc_);
                this.viewModel_.DrawMap();
                // Asks WPF to re-evaluate CanExecute, so the calculate button's enabled state
                // follows the new point count.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// ビュー上にドラッグした時
        /// </summary>
        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            // Only locations dragged from a document view can be dropped here.
            e.Effects = e.Data.GetDataPresent("DraggedLocation") ? DragDropEffects.Copy : DragDropEffects.None;
            // Handled stops the DragOver event from bubbling further, so no outer element can
            // change the effect set here.
            e.Handled = true;
        }

        /// <summary>
        /// 基準地点のビュー上にドロップした時
        /// </summary>
        private void DataGridCenter_Drop(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Data that is not a LocationDragData gives null, and the drop is ignored and left
                // unhandled.
                var data = e.Data.GetData("DraggedLocation") as LocationDragData;
                if (data != null)
                {
                    // Centers are always appended; where in the grid they were dropped is not
                    // used.
                    this.viewModel_.AddCalcAreaCenter(data.Records);
                    e.Handled = true;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// 対象地点のビュー上にドロップした時
        /// </summary>
        private void DataGridTarget_Drop(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var data = e.Data.GetData("DraggedLocation") as LocationDragData;
                if (data != null)
                {
                    // A drop on a row inserts before it; anywhere else (index -1) appends.
                    var record = ((FrameworkElement)e.OriginalSource).DataContext as Record;
                    // Example: a drop on the third row gives index 2, and the records are inserted
                    // at position 2. A drop on empty grid space leaves record null, IndexOf
                    // returns -1, and the records are appended.
                    var index = this.dataGridTarget.Items.IndexOf(record);
                    if (index < 0)
                    {
                        this.viewModel_.AddCalcAreaTarget(data.Records);
                    }
                    else
                    {
                        this.viewModel_.InsertCalcAreaTarget(index, data.Records);
                    }
                    e.Handled = true;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }
    }
}
