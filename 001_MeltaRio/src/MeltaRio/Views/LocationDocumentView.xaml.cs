/*
 * Shows the records of one location document in a DataGrid and turns grid input into calls on the
 * shared main view model: deleting, copying, centring the map, editing styles and fields, address
 * and zip lookups, and adding records to calculation targets. When the DataContext changes, the
 * outgoing document receives the grid's column widths, selection, scroll offset and sort column.
 * The incoming document's columns, items, selection, scroll position and sort arrow are then
 * rebuilt from its own stored state, so each document keeps its layout across switches. Dragging
 * selected rows out of the grid is staged across three mouse handlers that share dragData_ and
 * posDragStart_, while dropping marker data onto the grid copies those records into the current
 * document. Each event handler runs inside a MutexLockObject on Global.MutexProcessing.
 */
using ACT.Utilities;
using MeltaRio.Commands;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace MeltaRio.Views
{
    /// <summary>
    /// LocationDocumentView.xaml の相互作用ロジック
    /// </summary>
    internal partial class LocationDocumentView : UserControl, IDocumentView
    {
        /// <summary>
        /// Main view model read from the application properties in the constructor; map, document
        /// and editing actions in this view are delegated to it.
        /// </summary>
        private readonly MainViewModel viewModel_;
        /// <summary>
        /// Document currently shown. It is set only in UserControl_DataContextChanged, which
        /// compares it with the new DataContext so that the same document is not rebuilt twice.
        /// </summary>
        private LocationDocument doc_ = default;
        /// <summary>
        /// Pending drag, created by DataGridRow_PreviewMouseLeftButtonDown when an already selected
        /// row is pressed. It is cleared by a mouse-up, by a move without the left button, or after
        /// DoDragDrop returns; null means no drag is pending.
        /// </summary>
        private LocationDragData dragData_ = null;
        /// <summary>
        /// Screen position of that press, compared with later pointer positions in
        /// DataGrid_MouseMove to decide whether the pointer has moved far enough to begin a drag.
        /// </summary>
        private Point posDragStart_;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LocationDocumentView()
        {
            InitializeComponent();

            // The view model is looked up by its type name in Application.Current.Properties, so
            // it must be stored there before this control is created; otherwise the as cast leaves
            // the field null.
            viewModel_ = Application.Current.Properties[nameof(MainViewModel)] as MainViewModel;
        }

        /// <summary>
        /// 項目を選択
        /// </summary>
        public void SelectViewItems(List<Record> records)
        {
            // The caller's list is sorted in place by Number, so the list passed in is reordered.
            // Records are then added lowest number first, and that first record is what
            // SelectedItem reports when the grid scrolls below.
            records.Sort((x, y) => x.Number.CompareTo(y.Number));

            // Clears the previous selection so that only the given records end up selected, rather
            // than being added to what was already selected.
            dataGridRecord.UnselectAll();

            foreach (var x in records)
            {
                dataGridRecord.SelectedItems.Add(x);
            }

            // Rebuilds the displayed rows from the items source, so changes the caller made to
            // these records show before the grid scrolls.
            dataGridRecord.Items.Refresh();
            // With an empty list SelectedItem is null and there is nothing to scroll to.
            if (dataGridRecord.SelectedItem != null)
            {
                dataGridRecord.ScrollIntoView(dataGridRecord.SelectedItem);
            }
        }

        /// <summary>
        /// 表示を更新
        /// </summary>
        public void UpdateDataGridView()
        {
            // Called after record values change elsewhere; Items.Refresh re-reads the current
            // collection view, keeping its sort and filter.
            dataGridRecord.Items.Refresh();
        }

        /// <summary>
        /// 住所検索(複数)
        /// </summary>
        private void SearchAddressBatch(DataGrid view, SearchMode searchMode)
        {
            // Differs from SearchAddressDialog only in Batch = true. Both pass the grid's selected
            // records, the current document, the search mode and the grid itself to
            // SearchAddressCommand.Execute.
            var cmd = new SearchAddressCommand();
            var param = new SearchAddressCommandParam()
            {
                Batch = true,
                Doc = doc_,
                Records = WpfUtilities.GetSelectedItems<Record>(view),
                SearchMode = searchMode,
                View = view,
            };
            cmd.Execute(param);
        }

        /// <summary>
        /// 住所検索(ダイアログ)
        /// </summary>
        private void SearchAddressDialog(DataGrid view, SearchMode searchMode)
        {
            // Same parameters as SearchAddressBatch but with Batch = false. The menu handlers call
            // this for the single search items and SearchAddressBatch for the batch items.
            var cmd = new SearchAddressCommand();
            var param = new SearchAddressCommandParam()
            {
                Batch = false,
                Doc = doc_,
                Records = WpfUtilities.GetSelectedItems<Record>(view),
                SearchMode = searchMode,
                View = view,
            };
            cmd.Execute(param);
        }

        /// <summary>
        /// 項目を選択
        /// </summary>
        private void SelectObjects()
        {
            // The map selection is cleared first, so the result matches the grid's selected
            // records exactly instead of adding to earlier map selections.
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);

            var ids = new List<string>();
            // Records without an Id are skipped. For example, with three rows selected where one
            // has an empty Id, two ids are passed with a count of 2.
            foreach (Record x in dataGridRecord.SelectedItems)
            {
                if (!string.IsNullOrEmpty(x.Id))
                {
                    ids.Add(x.Id);
                }
            }

            // The select call is made only when at least one id was found, but the map is redrawn
            // in every case so that a cleared selection also shows.
            if (ids.Count > 0)
            {
                Global.ActMapIxtador.SelectObjects(viewModel_.Map, ids.ToArray(), ids.Count);
            }

            viewModel_.DrawMap();
        }

        /// <summary>
        /// 列を生成
        /// </summary>
        private DataGridTextColumn CreateColumn(string header, string bindingPath, bool right)
        {
            // Every column gets the centred header style and a plain binding; numeric columns also
            // get the right-aligned cell style. Both styles come from FindResource, which throws
            // if the key cannot be found.
            var column = new DataGridTextColumn()
            {
                Header = header,
                HeaderStyle = (Style)FindResource("HeaderTextCenterStyle"),
                Binding = new Binding(bindingPath),
            };

            if (right)
            {
                column.ElementStyle = (Style)FindResource("CellTextRightStyle");
            }

            return column;
        }

        /// <summary>
        /// データが変更された場合のイベント
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The whole switch runs under the processing mutex, as every handler in this view
            // does, so it cannot interleave with the other handlers that use the same lock.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 古い地点ドキュメントの情報を保存
                if (e.OldValue != null)
                {
                    // The outgoing document's state is read from the grid before the columns and
                    // ItemsSource are replaced further down, because after that the grid reflects
                    // the new document.
                    var oldDoc = e.OldValue as LocationDocument;
                    ViewColumnData.SetColumnWidthToActualWidth(dataGridRecord, oldDoc.ViewColumns, false);
                    // The saved selection is replaced, not merged, so the document keeps only what
                    // was selected at the moment of the switch.
                    oldDoc.SelectedRecords.Clear();
                    oldDoc.SelectedRecords.AddRange(WpfUtilities.GetSelectedItems<Record>(dataGridRecord));
                    oldDoc.ScrollOffset1 = WpfUtilities.GetScrollOffset(dataGridRecord);
                    // Only the first column that has a sort direction is stored. With no sorted
                    // column, column is null and a SortDescription with a null property name and
                    // Ascending is saved; the restore step skips it because the name is empty.
                    var column = dataGridRecord.Columns.Find(x => x.SortDirection.HasValue);
                    oldDoc.SortDescription = new SortDescription(column?.SortMemberPath, column?.SortDirection.GetValueOrDefault() ?? System.ComponentModel.ListSortDirection.Ascending);
                }

                // 新しい地点ドキュメント
                var newDoc = DataContext as LocationDocument;
                // A null or non-LocationDocument context leaves the grid as it is. doc_ is not
                // cleared in that case, so it still refers to the previous document.
                if (newDoc == null || doc_ == newDoc)
                {
                    return;
                }
                doc_ = newDoc;

                // Columns are rebuilt from scratch: column 0 shows the record number and column i
                // + 1 binds Fields[i]. For headers A, B and C the grid has four columns bound to
                // Number, Fields[0], Fields[1] and Fields[2]. This one-column shift is why the
                // context menu fills a ViewColumns name at i from Headers[i - 1].
                dataGridRecord.Columns.Clear();
                dataGridRecord.Columns.Add(CreateColumn("地点No.", "Number", true));
                for (int i = 0; i < doc_.Headers.Count; i++)
                {
                    // Longitude, latitude and load columns are right-aligned. A negative index for
                    // a column the document lacks never equals a loop index, so that column type
                    // just gets no right-aligned field.
                    dataGridRecord.Columns.Add(CreateColumn(doc_.Headers[i].Name, $"Fields[{i}]", (i == doc_.LonIndex) || (i == doc_.LatIndex) || (i == doc_.LoadIndex)));
                }

                // Applies the document's saved ViewColumns settings to the freshly built columns.
                // This must follow the Add calls above, because the columns do not exist before
                // them.
                ViewColumnData.UpdateViewColumns(doc_.ViewColumns, dataGridRecord);

                // GetDefaultView returns the collection's shared default view. Any sorting already
                // applied to that view for this Records collection therefore stays in effect when
                // the document is shown again.
                dataGridRecord.ItemsSource = CollectionViewSource.GetDefaultView(doc_.Records);

                // The saved records are added after ItemsSource is set above, so the grid holds
                // them when they are selected.
                if (doc_.SelectedRecords.Count > 0)
                {
                    foreach (var x in doc_.SelectedRecords)
                    {
                        dataGridRecord.SelectedItems.Add(x);
                    }
                }

                // The scroll restore is queued at Render priority so it runs after the pending
                // layout of the new items rather than before their rows exist. A saved offset
                // takes precedence; only without one does the view scroll to the first saved
                // selected record.
                if (doc_.ScrollOffset1 != null)
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                    {
                        WpfUtilities.SetScrollOffset(dataGridRecord, doc_.ScrollOffset1);
                    }));
                }
                else if (doc_.SelectedRecords.Count > 0)
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                    {
                        dataGridRecord.ScrollIntoView(doc_.SelectedRecords[0]);
                    }));
                }

                // This restores only the header arrow, because setting SortDirection on a
                // DataGridColumn does not reorder items. The first column whose SortMemberPath
                // equals the saved property name gets the direction, and with no match no column
                // is marked.
                var sortDescription = doc_.SortDescription;
                if (!string.IsNullOrEmpty(sortDescription.PropertyName))
                {
                    for (int i = 0; i < dataGridRecord.Columns.Count; i++)
                    {
                        if (sortDescription.PropertyName == dataGridRecord.Columns[i].SortMemberPath)
                        {
                            dataGridRecord.Columns[i].SortDirection = sortDescription.Direction;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// グリッドビュー ヘッダー - PreviewMouseDown
        /// </summary>
        private void GridViewColumnHeader_PreviewMouseDown(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// 地点リストビューのキー
        /// </summary>
        private void DataGridRecord_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Marking the key as handled stops the DataGrid from acting on Delete itself once
                // the view model has deleted the selected points.
                if (e.Key == Key.Delete)
                {
                    viewModel_.DeletePoint(dataGridRecord, doc_);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 地点リストビューのダブルクリックイベント
        /// </summary>
        private void DataGridRecord_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 地点を地図中心に表示
                var record = ((FrameworkElement)e.OriginalSource).DataContext as Record;
                // OriginalSource is the element actually clicked. Its DataContext is the row's
                // Record only when the click landed inside a row; otherwise the as cast gives
                // null.
                viewModel_.ShowMapCenter(record);

                // After the double click, the grid's current column widths are written back to the
                // document, keeping ViewColumns in step with any resizing done in the grid.
                ViewColumnData.SetColumnWidthToActualWidth(dataGridRecord, doc_.ViewColumns, false);
            }
        }

        /// <summary>
        /// グリッド行 - PreviewMouseLeftButtonDown
        /// </summary>
        private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var row = sender as DataGridRow;
                // A press on an unselected row arms no drag and lets the grid select the row
                // normally. Only a press on a row that is already selected prepares a drag of the
                // whole current selection.
                if (!row.IsSelected)
                {
                    return;
                }

                var data = new LocationDragData();
                if (row.IsSelected)
                {
                    // Taken in the preview phase, before the grid processes the press, so the list
                    // holds the selection as it was. If the press changes the selection,
                    // DataGrid_MouseMove adds these records back.
                    data.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(dataGridRecord));
                }

                this.dragData_ = data;
                // Stored in screen coordinates; DataGrid_MouseMove converts the current position
                // the same way, so both points are compared in one frame.
                this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// データグリッド - MouseMove(地点のドラッグ開始)
        /// </summary>
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // No pending drag means either the press was not on a selected row or the previous
                // drag has already ended.
                if (this.dragData_ == null)
                {
                    return;
                }

                // マウスの左ボタンが押されてなければ処理しない
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    // A move without the left button means the press ended without a mouse-up
                    // reaching this control. The pending drag is dropped instead of starting
                    // later.
                    this.dragData_ = null;
                    return;
                }

                // Below the drag threshold the pending drag is kept, so a later move can still
                // start it.
                if (!WpfUtilities.IsDragStarted(this.posDragStart_, this.PointToScreen(e.GetPosition(this))))
                {
                    return;
                }

                // Adds selected rows that are missing from the captured list, for example rows
                // selected by the press itself. isChg records whether any were added.
                var isChg = false;
                foreach (Record selectedRecord in dataGridRecord.SelectedItems)
                {
                    if (!dragData_.Records.Exists(x => selectedRecord == x))
                    {
                        dragData_.Records.Add(selectedRecord);
                        isChg = true;
                    }
                }

                // Re-adds every captured record to the grid selection, so a selection narrowed by
                // the press is widened back before the drag begins.
                if (dragData_.Records.Count > 0)
                {
                    foreach (var x in dragData_.Records)
                    {
                        dataGridRecord.SelectedItems.Add(x);
                    }
                }

                // When rows were added, the list is rebuilt from the grid selection so that it
                // follows the grid's own order and holds each selected record once.
                if (isChg)
                {
                    dragData_.Records.Clear();
                    dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(dataGridRecord));
                }

                // The payload is stored under the custom format name DraggedLocation, and a drop
                // target must ask for it by that name. This control's own drop handlers accept
                // only DraggedMarker.
                var dragData = new DataObject("DraggedLocation", this.dragData_);
                // DoDragDrop does not return until the drop completes or is cancelled. The pending
                // drag is then cleared so that the next move starts nothing.
                DragDrop.DoDragDrop(this.dataGridRecord, dragData, DragDropEffects.Copy);
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// プレビューマウスボタンアップ
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The release clears the pending drag, so pressing and releasing a selected row
                // without moving starts no drag.
                this.dragData_ = null;
            }
        }

        /// <summary>
        /// ドラッグ - 開始
        /// </summary>
        private void DataGrid_DragEnter(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Only marker data is accepted, and only while the view model is in its default or
                // marker-selection operation. Otherwise the event is left unhandled and Effects is
                // not changed here.
                if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// ドラッグ中
        /// </summary>
        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Applies the same test as DragEnter on each move over the grid. The cursor offers
                // Copy only while marker data is carried and the view model is in one of those two
                // operations.
                if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// ドロップ
        /// </summary>
        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                if (e.Data.GetDataPresent("DraggedMarker"))
                {
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker)
                    {
                        // GetData with the as cast gives null when the payload is not
                        // MarkerDragData, and the drop is then ignored. Otherwise the marker's
                        // records are copied into the document shown in this view.
                        var data = e.Data.GetData("DraggedMarker") as MarkerDragData;
                        if (data != null)
                        {
                            e.Handled = true;

                            viewModel_.CopyRecords(data.Records, doc_);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// データグリッド - 選択オブジェクトの変更
        /// </summary>
        private void DataGridRecord_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
            }
        }

        /// <summary>
        /// データグリッド - ヘッダをクリックしたときのソートイベント
        /// </summary>
        private void DataGridRecord_Sorting(object sender, DataGridSortingEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                (_, var columsIndex) = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath);
                // The column index taken from the sort member path picks the comparison.
                // Longitude, latitude and load columns sort as numbers, and the geocoding level
                // column sorts by address level. Every other column, including a path that gives a
                // negative index, uses the default order; lon, lat and load are tested first. The
                // document, the name of its Records property and this sort type then go to the
                // shared sorting helper.
                var sortType = WpfUtilities.DataGridSortType.Default;
                if (columsIndex >= 0)
                {
                    if ((columsIndex == doc_.LonIndex) || (columsIndex == doc_.LatIndex) || (columsIndex == doc_.LoadIndex))
                    {
                        // 数値ソートタイプ
                        sortType = WpfUtilities.DataGridSortType.Number;
                    }
                    else if(columsIndex == doc_.GeoLevelIndex)
                    {
                        // 住所レベル順ソートタイプ
                        sortType = WpfUtilities.DataGridSortType.AddressLevel;
                    }
                }

                // ソート実行
                WpfUtilities.SortingDataGrid<LocationDocument, Record>(dataGridRecord, e, doc_, nameof(doc_.Records), sortType);
            }
        }

        /// <summary>
        /// データグリッド - コンテキストメニュー(コンテキストメニュー開く前)
        /// </summary>
        private void DataGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // sender is the grid the menu opened on, and its selection count drives the
                // enablement further down. Every item is made visible first because the Collapsed
                // settings below persist on the reused menu between openings. Without this reset,
                // an item hidden for one document would stay hidden for the next.
                var view = sender as DataGrid;

                // コンテキストメニュー
                WpfUtilities.ShowAllMenuItem(this.ContextMenuDataGrid);
                MenuItemAddCalcRoute.Visibility = Visibility.Collapsed;
                MenuItemAddCalcAreaCenter.Visibility = Visibility.Collapsed;
                MenuItemAddCalcArea.Visibility = Visibility.Collapsed;
                MenuItemAddCalcMatrixStart.Visibility = Visibility.Collapsed;
                MenuItemAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
                MenuItemAddCalcCircleCenter.Visibility = Visibility.Collapsed;
                MenuItemAddCalcCircle.Visibility = Visibility.Collapsed;
                MenuItemAddCalcOptPoint.Visibility = Visibility.Collapsed;
                // Each calculation mode is checked on its own, so when several modes are active,
                // each shows its own items.
                if (viewModel_.CalcRouteMode)
                {
                    MenuItemAddCalcRoute.Visibility = Visibility.Visible;
                }
                if (viewModel_.CalcAreaMode)
                {
                    MenuItemAddCalcAreaCenter.Visibility = Visibility.Visible;
                    MenuItemAddCalcArea.Visibility = Visibility.Visible;
                }
                if (viewModel_.CalcMatrixMode)
                {
                    MenuItemAddCalcMatrixStart.Visibility = Visibility.Visible;
                    MenuItemAddCalcMatrixEnd.Visibility = Visibility.Visible;
                }
                if (viewModel_.CalcCircleMode)
                {
                    MenuItemAddCalcCircleCenter.Visibility = Visibility.Visible;
                    MenuItemAddCalcCircle.Visibility = Visibility.Visible;
                }
                if (viewModel_.CalcOptPointMode)
                {
                    MenuItemAddCalcOptPoint.Visibility = Visibility.Visible;
                }

                // ポイントコピーメニュー
                MenuItemCopy.Items.Clear();
                // The copy submenu is rebuilt on each opening from the open documents. It leaves
                // out the document shown here and the calculation documents, and each item carries
                // its target document in Tag for MenuItemCopy_Click.
                foreach (var x in viewModel_.DocumentManager.Documents)
                {
                    if (x != this.DataContext 
                        && !(x is CalcRouteDocument) 
                        && !(x is CalcAreaDocument) 
                        && !(x is CalcCircleDocument)
                        && !(x is CalcOptPointDocument))
                    {
                        var item = new MenuItem()
                        {
                            Header = x.Name,
                            Tag = x,
                            IsEnabled = true,
                        };
                        item.Click += MenuItemCopy_Click;
                        MenuItemCopy.Items.Add(item);
                    }
                }
                // With no eligible target document the submenu is disabled; this value is combined
                // with the selection count further down.
                MenuItemCopy.IsEnabled = MenuItemCopy.Items.Count > 0;

                // 各項目の有効無効設定
                if (doc_.NameIndex < 0)
                {
                    // A negative index means the document has no such column, so the menu items
                    // that need it are hidden.
                    MenuItemEditName.Visibility = Visibility.Collapsed;
                }
                if (doc_.AddressIndex < 0)
                {
                    MenuItemEditAddress.Visibility = Visibility.Collapsed;
                    MenuItemSearchAddress.Visibility = Visibility.Collapsed;
                    MenuItemSearchAddressBatch.Visibility = Visibility.Collapsed;
                }
                if (doc_.ZipIndex < 0)
                {
                    MenuItemEditZip.Visibility = Visibility.Collapsed;
                    MenuItemSearchZip.Visibility = Visibility.Collapsed;
                    MenuItemSearchZipBatch.Visibility = Visibility.Collapsed;
                }
                if((doc_.AddressIndex < 0 ) && (doc_.ZipIndex < 0))
                {
                    // The search separator is hidden only when both the address and zip searches
                    // are hidden.
                    menuItemSeparatorSearch.Visibility = Visibility.Collapsed;
                }

                if (doc_.LoadIndex < 0)
                {
                    MenuItemEditLoad.Visibility = Visibility.Collapsed;
                }
                if (doc_.GeoLevelIndex < 0)
                {
                    MenuItemSelectPref.Visibility = Visibility.Collapsed;
                    MenuItemSelectCity.Visibility = Visibility.Collapsed;
                    MenuItemSelectStreet.Visibility = Visibility.Collapsed;
                    MenuItemSelectBlock.Visibility = Visibility.Collapsed;
                    MenuItemSelectHouse.Visibility = Visibility.Collapsed;
                }

                // ドキュメントの適正化
                for(int i = 0; i < doc_.ViewColumns.Count; i++)
                {
                    // Fills empty ViewColumns names from the headers. Entry 0 is the number
                    // column, so entry i takes Headers[i - 1]: an empty name at index 3 becomes
                    // the name of Headers[2]. Entry 0 is never filled here.
                    if(string.IsNullOrEmpty(doc_.ViewColumns[i].Name) && (i > 0))
                    {
                        doc_.ViewColumns[i].Name = doc_.Headers[i - 1].Name;
                    }
                }

                // 行数に基づく項目の有効無効設定
                MenuItemAddCalcRoute.IsEnabled = view.SelectedItems.Count > 0;
                // Items that act on a single record need exactly one selected row, and the rest
                // need at least one. With three rows selected, the area centre, circle centre,
                // name, address and zip items are disabled while the others stay enabled.
                MenuItemAddCalcAreaCenter.IsEnabled = view.SelectedItems.Count == 1;
                MenuItemAddCalcArea.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemAddCalcMatrixStart.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemAddCalcMatrixEnd.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemAddCalcCircleCenter.IsEnabled = view.SelectedItems.Count == 1;
                MenuItemAddCalcCircle.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemAddCalcOptPoint.IsEnabled = view.SelectedItems.Count > 0;
                // The copy submenu needs both a target document and at least one selected row.
                MenuItemCopy.IsEnabled = MenuItemCopy.IsEnabled && (view.SelectedItems.Count > 0);
                MenuItemSelectMarker.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemShowMapCenter.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemEditName.IsEnabled = view.SelectedItems.Count == 1;
                MenuItemEditAddress.IsEnabled = view.SelectedItems.Count == 1;
                MenuItemEditZip.IsEnabled = view.SelectedItems.Count == 1;
                MenuItemEditLoad.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemDeletePoint.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemSearchAddressBatch.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemSearchAddress.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemSearchZipBatch.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemSearchZip.IsEnabled = view.SelectedItems.Count > 0;
                // Selection and column-format items stay enabled even when nothing is selected.
                MenuItemSelect.IsEnabled = true;
                MenuItemSelectAll.IsEnabled = true;
                MenuItemClearSelection.IsEnabled = true;
                MenuItemEditColumn.IsEnabled = true;
                MenuItemEditIconStyle.IsEnabled = view.SelectedItems.Count > 0;
                MenuItemEditLabelStyle.IsEnabled = view.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// 計算ルート追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcRoute_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The grid is found through the menu: CommandParameter holds the ContextMenu, and
                // its PlacementTarget is the DataGrid it opened on. The other menu handlers below
                // use the same lookup.
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcRouteTarget(view);
            }
        }

        /// <summary>
        /// 計算エリア中心追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcAreaCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // This item is enabled only for exactly one selected row, so from the menu the
                // view model receives a grid with a single selection.
                viewModel_.AddCalcAreaCenter(view);
            }
        }

        /// <summary>
        /// 計算エリア追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcArea_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcAreaTarget(view);
            }
        }

        /// <summary>
        /// 計算行列始点追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcMatrixStart_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcMatrixStart(view);
            }
        }

        /// <summary>
        /// 計算行列終点追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcMatrixEnd_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcMatrixEnd(view);
            }
        }

        /// <summary>
        /// 計算円中心追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcCircleCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcCircleCenter(view);
            }
        }

        /// <summary>
        /// 計算円追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcCircle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcCircleTarget(view);
            }
        }

        /// <summary>
        /// 計算最適地点追加(メニュー)
        /// </summary>
        private void MenuItemAddCalcOptPoint_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.AddCalcOptPointTarget(view);
            }
        }

        /// <summary>
        /// 地点リストへコピー(メニュー)
        /// </summary>
        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // The target document comes from the item's Tag, set when the copy submenu was
                // built; this grid's selected rows are copied into it.
                var dstLocationDocument = (sender as MenuItem).Tag as LocationDocument;
                viewModel_.CopyRecords(dataGridRecord, dstLocationDocument);
            }
        }

        /// <summary>
        /// マーカー選択(メニュー)
        /// </summary>
        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // Mirrors the grid selection onto map objects by Id and redraws the map.
                this.SelectObjects();
            }
        }

        /// <summary>
        /// 地図中心に表示(メニュー)
        /// </summary>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.ShowMapCenter(view);
            }
        }

        /// <summary>
        /// アイコンスタイル編集(メニュー)
        /// </summary>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.EditIconStyle(view);
            }
        }

        /// <summary>
        /// ラベルスタイル編集(メニュー)
        /// </summary>
        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.EditLabelStyle(view);
            }
        }

        /// <summary>
        /// 地点情報の一括編集(名称編集)のイベント
        /// </summary>
        private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // Name, address and zip edits are enabled only for a single selected row. The grid
                // and the current document are passed together.
                viewModel_.EditName(view, doc_);
            }
        }

        /// <summary>
        /// 地点情報の一括編集(住所編集)のイベント
        /// </summary>
        private void MenuItemEditAddress_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.EditAddress(view, doc_);
            }
        }

        /// <summary>
        /// 地点情報の一括編集(郵便番号編集)のイベント
        /// </summary>
        private void MenuItemEditZip_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                viewModel_.EditZip(view, doc_);
            }
        }

        /// <summary>
        /// ペイロード(荷量)編集のイベント
        /// </summary>
        private void MenuItemEditLoad_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // Unlike the single-record edits, load editing is enabled for any non-empty
                // selection.
                viewModel_.EditLoad(view, doc_);
            }
        }

        /// <summary>
        /// 地点削除(メニュー)
        /// </summary>
        private void MenuItemDeletePoint_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // Same action as the Delete key handler, but applied to the grid the menu opened
                // on.
                viewModel_.DeletePoint(view, doc_);
            }
        }

        /// <summary>
        /// 住所検索(複数)(メニュー)
        /// </summary>
        private void MenuItemSearchAddressBatch_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // This count check repeats the menu's enablement rule, so a search runs only when
                // at least one row is selected.
                if (view.SelectedItems.Count > 0)
                {
                    this.SearchAddressBatch(view, SearchMode.Address);
                }
            }
        }

        /// <summary>
        /// 住所検索(メニュー)
        /// </summary>
        private void MenuItemSearchAddress_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                if (view.SelectedItems.Count > 0)
                {
                    this.SearchAddressDialog(view, SearchMode.Address);
                }
            }
        }

        /// <summary>
        /// 郵便番号検索(複数)(メニュー)
        /// </summary>
        private void MenuItemSearchZipBatch_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                if (view.SelectedItems.Count > 0)
                {
                    this.SearchAddressBatch(view, SearchMode.Zip);
                }
            }
        }

        /// <summary>
        /// 郵便番号検索(メニュー)
        /// </summary>
        private void MenuItemSearchZip_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                if (view.SelectedItems.Count > 0)
                {
                    this.SearchAddressDialog(view, SearchMode.Zip);
                }
            }
        }

        /// <summary>
        /// 緯度・経度無し地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectNoLonLat_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // Replaces the selection with every record that reports no longitude and latitude;
                // when there are none, the selection ends up empty.
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (!x.HasLonLat)
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 都道府県地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectPref_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // Selects records whose GeoLevel equals this level string exactly, checked in
                // document order rather than grid order. The neighbouring level handlers differ
                // only in the string they compare.
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "都道府県")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 市区町村地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectCity_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "市区町村")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 大字・丁目地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectStreet_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "大字・丁目")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 街区地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectBlock_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "街区")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 号地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectHouse_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "号")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 郵便番号地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectZip_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                // ContextMenuOpening neither hides nor disables this item, so it is offered even
                // when the document has no geocoding level column.
                view.UnselectAll();
                foreach (var x in doc_.Records)
                {
                    if (x.GeoLevel == "郵便番号")
                    {
                        view.SelectedItems.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// 全地点を選択(メニュー)
        /// </summary>
        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.SelectAll();
            }
        }

        /// <summary>
        /// 選択をクリア(メニュー)
        /// </summary>
        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = ((sender as MenuItem)?.CommandParameter as ContextMenu)?.PlacementTarget as DataGrid;
                view.UnselectAll();
            }
        }

        /// <summary>
        /// 形式を編集
        /// </summary>
        private void MenuItemEditColumnTarget_Click(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 列幅を複写
                ViewColumnData.SetColumnName(dataGridRecord, doc_.ViewColumns);
                // Together with SetColumnName just above, this writes the grid's current column
                // names and widths into ViewColumns, so the dialog starts from the layout as it is
                // on screen.
                ViewColumnData.SetColumnWidthToActualWidth(dataGridRecord, doc_.ViewColumns, false);

                // 形式選択ウィンドウ
                var columns = ViewColumnData.DeepCopyColumns(doc_.ViewColumns);
                // The dialog works on a deep copy, so cancelling leaves ViewColumns unchanged.
                var window = new ColumnSelectWindow(columns)
                {
                    Owner = viewModel_.Window,
                };
                // ShowDialog returns null or false for a dialog that was not confirmed, and
                // GetValueOrDefault turns both into false.
                if (window.ShowDialog().GetValueOrDefault())
                {
                    var list = window.ViewColumnList;
                    // The edited list is applied to the grid first. It is then copied into the
                    // document field by field at matching positions, so the document's entries
                    // keep their identity while taking the new Id, Index, Name, Width and Show
                    // values.
                    ViewColumnData.EditColumn(dataGridRecord, list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        doc_.ViewColumns[i].Id = list[i].Id;
                        doc_.ViewColumns[i].Index = list[i].Index;
                        doc_.ViewColumns[i].Name = list[i].Name;
                        doc_.ViewColumns[i].Width = list[i].Width;
                        doc_.ViewColumns[i].Show = list[i].Show;
                    }
                }
            }
        }
    }
}
