/*
 * Shows the map's layers in a ListView and lets the user reorder them, switch per-layer flags and
 * edit layer styles and label fields, sending each change to the shared MainViewModel and
 * redrawing the map. Every event handler runs its body inside a using block over
 * MutexLockObject(Global.MutexProcessing). Reordering works in two ways: the move buttons act on
 * the selection sorted by ZOrder, and a drag within the same list runs from a press on a row,
 * through mouse movement past a threshold, to a drop on another row. Row checkboxes carry a layer
 * id in Tag and apply their flag to that row, or to the whole selection when the row is part of
 * it. Opening the context menu fills the label item lists and the settings-set flag, which the two
 * label menu items then read, so the menu must open before either click.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ACT.ActMapIxtador;
using MeltaRio.Models;
using MeltaRio.ViewModels;
using ACT.Utilities;

namespace MeltaRio.Views
{
	/// <summary>
	/// LayerView.xaml の相互作用ロジック
	/// </summary>
	public partial class LayerView : UserControl
	{
		// MainViewModel
		private readonly MainViewModel viewModel_ = (Application.Current.Properties["MainViewModel"] as MainViewModel);

		/// <summary>
		/// 閉じるボタンクリック
		/// </summary>
		public event EventHandler CloseButtonClick;

		/// <summary>
		/// Drag candidate recorded on mouse-down over a row; null means no press is pending, and
		/// MouseMove starts a drag only while it is set. It is cleared after DoDragDrop returns, on
		/// button-up, or when a move arrives with the left button released.
		/// </summary>
		private LayerDragData dragData_ = null;
		/// <summary>
		/// Screen coordinates of the press, compared with the current pointer position by
		/// WpfUtilities.IsDragStarted before a drag begins.
		/// </summary>
		private Point posDragStart_ = new Point();

		// メニューのラベル項目
		private List<LabelItem> items_ = null;
		/// <summary>
		/// items_ is built from the first selected layer's LabelTextSettings and items2_ from its
		/// LabelTextSettings2, both in ListViewLayer_ContextMenuOpening; SetLabel picks one of
		/// them. Both stay null until the context menu first opens.
		/// </summary>
		private List<LabelItem> items2_ = null;
		/// <summary>
		/// True when menuItemLabel0 edits LabelTextSettings2; menuItemLabel1 always edits the other
		/// set because its handler negates this value.
		/// </summary>
		private bool useMenuItemLabel0LabelTextSettings2_ = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayerView()
		{
			this.InitializeComponent();

			// Must follow InitializeComponent because it touches named controls; with nothing
			// selected yet, it starts the move buttons disabled.
			this.UpdateUI();
		}

		/// <summary>
		/// ListView にフォーカスセット
		/// </summary>
		public void SetFocusListView()
		{
			this.listViewLayer.Focus();
		}

		/// <summary>
		/// ドラッグ＆ドロップ設定
		/// </summary>
		public void SetAllowDrop(bool allowDrop)
		{
			// Set on both the control and the inner list so drops are accepted over either.
			this.AllowDrop = allowDrop;
			this.listViewLayer.AllowDrop = allowDrop;
		}

		/// <summary>
		/// UI の更新
		/// </summary>
		private void UpdateUI()
		{
			// The move buttons need at least one selected layer, because the move handlers index
			// layers[0] and the last element without checking.
			if (this.listViewLayer.SelectedItems.Count == 0) {
				this.buttonMoveUp.IsEnabled = false;
				this.buttonMoveDown.IsEnabled = false;
				this.buttonMoveTop.IsEnabled = false;
				return;
			}

			this.buttonMoveUp.IsEnabled = true;
			this.buttonMoveDown.IsEnabled = true;
			this.buttonMoveTop.IsEnabled = true;
		}

		/// <summary>
		/// ListView で選択されているレイヤー取得
		/// </summary>
		/// <returns>レイヤーリスト</returns>
		private List<Layer> GetSelectedLayers()
		{
			// Copies the selection, then sorts it ascending by ZOrder, so layers[0] always has the
			// lowest ZOrder; for example, selected ZOrders 5, 2 and 7 come back as [2, 5, 7].
			// Callers rely on this order for the first and last layer.
			var layers = new List<Layer>();
			foreach (Layer layer in this.listViewLayer.SelectedItems) {
				layers.Add(layer);
			}
			layers.Sort((x, y) => {
				return (x.ZOrder.CompareTo(y.ZOrder));
			});
			return (layers);
		}

		/// <summary>
		/// ListView でチェックマークついてるレイヤー取得
		/// </summary>
		/// <param name="layerId">対象のレイヤーID</param>
		/// <returns>レイヤーリスト</returns>
		private List<Layer> GetCheckedLayers(string layerId)
		{
			var layers = new List<Layer>();
			// The row is found by Id in LayerManager.Layers; if no layer matches, the empty list
			// makes every checkbox handler skip both the change and the redraw.
			var target = viewModel_.LayerManager.Layers.Find((x) => { return (x.Id == layerId); });
			if (target != null) {
				if (this.listViewLayer.SelectedItems.Count == 0) {
					layers.Add(target);
				} else {
					layers.Add(target);
					// When the toggled row is outside the selection, the selection is cleared so
					// the change applies only to that row. When it is inside, the result is the
					// target followed by all selected layers, so one click sets the flag on the
					// whole selection.
					if (this.listViewLayer.SelectedItems.IndexOf(target) < 0) {
						this.listViewLayer.SelectedItems.Clear();
						layers.Add(target);
					} else {
						foreach (Layer layer in this.listViewLayer.SelectedItems) {
							layers.Add(layer);
						}
					}
				}
			}
			return (layers);
		}

		/// <summary>
		/// Polyline が存在しているか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true なら存在する</returns>
		private bool HasPolyline(List<Layer> layers)
		{
			// Looks for CalcRouteDocument, the same type MenuItemEditPolylineStyle_Click restyles,
			// so the polyline menu item appears only when that click can change something.
			foreach (Layer layer in layers) {
				if (layer.Doc is CalcRouteDocument) {
					return (true);
				}
			}
			return (false);
		}

		/// <summary>
		/// Polygon が存在しているか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true なら存在する</returns>
		private bool HasPolygon(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				// Checks the same three document types that MenuItemEditPolygonStyle_Click
				// restyles.
				if (layer.Doc is CalcAreaDocument ||
					layer.Doc is CalcCircleDocument ||
					layer.Doc is CalcOptPointDocument) {
					return (true);
				}
			}
			return (false);
		}

		/// <summary>
		/// CalcRouteDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcRouteDocumentOnly(List<Layer> layers)
		{
			// True only when every layer's Doc is of the named type; a null Doc fails the is test.
			// An empty list would give true, but the context menu only calls these methods with a
			// non-empty selection. The checks that follow work the same way for their own types.
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcRouteDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcRouteTargetDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcRouteTargetDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcRouteTargetDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcAreaDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcAreaDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcAreaDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcAreaTargetDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcAreaTargetDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcAreaTargetDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcMatrixTargetDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcMatrixTargetDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcMatrixTargetDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcCircleDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcCircleDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcCircleDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcCircleTargetDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcCircleTargetDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcCircleTargetDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcOptPointDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcOptPointDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcOptPointDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// CalcOptPointTargetDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsCalcOptPointTargetDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				if (!(layer.Doc is CalcOptPointTargetDocument)) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// LocationDocument だけか？
		/// </summary>
		/// <param name="layers">レイヤーリスト</param>
		/// <returns>true ならそれ</returns>
		private bool IsLocationDocumentOnly(List<Layer> layers)
		{
			foreach (Layer layer in layers) {
				// Unlike the checks above, this is true when no layer's Doc is any of the nine
				// Calc document types, so a null Doc or any other document type counts.
				if (layer.Doc is CalcRouteDocument ||
					layer.Doc is CalcRouteTargetDocument ||
					layer.Doc is CalcAreaDocument ||
					layer.Doc is CalcAreaTargetDocument ||
					layer.Doc is CalcMatrixTargetDocument ||
					layer.Doc is CalcCircleDocument ||
					layer.Doc is CalcCircleTargetDocument ||
					layer.Doc is CalcOptPointDocument ||
					layer.Doc is CalcOptPointTargetDocument) {
					return (false);
				}
			}
			return (true);
		}

		/// <summary>
		/// ラベル表示の設定
		/// </summary>
		/// <param name="useLabelTextSettings2">ラベル項目設定を使いたい場合は true</param>
		private void SetLabel(bool useLabelTextSettings2)
		{
			// ラベル項目リスト取得
			var settingsItems = (useLabelTextSettings2 ? this.items2_ : this.items_);
			// An empty list means the context menu's fallback branch ran or the first layer has no
			// settings, and then nothing is shown.
			if (settingsItems.Count == 0) {
				return;
			}

			// ラベル項目の選択ダイアログ表示
			var window = new LabelItemSelectWindow(settingsItems)
			{
				Owner = viewModel_.Window,
			};
			// ShowDialog returns a nullable bool; both false and null count as cancel and leave
			// every layer unchanged.
			if (!window.ShowDialog().GetValueOrDefault()) {
				return;
			}

			// 最後に表示項目チェック状態にしたラベル項目リストを保持
			var selectedLabelItemList = window.LabelItemList;

			// 選択中の Layer リスト
			var layers = this.GetSelectedLayers();
			// The first layer (lowest ZOrder) is the template; its settings are reordered and set
			// first, and the other layers copy from it.
			var firstLayer = layers[0];

			// 設定変更対象のラベル情報
			var targetLabelText = (useLabelTextSettings2 ? firstLayer.LabelTextSettings2 : firstLayer.LabelTextSettings);

			// まずは 1 番目のみ実施
			targetLabelText.SortSettings(selectedLabelItemList);
			// SortSettings receives the dialog's list first, and SetShow2 then applies each item's
			// IsChecked by position i. After each step, the first layer's labels are refreshed and
			// the other layers are synced, so their labels are redrawn once per dialog item.
			for (int i = 0; i < selectedLabelItemList.Count; i++) {
				targetLabelText.SetShow2(i, selectedLabelItemList[i].IsChecked);

				// 2 番目以降の Layer も実施
				firstLayer.UpdateAllLabel();
				for (int j = 1; j < layers.Count; j++) {
					var labelText = (useLabelTextSettings2 ? layers[j].LabelTextSettings2 : layers[j].LabelTextSettings);
					// Copies Show flags by index only up to the shorter list. For example, if the
					// first layer has 5 settings and another has 3, only indices 0 to 2 of the
					// second layer change.
					for (int k = 0; k < labelText.Settings.Count && k < targetLabelText.Settings.Count; k++) {
						// 1 番目の Layer の設定に合わせる
						labelText.Settings[k].Show = targetLabelText.Settings[k].Show;
					}
					layers[j].UpdateAllLabel();
				}
			}
		}

		/// <summary>
		/// 閉じるボタンをクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The null-conditional call does nothing when there are no subscribers.
				this.CloseButtonClick?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// ListView の Size が変更された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListViewLayer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Keeps the single first column as wide as the list itself, so it fills the width
				// after each resize.
				var listView = (sender as ListView);
				(listView.View as GridView).Columns[0].Width = listView.ActualWidth;
			}
		}

		/// <summary>
		/// PreviewMouseLeftButtonDown された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var listViewItem = (sender as ListViewItem);
				var data = new LayerDragData()
				{
					SourceControl = this.listViewLayer,
				};
				// Selected layers are captured only when the pressed row is already selected,
				// sorted by ZOrder. A press on an unselected row leaves Layers empty; MouseMove
				// fills it from the selection, which by then includes that row.
				if (listViewItem.IsSelected) {
					foreach (Layer layer in this.listViewLayer.SelectedItems) {
						data.Layers.Add(layer);
					}
					data.Layers.Sort((x, y) => {
						return (x.ZOrder.CompareTo(y.ZOrder));
					});
				}
				this.dragData_ = data;
				// The position is stored in screen coordinates so it can be compared with later
				// MouseMove positions, which are converted the same way.
				this.posDragStart_ = this.PointToScreen(e.GetPosition(this));
			}
		}

		/// <summary>
		/// ListView 上でマウスが動いた
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListViewLayer_MouseMove(object sender, MouseEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (this.dragData_ == null) {
					return;
				}

				// If the button was released without a PreviewMouseLeftButtonUp reaching this
				// control, the pending press is dropped here.
				if (e.LeftButton != MouseButtonState.Pressed) {
					this.dragData_ = null;
					return;
				}

				var posCurrent = this.PointToScreen(e.GetPosition(this));
				if (!WpfUtilities.IsDragStarted(this.posDragStart_, posCurrent)) {
					return;
				}

				// Adds any selected layers the press did not capture, matched by reference, so the
				// drag carries the full selection.
				foreach (Layer selectedLayer in this.listViewLayer.SelectedItems) {
					if (!this.dragData_.Layers.Exists((x) => { return (selectedLayer == x); })) {
						this.dragData_.Layers.Add(selectedLayer);
					}
				}
				if (this.dragData_.Layers.Count > 0) {
					foreach (var layer in this.dragData_.Layers) {
						// Puts every dragged layer back into the selection before the drag starts,
						// so the drop handler, which reads SelectedItems rather than the payload,
						// moves the same layers.
						this.listViewLayer.SelectedItems.Add(layer);
					}
				}
				// The "DraggedLayer" format name must match the one checked in ListView_DragEnter,
				// ListView_DragOver and ListView_Drop.
				var dataObject = new DataObject("DraggedLayer", this.dragData_);
				// DoDragDrop blocks until the drop finishes or is cancelled, so clearing dragData_
				// afterwards ends the cycle.
				DragDrop.DoDragDrop(this.listViewLayer, dataObject, DragDropEffects.Move);
				this.dragData_ = null;
			}
		}

		/// <summary>
		/// ListView で PreviewMouseLeftButtonUp された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// A plain click ends here, so a later move with no new press cannot start a drag.
				this.dragData_ = null;
			}
		}

		/// <summary>
		/// ListView 上に Drag Enter された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListView_DragEnter(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (e.Data.GetDataPresent("DraggedLayer")) {
					// Move is offered only over an element whose DataContext is a Layer, meaning a
					// row; elsewhere the cursor shows None. Data in other formats is left
					// unhandled.
					e.Effects = (((FrameworkElement)e.OriginalSource).DataContext is Layer ? DragDropEffects.Move : DragDropEffects.None);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ListView 上に Drag Over された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListView_DragOver(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (e.Data.GetDataPresent("DraggedLayer")) {
					// Repeats the DragEnter rule on every move, so the cursor changes as the
					// pointer crosses between rows and empty space.
					e.Effects = (((FrameworkElement)e.OriginalSource).DataContext is Layer ? DragDropEffects.Move : DragDropEffects.None);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ListView 上に Drop された
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListView_Drop(object sender, DragEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				this.PointToScreen(e.GetPosition(this));

				if (e.Data.GetDataPresent("DraggedLayer")) {
					// Drag 開始時に設定したレイヤー情報
					var dragData = (e.Data.GetData("DraggedLayer") as LayerDragData);

					// ドロップ先
					var dropped = ((FrameworkElement)e.OriginalSource).DataContext as Layer;

					// ドロップ先がどこか調べる
					int indexOfDropped = this.listViewLayer.Items.IndexOf(dropped);

					// 自コントロールへのドロップの場合は Layer 移動を行う
					if (dragData.SourceControl == this.listViewLayer && this.listViewLayer.SelectedItems.Count > 0) {

						// 移動対象リスト
						var layers = new List<Layer>();
						// The layers to move come from the current selection, which MouseMove
						// aligned with the payload, sorted by ZOrder so they keep their relative
						// order.
						foreach (object obj in this.listViewLayer.SelectedItems) {
							layers.Add((Layer)obj);
						}

						// 描画順に並べ替え
						layers.Sort((x, y) => {
							return (x.ZOrder.CompareTo(y.ZOrder));
						});
						
						// Zオーダーを移動
						viewModel_.LayerManager.MoveLayer(indexOfDropped, layers);

						// 選択状態にする
						foreach (Layer layer in layers) {
							// Re-adds the moved layers to the selection so they stay selected
							// after the move.
							this.listViewLayer.SelectedItems.Add(layer);
						}

						// 再描画
						viewModel_.DrawMap();
					}

					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// ListView の SelectionChanged イベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Keeps the move buttons' enabled state in step with the selection.
				this.UpdateUI();
			}
		}

		/// <summary>
		/// UP ボタンをクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var layers = this.GetSelectedLayers();
				// The block is placed at consecutive positions starting one above its lowest
				// ZOrder, clamped at 0. For example, ZOrders 3, 5 and 6 become 2, 3 and 4, which
				// also closes gaps. At ZOrder 0, zo stays 0.
				int zo = Math.Max(0, layers[0].ZOrder - 1);
				for (int i = 0; i < layers.Count; i++) {
					viewModel_.LayerManager.MoveZOrder(layers[i], zo + i);
				}
				viewModel_.DrawMap();

				foreach (Layer layer in layers) {
					// Re-adds the moved layers so the selection survives the reorder and the
					// button can be pressed again.
					this.listViewLayer.SelectedItems.Add(layer);
				}
			}
		}

		/// <summary>
		/// DOWN ボタンをクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var layers = this.GetSelectedLayers();
				// The target is one past the highest selected ZOrder, clamped to the last index.
				// With 10 layers and ZOrders 3, 5 and 6, zo is 7. Each layer is then moved to that
				// same zo in ascending ZOrder order.
				int zo = Math.Min(viewModel_.LayerManager.Layers.Count - 1, layers[layers.Count - 1].ZOrder + 1);
				for (int i = 0; i < layers.Count; i++) {
					viewModel_.LayerManager.MoveZOrder(layers[i], zo);
				}
				viewModel_.DrawMap();

				foreach (Layer layer in layers) {
					this.listViewLayer.SelectedItems.Add(layer);
				}
			}
		}

		/// <summary>
		/// ListView の項目にある Visible チェック変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void CheckBoxLayerVisible_CheckedChanged(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var checkBox = (CheckBox)sender;
				// Tag holds the row's layer id. An indeterminate IsChecked counts as false. The
				// flag goes to the row alone or to the whole selection, as GetCheckedLayers
				// decides, and the map is redrawn only when a layer was found.
				bool show = checkBox.IsChecked.GetValueOrDefault();
				var layers = this.GetCheckedLayers(checkBox.Tag as string);
				if (layers.Count > 0) {
					foreach (var layer in layers) {
						layer.Visible = show;
					}
					viewModel_.DrawMap();
				}
			}
		}

		/// <summary>
		/// ListView の項目にある Selectable チェック変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void CheckBoxLayerSelectable_CheckedChanged(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var checkBox = (CheckBox)sender;
				// Same flow as the Visible checkbox, writing Selectable instead.
				bool enable = checkBox.IsChecked.GetValueOrDefault();
				var layers = this.GetCheckedLayers(checkBox.Tag as string);
				if (layers.Count > 0) {
					foreach (var layer in layers) {
						layer.Selectable = enable;
					}
					viewModel_.DrawMap();
				}
			}
		}

		/// <summary>
		/// ListView の項目にある ShowLabel チェック変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void CheckBoxLayerShowLabel_CheckedChanged(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				var checkBox = (CheckBox)sender;
				// Same flow as the Visible checkbox, writing ShowLabel instead.
				bool enable = checkBox.IsChecked.GetValueOrDefault();
				var layers = this.GetCheckedLayers(checkBox.Tag as string);
				if (layers.Count > 0) {
					foreach (var layer in layers) {
						layer.ShowLabel = enable;
					}
					viewModel_.DrawMap();
				}
			}
		}

		/// <summary>
		/// ListView が右クリックされた
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ListViewLayer_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// With nothing selected, marking the event handled keeps the context menu from
				// opening, so every menu handler can expect a selection.
				if (this.listViewLayer.SelectedItems.Count > 0) {
					var layers = this.GetSelectedLayers();
					// Both style items are hidden first, then shown only when the selection holds
					// a document type that the matching click handler would restyle.
					this.menuItemEditPolylineStyle.Visibility = Visibility.Collapsed;
					this.menuItemEditPolygonStyle.Visibility = Visibility.Collapsed;
					if (this.HasPolygon(layers)) {
						this.menuItemEditPolygonStyle.Visibility = Visibility.Visible;
					}
					if (this.HasPolyline(layers)) {
						this.menuItemEditPolylineStyle.Visibility = Visibility.Visible;
					}

					var firstLayer = layers[0];

					// メニュー項目を作る
					this.items_ = new List<LabelItem>();
					this.items2_ = new List<LabelItem>();
					// A mixed selection, such as one area layer and one circle layer, fails every
					// single-type check and then IsLocationDocumentOnly, and falls to the final
					// else with the label items hidden. For area and circle documents, item 0
					// edits LabelTextSettings2 and item 1 edits LabelTextSettings.
					if (this.IsCalcAreaDocumentOnly(layers) ||
						this.IsCalcAreaTargetDocumentOnly(layers) ||
						this.IsCalcCircleDocumentOnly(layers) ||
						this.IsCalcCircleTargetDocumentOnly(layers)
						) {
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "「計算の基準にする地点」のラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings2.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings2.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings2.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings2.Settings[i].FieldType.ToString(),
							};
							this.items2_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = true;

						this.menuItemLabel1.Header = "「計算の対象にする地点」のラベル表示項目を変更(_K)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel1.Visibility = Visibility.Visible;
					} else if (this.IsCalcMatrixTargetDocumentOnly(layers)) {
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "「発地点」のラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = false;

						this.menuItemLabel1.Header = "「着地点」のラベル表示項目を変更(_K)...";
						for (int i = 0; i < firstLayer.LabelTextSettings2.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings2.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings2.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings2.Settings[i].FieldType.ToString(),
							};
							this.items2_.Add(item);
						}
						this.menuItemLabel1.Visibility = Visibility.Visible;
					} else if (
						this.IsCalcRouteDocumentOnly(layers) ||
						this.IsCalcRouteTargetDocumentOnly(layers)
						) {
						// Route documents expose only one label set, through item 0, so item 1 is
						// hidden.
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "「スタート地点と目的地点」のラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = false;

						this.menuItemLabel1.Visibility = Visibility.Collapsed;
					} else if (this.IsCalcOptPointDocumentOnly(layers)) {
						// As in the area and circle branch, item 0 edits LabelTextSettings2 and
						// item 1 edits LabelTextSettings.
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "「最適地点」のラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings2.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings2.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings2.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings2.Settings[i].FieldType.ToString(),
							};
							this.items2_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = true;

						this.menuItemLabel1.Header = "「納品先地点」のラベル表示項目を変更(_K)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel1.Visibility = Visibility.Visible;
					} else if (this.IsCalcOptPointTargetDocumentOnly(layers)) {
						// Only LabelTextSettings is offered, through item 0.
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "「納品先地点」のラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = false;

						this.menuItemLabel1.Visibility = Visibility.Collapsed;
					} else if (this.IsLocationDocumentOnly(layers)) {
						// Layers that are none of the Calc types get one item for
						// LabelTextSettings.
						this.separatorLabel.Visibility = Visibility.Visible;
						this.menuItemLabel0.Header = "ラベル表示項目を変更(_J)...";
						for (int i = 0; i < firstLayer.LabelTextSettings.Settings.Count; i++) {
							var item = new LabelItem()
							{
								Index = i,
								Name = firstLayer.LabelTextSettings.Settings[i].Name,
								IsChecked = firstLayer.LabelTextSettings.Settings[i].Show,
								FieldType = firstLayer.LabelTextSettings.Settings[i].FieldType.ToString(),
							};
							this.items_.Add(item);
						}
						this.menuItemLabel0.Visibility = Visibility.Visible;
						this.useMenuItemLabel0LabelTextSettings2_ = false;

						this.menuItemLabel1.Visibility = Visibility.Collapsed;
					} else {
						// The flag is not reset here; with both lists empty, SetLabel returns at
						// once if a label handler runs anyway.
						this.separatorLabel.Visibility = Visibility.Collapsed;
						this.menuItemLabel0.Visibility = Visibility.Collapsed;
						this.menuItemLabel1.Visibility = Visibility.Collapsed;
					}
				} else {
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// アイコンスタイルを編集... 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemEditIconStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (this.listViewLayer.SelectedItems.Count > 0) {
					var layers = this.GetSelectedLayers();
					var firstLayer = layers[0];
					// The dialog starts from the first layer's icon style, or the global default
					// when it has none, and edits it through ref.
					var iconStyle = (firstLayer.IconStyle == null ? Global.Settings.DefaultIconStyle.Style : firstLayer.IconStyle.Style);
					if (Global.ActMapIxtador.ShowIconStyleDialog(viewModel_.Map, new System.Windows.Interop.WindowInteropHelper(viewModel_.Window).Handle, ref iconStyle)) {
						// On confirmation, every selected layer first has its document-level icon
						// style cleared, then gets its own holder wrapping the chosen style, and
						// is refreshed.
						for (int i = 0; i < layers.Count; i++) {
							layers[i].Doc.ClearIconStyle();
							layers[i].IconStyle = new IconStyleHolder() { Style = iconStyle };
							layers[i].UpdateIconStyle();
						}
					}
				}
			}
		}

		/// <summary>
		/// ラベルスタイルを編集... 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemEditLabelStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (this.listViewLayer.SelectedItems.Count > 0) {
					var layers = this.GetSelectedLayers();
					var firstLayer = layers[0];
					// Same flow as the icon style: start from the first layer's label style or the
					// default, then apply it to every selected layer after clearing the
					// document-level style.
					var labelStyle = (firstLayer.LabelStyle == null ? Global.Settings.DefaultLabelStyle.Style : firstLayer.LabelStyle.Style);
					if (Global.ActMapIxtador.ShowLabelStyleDialog(viewModel_.Map, new System.Windows.Interop.WindowInteropHelper(viewModel_.Window).Handle, ref labelStyle)) {
						for (int i = 0; i < layers.Count; i++) {
							layers[i].Doc.ClearLabelStyle();
							layers[i].LabelStyle = new LabelStyleHolder() { Style = labelStyle };
							layers[i].UpdateLabelStyle();
						}
					}
				}
			}
		}

		/// <summary>
		/// ポリラインスタイルを編集... 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemEditPolylineStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (this.listViewLayer.SelectedItems.Count > 0) {
					var layers = this.GetSelectedLayers();
					var firstLayer = layers[0];
					var polylineStyle = (firstLayer.PolylineStyle == null ? Global.Settings.DefaultPolylineStyle.Style : firstLayer.PolylineStyle.Style);
					// The style is applied only to CalcRouteDocument layers; other selected layers
					// keep theirs, even though the first layer seeds the dialog.
					if (Global.ActMapIxtador.ShowPolylineStyleDialog(viewModel_.Map, new System.Windows.Interop.WindowInteropHelper(viewModel_.Window).Handle, ref polylineStyle)) {
						for (int i = 0; i < layers.Count; i++) {
							if (layers[i].Doc is CalcRouteDocument) {
								layers[i].PolylineStyle = new PolylineStyleHolder() { Style = polylineStyle };
								layers[i].UpdatePolylineStyle();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ポリゴンスタイルを編集... 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemEditPolygonStyle_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				if (this.listViewLayer.SelectedItems.Count > 0) {
					var layers = this.GetSelectedLayers();
					var firstLayer = layers[0];
					// Line and fill style are read as a pair from the first layer, or from the
					// defaults when it has no polygon style.
					var lineStyle = (firstLayer.PolygonStyle == null ? Global.Settings.DefaultPolygonStyle.LineStyle : firstLayer.PolygonStyle.LineStyle);
					var fillStyle = (firstLayer.PolygonStyle == null ? Global.Settings.DefaultPolygonStyle.FillStyle : firstLayer.PolygonStyle.FillStyle);
					if (Global.ActMapIxtador.ShowPolygonStyleDialog(viewModel_.Map, new System.Windows.Interop.WindowInteropHelper(viewModel_.Window).Handle, ref lineStyle, ref fillStyle)) {
						for (int i = 0; i < layers.Count; i++) {
							// The same three types that HasPolygon checks receive the new line and
							// fill style; other selected layers are left as they were.
							if (layers[i].Doc is CalcAreaDocument || layers[i].Doc is CalcCircleDocument || layers[i].Doc is CalcOptPointDocument) {
								layers[i].PolygonStyle = new PolygonStyleHolder() { LineStyle = lineStyle, FillStyle = fillStyle };
								layers[i].UpdatePolygonStyle();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ラベル表示項目を変更... (テキスト設定 1) 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemLabel0_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// Reads the set chosen when the context menu last opened.
				var useLabelTextSettings2 = this.useMenuItemLabel0LabelTextSettings2_;
				this.SetLabel(useLabelTextSettings2);
			}
		}

		/// <summary>
		/// ラベル表示項目を変更... (テキスト設定 2) 項目をクリックしたイベント
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void MenuItemLabel1_Click(object sender, RoutedEventArgs e)
		{
			using (new MutexLockObject(Global.MutexProcessing)) {
				// The negation makes this item always edit the set that item 0 does not.
				var useLabelTextSettings2 = !this.useMenuItemLabel0LabelTextSettings2_;
				this.SetLabel(useLabelTextSettings2);
			}
		}
	}
}
