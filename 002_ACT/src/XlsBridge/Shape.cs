/*
 * Wraps a single drawing shape and exposes its position, size, aspect-ratio lock, placement
 * behaviour, type and name as separate get and set calls on the COM object, plus deletion. Each
 * call reaches the COM object directly, and nothing is cached between calls. Both this class and
 * ShapeRange implement IRegion and carry the same size and position setters.
 */
using System;

namespace ACT.XlsBridge
{
    /// <summary>
    /// 図形を表します。
    /// </summary>
    internal sealed class Shape : ComObjectContainer, IRegion
    {
        /// <summary>
        /// 図形を生成します。
        /// </summary>
        /// <param name="comObject">図形を表すCOMオブジェクト。</param>
        /// <returns>図形。</returns>
        public static Shape Create(ComObject comObject)
        {
            // If construction throws, comObject is disposed and the exception rethrown, so
            // ownership passes here only on success.
            try
            {
                return new Shape(comObject);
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
            // Each setter writes one COM property from a double, so moving a shape in both
            // directions takes two separate calls.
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
            // When true, Excel keeps the shape's proportions, so a later SetWidth or SetHeight
            // also changes the other side, and the order of these calls affects the final size.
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
            ComObject.SetProperty(
                "Placement",
                new object[] { placement });
        }

        /// <summary>
        /// 図形を削除します。
        /// </summary>
        public void Delete()
        {
            // Only invokes Delete on the COM shape; this wrapper itself is not disposed here.
            ComObject.InvokeMethod("Delete", null);
        }

        /// <summary>
        /// 図形の種類を取得します。
        /// </summary>
        /// <returns>図形の種類。</returns>
        public MsoShapeType GetShapeType()
        {
            // The direct cast unboxes the property, so it succeeds only when the value comes back
            // boxed as the enum's underlying type.
            return (MsoShapeType)ComObject.GetProperty("Type");
        }

        /// <summary>
        /// 図形の名前を取得します。
        /// </summary>
        /// <returns>図形の名前。</returns>
        public string GetName()
        {
            // A null property result becomes an empty string through Convert.ToString.
            return Convert.ToString(ComObject.GetProperty("Name"));
        }

        /// <summary>
        /// 図形の名前を設定します。
        /// </summary>
        /// <param name="name">新しい名前。</param>
        public void SetName(string name)
        {
            ComObject.SetProperty("Name", new object[] { name });
        }

        private Shape(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
