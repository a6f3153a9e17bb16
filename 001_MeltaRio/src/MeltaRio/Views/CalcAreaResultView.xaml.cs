/*
 * Shows the result of an area calculation as two data grids, one of center records and one of
 * target records, and links their rows to the map, to drag and drop and to a shared set of
 * context-menu actions. When the DataContext switches from one CalcAreaDocument to another, the
 * outgoing document is given back its selections, target scroll offset and sort column, and the
 * incoming document's saved state is restored, so each document keeps its own view state; doc_
 * holds the document now shown. A press on a selected row, the following mouse moves and the
 * button release cooperate through dragData_ and posDragStart_ to start a copy drag of the
 * selected records. Every event handler runs inside a MutexLockObject scope on
 * Global.MutexProcessing, and most menu handlers pick the center or target grid by comparing the
 * sender with the center menu item before handing that grid to MainViewModel.
 */
namespace MeltaRio.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using MeltaRio.Models;
    using MeltaRio.Properties;
    using MeltaRio.ViewModels;
    using ACT.Utilities;

    /// <summary>
    /// CalcAreaResultView.xaml の相互作用ロジック
    /// </summary>
    internal partial class CalcAreaResultView : UserControl, IDocumentView
    {
        /// <summary>
        /// メイン ビュー モデル
        /// </summary>
        private readonly MainViewModel viewModel_;

        /// <summary>
        /// ドキュメント
        /// </summary>
        private CalcAreaDocument doc_ = null;

        /// <summary>
        /// ドラッグ データ
        /// </summary>
        private LocationDragData dragData_ = null;

        /// <summary>
        /// ドラッグ開始点
        /// </summary>
        private Point posDragStart_;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalcAreaResultView"/> class.
        /// </summary>
        public CalcAreaResultView()
        {
            // Builds the XAML-declared grids, text boxes and context menus that the other members
            // of this class refer to by name.
            this.InitializeComponent();

            // The main view model is fetched from the application-wide property bag under the key
            // "MainViewModel"; the as-cast leaves viewModel_ null if that entry is missing or of
            // another type, and the map, double-click and menu handlers dereference it.
            this.viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
        }

        /// <summary>
        /// ビューアイテムを選択状態にする
        /// </summary>
        /// <param name="records">レコードコレクション</param>
        public void SelectViewItems(List<Record> records)
        {
            // Splits the incoming records between the two grids: a record goes to the center grid
            // when some CenterRecords entry has the same Id, and to the target grid otherwise. The
            // Id check only decides the grid; the objects added to SelectedItems are the passed
            // records themselves.
            List<Record> centerRecords = new List<Record>();
            List<Record> targetRecords = new List<Record>();
            foreach (var record in records)
            {
                if (this.doc_.CenterRecords.Exists(x => x.Id == record.Id))
                {
                    centerRecords.Add(record);
                }
                else
                {
                    targetRecords.Add(record);
                }
            }

            // Sorting by Number makes the lowest-numbered record the first one added below, so it
            // becomes the grid's SelectedItem and the row scrolled to. Example: records numbered
            // 7, 2 and 5 go in as 2, 5, 7 and the grid scrolls to record 2.
            centerRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
            targetRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

            // A grid is cleared and reselected only when at least one record belongs to it; if
            // every passed record is a target, the center grid keeps whatever selection it had.
            if (centerRecords.Count > 0)
            {
                this.dataGridCenter.UnselectAll();
                foreach (var record in centerRecords)
                {
                    this.dataGridCenter.SelectedItems.Add(record);
                }
                // The refresh redraws the rows before ScrollIntoView brings the first selected
                // record into view.
                this.dataGridCenter.Items.Refresh();
                this.dataGridCenter.ScrollIntoView(this.dataGridCenter.SelectedItem);
            }
            if (targetRecords.Count > 0)
            {
                this.dataGridTarget.UnselectAll();
                foreach (var record in targetRecords)
                {
                    this.dataGridTarget.SelectedItems.Add(record);
                }
                this.dataGridTarget.Items.Refresh();
                this.dataGridTarget.ScrollIntoView(this.dataGridTarget.SelectedItem);
            }
        }

        /// <summary>
        /// データグリップビューを更新
        /// </summary>
        public void UpdateDataGridView()
        {
            // Refreshes both grids' views so that values changed on the records outside these
            // grids are drawn again.
            this.dataGridCenter.Items.Refresh();
            this.dataGridTarget.Items.Refresh();
        }

        /// <summary>
        /// データグリッドの中心選択状態に合わせて、マップ上の選択状態を更新
        /// </summary>
        private void SelectCenterObjects()
        {
            // Clears every map selection first (null list, count 0), so afterwards the map shows
            // only the markers of the center rows now selected, replacing any earlier marker
            // selection made from either grid.
            Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);
            var earaIdList = new List<string>();
            // Rows whose record has a null or empty Id are skipped because there is no map object
            // to name; example: three selected rows with Ids "a", empty and "c" give the array
            // {"a", "c"} with count 2.
            foreach (Record item in this.dataGridCenter.SelectedItems)
            {
                if (!string.IsNullOrEmpty(item.Id))
                {
                    earaIdList.Add(item.Id);
                }
            }
            // SelectObjects runs only when at least one Id survived, while DrawMap runs in every
            // case so that a pure deselection is also redrawn.
            if (earaIdList.Count > 0)
            {
                Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, earaIdList.ToArray(), earaIdList.Count);
            }
            this.viewModel_.DrawMap();
        }

        /// <summary>
        /// データグリッドの対象選択状態に合わせて、マップ上の選択状態を更新
        /// </summary>
        private void SelectTargetObjects()
        {
            // Same steps as SelectCenterObjects but reading the target grid; the first call clears
            // markers selected from either grid, so only one grid's selection is shown on the map
            // at a time.
            Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);
            var earaIdList = new List<string>();
            foreach (Record item in this.dataGridTarget.SelectedItems)
            {
                if (!string.IsNullOrEmpty(item.Id))
                {
                    earaIdList.Add(item.Id);
                }
            }
            if (earaIdList.Count > 0)
            {
                Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, earaIdList.ToArray(), earaIdList.Count);
            }
            this.viewModel_.DrawMap();
        }

        /// <summary>
        /// DataContext変更時に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">変更イベントデータ</param>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Saving the old document's view state and loading the new one both happen inside this
            // single MutexLockObject scope.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The old document's state is written back while the grids still show its rows;
                // this has to happen before ItemsSource is replaced further down, otherwise the
                // selections and offset read here would already belong to the new document.
                if (e.OldValue != null)
                {
                    // Both grids' column widths go through ViewColumnData together with the shared
                    // column settings before UpdateViewColumns reconfigures the columns for the
                    // new document.
                    ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowLocationColumns, false);
                    ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, false);

                    // Precondition: a non-null old DataContext is a CalcAreaDocument, since the
                    // cast result is dereferenced directly.
                    var doc = e.OldValue as CalcAreaDocument;
                    // Selections are copied into the document in the grid's selection order and
                    // then sorted by Number, so the later restore and the ScrollIntoView fallback
                    // start from the lowest-numbered record.
                    doc.SelectedTargetRecords.Clear();
                    foreach (Record item in this.dataGridTarget.SelectedItems)
                    {
                        doc.SelectedTargetRecords.Add(item);
                    }
                    doc.SelectedTargetRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

                    doc.SelectedCenterRecords.Clear();
                    foreach (Record item in this.dataGridCenter.SelectedItems)
                    {
                        doc.SelectedCenterRecords.Add(item);
                    }
                    doc.SelectedCenterRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

                    // Only the target grid's scroll offset is kept; the center grid gets no saved
                    // position for when this document comes back.
                    doc.ScrollOffset1 = WpfUtilities.GetScrollOffset(this.dataGridTarget);

                    // The sort column is the first target column that carries a SortDirection.
                    // With no sorted column, PropertyName becomes null and Direction Ascending,
                    // which makes the restore step at the end of this method skip the header
                    // glyph.
                    var column = this.dataGridTarget.Columns.Find(x => x.SortDirection.HasValue);
                    doc.TargetSortDescription = new System.ComponentModel.SortDescription()
                    {
                        Direction = column?.SortDirection ?? ListSortDirection.Ascending,
                        PropertyName = column?.SortMemberPath,
                    };
                }

                // Returning when the new context is not a CalcAreaDocument or is the one already
                // shown leaves the grids untouched; the old document's state has still been saved
                // above in that case.
                var doc1 = this.DataContext as CalcAreaDocument;
                if (doc1 == null || this.doc_ == doc1)
                {
                    return;
                }
                // From here on doc_ is the document on screen, and every later handler in this
                // class reads it.
                this.doc_ = doc1;

                // Builds the one-line description of the calculation settings shown in
                // textBoxNote.
                StringBuilder note = new StringBuilder();
                int areaDirection, areaKind, areaRange, calcKind, transport;
                // Settings come from CaParam when it is set and from CowParam otherwise, so a
                // document has to carry at least one of them; both supply the same five values
                // read here.
                if (this.doc_.CaParam != null)
                {
                    areaDirection = this.doc_.CaParam.AreaDirection;
                    areaKind = this.doc_.CaParam.AreaKind;
                    areaRange = this.doc_.CaParam.AreaRange;
                    calcKind = this.doc_.CaParam.CalcKind;
                    transport = doc1.CaParam.Transport;
                }
                else
                {
                    areaDirection = this.doc_.CowParam.AreaDirection;
                    areaKind = this.doc_.CowParam.AreaKind;
                    areaRange = this.doc_.CowParam.AreaRange;
                    calcKind = this.doc_.CowParam.CalcKind;
                    transport = doc1.CowParam.Transport;
                }
                // Direction 0 reads as "到達圏計算" and any other value as "流入圏計算".
                note.Append(areaDirection == 0 ? "到達圏計算" : "流入圏計算");
                note.Append("、");
                // AreaKind 1 selects the minute wording and every other kind the kilometre
                // wording; a negative range prints "範囲無制限" in either branch.
                if (areaKind == 1)
                {
                    // Integer division truncates: AreaRange 1800 gives 3 and prints "3分圏", while
                    // 1799 gives 2. The -1 set for a negative range is never printed, because the
                    // same test picks the unlimited text.
                    int sec = areaRange < 0 ? -1 : areaRange / 600;
                    note.Append(areaRange < 0 ? "範囲無制限" : string.Format("{0}分圏", sec));
                }
                else
                {
                    // AreaRange 25000 gives 25 and prints "25km圏"; 25999 also gives 25 because the
                    // division truncates.
                    int meter = areaRange < 0 ? -1 : areaRange / 1000;
                    note.Append(areaRange < 0 ? "範囲無制限" : string.Format("{0}km圏", meter));
                }
                note.Append("、");
                // Example: direction 0, kind 1, range 1800 and CalcKind 1 give "到達圏計算、3分圏、時間最短"
                // before the transport text is appended.
                note.Append(calcKind == 1 ? "時間最短" : "距離最短");
                // The map mode is derived from the document's NwInfo through a Road built on it
                // and is passed with the transport value, so Service.AppendTransport adds its
                // wording to the same builder.
                var mapMode = Service.GetRouteMapMode(new Road(this.doc_.NwInfo));
                Service.AppendTransport(note, transport, mapMode);
                this.textBoxNote.Text = note.ToString();
                // textBoxNwInfo shows the network info's own Note text, separate from the settings
                // line above.
                this.textBoxNwInfo.Text = this.doc_.NwInfo.Note;

                // Columns are reconfigured from the shared settings lists, ShowLocationColumns for
                // targets and ShowCenterColumns for centers, before rows and selections are
                // restored.
                ViewColumnData.UpdateViewColumns(Global.Settings.ShowLocationColumns, this.dataGridTarget);
                ViewColumnData.UpdateViewColumns(Global.Settings.ShowCenterColumns, this.dataGridCenter);

                // Only the target grid's ItemsSource is assigned here, as the default collection
                // view of TargetRecords.
                this.dataGridTarget.ItemsSource = CollectionViewSource.GetDefaultView(this.doc_.TargetRecords);

                // Selection is restored after ItemsSource is replaced above; the selected records
                // are the same objects as in TargetRecords, so they match rows of the new view.
                if (this.doc_.SelectedTargetRecords.Count > 0)
                {
                    // Adding each stored record to SelectedItems rebuilds a multi-row selection;
                    // with an empty stored list nothing is added.
                    foreach (Record item in this.doc_.SelectedTargetRecords)
                    {
                        this.dataGridTarget.SelectedItems.Add(item);
                    }
                }

                // The center selection is restored the same way, from the records stored when this
                // document was last switched away.
                if (this.doc_.SelectedCenterRecords.Count > 0)
                {
                    foreach (Record item in this.doc_.SelectedCenterRecords)
                    {
                        this.dataGridCenter.SelectedItems.Add(item);
                    }
                }

                // Scrolling is posted to the dispatcher at Render priority so it runs after the
                // grid has laid out rows for the new ItemsSource. A saved offset takes precedence
                // over scrolling to the first selected target.
                if (this.doc_.ScrollOffset1 != null)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        WpfUtilities.SetScrollOffset(this.dataGridTarget, this.doc_.ScrollOffset1);
                    }));
                }
                else if (this.doc_.SelectedTargetRecords.Count > 0)
                {
                    // Without a saved offset the view scrolls to the first stored target, which is
                    // the lowest-numbered one thanks to the sort done when it was saved.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        DataGrid dataGrid = this.dataGridTarget;
                        dataGrid.ScrollIntoView(this.doc_.SelectedTargetRecords[0]);
                    }));
                }

                // Only the header glyph is restored: setting a column's SortDirection marks its
                // header and does not sort the rows by itself. The first column whose
                // SortMemberPath equals the saved name is used and the search stops there.
                if (!string.IsNullOrEmpty(this.doc_.TargetSortDescription.PropertyName))
                {
                    for (int i = 0; i < this.dataGridTarget.Columns.Count; ++i)
                    {
                        if (this.doc_.TargetSortDescription.PropertyName == this.dataGridTarget.Columns[i].SortMemberPath)
                        {
                            this.dataGridTarget.Columns[i].SortDirection = this.doc_.TargetSortDescription.Direction;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 列ヘッダーマウスダウン前に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスイベントデータ</param>
        private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// 中心のデータグリッドのダブル クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスボタンイベントオブジェクト</param>
        private void DataGridCenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The record is read from the DataContext of the element under the pointer, so a
            // double-click on any cell resolves to that row's Record, and the map is centered on
            // it.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                FrameworkElement frameworkElement = e.OriginalSource as FrameworkElement;
                Record record = frameworkElement.DataContext as Record;

                this.viewModel_.ShowMapCenter(record);
                // Called with true after centering, whereas the DataContext switch and the column
                // editor call it with false.
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, true);
            }
        }

        /// <summary>
        /// 中心のデータグリッドのデータグリッドの行の左マウスボタンダウン前に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスボタンイベントオブジェクト</param>
        private void DataGridCenterRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // A drag is armed only when the pressed row is already selected; a press on an
                // unselected row returns at once and leaves dragData_ as it is.
                DataGridRow dataGridRow = sender as DataGridRow;
                if (!dataGridRow.IsSelected)
                {
                    return;
                }

                // The whole current selection is captured during the preview, before the grid
                // handles the press, because pressing one row of a multi-row selection can narrow
                // the selection to that row; DataGridCenter_MouseMove adds the captured rows back.
                LocationDragData item = new LocationDragData();
                if (dataGridRow.IsSelected)
                {
                    item.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridCenter));
                }
                this.dragData_ = item;

                // The start point is stored in screen coordinates, and the move handler converts
                // its own point the same way, so both lie in one coordinate space.
                this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// 中心のデータグリッドのデータグリッドのセル マウス移動時に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスイベントデータ</param>
        private void DataGridCenter_MouseMove(object sender, MouseEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Nothing happens unless a press on a selected row armed a drag; a move with the
                // left button already released disarms it.
                if (this.dragData_ == null)
                {
                    return;
                }

                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.dragData_ = null;
                    return;
                }

                Point posDragEnd = this.PointToScreen(e.GetPosition(this));
                // WpfUtilities.IsDragStarted decides whether the pointer has moved far enough from
                // the start point; below that distance the drag stays armed and later moves check
                // again.
                if (!WpfUtilities.IsDragStarted(this.posDragStart_, posDragEnd))
                {
                    return;
                }

                // Rows selected now but missing from the captured list are appended; Exists
                // compares by reference, and isAdded records whether the selection grew after the
                // press.
                bool isAdded = false;
                foreach (Record selectedRecord in this.dataGridCenter.SelectedItems)
                {
                    if (!this.dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        this.dragData_.Records.Add(selectedRecord);

                        isAdded = true;
                    }
                }

                // Every captured record is added back to SelectedItems so a selection narrowed by
                // the press is complete again before the drag begins.
                if (this.dragData_.Records.Count > 0)
                {
                    foreach (Record item in this.dragData_.Records)
                    {
                        this.dataGridCenter.SelectedItems.Add(item);
                    }
                }

                // When rows were appended, the captured list is replaced by whatever
                // WpfUtilities.GetSelectedItems now returns for the grid.
                if (isAdded)
                {
                    this.dragData_.Records.Clear();
                    this.dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridCenter));
                }

                // The records travel under the data format name "DraggedLocation" with only the
                // Copy effect offered. DoDragDrop returns once the drop completes or is cancelled,
                // and the MutexLockObject scope stays open until then.
                DataObject data = new DataObject("DraggedLocation", this.dragData_);
                DragDrop.DoDragDrop(this.dataGridCenter, data, DragDropEffects.Copy);

                // Clearing after the drag means the next drag needs a new press on a selected row.
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// 中心のデータグリッドのデータグリッドのセル マウスボタンアップ前に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">マウスボタンイベントデータ</param>
        private void DataGridCenter_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Releasing the left button before the drag distance is reached disarms the
                // pending drag.
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// 中心のデータグリッド選択状態変更時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">データグリッドの選択状態データ</param>
        private void DataGridCenter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// 対象のデータグリッドのダブル クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスボタンイベントオブジェクト</param>
        private void DataGridTarget_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                FrameworkElement frameworkElement = e.OriginalSource as FrameworkElement;
                Record record = frameworkElement.DataContext as Record;

                this.viewModel_.ShowMapCenter(record);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowLocationColumns, true);
            }
        }

        /// <summary>
        /// 対象のデータグリッドのデータグリッドの行の左マウスボタンダウン前に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスボタンイベントオブジェクト</param>
        private void DataGridTargetRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same arming rule as the center grid: only a press on a row that is already
                // selected captures the target selection and the screen start point.
                DataGridRow dataGridRow = sender as DataGridRow;
                if (!dataGridRow.IsSelected)
                {
                    return;
                }

                LocationDragData item = new LocationDragData();
                if (dataGridRow.IsSelected)
                {
                    item.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridTarget));
                }
                this.dragData_ = item;

                this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// 対象のデータグリッドのデータグリッドのセル マウス移動時に発生するイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">元マウスイベントデータ</param>
        private void DataGridTarget_MouseMove(object sender, MouseEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same checks as DataGridCenter_MouseMove: no armed drag does nothing, and a
                // released button disarms.
                if (this.dragData_ == null)
                {
                    return;
                }

                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.dragData_ = null;
                    return;
                }

                Point posDragEnd = this.PointToScreen(e.GetPosition(this));
                if (!WpfUtilities.IsDragStarted(this.posDragStart_, posDragEnd))
                {
                    return;
                }

                // Same merging as in DataGridCenter_MouseMove: rows selected after the press are
                // appended by reference, the captured rows are reselected, and the list is rebuilt
                // from the grid when it grew.
                bool isAdded = false;
                foreach (Record selectedRecord in this.dataGridTarget.SelectedItems)
                {
                    if (!this.dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        this.dragData_.Records.Add(selectedRecord);

                        isAdded = true;
                    }
                }

                if (this.dragData_.Records.Count > 0)
                {
                    foreach (Record item in this.dragData_.Records)
                    {
                        this.dataGridTarget.SelectedItems.Add(item);
                    }
                }

                if (isAdded)
                {
                    this.dragData_.Records.Clear();
                    this.dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridTarget));
                }

                // Target rows are dragged under the same "DraggedLocation" format and
                // LocationDragData shape as center rows, so a drop target handles both grids
                // alike.
                DataObject data = new DataObject("DraggedLocation", this.dragData_);
                DragDrop.DoDragDrop(this.dataGridTarget, data, DragDropEffects.Copy);

                this.dragData_ = null;
            }
        }

        /// <summary>
        /// 対象のデータグリッドのデータグリッドのセル マウスボタンアップ前に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">マウスボタンイベントデータ</param>
        private void DataGridTarget_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Disarms a pending target drag when the button is released.
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// 対象のデータグリッド選択状態変更時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">データグリッドの選択状態データ</param>
        private void DataGridTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// データグリッドのソート前に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ソート イベント データ</param>
        private void DataGridTarget_Sorting(object sender, DataGridSortingEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Only the first part returned by SplitPropertyPath is compared, so a sort path
                // with further parts still matches on its leading property name.
                var column = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath).Item1;
                WpfUtilities.DataGridSortType sortType = WpfUtilities.DataGridSortType.Default;
                // Time, distance, toll and coordinate columns are sorted as numbers; any column
                // not listed here or in the next test keeps Default.
                if (column == nameof(LocRecord.TimeDsec) ||
                    column == nameof(LocRecord.TimeMinute) ||
                    column == nameof(LocRecord.DistMeter) ||
                    column == nameof(LocRecord.DistKilo) ||
                    column == nameof(LocRecord.HighwayTimeDsec) ||
                    column == nameof(LocRecord.HighwayTimeMinute) ||
                    column == nameof(LocRecord.HighwayDistMeter) ||
                    column == nameof(LocRecord.HighwayDistKilo) ||
                    column == nameof(LocRecord.TollSS) ||
                    column == nameof(LocRecord.TollS) ||
                    column == nameof(LocRecord.TollM) ||
                    column == nameof(LocRecord.TollL) ||
                    column == nameof(LocRecord.TollLL) ||
                    column == nameof(LocRecord.Lon) ||
                    column == nameof(LocRecord.Lat))
                {
                    sortType = WpfUtilities.DataGridSortType.Number;
                }
                else if (column == nameof(LocRecord.TimeHour) ||
                    column == nameof(LocRecord.HighwayTimeHour))
                {
                    // The two hour columns get the Time comparison instead of Number.
                    sortType = WpfUtilities.DataGridSortType.Time;
                }

                // The helper receives the grid, the event, doc_ and the name of its TargetRecords
                // property, together with the sort type chosen above.
                WpfUtilities.SortingDataGrid<CalcAreaDocument, LocRecord>(this.dataGridTarget, e, this.doc_, nameof(CalcAreaDocument.TargetRecords), sortType);
            }
        }

        /// <summary>
        /// 中心のデータグリッドのコンテキスト メニュー 表示前に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">コンテキスト メニュー イベント データ</param>
        private void DataGridCenter_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // sender is the center grid itself, and its selected-row count drives every
                // enabled state set below.
                DataGrid dataGrid = sender as DataGrid;

                // Every item is made visible first, then the calc items are collapsed and shown
                // again only for the calc modes now active on the view model, so the menu matches
                // the modes each time it opens.
                WpfUtilities.ShowAllMenuItem(this.ContextMenuViewCenter);

                this.MenuItemCenterAddCalcRoute.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcArea.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcCircle.Visibility = Visibility.Collapsed;
                this.MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Collapsed;

                // Each active mode shows its own items; several modes can be active together, and
                // with none active all eight calc items stay hidden.
                if (this.viewModel_.CalcRouteMode) { this.MenuItemCenterAddCalcRoute.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcAreaMode) { this.MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Visible; this.MenuItemCenterAddCalcArea.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcMatrixMode) { this.MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Visible; this.MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcCircleMode) { this.MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Visible; this.MenuItemCenterAddCalcCircle.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcOptPointMode) { this.MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Visible; }

                // コピー項目
                this.MenuItemCenterCopy.Items.Clear();
                // The copy submenu is rebuilt on every opening from the view model's documents,
                // skipping this view's own document and every calc result type listed; each
                // remaining document becomes an item tagged with itself and wired to
                // MenuItemCopy_Click.
                foreach (BaseDocument doc in this.viewModel_.DocumentManager.Documents)
                {
                    if (doc == this.DataContext ||
                        doc is CalcRouteDocument ||
                        doc is CalcAreaDocument ||
                        doc is CalcCircleDocument ||
                        doc is CalcOptPointDocument)
                    {
                        continue;
                    }

                    MenuItem item = new MenuItem() { Header = doc.Name, Tag = doc, IsEnabled = true };
                    item.Click += this.MenuItemCopy_Click;
                    this.MenuItemCenterCopy.Items.Add(item);
                }

                // With no eligible document the submenu is disabled, and the selection check
                // further down can only keep it disabled because it is ANDed with this value.
                this.MenuItemCenterCopy.IsEnabled = this.MenuItemCenterCopy.Items.Count > 0;

                // 名称項目
                if (this.doc_.NameIndex < 0)
                {
                    // A negative NameIndex hides the rename item; ShowAllMenuItem at the start of
                    // the handler made it visible again, so this is decided anew on every opening.
                    this.MenuItemCenterEditName.Visibility = Visibility.Collapsed;
                }

                // 列
                for (int i = 0; i < Global.Settings.ShowCenterColumns.Count; i++)
                {
                    // Empty column names in the settings are filled from CenterHeaders with an
                    // offset of one: settings entry i takes header i-1, so entry 0 is never filled
                    // here. Example: an empty entry 3 takes the name of CenterHeaders[2].
                    if (string.IsNullOrEmpty(Global.Settings.ShowCenterColumns[i].Name) && i > 0)
                    {
                        Global.Settings.ShowCenterColumns[i].Name = CalcAreaDocument.CenterHeaders[i - 1].Name;
                    }
                }

                // Enabled states follow the selected-row count: the two calc-center items need
                // exactly one row, the other calc items any count above zero.
                this.MenuItemCenterAddCalcRoute.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterAddCalcAreaCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;
                this.MenuItemCenterAddCalcArea.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterAddCalcMatrixStart.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterAddCalcMatrixEnd.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterAddCalcCircleCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;
                this.MenuItemCenterAddCalcCircle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterAddCalcOptPoint.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterCopy.IsEnabled = this.MenuItemCenterCopy.IsEnabled && dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // Renaming needs exactly one selected row.
                this.MenuItemCenterEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;
                // Select all, clear selection and column editing stay enabled even with nothing
                // selected.
                this.MenuItemCenterSelectAll.IsEnabled = true;
                this.MenuItemCenterClearSelection.IsEnabled = true;
                this.MenuItemCenterEditColumn.IsEnabled = true;
                this.MenuItemCenterEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCenterEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// 対象のデータグリッドのコンテキスト メニュー 表示前に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">コンテキスト メニュー イベント データ</param>
        private void DataGridTarget_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same structure as the center menu, using the target items, the target grid's
                // selection and ShowLocationColumns.
                DataGrid dataGrid = sender as DataGrid;

                WpfUtilities.ShowAllMenuItem(this.ContextMenuViewTarget);

                this.MenuItemTargetAddCalcRoute.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcArea.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcCircle.Visibility = Visibility.Collapsed;
                this.MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Collapsed;

                if (this.viewModel_.CalcRouteMode) { this.MenuItemTargetAddCalcRoute.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcAreaMode) { this.MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Visible; this.MenuItemTargetAddCalcArea.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcMatrixMode) { this.MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Visible; this.MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcCircleMode) { this.MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Visible; this.MenuItemTargetAddCalcCircle.Visibility = Visibility.Visible; }
                if (this.viewModel_.CalcOptPointMode) { this.MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Visible; }

                // コピー項目
                this.MenuItemTargetCopy.Items.Clear();
                foreach (BaseDocument doc in this.viewModel_.DocumentManager.Documents)
                {
                    if (doc == this.DataContext ||
                        doc is CalcRouteDocument ||
                        doc is CalcAreaDocument ||
                        doc is CalcCircleDocument ||
                        doc is CalcOptPointDocument)
                    {
                        continue;
                    }

                    MenuItem item = new MenuItem() { Header = doc.Name, Tag = doc, IsEnabled = true };
                    item.Click += this.MenuItemCopy_Click;
                    this.MenuItemTargetCopy.Items.Add(item);
                }

                // The submenu is disabled when no eligible document exists; the later selection
                // check can only keep it disabled.
                this.MenuItemTargetCopy.IsEnabled = this.MenuItemTargetCopy.Items.Count > 0;

                // 名称項目
                if (this.doc_.NameIndex < 0)
                {
                    this.MenuItemTargetEditName.Visibility = Visibility.Collapsed;
                }

                // 列
                for (int i = 0; i < Global.Settings.ShowLocationColumns.Count; i++)
                {
                    // Empty names here are filled from the current document's Headers with the
                    // same i-1 offset, so entry 1 takes Headers[0] and entry 0 is never filled.
                    if (string.IsNullOrEmpty(Global.Settings.ShowLocationColumns[i].Name) && i > 0)
                    {
                        Global.Settings.ShowLocationColumns[i].Name = this.doc_.Headers[i - 1].Name;
                    }
                }

                // Unlike the center menu, every calc item on the target menu, the two calc-center
                // items included, is enabled for any non-empty selection.
                this.MenuItemTargetAddCalcRoute.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcAreaCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcArea.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcMatrixStart.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcMatrixEnd.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcCircleCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcCircle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetAddCalcOptPoint.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetCopy.IsEnabled = this.MenuItemTargetCopy.IsEnabled && dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // Renaming still needs exactly one selected row.
                this.MenuItemTargetEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;
                this.MenuItemTargetSelectAll.IsEnabled = true;
                this.MenuItemTargetClearSelection.IsEnabled = true;
                this.MenuItemTargetEditColumn.IsEnabled = true;
                this.MenuItemTargetEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemTargetEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// ［経路を計算］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcRoute_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Any sender other than the center menu item selects the target grid, so one
                // handler serves both menus; the chosen grid is passed to AddCalcRouteTarget.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcRoute ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcRouteTarget(dataGrid);
            }
        }

        /// <summary>
        /// ［中心を追加（Cr圏計算）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcAreaCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test as the route handler: the center item sends the center grid,
                // anything else the target grid.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcAreaCenter ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcAreaCenter(dataGrid);
            }
        }

        /// <summary>
        /// ［対象を追加（Cr圏計算）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcArea_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The center item sends the center grid, any other sender the target grid, to
                // AddCalcAreaTarget.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcArea ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcAreaTarget(dataGrid);
            }
        }

        /// <summary>
        /// ［スタートを追加（Crマトリックス）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcMatrixStart_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to AddCalcMatrixStart.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcMatrixStart ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcMatrixStart(dataGrid);
            }
        }

        /// <summary>
        /// ［ゴールを追加（Crマトリックス）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcMatrixEnd_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to AddCalcMatrixEnd.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcMatrixEnd ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcMatrixEnd(dataGrid);
            }
        }

        /// <summary>
        /// ［中心を追加（Cr円の計算）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcCircleCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to AddCalcCircleCenter.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcCircleCenter ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcCircleCenter(dataGrid);
            }
        }

        /// <summary>
        /// ［半径を追加（Cr円の計算）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcCircle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to AddCalcCircleTarget.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcCircle ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcCircleTarget(dataGrid);
            }
        }

        /// <summary>
        /// ［スタートを追加（Cr最適経由地探索）］クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemAddCalcOptPoint_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to AddCalcOptPointTarget.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterAddCalcOptPoint ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.AddCalcOptPointTarget(dataGrid);
            }
        }

        /// <summary>
        /// コピー クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // sender is one of the generated submenu entries; its Parent is the copy item it
                // was added to, which decides the source grid.
                MenuItem parentMenuItem = sender as MenuItem;

                DataGrid dataGrid = (parentMenuItem.Parent as MenuItem) == this.MenuItemCenterCopy ? this.dataGridCenter : this.dataGridTarget;

                // The Tag set when the submenu was built holds the destination document; the
                // as-cast yields null when that document is not a LocationDocument.
                LocationDocument doc = parentMenuItem.Tag as LocationDocument;

                this.viewModel_.CopyRecords(dataGrid, doc);
            }
        }

        /// <summary>
        /// マーカー選択　クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Replaces the map selection with the markers of one grid's selected rows and
                // redraws the map.
                if ((sender as MenuItem) == this.MenuItemCenterSelectMarker)
                {
                    this.SelectCenterObjects();
                }
                else
                {
                    this.SelectTargetObjects();
                }
            }
        }

        /// <summary>
        /// 地図中心に表示　クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // This ShowMapCenter overload takes the whole grid, unlike the double-click
                // handlers, which pass a single Record.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterShowMapCenter ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.ShowMapCenter(dataGrid);
            }
        }

        /// <summary>
        /// アイコンを変更 クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to EditIconStyle.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterEditIconStyle ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.EditIconStyle(dataGrid);
            }
        }

        /// <summary>
        /// ラベルを変更 クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test, passing the chosen grid to EditLabelStyle.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterEditLabelStyle ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.EditLabelStyle(dataGrid);
            }
        }

        /// <summary>
        /// 名称を変更 クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The rename call receives doc_, the document on screen, together with the chosen
                // grid.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterEditName ? this.dataGridCenter : this.dataGridTarget;
                this.viewModel_.EditName(dataGrid, this.doc_);
            }
        }

        /// <summary>
        /// 圏外を選択　クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemSelectOutOfRange_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The grid comes from the placement target of the context menu passed as
                // CommandParameter, not from a sender comparison.
                var dataGrid = (((sender as MenuItem).CommandParameter as ContextMenu).PlacementTarget as DataGrid);

                dataGrid.UnselectAll();
                // Drops the current selection, then scans doc_.TargetRecords as LocRecord in list
                // order and selects each record whose TimeMinute is exactly "圏外".
                foreach (LocRecord item in this.doc_.TargetRecords)
                {
                    if (item.TimeMinute == "圏外")
                    {
                        dataGrid.SelectedItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 圏内を選択　クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemSelectWithinRange_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var dataGrid = (((sender as MenuItem).CommandParameter as ContextMenu).PlacementTarget as DataGrid);

                dataGrid.UnselectAll();
                // Exact complement of the out-of-range choice: every record whose TimeMinute
                // differs from "圏外", null included, is selected, so each record falls into exactly
                // one of the two choices.
                foreach (LocRecord item in this.doc_.TargetRecords)
                {
                    if (item.TimeMinute != "圏外")
                    {
                        dataGrid.SelectedItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// すべて選択 クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test; selects every row of the chosen grid.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterSelectAll ? this.dataGridCenter : this.dataGridTarget;
                dataGrid.SelectAll();
            }
        }

        /// <summary>
        /// 選択解除 クリック時に発生するイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same sender test; clears the chosen grid's selection.
                DataGrid dataGrid = (sender as MenuItem) == this.MenuItemCenterClearSelection ? this.dataGridCenter : this.dataGridTarget;
                dataGrid.UnselectAll();
            }
        }

        /// <summary>
        /// 列を選択　クリック時に発生するイベント（中心）
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemEditColumnCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The grid's current column names and widths go into the settings list before it
                // is copied, so the dialog opens on what is displayed.
                ViewColumnData.SetColumnName(this.dataGridCenter, Global.Settings.ShowCenterColumns);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, false);

                // The dialog edits a deep copy, so cancelling leaves
                // Global.Settings.ShowCenterColumns and the grid as they were.
                var columns = ViewColumnData.DeepCopyColumns(Global.Settings.ShowCenterColumns);

                var win = new ColumnSelectWindow(columns);
                win.Owner = this.viewModel_.Window;
                // A null dialog result counts as cancel through GetValueOrDefault.
                if (!win.ShowDialog().GetValueOrDefault())
                {
                    return;
                }

                var newColumns = win.ViewColumnList;

                // On OK the edited list is applied to the grid first and then replaces the shared
                // settings list, which the next DataContext switch reads through
                // UpdateViewColumns.
                ViewColumnData.EditColumn(this.dataGridCenter, newColumns);
                Global.Settings.ShowCenterColumns = newColumns;
            }
        }

        /// <summary>
        /// 列を選択　クリック時に発生するイベント（対象）
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティング イベント データ</param>
        private void MenuItemEditColumnTarget_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Same flow as the center column editor, reading and replacing ShowLocationColumns
                // for the target grid.
                ViewColumnData.SetColumnName(this.dataGridTarget, Global.Settings.ShowLocationColumns);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowLocationColumns, false);

                var columns = ViewColumnData.DeepCopyColumns(Global.Settings.ShowLocationColumns);

                var win = new ColumnSelectWindow(columns);
                win.Owner = this.viewModel_.Window;
                if (!win.ShowDialog().GetValueOrDefault())
                {
                    return;
                }

                var newColumns = win.ViewColumnList;

                // The edited list is applied to the target grid and then stored as the new
                // ShowLocationColumns.
                ViewColumnData.EditColumn(this.dataGridTarget, newColumns);
                Global.Settings.ShowLocationColumns = newColumns;
            }
        }
    }
}
