/*
 * Hosts a native map window from Global.ActMapIxtador inside WPF: BuildWindowCore creates the map
 * under the parent handle that WPF supplies and keeps both the map handle and its window handle,
 * which the size properties query and ReleaseMap frees.
 */
using System;
using ACT.ActMapIxtador;
using ACT.Win32Api;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Point = System.Windows.Point;

namespace MeltaRio {
    internal class MapHost : HwndHost {
        private IntPtr map_ = IntPtr.Zero;
        private IntPtr hwnd_ = IntPtr.Zero;

        /// <summary>マップを破棄する</summary>
        public bool ReleaseMap() {
            // map_ is cleared only when the library reports success, so after a failed release the
            // handle stays available to Map and to another release attempt.
            var ret = Global.ActMapIxtador.ReleaseMap(map_);
            if (ret) {
                map_ = IntPtr.Zero;
            }
            return ret;
        }

        /// <summary>マップを取得する</summary>
        public IntPtr Map {
            get { return map_; }
        }

        /// <summary>マップの幅</summary>
        public int MapWidth {
            get {
                RECT rect = new RECT();
                ApiMethods.GetClientRect(hwnd_, ref rect);
                // Client rectangles start at 0,0, so the absolute difference is the width; a
                // client area spanning 0..800 gives 800.
                return Math.Abs(rect.left - rect.right);
            }
        }

        /// <summary>マップの高さ</summary>
        public int MapHeight {
            get {
                RECT rect = new RECT();
                ApiMethods.GetClientRect(hwnd_, ref rect);
                return Math.Abs(rect.top - rect.bottom);
            }
        }

        /// <summary>コントロールを作成する</summary>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent) {
            AllowDrop = true;
            map_ = Global.ActMapIxtador.CreateMap("0", Global.CachePath, 0, hwndParent.Handle, 0x8064u);
            hwnd_ = Global.ActMapIxtador.GetHwnd(map_);
            return new HandleRef(this, hwnd_);
        }
        
        /// <summary>コントロールを破棄する</summary>
        protected override void DestroyWindowCore(HandleRef hwnd) {
        }

        /// <summary>コントロールのメッセージハンドラ</summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            // Leaving handled false lets every message continue to default processing.
            handled = false;
            return IntPtr.Zero;
        }
    }
}
