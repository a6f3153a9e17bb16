/*
 * Shows the records of the main view model's CalcOptPointTarget document in a DataGrid. Users can
 * delete, reorder, rename and restyle them, select their map markers, and add records by dropping
 * locations dragged from another grid or dragged markers. The constructor takes the shared
 * MainViewModel from the application properties, gives the document a map layer, and restores the
 * saved window bounds and columns. Loaded adds that layer to the map; Closed removes it, clears
 * the document and switches CalcOptPointMode off. Every event handler runs inside a
 * MutexLockObject on Global.MutexProcessing, and drag state is kept in dragData_ and posDragStart_
 * between the press, move and release handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Views
{
	/// <summary>
	/// CalcOptPointTargetWindow.xaml の相互作用ロジック
	/// </summary>
	internal partial class CalcOptPointTargetWindow : Window
	{
		/// <summary>
		/// メインビューモデル
		/// </summary>
		private readonly MainViewModel viewModel_;

		// 経済的な地方中継拠点の配置対象
		private readonly CalcOptPointTargetDocument doc_;

		/// <summary>
		/// ビューのドラッグ移動用データ
		/// </summary>
		private LocationDragData dragData_;
		/// <summary>
		/// ドラッグ開始時のマウス位置
		/// </summary>
		private Point posDragStart_;

		/// <summary>
		/// コンストラクター
		/// </summary>
		public CalcOptPointTargetWindow()
		{
			WpfUtilities.HideWindowIcon(this);
			WpfUtilities.DisableMinMaxButton(this);

			this.InitializeComponent();

			// ビューモデルを取得する
			this.viewModel_ = Application.Current.Properties["MainViewModel"] as MainViewModel;
			// XAML bindings in this window resolve against the shared main view model, not against
			// the document.
			this.DataContext = this.viewModel_;

			// doc_ is the view model's own CalcOptPointTarget object, so the Clear in
			// Window_Closed empties the same data this grid shows.
			this.doc_ = this.viewModel_.CalcOptPointTarget;
			// The layer is only built here; Window_Loaded adds it to the map and Window_Closed
			// removes it.
			this.doc_.Layer = new Layer(this.viewModel_.Map, doc_);

			// One random color code is used for both labels and polygons, so this document's
			// features share a color when the setting is on.
			if (Global.Settings.ChangeLabelColor)
			{
				var colorCode = ColorUtility.GetRandomColorCode();
				this.doc_.SetLabelStyle(colorCode);
				this.doc_.SetPolygonStyle(colorCode);
			}

			// The calc button is bound to the static command on MainViewModel rather than to a
			// handler in this window.
			this.buttonCalc.Command = MainViewModel.CalcOptPointCommand;

			// Sets the Delete and move buttons from the grid's selection count as it stands at
			// construction.
			this.UpdateUI();

			Utilities.RestoreWindowBounds(this, Global.Settings.RectCalcOptPointTargetWindow);

			// Applies the saved column layout; Window_Closing writes the widths back into the same
			// settings list.
			ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcOptPointTargetColumns, this.dataGridTarget);
		}

		/// <summary>
		/// 対象一覧で指定された項目を選択状態にして表示する
		/// </summary>
		/// <param name="records">表示する項目</param>
		public void SelectViewItems(List<Record> records)
		{
			// Sorts the caller's list in place, so the caller sees the new order. Because the
			// lowest Number is added first, SelectedItem, which is the first item of the
			// selection, is the row scrolled into view.
			records.Sort((x, y) => x.Number.CompareTo(y.Number));
			this.dataGridTarget.UnselectAll();
			foreach (var record in records)
			{
				this.dataGridTarget.SelectedItems.Add(record);
			}
			this.dataGridTarget.Items.Refresh();
			// An empty list leaves no selection, so no scrolling happens.
			if (this.dataGridTarget.SelectedItem != null)
			{
				this.dataGridTarget.ScrollIntoView(this.dataGridTarget.SelectedItem);
			}
		}

		/// <summary>
		/// ビューのデータを更新する
		/// </summary>
		public void UpdateDataGridView()
		{
			this.dataGridTarget.Items.Refresh();
		}

		/// <summary>
		/// コントロールの状態を更新する
		/// </summary>
		private void UpdateUI()
		{
			// All three buttons use one rule: enabled when at least one row is selected. Besides
			// the constructor, this runs on every SelectionChanged.
			this.buttonDelete.IsEnabled = this.dataGridTarget.SelectedItems.Count > 0;
			this.buttonMoveUp.IsEnabled = this.dataGridTarget.SelectedItems.Count > 0;
			this.buttonMoveDown.IsEnabled = this.dataGridTarget.SelectedItems.Count > 0;
		}

		/// <summary>
		/// マーカーを選択状態にして表示する
		/// </summary>
		private void SelectObjects()
		{
			// Clears any earlier map selection first, so only markers of the rows now selected end
			// up selected.
			Global.ActMapIxtador.DeselectObjects(this.viewModel_.Map, null, 0);
			var ids = new List<string>();
			foreach (Record drillPoint in this.dataGridTarget.SelectedItems)
			{
				if (!string.IsNullOrEmpty(drillPoint.Id))
				{
					ids.Add(drillPoint.Id);
				}
			}
			// Rows with a null or empty Id have no marker and are skipped; if none remain, nothing
			// is selected, but the map is still redrawn to show the cleared selection.
			if (ids.Count > 0)
			{
				Global.ActMapIxtador.SelectObjects(this.viewModel_.Map, ids.ToArray(), ids.Count);
			}

			this.viewModel_.DrawMap();
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Pairs with RemoveCalcOptPointTargetLayer in Window_Closed; the layer itself was
				// attached to doc_ in the constructor.
				this.viewModel_.AddCalcOptPointTargetLayer();
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// カラム幅をリストに設定する
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcOptPointTargetColumns, false);
				ViewColumnData.UpdateViewColumns(Global.Settings.ShowCalcOptPointTargetColumns, this.dataGridTarget);
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Steps run in this order: leave the mode, save the bounds, remove the layer, then
				// clear the shared document.
				this.viewModel_.CalcOptPointMode = false;

				// ウィンドウの位置と大きさを保存する
				Global.Settings.RectCalcOptPointTargetWindow = new SerializeData.RectExp(this.Left, this.Top, this.ActualWidth, this.ActualHeight);

				this.viewModel_.RemoveCalcOptPointTargetLayer();

				// 保有している経済的な地方中継拠点の配置対象を消去する
				this.viewModel_.CalcOptPointTarget.Clear();
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void ButtonDelete_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Removes the selected rows, then redraws the map so deleted markers disappear.
				this.viewModel_.DeletePoint(this.dataGridTarget, this.doc_);
				this.viewModel_.DrawMap();
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void GridViewColumnHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
			}
		}

		/// <summary>
		/// ビューでキーボードが押下された時
		/// </summary>
		private void DataGridTarget_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Only the Delete key is handled here; setting Handled keeps the grid from also
				// processing the key itself.
				if (e.Key == Key.Delete)
				{
					this.viewModel_.DeletePoint(this.dataGridTarget, this.doc_);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ビューがマウスでダブルクリックされた時
		/// </summary>
		private void DataGridTarget_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// The record comes from the DataContext of the clicked element, so it is the row
				// under the pointer and not the current selection.
				var element = (FrameworkElement)e.OriginalSource;
				var record = element.DataContext as Record;
				this.viewModel_.ShowMapCenter(record);
				// Column widths are captured after centering, passing true rather than the false
				// used on closing.
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcOptPointTargetColumns, true);
			}
		}

		/// <summary>
		/// ビューの行でマウスの左ボタンが押下された時
		/// </summary>
		private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var row = sender as DataGridRow;
				// A drag is armed only by pressing an already selected row; pressing an unselected
				// row leaves dragData_ untouched, and the normal selection change follows.
				if (!row.IsSelected)
				{
					return;
				}

				var data = new LocationDragData { SourceView = this.dataGridTarget };
				if (row.IsSelected)
				{
					foreach (Record selectedRecord in this.dataGridTarget.SelectedItems)
					{
						data.Records.Add(selectedRecord);
					}
					// Dragged records are ordered by Number, so an insert on drop keeps them in
					// ascending Number order.
					data.Records.Sort((x, y) => x.Number.CompareTo(y.Number));
				}

				this.dragData_ = data;
				// The start point is stored in screen coordinates, matching the point MouseMove
				// computes for the threshold test.
				this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
			}
		}

		/// <summary>
		/// ビューのマウスが移動した時
		/// </summary>
		private void DataGridTarget_MouseMove(object sender, MouseEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Nothing happens unless a press on a selected row armed a drag.
				if (dragData_ == null)
				{
					return;
				}
				// If the button was released outside the release handler's reach, the armed drag
				// is dropped here.
				if (e.LeftButton != MouseButtonState.Pressed)
				{
					dragData_ = null;
					return;
				}

				var position = this.PointToScreen(e.GetPosition(this));
				// Small moves below the threshold of WpfUtilities.IsDragStarted keep waiting and
				// do not start a drag.
				if (!WpfUtilities.IsDragStarted(this.posDragStart_, position))
				{
					return;
				}

				// ドラッグ対象とビュー (ビュー1) で選択している項目を対象とする
				foreach (Record selectedRecord in this.dataGridTarget.SelectedItems)
				{
					// Adds rows selected after the press, comparing by reference so no record is
					// added twice.
					if (!dragData_.Records.Exists(x => selectedRecord == x))
					{
						this.dragData_.Records.Add(selectedRecord);
					}
				}

				// ビュー (ビュー1) で項目を選択状態で表示する
				if (dragData_.Records.Count > 0)
				{
					// Selects every dragged record in the grid again, so the whole set shows as
					// selected while dragging.
					foreach (Record record in dragData_.Records)
					{
						this.dataGridTarget.SelectedItems.Add(record);
					}
				}

				// "DraggedLocation" is the format key that DragEnter, DragOver and Drop test for.
				var dataObject = new DataObject("DraggedLocation", this.dragData_);

				// ドラッグ開始
				DragDrop.DoDragDrop(
					this.dataGridTarget,
					dataObject,
					DragDropEffects.Copy | DragDropEffects.Move);

				// ドラッグ状態の初期化
				dragData_ = null;
			}
		}

		/// <summary>
		/// ビューのマウスボタンが押下された後にリリースされている
		/// </summary>
		private void DataGridTarget_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// ドラッグ状態の初期化
				this.dragData_ = null;
			}
		}

		/// <summary>
		/// ビューにドラッグされた時
		/// </summary>
		private void DataGridTarget_DragEnter(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// DragEnter and DragOver apply the same rule. From this grid a drop means Move,
				// allowed only over a row: over empty space the DataContext is not a Record, so
				// the effect is None. From another source it means Copy.
				if (e.Data.GetDataPresent("DraggedLocation"))
				{
					// 移動対象データを保有している場合

					// 移動対象はビュー1に移動できない
					// ビュー2にドラッグされた時
					var data = e.Data.GetData("DraggedLocation") as LocationDragData;
					if (data.SourceView == this.dataGridTarget)
					{
						// ビュー2にドラッグされた移動の時
						e.Effects = (((FrameworkElement)e.OriginalSource).DataContext is Record) ?
							DragDropEffects.Move : DragDropEffects.None;
					}
					else
					{
						// ビュー2へ移動できないため、コピーのみ可能
						e.Effects = DragDropEffects.Copy;
					}
					e.Handled = true;
				}
				else if (e.Data.GetDataPresent("DraggedMarker"))
				{
					// マーカーのドロップ
					if (this.viewModel_.OperationDefault || this.viewModel_.OperationSelectMarker)
					{
						// 通常操作モード、またはマーカー操作モードの時

						e.Effects = DragDropEffects.Copy;
						e.Handled = true;
					}
				}
				else
				{
					// 移動対象データを保有していない場合
					e.Effects = DragDropEffects.None;
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ビュー上にドラッグした時
		/// </summary>
		private void DataGridTarget_DragOver(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Same rule as DragEnter; it must stay identical, or the cursor would change while
				// the pointer moves over the grid.
				if (e.Data.GetDataPresent("DraggedLocation"))
				{
					// ロケーションのドラッグ
					// 移動対象はビュー1に移動できない
					// ビュー2にドラッグされた時
					var data = e.Data.GetData("DraggedLocation") as LocationDragData;
					if (data.SourceView == this.dataGridTarget)
					{
						// ビュー2にドラッグされた移動の時
						e.Effects = (((FrameworkElement)e.OriginalSource).DataContext is Record) ?
							DragDropEffects.Move : DragDropEffects.None;
					}
					else
					{
						// ビュー2へ移動できないため、コピーのみ可能
						e.Effects = DragDropEffects.Copy;
					}
					e.Handled = true;
				}
				else if (e.Data.GetDataPresent("DraggedMarker"))
				{
					// マーカーのドロップ
					if (this.viewModel_.OperationDefault || this.viewModel_.OperationSelectMarker)
					{
						// 通常操作モード、またはマーカー操作モードの時
						e.Effects = DragDropEffects.Copy;
						e.Handled = true;
					}
				}
				else
				{
					// 移動対象データを保有していない場合

					e.Effects = DragDropEffects.None;
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ビュー上にドロップした時
		/// </summary>
		private void DataGridTarget_Drop(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				if (e.Data.GetDataPresent("DraggedLocation"))
				{
					// ロケーションのドラッグ
					// 移動対象データを保有している場合

					var data = e.Data.GetData("DraggedLocation") as LocationDragData;

					// マウスのドロップ地点が項目の上にあるか
					var element = (FrameworkElement)e.OriginalSource;
					var record = element.DataContext as Record;
					// IndexOf gives -1 when the drop is not on a row (record null) or the record
					// is not in the grid.
					var index = this.dataGridTarget.Items.IndexOf(record);

					// ビュー内(ビュー2)で移動されたか
					if (data.SourceView == this.dataGridTarget)
					{
						// A drop inside the same grid reorders the selected rows to the target
						// index.
						this.viewModel_.Move(this.dataGridTarget, this.doc_, index);
					}
					else
					{
						//  ( ビュー1 ⇒ ビュー2 ) に追加する
						if (index < 0)
						{
							this.viewModel_.AddCalcOptPointTarget(data.Records);
						}
						else
						{
							// 項目上にドロップされた場合は、追加地点を指定して追加する
							this.viewModel_.InsertCalcOptPointTarget(index, data.Records);
						}
					}

					e.Handled = true;
					// Makes WPF re-query command CanExecute, so the calc button's state follows
					// the new contents.
					CommandManager.InvalidateRequerySuggested();
				}
				else if (e.Data.GetDataPresent("DraggedMarker"))
				{
					// マーカーのドロップ
					if (this.viewModel_.OperationDefault || this.viewModel_.OperationSelectMarker)
					{
						// 通常操作モード、またはマーカー操作モードの時

						var data = e.Data.GetData("DraggedMarker") as MarkerDragData;
						// Data of any other type under the marker key is ignored and the event is
						// left unhandled.
						if (data != null)
						{
							e.Handled = true;

							// マウスのドロップ地点が項目の上にあるか
							var element = (FrameworkElement)e.OriginalSource;
							var record = element.DataContext as Record;
							var index = this.dataGridTarget.Items.IndexOf(record);
							// Same append-or-insert rule as for dropped locations: index -1
							// appends, any other index inserts there.
							if (index < 0)
							{
								this.viewModel_.AddCalcOptPointTarget(data.Records);
							}
							else
							{
								// 項目上にドロップされた場合は、追加地点を指定して追加する
								this.viewModel_.InsertCalcOptPointTarget(index, data.Records);
							}

							CommandManager.InvalidateRequerySuggested();
						}
					}
				}
			}
		}

		/// <summary>
		/// ビューの選択が変更された時
		/// </summary>
		private void DataGridTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				this.UpdateUI();
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void DataGridTarget_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var view = sender as DataGrid;

				// カラム名を初期化する
				for (var i = 0; i < Global.Settings.ShowCalcOptPointTargetColumns.Count; i++)
				{
					if (string.IsNullOrEmpty(Global.Settings.ShowCalcOptPointTargetColumns[i].Name) &&
					    (i > 0))
					{
						Global.Settings.ShowCalcOptPointTargetColumns[i].Name = this.doc_.Headers[i - 1].Name;
					}
				}

				// Renaming needs exactly one selected row; every other item needs at least one.
				this.MenuItemEditName.IsEnabled = (view.SelectedItems.Count == 1);
				this.MenuItemEditLoad.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemClearNodeCode.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemDeletePoint.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemSelectMarker.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemShowMapCenter.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemMoveUpItem.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemMoveDownItem.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemEditIconStyle.IsEnabled = (view.SelectedItems.Count > 0);
				this.MenuItemEditLabelStyle.IsEnabled = (view.SelectedItems.Count > 0);
			}
		}

		private void MenuItemEditName_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				// These handlers expect the menu item's CommandParameter to be its ContextMenu,
				// and they take the grid from its PlacementTarget.
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				this.viewModel_.EditName(view, this.doc_);
			}
		}

		private void MenuItemEditLoad_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				this.viewModel_.EditLoad(view, this.doc_);
			}
		}

		private void MenuItemClearNodeCode_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				this.viewModel_.ClearNodeCode(view, this.doc_);
			}
		}

		private void MenuItemDeletePoint_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;

				// ビュー内で選択されている地点を削除する
				this.viewModel_.DeletePoint(view, this.doc_);
			}
		}

		private void MenuItemSelectMarker_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Works on dataGridTarget's selection, not on the menu's PlacementTarget.
				SelectObjects();
			}
		}

		private void MenuItemShowMapCenter_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;

				this.viewModel_.ShowMapCenter(view);
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				this.viewModel_.EditIconStyle(view);
			}
		}

		/// <summary>
		/// イベントハンドラー
		/// </summary>
		private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				this.viewModel_.EditLabelStyle(view);
			}
		}

		private void MenuItemMoveUpItem_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// Moves the selected rows of dataGridTarget within doc_; MoveDownItem below does
				// the same downward.
				this.viewModel_.MoveUp(this.dataGridTarget, this.doc_);
			}
		}

		private void MenuItemMoveDownItem_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				this.viewModel_.MoveDown(this.dataGridTarget, this.doc_);
			}
		}

		/// <summary>
		/// すべての項目を選択状態にする
		/// </summary>
		private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				// Selecting all raises SelectionChanged, which enables the buttons through
				// UpdateUI.
				view.SelectAll();
			}
		}

		/// <summary>
		/// 選択状態をすべて解除する
		/// </summary>
		private void MenuItemClearSelection_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				var menuItem = sender as MenuItem;
				var menu = menuItem.CommandParameter as ContextMenu;
				var view = menu.PlacementTarget as DataGrid;
				view.UnselectAll();
			}
		}

		private void MenuItemEditColumn_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing))
			{
				// カラム名と幅を初期化する
				ViewColumnData.SetColumnName(this.dataGridTarget, Global.Settings.ShowCalcOptPointTargetColumns);
				ViewColumnData.SetColumnWidthToActualWidth(this.dataGridTarget, Global.Settings.ShowCalcOptPointTargetColumns, false);

				// カラムダイアログを表示する
				var dialog = new ColumnSelectWindow(ViewColumnData.DeepCopyColumns(Global.Settings.ShowCalcOptPointTargetColumns))
				{
					Owner = this.viewModel_.Window,
				};
				// ShowDialog returns null or false on cancel, and both mean no change.
				if (!dialog.ShowDialog().GetValueOrDefault())
				{
					return;
				}

				var viewColumnList = dialog.ViewColumnList;
				// The chosen columns are applied to the grid first, then stored as the new
				// settings list.
				ViewColumnData.EditColumn(this.dataGridTarget, viewColumnList);
				Global.Settings.ShowCalcOptPointTargetColumns = viewColumnList;
			}
		}

	}
}
