/*
 * Wraps a dialog COM object in a reference-counted container and adds no members of its own.
 * Create takes ownership of the passed ComObject and disposes it if construction throws, so a
 * failed Create leaves nothing for the caller to release.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// Dialog オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Dialog : ComObjectContainer
    {
        /// <summary>
        /// ダイアログを生成します。
        /// </summary>
        /// <param name="comObject">ダイアログを表すCOMオブジェクト。</param>
        /// <returns>ダイアログ。</returns>
        public static Dialog Create(ComObject comObject)
        {
            try
            {
                return new Dialog(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        private Dialog(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
