/*
 * Shows the result of a straight-line distance-circle calculation as two DataGrids: one lists the
 * center records and the other lists the target records of a CalcCircleDocument passed in through
 * DataContext. When the DataContext changes, the outgoing document receives the grids' column
 * widths, selections, scroll offset and target sort, and the incoming document is bound and has
 * its saved state restored. Row drags package the selected records as a "DraggedLocation" payload.
 * Double-clicks and context menus hand the chosen grid to MainViewModel for map and calculation
 * actions, and the column dialogs edit the shared column lists in Global.Settings. Each event
 * handler runs its body inside a MutexLockObject on Global.MutexProcessing.
 */
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace MeltaRio.Views
{
    /// <summary>
    /// CalcCircleResultView.xaml の相互作用ロジック
    /// </summary>
    public partial class CalcCircleResultView : UserControl, IDocumentView
    {
        /// <summary>
        /// ビューモデル
        /// </summary>
        private readonly MainViewModel viewModel_;
        /// <summary>
        /// ドキュメント
        /// </summary>
        private CalcCircleDocument doc_;
        /// <summary>
        /// ドラッグ中の位置データ
        /// </summary>
        private LocationDragData dragData_ = null;
        /// <summary>
        /// ドラッグ＆ドロップ開始位置
        /// </summary>
        private Point posDragStart_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalcCircleResultView()
        {
            InitializeComponent();
            // The view model is looked up in the application-wide properties under the key
            // "MainViewModel". The `as` cast leaves viewModel_ null if nothing of that type is
            // stored there, and the map and menu actions below dereference it. doc_ stays null
            // until the first DataContext change binds a CalcCircleDocument.
            viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
        }

        /// <summary>
        /// データビューの指定レコードを選択する
        /// </summary>
        /// <param name="records"></param>
        public void SelectViewItems(List<Record> records)
        {
            // Incoming records are split between the two grids by Id. A record whose Id matches
            // any center record of the bound document goes to the center grid, and every other
            // record goes to the target grid.
            List<Record> center = new List<Record>();
            List<Record> target = new List<Record>();

            foreach(Record record in records)
            {
                // The match compares Id values, not references. The record object passed in is the
                // one that is added to the grid's selection.
                if(doc_.CenterRecords.Exists(x => x.Id == record.Id))
                {
                    center.Add(record);
                }
                else
                {
                    target.Add(record);
                }
            }

            // Sorting by Number makes the first record added the lowest-numbered one. For example,
            // center Numbers 12, 4 and 9 are added as 4, 9, 12, and the grid scrolls to 4.
            center.Sort((x, y) => x.Number.CompareTo(y.Number));
            target.Sort((x, y) => x.Number.CompareTo(y.Number));

            // A grid that receives no records is left untouched and keeps its current selection
            // and scroll position.
            if(center.Count > 0)
            {
                // The grid's selection is cleared first, so it ends up holding exactly the passed
                // records rather than adding them to what the user had selected.
                dataGridCenter.UnselectAll();
                foreach(Record record in center)
                {
                    dataGridCenter.SelectedItems.Add(record);
                }
                // 更新
                dataGridCenter.Items.Refresh();
                // SelectedItem refers to the first item in the selection, which is the lowest
                // Number after the sort above, so this brings that row into view.
                dataGridCenter.ScrollIntoView(dataGridCenter.SelectedItem);
            }
            if(target.Count > 0)
            {
                // The target grid follows the same steps as the center grid: clear, add the sorted
                // records, refresh, then scroll to the first of them.
                dataGridTarget.UnselectAll();
                foreach(Record record in target)
                {
                    dataGridTarget.SelectedItems.Add(record);
                }
                // 更新
                dataGridTarget.Items.Refresh();
                dataGridTarget.ScrollIntoView(dataGridTarget.SelectedItem);
            }
        }

        /// <summary>
        /// データビューの表示を更新する
        /// </summary>
        public void UpdateDataGridView()
        {
            // Both grids re-read their bound items, so values changed elsewhere in the records are
            // redrawn without rebinding ItemsSource or rebuilding the columns.
            dataGridCenter.Items.Refresh();
            dataGridTarget.Items.Refresh();
        }

        /// <summary>
        /// 選択した中心マーカーに対応したマップオブジェクトを選択する
        /// </summary>
        private void SelectCenterObjects()
        {
            // 現在のマップオブジェクトの選択を解除する
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);
            // 選択したグリッドビューの行に対応したマップオブジェクトを選択する
            List<string> objectIds = new List<string>();
            // Ids are taken from the rows currently selected in the center grid, in selection
            // order. The map selection was already cleared, so the result mirrors the grid
            // exactly.
            foreach(Record record in dataGridCenter.SelectedItems)
            {
                // A row without an Id has no map object to select, so it is skipped rather than
                // passed on as an empty id.
                if(string.IsNullOrEmpty(record.Id)) continue;
                // マップオブジェクトの選択に使用する配列にIDを追加する
                objectIds.Add(record.Id);
            }
            // IDを指定してマップオブジェクトを全て選択する
            if(objectIds.Count > 0)
            {
                // SelectObjects receives the id array together with its length. When no ids were
                // collected the call is skipped and the map is left with nothing selected, and the
                // redraw still runs so the cleared selection appears.
                string[] ids = objectIds.ToArray();
                Global.ActMapIxtador.SelectObjects(viewModel_.Map, ids, ids.Length);
            }
            // ビューを更新する
            viewModel_.DrawMap();
        }

        /// <summary>
        /// 選択した目的地マーカーに対応したマップオブジェクトを選択する
        /// </summary>
        private void SelectTargetObjects()
        {
            // 現在のマップオブジェクトの選択を解除する
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);
            // 選択したグリッドビューの行に対応したマップオブジェクトを選択する
            List<string> objectIds = new List<string>();
            // Same as the center variant, but the ids come from the rows selected in the target
            // grid.
            foreach(Record record in dataGridTarget.SelectedItems)
            {
                // Rows without an Id are skipped because there is no map object to match.
                if(string.IsNullOrEmpty(record.Id)) continue;
                // マップオブジェクトの選択に使用する配列にIDを追加する
                objectIds.Add(record.Id);
            }
            // IDを指定してマップオブジェクトを全て選択する
            if(objectIds.Count > 0)
            {
                // The array and its count are passed together. With no ids the map only shows the
                // deselection after the redraw.
                string[] ids = objectIds.ToArray();
                Global.ActMapIxtador.SelectObjects(viewModel_.Map, ids, ids.Length);
            }
            // ビューを更新する
            viewModel_.DrawMap();
        }

        #region コントロールイベントハンドラ群
        /// <summary>
        /// ユーザーコントロールのデータコンテキスト変更完了
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // On a document switch the outgoing document first receives the current grid state,
            // and then the incoming document is bound and its saved state is restored. The order
            // matters: once doc_ is replaced, the grids would no longer hold the old document's
            // selection.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // カラム表示情報を保存
                if(e.OldValue != null)
                {
                    // 目的地の幅を保存
                    ViewColumnData.SetColumnWidthToActualWidth(dataGridTarget, Global.Settings.ShowDistColumns);
                    // 中心の幅を保存
                    ViewColumnData.SetColumnWidthToActualWidth(dataGridCenter, Global.Settings.ShowCenterColumns);
                    // 行ソート状態保存
                    CalcCircleDocument oldDoc = e.OldValue as CalcCircleDocument;
                    // 選択行を保存する
                    oldDoc.SelectedTargetRecords.Clear();
                    // The saved lists are cleared before refilling, so repeated switches do not
                    // accumulate stale selections. The records saved are the same objects that
                    // were selected in the grid.
                    foreach(Record record in dataGridTarget.SelectedItems)
                    {
                        oldDoc.SelectedTargetRecords.Add(record);
                    }
                    // Sorting by Number makes SelectedTargetRecords[0] the lowest-numbered row.
                    // The scroll fallback on restore uses that row when no scroll offset was
                    // saved.
                    oldDoc.SelectedTargetRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
                    // 選択列を保存する
                    oldDoc.SelectedCenterRecords.Clear();
                    foreach(Record record in dataGridCenter.SelectedItems)
                    {
                        oldDoc.SelectedCenterRecords.Add(record);
                    }
                    // The center selection is saved and sorted the same way, so it can be re-added
                    // when this document is bound again.
                    oldDoc.SelectedCenterRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
                    // スクロール位置を保存する
                    oldDoc.ScrollOffset1 = WpfUtilities.GetScrollOffset(dataGridTarget);
                    // ソート情報を保存する
                    var column = dataGridTarget.Columns.Find(x => x.SortDirection.HasValue);
                    // Only the first column that has a sort direction is recorded. When no column
                    // is sorted, PropertyName is null and Direction defaults to Ascending, and the
                    // restore step skips a null name.
                    oldDoc.TargetSortDescription = new SortDescription()
                    {
                        Direction = column?.SortDirection ?? ListSortDirection.Ascending,
                        PropertyName = column?.SortMemberPath,
                    };
                }
                // 表示用ドキュメントをバインド
                if(!(DataContext is CalcCircleDocument newDoc) || doc_ == newDoc)
                {
                    // The method returns when the new DataContext is not a CalcCircleDocument or
                    // is the document already bound. Rebinding the same document therefore does
                    // not re-add selections or rebuild the note, although the save step above has
                    // already run by then.
                    return;
                }
                else
                {
                    // From here on, doc_ is the document that every handler and menu action in
                    // this view reads.
                    doc_ = newDoc;
                }
                // ノートテキスト作成
                var note = new StringBuilder();
                // The note text states the calculation type and then its range, taken from the
                // document's CcParam.
                note.Append("直線距離圏計算、");
                // A negative AreaRange means the range is unlimited. Otherwise the value is
                // treated as meters and divided by 1000 for the km label, so 5000 is shown as
                // "5km圏".
                if(doc_.CcParam.AreaRange < 0)
                {
                    note.Append("範囲無制限");
                }
                else
                {
                    note.Append($"{doc_.CcParam.AreaRange / 1000}km圏");
                }
                textBoxNote.Text = note.ToString();

                // カラム表示情報を読込み、表示用ドキュメントにバインド
                ViewColumnData.UpdateViewColumns(Global.Settings.ShowDistColumns, dataGridTarget);
                // Column visibility and widths come from the global settings lists. Every result
                // view of this kind shares one column layout per grid.
                ViewColumnData.UpdateViewColumns(Global.Settings.ShowCenterColumns, dataGridCenter);

                // 表示用ドキュメントのデータバインド
                // The target grid is bound here to the default collection view of TargetRecords
                // rather than in XAML, so the sort restored below and the Sorting handler work on
                // the same shared view of this document's list.
                dataGridTarget.ItemsSource = System.Windows.Data.CollectionViewSource.GetDefaultView(doc_.TargetRecords);
                //// 選択行
                if(doc_.SelectedTargetRecords.Count > 0)
                {
                    // The saved target records are added back into the grid's selection. They are
                    // the same objects that were taken from the grid when this document was last
                    // switched away.
                    foreach(var r in doc_.SelectedTargetRecords)
                    {
                        dataGridTarget.SelectedItems.Add(r);
                    }
                }
                //// 選択列
                if(doc_.SelectedCenterRecords.Count > 0)
                {
                    // The center selection is restored the same way, using the objects saved from
                    // the center grid.
                    foreach(var r in doc_.SelectedCenterRecords)
                    {
                        dataGridCenter.SelectedItems.Add(r);
                    }
                }
                //// スクロール位置
                // ビューの更新後に実行しないとスクロールが下まで行かないので
                if(doc_.ScrollOffset1 != null)
                {
                    // A saved scroll offset takes precedence over scrolling to a selected record.
                    // The action is queued at Render priority so the rows are laid out before it
                    // runs. The lambda reads doc_ when it executes, so it uses whichever document
                    // is bound at that moment.
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(
                        () => { WpfUtilities.SetScrollOffset(dataGridTarget, doc_.ScrollOffset1); }));
                }
                else if(doc_.SelectedTargetRecords.Count > 0)
                {
                    // With no saved offset, the first saved target selection is scrolled into view
                    // instead. After the sort on saving, this is the lowest Number.
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(
                        () => { dataGridTarget.ScrollIntoView(doc_.SelectedTargetRecords[0]); }));
                }

                // TargetSortDescription is a SortDescription struct, so a document that was never
                // switched away from has a null PropertyName here and restores no sort arrow.
                var sortDescription = doc_.TargetSortDescription;
                if(!string.IsNullOrEmpty(sortDescription.PropertyName))
                {
                    // The first column whose SortMemberPath equals the saved property name gets
                    // the saved direction, and the search stops there.
                    for(int i = 0; i < dataGridTarget.Columns.Count; i++)
                    {
                        if(sortDescription.PropertyName == dataGridTarget.Columns[i].SortMemberPath)
                        {
                            dataGridTarget.Columns[i].SortDirection = sortDescription.Direction;
                            break;
                        }
                    }
                }
                //// 列情報はビュー構築時に ViewColumnData.Update() で指定されているので未設定
            }
        }

        /// <summary>
        /// グリッドビューの列ヘッダのマウスボタンプレビューダウンイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// 中心グリッドビューの行をダブルクリック
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The record is taken from the DataContext of the element under the pointer, so a
            // double-click on a row's cell gives that row's Record. The map is then centered on
            // it, and the center column settings are synced to the current actual widths.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // ダブルクリック位置の要素からレコードを取得
                Record record = (e.OriginalSource as FrameworkElement).DataContext as Record;
                // 該当位置へ
                viewModel_.ShowMapCenter(record);
                // カラム情報を現在の幅に合わせる
                ViewColumnData.SetColumnWidthToActualWidth(dataGridCenter, Global.Settings.ShowCenterColumns, true);
            }
        }
        /// <summary>
        /// 中心グリッドビューの行に対してのマウスボタンプレビューダウン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenterRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // Only a press on an already selected row arms a drag. A press on an unselected
                // row returns at once, leaving the grid's normal click selection to happen and no
                // drag pending.
                DataGridRow dgr = sender as DataGridRow;
                if(!dgr.IsSelected)
                {
                    return;
                }
                // The payload starts with the whole current center selection, not just the pressed
                // row, so a multi-row selection can be dragged from any of its rows.
                var dd = new LocationDragData();
                if(dgr.IsSelected)
                {
                    dd.Records.AddRange(dataGridCenter.GetSelectedItems<Record>());
                }
                dragData_ = dd;
                // The start point is stored in screen coordinates, the same space MouseMove uses
                // for the current position, so the threshold test compares like with like.
                posDragStart_ = PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// 中心グリッドビューの行に対してのマウス移動
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenter_MouseMove(object sender, MouseEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // With no armed drag, a move is ordinary hovering and nothing happens.
                if(dragData_ == null)
                {
                    return;
                }
                // If the button is no longer down, the armed drag is dropped, so a later move
                // cannot start a drag from a stale press.
                if(e.LeftButton != MouseButtonState.Pressed)
                {
                    dragData_ = null;
                    return;
                }
                Point pos = PointToScreen(e.GetPosition(this));

                // ドラッグ判定
                if(!WpfUtilities.IsDragStarted(posDragStart_, pos))
                {
                    // Until IsDragStarted reports that the pointer has moved far enough from
                    // posDragStart_, the drag stays armed and waits for further moves.
                    return;
                }

                // Rows selected since the press are merged into the payload. The updated flag
                // records whether any new row was added.
                bool updated = false;
                foreach(Record selectedRecord in dataGridCenter.SelectedItems)
                {
                    // The check uses reference equality, so the same record object is never listed
                    // twice in the payload.
                    if(!dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        dragData_.Records.Add(selectedRecord);
                        updated = true;
                    }
                }
                // 参照中の全てのグリッドビューで選択中のレコードを反映する
                if(dragData_.Records.Count > 0)
                {
                    // Every payload record is re-added to the grid selection, so rows captured at
                    // press time stay selected even if the click changed the selection in between.
                    foreach(var record in dragData_.Records)
                    {
                        dataGridCenter.SelectedItems.Add(record);
                    }
                }
                if(updated)
                {
                    // When new rows joined, the payload is rebuilt from the grid's selection,
                    // which now holds the old payload plus the additions.
                    dragData_.Records.Clear();
                    dragData_.Records.AddRange(dataGridCenter.GetSelectedItems<Record>());
                }
                // "DraggedLocation" is the format name a drop target must use to read the
                // LocationDragData back. Only the Copy effect is offered.
                var data = new DataObject("DraggedLocation", dragData_);
                // DoDragDrop returns once the drag ends, whether it was dropped or cancelled.
                // Clearing dragData_ afterwards means the next mouse move starts nothing.
                DragDrop.DoDragDrop(dataGridCenter, data, DragDropEffects.Copy);
                dragData_ = null;
            }
        }

        /// <summary>
        /// 中心グリッドビューの行のマウスボタンアップ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenter_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // Releasing the left button before the drag threshold is reached cancels the
                // pending drag.
                dragData_ = null;
            }
        }

        /// <summary>
        /// 中心グリッドビューの選択変更
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
            }
        }
        /// <summary>
        /// 目的地グリッドビューの行をダブルクリック
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // As with the center grid, the record comes from the DataContext of the clicked
            // element, the map is centered on it, and the target column settings are synced to
            // their actual widths.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // ダブルクリック位置の要素からレコードを取得
                Record record = (e.OriginalSource as FrameworkElement).DataContext as Record;
                // 該当位置へ
                viewModel_.ShowMapCenter(record);
                // カラム情報を現在の幅に合わせる
                ViewColumnData.SetColumnWidthToActualWidth(dataGridTarget, Global.Settings.ShowDistColumns, true);
            }
        }

        /// <summary>
        /// 目的地グリッドビューの行に対してのマウスボタンプレビューダウン
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTargetRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // DataGridRow
                DataGridRow dgr = sender as DataGridRow;
                // A drag is armed only when the pressed row is already selected. Otherwise the
                // click proceeds as a normal selection change.
                if(!dgr.IsSelected)
                {
                    return;
                }
                var dd = new LocationDragData();
                if(dgr.IsSelected)
                {
                    // The payload starts as the full target selection at the moment of the press.
                    dd.Records.AddRange(dataGridTarget.GetSelectedItems<Record>());
                }
                dragData_ = dd;
                // The press point is kept in screen coordinates so it matches the positions
                // computed during MouseMove.
                posDragStart_ = PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// 目的地グリッドビューの行に対してのマウス移動
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_MouseMove(object sender, MouseEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // Nothing is armed, so the move is ignored.
                if(dragData_ == null)
                {
                    return;
                }
                // The button was released without a drag, so the pending payload is discarded.
                if(e.LeftButton != MouseButtonState.Pressed)
                {
                    dragData_ = null;
                    return;
                }
                Point pos = PointToScreen(e.GetPosition(this));

                // ドラッグ判定
                if(!WpfUtilities.IsDragStarted(posDragStart_, pos))
                {
                    // The drag stays armed and pending until the move exceeds the threshold
                    // checked by IsDragStarted.
                    return;
                }

                // Any target rows selected after the press are appended once each, and updated
                // notes whether any were added.
                bool updated = false;
                foreach(Record selectedRecord in dataGridTarget.SelectedItems)
                {
                    if(!dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        dragData_.Records.Add(selectedRecord);
                        updated = true;
                    }
                }
                // 参照中の全てのグリッドビューで選択中のレコードを反映する
                if(dragData_.Records.Count > 0)
                {
                    // Re-selecting the payload rows keeps the rows captured at press time
                    // highlighted while the drag runs.
                    foreach(var record in dragData_.Records)
                    {
                        dataGridTarget.SelectedItems.Add(record);
                    }
                }
                if(updated)
                {
                    // If rows were added, the payload is replaced with the grid's full selection
                    // so its contents match what is highlighted.
                    dragData_.Records.Clear();
                    dragData_.Records.AddRange(dataGridTarget.GetSelectedItems<Record>());
                }
                // The drag uses the same "DraggedLocation" format as the center grid, so a drop
                // target receives both kinds of rows the same way.
                var data = new DataObject("DraggedLocation", dragData_);
                // DoDragDrop blocks until the drag finishes, and the payload is then cleared.
                DragDrop.DoDragDrop(dataGridTarget, data, DragDropEffects.Copy);
                dragData_ = null;
            }
        }

        /// <summary>
        /// 目的地グリッドビューの行のマウスボタンアップ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // Releasing the button disarms any drag that never passed the threshold.
                dragData_ = null;
            }
        }

        /// <summary>
        /// 目的地グリッドビューの選択変更
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// 目的地グリッドビューの列ソート
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting of the target grid is delegated to SortingDataGrid, which receives the bound
            // document and the name of its TargetRecords list. The only decision made here is
            // whether values are compared as numbers.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // ソートプロパティ取得
                var sortedProperyName = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath).Item1;
                // Columns use the Default sort type unless their property is one of the four
                // listed below.
                WpfUtilities.DataGridSortType sortType = WpfUtilities.DataGridSortType.Default;
                // Distance in meters or km and the two coordinates are sorted with the Number sort
                // type. DistMeter holds text such as "圏外", and in plain text order "10" would sort
                // before "9".
                if(sortedProperyName == nameof(DistRecord.DistMeter)
                || sortedProperyName == nameof(DistRecord.DistKilo)
                || sortedProperyName == nameof(DistRecord.Lon)
                || sortedProperyName == nameof(DistRecord.Lat)
                )
                {
                    // 数値型のソート
                    sortType = WpfUtilities.DataGridSortType.Number;
                }
                //// ソート実行
                WpfUtilities.SortingDataGrid<CalcCircleDocument, DistRecord>(dataGridTarget, e, doc_, nameof(doc_.TargetRecords), sortType);
            }
        }
        #endregion
        #region メニューイベントハンドラ群
        /// <summary>
        /// 中心コンテキストメニューの表示イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridCenter_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The sender is the grid whose menu is opening. Its SelectedItems count drives the
                // enabled state of the items further down.
                DataGrid dataGrid = sender as DataGrid;
                // This call comes before the collapse rules below, so each opening starts from the
                // full menu rather than from the previous opening's visibility.
                WpfUtilities.ShowAllMenuItem(ContextMenuViewCenter);
                {
                    // 一旦、生成計算の表示を止める
                    MenuItemCenterAddCalcRoute.Visibility = Visibility.Collapsed;
                    // Every calculation item is collapsed first, and each group reappears only
                    // while its mode is on in the view model. Several modes can be on at once, and
                    // then several groups show.
                    MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcArea.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcCircle.Visibility = Visibility.Collapsed;
                    MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Collapsed;
                    if(viewModel_.CalcRouteMode)
                    {
                        MenuItemCenterAddCalcRoute.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcAreaMode)
                    {
                        MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Visible;
                        MenuItemCenterAddCalcArea.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcMatrixMode)
                    {
                        MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Visible;
                        MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcCircleMode)
                    {
                        MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Visible;
                        MenuItemCenterAddCalcCircle.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcOptPointMode)
                    {
                        MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Visible;
                    }
                }
                // 複製メニュー作成
                MenuItemCenterCopy.Items.Clear();
                // The copy submenu is rebuilt on every opening from the open documents. It skips
                // this view's own document and all calculation result documents, and the rest are
                // offered as destinations.
                foreach(var item in viewModel_.DocumentManager.Documents)
                {
                    if(item == DataContext || item is CalcRouteDocument || item is CalcAreaDocument || item is CalcCircleDocument || item is CalcOptPointDocument)
                    {
                        continue;
                    }
                    var menuItem = new MenuItem()
                    {
                        Header = item.Name,
                        Tag = item,
                        IsEnabled = true,
                    };
                    // Each rebuilt item gets the shared copy handler. The previous items were
                    // removed by Items.Clear just before the loop.
                    menuItem.Click += MenuItemCopy_Click;
                    MenuItemCenterCopy.Items.Add(menuItem);
                }
                // The copy entry is disabled when no destination exists. It is further restricted
                // to an existing selection further below.
                MenuItemCenterCopy.IsEnabled = MenuItemCenterCopy.Items.Count > 0;

                // 名前列が無い場合は名前編集を非表示にする
                if(doc_.NameIndex < 0)
                {
                    // When the document has no name column, the name editor is hidden for this
                    // opening. The enabled rule for it is still set afterwards.
                    MenuItemCenterEditName.Visibility = Visibility.Collapsed;
                }
                // 中心列情報 （Global.Settings.ShowCenterColumnsの件数が0であれば初期値をそのまま使い、件数が1以上でNameが空であれば初期値からNameを補充する。
                for (int i = 0; i < Global.Settings.ShowCenterColumns.Count; i++)
                {
                    // Entry 0 is never filled. Entry i with an empty Name takes CenterHeaders[i -
                    // 1], so entry 3 takes CenterHeaders[2]. This writes into Global.Settings, so
                    // the filled names are shared with other views.
                    if (string.IsNullOrEmpty(Global.Settings.ShowCenterColumns[i].Name) && i > 0)
                    {
                        // ContentはCalcCircleDocument.Headereが初期値なので、設定値が存在しない列はそちらで上書き
                        Global.Settings.ShowCenterColumns[i].Name = CalcCircleDocument.CenterHeaders[i - 1].Name;
                    }
                }
                // On the center grid, the area-center and circle-center items require exactly one
                // selected row, while the other calculation items accept one or more.
                MenuItemCenterAddCalcRoute.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterAddCalcAreaCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;
                MenuItemCenterAddCalcArea.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterAddCalcMatrixStart.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterAddCalcMatrixEnd.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterAddCalcCircleCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;
                MenuItemCenterAddCalcCircle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterAddCalcOptPoint.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // The copy entry needs both a destination document and at least one selected row.
                MenuItemCenterCopy.IsEnabled = MenuItemCenterCopy.IsEnabled && dataGrid.SelectedItems.Count > 0;
                MenuItemCenterSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // Name editing acts on a single row, so it is enabled only when exactly one row is
                // selected.
                MenuItemCenterEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;
                // Select all, clear selection and column editing stay enabled even when nothing is
                // selected.
                MenuItemCenterSelectAll.IsEnabled = true;
                MenuItemCenterClearSelection.IsEnabled = true;
                MenuItemCenterEditColumn.IsEnabled = true;
                MenuItemCenterEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemCenterEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// 目的地コンテキストメニューの表示イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void DataGridTarget_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The sender is the target grid, and its selection count sets the enabled states
                // below.
                DataGrid dataGrid = sender as DataGrid;
                WpfUtilities.ShowAllMenuItem(ContextMenuViewTarget);
                {
                    // 一旦、生成計算の表示を止める
                    MenuItemTargetAddCalcRoute.Visibility = Visibility.Collapsed;
                    // As in the center menu, all calculation items start collapsed and are shown
                    // per active mode in the view model.
                    MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcArea.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcCircle.Visibility = Visibility.Collapsed;
                    MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Collapsed;
                    if(viewModel_.CalcRouteMode)
                    {
                        MenuItemTargetAddCalcRoute.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcAreaMode)
                    {
                        MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Visible;
                        MenuItemTargetAddCalcArea.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcMatrixMode)
                    {
                        MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Visible;
                        MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcCircleMode)
                    {
                        MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Visible;
                        MenuItemTargetAddCalcCircle.Visibility = Visibility.Visible;
                    }
                    if(viewModel_.CalcOptPointMode)
                    {
                        MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Visible;
                    }
                }
                // 複製メニュー作成
                MenuItemTargetCopy.Items.Clear();
                // The copy destinations are rebuilt the same way as in the center menu, excluding
                // the current document and the calculation result documents.
                foreach(var item in viewModel_.DocumentManager.Documents)
                {
                    if(item == DataContext || item is CalcRouteDocument || item is CalcAreaDocument || item is CalcCircleDocument || item is CalcOptPointDocument)
                    {
                        continue;
                    }
                    var menuItem = new MenuItem()
                    {
                        Header = item.Name,
                        Tag = item,
                        IsEnabled = true,
                    };
                    menuItem.Click += MenuItemCopy_Click;
                    MenuItemTargetCopy.Items.Add(menuItem);
                }
                // The entry is disabled when no destination document exists.
                MenuItemTargetCopy.IsEnabled = MenuItemTargetCopy.Items.Count > 0;

                // 名前列が無い場合は名前編集を非表示にする
                if (doc_.NameIndex < 0)
                {
                    MenuItemTargetEditName.Visibility = Visibility.Collapsed;
                }
                // 目的地列情報 （Global.Settings.ShowDistColumnsの件数が0であれば初期値をそのまま使い、件数が1以上でNameが空であれば初期値からNameを補充する。
                for (int i = 0; i < Global.Settings.ShowDistColumns.Count; i++)
                {
                    // Unlike the center menu, missing target column names are filled from this
                    // document's own Headers: entry i takes Headers[i - 1], and entry 0 is never
                    // filled.
                    if (string.IsNullOrEmpty(Global.Settings.ShowDistColumns[i].Name) && i > 0)
                    {
                        // Contentはドキュメントのヘッダが初期値なので、設定値が存在しない列はそちらで上書き
                        Global.Settings.ShowDistColumns[i].Name = doc_.Headers[i - 1].Name;
                    }
                }
                MenuItemTargetAddCalcRoute.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // On the target grid, the area-center and circle-center items accept any non-empty
                // selection, unlike the center menu, which requires exactly one row.
                MenuItemTargetAddCalcAreaCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcArea.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcMatrixStart.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcMatrixEnd.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcCircleCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcCircle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetAddCalcOptPoint.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetCopy.IsEnabled = MenuItemTargetCopy.IsEnabled && dataGrid.SelectedItems.Count > 0;
                MenuItemTargetSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // A single selected row is required to edit its name.
                MenuItemTargetEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;
                MenuItemTargetSelectAll.IsEnabled = true;
                MenuItemTargetClearSelection.IsEnabled = true;
                MenuItemTargetEditColumn.IsEnabled = true;
                MenuItemTargetEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                MenuItemTargetEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// （中心、範囲）中心生成計算メニュー開始地点呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcRoute_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves both menus. The center menu's item selects dataGridCenter and any
            // other sender selects dataGridTarget, and the view model reads the rows to add from
            // that grid.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcRoute) ? dataGridCenter : dataGridTarget;
                viewModel_.AddCalcRouteTarget(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（範囲）範囲中心呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcAreaCenter_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcAreaCenter) ? dataGridCenter : dataGridTarget;
                // The chosen grid is handed over whole. The center menu enables this item only
                // with exactly one row selected.
                viewModel_.AddCalcAreaCenter(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（範囲）範囲内判定肢呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcArea_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcArea) ? dataGridCenter : dataGridTarget;
                // The rows selected in the chosen grid are added as targets of an area
                // calculation.
                viewModel_.AddCalcAreaTarget(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（距離表）経路始点呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcMatrixStart_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcMatrixStart) ? dataGridCenter : dataGridTarget;
                // The selected rows of the chosen grid become start points of a distance-matrix
                // calculation.
                viewModel_.AddCalcMatrixStart(dataGrid);
            }
        }
        /// <summary>
        /// 中心、範囲）中心生成計算メニュー（距離表）経路終点呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcMatrixEnd_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcMatrixEnd) ? dataGridCenter : dataGridTarget;
                // The selected rows of the chosen grid become end points of a distance-matrix
                // calculation.
                viewModel_.AddCalcMatrixEnd(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（距離円）中心呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcCircleCenter_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcCircleCenter) ? dataGridCenter : dataGridTarget;
                // The chosen grid becomes the source of a circle calculation center.
                viewModel_.AddCalcCircleCenter(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（距離円）内外郭判定呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcCircle_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcCircle) ? dataGridCenter : dataGridTarget;
                // The selected rows of the chosen grid are added as targets of a circle
                // calculation.
                viewModel_.AddCalcCircleTarget(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心生成計算メニュー（最適点）経由地点呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemAddCalcOptPoint_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterAddCalcOptPoint) ? dataGridCenter : dataGridTarget;
                // The selected rows of the chosen grid are added to an optimal-point calculation.
                viewModel_.AddCalcOptPointTarget(dataGrid);
            }
        }
        /// <summary>
        /// （中心、範囲）中心複製メニュー呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                MenuItem menuItem = sender as MenuItem;

                // The clicked item's Parent is the copy submenu it was placed in when the menu
                // opened, which tells whose selection is copied. Tag holds the destination
                // document set at that time.
                DataGrid dataGrid = ((sender as MenuItem).Parent as MenuItem == MenuItemCenterCopy) ? dataGridCenter : dataGridTarget;
                LocationDocument toDoc = menuItem.Tag as LocationDocument;

                viewModel_.CopyRecords(dataGrid, toDoc);
            }
        }
        /// <summary>
        /// マーカー選択メニュー呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The center menu's item selects the map objects of the center rows, and any other
                // sender uses the target rows. Both paths clear the map selection first and then
                // redraw.
                if (sender as MenuItem == MenuItemCenterSelectMarker)
                {
                    SelectCenterObjects();
                }
                else
                {
                    SelectTargetObjects();
                }
            }
        }
        /// <summary>
        /// 地図中心メニュー呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The whole grid is passed here, whereas the double-click handlers pass the single
                // record under the pointer.
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterShowMapCenter) ? dataGridCenter : dataGridTarget;
                viewModel_.ShowMapCenter(dataGrid);
            }
        }
        /// <summary>
        /// アイコンスタイル編集メニュー
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterEditIconStyle) ? dataGridCenter : dataGridTarget;
                // The view model applies the icon style edit to the rows selected in the chosen
                // grid.
                viewModel_.EditIconStyle(dataGrid);
            }
        }
        /// <summary>
        /// ラベルスタイル編集メニュー
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterEditLabelStyle) ? dataGridCenter : dataGridTarget;
                // The label style edit is applied to the selected rows of the chosen grid.
                viewModel_.EditLabelStyle(dataGrid);
            }
        }
        /// <summary>
        /// 座標名編集メニュー
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterEditName) ? dataGridCenter : dataGridTarget;
                // Name editing also receives doc_, the currently bound document, together with the
                // chosen grid.
                viewModel_.EditName(dataGrid, doc_);
            }
        }
        /// <summary>
        /// 目的地グリッドビューにある座標で範囲外選択メニュー
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemSelectOutOfRange_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                // The grid is found through CommandParameter, expected to be the context menu, and
                // that menu's PlacementTarget, instead of comparing the sender with a named item.
                DataGrid dataGrid = ((sender as MenuItem).CommandParameter as ContextMenu).PlacementTarget as DataGrid;
                dataGrid.UnselectAll();
                // The selection is cleared first, then every target record whose DistMeter text
                // equals "圏外" is selected, so the result is exactly that set.
                foreach(DistRecord distRecord in doc_.TargetRecords)
                {
                    if(distRecord.DistMeter == "圏外")
                    {
                        dataGrid.SelectedItems.Add(distRecord);
                    }
                }
            }
        }
        /// <summary>
        /// 目的地グリッドビューにある座標で範囲内選択メニュー押下
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemSelectWithinRange_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = ((sender as MenuItem).CommandParameter as ContextMenu).PlacementTarget as DataGrid;
                dataGrid.UnselectAll();
                // This is the complement of the out-of-range command: every target record whose
                // DistMeter is anything other than "圏外" is selected, so the two commands never
                // select the same row.
                foreach(DistRecord distRecord in doc_.TargetRecords)
                {
                    if(distRecord.DistMeter != "圏外")
                    {
                        dataGrid.SelectedItems.Add(distRecord);
                    }
                }
            }
        }
        /// <summary>
        /// すべて選択メニュー呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterSelectAll) ? dataGridCenter : dataGridTarget;
                // SelectAll selects every row of the chosen grid, center or target.
                dataGrid.SelectAll();
            }
        }
        /// <summary>
        /// 選択解除メニュー呼出
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
        {
            using(new MutexLockObject(Global.MutexProcessing))
            {
                DataGrid dataGrid = (sender as MenuItem == MenuItemCenterClearSelection) ? dataGridCenter : dataGridTarget;
                // Clears the chosen grid's selection only. The map selection is not touched here.
                dataGrid.UnselectAll();
            }
        }
        /// <summary>
        /// 中心表示列の編集メニュー押下
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemEditColumnCenter_Click(object sender, RoutedEventArgs e)
        {
            // The current column names and actual widths are written into the settings before the
            // dialog opens, so the dialog starts from what is on screen.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                {
                    // 現在の全列の幅を保存する
                    ViewColumnData.SetColumnName(dataGridCenter, Global.Settings.ShowCenterColumns);
                    ViewColumnData.SetColumnWidthToActualWidth(dataGridCenter, Global.Settings.ShowCenterColumns);
                }
                // 本来のデータの代わりにコピーした値を渡す
                var columnSelectWindow = new ColumnSelectWindow(
                    ViewColumnData.DeepCopyColumns(Global.Settings.ShowCenterColumns))
                {
                    Owner = viewModel_.Window
                };
                // The dialog edits a deep copy. On cancel, or when ShowDialog returns null, the
                // settings keep the values just saved and the grid is unchanged.
                if(!columnSelectWindow.ShowDialog().GetValueOrDefault())
                {
                    // キャンセルなので何もしない
                    return;
                }
                // The edited list is applied to the center grid first and then replaces the
                // settings list, so views built later from the settings use it.
                var edited = columnSelectWindow.ViewColumnList;
                // 表示データに反映する
                ViewColumnData.EditColumn(dataGridCenter, edited);
                // 設定を上書きする
                Global.Settings.ShowCenterColumns = edited;
            }
        }

        /// <summary>
        /// 目的地表示列の編集メニュー押下
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void MenuItemEditColumnTarget_Click(object sender, RoutedEventArgs e)
        {
            // The target column dialog follows the same steps as the center one, using
            // ShowDistColumns and the target grid.
            using(new MutexLockObject(Global.MutexProcessing))
            {
                {
                    // 現在の全列の幅を保存する
                    ViewColumnData.SetColumnName(dataGridTarget, Global.Settings.ShowDistColumns);
                    ViewColumnData.SetColumnWidthToActualWidth(dataGridTarget, Global.Settings.ShowDistColumns);
                }
                // 本来のデータの代わりにコピーした値を渡す
                var columnSelectWindow = new ColumnSelectWindow(
                    ViewColumnData.DeepCopyColumns(Global.Settings.ShowDistColumns))
                {
                    Owner = viewModel_.Window
                };
                // A cancelled dialog leaves both the grid and the settings as they were, apart
                // from the names and widths saved just before it opened.
                if(!columnSelectWindow.ShowDialog().GetValueOrDefault())
                {
                    // キャンセルなので何もしない
                    return;
                }
                // The accepted list is applied to the target grid and then becomes the new
                // ShowDistColumns setting.
                var edited = columnSelectWindow.ViewColumnList;
                // 表示データに反映する
                ViewColumnData.EditColumn(dataGridTarget, edited);
                // 設定を上書きする
                Global.Settings.ShowDistColumns = edited;
            }
        }
        #endregion
    }
}
