/*
 * A ComObject for a workbook that closes the workbook without saving when it is disposed, after
 * first disposing its child objects.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// Workbook オブジェクトを表すCOMオブジェクトです。破棄するときにブックを閉じます。
    /// </summary>
    internal sealed class WorkbookObject : ComObject
    {
        /// <summary>
        /// Workbook オブジェクトを生成します。
        /// </summary>
        /// <param name="comObject">Workbook オブジェクト。</param>
        /// <param name="parent">親のCOMオブジェクト。</param>
        /// <returns>Workbook オブジェクトを表すCOMオブジェクト。</returns>
        public static new WorkbookObject Create(object comObject, ComObject parent)
        {
            try
            {
                return new WorkbookObject(comObject, parent);
            }
            catch
            {
                // If the constructor throws, no wrapper owns the raw COM object yet, so its
                // runtime callable wrapper is released directly here.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
                throw;
            }
        }

        private WorkbookObject(object comObject, ComObject parent)
            : base(comObject, parent)
        {
        }

        /// <summary>
        /// 子のCOMオブジェクトを解放してから保存せずにブックを閉じ、参照を解放します。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合はtrue。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Children are disposed first so nothing still refers into the workbook when it
                // closes, and Close(false) discards unsaved changes. When disposing is false, only
                // the base disposal runs.
                DisposeChildren();
                InvokeMethod("Close", false);
            }
            base.Dispose(disposing);
        }
    }
}
