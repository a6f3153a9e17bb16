using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace MeltaRio.Views
{
    /// <summary>
    /// 表示項目選択ウィンドウ
    /// </summary>
    internal partial class ColumnSelectWindow : Window
    {
        /// <summary>
        /// 左側（表示する項目）と右側（表示しない項目）のリスト
        /// </summary>
        private readonly ItemSelectViewModel viewModel_ = new ItemSelectViewModel();

        /// <summary>
        /// 表示項目選択ウィンドウ コンストラクタ
        /// </summary>
        /// <param name="columns">編集する列情報（OK時に書き換えて返す）</param>
        public ColumnSelectWindow(List<ViewColumnData> columns)
        {
            WpfUtilities.HideWindowIcon(this);
            this.InitializeComponent();
            this.ViewColumnList = columns;
            this.viewModel_.InitializeItems(columns.Select(x => new ItemData { Id = x.Id, Index = x.Index, Selected = x.Show, Name = x.Name }).ToList());
            this.DataContext = this.viewModel_;
            // Both lists are shown in Index order; Refresh re-sorts them after every move.
            CollectionViewSource.GetDefaultView(this.viewModel_.LeftItems).SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
            CollectionViewSource.GetDefaultView(this.viewModel_.RightItems).SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
        }

        /// <summary>
        /// 編集後の列情報
        /// </summary>
        public List<ViewColumnData> ViewColumnList { get; private set; }

        /// <summary>
        /// リストで選択されている項目をIndex順に取得する
        /// </summary>
        /// <param name="listBox">リスト</param>
        /// <returns>選択項目</returns>
        private static List<ItemData> GetSelectedItems(ListBox listBox)
        {
            return listBox.SelectedItems.Cast<ItemData>().OrderBy(x => x.Index).ToList();
        }

        /// <summary>
        /// 両方のリストの表示を更新する
        /// </summary>
        private void RefreshLists()
        {
            CollectionViewSource.GetDefaultView(this.viewModel_.LeftItems).Refresh();
            CollectionViewSource.GetDefaultView(this.viewModel_.RightItems).Refresh();
        }

        /// <summary>
        /// 追加ボタンクリックイベントハンドラ
        /// </summary>
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel_.MoveLeft(GetSelectedItems(this.listBoxRight), this.viewModel_.LeftItems.Count);
            this.RefreshLists();
        }

        /// <summary>
        /// 削除ボタンクリックイベントハンドラ
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel_.MoveRight(GetSelectedItems(this.listBoxLeft));
            this.RefreshLists();
        }

        /// <summary>
        /// 上へボタンクリックイベントハンドラ
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            var items = GetSelectedItems(this.listBoxLeft);
            if (items.Count > 0)
            {
                // Placing the items after the item two above the first one moves them up by one.
                this.viewModel_.ReorderLeftItems(items, (int)items[0].Index - 2);
                this.RefreshLists();
            }
        }

        /// <summary>
        /// 下へボタンクリックイベントハンドラ
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            var items = GetSelectedItems(this.listBoxLeft);
            if (items.Count > 0)
            {
                // Placing the items after the item below the last one moves them down by one.
                this.viewModel_.ReorderLeftItems(items, (int)items[items.Count - 1].Index + 1);
                this.RefreshLists();
            }
        }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Shown columns take the display positions 0..n-1 in list order, hidden ones follow.
            var items = this.viewModel_.LeftItems.Concat(this.viewModel_.RightItems).ToList();
            foreach (var column in this.ViewColumnList)
            {
                var item = items.First(x => x.Id == column.Id);
                column.Index = (int)item.Index;
                column.Show = item.Selected;
            }
            this.DialogResult = true;
        }
    }
}
