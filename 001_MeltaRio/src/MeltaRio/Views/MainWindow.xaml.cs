/*
 * Runs the main window. It creates the MainViewModel and stores it in
 * Application.Current.Properties for the other views to find, and restores and saves the window
 * layout, map style, zoom, center and datum through Global.Settings. The hosted map reports user
 * actions as a window message; a hook added in OnSourceInitialized passes it to OnMapNotification,
 * which updates document records and the selected document view under the Global.MutexProcessing
 * lock. Changes to a Calc*Mode property open or close the matching target window, tracked in
 * targetWindows_. Window_Loaded prepares the map and a default document, Window_ContentRendered
 * loads startup files, and Window_Closing saves everything and releases the map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

using ACT.ActMapIxtador;
using ACT.Utilities;
using ACT.Win32Api;
using MeltaRio.Commands;
using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.ViewModels;
using SD = System.Drawing.Printing;

namespace MeltaRio.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    internal partial class MainWindow : Window
    {
        #region Message

        /// <summary>
        /// One text is used both for the log entry and the error box when printing fails.
        /// </summary>
        private static class Message
        {
            public const string PrintFailed = "印刷に失敗しました。";
        }

        private static class Caption
        {
            public const string Print = "印刷";
        }

        #endregion

        #region 地図の通知

        /// <summary>
        /// 地図が CreateMap の通知メッセージ(0x8064)で知らせる操作の種類(wParam)。
        /// Click の lParam は地図のクライアント座標(下位ワードが x、上位ワードが y)。
        /// </summary>
        private enum MapNotification
        {
            /// <summary>クリック(標準モードでは選択中のドキュメントに地点を追加する)</summary>
            Click = 1,
            /// <summary>マーカーの選択の変更</summary>
            SelectionChanged = 2,
            /// <summary>選択したマーカーの移動</summary>
            MarkerMoved = 3,
            /// <summary>表示範囲・ズームレベルの変更</summary>
            ViewChanged = 4,
            /// <summary>選択したマーカーの削除</summary>
            DeleteSelected = 5,
        }

        /// <summary>
        /// 地図の通知メッセージ(MapHost が CreateMap に渡す値)
        /// </summary>
        private const int MapMessage = 0x8064;

        #endregion

        #region Field

        /// <summary>
        /// Created in the constructor and shared with the other windows through the application
        /// property bag.
        /// </summary>
        private readonly MainViewModel viewModel_;

        /// <summary>
        /// 開いている計算対象ウィンドウ(キーは Calc*Mode のプロパティ名)
        /// </summary>
        private readonly Dictionary<string, Window> targetWindows_ = new Dictionary<string, Window>();

        #endregion

        #region Constructor

        public MainWindow()
        {
            // コマンドとビューは Application.Current.Properties から取得するので、ビューを作る前に登録する
            this.viewModel_ = new MainViewModel(this);
            Application.Current.Properties["MainViewModel"] = this.viewModel_;

            this.InitializeComponent();
            this.DataContext = this.viewModel_;
            this.viewModel_.PropertyChanged += this.ViewModel_PropertyChanged;

            // ウィンドウの位置・サイズと各ペインの幅を復元する(サイズ 0 は未保存)
            if (Global.Settings.RectMainWindow.Width > 0 && Global.Settings.RectMainWindow.Height > 0)
            {
                Utilities.RestoreWindowBounds(this, Global.Settings.RectMainWindow);
            }
            // Maximized is set after the bounds, so the restored rectangle becomes the size the
            // window returns to when un-maximized.
            if (Global.Settings.MainWindowMaximized)
            {
                this.WindowState = WindowState.Maximized;
            }
            // The layer pane's width is also kept in the view model, because hiding the pane sets
            // the column to 0 and this value is needed to show it again.
            this.viewModel_.LayerViewWidth = new GridLength(Global.Settings.LayerViewWidth);
            this.columnLayer.Width = this.viewModel_.LayerViewWidth;
            // The map and document columns are star-sized, so the saved pixel widths act as
            // proportions: 600 and 300 give the map two thirds of the shared space.
            this.columnMap.Width = new GridLength(Global.Settings.MapViewWidth, GridUnitType.Star);
            this.columnDocument.Width = new GridLength(Global.Settings.DocumentViewWidth, GridUnitType.Star);
        }

        #endregion

        #region Public method

        /// <summary>
        /// ドラッグ＆ドロップ設定
        /// </summary>
        public void SetAllowDrop(bool allowDrop)
        {
            this.AllowDrop = allowDrop;
            this.layerView.SetAllowDrop(allowDrop);
        }

        /// <summary>
        /// 測地系を設定し、ドキュメントの経緯度を変換する
        /// </summary>
        /// <param name="datum">測地系(MainViewModel.Datums の Id)</param>
        public void SetDatum(int datum)
        {
            var oldDatum = Global.Settings.Datum;
            // Documents are converted only when the datum really changes, so the startup call with
            // the saved value only sets the map datum and status text.
            if (oldDatum != datum)
            {
                // 計算対象はウィンドウが開いている間だけレイヤーを持つ
                var targets = new BaseDocument[] { this.viewModel_.CalcRouteTarget, this.viewModel_.CalcAreaTarget, this.viewModel_.CalcMatrixTarget, this.viewModel_.CalcCircleTarget, this.viewModel_.CalcOptPointTarget };
                // Every open document is converted, along with each calculation target that
                // currently has a layer.
                foreach (var doc in this.viewModel_.DocumentManager.Documents.Concat(targets.Where(x => x.Layer != null)))
                {
                    doc.UpdateDatum(oldDatum, datum);
                }
            }

            Global.Settings.Datum = datum;
            this.viewModel_.Datum = datum;
            // An unknown id gives a null name, which string.Format prints as empty text.
            this.viewModel_.DatumMessage = string.Format("測地系 {0}", this.viewModel_.Datums.FirstOrDefault(x => x.Id == datum)?.Name);
            Global.ActMapIxtador.SetDatum(this.viewModel_.Map, datum);
            this.viewModel_.DrawMap();
        }

        #endregion

        #region Private method

        /// <summary>
        /// ファイルを種類に応じて開く(起動引数・ドロップ・後から起動されたクライアントの起動引数)
        /// </summary>
        internal bool OpenFile(string filePath)
        {
            // The extension is compared in lower case, so ".DCWORK" also opens as a workspace.
            switch (Path.GetExtension(filePath).ToLower())
            {
                case ".dcwork":
                    MainViewModel.LoadCommand.Execute(new LoadWorkspaceParam { FilePath = filePath, ShowMessage = true });
                    break;
                case ".dcdata":
                    MainViewModel.LoadDocumentCommand.Execute(filePath);
                    break;
                default:
                    // テキスト・CSV・Excel 以外は ImportCommand がメッセージを出す
                    MainViewModel.ImportCommand.Execute(filePath);
                    break;
            }
            // Returns true for every path, whatever the command did.
            return true;
        }

        /// <summary>
        /// 計算対象ウィンドウを Calc*Mode に合わせて開く、または閉じる
        /// </summary>
        private void ShowTargetWindow(string mode, bool show, Func<Window> create)
        {
            this.targetWindows_.TryGetValue(mode, out var window);
            // Opening is skipped when a window for this mode already exists, and closing is
            // skipped when none is open, so a repeated mode change does nothing.
            if (show && window == null)
            {
                window = create();
                window.Owner = this;
                // 閉じたウィンドウは Window_Closed でモードを解除するので、その前に一覧から外す
                window.Closing += (sender, e) => this.targetWindows_.Remove(mode);
                this.targetWindows_[mode] = window;
                window.Show();
            }
            else if (!show && window != null)
            {
                // The entry is removed before Close, so the Closing handler's own Remove then
                // finds nothing to remove.
                this.targetWindows_.Remove(mode);
                window.Close();
            }
        }

        /// <summary>
        /// 選択中のドキュメントのビュー
        /// </summary>
        private IDocumentView GetDocumentView()
        {
            // The selected tab's content sits in the TabControl template's
            // PART_SelectedContentHost presenter. Null is returned if that part is missing,
            // nothing is generated yet, or the first child is not an IDocumentView.
            var presenter = this.tabControlDocument.Template.FindName("PART_SelectedContentHost", this.tabControlDocument) as ContentPresenter;
            if (presenter == null || VisualTreeHelper.GetChildrenCount(presenter) == 0)
            {
                return null;
            }
            return VisualTreeHelper.GetChild(presenter, 0) as IDocumentView;
        }

        /// <summary>
        /// 地図で選択されているマーカー
        /// </summary>
        private IxtadorMarker[] FindSelectedMarkers()
        {
            // 件数を取得してから配列に受け取る
            var count = Global.ActMapIxtador.FindSelectedMarkers(this.viewModel_.Map, null, 0);
            // A negative count is treated as zero, giving an empty array.
            var markers = new IxtadorMarker[Math.Max(count, 0)];
            if (count > 0)
            {
                // The second call returns how many markers it wrote. Take trims the array to that
                // number: if the first call reported 3 and the second 2, two markers are returned,
                // and a negative result gives none.
                count = Global.ActMapIxtador.FindSelectedMarkers(this.viewModel_.Map, markers, count);
            }
            return markers.Take(Math.Max(count, 0)).ToArray();
        }

        /// <summary>
        /// 地図の通知を処理する
        /// </summary>
        private void OnMapNotification(MapNotification notification, IntPtr lParam)
        {
            // The selected document view is looked up once for every notification and may be null,
            // hence the null-conditional calls.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                var view = this.GetDocumentView();
                switch (notification)
                {
                    case MapNotification.Click:
                        // Clicks add points only in the default operation mode and only when a
                        // document is selected.
                        if (this.viewModel_.OperationDefault && this.viewModel_.SelectedDocument != null)
                        {
                            double lon = 0.0;
                            double lat = 0.0;
                            // Each coordinate is a signed 16-bit word, so the short cast keeps
                            // negatives: lParam 0x00C80064 gives x 100 and y 200, and a low word
                            // of 0xFFFF gives x -1.
                            var pointX = (short)((long)lParam & 0xFFFF);
                            var pointY = (short)(((long)lParam >> 16) & 0xFFFF);
                            if (Global.ActMapIxtador.ConvertToLonLat(this.viewModel_.Map, pointX, pointY, false, ref lon, ref lat))
                            {
                                // LocationNum is post-incremented, so this point takes the current
                                // number and the next click the one after; the counter moves only
                                // when the conversion succeeds.
                                var name = string.Format("地点 {0}", this.viewModel_.LocationNum++);
                                this.viewModel_.AddPoint(this.viewModel_.SelectedDocument.Id, name, new LonLat(lon, lat), this);
                                this.viewModel_.DrawMap();
                                view?.UpdateDataGridView();
                            }
                        }
                        break;
                    case MapNotification.SelectionChanged:
                        var doc = this.viewModel_.SelectedDocument;
                        // Only markers from the selected document are turned into its records.
                        // Markers from other documents, or ids with no record, are dropped; with
                        // no selected document, an empty list is passed.
                        var records = this.FindSelectedMarkers()
                                          .Where(x => doc != null && this.viewModel_.FindDocument(x.id) == doc)
                                          .Select(x => doc.Find(x.id))
                                          .Where(x => x != null)
                                          .ToList();
                        view?.SelectViewItems(records);
                        break;
                    case MapNotification.MarkerMoved:
                        foreach (var marker in this.FindSelectedMarkers())
                        {
                            var record = this.viewModel_.FindDocument(marker.id)?.Find(marker.id);
                            if (record != null)
                            {
                                // Coordinates are stored as text with six decimals, so 139.7
                                // becomes "139.700000".
                                record.Lon = marker.lon.ToString("0.000000");
                                record.Lat = marker.lat.ToString("0.000000");
                            }
                        }
                        view?.UpdateDataGridView();
                        break;
                    case MapNotification.ViewChanged:
                        // A negative zoom from the map is ignored, keeping the last known level.
                        var zoom = Global.ActMapIxtador.GetZoom(this.viewModel_.Map);
                        if (zoom >= 0)
                        {
                            this.viewModel_.ZoomLevel = zoom;
                        }
                        break;
                    case MapNotification.DeleteSelected:
                        this.viewModel_.DeletePoint(this.FindSelectedMarkers());
                        view?.UpdateDataGridView();
                        break;
                }
            }
        }

        /// <summary>
        /// 地図を印刷する
        /// </summary>
        /// <returns>true:成功、false:地図の描画に失敗</returns>
        private bool Print(SD.PrinterSettings printerSettings)
        {
            // result stays true unless the page handler runs and PrintDC reports a failure.
            var result = true;
            using (var document = new SD.PrintDocument())
            {
                document.DocumentName = this.Title;
                document.PrinterSettings = printerSettings;
                document.DefaultPageSettings = printerSettings.DefaultPageSettings;
                document.PrintPage += (sender, e) =>
                {
                    // 余白内(1/100 インチ)をプリンターの座標に変換して、地図を描画させる
                    var bounds = e.MarginBounds;
                    // MarginBounds is in hundredths of an inch from the paper edge, while the
                    // device context starts at the printable area. The hard margin is therefore
                    // subtracted before scaling by DPI: left 100 with HardMarginX 25 at 600 dpi
                    // gives (100 - 25) * 600 / 100 = 450.
                    var rect = new RECT
                    {
                        left = (int)((bounds.Left - e.PageSettings.HardMarginX) * e.Graphics.DpiX / 100),
                        top = (int)((bounds.Top - e.PageSettings.HardMarginY) * e.Graphics.DpiY / 100),
                        right = (int)((bounds.Right - e.PageSettings.HardMarginX) * e.Graphics.DpiX / 100),
                        bottom = (int)((bounds.Bottom - e.PageSettings.HardMarginY) * e.Graphics.DpiY / 100),
                    };
                    // The HDC is released in finally, because the Graphics object cannot draw
                    // while the handle is held.
                    var hdc = e.Graphics.GetHdc();
                    try
                    {
                        result = Global.ActMapIxtador.PrintDC(this.viewModel_.Map, hdc, ref rect);
                        // A failed map draw cancels the print job.
                        e.Cancel = !result;
                    }
                    finally
                    {
                        e.Graphics.ReleaseHdc(hdc);
                    }
                    // The map always prints on a single page.
                    e.HasMorePages = false;
                };
                // Print runs the PrintPage handler before it returns, so result already holds the
                // draw outcome at the return.
                document.Print();
            }
            return result;
        }

        #endregion

        #region イベント処理 - Window

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // 地図は通知メッセージを親ウィンドウ(このウィンドウ)に送る
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(this.WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only the map message is handled, and only while Map is non-zero; other messages pass
            // through untouched.
            if (msg == MapMessage && this.viewModel_.Map != IntPtr.Zero)
            {
                handled = true;
                // wParam carries the notification kind; a value outside the enum falls through the
                // switch and does nothing.
                this.OnMapNotification((MapNotification)wParam.ToInt32(), lParam);
            }
            return IntPtr.Zero;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // MapHost は表示の時点で地図を作成している
                this.viewModel_.Map = this.mapHost.Map;
                this.viewModel_.LayerManager.Initialize();

                // 地図スタイル
                var count = Global.ActMapIxtador.GetMapStyleInfoCount(this.viewModel_.Map);
                // Style infos use the same count-then-fill pattern; if the fill fails, no styles
                // are added.
                var mapStyleInfos = new MapStyleInfo[Math.Max(count, 0)];
                if (count > 0 && Global.ActMapIxtador.GetMapStyleInfo(this.viewModel_.Map, mapStyleInfos, count))
                {
                    foreach (var mapStyleInfo in mapStyleInfos)
                    {
                        this.viewModel_.MapStyles.Add(new MapStyle(mapStyleInfo));
                    }
                }
                // The saved style id is chosen if the map offers it, else the first style, or null
                // when there are none.
                this.viewModel_.SelectedMapStyle = this.viewModel_.MapStyles.Find(x => x.Id == Global.Settings.MapStyleId) ?? this.viewModel_.MapStyles.FirstOrDefault();

                // 前回の表示位置(ZoomLevel が -1 なら未設定)
                if (Global.Settings.ZoomLevel >= 0)
                {
                    this.viewModel_.SetZoomLevel(Global.Settings.ZoomLevel);
                }
                // A saved center of exactly (0, 0) counts as unset, and the map keeps its initial
                // center.
                if (!(Global.Settings.CenterLon == 0.0d && Global.Settings.CenterLat == 0.0d))
                {
                    this.viewModel_.SetMapCenter(new LonLat(Global.Settings.CenterLon, Global.Settings.CenterLat));
                }
                // The zoom is read back from the map, so the status reflects any adjustment by
                // SetZoomLevel; a negative result shows as 0.
                this.viewModel_.ZoomLevel = Math.Max(Global.ActMapIxtador.GetZoom(this.viewModel_.Map), 0);

                // Called with the saved datum, so no documents are converted, but the map datum
                // and status text are set.
                this.SetDatum(Global.Settings.Datum);
                this.viewModel_.RoadName = Global.Settings.User.Road?.Note;

                // 既定のドキュメント
                this.viewModel_.AddDocument(this.viewModel_.DocumentManager.CreateDefaultLocationDocument());
                // Documents[0] is the default document added just above when the list held nothing
                // before it.
                this.viewModel_.SelectedDocument = this.viewModel_.DocumentManager.Documents[0];
                this.viewModel_.DrawMap();

                // レイヤー一覧で選択したレイヤーを先頭へ
                this.menuMoveTopLayer.CommandParameter = this.layerView.listViewLayer.SelectedItems;
                this.layerView.buttonMoveTop.Command = MainViewModel.MoveTopLayerCommand;
                this.layerView.buttonMoveTop.CommandParameter = this.layerView.listViewLayer.SelectedItems;
                this.layerView.menuItemMoveTop.Command = MainViewModel.MoveTopLayerCommand;
                this.layerView.menuItemMoveTop.CommandParameter = this.layerView.listViewLayer.SelectedItems;
                this.layerView.buttonShowAllLayers.Command = MainViewModel.ShowAllLayersCommand;
                this.layerView.buttonHideAllLayers.Command = MainViewModel.HideAllLayersCommand;
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // ワークスペースの自動読み込み
            if (Global.Settings.IsAutoSaveWorkspace)
            {
                // The autosaved workspace loads silently, after the window has first rendered.
                MainViewModel.LoadCommand.Execute(new LoadWorkspaceParam { FilePath = Global.Settings.AutoSaveWorkspaceFilePath, ShowMessage = false });
            }

            // 起動引数のファイル
            if (Global.Args.Count > 0)
            {
                // Only the first command-line argument is opened.
                this.OpenFile(Global.Args[0]);
            }

            // 前回終了しなかった最適拠点立地計算の再開
            if (Global.Settings.TaskType == TaskType.CalcOptPoint && !string.IsNullOrEmpty(Global.Settings.CalcId))
            {
                // A stored CalcId for an optimal location task is passed back to the command to
                // resume it.
                MainViewModel.CalcOptPointCommand.Execute(Global.Settings.CalcId);
            }
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is opened; drops in other data formats are ignored.
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0)
            {
                this.OpenFile(files[0]);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // ワークスペースの自動保存
            if (Global.Settings.IsAutoSaveWorkspace)
            {
                // The workspace is saved while the calculation target windows are still open,
                // before they are closed below and clear their documents.
                MainViewModel.SaveCommand.Execute(Global.Settings.AutoSaveWorkspaceFilePath);
            }

            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 計算対象ウィンドウは閉じるときに位置を設定に書き、地図のレイヤーを消すので先に閉じる
                this.viewModel_.CloseCalcTargetWindow();

                // RestoreBounds gives the normal-state rectangle even while maximized, so the
                // saved bounds are the size to restore to.
                var bounds = this.RestoreBounds;
                Global.Settings.RectMainWindow = new RectExp(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
                Global.Settings.MainWindowMaximized = this.WindowState == WindowState.Maximized;
                // When the layer pane is hidden its column is 0 wide, so the width remembered in
                // the view model is saved instead.
                Global.Settings.LayerViewWidth = this.viewModel_.ShowLayerView ? this.columnLayer.ActualWidth : this.viewModel_.LayerViewWidth.Value;
                Global.Settings.MapViewWidth = this.columnMap.ActualWidth;
                Global.Settings.DocumentViewWidth = this.columnDocument.ActualWidth;

                // 地図の表示
                if (this.viewModel_.SelectedMapStyle != null)
                {
                    Global.Settings.MapStyleId = this.viewModel_.SelectedMapStyle.Id;
                }
                Global.Settings.ZoomLevel = this.viewModel_.ZoomLevel;
                double lon = 0.0;
                double lat = 0.0;
                // The center is saved only if the map reports it; otherwise the previous values
                // stay.
                if (Global.ActMapIxtador.GetCenter(this.viewModel_.Map, ref lon, ref lat))
                {
                    Global.Settings.CenterLon = lon;
                    Global.Settings.CenterLat = lat;
                }

                // Settings are written to the file only after every value above has been set.
                Global.Settings.Save(Global.SettingsFilePath);

                // The map is released last, after its style, zoom and center have been read.
                this.mapHost.ReleaseMap();
                this.viewModel_.Map = this.mapHost.Map;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.CalcRouteMode):
                    this.ShowTargetWindow(e.PropertyName, this.viewModel_.CalcRouteMode, () => new CalcRouteTargetWindow());
                    break;
                case nameof(MainViewModel.CalcAreaMode):
                    this.ShowTargetWindow(e.PropertyName, this.viewModel_.CalcAreaMode, () => new CalcAreaTargetWindow());
                    break;
                case nameof(MainViewModel.CalcMatrixMode):
                    this.ShowTargetWindow(e.PropertyName, this.viewModel_.CalcMatrixMode, () => new CalcMatrixTargetWindow());
                    break;
                case nameof(MainViewModel.CalcCircleMode):
                    this.ShowTargetWindow(e.PropertyName, this.viewModel_.CalcCircleMode, () => new CalcCircleTargetWindow());
                    break;
                case nameof(MainViewModel.CalcOptPointMode):
                    this.ShowTargetWindow(e.PropertyName, this.viewModel_.CalcOptPointMode, () => new CalcOptPointTargetWindow());
                    break;
                case nameof(MainViewModel.ShowLayerView):
                    // 非表示の間は幅を覚えておく
                    if (this.viewModel_.ShowLayerView)
                    {
                        this.columnLayer.Width = this.viewModel_.LayerViewWidth;
                    }
                    else
                    {
                        // The current actual width is stored before the column collapses to 0, so
                        // showing the pane again restores the width the user left.
                        this.viewModel_.LayerViewWidth = new GridLength(this.columnLayer.ActualWidth);
                        this.columnLayer.Width = new GridLength(0);
                    }
                    break;
            }
        }

        #endregion

        #region イベント処理 - 地図

        private void MapHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.viewModel_.MapSizeMessage = string.Format("地図画面サイズ {0}×{1}", this.mapHost.MapWidth, this.mapHost.MapHeight);
        }

        private void ScaleBar_ZoomLevelChanged(object sender, EventArgs e)
        {
            this.viewModel_.SetZoomLevel(((ScaleBar)sender).ZoomLevel);
        }

        private void ComboBoxMapStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.viewModel_.SelectedMapStyle != null && this.viewModel_.Map != IntPtr.Zero)
            {
                this.viewModel_.SetMapStyle(this.viewModel_.SelectedMapStyle.Id);
                // スタイルごとのズーム範囲に収める
                this.viewModel_.SetZoomLevel(this.viewModel_.ZoomLevel);
            }
        }

        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel_.ZoomIn();
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel_.ZoomOut();
        }

        private void PageScroll_Click(object sender, RoutedEventArgs e)
        {
            // Tag must name a ScrollDirection member; Enum.Parse throws for any other text.
            this.viewModel_.PageScroll((ScrollDirection)Enum.Parse(typeof(ScrollDirection), (string)((FrameworkElement)sender).Tag));
        }

        private void Operation_Click(object sender, RoutedEventArgs e)
        {
            // A Tag not listed here leaves the operation mode unchanged.
            switch ((string)((FrameworkElement)sender).Tag)
            {
                case "Default": this.viewModel_.SetDefaultMode(); break;
                case "SelectMarker": this.viewModel_.SetSelectMarkerMode(); break;
                case "MoveMarker": this.viewModel_.SetMoveMarkerMode(); break;
                case "MoveLabel": this.viewModel_.SetMoveLabelMode(); break;
                case "SelectRectangle": this.viewModel_.SetSelectRectangleMode(); break;
                case "SelectCircle": this.viewModel_.SetSelectCircleMode(); break;
                case "ZoomIn": this.viewModel_.SetZoomInMode(); break;
                case "ZoomOut": this.viewModel_.SetZoomOutMode(); break;
            }
        }

        private void LayerView_CloseButtonClick(object sender, EventArgs e)
        {
            this.viewModel_.ShowLayerView = false;
        }

        #endregion

        #region イベント処理 - メニュー

        private void MenuExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MenuPrint_Click(object sender, RoutedEventArgs e)
        {
            var printWindow = new PrintWindow { Owner = this };
            // Printing happens only when the dialog returns true.
            if (printWindow.ShowDialog() != true)
            {
                return;
            }

            var printed = false;
            try
            {
                // An exception is logged and then, like a false result, leads to the error box
                // below.
                using (new WaitCursor())
                {
                    printed = this.Print(printWindow.PrinterSettings);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 9010, Message.PrintFailed, ex);
            }

            if (!printed)
            {
                WpfUtilities.ShowErrorMessage(this, Message.PrintFailed, Caption.Print);
            }
        }

        /// <summary>
        /// 住所または郵便番号(Tag)で検索した地点を選択中のドキュメントに追加する
        /// </summary>
        private void MenuAddLocationSearch_Click(object sender, RoutedEventArgs e)
        {
            var document = this.viewModel_.SelectedDocument;
            if (document == null)
            {
                return;
            }

            // Tag must name a SearchMode member, as with the page scroll buttons.
            var searchMode = (SearchMode)Enum.Parse(typeof(SearchMode), (string)((FrameworkElement)sender).Tag);
            var window = new AddressSearchWindow(Global.Settings.User, searchMode, LocationEntryMode.AddLocation, null, false) { Owner = this };
            if (window.ShowDialog() == true && window.AddLocation)
            {
                // The point is added only when the dialog returned true and AddLocation is set;
                // Lon and Lat are parsed with the current culture.
                this.viewModel_.AddPoint(document.Id, window.PointName, new LonLat(double.Parse(window.Lon), double.Parse(window.Lat)), this);
                this.viewModel_.DrawMap();
                this.GetDocumentView()?.UpdateDataGridView();
            }
        }

        private void MenuSignIn_Click(object sender, RoutedEventArgs e)
        {
            if (new SignInWindow { Owner = this }.ShowDialog() == true)
            {
                this.viewModel_.RoadName = Global.Settings.User.Road?.Note;
            }
        }

        private void MenuUserInformation_Click(object sender, RoutedEventArgs e)
        {
            new UserInformationWindow(Global.Settings.User) { Owner = this }.ShowDialog();
        }

        private void MenuSettings_Click(object sender, RoutedEventArgs e)
        {
            var settingsWindow = new SettingsWindow { Owner = this };
            if (settingsWindow.ShowDialog() != true)
            {
                return;
            }

            // All settings changes are applied while holding the processing lock.
            using (new MutexLockObject(Global.MutexProcessing))
            {
                // 既定のスタイル
                if (settingsWindow.UpdateIconStyle)
                {
                    Global.Settings.DefaultIconStyle.Style = settingsWindow.IconStyle;
                }
                if (settingsWindow.UpdateLabelStyle)
                {
                    Global.Settings.DefaultLabelStyle.Style = settingsWindow.LabelStyle;
                }
                if (settingsWindow.UpdatePolylineStyle)
                {
                    Global.Settings.DefaultPolylineStyle.Style = settingsWindow.PolylineStyle;
                }
                // A polygon style change replaces both the line style and the fill style.
                if (settingsWindow.UpdatePolygonStyle)
                {
                    Global.Settings.DefaultPolygonStyle.LineStyle = settingsWindow.PolygonLineStyle;
                    Global.Settings.DefaultPolygonStyle.FillStyle = settingsWindow.PolygonFillStyle;
                }

                // 測地系は画面で選んだ時点で viewModel_.Datum に入っている
                if (settingsWindow.UpdateDatum)
                {
                    this.SetDatum(this.viewModel_.Datum);
                }

                // These three values are copied whether or not they were changed.
                Global.Settings.ChangeLabelColor = settingsWindow.ChangeLabelColor;
                Global.Settings.IsAutoSaveWorkspace = settingsWindow.IsAutoSaveWorkspace;
                Global.Settings.AutoSaveWorkspaceFilePath = settingsWindow.AutoSaveWorkspaceFilePath;

                // Settings are saved right away instead of waiting for the window to close.
                Global.Settings.Save(Global.SettingsFilePath);
            }
        }

        #endregion
    }
}
