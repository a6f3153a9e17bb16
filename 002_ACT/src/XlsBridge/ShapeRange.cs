/*
 * Wraps a set of shapes handled as one unit, such as the one returned by OleObject.GetShapeRange,
 * and forwards position, size, aspect-ratio and placement changes to it. It offers the same
 * setters and size getters as Shape, but no delete, type or name members, and it also implements
 * IRegion.
 */
using System;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Shape オブジェクトの壊れない集合を表します。
    /// </summary>
    internal sealed class ShapeRange : ComObjectContainer, IRegion
    {
        /// <summary>
        /// Shape オブジェクトの壊れない集合を生成します。
        /// </summary>
        /// <param name="comObject">Shape オブジェクトの壊れない集合を表すCOMオブジェクト。</param>
        /// <returns>Shape オブジェクトの壊れない集合。</returns>
        public static ShapeRange Create(ComObject comObject)
        {
            // A constructor failure disposes comObject and rethrows, so the caller is not left
            // holding an unreleased COM object.
            try
            {
                return new ShapeRange(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 図形の左端位置を設定します。
        /// </summary>
        /// <param name="left">新しい左端位置。</param>
        public void SetLeft(double left)
        {
            // Each setter writes a single COM property, so setting Left and Top moves the shapes
            // in two calls.
            ComObject.SetProperty(
                "Left",
                new object[] { left });
        }

        /// <summary>
        /// 図形の上端位置を設定します。
        /// </summary>
        /// <param name="top">新しい上端位置。</param>
        public void SetTop(double top)
        {
            ComObject.SetProperty(
                "Top",
                new object[] { top });
        }

        /// <summary>
        /// 図形の縦横比を保持するかどうかを設定します。
        /// </summary>
        /// <param name="lockAspectRatio">縦横比を保持するかどうか。</param>
        public void SetLockAspectRatio(bool lockAspectRatio)
        {
            // With the lock on, a later width or height change also scales the other dimension, so
            // the order of the calls affects the result.
            ComObject.SetProperty(
                "LockAspectRatio",
                new object[] { lockAspectRatio });
        }

        /// <summary>
        /// 図形の幅を取得します。
        /// </summary>
        /// <returns>図形の幅。</returns>
        public double GetWidth()
        {
            return Convert.ToDouble(ComObject.GetProperty("Width"));
        }

        /// <summary>
        /// 図形の高さを取得します。
        /// </summary>
        /// <returns>図形の高さ。</returns>
        public double GetHeight()
        {
            return Convert.ToDouble(ComObject.GetProperty("Height"));
        }

        /// <summary>
        /// 図形の幅を設定します。
        /// </summary>
        /// <param name="width">新しい幅。</param>
        public void SetWidth(double width)
        {
            ComObject.SetProperty(
                "Width",
                new object[] { width });
        }

        /// <summary>
        /// 図形の高さを設定します。
        /// </summary>
        /// <param name="height">新しい高さ。</param>
        public void SetHeight(double height)
        {
            ComObject.SetProperty(
                "Height",
                new object[] { height });
        }

        /// <summary>
        /// 図形のサイズおよび位置の変更に対する振る舞いを設定します。
        /// </summary>
        /// <param name="placement">サイズおよび位置の変更に対する振る舞い。</param>
        public void SetPlacement(XlPlacement placement)
        {
            // Passes the XlPlacement value without conversion, just as Shape and OleObject do for
            // their own Placement property.
            ComObject.SetProperty(
                "Placement",
                new object[] { placement });
        }

        private ShapeRange(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
