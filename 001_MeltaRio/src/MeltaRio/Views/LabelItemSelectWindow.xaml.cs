/*
 * A dialog for reordering and toggling a list of LabelItem rows shown in dataGridShowLabel, with
 * the result exposed through LabelItemList. Rows move with the up/down buttons or by drag and
 * drop, and each move rewrites every Index so that it equals the item's list position, because the
 * move methods rely on that. A drag starts in three steps: a press on a selected row arms
 * dragData_, a large enough mouse move starts DoDragDrop, and the drop calls Move with the target
 * row's position. Ticking a checkbox swaps LabelItemList for a copy in which the other units of
 * the same quantity are unchecked. The window's position and size are read from Global.Settings
 * when it opens and written back when it closes.
 */
using ACT.ActMapIxtador;
using MeltaRio.Models;
using ACT.Win32Api;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeltaRio.Views
{
    /// <summary>
    /// LabelItemSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class LabelItemSelectWindow : Window
    {
        /// <summary>
        /// LabelItemの一覧を取得、設定する。
        /// 編集した内容を返す場合に使用する
        /// </summary>
        public List<LabelItem> LabelItemList { get; private set; }
        /// <summary>
        /// Holds the pending drag: it is set by a press on a selected row, and cleared on button
        /// release, on a move with the button up, or after DoDragDrop returns. A non-null value
        /// means a drag may start.
        /// </summary>
        private LabelItemDragData dragData_ = null;
        /// <summary>
        /// Screen position of the arming press, which the move handler compares with the current
        /// pointer to decide whether the drag threshold is passed.
        /// </summary>
        private Point posDragStart_;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="items">編集を行うアイテムの一覧</param>
        public LabelItemSelectWindow(List<LabelItem> items)
        {
            WpfUtilities.HideWindowIcon(this);
            WpfUtilities.DisableMinMaxButton(this);
            InitializeComponent();

            // The caller's list is kept by reference, so moves reorder it in place until a
            // checkbox click replaces it with a copy.
            LabelItemList = items;
            UpdateUI();

            // A negative saved Left or Top counts as no saved position, and the XAML startup
            // location is kept; the saved size is applied either way.
            if (Global.Settings.RectLabelItemSelectWindow.Left >= 0 &&
                Global.Settings.RectLabelItemSelectWindow.Top >= 0)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = Global.Settings.RectLabelItemSelectWindow.Left;
                Top = Global.Settings.RectLabelItemSelectWindow.Top;
            }
            Width = Global.Settings.RectLabelItemSelectWindow.Width;
            Height = Global.Settings.RectLabelItemSelectWindow.Height;
            // If the restored bounds fall outside the working area, centring on screen replaces
            // the manual position.
            if (!WpfUtilities.IsInWorkingArea(this))
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// 画面を更新する。
        /// </summary>
        private void UpdateUI()
        {
            dataGridShowLabel.ItemsSource = LabelItemList;
            // List<T> raises no change notifications, and assigning the same ItemsSource again
            // does not change it, so Refresh is what makes the grid show a reordered or replaced
            // list.
            dataGridShowLabel.Items.Refresh();
        }

        /// <summary>
        /// DataGridで選択中の要素を上に移動する
        /// </summary>
        /// <param name="view">上下を行うDataGridコントロール</param>
        public void MoveUp(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedItems = new List<LabelItem>();
                foreach (var item in view.SelectedItems)
                {
                    selectedItems.Add((LabelItem)item);
                }
                // Sorting by Index lets the loop below take the items from top to bottom.
                selectedItems.Sort((LabelItem x, LabelItem y) =>
                {
                    return x.Index.CompareTo(y.Index);
                });
                if (selectedItems.Count > 0)
                {
                    // The block starts one row above its topmost item, clamped at 0. Example: with
                    // [A,B,C,D] and B and D selected, destIndex is 0; B moves to give [B,A,C,D],
                    // then D (still at 3) moves to 1, giving [B,D,A,C].
                    int destIndex = System.Math.Max(0, selectedItems[0].Index - 1);
                    for (int i = 0; i < selectedItems.Count; ++i)
                    {
                        // Index values are not yet renumbered here, but each removal and insertion
                        // happens above the later selected items, so their stored Index still
                        // matches their position.
                        LabelItemList.RemoveAt(selectedItems[i].Index);
                        LabelItemList.Insert(destIndex + i, selectedItems[i]);
                    }
                    // Renumbering restores the Index-equals-position rule that the next move
                    // depends on.
                    for (int i = 0; i < LabelItemList.Count; ++i)
                    {
                        LabelItemList[i].Index = i;
                    }
                }
                foreach (var item in selectedItems)
                {
                    // The moved items are added back to the grid's selection, so a repeated click
                    // moves the same block.
                    view.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// DataGridで選択中の要素を下に移動する
        /// </summary>
        /// <param name="view">上下を行うDataGridコントロール</param>
        public void MoveDown(DataGrid view)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedItems = new List<LabelItem>();
                foreach (var item in view.SelectedItems)
                {
                    selectedItems.Add((LabelItem)item);
                }
                selectedItems.Sort((LabelItem x, LabelItem y) =>
                {
                    return x.Index.CompareTo(y.Index);
                });
                if (selectedItems.Count > 0)
                {
                    // The block ends one row below its bottom item, clamped at the last row.
                    // Example: with [A,B,C,D] and A and C selected, destIndex is 3; C goes to 3,
                    // giving [A,B,D,C], then A goes to 2, giving [B,D,A,C].
                    int destIndex = System.Math.Min(LabelItemList.Count - 1, selectedItems[selectedItems.Count-1].Index + 1);
                    // The loop runs from the bottom so that each removal happens below the
                    // selected items still to be processed.
                    for (int i = selectedItems.Count-1; i >= 0; --i)
                    {
                        LabelItemList.RemoveAt(selectedItems[i].Index);
                        LabelItemList.Insert(destIndex - (selectedItems.Count-1 - i), selectedItems[i]);
                    }
                    for (int i = 0; i < LabelItemList.Count; ++i)
                    {
                        LabelItemList[i].Index = i;
                    }
                }
                foreach (var item in selectedItems)
                {
                    view.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// DataGridで選択中の要素を任意の位置に移動する
        /// </summary>
        /// <param name="view">上下を行うDataGridコントロール</param>
        /// <param name="index">移動先</param>
        public void Move(DataGrid view, int index)
        {
            if (view.SelectedItems.Count > 0)
            {
                var selectedItems = new List<LabelItem>();
                foreach (var item in view.SelectedItems)
                {
                    selectedItems.Add((LabelItem)item);
                }
                selectedItems.Sort((LabelItem x, LabelItem y) =>
                {
                    return x.Index.CompareTo(y.Index);
                });
                if (selectedItems.Count > 0)
                {
                    // The drop position is clamped to the valid row range.
                    int destIndex = System.Math.Min(LabelItemList.Count - 1, System.Math.Max(0, index));
                    var before = new List<LabelItem>();
                    var after = new List<LabelItem>();
                    bool same = false;
                    // The selection is split around the target. Items above it go into after and
                    // are moved down to end at the target; items below it go into before and are
                    // moved up to start just after the target. same records that the target row is
                    // itself selected.
                    foreach (var item in selectedItems)
                    {
                        if (destIndex == item.Index)
                        {
                            same = true;
                        }
                        else if (destIndex < item.Index)
                        {
                            before.Add(item);
                        }
                        else
                        {
                            after.Add(item);
                        }
                    }
                    int adjust;
                    // When the target is selected, the items from above end one row before it, so
                    // the target keeps its place.
                    adjust = same ? destIndex - 1 : destIndex;
                    for (int i = after.Count - 1; i >= 0; --i)
                    {
                        LabelItemList.RemoveAt(after[i].Index);
                        LabelItemList.Insert(adjust - (after.Count-1 - i), after[i]);
                    }
                    // Index values are rewritten between the two passes, so each RemoveAt in the
                    // second pass reads a current position.
                    for (int i = 0; i < LabelItemList.Count; ++i)
                    {
                        LabelItemList[i].Index = i;
                    }
                    // Example: with [A,B,C,D,E], A and E selected and a drop on C (2), A is moved
                    // to 2, giving [B,C,A,D,E]. Because after is not empty, E is inserted at 3,
                    // giving [B,C,A,E,D].
                    adjust = same || after.Count > 0 ? destIndex + 1 : destIndex;
                    for (int i = 0; i < before.Count; ++i)
                    {
                        LabelItemList.RemoveAt(before[i].Index);
                        LabelItemList.Insert(adjust + i, before[i]);
                    }
                    for (int i = 0; i < LabelItemList.Count; ++i)
                    {
                        LabelItemList[i].Index = i;
                    }
                }
                foreach (var item in selectedItems)
                {
                    view.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// ラベル情報一覧を複製する
        /// </summary>
        /// <param name="labelItems">複製元のラベル情報一覧</param>
        /// <returns>ラベル情報一覧</returns>
        private List<LabelItem> CopyLabelItemsList(List<LabelItem> labelItems)
        {
            // Only Index, Name, IsChecked and FieldType are carried into the new LabelItem
            // objects, so the copy shares no item references with the grid's current rows.
            var list = new List<LabelItem>();
            foreach (var item in labelItems)
            {
                var newItem = new LabelItem()
                {
                    Index = item.Index,
                    Name = item.Name,
                    IsChecked = item.IsChecked,
                    FieldType = item.FieldType,
                };
                list.Add(newItem);
            }
            return list;
        }

        /// <summary>
        /// ラベルのON/OFF状態を変更する
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var list = CopyLabelItemsList(LabelItemList);
            // This assumes the clicked row is the grid's selected row, and it reads that row's
            // copy by position.
            var selectedItem = list[dataGridShowLabel.SelectedIndex];
            // FieldType values form unit groups: time in tenths of a second, minutes or hours;
            // highway time in the same units; distance in metres or kilometres; and highway
            // distance in the same. The other members of the clicked item's group are unchecked
            // whatever the clicked item's own state is; other FieldType values change nothing.
            switch (selectedItem.FieldType)
            {
                case "TimeDsec":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "TimeMinute" ||
                            i.FieldType == "TimeHour")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "TimeMinute":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "TimeDsec" ||
                            i.FieldType == "TimeHour")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "TimeHour":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "TimeDsec" ||
                            i.FieldType == "TimeMinute")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "HighwayTimeDsec":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "HighwayTimeMinute" ||
                            i.FieldType == "HighwayTimeHour")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "HighwayTimeMinute":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "HighwayTimeDsec" ||
                            i.FieldType == "HighwayTimeHour")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "HighwayTimeHour":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "HighwayTimeDsec" ||
                            i.FieldType == "HighwayTimeMinute")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "DistMeter":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "DistKilo")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "DistKilo":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "DistMeter")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "HighwayDistMeter":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "HighwayDistKilo")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
                case "HighwayDistKilo":
                    foreach (var i in list)
                    {
                        if (i.FieldType == "HighwayDistMeter")
                        {
                            i.IsChecked = false;
                        }
                    }
                    break;
            }
            // The copy replaces the list even when no case matched, so the list handed back to the
            // caller is a new one after any checkbox click.
            LabelItemList = list;
            UpdateUI();
        }

        /// <summary>
        /// 選択中の項目を上げるボタンのクリックイベントの処理を行う。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the click does nothing and the grid is not refreshed.
            if (dataGridShowLabel.SelectedItem == null)
                return;
            MoveUp(dataGridShowLabel);
            UpdateUI();
        }

        /// <summary>
        /// 選択中の項目を下げるボタンのクリックイベントの処理を行う。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridShowLabel.SelectedItem == null)
                return;
            MoveDown(dataGridShowLabel);
            UpdateUI();
        }

        /// <summary>
        /// ラベル表示リスト上でのマウス左ボタン押下イベント。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void DataGridShowLabel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // sender is used as a DataGridRow, so this handler runs per row. A press on an
            // unselected row arms no drag and leaves selection to the grid.
            var row = sender as DataGridRow;
            if (!row.IsSelected)
            {
                return;
            }
            //--------------------------------------------------
            // レコードをドラッグで移動するための準備を行う。
            var newDragData = new LabelItemDragData();
            newDragData.SourceView = dataGridShowLabel;
            if (row.IsSelected)
            {
                foreach (LabelItem item in dataGridShowLabel.SelectedItems)
                {
                    newDragData.Items.Add(item);
                }
                // The captured items are kept in list order, as the move methods expect.
                newDragData.Items.Sort((LabelItem x, LabelItem y) => x.Index.CompareTo(y.Index));
            }
            dragData_ = newDragData;

            // The point is stored in screen coordinates, so it is comparable with the move
            // handler's point even if the window or row scrolls.
            posDragStart_ = PointToScreen(e.GetPosition(this));
        }

        /// <summary>
        /// ラベル表示リスト上でのマウス移動イベント。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void DataGridShowLabel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (dragData_ == null)
            {
                return;
            }

            // If the button was released where the release handler did not see it, the drag is
            // disarmed here.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                dragData_ = null;
                return;
            }

            //--------------------------------------------------
            // ドラッグ開始判定
            var posNow = PointToScreen(e.GetPosition(this));
            if (!WpfUtilities.IsDragStarted(posDragStart_, posNow))
            {
                return;
            }
            // Rows selected after the press are added to the drag, matched by reference.
            foreach (LabelItem selectedItem in dataGridShowLabel.SelectedItems)
            {
                if (!dragData_.Items.Exists(x => (object)selectedItem == (object)x))
                {
                    dragData_.Items.Add(selectedItem);
                }
            }
            if (dragData_.Items.Count > 0)
            {
                // The drop handler calls Move, which reads view.SelectedItems rather than the drag
                // data, so every dragged item is made selected again here.
                foreach (var item in dragData_.Items)
                {
                    dataGridShowLabel.SelectedItems.Add(item);
                }
            }
            var data = new DataObject("DraggedLabel", dragData_);
            // DoDragDrop blocks until the drop or cancel finishes, after which the armed state is
            // cleared.
            DragDrop.DoDragDrop(dataGridShowLabel, data, DragDropEffects.Copy | DragDropEffects.Move);
            dragData_ = null;
        }

        /// <summary>
        /// ラベル表示リスト上でのマウス左ボタン開放イベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void DataGridShowLabel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragData_ = null;
        }
        /// <summary>
        /// Sets the cursor effect for label drags. Inside this grid a Move is offered only over an
        /// element whose DataContext is a LabelItem; data dragged from another grid is offered as a
        /// Copy.
        /// </summary>
        private void DataGridShowLabel_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("DraggedLabel"))
            {
                var data = e.Data.GetData("DraggedLabel") as LabelItemDragData;
                if ((object)data.SourceView == (object)dataGridShowLabel)
                {
                    e.Effects = ((FrameworkElement)e.OriginalSource).DataContext is LabelItem ? DragDropEffects.Move : DragDropEffects.None;
                }
                else
                {
                    e.Effects = DragDropEffects.Copy;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// The target row comes from the DataContext of the element under the pointer. When that is
        /// not a LabelItem in the grid, IndexOf returns -1 and nothing moves. Move then relocates
        /// the current selection to that position.
        /// </summary>
        private void DataGridShowLabel_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            var item = ((FrameworkElement)e.OriginalSource).DataContext as LabelItem;
            var index = dataGridShowLabel.Items.IndexOf(item);
            if (index == -1)
            {
                return;
            }
            Move(dataGridShowLabel, index);
            UpdateUI();
        }

        /// <summary>
        /// OKボタンのクリックイベントの処理を行う。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンのクリックイベントの処理を行う。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// フォーム終了のイベントの処理を行う。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // The bounds are saved whether the dialog ended with OK or Cancel, and the constructor
            // restores them the next time it opens.
            Global.Settings.RectLabelItemSelectWindow =
                new SerializeData.RectExp(Left, Top, ActualWidth, ActualHeight);
        }
    }
}
