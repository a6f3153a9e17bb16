/*
 * WPF helpers used across the windows: DataGrid sorting that swaps the bound collection through
 * reflection, Win32 changes to window chrome applied once the native handle exists, working-area
 * checks, message boxes with or without an owner, drag detection, visual-tree searches and scroll
 * offset save and restore. SortingDataGrid relies on SplitPropertyPath to read a column's sort
 * path and on its local converters to order string columns numerically. The scroll helpers rely on
 * FindVisualChildInTemplate to reach the ScrollViewer inside a control's template, so they find
 * nothing before that template has been applied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using ACT.Win32Api;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Rectangle = System.Drawing.Rectangle;
using Binding = System.Windows.Data.Binding;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using System.Windows.Shell;
using System.Windows.Media.Media3D;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;

namespace MeltaRio {
    /// <summary>
    /// WPF ユーティリティクラス
    /// </summary>
    static class WpfUtilities {
        /// <summary>
        /// プロパティパスを分割する
        /// </summary>
        /// <remarks>
        /// <code>
        ///   (Source.Value, -1) = SplitPropertyPath("Source.Value")
        ///   (Source.Value, index) = SplitPropertyPath("Source.Value[index]")
        /// </code>
        /// </remarks>
        /// <param name="propertyPath">プロパティパス</param>
        /// <returns>(プロパティ名, インデックス)</returns>
        public static (string, int) SplitPropertyPath(string propertyPath) {
            string propertyName;

            // -1 marks a path without an index; for "Values[3]" the bracket is at 6, the name is
            // "Values" and the digits run from 7 up to the final bracket, giving 3.
            int index = -1;
            if (propertyPath.EndsWith("]")) {
                var indexBeginPos = propertyPath.IndexOf("[");
                propertyName = propertyPath.Substring(0, indexBeginPos);
                // A path ending in ] without [ makes indexBeginPos -1 and Substring throws;
                // non-numeric text between the brackets makes int.Parse throw.
                index = int.Parse(propertyPath.Substring(indexBeginPos + 1, propertyPath.Length - 1 - (indexBeginPos + 1)));
            } else {
                propertyName = propertyPath;
            }

            return (propertyName, index);
        }
        /// <summary>
        /// Chooses how SortingDataGrid turns a cell string into a sort key; Default compares the
        /// raw property values instead.
        /// </summary>
        public enum DataGridSortType { Default, Number, Time, AddressLevel}
        /// <summary>DataGrid の並び替え時の処理をおこなう</summary>
        /// <remarks>
        ///        {
        ///             DataGridSortType.Default,
        ///             DataGridSortType.Number,
        ///             DataGridSortType.Time,
        ///             DataGridSortType.AddressLevel,
        ///        }
        /// </remarks>
        /// <typeparam name="T">データセットや地域クラスの型</typeparam>
        /// <typeparam name="U">データベースの型</typeparam>
        /// <param name="dataGrid">データグリッド</param>
        /// <param name="e">データグリッド並び順イベント</param>
        /// <param name="doc">データセットや地域クラス</param>
        /// <param name="recordPropertyName">データセットや地域クラスのデータベース名</param>
        /// <param name="sortType">並び順タイプ</param>
        public static void SortingDataGrid<T, U>(DataGrid dataGrid, DataGridSortingEventArgs e, T doc, string recordPropertyName, DataGridSortType sortType) where T : class where U : class {
            // Marking the event handled suppresses the DataGrid's built-in sort, since ordering is
            // done here by replacing the source collection.
            e.Handled = true;
            // The direction toggles from the column's current one: Ascending becomes Descending,
            // while Descending and no direction yet both become Ascending.
            ListSortDirection direction = (e.Column.SortDirection == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending;
            var prop = doc.GetType().GetProperty(recordPropertyName);
            // The named property on doc must hold an ObservableCollection<U> and have a setter,
            // because the sorted result is written back through it.
            ObservableCollection<U> records = prop.GetValue(doc) as ObservableCollection<U>;
            // With no rows only the header arrow changes, so records[0] below is never read for an
            // empty collection.
            if (records.Count == 0) {
                e.Column.SortDirection = direction;
                return;
            }

            (string propName, int index) = SplitPropertyPath(e.Column.SortMemberPath);
            // Property metadata comes from the first row, so all rows must share the first row's
            // property for GetValue to work on them.
            PropertyInfo info = records[0].GetType().GetProperty(propName);
            Func<string, double> funcGetValue = GetConvertString(sortType);

            if (direction == ListSortDirection.Ascending) {
                if (funcGetValue != null) {
                    // OrderBy is stable, so rows with equal keys keep their previous relative
                    // order; a fresh collection is built and assigned rather than moving items in
                    // place.
                    prop.SetValue(doc, new ObservableCollection<U>(records.OrderBy(x => funcGetValue(GetString(x, info, index)))));
                } else {
                    prop.SetValue(doc, new ObservableCollection<U>(records.OrderBy(x => GetObject(x, info, index))));
                }
            } else {
                if (funcGetValue != null) {
                    prop.SetValue(doc, new ObservableCollection<U>(records.OrderByDescending(x => funcGetValue(GetString(x, info, index)))));
                } else {
                    prop.SetValue(doc, new ObservableCollection<U>(records.OrderByDescending(x => GetObject(x, info, index))));
                }
            }

            // The collection is read back through the property so the grid is bound to whatever
            // the setter stored.
            ObservableCollection<U> c = prop.GetValue(doc) as ObservableCollection<U>;
            //ソートした情報を表示する
            dataGrid.ItemsSource = CollectionViewSource.GetDefaultView(c);
            //ソート順
            e.Column.SortDirection = direction;

            // Default returns null, which sends sorting down the GetObject branch and the default
            // comparison of the raw values.
            Func<string, double> GetConvertString(DataGridSortType sortT) {
                switch (sortT) {
                    case DataGridSortType.Number:
                        return ConvertNumberString;
                    case DataGridSortType.Time:
                        return ConvertTimeString;
                    case DataGridSortType.AddressLevel:
                        return ConvertAddressLevelString;
                    default:
                        return null;
                }
            }

            // Unparsable text, including null, maps to double.MaxValue, so such rows sort after
            // all numbers when ascending and first when descending.
            double ConvertNumberString(string x) {
                if (!double.TryParse(x, out double ret)) {
                    //数値に変換できないものは大きな値にする
                    ret = double.MaxValue;
                }
                return ret;
            }

            double ConvertTimeString(string x) {
                // Colons are removed, so "12:30" becomes 1230 and compares numerically with "9:05"
                // as 905; null becomes -1, so empty times sort before non-negative times when
                // ascending.
                if (!double.TryParse((x ?? "-1").Replace(":", ""), out double ret)) {
                    //数値に変換できないものは大きな値にする
                    ret = double.MaxValue;
                }
                return ret;
            }

            double ConvertAddressLevelString(string x) {
                // Levels map to ranks 1, 2, 8, 16 and 32 with the postal code last; any other text
                // gets -2 and sorts first when ascending, and a null cell throws
                // NullReferenceException from ToString.
                switch (x.ToString()) {
                    case "都道府県":
                        return 1;
                    case "市区町村":
                        return 2;
                    case "大字・丁目":
                        return 8;
                    case "街区":
                        return 16;
                    case "号":
                        return 32;
                    case "郵便番号":
                        return double.MaxValue;
                    default:
                        return -2;
                }
            }

            // A negative idx reads the property as a string; otherwise the property must be a
            // List<string> and the element at the column index is used, with an out-of-range index
            // throwing.
            string GetString(object x, PropertyInfo pInfo, int idx) {
                if (idx < 0) {
                    return pInfo.GetValue(x) as string;
                } else {
                    return (pInfo.GetValue(x) as List<string>)[index];
                }
            }

            // Plain paths return the raw value so Default sorting uses each value's own
            // comparison; an indexed path still yields a string from a List<string>.
            object GetObject(object x, PropertyInfo pInfo, int idx) {
                if (idx < 0) {
                    return pInfo.GetValue(x);
                } else {
                    return (pInfo.GetValue(x) as List<string>)[index];
                }
            }
        }

        /// <summary>
        /// ウィンドウアイコンを隠す
        /// </summary>
        /// <remarks>
        /// 参考 https://social.msdn.microsoft.com/Forums/ja-JP/55185b08-b7ab-4409-bae8-a1ee30e2b774/-wpf-c
        /// </remarks>
        /// <param name="window">対象のウィンドウ</param>
        /// <returns>成功したか</returns>
        public static bool HideWindowIcon(Window window) {
            // The native handle exists only from SourceInitialized on, so the change is deferred
            // to that event; the method returns true as soon as the handler is attached, so it
            // must be called before the window is shown.
            window.SourceInitialized += (sender, args) => {
                var hwnd = new WindowInteropHelper(window).Handle;
                int exstyle;
                // IntPtr.Size picks the 32-bit or 64-bit window-long API; both branches set the
                // dialog-frame extended style and clear the small and big icons by sending a null
                // icon for each.
                if (IntPtr.Size == 4) {
                    exstyle = (int)ApiMethods.GetWindowLongPtr32(hwnd, (int)WindowExStyle.GWL_EXSTYLE);
                    // WS_EX_DLGMODALFRAME
                    exstyle |= 0x0001;
                    ApiMethods.SendMessage(hwnd, (uint)WM.SETICON, (IntPtr)WindowIconInfo.ICON_SMALL, IntPtr.Zero);
                    ApiMethods.SendMessage(hwnd, (uint)WM.SETICON, (IntPtr)WindowIconInfo.ICON_BIG, IntPtr.Zero);
                    ApiMethods.SetWindowLongPtr32(hwnd, (int)WindowExStyle.GWL_EXSTYLE, (IntPtr)exstyle);
                } else {
                    exstyle = (int)ApiMethods.GetWindowLongPtr64(hwnd, (int)WindowExStyle.GWL_EXSTYLE);
                    // WS_EX_DLGMODALFRAME
                    exstyle |= 0x0001;
                    ApiMethods.SendMessage(hwnd, (uint)WM.SETICON, (IntPtr)WindowIconInfo.ICON_SMALL, IntPtr.Zero);
                    ApiMethods.SendMessage(hwnd, (uint)WM.SETICON, (IntPtr)WindowIconInfo.ICON_BIG, IntPtr.Zero);
                    ApiMethods.SetWindowLongPtr64(hwnd, (int)WindowExStyle.GWL_EXSTYLE, (IntPtr)exstyle);
                }
            };
            return true;
        }

        /// <summary>
        /// ウィンドウの×ボタンを非表示
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        /// <returns>成功したか</returns>
        public static bool DisableCloseButton(Window window) {
            // Graying SC_CLOSE in the system menu disables the close command; if no system menu
            // comes back nothing is changed.
            window.SourceInitialized += (sender, args) => {
                var hwnd = new WindowInteropHelper(window).Handle;

                var menu = ApiMethods.GetSystemMenu(hwnd, false);
                if (menu != IntPtr.Zero) {
                    // MF_GRAYED
                    ApiMethods.EnableMenuItem(menu, (uint)SC.CLOSE, 1u);
                }
            };
            return true;
        }

        /// <summary>
        /// ウィンドウの最大最小ボタンを非表示
        /// </summary>
        /// <param name="window">対象のウィンドウ</param>
        /// <returns>成功したか</returns>
        public static bool DisableMinMaxButton(Window window) {
            window.SourceInitialized += (sender, args) => {
                var hwnd = new WindowInteropHelper(window).Handle;
                int style;
                if (IntPtr.Size == 4) {
                    style = (int)ApiMethods.GetWindowLongPtr32(hwnd, (int)WindowExStyle.GWL_STYLE);
                    // XOR flips the minimize and maximize box bits, so a style that has both loses
                    // both, while a style lacking one of them gains it.
                    style = style ^ (int)(WS.MINIMIZEBOX | WS.MAXIMIZEBOX);
                    ApiMethods.SetWindowLongPtr32(hwnd, (int)WindowExStyle.GWL_STYLE, (IntPtr)style);
                } else {
                    style = (int)ApiMethods.GetWindowLongPtr64(hwnd, (int)WindowExStyle.GWL_STYLE);
                    style = style ^ (int)(WS.MINIMIZEBOX | WS.MAXIMIZEBOX);
                    ApiMethods.SetWindowLongPtr64(hwnd, (int)WindowExStyle.GWL_STYLE, (IntPtr)style);
                }
            };
            return true;
        }

        /// <summary>
        /// 指定したウィンドウが作業領域に表示されているか
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <returns>true:いずれかの作業領域と重複している</returns>
        public static bool IsInWorkingAreaByForm(Window window) {
            // Only the monitor holding the window handle is checked, and the rectangle is built
            // from truncated WPF Left, Top, Width and Height.
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle);
            Rectangle windowRect = new Rectangle((int)window.Left, (int)window.Top, (int)window.Width, (int)window.Height);
            return screen.WorkingArea.IntersectsWith(windowRect);
        }
        
        /// <summary>
        /// 指定したウィンドウが作業領域に表示されているか
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <returns>true:いずれかの作業領域と重複している</returns>
        public static bool IsInWorkingArea(Window window) {
            RECT rt = new RECT();
            rt.left = (int)window.Left;
            rt.top = (int)window.Top;
            rt.right = (int)(window.Left + window.Width);
            rt.bottom = (int)(window.Top + window.Height);
            // MONITOR_DEFAULTTONEAREST
            IntPtr hMon = ApiMethods.MonitorFromRect(ref rt, 2u);
            if (hMon != IntPtr.Zero) {
                MONITORINFO mi = new MONITORINFO();
                mi.cbSize = Marshal.SizeOf(mi);
                ApiMethods.GetMonitorInfo(hMon, ref mi);
                // The comparisons are strict, so an edge touching the work area counts as inside:
                // Left -300 with Width 300 ends at 0, and against a work area starting at 0 the
                // result is true.
                return !(window.Left + window.Width < mi.rcWork.left || window.Left > mi.rcWork.right || window.Top + window.Height < mi.rcWork.top || window.Top > mi.rcWork.bottom);
            }
            // Reached only when no monitor handle comes back.
            return false;
        }
        #region Message表示

        /// <summary>
        /// 情報メッセージ表示
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowInfoMessage(Window owner, string message, string caption = "情報") {
            // A null owner shows an unowned box; these overloads differ only in buttons, icon and
            // default button.
            if (owner != null) {
                return MessageBox.Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// 警告メッセージ表示（警告）
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowWarningMessage(Window owner, string message, string caption = "警告") {
            if (owner != null) {
                return MessageBox.Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowErrorMessage(Window owner, string message, string caption = "エラー") {
            if (owner != null) {
                return MessageBox.Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 確認メッセージ表示
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowYesNoMessage(Window owner, string message, string caption = "確認") {
            if (owner != null) {
                return MessageBox.Show(owner, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// 確認メッセージ表示
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <param name="defaultValue">初期表示のボタン</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowYesNoMessage(Window owner, string message, string caption, MessageBoxResult defaultValue) {
            // defaultValue sets which button has focus when the box opens.
            if (owner != null) {
                return MessageBox.Show(owner, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, defaultValue);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, defaultValue);
            }
        }

        /// <summary>
        /// 警告メッセージ表示（確認）
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowWarningYesNoMessage(Window owner, string message, string caption = "警告") {
            if (owner != null) {
                // No is the default button, so pressing Enter does not confirm the warning.
                return MessageBox.Show(owner, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            }
        }

        /// <summary>
        /// 警告メッセージ表示（確認）
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>MessageBox.Show() の結果</returns>
        public static MessageBoxResult ShowWarningOkCancelMessage(Window owner, string message, string caption = "警告") {
            if (owner != null) {
                // Cancel is the default button, so pressing Enter cancels.
                return MessageBox.Show(owner, message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            } else {
                return MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            }
        }

        #endregion

        /// <summary>
        /// ドラッグ開始を判定する
        /// </summary>
        /// <param name="pt0">マウスを押した座標</param>
        /// <param name="pt1">カレントマウス座標</param>
        /// <returns>true:ドラッグを開始している</returns>
        public static bool IsDragStarted(Point pt0, Point pt1) {
            // SM_CXDRAG
            int minDx = ApiMethods.GetSystemMetrics(68);
            // SM_CYDRAG
            int minDy = ApiMethods.GetSystemMetrics(69);
            // Offsets are doubled before comparing with the system drag size, so a move beyond
            // half of SM_CXDRAG or SM_CYDRAG starts a drag; with a drag width of 4, a 2.5 unit
            // move gives 5 and counts.
            double dX = Math.Abs(pt0.X - pt1.X) * 2;
            double dY = Math.Abs(pt0.Y - pt1.Y) * 2;
            bool isDrag = (minDx < dX || minDy < dY);
            return isDrag;
        }

        /// <summary>
        /// 可視の子孫を検索する
        /// </summary>
        /// <typeparam name="T">検索対象オブジェクトの型</typeparam>
        /// <remarks>
        /// <paramref name="obj"/> に指定した sender の可視の子孫を探索し、 見つかった最初のオブジェクトを返す。
        /// </remarks>
        /// <param name="obj">起点</param>
        /// <returns>見つかったオブジェクト。見つからなければ null</returns>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject {
            // DependencyObject を子要素の個数分ループする。
            var childrenCount = VisualTreeHelper.GetChildrenCount(obj);
            // The search is depth-first and pre-order: each child is tested before its own
            // descendants, and obj itself is never tested.
            for (int i = 0; i < childrenCount; i++) {
                // i番目の子 Visual または Visual3D を取得する。
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                // DependencyObject を T にキャストする。
                // 成功したなら見つかったので、return。
                if (child is T tChild) {
                    return tChild;
                }

                // 見つかったオブジェクトの子孫を検索する。
                // 成功したなら見つかったので、return。
                T descendant = FindVisualChild<T>(child);
                // The first match anywhere in a subtree ends the whole search.
                if (descendant != null) {
                    return descendant;
                }
            }

            // 見つからなかった場合。
            return null;
        }

        /// <summary>
        /// テンプレート内の可視の子孫を検索する
        /// </summary>
        /// <remarks>
        /// 自分自身も対象
        /// </remarks>
        /// <typeparam name="T">探したい型</typeparam>
        /// <param name="control">起点</param>
        /// <returns>見つかった型のオブジェクト</returns>
        public static T FindVisualChildInTemplate<T>(Control control) where T : FrameworkElement {
            // The control serves as both start and template parent, so only parts of the control's
            // own template can match.
            return FindVisualChildInTemplate<T>(control, control);
        }

        /// <summary>
        /// テンプレート内の可視の子孫を検索する
        /// </summary>
        /// <remarks>
        /// 自分自身も対象
        /// </remarks>
        /// <typeparam name="T">探したい型</typeparam>
        /// <param name="obj">起点</param>
        /// <returns>見つかった型のオブジェクト</returns>
        public static T FindVisualChildInTemplate<T>(DependencyObject obj, Control templateParent) where T : FrameworkElement {
            var childrenCount = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < childrenCount; i++) {
                // i番目の子 Visual または Visual3D を取得する。
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                // Only elements whose TemplatedParent is the given control match, which skips
                // same-typed elements from nested templates; the starting object itself is not
                // tested, only its descendants.
                if (child is T tChild && tChild.TemplatedParent == templateParent) {
                    return tChild;
                }

                T descendant = FindVisualChildInTemplate<T>(child, templateParent);
                if (descendant != null) {
                    return descendant;
                }
            }
            
            return null;
        }

        /// <summary>
        /// 有効なチェック
        /// </summary>
        /// <param name="checkBox">チェックボックス</param>
        /// <returns>有効（表示状態&&活性状態&&チェックされている）</returns>
        public static bool IsEffectiveChecked(this CheckBox checkBox) {
            // Hidden or disabled boxes count as unchecked, and the indeterminate state (null) also
            // gives false.
            if (!checkBox.IsVisible || !checkBox.IsEnabled) {
                return false;
            }

            return checkBox.IsChecked ?? false;
        }

        /// <summary>
        /// ListView のスクロールオフセットを取得する
        /// </summary>
        /// <param name="view">リスト</param>
        /// <returns>スクロールオフセット</returns>
        public static Tuple<double, double> GetScrollOffset(ListView view) {
            // Null means no ScrollViewer was found in the applied template, such as before the
            // template is loaded; the tuple holds the vertical offset, then the horizontal one.
            var scrollViwer = WpfUtilities.FindVisualChildInTemplate<ScrollViewer>(view);
            if (scrollViwer == null) {
                return null;
            }

            return new Tuple<double, double>(scrollViwer.VerticalOffset, scrollViwer.HorizontalOffset);
        }

        /// <summary>
        /// ListView のスクロールオフセットを設定する
        /// </summary>
        /// <param name="view">リスト</param>
        /// <param name="offset">スクロールオフセット</param>
        public static void SetScrollOffset(ListView view, Tuple<double, double> offset) {
            var scrollViwer = WpfUtilities.FindVisualChildInTemplate<ScrollViewer>(view);
            if (scrollViwer == null) {
                return;
            } else {
                // Item1 is vertical and Item2 horizontal, matching GetScrollOffset, so its result
                // can be passed back unchanged.
                scrollViwer.ScrollToVerticalOffset(offset.Item1);
                scrollViwer.ScrollToHorizontalOffset(offset.Item2);
            }
        }

        /// <summary>
        /// DataGrid のスクロールオフセットを取得する
        /// </summary>
        /// <param name="view">リスト</param>
        /// <returns>スクロールオフセット</returns>
        public static Tuple<double, double> GetScrollOffset(DataGrid view) {
            var scrollViwer = WpfUtilities.FindVisualChildInTemplate<ScrollViewer>(view);
            if (scrollViwer == null) {
                return null;
            }

            return new Tuple<double, double>(scrollViwer.VerticalOffset, scrollViwer.HorizontalOffset);
        }

        /// <summary>
        /// DataGrid のスクロールオフセットを設定する
        /// </summary>
        /// <param name="view">リスト</param>
        /// <param name="offset">スクロールオフセット</param>
        public static void SetScrollOffset(DataGrid view, Tuple<double, double> offset) {
            var scrollViwer = WpfUtilities.FindVisualChildInTemplate<ScrollViewer>(view);
            if (scrollViwer == null) {
                return;
            } else {
                scrollViwer.ScrollToVerticalOffset(offset.Item1);
                scrollViwer.ScrollToHorizontalOffset(offset.Item2);
            }
        }

        /// <summary>
        /// DataGrid の選択行を取得する
        /// </summary>
        /// <remarks>
        /// 並び替え後の順番にしたデータリストを取得する
        /// </remarks>
        /// <typeparam name="T">行の型</typeparam>
        /// <param name="dataGrid">データグリッド操作オブジェクト</param>
        /// <returns>並び替え後の選択行リスト</returns>
        public static List<T> GetSelectedItems<T>(this DataGrid dataGrid) where T :class {
            List<T> items = new List<T>();
            // Walking the default view yields rows in the grid's current sorted order, and each
            // row found in SelectedItems is kept; IndexOf is a linear search, so cost grows with
            // rows times selection, and rows not of type T are added as null.
            foreach (var item in CollectionViewSource.GetDefaultView(dataGrid.ItemsSource)) {
                if (0 <= dataGrid.SelectedItems.IndexOf(item)) {
                    items.Add(item as T);
                }
            }
            return items;
        }

        /// <summary>
        /// DataGrid の選択済みタブのビューを取得する
        /// </summary>
        /// <param name="tabControl">タブコントロール</param>
        /// <param name="name">タブのビュー名</param>
        /// <returns>タブのビュー。見つからなかった場合はnull</returns>
        public static object GetSelectedTabView(TabControl tabControl, string name) {
            // The selected tab's content is presented by the template part named
            // PART_SelectedContentHost; if that presenter is missing or has no content, null is
            // returned.
            if (!(tabControl.Template.FindName("PART_SelectedContentHost", tabControl) is ContentPresenter cp) || cp.Content == null) {
                return null;
            }
            // The element is looked up by name inside the template that the presenter's
            // ContentTemplateSelector picks for the current content, so the tab control must use a
            // template selector.
            return cp.ContentTemplateSelector.SelectTemplate(cp.Content, cp).FindName(name, cp);
        }

        /// <summary>
        /// ContextMenu 以下の要素をすべて可視状態にする
        /// </summary>
        /// <param name="contextMenu">コンテキストメニュー</param>
        public static void ShowAllMenuItem(ContextMenu contextMenu) {
            // Only MenuItem and Separator entries are touched; other item objects are left as they
            // are, and submenus are handled recursively by the MenuItem overload.
            foreach (var item in contextMenu.Items) {
                if (item is MenuItem menu) {
                    menu.Visibility = Visibility.Visible;
                    ShowAllMenuItem(menu);
                }
                if (item is Separator sep) {
                    sep.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// MenuItem 以下の要素をすべて可視状態にする
        /// </summary>
        /// <param name="menuItem">メニューアイテム</param>
        public static void ShowAllMenuItem(MenuItem menuItem) {
            // Recurses through every nested MenuItem so whole submenu trees become visible.
            foreach (var item in menuItem.Items) {
                if (item is MenuItem menu) {
                    menu.Visibility = Visibility.Visible;
                    ShowAllMenuItem(menu);
                }
                if (item is Separator sep) {
                    sep.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
