/*
 * Shows a CalcOptPointDocument in two DataGrids: dataGridCenter for center records and
 * dataGridTarget for target records. It links both grids to the map and to the MainViewModel.
 * UserControl_DataContextChanged is the entry point: it saves the outgoing document's selections,
 * target scroll offset and sort column, then stores the new document in doc_ and restores that
 * document's saved state. The drag handlers of both grids share dragData_ and posDragStart_ to
 * start a "DraggedLocation" drag of the selected rows. The context menus set item visibility from
 * the view model's mode flags and enablement from the selection count, and menu clicks pick a grid
 * by comparing the sender with the center menu's items before calling MainViewModel. Every event
 * handler runs inside a MutexLockObject over Global.MutexProcessing.
 */
using MeltaRio.Models;
using MeltaRio.Properties;
using MeltaRio.ViewModels;
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace MeltaRio.Views
{
	/// <summary>
	/// CalcOptPointResultView.xaml の相互作用ロジック
	/// </summary>
	public partial class CalcOptPointResultView : UserControl, IDocumentView
	{
		/// <summary> メインビューモデルオブジェクト </summary>
		private readonly MainViewModel viewModel_;

		/// <summary> ドキュメントオブジェクト </summary>
		private CalcOptPointDocument doc_;

		/// <summary> ドラッグデータオブジェクト </summary>
		private LocationDragData dragData_;
		/// <summary> ドラッグ開始位置 </summary>
		private Point posDragStart_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CalcOptPointResultView()
		{
			InitializeComponent();

			// The shared MainViewModel is read from the application property bag under the key
			// "MainViewModel". The as-cast leaves viewModel_ null if the entry is absent or of
			// another type, and nearly every handler below dereferences it.
			this.viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
		}

		/// <summary>
		/// 選択アイテムを設定
		/// </summary>
		/// <param name="records">レコードリスト</param>
		public void SelectViewItems(List<Record> records)
		{
			// Each incoming record goes to the center list if doc_.CenterRecords holds a record
			// with the same Id, and to the target list otherwise. For example, records with Ids A
			// and B, where only B is a center Id, give center [B] and target [A]. doc_ is set only
			// by UserControl_DataContextChanged, so that must have run first.
			var centerRecords = new List<Record>();
			var targetRecords = new List<Record>();
			foreach (var record in records) {
				if (this.doc_.CenterRecords.Exists(x => (x.Id == record.Id))) {
					centerRecords.Add(record);
				}
				else {
					targetRecords.Add(record);
				}
			}
			// Sorting by Number makes the first item added to each grid the one with the lowest
			// Number. ScrollIntoView(SelectedItem) below then brings that row into view.
			centerRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
			targetRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

			// A grid's selection is replaced only when it has at least one match. A list made only
			// of target records therefore leaves the center grid's current selection as it was.
			if (centerRecords.Count > 0) {
				this.dataGridCenter.UnselectAll();
				foreach (var record in centerRecords) {
					this.dataGridCenter.SelectedItems.Add(record);
				}
				this.dataGridCenter.Items.Refresh();
				this.dataGridCenter.ScrollIntoView(this.dataGridCenter.SelectedItem);
			}
			if (targetRecords.Count > 0) {
				this.dataGridTarget.UnselectAll();
				foreach (var record in targetRecords) {
					this.dataGridTarget.SelectedItems.Add(record);
				}
				this.dataGridTarget.Items.Refresh();
				this.dataGridTarget.ScrollIntoView(this.dataGridTarget.SelectedItem);
			}
		}

		/// <summary>
		/// データグリッドの表示を更新
		/// </summary>
		public void UpdateDataGridView()
		{
			// Only re-reads the bound views so that changed record values are redrawn. Selection
			// and scroll position are not touched.
			this.dataGridCenter.Items.Refresh();
			this.dataGridTarget.Items.Refresh();
		}

		/// <summary>
		/// センターデータグリッドで選択したオブジェクトをマルチ選択
		/// </summary>
		private void SelectCenterObjects()
		{
			// Clears the whole map selection first (null array, count 0), then selects only the
			// Ids of the selected rows. DrawMap runs even when no Id was collected, so an empty
			// grid selection just clears the map selection.
			Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);
			var objs = new List<string>();
			foreach (Record record in this.dataGridCenter.SelectedItems) {
				// Rows whose Id is null or empty are left out. For example, selected Ids "a", ""
				// and "c" give the array ["a", "c"] with a count of 2.
				if (string.IsNullOrEmpty(record.Id)) {
					continue;
				}
				objs.Add(record.Id);
			}
			if (objs.Count > 0) {
				Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, objs.ToArray(), objs.Count);
			}
			this.viewModel_.DrawMap();
		}

		/// <summary>
		/// ターゲットデータグリッドで選択したオブジェクトをマルチ選択
		/// </summary>
		private void SelectTargetObjects()
		{
			// Does the same as SelectCenterObjects, but reads the selection from the target grid.
			Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);
			var objs = new List<string>();
			foreach (Record record in this.dataGridTarget.SelectedItems) {
				if (string.IsNullOrEmpty(record.Id)) {
					continue;
				}
				objs.Add(record.Id);
			}
			if (objs.Count > 0) {
				Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, objs.ToArray(), objs.Count);
			}
			this.viewModel_.DrawMap();
		}

		/// <summary>
		/// ユーザーコントロールのDataContext変更イベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The order inside the lock matters. When this runs, the grids still show the outgoing
			// document's rows, selection and scroll position, so the old document's state must be
			// copied out before anything is rebound to the new DataContext.
			using (new MutexLockObject(Global.MutexProcessing)) {

				// 古いドキュメントの情報を退避
				if (e.OldValue != null) {
					// Column widths are written back into the global column settings here, so the
					// layout the user sized is kept when another document is shown.
					var oldDoc = ((e.OldValue) as CalcOptPointDocument);

					// 表示項目の幅を列幅の実際の幅に更新
					ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowOptPointColumns, false);
					ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, false);

					// 選択アイテムを保存
					oldDoc.SelectedTargetRecords.Clear();
					foreach (var record in this.dataGridTarget.SelectedItems) {
						oldDoc.SelectedTargetRecords.Add((Record)record);
					}
					oldDoc.SelectedTargetRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
					oldDoc.SelectedCenterRecords.Clear();
					foreach (var record in this.dataGridCenter.SelectedItems) {
						oldDoc.SelectedCenterRecords.Add((Record)record);
					}
					oldDoc.SelectedCenterRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

					// 表示を保存
					oldDoc.ScrollOffset1 = WpfUtilities.GetScrollOffset(this.dataGridTarget);
					var sortedColumn = this.dataGridTarget.Columns.Find(x => x.SortDirection != null);
					oldDoc.TargetSortDescription = new SortDescription {
						Direction = sortedColumn?.SortDirection ?? default(ListSortDirection),
						PropertyName = sortedColumn?.SortMemberPath
					};
				}

				// Returns when the new DataContext is not a CalcOptPointDocument or is the
				// document already shown. In both cases the outgoing state has already been saved
				// above.
				var doc = this.DataContext as CalcOptPointDocument;
				if (doc == null || doc == doc_) {
					return;
				}
				doc_ = doc;

				// ノート
				var s = new StringBuilder();
				// Builds the note text. The fixed label comes first, and then, when Param exists,
				// the calculation kind and the load-product type, each preceded by "、". For
				// example, CalcKind 1 and TonKmType 0 give "最適拠点立地計算、時間最短、荷量×距離". Any CalcKind or
				// TonKmType value other than 1 selects the distance variant.
				s.Append("最適拠点立地計算");
				if (doc_.Param != null) {
					s.Append("、");
					s.Append((doc_.Param.CalcKind == 1) ? "時間最短" : "距離最短");
					s.Append("、");
					s.Append((doc_.Param.TonKmType == 1) ? "荷量×時間" : "荷量×距離");
					if (doc_.NwInfo != null) {
						// The transport text depends on a route map mode derived from a Road built
						// over NwInfo, so it is appended only when NwInfo exists.
						var mapMode = Service.GetRouteMapMode(new Road(doc_.NwInfo));
						Service.AppendTransport(s, doc_.Param.Transport, mapMode);
					}
				}
				this.textBoxNote.Text = s.ToString();

				// ネットワーク情報
				if (doc_.NwInfo != null) {
					// When NwInfo is null, the network info box is not cleared and keeps the text
					// of the previously shown document.
					this.textBoxNwInfo.Text = doc_.NwInfo.Note;
				}

				// 表示設定
				ViewColumnData.UpdateViewColumns(Global.Settings.ShowOptPointColumns, this.dataGridTarget);
				ViewColumnData.UpdateViewColumns(Global.Settings.ShowCenterColumns, this.dataGridCenter);

				// アイテムソース
				this.dataGridTarget.ItemsSource = CollectionViewSource.GetDefaultView(doc_.TargetRecords);

				// 選択アイテム
				if (doc_.SelectedTargetRecords.Count > 0) {
					// Saved selections are restored by adding the stored Record objects back to
					// each grid's SelectedItems.
					foreach (var record in doc_.SelectedTargetRecords) {
						this.dataGridTarget.SelectedItems.Add(record);
					}
				}
				if (doc_.SelectedCenterRecords.Count > 0) {
					foreach (var record in doc_.SelectedCenterRecords) {
						this.dataGridCenter.SelectedItems.Add(record);
					}
				}

				// 表示
				if (doc_.ScrollOffset1 != null) {
					// The scroll is deferred to Render priority because the new ItemsSource above
					// is not yet laid out. Scrolling at once would act on a grid with no extent.
					this.Dispatcher.BeginInvoke(
						System.Windows.Threading.DispatcherPriority.Render,
						new Action(() => {
							// The lambda reads doc_ when the dispatcher runs it, not when it is
							// queued, so it scrolls to the offset of whatever document is current
							// at that moment.
							WpfUtilities.SetScrollOffset(this.dataGridTarget, doc_.ScrollOffset1);
						}));
				}
				else if (doc_.SelectedTargetRecords.Count > 0) {
					// Without a stored offset, the first saved target selection is scrolled into
					// view instead. That entry has the lowest Number because of the sort done when
					// the state was saved. This call is also deferred to Render priority.
					this.Dispatcher.BeginInvoke(
						System.Windows.Threading.DispatcherPriority.Render,
						new Action(() => {
							this.dataGridTarget.ScrollIntoView(doc_.SelectedTargetRecords[0]);
						}));
				}

				// Restores only the sort arrow: it sets SortDirection on the first column whose
				// SortMemberPath equals the saved PropertyName. Setting SortDirection on a
				// DataGridColumn changes the header indicator but does not sort the view.
				SortDescription sortDesc = doc_.TargetSortDescription;
				if (!string.IsNullOrEmpty(sortDesc.PropertyName)) {
					for (int i = 0; i < this.dataGridTarget.Columns.Count; i++) {
						if (sortDesc.PropertyName == this.dataGridTarget.Columns[i].SortMemberPath) {
							this.dataGridTarget.Columns[i].SortDirection = sortDesc.Direction;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// ヘッダーのPreviewMouseDownイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
			}
		}

		/// <summary>
		/// 拠点テーブルのMouseDoubleClickイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The Record comes from the DataContext of the element actually clicked. When that
				// DataContext is not a Record, null is passed to ShowMapCenter. The column widths
				// are then written back to the settings with the flag set to true.
				var record = (e.OriginalSource as FrameworkElement).DataContext as Record;
				this.viewModel_.ShowMapCenter(record);
				// 表示項目の幅を列幅の実際の幅に更新
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, true);
			}
		}

		/// <summary>
		/// 拠点テーブル行のPreviewMouseLeftButtonDownイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenterRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// A drag is armed only when the press lands on a row that is already selected. A
				// snapshot of the center grid's selection is taken in the preview phase, together
				// with the start point in screen coordinates.
				var row = sender as DataGridRow;
				if (!row.IsSelected) {
					return;
				}
				var dragData = new LocationDragData();
				if (row.IsSelected) {
					dragData.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridCenter));
				}
				dragData_ = dragData;
				// Screen coordinates are used because DataGridCenter_MouseMove converts its
				// positions the same way before passing both points to IsDragStarted.
				posDragStart_ = this.PointToScreen(e.GetPosition(this));
			}
		}

		/// <summary>
		/// 拠点テーブルのMouseMoveイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenter_MouseMove(object sender, MouseEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Does nothing unless a drag was armed. A move with the left button up disarms it,
				// and small moves are ignored until IsDragStarted reports that the pointer has
				// moved far enough.
				if (dragData_ == null) {
					return;
				}
				if (e.LeftButton != MouseButtonState.Pressed) {
					dragData_ = null;
					return;
				}
				var posDrag = this.PointToScreen(e.GetPosition(this));
				if (!WpfUtilities.IsDragStarted(posDragStart_, posDrag)) {
					return;
				}
				var update = false;
				// Selected rows missing from the snapshot are added by reference, and update
				// records that the selection grew. The snapshot rows are then put back into
				// SelectedItems, so rows that the press itself deselected are selected again
				// before the drag starts.
				foreach (Record selectedRecord in this.dataGridCenter.SelectedItems) {
					if (!dragData_.Records.Exists(x => (selectedRecord == x))) {
						dragData_.Records.Add(selectedRecord);
						update = true;
					}
				}
				if (dragData_.Records.Count > 0) {
					foreach (var record in dragData_.Records) {
						this.dataGridCenter.SelectedItems.Add(record);
					}
				}

				// When the selection grew, the snapshot is replaced with the grid's full current
				// selection, so the dragged data matches what is highlighted.
				if (update) {
					dragData_.Records.Clear();
					dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridCenter));
				}
				// DoDragDrop blocks until the drop finishes or is cancelled, and the mutex lock
				// stays held for that whole time. dragData_ is cleared afterwards so the next move
				// does not start a second drag.
				var dataObject = new DataObject("DraggedLocation", dragData_);
				System.Windows.DragDrop.DoDragDrop(this.dataGridCenter, dataObject, DragDropEffects.Copy);

				dragData_ = null;
			}
		}

		/// <summary>
		/// 拠点テーブルのPreviewMouseLeftButtonUpイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenter_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Releasing the left button disarms a drag that never passed the IsDragStarted
				// distance.
				dragData_ = null;
			}
		}

		/// <summary>
		/// 拠点テーブルのSelectionChangedイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenter_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
			}
		}

		#region Target

		/// <summary>
		/// ターゲットのMouseDoubleClickイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Same as the center double-click, but the widths are written to the target column
				// settings.
				var record = (e.OriginalSource as FrameworkElement).DataContext as Record;
				this.viewModel_.ShowMapCenter(record);
				// 表示項目の幅を列幅の実際の幅に更新
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowOptPointColumns, true);
			}
		}

		/// <summary>
		/// ターゲット行のPreviewMouseLeftButtonDownイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTargetRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Same arming rule as the center grid, using the target grid's selection.
				// dragData_ and posDragStart_ are shared with the center grid's drag handlers.
				var row = sender as DataGridRow;
				if (!row.IsSelected) {
					return;
				}
				var dragData = new LocationDragData();
				if (row.IsSelected) {
					dragData.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridTarget));
				}
				dragData_ = dragData;
				var point = this.PointToScreen(e.GetPosition(this));
				posDragStart_ = point;
			}
		}

		/// <summary>
		/// ターゲットのMouseMoveイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_MouseMove(object sender, MouseEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Same drag sequence as DataGridCenter_MouseMove, working on dataGridTarget.
				if (dragData_ == null) {
					return;
				}
				if (e.LeftButton != MouseButtonState.Pressed) {
					dragData_ = null;
					return;
				}
				var posDrag = this.PointToScreen(e.GetPosition(this));
				if (!WpfUtilities.IsDragStarted(posDragStart_, posDrag)) {
					return;
				}
				var update = false;
				foreach (Record selectedRecord in this.dataGridTarget.SelectedItems) {
					if (!dragData_.Records.Exists(x => (selectedRecord == x))) {
						dragData_.Records.Add(selectedRecord);
						update = true;
					}
				}
				if (dragData_.Records.Count > 0) {
					foreach (var record in dragData_.Records) {
						this.dataGridTarget.SelectedItems.Add(record);
					}
				}

				if (update) {
					dragData_.Records.Clear();
					dragData_.Records.AddRange(WpfUtilities.GetSelectedItems<Record>(this.dataGridTarget));
				}
				var dataObject = new DataObject("DraggedLocation", dragData_);
				System.Windows.DragDrop.DoDragDrop(this.dataGridTarget, dataObject, DragDropEffects.Copy);

				dragData_ = null;
			}
		}

		/// <summary>
		/// ターゲットのPreviewMouseLeftButtonUpイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				dragData_ = null;
			}
		}

		/// <summary>
		/// ターゲットのSelectionChangedイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
			}
		}

		/// <summary>
		/// ターゲットのSortingイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_Sorting(object sender, DataGridSortingEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The column's sort path is split into a member type and an index. Columns whose
				// index equals doc_.LoadIndex, LonIndex or LatIndex sort numerically, and all
				// other columns, including a negative index, use the default comparison. For
				// example, with LoadIndex 3, a path that yields index 3 sorts as a number.
				var (memberType, memberIndex) = WpfUtilities.SplitPropertyPath(e.Column.SortMemberPath);
				var sortType = WpfUtilities.DataGridSortType.Default;
				if (memberIndex >= 0) {
					if (memberIndex == doc_.LoadIndex || memberIndex == doc_.LonIndex || memberIndex == doc_.LatIndex) {
						sortType = WpfUtilities.DataGridSortType.Number;
					}
				}
				// SortingDataGrid receives doc_ and the property name "TargetRecords", which
				// identify the collection to sort.
				WpfUtilities.SortingDataGrid<CalcOptPointDocument, Record>(this.dataGridTarget, e, doc_, nameof(doc_.TargetRecords), sortType);
			}
		}

		#endregion

		/// <summary>
		/// 拠点テーブルのContextMenuOpeningイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridCenter_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The calculation items are collapsed on every opening and made visible again only
				// for the modes the view model currently has switched on.
				var dataGrid = sender as DataGrid;

				WpfUtilities.ShowAllMenuItem(this.ContextMenuViewCenter);
				// 計算ルート
				this.MenuItemCenterAddCalcRoute.Visibility = Visibility.Collapsed;
				// 計算エリア
				this.MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Collapsed;
				this.MenuItemCenterAddCalcArea.Visibility = Visibility.Collapsed;
				// 計算配分
				this.MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Collapsed;
				this.MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
				// 計算円
				this.MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Collapsed;
				this.MenuItemCenterAddCalcCircle.Visibility = Visibility.Collapsed;
				// 計算周辺施設
				this.MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Collapsed;
				if (viewModel_.CalcRouteMode) {
					// 計算ルート
					this.MenuItemCenterAddCalcRoute.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcAreaMode) {
					// 計算エリア
					this.MenuItemCenterAddCalcAreaCenter.Visibility = Visibility.Visible;
					this.MenuItemCenterAddCalcArea.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcMatrixMode) {
					// 計算配分
					this.MenuItemCenterAddCalcMatrixStart.Visibility = Visibility.Visible;
					this.MenuItemCenterAddCalcMatrixEnd.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcCircleMode) {
					// 計算円
					this.MenuItemCenterAddCalcCircleCenter.Visibility = Visibility.Visible;
					this.MenuItemCenterAddCalcCircle.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcOptPointMode) {
					// 計算周辺施設
					this.MenuItemCenterAddCalcOptPoint.Visibility = Visibility.Visible;
				}

				// The copy submenu is rebuilt on each opening with one item per eligible document.
				// This view's own document and all route, area, circle and opt-point calculation
				// documents are skipped. Each item's Tag holds its document for
				// MenuItemCopy_Click. For example, documents [this view's, "X", a
				// CalcAreaDocument] yield a single item "X".
				this.MenuItemCenterCopy.Items.Clear();
				foreach (var document in this.viewModel_.DocumentManager.Documents) {
					if ((document == this.DataContext)
						|| document is CalcRouteDocument
						|| document is CalcAreaDocument
						|| document is CalcCircleDocument
						|| document is CalcOptPointDocument) {
						continue;
					}
					var item = new MenuItem() {
						Header = document.Name,
						Tag = document,
						IsEnabled = true,
					};
					item.Click += MenuItemCopy_Click;
					this.MenuItemCenterCopy.Items.Add(item);
				}
				this.MenuItemCenterCopy.IsEnabled = (this.MenuItemCenterCopy.Items.Count > 0);

				// Name editing is hidden when the document has no name column, which the code
				// expresses as a negative NameIndex.
				if (doc_.NameIndex < 0) {
					// 名称設定不可
					this.MenuItemCenterEditName.Visibility = Visibility.Collapsed;
				}
				// Fills blank column names in the settings from
				// CalcOptPointDocument.CenterHeaders, shifted by one: setting i takes header i-1,
				// and index 0 is never filled. For example, a blank entry at i = 2 receives
				// CenterHeaders[1].Name.
				for (int i = 0; i < Global.Settings.ShowCenterColumns.Count; i++) {
					if (string.IsNullOrEmpty(Global.Settings.ShowCenterColumns[i].Name) && (i > 0)) {
						Global.Settings.ShowCenterColumns[i].Name = CalcOptPointDocument.CenterHeaders[i - 1].Name;
					}
				}

				// 計算ルート
				this.MenuItemCenterAddCalcRoute.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算エリア
				this.MenuItemCenterAddCalcAreaCenter.IsEnabled = (dataGrid.SelectedItems.Count == 1);
				// On this menu, the area-center and circle-center items require exactly one
				// selected row. The other calculation items accept one or more.
				this.MenuItemCenterAddCalcArea.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算配分
				this.MenuItemCenterAddCalcMatrixStart.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemCenterAddCalcMatrixEnd.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算円
				this.MenuItemCenterAddCalcCircleCenter.IsEnabled = (dataGrid.SelectedItems.Count == 1);
				this.MenuItemCenterAddCalcCircle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算周辺施設
				this.MenuItemCenterAddCalcOptPoint.IsEnabled = (dataGrid.SelectedItems.Count > 0);

				// Copy stays enabled only when there is at least one target document and at least
				// one selected row.
				this.MenuItemCenterCopy.IsEnabled = this.MenuItemCenterCopy.IsEnabled && (dataGrid.SelectedItems.Count > 0);
				this.MenuItemCenterSelectMarker.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemCenterShowMapCenter.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// Name editing requires exactly one selected row.
				this.MenuItemCenterEditName.IsEnabled = (dataGrid.SelectedItems.Count == 1);
				this.MenuItemCenterSelectAll.IsEnabled = true;
				this.MenuItemCenterClearSelection.IsEnabled = true;
				this.MenuItemCenterEditColumn.IsEnabled = true;
				this.MenuItemCenterEditIconStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemCenterEditLabelStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
			}
		}

		#region Target

		/// <summary>
		/// ターゲットのContextMenuOpeningイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void DataGridTarget_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var dataGrid = sender as DataGrid;

				// Builds the same menu as the center grid, with the target's menu items and column
				// settings.
				WpfUtilities.ShowAllMenuItem(this.ContextMenuViewTarget);
				// 計算ルート
				this.MenuItemTargetAddCalcRoute.Visibility = Visibility.Collapsed;
				// 計算エリア
				this.MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Collapsed;
				this.MenuItemTargetAddCalcArea.Visibility = Visibility.Collapsed;
				// 計算配分
				this.MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Collapsed;
				this.MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Collapsed;
				// 計算円
				this.MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Collapsed;
				this.MenuItemTargetAddCalcCircle.Visibility = Visibility.Collapsed;
				// 計算周辺施設
				this.MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Collapsed;
				if (viewModel_.CalcRouteMode) {
					// 計算ルート
					this.MenuItemTargetAddCalcRoute.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcAreaMode) {
					// 計算エリア
					this.MenuItemTargetAddCalcAreaCenter.Visibility = Visibility.Visible;
					this.MenuItemTargetAddCalcArea.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcMatrixMode) {
					// 計算配分
					this.MenuItemTargetAddCalcMatrixStart.Visibility = Visibility.Visible;
					this.MenuItemTargetAddCalcMatrixEnd.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcCircleMode) {
					// 計算円
					this.MenuItemTargetAddCalcCircleCenter.Visibility = Visibility.Visible;
					this.MenuItemTargetAddCalcCircle.Visibility = Visibility.Visible;
				}
				if (viewModel_.CalcOptPointMode) {
					// 計算周辺施設
					this.MenuItemTargetAddCalcOptPoint.Visibility = Visibility.Visible;
				}

				this.MenuItemTargetCopy.Items.Clear();
				foreach (var document in this.viewModel_.DocumentManager.Documents) {
					if ((document == this.DataContext)
						|| document is CalcRouteDocument
						|| document is CalcAreaDocument
						|| document is CalcCircleDocument
						|| document is CalcOptPointDocument) {
						continue;
					}
					var item = new MenuItem() {
						Header = document.Name,
						Tag = document,
						IsEnabled = true,
					};
					item.Click += MenuItemCopy_Click;
					this.MenuItemTargetCopy.Items.Add(item);
				}
				this.MenuItemTargetCopy.IsEnabled = (this.MenuItemTargetCopy.Items.Count > 0);

				if (doc_.NameIndex < 0) {
					// 名称設定不可
					this.MenuItemTargetEditName.Visibility = Visibility.Collapsed;
				}
				for (int i = 0; i < Global.Settings.ShowOptPointColumns.Count; i++) {
					if (string.IsNullOrEmpty(Global.Settings.ShowOptPointColumns[i].Name) && (i > 0)) {
						// The blank names are taken from the shown document's Headers, again
						// shifted by one, so setting i takes doc_.Headers[i-1].
						Global.Settings.ShowOptPointColumns[i].Name = doc_.Headers[i - 1].Name;
					}
				}

				// 計算ルート
				this.MenuItemTargetAddCalcRoute.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算エリア
				this.MenuItemTargetAddCalcAreaCenter.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// On the target menu, every calculation item, including area center and circle
				// center, is enabled for one or more selected rows.
				this.MenuItemTargetAddCalcArea.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算配分
				this.MenuItemTargetAddCalcMatrixStart.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetAddCalcMatrixEnd.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算円
				this.MenuItemTargetAddCalcCircleCenter.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetAddCalcCircle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				// 計算周辺施設
				this.MenuItemTargetAddCalcOptPoint.IsEnabled = (dataGrid.SelectedItems.Count > 0);

				this.MenuItemTargetCopy.IsEnabled = this.MenuItemTargetCopy.IsEnabled && (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetSelectMarker.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetShowMapCenter.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetEditName.IsEnabled = (dataGrid.SelectedItems.Count == 1);
				this.MenuItemTargetSelectAll.IsEnabled = true;
				this.MenuItemTargetClearSelection.IsEnabled = true;
				this.MenuItemTargetEditColumn.IsEnabled = true;
				this.MenuItemTargetEditIconStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
				this.MenuItemTargetEditLabelStyle.IsEnabled = (dataGrid.SelectedItems.Count > 0);
			}
		}

		#endregion

		/// <summary>
		/// メニュー「ルートを計算」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcRoute_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				// One handler serves both menus. Only the center menu's item selects
				// dataGridCenter, and any other sender is treated as the target menu. The whole
				// grid is passed on, not a list of records.
				if (sender as MenuItem == this.MenuItemCenterAddCalcRoute) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcRouteTarget(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「エリアを作成」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcAreaCenter_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcAreaCenter) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcAreaCenter(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「エリアを計算」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcArea_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcArea) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcAreaTarget(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「配分施設を探索」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcMatrixStart_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcMatrixStart) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcMatrixStart(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「配分配送計画を作成」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcMatrixEnd_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcMatrixEnd) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcMatrixEnd(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「円中心を作成」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcCircleCenter_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcCircleCenter) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcCircleCenter(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「円を計算」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcCircle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcCircle) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcCircleTarget(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「周辺施設を探索」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemAddCalcOptPoint_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterAddCalcOptPoint) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.AddCalcOptPointTarget(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「コピー」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The sender is one of the generated copy items. Its Parent menu decides the
				// source grid, and its Tag holds the destination document, which becomes null if
				// it is not a LocationDocument.
				var dataGridCopy = sender as MenuItem;

				DataGrid dataGrid;
				if ((dataGridCopy.Parent as MenuItem) == MenuItemCenterCopy) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}

				var doc = dataGridCopy.Tag as LocationDocument;

				viewModel_.CopyRecords(dataGrid, doc);
			}
		}

		/// <summary>
		/// メニュー「マーカーを選択」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The selected rows of the chosen grid become the map selection.
				if (sender as MenuItem == MenuItemCenterSelectMarker) {
					// 拠点
					this.SelectCenterObjects();
				}
				else {
					// ターゲット
					this.SelectTargetObjects();
				}
			}
		}

		/// <summary>
		/// メニュー「地図の中心に表示」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterShowMapCenter) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.ShowMapCenter(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「アイコンを変更」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterEditIconStyle) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.EditIconStyle(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「ラベルを編集」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterEditLabelStyle) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				viewModel_.EditLabelStyle(dataGrid);
			}
		}

		/// <summary>
		/// メニュー「名称を設定」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterEditName) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				// The current document is passed along with the grid to the name edit.
				viewModel_.EditName(dataGrid, doc_);
			}
		}

		/// <summary>
		/// メニュー「すべて選択」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterSelectAll) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				// SelectAll and UnselectAll act on the grid directly, which raises its
				// SelectionChanged event.
				dataGrid.SelectAll();
			}
		}

		/// <summary>
		/// メニュー「選択解除」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				DataGrid dataGrid;
				if (sender as MenuItem == this.MenuItemCenterClearSelection) {
					dataGrid = this.dataGridCenter;
				}
				else {
					dataGrid = this.dataGridTarget;
				}
				dataGrid.UnselectAll();
			}
		}

		/// <summary>
		/// 拠点テーブルのメニュー「列の表示設定」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemEditColumnCenter_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {

				// 表示項目の列の名前を更新
				ViewColumnData.SetColumnName(this.dataGridCenter, Global.Settings.ShowCenterColumns);
				// 表示項目の幅を列幅の実際の幅に更新
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridCenter, Global.Settings.ShowCenterColumns, false);

				// 編集コピーした表示項目を生成
				var columns = ViewColumnData.DeepCopyColumns(Global.Settings.ShowCenterColumns);

				// The dialog edits a deep copy made after the settings' names and widths were
				// refreshed from the grid. A cancelled dialog therefore leaves the settings list
				// itself unchanged.
				var dlg = new ColumnSelectWindow(columns) {
					Owner = viewModel_.Window
				};
				var dlgRet = dlg.ShowDialog();
				// ShowDialog returns a nullable bool, and only true applies the changes. False and
				// null both return here.
				if (dlgRet != true) {
					return;
				}

				// 表示項目を編集
				var columns2 = dlg.ViewColumnList;
				// The edited list is applied to the grid first and then replaces the global center
				// column settings, so the grid and the settings end up describing the same
				// columns.
				ViewColumnData.EditColumn(this.dataGridCenter, columns2);

				// 表示項目を更新
				Global.Settings.ShowCenterColumns = columns2;
			}
		}

		/// <summary>
		/// ターゲットテーブルのメニュー「列の表示設定」クリックイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発行者</param>
		/// <param name="e">イベント引数</param>
		private void MenuItemEditColumnTarget_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {

				// 表示項目の列の名前を更新
				ViewColumnData.SetColumnName(this.dataGridTarget, Global.Settings.ShowOptPointColumns);
				// 表示項目の幅を列幅の実際の幅に更新
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowOptPointColumns, false);

				// 編集コピーした表示項目を生成
				var columns = ViewColumnData.DeepCopyColumns(Global.Settings.ShowOptPointColumns);

				// Same edit flow as the center table, using the target grid and the opt-point
				// column settings.
				var dlg = new ColumnSelectWindow(columns) {
					Owner = viewModel_.Window
				};
				var dlgRet = dlg.ShowDialog();
				if (dlgRet != true) {
					return;
				}

				// 表示項目を編集
				var columns2 = dlg.ViewColumnList;
				// On OK, the target grid is rebuilt from the edited list, and the list then
				// becomes the new ShowOptPointColumns setting.
				ViewColumnData.EditColumn(this.dataGridTarget, columns2);

				// 表示項目を更新
				Global.Settings.ShowOptPointColumns = columns2;
			}
		}
	}
}
