using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace MeltaRio.Views
{
    /// <summary>
    /// 距離計算ルート選択ウインドウ
    /// </summary>
    internal partial class RoadSelectWindow : Window
    {
        /// <summary>
        /// Holds the road list and the current grid selection through data binding.
        /// </summary>
        private readonly RoadSelectViewModel viewModel_ = null;

        /// <summary>
        /// 距離計算ルート選択ウインドウ コンストラクタ
        /// </summary>
        /// <param name="roads"></param>
        /// <param name="selectedRoad"></param>
        public RoadSelectWindow(List<Road> roads, Road selectedRoad)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.viewModel_ = new RoadSelectViewModel(roads, selectedRoad);
            this.DataContext = this.viewModel_;
        }

        /// <summary>
        /// 「戻る」か
        /// </summary>
        public bool Back { get; private set; }

        /// <summary>
        /// 選択されたルート
        /// </summary>
        public Road SelectedRoad { get; private set; }

        /// <summary>
        /// DataGridRoads OnLoaded イベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void DataGridRoads_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the grid lets the keyboard move the selection at once.
            this.dataGridRoads.Focus();
        }

        /// <summary>
        /// 戻るボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            // Back separates "go back" from a plain close, since both leave DialogResult false or
            // null.
            this.Back = true;
            this.DialogResult = false;
        }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> RoutedEventArgs </param>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Copied only on OK. SelectedRoad stays null after Back or a close, and it may also be
            // null if nothing was selected.
            this.SelectedRoad = this.viewModel_.SelectedRoad;
            this.DialogResult = true;
        }
    }
}
