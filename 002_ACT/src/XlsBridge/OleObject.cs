/*
 * Wraps one embedded object on a sheet, letting callers reach its shape range, set how it reacts
 * to cell moves and resizes, rename it or delete it. Every member forwards directly to the held
 * COM object.
 */
using System;

namespace ACT.XlsBridge
{
    /// <summary>
    /// 組み込みオブジェクトを表します。
    /// </summary>
    internal sealed class OleObject : ComObjectContainer
    {
        /// <summary>
        /// 組み込みオブジェクトを生成します。
        /// </summary>
        /// <param name="comObject">組み込みオブジェクトを表すCOMオブジェクト。</param>
        /// <returns>組み込みオブジェクト。</returns>
        public static OleObject Create(ComObject comObject)
        {
            // If construction fails, the passed COM object is disposed and the exception rethrown,
            // so ownership moves here only on success.
            try
            {
                return new OleObject(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 組み込みオブジェクトの Shape オブジェクトの壊れない集合を取得します。
        /// </summary>
        /// <returns>組み込みオブジェクトの Shape オブジェクトの壊れない集合。</returns>
        public ShapeRange GetShapeRange()
        {
            // Returns a new ShapeRange wrapper on every call, which gives access to position and
            // size setters that this class does not expose.
            return ShapeRange.Create(
                ComObject.Create(
                    ComObject.GetProperty("ShapeRange"),
                    ComObject));
        }

        /// <summary>
        /// 組み込みオブジェクトのサイズおよび位置の変更に対する振る舞いを設定します。
        /// </summary>
        /// <param name="placement">サイズおよび位置の変更に対する振る舞い。</param>
        public void SetPlacement(XlPlacement placement)
        {
            // The XlPlacement value is handed to the COM property put without any conversion.
            ComObject.SetProperty(
                "Placement",
                new object[] { placement });
        }

        /// <summary>
        /// 組み込みオブジェクトを削除します。
        /// </summary>
        public void Delete()
        {
            ComObject.InvokeMethod("Delete", null);
        }

        /// <summary>
        /// 組み込みオブジェクトの名前を取得します。
        /// </summary>
        /// <returns>組み込みオブジェクトの名前。</returns>
        public string GetName()
        {
            // Convert.ToString turns a null property result into an empty string instead of null.
            return Convert.ToString(ComObject.GetProperty("Name"));
        }

        /// <summary>
        /// 組み込みオブジェクトの名前を設定します。
        /// </summary>
        /// <param name="name">新しい名前。</param>
        public void SetName(string name)
        {
            ComObject.SetProperty("Name", new object[] { name });
        }

        private OleObject(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
