/*
 * Shows the result of a route calculation as three data grids (the location, Trd and Rn tabs)
 * bound to a CalcRouteDocument, and keeps each document's grid state across switches. When the
 * DataContext changes, the outgoing document receives column widths, selection, scroll offset and
 * sort column from all three grids; then the header text for the incoming document is built and
 * its grids are restored. Switching tabs runs the same save and load for just the grid being left
 * and the grid being entered. Each event handler runs its body inside a MutexLockObject on
 * Global.MutexProcessing, and map, menu and style actions are passed on to the MainViewModel. The
 * location grid also drags its selected records out as "DraggedLocation" data once the pointer
 * moves far enough from a press on a selected row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Views
{
    /// <summary>
    /// CalcRouteResultView.xaml の相互作用ロジック
    /// </summary>
    public partial class CalcRouteResultView : UserControl, IDocumentView
    {
        /// <summary>
        /// Main view model taken from the application property bag in the constructor; because of
        /// the `as` cast it is null if that entry is missing or holds another type, and every map,
        /// menu and style action below goes through it.
        /// </summary>
        private readonly MainViewModel viewModel_;
        /// <summary>
        /// Document currently shown. It is assigned only in UserControl_DataContextChanged and
        /// stays null until the first CalcRouteDocument arrives; the Load* methods, the sorting
        /// handlers and several menu handlers read it directly.
        /// </summary>
        private CalcRouteDocument? doc_;

        public CalcRouteResultView()
        {
            this.InitializeComponent();
            // Reads the shared view model from Application.Current.Properties under the key
            // "MainViewModel".
            this.viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
        }

        /// <summary>
        /// Selects exactly the given records in the location grid, scrolls to the grid's
        /// SelectedItem and switches to the first tab. The list is sorted in place by Number, so
        /// the caller's list order changes: records numbered 5, 2, 9 become 2, 5, 9 and are added
        /// to the selection in that order.
        /// </summary>
        public void SelectViewItems(List<Record> records)
        {
            records.Sort((x, y) => x.Number.CompareTo(y.Number));
            // Clears the old selection first so the grid ends up selecting only the passed records
            // rather than adding to what was there.
            this.dataGridLoc.UnselectAll();
            foreach (var r in records)
            {
                this.dataGridLoc.SelectedItems.Add(r);
            }

            // Refreshes the rows after the selection change; the scroll only happens when at least
            // one record was actually selected.
            this.dataGridLoc.Items.Refresh();
            if (this.dataGridLoc.SelectedItem != null)
                this.dataGridLoc.ScrollIntoView(this.dataGridLoc.SelectedItem);
            // Tab index 0 is the location tab, the same mapping the tab handler uses for
            // tabControlResult.Items[0].
            this.tabControlResult.SelectedIndex = 0;
        }

        /// <summary>
        /// Regenerates the rows of all three grids from their current item sources, without
        /// touching ItemsSource, selection or sort state.
        /// </summary>
        public void UpdateDataGridView()
        {
            this.dataGridLoc.Items.Refresh();
            this.dataGridRn.Items.Refresh();
            this.dataGridTrd.Items.Refresh();
        }

        #region マップ上の選択アイテムへの反映

        /// <summary>
        /// Makes the map selection match the location grid's selection: the map selection is
        /// cleared, the non-empty Ids of the selected rows are selected, and the map is redrawn.
        /// Rows without an Id are skipped, so with no usable Id the map ends up with nothing
        /// selected but is still redrawn.
        /// </summary>
        private void SelectObjects()
        {
            // Deselecting first means the map selection is replaced rather than extended.
            Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);

            var ids = new List<string>();
            foreach (Record r in this.dataGridLoc.SelectedItems)
            {
                if (!string.IsNullOrEmpty(r.Id))
                    ids.Add(r.Id);
            }

            if (ids.Count > 0)
                Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, ids.ToArray(), ids.Count);
            this.viewModel_.DrawMap();
        }

        #endregion

        #region 表示の状態を保存・復元

        /// <summary>
        /// Stores the location grid's view state into the given document so LoadViewLocState can
        /// restore it later. It stores the column settings, the selected records sorted by Number,
        /// the scroll offset in ScrollOffset1 and the sort column. When no column is sorted,
        /// PropertyName is null and Direction is Ascending, which LoadViewLocState treats as no
        /// sort.
        /// </summary>
        private void SaveViewLocState(CalcRouteDocument doc)
        {
            // Same call and arguments as at the start of LoadViewLocState, so the shown-column
            // settings and the grid are brought together on both save and load.
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowLocationColumns, this.dataGridLoc);

            // Cleared before refilling so a selection saved earlier does not linger when fewer
            // rows are selected now.
            doc.SelectedLocRecords.Clear();
            foreach (Record record in this.dataGridLoc.SelectedItems)
            {
                doc.SelectedLocRecords.Add(record);
            }

            // Sorting by Number puts the lowest-numbered selected record first, and that is the
            // record LoadViewLocState scrolls to when no offset is stored; rows numbered 7 and 3
            // are saved as [3, 7].
            doc.SelectedLocRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

            // ScrollOffset1 belongs to the location grid; ScrollOffset2 and ScrollOffset3 hold the
            // Trd and Rn grids.
            doc.ScrollOffset1 = WpfUtilities.GetScrollOffset(this.dataGridLoc);

            // Takes the first column that shows a sort direction, so only one sort column is
            // remembered per grid.
            var sortColumn = this.dataGridLoc.Columns.Find(x => x.SortDirection.HasValue);
            doc.LocSortDescription = new SortDescription
            {
                Direction = sortColumn?.SortDirection ?? ListSortDirection.Ascending,
                PropertyName = sortColumn?.SortMemberPath,
            };
        }

        /// <summary>
        /// Trd counterpart of SaveViewLocState: it uses ShowTrdColumns, SelectedTrdRecords,
        /// ScrollOffset2 and TrdSortDescription with the same steps and the same
        /// null-means-unsorted rule.
        /// </summary>
        private void SaveViewTrdState(CalcRouteDocument doc)
        {
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowTrdColumns, this.dataGridTrd);

            doc.SelectedTrdRecords.Clear();
            foreach (Record record in this.dataGridTrd.SelectedItems)
            {
                doc.SelectedTrdRecords.Add(record);
            }

            // Same ordering rule as for locations: the first saved Trd record is the one scrolled
            // to on restore when ScrollOffset2 is null.
            doc.SelectedTrdRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

            doc.ScrollOffset2 = WpfUtilities.GetScrollOffset(this.dataGridTrd);

            var sortColumn = this.dataGridTrd.Columns.Find(x => x.SortDirection.HasValue);
            doc.TrdSortDescription = new SortDescription
            {
                Direction = sortColumn?.SortDirection ?? ListSortDirection.Ascending,
                PropertyName = sortColumn?.SortMemberPath,
            };
        }

        /// <summary>
        /// Rn counterpart of SaveViewLocState: it uses ShowRnColumns, SelectedRnRecords,
        /// ScrollOffset3 and RnSortDescription.
        /// </summary>
        private void SaveViewRnState(CalcRouteDocument doc)
        {
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowRnColumns, this.dataGridRn);

            doc.SelectedRnRecords.Clear();
            foreach (Record record in this.dataGridRn.SelectedItems)
            {
                doc.SelectedRnRecords.Add(record);
            }

            // Keeps SelectedRnRecords[0] as the lowest Number for the scroll fallback in
            // LoadViewRnState.
            doc.SelectedRnRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

            doc.ScrollOffset3 = WpfUtilities.GetScrollOffset(this.dataGridRn);

            var sortColumn = this.dataGridRn.Columns.Find(x => x.SortDirection.HasValue);
            doc.RnSortDescription = new SortDescription
            {
                Direction = sortColumn?.SortDirection ?? ListSortDirection.Ascending,
                PropertyName = sortColumn?.SortMemberPath,
            };
        }

        /// <summary>
        /// Restores the location grid from doc_, in this order: column settings, item source,
        /// selection, scroll position, then the sort arrow. The selection has to follow the
        /// ItemsSource assignment because replacing the source resets what the grid shows. doc_
        /// must already be set.
        /// </summary>
        private void LoadViewLocState()
        {
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowLocationColumns, this.dataGridLoc);

            // GetDefaultView returns the collection's shared default view, so every load for the
            // same LocRecords list binds to the same view object.
            this.dataGridLoc.ItemsSource = CollectionViewSource.GetDefaultView(this.doc_.LocRecords);

            // Selection is restored after ItemsSource is replaced above. The saved records are
            // the same instances held in LocRecords, so they match rows of the new view.
            if (this.doc_.SelectedLocRecords.Count > 0)
            {
                foreach (var record in this.doc_.SelectedLocRecords)
                {
                    this.dataGridLoc.SelectedItems.Add(record);
                }
            }

            // A null ScrollOffset1 means no offset has been saved for this document yet, for
            // example the first time it is shown.
            if (this.doc_.ScrollOffset1 != null)
            {
                // Deferred to Render priority so the grid can lay out rows for the new item source
                // before the offset is applied; applied straight away it would act on the old
                // layout.
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => WpfUtilities.SetScrollOffset(this.dataGridLoc, this.doc_.ScrollOffset1)));
            }
            else if (this.doc_.SelectedLocRecords.Count > 0)
            {
                // With no saved offset but a saved selection, the grid scrolls to the
                // lowest-numbered selected record, which SaveViewLocState put first.
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => this.dataGridLoc.ScrollIntoView(this.doc_.SelectedLocRecords[0])));
            }

            // An empty or null PropertyName means nothing was sorted when state was saved, so no
            // header is marked.
            if (!string.IsNullOrEmpty(this.doc_.LocSortDescription.PropertyName))
            {
                for (int i = 0; i < this.dataGridLoc.Columns.Count; ++i)
                {
                    // The first column whose SortMemberPath equals the saved name gets the arrow.
                    // Setting SortDirection only marks the header and does not reorder the rows
                    // itself.
                    if (this.doc_.LocSortDescription.PropertyName == this.dataGridLoc.Columns[i].SortMemberPath)
                    {
                        this.dataGridLoc.Columns[i].SortDirection = this.doc_.LocSortDescription.Direction;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Trd counterpart of LoadViewLocState, driven by TrdRecords, SelectedTrdRecords,
        /// ScrollOffset2 and TrdSortDescription.
        /// </summary>
        private void LoadViewTrdState()
        {
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowTrdColumns, this.dataGridTrd);

            this.dataGridTrd.ItemsSource = CollectionViewSource.GetDefaultView(this.doc_.TrdRecords);

            if (this.doc_.SelectedTrdRecords.Count > 0)
            {
                foreach (var record in this.doc_.SelectedTrdRecords)
                {
                    this.dataGridTrd.SelectedItems.Add(record);
                }
            }

            // As for locations, a saved offset takes precedence over scrolling to the first saved
            // selection, and both wait for Render priority.
            if (this.doc_.ScrollOffset2 != null)
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => WpfUtilities.SetScrollOffset(this.dataGridTrd, this.doc_.ScrollOffset2)));
            }
            else if (this.doc_.SelectedTrdRecords.Count > 0)
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => this.dataGridTrd.ScrollIntoView(this.doc_.SelectedTrdRecords[0])));
            }

            if (!string.IsNullOrEmpty(this.doc_.TrdSortDescription.PropertyName))
            {
                for (int i = 0; i < this.dataGridTrd.Columns.Count; ++i)
                {
                    if (this.doc_.TrdSortDescription.PropertyName == this.dataGridTrd.Columns[i].SortMemberPath)
                    {
                        this.dataGridTrd.Columns[i].SortDirection = this.doc_.TrdSortDescription.Direction;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rn counterpart of LoadViewLocState, driven by RnRecords, SelectedRnRecords,
        /// ScrollOffset3 and RnSortDescription.
        /// </summary>
        private void LoadViewRnState()
        {
            ViewColumnData.UpdateViewColumns(Global.Settings.ShowRnColumns, this.dataGridRn);

            this.dataGridRn.ItemsSource = CollectionViewSource.GetDefaultView(this.doc_.RnRecords);

            if (this.doc_.SelectedRnRecords.Count > 0)
            {
                foreach (var record in this.doc_.SelectedRnRecords)
                {
                    this.dataGridRn.SelectedItems.Add(record);
                }
            }

            // The same scroll precedence: the saved ScrollOffset3 first, otherwise the first saved
            // Rn selection.
            if (this.doc_.ScrollOffset3 != null)
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => WpfUtilities.SetScrollOffset(this.dataGridRn, this.doc_.ScrollOffset3)));
            }
            else if (this.doc_.SelectedRnRecords.Count > 0)
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    new Action(
                        () => this.dataGridRn.ScrollIntoView(this.doc_.SelectedRnRecords[0])));
            }

            if (!string.IsNullOrEmpty(this.doc_.RnSortDescription.PropertyName))
            {
                for (int i = 0; i < this.dataGridRn.Columns.Count; ++i)
                {
                    if (this.doc_.RnSortDescription.PropertyName == this.dataGridRn.Columns[i].SortMemberPath)
                    {
                        this.dataGridRn.Columns[i].SortDirection = this.doc_.RnSortDescription.Direction;
                        break;
                    }
                }
            }
        }

        #endregion

        #region ビューのイベント

        /// <summary>
        /// Moves the view from one document to the next. When there was an old DataContext, column
        /// widths are taken from the grids and all three grids' state is saved into it. The new
        /// DataContext is then shown only if it is a CalcRouteDocument other than doc_: the summary
        /// text is built, the network note is filled in and the three grids are loaded.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (e.OldValue is not null)
                {
                    // Column widths are taken from the grids before the view switches documents;
                    // the false argument here matches the tab and menu handlers, while the
                    // double-click handlers pass true.
                    ViewColumnData.SetColumnWidthToActualWidth(
                        this.dataGridLoc,
                        Global.Settings.ShowLocationColumns,
                        false);

                    ViewColumnData.SetColumnWidthToActualWidth(
                        this.dataGridTrd,
                        Global.Settings.ShowTrdColumns,
                        false);

                    ViewColumnData.SetColumnWidthToActualWidth(
                        this.dataGridRn,
                        Global.Settings.ShowRnColumns,
                        false);

                    // The outgoing DataContext is taken as a CalcRouteDocument and receives the
                    // saved state of all three grids.
                    var oldDoc = e.OldValue as CalcRouteDocument;
                    this.SaveViewLocState(oldDoc);
                    this.SaveViewTrdState(oldDoc);
                    this.SaveViewRnState(oldDoc);
                }

                // A DataContext that is not a CalcRouteDocument, including null, ends the switch
                // here and leaves doc_ pointing at the previous document.
                if (this.DataContext is not CalcRouteDocument doc)
                    return;

                // Setting the same document again only saves state; the grids are not reloaded.
                if (this.doc_ == doc)
                    return;

                // doc_ is assigned before the Load* calls below because they read it.
                this.doc_ = doc;

                // Builds the summary text for textBoxNote. For example, CalcOptRoute true with
                // CorParam CalcKind 1, FixStart 1 and FixEnd 0 gives "最短ルート計算、時間最短、発地固定" followed
                // by whatever Service.AppendTransport appends.
                var text = new StringBuilder();
                // The mode comes from the document's NwInfo and is passed to AppendTransport in
                // either branch below.
                var mode = Service.GetRouteMapMode(new(this.doc_.NwInfo));
                text.Append(this.doc_.CalcOptRoute ? "最短ルート計算" : "ルート計算");
                // CrParam is used when present; otherwise the CorParam branch runs, which expects
                // CorParam to be set.
                if (this.doc_.CrParam != null)
                {
                    text.Append("、");
                    // Only CalcKind 1 prints "時間最短"; any other value prints "距離最短".
                    text.Append(this.doc_.CrParam.CalcKind == 1 ? "時間最短" : "距離最短");
                    Service.AppendTransport(text, this.doc_.CrParam.Transport, mode);
                }
                else
                {
                    text.Append("、");
                    text.Append(this.doc_.CorParam.CalcKind == 1 ? "時間最短" : "距離最短");
                    // Any non-zero FixStart or FixEnd counts as fixed and adds its own
                    // "、"-separated label.
                    if (doc.CorParam.FixStart != 0)
                    {
                        text.Append("、");
                        text.Append("発地固定");
                    }
                    if (doc.CorParam.FixEnd != 0)
                    {
                        text.Append("、");
                        text.Append("着地固定");
                    }

                    Service.AppendTransport(text, this.doc_.CorParam.Transport, mode);
                }

                this.textBoxNote.Text = text.ToString();
                // The second text box shows the network information note unchanged.
                this.textBoxNwInfo.Text = this.doc_.NwInfo.Note;

                this.LoadViewLocState();
                this.LoadViewTrdState();
                this.LoadViewRnState();
            }
        }

        #region DataGrid

        private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// Saves the state of the grid whose tab is being left and loads the state of the grid
        /// whose tab is entered. Tab items 0, 1 and 2 map to the location, Trd and Rn grids.
        /// Because only the first removed and first added item are compared with the tab items, a
        /// SelectionChanged that carries other items matches no branch and changes nothing.
        /// </summary>
        private void TabControlResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (e.RemovedItems.Count > 0)
                {
                    if (e.RemovedItems[0] == this.tabControlResult.Items[0])
                    {
                        ViewColumnData.SetColumnWidthToActualWidth(
                            this.dataGridLoc,
                            Global.Settings.ShowLocationColumns,
                            false);

                        // Saves into doc_, the document currently shown, rather than into an event
                        // argument.
                        this.SaveViewLocState(this.doc_);
                    }

                    if (e.RemovedItems[0] == this.tabControlResult.Items[1])
                    {
                        ViewColumnData.SetColumnWidthToActualWidth(
                            this.dataGridTrd,
                            Global.Settings.ShowTrdColumns,
                            false);

                        this.SaveViewTrdState(this.doc_);
                    }

                    if (e.RemovedItems[0] == this.tabControlResult.Items[2])
                    {
                        ViewColumnData.SetColumnWidthToActualWidth(
                            this.dataGridRn,
                            Global.Settings.ShowRnColumns,
                            false);

                        this.SaveViewRnState(this.doc_);
                    }
                }

                if (e.AddedItems.Count > 0)
                {
                    // Loading re-binds the grid and restores its selection, scroll position and
                    // sort arrow each time the tab is entered.
                    if (e.AddedItems[0] == this.tabControlResult.Items[0])
                        this.LoadViewLocState();

                    if (e.AddedItems[0] == this.tabControlResult.Items[1])
                        this.LoadViewTrdState();

                    if (e.AddedItems[0] == this.tabControlResult.Items[2])
                        this.LoadViewRnState();
                }
            }
        }

        /// <summary>
        /// Double-clicking a location row centers the map on the Record that the clicked element is
        /// bound to, then takes the column widths with the flag set to true.
        /// </summary>
        private void DataGridLoc_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var record = ((FrameworkElement)e.OriginalSource).DataContext as Record;
                this.viewModel_.ShowMapCenter(record);

                ViewColumnData.SetColumnWidthToActualWidth(
                    this.dataGridLoc,
                    Global.Settings.ShowLocationColumns,
                    true);
            }
        }

        /// <summary>
        /// Prepares a drag when the left button goes down on a row that is already selected. All
        /// currently selected location records are collected together with the start point; the
        /// actual drag starts in DataGrid_MouseMove.
        /// </summary>
        private void DataGridLocRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (sender is not DataGridRow row)
                    return;

                // 未選択行へのドラッグは既存DataGridに任せます。
                if (!row.IsSelected)
                    return;

                // Drag data is collected from the whole selection of the location grid, not only
                // the pressed row.
                var locationDragData = new LocationDragData();
                if (row.IsSelected)
                {
                    locationDragData.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridLoc));
                }

                this.dragData_ = locationDragData;
                // Stored in screen coordinates so DataGrid_MouseMove can compare it with a point
                // converted the same way.
                this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// Turns a pending drag into a drag-and-drop once IsDragStarted accepts the distance from
        /// the press point. It first brings the dragged records and the grid selection into line,
        /// then runs DoDragDrop with Copy and clears the pending drag afterwards. A release of the
        /// left button before that cancels the pending drag.
        /// </summary>
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (this.dragData_ == null)
                    return;

                // 左ボタンが離されている場合は終了
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.dragData_ = null;
                    return;
                }

                // Until IsDragStarted accepts the movement, each move returns and leaves dragData_
                // pending.
                var posDrag = this.PointToScreen(e.GetPosition(this));
                if (!WpfUtilities.IsDragStarted(this.posDragStart_, posDrag))
                {
                    return;
                }

                bool isChanged = false;
                // Records selected after the press are added to the drag list; Exists compares by
                // reference, so a record is never listed twice.
                foreach (Record selectedRecord in this.dataGridLoc.SelectedItems)
                {
                    if (!this.dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        this.dragData_.Records.Add(selectedRecord);
                        isChanged = true;
                    }
                }

                if (this.dragData_.Records.Count > 0)
                {
                    foreach (var record in this.dragData_.Records)
                    {
                        // Re-adding the dragged records keeps every record being dragged selected
                        // in the grid.
                        this.dataGridLoc.SelectedItems.Add(record);
                    }
                }

                // When the list grew, it is rebuilt from the grid's selection so it holds exactly
                // the selected records in the order GetSelectedItems returns.
                if (isChanged)
                {
                    this.dragData_.Records.Clear();
                    this.dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridLoc));
                }

                // Drop targets must ask for the data format name "DraggedLocation" to receive the
                // LocationDragData.
                var data = new DataObject("DraggedLocation", this.dragData_);
                // DoDragDrop does not return until the drop finishes or is cancelled, so the
                // pending drag is cleared only after that.
                DragDrop.DoDragDrop(this.dataGridLoc, data, DragDropEffects.Copy);
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// Releasing the button before the pointer has moved far enough cancels the pending drag,
        /// so a plain click on a selected row does not start one.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                this.dragData_ = null;
            }
        }

        private void DataGridLoc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// Picks how the location grid compares values for the clicked column, then hands the sort
        /// to WpfUtilities.SortingDataGrid. Only the prefix of the sort path decides the type. For
        /// example, a prefix of DistKilo sorts as Number, TimeHour sorts as Time, and any other
        /// prefix sorts as Default.
        /// </summary>
        private void DataGridLoc_Sorting(object sender, DataGridSortingEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var (prefix, suffix) = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath);
                var sortType = WpfUtilities.DataGridSortType.Default;

                // Time, distance, highway time and distance, the five toll classes and the
                // coordinates are compared as numbers.
                if (prefix == nameof(LocRecord.TimeDsec) || prefix == nameof(LocRecord.TimeMinute)
                    || prefix == nameof(LocRecord.DistMeter) || prefix == nameof(LocRecord.DistKilo)
                    || prefix == nameof(LocRecord.HighwayTimeDsec) || prefix == nameof(LocRecord.HighwayTimeMinute)
                    || prefix == nameof(LocRecord.HighwayDistMeter) || prefix == nameof(LocRecord.HighwayDistKilo)
                    || prefix == nameof(LocRecord.TollSS) || prefix == nameof(LocRecord.TollS)
                    || prefix == nameof(LocRecord.TollM) || prefix == nameof(LocRecord.TollL)
                    || prefix == nameof(LocRecord.TollLL) || prefix == nameof(LocRecord.Lon)
                    || prefix == nameof(LocRecord.Lat))
                {
                    sortType = WpfUtilities.DataGridSortType.Number;
                }
                else if (prefix == nameof(LocRecord.TimeHour) || prefix == nameof(LocRecord.HighwayTimeHour))
                {
                    sortType = WpfUtilities.DataGridSortType.Time;
                }

                // ソート後にデータコンテキストがコードビハインドに同期されるよう変更
                WpfUtilities.SortingDataGrid<CalcRouteDocument, LocRecord>(this.dataGridLoc, e, this.doc_, nameof(this.doc_.LocRecords), sortType);
            }
        }

        /// <summary>
        /// A double-click on the Trd grid only takes the column widths, with the flag false; it
        /// does not move the map.
        /// </summary>
        private void DataGridTrd_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                ViewColumnData.SetColumnWidthToActualWidth(
                    this.dataGridTrd,
                    Global.Settings.ShowTrdColumns,
                    false);
            }
        }

        /// <summary>
        /// The Trd grid treats only the five toll columns as numbers; every other Trd column sorts
        /// as Default and none sorts as Time.
        /// </summary>
        private void DataGridTrd_Sorting(object sender, DataGridSortingEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var (prefix, suffix) = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath);
                var sortType = WpfUtilities.DataGridSortType.Default;

                if (prefix == nameof(TrdRecord.TollSS) || prefix == nameof(TrdRecord.TollS)
                    || prefix == nameof(TrdRecord.TollM) || prefix == nameof(TrdRecord.TollL)
                    || prefix == nameof(TrdRecord.TollLL))
                {
                    sortType = WpfUtilities.DataGridSortType.Number;
                }

                // ソート後にデータコンテキストがコードビハインドに同期されるよう変更
                WpfUtilities.SortingDataGrid<CalcRouteDocument, TrdRecord>(this.dataGridTrd, e, this.doc_, nameof(this.doc_.TrdRecords), sortType);
            }
        }

        /// <summary>
        /// Centers the map on a double-clicked Rn row only when the record has coordinates and both
        /// Lon and Lat parse to non-zero numbers; otherwise a warning is shown. For example,
        /// "139.7" and "35.6" move the map, while "0.000000" or text that does not parse shows
        /// MoveMapCenterNotPoint.
        /// </summary>
        private void DataGridRn_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (((FrameworkElement)e.OriginalSource).DataContext is Record record)
                {
                    // 緯経度は計算本体が、緯経度が「0.000000」なら記載しない仕様だったので計算結果でも対応しておく。
                    if (record.HasLonLat && double.TryParse(record.Lon, out var lon) && lon != 0 &&
                        double.TryParse(record.Lat, out var lat) && lat != 0)
                    {
                        this.viewModel_.ShowMapCenter(record);
                    }
                    else
                    {
                        WpfUtilities.ShowWarningMessage(this.viewModel_.Window, Message.MoveMapCenterNotPoint, Caption.Warning);
                    }
                }

                // Column widths are taken even when the click was not on a record.
                ViewColumnData.SetColumnWidthToActualWidth(
                    this.dataGridRn,
                    Global.Settings.ShowRnColumns,
                    true);
            }
        }

        private void DataGridRn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// Same type choice as DataGridLoc_Sorting, applied to RnRecord. The highway columns are
        /// matched by literal strings, so renaming those properties will not update these checks.
        /// </summary>
        private void DataGridRn_Sorting(object sender, DataGridSortingEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var (prefix, suffix) = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath);
                var sortType = WpfUtilities.DataGridSortType.Default;

                if (prefix == nameof(RnRecord.TimeDsec) || prefix == nameof(RnRecord.TimeMinute)
                    || prefix == nameof(RnRecord.DistMeter) || prefix == nameof(RnRecord.DistKilo)
                    || prefix == "HighwayTimeDsec" || prefix == "HighwayTimeMinute"
                    || prefix == "HighwayDistMeter" || prefix == "HighwayDistKilo"
                    || prefix == nameof(RnRecord.TollSS) || prefix == nameof(RnRecord.TollS)
                    || prefix == nameof(RnRecord.TollM) || prefix == nameof(RnRecord.TollL)
                    || prefix == nameof(RnRecord.TollLL) || prefix == nameof(RnRecord.Lon)
                    || prefix == nameof(RnRecord.Lat))
                {
                    sortType = WpfUtilities.DataGridSortType.Number;
                }
                else if (prefix == nameof(RnRecord.TimeHour) || prefix == "HighwayTimeHour")
                {
                    sortType = WpfUtilities.DataGridSortType.Time;
                }

                // ソート後にデータコンテキストがコードビハインドに同期されるよう変更
                WpfUtilities.SortingDataGrid<CalcRouteDocument, RnRecord>(this.dataGridRn, e, this.doc_, nameof(this.doc_.RnRecords), sortType);
            }
        }

        #endregion

        #region コンテキストメニュー

        /// <summary>
        /// Prepares the location grid's context menu each time it opens. The Add items appear
        /// according to the calculation modes that are on in the view model, and several modes can
        /// be on at once. The copy submenu is rebuilt from the other documents, empty column names
        /// are filled in, and each item is enabled according to how many rows are selected.
        /// </summary>
        private void DataGridLoc_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (sender is not DataGrid dataGrid)
                    return;

                // Called before the mode-specific items are collapsed and shown again, so each
                // opening starts from the same state.
                WpfUtilities.ShowAllMenuItem(this.ContextMenuView);

                this.MenuItemAddCalcRoute.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcArea.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcCircle.Visibility = Visibility.Collapsed;
                this.MenuItemAddCalcOptPoint.Visibility = Visibility.Collapsed;

                if (this.viewModel_.CalcRouteMode)
                    this.MenuItemAddCalcRoute.Visibility = Visibility.Visible;
                if (this.viewModel_.CalcAreaMode)
                {
                    this.MenuItemAddCalcAreaCenter.Visibility = Visibility.Visible;
                    this.MenuItemAddCalcArea.Visibility = Visibility.Visible;
                }
                if (this.viewModel_.CalcMatrixMode)
                {
                    this.MenuItemAddCalcMatrixStart.Visibility = Visibility.Visible;
                    this.MenuItemAddCalcMatrixEnd.Visibility = Visibility.Visible;
                }
                if (this.viewModel_.CalcCircleMode)
                {
                    this.MenuItemAddCalcCircleCenter.Visibility = Visibility.Visible;
                    this.MenuItemAddCalcCircle.Visibility = Visibility.Visible;
                }
                if (this.viewModel_.CalcOptPointMode)
                {
                    this.MenuItemAddCalcOptPoint.Visibility = Visibility.Visible;
                }

                // The copy submenu is rebuilt on every opening; clearing it drops the items and
                // Click handlers added last time.
                this.MenuItemCopy.Items.Clear();
                foreach (var document in this.viewModel_.DocumentManager.Documents)
                {
                    if (document == this.DataContext)
                    {
                        continue;
                    }

                    // Calculation-result documents are never offered as copy targets, and neither
                    // is the document this view shows.
                    if (document is CalcRouteDocument or CalcAreaDocument or CalcCircleDocument or CalcOptPointDocument)
                    {
                        continue;
                    }

                    // The target document travels in Tag; MenuItemCopy_Click reads it back from
                    // there.
                    var menuItem = new MenuItem { Header = document.Name, Tag = document, IsEnabled = true };
                    menuItem.Click += this.MenuItemCopy_Click;
                    this.MenuItemCopy.Items.Add(menuItem);
                }

                this.MenuItemCopy.IsEnabled = this.MenuItemCopy.Items.Count > 0;

                // A negative NameIndex hides the name-editing item.
                if (this.doc_.NameIndex < 0)
                {
                    this.MenuItemEditName.Visibility = Visibility.Collapsed;
                }

                // ヘッダが空の場合、主要項目列のヘッダ名を設定する。
                for (int i = 0; i < Global.Settings.ShowLocationColumns.Count; ++i)
                {
                    // Column 0 is skipped, and column i takes the name of header i - 1. For
                    // example, an empty name at index 3 becomes doc_.Headers[2].Name.
                    if (string.IsNullOrEmpty(Global.Settings.ShowLocationColumns[i].Name) && i > 0)
                        Global.Settings.ShowLocationColumns[i].Name = this.doc_.Headers[i - 1].Name;
                }

                // メニューの有効／無効を切り替える
                this.MenuItemAddCalcRoute.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemAddCalcAreaCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;      // 純粋に選択されている地点数。
                this.MenuItemAddCalcArea.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemAddCalcMatrixStart.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemAddCalcMatrixEnd.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemAddCalcCircleCenter.IsEnabled = dataGrid.SelectedItems.Count == 1;    // 純粋に選択されている地点数。
                this.MenuItemAddCalcCircle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemAddCalcOptPoint.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemCopy.IsEnabled = this.MenuItemCopy.IsEnabled && dataGrid.SelectedItems.Count > 0;

                this.MenuItemSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;
                // Name editing needs exactly one selected row, like the two center items above.
                this.MenuItemEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;
                this.MenuItemSelectAll.IsEnabled = true;
                this.MenuItemClearSelection.IsEnabled = true;
                this.MenuItemEditColumn.IsEnabled = true;
                this.MenuItemEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
                this.MenuItemEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// Each of the Add handlers finds its grid the same way: the menu item's CommandParameter
        /// holds the ContextMenu, and its PlacementTarget is the grid the menu was opened on. The
        /// grid itself is passed to the view model, which reads the rows from it.
        /// </summary>
        private void MenuItemAddCalcRoute_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcRouteTarget(targetData);
            }
        }

        /// <summary>
        /// Enabled only when exactly one row is selected, as set in DataGridLoc_ContextMenuOpening.
        /// </summary>
        private void MenuItemAddCalcAreaCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcAreaCenter(targetData);
            }
        }

        /// <summary>
        /// Passes the grid as area targets; enabled for any non-empty selection.
        /// </summary>
        private void MenuItemAddCalcArea_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcAreaTarget(targetData);
            }
        }

        /// <summary>
        /// Matrix start and end are separate items, both shown only in matrix mode.
        /// </summary>
        private void MenuItemAddCalcMatrixStart_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcMatrixStart(targetData);
            }
        }

        private void MenuItemAddCalcMatrixEnd_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcMatrixEnd(targetData);
            }
        }

        /// <summary>
        /// Like the area center, the circle center is enabled only for a single selected row.
        /// </summary>
        private void MenuItemAddCalcCircleCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcCircleCenter(targetData);
            }
        }

        private void MenuItemAddCalcCircle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcCircleTarget(targetData);
            }
        }

        /// <summary>
        /// Shown only when CalcOptPointMode is on.
        /// </summary>
        private void MenuItemAddCalcOptPoint_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.AddCalcOptPointTarget(targetData);
            }
        }

        /// <summary>
        /// Copies the location grid's selected records into the document stored in the clicked
        /// item's Tag, which is read as a LocationDocument.
        /// </summary>
        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var document = menuItem.Tag as LocationDocument;
                this.viewModel_.CopyRecords(this.dataGridLoc, document);
            }
        }

        /// <summary>
        /// Replaces the map selection with the location grid's selection through SelectObjects.
        /// </summary>
        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                this.SelectObjects();
            }
        }

        /// <summary>
        /// ShowMapCenter receives the grid here, whereas the double-click handlers pass a single
        /// Record.
        /// </summary>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.ShowMapCenter(targetData);
            }
        }

        /// <summary>
        /// Icon and label style editing both need at least one selected row.
        /// </summary>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.EditIconStyle(targetData);
            }
        }

        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.EditLabelStyle(targetData);
            }
        }

        /// <summary>
        /// Passes doc_ along with the grid; the opening handler hides this item when NameIndex is
        /// negative.
        /// </summary>
        private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var targetData = contextMenu.PlacementTarget as DataGrid;
                this.viewModel_.EditName(targetData, this.doc_);
            }
        }

        /// <summary>
        /// Selects or clears every row of whichever grid the menu was opened on.
        /// </summary>
        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                dataGrid.SelectAll();
            }
        }

        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.CommandParameter as ContextMenu;
                var dataGrid = contextMenu.PlacementTarget as DataGrid;
                dataGrid.UnselectAll();
            }
        }

        /// <summary>
        /// Lets the user choose the location grid's columns. The current names and widths are first
        /// written into the settings so the dialog starts from the grid as it looks now. The dialog
        /// edits a deep copy, so cancelling leaves Global.Settings untouched; on OK the grid is
        /// rebuilt and the settings list is replaced.
        /// </summary>
        private void MenuItemEditColumn_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                ViewColumnData.SetColumnName(this.dataGridLoc, Global.Settings.ShowLocationColumns);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridLoc, Global.Settings.ShowLocationColumns, false);

                var dialog = new ColumnSelectWindow(ViewColumnData.DeepCopyColumns(Global.Settings.ShowLocationColumns))
                {
                    Owner = this.viewModel_.Window,
                };

                // ShowDialog returns bool?, and only an explicit true applies the changes; false
                // or null returns.
                if (dialog.ShowDialog() != true)
                    return;

                var list = dialog.ViewColumnList;
                ViewColumnData.EditColumn(this.dataGridLoc, list);
                // The dialog's list replaces the settings list itself, so the next Save and Load
                // calls use it.
                Global.Settings.ShowLocationColumns = list;
            }
        }

        /// <summary>
        /// Prepares the Trd grid's menu, filling empty column names from
        /// CalcRouteDocument.TrdHeaders with the same offset as the location menu.
        /// </summary>
        private void DataGridTrd_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                WpfUtilities.ShowAllMenuItem(this.ContextMenuViewTrd);

                for (int i = 0; i < Global.Settings.ShowTrdColumns.Count; ++i)
                {
                    // Index i takes TrdHeaders[i - 1]; column 0 is never filled.
                    if (string.IsNullOrEmpty(Global.Settings.ShowTrdColumns[i].Name) && i > 0)
                        Global.Settings.ShowTrdColumns[i].Name = CalcRouteDocument.TrdHeaders[i - 1].Name;
                }

                this.MenuItemTrdEditColumn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same flow as MenuItemEditColumn_Click, applied to the Trd grid and ShowTrdColumns.
        /// </summary>
        private void MenuItemTrdEditColumn_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                ViewColumnData.SetColumnName(this.dataGridTrd, Global.Settings.ShowTrdColumns);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTrd, Global.Settings.ShowTrdColumns, false);

                var dialog = new ColumnSelectWindow(ViewColumnData.DeepCopyColumns(Global.Settings.ShowTrdColumns))
                {
                    Owner = this.viewModel_.Window,
                };

                if (dialog.ShowDialog() != true)
                    return;

                var list = dialog.ViewColumnList;
                ViewColumnData.EditColumn(this.dataGridTrd, list);
                Global.Settings.ShowTrdColumns = list;
            }
        }

        /// <summary>
        /// Rn counterpart of DataGridTrd_ContextMenuOpening, using CalcRouteDocument.RnHeaders.
        /// </summary>
        private void DataGridRn_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                WpfUtilities.ShowAllMenuItem(this.ContextMenuViewRn);

                for (int i = 0; i < Global.Settings.ShowRnColumns.Count; ++i)
                {
                    if (string.IsNullOrEmpty(Global.Settings.ShowRnColumns[i].Name) && i > 0)
                        Global.Settings.ShowRnColumns[i].Name = CalcRouteDocument.RnHeaders[i - 1].Name;
                }

                this.MenuItemRnEditColumn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same flow as MenuItemEditColumn_Click, applied to the Rn grid and ShowRnColumns.
        /// </summary>
        private void MenuItemRnEditColumn_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                ViewColumnData.SetColumnName(this.dataGridRn, Global.Settings.ShowRnColumns);
                ViewColumnData.SetColumnWidthToActualWidth(this.dataGridRn, Global.Settings.ShowRnColumns, false);

                var dialog = new ColumnSelectWindow(ViewColumnData.DeepCopyColumns(Global.Settings.ShowRnColumns))
                {
                    Owner = this.viewModel_.Window,
                };

                if (dialog.ShowDialog() != true)
                    return;

                var list = dialog.ViewColumnList;
                ViewColumnData.EditColumn(this.dataGridRn, list);
                Global.Settings.ShowRnColumns = list;
            }
        }

        #endregion

        #endregion

        #region フィールド

        /// <summary>
        /// Pending drag: set by a press on a selected location row and cleared by mouse-up, by a
        /// move with the button released, or after DoDragDrop returns.
        /// </summary>
        private LocationDragData dragData_;
        /// <summary>
        /// Screen-space point of that press, the origin for the drag-distance check.
        /// </summary>
        private Point posDragStart_;

        #endregion

        #region メッセージ

        /// <summary>
        /// Caption text for the warning dialog shown by DataGridRn_MouseDoubleClick.
        /// </summary>
        private static class Caption
        {
            // 警告
            public static readonly string Warning = "警告";
        }

        /// <summary>
        /// Message shown when a double-clicked Rn row has no usable coordinates.
        /// </summary>
        private static class Message
        {
            // 選択された場所は地点ではないので、地図を移動できません。
            public static readonly string MoveMapCenterNotPoint = "選択された場所は地点ではないので、地図を移動できません。";
        }

        #endregion
    }
}
