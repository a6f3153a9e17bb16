/*
 * Shows and edits the list of route-calculation targets held by the main view model's
 * CalcRouteTarget document, keeping a data grid, a map layer and the shared settings in step. The
 * constructor ties the window to the view model stored in the application properties, gives the
 * document a map layer, and restores saved bounds and column layout. Loading adds that layer to
 * the map, and closing removes it, clears the document and switches route mode off. Rows can be
 * reordered or added by drag and drop, either from this grid or as locations and markers dropped
 * from other views. Every event handler does its work while holding Global.MutexProcessing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MeltaRio.Models;
using ACT.Utilities;

namespace MeltaRio.Views
{
    /// <summary>
    /// CalcRouteTargetWindow.xaml の相互作用ロジック
    /// </summary>
    internal partial class CalcRouteTargetWindow :
        Window
    {
        /// <summary>
        /// Main view model taken from Application.Current.Properties; it owns the map, the route
        /// commands and the row edit operations this window calls.
        /// </summary>
        private readonly ViewModels.MainViewModel viewModel_;

        /// <summary>
        /// The view model's CalcRouteTarget document, which is the data behind the grid; it is read
        /// once in the constructor and then shared with the view model calls.
        /// </summary>
        private readonly CalcRouteTargetDocument doc_ = null;

        /// <summary>
        /// Pending drag started by a left press on a selected row; null means no drag is waiting to
        /// begin.
        /// </summary>
        private LocationDragData dragData_ = null;

        /// <summary>
        /// Window icon and min/max buttons are changed before InitializeComponent; the view model,
        /// DataContext and document are read only after the XAML is loaded.
        /// </summary>
        public CalcRouteTargetWindow()
        {
                    #region Icon->Window.Icon
			WpfUtilities.HideWindowIcon(this);
			#endregion
            WpfUtilities.DisableMinMaxButton(this);

            this.InitializeComponent();
            // The "as" cast yields null if the property is missing or of another type, and the
            // lines after it dereference viewModel_ without a check.
            this.viewModel_ = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;
            this.DataContext = this.viewModel_;
            this.doc_ = this.viewModel_.CalcRouteTarget;
            // The layer links the document to the view model's map, so the style calls below and
            // the layer add in Window_Loaded have a layer to act on.
            this.doc_.Layer = new Layer(viewModel_.Map, doc_);
			// 計算経路対象画面にマーカーが表示されない時がある→表示される色が白色だとマーカーの存在を確認できない
			// →地図画面の背景の白との区別がつきにくく気付かれないので、ランダム色を設定する
			if (Global.Settings.ChangeLabelColor == true)
			{
				// One random code is shared by the label style and the polygon style, so both
				// marks of a target get the same colour.
				string colorCode = ColorUtility.GetRandomColorCode();
				doc_.SetLabelStyle(colorCode);
				doc_.SetPolygonStyle(colorCode);
			}

            // Both buttons use static commands of MainViewModel, so their enabled state follows
            // those commands' CanExecute rather than UpdateUI.
            this.buttonCalc.Command = ViewModels.MainViewModel.CalcRouteCommand;
            this.buttonCalcOpt.Command = ViewModels.MainViewModel.CalcOptRouteCommand;
            // Sets the first button state while the grid is still empty, so delete and move
            // buttons start disabled.
            this.UpdateUI();

            Utilities.RestoreWindowBounds(this, Global.Settings.RectCalcRouteTargetWindow);
			ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcRouteTargetColumns, dataGridTarget);
        }

        /// <summary>
        /// Sorts the caller's list in place by Number, then replaces the grid selection with those
        /// records and scrolls to the selected item.
        /// </summary>
        public void SelectViewItems(List<Record> records)
        {
            // Sorting first puts the records in row-number order before they are added to the
            // selection.
            records.Sort((Record x, Record y) => x.Number.CompareTo(y.Number));

            dataGridTarget.UnselectAll();

            foreach (var record in records)
            {
                dataGridTarget.SelectedItems.Add(record);
            }
            // Refresh redraws the rows so the new selection shows; with an empty list nothing is
            // selected and the scroll step below is skipped.
            dataGridTarget.Items.Refresh();
            if (dataGridTarget.SelectedItem != null)
            {
                dataGridTarget.ScrollIntoView(dataGridTarget.SelectedItem);
            }
        }

        /// <summary>
        /// データグリッド 表示更新
        /// </summary>
        public void UpdateDataGridView()
        {
            dataGridTarget.Items.Refresh();
        }

        /// <summary>
        /// The delete, move-up and move-down buttons each need at least one selected row; for
        /// example 0 selected disables all three and 2 selected enables all three.
        /// </summary>
        private void UpdateUI()
        {
            buttonDelete.IsEnabled = (dataGridTarget.SelectedItems.Count > 0);
            buttonMoveUp.IsEnabled = (dataGridTarget.SelectedItems.Count > 0);
            buttonMoveDown.IsEnabled = (dataGridTarget.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Copies the grid selection to the map: clears the map selection, then selects the map
        /// objects whose Ids match the selected rows.
        /// </summary>
        private void SelectObjects()
        {
            // Deselects everything first, so objects that were selected before and are not in the
            // grid selection end up unselected.
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);

			List<string> arrayId = new List<string>();  // 地物配列

			// Rows with a null or empty Id have no map object and are skipped, so selecting only
			// such rows leaves the map with nothing selected.
			foreach (Record record in dataGridTarget.SelectedItems)
			{
				if (!string.IsNullOrEmpty(record.Id))
				{
					arrayId.Add(record.Id);
				}
			}
			
			// 地物選択
			if(arrayId.Count > 0)
			{
				// The select call is made only when at least one Id was found; the map is redrawn
				// either way so the deselection shows.
				Global.ActMapIxtador.SelectObjects(viewModel_.Map, arrayId.ToArray(), arrayId.Count);
			}

			// 地図画面更新
			viewModel_.DrawMap();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The layer is added when the window loads, after the constructor has given the
            // document its Layer.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 計算経路対象 レイヤー追加
				viewModel_.AddCalcRouteTargetLayer();
            }
        }

        /// <summary>
        /// Before the window closes, the columns' actual widths are written into the column
        /// settings and applied back to the grid, so the saved layout matches what was on screen.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
				// 列幅のActualWidth→列幅に反映
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcRouteTargetColumns);
				ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcRouteTargetColumns, dataGridTarget);
            }
        }

        /// <summary>
        /// Cleanup runs after the window has closed: route mode is switched off, bounds saved, the
        /// layer taken off the map and the document emptied.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                viewModel_.CalcRouteMode = false;        // 計算経路モードは経路計算が実行中に対象画面が閉じられても解除される

                // Bounds are saved from ActualWidth and ActualHeight, which the constructor reads
                // back through RestoreWindowBounds the next time the window opens.
                Global.Settings.RectCalcRouteTargetWindow = new SerializeData.RectExp(this.Left, this.Top, this.ActualWidth, this.ActualHeight);

                // 計算経路対象 レイヤー削除
				viewModel_.RemoveCalcRouteTargetLayer();
				// The layer is removed before the document is cleared, so the map no longer shows
				// it when the records go.
				viewModel_.CalcRouteTarget.Clear();
            }
        }

        /// <summary>
        /// 削除ボタン 押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Deletes the grid's selected rows from the document and then redraws the map so
                // their markers disappear.
                viewModel_.DeletePoint(dataGridTarget, doc_);

                // 地図画面更新
                this.viewModel_.DrawMap();
            }
        }

        private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// PreviewKeyDown runs before the DataGrid handles the key; marking Delete as handled stops
        /// the grid's own delete handling once the view model has removed the rows.
        /// </summary>
        private void DataGridTarget_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 削除キー
                if (e.Key == Key.Delete)
                {
                    this.viewModel_.DeletePoint(this.dataGridTarget, this.doc_);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Double-clicking a row centres the map on its record; e.OriginalSource is the element
        /// under the pointer, and its DataContext is the row's Record only when a row was hit.
        /// </summary>
        private void DataGridTarget_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                Record record = ((System.Windows.FrameworkElement)e.OriginalSource).DataContext as
                    Record;
                // After the map moves, column widths are set again from their actual widths, with
                // the extra true argument passed to the width helper.
                viewModel_.ShowMapCenter(record);

				//地図位置移動後に行毎の表示・非表示に列幅を調整する
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcRouteTargetColumns, true);
            }
        }

        /// <summary>
        /// Screen position of the left press that armed a drag; MouseMove compares the current
        /// position with it to decide whether a drag has begun.
        /// </summary>
        System.Windows.Point posDragStart_;

        /// <summary>
        /// A press on an unselected row does not arm a drag, so a normal click still changes the
        /// selection; a press on a selected row records all selected rows, sorted by Number, as the
        /// drag payload.
        /// </summary>
        private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                DataGridRow row = sender as DataGridRow;

                if (row.IsSelected == false)
                {
                    return;
                }

                // ドラッグ開始準備
                LocationDragData dragData = new LocationDragData();
                // SourceView marks the payload as coming from this grid, which DragEnter, DragOver
                // and Drop use to tell a reorder apart from an import.
                dragData.SourceView = dataGridTarget;

                if (row.IsSelected == true)
                {
                    foreach (Record selectedRecord in dataGridTarget.SelectedItems)
                    {
                        dragData.Records.Add(selectedRecord);
                    }

                    // 行番号順に並び替える
                    dragData.Records.Sort((Record x, Record y) => x.Number.CompareTo(y.Number));
                }

                this.dragData_ = dragData;
                // Stored in screen coordinates, like the point MouseMove compares it with, so both
                // sides of the threshold test use the same frame.
                posDragStart_ = this.PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// Turns an armed press into a real drag once the pointer has moved far enough, then runs
        /// the whole drag and drop before clearing the pending data.
        /// </summary>
        private void DataGridTarget_MouseMove(object sender, MouseEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (this.dragData_ == null)
                {
                    return;
                }

                // A pending drag whose button has been released is dropped, so later moves without
                // a press cannot start a drag.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.dragData_ = null;
                    return;
                }

				// ドラッグ開始していない場合
				Point posmouse = this.PointToScreen(e.GetPosition(this));
				// Until WpfUtilities.IsDragStarted reports the threshold has been passed, the
				// press stays armed and nothing is dragged.
				if (WpfUtilities.IsDragStarted(posDragStart_, posmouse) == false)
				{
					return;
				}

				// ドラッグ開始

				// 選択アイテムを追加
				foreach (Record selectedRecord in dataGridTarget.SelectedItems)
				{
					// Find compares by reference, so only rows selected after the press and not
					// already in the payload are added.
					Record record = dragData_.Records.Find((Record x) => (selectedRecord == x));

					if (record == null)
					{
						dragData_.Records.Add(selectedRecord);
					}
				}

				// リスト内レコードをマウスに続けて選択する
				// ドラッグ中に、DataGridの選択行、カーソルの位置はすぐに変わってしまう
				if(dragData_.Records.Count > 0)
				{
					// The payload rows are added back to the grid selection because the grid can
					// change its selection as the drag begins.
					foreach (Record record in dragData_.Records)
					{
						dataGridTarget.SelectedItems.Add(record);
					}
				}

				// The "DraggedLocation" format is what DragEnter, DragOver and Drop on this grid,
				// and on other views, look for.
				var dataObject = new DataObject("DraggedLocation", dragData_);
                // DragDrop.DoDragDrop does not return until the drop ends or is cancelled, so
                // dragData_ is cleared only after the whole operation.
                DragDrop.DoDragDrop(this.dataGridTarget, dataObject, DragDropEffects.Move | DragDropEffects.Copy);

                this.dragData_ = null;
            }
        }

        /// <summary>
        /// Releasing the button without dragging cancels the armed drag, leaving a plain click.
        /// </summary>
        private void DataGridTarget_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// Sets the cursor effect as a drag enters the grid: locations from this grid may be moved
        /// only when over a row, locations from elsewhere are copied, markers are copied only in
        /// default or marker-select mode, and any other data is refused.
        /// </summary>
        private void DataGridTarget_DragEnter(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (e.Data.GetDataPresent("DraggedLocation"))
                {
                    var dragData = e.Data.GetData("DraggedLocation") as LocationDragData;

                    // Inside this grid a drop onto empty space would have no target row, so the
                    // effect is None unless the pointer is over a Record.
                    if (dragData.SourceView == dataGridTarget)
                    {
                        e.Effects = (((System.Windows.FrameworkElement)e.OriginalSource).DataContext is Record)
                            ? DragDropEffects.Move
                            : DragDropEffects.None;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Copy;
                    }

                    e.Handled = true;
                }
                else if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    // When neither mode is active the event is left unhandled and the effect is
                    // not set here.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Repeats the DragEnter rules on every pointer move, so the effect follows whether the
        /// pointer is over a row.
        /// </summary>
        private void DataGridTarget_DragOver(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (e.Data.GetDataPresent("DraggedLocation"))
                {
                    var dragData = e.Data.GetData("DraggedLocation") as LocationDragData;

                    if (dragData.SourceView == dataGridTarget)
                    {
                        e.Effects = (((System.Windows.FrameworkElement)e.OriginalSource).DataContext is Record)
                            ? DragDropEffects.Move
                            : DragDropEffects.None;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Copy;
                    }

                    e.Handled = true;
                }
                else if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Puts dropped data into the document: a drag from this grid moves the selected rows to
        /// the target index, and locations or markers from elsewhere are appended or inserted at
        /// the row under the pointer.
        /// </summary>
        private void DataGridTarget_Drop(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // マーカー移動モード・マーカー選択モード
                if (e.Data.GetDataPresent("DraggedLocation"))
                {
                    var dragData = e.Data.GetData("DraggedLocation") as LocationDragData;
                    Record record =
                        ((System.Windows.FrameworkElement)e.OriginalSource).DataContext as Record;
                    // Outside any row the record is null and IndexOf returns -1, which picks the
                    // append path below; over the third row the index is 2 and the records are
                    // inserted there.
                    int index = dataGridTarget.Items.IndexOf(record);

                    // DataGrid内の移動
                    if (dragData.SourceView == dataGridTarget)
                    {
                        // For a reorder the view model works from the grid's selection and the
                        // target index, not from the payload records.
                        viewModel_.Move(dataGridTarget, doc_, index);
                    }
                    // 地図からインポート
                    else if (index < 0)
                    {
                        viewModel_.AddCalcRouteTarget(dragData.Records);
                    }
                    // 行に挿入
                    else
                    {
                        viewModel_.InsertCalcRouteTarget(index, dragData.Records);
                    }

                    e.Handled = true;
                    // The document has changed, so WPF is asked to re-query CanExecute for
                    // commands such as the calculate buttons.
                    System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                }
                else if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    // Markers are taken only in the same modes in which DragEnter and DragOver
                    // allow the Copy effect.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        var dragData = e.Data.GetData("DraggedMarker") as MarkerDragData;
                        if (dragData != null)
                        {
                            e.Handled = true;

                            Record record =
                                ((System.Windows.FrameworkElement)e.OriginalSource).DataContext as Record;
                            int index = dataGridTarget.Items.IndexOf(record);

                            // 地図からインポート
                            if (index < 0)
                            {
                                viewModel_.AddCalcRouteTarget(dragData.Records);
                            }
                            // 行に挿入
                            else
                            {
                                viewModel_.InsertCalcRouteTarget(index, dragData.Records);
                            }

                            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the delete and move buttons in line with the current selection.
        /// </summary>
        private void DataGridTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                this.UpdateUI();
            }
        }

        /// <summary>
        /// Before the context menu opens, column names left empty in the settings are filled in and
        /// the menu items are enabled according to the selection.
        /// </summary>
        private void DataGridTarget_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
				//列が追加された場合に列名を設定
				for(int i = 0; i < Global.Settings.ShowCalcRouteTargetColumns.Count; i++)
				{
					// Column 0 is skipped and column i takes its name from Headers[i - 1]; for
					// example an unnamed column 3 gets Headers[2].Name.
					if(string.IsNullOrEmpty(Global.Settings.ShowCalcRouteTargetColumns[i].Name) && i > 0)
					{
						Global.Settings.ShowCalcRouteTargetColumns[i].Name = doc_.Headers[i - 1].Name;
					}
				}

                DataGrid dataGrid = sender as DataGrid;
                // Renaming needs exactly one selected row; the other row actions need at least
                // one.
                this.MenuItemEditName.IsEnabled = (dataGrid.SelectedItems.Count == 1);
                this.MenuItemClearNodeCode.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemDeletePoint.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemSelectMarker.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemShowMapCenter.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemMoveUpItem.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemMoveDownItem.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemEditIconStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
                this.MenuItemEditLabelStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
            }
        }

        private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The menu items carry their ContextMenu as CommandParameter, and its
                // PlacementTarget is the grid the menu was opened on.
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.EditName(dataGrid, doc_);
            }
        }

        private void MenuItemClearNodeCode_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.ClearNodeCode(dataGrid, doc_);
            }
        }

        private void MenuItemDeletePoint_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.DeletePoint(dataGrid, doc_);
            }
        }

        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Selects on the map the objects behind the selected rows, then redraws the map.
                this.SelectObjects();
            }
        }

        /// <summary>
        /// 地図位置移動画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.ShowMapCenter(dataGrid);
            }
        }

        /// <summary>
        /// アイコンスタイル 編集ダイアログ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.EditIconStyle(dataGrid);
            }
        }

        /// <summary>
        /// ラベルスタイル 編集ダイアログ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                viewModel_.EditLabelStyle(dataGrid);
            }
        }

        private void MenuItemMoveUpItem_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Moving up and down acts on dataGridTarget directly rather than on the menu's
                // placement target.
                viewModel_.MoveUp(dataGridTarget, doc_);
            }
        }

        private void MenuItemMoveDownItem_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                viewModel_.MoveDown(dataGridTarget, doc_);
            }
        }

        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                dataGrid.SelectAll();
            }
        }

        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var contextMenu = (sender as MenuItem).CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                dataGrid.UnselectAll();
            }
        }

		/// <summary>
		/// 表示列編集
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItemEditColumn_Click(object sender, RoutedEventArgs e)
		{
			// Opens the column-selection dialog on a deep copy of the column settings, so
			// cancelling leaves the live settings and the grid as they were.
			using (new MutexLockObject(Global.MutexProcessing))
			{
				//列設定の列が追加された時に列名が空欄でダイアログに表示されるので、列名を更新する
				ViewColumnData.SetColumnName(dataGridTarget, Global.Settings.ShowCalcRouteTargetColumns);
				//表示列画面をオープン時にActualWidth→Width反映(ActualWidth > 0)
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcRouteTargetColumns);

				ColumnSelectWindow win = new ColumnSelectWindow(ViewColumnData.DeepCopyColumns(Global.Settings.ShowCalcRouteTargetColumns));
				// The dialog is owned by the view model's window rather than by this one.
				win.Owner = this.viewModel_.Window;
				var dlgresult = win.ShowDialog();
				if (dlgresult != true)
				{
					return;
				}

				List<ViewColumnData> list = win.ViewColumnList;
				// On OK the chosen list is applied to the grid and then stored as the new
				// settings, replacing the old list.
				ViewColumnData.EditColumn(dataGridTarget, list);

				Global.Settings.ShowCalcRouteTargetColumns = list;
			}
		}
	}
}
