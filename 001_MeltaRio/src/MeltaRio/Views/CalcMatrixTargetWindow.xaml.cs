/*
 * Runs the window that edits two ordered lists of records, start points and end points, each shown
 * in its own DataGrid and held in the document taken from the shared main view model. The
 * constructor binds the window to that view model, gives the document a map layer and, if the
 * setting asks for it, one random colour for labels and polygons, then restores the saved window
 * bounds and column layouts. Loaded adds the map layer; Closed stores the bounds, sets
 * CalcMatrixMode to false, removes the layer and clears the document. Rows move within a grid or
 * between grids by a drag that is armed on mouse down over an already selected row, started on
 * mouse move and settled on drop as a move, append or insert. Every event handler runs inside a
 * MutexLockObject on Global.MutexProcessing, and most edits go to view-model methods that take the
 * target grid and the document.
 */
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeltaRio.Views {
    /// <summary>
    /// 目的地逆算
    /// </summary>
    internal partial class CalcMatrixTargetWindow : Window {

        /// <summary>
        /// ２点ドラッグ＆ドロップデータ
        /// </summary>
        private sealed class LocationDragData {
            /// <summary>
            /// ドラッグ元データビュー
            /// </summary>
            public DataGrid SourceView { get; set; } = null;

            /// <summary>
            /// ドラッグ元レコード
            /// </summary>
            public List<Models.Record> Records { get; } = new List<Models.Record>();
        }

        /// <summary>
        /// ビューモデル
        /// </summary>
        private readonly ViewModels.MainViewModel viewModel_ = null;

        /// <summary>
        /// ドキュメント
        /// </summary>
        private readonly Models.CalcMatrixTargetDocument doc_ = null;

        /// <summary>
        /// ２点ドラッグ＆ドロップデータ
        /// </summary>
        private LocationDragData dragData_ = null;

        /// <summary>
        /// ドラッグ開始位置（スクリーン座標系）
        /// </summary>
        private Point posDragStart_ = new Point();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalcMatrixTargetWindow() {
            // ウィンドウのアイコンを無くす
            WpfUtilities.HideWindowIcon(this);

            // 最大化・最小化ボタンを無効化する
            WpfUtilities.DisableMinMaxButton(this);

            // リソースをバインド
            InitializeComponent();

            // ビューモデルをバインド
            viewModel_ = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;
            // The view model must already be stored under the "MainViewModel" key of the
            // application properties before this window is built; the as-cast gives null
            // otherwise, and the next access to CalcMatrixTarget then throws a
            // NullReferenceException. InitializeComponent has to run before this point and before
            // UpdateUI, because UpdateUI and the column setup read the named grids and buttons
            // that it creates.
            this.DataContext = viewModel_;

            // ドキュメントオブジェクトを取得
            doc_ = viewModel_.CalcMatrixTarget;

            // 空間情報を設定
            doc_.Layer = new Models.Layer(viewModel_.Map, doc_);

            // ラベル色を変更する場合
            if (Global.Settings.ChangeLabelColor) {
                // 色コード
                string color = ColorUtility.GetRandomColorCode();

                // ラベルスタイル
                doc_.SetLabelStyle(color);

                // ポリゴンスタイル
                doc_.SetPolygonStyle(color);
            }

            // コマンドをバインド
            buttonCalc.Command = ViewModels.MainViewModel.CalcMatrixCommand;

            // UIを更新
            this.UpdateUI();

            // ウィンドウサイズを復元
            Utilities.RestoreWindowBounds(this, Global.Settings.RectCalcMatrixTargetWindow);

            // 始点行のカラム情報を設定する
            Models.ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcMatrixStartColumns, this.dataGridStart);

            // 終点行のカラム情報を設定する
            Models.ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcMatrixEndColumns, this.dataGridEnd);
        }

        /// <summary>
        /// 地図で選択された調査地点をビューで選択する
        /// </summary>
        /// <param name="records">選択された調査地点リスト</param>
        public void SelectViewItems(List<Models.Record> records) {
            // Splits the records picked on the map between the two grids so that each grid selects
            // only its own rows.
            var startRecords = new List<Models.Record>();
            var endRecords = new List<Models.Record>();

            foreach (var record in records) {
                // Matching is by Id, not by reference. A record whose Id is not among
                // doc_.StartRecords goes to the end list, even if the end grid does not hold it
                // either. Example: records with Ids A, B and C, where the start records hold only
                // B, give start [B] and end [A, C].
                if (doc_.StartRecords.Exists(x => x.Id == record.Id))
                    startRecords.Add(record);
                else
                    endRecords.Add(record);
            }

            // Sorting by Number makes the selection build up in ascending order.
            // DataGrid.SelectedItem returns the first item of the selection, so ScrollIntoView
            // below scrolls to the lowest Number. Example: Numbers 7, 3 and 5 become 3, 5, 7, and
            // the grid scrolls to row 3.
            startRecords.Sort((x, y) => x.Number.CompareTo(y.Number));
            endRecords.Sort((x, y) => x.Number.CompareTo(y.Number));

            // 始点
            if (startRecords.Count > 0) {
                // A grid is cleared and reselected only when it has at least one match; a grid
                // with no matches keeps its previous selection, and an empty input list changes
                // neither grid.
                dataGridStart.UnselectAll();

                foreach (var record in startRecords)
                    dataGridStart.SelectedItems.Add(record);

                // The refresh runs before ScrollIntoView so that the scroll works on the
                // regenerated rows.
                dataGridStart.Items.Refresh();
                dataGridStart.ScrollIntoView(dataGridStart.SelectedItem);
            }

            // 終点
            if (endRecords.Count > 0) {
                // Same steps as for the start grid: drop the old selection, add the matches in
                // Number order, refresh, then scroll to the first one.
                dataGridEnd.UnselectAll();

                foreach (var record in endRecords)
                    dataGridEnd.SelectedItems.Add(record);

                // The refresh comes before the scroll here too, so the grid scrolls among its
                // regenerated rows.
                dataGridEnd.Items.Refresh();
                dataGridEnd.ScrollIntoView(dataGridEnd.SelectedItem);
            }
        }

        /// <summary>
        /// DataGridビューを更新する
        /// </summary>
        public void UpdateDataGridView() {
            // Public so that callers that change the document's record lists can make both grids
            // re-read their items; it changes no selection.
            dataGridStart.Items.Refresh();
            dataGridEnd.Items.Refresh();
        }

        /// <summary>
        /// UIを更新する
        /// </summary>
        private void UpdateUI() {
            // 削除ボタンのEnable状態を更新する
            buttonDelete.IsEnabled = dataGridStart.IsKeyboardFocusWithin && dataGridStart.SelectedItems.Count > 0 ||
                                     dataGridEnd.IsKeyboardFocusWithin && dataGridEnd.SelectedItems.Count > 0;

            // 上移動ボタンのEnable状態を更新する
            buttonMoveUpStart.IsEnabled = dataGridStart.SelectedItems.Count > 0;

            // 下移動ボタンのEnable状態を更新する
            buttonMoveDownStart.IsEnabled = dataGridStart.SelectedItems.Count > 0;

            // 上移動ボタンのEnable状態を更新する
            buttonMoveUpEnd.IsEnabled = dataGridEnd.SelectedItems.Count > 0;

            // 下移動ボタンのEnable状態を更新する
            buttonMoveDownEnd.IsEnabled = dataGridEnd.SelectedItems.Count > 0;
        }

        /// <summary>
        /// 選択されているオブジェクトを背景地図上で選択する（始点）
        /// </summary>
        private void SelectStartObjects() {
            // The earlier map selection is cleared before the new one is made, so the map shows
            // only the rows selected in the start grid.
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);

            // Ids are collected as strings because that is the form SelectObjects takes, as an
            // array with its count.
            var objIds = new List<string>();

            foreach (Models.Record record in dataGridStart.SelectedItems) {
                // Rows with a null or empty Id have no map object to select and are skipped; if
                // every selected row lacks an Id, no selection is made.
                if (!string.IsNullOrEmpty(record.Id))
                    objIds.Add(record.Id);
            }

            // The count passed always equals the length of the array built from objIds.
            if (objIds.Count > 0)
                Global.ActMapIxtador.SelectObjects(viewModel_.Map, objIds.ToArray(), objIds.Count);

            // The map is redrawn even when nothing was selected, so the cleared selection still
            // shows on screen.
            viewModel_.DrawMap();
        }

        /// <summary>
        /// 選択されているオブジェクトを背景地図上で選択する（終点）
        /// </summary>
        private void SelectEndObjects() {
            // Mirrors SelectStartObjects for the end grid: clear the map selection, then select
            // the end rows.
            Global.ActMapIxtador.DeselectObjects(viewModel_.Map, null, 0);

            var objIds = new List<string>();

            // Only rows with a non-empty Id are collected, as in the start version.
            foreach (Models.Record record in dataGridEnd.SelectedItems) {
                if (!string.IsNullOrEmpty(record.Id))
                    objIds.Add(record.Id);
            }

            // SelectObjects is skipped when no selected row has an Id, so the map is left with
            // nothing selected.
            if (objIds.Count > 0)
                Global.ActMapIxtador.SelectObjects(viewModel_.Map, objIds.ToArray(), objIds.Count);

            // The redraw always runs, so the cleared or new selection appears on the map.
            viewModel_.DrawMap();
        }


        #region ウィンドウイベントハンドラ

        /// <summary>
        /// ウィンドウロードイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The layer is added on Loaded rather than in the constructor; Window_Closed
                // removes it again with RemoveCalcMatrixTargetLayer, so each opening of the window
                // adds one layer and each closing removes one.
                viewModel_.AddCalcMatrixTargetLayer();
            }
        }

        /// <summary>
        /// ウィンドウクローズ前イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // カラム幅を設定する（始点）
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridStart, Global.Settings.ShowCalcMatrixStartColumns, false);

                // カラム幅を設定する（終点）
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridEnd, Global.Settings.ShowCalcMatrixEndColumns, false);


                // 始点行のカラム情報を設定する
                Models.ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcMatrixStartColumns, dataGridStart);

                // 終点行のカラム情報を設定する
                Models.ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcMatrixEndColumns, dataGridEnd);
            }
        }

        /// <summary>
        /// ウィンドウクローズイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void Window_Closed(object sender, EventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 選択モードをデフォルトに戻す
                viewModel_.CalcMatrixMode = false;

                // ウィンドウの位置とサイズを記憶
                Global.Settings.RectCalcMatrixTargetWindow = new SerializeData.RectExp(this.Left, this.Top, this.ActualWidth, this.ActualHeight);

                // 目的地設定レイヤーを削除
                viewModel_.RemoveCalcMatrixTargetLayer();

                // ドキュメント内容をクリアす
                viewModel_.CalcMatrixTarget.Clear();
            }
        }

        #endregion // ウィンドウイベントハンドラ


        #region ボタンイベントハンドラ

        /// <summary>
        /// 削除ボタンイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 始点行を削除する
                if (dataGridStart.IsKeyboardFocusWithin) {
                    // The grid that holds keyboard focus picks which list loses rows. This is the
                    // same test UpdateUI uses to enable the button, and if neither grid has focus
                    // the click does nothing.
                    viewModel_.DeletePoint(dataGridStart, doc_);
                    // The map is redrawn after the delete so that the removed points leave the map
                    // as well.
                    viewModel_.DrawMap();
                }

                // 終点行を削除する
                else if (dataGridEnd.IsKeyboardFocusWithin) {
                    // The end grid is checked only when the start grid lacks focus, so one click
                    // never deletes from both lists.
                    viewModel_.DeletePoint(dataGridEnd, doc_);
                    // The map is redrawn here too, so the end points removed from the document
                    // disappear from the map.
                    viewModel_.DrawMap();
                }
            }
        }

        #endregion // ボタンイベントハンドラ


        #region DataGridViewイベントハンドラ

        /// <summary>
        /// DataGridViewColumnHeader PreviewMouseDown イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
            }
        }

        #endregion // DataGridViewイベントハンドラ


        #region DataGrid（始点）イベントハンドラ

        /// <summary>
        /// PreviewKeyDown イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_PreviewKeyDown(object sender, KeyEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The Delete key is caught in the preview phase and marked handled, so the
                // DataGrid's own Delete handling does not also run on the same key press.
                if (e.Key == Key.Delete) {
                    viewModel_.DeletePoint(dataGridStart, doc_);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// MouseDoubleClick イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The record comes from the DataContext of the element under the double-click, so
                // it is the row that was clicked, not the grid's current selection. It is null
                // when that element's DataContext is not a Record.
                var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;

                // The map is centred on the clicked record, then column widths are saved, because
                // the second click of a double-click is the moment chosen to store widths the user
                // may have just changed.
                viewModel_.ShowMapCenter(record);

                // カラム幅を設定する（マウスの２クリック目が来たので、カラム幅を設定する）
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridStart, Global.Settings.ShowCalcMatrixStartColumns, true);
            }
        }

        /// <summary>
        /// PreviewMouseLeftButtonDown イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStartRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // This handler is attached to each row, so the sender is the DataGridRow under the
                // mouse.
                var row = sender as DataGridRow;

                // DataGrid内をクリックして別ウィンドウ（LocationSelectWindow）の
                // DataGridの行にマウスカーソルを移動させてから、マウスボタンを
                // 離すと、行がコピーされるバグが確認されたので、以下の対応を行う。
                // https://stackoverflow.com/questions/1954622/prevent-datagrid-row-selection-when-starting-a-drag-and-drop-operation

                // 行の状態を判定する
                if (!row.IsSelected)
                    return;

                // ドラッグデータを設定する
                var data = new LocationDragData() {
                    SourceView = dataGridStart
                };

                // 選択されている行をListに設定する
                if (row.IsSelected) {
                    // Every selected row of the start grid goes into the drag, not only the row
                    // that was clicked, so several rows can be dragged at once.
                    foreach (Models.Record record in dataGridStart.SelectedItems) {
                        data.Records.Add(record);
                    }

                    // 調査地点書類番号で昇順（ソートキー：Number）
                    data.Records.Sort((x, y) => x.Number.CompareTo(y.Number));
                }

                // 情報を保存する
                dragData_ = data;
                // The start position is kept in screen coordinates so that MouseMove can compare
                // it with later cursor positions taken the same way.
                posDragStart_ = PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// MouseMove イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_MouseMove(object sender, MouseEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 情報を判定する
                if (dragData_ == null)
                    return;

                // ボタンの状態を判定する
                if (e.LeftButton != MouseButtonState.Pressed) {
                    // The button was released before the drag threshold was reached, so the armed
                    // drag is dropped and a later move will not start one.
                    dragData_ = null;
                    return;
                }

                // ドラッグ＆ドロップが開始されたかどうかを判定する
                var posCursor = PointToScreen(e.GetPosition(this));

                // Until WpfUtilities.IsDragStarted returns true for the stored start point and the
                // current screen point, the drag stays armed and nothing else happens.
                if (!WpfUtilities.IsDragStarted(posDragStart_, posCursor))
                    return;


                #region DataGrid のラウンド取りのバグ対応（当たり判定を全部行にする対応）

                // 選択されている行をD&D用データに追加する
                foreach (Models.Record selectedRecord in dataGridStart.SelectedItems) {
                    // Rows selected after the drag was armed are added, with no duplicates by
                    // reference. Example: armed with [A, B] and now selected A, B, C gives [A, B,
                    // C]; C is appended and the list is not sorted again.
                    if (!dragData_.Records.Exists(x => ReferenceEquals(selectedRecord, x)))
                        dragData_.Records.Add(selectedRecord);
                }

                // D&D用データの行を選択し直す
                if (dragData_.Records.Count > 0) {
                    // All dragged records are selected again, so the grid shows every row that is
                    // being dragged even if the mouse-down changed the selection.
                    foreach (var record in dragData_.Records)
                        dataGridStart.SelectedItems.Add(record);
                }

                #endregion


                // ドラッグ＆ドロップをシミュレートする
                var drag = new DataObject("DraggedLocation", dragData_);
                // DragDrop.DoDragDrop blocks until the drop ends or is cancelled; the data format
                // name "DraggedLocation" must match the one tested in the DragEnter, DragOver and
                // Drop handlers of both grids.
                DragDrop.DoDragDrop(dataGridStart, drag, DragDropEffects.Copy | DragDropEffects.Move);
                // The armed drag is cleared after the drag ends, whatever its result, so the next
                // mouse move does not start another drag.
                dragData_ = null;
            }
        }

        /// <summary>
        /// PreviewMouseLeftButtonUp イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Releasing the left button ends any armed drag that never passed the threshold,
                // so a plain click leaves no drag data behind.
                dragData_ = null;
            }
        }

        /// <summary>
        /// DragEnter イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_DragEnter(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 始点のドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // The payload is the same LocationDragData object that the source grid made,
                    // so SourceView can be compared by reference with this grid.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;

                    // A drag from this same grid means reordering; a drag from the end grid means
                    // copying its records into the start list.
                    if (data.SourceView == dataGridStart) {
                        // Reordering is allowed only while over a row, whose DataContext is a
                        // Record; over a blank area or a header the effect is None, so the cursor
                        // shows that no drop is possible.
                        e.Effects = (e.OriginalSource as FrameworkElement).DataContext is Models.Record ? DragDropEffects.Move : DragDropEffects.None;
                    }
                    else {
                        // Records from the other grid can be copied anywhere on this grid; over a
                        // blank area the drop appends them.
                        e.Effects = DragDropEffects.Copy;
                    }

                    // Marking the event handled keeps the DataGrid's default handling from
                    // replacing the effect set here.
                    e.Handled = true;
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // Map markers are accepted only in the default or marker-select operation; in
                    // other modes the event is left unhandled and the effect is not set here.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // Marker drops always copy, because the markers stay where they came from.
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }

                else {
                    // Any other data format is refused, so only locations and markers can be
                    // dropped on this grid.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// DragOver イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_DragOver(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 始点のドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // DragOver repeats the DragEnter rules because it fires again as the cursor
                    // crosses rows, and the Move or None choice depends on the element now under
                    // the cursor.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;

                    // A source grid equal to this grid means a reorder within the start list.
                    if (data.SourceView == dataGridStart) {
                        // Moving within the grid is allowed only while over a row; a blank area
                        // gives None.
                        e.Effects = (e.OriginalSource as FrameworkElement).DataContext is Models.Record ? DragDropEffects.Move : DragDropEffects.None;
                    }
                    else {
                        // Records from the end grid can be copied anywhere on this grid.
                        e.Effects = DragDropEffects.Copy;
                    }

                    // The effect is marked handled so the grid does not change it.
                    e.Handled = true;
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // Markers are accepted only in the default or marker-select operation, as in
                    // DragEnter.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // Marker drops copy.
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }

                else {
                    // Other formats are refused.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Drop イベントハンドラ（DataGrid index:1）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_Drop(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 始点へのドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // The dropped payload, read back in the same format that MouseMove stored.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;
                    // The row under the drop point; this is null when the drop lands on a blank
                    // area.
                    var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;
                    // IndexOf returns -1 when record is null or not in the grid, and that -1
                    // selects the append branches below.
                    var index = dataGridStart.Items.IndexOf(record);

                    // Within the same grid the selected rows move to the target row. Because
                    // DragOver allows Move only over a row, the index here is normally a real row
                    // index.
                    if (data.SourceView == dataGridStart) {
                        // Move gets the grid, the document and the target row index.
                        viewModel_.Move(dataGridStart, doc_, index);
                    }
                    else {
                        // From the other grid: a drop on blank space appends the records, and a
                        // drop on a row inserts them there. Example: a drop on the third row gives
                        // index 2 and calls InsertCalcMatrixStart(2, records).
                        if (index < 0)
                            viewModel_.AddCalcMatrixStart(data.Records);
                        else
                            viewModel_.InsertCalcMatrixStart(index, data.Records);
                    }

                    // The drop is marked handled so that the grid does not process it again.
                    e.Handled = true;
                    // Forces commands such as the calc button's command to ask CanExecute again,
                    // since the lists they depend on have just changed.
                    CommandManager.InvalidateRequerySuggested();
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // The same operation-mode check as in DragEnter, so a marker drop in another
                    // mode does nothing.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // The pattern match skips the drop when the payload is not a
                        // MarkerDragData.
                        if (e.Data.GetData("DraggedMarker") is MarkerDragData data) {
                            // The event is marked handled before the records are added.
                            e.Handled = true;

                            // The drop target row works as for locations: null when the drop lands
                            // on blank space.
                            var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;
                            // An index of -1, when no row is under the drop point, makes the
                            // markers' records append rather than insert.
                            var index = dataGridStart.Items.IndexOf(record);

                            // Records carried by the markers are appended on blank space or
                            // inserted at the target row, as with a drag from the other grid.
                            if (index < 0)
                                viewModel_.AddCalcMatrixStart(data.Records);
                            else
                                viewModel_.InsertCalcMatrixStart(index, data.Records);

                            // Commands re-check CanExecute now that the start list has changed.
                            CommandManager.InvalidateRequerySuggested();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SelectionChanged イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The delete and move buttons depend on the selection count, so they are
                // re-evaluated on every selection change.
                this.UpdateUI();
            }
        }

        /// <summary>
        /// GotFocus イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_GotFocus(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The delete button also depends on which grid holds keyboard focus, so gaining
                // focus re-evaluates it.
                this.UpdateUI();
            }
        }

        #endregion // DataGrid（始点）イベントハンドラ


        #region DataGrid（終点）イベントハンドラ

        /// <summary>
        /// PreviewKeyDown イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_PreviewKeyDown(object sender, KeyEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Delete in the end grid is handled in the preview phase and marked handled, so
                // the DataGrid does not also act on the key.
                if (e.Key == Key.Delete) {
                    // DeletePoint gets the end grid and the document.
                    viewModel_.DeletePoint(dataGridEnd, doc_);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// MouseDoubleClick イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The record comes from the element under the double-click and is null if that
                // element's DataContext is not a Record.
                var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;

                // The map is centred on the clicked record; the column widths of the end grid are
                // saved next.
                viewModel_.ShowMapCenter(record);

                // カラム幅を設定する（マウスの２クリック目が来たので、カラム幅を設定する）
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridEnd, Global.Settings.ShowCalcMatrixEndColumns, true);
            }
        }

        /// <summary>
        /// PreviewMouseLeftButtonDown イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEndRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // This handler is attached to each row, so the sender is the row that was pressed.
                var row = sender as DataGridRow;

                // DataGrid内をクリックして別ウィンドウ（LocationSelectWindow）の
                // DataGridの行にマウスカーソルを移動させてから、マウスボタンを
                // 離すと、行がコピーされるバグが確認されたので、以下の対応を行う。
                // https://stackoverflow.com/questions/1954622/prevent-datagrid-row-selection-when-starting-a-drag-and-drop-operation

                // 行の状態を判定する
                if (!row.IsSelected)
                    return;

                // ドラッグデータを設定する
                var data = new LocationDragData() {
                    SourceView = dataGridEnd
                };

                // 選択されている行をListに設定する
                if (row.IsSelected) {
                    // All selected end rows go into the drag, not only the pressed row.
                    foreach (Models.Record record in dataGridEnd.SelectedItems) {
                        data.Records.Add(record);
                    }

                    // 調査地点書類番号で昇順（ソートキー：Number）
                    data.Records.Sort((x, y) => x.Number.CompareTo(y.Number));
                }

                // 情報を保存する
                dragData_ = data;
                // The screen position is stored so MouseMove can measure the distance against it.
                posDragStart_ = PointToScreen(e.GetPosition(this));
            }
        }

        /// <summary>
        /// MouseMove イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_MouseMove(object sender, MouseEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 情報を判定する
                if (dragData_ == null)
                    return;

                // ボタンの状態を判定する
                if (e.LeftButton != MouseButtonState.Pressed) {
                    // The button is up, so the armed drag is dropped.
                    dragData_ = null;
                    return;
                }

                // ドラッグ＆ドロップが開始されたかどうかを判定する
                var posCursor = PointToScreen(e.GetPosition(this));

                // The drag does not start until IsDragStarted returns true for the start point and
                // the current point.
                if (!WpfUtilities.IsDragStarted(posDragStart_, posCursor))
                    return;


                #region DataGrid のラウンド取りのバグ対応（当たり判定を全部行にする対応）

                // 選択されている行をD&D用データに追加する
                foreach (Models.Record selectedRecord in dataGridEnd.SelectedItems) {
                    // Rows selected since the drag was armed are appended, with no duplicate by
                    // reference and no new sort.
                    if (!dragData_.Records.Exists(x => ReferenceEquals(selectedRecord, x)))
                        dragData_.Records.Add(selectedRecord);
                }

                // D&D用データの行を選択し直す
                if (dragData_.Records.Count > 0) {
                    // All dragged records are selected again so that the grid shows the full drag
                    // set.
                    foreach (var record in dragData_.Records)
                        dataGridEnd.SelectedItems.Add(record);
                }

                #endregion


                // ドラッグ＆ドロップをシミュレートする
                var drag = new DataObject("DraggedLocation", dragData_);
                // DoDragDrop blocks until the drop ends; the "DraggedLocation" format ties this
                // drag to the drop handlers of both grids.
                DragDrop.DoDragDrop(dataGridEnd, drag, DragDropEffects.Copy | DragDropEffects.Move);
                // The armed drag is cleared once the drag ends.
                dragData_ = null;
            }
        }

        /// <summary>
        /// PreviewMouseLeftButtonUp イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Releasing the button in the end grid ends any armed drag that never started.
                dragData_ = null;
            }
        }

        /// <summary>
        /// DragEnter イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_DragEnter(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 終点のドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // The payload's SourceView tells a reorder in this grid from a copy from the
                    // start grid.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;

                    // A source grid equal to this grid means a reorder within the end list.
                    if (data.SourceView == dataGridEnd) {
                        // Reordering is allowed only over a row; blank space gives None.
                        e.Effects = (e.OriginalSource as FrameworkElement).DataContext is Models.Record ? DragDropEffects.Move : DragDropEffects.None;
                    }
                    else {
                        // Records from the start grid are copied, anywhere on this grid.
                        e.Effects = DragDropEffects.Copy;
                    }

                    // The effect is marked handled so the grid keeps it.
                    e.Handled = true;
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // Markers are accepted only in the default or marker-select operation.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // Marker drops copy.
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }

                else {
                    // All other formats are refused.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// DragOver イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_DragOver(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 終点のドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // DragOver repeats the DragEnter rules because the row under the cursor
                    // changes as it moves.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;

                    // The same source grid means a reorder within the end list.
                    if (data.SourceView == dataGridEnd) {
                        // Move is allowed over a row, None over blank space.
                        e.Effects = (e.OriginalSource as FrameworkElement).DataContext is Models.Record ? DragDropEffects.Move : DragDropEffects.None;
                    }
                    else {
                        // Records from the start grid are copied anywhere.
                        e.Effects = DragDropEffects.Copy;
                    }

                    // The effect is marked handled.
                    e.Handled = true;
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // The operation-mode check for markers, as in DragEnter.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // Marker drops copy.
                        e.Effects = DragDropEffects.Copy;
                        e.Handled = true;
                    }
                }

                else {
                    // Other formats are refused.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Drop イベントハンドラ（DataGrid index:2）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_Drop(object sender, DragEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 終点へのドラッグ＆ドロップを処理する
                if (e.Data.GetDataPresent("DraggedLocation")) {
                    // The location payload stored by either grid's MouseMove.
                    var data = e.Data.GetData("DraggedLocation") as LocationDragData;
                    // The row under the drop point, or null over blank space.
                    var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;
                    // An index of -1 means there is no row under the drop point.
                    var index = dataGridEnd.Items.IndexOf(record);

                    // A drop from this grid reorders the end list to the target row.
                    if (data.SourceView == dataGridEnd) {
                        // Move gets the end grid, the document and the target row index.
                        viewModel_.Move(dataGridEnd, doc_, index);
                    }
                    else {
                        // From the start grid: append on blank space, insert at the row otherwise.
                        // Example: a drop on the first row gives index 0, so the records go in
                        // before it.
                        if (index < 0)
                            viewModel_.AddCalcMatrixEnd(data.Records);
                        else
                            viewModel_.InsertCalcMatrixEnd(index, data.Records);
                    }

                    // The drop is marked handled.
                    e.Handled = true;
                    // Commands re-check CanExecute after the end list changes.
                    CommandManager.InvalidateRequerySuggested();
                }

                // マーカのドラッグ＆ドロップを処理する
                else if (e.Data.GetDataPresent("DraggedMarker")) {
                    // Marker drops count only in the default or marker-select operation.
                    if (viewModel_.OperationDefault || viewModel_.OperationSelectMarker) {
                        // Payloads of another type are ignored.
                        if (e.Data.GetData("DraggedMarker") is MarkerDragData data) {
                            // The event is marked handled before the list is changed.
                            e.Handled = true;

                            // The target row of the marker drop; null over blank space.
                            var record = (e.OriginalSource as FrameworkElement).DataContext as Models.Record;
                            // The -1 from IndexOf selects the append branch.
                            var index = dataGridEnd.Items.IndexOf(record);

                            // The markers' records are appended or inserted as with a location
                            // drop from the other grid.
                            if (index < 0)
                                viewModel_.AddCalcMatrixEnd(data.Records);
                            else
                                viewModel_.InsertCalcMatrixEnd(index, data.Records);

                            // Commands re-check CanExecute after the end list changes.
                            CommandManager.InvalidateRequerySuggested();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SelectionChanged イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The buttons of the end grid follow its selection count, so they are updated on
                // every change.
                this.UpdateUI();
            }
        }

        /// <summary>
        /// GotFocus イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_GotFocus(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Focus decides which grid the delete button acts on, so the UI is refreshed when
                // the end grid gains it.
                this.UpdateUI();
            }
        }

        #endregion // DataGrid（終点）イベントハンドラ


        #region DataGrid（始点）ContextMenu イベントハンドラ

        /// <summary>
        /// ContextMenuOpening イベントハンドラ（始点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridStart_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The sender is the grid whose context menu is opening, so the counts below are
                // read from that grid.
                var dataGrid = sender as DataGrid;

                // カラム名が未設定の場合の対応
                for (var i = 0; i < Global.Settings.ShowCalcMatrixStartColumns.Count; i++) {
                    // An empty column name at position i takes the name of doc_.Headers[i - 1];
                    // position 0 is never filled. Example: an empty name at column 3 gets
                    // Headers[2].Name. The code relies on Headers having an entry at i - 1
                    // whenever that name is empty.
                    if (string.IsNullOrEmpty(Global.Settings.ShowCalcMatrixStartColumns[i].Name)) {
                        if (i > 0) {
                            Global.Settings.ShowCalcMatrixStartColumns[i].Name = doc_.Headers[i - 1].Name;
                        }
                    }
                }


                // 項目名を編集するの有効／無効を判定する
                MenuItemStartEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;

                // 調査地点コードをクリアするの有効／無効を判定する
                MenuItemStartClearNodeCode.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 調査地点を削除するの有効／無効を判定する
                MenuItemStartDeletePoint.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 背景地図上で要素を選択するの有効／無効を判定する
                MenuItemStartSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 地図の中心に表示するの有効／無効を判定する
                MenuItemStartShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // アイコンスタイルを編集するの有効／無効を判定する
                MenuItemStartEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // ラベルスタイルを編集するの有効／無効を判定する
                MenuItemStartEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        #endregion // DataGrid（始点）ContextMenu イベントハンドラ


        #region DataGrid（終点）ContextMenu イベントハンドラ

        /// <summary>
        /// ContextMenuOpening イベントハンドラ（終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void DataGridEnd_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // The sender is the end grid whose menu is opening.
                var dataGrid = sender as DataGrid;

                // カラム名が未設定の場合の対応
                for (var i = 0; i < Global.Settings.ShowCalcMatrixEndColumns.Count; i++) {
                    // The same name fill as for the start grid, read from the same doc_.Headers
                    // with a shift of one; column 0 is left unnamed.
                    if (string.IsNullOrEmpty(Global.Settings.ShowCalcMatrixEndColumns[i].Name)) {
                        if (i > 0) {
                            Global.Settings.ShowCalcMatrixEndColumns[i].Name = doc_.Headers[i - 1].Name;
                        }
                    }
                }


                // 項目名を編集するの有効／無効を判定する
                MenuItemEndEditName.IsEnabled = dataGrid.SelectedItems.Count == 1;

                // 調査地点コードをクリアするの有効／無効を判定する
                MenuItemEndClearNodeCode.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 調査地点を削除するの有効／無効を判定する
                MenuItemEndDeletePoint.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 背景地図上で要素を選択するの有効／無効を判定する
                MenuItemEndSelectMarker.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 地図の中心に表示するの有効／無効を判定する
                MenuItemEndShowMapCenter.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 上へ移動するの有効／無効を判定する
                MenuItemEndMoveUpItem.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // 下へ移動するの有効／無効を判定する
                MenuItemEndMoveDownItem.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // アイコンスタイルを編集するの有効／無効を判定する
                MenuItemEndEditIconStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;

                // ラベルスタイルを編集するの有効／無効を判定する
                MenuItemEndEditLabelStyle.IsEnabled = dataGrid.SelectedItems.Count > 0;
            }
        }

        #endregion // DataGrid（終点）ContextMenu イベントハンドラ


        #region ContextMenu（始点＆終点）イベントハンドラ

        /// <summary>
        /// MenuItemEditName イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemEditName_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartEditName) {
                    // Only the start menu item is checked by reference; any other sender is
                    // treated as the end grid's item.
                    viewModel_.EditName(dataGridStart, doc_);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any sender that is not the start item edits the name in the end grid.
                    viewModel_.EditName(dataGridEnd, doc_);
                }
            }
        }

        /// <summary>
        /// MenuItemClearNodeCode イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemClearNodeCode_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartClearNodeCode) {
                    // Node codes are cleared for the rows selected in the start grid.
                    viewModel_.ClearNodeCode(dataGridStart, doc_);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender clears node codes in the end grid.
                    viewModel_.ClearNodeCode(dataGridEnd, doc_);
                }
            }
        }

        /// <summary>
        /// MenuItemDeletePoint イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemDeletePoint_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartDeletePoint) {
                    // The menu delete does not check focus, unlike the delete button; the menu
                    // item alone picks the grid.
                    viewModel_.DeletePoint(dataGridStart, doc_);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender deletes from the end grid.
                    viewModel_.DeletePoint(dataGridEnd, doc_);
                }
            }
        }

        /// <summary>
        /// MenuItemSelectMarker イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartSelectMarker) {
                    // The rows selected in the start grid become the map selection, and the map is
                    // redrawn.
                    SelectStartObjects();
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender selects the end grid's rows on the map.
                    SelectEndObjects();
                }
            }
        }

        /// <summary>
        /// MenuItemShowMapCenter イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartShowMapCenter) {
                    // This overload takes the grid itself rather than one record, unlike the
                    // double-click handlers.
                    viewModel_.ShowMapCenter(dataGridStart);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender centres the map using the end grid.
                    viewModel_.ShowMapCenter(dataGridEnd);
                }
            }
        }

        /// <summary>
        /// MenuItemEditIconStyle イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartEditIconStyle) {
                    // Icon styles are edited for the start grid's selection; this call takes no
                    // document.
                    viewModel_.EditIconStyle(dataGridStart);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender edits icon styles for the end grid.
                    viewModel_.EditIconStyle(dataGridEnd);
                }
            }
        }

        /// <summary>
        /// MenuItemEditLabelStyle イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartEditLabelStyle) {
                    // Label styles are edited for the start grid's selection.
                    viewModel_.EditLabelStyle(dataGridStart);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender edits label styles for the end grid.
                    viewModel_.EditLabelStyle(dataGridEnd);
                }
            }
        }

        /// <summary>
        /// MenuItemMoveUpItem イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemMoveUpItem_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartMoveUpItem) {
                    // The same MoveUp as the start grid's up button, reached from the menu.
                    viewModel_.MoveUp(dataGridStart, doc_);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender moves rows up in the end grid.
                    viewModel_.MoveUp(dataGridEnd, doc_);
                }
            }
        }

        /// <summary>
        /// MenuItemMoveDownItem イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemMoveDownItem_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // 呼び出し側の情報を判定する（始点）
                if ((sender as MenuItem) == MenuItemStartMoveDownItem) {
                    // The same MoveDown as the start grid's down button.
                    viewModel_.MoveDown(dataGridStart, doc_);
                }

                // 呼び出し側の情報を判定する（終点）
                else {
                    // Any other sender moves rows down in the end grid.
                    viewModel_.MoveDown(dataGridEnd, doc_);
                }
            }
        }

        /// <summary>
        /// MenuItemSelectAll イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // リソースのデータを取得する
                var item = sender as MenuItem;
                // The menu item's CommandParameter must hold its ContextMenu, whose
                // PlacementTarget is the grid it opened on; this lets one handler serve both
                // grids.
                var menu = item.CommandParameter as ContextMenu;
                var dataGrid = menu.PlacementTarget as DataGrid;

                // Selecting all rows raises SelectionChanged, which updates the buttons through
                // UpdateUI.
                dataGrid.SelectAll();
            }
        }

        /// <summary>
        /// MenuItemClearSelection イベントハンドラ（始点＆終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // リソースのデータを取得する
                var item = sender as MenuItem;
                // The grid is found in the same way, from the ContextMenu passed as
                // CommandParameter.
                var menu = item.CommandParameter as ContextMenu;
                var dataGrid = menu.PlacementTarget as DataGrid;

                // Clearing the selection also raises SelectionChanged, so the move and delete
                // buttons become disabled.
                dataGrid.UnselectAll();
            }
        }

        /// <summary>
        /// MenuItemEditColumn イベントハンドラ（始点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemStartEditColumn_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // カラム名を設定する
                Models.ViewColumnData.SetColumnName(this.dataGridStart, Global.Settings.ShowCalcMatrixStartColumns);


                // カラム幅を設定する
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridStart, Global.Settings.ShowCalcMatrixStartColumns, false);


                // 表示項目選択ウィンドウを開く
                var dlg = new ColumnSelectWindow(
                    Models.ViewColumnData.DeepCopyColumns(Global.Settings.ShowCalcMatrixStartColumns)) {
                    Owner = viewModel_.Window  // ウィンドウのオーナーを登録する
                };

                // ユーザに表示項目を編集してもらう
                if (!dlg.ShowDialog().GetValueOrDefault())
                    return;

                // ユーザが編集したカラム情報を取得する
                var columns = dlg.ViewColumnList;

                // ユーザが決めたカラムで DataGridView を構築する
                Models.ViewColumnData.EditColumn(this.dataGridStart, columns);

                // 編集ウィンドウの内容を保存する
                Global.Settings.ShowCalcMatrixStartColumns = columns;
            }
        }

        /// <summary>
        /// MenuItemEditColumn イベントハンドラ（終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MenuItemEndEditColumn_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // カラム名を設定する
                Models.ViewColumnData.SetColumnName(this.dataGridEnd, Global.Settings.ShowCalcMatrixEndColumns);


                // カラム幅を設定する
                Models.ViewColumnData.SetColumnWidthToActualWidth(dataGridEnd, Global.Settings.ShowCalcMatrixEndColumns, false);


                // 表示項目選択ウィンドウを開く
                var dlg = new ColumnSelectWindow(
                    Models.ViewColumnData.DeepCopyColumns(Global.Settings.ShowCalcMatrixEndColumns)) {
                    Owner = viewModel_.Window  // ウィンドウのオーナーを登録する
                };

                // ユーザに表示項目を編集してもらう
                if (!dlg.ShowDialog().GetValueOrDefault())
                    return;

                // ユーザが編集したカラム情報を取得する
                var columns = dlg.ViewColumnList;

                // ユーザが決めたカラムで DataGridView を構築する
                Models.ViewColumnData.EditColumn(this.dataGridEnd, columns);

                // 編集ウィンドウの内容を保存する
                Global.Settings.ShowCalcMatrixEndColumns = columns;
            }
        }

        #endregion // ContextMenu（始点＆終点）イベントハンドラ


        #region ButtonMove（始点＆終点）イベントハンドラ

        /// <summary>
        /// Click イベントハンドラ（始点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ButtonMoveUpStart_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Moves the start grid's selected rows up one place in the document's order.
                viewModel_.MoveUp(dataGridStart, doc_);
            }
        }

        /// <summary>
        /// Click イベントハンドラ（始点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ButtonMoveDownStart_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Moves the start grid's selected rows down one place.
                viewModel_.MoveDown(dataGridStart, doc_);
            }
        }

        /// <summary>
        /// Click イベントハンドラ（終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ButtonMoveUpEnd_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Moves the end grid's selected rows up one place.
                viewModel_.MoveUp(dataGridEnd, doc_);
            }
        }

        /// <summary>
        /// Click イベントハンドラ（終点）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ButtonMoveDownEnd_Click(object sender, RoutedEventArgs e) {
            // カレントプロセスの開始
            using (new ACT.Utilities.MutexLockObject(Global.MutexProcessing)) {
                // Moves the end grid's selected rows down one place; UpdateUI enables this button
                // only while the end grid has a selection.
                viewModel_.MoveDown(dataGridEnd, doc_);
            }
        }

        #endregion
    }
}
