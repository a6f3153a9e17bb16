/*
 * Wraps Excel's Application COM object so that disposing the wrapper closes Excel. Create builds
 * the wrapper, and if construction throws it releases the raw COM reference itself and rethrows.
 * Dispose releases the child objects first, then calls Quit, and only then lets the base class
 * release its own reference.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// Application オブジェクトを表すCOMオブジェクトです。破棄するときに Excel を終了します。
    /// </summary>
    internal sealed class ApplicationObject : ComObject
    {
        /// <summary>
        /// Application オブジェクトを生成します。
        /// </summary>
        /// <param name="comObject">Application オブジェクト。</param>
        /// <param name="parent">親のCOMオブジェクト。</param>
        /// <returns>Application オブジェクトを表すCOMオブジェクト。</returns>
        public static new ApplicationObject Create(object comObject, ComObject parent)
        {
            try
            {
                return new ApplicationObject(comObject, parent);
            }
            catch
            {
                // No wrapper took ownership of the reference, so it is released here before the
                // exception moves on.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
                throw;
            }
        }

        private ApplicationObject(object comObject, ComObject parent)
            : base(comObject, parent)
        {
        }

        /// <summary>
        /// 子のCOMオブジェクトを解放してから Excel を終了し、参照を解放します。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合はtrue。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Children are released first so that none of them still holds a reference when
                // Quit runs.
                DisposeChildren();
                InvokeMethod("Quit");
            }
            base.Dispose(disposing);
        }
    }
}
